using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace MosaicDesigner {
    internal partial class frmInfo: Form {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        internal Label lblTileSize;
        internal Label lblDist;
        internal Label lblDxDy;
        internal Label lblTile;
        internal Label lblTileRot;
        internal Label lblTileLoc;
        internal Label lblFrom;
        internal Label lblMouse;
        internal Label lblTileCenter;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        internal Label label1;
        internal Label lblCountAD55;
        internal Label lblCountAD46;
        internal Label lblCountAD22;
        internal RadioButton optInfoUnitsInches;
        internal RadioButton optInfoUnitsMm;
        internal Label label2;
        internal Label lblInchesError;

        private void InitializeComponent() {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInfo));
            this.lblTileSize = new System.Windows.Forms.Label();
            this.lblDist = new System.Windows.Forms.Label();
            this.lblDxDy = new System.Windows.Forms.Label();
            this.lblTile = new System.Windows.Forms.Label();
            this.lblTileRot = new System.Windows.Forms.Label();
            this.lblTileLoc = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblMouse = new System.Windows.Forms.Label();
            this.lblTileCenter = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.optInfoUnitsInches = new System.Windows.Forms.RadioButton();
            this.optInfoUnitsMm = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblCountAD55 = new System.Windows.Forms.Label();
            this.lblCountAD46 = new System.Windows.Forms.Label();
            this.lblCountAD22 = new System.Windows.Forms.Label();
            this.lblInchesError = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTileSize
            // 
            this.lblTileSize.AutoSize = true;
            this.lblTileSize.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblTileSize.Location = new System.Drawing.Point(6, 85);
            this.lblTileSize.Name = "lblTileSize";
            this.lblTileSize.Size = new System.Drawing.Size(42, 14);
            this.lblTileSize.TabIndex = 8;
            this.lblTileSize.Text = "Size:";
            // 
            // lblDist
            // 
            this.lblDist.AutoSize = true;
            this.lblDist.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblDist.Location = new System.Drawing.Point(13, 103);
            this.lblDist.Name = "lblDist";
            this.lblDist.Size = new System.Drawing.Size(49, 14);
            this.lblDist.TabIndex = 7;
            this.lblDist.Text = "Dist: ";
            this.lblDist.Visible = false;
            // 
            // lblDxDy
            // 
            this.lblDxDy.AutoSize = true;
            this.lblDxDy.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblDxDy.Location = new System.Drawing.Point(13, 79);
            this.lblDxDy.Name = "lblDxDy";
            this.lblDxDy.Size = new System.Drawing.Size(98, 14);
            this.lblDxDy.TabIndex = 10;
            this.lblDxDy.Text = "Dx/y: Dx= Dy=";
            this.lblDxDy.Visible = false;
            // 
            // lblTile
            // 
            this.lblTile.AutoSize = true;
            this.lblTile.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblTile.Location = new System.Drawing.Point(6, 13);
            this.lblTile.Name = "lblTile";
            this.lblTile.Size = new System.Drawing.Size(42, 14);
            this.lblTile.TabIndex = 9;
            this.lblTile.Text = "Tile:";
            // 
            // lblTileRot
            // 
            this.lblTileRot.AutoSize = true;
            this.lblTileRot.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblTileRot.Location = new System.Drawing.Point(109, 13);
            this.lblTileRot.Name = "lblTileRot";
            this.lblTileRot.Size = new System.Drawing.Size(35, 14);
            this.lblTileRot.TabIndex = 6;
            this.lblTileRot.Text = "Rot:";
            // 
            // lblTileLoc
            // 
            this.lblTileLoc.AutoSize = true;
            this.lblTileLoc.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblTileLoc.Location = new System.Drawing.Point(5, 61);
            this.lblTileLoc.Name = "lblTileLoc";
            this.lblTileLoc.Size = new System.Drawing.Size(98, 14);
            this.lblTileLoc.TabIndex = 2;
            this.lblTileLoc.Text = "Corner: x= y=";
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblFrom.Location = new System.Drawing.Point(14, 55);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(84, 14);
            this.lblFrom.TabIndex = 5;
            this.lblFrom.Text = "From: x= y=";
            this.lblFrom.Visible = false;
            // 
            // lblMouse
            // 
            this.lblMouse.AutoSize = true;
            this.lblMouse.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblMouse.Location = new System.Drawing.Point(7, 31);
            this.lblMouse.Name = "lblMouse";
            this.lblMouse.Size = new System.Drawing.Size(91, 14);
            this.lblMouse.TabIndex = 4;
            this.lblMouse.Text = "Mouse: x= y=";
            // 
            // lblTileCenter
            // 
            this.lblTileCenter.AutoSize = true;
            this.lblTileCenter.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblTileCenter.Location = new System.Drawing.Point(5, 37);
            this.lblTileCenter.Name = "lblTileCenter";
            this.lblTileCenter.Size = new System.Drawing.Size(98, 14);
            this.lblTileCenter.TabIndex = 11;
            this.lblTileCenter.Text = "Center: x= y=";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblTileRot);
            this.panel1.Controls.Add(this.lblTileCenter);
            this.panel1.Controls.Add(this.lblTileSize);
            this.panel1.Controls.Add(this.lblTile);
            this.panel1.Controls.Add(this.lblTileLoc);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 128);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 113);
            this.panel1.TabIndex = 12;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.optInfoUnitsInches);
            this.panel2.Controls.Add(this.lblDist);
            this.panel2.Controls.Add(this.lblDxDy);
            this.panel2.Controls.Add(this.lblFrom);
            this.panel2.Controls.Add(this.optInfoUnitsMm);
            this.panel2.Controls.Add(this.lblMouse);
            this.panel2.Controls.Add(this.lblInchesError);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(232, 128);
            this.panel2.TabIndex = 13;
            // 
            // optInfoUnitsInches
            // 
            this.optInfoUnitsInches.AutoSize = true;
            this.optInfoUnitsInches.Location = new System.Drawing.Point(103, 6);
            this.optInfoUnitsInches.Name = "optInfoUnitsInches";
            this.optInfoUnitsInches.Size = new System.Drawing.Size(39, 18);
            this.optInfoUnitsInches.TabIndex = 7;
            this.optInfoUnitsInches.Text = "in";
            this.optInfoUnitsInches.UseVisualStyleBackColor = true;
            // 
            // optInfoUnitsMm
            // 
            this.optInfoUnitsMm.AutoSize = true;
            this.optInfoUnitsMm.Checked = true;
            this.optInfoUnitsMm.Location = new System.Drawing.Point(59, 6);
            this.optInfoUnitsMm.Name = "optInfoUnitsMm";
            this.optInfoUnitsMm.Size = new System.Drawing.Size(39, 18);
            this.optInfoUnitsMm.TabIndex = 7;
            this.optInfoUnitsMm.TabStop = true;
            this.optInfoUnitsMm.Text = "mm";
            this.optInfoUnitsMm.UseVisualStyleBackColor = true;
            this.optInfoUnitsMm.CheckedChanged += new System.EventHandler(this.optInfoUnitsMm_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Consolas", 9F);
            this.label2.Location = new System.Drawing.Point(6, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 14);
            this.label2.TabIndex = 6;
            this.label2.Text = "Units:";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.lblCountAD55);
            this.panel3.Controls.Add(this.lblCountAD46);
            this.panel3.Controls.Add(this.lblCountAD22);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 241);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(232, 116);
            this.panel3.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Consolas", 9F);
            this.label1.Location = new System.Drawing.Point(5, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 14);
            this.label1.TabIndex = 9;
            this.label1.Text = "Tile counts:";
            // 
            // lblCountAD55
            // 
            this.lblCountAD55.AutoSize = true;
            this.lblCountAD55.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblCountAD55.Location = new System.Drawing.Point(12, 86);
            this.lblCountAD55.Name = "lblCountAD55";
            this.lblCountAD55.Size = new System.Drawing.Size(98, 14);
            this.lblCountAD55.TabIndex = 6;
            this.lblCountAD55.Text = "Vincent AD55:";
            // 
            // lblCountAD46
            // 
            this.lblCountAD46.AutoSize = true;
            this.lblCountAD46.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblCountAD46.Location = new System.Drawing.Point(26, 62);
            this.lblCountAD46.Name = "lblCountAD46";
            this.lblCountAD46.Size = new System.Drawing.Size(84, 14);
            this.lblCountAD46.TabIndex = 6;
            this.lblCountAD46.Text = "Pablo AD46:";
            // 
            // lblCountAD22
            // 
            this.lblCountAD22.AutoSize = true;
            this.lblCountAD22.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblCountAD22.Location = new System.Drawing.Point(5, 38);
            this.lblCountAD22.Name = "lblCountAD22";
            this.lblCountAD22.Size = new System.Drawing.Size(105, 14);
            this.lblCountAD22.TabIndex = 6;
            this.lblCountAD22.Text = "Salvador AD22:";
            // 
            // lblInchesError
            // 
            this.lblInchesError.AutoSize = true;
            this.lblInchesError.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblInchesError.ForeColor = System.Drawing.Color.Red;
            this.lblInchesError.Location = new System.Drawing.Point(141, 7);
            this.lblInchesError.Name = "lblInchesError";
            this.lblInchesError.Size = new System.Drawing.Size(84, 14);
            this.lblInchesError.TabIndex = 6;
            this.lblInchesError.Text = "[+/- 0.8mm]";
            this.lblInchesError.Visible = false;
            // 
            // frmInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(232, 357);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Consolas", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(238, 395);
            this.Name = "frmInfo";
            this.ShowInTaskbar = false;
            this.Text = "Design Info";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmInfo_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
