namespace Planar
{
    /// <summary>
    /// Points of a rectangle. None (also called Free) is the default: no anchor chosen, and in
    /// geometry it stands for the centre.
    /// </summary>
    public enum RectAnchor
    {
        None = 0,
        Free = None,
        NW,
        North,
        NE,
        East,
        SE,
        South,
        SW,
        West,
        Center
    }

    /// <summary>
    /// The form's mouse drags. Several names stand for one drag: the content drags are also
    /// called by their nudge and opacity names.
    /// </summary>
    public enum DragType
    {
        None = 0,
        eNone = None,
        none = None,
        Cancelled,
        Zoom,
        ZoomWorkspace = Zoom,
        Select,
        ClickSelectTiles = Select,
        MoveTile,
        MoveSelectedTiles = MoveTile,
        RotateSelection,
        SizeRotateAllTiles = RotateSelection,
        MoveContent,
        NudgeContentLeftRight = MoveContent,
        SizeContent,
        NudgeContentUpDown = SizeContent,
        RotateContent,
        OpacityChange = RotateContent
    }

    /// <summary>
    /// Three window modes: the editor (toolbars and scrollbars shown), the preview window (a left
    /// drag moves the window) and fullscreen.
    /// </summary>
    public enum ViewMode
    {
        WorkspaceEditor = 0,
        Workspace = WorkspaceEditor,
        Design = WorkspaceEditor,
        TileView = WorkspaceEditor,
        Windowed = WorkspaceEditor,
        WorkspacePreview,
        Preview = WorkspacePreview,
        View = WorkspacePreview,
        Fullscreen,
        Mask = Fullscreen
    }

    public enum DisplayProtocol
    {
        Mosaic = 0,
        DHD,
        AudioWall = DHD,
        Matrix
    }
}

namespace Planar.Mosaic { }
namespace Planar.Moxel { }
namespace Planar.MosaicLibrary { }
namespace Planar.PlanarLibrary { }
namespace Planar.MosaicDisplay { }
