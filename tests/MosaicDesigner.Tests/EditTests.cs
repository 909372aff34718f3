/*
 * Tests tile editing through the Designer wrapper: click and rubber-band selection, dragging,
 * arrow nudges, rotation, duplicate and delete, clipboard, grouping and z-order, alignment and
 * spacing, centring, and group-aware selection counts. Most tests start from four tiles and index
 * them by list order. They act by calling form handlers by name or sending key chords. Undo is
 * checked by Ctrl+Z restoring exact earlier values. The last test uses a MosaicDesign alone,
 * without the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Planar;
using Xunit;

namespace MosaicDesigner.Tests
{
    public class EditTests
    {
        /// <summary>
        /// Indices 0–3 follow add order. Tile 3 sits below tile 0, and tile 2 is a different model
        /// from the rest.
        /// </summary>
        private static Designer FourTiles()
        {
            Designer d = new Designer();
            d.AddTile("CL22", 0, 0);
            d.AddTile("CL22", 600, 100);
            d.AddTile("MX46 - landscape", 1300, 0);
            d.AddTile("CL22", 0, 700);
            return d;
        }

        [Fact]
        public void ClickSelectsTheTileAndItsGroupAndEmptySpaceSelectsNone()
        {
            using (Designer d = FourTiles())
            {
                // Tiles 0 and 1 share a freshly allocated group ID. Clicking tile 1 therefore
                // selects both, while focus stays on the tile clicked.
                d.Tiles[0].GroupID = d.Tiles[1].GroupID = Group.Alloc();
                d.Click(d.CenterOf(d.Tiles[1]));
                Assert.Equal(new[] { true, true, false, false }, d.Tiles.ConvertAll(t => t.Selected));
                Assert.Same(d.Tiles[1], d.Design.GetFocusedTile());
                // A click on a point with no tile clears the selection.
                d.Click(d.ClientOf(new PointF(1000, 1500)));
                Assert.True(d.Design.SelectionIsEmpty);
                // A rubber band from (−50, 600) to (300, 1000) mm takes in tile 3 only.
                d.Drag(d.ClientOf(new PointF(-50, 600)), d.ClientOf(new PointF(300, 1000)));
                Assert.Equal(new[] { false, false, false, true }, d.Tiles.ConvertAll(t => t.Selected));
                d.Key(Keys.Escape);
                Assert.True(d.Design.SelectionIsEmpty);
            }
        }

        [Fact]
        public void DraggingATileMovesTheSelectionAndEscapePutsItBack()
        {
            using (Designer d = FourTiles())
            {
                d.Call("SelectTile", d.Tiles[0]);
                d.Call("SelectionAddTile", d.Tiles[3]);
                PointF before0 = d.Tiles[0].mmLocation, before3 = d.Tiles[3].mmLocation;
                Point from = d.CenterOf(d.Tiles[0]);
                // A cancelled drag leaves the tile in place. The real drag of 60 px down then
                // moves both selected tiles by the same dy and leaves X unchanged.
                d.Drag(from, new Point(from.X, from.Y + 60), true);
                Assert.Equal(before0, d.Tiles[0].mmLocation);
                d.Drag(from, new Point(from.X, from.Y + 60));
                float dy = d.Tiles[0].mmLocation.Y - before0.Y;
                // The check is only that dy exceeds 100 mm, since the millimetres moved depend on
                // the current scale.
                Assert.True(dy > 100);
                Assert.Equal(before3.Y + dy, d.Tiles[3].mmLocation.Y, 2);
                Assert.Equal(before0.X, d.Tiles[0].mmLocation.X, 2);
            }
        }

        [Fact]
        public void ArrowsNudgeTheSelectionOrEveryTileWhenNoneIsSelected()
        {
            using (Designer d = FourTiles())
            {
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                float px = d.View.ScaleMmPerPixel;
                PointF[] before = d.Tiles.ConvertAll(t => t.mmLocation).ToArray();
                // With nothing selected, Right moves every tile by one pixel's worth of
                // millimetres, ScaleMmPerPixel.
                d.Press(Keys.Right);
                for (int i = 0; i < 4; i++) Assert.Equal(before[i].X + px, d.Tiles[i].mmLocation.X, 3);
                d.Call("SelectTile", d.Tiles[2]);
                // With tile 2 selected, Up moves only that tile.
                d.Press(Keys.Up);
                Assert.Equal(before[2].Y - px, d.Tiles[2].mmLocation.Y, 3);
                Assert.Equal(before[1].Y, d.Tiles[1].mmLocation.Y, 3);
            }
        }

        [Fact]
        public void RotateTurnsTheSelectionByTheStepAboutItsCentreOrTheSetCentre()
        {
            using (Designer d = FourTiles())
            {
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                Tile t = d.Tiles[0];
                d.Call("SelectTile", t);
                PointF ctr;
                t.GetAnchorMm(RectAnchor.Center, out ctr);
                // One plus step turns the tile 15° about its own centre, so the centre's X must
                // not move.
                d.Call("btnRotatePlus_Click", null, EventArgs.Empty);
                Assert.Equal(15f, t.degRotation, 3);
                PointF after;
                t.GetAnchorMm(RectAnchor.Center, out after);
                Assert.Equal(ctr.X, after.X, 2);
                // Ctrl+PageUp brings the angle back to 0.
                d.Key(Keys.Control | Keys.PageUp);
                Assert.Equal(0f, t.degRotation, 3);

                // A rotation centre set in open space (the Ctrl+click) turns the tile about that point.
                d.Set("s_mmMouseDownX", 0f);
                d.Set("s_mmMouseDownY", 0f);
                // Passing null, with the mouse-down point set to (0, 0) mm, makes that point the
                // centre. Ctrl+Subtract then turns the tile −15° to 345°, and the tile at X 0
                // stays at X 0.
                d.Call("SetRotationAnchor", new object[] { null });
                d.Key(Keys.Control | Keys.Subtract);
                Assert.Equal(345f, t.degRotation, 3);
                Assert.Equal(0f, t.mmLocation.X, 3);
                d.Call("btnClearRotationCenter_Click", null, EventArgs.Empty);
                // Clearing the centre resets the private flag the test reads back.
                Assert.False(d.Get<bool>("s_RotationAnchorIsSet"));
            }
        }

        [Fact]
        public void DuplicateLandsOneGapRightOfTheActiveAreaAndDeleteRemoves()
        {
            using (Designer d = FourTiles())
            {
                d.Call("SelectTile", d.Tiles[2]);
                RectangleF a = d.Tiles[2].GetActiveRectMmUnrotated();
                // Ctrl+D appends the copy at index 4 and moves the selection to it. The copy's
                // active area starts one ActiveActiveGap to the right of the original's.
                d.Key(Keys.Control | Keys.D);
                Tile copy = d.Tiles[4];
                Assert.True(copy.Selected && !d.Tiles[2].Selected);
                Assert.Equal(a.Right + Properties.Settings.Default.ActiveActiveGap, copy.GetActiveRectMmUnrotated().Left, 2);
                d.Call("tsbEditDelete_Click", null, EventArgs.Empty);
                Assert.Equal(4, d.Tiles.Count);
                // Undo brings the deleted copy back.
                d.Key(Keys.Control | Keys.Z);
                Assert.Equal(5, d.Tiles.Count);
            }
        }

        [Fact]
        public void CutCopyAndPasteGoThroughTheClipboardText()
        {
            using (Designer d = FourTiles())
            {
                d.Call("SelectTile", d.Tiles[0]);
                d.Key(Keys.Control | Keys.C);
                // Copy puts the selection on the clipboard as MosaicDesign XML text. Paste adds
                // one selected tile, and cut removes it again.
                Assert.Contains("<MosaicDesign", Clipboard.GetText());
                d.Key(Keys.Control | Keys.V);
                Assert.Equal(5, d.Tiles.Count);
                Assert.True(d.Tiles[4].Selected);
                d.Key(Keys.Control | Keys.X);
                Assert.Equal(4, d.Tiles.Count);
            }
        }

        [Fact]
        public void GroupUngroupAndZOrder()
        {
            using (Designer d = FourTiles())
            {
                d.Call("SelectTile", d.Tiles[0]);
                d.Call("SelectionAddTile", d.Tiles[1]);
                // Grouping gives both tiles one non-zero ID.
                d.Call("tsbGroup_Click", null, EventArgs.Empty);
                Assert.NotEqual(0, d.Tiles[0].GroupID);
                Assert.Equal(d.Tiles[0].GroupID, d.Tiles[1].GroupID);
                Tile first = d.Tiles[0];
                d.Call("tsbBringToFront_Click", null, EventArgs.Empty);
                // Bring-to-front moves the whole group to the end of the list, so with four tiles
                // the first member lands at index 2. Send-to-back returns it to index 0.
                Assert.Same(first, d.Tiles[2]);
                d.Call("tsbSendToBack_Click", null, EventArgs.Empty);
                Assert.Same(first, d.Tiles[0]);
                d.Call("tsbUngroup_Click", null, EventArgs.Empty);
                // Ungrouping resets the ID to 0, the value the tests use for no group.
                Assert.Equal(0, d.Tiles[1].GroupID);
            }
        }

        [Fact]
        public void AlignAndEqualSpacingMoveWholeGroups()
        {
            using (Designer d = FourTiles())
            {
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                d.Tiles[0].SetLocation(0, 0);
                d.Tiles[1].SetLocation(100, 200);
                d.Tiles[2].SetLocation(1000, 0);
                d.Tiles[3].SetLocation(110, 1200);
                // Ctrl+A selects all four tiles, each its own group at this point.
                d.Key(Keys.Control | Keys.A);
                d.Call("tsbAlignTop_Click", null, EventArgs.Empty);
                Assert.All(d.Tiles, t => Assert.Equal(0f, t.mmLocation.Y, 3));
                // Uneven lefts: each middle group moves past the next group's old place.
                d.Call("tsbAlignEqualHoriz_Click", null, EventArgs.Empty);
                // Sorted by left edge, the order is tiles 0, 1, 3, 2 (X 0, 100, 110, 1000). The
                // two outer tiles stay fixed and the gaps between neighbours come out equal.
                float[] x = d.Tiles.ConvertAll(t => t.mmLocation.X).ToArray();
                float[] w = d.Tiles.ConvertAll(t => t.mmSize.Width).ToArray();
                Assert.True(x[0] == 0 && x[2] == 1000);
                Assert.Equal(x[1] - (x[0] + w[0]), x[3] - (x[1] + w[1]), 2);
                Assert.Equal(x[1] - (x[0] + w[0]), x[2] - (x[3] + w[3]), 2);
                d.Key(Keys.Control | Keys.Z);
                // Undo restores every X exactly.
                Assert.Equal(new[] { 0f, 100f, 1000f, 110f }, d.Tiles.ConvertAll(t => t.mmLocation.X).ToArray());
                d.Key(Keys.Control | Keys.A);
                d.Call("tsbAlignLeft_Click", null, EventArgs.Empty);
                Assert.All(d.Tiles, t => Assert.Equal(0f, t.mmLocation.X, 3));
                d.Tiles[1].SetLocation(0, 100);
                d.Tiles[2].SetLocation(0, 110);
                d.Tiles[3].SetLocation(0, 1000);
                // Tops are 0, 100, 110 and 1000 in list order. The ends stay put and the gaps are
                // evened, so tile 1 moves off 100.
                d.Call("tsbAlignEqualVert_Click", null, EventArgs.Empty);
                float[] y = d.Tiles.ConvertAll(t => t.mmLocation.Y).ToArray();
                float[] h = d.Tiles.ConvertAll(t => t.mmSize.Height).ToArray();
                Assert.True(y[0] == 0 && y[3] == 1000 && y[1] != 100);
                Assert.Equal(y[1] - (y[0] + h[0]), y[2] - (y[1] + h[1]), 2);
                Assert.Equal(y[1] - (y[0] + h[0]), y[3] - (y[2] + h[2]), 2);
                d.Call("tsbAlignRight_Click", null, EventArgs.Empty);
                // Right and bottom alignment line up the far edges, X + width and Y + height.
                Assert.Equal(d.Tiles[0].mmLocation.X + d.Tiles[0].mmSize.Width, d.Tiles[2].mmLocation.X + d.Tiles[2].mmSize.Width, 2);
                d.Call("tsbAlignBottom_Click", null, EventArgs.Empty);
                Assert.Equal(d.Tiles[0].mmLocation.Y + d.Tiles[0].mmSize.Height, d.Tiles[2].mmLocation.Y + d.Tiles[2].mmSize.Height, 2);

                // One group (all grouped), or spacing two groups, leaves everything where it is.
                d.Call("tsbGroup_Click", null, EventArgs.Empty);
                PointF[] before = d.Tiles.ConvertAll(t => t.mmLocation).ToArray();
                d.Call("tsbAlignCenter_Click", null, EventArgs.Empty);
                d.Call("tsbAlignMiddle_Click", null, EventArgs.Empty);
                // Tile 3 leaves the group, leaving exactly two groups for the spacing command.
                d.Tiles[3].GroupID = 0;
                d.Call("tsbAlignEqualHoriz_Click", null, EventArgs.Empty);
                Assert.Equal(before, d.Tiles.ConvertAll(t => t.mmLocation).ToArray());
            }
        }

        [Fact]
        public void CenterPutsTheDesignInTheMiddleOfTheWorkspace()
        {
            using (Designer d = FourTiles())
            {
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                d.Design.SetWorkspaceSizeMeters(6, 4);
                d.Call("tsbEditCenterInWorkspace_Click", null, EventArgs.Empty);
                float l, t, w, h;
                d.Design.TilesGetBounds(out l, out t, out w, out h, false, false);
                // A 6 m × 4 m workspace has its middle at (3000, 2000) mm, where the centre of the
                // tile bounds must land.
                Assert.Equal(3000f, l + w / 2, 2);
                Assert.Equal(2000f, t + h / 2, 2);
            }
        }

        [Fact]
        public void GroupsCountOnceAndUngroupedTilesCountAlone()
        {
            MosaicDesign design = new MosaicDesign(true, true);
            // Group IDs 0, 0, 3, 3, 4: the two 0s count singly and each other ID counts once, 2 +
            // 1 + 1 = 4.
            foreach (int gid in new[] { 0, 0, 3, 3, 4 }) design.Add(new Tile { GroupID = gid, Selected = true });
            Assert.Equal(4, design.SelectionCountGroups());
            // Deselecting by ID 0 leaves all five tiles selected, so 0 is not treated as a group.
            // Deselecting group 3 drops both its tiles, leaving 3 selected.
            design.SelectGroup(0, false);
            Assert.Equal(5, design.SelectionCount());
            design.SelectGroup(3, false);
            Assert.Equal(3, design.SelectionCount());
        }
    }
}
