using System;
using Microsoft.Win32;

namespace DetectionTool.Bizlogic
{
    /// <summary>
    /// 查询 COM 控件的注册信息（注册表 HKEY_CLASSES_ROOT）
    /// </summary>
    public static class CLSID
    {
        /// <summary>
        /// 由 ProgID 取 CLSID；未注册时 clsid 为全零，返回 CO_E_CLASSSTRING
        /// </summary>
        public static int CLSIDFromProgID(string progId, out Guid clsid)
        {
            clsid = Guid.Empty;
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(progId + @"\CLSID");
            if (key == null)
            {
                return unchecked((int)0x800401F3);
            }
            object value = key.GetValue("");
            key.Close();
            if (value == null || !Guid.TryParse(value.ToString(), out clsid))
            {
                return unchecked((int)0x800401F3);
            }
            return 0;
        }

        /// <summary>
        /// 取 CLSID 注册的控件文件（InprocServer32）的版本，未注册时返回空字符串
        /// </summary>
        public static string GetVersion(string clsid)
        {
            if (!Sys.IsRegistered(clsid))
            {
                return "";
            }
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(String.Format(@"CLSID\{{{0}}}\InprocServer32", clsid));
            if (key == null)
            {
                return "";
            }
            object file = key.GetValue("");
            key.Close();
            return file == null ? "" : Sys.GetFileVersion(file.ToString());
        }
    }
}
