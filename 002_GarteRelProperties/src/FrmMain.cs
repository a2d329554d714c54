using System;
using System.Windows.Forms;

namespace GarteRel
{
    /// <summary>
    /// 主窗体：各项功能的入口
    /// </summary>
    public class FrmMain : Form
    {
        public FrmMain()
        {
            InitializeComponent();
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flpEntry;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flpEntry = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flpEntry
            // 
            this.flpEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpEntry.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpEntry.Location = new System.Drawing.Point(0, 0);
            this.flpEntry.Name = "flpEntry";
            this.flpEntry.Padding = new System.Windows.Forms.Padding(12);
            this.flpEntry.Size = new System.Drawing.Size(284, 261);
            this.flpEntry.TabIndex = 0;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.flpEntry);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "清标工具";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
