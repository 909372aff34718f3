namespace Planar
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public static class Trig
    {
        public static float Radians2Degrees(double rad)
        {
            return (float)(rad * 180.0 / Math.PI);
        }

        public static double Degrees2Radians(double deg)
        {
            return deg * Math.PI / 180.0;
        }

        /// <summary>
        /// Rotates the point about the centre. Work Y grows downward, so a positive angle turns
        /// clockwise on screen.
        /// </summary>
        public static void RotatePoint(ref PointF pt, float deg, PointF ctr)
        {
            double rad = Degrees2Radians(deg);
            double c = Math.Cos(rad), s = Math.Sin(rad);
            double x = pt.X - ctr.X, y = pt.Y - ctr.Y;
            pt.X = (float)(ctr.X + x * c - y * s);
            pt.Y = (float)(ctr.Y + x * s + y * c);
        }

        /// <summary>An angle brought into 0 up to 360.</summary>
        public static float Normalize(float deg)
        {
            deg %= 360f;
            return deg < 0 ? deg + 360f : deg;
        }
    }

    public static class PlanarBrand
    {
        public static readonly Color CoolGrey = Color.FromArgb(140, 155, 165);
        public static readonly Color BrightOrange = Color.FromArgb(255, 130, 0);
        public static readonly Color DeepBlue = Color.FromArgb(0, 32, 91);
        public static readonly Pen CoolGreyPen = new Pen(CoolGrey);
        public static readonly Pen CoolGreyPen2 = new Pen(CoolGrey, 2f);
        public static readonly Pen BrightOrangePen = new Pen(BrightOrange, 2f);
        public static readonly Brush DeepBlueBrush = new SolidBrush(DeepBlue);
        // Empty turns a window's transparency key off; the key colour is never used for anything
        // else.
        public static readonly Color NoTransparencyColor = Color.Empty;
        public static readonly Color TransparentKeyColor = Color.FromArgb(255, 0, 255);
    }

    public static class ErrorReport
    {
        /// <summary>Debug switch: errors also show a message box.</summary>
        public static bool ShowMsgBox = false;

        public static void ReportException(Exception ex, string whence)
        {
            string msg = DateTime.Now.ToString("s") + " " + whence + ": " + ex.Message;
            Console.Error.WriteLine(msg);
            System.Diagnostics.Trace.WriteLine(ex.ToString());
            if (ShowMsgBox) MessageBox.Show(ex.ToString(), whence);
        }
    }

    public static class Utilities
    {
        public static string FolderIfExists(string folder, string fallback)
        {
            return !string.IsNullOrEmpty(folder) && Directory.Exists(folder) ? folder : fallback;
        }

        /// <summary>Index of the first character that is not 0-9, or the length when none.</summary>
        public static int IndexOfFirstNonDecimalDigitChar(string s)
        {
            int i = 0;
            while (i < s.Length && s[i] >= '0' && s[i] <= '9') i++;
            return i;
        }

        /// <summary>Index of the first 0-9 at or after start, or the length when none.</summary>
        public static int IndexOfFirstDecimalDigit(string s, int start)
        {
            int i = start;
            while (i < s.Length && !(s[i] >= '0' && s[i] <= '9')) i++;
            return i;
        }
    }

    /// <summary>Group ids: 0 is no group, Alloc hands out ids above every id seen.</summary>
    public static class Group
    {
        private static int s_LastId = 0;

        public static int Alloc()
        {
            return ++s_LastId;
        }

        public static void Reserve(int id)
        {
            if (id > s_LastId) s_LastId = id;
        }
    }
}
