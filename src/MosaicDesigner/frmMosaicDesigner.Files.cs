/*
 * Manages the designer form's file lifecycle and several view controls: it draws a manual grid
 * over the workspace, applies zoom, and creates, opens, saves, reverts and exports designs. New,
 * open and close first pass through CheckSaveChangesOrCancel, which may save. Saves go through
 * SaveMOX, and opens go through OpenFile into LoadSavedFile, which rebuilds the design with
 * ClearAll before reading XML. Undo snapshots are whole-design XML files written into s_undoStack
 * slots by SaveUndoState; NoteUndoableChange skips them while s_bLoadingFile is set. The shared
 * s_bGuard flag marks programmatic control updates, so the matching change handlers return without
 * repeating their action.
 */
namespace MosaicDesigner
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Planar;

    public partial class frmMosaicDesigner : Form
    {
        #region painting

        /// <summary>
        /// Draws grid lines only when a manual grid with both increments above zero is set. Each
        /// axis is drawn outward from the grid origin in both directions, so lines stay aligned to
        /// the origin wherever it lands. Example: origin at client x=130, increment 50, workspace
        /// spanning x=20..320. The forward pass draws 130, 180, 230 and 280, then stops because 330
        /// is past 320. The backward pass draws 80 and 30, then stops because -20 is below 20.
        /// </summary>
        private void PaintGrid(Graphics g)
        {
            try
            {
                // Workspace changes.  The gridlines don't always show up exactly where expected.
                // Compute from client pos and size each time to reflect changes.
                if (!AutomaticGrid && (s_gridIncrX > 0) && (s_gridIncrY > 0))
                {
                    // The workspace edges are in client pixels. The loops compare with <= and >=,
                    // so a line that falls exactly on an edge is still drawn.
                    float pxWorkspaceBottom = s_workPxClientPos.Y + s_workPxClientSize.Height;
                    float pxWorkspaceRight = s_workPxClientPos.X + s_workPxClientSize.Width;
                    // The grid origin is kept in workspace pixels and converted here on every
                    // paint, so panning and zooming carry the grid along with the workspace.
                    int xOrigin = MyView.PixelsWorkToClientX(s_pxWorkGridOrig.X, 0);
                    int yOrigin = MyView.PixelsWorkToClientY(s_pxWorkGridOrig.Y, 0);
                    // Forward pass: the origin line itself and every increment to the right of it.
                    for (float x = xOrigin; x <= pxWorkspaceRight; x += s_gridIncrX)
                    {
                        g.DrawLine(PlanarBrand.CoolGreyPen, x, s_workPxClientPos.Y, x, pxWorkspaceBottom);
                    }

                    for (float y = yOrigin; y <= pxWorkspaceBottom; y += s_gridIncrY)
                    {
                        g.DrawLine(PlanarBrand.CoolGreyPen, s_workPxClientPos.X, y, pxWorkspaceRight, y);
                    }

                    // The backward pass starts one increment before the origin, so the origin line
                    // is not drawn a second time.
                    for (float x = xOrigin - s_gridIncrX; x >= s_workPxClientPos.X; x += -s_gridIncrX)
                    {
                        g.DrawLine(PlanarBrand.CoolGreyPen, x, s_workPxClientPos.Y, x, pxWorkspaceBottom);
                    }

                    for (float y = yOrigin - s_gridIncrY; y >= s_workPxClientPos.Y; y += -s_gridIncrY)
                    {
                        g.DrawLine(PlanarBrand.CoolGreyPen, s_workPxClientPos.X, y, pxWorkspaceRight, y);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported and swallowed, so a drawing failure does not escape the
                // paint call.
                ErrorReport.ReportException(ex, "PaintGrid");
            }
        }
        #endregion painting

        #region view zoom logic

        /// <summary>
        /// Applies a new zoom in millimetres per pixel, then refreshes everything derived from it
        /// in order: world extent, workspace render, design and rotator views, rotator indicators,
        /// and finally the grid. Passing bUpdateControls=true writes the value back into
        /// nudViewScale. The numeric control's own handler uses the default false, so the control
        /// that caused the change is not rewritten.
        /// </summary>
        private void SetViewScale(float newScaleMmPerPixel, bool bUpdateControls = false)
        {
            MyView.ScaleMmPerPixel = newScaleMmPerPixel;
            UpdateWorldExtent(bUpdateControls);
            RenderWorkspaceView();
            UpdateForViewChanges();
            UpdateRotatorIndicators(false);
            AdjustGrid();
            if (bUpdateControls)
                UpdateViewScaleControls();
        }

        /// <summary>
        /// Writes the current zoom into nudViewScale with s_bGuard raised, so
        /// nudViewScale_ValueChanged ignores the programmatic change instead of calling
        /// SetViewScale again. The finally lowers the guard even if the write throws, for example
        /// when the value lies outside the control's Minimum..Maximum range.
        /// </summary>
        private void UpdateViewScaleControls()
        {
            try
            {
                s_bGuard = true;
                nudViewScale.Value = Convert.ToDecimal(MyView.ScaleMmPerPixel);
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "UpdateViewScaleControls");
            }
            finally
            {
                s_bGuard = false;
            }
        }

        private void nudViewScale_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Only user edits reach SetViewScale. Values set by UpdateViewScaleControls arrive
                // with the guard raised and are skipped.
                if (!s_bGuard)
                {
                    SetViewScale((float)nudViewScale.Value);
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "nudViewScale_ValueChanged");
            }
        }
        #endregion view zoom logic
        #region workspace and tile management

        // Functions related to workspace property and tile layout properties 
        // abstracted to the Planar library, interface with UI.

        private void SetupTilesView()
        {
            // Call a function that simply takes all tiles in the active file list and makes the Tile reference
            foreach (var tile in Tiles)
            {
                // Every tile is bound to the form's single MyView instance, including tiles just
                // restored from a file.
                tile.SetView(MyView);
                // IDs show in Program mode, also on tiles that an undo or an open brings back.
                tile.PaintID = s_ToolMode == ToolMode.Program;
            }
        }

        #endregion workspace and tile management

        #region grid

        /// <summary>
        /// Both the design and the rotator refresh from the view. SetViewScale calls this after
        /// each zoom, and UpdateUIfromUserOptions calls it after each option change.
        /// </summary>
        private void UpdateForViewChanges()
        {
            m_Design.UpdateView();
            s_Rotator.UpdateView();
        }

        private void SetGridIncrementFromCompositeName(String sCompositeName)
        {
            bool bImperial;
            // The combo text is used as a display name. bImperial receives Find's out flag, and
            // the body only runs when Find returns a match.
            TileableDisplay TI = TileableDisplay.Find(sCompositeName, out bImperial);
            if (TI != null)
            {
                float d = MyView.MetersToPixelsSize(0.012f);
            }
        }

        /// <summary>
        /// Zeroes the increments so PaintGrid draws nothing, then selects the "None" entry with
        /// s_bGuard raised so cboGrid_SelectedIndexChanged does not run AdjustGrid again. If "None"
        /// is not in the list, FindStringExact returns -1 and the selection is cleared.
        /// </summary>
        private void SetNoGrid()
        {
            try
            {
                SetZeroGridIncrement();
                s_bGuard = true;
                cboGrid.SelectedIndex = cboGrid.FindStringExact("None");
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "SetNoGrid");
            }
            // The guard is lowered after the try/catch, so a failed selection still leaves
            // handlers enabled.
            s_bGuard = false;
            InvalidateAll();
        }

        /// <summary>
        /// Zero in either increment is enough to stop PaintGrid, which needs both to be above zero.
        /// </summary>
        private void SetZeroGridIncrement()
        {
            s_gridIncrX = 0;
            s_gridIncrY = 0;
        }


        /// <summary>
        /// Chooses the grid from cboGrid's text. "None" zeroes the increments, "Automatic" uses the
        /// display named by cboNewTile, and any other entry is passed on as a display name itself.
        /// The repaint sits in the finally, so it runs even when an exception was reported.
        /// </summary>
        private void AdjustGrid()
        {
            try
            {
                switch (cboGrid.Text)       // normal strings or font characters must match UI
                {
                    case "None":
                        SetZeroGridIncrement();
                        break;

                    case "Automatic":  // Grid set to size when matching TIlemap is active
                        SetGridIncrementFromCompositeName(cboNewTile.Text);
                        break;

                    default:
                        SetGridIncrementFromCompositeName(cboGrid.Text);
                        break;
                }
                TempTileSetNotValid();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "AdjustGrid");
            }
            finally
            {
                InvalidateAll();
            }
        }

        /// <summary>
        /// Reacts only to user selections. SetNoGrid changes the selection with s_bGuard raised.
        /// </summary>
        private void cboGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!s_bGuard)
                {
                    AdjustGrid();
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "cboGrid_SelectedIndexChanged");
            }
        }

        private void btnZeroAnchor_Click(object sender, EventArgs e)
        {
            // Frees the first anchored tile and resets the grid origin.
            try
            {
                foreach (Tile tile in Tiles)
                {
                    if (tile.Anchor != RectAnchor.None)
                    {
                        tile.Anchor = RectAnchor.None;
                        // Stops at the first match. With two anchored tiles, the second keeps its
                        // anchor.
                        break;
                    }
                }
                // Resetting the origin to workspace pixel 0,0 makes PaintGrid start its lines from
                // the workspace origin again.
                s_pxWorkGridOrig.X = 0;
                s_pxWorkGridOrig.Y = 0;
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "btnZeroAnchor_Click");
            }
            InvalidateAll();
        }
        #endregion
        #region from old mosaic designer, needs to be prepared for safe modes

        /// <summary>
        /// Both properties forward to the undo stack. UpdateSaveAndUndoControls reads them to
        /// enable the Undo and Redo buttons.
        /// </summary>
        private bool CanUndo
        {
            get => s_undoStack.CanUndo;
        }

        private bool CanRedo
        {
            get => s_undoStack.CanRedo;
        }

        /// <summary>
        /// Called after user edits to mark the design modified and snapshot it. While a file is
        /// loading, handlers fired by control updates would otherwise dirty the design and push
        /// extra states, so the loading flag suppresses both actions.
        /// </summary>
        private void NoteUndoableChange()
        {
            if (!s_bLoadingFile)
            {
                // The flag is set before the snapshot, so the toolbar refresh inside SaveUndoState
                // already sees the design as modified and enables Save and Revert.
                DesignModified = true;
                SaveUndoState();
            }
        }

        private void ClearDesignModified()
        {
            DesignModified = false;
            // Refreshing the toolbar disables Save and Revert now that there is nothing to save.
            UpdateSaveAndUndoControls();
        }

        /// <summary>
        /// The setter keeps the window title in step with the flag. Untitled designs never get the
        /// marker; titled ones gain " [*** modified ***]" when set and lose it when cleared.
        /// </summary>
        private bool DesignModified
        {
            get
            {
                return s_bDesignModified;
            }
            set
            {
                s_bDesignModified = value;
                if (!s_bDesignIsUntitled)
                {
                    // The Contains check stops the marker being appended again when the flag is
                    // set to true repeatedly.
                    if (s_bDesignModified && !Text.Contains("***"))
                    {
                        Text = Text + " [*** modified ***]";
                    }
                    else if ((!s_bDesignModified && Text.Contains("***")))
                    {
                        Text = Text.Replace(" [*** modified ***]", "");
                    }
                }
            }
        }

        /// <summary>
        /// Drops the file identity. With s_currentMOXinfo null, DoSaveDesign takes the Save As
        /// path, DoRevertDesign refuses, and BrowseForMOXtoSave offers no default name.
        /// </summary>
        private void SetDesignIsUntitled()
        {
            s_currentMOXinfo = null;
            s_LastMOXfile = "";
            Text = Application.ProductName + " - Untitled";
            s_bDesignIsUntitled = true;
        }

        /// <summary>
        /// Records the saved or opened file, keeps its folder as the last MOX folder, and puts the
        /// full path in the title. The title is rebuilt without the modified marker, and callers
        /// clear the flag separately.
        /// </summary>
        private void SetDesignTitledFilePath(String sPath)
        {
            s_currentMOXinfo = new FileInfo(sPath);
            s_LastMOXfile = s_currentMOXinfo.FullName;
            m_Design.s_LastMOXdir = s_currentMOXinfo.DirectoryName;
            SaveLastPaths();
            Text = Application.ProductName + " - " + s_LastMOXfile;
            s_bDesignIsUntitled = false;
        }

        private void SaveUndoState()
        {
            // NewState supplies a FileInfo for a fresh slot. The whole design is written there, so
            // each undo state is a full copy produced by WriteToXML.
            var info = s_undoStack.NewState();
            m_Design.WriteToXML(info.FullName);
            UpdateSaveAndUndoControls();
        }

        private void UpdateSaveAndUndoControls()
        {
            // Save and Revert follow the modified flag; Undo and Redo follow the undo stack.
            tsbSave.Enabled = DesignModified;
            tsbRevert.Enabled = DesignModified;
            tsbUndo.Enabled = CanUndo;
            tsbRedo.Enabled = CanRedo;
        }

        private void LoadLastPaths()
        {
            // Defaults to design app and xml subdirectory if app folder if needed
            m_Design.s_LastMOXdir = Utilities.FolderIfExists(Properties.Settings.Default.LastCSVdir, Application.StartupPath);
            m_Design.s_LastImageDir = Utilities.FolderIfExists(Properties.Settings.Default.LastImageDir, Application.StartupPath);
            s_LastMaskType = Properties.Settings.Default.LastMaskFormat;
        }

        /// <summary>
        /// Only updates the in-memory Settings.Default values. They reach disk when
        /// frmMosaicDesigner_FormClosing calls Settings.Default.Save.
        /// </summary>
        private void SaveLastPaths()
        {
            Properties.Settings.Default.LastCSVdir = m_Design.s_LastMOXdir;
            Properties.Settings.Default.LastImageDir = m_Design.s_LastImageDir;
            Properties.Settings.Default.LastMaskFormat = s_LastMaskType;
        }

        /// <summary>
        /// Returns the chosen file, or null when the user cancels or an exception is reported;
        /// callers treat null as "do not save". The current file's name is pre-filled, and the
        /// dialog itself confirms overwrites.
        /// </summary>
        private FileInfo BrowseForMOXtoSave()
        {
            var fio = default(FileInfo);
            try
            {
                LoadLastPaths();
                dlgSave.InitialDirectory = m_Design.s_LastMOXdir;
                if (s_currentMOXinfo != null)
                {
                    dlgSave.FileName = s_currentMOXinfo.Name;
                }
                dlgSave.Filter = "Planar Mosaic XML (*.mox)|*.mox";
                dlgSave.CheckPathExists = true;
                dlgSave.OverwritePrompt = true;
                var result = dlgSave.ShowDialog(this);
                // Starts the one-second window in which IgnoreMouseEvents reads true, right after
                // the dialog closes.
                SetIgnoreMouseTimer();
                if (result == DialogResult.OK)
                {
                    fio = new FileInfo(dlgSave.FileName);
                    m_Design.s_LastMOXdir = fio.DirectoryName;
                    SaveLastPaths();
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "BrowseForMOXtoSave");
            }
            return fio;
        }

        /// <summary>
        /// Selects the radio button for the design's protocol with s_bGuard raised. Any value other
        /// than Matrix or DHD selects Mosaic. Exceptions are discarded, and the finally always
        /// lowers the guard.
        /// </summary>
        private void UpdateProtocolOpts()
        {
            s_bGuard = true;
            try
            {
                if (m_Design.m_Protocol == DisplayProtocol.Matrix)
                    optProtocolMatrix.Checked = true;
                else if (m_Design.m_Protocol == DisplayProtocol.DHD)
                    optProtocolDHD.Checked = true;
                else
                    optProtocolMosaic.Checked = true;
            }
            catch { }
            finally
            {
                s_bGuard = false;
            }
        }

        /// <summary>
        /// The toolbar handlers only delegate, so the same Do* methods serve other commands as
        /// well.
        /// </summary>
        private void tsbNew_Click(object sender, EventArgs e)
        {
            DoNewDesign();
        }
        private void tsbOpen_Click(object sender, EventArgs e)
        {
            DoOpenDesign();
        }
        private void tsbSave_Click(object sender, EventArgs e)
        {
            DoSaveDesign();
        }
        private void tsbSaveAs_Click(object sender, EventArgs e)
        {
            DoSaveDesignAs();
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            DoHelp();
        }

        private void DoHelp()
        {
            try
            {
                // The help form is shown with this form as its owner; failures are reported.
                frmHelp.Go(this);
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "DoHelp");
            }
        }

        /// <summary>
        /// Replaces the design with a new empty one, keeping the last used folders.
        /// </summary>
        private void ClearAll(bool bResetView)
        {
            // The folder paths are copied out before the old design is cleared and replaced, then
            // written into the new one. When m_Design is null, these empty strings are what the
            // new design receives.
            String sMOXdir = "";
            String sOpeningMOXdir = "";
            String sImageDir = "";
            if (m_Design != null)
            {
                sMOXdir = m_Design.s_LastMOXdir;
                sOpeningMOXdir = m_Design.s_OpeningMOXdir;
                sImageDir = m_Design.s_LastImageDir;
                m_Design.ClearAll();
            }
            m_Design = new MosaicDesign(true, true);
            m_Design.SetView(MyView);
            // The gap comes from user settings. LoadSavedFile later copies a file's own gap back
            // into those settings.
            m_Design.SetGap(Properties.Settings.Default.ActiveActiveGap);
            m_Design.s_LastMOXdir = sMOXdir;
            m_Design.s_OpeningMOXdir = sOpeningMOXdir;
            m_Design.s_LastImageDir = sImageDir;
            // Extent, render and grid are refreshed for the empty design before the background is
            // reset.
            UpdateWorldExtent(true);
            RenderWorkspaceView();
            AdjustGrid();

            // Clear and set default cfg for the bgimage.
            ClearBgImage();
            // The view is reset only on request. LoadSavedFile passes false because OpenFile
            // recentres the view itself in its finally.
            if (bResetView) CenterViewOnWorkspace(0.03f);

            // The drag state, key tile and temporary selection refer to the discarded design, so
            // they are cleared.
            DragState = DragType.None;
            s_dragKeyTile = null;
            s_tempSelection.Clear();
            TempTileSetNotValid();
        }

        /// <summary>
        /// Runs only if nothing is unsaved, or the user saves successfully, or chooses not to save.
        /// It builds an empty auto-sized workspace and fits the content tray to it.
        /// </summary>
        private void DoNewDesign()
        {
            if (CheckSaveChangesOrCancel())
            {
                try
                {
                    ClearAll(true);
                    m_Design.AutoWorkspace = true;
                    // Want the design trays centered on the empty workspace
                    Content.Fit(0, 0, m_Design.mmWorkspaceWidth, m_Design.mmWorkspaceHeight, true);
                    s_Rotator.SetLocation(Content);
                    SelectNoNewTile();
                    // The stack is cleared before the snapshot, so the empty design becomes the
                    // oldest undo state.
                    s_undoStack.Clear();
                    SaveUndoState();
                    UpdateControls();
                    UpdateTileCountInfo();
                }
                catch (Exception ex)
                {
                    ErrorReport.ReportException(ex, "DoNewDesign");
                }
                finally
                {
                    // In the finally, so the title and modified flag are reset even when setup
                    // failed.
                    SetDesignIsUntitled();
                    ClearDesignModified();
                    InvalidateAll();

                }
            }
        }

        /// <summary>
        /// Opens an MOX design file.
        /// </summary>
        /// <param name="openFilePath">The new file path, if null a browse screen will prompt for the file path.</param>
        private void DoOpenDesign(string openFilePath = null)
        {
            // Proceeds only after the unsaved-changes check. With no path given, a cancelled
            // dialog leaves the current design untouched. OpenFile reports its own failures.
            if (CheckSaveChangesOrCancel())
            {
                try
                {
                    if (openFilePath == null)
                    {
                        LoadLastPaths();
                        dlgOpen.InitialDirectory = m_Design.s_LastMOXdir;
                        dlgOpen.Filter = "Planar Mosaic XML (*.mox)|*.mox";
                        dlgOpen.FileName = "";
                        dlgOpen.Multiselect = false;
                        dlgOpen.CheckFileExists = true;
                        dlgOpen.CheckPathExists = true;
                        var result = dlgOpen.ShowDialog(this);
                        SetIgnoreMouseTimer();
                        if (result == DialogResult.OK)
                        {
                            OpenFile(dlgOpen.FileName);
                        }
                    }
                    else
                    {
                        OpenFile(openFilePath);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets a 1000 ms timer whose Tick disables it again, so IgnoreMouseEvents reads true for
        /// about a second. Drag state is reset both at the start and when the timer fires.
        /// </summary>
        private void SetIgnoreMouseTimer()
        {
            tmrIgnoreMouse.Interval = 1000;
            tmrIgnoreMouse.Enabled = true;
            m_dragState = DragType.None;
        }

        private bool IgnoreMouseEvents
        {
            get => tmrIgnoreMouse.Enabled;
        }

        private void tmrIgnoreMouse_Tick(object sender, System.EventArgs e)
        {
            // Disabling here makes the timer fire once per SetIgnoreMouseTimer call.
            tmrIgnoreMouse.Enabled = false;
            m_dragState = DragType.None;
        }

        /// <summary>
        /// Returns true only when a file was written. Without a current file, it falls through to
        /// Save As, which returns false on cancel. CheckSaveChangesOrCancel uses this result to
        /// decide whether to continue.
        /// </summary>
        private bool DoSaveDesign()
        {
            try
            {
                if (s_currentMOXinfo == null)
                {
                    // Do save as style save
                    return DoSaveDesignAs();
                }
                else
                {
                    return SaveMOX(s_currentMOXinfo);
                }
            }
            catch
            {
                return false;
            }
        }

        private bool DoSaveDesignAs()
        {
            try
            {
                var fio = BrowseForMOXtoSave();
                if (fio != null)
                {
                    // The title and path are updated only after a successful write, so a failed
                    // Save As keeps the previous file identity.
                    if (SaveMOX(fio))
                    {
                        SetDesignTitledFilePath(fio.FullName);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The filter index is 1-based: a stored type of "PNG" selects entry 1, and any other value
        /// selects entry 2 (SVG). On OK the index maps back the same way: 1 gives "PNG", otherwise
        /// "SVG". The folder comes from s_LastMaskdir, which SaveLastPaths does not write to
        /// settings; only the mask type goes there.
        /// </summary>
        private FileInfo BrowseForImageFiletoSave()
        {
            LoadLastPaths();
            dlgSave.InitialDirectory = s_LastMaskdir;
            dlgSave.FileName = "";
            dlgSave.Filter = "PNG files (*.png)|*.png|SVG files (*.svg)|*.svg";
            dlgSave.FilterIndex = s_LastMaskType == "PNG" ? 1 : 2;
            dlgSave.CheckPathExists = true;
            dlgSave.OverwritePrompt = true;
            var result = dlgSave.ShowDialog(this);
            SetIgnoreMouseTimer();
            if (result == DialogResult.OK)
            {
                var fio = new FileInfo(dlgSave.FileName);
                s_LastMaskdir = fio.DirectoryName;
                s_LastMaskType = dlgSave.FilterIndex == 1 ? "PNG" : "SVG";
                SaveLastPaths();
                return fio;
            }
            else
                return null;
        }

        private void DoExportMaskBitmap()
        {
            try
            {
                // A cancelled dialog returns null, and nothing is exported.
                var exportInfo = BrowseForImageFiletoSave();
                if (exportInfo != null)
                {
                    m_Design.ExportMaskBitmap(exportInfo);
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "DoExportMaskBitmap");
            }
        }


        /// <summary>
        /// Writes the design, marks the current undo state as saved, and clears the modified flag.
        /// Returning false tells CheckSaveChangesOrCancel not to continue, so a close or new design
        /// waits.
        /// </summary>
        private bool SaveMOX(FileInfo moxFileInfo)
        {
            try
            {
                m_Design.WriteToXML(moxFileInfo.FullName);
                // Marked only after WriteToXML returns, so a failed write leaves the stack's saved
                // marker where it was.
                s_undoStack.MarkCurrentStateAsSaved();
                ClearDesignModified();
                UpdateContentResolutionCombo(); // The xml may have changed the active resolutions list.
                return true;
            }
            catch (Exception ex)
            {
                // The user is told, so a failed save (or a close it refuses) is not silent.
                ErrorReport.ReportException(ex, "SaveMOX");
                MessageBox.Show("The design could not be saved to\r\n\r\n " + moxFileInfo.FullName + "\r\n\r\n" + ex.Message, "Unable to Save", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Reverts the project to the last saved file.
        /// </summary>
        private void DoRevertDesign()
        {

            try
            {
                // Reverting reloads the file through OpenFile directly, not DoOpenDesign, so the
                // unsaved-changes prompt does not appear a second time. The default button is No.
                if (s_currentMOXinfo != null)
                {
                    var sFile = s_currentMOXinfo.FullName;
                    var result = MessageBox.Show("Confirm revert to last saved state of file?\r\n\r\n " + sFile + "\r\n", "Confirm Revert", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.Yes)
                    {
                        OpenFile(sFile);
                    }
                }
                else
                {
                    MessageBox.Show("Can't revert - no saved file", "Unable to Revert");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true when the caller may go on. Unmodified gives true; Yes gives the save
        /// result, which is false if Save As was cancelled or failed; No gives true and the changes
        /// are dropped; Cancel, including closing the box, gives false. An exception leaves the
        /// default of true.
        /// </summary>
        private bool CheckSaveChangesOrCancel()
        {
            bool bAnswer = true;    // default
            try
            {
                if (DesignModified)
                {
                    var result = MessageBox.Show("The current design has unsaved changes.\r\n\r\nSave your changes before continuing?\r\n\r\n",
                                                    "Save Design Changes",
                                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        bAnswer = DoSaveDesign();
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        bAnswer = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "CheckSaveChangesOrCancel");
            }
            return bAnswer;
        }

        private void DoSetTileIDfromText(string sText)
        {
            try
            {
                var tile = m_Design.GetFocusedTile();
                if (tile != null)
                {
                    // Only a real change is applied. Setting the same ID again neither dirties the
                    // design nor pushes a duplicate undo state. With no focused tile, nothing
                    // happens.
                    if (tile.ID != sText)
                    {
                        tile.ID = sText;           // Its likely that the textbox has been overwritten and not typed into
                        tile.Invalidate();
                        NoteUndoableChange();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "DoSetTileIDfromText");
            }
        }

        /// <summary>
        /// Clears the background image, re-enables background painting, restarts the relative scale
        /// at the current zoom, and resets the scale factor to 1. Only the hide checkbox is set
        /// with s_bGuard raised. If the numeric value actually changes, its handler runs and,
        /// outside a file load, records an undo state.
        /// </summary>
        private void ClearBgImage()
        {
            m_Design.ClearBgImage();
            s_bPaintBgImage = true;
            FixBackgroundRelativeScale();
            nudScaleBackground.Value = 1;
            s_bGuard = true;
            chkHideBgImage.Checked = false;
            s_bGuard = false;
        }

        /// <summary>
        /// Opens an existing file.
        /// </summary>
        /// <param name="filePath">The path to the MOX file.</param>
        private void OpenFile(String filePath)
        {
            // A missing file is retried under the same name in the application startup folder.
            // Example: a missing "D:\old\a.mox" becomes StartupPath\a.mox. After a successful
            // load, the undo stack restarts with the loaded state as its first and saved state.
            try
            {
                if ((filePath != null) && (filePath.Length > 0))
                {
                    var fileInfo = new FileInfo(filePath);
                    if (!fileInfo.Exists)
                    {
                        // Try the application startup folder 
                        var name = Application.StartupPath + "\\" + fileInfo.Name;
                        fileInfo = new FileInfo(name);
                    }
                    if (LoadSavedFile(fileInfo))
                    {
                        SetDesignTitledFilePath(fileInfo.FullName); // File isn't opened unless it exists. 
                        ClearDesignModified();
                        SelectNoNewTile();
                        // The protocol radio buttons are made visible only for designs whose
                        // protocol is not Mosaic. Nothing here hides them again when a Mosaic file
                        // is opened.
                        if (m_Design.m_Protocol != DisplayProtocol.Mosaic)
                        {
                            lblProtocol.Visible = true;
                            optProtocolMosaic.Visible = true;
                            optProtocolDHD.Visible = true;
                            optProtocolMatrix.Visible = true;
                        }
                        // Capture this state as the initial one, can't do undo back to empty, no reason to.
                        s_undoStack.Clear();
                        SaveUndoState();
                        s_undoStack.MarkCurrentStateAsSaved(); // and we don't want the drag to leave a dirty state, otherwise get open/save
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "OpenFile");
            }
            finally
            {
                // Runs in the finally, so the view is recentred even after an empty path or a
                // failed load.
                CenterViewOnWorkspace(0.03f);
            }
        }

        /// <summary>
        /// Returns false without touching the design when the file does not exist. s_bLoadingFile
        /// stays raised for the whole rebuild so control updates made during loading do not record
        /// undo states. If ReadFromXML throws, the design has already been replaced by the new one,
        /// and false is returned.
        /// </summary>
        private bool LoadSavedFile(FileInfo info)
        {
            bool bLoaded = false;
            if (info.Exists)
            {
                try
                {
                    s_bLoadingFile = true;
                    ClearAll(false);
                    m_Design.s_OpeningMOXdir = info.DirectoryName;
                    m_Design.ReadFromXML(info.FullName);
                    // The file's gap is copied into user settings, so later ClearAll calls and the
                    // options dialog start from the loaded design's gap.
                    Properties.Settings.Default.ActiveActiveGap = m_Design.Grid.mmActiveToActiveGap;
                    // Tiles read from the file are bound to the view before controls are updated
                    // and the post-read fixups run.
                    SetupTilesView();
                    UpdateControls();
                    m_Design.ApplyPostReadAndRenderFixups();    // Post-load fixups or fixups needed after rendering.  Example:  content image anchor dimensions corrections
                    UpdateTileCountInfo();
                    bLoaded = true;
                }
                catch (Exception ex)
                {
                    ErrorReport.ReportException(ex, "LoadSavedFile");
                    bLoaded = false;
                }
                finally
                {
                    // Lowered in the finally, so a failed load does not leave undo recording
                    // switched off.
                    s_bLoadingFile = false;
                    InvalidateAll();
                }
            }
            return bLoaded;
        }

        /// <summary>
        /// Opens a file browse form and prompts the user for a picture file path. 
        /// </summary>
        /// <param name="initialFilePath">A path to an initial file, if specified the file dialog will open to the directory of that file.</param>
        /// <returns>A path to the file, if empty the user has cancelled the operation.</returns>
        private string BrowseForImage(string initialFilePath = "")
        {
            try
            {
                LoadLastPaths();
                if (initialFilePath.Length > 0)
                {
                    FileInfo fileInfo = new FileInfo(initialFilePath);
                    dlgOpen.InitialDirectory = fileInfo.DirectoryName;
                    dlgOpen.FileName = fileInfo.Name;
                }
                else
                {
                    dlgOpen.InitialDirectory = m_Design.s_LastImageDir;
                }
                dlgOpen.Filter = "Picture Files|*.jpg;*.bmp;*.png";
                // This runs on every call, so a name taken from initialFilePath is replaced and
                // only its folder carries over.
                dlgOpen.FileName = "";
                dlgOpen.Multiselect = false;
                dlgOpen.CheckFileExists = true;
                dlgOpen.CheckPathExists = true;
                var result = dlgOpen.ShowDialog(this);
                SetIgnoreMouseTimer();
                if (result == DialogResult.OK)
                {
                    var fileName = dlgOpen.FileName;
                    var fi = new FileInfo(fileName);
                    // Existence is checked again after the dialog. A file that is gone by then
                    // falls through to the empty return, which callers read as cancel.
                    if (fi.Exists)
                    {
                        m_Design.s_LastImageDir = fi.DirectoryName;
                        SaveLastPaths();
                        return fileName;
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "BrowseForImage");
            }
            return "";
        }

        private void btnBackground_Click(object sender, EventArgs e)
        {
            try
            {
                var fileName = BrowseForImage();
                // An empty name means the user cancelled, and no image is loaded.
                if (fileName.Length > 0)
                {
                    LoadBgImage(fileName, true);
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "btnBackground_Click");
            }
        }

        private void btnContent_Click(object sender, EventArgs e)
        {
            try
            {
                var fileName = BrowseForImage();
                if (fileName.Length > 0)
                {
                    LoadContentImage(fileName, true);
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "btnContent_Click");
            }
        }

        /// <summary>
        /// Removes the content image and records an undo state. The hide checkbox is reset with
        /// s_bGuard raised so its handler does nothing.
        /// </summary>
        private void btnRemoveContent_Click(object sender, EventArgs e)
        {
            try
            {
                m_Design.ClearFgImage();
                NoteUndoableChange();
                InvalidateAll();
                s_bGuard = true;
                chkHideContentImage.Checked = false;
                s_bGuard = false;
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "btnRemoveContent_Click");
            }
        }

        private void btnRemoveBg_Click(object sender, EventArgs e)
        {
            try
            {
                // ClearBgImage already unchecks the hide-background box, so only the undo record
                // and repaint follow.
                ClearBgImage();
                NoteUndoableChange();
                InvalidateAll();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "btnRemoveBg_Click");
            }
        }

        /// <summary>
        /// Parses three decimal component strings. Non-numeric text throws FormatException, and a
        /// component outside 0..255 makes Color.FromArgb throw. Either is reported, and the bezel
        /// colour stays as it was. Example: "255", "128", "0" gives RGB 255,128,0.
        /// </summary>
        private void SetBezelColor(string sRed, string sGreen, string sBlue)
        {
            try
            {
                SetBezelColor(Color.FromArgb(Convert.ToInt32(sRed), Convert.ToInt32(sGreen), Convert.ToInt32(sBlue)));
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "SetBezelColor");
            }

        }

        /// <summary>
        /// Only assigns and repaints without recording undo. The button handlers call
        /// NoteUndoableChange themselves.
        /// </summary>
        private void SetBezelColor(System.Drawing.Color clr)
        {
            try
            {
                bezelColor = clr;
                InvalidateAll();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "SetBezelColor");
            }
        }

        private void btnBezelClear_Click(object sender, EventArgs e)
        {
            try
            {
                SetBezelColor(Color.Black);
                NoteUndoableChange();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "btnBezelClear_Click");
            }
        }

        /// <summary>
        /// The dialog opens on the current bezel colour. Only OK applies the choice and records an
        /// undo state.
        /// </summary>
        private void btnBezel_Click(object sender, EventArgs e)
        {
            try
            {
                dlgColor.AllowFullOpen = true;
                dlgColor.AnyColor = true;
                dlgColor.Color = bezelColor;
                dlgColor.FullOpen = true;
                dlgColor.SolidColorOnly = true;
                var result = dlgColor.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SetBezelColor(dlgColor.Color);
                    NoteUndoableChange();
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "btnBezel_Click");
            }
        }

        private void LoadAppSettings()
        {
            try
            {
                LoadLastPaths();
                // A stored gap of exactly 0 is treated as unset and replaced before anything reads
                // it.
                if (Properties.Settings.Default.ActiveActiveGap == 0f)
                    Properties.Settings.Default.ActiveActiveGap = 10.8f; // Default to standard SMD gap
                cboPort.Text = Properties.Settings.Default.COMport;
                UpdateUIfromUserOptions();
                UpdateChainComPort();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "LoadAppSettings");
            }

        }

        private void ShowToolstripButtonsText(bool bShowText, ToolStrip strip)
        {
            foreach (var oItem in strip.Items)
            {
                // The exact type comparison means only plain ToolStripButton items switch style.
                // Labels, separators, drop-downs and any subclass keep theirs.
                if (typeof(ToolStripButton) == oItem.GetType())
                {
                    var b = (ToolStripButton)oItem;
                    b.DisplayStyle = bShowText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
                }
            }
        }

        private void ShowToolButtonsText(bool bShowText)
        {
            ShowToolstripButtonsText(bShowText, toolStripContent);
            ShowToolstripButtonsText(bShowText, toolStripEdit);
            ShowToolstripButtonsText(bShowText, toolStripProgram);
            ShowToolstripButtonsText(bShowText, toolStripTop);
            ShowToolstripButtonsText(bShowText, toolStripView);
            ShowToolstripButtonsText(bShowText, toolStripWorkspace);
            lblDragToAddTiles.Visible = bShowText;

            // With text shown, the tiles panel starts 4 px below the drag hint label and ends 8 px
            // above the rotation label. Example: label bottom 120 and rotation top 500 give top
            // 124 and height 500-124-8 = 368. Without text, it runs from 0 to 8 px above the
            // rotation label. The larger minimum window size makes room for the labelled buttons.
            if (bShowText)
            {
                const int iSep = 4;
                const int iMargin = 8;
                var iTop = lblDragToAddTiles.Bottom + iSep;
                var iHeight = lblRotation.Top - iTop - iMargin;
                pnlTilesSubpanel.SetBounds(0, iTop, pnlLeftTools.Bounds.Width, iHeight);
                MinimumSize = new Size(962, 572);
            }
            else
            {
                pnlTilesSubpanel.SetBounds(0, 0, pnlLeftTools.Bounds.Width, lblRotation.Top - 8);
                MinimumSize = new Size(780, 500);
            }
        }


        private void UpdateUIfromUserOptions()
        {
            try
            {
                // Order matters: toolbar text changes the panel layout, so the client offset is
                // rebuilt after it, and the views and repaint follow.
                RebuildContentResolutionsList();
                ShowToolButtonsText(!Properties.Settings.Default.HideToolbarButtonText);
                UpdateDesignModeClientOffset();  // That size may have changed.  Rebuild coordinates relating to UI window.
                UpdateForViewChanges();
                InvalidateAll();
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "UpdateUIfromUserOptions");
            }

        }

        private void DoSetUserOptions()
        {
            try
            {
                // Nothing changes unless the options dialog returns true. The new gap is then
                // passed to the design and recorded as an undoable change.
                if (frmOptions.Go(this))
                {
                    m_Design.SetGap(Properties.Settings.Default.ActiveActiveGap);  // Pass new active gap for tile layout verification
                    NoteUndoableChange();
                    UpdateUIfromUserOptions();
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "DoSetUserOptions");
            }
        }

        private void chkTileBackground_CheckedChanged(object sender, EventArgs e)
        {
            // Programmatic changes skip the design update and undo record, but every change still
            // repaints.
            if (!s_bGuard)
            {
                m_Design.TileBackground = chkTileBackground.Checked;
                NoteUndoableChange();
            }
            InvalidateAll();
        }

        // Content images are in workspace pixels so they may be scaled in and out as the view zooms.
        // Backgrounds, on the other hand are in client pixels for efficiency and so may be scaled
        // incrementally by the rendering function.  This function maintains that incremental scale.
        private void FixBackgroundRelativeScale()
        {
            // Stores the zoom at which the background's incremental scaling restarts. ClearBgImage
            // and the background scale control both reset it.
            scaleBackgroundRelative = MyView.ScaleMmPerPixel;
        }

        private void nudScaleBackground_ValueChanged(object sender, EventArgs e)
        {
            // The baseline is reset before the undo record, and no undo state is recorded during a
            // file load.
            FixBackgroundRelativeScale();
            if (!s_bLoadingFile)
                NoteUndoableChange();
            InvalidateAll();
        }

        private void nudScaleContent_ValueChanged(object sender, EventArgs e)
        {
            // Only records the change and repaints. The scale value itself is read from the
            // control wherever the content is drawn.
            if (!s_bLoadingFile)
                NoteUndoableChange();
            InvalidateAll();
        }

        private void cboNewTile_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With no new tile chosen, the temporary tile set is invalidated. Otherwise the
                // drag handle is set to s_refNewTileHandle.
                if (NoNewTileSelected)
                {
                    TempTileSetNotValid();
                }
                else
                {
                    DragSetHandle(s_refNewTileHandle);
                }
            }
            catch (Exception ex)
            {
                ErrorReport.ReportException(ex, "cboNewTile_SelectedIndexChanged");
            }
        }

        private void btnRotateMinus_Click(object sender, EventArgs e)
        {
            DoRotateMinus();
        }

        private void btnRotatePlus_Click(object sender, EventArgs e)
        {
            DoRotatePlus();
        }

        private void btnClearRotationCenter_Click(object sender, EventArgs e)
        {
            ClearRotationAnchor();   // reference point back to the default position - NOT aligned to a particular tile
        }

        // Rotates the content in content mode, otherwise the selection in edit or program mode.
        private void DoRotateMinus()
        {
            // Nothing happens outside the workspace editor view, or in tool modes other than
            // Content, Edit and Program.
            if (MyView.Mode == ViewMode.WorkspaceEditor)
            {
                if (s_ToolMode == ToolMode.Content)
                {
                    DoRotateContentMinus();
                }
                else
                {

                    if (s_ToolMode == ToolMode.Edit || s_ToolMode == ToolMode.Program)
                    {
                        DoRotateSelectionMinus();
                    }
                }
            }
        }

        // Rotates the content in content mode, otherwise the selection in edit or program mode.
        private void DoRotatePlus()
        {
            // Mirrors DoRotateMinus with the same mode rules, rotating the other way.
            if (MyView.Mode == ViewMode.WorkspaceEditor)
            {
                if (s_ToolMode == ToolMode.Content)
                {
                    DoRotateContentPlus();
                }
                else
                {

                    if (s_ToolMode == ToolMode.Edit || s_ToolMode == ToolMode.Program)
                    {
                        DoRotateSelectionPlus();
                    }
                }
            }
        }

        private void frmMosaicDesigner_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closing from fullscreen or the preview only switches back to the editor and
                // cancels the close. A second close then goes through the save check.
                if ((MyView.Mode == ViewMode.Fullscreen) | (MyView.Mode == ViewMode.WorkspacePreview))
                {
                    DoSwitchView(ViewMode.WorkspaceEditor);
                    e.Cancel = true;    // Do not want to exit program during a mode switch. 
                }
                else if (CheckSaveChangesOrCancel())
                {
                    // When closing is allowed, the startup XML is written, settings are saved to
                    // disk, and the undo stack is cleared.
                    SaveStartupXml();
                    Properties.Settings.Default.Save();
                    s_undoStack.Clear();
                    // OK to close app here
                }
                else
                {
                    // The close is cancelled when the user chooses Cancel or the requested save
                    // fails.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // If an exception occurs before e.Cancel is set, it is reported and the form still
                // closes.
                ErrorReport.ReportException(ex, "frmMosaicDesigner_FormClosing");
            }
        }
        private int ComPortNumFromText()
        {
            try
            {
                // The bSkip out value is discarded. Any exception while parsing cboPort's text
                // returns port number 1.
                return ComPort.PortNameToNumber(cboPort.Text, out bool bSkip);
            }
            catch
            {
                return 1;
            }
        }
        #endregion
    }
}
