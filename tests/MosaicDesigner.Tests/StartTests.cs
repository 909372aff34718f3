using System.Linq;
using System.Windows.Forms;
using Planar;
using Xunit;

namespace MosaicDesigner.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsOnUntitledDesignInEditMode()
        {
            using (Designer d = new Designer())
            {
                Assert.EndsWith(" - Untitled", d.Form.Text);
                Assert.True(d.Get<ToolStripButton>("tsbEditTilesTool").Checked);
                Assert.Equal(5, d.Get<Panel>("pnlTilesSubpanel").Controls.OfType<PictureBox>().Count());
                Assert.Empty(d.Get<System.Collections.Generic.List<Tile>>("Tiles"));
            }
        }
    }
}
