using ICSharpCode.SharpZipLib.Zip;

namespace AlvorioWinLib.Common
{
    /// <summary>
    /// 压缩文件操作
    /// </summary>
    public class ZipFile
    {
        /// <summary>
        /// 解压缩文件到指定目录
        /// </summary>
        /// <param name="zipPath">压缩文件</param>
        /// <param name="destDir">解压目录</param>
        /// <param name="password">密码，没有时为空</param>
        public void UnZipFile(string zipPath, string destDir, string password)
        {
            FastZip fastZip = new FastZip();
            if (!string.IsNullOrEmpty(password))
            {
                fastZip.Password = password;
            }
            fastZip.ExtractZip(zipPath, destDir, null);
        }
    }
}
