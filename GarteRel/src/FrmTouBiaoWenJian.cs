using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using TorveRex.Bizlogic.global;

namespace GarteRel
{
    /// <summary>
    /// 投标文件：查看投标文件的项目信息、文件与网上资料，分离整体包，去除标书，解开资审文件
    /// </summary>
    public class FrmTouBiaoWenJian : Form
    {
        private TBFileInfo m_TBFileInfo = null;
        private string m_FilePath = "";

        public FrmTouBiaoWenJian()
        {
            InitializeComponent();
        }

        public TBFileInfo TBFileInfo
        {
            get { return m_TBFileInfo; }
        }

        /// <summary>
        /// 打开投标文件（TB 的 xml，或包含 TB.xml 的压缩包）
        /// </summary>
        public void OpenTBFile(string FilePath)
        {
            CloseTBFile();
            try
            {
                m_FilePath = FilePath;
                string TmpPath = Path.Combine(Path.GetTempPath(), "GarteRel" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(TmpPath);
                m_TBFileInfo = TBFileInfo.CreateInstance(ConfigurationManager.AppSettings["地区"], TmpPath);
                m_TBFileInfo.InitTBInfo(FilePath);
                txtInfo.Text = "项目名称：" + m_TBFileInfo.XiangMuMC + "\r\n标段编码：" + m_TBFileInfo.BiaoDuanBM + "\r\n标段名称：" + m_TBFileInfo.BiaoDuanMC
                    + "\r\n招标代理：" + m_TBFileInfo.ZhaoBiaoDL + "\r\n建设单位：" + m_TBFileInfo.JianSheDW + "\r\n投标单位：" + m_TBFileInfo.TBDW;
                dgvTBFile.DataSource = m_TBFileInfo.GetTBFileTender();
                dgvNetFile.DataSource = m_TBFileInfo.GetTBNetFileInfo();
            }
            catch (Exception ex)
            {
                dgvTBFile.DataSource = null;
                dgvNetFile.DataSource = null;
                txtInfo.Text = "打开投标文件出错：" + ex.Message;
            }
        }

        /// <summary>
        /// 分离投标文件中的整体包，返回解开的目录
        /// </summary>
        public string SeparateTBFile()
        {
            try
            {
                m_TBFileInfo.SeparateTBFile();
                string dir = Path.Combine(m_TBFileInfo.TmpPath, "ZB");
                txtInfo.Text = Directory.Exists(dir) ? "整体包已分离到：" + dir : "投标文件中没有整体包";
                return Directory.Exists(dir) ? dir : "";
            }
            catch (Exception ex)
            {
                txtInfo.Text = "分离出错：" + ex.Message;
                return "";
            }
        }

        /// <summary>
        /// 去除标书后的投标文件
        /// </summary>
        public string SepEconFile()
        {
            try
            {
                //打开的是压缩包时，InitTBInfo 已把其中的 TB.xml 解到临时目录
                string TBXml = Path.Combine(m_TBFileInfo.TmpPath, "TB.xml");
                txtInfo.Text = m_TBFileInfo.SepEconFile(File.Exists(TBXml) ? TBXml : m_FilePath).OuterXml;
            }
            catch (Exception ex)
            {
                txtInfo.Text = "去除标书出错：" + ex.Message;
            }
            return txtInfo.Text;
        }

        /// <summary>
        /// 解开资审文件，返回其中的压缩包
        /// </summary>
        public string SeparateZSFile(string FilePath)
        {
            string zip = TBFileInfo.CreateInstance(ConfigurationManager.AppSettings["地区"], Path.Combine(Path.GetTempPath(), "GarteRel" + Guid.NewGuid().ToString("N"))).SeparateZSFile(FilePath);
            txtInfo.Text = "资审文件：" + zip;
            return zip;
        }

        private void CloseTBFile()
        {
            if (m_TBFileInfo != null)
            {
                m_TBFileInfo.Close();
                m_TBFileInfo = null;
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                OpenTBFile(openFileDialog1.FileName);
            }
        }

        private void btnSeparate_Click(object sender, EventArgs e)
        {
            if (m_TBFileInfo != null)
            {
                SeparateTBFile();
            }
        }

        private void btnSepEcon_Click(object sender, EventArgs e)
        {
            if (m_TBFileInfo != null)
            {
                SepEconFile();
            }
        }

        private void btnZiShen_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                SeparateZSFile(openFileDialog1.FileName);
            }
        }

