/*
 * Uses the base checks; reports no device number and always shows root certificates.
 */
using System.Data.Odbc;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

namespace DetectionTool.Controls
{
    public class 安证通_贵州 : CheckControl
    {
        public override bool IsShowRoot()
        {
            return true;
        }

        public override string GetDeviceNum()
        {
            return "";
        }
    }
}
