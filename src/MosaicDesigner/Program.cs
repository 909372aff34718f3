/*
 * Starts the designer's main window after scanning the command-line arguments for the first
 * existing file ending in .MOX, handing it, or null, to the form through a static field before
 * construction.
 */
namespace MosaicDesigner
{
    using System;
    using System.Windows.Forms;
    using System.IO;

    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            FileInfo moxFile = null;
            foreach (string arg in args)
            {
                FileInfo info = new FileInfo(arg);
                // ToUpper makes the extension test case-insensitive, and arguments naming missing
                // files are skipped.
                if (info.Exists && info.Extension.ToUpper() == ".MOX")
                {
                    moxFile = info;
                    break;
                }
            }
            frmMosaicDesigner.s_initMOXinfo = moxFile;    // null if none given on command line

            Application.Run(new frmMosaicDesigner());
        }
    }
}
