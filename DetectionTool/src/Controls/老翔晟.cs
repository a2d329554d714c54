/*
 * Reads the serial number from the OcxToChen ActiveX control when ProgID03 is
 * OCXTOCHEN.OcxToChenCtrl.1.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using AxOCXTOCHENLib;

namespace DetectionTool.Controls
{
    public class 老翔晟 : CheckControl
    {
        public override bool IsShowRoot()
        {
            return true;
        }

        public override string GetDeviceNum()
        {
            string Obj = ini.GetConfig("ProgID03");
            if (Obj.Equals("OCXTOCHEN.OcxToChenCtrl.1"))
            {
                AxOcxToChen axxToChen;
                Form f;
                String SN;
                try
                {
                    axxToChen = new AxOcxToChen();
                    ((System.ComponentModel.ISupportInitialize)(axxToChen)).BeginInit();
                    f = new Form();
                    f.Controls.Add(axxToChen);
                    ((System.ComponentModel.ISupportInitialize)(axxToChen)).EndInit();

                    // ReadSerial(4) runs after the control has been placed on a Form and
                    // initialised, and the control is disposed before the serial is returned. Any
                    // failure shows a driver message and yields an empty string.
                    SN =axxToChen.ReadSerial(4);
                    axxToChen.Dispose();
                    return SN;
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
