using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using LorroLin.ViewZBFile;

namespace GarteRel
{
    /// <summary>
    /// 评分点：列出评分标准中的评分点，双击查看
    /// </summary>
    public class FrmPingFenDian : Form
    {
        public FrmPingFenDian()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 读取评分标准：每个带 Xh 属性的节点为一个评分点
        /// </summary>
        public void LoadPingFenDian(string FilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FilePath);
            DataTable dt = new DataTable();
            dt.Columns.Add("XH");
            dt.Columns.Add("NodeDetail");
            foreach (XmlNode node in doc.SelectNodes("//*[@Xh]"))
            {
                dt.Rows.Add(node.Attributes["Xh"].Value, node.OuterXml);
            }
            dgvPFD.DataSource = dt;
        }

        /// <summary>
        /// 查看第 RowIndex 行评分点的窗体，上一条、下一条在本表中移动
        /// </summary>
        public ViewPFDInfo CreateView(int RowIndex)
        {
            ViewPFDInfo view = new ViewPFDInfo();
            view.PBBFInfo = dgvPFD.Rows[RowIndex].Cells["NodeDetail"].Value.ToString();
            view.PBBFInfoChange = dgvPFD;
            view.ParentForm = this;
            return view;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    LoadPingFenDian(openFileDialog1.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("读取评分标准出错：" + ex.Message);
                }
            }
        }

        private void dgvPFD_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                using (ViewPFDInfo view = CreateView(e.RowIndex))
                {
                    view.ShowDialog(this);
                }
            }
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.DataGridView dgvPFD;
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
            this.dgvPFD = new System.Windows.Forms.DataGridView();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPFD)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(12, 12);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(100, 23);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "打开评分标准";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // dgvPFD
            // 
            this.dgvPFD.AllowUserToAddRows = false;
            this.dgvPFD.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPFD.Location = new System.Drawing.Point(12, 41);
            this.dgvPFD.Name = "dgvPFD";
            this.dgvPFD.ReadOnly = true;
            this.dgvPFD.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPFD.Size = new System.Drawing.Size(560, 360);
            this.dgvPFD.TabIndex = 1;
            this.dgvPFD.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPFD_CellDoubleClick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "评分标准(*.xml)|*.xml|所有文件(*.*)|*.*";
            // 
            // FrmPingFenDian
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 413);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.dgvPFD);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.Name = "FrmPingFenDian";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "评分点";
            ((System.ComponentModel.ISupportInitialize)(this.dgvPFD)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
