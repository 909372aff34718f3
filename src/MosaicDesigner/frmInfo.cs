using System;
using System.Windows.Forms;

namespace MosaicDesigner {
    internal partial class frmInfo : Form {
        public event EventHandler UnitsChanged;
        public frmInfo() {
            InitializeComponent();
        }
        private void frmInfo_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                // Only application exit, owner closing or the end of the Windows session may close
                // the form; any other close just hides it, so this instance stays reusable.
                if (!((e.CloseReason == CloseReason.ApplicationExitCall)
                    || (e.CloseReason == CloseReason.FormOwnerClosing)
                    || (e.CloseReason == CloseReason.WindowsShutDown))) {
                    Hide();
                    e.Cancel = true;
                }
            } catch { }
        }
        protected virtual void OnUnitsChanged(System.EventArgs args) {
            if (UnitsChanged != null)
                UnitsChanged(this, args);
        }
        /// <summary>
        /// The two unit buttons share panel2, so either choice toggles mm and raises this once.
        /// </summary>
        private void optInfoUnitsMm_CheckedChanged(object sender, EventArgs e) {
            OnUnitsChanged(System.EventArgs.Empty);
        }
    }
}
