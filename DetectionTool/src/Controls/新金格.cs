/*
 * Gets the signing key serial number from a PDF helper ActiveX control, only when ProgID03 names
 * the iSignaturePortal control.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using AxOCXTOCHENLib;
using AxiWebPDFHelperLib;

namespace DetectionTool.Controls
{
    public class 新金格 : CheckControl
    {
        public override bool IsShowRoot()
        {
            return true;
        }

        public override string GetDeviceNum()
        {
            string Obj = ini.GetConfig("ProgID03");
            if (Obj.Equals("ISIGNATUREPORTAL.iSignaturePortalCtrl.1"))
            {
                AxPDFReaderHelper webPDFHelper;
                Form f;
                String SN;
                try
                {
                    webPDFHelper = new AxPDFReaderHelper();
                    ((System.ComponentModel.ISupportInitialize)(webPDFHelper)).BeginInit();
                    // The control is placed on a Form between BeginInit and EndInit, the same
                    // steps the designer uses, before WebGetKeySN is called; the form is never
                    // shown.
                    f = new Form();
                    f.Controls.Add(webPDFHelper);
                    ((System.ComponentModel.ISupportInitialize)(webPDFHelper)).EndInit();

                    SN = webPDFHelper.WebGetKeySN();
                    webPDFHelper.Dispose();
                    return SN;
                }
                catch (Exception )
                {
                    // A missing or faulty driver shows a message and the method returns an empty
                    // string.
                    MessageBox.Show("未安装驱动或者驱动有异常!");
                }
            }
            return "";
        }
    }
}
