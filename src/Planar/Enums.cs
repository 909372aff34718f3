namespace Planar
{
    /// <summary>
    /// Points of a rectangle. None is the default: no anchor chosen, and in geometry it stands
    /// for the centre.
    /// </summary>
    public enum RectAnchor
    {
        None = 0,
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

    /// <summary>The form's mouse drags.</summary>
    public enum DragType
    {
        None = 0,
        Cancelled,
        Zoom,
        Select,
        MoveTile,
        RotateSelection,
        MoveContent,
        SizeContent,
        RotateContent
    }

    /// <summary>
    /// Three window modes: the editor (toolbars and scrollbars shown), the preview window (a left
    /// drag moves the window) and fullscreen.
    /// </summary>
    public enum ViewMode
    {
        WorkspaceEditor = 0,
        WorkspacePreview,
        Fullscreen
    }

    public enum DisplayProtocol
    {
        Mosaic = 0,
        DHD,
        Matrix
    }
}
