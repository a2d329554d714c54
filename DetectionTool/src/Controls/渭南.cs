/*
 * Reads the USB key serial number through a COM object created from a fixed CLSID. Its methods are
 * called late-bound by name, so no interop assembly is needed.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;

namespace DetectionTool.Controls
{
    public class 渭南 : CheckControl
    {
        public override bool IsShowRoot()
        {
            return true;
        }
        object GDCACom = null;
        public override string GetDeviceNum()
        {
            try
            {
                Type testtype = Type.GetTypeFromCLSID(new Guid("2955BC67-2478-40D1-881D-343C23F31848"));
                GDCACom = Activator.CreateInstance(testtype);
                string strSN = GDCACom.GetType().InvokeMember("GetUsbKeySN", System.Reflection.BindingFlags.InvokeMethod, null, GDCACom, new object[] { }).ToString();
                // GetLastError explains an empty serial. Code 0x80001001 shows the several-keys
                // message, 0x000000E0 the no-key message, and any other code except "0" shows the
                // code itself; each returns empty. With "0" the empty serial is returned as is.
                if (strSN == "")
                {
                    string strResult = GDCACom.GetType().InvokeMember("GetLastError",
                       System.Reflection.BindingFlags.InvokeMethod, null, GDCACom, new object[] { }).ToString();

                    if (strResult == "0x80001001")
                    {
                        System.Windows.Forms.MessageBox.Show("插入了多支key，请同时只插入1支key进行操作");
                        return "";
                    }
                    else if (strResult == "0x000000E0")
                    {
                        System.Windows.Forms.MessageBox.Show("没有插入key，请插入1支key进行操作");
                        return "";
                    }
                    else if (strResult != "0")
                    {
                        System.Windows.Forms.MessageBox.Show("获取设备SN失败，错误码:" + strResult);
                        return "";
                    }
                }
                return strSN;
            }
            catch (Exception )
            {
                MessageBox.Show("未安装驱动或者驱动有异常!");
                return "";
            }
            finally 
            {
                // The field is cleared on every exit path, so each call creates a new COM object.
                GDCACom = null;
            }
        }
    }
}
