/*
 * xUnit tests that drive the mosaic designer form through a Designer helper. Each test sets
 * controls, sends keys or calls handlers by name, then checks the design, the Planar.View state
 * and the visibility or enabled state of controls. They cover automatic workspace sizing, saving
 * and reopening a tiled background, painting a background that shrinks below a pixel, zooming by
 * button, box, drag and wheel, the preview and fullscreen modes, and the view's coordinate
 * conversions.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Planar;
using Xunit;

namespace MosaicDesigner.Tests
{
    public class ViewTests
    {
        [Fact]
        public void AutomaticWorkspaceFitsTheTilesAndLocksTheSizeBoxes()
        {
            using (Designer d = new Designer())
            {
                Tile t = d.AddTile("CL22", 500, 300);
                // The update is called directly after adding the tile. The tile must end up at the
                // origin, and the workspace width must equal the tile's millimetre width divided
                // by 1000, so the width is held in metres.
                d.Call("UpdateAutoWorkspaceForTileChanges");
                Assert.Equal(new PointF(0, 0), t.mmLocation);
                Assert.Equal(t.mmSize.Width / 1000f, d.Design.mWorkspaceWidth, 4);
                // While automatic workspace is on, the width box is disabled. Unchecking the box
                // enables it, and a typed value such as 5.5 goes straight into the design.
                Assert.False(d.Control<NumericUpDown>("nudWorkspaceWidth").Enabled);
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                NumericUpDown width = d.Control<NumericUpDown>("nudWorkspaceWidth");
                Assert.True(width.Enabled);
                width.Value = 5.5m;
                Assert.Equal(5.5f, d.Design.mWorkspaceWidth, 4);
                // With automatic sizing off, the fit-tiles button must still bring the width back
                // to the tile's width.
                d.Call("tsbWorkspaceFitTiles_Click", null, EventArgs.Empty);
                Assert.Equal(t.mmSize.Width / 1000f, d.Design.mWorkspaceWidth, 4);
            }
        }

        [Fact]
        public void BackgroundImageWithTilingComesBackOnOpen()
        {
            string png = Designer.Temp("bg.png"), mox = Designer.Temp("bg.mox");
            // A 20 by 10 PNG on disk is the background source. It is later overwritten with a 2 by
            // 2 image.
            using (Bitmap bmp = new Bitmap(20, 10)) bmp.Save(png, ImageFormat.Png);
            using (Designer d = new Designer())
            {
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                d.Call("LoadBgImage", png, true);
                d.Control<CheckBox>("chkTileBackground").Checked = true;
                // The B key must leave the hide-background box checked.
                d.Key(Keys.B);
                Assert.True(d.Control<CheckBox>("chkHideBgImage").Checked);
                d.Call("SaveMOX", new FileInfo(mox));
                d.Call("tsbViewZoomIn_Click", null, EventArgs.Empty);
                d.Call("OpenFile", mox);
                // Reopening the saved file must restore both the image and the tiling flag.
                Assert.NotNull(d.Design.BgImage);
                Assert.True(d.Control<CheckBox>("chkTileBackground").Checked);
                d.Call("btnRemoveBg_Click", null, EventArgs.Empty);
                Assert.Null(d.Design.BgImage);

                // Zoomed out, a tiled image that shrinks below a pixel is left out and painting ends.
                using (Bitmap bmp = new Bitmap(2, 2)) bmp.Save(png, ImageFormat.Png);
                d.Call("LoadBgImage", png, true);
                // At 20 mm per pixel the 2 by 2 tiled image is the case the comment above
                // describes.
                d.Control<NumericUpDown>("nudViewScale").Value = 20m;
                MethodInfo paint = typeof(frmMosaicDesigner).GetMethod("PaintBackground", BindingFlags.Instance | BindingFlags.NonPublic);
                using (Bitmap canvas = new Bitmap(400, 300))
                using (Graphics g = Graphics.FromImage(canvas))
                {
                    // PaintBackground runs on a worker task with a five-second limit. A paint loop
                    // that never ends then fails the test instead of hanging it.
                    Assert.True(Task.Run(() => paint.Invoke(d.Form, new object[] { g })).Wait(5000));
                }
            }
        }

        [Fact]
        public void ZoomingInAndOutTwiceReturnsTheScaleAndTheWheelKeepsThePointUnderTheMouse()
        {
            using (Designer d = new Designer())
            {
                float start = d.View.ScaleMmPerPixel;
                d.Call("tsbViewZoomIn_Click", null, EventArgs.Empty);
                float oneZoomIn = d.View.ScaleMmPerPixel;
                d.Call("tsbViewZoomIn_Click", null, EventArgs.Empty);
                // Two zoom-ins must cut the scale below 75% of the start value. Two zoom-outs must
                // restore it to two decimals, and the scale box must show the same rounded value.
                Assert.True(d.View.ScaleMmPerPixel < start * 0.75f);
                d.Call("tsbViewZoomOut_Click", null, EventArgs.Empty);
                d.Call("tsbViewZoomOut_Click", null, EventArgs.Empty);
                Assert.Equal(start, d.View.ScaleMmPerPixel, 2);
                Assert.Equal((decimal)Math.Round(start, 2), Math.Round(d.Control<NumericUpDown>("nudViewScale").Value, 2));

                d.Control<NumericUpDown>("nudViewScale").Value = 5m;
                Assert.Equal(5f, d.View.ScaleMmPerPixel);
                // V centres the view; the plain letter leaves the &View button's mnemonic alone.
                d.Press(Keys.V);
                // V must reset the scale to the start value and keep the tool mode at Edit.
                Assert.Equal(start, d.View.ScaleMmPerPixel, 2);
                Assert.Equal("Edit", d.Get<object>("s_ToolMode").ToString());
                d.Call("tsbView_Click", null, EventArgs.Empty);
                // In view tool mode, dragging a 100 by 60 pixel rectangle zooms to it, so the
                // scale must fall below 1 mm per pixel.
                d.Drag(new Point(400, 300), new Point(500, 360));
                Assert.True(d.View.ScaleMmPerPixel < 1f);
                d.Call("tsbViewCenter_Click", null, EventArgs.Empty);
                Assert.Equal(start, d.View.ScaleMmPerPixel, 2);

                Point at = new Point(400, 300);
                float mmX = d.View.PixelsClientToMmWorkX(at.X);
                // The cursor is put on client point 400,300 before the wheel event, which makes
                // that point the anchor of the zoom.
                Cursor.Position = d.Form.PointToScreen(at);
                d.Wheel(120);
                // The wheel zoom takes effect on the timer tick. One 120 notch must equal one
                // zoom-in click, and the millimetre under the point must stay the same to within
                // rounding.
                d.Call("tmrMouseWheel_Tick", null, EventArgs.Empty);
                Assert.Equal(oneZoomIn, d.View.ScaleMmPerPixel, 2);
                Assert.Equal(mmX, d.View.PixelsClientToMmWorkX(at.X), 0);
            }
        }

        [Fact]
        public void PreviewsShowTheDesignAloneAndEscapeBringsBackTheEditor()
        {
            using (Designer d = new Designer())
            {
                ToolStrip top = d.Control<ToolStrip>("toolStripTop");
                // P enters preview. The top toolbar hides, the client offset becomes 0 and the
                // border stays sizable.
                d.Key(Keys.P);
                Assert.Equal(ViewMode.WorkspacePreview, d.View.Mode);
                Assert.False(top.Visible);
                Assert.Equal(0, d.View.ClientOffsetPxX);
                Assert.Equal(FormBorderStyle.Sizable, d.Form.FormBorderStyle);
                d.Key(Keys.Escape);
                Assert.Equal(ViewMode.WorkspaceEditor, d.View.Mode);
                Assert.True(top.Visible && d.Control<ToolStrip>("toolStripEdit").Visible);

                d.Key(Keys.F);
                Assert.Equal(ViewMode.Fullscreen, d.View.Mode);
                Assert.Equal(FormBorderStyle.None, d.Form.FormBorderStyle);
                // F removes the border for fullscreen, and D must bring back a sizable border.
                d.Key(Keys.D);
                Assert.Equal(FormBorderStyle.Sizable, d.Form.FormBorderStyle);

                d.Key(Keys.L);
                Assert.Equal(PlanarBrand.TransparentKeyColor, d.Form.TransparencyKey);
                Assert.False(d.Design.m_Content.PaintImage);
                FormClosingEventArgs close = new FormClosingEventArgs(CloseReason.UserClosing, false);
                // A user close in the L mode must be cancelled. It returns the form to the editor
                // and turns content image painting back on.
                d.Call("frmMosaicDesigner_FormClosing", d.Form, close);
                Assert.True(close.Cancel);
                Assert.Equal(ViewMode.WorkspaceEditor, d.View.Mode);
                Assert.True(d.Design.m_Content.PaintImage);
            }
        }

        [Fact]
        public void ViewConvertsBetweenClientPixelsWorkMillimetresAndWorldMetres()
        {
            // At 2 mm per pixel with X offset 100 and origin -200 mm, client pixel 200 gives
            // (200-100)*2-200 = 0 mm, and Y 100 gives (100-50)*2-100 = 0. The world origin is -0.2
            // m plus the 1 m margin, which is 0.8 m, and 0.8 m maps to 800/2 = 400 pixels.
            Planar.View v = new Planar.View { ScaleMmPerPixel = 2f, ClientOffsetPxX = 100, ClientOffsetPxY = 50, WorldMarginWidth = 1f };
            v.SetOriginMm(-200, -100);
            Assert.Equal(0f, v.PixelsClientToMmWorkX(200));
            Assert.Equal(0f, v.PixelsClientToMmWorkY(100));
            Assert.Equal(200f, v.MmWorkToPixelsClientX(0));
            Assert.Equal(0.8f, v.OriginX, 4);
            Assert.Equal(400, v.MetersToPixelsX(v.OriginX));
            // A world origin of 1 m equals the margin, so the millimetre origin is 0. Shifting it
            // by 10 mm gives 10, and work X 0 then maps to 100+(0-10)/2 = 95.
            v.OriginX = 1f;
            Assert.Equal(0f, v.mmOriginX);
            v.OffsetOriginMm(10, 0);
            Assert.Equal(10f, v.mmOriginX);
            Assert.Equal(95, v.PixelsWorkToClientX(0, 0));
        }
    }
}
