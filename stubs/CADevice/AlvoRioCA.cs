// 替身：代替 CA 客户端 AlvoRioCA（原为对 CA 厂商接口的封装，读写投标人的 USB key）。
// 这里用 SoftKey 的软件 key 真实地加密、解密、签名、验签并给出有效期；未插 key 时各调用失败。
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CADevice;

namespace DetectionTool.Bizlogic
{
    public static class AlvoRioCA
    {
        /// <summary>
        /// 初始化 CA 接口：有 key 时返回 1
        /// </summary>
        public static int CAInit(int CAType)
        {
            return SoftKey.Load() != null ? 1 : 0;
        }

        /// <summary>
        /// 初始化证书：key 中有带私钥的证书时返回 1
        /// </summary>
        public static int EpCertInit(int index, string certName, string password)
        {
            X509Certificate2 cert = SoftKey.Load();
            return cert != null && cert.HasPrivateKey ? 1 : 0;
        }

        /// <summary>
        /// 用证书公钥加密（certContext 为空时用 key 自己的证书），返回 Base64 密文，失败返回空
        /// </summary>
        public static string GetEncryptSK(string data, string certContext)
        {
            X509Certificate2 cert = string.IsNullOrEmpty(certContext) ? SoftKey.Load() : new X509Certificate2(Convert.FromBase64String(certContext));
            if (cert == null)
            {
                return "";
            }
            byte[] cipher = cert.GetRSAPublicKey().Encrypt(Encoding.UTF8.GetBytes(data), RSAEncryptionPadding.Pkcs1);
            return Convert.ToBase64String(cipher);
        }

        /// <summary>
        /// 用 key 的私钥解密，失败返回空
        /// </summary>
        public static string GetDecryptSK(string cipher)
        {
            X509Certificate2 cert = SoftKey.Load();
            if (cert == null || string.IsNullOrEmpty(cipher))
            {
                return "";
            }
            try
            {
                return Encoding.UTF8.GetString(cert.GetRSAPrivateKey().Decrypt(Convert.FromBase64String(cipher), RSAEncryptionPadding.Pkcs1));
            }
            catch (CryptographicException)
            {
                return "";
            }
        }

        /// <summary>
        /// 用 key 的私钥签名（SHA1），返回 Base64 签名，失败返回空
        /// </summary>
        public static string EpSignData(string data, int type)
        {
            X509Certificate2 cert = SoftKey.Load();
            if (cert == null)
            {
                return "";
            }
            byte[] sign = cert.GetRSAPrivateKey().SignData(Encoding.UTF8.GetBytes(data), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            return Convert.ToBase64String(sign);
        }

        /// <summary>
        /// 用证书验证签名：通过返回 "1"，否则返回 "0"
        /// </summary>
        public static string EpDataVerify(string data, string certContext, string signData, int type, string reserve, int flag1, int flag2)
        {
            if (string.IsNullOrEmpty(certContext) || string.IsNullOrEmpty(signData))
            {
                return "0";
            }
            X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(certContext));
            bool ok = cert.GetRSAPublicKey().VerifyData(Encoding.UTF8.GetBytes(data), Convert.FromBase64String(signData), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            return ok ? "1" : "0";
        }

        /// <summary>
        /// key 中证书的内容（Base64 的 DER），未插 key 时为空
        /// </summary>
        public static string GetCertConext()
        {
            X509Certificate2 cert = SoftKey.Load();
            return cert == null ? "" : Convert.ToBase64String(cert.RawData);
        }

        /// <summary>
        /// key 中证书的有效期截止日，未插 key 时为空
        /// </summary>
        public static string GetCertValidDate()
        {
            X509Certificate2 cert = SoftKey.Load();
            return cert == null ? "" : cert.NotAfter.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
