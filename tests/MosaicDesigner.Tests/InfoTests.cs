/*
 * Checks the floating info window, the options dialog and the help window. Tiles are added through
 * the harness, then the tests read the counts, the hovered tile's details, a measured distance in
 * both units, the stored options settings and the help text. The options test saves and restores
 * the shared settings it changes, so later tests see the defaults.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MosaicDesigner.Properties;
using Planar;
using Xunit;

namespace MosaicDesigner.Tests
{
    public class InfoTests
    {
        [Fact]
        public void InfoShowsCountsTheHoveredTileAndTheMeasuredDistance()
        {
            using (Designer d = new Designer())
            {
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                d.AddTile("CL22", 0, 0);
                d.AddTile("CL22", 600, 0);
                Tile t = d.AddTile("MX55 - portrait", 1200, 0);
                // Turns the portrait tile 15 degrees about its own location, so the hover labels
                // below report a rotated tile.
                t.IncrementRotation(15, t.mmLocation);
                // The first click on the info button shows the window, and the second one further
                // down hides it again.
                d.Call("tsbInfo_Click", null, EventArgs.Empty);
                frmInfo info = d.Get<frmInfo>("s_frmInfo");
                Assert.True(info.Visible);
                // The counts are refreshed explicitly before the labels are read: two CL22 tiles
                // and one MX55 tile give counts of 2 and 1.
                d.Call("UpdateTileCountInfo");
                Assert.Equal("Salvador AD22: 2", info.lblCountAD22.Text);
                Assert.Equal("Vincent AD55: 1", info.lblCountAD55.Text);
                // Hovering over the centre of the rotated tile fills the tile, rotation and size
                // labels.
                d.Mouse("Move", d.CenterOf(t));
                Assert.Equal("Tile: AD55P", info.lblTile.Text);
                Assert.Equal("Rot: 15 deg", info.lblTileRot.Text);
                Assert.Equal("Size: 691.2 x 1220.4 mm", info.lblTileSize.Text);

                // The mouse rests on the workspace origin when M is pressed, so that point becomes
                // the start of the measurement.
                d.Mouse("Move", d.ClientOf(new PointF(0, 0)));
                d.Key(Keys.M);
                Point to = d.ClientOf(new PointF(0, 0));
                // Moving 30 px right and 40 px down makes a 3-4-5 triangle, a 50 px distance,
                // which is turned into millimetres by the view's scale.
                to.Offset(30, 40);
                d.Mouse("Move", to);
                float dist = 50 * d.View.ScaleMmPerPixel;
                Assert.True(info.lblFrom.Visible && info.lblDxDy.Visible && info.lblDist.Visible);
                Assert.Equal("Dist: " + dist.ToString("0.0") + " mm", info.lblDist.Text);
                // Switching the units converts the same distance: 50.8 mm, for instance, shows as
                // 2.00 in, with two decimals instead of one.
                info.optInfoUnitsInches.Checked = true;
                Assert.Equal("Dist: " + (dist / 25.4f).ToString("0.00") + " in", info.lblDist.Text);
                Assert.True(info.lblInchesError.Visible);
                d.Call("tsbInfo_Click", null, EventArgs.Empty);
                Assert.False(info.Visible);

                // The end of the Windows session closes the window; a user's close only hides it.
                FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
                // OnFormClosing is protected, so it is invoked through reflection with a
                // session-end reason.
                typeof(Form).GetMethod("OnFormClosing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(info, new object[] { closing });
                Assert.False(closing.Cancel);
            }
        }

        /// <summary>Presses Options, then lets the action work the modal dialog once it shows.</summary>
        private static void RunOptions(Designer d, Action<frmOptions> act)
        {
            // The dialog watcher is registered before the button is clicked, because the click
            // handler blocks in the modal dialog until the action closes it.
            Designer.WhenShown(f => f is frmOptions, f => act((frmOptions)f));
            d.Call("tsbOptions_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void OptionsOkStoresTheGapAndTextChoiceAndCancelChangesNothing()
        {
            // The current gap is kept so the finally block can put back the shared setting that
            // later tests rely on.
            float gap = Settings.Default.ActiveActiveGap;
            using (Designer d = new Designer())
            {
                try
                {
                    RunOptions(d, dlg =>
                    {
                        // A non-numeric gap leaves the dialog open and shows the error. The second
                        // OK, with 20, closes it and stores the value.
                        dlg.txtGap.Text = "abc";
                        dlg.btnOK.PerformClick();
                        Assert.Equal("The gap must be a number of millimetres.", dlg.lblError.Text);
                        dlg.txtGap.Text = "20";
                        dlg.chkHideToolbarText.Checked = true;
                        dlg.btnOK.PerformClick();
                    });
                    Assert.Equal(20f, Settings.Default.ActiveActiveGap);
                    Assert.Equal(20f, d.Design.Grid.mmActiveToActiveGap);
                    // Hiding the toolbar text leaves the buttons showing only their images.
                    Assert.Equal(ToolStripItemDisplayStyle.Image, d.Control<ToolStripButton>("tsbNew").DisplayStyle);

                    Tile t = d.AddTile("CL22", 0, 0);
                    d.Call("SelectTile", t);
                    d.Call("tsbEditDuplicate_Click", null, EventArgs.Empty);
                    // The duplicate sits to the right of the original, with the new 20 mm gap
                    // between their active areas; an original whose active area ends at 480 mm
                    // gives a copy starting at 500 mm, within two decimal places.
                    Assert.Equal(t.GetActiveRectMmUnrotated().Right + 20f, d.Tiles[1].GetActiveRectMmUnrotated().Left, 2);

                    RunOptions(d, dlg =>
                    {
                        dlg.txtGap.Text = "5";
                        dlg.chkOnlySnapWhenCtrl.Checked = true;
                        // Cancel discards both edits, so the gap stays at 20 and the Ctrl-snap
                        // option stays off.
                        dlg.CancelButton.PerformClick();
                    });
                    Assert.Equal(20f, Settings.Default.ActiveActiveGap);
                    Assert.False(Settings.Default.OnlySnapWhenCtrlKeyDown);
                }
                finally
                {
                    Settings.Default.ActiveActiveGap = gap;
                    Settings.Default.HideToolbarButtonText = false;
                }
            }
        }

        [Fact]
        public void HelpOpensAWindowListingTheKeys()
        {
            using (Designer d = new Designer())
            {
                d.Key(Keys.F1);
                // F1 opens the help window without blocking, so it can be found by its caption
                // among the open forms.
                Form help = Application.OpenForms.OfType<Form>().First(f => f.Text == "Mosaic Designer help");
                string text = help.Controls.OfType<TextBox>().Single().Text;
                Assert.Contains("Ctrl+click", text);
                Assert.Contains("Ctrl+Z", text);
                help.Close();
                Assert.False(help.Visible);
            }
        }
    }
}
