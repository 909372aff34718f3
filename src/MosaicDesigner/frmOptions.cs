/*
 * Edits three user settings: the active-to-active gap in millimetres, hiding toolbar button text,
 * and snapping only while Ctrl is held. The fields start from the current Settings.Default values.
 * Go shows the dialog modally and returns true only when OK was accepted. OK checks the gap first
 * and writes all three values only when the gap parses, while Cancel closes without writing
 * anything.
 */
namespace MosaicDesigner
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using MosaicDesigner.Properties;

    /// <summary>The user settings that the designer reads; OK stores them, Cancel leaves them.</summary>
    internal class frmOptions : Form
    {
        internal TextBox txtGap;
        internal CheckBox chkHideToolbarText;
        internal CheckBox chkOnlySnapWhenCtrl;
        internal Button btnOK;
        internal Label lblError;

        public frmOptions()
        {
            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(340, 170);
            Controls.Add(new Label { Text = "Active-to-active gap (mm):", Location = new Point(10, 13), AutoSize = true });
            txtGap = new TextBox { Location = new Point(220, 10), Size = new Size(100, 22) };
            // The gap is shown in the current culture so it reads back through the culture-aware
            // parse in btnOK_Click; where the decimal separator is a comma, 10.8 appears as 10,8.
            txtGap.Text = Settings.Default.ActiveActiveGap.ToString(CultureInfo.CurrentCulture);
            chkHideToolbarText = new CheckBox { Text = "Hide toolbar button text", Location = new Point(10, 45), AutoSize = true };
            chkHideToolbarText.Checked = Settings.Default.HideToolbarButtonText;
            chkOnlySnapWhenCtrl = new CheckBox { Text = "Only snap when the Ctrl key is down", Location = new Point(10, 72), AutoSize = true };
            chkOnlySnapWhenCtrl.Checked = Settings.Default.OnlySnapWhenCtrlKeyDown;
            lblError = new Label { Location = new Point(10, 100), Size = new Size(320, 20), ForeColor = Color.Red };
            btnOK = new Button { Text = "OK", Location = new Point(150, 130), Size = new Size(80, 26) };
            btnOK.Click += new EventHandler(btnOK_Click);
            // Cancel closes through its DialogResult alone and runs no code, so nothing is
            // written.
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(240, 130), Size = new Size(80, 26) };
            Controls.AddRange(new Control[] { txtGap, chkHideToolbarText, chkOnlySnapWhenCtrl, lblError, btnOK, btnCancel });
            // OK has no DialogResult of its own, so Enter runs btnOK_Click and its validation
            // instead of closing the dialog directly.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>True when the user pressed OK and the settings were changed.</summary>
        public static bool Go(IWin32Window owner)
        {
            using (frmOptions dlg = new frmOptions())
            {
                // The result is OK only when btnOK_Click stored the settings; Cancel, Esc and the
                // title-bar close all give Cancel. The using block disposes the dialog once the
                // modal show returns.
                return dlg.ShowDialog(owner) == DialogResult.OK;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            float mmGap;
            // Text that is not a number is refused, and so is a negative value; 0 is allowed.
            // NumberStyles.Float accepts a sign, a decimal point and an exponent, but not
            // thousands separators.
            if (!float.TryParse(txtGap.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out mmGap) || mmGap < 0)
            {
                lblError.Text = "The gap must be a number of millimetres.";
                // The dialog stays open with the message shown, so the user can correct the value.
                return;
            }
            Settings.Default.ActiveActiveGap = mmGap;
            Settings.Default.HideToolbarButtonText = chkHideToolbarText.Checked;
            Settings.Default.OnlySnapWhenCtrlKeyDown = chkOnlySnapWhenCtrl.Checked;
            // Setting DialogResult on a modal form ends ShowDialog with OK, which is what Go
            // reports.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
