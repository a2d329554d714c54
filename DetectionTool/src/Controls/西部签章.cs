/*
 * Reads the device serial through the CWCATSA COM class when ProgID03 is CWCATSA.CWCATSACtrl.1.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

using CWCATSALib;

namespace DetectionTool.Controls
{
    public class 西部签章 : CheckControl
    {
        public override bool IsShowRoot()
        {
            return true;
        }

        public override string GetDeviceNum()
        {
            string Obj = ini.GetConfig("ProgID03");
            if (Obj.Equals("CWCATSA.CWCATSACtrl.1"))
            {
                CWCATSAClass cwc;
                try
                {
                    cwc = new CWCATSAClass();
                    // GetSerialNum's result is turned into a string. If creating or calling the
                    // object fails, a driver message is shown and the method returns an empty
                    // string.
                    return cwc.GetSerialNum().ToString();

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
