/*
 * Draws and places a small round rotation grip that floats above the north-east corner of another
 * RectangularThing. SetLocation works out its millimetre position from that thing's anchor and
 * rotation. UpdateView resizes it so it keeps a fixed on-screen pixel size at the current view
 * scale. Paint then draws it in pixels from pxCorners.
 */
namespace MosaicDesigner
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Planar;
    using System.Drawing.Imaging;

    class RotationHandle : RectangularThing
    {
        /// <summary>
        /// Diameter in screen pixels; UpdateView converts it to millimetres so the grip looks the
        /// same size at any zoom.
        /// </summary>
        private const float pxSize = 24.0f;

        public RotationHandle()
        {
        }

        public void Paint(Graphics g)
        {
            if (this.m_Visible)
            {
                // The caller's smoothing mode is saved here and restored at the end, so
                // anti-aliasing applies only to this grip.
                SmoothingMode sm = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // black blob
                g.FillEllipse(Brushes.Black, this.pxCorners[0].X - 2.0f, this.pxCorners[0].Y - 2.0f, pxSize + 4.0f, pxSize + 4.0f);

                // a little arc
                float x = this.pxCorners[0].X + 4.0f;
                g.DrawArc(PlanarBrand.CoolGreyPen2, x, this.pxCorners[0].Y + 4.0f, pxSize - 8.0f, pxSize - 8.0f, 235, 270);

                // little arrowhead
                float y0 = this.pxCorners[0].Y + pxSize - 1.0f;
                float y1 = y0 - 8.0f;
                g.DrawLine(PlanarBrand.CoolGreyPen2, x, y0, x, y1);
                g.DrawLine(PlanarBrand.CoolGreyPen2, x, y1, x + 8.0f, y1);

                g.SmoothingMode = sm;
            }
        }
    
        public void SetLocation(RectangularThing relativeToThing)
        {
            PointF pt;
            relativeToThing.GetAnchorMmUnrotated(RectAnchor.NE, out pt);

            // move it up a bit more
            pt.Y -= 2.0f * this.mmSize.Height;

            // The upward offset of twice the grip's height is applied before rotating, so the grip
            // stays above the thing's edge in the thing's own rotated frame.
            if (relativeToThing.Rotated) Trig.RotatePoint(ref pt, relativeToThing.degRotation, relativeToThing.mmLocation);

            // offset it by half the size to make it centered over its anchor point
            PointF ptUL = pt;
            ptUL.X -= this.mmSize.Width / 2.0f;
            ptUL.Y -= this.mmSize.Height / 2.0f;
            base.SetLocation(ptUL);
            this.Render();
        }

        public override void UpdateView()
        {
            float mmSz = s_View.PixelsToMmSize(pxSize);
            this.SetSize(mmSz, mmSz);
            this.Render();
        }
    }
}
