/*
 * Tests the projected content rectangle through a Designer wrapper that calls form handlers by
 * name, presses keys and drags in client pixels. Each test builds its own Designer in a using
 * block. Each test reads the design's m_Content object once; the handlers change it in place, so
 * that early reference sees every later change. Positions and sizes are work millimetres, compared
 * with small tolerances.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Planar;
using Xunit;

namespace MosaicDesigner.Tests
{
    public class ContentTests
    {
        /// <summary>
        /// Location and size together, so a whole-rectangle assert catches a shift as well as a
        /// resize.
        /// </summary>
        private static RectangleF Rect(ContentProjection c)
        {
            return new RectangleF(c.mmLocation, c.mmSize);
        }

        [Fact]
        public void FitsPlaceTheContentWhereTheirNamesSay()
        {
            using (Designer d = new Designer())
            {
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                d.Design.SetWorkspaceSizeMeters(4, 1);
                d.AddTile("CL22", 100, 100);
                d.AddTile("CL22", 1000, 500);
                ContentProjection c = d.Design.m_Content;
                d.Call("tsbFitContentInWorkspace_Click", null, EventArgs.Empty);
                // A 4 m × 1 m workspace is 4000 × 1000 mm. The 16:9 content fits its height, so
                // the width is 1000 × 16 / 9 ≈ 1777.8 and the left edge is 2000 − 888.9 ≈ 1111.1,
                // centred.
                Assert.Equal(new RectangleF(2000 - 1000 * 16f / 9 / 2, 0, 1000 * 16f / 9, 1000), Rect(c));
                d.Call("tsbContentFitToWorkspace_Click", null, EventArgs.Empty);
                // Fitting to the workspace matches its width instead, so at 16:9 the height is
                // 2250 mm and the rectangle reaches above the top edge.
                Assert.Equal(4000f, c.mmSize.Width, 2);
                Assert.True(c.mmSize.Height >= 1000 && c.mmLocation.Y < 0);
                d.Call("tsbContentFitTiles_Click", null, EventArgs.Empty);
                float l, t, w, h;
                d.Design.TilesGetBounds(out l, out t, out w, out h, false, true);
                RectangleF r = Rect(c);
                // The content must cover the tile bounds within 0.01 mm, match them on one side,
                // and keep the 16:9 ratio.
                Assert.True(r.Left <= l + 0.01f && r.Top <= t + 0.01f && r.Right >= l + w - 0.01f && r.Bottom >= t + h - 0.01f);
                Assert.True(Math.Abs(r.Width - w) < 0.01f || Math.Abs(r.Height - h) < 0.01f);
                Assert.Equal(16f / 9, r.Width / r.Height, 3);
            }
        }

        [Fact]
        public void ContentImageShowsAndGoesInflateDeflateReturnsTheSizeAndRotateTurnsIt()
        {
            using (Designer d = new Designer())
            {
                ContentProjection c = d.Design.m_Content;
                string png = Designer.Temp("content.png");
                // A 16 × 9 bitmap, the same ratio as the content.
                using (Bitmap bmp = new Bitmap(16, 9)) bmp.Save(png);
                d.Call("LoadContentImage", png, true);
                Assert.True(c.ImageWillBePainted);
                // The C key turns the hide checkbox on.
                d.Key(Keys.C);
                Assert.True(d.Control<CheckBox>("chkHideContentImage").Checked);
                d.Call("btnRemoveContent_Click", null, EventArgs.Empty);
                Assert.Null(c.Image);
                RectangleF before = Rect(c);
                d.Call("tsbContentInflate_Click", null, EventArgs.Empty);
                // Inflate grows the width by 2 %. Deflate must restore both width and X, so the
                // pair changes size without drift.
                Assert.Equal(before.Width * 1.02f, c.mmSize.Width, 2);
                d.Call("tsbContentDeflate_Click", null, EventArgs.Empty);
                Assert.Equal(before.Width, c.mmSize.Width, 2);
                Assert.Equal(before.X, c.mmLocation.X, 2);
                d.Call("tsbContent_Click", null, EventArgs.Empty);
                d.Call("btnRotateMinus_Click", null, EventArgs.Empty);
                // One minus step from 0° gives 345°, so the step is 15° and the angle wraps into
                // 0–360.
                Assert.Equal(345f, c.degRotation, 3);
            }
        }

        [Fact]
        public void InputResolutionTakesTypedSizesIgnoresBadTextAndIsKeptInTheSettings()
        {
            using (Designer d = new Designer())
            {
                ComboBox res = d.Control<ComboBox>("cboContentRes");
                ContentProjection c = d.Design.m_Content;
                // Setting Text alone applies the size: 1280 × 1024 gives a width-to-height ratio
                // of 1.25.
                res.Text = "1280x1024";
                Assert.Equal("1280x1024", c.ResolutionAsString);
                Assert.Equal(1280f / 1024, c.mmSize.Width / c.mmSize.Height, 3);
                // Text that does not parse, or has a zero dimension, leaves the last good
                // resolution in place.
                res.Text = "wide";
                res.Text = "0x5";
                Assert.Equal("1280x1024", c.ResolutionAsString);
                // Saving a design adds the resolution in use to the persisted list in the user
                // settings.
                d.Call("SaveMOX", new FileInfo(Designer.Temp("res.mox")));
                Assert.Contains("1280x1024", Properties.Settings.Default.ContentResolutionList);
            }
        }

        [Fact]
        public void DraggingInsideMovesNearTheEdgeSizesAndEscapePutsItBack()
        {
            using (Designer d = new Designer())
            {
                d.Call("tsbContent_Click", null, EventArgs.Empty);
                ContentProjection c = d.Design.m_Content;
                RectangleF before = Rect(c);
                Point mid = d.ClientOf(new PointF(before.X + before.Width / 2, before.Y + before.Height / 2));
                // The trailing true ends this drag without committing it, so the rectangle must be
                // unchanged.
                d.Drag(mid, new Point(mid.X + 50, mid.Y), true);
                Assert.Equal(before, Rect(c));
                d.Drag(mid, new Point(mid.X + 50, mid.Y));
                // A 50 px move from inside shifts the rectangle by 50 × ScaleMmPerPixel mm (150 at
                // 3 mm/px) and keeps its size.
                Assert.Equal(before.X + 50 * d.View.ScaleMmPerPixel, c.mmLocation.X, 1);
                Assert.Equal(before.Size, c.mmSize);
                RectangleF moved = Rect(c);
                Point edge = Point.Round(d.View.MmWorkToPixelsClient(new PointF(moved.Right, moved.Y + moved.Height / 2)));
                // A point 3 px inside the right edge counts as the edge. Dragging 40 px outward
                // resizes the rectangle while its centre stays put, so both sides move.
                edge.X -= 3;
                d.Drag(edge, new Point(edge.X + 40, edge.Y));
                Assert.True(c.mmSize.Width > moved.Width + 100);
                Assert.Equal(moved.X + moved.Width / 2, c.mmLocation.X + c.mmSize.Width / 2, 1);
            }
        }

        [Fact]
        public void MaskExportIsWhiteExactlyOnTheActiveAreasAtTheInputResolution()
        {
            using (Designer d = new Designer())
            {
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                ContentProjection c = d.Design.m_Content;
                // Content of 1920 × 1080 mm at the origin, so at the 1920 × 1080 resolution the
                // mask has one pixel per millimetre.
                c.Fit(0, 0, 1920, 1080, true);
                Tile a = d.AddTile("CL22", 0, 0);
                d.AddTile("CL22", 960, 540);
                string png = Designer.Temp("mask.png"), svg = Designer.Temp("mask.svg");
                d.Design.ExportMaskBitmap(new FileInfo(png));
                using (Bitmap mask = new Bitmap(png))
                {
                    Assert.Equal(new Size(1920, 1080), mask.Size);
                    // Probe pairs sit a couple of pixels apart on either side of active-area
                    // edges, so an offset of a pixel or two fails. (700, 600) lies between the
                    // tiles.
                    Assert.Equal(Color.White.ToArgb(), mask.GetPixel(6, 6).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), mask.GetPixel(4, 4).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), mask.GetPixel(481, 273).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), mask.GetPixel(483, 275).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), mask.GetPixel(1000, 600).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), mask.GetPixel(700, 600).ToArgb());
                }
                d.Design.ExportMaskBitmap(new FileInfo(svg));
                string text = File.ReadAllText(svg);
                // The SVG holds one polygon per tile and the same pixel size.
                Assert.Equal(2, Regex.Matches(text, "<polygon").Count);
                Assert.Contains("width=\"1920\" height=\"1080\"", text);
            }
        }
    }
}
