using System.IO;
using System.Security.Cryptography;

namespace TorveRex.Bizlogic.Base64Encoding.FilesEncoding
{
    /// <summary>
    /// 把 Base64 文本文件解码为二进制文件
    /// </summary>
    public class FilesBase64Decoder
    {
        private string m_SrcFile;
        private string m_DstFile;

        /// <param name="srcFile">Base64 文本文件</param>
        /// <param name="dstFile">解码后的文件</param>
        public FilesBase64Decoder(string srcFile, string dstFile)
        {
            m_SrcFile = srcFile;
            m_DstFile = dstFile;
        }

        /// <summary>
        /// 解码（忽略文本中的空白）
        /// </summary>
        public void Decode()
        {
            using (FileStream src = File.OpenRead(m_SrcFile))
            using (CryptoStream decoder = new CryptoStream(src, new FromBase64Transform(FromBase64TransformMode.IgnoreWhiteSpaces), CryptoStreamMode.Read))
            using (FileStream dst = File.Create(m_DstFile))
            {
                decoder.CopyTo(dst);
            }
        }
    }
}
