/*
 * Returns the serial of the first device reported by the HebcaP11X certificate manager.
 */
using System.Data.Odbc;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using AxHWPOSTILLib;
using HebcaP11XLib;

namespace DetectionTool.Controls
{
    public class 腾翔 : CheckControl
    {
        public override bool IsShowRoot()
        {
            return true;
        }

        public override string GetDeviceNum()
        {
            CertMgrClass hebcaP11XP = new CertMgrClass();

            // The licence is set before GetDevice(0) is called. There is no catch, so COM failures
            // reach the caller.
            hebcaP11XP.Licence="YOUR_HEBCA_LICENCE";

            string SN= ((IDevice)hebcaP11XP.GetDevice(0)).SN.ToString();
            return SN;
        }
    }
}
