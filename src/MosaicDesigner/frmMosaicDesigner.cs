/*
 * Handles mouse-driven editing in the mosaic designer form. The move handler converts each pointer
 * position to workspace millimetres, starts a drag once the pointer has travelled more than 8
 * pixels from the press point, and then passes later moves to the update method for the current
 * DragState; the mouse-up handler passes control to the matching end method and then resets
 * DragState to None. The drags share fields that the begin methods fill and the update, paint,
 * cancel and end methods read: press and move points, the drag rectangle, handle offsets, the
 * rotation centre and a list of temporary tile copies. Tile moves and selection rotations change
 * only hidden copies while the drag runs, and apply one net offset or angle to the real selected
 * tiles at the end, followed by grid updates and an undo step. Selection, grouping, z-order and
 * vertical distribution helpers sit alongside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Planar;

namespace MosaicDesigner {
    public partial class frmMosaicDesigner : Form {

        /// <summary>
        /// Runs on every pointer move. It records the client point and its mm equivalent, resets
        /// the cursor and erases the old handle, then acts by view mode: in preview a left drag
        /// moves the window, and in the editor a move either starts a drag, updates the running
        /// one, or shows hover feedback when no button is held. Exceptions are reported and not
        /// rethrown out of the event.
        /// </summary>
        private void frmMosaicDesigner_MouseMove(object sender, MouseEventArgs e) {
            try {
                // While mouse events are ignored nothing is recorded, so the stored move point
                // keeps its previous value.
                if (IgnoreMouseEvents)                          return;
                // Keyboard focus is handed to focusProxy on each move, and the call is skipped
                // when it already has focus.
                if (!focusProxy.Focused) focusProxy.Focus();

                s_ptMouseMove = e.Location;
                s_mmMouseMoveX = MyView.PixelsClientToMmWorkX(s_ptMouseMove.X);
                s_mmMouseMoveY = MyView.PixelsClientToMmWorkY(s_ptMouseMove.Y);
                // The last-position copies are read by the temp-tile drawing and by hover anchor
                // picking, so they are refreshed on every move and not only during drags.
                s_mmMouseLastX = s_mmMouseMoveX;
                s_mmMouseLastY = s_mmMouseMoveY;

                SetCursorFromToolMode();      // this turns off shift key selections if a popup menu steals focus !!!

                // The handle is erased first; the hover branch below draws it again only when the
                // pointer is over a tile in Edit mode.
                EraseDragHandle();

                switch (MyView.Mode) {
                    case ViewMode.WorkspacePreview:
                        if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                            // In the preview a left drag moves the whole window by the distance from
                            // the press point.
                            Point offset = Point.Subtract(e.Location, new Size(s_ptMouseDown.X, s_ptMouseDown.Y));
                            // The form itself moves, so the press point keeps serving as the grab
                            // point. For example, a press at (10,10) and a pointer now at (15,12)
                            // move the window by (5,2).
                            Location = Point.Add(Location, new Size(offset.X, offset.Y));
                        }
                        break;
                    case ViewMode.WorkspaceEditor:
                        SnapFromMouseLocAndUpdateInfo();

                        if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                            if (DragState == DragType.None) {
                                DrawSnapToIndicator(false);
                                // This is the Manhattan distance from the press point, and a drag
                                // starts only when it exceeds 8 pixels, so a small wobble stays a
                                // click that mouse-up handles. For example, 5 right and 4 down
                                // gives 9 and starts a drag, while 4 and 4 gives 8 and does not.
                                int dist = Math.Abs(e.Location.X - s_ptMouseDown.X) + Math.Abs(e.Location.Y - s_ptMouseDown.Y);
                                if (dist >  8) {
                                    // The rectangle is seeded before any begin method runs because
                                    // the zoom and select begins invalidate it straight away.
                                    DragInitDragRect();
                                    if (s_ToolMode == ToolMode.Content)            DragBeginContent();
                                    else if (s_ToolMode == ToolMode.View)          DragBeginZoom();
                                    else if (s_ToolMode == ToolMode.Edit) {
                                        // In Edit mode an exact Shift starts a rubber-band select;
                                        // otherwise a press on the rotator rotates the selection,
                                        // a press on a tile moves it, and a press on empty space
                                        // zooms with an exact Control or selects without it.
                                        // ModifierKeys is compared for equality here, so Shift
                                        // combined with another modifier does not count.
                                        if (ModifierKeys == Keys.Shift)             DragBeginSelect();
                                        else if (s_Rotator.Contains(s_ptMouseDown)) DragBeginRotateSelection();
                                        else {
                                            // Picking uses the press point and not the current
                                            // point, so the tile under the original click is the
                                            // one dragged.
                                            Tile t = m_Design.PickTile(s_ptMouseDown);
                                            if (t == null) {
                                                if (ModifierKeys == Keys.Control)   DragBeginZoom();
                                                else                                DragBeginSelect();
                                            }
                                            else                                    DragBeginMoveTile(t);
                                        }
                                    }
                                }
                            }
                            else {
                                // Each move during a drag rebuilds the normalised rectangle before
                                // the per-kind update reads it.
                                DragUpdateDragRect();

                                if (DragState == DragType.Zoom) {
                                    DrawSnapToIndicator(false);
                                    DragUpdateZoom();
                                }
                                else if (DragState == DragType.Select) {
                                    DrawSnapToIndicator(false);
                                    DragUpdateSelect();
                                }
                                else if (DragState == DragType.MoveTile)             DragUpdateMoveTile();
                                else if (DragState == DragType.MoveContent) {
                                    DrawSnapToIndicator(false);
                                    DragUpdateMoveContent();
                                }
                                else if (DragState == DragType.SizeContent) {
                                    DrawSnapToIndicator(false);
                                    DragUpdateSizeContent();
                                }
                                else if (DragState == DragType.RotateContent) {
                                    DrawSnapToIndicator(false);
                                    DragUpdateRotateContent();
                                }
                                else if (DragState == DragType.RotateSelection) {
                                    DrawSnapToIndicator(false);
                                    DragUpdateRotateSelection();
                                }
                            }
                        }
                        else if (e.Button == System.Windows.Forms.MouseButtons.None) {
                            // No drag can be running with no button held, so the state is forced
                            // back to None; this also clears a Cancelled state that a cancel left
                            // behind.
                            DragState = DragType.None;
                            Tile pickE = m_Design.PickTile(e.Location);
                            if (pickE == null) {
                                if (s_ToolMode == ToolMode.Edit) {
                                    // display it if the mouse is inside the area not occupied by any tiles

                                    if (s_refDragHandle == RectAnchor.None) {    // e.g. hover, or the previous selection was delected
                                        // When no handle is set, North is chosen so the new-tile
                                        // preview has an anchor to hang from the pointer.
                                        DragSetHandle(RectAnchor.North);
                                    }
                                    // Over the rotator the preview tile is removed and marked
                                    // invalid, so it does not sit on top of the rotation control.
                                    if (s_Rotator.Contains(s_ptMouseMove)) {
                                        TempTileEraseLastLoc();
                                        TempTileSetNotValid();
                                        DrawSnapToIndicator(false);
                                    }
                                    else if (!NoNewTileSelected) {
                                        // With a new tile chosen, its preview follows the pointer,
                                        // shifted by the tile offset so that the active handle
                                        // sits at the cursor, or snapped to the grid.
                                        DrawTempTileAtGridOrMouseLoc(s_mmDragTileLocOffset.X, s_mmDragTileLocOffset.Y);
                                    }
                                    else {
                                        DrawSnapToIndicator(false);
                                    }
                                }
                                else {
                                    DrawSnapToIndicator(false);
                                }
                            }
                            else {
                                if (s_ToolMode == ToolMode.Edit) { // hovering over a tile

                                    // The anchor nearest the pointer in mm becomes the visible
                                    // drag handle. DragBeginMoveTile picks its grab anchor by the
                                    // same nearest-anchor rule, using the press point.
                                    RectAnchor nearest = pickE.PickNearestActiveAnchor(new PointF(s_mmMouseLastX, s_mmMouseLastY));
                                    DrawDragHandle(pickE, nearest);
                                }

                                DoUpdateTileInfo(pickE);

                                // While the pointer is over a tile, the new-tile preview is
                                // removed and marked invalid.
                                TempTileEraseLastLoc();
                                TempTileSetNotValid();
                            }
                        }
                        break;
                }
            }
            catch (Exception x) {
                ErrorReport.ReportException(x, "frmMosaicDesigner_MouseMove");
            }
        }


        /// <summary>
        /// Setting the state changes the cursor only for MoveTile and Select; every other state
        /// leaves the cursor as it is.
        /// </summary>
        private DragType DragState { get { return m_dragState; }
            set {
                m_dragState = value;
                switch (m_dragState) {
                    case DragType.MoveTile:     Cursor = Cursors.SizeAll;     break;
                    case DragType.Select:       Cursor = Cursors.Cross;     break;
                }
            }
        }

        /// <summary>
        /// Seeds the rectangle at the press point with the raw signed size. The previous rectangle
        /// becomes an empty one at the same spot, so the first invalidation has an old area to use.
        /// </summary>
        private void DragInitDragRect() {
            s_DragRect.Location = s_ptMouseDown;
            s_DragRect.Size = new Size(s_ptMouseMove.X - s_ptMouseDown.X, s_ptMouseMove.Y - s_ptMouseDown.Y);
            s_PrevDragRect = s_DragRect;
            s_PrevDragRect.Size = new Size(0, 0);
        }

        /// <summary>
        /// Normalises the drag so width and height are never negative, whichever way the pointer
        /// went. For example, a press at (100,100) and a move to (60,130) give w = -40 and h = 30,
        /// so the rectangle starts at (60,100) with size 40 by 30. The old rectangle is saved first
        /// so both can be invalidated.
        /// </summary>
        private void DragUpdateDragRect() {     // rectangle (-w, -h) -> Rectangle((x+w, y+h), (w, h)
            s_PrevDragRect = s_DragRect;
            int w = s_ptMouseMove.X - s_ptMouseDown.X;
            int h = s_ptMouseMove.Y - s_ptMouseDown.Y;

            if(w >= 0) {
                if (h >= 0) {
                    s_DragRect.Location = s_ptMouseDown;
                    s_DragRect.Size = new Size(w, h);
                }
                else {
                    s_DragRect.Location = new Point(s_ptMouseDown.X, s_ptMouseMove.Y);
                    s_DragRect.Size = new Size(w, -h);
                }
            }
            else {
                if (h >= 0) {
                    s_DragRect.Location = new Point(s_ptMouseMove.X, s_ptMouseDown.Y);
                    s_DragRect.Size = new Size(-w, h);
                }
                else {
                    s_DragRect.Location = s_ptMouseMove;
                    s_DragRect.Size = new Size(-w, -h);
                }
            }
        }

        void PaintTempTileOutlines(Graphics g) {
            foreach (Tile t in s_tempSelection) {
                t.PaintOutline(g, Pens.White);
            }
        }

        /// <summary>
        /// Draws the overlay for the running drag. With no drag, it draws the new-tile preview and
        /// its handle when the preview is visible.
        /// </summary>
        private void DragPaint(Graphics g) {
            lastGridMark.X = -1;
            lastGridMark.Y = -1;
            if (DragState == DragType.MoveTile) {
                PaintTempTileOutlines(g);
                s_tempTile.PaintActiveHandle(g, s_refDragHandle);  // for moving an anchored tile, follow the mouse CURSOR
            }
            else if (DragState == DragType.RotateSelection) {
                PaintTempTileOutlines(g);
            }
            else if (DragState == DragType.Zoom) {
                DragPaintZoom(g);
            }
            else if (DragState == DragType.Select) {
                DragPaintSelect(g);
            }
            else if (TempTileIsVisible()) {
                s_tempTile.PaintOutline(g, PlanarBrand.BrightOrangePen);
                s_tempTile.PaintActiveHandle(g, s_refDragHandle);  // for moving an anchored tile, follow the mouse CURSOR
            }
        }

        /// <summary>
        /// Makes toAnchor the active handle of t and computes the offsets used to draw the tile
        /// under the pointer. With bShiftHandleToMouseLoc the handle jumps to the pointer: the
        /// handle offset is zero and the tile offset is the anchor's distance from the tile
        /// location. Otherwise the grab point is kept. For example, with the tile at (10,20) mm,
        /// the anchor at (15,20) and the pointer at (16,22), the handle offset is (1,2) and the
        /// tile offset is (6,2).
        /// </summary>
        private void DragSetRefDragHandle(Tile t, RectAnchor toAnchor, bool bShiftHandleToMouseLoc) {
            s_refDragHandle = toAnchor;
            PointF ptMm;
            t.GetActiveAnchorMm(s_refDragHandle, out ptMm);

            if (bShiftHandleToMouseLoc) {
                s_mmDragHandleOffset.X = 0;
                s_mmDragHandleOffset.Y = 0;
                s_mmDragTileLocOffset.X = ptMm.X - t.mmLocation.X;
                s_mmDragTileLocOffset.Y = ptMm.Y - t.mmLocation.Y;
            }
            else {
                s_mmDragHandleOffset.X = s_mmMouseMoveX - ptMm.X;
                s_mmDragHandleOffset.Y = s_mmMouseMoveY - ptMm.Y;
                s_mmDragTileLocOffset.X = s_mmMouseMoveX - t.mmLocation.X;
                s_mmDragTileLocOffset.Y = s_mmMouseMoveY - t.mmLocation.Y;
            }

            // The snap-from offset copies the handle offset, so snapping is measured from the
            // handle and not from the raw pointer.
            s_mmSnapFromOffsetX = s_mmDragHandleOffset.X;
            s_mmSnapFromOffsetY = s_mmDragHandleOffset.Y;
        }

        /// <summary>
        /// A press on the rotator rotates the content about its centre. A press inside the content
        /// lets the content choose between moving and sizing from the press point in mm. A press
        /// elsewhere leaves DragState at None, so each later move retries. The content is copied
        /// first so that a cancel can restore it.
        /// </summary>
        private void DragBeginContent() {
            if (s_Rotator.Contains(s_ptMouseDown)) {
                DragState = DragType.RotateContent;
                s_ContentBeforeDrag.Copy(Content);
                Content.GetAnchorMm(RectAnchor.Center, out s_mmCtrOfRotation);
                // The previous point starts at the press point, so the first incremental move
                // covers the whole distance travelled before the drag began.
                s_ptPrevMouseMove = s_ptMouseDown;
                DragUpdateRotateContent();
            }
            else if (Content.Contains(s_ptMouseDown)) {
                DragState = Content.PickDragState(s_mmMouseDownX, s_mmMouseDownY);
                s_ContentBeforeDrag.Copy(Content);
                s_ptPrevMouseMove = s_ptMouseDown;
                if (DragState == DragType.MoveContent) DragUpdateMoveContent();
                else if (DragState == DragType.SizeContent) DragUpdateSizeContent();
            }
        }

        /// <summary>
        /// The rotation is absolute: the angle from the content centre to the pointer, snapped when
        /// allowed, becomes the content's rotation. The rotator is invalidated before and after so
        /// that both its old and new areas repaint.
        /// </summary>
        private void DragUpdateRotateContent() {
            try {
                float deg = GetRotationDegreesCtrToMouse();
                s_Rotator.Invalidate();
                Content.RotateAboutCenterTo(deg);
                s_Rotator.SetLocation(Content);
                s_Rotator.Invalidate();
            }
            catch (Exception x) {
                ErrorReport.ReportException(x, "DragUpdateRotateContent");
            }
        }

        /// <summary>
        /// The pointer position in mm is passed to SetRadius. Content and rotator are invalidated
        /// before and after the change so both old and new areas repaint.
        /// </summary>
        private void DragUpdateSizeContent() {
            var mmLoc = new PointF(s_mmMouseMoveX, s_mmMouseMoveY);
            Content.Invalidate();
            s_Rotator.Invalidate();
            Content.SetRadius(mmLoc);
            s_Rotator.SetLocation(Content);
            Content.Invalidate();
            s_Rotator.Invalidate();
        }

        /// <summary>
        /// Moves are incremental in pixels: each call applies the step since the previous move and
        /// then advances the previous point. For example, a previous point of (50,50) and a current
        /// one of (53,48) shift the content by (3,-2).
        /// </summary>
        private void DragUpdateMoveContent() {
            int dx = s_ptMouseMove.X - s_ptPrevMouseMove.X;
            int dy = s_ptMouseMove.Y - s_ptPrevMouseMove.Y;
            s_ptPrevMouseMove = s_ptMouseMove;
            Content.Invalidate();
            s_Rotator.Invalidate();
            Content.MoveByOffsetPx(dx, dy);
            s_Rotator.SetLocation(Content);
            Content.Invalidate();
            s_Rotator.Invalidate();
        }

        /// <summary>
        /// Restores the copy taken at drag start and puts the rotator back on it. The Cancelled
        /// state matches no end branch on mouse-up, so the drag ends without an undo step.
        /// </summary>
        private void DragCancelContent() {
            DragState = DragType.Cancelled;
            Content.Invalidate();
            s_Rotator.Invalidate();
            Content.Copy(s_ContentBeforeDrag);
            s_Rotator.SetLocation(Content);
            Content.Invalidate();
            s_Rotator.Invalidate();
        }

        /// <summary>
        /// Content changes are applied live during the drag, so ending only records an undo step.
        /// </summary>
        private void DragEndContent() {
            DragState = DragType.None;
            NoteUndoableChange();
        }

        /// <summary>
        /// Adds a new Tile built from each selected tile to s_tempSelection and hides the original,
        /// so that the drag changes only the copies. The list is not cleared here; the cleanup
        /// methods clear it.
        /// </summary>
        private void CopySelectionToTempListAndHide() {
            foreach (Tile t in Tiles) {
                if (t.Selected) {
                    Tile copy = new Tile(t);
                    s_tempSelection.Add(copy);
                    t.SetVisible(false);
                }
            }
        }

        /// <summary>
        /// Starts moving the selection with t as the key tile. The current handle is saved for
        /// restoring afterwards, and the grab anchor is the one nearest the press point, with the
        /// grab offset kept. An unselected t replaces the selection, while a selected t keeps the
        /// whole group.
        /// </summary>
        private void DragBeginMoveTile(Tile t) {
            DragState = DragType.MoveTile;
            s_refNewTileHandle = s_refDragHandle;
            DragSetRefDragHandle(t, t.PickNearestActiveAnchor(new PointF(s_mmMouseDownX, s_mmMouseDownY)), false);
            if (!t.Selected) {  // if we are dragging a group, leave the selection intact
                SelectTile(t);
            }
            CopySelectionToTempListAndHide();
            s_Rotator.SetVisible(false);
            // The temp tile copies the key tile and is the one that follows the pointer.
            // s_dragKeyTile marks a move in progress for the end and cancel methods.
            s_tempTile.Copy(t);
            s_tempTile.SetVisible(true);
            s_dragKeyTile = t;
        }

        private void DragUpdateMoveTile() {
            DrawTempTileAtGridOrMouseLoc(s_mmDragTileLocOffset.X, s_mmDragTileLocOffset.Y);
        }

        private void DragResetOffsets() {
            s_mmSnapFromOffsetX = 0;
            s_mmSnapFromOffsetY = 0;
            s_mmDragHandleOffset.X = 0;
            s_mmDragHandleOffset.Y = 0;
            s_mmDragTileLocOffset.X = 0;
            s_mmDragTileLocOffset.Y = 0;
        }

        private void DragCleanupAfterMoveTile() {
            // Restores the handle saved at drag start, which also places the new-tile preview
            // again.
            if (s_refNewTileHandle != RectAnchor.None) DragSetHandle(s_refNewTileHandle);
            SelectionSetVisible(true, true);
            s_dragKeyTile = null;
            s_tempSelection.Clear();
            InvalidateAll();
        }

        private void DragCancelMoveTile() {
            // Does nothing unless a tile move has actually started.
            if (s_dragKeyTile != null) {
                DragState = DragType.Cancelled;
                TempTileEraseLastLoc();
                TempTileSetNotValid();
                DragCleanupAfterMoveTile();
            }
        }

        /// <summary>
        /// The net offset is the difference between the North anchors, in mm, of the key tile and
        /// the temp tile. It is added to every selected tile, and each tile is then updated in the
        /// design grid. For example, a key tile North at (40,10) and a temp tile North at (55,4)
        /// give an offset of (15,-6).
        /// </summary>
        private void DragEndMoveTile() {
            if (s_dragKeyTile != null) {
                DragState = DragType.None;
                PointF mmLoc = new PointF();
                PointF mmNewLoc = new PointF();
                s_dragKeyTile.GetAnchorMm(RectAnchor.North, out mmLoc);    // Where the tile was picked
                s_tempTile.GetAnchorMm(RectAnchor.North, out mmNewLoc);    // Where it is being dragged
                float netOffsetX = mmNewLoc.X - mmLoc.X;
                float netOffsetY = mmNewLoc.Y - mmLoc.Y;

                foreach (Tile t in Tiles) {
                    if (t.Selected) {
                        t.MoveByOffsetMm(netOffsetX, netOffsetY);
                        m_Design.Grid.UpdateTile(t);
                    }
                }
                DragCleanupAfterMoveTile();
                UpdateAutoWorkspaceForTileChanges();
                NoteUndoableChange();
            }
        }

        /// <summary>
        /// Rotates the selection about the centre that FindCenterForSelectionRotation returns. The
        /// start angle is measured to the rotator's centre without snapping; it is the reference
        /// for the final rotation and also the first previous angle for incremental updates.
        /// </summary>
        private void DragBeginRotateSelection() {
            DragState = DragType.RotateSelection;
            s_Rotator.SetVisible(false);
            CopySelectionToTempListAndHide();
            FindCenterForSelectionRotation(out s_mmCtrOfRotation);
            PointF mmLoc;
            s_Rotator.GetAnchorMm(RectAnchor.Center, out mmLoc);
            s_degInitialDragAngle = GetRotationDegrees(mmLoc.X, mmLoc.Y, false);
            s_degPrevDragAngle = s_degInitialDragAngle;
            s_ptPrevMouseMove = s_ptMouseDown;
            DragUpdateRotateSelection();
        }

        /// <summary>
        /// Returns the angle from the rotation centre to the point, converted to degrees and never
        /// negative. Y is negated first, so a point directly above the centre in mm (smaller Y)
        /// gives 90. With snapping, the step is truncated to whole degrees and the angle is rounded
        /// to the nearest multiple: with a step of 15, 52 gives 52/15 = 3.47, which rounds to 3 and
        /// so to 45.
        /// </summary>
        private float GetRotationDegrees(float mmX, float mmY, bool bAllowSnap) {
            double x = mmX - s_mmCtrOfRotation.X;
            double y = -(mmY - s_mmCtrOfRotation.Y);
            double rad = Math.Atan2(y, x);
            float deg = Trig.Radians2Degrees(rad);

            bool bDoRotationSnap = bAllowSnap && RotationStep >= 1 && UserControlOptionAndKeySaysSNAP();
            if (bDoRotationSnap) {
                double step = Math.Truncate(RotationStep);
                double div = deg / step;
                deg = (float)(Math.Round(div, MidpointRounding.AwayFromZero) * step);
            }
            if (deg < 0) deg += 360;
            return deg;
        }

        private float GetRotationDegreesCtrToMouse() {
            return GetRotationDegrees(s_mmMouseMoveX, s_mmMouseMoveY, true);
        }

        /// <summary>
        /// Applies only the change since the last update to the temp copies, then stores the new
        /// angle. The sign is previous minus current, so a previous 30 and a current 45 pass -15.
        /// </summary>
        private void DragUpdateRotateSelection() {
            float deg = GetRotationDegrees(s_mmMouseMoveX, s_mmMouseMoveY, true);
            float net = s_degPrevDragAngle - deg;

            foreach (Tile t in s_tempSelection) {
                t.IncrementRotation(net, s_mmCtrOfRotation);
            }
            s_degPrevDragAngle = deg;
        }

        private void DragCleanupAfterRotateSelection() {
            SelectionSetVisible(true, false);
            s_tempSelection.Clear();
            InvalidateAll();
        }
        
        private void DragCancelRotateSelection() {
            DragState = DragType.Cancelled;
            DragCleanupAfterRotateSelection();
        }

        /// <summary>
        /// Applies the whole rotation to the real selected tiles in one step: the start angle minus
        /// the final snapped angle, about the same centre the copies used. Each tile is then
        /// updated in the grid.
        /// </summary>
        private void DragEndRotateSelection() {
            DragState = DragType.None;
            float deg = GetRotationDegrees(s_mmMouseMoveX, s_mmMouseMoveY, true);
            float net = s_degInitialDragAngle - deg;

            foreach (Tile t in Tiles) {
                if (t.Selected) {
                    t.IncrementRotation(net, s_mmCtrOfRotation);
                    m_Design.Grid.UpdateTile(t);
                }
            }
            DragCleanupAfterRotateSelection();
            UpdateAutoWorkspaceForTileChanges();
            NoteUndoableChange();
        }

        /// <summary>
        /// Moves the active handle to the anchor after the current one in RectangularThing's order
        /// and places the preview again.
        /// </summary>
        private void DragSwitchToNextHandle() {
            RectAnchor next = RectangularThing.NextAnchor(s_refDragHandle);
            DragSetHandle(next);
        }

        /// <summary>
        /// Clears all offsets, then sets the handle on the temp tile with the handle moved to the
        /// pointer, so the preview jumps to hang from the new handle.
        /// </summary>
        private void DragSetHandle(RectAnchor which) {
            DragResetOffsets();
            DragSetRefDragHandle(s_tempTile, which,  true);
            DrawSnapToIndicator(false);
            DrawTempTileAtGridOrMouseLoc(s_mmDragTileLocOffset.X, s_mmDragTileLocOffset.Y);   // center s_tempTile on the mouse
            InvalidateAll();
        }

        /// <summary>
        /// Invalidates both the current and the previous drag rectangles, each grown by 4 pixels on
        /// every side so the outline drawn on the edges also repaints.
        /// </summary>
        private void DragInvalidateDragRect() {
            Rectangle inv = s_DragRect;
            inv.Inflate(4, 4);
            this.Invalidate(inv);
            inv = s_PrevDragRect;
            inv.Inflate(4, 4);
            this.Invalidate(inv);
        }

        void DragBeginSelect() {
            DragState = DragType.Select;
            DragInvalidateDragRect();
        }

        void DragUpdateSelect() {
            DragInvalidateDragRect();
        }

        void DragPaintSelect(Graphics g) {
            g.DrawRectangle(PlanarBrand.BrightOrangePen, s_DragRect);
        }

        void DragCancelSelect() {
            DragState = DragType.Cancelled;
            InvalidateAll();
        }

        /// <summary>
        /// Selection uses the final drag rectangle, and the invalidation afterwards removes the
        /// rubber band.
        /// </summary>
        void DragEndSelect() {
            DragState = DragType.None;
            SelectTilesInDragRect();
            DragInvalidateDragRect();
        }

        /// <summary>
        /// Without an exact Shift the old selection is cleared first; with it, the rectangle adds
        /// to the selection. Each group id that SelectionAddTile returns is collected once, and
        /// each collected group is then selected.
        /// </summary>
        void SelectTilesInDragRect() {
            if (ModifierKeys != Keys.Shift) DoSelectAll(false);
            List<int> groups = new List<int>(10);
            foreach (Tile t in Tiles) {
                if (t.IntersectsWith(s_DragRect)) {
                    int gid = SelectionAddTile(t);
                    if (!groups.Contains(gid)) groups.Add(gid);
                }
            }
            foreach (int gid in groups) m_Design.SelectGroup(gid, true);
            UpdateRotatorIndicators();
        }

        void DragBeginZoom() {
            DragState = DragType.Zoom;
            DragInvalidateDragRect();
        }

        void DragUpdateZoom() {
            DragInvalidateDragRect();
        }

        void DragPaintZoom(Graphics g) {
            g.DrawRectangle(PlanarBrand.CoolGreyPen, s_DragRect);
        }

        void DragCancelZoom() {
            DragState = DragType.Cancelled;
            InvalidateAll();
        }

        /// <summary>
        /// Zooms to the dragged area: its corner and size are converted from client pixels to
        /// workspace mm and passed to CenterViewOnRect.
        /// </summary>
        void DragEndZoom() {
            DragState = DragType.None;
            float mmRectX = MyView.PixelsClientToMmWorkX(s_DragRect.X);
            float mmRectY = MyView.PixelsClientToMmWorkY(s_DragRect.Y);
            float mmRectW = MyView.PixelsToMmSize(s_DragRect.Width);
            float mmRectH = MyView.PixelsToMmSize(s_DragRect.Height);

            CenterViewOnRect(mmRectX, mmRectY, mmRectW, mmRectH, .03f);
        }

        /// <summary>
        /// Places the new-tile preview. Free placement applies when the grid is inactive or any
        /// modifier set including Control is held: the preview goes to the last pointer mm minus
        /// the offset, so a pointer at (30,40) with offset (6,2) draws at (24,38). Otherwise the
        /// pointer snaps to the grid. A negative snapped coordinate marks the preview invalid, and
        /// an unchanged snap point skips the redraw.
        /// </summary>
        void DrawTempTileAtGridOrMouseLoc(float mmNetOffsetX = 0, float mmNetOffsetY = 0) {
            if (!GridIsActive || (ModifierKeys & Keys.Control) != 0) {
                TempTileEraseLastLoc();
                TempTileDrawAtLoc(s_mmMouseLastX - mmNetOffsetX, s_mmMouseLastY - mmNetOffsetY);
            }
            else {
                float gridX = 0;
                float gridY = 0;
                SnapToGrid(s_ptMouseMove, ref gridX, ref gridY);
                if (gridX < 0 || gridY < 0) {
                    TempTileSetNotValid();
                }
                else  if (gridX != currGridMark.X || gridY != currGridMark.Y) {
                    TempTileEraseLastLoc();
                    TempTileDrawAtLoc(gridX, gridY);
                }
            }
        }

        /// <summary>
        /// Gives the selection a new id from Group.Alloc and records an undo step; with nothing
        /// selected nothing changes.
        /// </summary>
        void DoGroupGroup() {
            try {
                if (m_Design.SelectionCount() > 0) {
                    int newGroupId = Group.Alloc();
                    m_Design.SelectionSetGroupID(newGroupId);
                    NoteUndoableChange();
                }
            }
            catch (Exception x) {
                ErrorReport.ReportException(x, "DoGroupGroup");
            }
        }

        void DoGroupUngroup() {
            try {
                if (m_Design.SelectionCount() > 0) {
                    m_Design.SelectionSetGroupID(0);        // ungroup the selection
                    NoteUndoableChange();
                }
            }
            catch (Exception x) {
                ErrorReport.ReportException(x, "DoGroupUngroup");
            }
        }

        /// <summary>
        /// Both z-order commands record an undo step even when nothing is selected.
        /// </summary>
        void DoBringSelectionToFront() {
            m_Design.DoMoveSelectionToFrontOrBack(true);
            NoteUndoableChange();
        }

        void DoSendSelectionToBack() {
            m_Design.DoMoveSelectionToFrontOrBack(false);
            NoteUndoableChange();
        }

        /// <summary>
        /// Flips the tile's selection and returns the group id that the add or remove reports.
        /// </summary>
        int SelectionToggle(Tile t) {
            if (t.Selected) {
                return SelectionRemoveTile(t);
            }
            else {
                return SelectionAddTile(t);
            }
        }

        /// <summary>
        /// Returns the tile's group id when it becomes selected. It returns 0 for null, for an
        /// already selected tile or after an exception, so callers can collect the groups to
        /// select.
        /// </summary>
        int SelectionAddTile(Tile toSelect) {
            try {
                if (toSelect != null) {
                    if (toSelect.Selected) return 0;        // already selected, avoid damage to gid of previously selected tile in same group
                    toSelect.Selected = true;
                    toSelect.Invalidate();
                    return toSelect.GroupID;
                }
            }
            catch (Exception x) {
                ErrorReport.ReportException(x, "SelectionAddTile");
            }
            return 0;
        }

        /// <summary>
        /// Clearing selection also clears focus. It returns the group id, or 0 for null, for an
        /// unselected tile or after an exception.
        /// </summary>
        int SelectionRemoveTile(Tile toUnselect) {
            try {
                if (toUnselect != null) {
                    if (!toUnselect.Selected) return 0;
                    toUnselect.Selected = false;
                    toUnselect.Focused = false;
                    toUnselect.Invalidate();
                    return toUnselect.GroupID;
                }
            }
            catch (Exception x) {
                ErrorReport.ReportException(x, "SelectionRemoveTile");
            }
            return 0;
        }

        void DoSelectAll(bool bSelected = true) {
            try {
                m_Design.DoSelectAll(bSelected);
                UpdateRotatorIndicators();
            }
            catch (Exception x) {
                ErrorReport.ReportException(x, "DoSelectAll");
            }
        }

        void DoSelectNone() {
            DoSelectAll(false);
        }

        /// <summary>
        /// Hides the rotator and then shows it again for the current tool. In Edit mode it frames
        /// the single selected tile itself, or a box built from the bounds of several; in Content
        /// mode it frames the content. It stays hidden in other modes or when nothing is selected.
        /// The rotation anchor is cleared first unless the caller passes false.
        /// </summary>
        void UpdateRotatorIndicators(bool bClearRotationAnchor = true) {
            if (bClearRotationAnchor) ClearRotationAnchor();            // Otherwise you get large error if the shape below yours is deleted!!
            s_Rotator.SetView(MyView);
            s_Rotator.SetVisible(false);

            if (s_ToolMode == ToolMode.Edit) {
                float mmLeft, mmTop, mmWidth, mmHeight;
                int count = m_Design.SelectionGetBounds(out mmLeft, out mmTop, out mmWidth, out mmHeight);
                if (count == 1) {
                    Tile which = m_Design.SelectionGetFirstSelected();
                    s_Rotator.SetLocation(which);
                    s_Rotator.SetVisible(true);
                }
                else if (count > 1) {
                    RectangularThing bb = new RectangularThing();
                    bb.SetLocation(mmLeft, mmTop);
                    // SetSize is passed the width and height of the selection's bounds.
                    bb.SetSize(mmWidth, mmHeight);
                    s_Rotator.SetLocation(bb);
                    s_Rotator.SetVisible(true);
                }
            }
            else if (s_ToolMode == ToolMode.Content) {
                s_Rotator.SetLocation(Content);
                s_Rotator.SetVisible(true);
            }
        }

        /// <summary>
        /// Replaces the selection with the tile and the rest of its group, gives the tile focus,
        /// refreshes the unit id text and moves the rotator.
        /// </summary>
        void SelectTile(Tile toSelect) {
            DoSelectAll(false);
            int gid = SelectionAddTile(toSelect);
            m_Design.SelectGroup(gid, true);
            toSelect.Focused = true;
            UpdateUnitIDtextFromTile(toSelect);
            UpdateRotatorIndicators();
        }

        /// <summary>
        /// Runs only with at least three selected groups. ComputeSchmear supplies the items sorted
        /// by float key, the outer bounds and the gap. The first and last items stay put, and each
        /// item between them gets its top set to interval below the previous item's bottom; for
        /// example, a previous bottom of 10 and an interval of 4 put the next top at 14.
        /// </summary>
        void DoAlignSchmearVertical() {
            try {
                if (m_Design.SelectionCountGroups() >= 3) {
                    SortedList<float, BoundsRect> sort;
                    BoundsRect outerBounds;
                    float interval;
                    m_Design.ComputeSchmear(out sort, out outerBounds, out interval, true);

                    // We have interval between objects. We step through sort from top to bottom.
                    int i = 0;
                    int iLast = sort.Count - 1;
                    BoundsRect prev = null;
                    // prev holds the item that was just moved, so each placement builds on the one
                    // before it.
                    foreach (var pair in sort) {
                        BoundsRect curr = pair.Value;
                        if (i > 0 && i < iLast) {
                            float newY = prev.mmBottom + interval;
                            curr.MoveTop(newY);
                        }
                        ++i;
                        prev = curr;
                    }
                    CleanupAfterAlign(outerBounds);
                }
            }
            catch (Exception x) {
                ErrorReport.ReportException(x, "DoAlignSchmearVertical");
            }
        }

        /// <summary>
        /// Ends the running drag. With no drag, a left release is handled as a click and any other
        /// button selects the tile under the press point, if there is one. A Cancelled state
        /// matches no branch. The finally block returns the state to None in every case, including
        /// when events are ignored or an end method throws.
        /// </summary>
        void frmMosaicDesigner_MouseUp(object sender, MouseEventArgs e) {
            try {
                if (IgnoreMouseEvents)                          return;
                if (MyView.Mode == ViewMode.WorkspaceEditor) {
                    if (DragState == DragType.MoveTile) DragEndMoveTile();
                    else if (DragState == DragType.Zoom) DragEndZoom();
                    else if (DragState == DragType.Select) DragEndSelect();
                    else if (DragState == DragType.RotateSelection) DragEndRotateSelection();
                    else if (DragState == DragType.MoveContent || DragState == DragType.SizeContent || DragState == DragType.RotateContent) DragEndContent();
                    else if (DragState == DragType.None && e.Button == System.Windows.Forms.MouseButtons.Left) HandleDesignModeClick();
                    else if (DragState == DragType.None && e.Button != System.Windows.Forms.MouseButtons.Left) {
                        Tile t = m_Design.PickTile(s_ptMouseDown);
                        if (t != null) SelectTile(t);
                    }
                }
            }
            catch (Exception x) {
                ErrorReport.ReportException(x, "frmMosaicDesigner_MouseUp");
            }
            finally {
                DragState = DragType.None;
            }
        }
    }
}
