/*
 * Shows the designer's mouse and key reference as read-only monospaced text in a window that stays
 * alive between uses. Callers go through the static Go method, which reuses the stored instance or
 * builds a new one if none exists or the last one was disposed. Closing the window by the user
 * only hides it, so the same instance and its scroll position come back on the next Go.
 */
namespace MosaicDesigner
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>The keys and mouse actions of the designer, in one window that is reused.</summary>
    internal class frmHelp : Form
    {
        /// <summary>
        /// The single shared window, created on demand by Go and replaced only after it has been
        /// disposed.
        /// </summary>
        private static frmHelp s_Instance = null;
        internal TextBox txtHelp;

        /// <summary>
        /// A verbatim string, so the column spacing and line breaks typed here are shown exactly in
        /// the monospaced box.
        /// </summary>
        private const string sHelp =
@"MOUSE (Edit tiles mode)
  Drag a tile picture from the left panel      Add that tile where its outline shows
  Click a tile picture, then click workspace   Place that tile there
  Click a tile                                 Select it (and its group)
  Shift+click a tile                           Add it to / remove it from the selection
  Click empty space                            Select none
  Drag on empty space                          Select the tiles in the box (Shift adds)
  Ctrl+drag on empty space                     Zoom to the box
  Drag a tile                                  Move the selection (snaps to neighbours)
  Ctrl while dragging                          Do not snap (or snap, per the options)
  Drag the round handle                        Rotate the selection by the rotation step
  Ctrl+click                                   Set the rotation centre (on a tile: its
                                               nearest corner, edge middle or centre)
  Right-click a tile                           Select it; menu: PTZ and setup
  Mouse wheel                                  Zoom about the mouse

MOUSE (other modes)
  Content: drag inside the content             Move it
  Content: drag near its edge                  Size it
  Content: drag the round handle               Rotate it
  View: drag a box                             Zoom to the box
  Program: click a tile                        Choose it for Tile ID, PTZ and setup
  Preview window: left drag                    Move the window

KEYS
  Escape        Cancel the drag, else select none; leave a preview
  Space         Next handle of the tile being placed
  Arrows        Nudge the selection one pixel (all tiles when none selected)
  Delete        Delete the selection
  Ctrl+A        Select all
  Ctrl+C / X / V Copy / cut / paste tiles
  Ctrl+D        Duplicate the selection to its right
  Ctrl+Z        Undo         Ctrl+Shift+Z   Redo
  Ctrl+PageUp / Ctrl+PageDown, Ctrl+numpad - / +   Rotate - / +
  Numpad + / -  Zoom in / out
  PageUp / PageDown   Window opacity up / down
  S             Save         V   Center the view
  P or W        Preview window
  F             Fullscreen   L   Live mask
  D             Back to the editor
  B or numpad * Show / hide the background image
  C or numpad / Show / hide the content image
  T             Transparency
  G             Rebuild the snap grid
  M             Measure from the mouse (see Info)
  H, F1 or ?    This help";

        private frmHelp()
        {
            Text = "Mosaic Designer help";
            ClientSize = new Size(720, 600);
            txtHelp = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9f),
                Text = sHelp.Replace("\r\n", "\n").Replace("\n", "\r\n")
            };
            Controls.Add(txtHelp);
            // Clears the selection when the window first opens, so the text is not shown
            // highlighted.
            Shown += (s, e) => txtHelp.Select(0, 0);
            FormClosing += (s, e) =>
            {
                // Only a close by the user is turned into a hide; other close reasons, such as the
                // owner closing, let the form close and be disposed, and Go then builds a new one.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    Hide();
                    e.Cancel = true;
                }
            };
        }

        public static void Go(IWin32Window owner)
        {
            // A disposed instance cannot be shown again, so it is replaced as well as a null one.
            if (s_Instance == null || s_Instance.IsDisposed) s_Instance = new frmHelp();
            // Show(owner) is called only while the window is hidden; a window already open is just
            // brought to the front.
            if (!s_Instance.Visible) s_Instance.Show(owner);
            s_Instance.BringToFront();
        }
    }
}
