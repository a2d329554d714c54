using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Alvorio.PingBiao.QingBiao;
using GarteRel.Bizlogic;

namespace GarteRel
{
    /// <summary>
    /// 清标：按工程类型对当前标段执行各项清标检查，并显示检查写下的错误行
    /// </summary>
    public class FrmQingBiao : Form
    {
        /// <summary>
        /// 清标工厂给出的各项检查
        /// </summary>
        private static readonly KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>[] m_Checks =
        {
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("清单符合性检查", f => f.DB_PingBiao_Eval_QingDanAccordCheck),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("计算错误检查", f => f.DB_PingBiao_Eval_MathErrors),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("取费检查", f => f.DB_PingBiao_Eval_QuFeiCheck),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("措施项目一检查", f => f.DB_PingBiao_Eval_OKCsxm1Mx),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("措施项目二检查", f => f.DB_PingBiao_Eval_OKMeasureItem),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("其他项目检查", f => f.DB_PingBiao_Eval_OKOtherItem),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("暂列金额检查", f => f.DB_PingBiao_Eval_OKZanLieJEMX),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("材料暂估价检查", f => f.DB_PingBiao_Eval_OKCaiLiaoZGMX),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("专业工程暂估价检查", f => f.DB_PingBiao_Eval_OKZhuanYeGCZGJMX),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("计日工检查", f => f.DB_PingBiao_Eval_OKJiRiGMX),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("发包人供应材料检查", f => f.DB_PingBiao_Eval_OKFbrgyclMx),
            new KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>>("扩展检查", f => f.DB_PingBiao_Eval_ExternCheck),
        };

        public FrmQingBiao()
        {
            InitializeComponent();
            cboProjectType.SelectedIndex = 0;
            cboResult.SelectedIndex = 0;
        }

        /// <summary>
        /// 工程类型（1~7，与清标工厂一致）
        /// </summary>
        public string ProjectType
        {
            get { return cboProjectType.SelectedItem.ToString(); }
            set { cboProjectType.SelectedItem = value; }
        }

        /// <summary>
        /// 执行各项检查；一项出错时显示其信息，其余照常执行
        /// </summary>
        public void QingBiao(bool IsReset)
        {
            if (!IsReset)
            {
                //先清除上次的结果，标段只留一次清标的结果
                QingBiao(true);
            }
            QingBiaoFactory factory = QingBiaoDB.Instance.CreateFactory(ProjectType);
            string msg = "";
            foreach (KeyValuePair<string, Func<QingBiaoFactory, QingBiaoBase>> check in m_Checks)
            {
                try
                {
                    if (IsReset)
                    {
                        check.Value(factory).QingBiao_Reset();
                    }
                    else
                    {
                        check.Value(factory).CheckItem(QingBiaoDB.Instance.BiaoDuanGuid);
                    }
                    msg += check.Key + "：完成\r\n";
                }
                catch (Exception ex)
                {
                    msg += check.Key + "：出错，" + ex.Message + "\r\n";
                }
            }
            txtMessage.Text = msg;
            ShowResult();
        }

        /// <summary>
        /// 显示所选结果表中当前标段的错误行
        /// </summary>
        public void ShowResult()
        {
            string table = cboResult.SelectedItem.ToString().Split(' ')[0];
            dgvResult.DataSource = QingBiaoDB.Instance.ExecuteDataView("select * from " + table + " where BiaoDuanGuid=@BiaoDuanGuid");
        }

        public DataView Result
        {
            get { return dgvResult.DataSource as DataView; }
        }

        private void btnQingBiao_Click(object sender, EventArgs e)
        {
            QingBiao(false);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            QingBiao(true);
        }

        private void cboResult_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowResult();
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblProjectType;
        private System.Windows.Forms.ComboBox cboProjectType;
        private System.Windows.Forms.Button btnQingBiao;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.ComboBox cboResult;
        private System.Windows.Forms.DataGridView dgvResult;
        private System.Windows.Forms.TextBox txtMessage;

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
            this.lblProjectType = new System.Windows.Forms.Label();
            this.cboProjectType = new System.Windows.Forms.ComboBox();
            this.btnQingBiao = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.cboResult = new System.Windows.Forms.ComboBox();
            this.dgvResult = new System.Windows.Forms.DataGridView();
            this.txtMessage = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.SuspendLayout();
            // 
            // lblProjectType
            // 
            this.lblProjectType.AutoSize = true;
            this.lblProjectType.Location = new System.Drawing.Point(12, 16);
            this.lblProjectType.Name = "lblProjectType";
            this.lblProjectType.Size = new System.Drawing.Size(65, 12);
            this.lblProjectType.TabIndex = 0;
            this.lblProjectType.Text = "工程类型：";
            // 
            // cboProjectType
            // 
            this.cboProjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProjectType.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7" });
            this.cboProjectType.Location = new System.Drawing.Point(83, 12);
            this.cboProjectType.Name = "cboProjectType";
            this.cboProjectType.Size = new System.Drawing.Size(60, 20);
            this.cboProjectType.TabIndex = 1;
            // 
            // btnQingBiao
            // 
            this.btnQingBiao.Location = new System.Drawing.Point(160, 10);
            this.btnQingBiao.Name = "btnQingBiao";
            this.btnQingBiao.Size = new System.Drawing.Size(75, 23);
            this.btnQingBiao.TabIndex = 2;
            this.btnQingBiao.Text = "清标";
            this.btnQingBiao.Click += new System.EventHandler(this.btnQingBiao_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(241, 10);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 3;
            this.btnReset.Text = "重置";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // cboResult
            // 
            this.cboResult.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboResult.Items.AddRange(new object[] {
            "PingBiao_Eval_QingDanAccordCheck 清单符合性",
            "PingBiao_Eval_MathErrors 计算错误",
            "PingBiao_Eval_QuFeiCheck 取费",
            "PingBiao_Eval_MeasureAccordCheck 措施项目",
            "PingBiao_Eval_OtherAccordCheck 其他项目"});
            this.cboResult.Location = new System.Drawing.Point(332, 12);
            this.cboResult.Name = "cboResult";
            this.cboResult.Size = new System.Drawing.Size(300, 20);
            this.cboResult.TabIndex = 4;
            this.cboResult.SelectedIndexChanged += new System.EventHandler(this.cboResult_SelectedIndexChanged);
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvResult.Location = new System.Drawing.Point(12, 42);
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.ReadOnly = true;
            this.dgvResult.Size = new System.Drawing.Size(760, 330);
            this.dgvResult.TabIndex = 5;
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessage.Location = new System.Drawing.Point(12, 380);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(760, 110);
            this.txtMessage.TabIndex = 6;
            // 
            // FrmQingBiao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 502);
            this.Controls.Add(this.lblProjectType);
            this.Controls.Add(this.cboProjectType);
            this.Controls.Add(this.btnQingBiao);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.cboResult);
            this.Controls.Add(this.dgvResult);
            this.Controls.Add(this.txtMessage);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.Name = "FrmQingBiao";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "清标";
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
