using CCWin;

namespace Alvorio.CtlSkin
{
    /// <summary>
    /// 弹出窗体的基类
    /// </summary>
    public class PopupBaseForm : CCSkinMain
    {
    }
}
