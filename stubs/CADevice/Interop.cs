// 替身：代替 CA 与签章厂商的 COM 互操作程序集（由 tlbimp 生成，需厂商控件注册后才有）：
// 河北CA HebcaP11XLib、西部CA CWCATSALib、安徽CA HSICCERTXLib。只含程序调用的成员，
// 设备序列号取 SoftKey 软件 key 的序列号，未插 key 时为空。
using System.Runtime.InteropServices;
using CADevice;

namespace HebcaP11XLib
{
    public interface IDevice
    {
        object SN { get; }
    }

    public class CertMgrClass
    {
        public string Licence { get; set; }

        /// <summary>
        /// 厂商控件要求有效的授权，替身无法验证授权，总是拒绝
        /// </summary>
        public object GetDevice(int index)
        {
            throw new COMException("HEBCA 控件授权无效：" + Licence);
        }
    }
}

namespace CWCATSALib
{
    public class CWCATSAClass
    {
        public object GetSerialNum()
        {
            return SoftKey.SerialNumber;
        }
    }
}

namespace HSICCERTXLib
{
    public class CertXClass
    {
        public object Alvorio_GetDevSN(int index)
        {
            return SoftKey.SerialNumber;
        }
    }
}
