/*
 * Tests the serial-port programming path against a Python stub that plays a chain of displays on a
 * link file named after the port. The stub prints one line per command it receives, and the tests
 * assert on those lines. The tests cover port-name parsing, tile IDs with undo and redo, PTZ
 * framing, the ID toggles and the setup dialog. One test runs with no stub at all and reads the
 * error written to the console.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Planar;
using Xunit;

namespace MosaicDesigner.Tests
{
    public class ProgramTests
    {
        /// <summary>stubs/display_chain.py serving COM&lt;port&gt; in the working folder.</summary>
        private sealed class Wall : IDisposable
        {
            private readonly Process m_Process;
            private readonly string m_Link;
            private readonly List<string> m_Lines = new List<string>();

            /// <summary>
            /// The loop walks up from the test binaries until it finds a folder holding stubs. At
            /// the file-system root GetDirectoryName gives null and Path.Combine throws.
            /// </summary>
            public Wall(int port, string ids)
            {
                m_Link = "COM" + port;
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
                // The -u flag keeps Python's output unbuffered, so each line reaches the reader as
                // soon as the stub prints it.
                ProcessStartInfo psi = new ProcessStartInfo("python3", "-u " + Path.Combine(dir, "stubs", "display_chain.py") + " --port " + port + " --ids " + ids)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WorkingDirectory = Environment.CurrentDirectory
                };
                m_Process = Process.Start(psi);
                // Lines arrive on another thread, so the list is locked here and in Lines, which
                // hands back a snapshot copy.
                m_Process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_Lines) m_Lines.Add(e.Data); };
                m_Process.BeginOutputReadLine();
                // Waits up to 50 × 100 ms = 5 s for the stub's "serving" line, then goes on
                // whether it came or not.
                for (int i = 0; i < 50 && !Lines.Any(l => l.StartsWith("serving")); i++) Thread.Sleep(100);
            }

            public string[] Lines { get { lock (m_Lines) return m_Lines.ToArray(); } }

            public void Dispose()
            {
                m_Process.Kill();
                m_Process.WaitForExit();
                // The relative link name resolves against the current directory, the same folder
                // the stub was started in.
                File.Delete(m_Link);
            }
        }

        [Fact]
        public void PortNamesGiveNumbersAndOtherTextThrows()
        {
            bool bSkip;
            // A bare number gives that port with bSkip false. "com12" gives 12 with bSkip true, so
            // the prefix is accepted in lower case.
            Assert.Equal(3, ComPort.PortNameToNumber("3", out bSkip));
            Assert.False(bSkip);
            Assert.Equal(12, ComPort.PortNameToNumber("com12", out bSkip));
            Assert.True(bSkip);
            foreach (string bad in new[] { "", "COM", "COMx", "0", "/dev/ttyS0" })
            {
                Assert.ThrowsAny<Exception>(() => ComPort.PortNameToNumber(bad, out bSkip));
            }
        }

        [Fact]
        public void TilesGetIdsPtzSetupAndTheChainTogglesReachTheRightDisplays()
        {
            using (Wall wall = new Wall(7, "1,2"))
            using (Designer d = new Designer())
            {
                d.Control<ComboBox>("cboPort").Text = "7";
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                ContentProjection c = d.Design.m_Content;
                // Fits the content over a 3000 × 2000 mm area at the origin. The PTZ expected
                // below is measured from this area.
                c.Fit(0, 0, 3000, 2000, true);
                Tile one = d.AddTile("CL22", 100, 100);
                Tile two = d.AddTile("MX46 - landscape", 800, 300);
                // Entering programming mode turns on ID painting for the tiles.
                d.Call("tsbProgramTiles_Click", null, EventArgs.Empty);
                Assert.True(two.PaintID);
                TextBox unitId = d.Control<TextBox>("txtUnitID");
                d.Click(d.CenterOf(one));
                unitId.Text = "1";
                d.Click(d.CenterOf(two));
                unitId.Text = "2";
                Assert.Equal("2", two.ID);
                // Undo and then redo the ID edits. The tiles are fetched again afterwards, since
                // the list may hold other objects after the round trip.
                d.Key(Keys.Control | Keys.Z);
                Assert.True(d.Tiles.TrueForAll(t => t.PaintID));
                d.Key(Keys.Control | Keys.Shift | Keys.Z);
                one = d.Tiles[0];
                two = d.Tiles[1];
                d.Click(d.CenterOf(two));

                d.Call("tsbProgramSetPTZ_Click", null, EventArgs.Empty);
                RectangleF a = two.GetActiveRectMmUnrotated();
                // k is content pixels per millimetre. If, for instance, 1920 px spanned 3000 mm, k
                // would be 0.64, and a tile whose active area starts at 800 mm would get an X of
                // 512.
                float k = c.ResolutionWidth / c.mmSize.Width;
                string ptz = string.Format("display 2: PTZ={0},{1},{2},{3},0", Math.Round((a.X - c.mmLocation.X) * k),
                    Math.Round((a.Y - c.mmLocation.Y) * k), Math.Round(a.Width * k), Math.Round(a.Height * k));
                // The arrow key, pressed during PTZ setup, causes a second PTZ line for display 2,
                // hence the count of 2 below.
                d.Press(Keys.Right);
                d.Click(d.CenterOf(one));
                d.Call("mnuResetTilePTZSettings_Click", null, EventArgs.Empty);
                // AutoID is pressed once and so stays checked; ShowID is pressed twice and ends
                // unchecked.
                d.Call("tsbProgramAutoID_Click", null, EventArgs.Empty);
                d.Call("tsbProgramShowID_Click", null, EventArgs.Empty);
                d.Call("tsbProgramShowID_Click", null, EventArgs.Empty);
                Assert.True(d.Control<ToolStripButton>("tsbProgramAutoID").Checked);
                Assert.False(d.Control<ToolStripButton>("tsbProgramShowID").Checked);

                d.Call("tsbProgramSetup_Click", null, EventArgs.Empty);
                frmMosaicSetup setup = d.Get<frmMosaicSetup>("frmSetup");
                setup.cboID.SelectedItem = "2";
                setup.btnSend.PerformClick();
                d.Control<RadioButton>("optProtocolDHD").Checked = true;
                d.Call("mnuSetupVideoInputAndOutput_Click", null, EventArgs.Empty);
                setup.Close();

                // Gives the stub time to print its last lines before the snapshot is taken.
                Thread.Sleep(300);
                string[] lines = wall.Lines;
                Assert.Contains(ptz, lines);
                Assert.Equal(2, lines.Count(l => l.StartsWith("display 2: PTZ=")));
                Assert.Contains("display 1: PTZ=0,0,1920,1080,0", lines);
                Assert.Contains("display 2: AUTO.ID=1", lines);
                Assert.Contains("display 1: OSD=0", lines);
                Assert.Contains("display 2: INPUT=1920x1080", lines);
                Assert.Contains("display 2: OUTPUT=LANDSCAPE", lines);
                Assert.Contains("display 1: OUTPUT=LANDSCAPE", lines);
                Assert.Equal(DisplayProtocol.DHD, d.Design.m_Protocol);
            }
        }

        [Fact]
        public void WithoutADisplayChainTheErrorIsReportedAndNothingToggles()
        {
            TextWriter err = Console.Error;
            StringWriter log = new StringWriter();
            // Console.Error is swapped for a StringWriter so the failed send can be read back; the
            // finally block restores it.
            Console.SetError(log);
            try
            {
                using (Designer d = new Designer())
                {
                    d.Control<ComboBox>("cboPort").Text = "COM29";
                    d.Call("tsbProgramTiles_Click", null, EventArgs.Empty);
                    d.Call("tsbProgramAutoID_Click", null, EventArgs.Empty);
                    // With no stub on COM29 the send fails, so the toggle stays off, the error
                    // names the send method, and the port name is still stored in the settings.
                    Assert.False(d.Control<ToolStripButton>("tsbProgramAutoID").Checked);
                    Assert.Contains("MosaicChain.Send", log.ToString());
                    Assert.Equal("COM29", Properties.Settings.Default.COMport);
                }
            }
            finally
            {
                Console.SetError(err);
            }
        }
    }
}
