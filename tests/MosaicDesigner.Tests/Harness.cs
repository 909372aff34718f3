using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MosaicDesigner.Tests
{
    /// <summary>The main form, shown, with its private members reached by name.</summary>
    internal sealed class Designer : IDisposable
    {
        public static readonly string TempDir = Path.Combine(Path.GetTempPath(), "mosaic-tests-" + Guid.NewGuid().ToString("N"));
        public readonly frmMosaicDesigner Form;

        static Designer()
        {
            Directory.CreateDirectory(TempDir);
            // The start-up design and the settings go to a folder of the test run's own.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TempDir);
        }

        public Designer()
        {
            Form = new frmMosaicDesigner();
            Form.Show();
            Application.DoEvents();
        }

        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public object Call(string name, params object[] args)
        {
            MethodInfo m = typeof(frmMosaicDesigner).GetMethods(All)
                .First(x => x.Name == name && x.GetParameters().Length == args.Length);
            object r = m.Invoke(Form, args);
            Application.DoEvents();
            return r;
        }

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
