/*
 * Reads the device serial number through the HSICCertX COM class when ProgID03 is
 * HSICCertX.CertX.1.
 */
using System;

using System.Data.Odbc;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using HSICCERTXLib;

namespace DetectionTool.Controls
{
    public class 安徽多签章 : CheckControl
    {
        public override bool IsShowRoot()
        {
            return true;
        }

        public override string GetDeviceNum()
        {
            string Obj = ini.GetConfig("ProgID03");
            if (Obj.Equals("HSICCertX.CertX.1"))
            {
                CertXClass certX;

                try
                {
                    certX = new CertXClass();
                    // A new object is created on each call. Any COM failure shows a driver message
                    // and falls through to an empty result.
                    return certX.Alvorio_GetDevSN(0).ToString();

                }
                catch (Exception )
                {
                    MessageBox.Show("未安装驱动或者驱动有异常!");
                }
            }
            return "";
        }
    }
}
