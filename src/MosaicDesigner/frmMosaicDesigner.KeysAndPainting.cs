/*
 * Handles the designer form's keyboard commands, alignment of selected tile groups, the temporary
 * tile used while dragging, grid snapping, window transparency and opacity, and painting.
 * frmMosaicDesigner_KeyDown is the entry point for most of this: it maps keys to nudges, view
 * switches, clipboard actions, undo and redo, and the toggles that feed SetTransparency and the
 * paint flags. Many edits end with the same follow-up: refresh the auto workspace, rotator
 * indicators and tile info, call NoteUndoableChange, then invalidate. The state they share lives
 * on the form: m_Design for the selection and tiles, Content, MyView for unit conversion,
 * s_tempTile, s_ToolMode and DragState. Painting runs in a fixed order: background, grid, content,
 * tiles, then the drag and rotator overlays, so later layers draw over earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Planar;

namespace MosaicDesigner
{
  public partial class frmMosaicDesigner : Form
  {
    #region "Key Handling"

    /// <summary>
    /// Spaces selected groups evenly from left to right, keeping the first and last groups where
    /// they are and using the gap that ComputeSchmear returns.
    /// </summary>
    private void DoAlignSchmearHorizontal()
    {
      try
      {
        // At least three groups are needed, since the two outer groups never move and there must
        // be a middle group to place.
        if (m_Design.SelectionCountGroups() < 3) { return; }
        SortedList<float, BoundsRect> gpsLeftRight;
        BoundsRect outerBounds;
        float mmSchmear;
        m_Design.ComputeSchmear(out gpsLeftRight, out outerBounds, out mmSchmear, false);

        int iLast = gpsLeftRight.Count - 1;
        // The values come in the sorted list's key order, and that order does not change as groups
        // move, so each middle group is placed after the same neighbour the sort gave it.
        IList<BoundsRect> gpsList = gpsLeftRight.Values;
        BoundsRect gpRight, gpLeft;
        float mmNewLocX;

        // Starting at 1 and stopping before iLast leaves the first and last groups fixed. gpLeft
        // has already been moved on the pass before, so placements build on each other: a first
        // group whose right edge is 10 with a gap of 5 puts the next group's left edge at 15.
        for (int iGps = 1; iGps < iLast; iGps++)
        {
          gpRight = gpsList[iGps];
          gpLeft = gpsList[iGps - 1];

          mmNewLocX = gpLeft.mmRight + mmSchmear;
          gpRight.MoveLeft(mmNewLocX);
        }

        // outerBounds was taken before any move, so the area the selection covered before the move
        // is repainted.
        CleanupAfterAlign(outerBounds);
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "DoAlignSchmearHorizontal"); }
    }

    /// <summary>
    /// Moves every selected group so its left edge matches the left edge of the combined selection
    /// box.
    /// </summary>
    private void DoAlignLeft()
    {
      try
      {
        // Alignment needs at least two groups; with one, the group would only line up with itself.
        if (m_Design.SelectionCountGroups() < 2) { return; }
        List<BoundsRect> lpBounds;
        BoundsRect groupBounds;
        // lpBounds holds one box per selected group, and groupBounds is the box around all of
        // them, computed before any box is moved.
        m_Design.GetSelectionBoxes(out lpBounds, out groupBounds);
        foreach (BoundsRect bounds in lpBounds)
        {
          bounds.MoveLeft(groupBounds.mmLocation.X);
        }
        CleanupAfterAlign(groupBounds);
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "DoAlignLeft"); }
    }

    private void DoAlignTop()
    {
      try
      {
        if (m_Design.SelectionCountGroups() < 2) { return; }
        List<BoundsRect> lpBounds;
        BoundsRect groupBounds;
        m_Design.GetSelectionBoxes(out lpBounds, out groupBounds);
        foreach (BoundsRect bounds in lpBounds)
        {
          bounds.MoveTop(groupBounds.mmLocation.Y);
        }
        CleanupAfterAlign(groupBounds);
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "DoAlignTop"); }
    }

    /// <summary>
    /// Lines up the right edges of all groups with the combined box's right edge by moving each
    /// group's left edge.
    /// </summary>
    private void DoAlignRight()
    {
      try
      {
        if (m_Design.SelectionCountGroups() < 2) { return; }
        List<BoundsRect> lpBounds;
        BoundsRect groupBounds;
        m_Design.GetSelectionBoxes(out lpBounds, out groupBounds);
        // The target is read once before the loop, so moving the boxes does not change it partway
        // through.
        float mmNewLocX = groupBounds.mmRight;
        foreach (BoundsRect bounds in lpBounds)
        {
          // The new left edge is the shared right edge minus the box width. With mmRight at 100
          // and a width of 30, the box starts at 70.
          bounds.MoveLeft(mmNewLocX - bounds.mmSize.Width);
        }
        CleanupAfterAlign(groupBounds);
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "DoAlignRight"); }
    }

    /// <summary>
    /// Centres every group on the vertical centre line of the combined box.
    /// </summary>
    private void DoAlignCenter()
    {
      try
      {
        if (m_Design.SelectionCountGroups() < 2) { return; }
        List<BoundsRect> lpBounds;
        BoundsRect groupBounds;
        m_Design.GetSelectionBoxes(out lpBounds, out groupBounds);
        // The centre is the left edge plus half the width. With X at 10 and width 80, it is 50; a
        // box 20 wide then moves to a left edge of 40.
        float mmNewLocX = groupBounds.mmLocation.X + groupBounds.mmSize.Width / 2.0f;
        foreach (BoundsRect bounds in lpBounds)
        {
          bounds.MoveLeft(mmNewLocX - (bounds.mmSize.Width / 2.0f));
        }
        CleanupAfterAlign(groupBounds);
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "DoAlignCenter"); }
    }

    /// <summary>
    /// Centres every group on the horizontal centre line of the combined box, the vertical
    /// counterpart of DoAlignCenter.
    /// </summary>
    private void DoAlignMiddle()
    {
      try
      {
        if (m_Design.SelectionCountGroups() < 2) { return; }
        List<BoundsRect> lpBounds;
        BoundsRect groupBounds;
        m_Design.GetSelectionBoxes(out lpBounds, out groupBounds);
        float mmNewLocY = groupBounds.mmLocation.Y + (groupBounds.mmSize.Height / 2.0f);
        foreach (BoundsRect bounds in lpBounds)
        {
          bounds.MoveTop(mmNewLocY - (bounds.mmSize.Height / 2.0f));
        }
        CleanupAfterAlign(groupBounds);
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "DoAlignMiddle"); }
    }

    /// <summary>
    /// Lines up the bottom edges of all groups with the combined box's bottom edge.
    /// </summary>
    private void DoAlignBottom()
    {
      try
      {
        if (m_Design.SelectionCountGroups() < 2) { return; }
        List<BoundsRect> lpBounds;
        BoundsRect groupBounds;
        m_Design.GetSelectionBoxes(out lpBounds, out groupBounds);
        float mmNewLocY = groupBounds.mmBottom;
        foreach (BoundsRect bounds in lpBounds)
        {
          // The new top is the shared bottom minus the box height. With a bottom of 200 and a
          // height of 50, the top becomes 150.
          bounds.MoveTop(mmNewLocY - bounds.mmSize.Height);
        }
        CleanupAfterAlign(groupBounds);
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "DoAlignBottom"); }
    }

    /// <summary>
    /// Shared follow-up for every alignment. It repaints the old selection area, clears the
    /// rotation anchor, records an undo step and rebuilds the snap grid, so later snapping uses the
    /// moved tiles.
    /// </summary>
    private void CleanupAfterAlign(BoundsRect selectionBounds)
    {
      selectionBounds.Invalidate();
      UpdateAutoWorkspaceForTileChanges();
      // Rotation anchor may be on center of one of the tiles.
      UpdateRotatorIndicators(true); // true = Clear rotation anchor.
      NoteUndoableChange();
      m_Design.DoRebuildSnapGrid();
    }

    // Used for visibility only
    private bool TempTileIsVisible()
    {
      return s_tempTile.Visible;
    }

    /// <summary>
    /// Marks the temporary tile as having no valid location: the grid mark goes to (-1,-1), the
    /// tile is hidden and the snap indicator is turned off.
    /// </summary>
    private void TempTileSetNotValid()
    {
      currGridMark.X = -1.0f;
      currGridMark.Y = -1.0f;
      s_tempTile.SetVisible(false);
      DrawSnapToIndicator(false);
    }

    /// <summary>
    /// Checks whether a tile's bounds fall fully within the workspace rectangle given by
    /// s_workPxClientPos and s_workPxClientSize. Each test fails only on a strict comparison, so a
    /// tile whose edge lies exactly on the workspace edge still counts as inside.
    /// </summary>
    private bool TileIsInsideWorkspace(Tile t)
    {
      RectangleF bounds = t.GetBounds();
      if (this.s_workPxClientPos.X > bounds.X) { return false; }
      if (this.s_workPxClientPos.Y > bounds.Y) { return false; }

      float bottom = this.s_workPxClientPos.Y + this.s_workPxClientSize.Height;
      if (bounds.Bottom > bottom) { return false; }

      float right = this.s_workPxClientPos.X + this.s_workPxClientSize.Width;
      if (bounds.Right > right) { return false; }
      return true;
    }

    // mode is hdr or fill * grid
    private void TempTileDrawAtLoc(float mmWorkX, float mmWorkY)
    {
      // set up erase location
      currGridMark.X = this.MyView.MmToPixelsWorkX(mmWorkX, 0);
      // currGridMark stores the pixel position of the new work location. TempTileEraseLastLoc
      // later copies it into lastGridMark.
      currGridMark.Y = this.MyView.MmToPixelsWorkY(mmWorkY, 0);

      // set up draw location and new tile.
      if (this.DragState == DragType.MoveTile)
      {
        // Move the temp tile and temp selection.
        float mmXoffset = mmWorkX - s_tempTile.mmLocation.X;
        // The offset is taken before MoveToLocMm, so it is the step from the temp tile's old
        // location to the new one. Moving from (10,20) to (12,25) gives an offset of (2,5), which
        // is then applied to every tile in s_tempSelection.
        float mmYoffset = mmWorkY - s_tempTile.mmLocation.Y;
        s_tempTile.MoveToLocMm(mmWorkX, mmWorkY);
        foreach (Tile t in this.s_tempSelection)
        {
          // Invalidating both before and after the move repaints the area the tile leaves as well
          // as the area it enters.
          t.Invalidate();
          t.MoveByOffsetMm(mmXoffset, mmYoffset);
          t.Invalidate();
        }
      }
      else
      {
        // Outside a tile move, the temp tile is only rebuilt at the new location when a tile type
        // is chosen for placing.
        if (!this.NoNewTileSelected)
        {
          SetupNewTile(s_tempTile, mmWorkX, mmWorkY);
          s_tempTile.Invalidate();
        }
      }

      // Show tile gets updated by Paint when app tile is changed.
      this.DoUpdateTileInfo(this.TempTileIsVisible() ? s_tempTile : null);
    }
    /// <summary>
    /// Repaints the temp tile's current area. The current grid mark is kept as the last mark only
    /// while the temp tile is visible, so a hidden tile leaves lastGridMark unchanged.
    /// </summary>
    private void TempTileEraseLastLoc()
    {
      s_tempTile.Invalidate();
      if (this.TempTileIsVisible())
      {
        lastGridMark.X = currGridMark.X;
        lastGridMark.Y = currGridMark.Y;
      }
    }

    // Does not make it so a tool button shows as pressed
    private void SelectionSetVisible(bool bVisible, bool bClearRotationAnchor = true)
    {
      foreach (Tile t in this.Tiles)
      {
        if (t.Selected) { t.SetVisible(bVisible); }
      }
      this.UpdateRotatorIndicators(bClearRotationAnchor);
    }

    #endregion // "Key Handling"
    /// <summary>
    /// The grid counts as active only when both increments are positive; a zero increment in either
    /// direction turns it off.
    /// </summary>
    private bool GridIsActive { get { return s_gridIncrX > 0 && s_gridIncrY > 0; } }
    /// <summary>
    /// Snaps a client pixel point down to the grid cell that contains it. The point is converted to
    /// work coordinates, taken relative to the grid origin, and the whole number of increments is
    /// counted on each axis.
    /// </summary>
    private void SnapToGrid(System.Drawing.Point loc, ref float x, ref float y)
    {
      x = -1;
      y = -1;

      float pointXmmWork = this.MyView.PixelsClientToWorkX(loc.X, 0);
      float adjustedX = pointXmmWork - s_pxWorkGridOrig.X;
      // Math.Truncate rounds toward zero, so negative offsets are pushed back one increment first
      // so they go down to the next line. With an increment of 10, an offset of 23 gives 2 cells
      // (20), and -3 becomes -13, which gives -1 cell (-10).
      if (adjustedX < 0) { adjustedX -= s_gridIncrX; }
      int nCells = (int)Math.Truncate(adjustedX / s_gridIncrX);
      float snappedWorkX = s_pxWorkGridOrig.X + (nCells * s_gridIncrX);
      x = snappedWorkX;

      float pointYmmWork = this.MyView.PixelsClientToWorkY(loc.Y, 0);
      float adjustedY = pointYmmWork - s_pxWorkGridOrig.Y;
      if (adjustedY < 0) { adjustedY -= s_gridIncrY; }
      nCells = (int)Math.Truncate(adjustedY / s_gridIncrY);
      float snappedWorkY = s_pxWorkGridOrig.Y + (nCells * s_gridIncrY);
      y = snappedWorkY;
      return;
    }

    /// <summary>
    /// Automatic grid mode is recognised only by the combo box's displayed text matching
    /// "Automatic" exactly.
    /// </summary>
    private bool AutomaticGrid { get { return cboGrid.Text == "Automatic"; } }

    private void NudgeContent(Keys KeyCode)
    {
      try
      {
        float xOffsetPx = 1.0f;
        float yOffsetPx = 1.0f;
        switch (KeyCode)
        {
          case Keys.Left:
            xOffsetPx = -xOffsetPx;
            yOffsetPx = 0;
            break;
          case Keys.Right:
            yOffsetPx = 0;
            break;
          case Keys.Up:
            xOffsetPx = 0;
            yOffsetPx = -yOffsetPx;
            break;
          case Keys.Down:
            xOffsetPx = 0;
            break;
          default:
            break;
        }

        this.InvalidateAll();
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "NudgeContent"); }
    }

    /// <summary>
    /// Moves tiles one pixel in the arrow's direction: all tiles when nothing is selected,
    /// otherwise only the selected ones. KeyDown calls it only for the four arrow keys.
    /// </summary>
    private void NudgeTiles(Keys KeyCode, Keys Modifiers)
    {
      try
      {
        float xOffsetPx = 1.0f;
        float yOffsetPx = 1.0f;
        switch (KeyCode)
        {
          case Keys.Left:
            xOffsetPx = -xOffsetPx;
            yOffsetPx = 0;
            break;
          case Keys.Right:
            yOffsetPx = 0;
            break;
          case Keys.Up:
            xOffsetPx = 0;
            yOffsetPx = -yOffsetPx;
            break;
          case Keys.Down:
            xOffsetPx = 0;
            break;
          // Any other key would leave both offsets at 1, which is a diagonal step down and to the
          // right.
          default:
            break;
        }

        if (this.m_Design.SelectionIsEmpty)
        {
          foreach (Tile t in this.Tiles)
          {
            t.MoveByOffsetPx(xOffsetPx, yOffsetPx);
            // Anchor is reset to RectAnchor.None on each moved tile.
            t.Anchor = RectAnchor.None;

            // In Program tool mode, each moved tile is also sent through SetTilePTZ using the port
            // number parsed from the form's text, so the move is applied one tile at a time.
            if (this.s_ToolMode == ToolMode.Program)
            {
              m_Design.SetTilePTZ(t, ComPortNumFromText());
            }
          }
        }
        else
        {
          foreach (Tile t in this.Tiles)
          {
            if (t.Selected)
            {
              t.MoveByOffsetPx(xOffsetPx, yOffsetPx);
              t.Anchor = RectAnchor.None;

              if (this.s_ToolMode == ToolMode.Program)
              {
                m_Design.SetTilePTZ(t, ComPortNumFromText());
              }
            }
          }
        }

        // The tile info panel is refreshed for the last tile it showed, and the nudge is recorded
        // as one undo step covering all moved tiles.
        DoUpdateTileInfo(this.s_LastInfoTile);
        UpdateAutoWorkspaceForTileChanges();
        NoteUndoableChange();
        InvalidateAll();
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "NudgeTiles"); }
    }

    /// <summary>
    /// Chooses the form's TransparencyKey. Pixels of that color are drawn as see-through by Windows
    /// Forms. Transparency is turned off whenever the content image is painted or the workspace
    /// editor is showing. Otherwise the key follows Content.PaintTransparent.
    /// </summary>
    private void SetTransparency()
    {
      if (Content.ImageWillBePainted)
      {
        TransparencyKey = Planar.PlanarBrand.NoTransparencyColor;
      }
      else
      {
        if (this.MyView.Mode == ViewMode.WorkspaceEditor)
          TransparencyKey = Planar.PlanarBrand.NoTransparencyColor;
        else
          TransparencyKey =
            Content.PaintTransparent
            ? Planar.PlanarBrand.TransparentKeyColor
            : Planar.PlanarBrand.NoTransparencyColor;
      }
    }

    // secret:
    private void OpacityGoDown()
    {
      // Opacity only goes down while it is above opacityStop, so repeated presses stop near that
      // floor instead of making the window invisible.
      if (Opacity > opacityStop)
      {
        Opacity -= opacityStep;
      }
    }

    // secret:
    private void OpacityGoUp()
    {
      // There is no upper check here. Form.Opacity caps values above 1.0 at 1.0, so repeated
      // presses stop at fully opaque.
      Opacity += opacityStep;
    }

    #region "Menu event handlers"
    /// <summary>
    /// Switches to preview with a window border and the content image painted. Content's flags are
    /// set before SetTransparency because it reads them.
    /// </summary>
    private void DoPreview()
    {
      try
      {
        this.DoSwitchView(ViewMode.WorkspacePreview);
        SetWindowBorder(true);
        Content.PaintImage = true;
        Content.PaintTransparent = false;
        this.SetTransparency();
      }
      catch { }
    }

    // Secret
    private void DoLiveMask()
    {
      // Switches to preview without a border, with the image off and the transparent flag on. Once
      // the view is not the workspace editor, SetTransparency picks the transparent key color, so
      // the content area becomes see-through.
      try
      {
        this.DoSwitchView(ViewMode.WorkspacePreview);
        SetWindowBorder(false);
        Content.PaintImage = false;
        Content.PaintTransparent = true;
        this.SetTransparency();
      }
      catch { }
    }

    /// <summary>
    /// Deletes the selected tiles. A confirmation is shown only when bConfirm is true and more than
    /// one tile is selected, so a single tile is always deleted without asking. The Delete key
    /// calls this with the default false.
    /// </summary>
    private void DoDeleteSelectedTiles(bool bConfirm = false)
    {
      try
      {
        int nToDelete = this.m_Design.SelectionCount();
        if (nToDelete > 0)
        {
          // Defaulting to Yes lets deletion go ahead whenever no dialog is shown.
          DialogResult dg = DialogResult.Yes;

          if (bConfirm && nToDelete > 1)
          {
            dg = MessageBox.Show(
                                       "Confirm delete " + nToDelete + " tile(s)?"
                                       , "Confirm Delete Selected Tile(s)"
                                       , MessageBoxButtons.YesNo
                                       , MessageBoxIcon.Question
                                       , MessageBoxDefaultButton.Button1
                                       );
          }

          if (dg == DialogResult.Yes)
          {
            // The count taken above is passed in, then the workspace, rotator, tile info, tile
            // count and undo history are refreshed to match the reduced tile set.
            this.m_Design.RemoveSelectedTiles(nToDelete, true);
            UpdateAutoWorkspaceForTileChanges();
            this.UpdateRotatorIndicators(true);
            DoUpdateTileInfo(null);
            this.UpdateTileCountInfo();
            NoteUndoableChange();
          }
        }
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "DoDeleteSelectedTiles"); }
    }

    #endregion // "Menu event handlers"

    #region "Key Event handler"

    /// <summary>
    /// Maps key presses to designer commands. Most cases act only while the main form has focus,
    /// and set SuppressKeyPress and Handled so the key does not also reach focused controls or
    /// menus.
    /// </summary>
    private void frmMosaicDesigner_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        switch (e.KeyCode)
        {
          case Keys.Space:
            if (this.MyView.Mode == ViewMode.WorkspaceEditor)
            {
              // Cycling drag handles is allowed only in the Edit tool while idle or moving a tile,
              // not during a zoom, select or rotate drag.
              if (this.s_ToolMode == ToolMode.Edit &&
                  (this.DragState == DragType.MoveTile || this.DragState == DragType.None))
              {
                this.DragSwitchToNextHandle();
                //suppress - prevent triggering PgDn or PgUp events
                //(and possibly others)
                e.SuppressKeyPress = true;
                e.Handled = true;
              }


            }

            break;
          case Keys.Escape:
            switch (this.MyView.Mode)
            {
              case ViewMode.WorkspaceEditor:
                // Escape first cancels whatever drag is in progress; only when no drag is active
                // does it clear the selection. Outside the editor it returns to the editor view.
                if (this.DragState == DragType.None)
                {
                  this.DoSelectNone();
                }
                else
                {
                  if (this.DragState == DragType.Zoom)
                    this.DragCancelZoom();
                  else if (this.DragState == DragType.Select)
                    this.DragCancelSelect();
                  else if (this.DragState == DragType.MoveTile)
                    this.DragCancelMoveTile();
                  else if (this.DragState == DragType.RotateSelection)
                    this.DragCancelRotateSelection();
                  else if (
                    this.DragState == DragType.SizeContent
                    || this.DragState == DragType.MoveContent
                    || this.DragState == DragType.RotateContent
                    )
                    this.DragCancelContent();
                }
                break;
              case ViewMode.WorkspacePreview:
              case ViewMode.Fullscreen:
                this.DoSwitchView(ViewMode.WorkspaceEditor);
                break;
              default:
                break;
            }
            break;
          case Keys.H:
          case Keys.F1:
          case Keys.OemQuestion:
            this.DoHelp();
            break;

          case Keys.Left:
          case Keys.Up:
          case Keys.Right:
          case Keys.Down:
            {
              if (this.MainFormFocused)
              {
                // Modifiers is compared with exact values, so Shift alone or Alt alone blocks the
                // nudge, but combined modifiers such as Ctrl+Shift still nudge. The key is
                // suppressed in every case so focused controls do not also scroll.
                if (e.Modifiers != Keys.Shift
                    && e.Modifiers != Keys.Alt
                    )
                {
                  NudgeTiles(e.KeyCode, e.Modifiers);
                }
                e.SuppressKeyPress = true;
                e.Handled = true;
              }

            }
            break;

          //PgUp and PgDn changed to CTRL+PageDn/PageUp so the Alt key in Keyup
          //doesn't activate the Menu
          case Keys.Next:
            {
              if (this.MainFormFocused)
              {
                // Ctrl+PageDown rotates; plain PageDown lowers window opacity.
                if (e.Modifiers == Keys.Control)
                {
                  this.DoRotatePlus();
                }
                else
                {
                  OpacityGoDown();
                }

                e.SuppressKeyPress = true;
                e.Handled = true;
              }

            }
            break;

          case Keys.Prior:
            {
              if (this.MainFormFocused)
              {
                // Ctrl+PageUp rotates the other way; plain PageUp raises opacity.
                if (e.Modifiers == Keys.Control)
                {
                  this.DoRotateMinus();
                }
                else
                {
                  OpacityGoUp();
                }
                e.SuppressKeyPress = true;
                e.Handled = true;
              }
            }
            break;

          case Keys.Delete:
            if (this.MyView.Mode == ViewMode.WorkspaceEditor)
            {
              if (this.MainFormFocused)
              {
                // In the editor, the Delete key removes the selection without any confirmation.
                this.DoDeleteSelectedTiles();
                e.SuppressKeyPress = true;
                e.Handled = true;
              }
            }
            break;
          case Keys.Add:
            {
              // Numpad plus and minus work without the focus check. Without Ctrl, plus steps the
              // view scale control down and minus steps it up.
              if (e.Modifiers == Keys.Control)
              {
                this.DoRotatePlus();
              }
              else
              {
                nudViewScale.DownButton();
              }
              e.SuppressKeyPress = true;
              e.Handled = true;
              break;
            }
          case Keys.Subtract:
            {
              if (e.Modifiers == Keys.Control)
              {
                this.DoRotateMinus();
              }
              else
              {
                nudViewScale.UpButton();
              }
              e.SuppressKeyPress = true;
              e.Handled = true;
              break;
            }
          case Keys.A:
            // Ctrl+A selects all, but it does not set SuppressKeyPress or Handled, so the key
            // press still goes on to other handlers.
            if (e.Control && this.MyView.Mode == ViewMode.WorkspaceEditor)
            {
              if (this.MainFormFocused)
              {
                this.DoSelectAll(true);
              }
            }
            break;
          case Keys.B:
          case Keys.Multiply:
            {
              if (this.MainFormFocused)
              {
                // B or numpad multiply toggles the background image. The checkbox shows the
                // inverse of the paint flag, and s_bGuard is true only while the checkbox is being
                // updated from here.
                this.s_bPaintBgImage = !this.s_bPaintBgImage;
                this.InvalidateAll();
                this.s_bGuard = true;
                this.chkHideBgImage.Checked = !this.s_bPaintBgImage;
                this.s_bGuard = false;
                e.SuppressKeyPress = true;
                e.Handled = true;
              }
            }
            break;
          case Keys.C:
          case Keys.Divide:
            {
              if (this.MainFormFocused)
              {
                // Ctrl+C copies the selection. Plain C or numpad divide toggles the content image
                // and refreshes transparency, because painting the image turns transparency off.
                if (e.Modifiers == Keys.Control)
                {
                  this.DoCopySelectionToClipboard();
                }
                else
                {
                  Content.PaintImage = !Content.PaintImage;
                  this.SetTransparency();
                  InvalidateAll();
                  this.s_bGuard = true;
                  this.chkHideContentImage.Checked = !Content.PaintImage;
                  this.s_bGuard = false;
                }
                e.SuppressKeyPress = true;
                e.Handled = true;
              }
            }
            break;
          case Keys.D:
            {
              if (this.MainFormFocused)
              {
                // Ctrl+D duplicates only in the editor. Plain D, or Ctrl+D in another view,
                // switches back to the editor.
                if (e.Modifiers == Keys.Control && this.MyView.Mode == ViewMode.WorkspaceEditor)
                {
                  this.DoDuplicateTiles();
                }
                else
                {
                  DoSwitchView(ViewMode.WorkspaceEditor);
                }
                e.SuppressKeyPress = true;
                e.Handled = true;

              }
            }
            break;
          case Keys.F:
            if (this.MainFormFocused)
            {
              this.DoSwitchView(ViewMode.Fullscreen);
              e.SuppressKeyPress = true;
              e.Handled = true;

            }
            break;
          case Keys.G:
            if (this.MainFormFocused)
            {
              this.m_Design.DoRebuildSnapGrid();
              e.SuppressKeyPress = true;
              e.Handled = true;
            }
            break;
          case Keys.L:
            if (this.MainFormFocused)
            {
              this.DoLiveMask();
              e.SuppressKeyPress = true;
              e.Handled = true;
            }
            break;
          case Keys.M:
            if (this.MainFormFocused)
            {
              this.MeasureFromMouseLoc();
              e.SuppressKeyPress = true;
              e.Handled = true;
            }
            break;

          case Keys.V:
            if (this.MainFormFocused)
            {
              // Ctrl+V pastes only in the editor. Otherwise, V centres the view.
              if (e.Modifiers == Keys.Control && this.MyView.Mode == ViewMode.WorkspaceEditor)
              {
                DoPasteFromClipboard();
              }
              else
              {
                this.DoCenterView();
              }
              e.SuppressKeyPress = true;
              e.Handled = true;
            }
            break;
          case Keys.P:
          case Keys.W:
            if (this.MainFormFocused)
            {
              this.DoPreview();
              e.SuppressKeyPress = true;
              e.Handled = true;
            }
            break;
          case Keys.S:
            if (this.MainFormFocused)
            {
              // S saves with or without modifiers, so Ctrl+S also reaches this case.
              this.DoSaveDesign();
              e.SuppressKeyPress = true;
              e.Handled = true;
            }
            break;
          case Keys.T:
            if (this.MainFormFocused)
            {
              // T toggles transparency. When the image is painted, transparency is forced on
              // instead of toggled, because the image has to be turned off for transparency to
              // take effect.
              if (Content.PaintImage)
              {
                // With image drawn, PaintTransparency is grayed out.
                // Also colorkeying fails for image drawn on transparent window.
                Content.PaintImage = false;
                Content.PaintTransparent = true;
              }
              else
              {
                Content.PaintTransparent = !Content.PaintTransparent;
              }
              this.SetTransparency();
              InvalidateAll();
              e.SuppressKeyPress = true;
              e.Handled = true;
            }
            break;

          case Keys.X:
            if (this.MainFormFocused && e.Modifiers == Keys.Control && this.MyView.Mode == ViewMode.WorkspaceEditor)
            {
              DoCutSelectionToClipboard();
              e.SuppressKeyPress = true;
              e.Handled = true;
            }
            break;
          case Keys.Z:
          case Keys.Back:
            // Ctrl+Z and Ctrl+Backspace undo; adding Shift to either redoes.
            if (this.MainFormFocused && e.Control && this.MyView.Mode == ViewMode.WorkspaceEditor)
            {
              if (e.Shift) { DoRedo(); }
              else { DoUndo(); }
              e.SuppressKeyPress = true;
              e.Handled = true;
            }
            break;
        }
      }
      catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "frmMosaicDesigner_KeyDown"); }
    }
    #endregion // "Key Event handler"

        /// <summary>
        /// Keeps the layout in step with the window size. Maximizing during preview turns it into
        /// fullscreen. In the editor, the world extent and left panel are recomputed, and in
        /// preview the view is re-centred on the workspace.
        /// </summary>
        private void frmMosaicDesigner_Resize(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    if (MyView.Mode == ViewMode.WorkspacePreview)
                    {
                        this.DoSwitchView(ViewMode.Fullscreen);
                    }
                }

                if (this.MyView.Mode == ViewMode.WorkspaceEditor)
                {
                    this.UpdateWorldExtent(true);
                    this.ResizeLeftPanel();
                }
                else if (this.MyView.Mode == ViewMode.WorkspacePreview)
                {
                    CenterViewOnWorkspace(0);

                }

                this.InvalidateAll();

            }
            catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "frmMosaicDesigner_Resize"); }
        }

        /// <summary>
        /// Paints the layer under everything else: a mode-dependent fill, an optional workspace
        /// outline and an optional background image, stretched or tiled.
        /// </summary>
        private void PaintBackground(Graphics g)
        {
            try
            {
                // Content area space and windows border..
                Brush brush;

                if (this.MyView.Mode == ViewMode.WorkspaceEditor)
                {
                    // The editor is filled with the brand's deep blue except in the View tool,
                    // which uses black like every other view mode.
                    brush = this.s_ToolMode == ToolMode.View ? Brushes.Black : Planar.PlanarBrand.DeepBlueBrush;
                }
                else
                {
                    brush = Brushes.Black;
                }
                g.FillRectangle(
                  brush,
                  this.MyView.ClientOffsetPxX,
                  this.MyView.ClientOffsetPxY,
                  this.Width,
                  this.Height);

                // The outline is always drawn when ErrorReport.ShowMsgBox is set. Otherwise it is
                // drawn only in the editor, outside the View tool, when the workspace is fixed or
                // the Workspace tool is active.
                bool bPaintWorkspaceBoundary = Planar.ErrorReport.ShowMsgBox;
                if (!bPaintWorkspaceBoundary)
                {
                  // Paint boundary when resizing auto-workspace
                  if (MyView.Mode == ViewMode.WorkspaceEditor && (!this.m_Design.AutoWorkspace || this.s_ToolMode == ToolMode.Workspace))
                  {
                    if (this.s_ToolMode != ToolMode.View) bPaintWorkspaceBoundary = true;
                  }
                }
                if (bPaintWorkspaceBoundary)
                {
                    // Offsetting by -1 and growing by +1 places the outline just outside the
                    // workspace rectangle, so tiles on the edge do not cover it.
                    g.DrawRectangle(
                        Planar.PlanarBrand.CoolGreyPen,
                        this.s_workPxClientPos.X - 1,
                        this.s_workPxClientPos.Y - 1,
                        this.s_workPxClientSize.Width + 1,
                        this.s_workPxClientSize.Height + 1);
                }


                // A background image is only painted for a fixed workspace, with the paint flag on
                // and an image loaded.
                bool bPaintBgImage = !this.m_Design.AutoWorkspace && this.s_bPaintBgImage && this.m_Design.BgImage != null;
                if (bPaintBgImage)
                {
                    // The control's value is scaled by scaleBackgroundRelative divided by the
                    // current mm-per-pixel, so the image grows as the view zooms in.
                    float scale = Convert.ToSingle(nudScaleBackground.Value) * (scaleBackgroundRelative / this.MyView.ScaleMmPerPixel);
                    // cast to integer before matching to client area
                    // client area uses rounded values.
                    float ourWidth = (float)Math.Truncate(m_Design.BgImage.Width * scale);
                    float ourHeight = (float)Math.Truncate(m_Design.BgImage.Height * scale);
                    if (this.m_Design.TileBackground)
                    {
                        // g.Clip gives a copy of the current clip. It is narrowed to the workspace
                        // rectangle for tiling, then put back and both regions are disposed
                        // afterwards.
                        Region oldClipReg = g.Clip;
                        Region ourClipReg = oldClipReg.Clone();
                        RectangleF clientRectF = new RectangleF(this.s_workPxClientPos, this.s_workPxClientSize);
                        ourClipReg.Intersect(clientRectF);

                        // Client work area is origin point + size converted from
                        // work pixels to mm..
                        // Origin is client area negative size from work pixel 0, snapped down.
                        int iWorkX = (int)(this.bgOffsetX > 0 ? this.bgOffsetX - ourWidth : this.bgOffsetX);
                        int iWorkY = (int)(this.bgOffsetY > 0 ? this.bgOffsetY - ourHeight : this.bgOffsetY);

                        int iClientLeft = this.MyView.PixelsWorkToClientX(iWorkX, 0);
                        int iClientRight = iClientLeft + (int)Math.Round(this.s_workPxClientSize.Width, MidpointRounding.AwayFromZero);

                        int iClientTop = this.MyView.PixelsWorkToClientY(iWorkY, 0);
                        int iClientBottom = iClientTop + (int)Math.Round(this.s_workPxClientSize.Height, MidpointRounding.AwayFromZero);

                        g.Clip = ourClipReg;

                        // The loops go one tile past the right and bottom edges, and the clip
                        // hides the overflow. An image that truncates to zero width or height
                        // shows nothing and is not drawn, as a step of 0 would never end the loop.
                        if (ourWidth >= 1 && ourHeight >= 1)
                        {
                            for (int x = iClientLeft; x <= iClientRight; x += (int)ourWidth)
                            {
                                for (int y = iClientTop; y <= iClientBottom; y += (int)ourHeight)
                                {
                                    g.DrawImage(m_Design.BgImage, x, y, ourWidth, ourHeight);
                                }
                            }
                        }

                        g.Clip = oldClipReg;
                        ourClipReg.Dispose();
                        oldClipReg.Dispose();
                    }
                    else
                    {
                        // In non-tiled mode, one copy of the image is stretched to exactly fill
                        // the workspace rectangle, ignoring the scale and offsets.
                        g.DrawImage(m_Design.BgImage, this.s_workPxClientPos.X, this.s_workPxClientPos.Y, s_workPxClientSize.Width, s_workPxClientSize.Height);
                    }
                }



            }
            catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "PaintBackground"); }

        }//oe
        /// <summary>
        /// Paints the whole form in layers. Tiles come after the content because they use its
        /// image. The drag overlay, snap indicator, drag handle and rotator are drawn last so they
        /// stay visible above the tiles.
        /// </summary>
        private void frmMosaicDesigner_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                PaintBackground(e.Graphics);

                if (this.MyView.Mode == ViewMode.WorkspaceEditor)
                {
                    PaintGrid(e.Graphics);

                    // The content layer is drawn only in the Content and Edit tools, and only in
                    // the editor.
                    if (this.s_ToolMode == ToolMode.Content || this.s_ToolMode == ToolMode.Edit)
                    { Content.Paint(e.Graphics); }

                    // Mouse loc painted by tile paint
                    if (this.s_RotationAnchorIsSet && this.s_AnchorIsInOpenArea)
                    {
                        PointF userSetAnchorClientCtr = new PointF();
                        // The stored mm centre is turned into pixels by dividing by mm-per-pixel.
                        // 50 mm at 0.5 mm per pixel gives 100 px; no client offset is added here.
                        userSetAnchorClientCtr.X = this.s_mmUserSetRotationCtr.X / this.MyView.ScaleMmPerPixel;
                        userSetAnchorClientCtr.Y = this.s_mmUserSetRotationCtr.Y / this.MyView.ScaleMmPerPixel;
                        Tile.PaintRotationAnchor(this.MyView, userSetAnchorClientCtr, e.Graphics);
                    }
                }

                // PaintTiles tile uses content image after calling paint for the content
                this.PaintTiles(e.Graphics);


                if (this.MyView.Mode == ViewMode.WorkspaceEditor)
                {
                    this.DragPaint(e.Graphics);

                    this.PaintSnapToIndicator(e.Graphics);
                    this.PaintDragHandle(e.Graphics);

                    s_Rotator.Paint(e.Graphics);
                }




            }
            catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "frmMosaicDesigner_Paint"); }

        }//oe
        /// <summary>
        /// Paints each tile in the form's Tiles order, passing Content so a tile can draw from the
        /// content image. One try covers the whole loop, so an exception in one tile skips the
        /// tiles after it.
        /// </summary>
        private void PaintTiles(Graphics g)
        {
            try
            {
                foreach (Tile t in this.Tiles)
                {
                    t.Paint(Content, g);
                }
            }

            catch (Exception ex) { Planar.ErrorReport.ReportException(ex, "PaintTiles"); }

        }//oe
  }
}
