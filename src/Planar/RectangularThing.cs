/*
 * Keeps rectangles in work millimetres and mirrors them into client pixels through one View shared
 * by every instance. Each setter changes the millimetre fields and then calls Render, which
 * recomputes pxCorners from GetCornersMm. Hit testing, pixel bounds and invalidation all read
 * pxCorners, so they follow the last render. Rotation always turns about mmLocation, the unrotated
 * top-left corner. BoundsRect wraps a list of tiles in their axis-aligned bounds and moves those
 * tiles when its left or top edge is moved.
 */
namespace Planar
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// A rectangle in work millimetres: location is the unrotated top-left corner, and the
    /// rotation (degrees, clockwise on screen) turns it about that corner. Render keeps the pixel
    /// corners (0 top-left, then clockwise) in step with the shared view.
    /// </summary>
    public class RectangularThing
    {
        /// <summary>
        /// Static, so SetView on any instance switches the view for all of them, but only that
        /// instance re-renders. The others keep their old pixel corners until UpdateView or another
        /// setter runs.
        /// </summary>
        protected static View s_View;
        public PointF mmLocation;
        public SizeF mmSize;
        public float degRotation;
        /// <summary>
        /// Client-pixel corners in the order top-left, top-right, bottom-right, bottom-left before
        /// rotation. They stay four zero points until the first render with a view.
        /// </summary>
        public PointF[] pxCorners = new PointF[4];
        protected bool m_Visible = true;

        public bool Rotated { get { return degRotation != 0f; } }
        public bool Visible { get { return m_Visible; } }

        public void SetVisible(bool bVisible)
        {
            m_Visible = bVisible;
        }

        public void SetView(View view)
        {
            s_View = view;
            Render();
        }

        public virtual void UpdateView()
        {
            Render();
        }

        public void SetLocation(PointF mmLoc)
        {
            mmLocation = mmLoc;
            Render();
        }

        public void SetLocation(float mmX, float mmY)
        {
            SetLocation(new PointF(mmX, mmY));
        }

        public void SetSize(float mmWidth, float mmHeight)
        {
            mmSize = new SizeF(mmWidth, mmHeight);
            Render();
        }

        public void MoveToLocMm(float mmX, float mmY)
        {
            SetLocation(mmX, mmY);
        }

        public void MoveByOffsetMm(float mmDx, float mmDy)
        {
            SetLocation(mmLocation.X + mmDx, mmLocation.Y + mmDy);
        }

        public void MoveByOffsetPx(float pxDx, float pxDy)
        {
            // Each pixel offset is converted with the view's size scale, so s_View must be set.
            MoveByOffsetMm(s_View.PixelsToMmSize(pxDx), s_View.PixelsToMmSize(pxDy));
        }

        /// <summary>Turns the rectangle by deg about a work point, repainting where it was and is.</summary>
        public void IncrementRotation(float deg, PointF mmCtr)
        {
            // pxCorners still hold the previous render here, so this repaints the old place; the
            // Invalidate after Render covers the new one.
            Invalidate();
            // The rectangle already turns about its top-left corner, so turning that corner about
            // mmCtr and adding deg to the rotation turns the whole rectangle about mmCtr. Example:
            // location (10, 0), ctr (0, 0) and deg 90 give location (0, 10), and a rotation of 350
            // plus 20 is stored as 10.
            Trig.RotatePoint(ref mmLocation, deg, mmCtr);
            degRotation = Trig.Normalize(degRotation + deg);
            Render();
            Invalidate();
        }

        public void Copy(RectangularThing other)
        {
            mmLocation = other.mmLocation;
            mmSize = other.mmSize;
            degRotation = other.degRotation;
            m_Visible = other.m_Visible;
            Render();
        }

        public static RectAnchor NextAnchor(RectAnchor anchor)
        {
            // Steps through the anchors in enum order and wraps from Center, or from anything
            // beyond it, back to NW.
            return anchor >= RectAnchor.Center ? RectAnchor.NW : anchor + 1;
        }

        /// <summary>Where an anchor lies, as fractions of the width and height.</summary>
        protected static PointF AnchorFraction(RectAnchor anchor)
        {
            switch (anchor)
            {
                case RectAnchor.NW: return new PointF(0f, 0f);
                case RectAnchor.North: return new PointF(0.5f, 0f);
                case RectAnchor.NE: return new PointF(1f, 0f);
                case RectAnchor.East: return new PointF(1f, 0.5f);
                case RectAnchor.SE: return new PointF(1f, 1f);
                case RectAnchor.South: return new PointF(0.5f, 1f);
                case RectAnchor.SW: return new PointF(0f, 1f);
                case RectAnchor.West: return new PointF(0f, 0.5f);
                // Center and any value not listed above fall back to the middle.
                default: return new PointF(0.5f, 0.5f);
            }
        }

        public void GetAnchorMmUnrotated(RectAnchor anchor, out PointF mmPt)
        {
            PointF f = AnchorFraction(anchor);
            mmPt = new PointF(mmLocation.X + f.X * mmSize.Width, mmLocation.Y + f.Y * mmSize.Height);
        }

        public void GetAnchorMm(RectAnchor anchor, out PointF mmPt)
        {
            GetAnchorMmUnrotated(anchor, out mmPt);
            // The anchor is turned about mmLocation, the corner the rectangle rotates about.
            // Example: location (0, 0) and size 100 x 50 put East at (100, 25); at 90 degrees it
            // becomes (-25, 100).
            if (Rotated) Trig.RotatePoint(ref mmPt, degRotation, mmLocation);
        }

        /// <summary>Corners of an unrotated work rectangle, turned with this one.</summary>
        protected PointF[] RotatedCornersMm(RectangleF mmRect)
        {
            PointF[] pts = {
                new PointF(mmRect.Left, mmRect.Top), new PointF(mmRect.Right, mmRect.Top),
                new PointF(mmRect.Right, mmRect.Bottom), new PointF(mmRect.Left, mmRect.Bottom) };
            for (int i = 0; i < 4; i++)
            {
                // Rotating about this rectangle's mmLocation rather than mmRect's own corner lets
                // an inner rectangle, such as a tile's active area, turn together with the outer
                // one.
                if (Rotated) Trig.RotatePoint(ref pts[i], degRotation, mmLocation);
            }
            return pts;
        }

        public PointF[] GetCornersMm()
        {
            return RotatedCornersMm(new RectangleF(mmLocation, mmSize));
        }

        /// <summary>Axis-aligned work bounds of the rotated rectangle.</summary>
        public RectangleF GetBoundsMm()
        {
            return BoundsOf(GetCornersMm());
        }

        public static RectangleF BoundsOf(IEnumerable<PointF> pts)
        {
            float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
            foreach (PointF p in pts)
            {
                l = Math.Min(l, p.X); t = Math.Min(t, p.Y);
                r = Math.Max(r, p.X); b = Math.Max(b, p.Y);
            }
            // With no points the minimum stays above the maximum, so an empty sequence gives
            // RectangleF.Empty; a single point gives a zero-size rectangle at that point.
            return l > r ? RectangleF.Empty : RectangleF.FromLTRB(l, t, r, b);
        }

        protected static PointF[] ToClient(PointF[] mmPts)
        {
            PointF[] px = new PointF[mmPts.Length];
            // Needs s_View set; Render checks for it before calling.
            for (int i = 0; i < mmPts.Length; i++) px[i] = s_View.MmWorkToPixelsClient(mmPts[i]);
            return px;
        }

        public virtual void Render()
        {
            // Without a view the old pixel corners are kept.
            if (s_View != null) pxCorners = ToClient(GetCornersMm());
        }

        /// <summary>Client pixel bounds.</summary>
        public RectangleF GetBounds()
        {
            return BoundsOf(pxCorners);
        }

        public bool Contains(Point pxClient)
        {
            // Hit test against the rotated pixel polygon, so it is only as current as the last
            // Render; hidden rectangles never match.
            if (!m_Visible) return false;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(pxCorners);
                return path.IsVisible(pxClient);
            }
        }

        public bool IntersectsWith(Rectangle pxClient)
        {
            if (!m_Visible) return false;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(pxCorners);
                using (Region region = new Region(path))
                {
                    // True when any part of the client rectangle overlaps the polygon, so a
                    // partial overlap counts.
                    return region.IsVisible(pxClient);
                }
            }
        }

        public void Invalidate()
        {
            if (s_View == null || s_View.Canvas == null) return;
            RectangleF b = GetBounds();
            // Grows the bounds by 6 pixels on each side so strokes drawn along the edge, such as
            // the 2-pixel selection outline, are repainted too.
            b.Inflate(6f, 6f);
            s_View.Canvas.Invalidate(Rectangle.Round(b));
        }
    }

    /// <summary>
    /// The work bounds of one group of selected tiles; moving an edge moves the tiles with it.
    /// </summary>
    public class BoundsRect : RectangularThing
    {
        private readonly List<Tile> m_Tiles;

        /// <summary>
        /// The bounds span every corner of every tile, or only their active areas when bActiveArea
        /// is set. The rotation stays zero, so the result is axis-aligned even around rotated
        /// tiles, and an empty list gives an empty rectangle at the origin.
        /// </summary>
        public BoundsRect(List<Tile> tiles, bool bActiveArea = false)
        {
            // The list is kept by reference, so later moves act on the caller's tiles.
            m_Tiles = tiles;
            List<PointF> pts = new List<PointF>();
            foreach (Tile t in tiles) pts.AddRange(bActiveArea ? t.GetActiveCornersMm() : t.GetCornersMm());
            RectangleF b = BoundsOf(pts);
            mmLocation = b.Location;
            mmSize = b.Size;
            Render();
        }

        public float mmRight { get { return mmLocation.X + mmSize.Width; } }
        public float mmBottom { get { return mmLocation.Y + mmSize.Height; } }

        public void MoveLeft(float mmNewLeft)
        {
            // Shifts by the difference so the left edge lands on mmNewLeft and the width is
            // unchanged. Example: with the left edge at 100, mmNewLeft 120 moves every tile and
            // this rectangle 20 mm right.
            MoveTiles(mmNewLeft - mmLocation.X, 0f);
        }

        public void MoveTop(float mmNewTop)
        {
            MoveTiles(0f, mmNewTop - mmLocation.Y);
        }

        private void MoveTiles(float mmDx, float mmDy)
        {
            foreach (Tile t in m_Tiles)
            {
                // Invalidating before and after the move repaints both the old and the new place
                // of each tile.
                t.Invalidate();
                t.MoveByOffsetMm(mmDx, mmDy);
                t.Invalidate();
            }
            // This rectangle moves by the same offset so it keeps matching the tiles.
            MoveByOffsetMm(mmDx, mmDy);
        }
    }
}
