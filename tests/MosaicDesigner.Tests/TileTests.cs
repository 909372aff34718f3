/*
 * Covers placing tiles from the palette, by click and by simulated drag-and-drop, and snapping to
 * a neighbour at the gap, with and without the Ctrl-only option. It also covers painting content
 * through the active area, and the model sizes and anchor rules. DropFromPalette builds the same
 * one-tile design a palette drag carries and replays the form's drag events in order.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MosaicDesigner.Properties;
using Planar;
using Xunit;

namespace MosaicDesigner.Tests
{
    public class TileTests
    {
        private static PictureBox PalettePicture(Designer d, string model)
        {
            // A palette picture's Tag holds the model name it stands for.
            return d.Control<Panel>("pnlTilesSubpanel").Controls.OfType<PictureBox>().First(p => (string)p.Tag == model);
        }

        private static DragEventArgs DragArgs(Designer d, IDataObject data, Point client)
        {
            // Drag events carry screen coordinates, so the client point is converted first.
            Point screen = d.Form.PointToScreen(client);
            return new DragEventArgs(data, 1, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);
        }

        /// <summary>Drags a palette picture's one-tile design onto the workspace and drops it.</summary>
        private static void DropFromPalette(Designer d, string model, Point client, bool bLeaveFirst = false)
        {
            bool bImperial;
            MosaicDesign design = new MosaicDesign(false, false);
            design.Add(new Tile(TileableDisplay.Find(model, out bImperial)));
            DataObject data = new DataObject(MosaicDesign.Format.Name, design);
            d.Call("frmMosaicDesigner_DragEnter", d.Form, DragArgs(d, data, client));
            // The two hovers, one pixel apart, move the drag and end it exactly at the drop point
            // before the drop.
            d.Call("frmMosaicDesigner_DragOver", d.Form, DragArgs(d, data, new Point(client.X + 1, client.Y)));
            d.Call("frmMosaicDesigner_DragOver", d.Form, DragArgs(d, data, client));
            if (bLeaveFirst) d.Call("frmMosaicDesigner_DragLeave", d.Form, EventArgs.Empty);
            d.Call("frmMosaicDesigner_DragDrop", d.Form, DragArgs(d, data, client));
        }

        [Fact]
        public void PaletteClickThenWorkspaceClickPlacesThatModelAtTheMouse()
        {
            using (Designer d = new Designer())
            {
                PictureBox pic = PalettePicture(d, "MX55 - portrait");
                d.Call("PaletteTile_MouseDown", pic, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                d.Call("PaletteTile_MouseUp", pic, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // Each Space steps the reference handle on: NW first, then North.
                d.Key(Keys.Space);
                Assert.Equal(RectAnchor.NW, d.Get<RectAnchor>("s_refDragHandle"));
                d.Key(Keys.Space);
                Assert.Equal(RectAnchor.North, d.Get<RectAnchor>("s_refDragHandle"));
                d.Call("PaletteTile_MouseUp", pic, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Point at = new Point(500, 350);
                d.Click(at);
                Tile t = Assert.Single(d.Tiles);
                Assert.Equal("MX55 - portrait", t.Model.Name);
                // The placed tile's centre lands on the click point, and the tile is left
                // selected.
                Assert.Equal(at, d.CenterOf(t));
                Assert.True(t.Selected);
                Assert.True((bool)d.Get<bool>("NoNewTileSelected"));
            }
        }

        [Fact]
        public void EachPaletteModelDropsAndANeighbourSnapsAtTheGap()
        {
            using (Designer d = new Designer())
            {
                string[] models = { "CL22", "MX46 - landscape", "MX46 - portrait", "MX55 - landscape", "MX55 - portrait" };
                // The five models are dropped 120 px apart along y = 600, at x = 260 to 740, and
                // they keep that order in the list.
                for (int i = 0; i < models.Length; i++) DropFromPalette(d, models[i], new Point(260 + 120 * i, 600));
                Assert.Equal(models, d.Tiles.ConvertAll(t => t.Model.Name));

                // Select all, then delete, clears the workspace before the snapping check.
                d.Key(Keys.Control | Keys.A);
                d.Key(Keys.Delete);
                DropFromPalette(d, "MX46 - landscape", new Point(400, 300));
                Tile first = d.Tiles[0];
                RectangleF a = first.GetActiveRectMmUnrotated();
                // Dropped a few pixels off the gap and the top: it lines up with both.
                PointF mmAt = new PointF(a.Right + 10.8f + a.Width / 2 + 3 * d.View.ScaleMmPerPixel, a.Top + a.Height / 2 - 4 * d.View.ScaleMmPerPixel);
                DropFromPalette(d, "MX46 - landscape", d.ClientOf(mmAt));
                RectangleF b = d.Tiles[1].GetActiveRectMmUnrotated();
                Assert.Equal(a.Right + 10.8f, b.Left, 2);
                Assert.Equal(a.Top, b.Top, 2);
            }
        }

        [Fact]
        public void SnappingFollowsTheCtrlOption()
        {
            using (Designer d = new Designer())
            {
                Settings.Default.OnlySnapWhenCtrlKeyDown = true;
                try
                {
                    DropFromPalette(d, "CL22", new Point(400, 300));
                    RectangleF a = d.Tiles[0].GetActiveRectMmUnrotated();
                    PointF mmAt = new PointF(a.Right + 10.8f + a.Width / 2 + 3 * d.View.ScaleMmPerPixel, a.Top + a.Height / 2);
                    DropFromPalette(d, "CL22", d.ClientOf(mmAt));
                    // With the Ctrl-only option on and no Ctrl held, the tile stays the 3 px off
                    // that it was dropped.
                    Assert.NotEqual(a.Right + 10.8f, d.Tiles[1].GetActiveRectMmUnrotated().Left, 2);
                }
                finally
                {
                    Settings.Default.OnlySnapWhenCtrlKeyDown = false;
                }
            }
        }

        [Fact]
        public void ADropAfterTheDragLeftTheWindowAddsNothing()
        {
            using (Designer d = new Designer())
            {
                DropFromPalette(d, "CL22", new Point(400, 300), true);
                // A leave before the drop cancels it, so nothing is added.
                Assert.Empty(d.Tiles);
            }
        }

        [Fact]
        public void TilesPaintBezelContentThroughTheActiveAreaAndTheirIds()
        {
            using (Designer d = new Designer())
            {
                Tile t = d.AddTile("MX46 - landscape", 0, 0);
                // A plain red 16 × 9 image makes any content pixel easy to recognise.
                Bitmap red = new Bitmap(16, 9);
                using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
                ContentProjection content = d.Design.m_Content;
                content.Image = red;
                content.Fit(0, 0, 3000, 2000, false);
                using (Bitmap canvas = new Bitmap(d.Form.ClientSize.Width, d.Form.ClientSize.Height))
                using (Graphics g = Graphics.FromImage(canvas))
                {
                    t.Paint(content, g);
                    // The point at (100, 450) mm lies inside the tile's active area, so it shows
                    // content red, or the label's background once image painting is off.
                    Point inside = Point.Round(d.View.MmWorkToPixelsClient(new PointF(100, 450)));
                    Assert.Equal(Color.Red.ToArgb(), canvas.GetPixel(inside.X, inside.Y).ToArgb());
                    content.PaintImage = false;
                    t.Paint(content, g);
                    Assert.Equal(d.Control<Label>("lblTileFont").BackColor.ToArgb(), canvas.GetPixel(inside.X, inside.Y).ToArgb());
                    // The first corner lies on the outer edge, where the bezel is painted black.
                    Point bezel = Point.Round(t.pxCorners[0]);
                    Assert.Equal(Color.Black.ToArgb(), canvas.GetPixel(bezel.X, bezel.Y).ToArgb());
                }
            }
        }

        [Fact]
        public void ModelsHaveActiveAreasInsideA54mmBezelAndAnchorsTurnWithTheTile()
        {
            bool bImperial;
            Assert.Null(TileableDisplay.Find("AD99", out bImperial));
            TileableDisplay portrait = TileableDisplay.Find("MX55 - portrait", out bImperial);
            Assert.True(portrait.mmActive.Height > portrait.mmActive.Width);
            // The outer width exceeds the active width by 10.8 mm, that is 5.4 mm per side.
            Assert.Equal(portrait.mmActive.Width + 10.8f, portrait.mmOuter.Width, 3);
            Tile t = new Tile(TileableDisplay.Find("CL22", out bImperial));
            // After a 90-degree turn about the origin, the NW active anchor lies at (-5.4, 5.4),
            // and the nearest anchor to (-6, 6) is still NW.
            t.IncrementRotation(90, new PointF(0, 0));
            PointF nw;
            t.GetActiveAnchorMm(RectAnchor.NW, out nw);
            Assert.Equal(-5.4f, nw.X, 3);
            Assert.Equal(5.4f, nw.Y, 3);
            Assert.Equal(RectAnchor.NW, t.PickNearestActiveAnchor(new PointF(-6, 6)));
            Assert.Equal(RectAnchor.North, RectangularThing.NextAnchor(RectAnchor.NW));
            // The anchor sequence wraps: NW leads to North, and Center goes back to NW.
            Assert.Equal(RectAnchor.NW, RectangularThing.NextAnchor(RectAnchor.Center));
        }
    }
}
