using System;
using System.Windows.Forms;
using GalneNix;
using GalneNix.Bizlogic;
using GalneNix.DataReExcel;
using GarteRel.Bizlogic;

namespace GarteRel
{
    /// <summary>
    /// Excel导入：选择导入模板、Excel 文件、单位工程和单位，把工作表导入清标数据库
    /// </summary>
    public class FrmExcelImport : Form
    {
        public FrmExcelImport()
        {
            InitializeComponent();
            cboTable.DataSource = QingBiaoDB.Instance.ExecuteDataView("select TableGuid,TableName from Convert_TableInfo");
            cboDanWeiGC.DataSource = QingBiaoDB.Instance.ExecuteDataView("select DanWeiGCNo,DanWeiGCName from PingBiao_ZB_DanWeiGC where BiaoDuanGuid=@BiaoDuanGuid and DanWeiGuid='ZB001' and GCType='2'");
            cboDanWei.DataSource = QingBiaoDB.Instance.ExecuteDataView("select 'ZB001' as DanWeiGuid,'招标人' as DanWeiName union all select DanWeiGuid,DanWeiName from PingBiao_KaibiaoTouBiao where BiaoDuanGuid=@BiaoDuanGuid");
            cboProjectType.SelectedIndex = 0;
        }

        /// <summary>
        /// 按所选的模板、文件、单位工程与单位准备导入
        /// </summary>
        public ExcelImport CreateImport()
        {
            ConvertContext.Instance.DanWeiGuid = cboDanWei.SelectedValue.ToString();
            ConvertContext.Instance.DanWeiName = cboDanWei.Text;
            ExcelImport import = new ExcelImport();
            import.TableGuid = cboTable.SelectedValue.ToString();
            import.ExcelPath = txtExcel.Text;
            import.DQInfo = QingBiaoDB.Instance.DQInfo;
            import.ProjectType = cboProjectType.SelectedItem.ToString();
            import.DanWeiGCNo = cboDanWeiGC.SelectedValue.ToString();
            import.DanWeiGCName = cboDanWeiGC.Text;
            return import;
        }

        /// <summary>
        /// 不显示导入窗口直接导入，返回导入信息
        /// </summary>
        public string AutoImport()
        {
            using (ExcelImport import = CreateImport())
            {
                import.IsBatchImport = true;
                import.ImportExcel(true);
                lblInfo.Text = import.ImportInfo;
            }
            return lblInfo.Text;
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                txtExcel.Text = openFileDialog1.FileName;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                using (ExcelImport import = CreateImport())
                {
                    //先读一次 Excel：读不了（如文件不存在）时在这里报错，导入窗口的 Load 中出错会使各窗口消失
                    new ReadExcel().GetAllSheets(import.ExcelPath);
                    import.ImportExcel(false);
                    lblInfo.Text = import.ImportInfo;
                }
            }
            catch (Exception ex)
            {
                lblInfo.Text = "导入出错：" + ex.Message;
            }
        }

