using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;

namespace Alvorio.CtlSkin
{
    /// <summary>
    /// 统一风格的表格
    /// </summary>
    public class EpDataGridView : SkinDataGridView
    {
        /// <summary>
        /// 设置默认样式：浅蓝隔行、宋体列标题、白到蓝的列标题渐变
        /// </summary>
        public void SetDefaultStyle()
        {
            this.BackgroundColor = SystemColors.Window;
            this.BorderColor = Color.FromArgb(227, 238, 229);
            this.GridColor = SystemColors.GradientActiveCaption;
            this.EnableHeadersVisualStyles = false;
            this.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(231, 246, 253);
            this.HeadFont = new Font("宋体", 9F);
            this.HeadSelectForeColor = SystemColors.HighlightText;
            this.ColumnSelectBackColor = Color.FromArgb(59, 188, 240);
            this.ColumnSelectForeColor = Color.White;
            this.TitleBackColorBegin = Color.White;
            this.TitleBackColorEnd = Color.FromArgb(83, 196, 242);
        }
    }
}
