using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace TorveRex.Bizlogic.Common
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public static class ComFunction
    {
        /// <summary>
        /// 是否启用 Word 转 PDF（程序配置 CanWord2PDF 为 1 时启用）
        /// </summary>
        public static bool CanWord2PDF
        {
            get { return ConfigurationManager.AppSettings["CanWord2PDF"] == "1"; }
        }

        /// <summary>
        /// 字符串（UTF-8）的 MD5，大写十六进制
        /// </summary>
        public static string GetMD5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] result = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
                return BitConverter.ToString(result).Replace("-", "");
            }
        }
    }
}
