/*
 * Reads the key serial number from the HWPostil ActiveX control by asking for
 * GET_KEY_SERIALNUMBER, only when ProgID03 is HWPOSTIL.HWPostilCtrl.1.
 */
using System;

using System.Data.Odbc;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using AxHWPOSTILLib;


namespace DetectionTool.Controls
{
    public class 点聚 : CheckControl
    {

        public override bool IsShowRoot()
        {
            return true;
        }

        public override string GetDeviceNum()
        {
            string Obj = ini.GetConfig("ProgID03");
            if (Obj.Equals("HWPOSTIL.HWPostilCtrl.1"))
            {
                AxHWPostil axHW;
                Form f;
                String SN;
                try
                {
                    axHW = new AxHWPostil();
                    ((System.ComponentModel.ISupportInitialize)(axHW)).BeginInit();
                    // The control is hosted on an unshown Form between BeginInit and EndInit so it
                    // is set up before GetValue is called. Failures show a driver message and
                    // return an empty string.
                    f = new Form();
                    f.Controls.Add(axHW);
                    ((System.ComponentModel.ISupportInitialize)(axHW)).EndInit();

                    SN = axHW.GetValue("GET_KEY_SERIALNUMBER");
                    axHW.Dispose();
                    return SN;
                }
                catch (Exception)
                {
                    MessageBox.Show("未安装驱动或者驱动有异常!");
                }
            }
            return "";
        }
    }
}
