/*
 * Converts positions and lengths between work millimetres, world metres and the control's client
 * pixels. Every conversion reads the same mutable state: the work point at the viewport's top-left
 * (mmOriginX/Y), the client pixel where that point is drawn (ClientOffsetPxX/Y), and one
 * mm-per-pixel scale shared by both axes. Panning changes only the origin and zooming changes only
 * the scale. A result therefore holds only for the state at the moment of the call, and callers
 * must update origin or scale before converting.
 */
namespace Planar
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Maps work coordinates (millimetres from the workspace's top-left corner, Y downward) to the
    /// pixels of the control that shows them. The origin is the work point at the viewport's
    /// top-left; the world is the workspace with a margin on every side, in metres, and its pixels
    /// are what the scrollbars count.
    /// </summary>
    public class View
    {
        public ViewMode Mode = ViewMode.WorkspaceEditor;
        /// <summary>
        /// Millimetres covered by one pixel, so larger values zoom out. Several conversions divide
        /// by it, so it must be non-zero.
        /// </summary>
        public float ScaleMmPerPixel = 3f;
        public float mmOriginX;
        public float mmOriginY;
        public int ClientOffsetPxX;
        public int ClientOffsetPxY;
        public float WorldWidth;
        public float WorldHeight;
        public float WorldMarginWidth;
        public float WorldMarginHeight;
        public Control Canvas;

        public float OriginX
        {
            // World metres are work mm / 1000 plus the margin: mmOriginX 500 with a 2 m margin
            // gives 2.5. The setter is the exact inverse.
            get { return mmOriginX / 1000f + WorldMarginWidth; }
            set { mmOriginX = (value - WorldMarginWidth) * 1000f; }
        }

        public float OriginY
        {
            get { return mmOriginY / 1000f + WorldMarginHeight; }
            set { mmOriginY = (value - WorldMarginHeight) * 1000f; }
        }

        public void SetOriginMm(float mmX, float mmY)
        {
            mmOriginX = mmX;
            mmOriginY = mmY;
        }

        public void OffsetOriginMm(float mmDx, float mmDy)
        {
            mmOriginX += mmDx;
            mmOriginY += mmDy;
        }

        /// <summary>
        /// Length conversions ignore origin and offset. The X and Y variants are identical because
        /// one scale serves both axes. At 3 mm/px, 1 m gives round(1000 / 3) = 333 px.
        /// </summary>
        public float PixelsToMmSize(float px) { return px * ScaleMmPerPixel; }
        public float PixelsToMetersSize(float px) { return px * ScaleMmPerPixel / 1000f; }
        public float PixelsToMetersX(float px) { return PixelsToMetersSize(px); }
        public float PixelsToMetersY(float px) { return PixelsToMetersSize(px); }
        public int MetersToPixelsSize(float m) { return (int)Math.Round(m * 1000f / ScaleMmPerPixel); }
        public int MetersToPixelsX(float m) { return MetersToPixelsSize(m); }
        public int MetersToPixelsY(float m) { return MetersToPixelsSize(m); }

        public float MetersToPixelsXclient(float m) { return (float)Math.Round(MmWorkToPixelsClientX(m * 1000f)); }
        public float MetersToPixelsYclient(float m) { return (float)Math.Round(MmWorkToPixelsClientY(m * 1000f)); }

        /// <summary>
        /// Client to work: mmOriginX 1000, offset 10, scale 3 and px 110 give 1000 + 100 × 3 = 1300
        /// mm. MmWorkToPixelsClientX(1300) returns 10 + 300 / 3 = 110.
        /// </summary>
        public float PixelsClientToMmWorkX(float px) { return mmOriginX + (px - ClientOffsetPxX) * ScaleMmPerPixel; }
        public float PixelsClientToMmWorkY(float px) { return mmOriginY + (px - ClientOffsetPxY) * ScaleMmPerPixel; }
        public float MmWorkToPixelsClientX(float mm) { return ClientOffsetPxX + (mm - mmOriginX) / ScaleMmPerPixel; }
        public float MmWorkToPixelsClientY(float mm) { return ClientOffsetPxY + (mm - mmOriginY) / ScaleMmPerPixel; }

        public PointF MmWorkToPixelsClient(PointF mm)
        {
            return new PointF(MmWorkToPixelsClientX(mm.X), MmWorkToPixelsClientY(mm.Y));
        }

        // Work pixels count from the work origin at the current scale.
        public float MmToPixelsWorkX(float mm, float mmOffset) { return (mm + mmOffset) / ScaleMmPerPixel; }
        public float MmToPixelsWorkY(float mm, float mmOffset) { return (mm + mmOffset) / ScaleMmPerPixel; }
        /// <summary>
        /// Matches MmWorkToPixelsClientX when the work pixel is mm / scale, but rounded to an int.
        /// With zero offsets, PixelsClientToWorkX undoes it up to that rounding.
        /// </summary>
        public int PixelsWorkToClientX(float px, float pxOffset) { return (int)Math.Round(ClientOffsetPxX + px + pxOffset - mmOriginX / ScaleMmPerPixel); }
        public int PixelsWorkToClientY(float px, float pxOffset) { return (int)Math.Round(ClientOffsetPxY + px + pxOffset - mmOriginY / ScaleMmPerPixel); }
        public float PixelsClientToWorkX(float px, float pxOffset) { return px - ClientOffsetPxX + mmOriginX / ScaleMmPerPixel + pxOffset; }
        public float PixelsClientToWorkY(float px, float pxOffset) { return px - ClientOffsetPxY + mmOriginY / ScaleMmPerPixel + pxOffset; }
    }
}
