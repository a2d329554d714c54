using System;
using System.IO;

namespace DetectionTool.Bizlogic
{
    /// <summary>
    /// 检测工具的配置：读取程序目录下的 DetectionTool.ini（键=值，忽略节名和 ; 开头的注释）
    /// </summary>
    public class Ini
    {
        public const string FileName = "DetectionTool.ini";

        /// <summary>
        /// 读取配置项，没有时返回空字符串
        /// </summary>
        public string GetConfig(string key)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
            if (!File.Exists(path))
            {
                return "";
            }
            foreach (string line in File.ReadAllLines(path))
            {
                int index = line.IndexOf('=');
                if (index > 0 && !line.TrimStart().StartsWith(";") && line.Substring(0, index).Trim() == key)
                {
                    return line.Substring(index + 1).Trim();
                }
            }
            return "";
        }
    }
}
