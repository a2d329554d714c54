// 替身：代替 CSkin 的控件状态枚举 CCWin.SkinClass.ControlState 与控件 CCWin.SkinControl.SkinButton、
// SkinDataGridView，只含程序用到的属性：按钮按状态换背景图，表格的边框色、列标题字体与渐变背景、单元格颜色。
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 控件状态
    /// </summary>
    public enum ControlState
    {
        Normal,
        Hover,
        Pressed,
        Focused
    }
}

namespace CCWin.SkinControl
{
    public class SkinButton : Button
    {
        private ControlState m_ControlState = ControlState.Normal;

        /// <summary>
        /// 当前状态，按状态显示 NormlBack、MouseBack 或 DownBack
        /// </summary>
        public ControlState ControlState
        {
            get { return m_ControlState; }
            set
            {
                m_ControlState = value;
                Image back = value == ControlState.Pressed ? DownBack : value == ControlState.Hover ? MouseBack : NormlBack;
                if (back != null)
                {
                    BackgroundImage = back;
                }
            }
        }

        public Image DownBack { get; set; }

        public Image MouseBack { get; set; }

        public Image NormlBack { get; set; }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            ControlState = ControlState.Hover;
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            ControlState = ControlState.Normal;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ControlState = ControlState.Pressed;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ControlState = ControlState.Hover;
        }
    }

    public class SkinDataGridView : DataGridView
    {
        /// <summary>
        /// 边框颜色，Empty 时不画
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// 单元格字体
        /// </summary>
        public Font ColumnFont
        {
            get { return DefaultCellStyle.Font; }
            set { DefaultCellStyle.Font = value; }
        }

        public Color ColumnForeColor
        {
            get { return DefaultCellStyle.ForeColor; }
            set { DefaultCellStyle.ForeColor = value; }
        }

        public Color ColumnSelectBackColor
        {
            get { return DefaultCellStyle.SelectionBackColor; }
            set { DefaultCellStyle.SelectionBackColor = value; }
        }

        public Color ColumnSelectForeColor
        {
            get { return DefaultCellStyle.SelectionForeColor; }
            set { DefaultCellStyle.SelectionForeColor = value; }
        }

        /// <summary>
        /// 列标题字体
        /// </summary>
        public Font HeadFont
        {
            get { return ColumnHeadersDefaultCellStyle.Font; }
            set { ColumnHeadersDefaultCellStyle.Font = value; }
        }

        public Color HeadSelectForeColor
        {
            get { return ColumnHeadersDefaultCellStyle.SelectionForeColor; }
            set { ColumnHeadersDefaultCellStyle.SelectionForeColor = value; }
        }

        /// <summary>
        /// 列标题背景图，为 null 时用 TitleBackColorBegin 到 TitleBackColorEnd 的渐变
        /// </summary>
        public Image TitleBack { get; set; }

        public Color TitleBackColorBegin { get; set; }

        public Color TitleBackColorEnd { get; set; }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.RowIndex != -1 || e.Handled || e.CellBounds.Width <= 0 || e.CellBounds.Height <= 0)
            {
                return;
            }
            if (TitleBack != null)
            {
                e.Graphics.DrawImage(TitleBack, e.CellBounds);
            }
            else if (!TitleBackColorBegin.IsEmpty && !TitleBackColorEnd.IsEmpty)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(e.CellBounds, TitleBackColorBegin, TitleBackColorEnd, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                }
            }
            else
            {
                return;
            }
            e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.Background);
            e.Handled = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!BorderColor.IsEmpty)
            {
                using (Pen pen = new Pen(BorderColor))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            }
        }
    }
}
