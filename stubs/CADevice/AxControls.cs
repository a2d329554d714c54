// 替身：代替签章厂商 ActiveX 控件的 Windows 窗体包装（由 aximp 生成）：点聚 AxHWPOSTILLib、
// AxHWNJPOSTILLib，翔晟 AxOCXTOCHENLib，金格 AxiWebPDFHelperLib。它们是可放到窗体上的控件，
// 支持 ISupportInitialize；读出的 key 序列号取 SoftKey 软件 key 的序列号，未插 key 时为空。
using System.ComponentModel;
using System.Windows.Forms;
using CADevice;

namespace AxHWPOSTILLib
{
    public class AxHWPostil : Control, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public string GetValue(string name)
        {
            return name == "GET_KEY_SERIALNUMBER" ? SoftKey.SerialNumber : "";
        }
    }
}

namespace AxHWNJPOSTILLib
{
    public class AxHWNJPostil : Control, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public string GetValue(string name)
        {
            return name == "GET_KEY_SERIALNUMBER" ? SoftKey.SerialNumber : "";
        }
    }
}

namespace AxOCXTOCHENLib
{
    public class AxOcxToChen : Control, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public string ReadSerial(int type)
        {
            return SoftKey.SerialNumber;
        }
    }
}

namespace AxiWebPDFHelperLib
{
    public class AxPDFReaderHelper : Control, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public string WebGetKeySN()
        {
            return SoftKey.SerialNumber;
        }
    }
}
