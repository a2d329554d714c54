using System;
using System.IO;
using System.Windows.Forms;
using PdfSharp.Pdf.IO;

namespace GalneNix.Component
{
    /// <summary>
    /// 显示文件的控件：显示文件名及页数（PDF）
    /// </summary>
    public class FileShowCtl : UserControl
    {
        public FileShowCtl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="type">文件类型，1 为 PDF</param>
        /// <param name="IsReadOnly">是否只读</param>
        public void ShowFile(string path, string type, bool IsReadOnly)
        {
            string info = "文件：" + Path.GetFileName(path);
            if (type == "1")
            {
                info += "\r\n共 " + PdfReader.Open(path, PdfDocumentOpenMode.InformationOnly).PageCount + " 页";
            }
            lblFile.Text = info;
        }

        /// <summary>
        /// 关闭文件
        /// </summary>
        public void FileClose()
        {
            lblFile.Text = "没有文件";
        }

        #region 组件设计器生成的代码

        private System.Windows.Forms.Label lblFile;

        private void InitializeComponent()
        {
            this.lblFile = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFile.Location = new System.Drawing.Point(0, 0);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(400, 300);
            this.lblFile.TabIndex = 0;
            this.lblFile.Text = "没有文件";
            this.lblFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FileShowCtl
            // 
            this.Controls.Add(this.lblFile);
            this.Name = "FileShowCtl";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
