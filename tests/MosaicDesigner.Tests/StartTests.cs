/*
 * Checks the start-up state: a fresh untitled design in edit mode with a five-picture palette, a
 * design named on the command line, and a layout saved on close coming back untitled.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Planar;
using Xunit;

namespace MosaicDesigner.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsOnUntitledDesignInEditModeWithPalette()
        {
            using (Designer d = new Designer())
            {
                Assert.EndsWith(" - Untitled", d.Form.Text);
                Assert.True(d.Control<ToolStripButton>("tsbEditTilesTool").Checked);
                Assert.Equal(5, d.Control<Panel>("pnlTilesSubpanel").Controls.OfType<PictureBox>().Count());
                Assert.Empty(d.Tiles);
                Assert.True(d.View.ClientOffsetPxX > 0 && d.View.ClientOffsetPxY > 0);
            }
        }

        [Fact]
        public void StartsWithTheMoxNamedOnTheCommandLine()
        {
            string path = Designer.Temp("start.mox");
            using (Designer d = new Designer())
            {
                d.AddTile("CL22", 100, 50);
                d.Call("SaveMOX", new FileInfo(path));
            }
            // The static path is read when the next form is built, and it is cleared in finally so
            // later forms start without it.
            frmMosaicDesigner.s_initMOXinfo = new FileInfo(path);
            try
            {
                using (Designer d = new Designer())
                {
                    Assert.Contains(path, d.Form.Text);
                    Assert.Equal("CL22", Assert.Single(d.Tiles).Model.Name);
                }
            }
            finally
            {
                frmMosaicDesigner.s_initMOXinfo = null;
            }
        }

        [Fact]
        public void LastSessionLayoutComesBackUntitled()
        {
            using (Designer d = new Designer())
            {
                d.AddTile("MX46 - portrait", 0, 0);
                // With the modification flag cleared, the close goes ahead, and it writes the
                // session's start-up design under the test folder.
                d.Call("ClearDesignModified");
                FormClosingEventArgs close = new FormClosingEventArgs(CloseReason.UserClosing, false);
                d.Call("frmMosaicDesigner_FormClosing", d.Form, close);
                Assert.False(close.Cancel);
            }
            try
            {
                using (Designer d = new Designer())
                {
                    Assert.EndsWith(" - Untitled", d.Form.Text);
                    Assert.Equal("MX46 - portrait", Assert.Single(d.Tiles).Model.Name);
                    Assert.StartsWith(Designer.TempDir, d.Get<string>("startupXmlPath"));
                }
            }
            finally
            {
                // Deleting that start-up design keeps later tests starting with an empty
                // workspace.
                File.Delete(Path.Combine(Designer.TempDir, "MosaicDesigner", "startup.mox"));
            }
        }
    }
}
