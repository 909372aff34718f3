namespace Planar
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    /// <summary>
    /// The picture that the wall shows: a rectangle in work millimetres onto which the content
    /// input (ResolutionWidth x ResolutionHeight pixels) is stretched, with an optional image that
    /// stands for that input.
    /// </summary>
    public class ContentProjection : RectangularThing
    {
        public Image Image = null;
        public string ImageFile = "";
        public int ResolutionWidth = 1920;
        public int ResolutionHeight = 1080;
        public bool PaintImage = true;
        public bool PaintTransparent = false;
        public bool PaintHandles = false;
        private float m_Opacity = 0.2f;
        private const float pxEdgeBand = 8f;

        public bool ImageWillBePainted { get { return PaintImage && Image != null; } }

        public string ResolutionAsString { get { return ResolutionWidth + "x" + ResolutionHeight; } }

        public static bool IsValidResolution(int w, int h)
        {
            return w > 0 && h > 0 && w <= 16384 && h <= 16384;
        }

        public void SetOpacity(float opacity)
        {
            m_Opacity = opacity;
        }

        public void Copy(ContentProjection other)
        {
            Image = other.Image;
            ImageFile = other.ImageFile;
            ResolutionWidth = other.ResolutionWidth;
            ResolutionHeight = other.ResolutionHeight;
            PaintImage = other.PaintImage;
            PaintTransparent = other.PaintTransparent;
            PaintHandles = other.PaintHandles;
            m_Opacity = other.m_Opacity;
            base.Copy(other);
        }

        /// <summary>Reads the picture into memory, so the file stays free.</summary>
        public void LoadImage(string path)
        {
            Image = LoadBitmap(path);
            ImageFile = path;
        }

        public static Bitmap LoadBitmap(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            using (Image img = Image.FromStream(fs))
            {
                return new Bitmap(img);
            }
        }

        public void ClearImage()
        {
            Image = null;
            ImageFile = "";
        }

        /// <summary>Editor painting: the image at the current opacity, the outline and handles.</summary>
        public void Paint(Graphics g)
        {
            if (s_View == null) return;
            if (ImageWillBePainted) PaintImageInto(g, m_Opacity);
            g.DrawPolygon(PlanarBrand.CoolGreyPen2, pxCorners);
            if (PaintHandles)
            {
                for (RectAnchor a = RectAnchor.NW; a <= RectAnchor.West; a++)
                {
                    PointF mm;
                    GetAnchorMm(a, out mm);
                    PointF px = s_View.MmWorkToPixelsClient(mm);
                    g.FillRectangle(Brushes.White, px.X - 4f, px.Y - 4f, 8f, 8f);
                    g.DrawRectangle(Pens.Black, px.X - 4f, px.Y - 4f, 8f, 8f);
                }
            }
        }

        /// <summary>Draws the image over the whole rotated rectangle.</summary>
        public void PaintImageInto(Graphics g, float opacity)
        {
            if (Image == null || s_View == null) return;
            PointF[] dest = { pxCorners[0], pxCorners[1], pxCorners[3] };
            if (opacity >= 1f)
            {
                g.DrawImage(Image, dest);
                return;
            }
            using (ImageAttributes attrs = new ImageAttributes())
            {
                ColorMatrix cm = new ColorMatrix { Matrix33 = opacity };
                attrs.SetColorMatrix(cm);
                g.DrawImage(Image, dest, new RectangleF(0, 0, Image.Width, Image.Height), GraphicsUnit.Pixel, attrs);
            }
        }

        /// <summary>A work point in the unrotated frame of the rectangle, from its location.</summary>
        private PointF ToLocal(PointF mm)
        {
            if (Rotated) Trig.RotatePoint(ref mm, -degRotation, mmLocation);
            return new PointF(mm.X - mmLocation.X, mm.Y - mmLocation.Y);
        }

        /// <summary>A work point as a pixel of the content input.</summary>
        public PointF MmToInputPixels(PointF mm)
        {
            PointF local = ToLocal(mm);
            return new PointF(local.X / mmSize.Width * ResolutionWidth, local.Y / mmSize.Height * ResolutionHeight);
        }

        /// <summary>Near the edge (within 8 pixels) sizes, further inside moves.</summary>
        public DragType PickDragState(float mmX, float mmY)
        {
            PointF local = ToLocal(new PointF(mmX, mmY));
            float band = s_View.PixelsToMmSize(pxEdgeBand);
            bool nearEdge = local.X < band || local.Y < band
                || local.X > mmSize.Width - band || local.Y > mmSize.Height - band;
            return nearEdge ? DragType.SizeContent : DragType.MoveContent;
        }

        private void SetSizeAboutCenter(float mmWidth, float mmHeight)
        {
            PointF ctr;
            GetAnchorMm(RectAnchor.Center, out ctr);
            PointF loc = new PointF(ctr.X - mmWidth / 2f, ctr.Y - mmHeight / 2f);
            if (Rotated) Trig.RotatePoint(ref loc, degRotation, ctr);
            mmSize = new SizeF(mmWidth, mmHeight);
            mmLocation = loc;
            Render();
        }

        /// <summary>Sizes the rectangle about its centre, keeping its aspect, so its edge reaches the point.</summary>
        public void SetRadius(PointF mm)
        {
            PointF ctr;
            GetAnchorMm(RectAnchor.Center, out ctr);
            PointF p = mm;
            if (Rotated) Trig.RotatePoint(ref p, -degRotation, ctr);
            float sx = Math.Abs(p.X - ctr.X) / (mmSize.Width / 2f);
            float sy = Math.Abs(p.Y - ctr.Y) / (mmSize.Height / 2f);
            float s = Math.Max(sx, sy);
            if (s > 0.001f) SetSizeAboutCenter(mmSize.Width * s, mmSize.Height * s);
        }

        /// <summary>
        /// Turns the rectangle about its centre so its top-right corner, where the rotation handle
        /// sits, points at deg (measured counterclockwise with Y up, as the form measures it).
        /// </summary>
        public void RotateAboutCenterTo(float deg)
        {
            PointF ctr;
            GetAnchorMm(RectAnchor.Center, out ctr);
            float degCorner = Trig.Radians2Degrees(Math.Atan2(mmSize.Height, mmSize.Width));
            float target = Trig.Normalize(degCorner - deg);
            IncrementRotation(target - degRotation, ctr);
        }

        /// <summary>
        /// Unrotated, centred on the rectangle, with the aspect of the input resolution: inside it
        /// when bInside, else covering it.
        /// </summary>
        public void Fit(float mmX, float mmY, float mmW, float mmH, bool bInside)
        {
            float aspect = (float)ResolutionWidth / ResolutionHeight;
            float w = mmW, h = mmW / aspect;
            if ((h > mmH) == bInside)
            {
                h = mmH;
                w = mmH * aspect;
            }
            degRotation = 0f;
            mmSize = new SizeF(w, h);
            mmLocation = new PointF(mmX + (mmW - w) / 2f, mmY + (mmH - h) / 2f);
            Render();
        }

        public void Inflate(float fraction)
        {
            SetSizeAboutCenter(mmSize.Width * (1f + fraction), mmSize.Height * (1f + fraction));
        }

        /// <summary>A new input resolution keeps the width and centre and takes its aspect.</summary>
        public void ChangeResolution(int w, int h)
        {
            ResolutionWidth = w;
            ResolutionHeight = h;
            SetSizeAboutCenter(mmSize.Width, mmSize.Width * h / w);
        }
    }
}
