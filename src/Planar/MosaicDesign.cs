/*
 * Holds a mosaic wall design and the operations the designer runs on it: selection and grouping
 * over the tile list, fitting the workspace and the content around the tiles, XML writing and
 * reading, mask export, and commands to the displays. SnapGrid keeps its own list of unrotated
 * tiles as snap targets, and the methods here that add or remove tiles update that list as well as
 * m_Tiles. A tile's pixel position comes from Render, which UpdateView repeats for the content and
 * every tile after a view change. Read adds tiles but does not reserve their group ids or fit
 * content that has no size; ApplyPostReadAndRenderFixups does both. Display commands each build a
 * MosaicChain addressed to the tile's ID.
 */
namespace Planar
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Where a dragged tile may snap: the tiles it lines up with, so that the active areas sit the
    /// active-to-active gap apart or edge to edge. Rotated tiles take no part.
    /// </summary>
    public class SnapGrid
    {
        /// <summary>
        /// The gap, in mm, that snapping keeps between active areas; SetGap and the gapMm attribute
        /// of a design replace this default.
        /// </summary>
        public float mmActiveToActiveGap = 10.8f;
        /// <summary>
        /// Fixed at construction: when it is false, UpdateTile never lists a tile, so Snap finds no
        /// target.
        /// </summary>
        private readonly bool m_bEnabled;
        private readonly List<Tile> m_Targets = new List<Tile>();

        public SnapGrid(bool bEnabled)
        {
            m_bEnabled = bEnabled;
        }

        public void UpdateTile(Tile t)
        {
            // Removing first keeps each tile in the list at most once, and drops a tile that has
            // been rotated since it was last listed.
            m_Targets.Remove(t);
            if (m_bEnabled && !t.Rotated) m_Targets.Add(t);
        }

        public void Remove(Tile t)
        {
            m_Targets.Remove(t);
        }

        public void Rebuild(IEnumerable<Tile> tiles)
        {
            m_Targets.Clear();
            foreach (Tile t in tiles) UpdateTile(t);
        }

        /// <summary>
        /// The smallest moves, each no more than mmTolerance, that line the tile (put at mmLoc)
        /// up with a visible target, and whether there is one in X and in Y.
        /// </summary>
        public void Snap(Tile tile, PointF mmLoc, float mmTolerance, out float mmDx, out float mmDy, out bool bSnapX, out bool bSnapY)
        {
            mmDx = mmDy = 0f;
            bSnapX = bSnapY = false;
            // Snapping works on the active area rather than the outer frame: the candidate
            // location plus the model's active offset, at the model's active size.
            if (tile.Rotated) return;
            PointF off = tile.Model.mmActiveOffset;
            RectangleF a = new RectangleF(mmLoc.X + off.X, mmLoc.Y + off.Y, tile.Model.mmActive.Width, tile.Model.mmActive.Height);
            float g = mmActiveToActiveGap;
            // A target takes part only when the tile's active area comes within gap plus tolerance
            // of it on the other axis; with a gap of 10.8 and a tolerance of 5, a tile 15 mm below
            // a target can still line up with it in X.
            float reach = g + mmTolerance;
            foreach (Tile t in m_Targets)
            {
                if (t == tile || !t.Visible || t.Rotated) continue;
                RectangleF r = t.GetActiveRectMmUnrotated();
                if (a.Bottom + reach >= r.Top && a.Top - reach <= r.Bottom)
                {
                    // The X candidates are, in order: left edge one gap right of the target, right
                    // edge one gap left of it, left edges flush, right edges flush. For example, a
                    // target's right edge at 1000, a gap of 10.8 and the tile's left edge at 1015
                    // give a move of -4.2, which a tolerance of 5 accepts.
                    Closest(ref mmDx, ref bSnapX, mmTolerance, r.Right + g - a.Left, r.Left - g - a.Right, r.Left - a.Left, r.Right - a.Right);
                }
                if (a.Right + reach >= r.Left && a.Left - reach <= r.Right)
                {
                    // Same as for X, with the top and bottom edges: one gap below the target, one
                    // gap above it, then tops flush and bottoms flush.
                    Closest(ref mmDy, ref bSnapY, mmTolerance, r.Bottom + g - a.Top, r.Top - g - a.Bottom, r.Top - a.Top, r.Bottom - a.Bottom);
                }
            }
        }

        private static void Closest(ref float best, ref bool bFound, float tolerance, params float[] candidates)
        {
            foreach (float d in candidates)
            {
                // Because best and bFound carry over between calls, the smallest move across all
                // targets and all candidates wins; when two moves are equally small, the earlier
                // one stays.
                if (Math.Abs(d) <= tolerance && (!bFound || Math.Abs(d) < Math.Abs(best)))
                {
                    best = d;
                    bFound = true;
                }
            }
        }
    }

    /// <summary>
    /// A mosaic design: the workspace, its background, the content projection, and the tiles in
    /// paint order (the last is on top). The same XML serves the .mox file, the undo snapshots
    /// and the clipboard.
    /// </summary>
    public class MosaicDesign
    {
        /// <summary>
        /// DataFormats.GetFormat registers a format named MosaicDesign, or returns it if it already
        /// exists, and gives the same format on every call.
        /// </summary>
        public static readonly DataFormats.Format Format = DataFormats.GetFormat("MosaicDesign");

        /// <summary>
        /// Paint order: index 0 is at the bottom, so the last tile is on top.
        /// </summary>
        public List<Tile> m_Tiles = new List<Tile>();
        public ContentProjection m_Content = new ContentProjection();
        public SnapGrid Grid;
        public DisplayProtocol m_Protocol = DisplayProtocol.Mosaic;
        public string s_LastMOXdir = "";
        public string s_OpeningMOXdir = "";
        public string s_LastImageDir = "";
        /// <summary>
        /// The workspace size is kept in metres, and the mm properties multiply it by 1000, so the
        /// defaults are 3000 x 2000 mm.
        /// </summary>
        public float mWorkspaceWidth = 3f;
        public float mWorkspaceHeight = 2f;
        public bool AutoWorkspace;
        public bool TileBackground = false;
        public Image BgImage = null;
        public string BgImageFile = "";

        public MosaicDesign(bool bAutoWorkspace, bool bSnapGrid)
        {
            AutoWorkspace = bAutoWorkspace;
            Grid = new SnapGrid(bSnapGrid);
            // This step needs the workspace size from the field defaults. The content starts
            // fitted inside 3000 x 2000 mm at its input aspect: 1920x1080 gives 3000 x 1687.5 mm,
            // placed 156.25 mm down from the top.
            m_Content.Fit(0, 0, mmWorkspaceWidth, mmWorkspaceHeight, true);
        }

        public float mmWorkspaceWidth { get { return mWorkspaceWidth * 1000f; } }
        public float mmWorkspaceHeight { get { return mWorkspaceHeight * 1000f; } }

        public Tile FirstTile { get { return m_Tiles.Count > 0 ? m_Tiles[0] : null; } }

        public void ClearAll()
        {
            m_Tiles.Clear();
            // Rebuilding from the now empty list empties the snap targets as well.
            Grid.Rebuild(m_Tiles);
            ClearBgImage();
            ClearFgImage();
        }

        public void SetView(View view)
        {
            m_Content.SetView(view);
            UpdateView();
        }

        public void UpdateView()
        {
            m_Content.Render();
            foreach (Tile t in m_Tiles) t.Render();
        }

        public void Add(Tile t)
        {
            m_Tiles.Add(t);
            // The tile is rendered before it goes to the snap grid, and UpdateTile lists it only
            // when snapping is enabled and the tile is unrotated.
            t.Render();
            Grid.UpdateTile(t);
        }

        public void SetWorkspaceSizeMeters(float mWidth, float mHeight)
        {
            mWorkspaceWidth = mWidth;
            mWorkspaceHeight = mHeight;
        }

        public void SetGap(float mmGap)
        {
            Grid.mmActiveToActiveGap = mmGap;
        }

        public void DoRebuildSnapGrid()
        {
            Grid.Rebuild(m_Tiles);
        }

        public void SetBgImage(string path)
        {
            BgImage = ContentProjection.LoadBitmap(path);
            BgImageFile = path;
        }

        public void ClearBgImage()
        {
            BgImage = null;
            BgImageFile = "";
        }

        public void ClearFgImage()
        {
            m_Content.ClearImage();
        }

        #region selection

        /// <summary>The topmost visible tile under a client pixel.</summary>
        public Tile PickTile(Point pxClient)
        {
            // The search runs from the last tile, the top one in paint order, so where tiles
            // overlap, the one drawn over the others is returned.
            for (int i = m_Tiles.Count - 1; i >= 0; i--)
            {
                if (m_Tiles[i].Contains(pxClient)) return m_Tiles[i];
            }
            return null;
        }

        public void DoSelectAll(bool bSelected)
        {
            foreach (Tile t in m_Tiles)
            {
                // Deselecting also removes focus, while selecting leaves focus as it is; only
                // tiles whose selection actually changes are invalidated.
                if (!bSelected) t.Focused = false;
                if (t.Selected != bSelected)
                {
                    t.Selected = bSelected;
                    t.Invalidate();
                }
            }
        }

        public void DoSelectNone()
        {
            DoSelectAll(false);
        }

        public void SelectGroup(int gid, bool bSelected)
        {
            // Group 0 means ungrouped, so it never acts on all the ungrouped tiles at once.
            if (gid == 0) return;
            foreach (Tile t in m_Tiles)
            {
                if (t.GroupID == gid && t.Selected != bSelected)
                {
                    t.Selected = bSelected;
                    if (!bSelected) t.Focused = false;
                    t.Invalidate();
                }
            }
        }

        private List<Tile> Selection()
        {
            return m_Tiles.FindAll(t => t.Selected);
        }

        public int SelectionCount()
        {
            return Selection().Count;
        }

        public bool SelectionIsEmpty { get { return SelectionCount() == 0; } }

        /// <summary>An ungrouped tile counts as a group of its own.</summary>
        public int SelectionCountGroups()
        {
            return GroupsOf(Selection()).Count;
        }

        private static List<List<Tile>> GroupsOf(List<Tile> tiles)
        {
            List<List<Tile>> groups = new List<List<Tile>>();
            Dictionary<int, List<Tile>> byId = new Dictionary<int, List<Tile>>();
            foreach (Tile t in tiles)
            {
                List<Tile> g;
                // Group 0 always starts a new list, so each ungrouped tile is a group of its own;
                // any other id joins the list made by its first tile. The groups keep the order in
                // which they first appear.
                if (t.GroupID == 0 || !byId.TryGetValue(t.GroupID, out g))
                {
                    g = new List<Tile>();
                    groups.Add(g);
                    if (t.GroupID != 0) byId[t.GroupID] = g;
                }
                g.Add(t);
            }
            return groups;
        }

        public Tile SelectionGetFirstSelected()
        {
            return m_Tiles.Find(t => t.Selected);
        }

        public Tile GetFocusedTile()
        {
            return m_Tiles.Find(t => t.Focused);
        }

        /// <summary>Outer bounds of the selection: the count, then left, top, width, height in mm.</summary>
        public int SelectionGetBounds(out float mmLeft, out float mmTop, out float mmWidth, out float mmHeight)
        {
            return TilesGetBounds(out mmLeft, out mmTop, out mmWidth, out mmHeight, true, false);
        }

        public int SelectionGetActiveBounds(out float mmLeft, out float mmTop, out float mmWidth, out float mmHeight)
        {
            return TilesGetBounds(out mmLeft, out mmTop, out mmWidth, out mmHeight, true, true);
        }

        public int TilesGetBounds(out float mmLeft, out float mmTop, out float mmWidth, out float mmHeight, bool bSelectedOnly, bool bActiveArea)
        {
            List<Tile> tiles = bSelectedOnly ? Selection() : m_Tiles;
            // With no tiles, the bounds are RectangleF.Empty, all zero, and the returned count of
            // 0 tells the caller not to use them.
            RectangleF b = tiles.Count > 0 ? new BoundsRect(tiles, bActiveArea).GetBoundsMm() : RectangleF.Empty;
            mmLeft = b.X;
            mmTop = b.Y;
            mmWidth = b.Width;
            mmHeight = b.Height;
            return tiles.Count;
        }

        public void SelectionSetGroupID(int gid)
        {
            // Only the selected tiles get the new id, and 0 ungroups them.
            foreach (Tile t in Selection()) t.GroupID = gid;
        }

        public void RemoveSelectedTiles(int nToRemove, bool bInvalidate)
        {
            foreach (Tile t in Selection())
            {
                // At most nToRemove selected tiles are removed, taken from the bottom of the paint
                // order; a count of 0 or less removes none. Selection() returns a separate list,
                // so removing from m_Tiles inside this loop is allowed.
                if (nToRemove-- <= 0) break;
                m_Tiles.Remove(t);
                Grid.Remove(t);
                if (bInvalidate) t.Invalidate();
            }
        }

        /// <summary>Copies of the selected tiles, moved by the offset, become the selection; a copied group is a new group.</summary>
        public void SelectionDuplicate(float mmDx, float mmDy)
        {
            // The copies are taken before the selection is cleared, because after
            // DoSelectAll(false) Selection() would be empty.
            List<Tile> copies = CopiesWithNewGroups(Selection());
            DoSelectAll(false);
            foreach (Tile c in copies)
            {
                c.Selected = true;
                c.MoveByOffsetMm(mmDx, mmDy);
                // Add renders each copy at its new place and puts it on the snap grid; the copies
                // go on top, in the order of their originals.
                Add(c);
                c.Invalidate();
            }
        }

        private static List<Tile> CopiesWithNewGroups(List<Tile> tiles)
        {
            Dictionary<int, int> newIds = new Dictionary<int, int>();
            List<Tile> copies = new List<Tile>();
            foreach (Tile t in tiles)
            {
                Tile c = new Tile(t);
                c.Focused = false;
                c.Anchor = RectAnchor.None;
                if (t.GroupID != 0)
                {
                    // All copies from one original group share one newly allocated id, so they
                    // stay together as a group but apart from the originals.
                    if (!newIds.ContainsKey(t.GroupID)) newIds[t.GroupID] = Group.Alloc();
                    c.GroupID = newIds[t.GroupID];
                }
                copies.Add(c);
            }
            return copies;
        }

        public void DoMoveSelectionToFrontOrBack(bool bToFront)
        {
            List<Tile> sel = Selection();
            // The order among the selected tiles, and among the rest, is kept; only the block of
            // selected tiles moves to one end.
            m_Tiles.RemoveAll(t => t.Selected);
            if (bToFront) m_Tiles.AddRange(sel);
            else m_Tiles.InsertRange(0, sel);
            foreach (Tile t in sel) t.Invalidate();
        }

        /// <summary>One box per selected group (an ungrouped tile is its own), and the outer box.</summary>
        public void GetSelectionBoxes(out List<BoundsRect> boxes, out BoundsRect outer)
        {
            List<Tile> sel = Selection();
            // Each group box covers only the selected members of that group, while the outer box
            // covers the whole selection.
            boxes = GroupsOf(sel).ConvertAll(g => new BoundsRect(g));
            outer = new BoundsRect(sel);
        }

        /// <summary>
        /// The group boxes sorted by left edge (by top edge when bVertical), the outer box, and
        /// the equal space between neighbours that spreads them across the outer box.
        /// </summary>
        public void ComputeSchmear(out SortedList<float, BoundsRect> sorted, out BoundsRect outer, out float mmInterval, bool bVertical)
        {
            List<BoundsRect> boxes;
            GetSelectionBoxes(out boxes, out outer);
            sorted = new SortedList<float, BoundsRect>();
            float mmSum = 0f;
            foreach (BoundsRect b in boxes)
            {
                float key = bVertical ? b.mmLocation.Y : b.mmLocation.X;
                while (sorted.ContainsKey(key)) key = key + Math.Max(Math.Abs(key), 1f) * 1e-6f;
                sorted.Add(key, b);
                mmSum += bVertical ? b.mmSize.Height : b.mmSize.Width;
            }
            float mmSpan = bVertical ? outer.mmSize.Height : outer.mmSize.Width;
            // The space left beyond the boxes is split into count - 1 equal gaps: an outer box
            // 3000 wide holding boxes of 800, 800 and 1000 gives (3000 - 2600) / 2 = 200. With one
            // box or none, the interval is 0.
            mmInterval = boxes.Count > 1 ? (mmSpan - mmSum) / (boxes.Count - 1) : 0f;
        }

        #endregion selection

        #region workspace and content

        /// <summary>
        /// The automatic workspace: the tiles' bounds become the workspace, and every tile moves
        /// by the offsets, which tell how far the workspace origin moved. True when anything
        /// changed.
        /// </summary>
        public bool FitWorkspaceAroundTiles(out float mmDx, out float mmDy)
        {
            mmDx = mmDy = 0f;
            float l, t, w, h;
            if (TilesGetBounds(out l, out t, out w, out h, false, false) == 0) return false;
            const float mmTolerance = 0.01f;
            // Tiles move only when the origin of their bounds is off by more than 0.01 mm; after
            // the move, the bounds start at 0,0, and the same offsets are returned through mmDx
            // and mmDy.
            if (Math.Abs(l) > mmTolerance || Math.Abs(t) > mmTolerance)
            {
                mmDx = -l;
                mmDy = -t;
                foreach (Tile tile in m_Tiles) tile.MoveByOffsetMm(mmDx, mmDy);
            }
            // The tile bounds are in mm and the workspace is in metres, so bounds 2500 mm wide set
            // a width of 2.5.
            bool bResized = Math.Abs(w - mmWorkspaceWidth) > mmTolerance || Math.Abs(h - mmWorkspaceHeight) > mmTolerance;
            if (bResized) SetWorkspaceSizeMeters(w / 1000f, h / 1000f);
            return bResized || mmDx != 0f || mmDy != 0f;
        }

        public bool CenterDesignInWorkspace()
        {
            float l, t, w, h;
            if (TilesGetBounds(out l, out t, out w, out h, false, false) == 0) return false;
            // The offset that centres the bounds: with a 3000 mm workspace and tiles 2000 wide
            // starting at 100, dx = 500 - 100 = 400.
            float dx = (mmWorkspaceWidth - w) / 2f - l;
            float dy = (mmWorkspaceHeight - h) / 2f - t;
            if (Math.Abs(dx) < 0.01f && Math.Abs(dy) < 0.01f) return false;
            foreach (Tile tile in m_Tiles)
            {
                tile.Invalidate();
                tile.MoveByOffsetMm(dx, dy);
            }
            return true;
        }

        /// <summary>The content covers the tiles' active areas; true when it moved or resized.</summary>
        public bool FitContentAroundTiles()
        {
            float l, t, w, h;
            // Passing true for bActiveArea measures the active areas rather than the outer frames.
            if (TilesGetBounds(out l, out t, out w, out h, false, true) == 0) return false;
            RectangleF before = new RectangleF(m_Content.mmLocation, m_Content.mmSize);
            float degBefore = m_Content.degRotation;
            // Fit with bInside false covers the bounds at the input aspect: bounds of 3000 x 1000
            // at 16:9 give 3000 x 1687.5, centred, so the content reaches 343.75 mm above and
            // below them.
            m_Content.Fit(l, t, w, h, false);
            // Fit always sets the rotation to 0, so any earlier rotation counts as a change.
            return before != new RectangleF(m_Content.mmLocation, m_Content.mmSize) || degBefore != 0f;
        }

        #endregion workspace and content

        #region XML

        /// <summary>
        /// "R" writes round-trip text in the invariant culture, so Attr reads back exactly the same
        /// float.
        /// </summary>
        private static string F(float v) { return v.ToString("R", CultureInfo.InvariantCulture); }

        private static float Attr(XmlElement e, string name, float def)
        {
            string s = e.GetAttribute(name);
            // A missing or empty attribute gives the default, while text that is not a number
            // throws a FormatException, which ends the read.
            return s.Length > 0 ? float.Parse(s, CultureInfo.InvariantCulture) : def;
        }

        private void Write(XmlWriter w, bool bSelectionOnly)
        {
            w.WriteStartElement("MosaicDesign");
            w.WriteAttributeString("version", "1");
            w.WriteAttributeString("protocol", m_Protocol.ToString());
            w.WriteAttributeString("gapMm", F(Grid.mmActiveToActiveGap));
            // XML for the selection only carries the protocol, the gap and the selected tiles,
            // with no workspace, background or content element.
            if (!bSelectionOnly)
            {
                w.WriteStartElement("Workspace");
                w.WriteAttributeString("widthM", F(mWorkspaceWidth));
                w.WriteAttributeString("heightM", F(mWorkspaceHeight));
                // bool.ToString writes True or False, which bool.Parse reads back in Read.
                w.WriteAttributeString("auto", AutoWorkspace.ToString());
                w.WriteEndElement();
                w.WriteStartElement("Background");
                w.WriteAttributeString("file", BgImageFile);
                w.WriteAttributeString("tile", TileBackground.ToString());
                w.WriteEndElement();
                w.WriteStartElement("Content");
                w.WriteAttributeString("file", m_Content.ImageFile);
                w.WriteAttributeString("xMm", F(m_Content.mmLocation.X));
                w.WriteAttributeString("yMm", F(m_Content.mmLocation.Y));
                w.WriteAttributeString("widthMm", F(m_Content.mmSize.Width));
                w.WriteAttributeString("heightMm", F(m_Content.mmSize.Height));
                w.WriteAttributeString("rotation", F(m_Content.degRotation));
                w.WriteAttributeString("inputWidth", m_Content.ResolutionWidth.ToString(CultureInfo.InvariantCulture));
                w.WriteAttributeString("inputHeight", m_Content.ResolutionHeight.ToString(CultureInfo.InvariantCulture));
                w.WriteEndElement();
            }
            foreach (Tile t in m_Tiles)
            {
                if (bSelectionOnly && !t.Selected) continue;
                w.WriteStartElement("Tile");
                // A tile is stored by its model name, and Read looks the model up again with
                // TileableDisplay.Find; an unknown name makes the read throw.
                w.WriteAttributeString("model", t.Model.Name);
                w.WriteAttributeString("xMm", F(t.mmLocation.X));
                w.WriteAttributeString("yMm", F(t.mmLocation.Y));
                w.WriteAttributeString("rotation", F(t.degRotation));
                w.WriteAttributeString("id", t.ID);
                w.WriteAttributeString("group", t.GroupID.ToString(CultureInfo.InvariantCulture));
                w.WriteAttributeString("anchor", t.Anchor.ToString());
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        public void WriteToXML(string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter w = XmlWriter.Create(path, settings))
            {
                Write(w, false);
            }
        }

        public string WriteSelectionToXML()
        {
            StringBuilder sb = new StringBuilder();
            // Because the output goes to a StringBuilder, the XML declaration names utf-16 as the
            // encoding.
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
            {
                Write(w, true);
            }
            return sb.ToString();
        }

        /// <summary>Reads a design file; anything that is not a design throws.</summary>
        public void ReadFromXML(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            // The design is read into this object without clearing it first, so the tiles read are
            // added after any tiles already present.
            Read(doc, false);
        }

        /// <summary>Reads design XML from text (the clipboard's); the tiles' groups become new groups. False when it is not a design.</summary>
        public bool LoadXML(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                Read(doc, true);
                return true;
            }
            catch
            {
                // Any failure, from malformed XML to an unknown model, gives false. Tiles are
                // added only at the end, so a failed read adds none, but the protocol, gap,
                // workspace and images read before the failure keep their new values.
                return false;
            }
        }

        private void Read(XmlDocument doc, bool bNewGroups)
        {
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != "MosaicDesign") throw new InvalidDataException("Not a mosaic design");
            // Enum.Parse throws on a protocol name it does not know.
            if (root.HasAttribute("protocol")) m_Protocol = (DisplayProtocol)Enum.Parse(typeof(DisplayProtocol), root.GetAttribute("protocol"));
            // Without a gapMm attribute, the current gap is kept.
            SetGap(Attr(root, "gapMm", Grid.mmActiveToActiveGap));
            List<Tile> tiles = new List<Tile>();
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e == null) continue;
                switch (e.Name)
                {
                    case "Workspace":
                        SetWorkspaceSizeMeters(Attr(e, "widthM", mWorkspaceWidth), Attr(e, "heightM", mWorkspaceHeight));
                        // GetAttribute gives "" when the attribute is missing, and bool.Parse
                        // throws on that, so a Workspace element needs its auto attribute, as a
                        // Background element needs its tile attribute.
                        AutoWorkspace = bool.Parse(e.GetAttribute("auto"));
                        break;
                    case "Background":
                        string bgFile = ResolveImagePath(e.GetAttribute("file"));
                        if (bgFile.Length > 0) SetBgImage(bgFile);
                        TileBackground = bool.Parse(e.GetAttribute("tile"));
                        break;
                    case "Content":
                        string fgFile = ResolveImagePath(e.GetAttribute("file"));
                        if (fgFile.Length > 0) m_Content.LoadImage(fgFile);
                        m_Content.ResolutionWidth = (int)Attr(e, "inputWidth", 1920);
                        m_Content.ResolutionHeight = (int)Attr(e, "inputHeight", 1080);
                        m_Content.degRotation = Attr(e, "rotation", 0f);
                        m_Content.SetSize(Attr(e, "widthMm", 0f), Attr(e, "heightMm", 0f));
                        m_Content.SetLocation(Attr(e, "xMm", 0f), Attr(e, "yMm", 0f));
                        break;
                    case "Tile":
                        bool bImperial;
                        TileableDisplay model = TileableDisplay.Find(e.GetAttribute("model"), out bImperial);
                        if (model == null) throw new InvalidDataException("Unknown tile model '" + e.GetAttribute("model") + "'");
                        Tile t = new Tile(model);
                        t.degRotation = Attr(e, "rotation", 0f);
                        t.SetLocation(Attr(e, "xMm", 0f), Attr(e, "yMm", 0f));
                        t.ID = e.GetAttribute("id");
                        t.GroupID = (int)Attr(e, "group", 0f);
                        if (e.HasAttribute("anchor")) t.Anchor = (RectAnchor)Enum.Parse(typeof(RectAnchor), e.GetAttribute("anchor"));
                        tiles.Add(t);
                        break;
                }
            }
            // For pasted XML, the tiles read are replaced by copies with freshly allocated group
            // ids, so they do not join groups already in the design.
            if (bNewGroups) tiles = CopiesWithNewGroups(tiles);
            // Add renders each tile and lists it on the snap grid.
            foreach (Tile t in tiles) Add(t);
        }

        /// <summary>
        /// The stored path when it exists, else the same file name in the folder of the design
        /// being opened; a file found in neither is reported and left out.
        /// </summary>
        private string ResolveImagePath(string file)
        {
            // An empty path, or a path that exists, comes back unchanged, and null comes back as
            // an empty string.
            if (string.IsNullOrEmpty(file) || File.Exists(file)) return file ?? "";
            // The fallback looks for the file name alone in s_OpeningMOXdir, so a stored path such
            // as old\pic.png is looked for there as pic.png.
            string local = Path.Combine(s_OpeningMOXdir ?? "", Path.GetFileName(file));
            if (File.Exists(local)) return local;
            // A missing image is reported, not thrown, so the design still opens without it.
            ErrorReport.ReportException(new FileNotFoundException("Image not found", file), "MosaicDesign.ReadFromXML");
            return "";
        }

        /// <summary>
        /// After reading: group ids stay unique, the snap grid and the pixel corners follow the
        /// tiles, and content that had no size is fitted in the workspace.
        /// </summary>
        public void ApplyPostReadAndRenderFixups()
        {
            // Each tile's group id, 0 included, is passed to Group.Reserve, so ids handed out
            // later by Group.Alloc stay unique.
            foreach (Tile t in m_Tiles) Group.Reserve(t.GroupID);
            // Content read without a width or height, where the missing attributes default to 0,
            // is refitted inside the workspace.
            if (m_Content.mmSize.Width <= 0f || m_Content.mmSize.Height <= 0f) m_Content.Fit(0, 0, mmWorkspaceWidth, mmWorkspaceHeight, true);
            DoRebuildSnapGrid();
            UpdateView();
        }

        #endregion XML

        #region mask and displays

        private PointF[] ActiveAreaInInputPixels(Tile t)
        {
            // Each corner of the active area goes from work mm into content input pixels,
            // following the content's location, rotation and scale.
            return Array.ConvertAll(t.GetActiveCornersMm(), m_Content.MmToInputPixels);
        }

        /// <summary>
        /// White where the tiles' active areas lie over the content, black elsewhere, at the input
        /// resolution: an SVG with one polygon per tile when the file ends in .svg, else a PNG.
        /// </summary>
        public void ExportMaskBitmap(FileInfo info)
        {
            // The mask has the size of the input resolution, so one mask pixel matches one content
            // input pixel.
            int w = m_Content.ResolutionWidth, h = m_Content.ResolutionHeight;
            // The extension test ignores letter case, so .SVG also writes SVG.
            if (info.Extension.Equals(".svg", StringComparison.OrdinalIgnoreCase))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(CultureInfo.InvariantCulture, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}\" height=\"{1}\" viewBox=\"0 0 {0} {1}\">\n", w, h);
                sb.AppendFormat(CultureInfo.InvariantCulture, "  <rect width=\"{0}\" height=\"{1}\" fill=\"black\"/>\n", w, h);
                foreach (Tile t in m_Tiles)
                {
                    List<string> pts = new List<string>();
                    // The points are written through F, which gives invariant text with a dot as
                    // the decimal separator.
                    foreach (PointF p in ActiveAreaInInputPixels(t)) pts.Add(F(p.X) + "," + F(p.Y));
                    sb.Append("  <polygon fill=\"white\" points=\"" + string.Join(" ", pts) + "\"/>\n");
                }
                sb.Append("</svg>\n");
                File.WriteAllText(info.FullName, sb.ToString());
                return;
            }
            using (Bitmap bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Black);
                    g.SmoothingMode = SmoothingMode.None;
                    // With no smoothing and a half-pixel offset, the polygons are filled without
                    // anti-aliasing, so every pixel is either black or white.
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    foreach (Tile t in m_Tiles) g.FillPolygon(Brushes.White, ActiveAreaInInputPixels(t));
                }
                bmp.Save(info.FullName, ImageFormat.Png);
            }
        }

        private static MosaicChain ChainFor(Tile t, int port)
        {
            // A display command needs the tile's own ID as its address; an empty ID throws before
            // any port is opened.
            if (string.IsNullOrEmpty(t.ID)) throw new InvalidOperationException("The tile has no ID");
            return new MosaicChain { Port = port, Addr = t.ID };
        }

        /// <summary>
        /// PTZ=x,y,w,h,deg: the rectangle of the input picture, in input pixels, that the tile's
        /// active area shows (before it is turned about its centre by deg), and deg, the tile's
        /// rotation against the content.
        /// </summary>
        public void SetTilePTZ(Tile t, int port)
        {
            PointF[] px = ActiveAreaInInputPixels(t);
            // The centre of the area is taken as the midpoint of corners 0 and 2.
            PointF ctr = new PointF((px[0].X + px[2].X) / 2f, (px[0].Y + px[2].Y) / 2f);
            // The unrotated size in input pixels comes from the model's active size over the
            // content size: 1000 mm of active width on content 3000 mm wide at 1920 pixels gives
            // 640.
            float w = t.Model.mmActive.Width / m_Content.mmSize.Width * m_Content.ResolutionWidth;
            float h = t.Model.mmActive.Height / m_Content.mmSize.Height * m_Content.ResolutionHeight;
            // The angle is the tile's rotation relative to the content, normalized: a tile at 90
            // on content at 30 gives 60.
            float deg = Trig.Normalize(t.degRotation - m_Content.degRotation);
            // The position is the centre less half the size, with every value rounded: a centre of
            // 960,540 and a size of 640 x 360 give PTZ=640,360,640,360 followed by the angle,
            // written with up to two decimals.
            ChainFor(t, port).Send(string.Format(CultureInfo.InvariantCulture, "PTZ={0},{1},{2},{3},{4:0.##}",
                Math.Round(ctr.X - w / 2f), Math.Round(ctr.Y - h / 2f), Math.Round(w), Math.Round(h), deg));
        }

        public void ClearTilePTZ(Tile t, int port)
        {
            // Resets the tile to show the whole input, unrotated.
            ChainFor(t, port).Send(string.Format(CultureInfo.InvariantCulture, "PTZ=0,0,{0},{1},0", m_Content.ResolutionWidth, m_Content.ResolutionHeight));
        }

        public void SetupVideoInputAndOutput(Tile t, int port)
        {
            // Sends the content's input resolution and the orientation of the tile's model to that
            // one tile only.
            ChainFor(t, port).SendSetup(m_Content.ResolutionAsString, t.Model.Portrait);
        }

        #endregion mask and displays
    }
}
