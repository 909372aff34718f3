/*
 * Holds the designer form's working state as instance fields with their starting values, hooks the
 * form's paint, resize, key and load handlers in the constructor, and declares private enums for
 * grid choice, tile outline and tool mode. At start no drag is in progress, both tool-mode fields
 * are Invalid, no grid index is chosen, no current file is set and most flags are false.
 */
namespace MosaicDesigner
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;
    using MosaicDesigner.Properties;
    using Planar;

    public partial class frmMosaicDesigner : Form
    {
        private bool s_bGuard = false;
        private MosaicDesign m_Design = new MosaicDesign(true, true);
        /// <summary>
        /// Static and internal, so one value is shared by every instance of the form and can be set
        /// from other types in the assembly before a form is created.
        /// </summary>
        internal static FileInfo s_initMOXinfo = null;
        private Tile s_tempTile = new Tile();
        private ArrayList s_tempSelection = new ArrayList();
        private Tile s_dragKeyTile = null;
        private RectAnchor s_refDragHandle = new RectAnchor();
        private RectAnchor s_refNewTileHandle = new RectAnchor();
        private double opacityStep = 0.05;
        private double opacityStop = 0.2;
        private ContentProjection s_ContentBeforeDrag = new ContentProjection();
        /// <summary>
        /// Starts as None, so no drag is in progress when the form is first created.
        /// </summary>
        private DragType m_dragState = DragType.None;
        private bool s_RotationAnchorIsSet = false;
        private bool s_AnchorIsInOpenArea = false;
        private bool s_bDesignIsUntitled = false;
        private bool s_bDesignModified = false;
        private bool s_bLoadingFile = false;
        private FileInfo s_currentMOXinfo = null;
        private string s_LastMOXfile = "";
        private string s_LastMaskdir = "";
        private string s_LastMaskType = "PNG";
        private bool s_bPaintBgImage = true;
        private RotationHandle s_Rotator = new RotationHandle();
        private MosaicChain s_Chain = new MosaicChain();
        private bool s_bUseWheelCtrLoc = false;
        private string startupXmlPath = "";
        private bool s_bOverrideGuard = false;
        private bool s_bSnapDraw1 = false;
        private bool s_bSnapDraw2 = false;
        private Tile s_LastInfoTile = null;
        private UndoStack s_undoStack = new UndoStack(25);
        private bool s_bPaintDragHandle = false;
        private System.Drawing.Rectangle s_DragHandleRect;
        private System.Drawing.PointF s_mmCtrOfRotation;
        private Color bezelColor = Color.Black;
        private float bgOffsetX = 0f;
        private float bgOffsetY = 0f;
        private float scaleBackgroundRelative = 1f;
        private ToolMode s_ToolMode = ToolMode.Invalid;
        private ToolMode s_LastToolMode = ToolMode.Invalid;
        /// <summary>
        /// No grid index counts as chosen until one is set.
        /// </summary>
        private int s_LastGridIdx = (int)Grid.Invalid;
        private Panel s_pnlLastShown = null;
        private frmMosaicSetup frmSetup = null;
        private frmInfo s_frmInfo = new frmInfo();

        /// <summary>
        /// The handlers are attached before InitializeComponent runs, so the Load handler is
        /// already in place when WinForms raises Load just before the form is first shown.
        /// </summary>
        internal frmMosaicDesigner()
        {
            this.Paint += new PaintEventHandler(this.frmMosaicDesigner_Paint);
            this.Resize += new EventHandler(this.frmMosaicDesigner_Resize);
            this.KeyDown += new KeyEventHandler(this.frmMosaicDesigner_KeyDown);
            this.Load += new EventHandler(this.frmMosaicDesigner_Load);
            this.InitializeComponent();
        }

        /// <summary>
        /// The values 0 to 4 match the TileOutline members of the same name, so a value in that
        /// range keeps its meaning when cast between the two enums. Automatic (5) and None (6) have
        /// no TileOutline counterpart.
        /// </summary>
        private enum Grid
        {
            Invalid = -1,
            CL22 = 0,
            MX46_landscape = 1,
            MX46_portrait = 2,
            MX55_landscape = 3,
            MX55_portrait = 4,
            Automatic = 5,
            None = 6
        }

        private enum TileOutline
        {
            Invalid = -1,
            CL22 = 0,
            MX46_landscape = 1,
            MX46_portrait = 2,
            MX55_landscape = 3,
            MX55_portrait = 4
        }

        /// <summary>
        /// Invalid is 0, so a ToolMode left at its default value reads as Invalid.
        /// </summary>
        private enum ToolMode
        {
            Invalid = 0,
            ViewOnly = 1,
            Workspace = 2,
            Content = 3,
            View = 4,
            Edit = 5,
            Program = 6
        }
    }
}
