/*
 * Copies, cuts and pastes selected tiles through the clipboard as XML text, accepts tiles dragged
 * in from another Mosaic Designer window and design files dropped from outside, and handles a set
 * of option controls for protocol, unit ID, content resolution, workspace fitting, the info
 * window, image visibility and serial port choice. The shared flag s_bGuard is raised while code
 * writes to controls, and the change handlers that test it then do nothing. A paste loads the
 * clipboard XML into a temporary MosaicDesign, adds its tiles to m_Design, and may move them below
 * the active area. A drag runs in order: DragEnter stores the dragged design and sets
 * s_DesignDragoverInProgress, DragOver redraws the preview tile, and DragDrop adds a tile or
 * DragLeave clears that state.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Planar;
using System.IO.Ports;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace MosaicDesigner
{
    public partial class frmMosaicDesigner : Form
    {
        /// <summary>
        /// When not guarded, a change is noted as undoable whether the option became checked or
        /// unchecked, but the protocol is set only when it is checked; any exception is swallowed.
        /// </summary>
        private void optProtocolDHD_CheckedChanged(object sender, EventArgs e)
        {
            try {
                if (!s_bGuard) {
                    if (optProtocolDHD.Checked) m_Design.m_Protocol = DisplayProtocol.DHD;
                    NoteUndoableChange();
                }
            } catch { }
        }

        private void txtUnitID_TextChanged(object sender, EventArgs e)
        {
            // Skipped while s_bGuard is raised, so text written by UpdateUnitIDtextFromTile is not
            // fed back into the tile through DoSetTileIDfromText.
            if (!s_bGuard) DoSetTileIDfromText(txtUnitID.Text);
        }

        private void UpdateUnitIDtextFromTile(Tile t)
        {
            try {
                // The guard stays raised through the catch branch too and is lowered in the
                // finally, so the blanking in the catch does not trigger txtUnitID_TextChanged
                // either.
                s_bGuard = true;
                if (t.ID.Length > 0) {
                    txtUnitID.Text = t.ID;
                } else {
                    txtUnitID.Text = "";
                }
            } catch {
                // Reached when reading t.ID fails, for example when t or its ID is null, in which
                // case the box is simply blanked.
                txtUnitID.Text = "";
            } finally {
                s_bGuard = false;
            }
            // Designer:  Update dialog if open.
            if (frmSetup != null) frmSetup.UpdateUnitIDtextFromTile(t);
        }

        /// <summary>
        /// The clipboard is cleared before anything else, so with an empty selection or a failed
        /// write the clipboard ends up empty and false is returned; true means the selection's XML
        /// text is now on the clipboard.
        /// </summary>
        private bool DoCopySelectionToClipboard()
        {
            try {
                Clipboard.Clear();
                if (m_Design.SelectionCount() > 0) {
                    string xmlDesign = m_Design.WriteSelectionToXML();
                    //
                    // Try simple XML.
                    //
                    Clipboard.SetText(xmlDesign);
                    //
                    return true;
                }
            } catch (Exception ex) {
                ErrorReport.ReportException(ex, "DoCopySelectionToClipboard");
            }
            return false;
        }

        private void DoCutSelectionToClipboard()
        {
            // The selected tiles are deleted only when the copy returned true, so an empty
            // selection or a failed copy leaves the design untouched.
            try {
                // Designer
                if (DoCopySelectionToClipboard()) DoDeleteSelectedTiles(false);
            } catch (Exception ex) {
                ErrorReport.ReportException(ex, "DoCutSelectionToClipboard");
            }
        }

        private void DoPasteFromClipboard()
        {
            try {
                //
                // Paste is tricky.
                // - We must find the global selection bounds first.
                //
                if (Clipboard.ContainsText()) {
                    string xmlDesign = Clipboard.GetText();
                    MosaicDesign pastedDesign = new MosaicDesign(false, false);
                    if (pastedDesign.LoadXML(xmlDesign)) {
                        float selLeftX;
                        float selTopY;
                        float selWidth;
                        float selHeight;
                        // The selection bounds must be read here, before DoSelectNone discards the
                        // current selection; n of zero picks the branch where pasted tiles keep
                        // the coordinates stored in their XML.
                        int n = m_Design.SelectionGetBounds(
                            out selLeftX,
                            out selTopY,
                            out selWidth,
                            out selHeight);
                        // Both branches end with the pasted tiles, and only those, selected,
                        // because the old selection is cleared first and each added tile goes
                        // through SelectionAddTile.
                        if (n == 0) {
                            //
                            // Paste at the Current Location.
                            //
                            m_Design.DoSelectNone();
                            foreach (Tile tile in pastedDesign.m_Tiles) {
                                tile.SetView(MyView);
                                m_Design.Add(tile);
                                SelectionAddTile(tile);
                            }
                        } else {
                            //
                            // Find bounds of destination.
                            //
                            float activeLeftX;
                            float activeTopY;
                            float activeWidthMm;
                            float activeHeightMm;
                            m_Design.SelectionGetActiveBounds(
                                out activeLeftX,
                                out activeTopY,
                                out activeWidthMm,
                                out activeHeightMm);
                            // Example: active top 10 mm, active height 40 mm and a gap setting of
                            // 5 mm give a new active top of 55 mm; a selection top of 8 mm gives
                            // selTopToActiveTop 2 and newSelTopY 53, so the pasted block keeps the
                            // same vertical distance to the new active area that the copied
                            // selection had to the old one.
                            float activeBottomY = activeTopY + activeHeightMm;
                            float newActiveTopY = activeBottomY + Properties.Settings.Default.ActiveActiveGap;

                            float selTopToActiveTop = activeTopY - selTopY;
                            float newSelTopY = newActiveTopY - selTopToActiveTop;

                            m_Design.DoSelectNone();

                            foreach (Tile tile in pastedDesign.m_Tiles) {
                                tile.SetView(MyView);
                                m_Design.Add(tile);
                                SelectionAddTile(tile);
                            }

                            // The bounds are taken from the pasted design's own tiles after they
                            // were added; the move below iterates pastedDesign.m_Tiles, the same
                            // objects that were passed to m_Design.Add.
                            float pastedLeftX;
                            float pastedTopY;
                            pastedDesign.TilesGetBounds(out pastedLeftX, out pastedTopY, 
                                out float pastedWidthMm, out float pastedHeightMm, false, false);
                            // Example: selLeftX 20 and pastedLeftX 100 give an X offset of -80,
                            // lining the pasted block's left edge up with the current selection;
                            // newSelTopY 53 and pastedTopY 0 give a Y offset of 53.
                            float pasteOffsetX = selLeftX - pastedLeftX;
                            float pasteOffsetY = newSelTopY - pastedTopY;
                            foreach (Tile tile in pastedDesign.m_Tiles) {
                                tile.MoveByOffsetMm(pasteOffsetX, pasteOffsetY);
                                tile.Invalidate();
                            }
                        }
                        // The temporary design is cleared only after its tiles have been added and
                        // moved; then the workspace may refit, and the indicators, counts and undo
                        // history are refreshed once for the whole paste.
                        pastedDesign.ClearAll();
                        UpdateAutoWorkspaceForTileChanges();
                        UpdateRotatorIndicators(true);
                        UpdateTileCountInfo();
                        NoteUndoableChange();
                    }
                }
            } catch (Exception ex) {
                ErrorReport.ReportException(ex, "DoPasteFromClipboard");
            }
        }

        private void tsbEditPaste_Click(object sender, EventArgs e)
        {
            DoPasteFromClipboard();
        }

        private void tsbEditCopy_Click(object sender, EventArgs e)
        {
            DoCopySelectionToClipboard();
        }

        private void tsbEditCut_Click(object sender, EventArgs e)
        {
            DoCutSelectionToClipboard();
        }

        /// <summary>
        /// Leaving the form drops any pending new tile; errors here are ignored.
        /// </summary>
        private void frmMosaicDesigner_Deactivate(object sender, EventArgs e)
        {
            try {
                SelectNoNewTile();
            } catch { }
        }

        /// <summary>
        /// Reached from cboContentRes_TextChanged only after ContentProjection.IsValidResolution
        /// has accepted w and h.
        /// </summary>
        private void ChangeContentResolution(int w, int h)
        {
            Content.ChangeResolution(w, h);
            InvalidateAll();
            NoteUndoableChange();
        }

        private void UpdateControls()
        {
            try {
                // Raised so that the checkbox and combo assignments below do not fire their change
                // handlers back into the design; the finally lowers it even on failure.
                s_bGuard = true;

                chkTileBackground.Checked = m_Design.TileBackground;

                UpdateContentResolutionCombo();

                UpdateWorkspaceControls();

                UpdateProtocolOpts();
            } catch { } finally {
                s_bGuard = false;
            }
        }
        private void UpdateContentResolutionCombo()
        {
            // A caller's guard, such as UpdateControls', stays raised when this returns.
            bool bWasGuarded = s_bGuard;
            try {
                //
                // If the value exists anywhere just set it.
                // If it doesn't add it to the list.
                //
                s_bGuard = true;
                string pxlRes = Content.ResolutionAsString;
                // FindStringExact returns -1 when no item matches, so a resolution not yet listed,
                // such as "2560x1440", is appended and the whole list is written back to settings.
                int n = cboContentRes.FindStringExact(pxlRes);
                if (n < 0) {
                    // new value.
                    cboContentRes.Items.Add(pxlRes);
                    SaveContentResolutions();
                }
                // Setting Text while the guard is raised keeps cboContentRes_TextChanged from
                // reapplying the same resolution.
                cboContentRes.Text = pxlRes;
            } catch { } finally {
                s_bGuard = bWasGuarded;
            }
        }

        /// <summary>
        /// Joins the non-empty item texts with ";", so items "1920x1080" and "3840x2160" are stored
        /// as "1920x1080;3840x2160".
        /// </summary>
        private void SaveContentResolutions()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < cboContentRes.Items.Count; i++) {
                string textResStr = cboContentRes.GetItemText(cboContentRes.Items[i]);
                if (!string.IsNullOrEmpty(textResStr)) {
                    if (i > 0) sb.Append(";");
                    sb.Append(textResStr);
                }
            }
            Properties.Settings.Default.ContentResolutionList = sb.ToString();
        }

        /// <summary>
        /// The built-in defaults go in first, LoadContentResolutions may replace them with the
        /// stored list, and the current resolution is then added if neither list has it.
        /// </summary>
        private void RebuildContentResolutionsList()
        {
            try {
                cboContentRes.Items.Clear();
                cboContentRes.Items.AddRange(new object[]
                {
                    "1920x1080",
                    "2880x2880",
                    "3840x2160",
                });
                LoadContentResolutions();
                UpdateContentResolutionCombo();
            } catch { }
        }
        private void LoadContentResolutions()
        {
            try {
                string arrayStr = Properties.Settings.Default.ContentResolutionList;
                //
                // The format is  ZxZ+ ";" or empty.
                //
                if (!(string.IsNullOrEmpty(arrayStr) || !arrayStr.Contains(";"))) {
                    string[] comboArray = arrayStr.Split(';');
                    cboContentRes.Items.Clear();
                    cboContentRes.Items.AddRange(comboArray);
                }
            } catch { }
        }

        private void cboContentRes_SelectedIndexChanged(object sender, EventArgs e)
        {
            try {
            } catch { }
        }

        private void cboContentRes_TextChanged(object sender, EventArgs e)
        {
            try {
                if (!s_bGuard) {
                    //
                    // Need to find where the x-separator is. Not sure what
                    // is valid in all cultures, and need to avoid language issues.
                    //
                    string contentResStr = cboContentRes.Text;
                    // kx must be past the first character and inside the string, so text that
                    // starts with a non-digit or has no separator is ignored; the width is the
                    // text before kx and the height runs from jy to the end.
                    int kx = Utilities.IndexOfFirstNonDecimalDigitChar(contentResStr);
                    if ((kx > 0) && (kx < contentResStr.Length)) {
                        string sWidth = contentResStr.Substring(0, kx);
                        int jy = Utilities.IndexOfFirstDecimalDigit(contentResStr, kx);
                        string sHeight = contentResStr.Substring(jy);
                        // Convert.ToInt32 throws on text that is not a number, and the empty catch
                        // then leaves the current resolution unchanged, as does a pair rejected by
                        // IsValidResolution.
                        int w = Convert.ToInt32(sWidth);
                        int h = Convert.ToInt32(sHeight);
                        if(ContentProjection.IsValidResolution(w, h)) ChangeContentResolution(w, h);
                    }
                }
            } catch {
            }
        }

        private void DoFitWorkspaceAroundTiles()
        {
            try {
                //
                // Update the bitmap to match any Tiles by growing the bitmap
                // to match as needed.
                //
                float newLeftmostXCoordinateMm;
                float newTopmostYCoordinateMm;
                // Nothing happens unless the fit reports a change; non-zero out values shift
                // Content by that many millimetres before the view is recentred, redrawn and an
                // undoable change is noted.
                if(m_Design.FitWorkspaceAroundTiles(out newLeftmostXCoordinateMm, out newTopmostYCoordinateMm)) {
                    if (newLeftmostXCoordinateMm != 0 || newTopmostYCoordinateMm != 0) {
                        Content.MoveByOffsetMm(newLeftmostXCoordinateMm, newTopmostYCoordinateMm);
                    }
                    CenterViewOnWorkspace(0.03f);
                    RenderWorkspaceView();
                    UpdateWorkspaceControls();
                    NoteUndoableChange();
                }
            } catch {
            }
        }

        private void UpdateAutoWorkspaceForTileChanges()
        {
            if (m_Design.AutoWorkspace) {
                // Runs only when AutoWorkspace is on and notes no undoable change itself; callers
                // such as paste and drop note it afterwards, and unlike DoFitWorkspaceAroundTiles
                // it does not recentre the view.
                if (m_Design.FitWorkspaceAroundTiles(out float newLeftmostXCoordinateMm, out float newTopmostYCoordinateMm)) {
                    if (newLeftmostXCoordinateMm != 0 || newTopmostYCoordinateMm != 0) {
                        //
                        // Workspace moved this much left-right, up-down.
                        //
                        Content.MoveByOffsetMm(newLeftmostXCoordinateMm, newTopmostYCoordinateMm);
                        // The view origin and, when set, the user rotation anchor are shifted by
                        // the same offsets as Content, so all three move in step with the
                        // workspace.
                        MyView.OffsetOriginMm(newLeftmostXCoordinateMm, newTopmostYCoordinateMm);
                        if (s_RotationAnchorIsSet) {
                            s_mmUserSetRotationCtr.X += newLeftmostXCoordinateMm;
                            s_mmUserSetRotationCtr.Y += newTopmostYCoordinateMm;
                        }
                        UpdateForViewChanges();
                        UpdateRotatorIndicators(false);
                    }
                    RenderWorkspaceView();
                    UpdateWorkspaceControls();
                    InvalidateAll();
                }
            }
        }
        private void tsbWorkspaceFitTiles_Click(object sender, EventArgs e)
        {
            DoFitWorkspaceAroundTiles();
        }


        private void tsbInfo_Click(object sender, EventArgs e)
        {
            DoToggleInfoVisible();
        }

        private void s_frmInfo_UnitsChanged(object sender, EventArgs e)
        {
            try {
                // Both the location and the last shown tile are redisplayed in the new units, and
                // the inches error label is shown only while inches are selected.
                DoUpdateLocationInfo();
                DoUpdateTileInfo(s_LastInfoTile);
                s_frmInfo.lblInchesError.Visible = s_frmInfo.optInfoUnitsInches.Checked;
            } catch {
            }
        }

        private void DoToggleInfoVisible()
        {
            try {
                if (s_frmInfo.Visible) {
                    s_frmInfo.Hide();
                } else {
                    // Show(this) makes the info window owned by this form, and the tile count is
                    // refreshed each time it is shown.
                    s_frmInfo.Show(this);
                    // Need this or the window is behind this window.
                    s_frmInfo.BringToFront();
                    UpdateTileCountInfo();
                }
            } catch {
            }
        }

        private void chkAutoWorkspace_CheckedChanged(object sender, EventArgs e)
        {
            try {
                // Turning AutoWorkspace on clears the background image and fits the workspace;
                // DoFitWorkspaceAroundTiles notes an undoable change itself when the fit changes
                // anything, so an extra one is noted only when the design is not already marked
                // modified.
                if (!s_bGuard) {
                    m_Design.AutoWorkspace = chkAutoWorkspace.Checked;
                    if (m_Design.AutoWorkspace) {
                        //
                        // Clear image and request automatic repopulation.
                        //
                        ClearBgImage();
                        DoFitWorkspaceAroundTiles();
                        if(!this.DesignModified) NoteUndoableChange();
                    } else {
                        //
                        // Just show the bitmap.
                        //
                        RenderWorkspaceView();
                        UpdateWorkspaceControls();
                        NoteUndoableChange();
                    }
                    InvalidateAll();
                }
            } catch {
            }
        }

        // Tile drag between Mosaic Designer applications.

        private void frmMosaicDesigner_DragEnter(object sender, DragEventArgs e)
        {
            // Only data in MosaicDesign.Format.Name with at least one tile is taken; the view and
            // tool are switched to the workspace editor in Edit mode if needed, and the dragged
            // design and in-progress flag are stored for DragOver and DragDrop to read.
            try {
                //
                // These happen only inside the receiver's client area including
                // the margins outside the bitmap.
                //
                if (e.Data.GetDataPresent(MosaicDesign.Format.Name)) {
                    var draggedDesign = (MosaicDesign)e.Data.GetData(MosaicDesign.Format.Name, false);
                    if ((draggedDesign != null) && (draggedDesign.m_Tiles.Count > 0)) {
                        if (MyView.Mode != ViewMode.WorkspaceEditor || s_ToolMode != ToolMode.Edit) {
                            DoSwitchView(ViewMode.WorkspaceEditor);
                            DoSelectToolMode(ToolMode.Edit);
                        }
                        Tile tile = draggedDesign.FirstTile;
                        // The tool mode is tested again after the switch, and the drag starts,
                        // with a Copy effect and the first tile as the moving preview drawn with
                        // no offset, only in Edit mode.
                        if ((tile != null) && (s_ToolMode == ToolMode.Edit)) {
                            //
                            // Start a draw process.
                            //
                            e.Effect = DragDropEffects.Copy;
                            s_draggedDesign = draggedDesign;
                            s_DesignDragoverInProgress = true;
                            s_refNewTileHandle = tile.DragHandle;
                            SelectNewTileByTile(tile);
                            SnapFromMouseLocAndUpdateInfo();
                            DrawTempTileAtGridOrMouseLoc(0, 0);
                            DragSetHandle(tile.DragHandle);
                        }
                    }
                }
            } catch (Exception ex) {
                ErrorReport.ReportException(ex, "frmMosaicDesigner_DragEnter");
            }
        }

        private void frmMosaicDesigner_DragLeave(object sender, EventArgs e)
        {
            try {
                // Clearing both fields makes a later DragOver or DragDrop skip the design path
                // until a fresh DragEnter stores a design again.
                s_draggedDesign = null;
                s_DesignDragoverInProgress = false;
                TempTileEraseLastLoc();
            } catch (Exception ex) {
                ErrorReport.ReportException(ex, "frmMosaicDesigner_DragLeave");
            }
        }

        private void frmMosaicDesigner_DragOver(object sender, DragEventArgs e)
        {
            try {
                var ptScreenPointMouseLoc = new Point(e.X, e.Y);

                // A repeated screen position returns at once, skipping every step below including
                // the effect update.
                if (ptScreenPointMouseLoc == s_LastDragOverLocScreen) {                  // Screen coordinates?
                    return;
                } else {
                    s_LastDragOverLocScreen = ptScreenPointMouseLoc;
                }
                e.Effect = DragDropEffects.None;                                        // Change to allowed, below.

                // In Client Listener Coordinates Now.  Filter areas N.A.
                Point ptClientPointMouseLoc = PointToClient(ptScreenPointMouseLoc);
                // Points outside the client rectangle return early without updating the stored
                // mouse positions.
                if (!ClientRectangle.Contains(ptClientPointMouseLoc)) {                 // Can be various false starts as mouse leaves (or passes by) control.
                    return;
                } else {
                    s_LastDragOverLocClient = ptClientPointMouseLoc;
                }
                s_ptMouseMove = ptClientPointMouseLoc;
                // The client pixel position is turned into workspace millimetres and stored as
                // both the current and last mouse position for the snapping code that follows.
                s_mmMouseMoveX = MyView.PixelsClientToMmWorkX(s_ptMouseMove.X);         // No origin adjust.
                s_mmMouseMoveY = MyView.PixelsClientToMmWorkY(s_ptMouseMove.Y);
                s_mmMouseLastX = s_mmMouseMoveX;
                s_mmMouseLastY = s_mmMouseMoveY;

                // File drops are tested before the dragged design, so a file list always gets
                // Link; plain text gets None.
                if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                    e.Effect = DragDropEffects.Link;                            // External Drag DROP.
                } else if ((s_draggedDesign != null) && s_DesignDragoverInProgress) {
                    Tile tile = s_draggedDesign.FirstTile;
                    if ((tile != null) && (s_ToolMode == ToolMode.Edit)) {
                        e.Effect = DragDropEffects.Copy;
                        SnapFromMouseLocAndUpdateInfo();
                        // During the drag the preview is drawn at the snapped location plus
                        // s_mmDragTileLocOffset, whereas DragEnter drew it with a zero offset.
                        DrawTempTileAtGridOrMouseLoc(s_mmDragTileLocOffset.X,s_mmDragTileLocOffset.Y);
                    }
                } else if (e.Data.GetDataPresent(DataFormats.StringFormat)) {
                    //               
                    // Reject others.
                    //
                    e.Effect = DragDropEffects.None;
                    string text = (string)e.Data.GetData(DataFormats.StringFormat, false);
                    if ((text != null) && (text.Length > 0)) {
                    }
                }
            } catch (Exception ex) {
                ErrorReport.ReportException(ex, "frmMosaicDesigner_DragOver");
            }
        }

        private void frmMosaicDesigner_DragDrop(object sender, DragEventArgs e)
        {
            try {
                //
                // The target side of the DragDrop between Mosaic Designers.
                //
                if ((s_draggedDesign != null) && s_DesignDragoverInProgress) {
                    Tile tile = s_draggedDesign.FirstTile;
                    if ((tile != null) && (s_ToolMode == ToolMode.Edit)) {
                        if (TempTileIsVisible()) {
                            tile = new Tile(s_tempTile);
                            m_Design.Add(tile);
                            tile.Invalidate();
                            SelectTile(tile);
                            UpdateAutoWorkspaceForTileChanges();
                            UpdateTileCountInfo();
                            NoteUndoableChange();
                        }
                        // The new-tile preview and the drag state are cleared whether or not a
                        // tile was added.
                        SelectNoNewTile();
                        s_draggedDesign = null;
                        s_DesignDragoverInProgress = false;
                    }
                } else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                    string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                    if ((files != null) && (files.Length > 0)) {
                        DoOpenDesign(files[0]);
                    }
                } else if(e.Data.GetDataPresent(DataFormats.StringFormat)) {
                    string text = (string)e.Data.GetData(DataFormats.StringFormat, false);
                    if ((text != null) && (text.Length > 0)) {
                    }
                }
            } catch (Exception ex) {
                ErrorReport.ReportException(ex, "frmMosaicDesigner_DragDrop");
            }
        }

        private void chkHideBgImage_CheckedChanged(object sender, EventArgs e)
        {
            try {
                if (!s_bGuard) {
                    // The checkbox hides the image, so its value is inverted before being stored.
                    s_bPaintBgImage = !chkHideBgImage.Checked;
                    InvalidateAll();
                }
            } catch {
            }
        }

        private void chkHideContentImage_CheckedChanged(object sender, EventArgs e)
        {
            try {
                if (!s_bGuard) {
                    // SetTransparency runs after the content image flag changes and before the
                    // repaint.
                    Content.PaintImage = !chkHideContentImage.Checked;
                    SetTransparency();
                    InvalidateAll();
                }
            } catch {
            }
        }

        private void btnScanSerialPorts_Click(object sender, EventArgs e)
        {
            try {
                using (frmScanAndPickPort dlg = new frmScanAndPickPort()) {
                    if (dlg.ShowDialog(this) == DialogResult.OK) {
                        string pname = dlg.SelectedPortName;
                        // A leading "COM" in any letter case is stripped, so "COM7" puts "7" in
                        // the box; other names are used whole, and a cancelled dialog leaves
                        // cboPort unchanged.
                        if (pname.StartsWith("COM", StringComparison.CurrentCultureIgnoreCase))
                            cboPort.Text = pname.Substring(3);
                        else
                            cboPort.Text = pname;
                    }
                }
            } catch {
            }
        }

        protected override void Dispose(bool disposing)
        {
            try {
                // The components container is disposed only for an explicit dispose, and the
                // finally makes base.Dispose run even if that throws.
                if (disposing && (components != null)) {
                    components.Dispose();
                }
            } finally {
                base.Dispose(disposing);
            }
        }
    }
}
