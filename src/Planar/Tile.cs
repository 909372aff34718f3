/*
 * Describes the display models a layout can use and the tiles that place them in work millimetres.
 * A Tile is a RectangularThing sized to its model's outer frame. Its active picture area is offset
 * inside that frame, turned about the same corner, and kept in pxActiveCorners by the overridden
 * Render alongside the outer pxCorners. Paint draws from those pixel corners, so a tile must be
 * rendered against the current view before it is painted. Fonts and colours are static and are
 * shared by every tile once SetStyles copies them from labels.
 */
namespace Planar
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// A display model: its outer size and its active (picture) area, centred inside the bezel.
    /// Every model here has a 5.4 mm bezel, so two tiles whose bezels touch have 10.8 mm between
    /// their pictures.
    /// </summary>
    public class TileableDisplay
    {
        public readonly string Name;
        public readonly string DisplayName;
        public readonly SizeF mmOuter;
        public readonly SizeF mmActive;
        public readonly bool Portrait;
        public readonly bool Imperial;

        /// <summary>
        /// Sizes are the active area's long and short sides in millimetres. The portrait entries
        /// repeat the landscape sizes and leave the swap to the constructor.
        /// </summary>
        public static readonly TileableDisplay[] All = {
            new TileableDisplay("CL22", "Salvador AD22", 477.0f, 268.3f, false),
            new TileableDisplay("MX46 - landscape", "Pablo AD46", 1018.1f, 572.7f, false),
            new TileableDisplay("MX46 - portrait", "Pablo AD46", 1018.1f, 572.7f, true),
            new TileableDisplay("MX55 - landscape", "Vincent AD55", 1209.6f, 680.4f, false),
            new TileableDisplay("MX55 - portrait", "Vincent AD55", 1209.6f, 680.4f, true) };

        private TileableDisplay(string name, string displayName, float mmActiveLong, float mmActiveShort, bool bPortrait)
        {
            const float mmBezel = 5.4f;
            Name = name;
            DisplayName = displayName;
            Portrait = bPortrait;
            // Portrait swaps the sides so the width is the short one. Example: MX46 portrait gets
            // an active area of 572.7 x 1018.1.
            mmActive = bPortrait ? new SizeF(mmActiveShort, mmActiveLong) : new SizeF(mmActiveLong, mmActiveShort);
            // The bezel is added on both sides of each axis. Example: CL22's 477.0 x 268.3 active
            // area gives an outer size of 487.8 x 279.1.
            mmOuter = new SizeF(mmActive.Width + 2 * mmBezel, mmActive.Height + 2 * mmBezel);
        }

        public PointF mmActiveOffset
        {
            // Half the difference between the outer and active sizes, which is the bezel width:
            // 5.4 mm on each axis for these models.
            get { return new PointF((mmOuter.Width - mmActive.Width) / 2f, (mmOuter.Height - mmActive.Height) / 2f); }
        }

        /// <summary>Finds a model by its name as the tile and grid lists give it; null when unknown.</summary>
        public static TileableDisplay Find(string name, out bool bImperial)
        {
            foreach (TileableDisplay td in All)
            {
                // Ordinal, case-insensitive match; the first listed model with that name wins.
                if (string.Equals(td.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    bImperial = td.Imperial;
                    return td;
                }
            }
            bImperial = false;
            return null;
        }
    }

    public class Tile : RectangularThing
    {
        public TileableDisplay Model;
        public string ID = "";
        public int GroupID = 0;
        public bool Selected = false;
        public bool Focused = false;
        public bool PaintID = false;
        /// <summary>
        /// None means no rotation marker is drawn; any other anchor places the marker at that point
        /// of the active area.
        /// </summary>
        public RectAnchor Anchor = RectAnchor.None;
        public RectAnchor DragHandle = RectAnchor.Center;
        /// <summary>
        /// Client-pixel corners of the active area, in the same order as pxCorners and refreshed by
        /// Render.
        /// </summary>
        public PointF[] pxActiveCorners = new PointF[4];

        // Fonts and colours come from the form's hidden sample labels.
        private static Font s_ModelFont = SystemFonts.DefaultFont;
        private static Font s_NameFont = SystemFonts.DefaultFont;
        private static Font s_IDFont = SystemFonts.DefaultFont;
        private static Color s_ActiveColor = Color.FromArgb(128, 161, 182);
        private static Color s_ModelColor = Color.White;
        private static Color s_NameColor = Color.Black;
        private static Color s_IDBackColor = Color.White;
        private static Color s_IDColor = Color.Black;

        /// <summary>
        /// Copies the fonts and colours of three labels into the statics used by every tile. The
        /// model label also supplies the active-area fill through its BackColor.
        /// </summary>
        public static void SetStyles(Label modelLabel, Label nameLabel, Label idLabel)
        {
            s_ModelFont = modelLabel.Font;
            s_ActiveColor = modelLabel.BackColor;
            s_ModelColor = modelLabel.ForeColor;
            s_NameFont = nameLabel.Font;
            s_NameColor = nameLabel.ForeColor;
            s_IDFont = idLabel.Font;
            s_IDBackColor = idLabel.BackColor;
            s_IDColor = idLabel.ForeColor;
        }

        /// <summary>
        /// With no model given, a tile takes the first listed one, CL22.
        /// </summary>
        public Tile() : this(TileableDisplay.All[0])
        {
        }

        public Tile(TileableDisplay model)
        {
            SetModel(model);
        }

        public Tile(Tile other)
        {
            Copy(other);
        }

        public void Copy(Tile other)
        {
            // Model is set before base.Copy because that call renders, and the overridden Render
            // needs Model to compute the active corners.
            Model = other.Model;
            ID = other.ID;
            GroupID = other.GroupID;
            Selected = other.Selected;
            Focused = other.Focused;
            PaintID = other.PaintID;
            Anchor = other.Anchor;
            DragHandle = other.DragHandle;
            base.Copy(other);
        }

        public void SetModel(TileableDisplay model)
        {
            // Set before SetSize because SetSize renders, and the active corners come from Model.
            Model = model;
            SetSize(model.mmOuter.Width, model.mmOuter.Height);
        }

        public RectangleF GetActiveRectMmUnrotated()
        {
            PointF off = Model.mmActiveOffset;
            // The unrotated active rectangle is the tile's location moved in by the bezel offset.
            return new RectangleF(mmLocation.X + off.X, mmLocation.Y + off.Y, Model.mmActive.Width, Model.mmActive.Height);
        }

        public PointF[] GetActiveCornersMm()
        {
            return RotatedCornersMm(GetActiveRectMmUnrotated());
        }

        public void GetActiveAnchorMm(RectAnchor anchor, out PointF mmPt)
        {
            RectangleF r = GetActiveRectMmUnrotated();
            PointF f = AnchorFraction(anchor);
            mmPt = new PointF(r.X + f.X * r.Width, r.Y + f.Y * r.Height);
            // Rotating about mmLocation, the tile's outer corner, keeps the point on the turned
            // active area instead of turning it about the active area's own corner.
            if (Rotated) Trig.RotatePoint(ref mmPt, degRotation, mmLocation);
        }

        public RectAnchor PickNearestActiveAnchor(PointF mmPt)
        {
            RectAnchor best = RectAnchor.Center;
            double bestDist = double.MaxValue;
            // Walks the enum from NW through Center, so the edge and corner points and the centre
            // are all tried.
            for (RectAnchor a = RectAnchor.NW; a <= RectAnchor.Center; a++)
            {
                PointF p;
                GetActiveAnchorMm(a, out p);
                // The squared distance is enough because only the order of distances matters. With
                // strict less-than, the earlier anchor wins a tie.
                double d = Math.Pow(p.X - mmPt.X, 2) + Math.Pow(p.Y - mmPt.Y, 2);
                if (d < bestDist)
                {
                    bestDist = d;
                    best = a;
                }
            }
            return best;
        }

        public override void Render()
        {
            base.Render();
            // Without a model, only the outer corners are refreshed.
            if (s_View != null && Model != null) pxActiveCorners = ToClient(GetActiveCornersMm());
        }

        /// <summary>
        /// Bezel, then the part of the content image that falls on the active area (or the
        /// transparency key, or the tile colour), then in the editor the model name, the ID and
        /// the selection outline.
        /// </summary>
        public void Paint(ContentProjection content, Graphics g)
        {
            if (!m_Visible || s_View == null) return;
            // The whole outer polygon is first filled black as the bezel, and the active area is
            // then painted over it.
            g.FillPolygon(Brushes.Black, pxCorners);
            if (content != null && content.ImageWillBePainted)
            {
                // Saving the graphics state lets Restore drop the active-area clip, so later
                // drawing is not limited to it.
                GraphicsState state = g.Save();
                using (GraphicsPath clip = new GraphicsPath())
                {
                    clip.AddPolygon(pxActiveCorners);
                    g.SetClip(clip, CombineMode.Intersect);
                    g.Clear(Color.Black);
                    // The content draws into the clipped graphics, so only the part of its image
                    // over this tile's active polygon appears.
                    content.PaintImageInto(g, 1f);
                }
                g.Restore(state);
            }
            else
            {
                // When the content asks for transparency, the active area gets the transparency
                // key colour; otherwise it gets the style colour from SetStyles.
                Color fill = content != null && content.PaintTransparent ? PlanarBrand.TransparentKeyColor : s_ActiveColor;
                using (SolidBrush b = new SolidBrush(fill)) g.FillPolygon(b, pxActiveCorners);
            }

            // Everything after this is for the editor only: the labels, the selection outline and
            // the rotation marker.
            if (s_View.Mode != ViewMode.WorkspaceEditor) return;

            RectangleF active = BoundsOf(pxActiveCorners);
            PointF ctr = new PointF(active.X + active.Width / 2f, active.Y + active.Height / 2f);
            GraphicsState textState = g.Save();
            // The text is clipped to the axis-aligned pixel bounds of the active area, not to the
            // rotated polygon.
            g.SetClip(active, CombineMode.Intersect);
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (SolidBrush modelBrush = new SolidBrush(s_ModelColor))
            using (SolidBrush nameBrush = new SolidBrush(s_NameColor))
            {
                // The name font's line height spaces the text: the name sits one line above
                // centre, the model code at centre, and the ID box one line below.
                float lineH = s_NameFont.GetHeight(g);
                // "Salvador AD22": the name above, the model code below it.
                string[] names = Model.DisplayName.Split(' ');
                g.DrawString(names[0], s_NameFont, nameBrush, new PointF(ctr.X, ctr.Y - lineH), sf);
                // With a one-word display name, the same word is drawn on both lines.
                g.DrawString(names[names.Length - 1], s_ModelFont, modelBrush, ctr, sf);
                if (PaintID && ID.Length > 0)
                {
                    SizeF sz = g.MeasureString(ID, s_IDFont);
                    // The box is centred on the ID, with 2 pixels of padding left and right and 2
                    // extra pixels of height. Its top sits one name line below centre.
                    RectangleF box = new RectangleF(ctr.X - sz.Width / 2f - 2f, ctr.Y + lineH, sz.Width + 4f, sz.Height + 2f);
                    using (SolidBrush back = new SolidBrush(s_IDBackColor)) g.FillRectangle(back, box);
                    g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
                    using (SolidBrush idBrush = new SolidBrush(s_IDColor))
                        g.DrawString(ID, s_IDFont, idBrush, new PointF(ctr.X, box.Y + box.Height / 2f), sf);
                }
            }
            g.Restore(textState);

            // Selected tiles get an outline, white for the focused tile and orange for the others.
            if (Selected) g.DrawPolygon(Focused ? Pens.White : PlanarBrand.BrightOrangePen, pxCorners);
            if (Anchor != RectAnchor.None)
            {
                PointF mmAnchor;
                GetActiveAnchorMm(Anchor, out mmAnchor);
                // The anchor goes from millimetres to work pixels here, and PaintRotationAnchor
                // turns those into client pixels.
                PaintRotationAnchor(s_View, new PointF(s_View.MmToPixelsWorkX(mmAnchor.X, 0), s_View.MmToPixelsWorkY(mmAnchor.Y, 0)), g);
            }
        }

        public void PaintOutline(Graphics g, Pen pen)
        {
            g.DrawPolygon(pen, pxCorners);
        }

        public void PaintActiveHandle(Graphics g, RectAnchor anchor)
        {
            if (s_View == null) return;
            PointF mm;
            GetActiveAnchorMm(anchor, out mm);
            PointF px = s_View.MmWorkToPixelsClient(mm);
            // An 8-pixel circle centred on the anchor's client position.
            g.FillEllipse(Brushes.White, px.X - 4f, px.Y - 4f, 8f, 8f);
            g.DrawEllipse(PlanarBrand.BrightOrangePen, px.X - 4f, px.Y - 4f, 8f, 8f);
        }

        /// <summary>Paints the rotation centre marker at a point given in work pixels.</summary>
        public static void PaintRotationAnchor(View view, PointF pxWork, Graphics g)
        {
            // Work pixels are converted to client pixels here, so callers pass work-pixel
            // coordinates.
            float x = view.PixelsWorkToClientX(pxWork.X, 0);
            float y = view.PixelsWorkToClientY(pxWork.Y, 0);
            // A 14-pixel circle with a crosshair whose arms reach 11 pixels from the centre, 4
            // pixels past the circle.
            g.DrawEllipse(PlanarBrand.BrightOrangePen, x - 7f, y - 7f, 14f, 14f);
            g.DrawLine(PlanarBrand.BrightOrangePen, x - 11f, y, x + 11f, y);
            g.DrawLine(PlanarBrand.BrightOrangePen, x, y - 11f, x, y + 11f);
        }
    }
}
