// 替身：代替 CSkin 的换肤窗体基类 CCWin.CCSkinMain，只含 Shadow（窗体阴影）。
using System.Windows.Forms;

namespace CCWin
{
    public class CCSkinMain : Form
    {
        private const int CS_DROPSHADOW = 0x20000;

        private bool m_Shadow = false;

        /// <summary>
        /// 是否显示窗体阴影
        /// </summary>
        public bool Shadow
        {
            get { return m_Shadow; }
            set
            {
                m_Shadow = value;
                if (IsHandleCreated)
                {
                    RecreateHandle();
                }
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (m_Shadow)
                {
                    cp.ClassStyle |= CS_DROPSHADOW;
                }
                return cp;
            }
        }
    }
}
