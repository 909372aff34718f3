/*
 * Drives the real designer form from tests through reflection: it shows the form, reaches its
 * private fields, properties and event handlers by name, and feeds them synthetic mouse, key and
 * drag input. Every input helper ends in Call or Send, and Call pumps the message queue after each
 * invoke so follow-up work has run before the test asserts. Key and Mouse call handlers directly.
 * Press and Wheel instead build window messages for focusProxy, so pre-processing takes its turn
 * first. WhenShown reaches modal dialogs, which block the call that opens them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Planar;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MosaicDesigner.Tests
{
    /// <summary>The main form, shown, with its private members reached by name.</summary>
    internal sealed class Designer : IDisposable
    {
        /// <summary>
        /// One folder per test run, because the name carries a fresh GUID; the static constructor
        /// creates it before any form exists.
        /// </summary>
        public static readonly string TempDir = Path.Combine(Path.GetTempPath(), "mosaic-tests-" + Guid.NewGuid().ToString("N"));
        public readonly frmMosaicDesigner Form;

        /// <summary>
        /// Runs once, before the first Designer is built, so the config variable is already set
        /// when the form reads its start-up design and settings.
        /// </summary>
        static Designer()
        {
            Directory.CreateDirectory(TempDir);
            // The start-up design and the settings go to a folder of the test run's own.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TempDir);
        }

        /// <summary>
        /// Showing the form and pumping the queue lets its load-time work finish before a test
        /// touches it. Putting the focus on focusProxy is what Press and Wheel rely on.
        /// </summary>
        public Designer()
        {
            Form = new frmMosaicDesigner();
            Form.Show();
            Application.DoEvents();
            Form.ActiveControl = Get<Button>("focusProxy");
        }

        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Picks a method only by name and argument count, so argument types are never matched. If
        /// two overloads share both, whichever reflection lists first runs. The message queue is
        /// pumped after the call.
        /// </summary>
        public object Call(string name, params object[] args)
        {
            MethodInfo m = typeof(frmMosaicDesigner).GetMethods(All)
                .First(x => x.Name == name && x.GetParameters().Length == args.Length);
            object r = m.Invoke(Form, args);
            Application.DoEvents();
            return r;
        }

        /// <summary>
        /// Tries a field first and a property second. A name that is neither throws a
        /// NullReferenceException, because GetProperty gives null.
        /// </summary>
        public T Get<T>(string name)
        {
            FieldInfo f = typeof(frmMosaicDesigner).GetField(name, All);
            return (T)(f != null ? f.GetValue(Form) : typeof(frmMosaicDesigner).GetProperty(name, All).GetValue(Form));
        }

        public void Set(string name, object value)
        {
            FieldInfo f = typeof(frmMosaicDesigner).GetField(name, All);
            if (f != null) f.SetValue(Form, value);
            else typeof(frmMosaicDesigner).GetProperty(name, All).SetValue(Form, value);
        }

        /// <summary>
        /// Read through the field on each access, so after a load, undo or redo it returns whatever
        /// design the form holds at that moment.
        /// </summary>
        public MosaicDesign Design { get { return Get<MosaicDesign>("m_Design"); } }
        public List<Tile> Tiles { get { return Design.m_Tiles; } }
        public Planar.View View { get { return Get<Planar.View>("MyView"); } }
        public T Control<T>(string name) { return Get<T>(name); }

        /// <summary>
        /// Converts workspace millimetres to client pixels, rounded to the nearest pixel.
        /// </summary>
        public Point ClientOf(PointF mm)
        {
            return Point.Round(View.MmWorkToPixelsClient(mm));
        }

        public Point CenterOf(Tile t)
        {
            PointF mm;
            t.GetAnchorMm(RectAnchor.Center, out mm);
            return ClientOf(mm);
        }

        /// <summary>Adds a tile as a placed tile ends up, with its undo step.</summary>
        public Tile AddTile(string model, float mmX, float mmY)
        {
            bool bImperial;
            Tile t = new Tile(TileableDisplay.Find(model, out bImperial));
            t.SetLocation(mmX, mmY);
            Design.Add(t);
            Call("NoteUndoableChange");
            return t;
        }

        /// <summary>
        /// "Move", "Down" or "Up" picks the handler, and the point goes in as client coordinates
        /// with one click.
        /// </summary>
        public void Mouse(string what, Point px, MouseButtons button = MouseButtons.None)
        {
            Call("frmMosaicDesigner_Mouse" + what, Form, new MouseEventArgs(button, 1, px.X, px.Y, 0));
        }

        public void Click(Point px)
        {
            Mouse("Move", px);
            Mouse("Down", px, MouseButtons.Left);
            Mouse("Up", px, MouseButtons.Left);
        }

        /// <summary>A left drag in steps; Escape before the release when bCancel.</summary>
        public void Drag(Point from, Point to, bool bCancel = false)
        {
            // The move and the press come first, as a real drag starts. Five moves follow, each a
            // fifth further along; integer division truncates, so for a 7 px drag the moves land
            // at offsets 1, 2, 4, 5 and 7, and the last one is always exactly on `to`.
            Mouse("Move", from);
            Mouse("Down", from, MouseButtons.Left);
            for (int i = 1; i <= 5; i++)
            {
                Mouse("Move", new Point(from.X + (to.X - from.X) * i / 5, from.Y + (to.Y - from.Y) * i / 5), MouseButtons.Left);
            }
            if (bCancel) Key(Keys.Escape);
            Mouse("Up", to, MouseButtons.Left);
        }

        /// <summary>
        /// Goes straight to the KeyDown handler and skips pre-processing. The args are returned so
        /// a test can read Handled.
        /// </summary>
        public KeyEventArgs Key(Keys keyData)
        {
            KeyEventArgs e = new KeyEventArgs(keyData);
            Call("frmMosaicDesigner_KeyDown", Form, e);
            return e;
        }

        /// <summary>
        /// A key typed while focusProxy holds the focus, taken as the message loop takes it: the
        /// key-down is pre-processed (where dialog keys and mnemonics act), then dispatched, and a
        /// letter's character follows.
        /// </summary>
        public void Press(Keys key)
        {
            Button proxy = Get<Button>("focusProxy");
            proxy.Focus();
            // A key-down window message with the key code in wParam. Letters then get a character
            // message with the lower-case character.
            Send(proxy, 0x100, (IntPtr)key);
            if (key >= Keys.A && key <= Keys.Z) Send(proxy, 0x102, (IntPtr)char.ToLower((char)key));
            Application.DoEvents();
        }

        /// <summary>One wheel message to focusProxy, as the keyboard focus receives it.</summary>
        public void Wheel(int delta)
        {
            // The wheel message carries its delta in the high word of wParam, hence the shift by
            // 16.
            Send(Get<Button>("focusProxy"), 0x20A, (IntPtr)(delta << 16));
        }

        /// <summary>
        /// Processing stops once pre-processing reports the message consumed. Otherwise the
        /// protected WndProc is reached through reflection, much as the message loop would dispatch
        /// it.
        /// </summary>
        private static void Send(Control c, int msg, IntPtr wParam)
        {
            Message m = Message.Create(c.Handle, msg, wParam, IntPtr.Zero);
            if (c.PreProcessControlMessage(ref m) == PreProcessControlState.MessageProcessed) return;
            typeof(Control).GetMethod("WndProc", All).Invoke(c, new object[] { m });
        }

        /// <summary>Works the first open form that fits, once a modal call started after this shows it.</summary>
        public static void WhenShown(Func<Form, bool> fits, Action<Form> act)
        {
            // Must be called before the call that opens the dialog, since that call blocks. The
            // timer still ticks inside the modal loop, every 200 ms, until a matching form is
            // open.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form shown = Application.OpenForms.OfType<Form>().FirstOrDefault(fits);
                if (shown == null) return;
                // Stopping before act runs means act runs at most once, even if act itself pumps
                // messages or closes the dialog.
                timer.Stop();
                act(shown);
            };
            timer.Start();
        }

        public static string Temp(string name)
        {
            return Path.Combine(TempDir, name);
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
