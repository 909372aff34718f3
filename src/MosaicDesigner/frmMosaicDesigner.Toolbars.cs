/*
 * Handles the designer form's toolbar buttons, menu items and left-panel controls, passing most
 * clicks to a Do-prefixed method that works on the design (m_Design), the view (MyView), the tile
 * chain (s_Chain) or the content layer. Those methods report exceptions through
 * Planar.ErrorReport. View changes follow one pipeline: set the scale, set the origin in
 * millimetres, then refresh the scale controls, the scrollbars and the cached workspace pixel
 * rectangle, and repaint. The flag s_bGuard is raised while code sets controls, so their change
 * handlers do not feed the values back. Design edits call NoteUndoableChange, and undo and redo
 * reload snapshot files from s_undoStack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Diagnostics;
using System.IO.Ports;
using Planar;

namespace MosaicDesigner
{
    public partial class frmMosaicDesigner : Form
    {
        /// <summary>
        /// Sends PTZ settings for the tile that has focus, on the port number taken from the port
        /// combo's text. With no focused tile it only shows a prompt and sends nothing, and any
        /// exception goes to the error report.
        /// </summary>
        private void DoSendTilePTZSettings()
        {
            try
            {
                Tile t = m_Design.GetFocusedTile();

                if (t != null)
                { 
                    // ComPortNumFromText is read at send time, so the current combo text decides
                    // the port.
                    m_Design.SetTilePTZ(t, ComPortNumFromText());
                }
                else
                {
                    MessageBox.Show("Please click the tile for which to send PTZ settings");
                    return;
                }
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoSendTilePTZSettings");
            }
        }

        private void mnuSendTilePTZSettings_Click(object sender, EventArgs e)
        {
            DoSendTilePTZSettings();
        }

        /// <summary>
        /// Mirrors DoSendTilePTZSettings but calls ClearTilePTZ on the focused tile. Nothing is
        /// sent when no tile has focus.
        /// </summary>
        private void DoResetTilePTZSetting()
        {
            try
            {
                Tile t = m_Design.GetFocusedTile();

                if (t != null)
                {
                    m_Design.ClearTilePTZ(t, ComPortNumFromText());
                }
                else
                {
                    MessageBox.Show("Please click the tile for which to reset PTZ settings");
                    return;
                }
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoResetTilePTZSetting");
            }
        }

        private void mnuResetTilePTZSettings_Click(object sender, EventArgs e)
        {
            DoResetTilePTZSetting();
        }

        /// <summary>
        /// Under the Mosaic protocol no tile is needed: the setup window opens, and its ID list is
        /// filled from every tile. Any other protocol sends the setup for the focused tile alone,
        /// and prompts when no tile has focus.
        /// </summary>
        private void DoSetupVideoInputAndOutput()
        {
            try
            {
                if (m_Design.m_Protocol == DisplayProtocol.Mosaic)
                {
                    ShowSetupForm();
                }
                else
                {
                    Tile t = m_Design.GetFocusedTile();

                    if (t != null)
                    {
                        m_Design.SetupVideoInputAndOutput(t, ComPortNumFromText());
                    }
                    else
                    {
                        MessageBox.Show("Please click the tile for which to send video input and output setup.");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoSetupVideoInputAndOutput");
            }
        }

        private void mnuSetupVideoInputAndOutput_Click(object sender, EventArgs e)
        {
            DoSetupVideoInputAndOutput();
        }

        //Begin handlers for events on Workspace Panel

        private void nudWorkspaceSize_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Both numeric controls are read, so a change to either one applies the full width
                // and height pair. UpdateWorkspaceControls sets s_bGuard while it writes these
                // values, which keeps those writes from re-entering SetWorkspaceSize.
                if (!s_bGuard)
                {
                   SetWorkspaceSize((float)nudWorkspaceWidth.Value, (float)nudWorkspaceHeight.Value);
		           // Re-centring runs after the resize, so it frames the new size that
		           // SetWorkspaceSize has just stored.
		           CenterViewOnWorkspace();
		        }
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "nudWorkspaceSize_ValueChanged");
            }
        }

        /// <summary>
        /// Stores the new size in meters, then recomputes the world extent, the cached workspace
        /// rectangle and the grid in that order. RenderWorkspaceView reads the size stored just
        /// before it. Undo points are skipped while a file is loading, so a load does not fill the
        /// history.
        /// </summary>
        private void SetWorkspaceSize(float metersWidth, float metersHeight, bool bUpdateControls = false)
        {
            // Note that we do not update controls because this action may have been invoked by moving the controls
            // and we do not want to move them again.

            m_Design.SetWorkspaceSizeMeters(metersWidth, metersHeight);
            // The flag is passed through, so the scrollbars are rebuilt here only when the caller
            // also asks for the panel controls to be refreshed.
            UpdateWorldExtent(bUpdateControls);
            RenderWorkspaceView();
            AdjustGrid();

            // Always update controls when called from the toolbar
            if (bUpdateControls)
               UpdateWorkspaceControls();

            // Don't undo while loading a file.
            if (!s_bLoadingFile)
                NoteUndoableChange();
        }

        /// <summary>
        /// Copies the design's workspace size and AutoWorkspace flag into the panel. While
        /// AutoWorkspace is on, the size, background and fit-to-tiles controls are disabled, so
        /// they cannot be set by hand.
        /// </summary>
        private void UpdateWorkspaceControls()
        {
            try
            {
                s_bGuard = true; // protect from change handlers

                nudWorkspaceWidth.Value = (decimal)m_Design.mWorkspaceWidth;
                nudWorkspaceHeight.Value = (decimal)m_Design.mWorkspaceHeight;

                chkAutoWorkspace.Checked = m_Design.AutoWorkspace;
                nudWorkspaceHeight.Enabled = !m_Design.AutoWorkspace;
                nudWorkspaceWidth.Enabled = !m_Design.AutoWorkspace;
                btnBackground.Enabled = !m_Design.AutoWorkspace;
                btnRemoveBg.Enabled = !m_Design.AutoWorkspace;
                chkTileBackground.Enabled = !m_Design.AutoWorkspace;
                tsbWorkspaceFitTiles.Enabled = !m_Design.AutoWorkspace;
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "UpdateWorkspaceControls");
            }
            finally
            {
                // The flag is cleared in finally, so an exception while writing values does not
                // leave every guarded handler disabled. One such exception is a NumericUpDown
                // given a Value outside its Minimum to Maximum range, which throws. The flag is a
                // plain bool, so this also clears it for any caller that had raised it.
                s_bGuard = false;
            }
        }

        /// <summary>
        /// Only caches the workspace rectangle in client pixels: its corner at world point (0,0)
        /// and its size at the current scale. Nothing is painted here, so callers invalidate
        /// afterwards.
        /// </summary>
        void RenderWorkspaceView()
        {
            s_workPxClientPos.X = MyView.MetersToPixelsXclient(0);
            s_workPxClientPos.Y = MyView.MetersToPixelsYclient(0);
            s_workPxClientSize.Width = MyView.MetersToPixelsSize(m_Design.mWorkspaceWidth);
            s_workPxClientSize.Height = MyView.MetersToPixelsSize(m_Design.mWorkspaceHeight);
        }

        private void GetViewportSizePx(out SizeF viewportSizePx)
        {
            viewportSizePx = new SizeF();
            // The viewport excludes the ruler offsets. Scrollbars are subtracted only in the
            // editor, where they are shown.
            viewportSizePx.Width = ClientRectangle.Width - MyView.ClientOffsetPxX;
            viewportSizePx.Height = ClientRectangle.Height - MyView.ClientOffsetPxY;
            // Example: a 1000×700 client with 20 px ruler offsets and 17 px scrollbars gives
            // 963×663 in the editor and 980×680 in other modes.
            if (MyView.Mode == ViewMode.WorkspaceEditor)
            {
                viewportSizePx.Width -= scrollV.Width;
                viewportSizePx.Height -= scrollH.Height;
            }
        }

        /// <summary>
        /// Points in the ruler strip, or over the editor's scrollbars, count as outside the
        /// viewport. The right and bottom edges count as inside.
        /// </summary>
        private bool ViewportContains(Point pt)
        {
            // Get point in client coordinates.  Ignore corner strip.

            if (pt.X >= MyView.ClientOffsetPxX && pt.Y >= MyView.ClientOffsetPxY)
            {
                // The limits come from ClientRectangle and move in by the scrollbar sizes in the
                // editor. For example, a 1000 px wide client with a 17 px bar accepts X up to 983.
                int iRight = ClientRectangle.Right;
                int iBottom = ClientRectangle.Bottom;
                if (MyView.Mode == ViewMode.WorkspaceEditor)
                {
                    iRight -= scrollV.Width;
                    iBottom -= scrollH.Height;
                }
                return (pt.X <= iRight && pt.Y <= iBottom);
            }
            else
                return false;
        }

        /// <summary>
        /// Re-center the view
        /// </summary>
        private void CenterViewOnWorkspace(float marginPct = 3f / 100f)
        {
            // Frames the whole workspace, whose top-left is (0,0) in millimetres, at the given
            // margin fraction.
            CenterViewOnRect(0, 0, m_Design.mmWorkspaceWidth, m_Design.mmWorkspaceHeight, marginPct);
        }

        /// <summary>
        /// Re-center the view
        /// </summary>
        private void CenterViewOnRect(float mmCtrOnX, float mmCtrOnY, float mmCtrOnWidth, float mmCtrOnHeight, float marginPct = 3f / 100f)
        {
            // Calculate rect to fit window
            SizeF viewportSizePx;
            // Picks the scale that fits the rect in the viewport minus a margin on each side. It
            // fits by height when the rect's aspect is below the viewport's, and by width
            // otherwise. Example: a 1000×500 px viewport and a 2000×500 mm rect (aspect 4 against
            // 2) fit by width. The margin is 0.03×500 = 15 px, the rect becomes 970×242.5 px, and
            // the scale is 2000/970 ≈ 2.06 mm per pixel.
            GetViewportSizePx(out viewportSizePx);
			float ctrOnAspect = mmCtrOnWidth / mmCtrOnHeight;
			float clientAspect = viewportSizePx.Width / viewportSizePx.Height;
			bool bWide = clientAspect > 1;
			bool bNarrower = ctrOnAspect < clientAspect;
			// The margin is a fraction of the viewport's shorter side, so it has the same pixel
			// size on all four edges.
			float margin = marginPct * (bWide ? viewportSizePx.Height : viewportSizePx.Width);
			SizeF pxWksp = new SizeF();
			if (bNarrower)
			{
				pxWksp.Height = viewportSizePx.Height - 2F * margin;
				pxWksp.Width = pxWksp.Height * ctrOnAspect;
			}
			else
			{
				pxWksp.Width = viewportSizePx.Width - 2F * margin;
				pxWksp.Height = pxWksp.Width / ctrOnAspect;
			}
			float mmPerPixelNew = mmCtrOnWidth / pxWksp.Width;

            // Establish scale first so we can calc origin.
            SetViewScale(mmPerPixelNew);

			// Set origin so rect is in middle
            PointF pxWkspUL = new PointF();
            // In the example the offsets are (1000−970)/2 = 15 px and (500−242.5)/2 = 128.75 px.
            // They are converted at the scale just set and subtracted from the rect's corner,
            // which gives the origin that puts the rect in the middle.
            pxWkspUL.X = (viewportSizePx.Width - pxWksp.Width) / 2;
            pxWkspUL.Y = (viewportSizePx.Height - pxWksp.Height) / 2;

            float newMmOrigX = mmCtrOnX - MyView.PixelsToMmSize(pxWkspUL.X);
            float newMmOrigY = mmCtrOnY - MyView.PixelsToMmSize(pxWkspUL.Y);

            MyView.SetOriginMm(newMmOrigX, newMmOrigY);

			UpdateViewScaleControls();

            // The refresh order matches DoZoomOnCenter: dependent view state first, then the
            // scrollbars and the cached workspace rectangle, then the repaint.
            UpdateForViewChanges();
            UpdateScrollbars();
            RenderWorkspaceView();
            InvalidateAll();
        }

        /// <summary>
        /// Multiplies mm per pixel by (1 + percent), then sets the origin so the given millimetre
        /// point sits at the viewport centre. A negative percent lowers mm per pixel and zooms in.
        /// Example: 2 mm/px with −0.16667 gives about 1.667 mm/px, and in an 800 px viewport the
        /// origin lands 400 px left of the point at the new scale.
        /// </summary>
        private void DoZoomOnCenter(float percent, float mmCtrViewX, float mmCtrViewY)
        {
            try
            {
                // As the zoom changes, the center of the view moves.
                SizeF viewportSizePx;
                GetViewportSizePx(out viewportSizePx);
                // The centre is rounded to whole pixels with midpoints away from zero, so a 963 px
                // width gives 482.
                int xctr = (int)Math.Round(viewportSizePx.Width / 2, MidpointRounding.AwayFromZero);
                int yctr = (int)Math.Round(viewportSizePx.Height / 2, MidpointRounding.AwayFromZero);

                float percentMagnitude = 1F + percent;
                float scaleNew = percentMagnitude * MyView.ScaleMmPerPixel;

                // Apply zoom
                SetViewScale(scaleNew);

                // Set origin based on center
                float mmOrigNewX = mmCtrViewX - MyView.PixelsToMmSize(xctr);
                float mmOrigNewY = mmCtrViewY - MyView.PixelsToMmSize(yctr);
                // The half-viewport distance is converted after SetViewScale, so it uses the new
                // scale. Converting it with the old scale would move the point off centre.
                MyView.SetOriginMm(mmOrigNewX, mmOrigNewY);

                UpdateViewScaleControls();
                UpdateForViewChanges();
                UpdateScrollbars();
                RenderWorkspaceView();
                InvalidateAll();
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoZoomOnCenter");
            }
        }

        /// <summary>
        /// Zooms about the millimetre point now at the viewport centre. The point is computed at
        /// the old scale, before DoZoomOnCenter changes it, so the same spot stays under the
        /// centre.
        /// </summary>
        private void DoZoomOnCurrentViewCenter(float percent)
        {
            try
            {
                // As the zoom changes, the center of the view moves.
                SizeF viewportSizePx;
                GetViewportSizePx(out viewportSizePx);
                int xctr = (int)Math.Round(viewportSizePx.Width / 2, MidpointRounding.AwayFromZero);
                int yctr = (int)Math.Round(viewportSizePx.Height / 2, MidpointRounding.AwayFromZero);

                float mmCtrViewX = MyView.mmOriginX + MyView.PixelsToMmSize(xctr);
                float mmCtrViewY = MyView.mmOriginY + MyView.PixelsToMmSize(yctr);
                DoZoomOnCenter(percent, mmCtrViewX, mmCtrViewY);
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoZoomOnCurrentViewCenter");
            }
        }

        /// <summary>
        /// The world is the workspace plus a margin on each side. Across, the margin is half of the
        /// client width less the ruler offset; down, it is half of the client height. Scrolling can
        /// therefore bring a workspace edge to the middle of the window. Example: a 1000 px client
        /// with a 20 px offset gives a 490 px horizontal margin, converted to meters at the current
        /// scale.
        /// </summary>
        private void UpdateWorldExtent(bool bUpdateControls = true)
        {
            MyView.WorldMarginWidth = MyView.PixelsToMetersSize(ClientRectangle.Width - MyView.ClientOffsetPxX) / 2;
            MyView.WorldMarginHeight = MyView.PixelsToMetersSize(ClientRectangle.Height) / 2;
            MyView.WorldWidth =  2 * MyView.WorldMarginWidth + m_Design.mWorkspaceWidth;
            MyView.WorldHeight = 2 * MyView.WorldMarginHeight + m_Design.mWorkspaceHeight;

            // Defaults to true. SetWorkspaceSize passes its own flag, which is false unless its
            // caller asks for control updates.
            if (bUpdateControls)
                UpdateScrollbars();
        }

        /// <summary>
        /// Each bar's range is the world size in pixels minus the viewport, and a bar is disabled
        /// when the world fits. Example: a 3000 px world in a 1000 px viewport gives Maximum 2000,
        /// SmallChange 20 and LargeChange 200. A 1500 px world gives 500, 5 and 50; LargeChange
        /// never drops below 10 and SmallChange never below 1.
        /// </summary>
        private void UpdateScrollbars()
        {

            try
            {
                // Raised because assigning Value fires ValueChanged, and DoScrollH and DoScrollV
                // skip their work while this flag is set.
                s_bGuard = true;
                // These sizes always subtract the scrollbars, whereas GetViewportSizePx subtracts
                // them only in the editor.
                int viewportWidth = ClientRectangle.Width - (scrollV.Width + MyView.ClientOffsetPxX);
                int viewportHeight = ClientRectangle.Height - (scrollH.Height + MyView.ClientOffsetPxY);
                int maxWidthPixels = MyView.MetersToPixelsSize(MyView.WorldWidth);
                int maxHeightPixels = MyView.MetersToPixelsSize(MyView.WorldHeight);

                // Horizontal scrollbar
                if (maxWidthPixels > viewportWidth)
                {
                    scrollH.Enabled = true;
                    scrollH.Maximum = maxWidthPixels - viewportWidth;
                    scrollH.SmallChange = Math.Max(scrollH.Maximum / 100, 1);
                    scrollH.LargeChange = Math.Max(scrollH.Maximum / 10, 10);
                    // Value is clamped to 0..Maximum, so an origin left of the world shows the bar
                    // at its start.
                    scrollH.Value = Math.Min(Math.Max(MyView.MetersToPixelsX(MyView.OriginX), 0), scrollH.Maximum);
                }
                else
                {
                    scrollH.Maximum = 0;
                    scrollH.SmallChange = 0;
                    scrollH.LargeChange = 0;
                    scrollH.Value = 0;
                    scrollH.Enabled = false;
                }

                // Vertical scrollbar
                if (maxHeightPixels > viewportHeight)
                {
                    scrollV.Enabled = true;
                    scrollV.Maximum = maxHeightPixels - viewportHeight;
                    scrollV.SmallChange = Math.Max(scrollV.Maximum / 100, 1);
                    scrollV.LargeChange = Math.Max(scrollV.Maximum / 10, 10);
                    scrollV.Value = Math.Min(Math.Max(MyView.MetersToPixelsY(MyView.OriginY), 0), scrollV.Maximum);
                }
                else
                {
                    scrollV.Maximum = 0;
                    scrollV.SmallChange = 0;
                    scrollV.LargeChange = 0;
                    scrollV.Value = 0;
                    scrollV.Enabled = false;
                }
            }
            catch
            {
                // The values are clamped into the bars' ranges above, so an origin outside the
                // world shows each bar at its nearest end instead of throwing here.
            }
            finally
            {
                s_bGuard = false;
            }
        }

        /// <summary>
        /// Moves the vertical origin to the bar's position and redraws. It is skipped while
        /// s_bGuard is set, so UpdateScrollbars writing Value does not move the view, unless
        /// s_bOverrideGuard forces it through.
        /// </summary>
        void DoScrollV()
        {
			try
            {
                if (!s_bGuard || s_bOverrideGuard)
                {
                    MyView.OriginY = MyView.PixelsToMetersY(scrollV.Value);
                    UpdateForViewChanges();
                    RenderWorkspaceView();
                    InvalidateAll();
                }
            }
			catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoScrollV");
            }
        }

        /// <summary>
        /// Both Scroll and ValueChanged lead here, so dragging and code changes to Value both reach
        /// DoScrollV, where the guard decides whether to act.
        /// </summary>
        private void scrollV_Scroll(object sender, ScrollEventArgs e)
        {
            DoScrollV();
        }

        private void scrollV_ValueChanged(object sender, EventArgs e)
        {
            DoScrollV();
        }

        /// <summary>
        /// Horizontal counterpart of DoScrollV, with the same guard rules.
        /// </summary>
        void DoScrollH()
        {
			try
            {
                if (!s_bGuard || s_bOverrideGuard)
                {
                    MyView.OriginX = MyView.PixelsToMetersX(scrollH.Value);
                    UpdateForViewChanges();
                    RenderWorkspaceView();
                    InvalidateAll();
                }
            }
			catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoScrollH");
            }
        }

        private void scrollH_Scroll(object sender, ScrollEventArgs e)
        {
            DoScrollH();
        }

        private void scrollH_ValueChanged(object sender, EventArgs e)
        {
            DoScrollH();
        }

        /// <summary>
        /// Wraps CenterViewOnWorkspace so a failure is reported instead of escaping the click
        /// handler.
        /// </summary>
        void DoCenterView()
        {
            try
            {
                CenterViewOnWorkspace();
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoCenterView");
            }
        }

        /// <summary>
        /// Frames the selection's bounds at the default margin, or the whole workspace when nothing
        /// is selected.
        /// </summary>
        void DoCenterViewOnSelection()
        {
            try
            {
                if (m_Design.SelectionIsEmpty)
                {
                    CenterViewOnWorkspace();
                }
                else
                {
                    float selBoundsMmLeft, selBoundsMmTop, selBoundsMmWidth, selBoundsMmHeight;
                    m_Design.SelectionGetBounds(out selBoundsMmLeft, out selBoundsMmTop, out selBoundsMmWidth, out selBoundsMmHeight);
                    CenterViewOnRect(selBoundsMmLeft, selBoundsMmTop,
                                    selBoundsMmWidth, selBoundsMmHeight);
                }
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoCenterViewOnSelection");
            }
        }

        /// <summary>
        /// Calls Content.Fit with the workspace rectangle and true; DoFitContentAroundWorkspace
        /// differs only by passing false. Afterwards s_Rotator is moved to the content's new
        /// location, an undo point is recorded and everything is repainted.
        /// </summary>
        void DoFitContentInWorkspace()
        {
            try
            {
                // Fit inside Workspace boundy
                Content.Fit(0, 0, m_Design.mmWorkspaceWidth, m_Design.mmWorkspaceHeight, true);
                s_Rotator.SetLocation(Content);
                NoteUndoableChange();
                InvalidateAll();
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoFitContentInWorkspace");
            }
        }

        /// <summary>
        /// Same steps as DoFitContentInWorkspace, with Fit's last argument false.
        /// </summary>
        void DoFitContentAroundWorkspace()
        {
            try
            {
                // Fit Workspace boundy in Content
                Content.Fit(0, 0, m_Design.mmWorkspaceWidth, m_Design.mmWorkspaceHeight, false);
                s_Rotator.SetLocation(Content);
                NoteUndoableChange();
                InvalidateAll();
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoFitContentAroundWorkspace");
            }
        }

        /// <summary>
        /// Records undo and repaints only when FitContentAroundTiles returns true; a false return
        /// leaves the undo history unchanged.
        /// </summary>
        void DoFitContentAroundTiles()
        {
            try
            {
                if (m_Design.FitContentAroundTiles())
                {
                    UpdateRotatorIndicators(true);
                    NoteUndoableChange();
                    InvalidateAll();
                }
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoFitContentAroundTiles");
            }
        }

        /// <summary>
        /// Same pattern as DoFitContentAroundTiles. After a successful centring,
        /// UpdateAutoWorkspaceForTileChanges runs first, because the tiles have moved.
        /// </summary>
        void DoCenterDesignInWorkspace()
        {
            try
            {
                if (m_Design.CenterDesignInWorkspace())
                {
                    UpdateAutoWorkspaceForTileChanges();
                    UpdateRotatorIndicators(true);
                    NoteUndoableChange();
                    InvalidateAll();
                }
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoCenterDesignInWorkspace");
            }
        }

        //End handlers for events on Workspace Panel

        //Begin handlers for events on Edit Panel

        void DoDuplicateTiles()
        {
            try
            {
                // Does nothing when there are no tiles. If there are tiles but no selection,
                // everything is selected first, so the whole design is duplicated.
                if (Tiles.Count > 0)
                {
                    if (m_Design.SelectionIsEmpty)
                    {
                        DoSelectAll(true);
                    }

                    float selTotalMmLeft, selTotalMmTop, selTotalMmWidth, selTotalMmHeight;
                    m_Design.SelectionGetBounds(out selTotalMmLeft, out selTotalMmTop, out selTotalMmWidth, out selTotalMmHeight);

                    float selActiveMmLeft, selActiveMmTop, selActiveMmWidth, selActiveMmHeight;
                    m_Design.SelectionGetActiveBounds(out selActiveMmLeft, out selActiveMmTop, out selActiveMmWidth, out selActiveMmHeight);
                    // The copy is shifted so its active area starts one ActiveActiveGap to the
                    // right of the original's. Example: total left 100, active left 150 and width
                    // 200, gap 10 give spaceRightOfActive 360, activePoint 50, moveActiveToHere
                    // 310 and dupXOffset 210, so the copied active area starts at 150 + 210 = 360.
                    float spaceRightOfActive = selActiveMmLeft + selActiveMmWidth + Properties.Settings.Default.ActiveActiveGap;
                    float activePoint = selActiveMmLeft - selTotalMmLeft;
                    float moveActiveToHere = spaceRightOfActive - activePoint;
                    float dupXOffset = moveActiveToHere - selTotalMmLeft;
                    // Copies stay on the same row, since only X is offset.
                    float dupYOffset = 0;

                    m_Design.SelectionDuplicate(dupXOffset, dupYOffset);
                    UpdateAutoWorkspaceForTileChanges();
                    UpdateRotatorIndicators(true);
                    UpdateTileCountInfo();
                    NoteUndoableChange();
                    InvalidateAll();
                }
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoDuplicateTiles");
            }
        }

        /// <summary>
        /// Switches tool mode in two halves. First it tears down the old mode: it saves the grid
        /// choice, calls SelectNoNewTile, dims the content, clears tile ID painting and hides the
        /// rotator. Then it sets up the panel, toolbar and highlights for the new mode. Picking the
        /// mode already active runs both halves again.
        /// </summary>
        void DoSelectToolMode(ToolMode m)
        {
            try
            {
                // s_ToolMode still holds the old mode here. The grid choice is saved whenever Edit
                // was the old mode, even when Edit is picked again, and is restored on the next
                // entry into Edit.
                bool justLeftEditMode = s_ToolMode == ToolMode.Edit;
                if (justLeftEditMode)
                { 
                    s_LastGridIdx = cboGrid.SelectedIndex;
                    SelectNoNewTile();
                }

                // The rotator is hidden on every switch; UpdateRotatorIndicators at the end brings
                // back what the new mode needs.
                s_Rotator.SetVisible(false);

                foreach (Tile t in Tiles)
                {
                    t.PaintID = false;
                }
                
                bool justLeftContentMode = s_ToolMode == ToolMode.Content;
                if (justLeftContentMode)
                {
                    // Leaving Content drops it to 0.2 opacity without handles; entering Content
                    // below raises it to 0.6 with handles.
                    Content.SetOpacity(0.2f);
                    Content.PaintHandles = false;

                    Content.Invalidate();
                }

                // The mode is assigned only after the cleanup above, which needs the old value.
                s_ToolMode = m;

                tsbWorkspace.Checked = s_ToolMode == ToolMode.Workspace;
                tsbContent.Checked = s_ToolMode == ToolMode.Content;
                tsbView.Checked = s_ToolMode == ToolMode.View;
                tsbEditTilesTool.Checked = s_ToolMode == ToolMode.Edit;
                tsbProgramTiles.Checked = s_ToolMode == ToolMode.Program;

                if (s_ToolMode == ToolMode.Edit)
                {
                    // A negative index means no grid choice was saved, so the combo keeps its
                    // current selection.
                    if (s_LastGridIdx >= 0)
                        cboGrid.SelectedIndex = s_LastGridIdx;

                    ShowLeftPanel(pnlEdit);
                    // The tiles subpanel spans the left tool panel's width and ends 8 px above the
                    // rotation label.
                    pnlTilesSubpanel.SetBounds(0, pnlTilesSubpanel.Top, pnlLeftTools.Bounds.Width, (lblRotation.Top - pnlTilesSubpanel.Top - 8));
                }
                else
                {
                    if (s_ToolMode != ToolMode.Edit)
                        SetNoGrid();

                    pnlEdit.Visible = false;
                }

                if (s_ToolMode == ToolMode.Workspace)
                {
                    ShowLeftPanel(pnlWorkspace);
                }
                else if (s_ToolMode == ToolMode.Content)
                {
                    ShowLeftPanel(pnlContent);
                    // Entering Content clears the tile selection.
                    DoSelectNone();
                    Content.SetOpacity(0.6f);
                    Content.PaintHandles = true;
                    Content.Invalidate();
                }
                else if (s_ToolMode == ToolMode.View)
                {
                    ShowLeftPanel(pnlView);
                }
                else if (s_ToolMode == ToolMode.Program)
                {
                    ShowLeftPanel(pnlProgram);
                    // Only Program mode paints tile IDs; every tile had PaintID cleared above, so
                    // no other mode keeps them.
                    foreach(Tile t in Tiles)
                    {
                        t.PaintID = true;
                    }
                }

                // Visibility is set by equality with the mode, so at most one panel and one
                // toolbar of each set stays visible. A mode with no entry, such as Invalid, shows
                // none of them.
                pnlWorkspace.Visible = s_ToolMode == ToolMode.Workspace;
                pnlContent.Visible = s_ToolMode == ToolMode.Content;
                pnlView.Visible = s_ToolMode == ToolMode.View;
                pnlProgram.Visible = s_ToolMode == ToolMode.Program;

                toolStripWorkspace.Visible = s_ToolMode == ToolMode.Workspace;
                toolStripContent.Visible = s_ToolMode == ToolMode.Content;
                toolStripEdit.Visible = s_ToolMode == ToolMode.Edit;
                toolStripView.Visible = s_ToolMode == ToolMode.View;
                toolStripProgram.Visible = s_ToolMode == ToolMode.Program;
                UpdateRotatorIndicators(true); // Gives us the benefit of: if (ToolMode.Content == s_ToolMode)
                InvalidateAll();
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoSelectToolMode");
            }
        }

        /// <summary>
        /// Remembers the panel so ResizeLeftPanel can size it again later. It takes the host's
        /// background colour, is sized, then is shown on top of the other panels.
        /// </summary>
        private void ShowLeftPanel(Panel pnlToShow)
        {
            s_pnlLastShown = pnlToShow;
            pnlToShow.BackColor = pnlLeftTools.BackColor;
            ResizeLeftPanel();
            pnlToShow.Visible = true;
            pnlToShow.BringToFront();
        }

        /// <summary>
        /// Fills the left tool panel above the logo; does nothing until some panel has been shown.
        /// </summary>
        private void ResizeLeftPanel()
        {
            if (s_pnlLastShown != null)
                s_pnlLastShown.SetBounds(0, 0, pnlLeftTools.Bounds.Width, pnlLeftTools.Bounds.Height - (pictLogo.Height));
        }

        /// <summary>
        /// Each listed control gets an explicit Cursor, because Windows Forms controls otherwise
        /// take the form's Cursor, which SetCursorFromToolMode changes.
        /// </summary>
        private void OneTimeCursorSetup()
        {
            // This code forces certain controls to display a default cursor instead of repeating
            // the cursor that we specify elsewhere for the form itself.
            
            toolStripTop.Cursor = Cursors.Default;
            toolStripContent.Cursor = Cursors.Default;
            toolStripEdit.Cursor = Cursors.Default;
            toolStripView.Cursor = Cursors.Default;
            toolStripWorkspace.Cursor = Cursors.Default;
            pnlLeftTools.Cursor = Cursors.Default;
            scrollH.Cursor = Cursors.Default;
            scrollV.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Uses the last recorded mouse position. Outside the viewport (rulers or editor
        /// scrollbars) the cursor is the default arrow. Inside, it is a cross in View mode, the No
        /// cursor for ToolMode.Invalid and the arrow otherwise.
        /// </summary>
        private void SetCursorFromToolMode()
        {
            if (ViewportContains(s_ptMouseMove))
            {
                switch (s_ToolMode)
                {
                    case ToolMode.Invalid:
                        this.Cursor = Cursors.No;
                        break;
                    case ToolMode.View:
                        this.Cursor = Cursors.Cross;
                        break;
                    default:
                        this.Cursor = Cursors.Default;
                        break;
                }
            }
            else
                this.Cursor = Cursors.Default;
        }
        
        private void tsbWorkspace_Click(object sender, EventArgs e)
        {
            DoSelectToolMode(ToolMode.Workspace);
        }

        private void tsbContent_Click(object sender, EventArgs e)
        {
            DoSelectToolMode(ToolMode.Content);
        }

        private void tsbView_Click(object sender, EventArgs e)
        {
            DoSelectToolMode(ToolMode.View);
        }

        private void tsbEditTilesTool_Click(object sender, EventArgs e)
        {
            DoSelectToolMode(ToolMode.Edit);
        }

        private void tsbProgramTiles_Click(object sender, EventArgs e)
        {
            DoSelectToolMode(ToolMode.Program);
        }

        private void tsbRevert_Click(object sender, EventArgs e)
        {
            DoRevertDesign();
        }

        /// <summary>
        /// Rebuilds the port list every time the list opens, so ports added or removed since the
        /// last opening appear. If GetPortNames throws, the old items stay, because Clear runs
        /// after it.
        /// </summary>
        private void cboPort_DropDown(object sender, EventArgs e)
        {
            try
            {
                var ports = SerialPort.GetPortNames();
                cboPort.Items.Clear();
                cboPort.Sorted = true;
                cboPort.Items.AddRange(ports);
            }
            catch
            {
                // Prevent bad user from unplugging a USB-based serial port without proper mouse clicks.
            }
        }

        /// <summary>
        /// Every text change, typed or picked, is stored in the COMport setting and pushed to the
        /// chain at once.
        /// </summary>
        private void cboPort_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.COMport = cboPort.Text;
            UpdateChainComPort();
        }

        /// <summary>
        /// Any exception is swallowed. If ComPortNumFromText throws, s_Chain.Port is never assigned
        /// and keeps its previous value.
        /// </summary>
        private void UpdateChainComPort()
        {
            try
            {
                s_Chain.Port = ComPortNumFromText();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs only when CanUndo is true. It steps the stack back and reloads that snapshot file.
        /// DesignModified then follows whether the stack's current state is the saved one, so
        /// undoing back to the save point clears it.
        /// </summary>
        private void DoUndo()
        {
            try
            {
                if (CanUndo)
                {
                    FileInfo prevFileInfo = s_undoStack.Undo();
                    // A snapshot that fails to load sends the stack back to the state it left.
                    if (!LoadSavedFile(prevFileInfo)) LoadSavedFile(s_undoStack.Redo());

                    DesignModified = !s_undoStack.CurrentStateIsSaved;

                    UpdateSaveAndUndoControls();
                    UpdateRotatorIndicators(true);
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "DoUndo");
            }
        }

        /// <summary>
        /// Mirror of DoUndo: steps forward with Redo, falls back with Undo if loading fails, and
        /// recomputes DesignModified from the stack in the same way.
        /// </summary>
        private void DoRedo()
        {
            try
            {
                if (CanRedo)
                {
                    FileInfo postFileInfo = s_undoStack.Redo();
                    // A snapshot that fails to load sends the stack back to the state it left.
                    if (!LoadSavedFile(postFileInfo)) LoadSavedFile(s_undoStack.Undo());

                    DesignModified = !s_undoStack.CurrentStateIsSaved;

                    UpdateSaveAndUndoControls();
                    UpdateRotatorIndicators(true);
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "DoRedo");
            }
        }

        private void tsbUndo_Click(object sender, EventArgs e)
        {
            DoUndo();
        }

        private void tsbRedo_Click(object sender, EventArgs e)
        {
            DoRedo();
        }

        private void tsbContentFitTiles_Click(object sender, EventArgs e)
        {
            DoFitContentAroundTiles();
        }

        private void btnFitContentAroundTiles_Click(object sender, EventArgs e)
        {
            DoFitContentAroundTiles();
        }

        private void tsbContentFitToWorkspace_Click(object sender, EventArgs e)
        {
            DoFitContentAroundWorkspace();
        }

        private void btnFitContentAroundWorkspace_Click(object sender, EventArgs e)
        {
            DoFitContentAroundWorkspace();
        }

        private void tsbFitContentInWorkspace_Click(object sender, EventArgs e)
        {
            DoFitContentInWorkspace();
        }

        private void btnFitContentInWorkspace_Click(object sender, EventArgs e)
        {
            DoFitContentInWorkspace();
        }

        private void tsbEditCenterInWorkspace_Click(object sender, EventArgs e)
        {
            DoCenterDesignInWorkspace();
        }

        private void btnCenterDesignInWorkspace_Click(object sender, EventArgs e)
        {
            DoCenterDesignInWorkspace();
        }

        private void tsbSelectAll_Click(object sender, EventArgs e)
        {
            DoSelectAll(true);
        }

        private void tsbSelectNone_Click(object sender, EventArgs e)
        {
            DoSelectNone();
        }

        private void tsbEditDuplicate_Click(object sender, EventArgs e)
        {
            DoDuplicateTiles();
        }

        private void tsbEditDelete_Click(object sender, EventArgs e)
        {
            DoDeleteSelectedTiles(false);
        }

        private void tsbViewCenter_Click(object sender, EventArgs e)
        {
            DoCenterView();
        }

        private void tsbViewCenterSelection_Click(object sender, EventArgs e)
        {
            DoCenterViewOnSelection();
        }

        /// <summary>
        /// Zoom in multiplies mm per pixel by 1 − 0.16667 ≈ 0.8333, which shrinks the world seen
        /// per pixel by about a sixth.
        /// </summary>
        private void tsbViewZoomIn_Click(object sender, EventArgs e)
        {
            DoZoomOnCurrentViewCenter(-0.16667F);
        }

        private void tsbViewZoomOut_Click(object sender, EventArgs e)
        {
            // 1200/6000 is 0.2, so zoom out multiplies by 1.2. Since 0.8333 × 1.2 ≈ 1, zooming in
            // and then out returns close to the starting scale.
            DoZoomOnCurrentViewCenter(+1200F/6000F);
        }

        private void tsbViewPreview_Click(object sender, EventArgs e)
        {
            DoPreview();
        }

        private void tsbViewFullscreen_Click(object sender, EventArgs e)
        {
            DoSwitchView(ViewMode.Fullscreen);
        }

        private void tsbViewLiveMask_Click(object sender, EventArgs e)
        {
            DoLiveMask();
        }

        /// <summary>
        /// Creates the setup window once and reuses it afterwards. The window is shown, owned by
        /// this form, if it is hidden, and restored from minimized. The chain's ID list is refilled
        /// from every tile before UpdateIDsCombo is called.
        /// </summary>
        private void ShowSetupForm()
        {
            if(null == frmSetup)
                frmSetup = new frmMosaicSetup(s_Chain);

            if(!frmSetup.Visible)
                frmSetup.Show(this);

            frmSetup.WindowState = FormWindowState.Normal;
            frmSetup.BringToFront();

            s_Chain.IDsClear();
            foreach (Tile tile in Tiles)
            {
                s_Chain.IDsAdd(tile.ID);
            }
            frmSetup.UpdateIDsCombo();
        }

        private void tsbProgramSetup_Click(object sender, EventArgs e)
        {
            DoSetupVideoInputAndOutput();
        }

        private void tsbProgramSetPTZ_Click(object sender, EventArgs e)
        {
            DoSendTilePTZSettings();
        }

        private void tsbProgramClearPTZ_Click(object sender, EventArgs e)
        {
            DoResetTilePTZSetting();
        }
        private void tsbProgramAutoID_Click(object sender, EventArgs e)
        {
            DoToggleAutoID();
        }

        private void tsbProgramShowID_Click(object sender, EventArgs e)
        {
            DoToggleShowID();
        }

        /// <summary>
        /// Sends the command to every display (address "*"). The button flips only after Send
        /// returns, so a send that throws leaves the button as it was; errors are swallowed with no
        /// report.
        /// </summary>
        private void DoToggleAutoID()
        {
            try
            {
                s_Chain.Addr = "*"; // All

                if (tsbProgramAutoID.Checked)
                {
                    s_Chain.Send("AUTO.ID=0");
                    tsbProgramAutoID.Checked = false;
                }
                else
                {
                    // AUTO.ID1 assigns IDs in addition to setups.
                    s_Chain.Send("AUTO.ID=1");
                    tsbProgramAutoID.Checked = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same pattern as DoToggleAutoID, with the OSD commands and the show-ID button.
        /// </summary>
        private void DoToggleShowID()
        {
            try
            {
                s_Chain.Addr = "*"; // All

                if (tsbProgramShowID.Checked)
                {
                    s_Chain.Send("OSD=0");
                    tsbProgramShowID.Checked = false;
                }
                else
                {
                    s_Chain.Send("OSD=1");
                    tsbProgramShowID.Checked = true;
                }
            }
            catch
            {
            }
        }

        private void tsbBringToFront_Click(object sender, EventArgs e)
        {
            DoBringSelectionToFront();
        }

        private void tsbSendToBack_Click(object sender, EventArgs e)
        {
            DoSendSelectionToBack();
        }

        private void tsbOptions_Click(object sender, EventArgs e)
        {
            DoSetUserOptions();
        }

        private void tsbGroup_Click(object sender, EventArgs e)
        {
            DoGroupGroup();
        }

        private void tsbUngroup_Click(object sender, EventArgs e)
        {
            DoGroupUngroup();
        }

        private void tsbContentInflate_Click(object sender, EventArgs e)
        {
            DoContentInflate(2F/100F);
        }

        /// <summary>
        /// The deflate step is chosen so that 1 − 2/102 = 100/102, the reciprocal of the inflate
        /// step's 1 + 2/100 = 1.02.
        /// </summary>
        private void tsbContentDeflate_Click(object sender, EventArgs e)
        {
            DoContentInflate(-2F / 102F);
        }

        /// <summary>
        /// Invalidates the content and the rotator before and after the change, so both the old and
        /// the new areas repaint. The rotator is moved to the resized content in between, and an
        /// undo point is recorded.
        /// </summary>
        private void DoContentInflate(float percentIncrement)
        {
            try
            {
                Content.Invalidate();
                s_Rotator.Invalidate();
                Content.Inflate(percentIncrement);
                s_Rotator.SetLocation(Content);
                Content.Invalidate();
                s_Rotator.Invalidate();
                NoteUndoableChange();
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "DoContentInflate");
            }
        }

        /// <summary>
        /// Opens a web page through Process.Start; a failure, such as no handler for the link, is
        /// reported instead of thrown.
        /// </summary>
        private void pictLogo_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/mosaic/");
            }
            catch (Exception ex)
            {
                Planar.ErrorReport.ReportException(ex, "pictLogo_Click");
            }
        }

        private void tsbExportMask_Click(object sender, EventArgs e)
        {
            DoExportMaskBitmap();
        }

        private void tsbAlignEqualHoriz_Click(object sender, EventArgs e)
        {
            DoAlignSchmearHorizontal();
        }

        private void tsbAlignEqualVert_Click(object sender, EventArgs e)
        {
            DoAlignSchmearVertical();
        }

        private void tsbAlignLeft_Click(object sender, EventArgs e)
        {
            DoAlignLeft();
        }

        private void tsbAlignTop_Click(object sender, EventArgs e)
        {
            DoAlignTop();
        }

        private void tsbAlignRight_Click(object sender, EventArgs e)
        {
            DoAlignRight();
        }

        private void tsbAlignBottom_Click(object sender, EventArgs e)
        {
            DoAlignBottom();
        }

        private void tsbAlignCenter_Click(object sender, EventArgs e)
        {
            DoAlignCenter();
        }

        private void tsbAlignMiddle_Click(object sender, EventArgs e)
        {
            DoAlignMiddle();
        }
        /// <summary>
        /// CheckedChanged fires on the button losing its check as well as on the one gaining it, so
        /// the protocol is set only when this button is the checked one. s_bGuard skips changes
        /// made from code.
        /// </summary>
        private void optProtocolMosaic_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!s_bGuard)
                {
                    if (optProtocolMosaic.Checked)
                        m_Design.m_Protocol = DisplayProtocol.Mosaic;
                    NoteUndoableChange();
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Matrix counterpart of optProtocolMosaic_CheckedChanged, with the same guard and checked
        /// test.
        /// </summary>
        private void optProtocolMatrix_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!s_bGuard)
                {
                    if (optProtocolMatrix.Checked)
                        m_Design.m_Protocol = DisplayProtocol.Matrix;
                    NoteUndoableChange();
                }
            }
            catch
            {
            }
        }
    }
}
