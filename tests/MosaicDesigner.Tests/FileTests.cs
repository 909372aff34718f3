/*
 * Tests saving, opening, undo state and XML for designs, partly through the Designer wrapper and
 * partly on a bare MosaicDesign. Files go to Designer.Temp paths. The round-trip test writes with
 * one Designer and opens with a second, so nothing carries over in memory. Failures are observed
 * through a dialog handler, the window title and a redirected Console.Error.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Planar;
using Xunit;

namespace MosaicDesigner.Tests
{
    public class FileTests
    {
        [Fact]
        public void SavedDesignOpensWithTheSameTilesWorkspaceAndContent()
        {
            // Written by the first Designer and read back by the second.
            string path = Designer.Temp("roundtrip.mox");
            using (Designer d = new Designer())
            {
                d.Control<CheckBox>("chkAutoWorkspace").Checked = false;
                d.Design.SetWorkspaceSizeMeters(4.5f, 2.25f);
                d.Design.m_Protocol = DisplayProtocol.Matrix;
                d.AddTile("CL22", 100, 200);
                Tile b = d.AddTile("MX46 - landscape", 700, 200);
                Tile c = d.AddTile("MX46 - portrait", 1800, 100);
                // Turns tile b 30° about (700, 200), its own location.
                b.IncrementRotation(30, new PointF(700, 200));
                c.ID = "A7";
                b.GroupID = c.GroupID = 42;
                d.Design.m_Content.ChangeResolution(2880, 2880);
                d.Design.m_Content.IncrementRotation(10, new PointF(0, 0));

                // A save that fails tells the user, and the design stays modified.
                bool bTold = false;
                // The handler closes the error box when it appears, so the test does not wait on
                // it. The folder does not exist, so this save fails.
                Designer.WhenShown(f => f.Text == "Unable to Save", box => { bTold = true; box.Close(); });
                // The pattern passes unless SaveMOX returns true.
                Assert.False(d.Call("SaveMOX", new FileInfo(Designer.Temp("no-such-folder/wall.mox"))) is bool failed && failed);
                Assert.True(bTold);
                Assert.True(d.Get<bool>("DesignModified"));

                Assert.True(d.Call("SaveMOX", new FileInfo(path)) is bool ok && ok);
                // A successful save drops the modified marker from the title.
                Assert.DoesNotContain("***", d.Form.Text);
            }
            using (Designer d = new Designer())
            {
                DataObject drop = new DataObject(DataFormats.FileDrop, new[] { path });
                // The file is opened by dropping a FileDrop data object on the form, after which
                // the title holds the path.
                d.Call("frmMosaicDesigner_DragDrop", d.Form, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
                Assert.Contains(path, d.Form.Text);
                Assert.Equal(new[] { "CL22", "MX46 - landscape", "MX46 - portrait" }, d.Tiles.ConvertAll(t => t.Model.Name));
                Assert.Equal(30f, d.Tiles[1].degRotation, 3);
                Assert.Equal(new PointF(1800, 100), d.Tiles[2].mmLocation);
                Assert.Equal("A7", d.Tiles[2].ID);
                Assert.Equal(42, d.Tiles[1].GroupID);
                Assert.False(d.Design.AutoWorkspace);
                Assert.Equal(4.5f, d.Design.mWorkspaceWidth);
                Assert.Equal(DisplayProtocol.Matrix, d.Design.m_Protocol);
                // The protocol buttons are read after the programming page is opened, where they
                // must be visible and show Matrix.
                d.Call("tsbProgramTiles_Click", null, EventArgs.Empty);
                Assert.True(d.Control<RadioButton>("optProtocolMatrix").Visible);
                Assert.True(d.Control<RadioButton>("optProtocolMatrix").Checked);
                Assert.Equal("2880x2880", d.Design.m_Content.ResolutionAsString);
                Assert.Equal(10f, d.Design.m_Content.degRotation, 3);
            }
        }

        [Fact]
        public void UndoAndRedoStepThroughChangesAndModifiedMarksTheTitle()
        {
            string path = Designer.Temp("undo.mox");
            using (Designer d = new Designer())
            {
                // Saving and reopening an empty design makes it start unmodified, with Save
                // disabled.
                d.Call("SaveMOX", new FileInfo(path));
                d.Call("OpenFile", path);
                Assert.False(d.Control<ToolStripButton>("tsbSave").Enabled);
                d.AddTile("CL22", 0, 0);
                d.AddTile("CL22", 600, 0);
                Assert.Contains("[*** modified ***]", d.Form.Text);
                Assert.True(d.Control<ToolStripButton>("tsbRevert").Enabled);
                // Two undos return to the saved state and the title drops the marker, so the
                // modified flag follows the undo position, not merely whether edits happened.
                d.Key(Keys.Control | Keys.Z);
                d.Key(Keys.Control | Keys.Z);
                Assert.Empty(d.Tiles);
                Assert.DoesNotContain("***", d.Form.Text);
                // Ctrl+Shift+Z redoes one step. Reopening the file then discards it.
                d.Key(Keys.Control | Keys.Shift | Keys.Z);
                Assert.Single(d.Tiles);
                d.Call("OpenFile", path);
                Assert.Empty(d.Tiles);
            }
        }

        [Fact]
        public void OpeningAFileThatIsNotADesignReportsAndKeepsTheWindowUsable()
        {
            string path = Designer.Temp("notes.mox");
            File.WriteAllText(path, "just some text");
            // Console.Error is redirected to catch the load error and is restored in finally, even
            // if an assert fails.
            TextWriter err = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                using (Designer d = new Designer())
                {
                    d.Call("OpenFile", path);
                    Assert.Contains("LoadSavedFile", log.ToString());
                    // After a failed open the title falls back to Untitled, and tiles can still be
                    // added.
                    Assert.EndsWith(" - Untitled", d.Form.Text);
                    d.AddTile("CL22", 0, 0);
                    Assert.Single(d.Tiles);
                }
            }
            finally
            {
                Console.SetError(err);
            }
        }

        [Fact]
        public void ImagesAreFoundBesideADesignThatMoved()
        {
            string dirA = Directory.CreateDirectory(Designer.Temp("a")).FullName;
            string dirB = Directory.CreateDirectory(Designer.Temp("b")).FullName;
            using (Bitmap bmp = new Bitmap(8, 8)) bmp.Save(Path.Combine(dirA, "pic.png"), ImageFormat.Png);
            MosaicDesign design = new MosaicDesign(true, true);
            design.m_Content.LoadImage(Path.Combine(dirA, "pic.png"));
            design.WriteToXML(Path.Combine(dirA, "d.mox"));
            // Both files move away from the folder recorded for the image when the design was
            // saved.
            File.Move(Path.Combine(dirA, "pic.png"), Path.Combine(dirB, "pic.png"));
            File.Move(Path.Combine(dirA, "d.mox"), Path.Combine(dirB, "d.mox"));
            // s_OpeningMOXdir is set to the new folder. The image is found there, and ImageFile is
            // updated to the new path.
            MosaicDesign opened = new MosaicDesign(true, true) { s_OpeningMOXdir = dirB };
            opened.ReadFromXML(Path.Combine(dirB, "d.mox"));
            Assert.NotNull(opened.m_Content.Image);
            Assert.Equal(Path.Combine(dirB, "pic.png"), opened.m_Content.ImageFile);
        }

        [Fact]
        public void SelectionXmlHoldsOnlySelectedTilesAndLoadsAsNewGroups()
        {
            MosaicDesign design = new MosaicDesign(true, true);
            design.Add(new Tile { GroupID = 5, Selected = true, ID = "1" });
            design.Add(new Tile { GroupID = 5, Selected = true, ID = "2" });
            design.Add(new Tile { ID = "3" });
            // Reserving 5 marks that ID as taken, so the pasted tiles must get a new shared ID
            // rather than 5.
            Group.Reserve(5);
            MosaicDesign pasted = new MosaicDesign(false, false);
            // Only the two selected tiles are written, in their original order.
            Assert.True(pasted.LoadXML(design.WriteSelectionToXML()));
            Assert.Equal(new[] { "1", "2" }, pasted.m_Tiles.ConvertAll(t => t.ID));
            Assert.Equal(pasted.m_Tiles[0].GroupID, pasted.m_Tiles[1].GroupID);
            Assert.NotEqual(5, pasted.m_Tiles[0].GroupID);
            // LoadXML returns false for a different root element or for text that is not XML.
            Assert.False(new MosaicDesign(false, false).LoadXML("<Other/>"));
            Assert.False(new MosaicDesign(false, false).LoadXML("not xml"));
        }
    }
}
