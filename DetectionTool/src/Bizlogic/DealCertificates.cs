/*
 * Calls a native routine that clears certificates and turns any failure into a shown message plus
 * an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DetectionTool.Bizlogic
{
    public class DealCertificates
    {
        public static DealCertificates Instance
        {
            get
            {
                m_Instance = new DealCertificates();
                return DealCertificates.m_Instance;
            }
        }
        
        private static DealCertificates m_Instance=null;

         // 清除证书
        [DllImport("DelCertificates.dll")]
        public static extern bool deleteReg();

        /// <summary>
        /// 清除证书
        /// </summary>
        public static void delCertificates() 
        {
            try
            {
                // A false return is turned into an exception so the catch below handles it like a
                // load or call failure, such as DelCertificates.dll not being found.
                if (!deleteReg())
                {
                    throw new Exception("deleteReg 未能删除证书");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                throw new Exception("清除IE证书失败" + e.Message);
            }
        }
    }
}
