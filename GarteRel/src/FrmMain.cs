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

        private void btnQingBiao_Click(object sender, EventArgs e)
        {
            using (FrmQingBiao frm = new FrmQingBiao())
            {
                frm.ShowDialog(this);
            }
        }

        private void btnHuanJingJianCe_Click(object sender, EventArgs e)
        {
            using (FrmHuanJingJianCe frm = new FrmHuanJingJianCe())
            {
                frm.ShowDialog(this);
            }
        }

        private void btnTouBiaoWenJian_Click(object sender, EventArgs e)
        {
            using (FrmTouBiaoWenJian frm = new FrmTouBiaoWenJian())
            {
                frm.ShowDialog(this);
            }
        }

        private void btnPingFenDian_Click(object sender, EventArgs e)
        {
            using (FrmPingFenDian frm = new FrmPingFenDian())
            {
                frm.ShowDialog(this);
            }
        }

        private void btnExcelImport_Click(object sender, EventArgs e)
        {
            using (FrmExcelImport frm = new FrmExcelImport())
            {
                frm.ShowDialog(this);
            }
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flpEntry;
        private System.Windows.Forms.Button btnQingBiao;
        private System.Windows.Forms.Button btnHuanJingJianCe;
        private System.Windows.Forms.Button btnTouBiaoWenJian;
        private System.Windows.Forms.Button btnPingFenDian;
        private System.Windows.Forms.Button btnExcelImport;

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
            this.btnQingBiao = new System.Windows.Forms.Button();
            this.btnHuanJingJianCe = new System.Windows.Forms.Button();
            this.btnTouBiaoWenJian = new System.Windows.Forms.Button();
            this.btnPingFenDian = new System.Windows.Forms.Button();
            this.btnExcelImport = new System.Windows.Forms.Button();
            this.flpEntry.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpEntry
            // 
            this.flpEntry.Controls.Add(this.btnHuanJingJianCe);
            this.flpEntry.Controls.Add(this.btnTouBiaoWenJian);
            this.flpEntry.Controls.Add(this.btnPingFenDian);
            this.flpEntry.Controls.Add(this.btnExcelImport);
            this.flpEntry.Controls.Add(this.btnQingBiao);
            this.flpEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpEntry.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpEntry.Location = new System.Drawing.Point(0, 0);
            this.flpEntry.Name = "flpEntry";
            this.flpEntry.Padding = new System.Windows.Forms.Padding(12);
            this.flpEntry.Size = new System.Drawing.Size(284, 261);
            this.flpEntry.TabIndex = 0;
            // 
            // btnHuanJingJianCe
            // 
            this.btnHuanJingJianCe.Name = "btnHuanJingJianCe";
            this.btnHuanJingJianCe.Size = new System.Drawing.Size(240, 30);
            this.btnHuanJingJianCe.TabIndex = 1;
            this.btnHuanJingJianCe.Text = "环境检测";
            this.btnHuanJingJianCe.Click += new System.EventHandler(this.btnHuanJingJianCe_Click);
            // 
            // btnTouBiaoWenJian
            // 
            this.btnTouBiaoWenJian.Name = "btnTouBiaoWenJian";
            this.btnTouBiaoWenJian.Size = new System.Drawing.Size(240, 30);
            this.btnTouBiaoWenJian.TabIndex = 2;
            this.btnTouBiaoWenJian.Text = "投标文件";
            this.btnTouBiaoWenJian.Click += new System.EventHandler(this.btnTouBiaoWenJian_Click);
            // 
            // btnPingFenDian
            // 
            this.btnPingFenDian.Name = "btnPingFenDian";
            this.btnPingFenDian.Size = new System.Drawing.Size(240, 30);
            this.btnPingFenDian.TabIndex = 3;
            this.btnPingFenDian.Text = "评分点";
            this.btnPingFenDian.Click += new System.EventHandler(this.btnPingFenDian_Click);
            // 
            // btnExcelImport
            // 
            this.btnExcelImport.Name = "btnExcelImport";
            this.btnExcelImport.Size = new System.Drawing.Size(240, 30);
            this.btnExcelImport.TabIndex = 4;
            this.btnExcelImport.Text = "Excel导入";
            this.btnExcelImport.Click += new System.EventHandler(this.btnExcelImport_Click);
            // 
            // btnQingBiao
            // 
            this.btnQingBiao.Name = "btnQingBiao";
            this.btnQingBiao.Size = new System.Drawing.Size(240, 30);
            this.btnQingBiao.TabIndex = 5;
            this.btnQingBiao.Text = "清标";
            this.btnQingBiao.Click += new System.EventHandler(this.btnQingBiao_Click);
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
            this.flpEntry.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
