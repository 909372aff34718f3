/*
 * Part of the main designer form that sets the form up on load, switches between the editor,
 * preview and fullscreen views, zooms with the mouse wheel, and turns clicks and palette drags
 * into placed, selected or chosen tiles. Mouse handlers share the press and move positions kept in
 * the s_ fields in both client pixels and work millimetres: MouseDown records them and the click,
 * snap and info methods read them later. Every pixel and millimetre conversion goes through the
 * one MyView, which Load hooks up to the form, the design and the rotator before anything else
 * uses it. Rotation of the selection looks up a centre in a fixed order (open-area point, anchored
 * tile, selection bounds), and the info window labels are refreshed from the same state in inches
 * or millimetres.
 */
namespace MosaicDesigner
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Planar;

    public partial class frmMosaicDesigner : Form
    {
        private readonly Planar.View MyView = new Planar.View();
        /// <summary>
        /// Client pixel positions of the last press and of the current and previous move; MouseDown
        /// sets all three to the press point.
        /// </summary>
        private Point s_ptMouseDown;
        private Point s_ptMouseMove;
        private Point s_ptPrevMouseMove;
        /// <summary>
        /// The same press and move positions in work millimetres, converted through MyView at the
        /// time of the event.
        /// </summary>
        private float s_mmMouseDownX;
        private float s_mmMouseDownY;
        private float s_mmMouseMoveX;
        private float s_mmMouseMoveY;
        // The mouse point that the temporary tile is drawn from: the mouse itself, or snapped.
        private float s_mmMouseLastX;
        private float s_mmMouseLastY;
        private PointF s_mmDragHandleOffset;
        /// <summary>
        /// Subtracted from the mouse position to give the location handed to the snap grid for the
        /// temporary tile.
        /// </summary>
        private PointF s_mmDragTileLocOffset;
        private float s_mmSnapFromOffsetX;
        private float s_mmSnapFromOffsetY;
        private Rectangle s_DragRect;
        private Rectangle s_PrevDragRect;
        private PointF currGridMark;
        private PointF lastGridMark;
        private float s_gridIncrX = 0;
        private float s_gridIncrY = 0;
        private PointF s_pxWorkGridOrig;
        private PointF s_workPxClientPos;
        private SizeF s_workPxClientSize;
        private float s_degInitialDragAngle;
        private float s_degPrevDragAngle;
        private PointF s_mmUserSetRotationCtr;
        private MosaicDesign s_draggedDesign = null;
        private bool s_DesignDragoverInProgress = false;
        private Point s_LastDragOverLocScreen;
        private Point s_LastDragOverLocClient;
        /// <summary>
        /// Point that distances are measured from; the distance labels are filled only after
        /// MeasureFromMouseLoc has set the flag below.
        /// </summary>
        private PointF s_mmMeasureFrom;
        private bool s_bMeasureFromSet = false;
        /// <summary>
        /// Wheel deltas summed between timer ticks; each tick uses the whole notches and keeps the
        /// remainder of less than a notch.
        /// </summary>
        private int s_iWheelDelta = 0;
        private Point s_ptWheel;
        /// <summary>
        /// Press point on a palette picture and whether that press became a drag, so MouseUp can
        /// tell a click from the end of a drag.
        /// </summary>
        private Point s_ptPaletteDown;
        private bool s_bPaletteDragStarted = false;

        /// <summary>
        /// Both properties read m_Design on every use, so they follow whichever design is current.
        /// </summary>
        private ContentProjection Content { get { return m_Design.m_Content; } }
        private List<Tile> Tiles { get { return m_Design.m_Tiles; } }
        private float RotationStep { get { return (float)nudRotationStep.Value; } }

        /// <summary>Keys act on the design unless a box that takes typing has the focus.</summary>
        private bool MainFormFocused
        {
            get
            {
                // Any other active control, including the off-screen focus proxy, counts as the
                // form having the focus.
                Control c = ActiveControl;
                return !(c is TextBoxBase || c is ComboBox || c is UpDownBase);
            }
        }

        private void InvalidateAll()
        {
            Invalidate();
        }

        /// <summary>
        /// The order matters: the view gets the form as its canvas before the design and rotator
        /// take it, and the view and tool mode are set before DoNewDesign, so the new design is in
        /// place even when no file is given or the startup file fails to load.
        /// </summary>
        private void frmMosaicDesigner_Load(object sender, EventArgs e)
        {
            try
            {
                MyView.Canvas = this;
                m_Design.SetView(MyView);
                s_Rotator.SetView(MyView);
                Tile.SetStyles(lblTileFont, lblTileNameFont, lblTileIDfont);
                s_frmInfo.UnitsChanged += new EventHandler(s_frmInfo_UnitsChanged);
                MouseWheel += new MouseEventHandler(frmMosaicDesigner_MouseWheel);
                // The proxy only holds the keyboard focus, outside the client area; it passes the
                // arrow keys on to KeyDown instead of moving the focus with them.
                focusProxy.Location = new Point(-focusProxy.Width - 10, -focusProxy.Height - 10);
                focusProxy.PreviewKeyDown += new PreviewKeyDownEventHandler(focusProxy_PreviewKeyDown);
                // The startup layout lives in the user's application data folder, under the
                // designer's own subfolder.
                startupXmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MosaicDesigner", "startup.mox");
                OneTimeCursorSetup();
                BuildTilePalette();
                LoadAppSettings();
                DoSwitchView(ViewMode.WorkspaceEditor);
                DoSelectToolMode(ToolMode.Edit);
                UpdateDesignModeClientOffset();
                DoNewDesign();
                if (s_initMOXinfo != null)
                {
                    OpenFile(s_initMOXinfo.FullName);
                }
                else if (File.Exists(startupXmlPath) && LoadSavedFile(new FileInfo(startupXmlPath)))
                {
                    // The last session's layout comes back as an untitled design.
                    SetDesignIsUntitled();
                    // Clearing the undo history and saving one state makes the loaded layout the
                    // starting point of undo, and clearing the modified flag keeps it from
                    // counting as an unsaved change.
                    s_undoStack.Clear();
                    SaveUndoState();
                    ClearDesignModified();
                    // The same margin that DoSwitchView uses in the editor.
                    CenterViewOnWorkspace(0.03f);
                }
            }
            catch (Exception ex)
            {
                // A failure is reported, not thrown, and any later setup steps are skipped.
                ErrorReport.ReportException(ex, "frmMosaicDesigner_Load");
            }
        }

        private void focusProxy_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Marking the arrows as input keys keeps Windows from using them to move the focus, so
            // they reach the form's key handling.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) e.IsInputKey = true;
        }

        /// <summary>The toolbars' mnemonics answer Alt+letter only: plain letters are the designer's keys.</summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            // Without Alt the method returns false before the base call, so the letter goes on as
            // an ordinary key.
            return (ModifierKeys & Keys.Alt) != 0 && base.ProcessMnemonic(charCode);
        }

        private void SaveStartupXml()
        {
            try
            {
                // The folder is created first, as writing into a missing folder fails;
                // CreateDirectory does nothing when it already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(startupXmlPath));
                m_Design.WriteToXML(startupXmlPath);
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "SaveStartupXml");
            }
        }

        #region views

        /// <summary>
        /// Null for any tool mode not listed; DoSwitchView then shows none of the mode toolbars and
        /// UpdateDesignModeClientOffset adds no height for one.
        /// </summary>
        private ToolStrip ModeToolStrip
        {
            get
            {
                switch (s_ToolMode)
                {
                    case ToolMode.Workspace: return toolStripWorkspace;
                    case ToolMode.Content: return toolStripContent;
                    case ToolMode.Edit: return toolStripEdit;
                    case ToolMode.View: return toolStripView;
                    case ToolMode.Program: return toolStripProgram;
                    default: return null;
                }
            }
        }

        /// <summary>
        /// The editor shows the toolbars, the left panel and the scrollbars; the preview window
        /// and fullscreen show the design alone.
        /// </summary>
        private void DoSwitchView(ViewMode mode)
        {
            try
            {
                bool bEditor = mode == ViewMode.WorkspaceEditor;
                MyView.Mode = mode;
                // Any drag under way is dropped when the view changes.
                DragState = DragType.None;
                // Layout is suspended so the visibility changes below are laid out once, on
                // ResumeLayout.
                SuspendLayout();
                toolStripTop.Visible = bEditor;
                pnlLeftTools.Visible = bEditor;
                scrollH.Visible = bEditor;
                scrollV.Visible = bEditor;
                foreach (ToolStrip strip in new ToolStrip[] { toolStripWorkspace, toolStripContent, toolStripEdit, toolStripView, toolStripProgram })
                {
                    // In the editor only the toolbar of the current tool mode shows; in the other
                    // views all are hidden.
                    strip.Visible = bEditor && strip == ModeToolStrip;
                }
                ResumeLayout(true);
                // Fullscreen takes the border away and maximizes; every other view returns to a
                // normal window, and only the editor puts the border back, so the preview keeps
                // the border it had.
                if (mode == ViewMode.Fullscreen)
                {
                    SetWindowBorder(false);
                    WindowState = FormWindowState.Maximized;
                }
                else
                {
                    WindowState = FormWindowState.Normal;
                }
                if (bEditor)
                {
                    SetWindowBorder(true);
                    // Back in the editor the window is fully opaque and the content image is
                    // painted opaque, shown or hidden as its checkbox says.
                    Opacity = 1.0;
                    Content.PaintImage = !chkHideContentImage.Checked;
                    Content.PaintTransparent = false;
                }
                SetTransparency();
                s_Rotator.SetVisible(false);
                // The offset is updated after the toolbars change visibility so their heights are
                // current, then the world extent, then the view is centred: with the usual margin
                // in the editor, none in the other views.
                UpdateDesignModeClientOffset();
                UpdateWorldExtent(true);
                CenterViewOnWorkspace(bEditor ? 0.03f : 0f);
                if (bEditor) UpdateRotatorIndicators(false);
                InvalidateAll();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "DoSwitchView");
            }
        }

        private void SetWindowBorder(bool bBorder)
        {
            FormBorderStyle = bBorder ? FormBorderStyle.Sizable : FormBorderStyle.None;
        }

        /// <summary>The workspace starts right of the left panel and below the toolbars shown.</summary>
        private void UpdateDesignModeClientOffset()
        {
            bool bEditor = MyView.Mode == ViewMode.WorkspaceEditor;
            ToolStrip strip = ModeToolStrip;
            // With a 150-pixel left panel, a 25-pixel top toolbar and a 25-pixel mode toolbar, the
            // workspace starts at 150 across and 50 down; outside the editor both offsets are 0.
            MyView.ClientOffsetPxX = bEditor ? pnlLeftTools.Width : 0;
            MyView.ClientOffsetPxY = bEditor ? toolStripTop.Height + (strip != null ? strip.Height : 0) : 0;
        }

        private void frmMosaicDesigner_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (MyView.Mode != ViewMode.WorkspaceEditor) return;
                s_ptWheel = PointToClient(Control.MousePosition);
                // Whether the mouse was inside the viewport decides on the tick between zooming
                // about the mouse and about the view centre.
                s_bUseWheelCtrLoc = ViewportContains(s_ptWheel);
                s_iWheelDelta += e.Delta;
                // Notches that come close together are applied as one zoom on the next tick.
                tmrMouseWheel.Interval = 50;
                tmrMouseWheel.Enabled = true;
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "frmMosaicDesigner_MouseWheel");
            }
        }

        private void tmrMouseWheel_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrMouseWheel.Enabled = false;
                // Integer division truncates toward zero: with a scroll delta of 120, a sum of 200
                // gives 1 notch and keeps 80, and -200 gives -1 and keeps -80.
                int notches = s_iWheelDelta / SystemInformation.MouseWheelScrollDelta;
                s_iWheelDelta -= notches * SystemInformation.MouseWheelScrollDelta;
                if (notches == 0) return;
                // Each notch up zooms in as Zoom in does.
                float factor = (float)Math.Pow(1.0 - 0.16667, notches);
                if (s_bUseWheelCtrLoc)
                {
                    // The point under the mouse stays where it is: the view centre moves toward
                    // it by the same factor as the scale.
                    SizeF viewportSizePx;
                    GetViewportSizePx(out viewportSizePx);
                    float mmCtrX = MyView.mmOriginX + MyView.PixelsToMmSize(viewportSizePx.Width / 2);
                    float mmCtrY = MyView.mmOriginY + MyView.PixelsToMmSize(viewportSizePx.Height / 2);
                    float mmMouseX = MyView.PixelsClientToMmWorkX(s_ptWheel.X);
                    float mmMouseY = MyView.PixelsClientToMmWorkY(s_ptWheel.Y);
                    // With the centre at 100 mm, the mouse at 40 mm and a factor of 0.5, the new
                    // centre is 40 + 60 * 0.5 = 70 mm, so the mouse point keeps its place on
                    // screen.
                    DoZoomOnCenter(factor - 1f, mmMouseX + (mmCtrX - mmMouseX) * factor, mmMouseY + (mmCtrY - mmMouseY) * factor);
                }
                else
                {
                    DoZoomOnCurrentViewCenter(factor - 1f);
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "tmrMouseWheel_Tick");
            }
        }

        private void LoadBgImage(string path, bool bNoteUndo)
        {
            try
            {
                m_Design.SetBgImage(path);
                s_bPaintBgImage = true;
                // s_bGuard is raised only around the assignment that unchecks the hide box, so the
                // box matches the image just loaded.
                s_bGuard = true;
                chkHideBgImage.Checked = false;
                s_bGuard = false;
                // Callers pass false to load the image without recording an undo step.
                if (bNoteUndo) NoteUndoableChange();
                InvalidateAll();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "LoadBgImage");
            }
        }

        private void LoadContentImage(string path, bool bNoteUndo)
        {
            try
            {
                Content.LoadImage(path);
                Content.PaintImage = true;
                s_bGuard = true;
                chkHideContentImage.Checked = false;
                s_bGuard = false;
                // Transparency is set again now that the content image is shown.
                SetTransparency();
                if (bNoteUndo) NoteUndoableChange();
                InvalidateAll();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "LoadContentImage");
            }
        }

        #endregion views

        #region mouse and new tiles

        private void frmMosaicDesigner_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // While mouse events are ignored the previous press and move positions are kept.
                if (IgnoreMouseEvents) return;
                s_ptMouseDown = e.Location;
                s_ptMouseMove = e.Location;
                s_ptPrevMouseMove = e.Location;
                s_mmMouseDownX = MyView.PixelsClientToMmWorkX(e.X);
                s_mmMouseDownY = MyView.PixelsClientToMmWorkY(e.Y);
                // The move positions start at the press, so a click with no movement reads zero
                // movement.
                s_mmMouseMoveX = s_mmMouseDownX;
                s_mmMouseMoveY = s_mmMouseDownY;
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "frmMosaicDesigner_MouseDown");
            }
        }

        /// <summary>
        /// A click (no drag) in Edit mode places the chosen new tile, sets the rotation centre
        /// with Ctrl, toggles a tile with Shift, or selects the tile (and its group) under the
        /// mouse; on empty space it selects none. In Program mode it picks the tile to program.
        /// </summary>
        private void HandleDesignModeClick()
        {
            // The tile is picked at the press point, not at the release.
            Tile t = m_Design.PickTile(s_ptMouseDown);
            if (s_ToolMode == ToolMode.Edit)
            {
                // Placing a chosen new tile comes before Ctrl, Shift and selection; a copy of the
                // temporary tile is added, and the choice is then cleared so the next click
                // selects again.
                if (!NoNewTileSelected && TempTileIsVisible())
                {
                    Tile tile = new Tile(s_tempTile);
                    m_Design.Add(tile);
                    tile.Invalidate();
                    SelectTile(tile);
                    SelectNoNewTile();
                    UpdateAutoWorkspaceForTileChanges();
                    UpdateTileCountInfo();
                    NoteUndoableChange();
                }
                else if (ModifierKeys == Keys.Control)
                {
                    SetRotationAnchor(t);
                }
                else if (t == null)
                {
                    DoSelectNone();
                }
                else if (ModifierKeys == Keys.Shift)
                {
                    // The toggle returns the tile's group ID, and the whole group is set to the
                    // tile's new selected state.
                    int gid = SelectionToggle(t);
                    m_Design.SelectGroup(gid, t.Selected);
                    UpdateRotatorIndicators();
                }
                else
                {
                    SelectTile(t);
                }
            }
            else if (s_ToolMode == ToolMode.Program)
            {
                if (t == null) DoSelectNone();
                else SelectTile(t);
            }
        }

        private bool NoNewTileSelected
        {
            // An index below 0 means no new tile is chosen.
            get { return cboNewTile.SelectedIndex < 0; }
        }

        private void SelectNoNewTile()
        {
            cboNewTile.SelectedIndex = -1;
            // The temporary tile's last place is erased and the tile marked not valid, so it is
            // neither drawn nor placed.
            TempTileEraseLastLoc();
            TempTileSetNotValid();
        }

        /// <summary>The hidden new-tile list holds the choice; the temporary tile takes the model.</summary>
        private void SelectNewTileByTile(Tile tile)
        {
            s_tempTile.Copy(tile);
            int index = cboNewTile.FindStringExact(tile.Model.Name);
            // Setting the same index again raises no change event, so when the model is already
            // chosen the drag handle is set here directly.
            if (cboNewTile.SelectedIndex == index) DragSetHandle(s_refNewTileHandle);
            else cboNewTile.SelectedIndex = index;
        }

        /// <summary>Makes the tile a fresh tile of the chosen model at a work location.</summary>
        private void SetupNewTile(Tile tile, float mmX, float mmY)
        {
            bool bImperial;
            // The model is found from the list text; when none is found the tile keeps its model.
            TileableDisplay model = TileableDisplay.Find(cboNewTile.Text, out bImperial);
            if (model != null && tile.Model != model) tile.SetModel(model);
            // Selection, focus, group and anchor are reset so the tile starts fresh and alone.
            tile.Selected = false;
            tile.Focused = false;
            tile.GroupID = 0;
            tile.Anchor = RectAnchor.None;
            tile.MoveToLocMm(mmX, mmY);
            tile.SetVisible(true);
        }

        /// <summary>One picture per choice of the new-tile list, all to one scale.</summary>
        private void BuildTilePalette()
        {
            // At 12 mm per pixel a tile 600 mm wide gives a picture 50 pixels wide; the casts
            // truncate toward zero.
            const float mmPerPixel = 12f;
            int y = 4;
            foreach (object item in cboNewTile.Items)
            {
                bool bImperial;
                TileableDisplay model = TileableDisplay.Find(item.ToString(), out bImperial);
                Size sz = new Size((int)(model.mmOuter.Width / mmPerPixel), (int)(model.mmOuter.Height / mmPerPixel));
                Bitmap bmp = new Bitmap(sz.Width, sz.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                using (SolidBrush active = new SolidBrush(lblTileFont.BackColor))
                using (SolidBrush text = new SolidBrush(lblTileFont.ForeColor))
                using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    // The outer frame is black and the active area, at its offset, is filled with
                    // the tile label's back colour.
                    g.Clear(Color.Black);
                    PointF off = model.mmActiveOffset;
                    RectangleF r = new RectangleF(off.X / mmPerPixel, off.Y / mmPerPixel, model.mmActive.Width / mmPerPixel, model.mmActive.Height / mmPerPixel);
                    g.FillRectangle(active, r);
                    // The name and model code when they fit, else the code alone.
                    string caption = model.DisplayName.Replace(' ', '\n');
                    if (g.MeasureString(caption, lblTileFont.Font).Width > r.Width) caption = caption.Substring(caption.IndexOf('\n') + 1);
                    g.DrawString(caption, lblTileFont.Font, text, r, sf);
                }
                PictureBox pic = new PictureBox();
                pic.Image = bmp;
                pic.Size = sz;
                pic.Location = new Point(6, y);
                // The list text in Tag is what PaletteTile reads back to find the model.
                pic.Tag = item.ToString();
                pic.Cursor = Cursors.Hand;
                pic.MouseDown += new MouseEventHandler(PaletteTile_MouseDown);
                pic.MouseMove += new MouseEventHandler(PaletteTile_MouseMove);
                pic.MouseUp += new MouseEventHandler(PaletteTile_MouseUp);
                pnlTilesSubpanel.Controls.Add(pic);
                // Pictures are stacked down the panel with 6 pixels between them.
                y += sz.Height + 6;
            }
        }

        private static Tile PaletteTile(object sender)
        {
            bool bImperial;
            // Each call builds a new tile, so nothing is shared between drags or clicks.
            return new Tile(TileableDisplay.Find((string)((Control)sender).Tag, out bImperial));
        }

        private void PaletteTile_MouseDown(object sender, MouseEventArgs e)
        {
            s_ptPaletteDown = e.Location;
            s_bPaletteDragStarted = false;
        }

        private void PaletteTile_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left || s_bPaletteDragStarted) return;
                // The drag starts only when the mouse has moved more than 4 pixels across plus
                // down: 3 right and 2 down make 5 and start it.
                if (Math.Abs(e.X - s_ptPaletteDown.X) + Math.Abs(e.Y - s_ptPaletteDown.Y) <= 4) return;
                // Dragging a picture drags a one-tile design; DragEnter takes it from there.
                s_bPaletteDragStarted = true;
                MosaicDesign design = new MosaicDesign(false, false);
                design.Add(PaletteTile(sender));
                ((Control)sender).DoDragDrop(new DataObject(MosaicDesign.Format.Name, design), DragDropEffects.Copy);
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "PaletteTile_MouseMove");
            }
        }

        private void PaletteTile_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // A release without a drag chooses the model as the new tile; the tile's handle is
                // stored first so SelectNewTileByTile can use it.
                if (e.Button != MouseButtons.Left || s_bPaletteDragStarted) return;
                Tile tile = PaletteTile(sender);
                s_refNewTileHandle = tile.DragHandle;
                SelectNewTileByTile(tile);
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "PaletteTile_MouseUp");
            }
        }

        #endregion mouse and new tiles

        #region snapping and handles

        /// <summary>Snapping is on unless Ctrl is down, or only while it is down when the options say so.</summary>
        private bool UserControlOptionAndKeySaysSNAP()
        {
            bool bCtrl = (ModifierKeys & Keys.Control) != 0;
            // With the option off, snapping is on without Ctrl and off with it; with the option on
            // it is the other way round.
            return Properties.Settings.Default.OnlySnapWhenCtrlKeyDown ? bCtrl : !bCtrl;
        }

        /// <summary>
        /// While a tile is placed or moved in Edit mode, moves the point it is drawn from
        /// (s_mmMouseLastX/Y) so its active area lines up with a neighbour's at the gap.
        /// </summary>
        private void SnapFromMouseLocAndUpdateInfo()
        {
            // The location info is updated on every call, whether or not anything snaps.
            DoUpdateLocationInfo();
            bool bSnapX = false;
            bool bSnapY = false;
            // A tile is being placed when it is dragged, or when no drag is under way and a new
            // tile is chosen.
            bool bPlacing = DragState == DragType.MoveTile || (DragState == DragType.None && !NoNewTileSelected);
            if (s_ToolMode == ToolMode.Edit && bPlacing && UserControlOptionAndKeySaysSNAP())
            {
                PointF mmLoc = new PointF(s_mmMouseMoveX - s_mmDragTileLocOffset.X, s_mmMouseMoveY - s_mmDragTileLocOffset.Y);
                float mmDx, mmDy;
                // The 12-pixel reach is converted to millimetres at the current zoom, so snapping
                // reaches the same distance on screen at any zoom.
                m_Design.Grid.Snap(s_tempTile, mmLoc, MyView.PixelsToMmSize(12), out mmDx, out mmDy, out bSnapX, out bSnapY);
                // The mouse point is shifted by the same offsets the grid returned, so the
                // temporary tile is drawn where it snaps.
                s_mmMouseLastX = s_mmMouseMoveX + mmDx;
                s_mmMouseLastY = s_mmMouseMoveY + mmDy;
            }
            // The indicator is redrawn only when an axis starts or stops snapping.
            if (bSnapX != s_bSnapDraw1 || bSnapY != s_bSnapDraw2)
            {
                DrawSnapToIndicator(false);
                s_bSnapDraw1 = bSnapX;
                s_bSnapDraw2 = bSnapY;
                DrawSnapToIndicator(true);
            }
        }

        private void DrawSnapToIndicator(bool bShow)
        {
            // Hiding clears both flags, and the temporary tile's area is invalidated either way so
            // the next paint shows or leaves out the lines.
            if (!bShow)
            {
                s_bSnapDraw1 = false;
                s_bSnapDraw2 = false;
            }
            s_tempTile.Invalidate();
        }

        /// <summary>The snapped edges of the temporary tile's active area: left and right for X, top and bottom for Y.</summary>
        private void PaintSnapToIndicator(Graphics g)
        {
            // Nothing is painted while the temporary tile is not visible, even if the flags are
            // set.
            if (!(s_bSnapDraw1 || s_bSnapDraw2) || !TempTileIsVisible()) return;
            PointF[] c = s_tempTile.pxActiveCorners;
            using (Pen pen = new Pen(Color.Lime, 2f))
            {
                if (s_bSnapDraw1)
                {
                    g.DrawLine(pen, c[0], c[3]);
                    g.DrawLine(pen, c[1], c[2]);
                }
                if (s_bSnapDraw2)
                {
                    g.DrawLine(pen, c[0], c[1]);
                    g.DrawLine(pen, c[3], c[2]);
                }
            }
        }

        private void DrawDragHandle(Tile t, RectAnchor anchor)
        {
            PointF mm;
            t.GetActiveAnchorMm(anchor, out mm);
            PointF px = MyView.MmWorkToPixelsClient(mm);
            // A 9 by 9 square from 4 pixels left and above the anchor to 4 right and below,
            // centred on it.
            s_DragHandleRect = new Rectangle((int)px.X - 4, (int)px.Y - 4, 9, 9);
            s_bPaintDragHandle = true;
            Rectangle inv = s_DragHandleRect;
            // Three pixels are added around the square so the repaint also covers the outline pen.
            inv.Inflate(3, 3);
            Invalidate(inv);
        }

        private void EraseDragHandle()
        {
            // The area is invalidated only when the handle was painted, and the flag is cleared so
            // the repaint leaves it out.
            if (s_bPaintDragHandle)
            {
                Rectangle inv = s_DragHandleRect;
                inv.Inflate(3, 3);
                Invalidate(inv);
                s_bPaintDragHandle = false;
            }
        }

        private void PaintDragHandle(Graphics g)
        {
            if (s_bPaintDragHandle)
            {
                g.FillRectangle(Brushes.White, s_DragHandleRect);
                g.DrawRectangle(PlanarBrand.BrightOrangePen, s_DragHandleRect);
            }
        }

        #endregion snapping and handles

        #region rotation

        /// <summary>
        /// Ctrl+click: on a tile the nearest point of its active area becomes the rotation
        /// centre (the tile keeps it as its anchor), elsewhere the clicked point.
        /// </summary>
        private void SetRotationAnchor(Tile t)
        {
            // Clearing first leaves at most one tile holding an anchor after this call.
            ClearRotationAnchor();
            PointF mm = new PointF(s_mmMouseDownX, s_mmMouseDownY);
            if (t != null)
            {
                // On a tile the centre moves to the tile's anchor nearest the click, not the
                // clicked point.
                t.Anchor = t.PickNearestActiveAnchor(mm);
                t.GetActiveAnchorMm(t.Anchor, out mm);
            }
            s_mmUserSetRotationCtr = mm;
            s_RotationAnchorIsSet = true;
            // The open-area flag tells the rotation to use the stored point rather than a tile's
            // anchor.
            s_AnchorIsInOpenArea = t == null;
            InvalidateAll();
        }

        private void ClearRotationAnchor()
        {
            bool bWasSet = s_RotationAnchorIsSet;
            s_RotationAnchorIsSet = false;
            s_AnchorIsInOpenArea = false;
            foreach (Tile t in Tiles)
            {
                // Every tile's anchor is cleared, and a repaint is asked for only when an anchor
                // or the set flag was on.
                if (t.Anchor != RectAnchor.None)
                {
                    t.Anchor = RectAnchor.None;
                    bWasSet = true;
                }
            }
            if (bWasSet) InvalidateAll();
        }

        /// <summary>The user's rotation centre, else a tile's anchor, else the centre of the selection.</summary>
        private void FindCenterForSelectionRotation(out PointF mmCtr)
        {
            // The stored point is used only for an anchor set in open space.
            if (s_RotationAnchorIsSet && s_AnchorIsInOpenArea)
            {
                mmCtr = s_mmUserSetRotationCtr;
                return;
            }
            // For a tile anchor the point is read from the first tile holding one at rotate time,
            // so it follows the tile if it has moved.
            Tile anchored = Tiles.Find(t => t.Anchor != RectAnchor.None);
            if (anchored != null)
            {
                anchored.GetActiveAnchorMm(anchored.Anchor, out mmCtr);
                return;
            }
            float mmLeft, mmTop, mmWidth, mmHeight;
            m_Design.SelectionGetBounds(out mmLeft, out mmTop, out mmWidth, out mmHeight);
            mmCtr = new PointF(mmLeft + mmWidth / 2f, mmTop + mmHeight / 2f);
        }

        private void DoRotateSelectionMinus()
        {
            RotateSelection(-RotationStep);
        }

        private void DoRotateSelectionPlus()
        {
            RotateSelection(RotationStep);
        }

        private void RotateSelection(float deg)
        {
            try
            {
                // With nothing selected nothing turns and no undo step is recorded.
                if (m_Design.SelectionIsEmpty) return;
                PointF mmCtr;
                FindCenterForSelectionRotation(out mmCtr);
                foreach (Tile t in Tiles)
                {
                    if (t.Selected)
                    {
                        // Every selected tile turns about the same centre, and its grid entry is
                        // updated so snapping sees its new place.
                        t.IncrementRotation(deg, mmCtr);
                        m_Design.Grid.UpdateTile(t);
                    }
                }
                UpdateAutoWorkspaceForTileChanges();
                UpdateRotatorIndicators(false);
                // The tile last shown in the info window is refreshed with its new rotation and
                // place.
                DoUpdateTileInfo(s_LastInfoTile);
                NoteUndoableChange();
                InvalidateAll();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "RotateSelection");
            }
        }

        private void DoRotateContentMinus()
        {
            RotateContent(-RotationStep);
        }

        private void DoRotateContentPlus()
        {
            RotateContent(RotationStep);
        }

        private void RotateContent(float deg)
        {
            try
            {
                PointF mmCtr;
                // The content always turns about its own centre, and the rotator is moved to
                // follow it.
                Content.GetAnchorMm(RectAnchor.Center, out mmCtr);
                Content.IncrementRotation(deg, mmCtr);
                s_Rotator.SetLocation(Content);
                NoteUndoableChange();
                InvalidateAll();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "RotateContent");
            }
        }

        #endregion rotation

        #region info

        private bool InfoInInches { get { return s_frmInfo.optInfoUnitsInches.Checked; } }

        private string Length(float mm)
        {
            // Inches divide by 25.4 and keep two decimals, millimetres keep one: 100 mm reads
            // "3.94" or "100.0".
            return InfoInInches ? (mm / 25.4f).ToString("0.00") : mm.ToString("0.0");
        }

        private string XY(PointF mm)
        {
            return "x=" + Length(mm.X) + " y=" + Length(mm.Y);
        }

        /// <summary>
        /// The unit text is added only to the distance and size labels.
        /// </summary>
        private string Units { get { return InfoInInches ? " in" : " mm"; } }

        private void DoUpdateLocationInfo()
        {
            PointF mmMouse = new PointF(s_mmMouseMoveX, s_mmMouseMoveY);
            s_frmInfo.lblMouse.Text = "Mouse: " + XY(mmMouse);
            if (s_bMeasureFromSet)
            {
                // From a measure point 30 mm left and 40 mm above the mouse, the labels read
                // Dx=30.0, Dy=40.0 and a distance of 50.0 mm.
                float dx = mmMouse.X - s_mmMeasureFrom.X;
                float dy = mmMouse.Y - s_mmMeasureFrom.Y;
                s_frmInfo.lblFrom.Text = "From: " + XY(s_mmMeasureFrom);
                s_frmInfo.lblDxDy.Text = "Dx/y: Dx=" + Length(dx) + " Dy=" + Length(dy);
                s_frmInfo.lblDist.Text = "Dist: " + Length((float)Math.Sqrt(dx * dx + dy * dy)) + Units;
            }
        }

        private void MeasureFromMouseLoc()
        {
            // The measure point is the last mouse move position, and the distance labels are shown
            // from now on.
            s_mmMeasureFrom = new PointF(s_mmMouseMoveX, s_mmMouseMoveY);
            s_bMeasureFromSet = true;
            s_frmInfo.lblFrom.Visible = true;
            s_frmInfo.lblDxDy.Visible = true;
            s_frmInfo.lblDist.Visible = true;
            DoUpdateLocationInfo();
        }

        private void DoUpdateTileInfo(Tile t)
        {
            // The tile is kept so RotateSelection can refresh its info later; null clears every
            // tile label.
            s_LastInfoTile = t;
            if (t == null)
            {
                s_frmInfo.lblTile.Text = "Tile:";
                s_frmInfo.lblTileRot.Text = "Rot:";
                s_frmInfo.lblTileLoc.Text = "Corner: x= y=";
                s_frmInfo.lblTileCenter.Text = "Center: x= y=";
                s_frmInfo.lblTileSize.Text = "Size:";
                return;
            }
            PointF mmCtr;
            t.GetAnchorMm(RectAnchor.Center, out mmCtr);
            // The line is short, beside the rotation: the model code, P for portrait, and the ID.
            string[] names = t.Model.DisplayName.Split(' ');
            // The last word of the display name, P for a portrait model and the ID: "Name Code" in
            // portrait with ID 7 reads "Tile: CodeP #7".
            s_frmInfo.lblTile.Text = "Tile: " + names[names.Length - 1] + (t.Model.Portrait ? "P" : "") + (t.ID.Length > 0 ? " #" + t.ID : "");
            s_frmInfo.lblTileRot.Text = "Rot: " + t.degRotation.ToString("0.##") + " deg";
            s_frmInfo.lblTileLoc.Text = "Corner: " + XY(t.mmLocation);
            s_frmInfo.lblTileCenter.Text = "Center: " + XY(mmCtr);
            s_frmInfo.lblTileSize.Text = "Size: " + Length(t.mmSize.Width) + " x " + Length(t.mmSize.Height) + Units;
        }

        private void UpdateTileCountInfo()
        {
            // Only these three models are counted, each by an exact match of its display name;
            // tiles of any other model appear in no count.
            s_frmInfo.lblCountAD22.Text = TileCountText("Salvador AD22");
            s_frmInfo.lblCountAD46.Text = TileCountText("Pablo AD46");
            s_frmInfo.lblCountAD55.Text = TileCountText("Vincent AD55");
        }

        private string TileCountText(string displayName)
        {
            return displayName + ": " + Tiles.FindAll(t => t.Model.DisplayName == displayName).Count;
        }

        #endregion info
    }
}
