/*
 * Builds unique temporary file names and paths, and formats a timestamp as text.
 * GetUniqueTempFilePath picks a folder and joins it with a name from GetUniqueTempFileName, which
 * is the prefix, a dash, a GUID and the extension.
 */
using System;
using System.IO;
using System.Threading;

namespace TorveRex.Bizlogic
{
    /// <summary>
    ///     常用功能类
    /// </summary>
    public abstract class Tools
    {
        /// <summary>
        /// 获取唯一的临时文件名
        /// </summary>
        public static string GetUniqueTempFilePath(string beginWith, string fileExtension)
        {
            string tmpDir = Path.GetTempPath();
            // Outside an ASP.NET request, the system temp directory is used.
            if (System.Web.HttpContext.Current != null)  //web环境
            {
                // The folder is mapped to a physical path under the web application root, and is
                // created if it is missing.
                string webTempFilesPath = System.Web.HttpContext.Current.Server.MapPath(System.Web.HttpContext.Current.Request.ApplicationPath + @"\AttachStorage\TbFiles\");
                // check if directory exist
                if(!Directory.Exists(webTempFilesPath))
                {
                    Directory.CreateDirectory(webTempFilesPath);
                }

                tmpDir = webTempFilesPath;
            }

            Thread.Sleep(1);
            return Path.Combine(tmpDir, GetUniqueTempFileName(beginWith, fileExtension));
        }
        /// <summary>
        /// 获取随机生成的文件名
        /// </summary>
        /// <param name="beginWith">文件名头部</param>
        /// <param name="fileExtension">文件扩展名</param>
        public static string GetUniqueTempFileName(string beginWith, string fileExtension)
        {
            Thread.Sleep(1);
            // Removing the dashes leaves 32 hex digits. The extension is appended as given, so it
            // must include its dot: ("rpt", ".xlsx") gives "rpt-<32 hex>.xlsx".
            string fileName = Guid.NewGuid().ToString().Replace("-", "");
            return beginWith + "-" + fileName + fileExtension;
        }
        /// <summary>
        /// 获取时间字符串
        /// </summary>
        public static string GetDateString(DateTime d)
        {
            // The parts are not zero-padded, so 5 and 05 both appear as "5".
            return d.Year + @"_" + d.Month + @"_" + d.Day + @"_" + d.Hour + @"_" + d.Minute + @"_" + d.Second + @"_" + d.Millisecond;
        }
    }
}
