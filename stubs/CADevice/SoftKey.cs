// 替身：代替投标人的 USB key。key 是一个含私钥的证书文件（PKCS#12，无口令），路径由 exe 配置的
// appSettings「CAKeyFile」给出（相对程序目录）；文件不存在即“未插 key”。
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace CADevice
{
    internal static class SoftKey
    {
        /// <summary>
        /// 读取 key 中的证书，未插 key 时返回 null
        /// </summary>
        public static X509Certificate2 Load()
        {
            string file = ConfigurationManager.AppSettings["CAKeyFile"];
            if (string.IsNullOrEmpty(file))
            {
                return null;
            }
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            if (!File.Exists(path))
            {
                return null;
            }
            return new X509Certificate2(path, "", X509KeyStorageFlags.Exportable);
        }

        /// <summary>
        /// key 的序列号（证书序列号），未插 key 时为空
        /// </summary>
        public static string SerialNumber
        {
            get
            {
                X509Certificate2 cert = Load();
                return cert == null ? "" : cert.SerialNumber;
            }
        }
    }
}