        private void FrmTouBiaoWenJian_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseTBFile();
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnSeparate;
        private System.Windows.Forms.Button btnSepEcon;
        private System.Windows.Forms.Button btnZiShen;
        private System.Windows.Forms.TextBox txtInfo;
        private System.Windows.Forms.DataGridView dgvTBFile;
        private System.Windows.Forms.DataGridView dgvNetFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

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
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnSeparate = new System.Windows.Forms.Button();
            this.btnSepEcon = new System.Windows.Forms.Button();
            this.btnZiShen = new System.Windows.Forms.Button();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.dgvTBFile = new System.Windows.Forms.DataGridView();
            this.dgvNetFile = new System.Windows.Forms.DataGridView();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTBFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNetFile)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(12, 12);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(90, 23);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "打开投标文件";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSeparate
            // 
            this.btnSeparate.Location = new System.Drawing.Point(108, 12);
            this.btnSeparate.Name = "btnSeparate";
            this.btnSeparate.Size = new System.Drawing.Size(90, 23);
            this.btnSeparate.TabIndex = 1;
            this.btnSeparate.Text = "分离";
            this.btnSeparate.Click += new System.EventHandler(this.btnSeparate_Click);
            // 
            // btnSepEcon
            // 
            this.btnSepEcon.Location = new System.Drawing.Point(204, 12);
            this.btnSepEcon.Name = "btnSepEcon";
            this.btnSepEcon.Size = new System.Drawing.Size(90, 23);
            this.btnSepEcon.TabIndex = 2;
            this.btnSepEcon.Text = "去除标书";
            this.btnSepEcon.Click += new System.EventHandler(this.btnSepEcon_Click);
            // 
            // btnZiShen
            // 
            this.btnZiShen.Location = new System.Drawing.Point(300, 12);
            this.btnZiShen.Name = "btnZiShen";
            this.btnZiShen.Size = new System.Drawing.Size(90, 23);
            this.btnZiShen.TabIndex = 3;
            this.btnZiShen.Text = "资审文件";
            this.btnZiShen.Click += new System.EventHandler(this.btnZiShen_Click);
            // 
            // txtInfo
            // 
            this.txtInfo.Location = new System.Drawing.Point(12, 41);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInfo.Size = new System.Drawing.Size(660, 100);
            this.txtInfo.TabIndex = 4;
            // 
            // dgvTBFile
            // 
            this.dgvTBFile.AllowUserToAddRows = false;
            this.dgvTBFile.Location = new System.Drawing.Point(12, 147);
            this.dgvTBFile.Name = "dgvTBFile";
            this.dgvTBFile.ReadOnly = true;
            this.dgvTBFile.Size = new System.Drawing.Size(660, 150);
            this.dgvTBFile.TabIndex = 5;
            // 
            // dgvNetFile
            // 
            this.dgvNetFile.AllowUserToAddRows = false;
            this.dgvNetFile.Location = new System.Drawing.Point(12, 303);
            this.dgvNetFile.Name = "dgvNetFile";
            this.dgvNetFile.ReadOnly = true;
            this.dgvNetFile.Size = new System.Drawing.Size(660, 150);
            this.dgvNetFile.TabIndex = 6;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "投标文件(*.xml;*.zip;*.tb)|*.xml;*.zip;*.tb|所有文件(*.*)|*.*";
            // 
            // FrmTouBiaoWenJian
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 465);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnSeparate);
            this.Controls.Add(this.btnSepEcon);
            this.Controls.Add(this.btnZiShen);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.dgvTBFile);
            this.Controls.Add(this.dgvNetFile);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.Name = "FrmTouBiaoWenJian";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "投标文件";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmTouBiaoWenJian_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTBFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNetFile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