        private void btnAutoImport_Click(object sender, EventArgs e)
        {
            try
            {
                AutoImport();
            }
            catch (Exception ex)
            {
                lblInfo.Text = "导入出错：" + ex.Message;
            }
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.ComboBox cboTable;
        private System.Windows.Forms.Label lblExcel;
        private System.Windows.Forms.TextBox txtExcel;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Label lblDanWeiGC;
        private System.Windows.Forms.ComboBox cboDanWeiGC;
        private System.Windows.Forms.Label lblDanWei;
        private System.Windows.Forms.ComboBox cboDanWei;
        private System.Windows.Forms.Label lblProjectType;
        private System.Windows.Forms.ComboBox cboProjectType;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnAutoImport;
        private System.Windows.Forms.Label lblInfo;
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
            this.lblTable = new System.Windows.Forms.Label();
            this.cboTable = new System.Windows.Forms.ComboBox();
            this.lblExcel = new System.Windows.Forms.Label();
            this.txtExcel = new System.Windows.Forms.TextBox();
            this.btnExcel = new System.Windows.Forms.Button();
            this.lblDanWeiGC = new System.Windows.Forms.Label();
            this.cboDanWeiGC = new System.Windows.Forms.ComboBox();
            this.lblDanWei = new System.Windows.Forms.Label();
            this.cboDanWei = new System.Windows.Forms.ComboBox();
            this.lblProjectType = new System.Windows.Forms.Label();
            this.cboProjectType = new System.Windows.Forms.ComboBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnAutoImport = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // lblTable
            // 
            this.lblTable.AutoSize = true;
            this.lblTable.Location = new System.Drawing.Point(12, 16);
            this.lblTable.Name = "lblTable";
            this.lblTable.Text = "导入模板：";
            // 
            // cboTable
            // 
            this.cboTable.DisplayMember = "TableName";
            this.cboTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTable.Location = new System.Drawing.Point(90, 12);
            this.cboTable.Name = "cboTable";
            this.cboTable.Size = new System.Drawing.Size(300, 20);
            this.cboTable.TabIndex = 0;
            this.cboTable.ValueMember = "TableGuid";
            // 
            // lblExcel
            // 
            this.lblExcel.AutoSize = true;
            this.lblExcel.Location = new System.Drawing.Point(12, 46);
            this.lblExcel.Name = "lblExcel";
            this.lblExcel.Text = "Excel文件：";
            // 
            // txtExcel
            // 
            this.txtExcel.Location = new System.Drawing.Point(90, 42);
            this.txtExcel.Name = "txtExcel";
            this.txtExcel.Size = new System.Drawing.Size(240, 21);
            this.txtExcel.TabIndex = 1;
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(336, 41);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(54, 23);
            this.btnExcel.TabIndex = 2;
            this.btnExcel.Text = "浏览";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // lblDanWeiGC
            // 
            this.lblDanWeiGC.AutoSize = true;
            this.lblDanWeiGC.Location = new System.Drawing.Point(12, 76);
            this.lblDanWeiGC.Name = "lblDanWeiGC";
            this.lblDanWeiGC.Text = "单位工程：";
            // 
            // cboDanWeiGC
            // 
            this.cboDanWeiGC.DisplayMember = "DanWeiGCName";
            this.cboDanWeiGC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDanWeiGC.Location = new System.Drawing.Point(90, 72);
            this.cboDanWeiGC.Name = "cboDanWeiGC";
            this.cboDanWeiGC.Size = new System.Drawing.Size(300, 20);
            this.cboDanWeiGC.TabIndex = 3;
            this.cboDanWeiGC.ValueMember = "DanWeiGCNo";
            // 
            // lblDanWei
            // 
            this.lblDanWei.AutoSize = true;
            this.lblDanWei.Location = new System.Drawing.Point(12, 106);
            this.lblDanWei.Name = "lblDanWei";
            this.lblDanWei.Text = "单位：";
            // 
            // cboDanWei
            // 
            this.cboDanWei.DisplayMember = "DanWeiName";
            this.cboDanWei.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDanWei.Location = new System.Drawing.Point(90, 102);
            this.cboDanWei.Name = "cboDanWei";
            this.cboDanWei.Size = new System.Drawing.Size(300, 20);
            this.cboDanWei.TabIndex = 4;
            this.cboDanWei.ValueMember = "DanWeiGuid";
            // 
            // lblProjectType
            // 
            this.lblProjectType.AutoSize = true;
            this.lblProjectType.Location = new System.Drawing.Point(12, 136);
            this.lblProjectType.Name = "lblProjectType";
            this.lblProjectType.Text = "工程类型：";
            // 
            // cboProjectType
            // 
            this.cboProjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProjectType.Items.AddRange(new object[] { "1", "2", "3" });
            this.cboProjectType.Location = new System.Drawing.Point(90, 132);
            this.cboProjectType.Name = "cboProjectType";
            this.cboProjectType.Size = new System.Drawing.Size(60, 20);
            this.cboProjectType.TabIndex = 5;
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(234, 162);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 6;
            this.btnImport.Text = "导入";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnAutoImport
            // 
            this.btnAutoImport.Location = new System.Drawing.Point(315, 162);
            this.btnAutoImport.Name = "btnAutoImport";
            this.btnAutoImport.Size = new System.Drawing.Size(75, 23);
            this.btnAutoImport.TabIndex = 7;
            this.btnAutoImport.Text = "自动导入";
            this.btnAutoImport.Click += new System.EventHandler(this.btnAutoImport_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 194);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(378, 40);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Excel文件(*.xls;*.xlsx)|*.xls;*.xlsx";
            // 
            // FrmExcelImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 243);
            this.Controls.Add(this.lblTable);
            this.Controls.Add(this.cboTable);
            this.Controls.Add(this.lblExcel);
            this.Controls.Add(this.txtExcel);
            this.Controls.Add(this.btnExcel);
            this.Controls.Add(this.lblDanWeiGC);
            this.Controls.Add(this.cboDanWeiGC);
            this.Controls.Add(this.lblDanWei);
            this.Controls.Add(this.cboDanWei);
            this.Controls.Add(this.lblProjectType);
            this.Controls.Add(this.cboProjectType);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnAutoImport);
            this.Controls.Add(this.lblInfo);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmExcelImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Excel导入";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
