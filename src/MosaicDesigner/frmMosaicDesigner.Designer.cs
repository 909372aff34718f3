using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace MosaicDesigner
{
    public partial class frmMosaicDesigner
    {
        // ------------------------------------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMosaicDesigner));
            this.pnlLeftTools = new System.Windows.Forms.Panel();
            this.pnlProgram = new System.Windows.Forms.Panel();
            this.lblProtocol = new System.Windows.Forms.Label();
            this.btnScanSerialPorts = new System.Windows.Forms.Button();
            this.txtUnitID = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.optProtocolMosaic = new System.Windows.Forms.RadioButton();
            this.optProtocolMatrix = new System.Windows.Forms.RadioButton();
            this.optProtocolDHD = new System.Windows.Forms.RadioButton();
            this.cboPort = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lblComOpen = new System.Windows.Forms.Label();
            this.pnlWorkspace = new System.Windows.Forms.Panel();
            this.chkAutoWorkspace = new System.Windows.Forms.CheckBox();
            this.nudScaleBackground = new System.Windows.Forms.NumericUpDown();
            this.nudWorkspaceWidth = new System.Windows.Forms.NumericUpDown();
            this.nudWorkspaceHeight = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.btnBackground = new System.Windows.Forms.Button();
            this.btnRemoveBg = new System.Windows.Forms.Button();
            this.chkHideBgImage = new System.Windows.Forms.CheckBox();
            this.chkTileBackground = new System.Windows.Forms.CheckBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.pnlView = new System.Windows.Forms.Panel();
            this.nudViewScale = new System.Windows.Forms.NumericUpDown();
            this.Label1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.chkHideContentImage = new System.Windows.Forms.CheckBox();
            this.cboContentRes = new System.Windows.Forms.ComboBox();
            this.btnRemoveContent = new System.Windows.Forms.Button();
            this.btnContent = new System.Windows.Forms.Button();
            this.pnlEdit = new System.Windows.Forms.Panel();
            this.btnClearRotationCenter = new System.Windows.Forms.Button();
            this.nudRotationStep = new System.Windows.Forms.NumericUpDown();
            this.pnlTilesSubpanel = new System.Windows.Forms.Panel();
            this.lblTileIDfont = new System.Windows.Forms.Label();
            this.lblTileNameFont = new System.Windows.Forms.Label();
            this.lblTileFont = new System.Windows.Forms.Label();
            this.lblRotation = new System.Windows.Forms.Label();
            this.cboNewTile = new System.Windows.Forms.ComboBox();
            this.lblDragToAddTiles = new System.Windows.Forms.Label();
            this.btnRotateMinus = new System.Windows.Forms.Button();
            this.btnRotatePlus = new System.Windows.Forms.Button();
            this.pictLogo = new System.Windows.Forms.PictureBox();
            this.btnZeroAnchor = new System.Windows.Forms.Button();
            this.cboGrid = new System.Windows.Forms.ComboBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.dlgColor = new System.Windows.Forms.ColorDialog();
            this.cxMenuTilePTZ = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSendTilePTZSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuResetTilePTZSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSetupVideoInputAndOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.scrollV = new System.Windows.Forms.VScrollBar();
            this.scrollH = new System.Windows.Forms.HScrollBar();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.tsbNew = new System.Windows.Forms.ToolStripButton();
            this.tsbOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsbRevert = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.tsbEditTilesTool = new System.Windows.Forms.ToolStripButton();
            this.tsbWorkspace = new System.Windows.Forms.ToolStripButton();
            this.tsbContent = new System.Windows.Forms.ToolStripButton();
            this.tsbView = new System.Windows.Forms.ToolStripButton();
            this.tsbProgramTiles = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUndo = new System.Windows.Forms.ToolStripButton();
            this.tsbRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSelectAll = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectNone = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbOptions = new System.Windows.Forms.ToolStripButton();
            this.tsbInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripWorkspace = new System.Windows.Forms.ToolStrip();
            this.tsbWorkspaceFitTiles = new System.Windows.Forms.ToolStripButton();
            this.toolStripContent = new System.Windows.Forms.ToolStrip();
            this.tsbContentFitTiles = new System.Windows.Forms.ToolStripButton();
            this.tsbContentFitToWorkspace = new System.Windows.Forms.ToolStripButton();
            this.tsbFitContentInWorkspace = new System.Windows.Forms.ToolStripButton();
            this.tsbContentInflate = new System.Windows.Forms.ToolStripButton();
            this.tsbContentDeflate = new System.Windows.Forms.ToolStripButton();
            this.tsbExportMask = new System.Windows.Forms.ToolStripButton();
            this.toolStripEdit = new System.Windows.Forms.ToolStrip();
            this.tsbEditCut = new System.Windows.Forms.ToolStripButton();
            this.tsbEditCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbEditPaste = new System.Windows.Forms.ToolStripButton();
            this.tsbEditDuplicate = new System.Windows.Forms.ToolStripButton();
            this.tsbEditDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbEditCenterInWorkspace = new System.Windows.Forms.ToolStripButton();
            this.tsbBringToFront = new System.Windows.Forms.ToolStripButton();
            this.tsbSendToBack = new System.Windows.Forms.ToolStripButton();
            this.tsbGroup = new System.Windows.Forms.ToolStripButton();
            this.tsbUngroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAlignEqualHoriz = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignCenter = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAlignEqualVert = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignTop = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignMiddle = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripView = new System.Windows.Forms.ToolStrip();
            this.tsbViewCenter = new System.Windows.Forms.ToolStripButton();
            this.tsbViewCenterSelection = new System.Windows.Forms.ToolStripButton();
            this.tsbViewZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbViewZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbViewPreview = new System.Windows.Forms.ToolStripButton();
            this.tsbViewFullscreen = new System.Windows.Forms.ToolStripButton();
            this.tsbViewLiveMask = new System.Windows.Forms.ToolStripButton();
            this.toolStripProgram = new System.Windows.Forms.ToolStrip();
            this.tsbProgramSetup = new System.Windows.Forms.ToolStripButton();
            this.tsbProgramSetPTZ = new System.Windows.Forms.ToolStripButton();
            this.tsbProgramClearPTZ = new System.Windows.Forms.ToolStripButton();
            this.tsbProgramAutoID = new System.Windows.Forms.ToolStripButton();
            this.tsbProgramShowID = new System.Windows.Forms.ToolStripButton();
            this.focusProxy = new System.Windows.Forms.Button();
            this.tmrMouseWheel = new System.Windows.Forms.Timer(this.components);
            this.tmrIgnoreMouse = new System.Windows.Forms.Timer(this.components);
            this.pnlLeftTools.SuspendLayout();
            this.pnlProgram.SuspendLayout();
            this.pnlWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScaleBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWorkspaceWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWorkspaceHeight)).BeginInit();
            this.pnlView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudViewScale)).BeginInit();
            this.pnlContent.SuspendLayout();
            this.pnlEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRotationStep)).BeginInit();
            this.pnlTilesSubpanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictLogo)).BeginInit();
            this.cxMenuTilePTZ.SuspendLayout();
            this.toolStripTop.SuspendLayout();
            this.toolStripWorkspace.SuspendLayout();
            this.toolStripContent.SuspendLayout();
            this.toolStripEdit.SuspendLayout();
            this.toolStripView.SuspendLayout();
            this.toolStripProgram.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLeftTools
            // 
            this.pnlLeftTools.BackColor = System.Drawing.SystemColors.Control;
            this.pnlLeftTools.Controls.Add(this.pnlProgram);
            this.pnlLeftTools.Controls.Add(this.pnlWorkspace);
            this.pnlLeftTools.Controls.Add(this.pnlView);
            this.pnlLeftTools.Controls.Add(this.pnlContent);
            this.pnlLeftTools.Controls.Add(this.pnlEdit);
            this.pnlLeftTools.Controls.Add(this.pictLogo);
            this.pnlLeftTools.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftTools.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlLeftTools.Location = new System.Drawing.Point(0, 39);
            this.pnlLeftTools.Name = "pnlLeftTools";
            this.pnlLeftTools.Size = new System.Drawing.Size(182, 857);
            this.pnlLeftTools.TabIndex = 26;
            this.pnlLeftTools.Visible = false;
            // 
            // pnlProgram
            // 
            this.pnlProgram.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            this.pnlProgram.Controls.Add(this.lblProtocol);
            this.pnlProgram.Controls.Add(this.btnScanSerialPorts);
            this.pnlProgram.Controls.Add(this.txtUnitID);
            this.pnlProgram.Controls.Add(this.label3);
            this.pnlProgram.Controls.Add(this.optProtocolMosaic);
            this.pnlProgram.Controls.Add(this.optProtocolMatrix);
            this.pnlProgram.Controls.Add(this.optProtocolDHD);
            this.pnlProgram.Controls.Add(this.cboPort);
            this.pnlProgram.Controls.Add(this.label8);
            this.pnlProgram.Controls.Add(this.lblComOpen);
            this.pnlProgram.Font = new System.Drawing.Font("Verdana", 10F);
            this.pnlProgram.Location = new System.Drawing.Point(9, 559);
            this.pnlProgram.Name = "pnlProgram";
            this.pnlProgram.Size = new System.Drawing.Size(159, 221);
            this.pnlProgram.TabIndex = 38;
            // 
            // lblProtocol
            // 
            this.lblProtocol.AutoSize = true;
            this.lblProtocol.Location = new System.Drawing.Point(34, 147);
            this.lblProtocol.Name = "lblProtocol";
            this.lblProtocol.Size = new System.Drawing.Size(48, 17);
            this.lblProtocol.TabIndex = 41;
            this.lblProtocol.Text = "Type:";
            this.lblProtocol.Visible = false;
            // 
            // btnScanSerialPorts
            // 
            this.btnScanSerialPorts.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScanSerialPorts.Font = new System.Drawing.Font("Verdana", 9F);
            this.btnScanSerialPorts.Location = new System.Drawing.Point(6, 12);
            this.btnScanSerialPorts.Name = "btnScanSerialPorts";
            this.btnScanSerialPorts.Size = new System.Drawing.Size(169, 34);
            this.btnScanSerialPorts.TabIndex = 40;
            this.btnScanSerialPorts.Text = "Scan / select COM port";
            this.btnScanSerialPorts.UseVisualStyleBackColor = true;
            this.btnScanSerialPorts.Click += new System.EventHandler(this.btnScanSerialPorts_Click);
            // 
            // txtUnitID
            // 
            this.txtUnitID.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtUnitID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUnitID.Font = new System.Drawing.Font("Consolas", 11F);
            this.txtUnitID.Location = new System.Drawing.Point(86, 104);
            this.txtUnitID.Name = "txtUnitID";
            this.txtUnitID.Size = new System.Drawing.Size(44, 25);
            this.txtUnitID.TabIndex = 38;
            this.txtUnitID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtUnitID.TextChanged += new System.EventHandler(this.txtUnitID_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 17);
            this.label3.TabIndex = 39;
            this.label3.Text = "Tile ID:";
            // 
            // optProtocolMosaic
            // 
            this.optProtocolMosaic.AutoSize = true;
            this.optProtocolMosaic.Checked = true;
            this.optProtocolMosaic.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optProtocolMosaic.Location = new System.Drawing.Point(85, 147);
            this.optProtocolMosaic.Name = "optProtocolMosaic";
            this.optProtocolMosaic.Size = new System.Drawing.Size(70, 20);
            this.optProtocolMosaic.TabIndex = 37;
            this.optProtocolMosaic.TabStop = true;
            this.optProtocolMosaic.Text = "Mosaic";
            this.optProtocolMosaic.UseVisualStyleBackColor = true;
            this.optProtocolMosaic.Visible = false;
            this.optProtocolMosaic.CheckedChanged += new System.EventHandler(this.optProtocolMosaic_CheckedChanged);
            // 
            // optProtocolMatrix
            // 
            this.optProtocolMatrix.AutoSize = true;
            this.optProtocolMatrix.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optProtocolMatrix.Location = new System.Drawing.Point(85, 195);
            this.optProtocolMatrix.Name = "optProtocolMatrix";
            this.optProtocolMatrix.Size = new System.Drawing.Size(61, 20);
            this.optProtocolMatrix.TabIndex = 36;
            this.optProtocolMatrix.Text = "Matrix";
            this.optProtocolMatrix.UseVisualStyleBackColor = true;
            this.optProtocolMatrix.Visible = false;
            this.optProtocolMatrix.CheckedChanged += new System.EventHandler(this.optProtocolMatrix_CheckedChanged);
            // 
            // optProtocolDHD
            // 
            this.optProtocolDHD.AutoSize = true;
            this.optProtocolDHD.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optProtocolDHD.Location = new System.Drawing.Point(85, 171);
            this.optProtocolDHD.Name = "optProtocolDHD";
            this.optProtocolDHD.Size = new System.Drawing.Size(56, 20);
            this.optProtocolDHD.TabIndex = 35;
            this.optProtocolDHD.Text = "DHD";
            this.optProtocolDHD.UseVisualStyleBackColor = true;
            this.optProtocolDHD.Visible = false;
            this.optProtocolDHD.CheckedChanged += new System.EventHandler(this.optProtocolDHD_CheckedChanged);
            // 
            // cboPort
            // 
            this.cboPort.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cboPort.DropDownWidth = 64;
            this.cboPort.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboPort.Font = new System.Drawing.Font("Consolas", 11F);
            this.cboPort.FormattingEnabled = true;
            this.cboPort.Location = new System.Drawing.Point(86, 60);
            this.cboPort.Margin = new System.Windows.Forms.Padding(2);
            this.cboPort.Name = "cboPort";
            this.cboPort.Size = new System.Drawing.Size(68, 26);
            this.cboPort.TabIndex = 33;
            this.cboPort.DropDown += new System.EventHandler(this.cboPort_DropDown);
            this.cboPort.TextChanged += new System.EventHandler(this.cboPort_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 63);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(81, 17);
            this.label8.TabIndex = 32;
            this.label8.Text = "COM port:";
            // 
            // lblComOpen
            // 
            this.lblComOpen.BackColor = System.Drawing.Color.Red;
            this.lblComOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComOpen.Location = new System.Drawing.Point(25, 81);
            this.lblComOpen.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblComOpen.Name = "lblComOpen";
            this.lblComOpen.Size = new System.Drawing.Size(58, 18);
            this.lblComOpen.TabIndex = 34;
            this.lblComOpen.Text = "BUSY";
            this.lblComOpen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblComOpen.Visible = false;
            // 
            // pnlWorkspace
            // 
            this.pnlWorkspace.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.pnlWorkspace.Controls.Add(this.chkAutoWorkspace);
            this.pnlWorkspace.Controls.Add(this.nudScaleBackground);
            this.pnlWorkspace.Controls.Add(this.nudWorkspaceWidth);
            this.pnlWorkspace.Controls.Add(this.nudWorkspaceHeight);
            this.pnlWorkspace.Controls.Add(this.label9);
            this.pnlWorkspace.Controls.Add(this.label11);
            this.pnlWorkspace.Controls.Add(this.label12);
            this.pnlWorkspace.Controls.Add(this.btnBackground);
            this.pnlWorkspace.Controls.Add(this.btnRemoveBg);
            this.pnlWorkspace.Controls.Add(this.chkHideBgImage);
            this.pnlWorkspace.Controls.Add(this.chkTileBackground);
            this.pnlWorkspace.Controls.Add(this.Label4);
            this.pnlWorkspace.Font = new System.Drawing.Font("Verdana", 10F);
            this.pnlWorkspace.Location = new System.Drawing.Point(0, 322);
            this.pnlWorkspace.Name = "pnlWorkspace";
            this.pnlWorkspace.Size = new System.Drawing.Size(179, 212);
            this.pnlWorkspace.TabIndex = 35;
            // 
            // chkAutoWorkspace
            // 
            this.chkAutoWorkspace.AutoSize = true;
            this.chkAutoWorkspace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAutoWorkspace.Location = new System.Drawing.Point(5, 7);
            this.chkAutoWorkspace.Name = "chkAutoWorkspace";
            this.chkAutoWorkspace.Size = new System.Drawing.Size(174, 21);
            this.chkAutoWorkspace.TabIndex = 23;
            this.chkAutoWorkspace.Text = "Automatic workspace";
            this.chkAutoWorkspace.UseVisualStyleBackColor = true;
            this.chkAutoWorkspace.CheckedChanged += new System.EventHandler(this.chkAutoWorkspace_CheckedChanged);
            // 
            // nudScaleBackground
            // 
            this.nudScaleBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudScaleBackground.DecimalPlaces = 3;
            this.nudScaleBackground.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nudScaleBackground.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudScaleBackground.Location = new System.Drawing.Point(44, 187);
            this.nudScaleBackground.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.nudScaleBackground.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudScaleBackground.Name = "nudScaleBackground";
            this.nudScaleBackground.Size = new System.Drawing.Size(52, 20);
            this.nudScaleBackground.TabIndex = 21;
            this.nudScaleBackground.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudScaleBackground.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudScaleBackground.Visible = false;
            this.nudScaleBackground.ValueChanged += new System.EventHandler(this.nudScaleBackground_ValueChanged);
            // 
            // nudWorkspaceWidth
            // 
            this.nudWorkspaceWidth.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.nudWorkspaceWidth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudWorkspaceWidth.DecimalPlaces = 2;
            this.nudWorkspaceWidth.Font = new System.Drawing.Font("Consolas", 11F);
            this.nudWorkspaceWidth.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nudWorkspaceWidth.Location = new System.Drawing.Point(25, 56);
            this.nudWorkspaceWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudWorkspaceWidth.Name = "nudWorkspaceWidth";
            this.nudWorkspaceWidth.Size = new System.Drawing.Size(65, 25);
            this.nudWorkspaceWidth.TabIndex = 0;
            this.nudWorkspaceWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudWorkspaceWidth.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudWorkspaceWidth.ValueChanged += new System.EventHandler(this.nudWorkspaceSize_ValueChanged);
            // 
            // nudWorkspaceHeight
            // 
            this.nudWorkspaceHeight.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.nudWorkspaceHeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudWorkspaceHeight.DecimalPlaces = 2;
            this.nudWorkspaceHeight.Font = new System.Drawing.Font("Consolas", 11F);
            this.nudWorkspaceHeight.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nudWorkspaceHeight.Location = new System.Drawing.Point(110, 56);
            this.nudWorkspaceHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudWorkspaceHeight.Name = "nudWorkspaceHeight";
            this.nudWorkspaceHeight.Size = new System.Drawing.Size(65, 25);
            this.nudWorkspaceHeight.TabIndex = 0;
            this.nudWorkspaceHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudWorkspaceHeight.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudWorkspaceHeight.ValueChanged += new System.EventHandler(this.nudWorkspaceSize_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Verdana", 10F);
            this.label9.Location = new System.Drawing.Point(3, 38);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(148, 17);
            this.label9.TabIndex = 1;
            this.label9.Text = "Workspace size (m)";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Verdana", 10F);
            this.label11.Location = new System.Drawing.Point(4, 58);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(25, 17);
            this.label11.TabIndex = 22;
            this.label11.Text = "w:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Verdana", 10F);
            this.label12.Location = new System.Drawing.Point(91, 58);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(23, 17);
            this.label12.TabIndex = 22;
            this.label12.Text = "h:";
            // 
            // btnBackground
            // 
            this.btnBackground.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackground.Font = new System.Drawing.Font("Verdana", 9.5F);
            this.btnBackground.Location = new System.Drawing.Point(6, 94);
            this.btnBackground.Name = "btnBackground";
            this.btnBackground.Size = new System.Drawing.Size(96, 67);
            this.btnBackground.TabIndex = 10;
            this.btnBackground.Text = "Browse for background image...";
            this.btnBackground.UseVisualStyleBackColor = true;
            this.btnBackground.Click += new System.EventHandler(this.btnBackground_Click);
            // 
            // btnRemoveBg
            // 
            this.btnRemoveBg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveBg.Font = new System.Drawing.Font("Verdana", 9F);
            this.btnRemoveBg.Location = new System.Drawing.Point(108, 94);
            this.btnRemoveBg.Name = "btnRemoveBg";
            this.btnRemoveBg.Size = new System.Drawing.Size(67, 45);
            this.btnRemoveBg.TabIndex = 13;
            this.btnRemoveBg.Text = "Remove image";
            this.btnRemoveBg.UseVisualStyleBackColor = true;
            this.btnRemoveBg.Click += new System.EventHandler(this.btnRemoveBg_Click);
            // 
            // chkHideBgImage
            // 
            this.chkHideBgImage.AutoSize = true;
            this.chkHideBgImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkHideBgImage.Font = new System.Drawing.Font("Verdana", 8F);
            this.chkHideBgImage.Location = new System.Drawing.Point(13, 167);
            this.chkHideBgImage.Margin = new System.Windows.Forms.Padding(2);
            this.chkHideBgImage.Name = "chkHideBgImage";
            this.chkHideBgImage.Size = new System.Drawing.Size(158, 17);
            this.chkHideBgImage.TabIndex = 18;
            this.chkHideBgImage.Text = "Hide background image";
            this.chkHideBgImage.UseVisualStyleBackColor = true;
            this.chkHideBgImage.CheckedChanged += new System.EventHandler(this.chkHideBgImage_CheckedChanged);
            // 
            // chkTileBackground
            // 
            this.chkTileBackground.AutoSize = true;
            this.chkTileBackground.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkTileBackground.Font = new System.Drawing.Font("Verdana", 8F);
            this.chkTileBackground.Location = new System.Drawing.Point(113, 144);
            this.chkTileBackground.Margin = new System.Windows.Forms.Padding(2);
            this.chkTileBackground.Name = "chkTileBackground";
            this.chkTileBackground.Size = new System.Drawing.Size(43, 17);
            this.chkTileBackground.TabIndex = 18;
            this.chkTileBackground.Text = "Tile";
            this.chkTileBackground.UseVisualStyleBackColor = true;
            this.chkTileBackground.CheckedChanged += new System.EventHandler(this.chkTileBackground_CheckedChanged);
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Font = new System.Drawing.Font("Verdana", 8F);
            this.Label4.Location = new System.Drawing.Point(5, 189);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(43, 13);
            this.Label4.TabIndex = 22;
            this.Label4.Text = "Scale:";
            this.Label4.Visible = false;
            // 
            // pnlView
            // 
            this.pnlView.BackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.pnlView.Controls.Add(this.nudViewScale);
            this.pnlView.Controls.Add(this.Label1);
            this.pnlView.Controls.Add(this.label13);
            this.pnlView.Location = new System.Drawing.Point(23, 652);
            this.pnlView.Name = "pnlView";
            this.pnlView.Size = new System.Drawing.Size(159, 116);
            this.pnlView.TabIndex = 37;
            // 
            // nudViewScale
            // 
            this.nudViewScale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudViewScale.DecimalPlaces = 2;
            this.nudViewScale.Font = new System.Drawing.Font("Consolas", 10F);
            this.nudViewScale.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudViewScale.Location = new System.Drawing.Point(87, 14);
            this.nudViewScale.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nudViewScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudViewScale.Name = "nudViewScale";
            this.nudViewScale.Size = new System.Drawing.Size(59, 23);
            this.nudViewScale.TabIndex = 0;
            this.nudViewScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudViewScale.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudViewScale.ValueChanged += new System.EventHandler(this.nudViewScale_ValueChanged);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.Label1.Location = new System.Drawing.Point(14, 12);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(72, 13);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "View scale:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.label13.Location = new System.Drawing.Point(17, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(71, 13);
            this.label13.TabIndex = 1;
            this.label13.Text = "(mm/pixel)";
            // 
            // pnlContent
            // 
            this.pnlContent.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.pnlContent.Controls.Add(this.label5);
            this.pnlContent.Controls.Add(this.chkHideContentImage);
            this.pnlContent.Controls.Add(this.cboContentRes);
            this.pnlContent.Controls.Add(this.btnRemoveContent);
            this.pnlContent.Controls.Add(this.btnContent);
            this.pnlContent.Font = new System.Drawing.Font("Verdana", 10F);
            this.pnlContent.Location = new System.Drawing.Point(40, 545);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(179, 171);
            this.pnlContent.TabIndex = 36;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 10F);
            this.label5.Location = new System.Drawing.Point(6, 120);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(127, 17);
            this.label5.TabIndex = 36;
            this.label5.Text = "Input resolution:";
            // 
            // chkHideContentImage
            // 
            this.chkHideContentImage.AutoSize = true;
            this.chkHideContentImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkHideContentImage.Font = new System.Drawing.Font("Verdana", 8F);
            this.chkHideContentImage.Location = new System.Drawing.Point(21, 87);
            this.chkHideContentImage.Margin = new System.Windows.Forms.Padding(2);
            this.chkHideContentImage.Name = "chkHideContentImage";
            this.chkHideContentImage.Size = new System.Drawing.Size(133, 17);
            this.chkHideContentImage.TabIndex = 35;
            this.chkHideContentImage.Text = "Hide content image";
            this.chkHideContentImage.UseVisualStyleBackColor = true;
            this.chkHideContentImage.CheckedChanged += new System.EventHandler(this.chkHideContentImage_CheckedChanged);
            // 
            // cboContentRes
            // 
            this.cboContentRes.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cboContentRes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboContentRes.Font = new System.Drawing.Font("Consolas", 11F);
            this.cboContentRes.FormattingEnabled = true;
            this.cboContentRes.Items.AddRange(new object[] {
            "1920x1080",
            "2880x2880",
            "3840x2160"});
            this.cboContentRes.Location = new System.Drawing.Point(21, 139);
            this.cboContentRes.Margin = new System.Windows.Forms.Padding(2);
            this.cboContentRes.Name = "cboContentRes";
            this.cboContentRes.Size = new System.Drawing.Size(130, 26);
            this.cboContentRes.Sorted = true;
            this.cboContentRes.TabIndex = 34;
            this.cboContentRes.SelectedIndexChanged += new System.EventHandler(this.cboContentRes_SelectedIndexChanged);
            this.cboContentRes.TextChanged += new System.EventHandler(this.cboContentRes_TextChanged);
            // 
            // btnRemoveContent
            // 
            this.btnRemoveContent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveContent.Font = new System.Drawing.Font("Verdana", 9F);
            this.btnRemoveContent.Location = new System.Drawing.Point(108, 14);
            this.btnRemoveContent.Name = "btnRemoveContent";
            this.btnRemoveContent.Size = new System.Drawing.Size(67, 45);
            this.btnRemoveContent.TabIndex = 14;
            this.btnRemoveContent.Text = "Remove image";
            this.btnRemoveContent.UseVisualStyleBackColor = true;
            this.btnRemoveContent.Click += new System.EventHandler(this.btnRemoveContent_Click);
            // 
            // btnContent
            // 
            this.btnContent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnContent.Location = new System.Drawing.Point(6, 14);
            this.btnContent.Name = "btnContent";
            this.btnContent.Size = new System.Drawing.Size(96, 67);
            this.btnContent.TabIndex = 12;
            this.btnContent.Text = "Browse for content image...";
            this.btnContent.UseVisualStyleBackColor = true;
            this.btnContent.Click += new System.EventHandler(this.btnContent_Click);
            // 
            // pnlEdit
            // 
            this.pnlEdit.Controls.Add(this.btnClearRotationCenter);
            this.pnlEdit.Controls.Add(this.nudRotationStep);
            this.pnlEdit.Controls.Add(this.pnlTilesSubpanel);
            this.pnlEdit.Controls.Add(this.lblRotation);
            this.pnlEdit.Controls.Add(this.cboNewTile);
            this.pnlEdit.Controls.Add(this.lblDragToAddTiles);
            this.pnlEdit.Controls.Add(this.btnRotateMinus);
            this.pnlEdit.Controls.Add(this.btnRotatePlus);
            this.pnlEdit.Font = new System.Drawing.Font("Verdana", 10F);
            this.pnlEdit.Location = new System.Drawing.Point(0, 0);
            this.pnlEdit.Name = "pnlEdit";
            this.pnlEdit.Size = new System.Drawing.Size(182, 316);
            this.pnlEdit.TabIndex = 41;
            // 
            // btnClearRotationCenter
            // 
            this.btnClearRotationCenter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearRotationCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearRotationCenter.Font = new System.Drawing.Font("Verdana", 9F);
            this.btnClearRotationCenter.Location = new System.Drawing.Point(12, 259);
            this.btnClearRotationCenter.Name = "btnClearRotationCenter";
            this.btnClearRotationCenter.Size = new System.Drawing.Size(78, 54);
            this.btnClearRotationCenter.TabIndex = 31;
            this.btnClearRotationCenter.Text = "Clear rotation center";
            this.btnClearRotationCenter.UseVisualStyleBackColor = true;
            this.btnClearRotationCenter.Click += new System.EventHandler(this.btnClearRotationCenter_Click);
            // 
            // nudRotationStep
            // 
            this.nudRotationStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.nudRotationStep.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.nudRotationStep.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudRotationStep.DecimalPlaces = 2;
            this.nudRotationStep.Font = new System.Drawing.Font("Consolas", 11F);
            this.nudRotationStep.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudRotationStep.Location = new System.Drawing.Point(28, 226);
            this.nudRotationStep.Maximum = new decimal(new int[] {
            45,
            0,
            0,
            0});
            this.nudRotationStep.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudRotationStep.Name = "nudRotationStep";
            this.nudRotationStep.Size = new System.Drawing.Size(61, 25);
            this.nudRotationStep.TabIndex = 26;
            this.nudRotationStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudRotationStep.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // pnlTilesSubpanel
            // 
            this.pnlTilesSubpanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlTilesSubpanel.AutoScroll = true;
            this.pnlTilesSubpanel.BackColor = System.Drawing.Color.Maroon;
            this.pnlTilesSubpanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTilesSubpanel.Controls.Add(this.lblTileIDfont);
            this.pnlTilesSubpanel.Controls.Add(this.lblTileNameFont);
            this.pnlTilesSubpanel.Controls.Add(this.lblTileFont);
            this.pnlTilesSubpanel.Location = new System.Drawing.Point(5, 39);
            this.pnlTilesSubpanel.Name = "pnlTilesSubpanel";
            this.pnlTilesSubpanel.Size = new System.Drawing.Size(164, 157);
            this.pnlTilesSubpanel.TabIndex = 40;
            // 
            // lblTileIDfont
            // 
            this.lblTileIDfont.BackColor = System.Drawing.Color.White;
            this.lblTileIDfont.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTileIDfont.Font = new System.Drawing.Font("Consolas", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTileIDfont.ForeColor = System.Drawing.Color.Black;
            this.lblTileIDfont.Location = new System.Drawing.Point(44, 76);
            this.lblTileIDfont.Name = "lblTileIDfont";
            this.lblTileIDfont.Size = new System.Drawing.Size(60, 44);
            this.lblTileIDfont.TabIndex = 31;
            this.lblTileIDfont.Text = "A10";
            this.lblTileIDfont.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTileIDfont.Visible = false;
            // 
            // lblTileNameFont
            // 
            this.lblTileNameFont.AutoSize = true;
            this.lblTileNameFont.BackColor = System.Drawing.Color.White;
            this.lblTileNameFont.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTileNameFont.ForeColor = System.Drawing.Color.Black;
            this.lblTileNameFont.Location = new System.Drawing.Point(32, 14);
            this.lblTileNameFont.Name = "lblTileNameFont";
            this.lblTileNameFont.Size = new System.Drawing.Size(69, 16);
            this.lblTileNameFont.TabIndex = 30;
            this.lblTileNameFont.Text = "Salvador";
            this.lblTileNameFont.Visible = false;
            // 
            // lblTileFont
            // 
            this.lblTileFont.BackColor = System.Drawing.Color.FromArgb(128, 161, 182);
            this.lblTileFont.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTileFont.Font = new System.Drawing.Font("Lucida Console", 9.75F);
            this.lblTileFont.ForeColor = System.Drawing.Color.White;
            this.lblTileFont.Location = new System.Drawing.Point(44, 30);
            this.lblTileFont.Name = "lblTileFont";
            this.lblTileFont.Size = new System.Drawing.Size(44, 44);
            this.lblTileFont.TabIndex = 29;
            this.lblTileFont.Text = "AD22";
            this.lblTileFont.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTileFont.Visible = false;
            // 
            // lblRotation
            // 
            this.lblRotation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRotation.AutoSize = true;
            this.lblRotation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRotation.Location = new System.Drawing.Point(2, 207);
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.Size = new System.Drawing.Size(90, 16);
            this.lblRotation.TabIndex = 27;
            this.lblRotation.Text = "Rotation step:";
            // 
            // cboNewTile
            // 
            this.cboNewTile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cboNewTile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNewTile.FormattingEnabled = true;
            this.cboNewTile.Items.AddRange(new object[] {
            "CL22",
            "MX46 - landscape",
            "MX46 - portrait",
            "MX55 - landscape",
            "MX55 - portrait"});
            this.cboNewTile.Location = new System.Drawing.Point(5, 282);
            this.cboNewTile.Name = "cboNewTile";
            this.cboNewTile.Size = new System.Drawing.Size(87, 24);
            this.cboNewTile.TabIndex = 6;
            this.cboNewTile.Visible = false;
            this.cboNewTile.SelectedIndexChanged += new System.EventHandler(this.cboNewTile_SelectedIndexChanged);
            // 
            // lblDragToAddTiles
            // 
            this.lblDragToAddTiles.AutoSize = true;
            this.lblDragToAddTiles.Location = new System.Drawing.Point(6, 17);
            this.lblDragToAddTiles.Name = "lblDragToAddTiles";
            this.lblDragToAddTiles.Size = new System.Drawing.Size(132, 17);
            this.lblDragToAddTiles.TabIndex = 5;
            this.lblDragToAddTiles.Text = "Drag to add tiles:";
            // 
            // btnRotateMinus
            // 
            this.btnRotateMinus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRotateMinus.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRotateMinus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRotateMinus.Font = new System.Drawing.Font("Verdana", 9F);
            this.btnRotateMinus.Location = new System.Drawing.Point(95, 201);
            this.btnRotateMinus.Name = "btnRotateMinus";
            this.btnRotateMinus.Size = new System.Drawing.Size(80, 52);
            this.btnRotateMinus.TabIndex = 29;
            this.btnRotateMinus.Text = "Rotate tiles (-) CCW";
            this.btnRotateMinus.UseVisualStyleBackColor = true;
            this.btnRotateMinus.Click += new System.EventHandler(this.btnRotateMinus_Click);
            // 
            // btnRotatePlus
            // 
            this.btnRotatePlus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRotatePlus.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRotatePlus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRotatePlus.Font = new System.Drawing.Font("Verdana", 9F);
            this.btnRotatePlus.Location = new System.Drawing.Point(95, 259);
            this.btnRotatePlus.Name = "btnRotatePlus";
            this.btnRotatePlus.Size = new System.Drawing.Size(80, 54);
            this.btnRotatePlus.TabIndex = 30;
            this.btnRotatePlus.Text = "Rotate tiles (+) CW";
            this.btnRotatePlus.UseVisualStyleBackColor = true;
            this.btnRotatePlus.Click += new System.EventHandler(this.btnRotatePlus_Click);
            // 
            // pictLogo
            // 
            this.pictLogo.BackColor = System.Drawing.Color.White;
            this.pictLogo.BackgroundImage = Properties.Resources.Mosaic_Logo_Final_Solid_RGB;
            this.pictLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictLogo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pictLogo.Location = new System.Drawing.Point(0, 786);
            this.pictLogo.Name = "pictLogo";
            this.pictLogo.Size = new System.Drawing.Size(182, 71);
            this.pictLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictLogo.TabIndex = 39;
            this.pictLogo.TabStop = false;
            this.pictLogo.Click += new System.EventHandler(this.pictLogo_Click);
            // 
            // btnZeroAnchor
            // 
            this.btnZeroAnchor.Location = new System.Drawing.Point(450, 418);
            this.btnZeroAnchor.Name = "btnZeroAnchor";
            this.btnZeroAnchor.Size = new System.Drawing.Size(146, 25);
            this.btnZeroAnchor.TabIndex = 4;
            this.btnZeroAnchor.Text = "Reset Grid";
            this.btnZeroAnchor.UseVisualStyleBackColor = true;
            this.btnZeroAnchor.Visible = false;
            this.btnZeroAnchor.Click += new System.EventHandler(this.btnZeroAnchor_Click);
            // 
            // cboGrid
            // 
            this.cboGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGrid.Enabled = false;
            this.cboGrid.FormattingEnabled = true;
            this.cboGrid.Items.AddRange(new object[] {
            "CL22",
            "MX46 - landscape",
            "MX46 - portrait",
            "MX55 - landscape",
            "MX55 - portrait",
            "Automatic",
            "None"});
            this.cboGrid.Location = new System.Drawing.Point(451, 388);
            this.cboGrid.Name = "cboGrid";
            this.cboGrid.Size = new System.Drawing.Size(145, 21);
            this.cboGrid.TabIndex = 3;
            this.cboGrid.Visible = false;
            this.cboGrid.SelectedIndexChanged += new System.EventHandler(this.cboGrid_SelectedIndexChanged);
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(444, 368);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(29, 13);
            this.Label2.TabIndex = 2;
            this.Label2.Text = "Grid:";
            this.Label2.Visible = false;
            // 
            // cxMenuTilePTZ
            // 
            this.cxMenuTilePTZ.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSendTilePTZSettings,
            this.mnuResetTilePTZSettings,
            this.toolStripSeparator1,
            this.mnuSetupVideoInputAndOutput});
            this.cxMenuTilePTZ.Name = "cxMnuTileType";
            this.cxMenuTilePTZ.ShowImageMargin = false;
            this.cxMenuTilePTZ.Size = new System.Drawing.Size(120, 76);
            // 
            // mnuSendTilePTZSettings
            // 
            this.mnuSendTilePTZSettings.Name = "mnuSendTilePTZSettings";
            this.mnuSendTilePTZSettings.Size = new System.Drawing.Size(119, 22);
            this.mnuSendTilePTZSettings.Text = "Set tile PTZ";
            this.mnuSendTilePTZSettings.Click += new System.EventHandler(this.mnuSendTilePTZSettings_Click);
            // 
            // mnuResetTilePTZSettings
            // 
            this.mnuResetTilePTZSettings.Name = "mnuResetTilePTZSettings";
            this.mnuResetTilePTZSettings.Size = new System.Drawing.Size(119, 22);
            this.mnuResetTilePTZSettings.Text = "Clear tile PTZ";
            this.mnuResetTilePTZSettings.Click += new System.EventHandler(this.mnuResetTilePTZSettings_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(116, 6);
            // 
            // mnuSetupVideoInputAndOutput
            // 
            this.mnuSetupVideoInputAndOutput.Name = "mnuSetupVideoInputAndOutput";
            this.mnuSetupVideoInputAndOutput.Size = new System.Drawing.Size(119, 22);
            this.mnuSetupVideoInputAndOutput.Text = "Setup tile";
            this.mnuSetupVideoInputAndOutput.Click += new System.EventHandler(this.mnuSetupVideoInputAndOutput_Click);
            // 
            // scrollV
            // 
            this.scrollV.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollV.Location = new System.Drawing.Point(956, 39);
            this.scrollV.Name = "scrollV";
            this.scrollV.Size = new System.Drawing.Size(21, 857);
            this.scrollV.TabIndex = 27;
            this.scrollV.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollV_Scroll);
            this.scrollV.ValueChanged += new System.EventHandler(this.scrollV_ValueChanged);
            // 
            // scrollH
            // 
            this.scrollH.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollH.Location = new System.Drawing.Point(182, 875);
            this.scrollH.Name = "scrollH";
            this.scrollH.Size = new System.Drawing.Size(774, 21);
            this.scrollH.TabIndex = 28;
            this.scrollH.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollH_Scroll);
            this.scrollH.ValueChanged += new System.EventHandler(this.scrollH_ValueChanged);
            // 
            // toolStripTop
            // 
            this.toolStripTop.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.toolStripTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNew,
            this.tsbOpen,
            this.tsbSave,
            this.tsbSaveAs,
            this.tsbRevert,
            this.toolStripSeparator4,
            this.tsbHelp,
            this.tsbEditTilesTool,
            this.tsbWorkspace,
            this.tsbContent,
            this.tsbView,
            this.tsbProgramTiles,
            this.toolStripSeparator,
            this.tsbUndo,
            this.tsbRedo,
            this.toolStripSeparator2,
            this.tsbSelectAll,
            this.tsbSelectNone,
            this.toolStripSeparator3,
            this.tsbOptions,
            this.tsbInfo});
            this.toolStripTop.Location = new System.Drawing.Point(0, 0);
            this.toolStripTop.Name = "toolStripTop";
            this.toolStripTop.Size = new System.Drawing.Size(977, 39);
            this.toolStripTop.TabIndex = 36;
            this.toolStripTop.Text = "toolStrip1";
            // 
            // tsbNew
            // 
            this.tsbNew.Image = Properties.Resources.Mosaic_file_new;
            this.tsbNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNew.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.tsbNew.Name = "tsbNew";
            this.tsbNew.Size = new System.Drawing.Size(35, 36);
            this.tsbNew.Text = "&New";
            this.tsbNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbNew.Click += new System.EventHandler(this.tsbNew_Click);
            // 
            // tsbOpen
            // 
            this.tsbOpen.Image = Properties.Resources.Mosaic_file_open;
            this.tsbOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOpen.Name = "tsbOpen";
            this.tsbOpen.Size = new System.Drawing.Size(40, 36);
            this.tsbOpen.Text = "&Open";
            this.tsbOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbOpen.Click += new System.EventHandler(this.tsbOpen_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.Image = Properties.Resources.Mosaic_file_save;
            this.tsbSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(35, 36);
            this.tsbSave.Text = "&Save";
            this.tsbSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbSaveAs
            // 
            this.tsbSaveAs.Image = Properties.Resources.Mosaic_file_save_as;
            this.tsbSaveAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSaveAs.Name = "tsbSaveAs";
            this.tsbSaveAs.Size = new System.Drawing.Size(58, 36);
            this.tsbSaveAs.Text = "Save &as...";
            this.tsbSaveAs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSaveAs.Click += new System.EventHandler(this.tsbSaveAs_Click);
            // 
            // tsbRevert
            // 
            this.tsbRevert.Image = Properties.Resources.Mosaic_file_revert;
            this.tsbRevert.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbRevert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRevert.Name = "tsbRevert";
            this.tsbRevert.Size = new System.Drawing.Size(53, 36);
            this.tsbRevert.Text = "Revert...";
            this.tsbRevert.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbRevert.ToolTipText = "Discard changes since last save";
            this.tsbRevert.Click += new System.EventHandler(this.tsbRevert_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbHelp
            // 
            this.tsbHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbHelp.Image = Properties.Resources.Mosaic_help;
            this.tsbHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Size = new System.Drawing.Size(36, 36);
            this.tsbHelp.Text = "Help";
            this.tsbHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // tsbEditTilesTool
            // 
            this.tsbEditTilesTool.CheckOnClick = true;
            this.tsbEditTilesTool.Image = Properties.Resources.Mosaic_mode_edit_tiles;
            this.tsbEditTilesTool.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbEditTilesTool.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditTilesTool.Name = "tsbEditTilesTool";
            this.tsbEditTilesTool.Size = new System.Drawing.Size(55, 36);
            this.tsbEditTilesTool.Text = "&Edit tiles";
            this.tsbEditTilesTool.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbEditTilesTool.ToolTipText = "Edit mode - click and drag to add or move tiles";
            this.tsbEditTilesTool.Click += new System.EventHandler(this.tsbEditTilesTool_Click);
            // 
            // tsbWorkspace
            // 
            this.tsbWorkspace.CheckOnClick = true;
            this.tsbWorkspace.Image = Properties.Resources.Mosaic_mode_workspace;
            this.tsbWorkspace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbWorkspace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbWorkspace.Name = "tsbWorkspace";
            this.tsbWorkspace.Size = new System.Drawing.Size(69, 36);
            this.tsbWorkspace.Text = "Workspace";
            this.tsbWorkspace.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbWorkspace.ToolTipText = "Set workspace size and background image";
            this.tsbWorkspace.Click += new System.EventHandler(this.tsbWorkspace_Click);
            // 
            // tsbContent
            // 
            this.tsbContent.CheckOnClick = true;
            this.tsbContent.Image = Properties.Resources.Mosaic_mode_content;
            this.tsbContent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbContent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbContent.Name = "tsbContent";
            this.tsbContent.Size = new System.Drawing.Size(54, 36);
            this.tsbContent.Text = "Content";
            this.tsbContent.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbContent.ToolTipText = "Set input size and sample content image";
            this.tsbContent.Click += new System.EventHandler(this.tsbContent_Click);
            // 
            // tsbView
            // 
            this.tsbView.CheckOnClick = true;
            this.tsbView.Image = Properties.Resources.Mosaic_mode_view;
            this.tsbView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbView.Name = "tsbView";
            this.tsbView.Size = new System.Drawing.Size(36, 36);
            this.tsbView.Text = "&View";
            this.tsbView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbView.ToolTipText = "Change view - zoom, recenter, etc.";
            this.tsbView.Click += new System.EventHandler(this.tsbView_Click);
            // 
            // tsbProgramTiles
            // 
            this.tsbProgramTiles.CheckOnClick = true;
            this.tsbProgramTiles.Image = Properties.Resources.Mosaic_mode_program_tiles;
            this.tsbProgramTiles.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProgramTiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProgramTiles.Name = "tsbProgramTiles";
            this.tsbProgramTiles.Size = new System.Drawing.Size(81, 36);
            this.tsbProgramTiles.Text = "Program tiles";
            this.tsbProgramTiles.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbProgramTiles.ToolTipText = "Program mode - set up tiles on site";
            this.tsbProgramTiles.Click += new System.EventHandler(this.tsbProgramTiles_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbUndo
            // 
            this.tsbUndo.Image = Properties.Resources.Mosaic_arrow_undo;
            this.tsbUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUndo.Name = "tsbUndo";
            this.tsbUndo.Size = new System.Drawing.Size(40, 36);
            this.tsbUndo.Text = "Undo";
            this.tsbUndo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // tsbRedo
            // 
            this.tsbRedo.Image = Properties.Resources.Mosaic_arrow_redo;
            this.tsbRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRedo.Name = "tsbRedo";
            this.tsbRedo.Size = new System.Drawing.Size(38, 36);
            this.tsbRedo.Text = "Redo";
            this.tsbRedo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbSelectAll
            // 
            this.tsbSelectAll.Image = Properties.Resources.Mosaic_select_all;
            this.tsbSelectAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectAll.Name = "tsbSelectAll";
            this.tsbSelectAll.Size = new System.Drawing.Size(57, 36);
            this.tsbSelectAll.Text = "Select all";
            this.tsbSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSelectAll.ToolTipText = "Select all tiles";
            this.tsbSelectAll.Click += new System.EventHandler(this.tsbSelectAll_Click);
            // 
            // tsbSelectNone
            // 
            this.tsbSelectNone.Image = Properties.Resources.Mosaic_select_none;
            this.tsbSelectNone.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSelectNone.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectNone.Name = "tsbSelectNone";
            this.tsbSelectNone.Size = new System.Drawing.Size(72, 36);
            this.tsbSelectNone.Text = "Select none";
            this.tsbSelectNone.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSelectNone.ToolTipText = "Select no tiles";
            this.tsbSelectNone.Click += new System.EventHandler(this.tsbSelectNone_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbOptions
            // 
            this.tsbOptions.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbOptions.Image = Properties.Resources.Mosaic_options;
            this.tsbOptions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOptions.Name = "tsbOptions";
            this.tsbOptions.Size = new System.Drawing.Size(53, 36);
            this.tsbOptions.Text = "Options";
            this.tsbOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbOptions.Click += new System.EventHandler(this.tsbOptions_Click);
            // 
            // tsbInfo
            // 
            this.tsbInfo.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbInfo.CheckOnClick = true;
            this.tsbInfo.Image = Properties.Resources.Mosaic_info;
            this.tsbInfo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInfo.Name = "tsbInfo";
            this.tsbInfo.Size = new System.Drawing.Size(32, 36);
            this.tsbInfo.Text = "Info";
            this.tsbInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbInfo.ToolTipText = "Show Design Information window";
            this.tsbInfo.Click += new System.EventHandler(this.tsbInfo_Click);
            // 
            // toolStripWorkspace
            // 
            this.toolStripWorkspace.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStripWorkspace.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripWorkspace.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbWorkspaceFitTiles});
            this.toolStripWorkspace.Location = new System.Drawing.Point(182, 39);
            this.toolStripWorkspace.Name = "toolStripWorkspace";
            this.toolStripWorkspace.Size = new System.Drawing.Size(774, 39);
            this.toolStripWorkspace.TabIndex = 37;
            this.toolStripWorkspace.Text = "toolStrip1";
            // 
            // tsbWorkspaceFitTiles
            // 
            this.tsbWorkspaceFitTiles.Image = Properties.Resources.Mosaic_workspace_fit_to_tiles;
            this.tsbWorkspaceFitTiles.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbWorkspaceFitTiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbWorkspaceFitTiles.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.tsbWorkspaceFitTiles.Name = "tsbWorkspaceFitTiles";
            this.tsbWorkspaceFitTiles.Size = new System.Drawing.Size(62, 36);
            this.tsbWorkspaceFitTiles.Text = "Fit to tiles";
            this.tsbWorkspaceFitTiles.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbWorkspaceFitTiles.ToolTipText = "Fit workspace around tiles";
            this.tsbWorkspaceFitTiles.Click += new System.EventHandler(this.tsbWorkspaceFitTiles_Click);
            // 
            // toolStripContent
            // 
            this.toolStripContent.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStripContent.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripContent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbContentFitTiles,
            this.tsbContentFitToWorkspace,
            this.tsbFitContentInWorkspace,
            this.tsbContentInflate,
            this.tsbContentDeflate,
            this.tsbExportMask});
            this.toolStripContent.Location = new System.Drawing.Point(182, 78);
            this.toolStripContent.Name = "toolStripContent";
            this.toolStripContent.Size = new System.Drawing.Size(774, 39);
            this.toolStripContent.TabIndex = 38;
            this.toolStripContent.Text = "toolStrip1";
            // 
            // tsbContentFitTiles
            // 
            this.tsbContentFitTiles.Image = Properties.Resources.Mosaic_content_fit_to_tiles;
            this.tsbContentFitTiles.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbContentFitTiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbContentFitTiles.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.tsbContentFitTiles.Name = "tsbContentFitTiles";
            this.tsbContentFitTiles.Size = new System.Drawing.Size(62, 36);
            this.tsbContentFitTiles.Text = "Fit to tiles";
            this.tsbContentFitTiles.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbContentFitTiles.ToolTipText = "Fit content projection around tiles";
            this.tsbContentFitTiles.Click += new System.EventHandler(this.tsbContentFitTiles_Click);
            // 
            // tsbContentFitToWorkspace
            // 
            this.tsbContentFitToWorkspace.Image = Properties.Resources.Mosaic_content_fit_to_workspace;
            this.tsbContentFitToWorkspace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbContentFitToWorkspace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbContentFitToWorkspace.Name = "tsbContentFitToWorkspace";
            this.tsbContentFitToWorkspace.Size = new System.Drawing.Size(97, 36);
            this.tsbContentFitToWorkspace.Text = "Fit to workspace";
            this.tsbContentFitToWorkspace.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbContentFitToWorkspace.ToolTipText = "Fit content projection around workspace";
            this.tsbContentFitToWorkspace.Click += new System.EventHandler(this.tsbContentFitToWorkspace_Click);
            // 
            // tsbFitContentInWorkspace
            // 
            this.tsbFitContentInWorkspace.Image = Properties.Resources.Mosaic_content_fit_in_workspace;
            this.tsbFitContentInWorkspace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbFitContentInWorkspace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFitContentInWorkspace.Name = "tsbFitContentInWorkspace";
            this.tsbFitContentInWorkspace.Size = new System.Drawing.Size(96, 36);
            this.tsbFitContentInWorkspace.Text = "Fit in workspace";
            this.tsbFitContentInWorkspace.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbFitContentInWorkspace.ToolTipText = "Fit content projection inside workspace";
            this.tsbFitContentInWorkspace.Click += new System.EventHandler(this.tsbFitContentInWorkspace_Click);
            // 
            // tsbContentInflate
            // 
            this.tsbContentInflate.Image = Properties.Resources.Mosaic_content_inflate;
            this.tsbContentInflate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbContentInflate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbContentInflate.Name = "tsbContentInflate";
            this.tsbContentInflate.Size = new System.Drawing.Size(44, 36);
            this.tsbContentInflate.Text = "Inflate";
            this.tsbContentInflate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbContentInflate.Click += new System.EventHandler(this.tsbContentInflate_Click);
            // 
            // tsbContentDeflate
            // 
            this.tsbContentDeflate.Image = Properties.Resources.Mosaic_content_deflate;
            this.tsbContentDeflate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbContentDeflate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbContentDeflate.Name = "tsbContentDeflate";
            this.tsbContentDeflate.Size = new System.Drawing.Size(48, 36);
            this.tsbContentDeflate.Text = "Deflate";
            this.tsbContentDeflate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbContentDeflate.Click += new System.EventHandler(this.tsbContentDeflate_Click);
            // 
            // tsbExportMask
            // 
            this.tsbExportMask.Image = Properties.Resources.Mosaic_mask_export;
            this.tsbExportMask.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbExportMask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExportMask.Name = "tsbExportMask";
            this.tsbExportMask.Size = new System.Drawing.Size(75, 36);
            this.tsbExportMask.Text = "Export mask";
            this.tsbExportMask.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbExportMask.ToolTipText = "Export content mask bitmap";
            this.tsbExportMask.Click += new System.EventHandler(this.tsbExportMask_Click);
            // 
            // toolStripEdit
            // 
            this.toolStripEdit.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStripEdit.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbEditCut,
            this.tsbEditCopy,
            this.tsbEditPaste,
            this.tsbEditDuplicate,
            this.tsbEditDelete,
            this.toolStripSeparator5,
            this.tsbEditCenterInWorkspace,
            this.tsbBringToFront,
            this.tsbSendToBack,
            this.tsbGroup,
            this.tsbUngroup,
            this.toolStripSeparator7,
            this.tsbAlignEqualHoriz,
            this.tsbAlignLeft,
            this.tsbAlignCenter,
            this.tsbAlignRight,
            this.toolStripSeparator8,
            this.tsbAlignEqualVert,
            this.tsbAlignTop,
            this.tsbAlignMiddle,
            this.tsbAlignBottom});
            this.toolStripEdit.Location = new System.Drawing.Point(182, 117);
            this.toolStripEdit.Name = "toolStripEdit";
            this.toolStripEdit.Size = new System.Drawing.Size(774, 39);
            this.toolStripEdit.TabIndex = 39;
            this.toolStripEdit.Text = "toolStrip1";
            // 
            // tsbEditCut
            // 
            this.tsbEditCut.Image = Properties.Resources.Mosaic_edit_cut;
            this.tsbEditCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbEditCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditCut.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.tsbEditCut.Name = "tsbEditCut";
            this.tsbEditCut.Size = new System.Drawing.Size(30, 36);
            this.tsbEditCut.Text = "Cut";
            this.tsbEditCut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbEditCut.ToolTipText = "Cut selection from design to clipboard";
            this.tsbEditCut.Click += new System.EventHandler(this.tsbEditCut_Click);
            // 
            // tsbEditCopy
            // 
            this.tsbEditCopy.Image = Properties.Resources.Mosaic_edit_copy;
            this.tsbEditCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditCopy.Name = "tsbEditCopy";
            this.tsbEditCopy.Size = new System.Drawing.Size(39, 36);
            this.tsbEditCopy.Text = "Copy";
            this.tsbEditCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbEditCopy.ToolTipText = "Copy selection to clipboard";
            this.tsbEditCopy.Click += new System.EventHandler(this.tsbEditCopy_Click);
            // 
            // tsbEditPaste
            // 
            this.tsbEditPaste.Image = Properties.Resources.Mosaic_edit_paste;
            this.tsbEditPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbEditPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditPaste.Name = "tsbEditPaste";
            this.tsbEditPaste.Size = new System.Drawing.Size(39, 36);
            this.tsbEditPaste.Text = "Paste";
            this.tsbEditPaste.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbEditPaste.ToolTipText = "Paste tiles from clipboard";
            this.tsbEditPaste.Click += new System.EventHandler(this.tsbEditPaste_Click);
            // 
            // tsbEditDuplicate
            // 
            this.tsbEditDuplicate.Image = Properties.Resources.Mosaic_duplicate;
            this.tsbEditDuplicate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbEditDuplicate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditDuplicate.Name = "tsbEditDuplicate";
            this.tsbEditDuplicate.Size = new System.Drawing.Size(61, 36);
            this.tsbEditDuplicate.Text = "Duplicate";
            this.tsbEditDuplicate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbEditDuplicate.ToolTipText = "Duplicate selected tiles";
            this.tsbEditDuplicate.Click += new System.EventHandler(this.tsbEditDuplicate_Click);
            // 
            // tsbEditDelete
            // 
            this.tsbEditDelete.Image = Properties.Resources.Mosaic_delete;
            this.tsbEditDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbEditDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditDelete.Name = "tsbEditDelete";
            this.tsbEditDelete.Size = new System.Drawing.Size(44, 36);
            this.tsbEditDelete.Text = "Delete";
            this.tsbEditDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbEditDelete.ToolTipText = "Delete selected tiles";
            this.tsbEditDelete.Click += new System.EventHandler(this.tsbEditDelete_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbEditCenterInWorkspace
            // 
            this.tsbEditCenterInWorkspace.Image = Properties.Resources.Mosaic_center_in_workspace;
            this.tsbEditCenterInWorkspace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbEditCenterInWorkspace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditCenterInWorkspace.Name = "tsbEditCenterInWorkspace";
            this.tsbEditCenterInWorkspace.Size = new System.Drawing.Size(46, 36);
            this.tsbEditCenterInWorkspace.Text = "Center";
            this.tsbEditCenterInWorkspace.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbEditCenterInWorkspace.ToolTipText = "Center entire design inside workspace";
            this.tsbEditCenterInWorkspace.Click += new System.EventHandler(this.tsbEditCenterInWorkspace_Click);
            // 
            // tsbBringToFront
            // 
            this.tsbBringToFront.Image = Properties.Resources.Mosaic_zorder_to_front;
            this.tsbBringToFront.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbBringToFront.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBringToFront.Name = "tsbBringToFront";
            this.tsbBringToFront.Size = new System.Drawing.Size(54, 36);
            this.tsbBringToFront.Text = "To front";
            this.tsbBringToFront.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbBringToFront.ToolTipText = "Bring to front";
            this.tsbBringToFront.Click += new System.EventHandler(this.tsbBringToFront_Click);
            // 
            // tsbSendToBack
            // 
            this.tsbSendToBack.Image = Properties.Resources.Mosaic_zorder_to_back;
            this.tsbSendToBack.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSendToBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSendToBack.Name = "tsbSendToBack";
            this.tsbSendToBack.Size = new System.Drawing.Size(53, 36);
            this.tsbSendToBack.Text = "To back";
            this.tsbSendToBack.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSendToBack.ToolTipText = "Send to back";
            this.tsbSendToBack.Click += new System.EventHandler(this.tsbSendToBack_Click);
            // 
            // tsbGroup
            // 
            this.tsbGroup.Image = Properties.Resources.Mosaic_group_group;
            this.tsbGroup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGroup.Name = "tsbGroup";
            this.tsbGroup.Size = new System.Drawing.Size(44, 36);
            this.tsbGroup.Text = "Group";
            this.tsbGroup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbGroup.ToolTipText = "Group selected tiles together";
            this.tsbGroup.Click += new System.EventHandler(this.tsbGroup_Click);
            // 
            // tsbUngroup
            // 
            this.tsbUngroup.Image = Properties.Resources.Mosaic_group_ungroup;
            this.tsbUngroup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbUngroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUngroup.Name = "tsbUngroup";
            this.tsbUngroup.Size = new System.Drawing.Size(58, 36);
            this.tsbUngroup.Text = "Ungroup";
            this.tsbUngroup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbUngroup.ToolTipText = "Remove selected tiles from any group";
            this.tsbUngroup.Click += new System.EventHandler(this.tsbUngroup_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbAlignEqualHoriz
            // 
            this.tsbAlignEqualHoriz.Image = Properties.Resources.Mosaic_align_equal_horiz;
            this.tsbAlignEqualHoriz.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAlignEqualHoriz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignEqualHoriz.Name = "tsbAlignEqualHoriz";
            this.tsbAlignEqualHoriz.Size = new System.Drawing.Size(31, 36);
            this.tsbAlignEqualHoriz.Text = "= H";
            this.tsbAlignEqualHoriz.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAlignEqualHoriz.ToolTipText = "Make horizontal spacing equal";
            this.tsbAlignEqualHoriz.Click += new System.EventHandler(this.tsbAlignEqualHoriz_Click);
            // 
            // tsbAlignLeft
            // 
            this.tsbAlignLeft.Image = Properties.Resources.Mosaic_align_left;
            this.tsbAlignLeft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAlignLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignLeft.Name = "tsbAlignLeft";
            this.tsbAlignLeft.Size = new System.Drawing.Size(28, 36);
            this.tsbAlignLeft.Text = "= L";
            this.tsbAlignLeft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAlignLeft.ToolTipText = "Align left";
            this.tsbAlignLeft.Click += new System.EventHandler(this.tsbAlignLeft_Click);
            // 
            // tsbAlignCenter
            // 
            this.tsbAlignCenter.Image = Properties.Resources.Mosaic_align_center;
            this.tsbAlignCenter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAlignCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignCenter.Name = "tsbAlignCenter";
            this.tsbAlignCenter.Size = new System.Drawing.Size(30, 36);
            this.tsbAlignCenter.Text = "= C";
            this.tsbAlignCenter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAlignCenter.ToolTipText = "Align center";
            this.tsbAlignCenter.Click += new System.EventHandler(this.tsbAlignCenter_Click);
            // 
            // tsbAlignRight
            // 
            this.tsbAlignRight.Image = Properties.Resources.Mosaic_align_right;
            this.tsbAlignRight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAlignRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignRight.Name = "tsbAlignRight";
            this.tsbAlignRight.Size = new System.Drawing.Size(29, 36);
            this.tsbAlignRight.Text = "= R";
            this.tsbAlignRight.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAlignRight.ToolTipText = "Align right";
            this.tsbAlignRight.Click += new System.EventHandler(this.tsbAlignRight_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbAlignEqualVert
            // 
            this.tsbAlignEqualVert.Image = Properties.Resources.Mosaic_align_equal_vert;
            this.tsbAlignEqualVert.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAlignEqualVert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignEqualVert.Name = "tsbAlignEqualVert";
            this.tsbAlignEqualVert.Size = new System.Drawing.Size(29, 36);
            this.tsbAlignEqualVert.Text = "= V";
            this.tsbAlignEqualVert.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAlignEqualVert.ToolTipText = "Make vertical spacing equal";
            this.tsbAlignEqualVert.Click += new System.EventHandler(this.tsbAlignEqualVert_Click);
            // 
            // tsbAlignTop
            // 
            this.tsbAlignTop.Image = Properties.Resources.Mosaic_align_top;
            this.tsbAlignTop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAlignTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignTop.Name = "tsbAlignTop";
            this.tsbAlignTop.Size = new System.Drawing.Size(29, 36);
            this.tsbAlignTop.Text = "= T";
            this.tsbAlignTop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAlignTop.ToolTipText = "Align top";
            this.tsbAlignTop.Click += new System.EventHandler(this.tsbAlignTop_Click);
            // 
            // tsbAlignMiddle
            // 
            this.tsbAlignMiddle.Image = Properties.Resources.Mosaic_align_mid;
            this.tsbAlignMiddle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAlignMiddle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignMiddle.Name = "tsbAlignMiddle";
            this.tsbAlignMiddle.Size = new System.Drawing.Size(33, 36);
            this.tsbAlignMiddle.Text = "= M";
            this.tsbAlignMiddle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAlignMiddle.ToolTipText = "Align middle";
            this.tsbAlignMiddle.Click += new System.EventHandler(this.tsbAlignMiddle_Click);
            // 
            // tsbAlignBottom
            // 
            this.tsbAlignBottom.Image = Properties.Resources.Mosaic_align_bot;
            this.tsbAlignBottom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAlignBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignBottom.Name = "tsbAlignBottom";
            this.tsbAlignBottom.Size = new System.Drawing.Size(29, 36);
            this.tsbAlignBottom.Text = "= B";
            this.tsbAlignBottom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbAlignBottom.ToolTipText = "Align bottom";
            this.tsbAlignBottom.Click += new System.EventHandler(this.tsbAlignBottom_Click);
            // 
            // toolStripView
            // 
            this.toolStripView.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStripView.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbViewCenter,
            this.tsbViewCenterSelection,
            this.tsbViewZoomIn,
            this.tsbViewZoomOut,
            this.toolStripSeparator6,
            this.tsbViewPreview,
            this.tsbViewFullscreen,
            this.tsbViewLiveMask});
            this.toolStripView.Location = new System.Drawing.Point(182, 156);
            this.toolStripView.Name = "toolStripView";
            this.toolStripView.Size = new System.Drawing.Size(774, 40);
            this.toolStripView.TabIndex = 39;
            this.toolStripView.Text = "toolStrip1";
            // 
            // tsbViewCenter
            // 
            this.tsbViewCenter.Image = Properties.Resources.Mosaic_view_center;
            this.tsbViewCenter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbViewCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbViewCenter.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.tsbViewCenter.Name = "tsbViewCenter";
            this.tsbViewCenter.Size = new System.Drawing.Size(46, 37);
            this.tsbViewCenter.Text = "Center";
            this.tsbViewCenter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbViewCenter.ToolTipText = "Center view on workspace";
            this.tsbViewCenter.Click += new System.EventHandler(this.tsbViewCenter_Click);
            // 
            // tsbViewCenterSelection
            // 
            this.tsbViewCenterSelection.Image = Properties.Resources.Mosaic_view_center_selection;
            this.tsbViewCenterSelection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbViewCenterSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbViewCenterSelection.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.tsbViewCenterSelection.Name = "tsbViewCenterSelection";
            this.tsbViewCenterSelection.Size = new System.Drawing.Size(96, 37);
            this.tsbViewCenterSelection.Text = "Center selection";
            this.tsbViewCenterSelection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbViewCenterSelection.ToolTipText = "Center view on selected tiles";
            this.tsbViewCenterSelection.Click += new System.EventHandler(this.tsbViewCenterSelection_Click);
            // 
            // tsbViewZoomIn
            // 
            this.tsbViewZoomIn.Image = Properties.Resources.Mosaic_zoom_in;
            this.tsbViewZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbViewZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbViewZoomIn.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.tsbViewZoomIn.Name = "tsbViewZoomIn";
            this.tsbViewZoomIn.Size = new System.Drawing.Size(56, 37);
            this.tsbViewZoomIn.Text = "Zoom in";
            this.tsbViewZoomIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbViewZoomIn.ToolTipText = "Zoom in towards current center of view";
            this.tsbViewZoomIn.Click += new System.EventHandler(this.tsbViewZoomIn_Click);
            // 
            // tsbViewZoomOut
            // 
            this.tsbViewZoomOut.Image = Properties.Resources.Mosaic_zoom_out;
            this.tsbViewZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbViewZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbViewZoomOut.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.tsbViewZoomOut.Name = "tsbViewZoomOut";
            this.tsbViewZoomOut.Size = new System.Drawing.Size(64, 37);
            this.tsbViewZoomOut.Text = "Zoom out";
            this.tsbViewZoomOut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbViewZoomOut.ToolTipText = "Zoom out from current center of view";
            this.tsbViewZoomOut.Click += new System.EventHandler(this.tsbViewZoomOut_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 40);
            // 
            // tsbViewPreview
            // 
            this.tsbViewPreview.Image = Properties.Resources.Mosaic_preview_window;
            this.tsbViewPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbViewPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbViewPreview.Name = "tsbViewPreview";
            this.tsbViewPreview.Size = new System.Drawing.Size(97, 37);
            this.tsbViewPreview.Text = "Preview window";
            this.tsbViewPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbViewPreview.ToolTipText = "Preview design in a sizable and movable window  (ESC to exit)";
            this.tsbViewPreview.Click += new System.EventHandler(this.tsbViewPreview_Click);
            // 
            // tsbViewFullscreen
            // 
            this.tsbViewFullscreen.Image = Properties.Resources.Mosaic_preview_fullscreen;
            this.tsbViewFullscreen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbViewFullscreen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbViewFullscreen.Name = "tsbViewFullscreen";
            this.tsbViewFullscreen.Size = new System.Drawing.Size(91, 37);
            this.tsbViewFullscreen.Text = "Fullscreen view";
            this.tsbViewFullscreen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbViewFullscreen.ToolTipText = "Preview design in a full-screen view (ESC to exit)";
            this.tsbViewFullscreen.Click += new System.EventHandler(this.tsbViewFullscreen_Click);
            // 
            // tsbViewLiveMask
            // 
            this.tsbViewLiveMask.Image = Properties.Resources.Mosaic_live_mask;
            this.tsbViewLiveMask.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbViewLiveMask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbViewLiveMask.Name = "tsbViewLiveMask";
            this.tsbViewLiveMask.Size = new System.Drawing.Size(63, 37);
            this.tsbViewLiveMask.Text = "Live mask";
            this.tsbViewLiveMask.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbViewLiveMask.ToolTipText = "Preview design in a sizable and movable live mask  (ESC to exit)";
            this.tsbViewLiveMask.Click += new System.EventHandler(this.tsbViewLiveMask_Click);
            // 
            // toolStripProgram
            // 
            this.toolStripProgram.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStripProgram.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripProgram.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbProgramSetup,
            this.tsbProgramSetPTZ,
            this.tsbProgramClearPTZ,
            this.tsbProgramAutoID,
            this.tsbProgramShowID});
            this.toolStripProgram.Location = new System.Drawing.Point(182, 196);
            this.toolStripProgram.Name = "toolStripProgram";
            this.toolStripProgram.Size = new System.Drawing.Size(774, 39);
            this.toolStripProgram.TabIndex = 40;
            this.toolStripProgram.Text = "toolStrip1";
            // 
            // tsbProgramSetup
            // 
            this.tsbProgramSetup.Image = Properties.Resources.Mosaic_program_setup_tile;
            this.tsbProgramSetup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProgramSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProgramSetup.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.tsbProgramSetup.Name = "tsbProgramSetup";
            this.tsbProgramSetup.Size = new System.Drawing.Size(60, 36);
            this.tsbProgramSetup.Text = "Setup tile";
            this.tsbProgramSetup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbProgramSetup.Click += new System.EventHandler(this.tsbProgramSetup_Click);
            // 
            // tsbProgramSetPTZ
            // 
            this.tsbProgramSetPTZ.Image = Properties.Resources.Mosaic_program_set_PTZ;
            this.tsbProgramSetPTZ.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProgramSetPTZ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProgramSetPTZ.Name = "tsbProgramSetPTZ";
            this.tsbProgramSetPTZ.Size = new System.Drawing.Size(70, 36);
            this.tsbProgramSetPTZ.Text = "Set tile PTZ";
            this.tsbProgramSetPTZ.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbProgramSetPTZ.Click += new System.EventHandler(this.tsbProgramSetPTZ_Click);
            // 
            // tsbProgramClearPTZ
            // 
            this.tsbProgramClearPTZ.Image = Properties.Resources.Mosaic_program_clear_PTZ;
            this.tsbProgramClearPTZ.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProgramClearPTZ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProgramClearPTZ.Name = "tsbProgramClearPTZ";
            this.tsbProgramClearPTZ.Size = new System.Drawing.Size(81, 36);
            this.tsbProgramClearPTZ.Text = "Clear tile PTZ";
            this.tsbProgramClearPTZ.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbProgramClearPTZ.Click += new System.EventHandler(this.tsbProgramClearPTZ_Click);
            // 
            // tsbProgramAutoID
            // 
            this.tsbProgramAutoID.Image = Properties.Resources.Mosaic_program_auto_ID;
            this.tsbProgramAutoID.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProgramAutoID.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProgramAutoID.Name = "tsbProgramAutoID";
            this.tsbProgramAutoID.Size = new System.Drawing.Size(51, 36);
            this.tsbProgramAutoID.Text = "Auto ID";
            this.tsbProgramAutoID.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbProgramAutoID.ToolTipText = "Toggle automatic ID discovery";
            this.tsbProgramAutoID.Click += new System.EventHandler(this.tsbProgramAutoID_Click);
            // 
            // tsbProgramShowID
            // 
            this.tsbProgramShowID.Image = Properties.Resources.Mosaic_program_show_ID;
            this.tsbProgramShowID.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbProgramShowID.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProgramShowID.Name = "tsbProgramShowID";
            this.tsbProgramShowID.Size = new System.Drawing.Size(54, 36);
            this.tsbProgramShowID.Text = "Show ID";
            this.tsbProgramShowID.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbProgramShowID.ToolTipText = "Toggle on-screen ID display";
            this.tsbProgramShowID.Click += new System.EventHandler(this.tsbProgramShowID_Click);
            // 
            // focusProxy
            // 
            this.focusProxy.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.focusProxy.FlatAppearance.BorderSize = 0;
            this.focusProxy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.focusProxy.Location = new System.Drawing.Point(188, 241);
            this.focusProxy.Name = "focusProxy";
            this.focusProxy.Size = new System.Drawing.Size(75, 23);
            this.focusProxy.TabIndex = 41;
            this.focusProxy.Text = "focusProxy";
            this.focusProxy.UseVisualStyleBackColor = false;
            // 
            // tmrMouseWheel
            // 
            this.tmrMouseWheel.Tick += new System.EventHandler(this.tmrMouseWheel_Tick);
            // 
            // tmrIgnoreMouse
            // 
            this.tmrIgnoreMouse.Tick += new System.EventHandler(this.tmrIgnoreMouse_Tick);
            // 
            // frmMosaicDesigner
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(977, 696);
            this.ContextMenuStrip = this.cxMenuTilePTZ;
            this.Controls.Add(this.toolStripProgram);
            this.Controls.Add(this.focusProxy);
            this.Controls.Add(this.toolStripView);
            this.Controls.Add(this.toolStripEdit);
            this.Controls.Add(this.toolStripContent);
            this.Controls.Add(this.toolStripWorkspace);
            this.Controls.Add(this.scrollH);
            this.Controls.Add(this.scrollV);
            this.Controls.Add(this.pnlLeftTools);
            this.Controls.Add(this.toolStripTop);
            this.Controls.Add(this.btnZeroAnchor);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.cboGrid);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(962, 612);
            this.Name = "frmMosaicDesigner";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Contoso Mosaic Project Designer";
            this.Deactivate += new System.EventHandler(this.frmMosaicDesigner_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMosaicDesigner_FormClosing);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmMosaicDesigner_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmMosaicDesigner_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.frmMosaicDesigner_DragOver);
            this.DragLeave += new System.EventHandler(this.frmMosaicDesigner_DragLeave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmMosaicDesigner_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmMosaicDesigner_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmMosaicDesigner_MouseUp);
            this.pnlLeftTools.ResumeLayout(false);
            this.pnlProgram.ResumeLayout(false);
            this.pnlProgram.PerformLayout();
            this.pnlWorkspace.ResumeLayout(false);
            this.pnlWorkspace.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScaleBackground)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWorkspaceWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWorkspaceHeight)).EndInit();
            this.pnlView.ResumeLayout(false);
            this.pnlView.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudViewScale)).EndInit();
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.pnlEdit.ResumeLayout(false);
            this.pnlEdit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRotationStep)).EndInit();
            this.pnlTilesSubpanel.ResumeLayout(false);
            this.pnlTilesSubpanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictLogo)).EndInit();
            this.cxMenuTilePTZ.ResumeLayout(false);
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.toolStripWorkspace.ResumeLayout(false);
            this.toolStripWorkspace.PerformLayout();
            this.toolStripContent.ResumeLayout(false);
            this.toolStripContent.PerformLayout();
            this.toolStripEdit.ResumeLayout(false);
            this.toolStripEdit.PerformLayout();
            this.toolStripView.ResumeLayout(false);
            this.toolStripView.PerformLayout();
            this.toolStripProgram.ResumeLayout(false);
            this.toolStripProgram.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlLeftTools;
        private System.Windows.Forms.Panel pnlProgram;
        private System.Windows.Forms.Label lblProtocol;
        private System.Windows.Forms.Button btnScanSerialPorts;
        private System.Windows.Forms.TextBox txtUnitID;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton optProtocolMosaic;
        private System.Windows.Forms.RadioButton optProtocolMatrix;
        private System.Windows.Forms.RadioButton optProtocolDHD;
        private System.Windows.Forms.ComboBox cboPort;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblComOpen;
        private System.Windows.Forms.Panel pnlWorkspace;
        private System.Windows.Forms.CheckBox chkAutoWorkspace;
        private System.Windows.Forms.NumericUpDown nudScaleBackground;
        private System.Windows.Forms.NumericUpDown nudWorkspaceWidth;
        private System.Windows.Forms.NumericUpDown nudWorkspaceHeight;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnBackground;
        private System.Windows.Forms.Button btnRemoveBg;
        private System.Windows.Forms.CheckBox chkHideBgImage;
        private System.Windows.Forms.CheckBox chkTileBackground;
        private System.Windows.Forms.Label Label4;
        private System.Windows.Forms.Panel pnlView;
        private System.Windows.Forms.NumericUpDown nudViewScale;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkHideContentImage;
        private System.Windows.Forms.ComboBox cboContentRes;
        private System.Windows.Forms.Button btnRemoveContent;
        private System.Windows.Forms.Button btnContent;
        private System.Windows.Forms.Panel pnlEdit;
        private System.Windows.Forms.Button btnClearRotationCenter;
        private System.Windows.Forms.NumericUpDown nudRotationStep;
        private System.Windows.Forms.Panel pnlTilesSubpanel;
        private System.Windows.Forms.Label lblTileIDfont;
        private System.Windows.Forms.Label lblTileNameFont;
        private System.Windows.Forms.Label lblTileFont;
        private System.Windows.Forms.Label lblRotation;
        private System.Windows.Forms.ComboBox cboNewTile;
        private System.Windows.Forms.Label lblDragToAddTiles;
        private System.Windows.Forms.Button btnRotateMinus;
        private System.Windows.Forms.Button btnRotatePlus;
        private System.Windows.Forms.PictureBox pictLogo;
        private System.Windows.Forms.Button btnZeroAnchor;
        private System.Windows.Forms.ComboBox cboGrid;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.SaveFileDialog dlgSave;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private System.Windows.Forms.ColorDialog dlgColor;
        private System.Windows.Forms.ContextMenuStrip cxMenuTilePTZ;
        private System.Windows.Forms.ToolStripMenuItem mnuSendTilePTZSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuResetTilePTZSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuSetupVideoInputAndOutput;
        private System.Windows.Forms.VScrollBar scrollV;
        private System.Windows.Forms.HScrollBar scrollH;
        private System.Windows.Forms.ToolStrip toolStripTop;
        private System.Windows.Forms.ToolStripButton tsbNew;
        private System.Windows.Forms.ToolStripButton tsbOpen;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripButton tsbSaveAs;
        private System.Windows.Forms.ToolStripButton tsbRevert;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbHelp;
        private System.Windows.Forms.ToolStripButton tsbEditTilesTool;
        private System.Windows.Forms.ToolStripButton tsbWorkspace;
        private System.Windows.Forms.ToolStripButton tsbContent;
        private System.Windows.Forms.ToolStripButton tsbView;
        private System.Windows.Forms.ToolStripButton tsbProgramTiles;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton tsbUndo;
        private System.Windows.Forms.ToolStripButton tsbRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbSelectAll;
        private System.Windows.Forms.ToolStripButton tsbSelectNone;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbOptions;
        private System.Windows.Forms.ToolStripButton tsbInfo;
        private System.Windows.Forms.ToolStrip toolStripWorkspace;
        private System.Windows.Forms.ToolStripButton tsbWorkspaceFitTiles;
        private System.Windows.Forms.ToolStrip toolStripContent;
        private System.Windows.Forms.ToolStripButton tsbContentFitTiles;
        private System.Windows.Forms.ToolStripButton tsbContentFitToWorkspace;
        private System.Windows.Forms.ToolStripButton tsbFitContentInWorkspace;
        private System.Windows.Forms.ToolStripButton tsbContentInflate;
        private System.Windows.Forms.ToolStripButton tsbContentDeflate;
        private System.Windows.Forms.ToolStripButton tsbExportMask;
        private System.Windows.Forms.ToolStrip toolStripEdit;
        private System.Windows.Forms.ToolStripButton tsbEditCut;
        private System.Windows.Forms.ToolStripButton tsbEditCopy;
        private System.Windows.Forms.ToolStripButton tsbEditPaste;
        private System.Windows.Forms.ToolStripButton tsbEditDuplicate;
        private System.Windows.Forms.ToolStripButton tsbEditDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbEditCenterInWorkspace;
        private System.Windows.Forms.ToolStripButton tsbBringToFront;
        private System.Windows.Forms.ToolStripButton tsbSendToBack;
        private System.Windows.Forms.ToolStripButton tsbGroup;
        private System.Windows.Forms.ToolStripButton tsbUngroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tsbAlignEqualHoriz;
        private System.Windows.Forms.ToolStripButton tsbAlignLeft;
        private System.Windows.Forms.ToolStripButton tsbAlignCenter;
        private System.Windows.Forms.ToolStripButton tsbAlignRight;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton tsbAlignEqualVert;
        private System.Windows.Forms.ToolStripButton tsbAlignTop;
        private System.Windows.Forms.ToolStripButton tsbAlignMiddle;
        private System.Windows.Forms.ToolStripButton tsbAlignBottom;
        private System.Windows.Forms.ToolStrip toolStripView;
        private System.Windows.Forms.ToolStripButton tsbViewCenter;
        private System.Windows.Forms.ToolStripButton tsbViewCenterSelection;
        private System.Windows.Forms.ToolStripButton tsbViewZoomIn;
        private System.Windows.Forms.ToolStripButton tsbViewZoomOut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbViewPreview;
        private System.Windows.Forms.ToolStripButton tsbViewFullscreen;
        private System.Windows.Forms.ToolStripButton tsbViewLiveMask;
        private System.Windows.Forms.ToolStrip toolStripProgram;
        private System.Windows.Forms.ToolStripButton tsbProgramSetup;
        private System.Windows.Forms.ToolStripButton tsbProgramSetPTZ;
        private System.Windows.Forms.ToolStripButton tsbProgramClearPTZ;
        private System.Windows.Forms.ToolStripButton tsbProgramAutoID;
        private System.Windows.Forms.ToolStripButton tsbProgramShowID;
        private System.Windows.Forms.Button focusProxy;
        private System.Windows.Forms.Timer tmrMouseWheel;
        private System.Windows.Forms.Timer tmrIgnoreMouse;

    }
}
