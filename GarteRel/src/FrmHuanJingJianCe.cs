using System;
using System.Windows.Forms;
using DetectionTool.Bizlogic;
using DetectionTool.Certificates;
using DetectionTool.Controls;

namespace GarteRel
{
    /// <summary>
    /// 环境检测：按配置选出的 CA 检测与签章检测，以及系统检测，逐项列出结果
    /// </summary>
    public class FrmHuanJingJianCe : Form
    {
        public FrmHuanJingJianCe()
        {
            InitializeComponent();
        }

        private static string GetResult(bool IsOK)
        {
            return IsOK ? "通过" : "未通过";
        }

        /// <summary>
        /// 添加一项检测；检测出错时在该行显示出错信息
        /// </summary>
        private void AddRow(string name, Func<string> check)
        {
            string result;
            try
            {
                result = check();
            }
            catch (Exception ex)
            {
                result = "出错：" + ex.Message;
            }
            dgvJianCe.Rows.Add(name, result);
        }

        /// <summary>
        /// 执行全部检测
        /// </summary>
        public void JianCe()
        {
            dgvJianCe.Rows.Clear();
            AddRow("CA类型", () => CheckCertificates.Instance.GetCAType());
            AddRow("签章类型", () => CheckCertificates.Instance.GetSignatureType());
            AddRow("证书有效期", () => Convert.ToString(CheckCertificates.Instance.GetValidateDate()));
            AddRow("CA接口初始化", () => GetResult(CheckCertificates.Instance.CheckInit()));
            AddRow("证书初始化", () => GetResult(CheckCertificates.Instance.CheckCertInit()));
            AddRow("加密", () => GetResult(CheckCertificates.Instance.CheckEncrypt()));
            AddRow("解密", () => GetResult(CheckCertificates.Instance.CheckDecrypt()));
            AddRow("签名", () => GetResult(CheckCertificates.Instance.CheckSignData()));
            AddRow("验证签名", () => GetResult(CheckCertificates.Instance.CheckVerifyData()));
            AddRow("key证书有效期", () => CheckCertificates.Instance.GetCertTime());
            AddRow("签章控件", () => GetResult(CheckControl.Instance.CheckSignature()) + " " + CheckControl.Instance.GetSignatureVersion());
            AddRow("解密控件", () => GetResult(CheckControl.Instance.CheckDecryptObj()) + " " + CheckControl.Instance.GetDecryptObjVersion());
            AddRow("key控件", () => GetResult(CheckControl.Instance.CheckKeyObj()) + " " + CheckControl.Instance.GetKeyObjVersion());
            if (CheckControl.Instance.IsShowRoot())
            {
                AddRow("根证书", () => GetResult(CheckControl.Instance.CheckRoot(new Ini().GetConfig("PersonalCA").Split(',')[0])));
            }
            AddRow("key序列号", () => CheckControl.Instance.GetDeviceNum());
            AddRow("Office版本", () => Sys.GetOfficeVersion());
            AddRow("系统位数", () => Sys.GetSysAddressWidth().ToString());
            AddRow("操作系统", () => Sys.GetProductName());
            AddRow("MDAC版本", () => Sys.GetMDAC());
            AddRow("Access驱动", () => GetResult(Sys.IsRegedAccdb()));
            AddRow("SoapSDK", () => GetResult(Sys.IsSoapSDK()));
            AddRow("XceedZip", () => GetResult(Sys.IsXccedZip()));
            AddRow("Office补丁", () => GetResult(Sys.IsOfficePatch()));
        }

        /// <summary>
        /// 检测项的结果
        /// </summary>
        public string GetResult(string name)
        {
            foreach (DataGridViewRow row in dgvJianCe.Rows)
            {
                if (row.Cells[0].Value.ToString() == name)
                {
                    return row.Cells[1].Value.ToString();
                }
            }
            return null;
        }

        private void FrmHuanJingJianCe_Load(object sender, EventArgs e)
        {
            JianCe();
        }

        private void btnJianCe_Click(object sender, EventArgs e)
        {
            JianCe();
        }

        private void btnDelCert_Click(object sender, EventArgs e)
        {
            try
            {
                DealCertificates.delCertificates();
                MessageBox.Show("清除IE证书完成");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dgvJianCe;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colResult;
        private System.Windows.Forms.Button btnJianCe;
        private System.Windows.Forms.Button btnDelCert;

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
            this.dgvJianCe = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnJianCe = new System.Windows.Forms.Button();
            this.btnDelCert = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJianCe)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvJianCe
            // 
            this.dgvJianCe.AllowUserToAddRows = false;
            this.dgvJianCe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvJianCe.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colName, this.colResult });
            this.dgvJianCe.Location = new System.Drawing.Point(12, 12);
            this.dgvJianCe.Name = "dgvJianCe";
            this.dgvJianCe.ReadOnly = true;
            this.dgvJianCe.RowHeadersVisible = false;
            this.dgvJianCe.Size = new System.Drawing.Size(560, 500);
            this.dgvJianCe.TabIndex = 0;
            // 
            // colName
            // 
            this.colName.HeaderText = "检测项";
            this.colName.Name = "colName";
            this.colName.Width = 140;
            // 
            // colResult
            // 
            this.colResult.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colResult.HeaderText = "结果";
            this.colResult.Name = "colResult";
            // 
            // btnJianCe
            // 
            this.btnJianCe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnJianCe.Location = new System.Drawing.Point(416, 522);
            this.btnJianCe.Name = "btnJianCe";
            this.btnJianCe.Size = new System.Drawing.Size(75, 23);
            this.btnJianCe.TabIndex = 1;
            this.btnJianCe.Text = "重新检测";
            this.btnJianCe.Click += new System.EventHandler(this.btnJianCe_Click);
            // 
            // btnDelCert
            // 
            this.btnDelCert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelCert.Location = new System.Drawing.Point(497, 522);
            this.btnDelCert.Name = "btnDelCert";
            this.btnDelCert.Size = new System.Drawing.Size(75, 23);
            this.btnDelCert.TabIndex = 2;
            this.btnDelCert.Text = "清除证书";
            this.btnDelCert.Click += new System.EventHandler(this.btnDelCert_Click);
            // 
            // FrmHuanJingJianCe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 557);
            this.Controls.Add(this.dgvJianCe);
            this.Controls.Add(this.btnJianCe);
            this.Controls.Add(this.btnDelCert);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.Name = "FrmHuanJingJianCe";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "环境检测";
            this.Load += new System.EventHandler(this.FrmHuanJingJianCe_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvJianCe)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
