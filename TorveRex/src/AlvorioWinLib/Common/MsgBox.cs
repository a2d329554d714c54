using System.Windows.Forms;

namespace AlvorioWinLib.Common
{
    /// <summary>
    /// 统一的提示框
    /// </summary>
    public static class MsgBox
    {
        /// <summary>
        /// 显示提示信息
        /// </summary>
        public static void ShowInformation(string message)
        {
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
