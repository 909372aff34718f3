/*
 * Finds serial ports by trying to open COM1 through COM32 with ComPort.Open, listing each one that
 * opened, and lets the user pick one of them. The scan runs when the form is first shown and again
 * whenever Scan is pressed. OK or a double-click accepts only when a port is selected, and the
 * caller then reads SelectedPortName.
 */
namespace MosaicDesigner
{
    using System;
    using System.Drawing;
    using System.IO.Ports;
    using System.Windows.Forms;
    using Planar;

    /// <summary>Tries the numbered ports COM1 to COM32 and lists those that open.</summary>
    internal class frmScanAndPickPort : Form
    {
        internal ListBox lstPorts;
        internal Button btnScan;
        internal Button btnOK;
        internal Label lblStatus;

        public frmScanAndPickPort()
        {
            Text = "Scan / select COM port";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(260, 250);
            lstPorts = new ListBox { Location = new Point(10, 10), Size = new Size(140, 200) };
            // A double-click goes through the same check as OK, so double-clicking an empty list
            // does nothing.
            lstPorts.DoubleClick += new EventHandler(btnOK_Click);
            btnScan = new Button { Text = "Scan", Location = new Point(160, 10), Size = new Size(90, 26) };
            btnScan.Click += new EventHandler(btnScan_Click);
            btnOK = new Button { Text = "OK", Location = new Point(160, 150), Size = new Size(90, 26) };
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(160, 184), Size = new Size(90, 26) };
            lblStatus = new Label { Location = new Point(10, 220), Size = new Size(240, 20) };
            Controls.AddRange(new Control[] { lstPorts, btnScan, btnOK, btnCancel, lblStatus });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Running the scan on Shown, rather than in the constructor, puts the window on screen
            // before the loop, which runs on the UI thread and blocks it for every port tried.
            Shown += new EventHandler(btnScan_Click);
        }

        public string SelectedPortName
        {
            // Gives an empty string, not null, when nothing is selected; btnOK_Click checks this
            // by its Length.
            get { return lstPorts.SelectedItem as string ?? ""; }
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            lstPorts.Items.Clear();
            for (int n = 1; n <= 32; n++)
            {
                try
                {
                    // Each port is opened and closed again at once, and the listed name is taken
                    // from the opened port, for example "COM3" for n = 3.
                    using (SerialPort port = ComPort.Open(n))
                    {
                        lstPorts.Items.Add(port.PortName);
                    }
                }
                catch
                {
                    // Not there, or in use: not listed.
                }
            }
            // Preselecting the first port found lets OK accept at once without a click in the
            // list.
            if (lstPorts.Items.Count > 0) lstPorts.SelectedIndex = 0;
            lblStatus.Text = lstPorts.Items.Count + " port(s) found";
            Cursor = Cursors.Default;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SelectedPortName.Length == 0) return;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
