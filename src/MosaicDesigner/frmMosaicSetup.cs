/*
 * Lets the user choose one display of a Mosaic chain, or all of them, along with an input
 * resolution and an output orientation, and sends that setup through the MosaicChain passed to the
 * constructor. The constructor fills the display list once from the chain's IDs, and
 * UpdateIDsCombo is public so the list can be rebuilt when the IDs change.
 * UpdateUnitIDtextFromTile preselects a tile's display and orientation. Sending stores the chosen
 * address in the chain's Addr before the commands go out, so the chain keeps that address
 * afterwards.
 */
namespace MosaicDesigner
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Planar;

    /// <summary>
    /// Modeless setup of a Mosaic chain: sends the video input format and the output orientation
    /// to one display, or to all of them.
    /// </summary>
    internal class frmMosaicSetup : Form
    {
        /// <summary>
        /// This text is always the first entry of the display list, and index 0 is sent as the
        /// broadcast address "*".
        /// </summary>
        private const string sAll = "All displays";
        /// <summary>
        /// Holds the caller's chain object itself, so the address written to Addr in btnSend_Click
        /// is seen by every other user of that chain.
        /// </summary>
        private readonly MosaicChain m_Chain;
        internal ComboBox cboID;
        internal ComboBox cboInput;
        internal ComboBox cboOutput;
        internal Button btnSend;
        internal Label lblStatus;

        public frmMosaicSetup(MosaicChain chain)
        {
            m_Chain = chain;
            InitializeComponent();
            UpdateIDsCombo();
        }

        private void InitializeComponent()
        {
            Text = "Setup tiles";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(300, 170);
            cboID = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            cboInput = new ComboBox();
            cboInput.Items.AddRange(new object[] { "1920x1080", "2880x2880", "3840x2160" });
            cboInput.Text = "1920x1080";
            cboOutput = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            cboOutput.Items.AddRange(new object[] { "Landscape", "Portrait" });
            cboOutput.SelectedIndex = 0;
            btnSend = new Button { Text = "Send setup", Location = new Point(110, 105), Size = new Size(90, 26) };
            btnSend.Click += new EventHandler(btnSend_Click);
            lblStatus = new Label { Location = new Point(10, 140), Size = new Size(280, 20) };
            string[] captions = { "Display:", "Input:", "Output:" };
            Control[] boxes = { cboID, cboInput, cboOutput };
            for (int i = 0; i < 3; i++)
            {
                Controls.Add(new Label { Text = captions[i], Location = new Point(10, 13 + 30 * i), AutoSize = true });
                boxes[i].SetBounds(110, 10 + 30 * i, 180, 24);
                Controls.Add(boxes[i]);
            }
            Controls.Add(btnSend);
            Controls.Add(lblStatus);
            FormClosing += new FormClosingEventHandler(frmMosaicSetup_FormClosing);
        }

        /// <summary>The designer reuses this form, so closing only hides it.</summary>
        private void frmMosaicSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user becomes a hide, which keeps the form and its choices for
            // the next show; closes for other reasons go through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }

        public void UpdateIDsCombo()
        {
            // The previous choice is read before Clear so it can be restored; if its ID is no
            // longer in the chain, the list falls back to index 0, all displays.
            string current = cboID.Text;
            cboID.Items.Clear();
            cboID.Items.Add(sAll);
            foreach (string id in m_Chain.IDs) cboID.Items.Add(id);
            int i = cboID.FindStringExact(current);
            cboID.SelectedIndex = i >= 0 ? i : 0;
        }

        public void UpdateUnitIDtextFromTile(Tile t)
        {
            // When the tile's ID is not in the list, the display choice stays as it was, but the
            // orientation is still taken from the tile's model.
            int i = cboID.FindStringExact(t.ID);
            if (i >= 0) cboID.SelectedIndex = i;
            cboOutput.SelectedIndex = t.Model.Portrait ? 1 : 0;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Either letter may separate the numbers, so "3840X2160" gives 3840 and 2160;
                // "1920x1080x2" splits into three parts and is refused.
                string[] wh = cboInput.Text.Split('x', 'X');
                int w, h;
                if (wh.Length != 2 || !int.TryParse(wh[0], out w) || !int.TryParse(wh[1], out h) || !ContentProjection.IsValidResolution(w, h))
                {
                    lblStatus.Text = "Input must be a resolution such as 1920x1080";
                    return;
                }
                // Index 0, or no selection at all, is "All displays" and goes out as "*".
                m_Chain.Addr = cboID.SelectedIndex <= 0 ? "*" : cboID.Text;
                m_Chain.SendSetup(w + "x" + h, cboOutput.SelectedIndex == 1);
                lblStatus.Text = "Setup sent to " + cboID.Text;
            }
            catch (Exception ex)
            {
                // A failed exchange, such as an ERR answer or a read timeout, is shown as status
                // text and is not passed on.
                lblStatus.Text = ex.Message;
            }
        }
    }
}
