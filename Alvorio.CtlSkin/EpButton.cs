using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;

namespace Alvorio.CtlSkin
{
    /// <summary>
    /// 统一风格的按钮
    /// </summary>
    public class EpButton : SkinButton
    {
        public EpButton(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// 设置默认样式：平面、浅蓝边框、宋体
        /// </summary>
        public void SetDefaultStyle()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderColor = Color.FromArgb(83, 196, 242);
            this.FlatAppearance.MouseOverBackColor = Color.FromArgb(231, 246, 253);
            this.Font = new Font("宋体", 9F);
        }
    }
}
