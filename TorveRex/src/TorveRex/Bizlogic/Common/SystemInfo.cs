/*
 * Gathers machine facts for the application: which word processor is installed and how recent it
 * is, the Windows name and build, MAC addresses of enabled adapters, the data-access version, and
 * a hashed inventory of files under a folder. Office detection flows from
 * GetInstallWordFilePathAndVersion through GetOfficeVersion into IsAllowEdit, AllowEditMsg,
 * GetSupportOfficePrefx and GetFilter, so all of them depend on the same version string. Other
 * methods pass on settings held by the BasicDB singleton, map its CA number to a name, or list its
 * template codes.
 */
using System;
using System.Management;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Data;
using System.Data.OleDb;
using TorveRex.Bizlogic.@global;
using static TorveRex.Bizlogic.Golobal;

namespace TorveRex.Bizlogic.Common
{
    /// <summary>
    /// 系统信息类:通过该类可以获取系统信息
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// 获取Office的版本
        /// </summary>
        /// <returns></returns>
        public static string GetOfficeVersion()
        {
            
            // Word takes priority: the WPS check runs only when no Word version code is found. Any
            // exception is logged and produces an empty string.
            try
            {
                string strVer = GetInstallWordVersion();
                if (!string.IsNullOrEmpty(strVer))
                {
                    // Builds a name from the two-digit code, so "07" becomes "Office2007" and "13"
                    // becomes "Office2013"; IsAllowEdit and GetSupportOfficePrefx compare against
                    // these exact strings.
                    return "Office20" + strVer;
                }
                else
                {
                    strVer = GetInstallWPSVersion();
                    if (!string.IsNullOrEmpty(strVer))
                    {
                        // GetInstallWPSVersion returns "Office" when it finds an installation, so
                        // the result here is "WPSOffice".
                        return "WPS" + strVer;
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Error("获取当前Office版本出错", ex);
            }
            return "";
        }

        /// <summary>
        /// Editing requires ComFunction.CanWord2PDF and a detected suite other than the 2003
        /// release; finding no suite at all also returns false.
        /// </summary>
        public static bool IsAllowEdit()
        {
            //Office版本判断
            if (!ComFunction.CanWord2PDF)
            {
                return false;
            }
            string OfficeVersion = GetOfficeVersion();
            if (string.IsNullOrEmpty(OfficeVersion) || OfficeVersion == "Office2003")
            {
                return false;
            }
            return true;
        }

        public static string AllowEditMsg()
        {
            // An empty string means the feature is allowed, so callers can simply test for
            // emptiness.
            string msg = "";
            if (!IsAllowEdit())
            {
                msg = "您的Office版本不支持此功能,请升级至Office2007或以上版本";
            }
            return msg;
        }

        /// <summary>
        /// 获取最高的版本号
        /// </summary>
        /// <returns></returns>
        public static string GetInstallWordVersion()
        {
            // Index 0 of the pair is the version code and index 1 is the WINWORD.exe path; every
            // call reads the registry again.
            string[] arr = GetInstallWordFilePathAndVersion();
            return arr[0];
        }

        /// <summary>
        /// 获取最高版本Office的路径
        /// </summary>
        /// <returns></returns>
        public static string GetInstallWordPath()
        {
            string[] arr = GetInstallWordFilePathAndVersion();
            return arr[1];
        }

        /// <summary>
        /// Probes registry keys from the newest release to the oldest and returns the first hit as
        /// {version code, full WINWORD.exe path}, or two empty strings if nothing matches. A
        /// candidate counts only if Path with "WINWORD.exe" appended exists on disk. The name is
        /// appended without a separator, so the stored Path must end with a backslash.
        /// </summary>
        public static string[] GetInstallWordFilePathAndVersion()
        {
            RegistryKey lm = Registry.LocalMachine;
            // For each release the current-user key is tried first. The machine key under
            // Wow6432Node is read only when the current-user key is absent, not when it exists but
            // its file check fails.
            RegistryKey keyWordFile = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\16.0\Word");
            if (keyWordFile != null)
            {
                if (File.Exists(keyWordFile.GetValue("Path") == null ? "" : keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe"))
                {
                    // Both the 16.0 and the 15.0 probes report the code "13", which
                    // GetOfficeVersion turns into "Office2013".
                    return new string[2] { "13", keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe" };
                }
            }
            else
            {
                keyWordFile = lm.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Office\16.0\Word\InstallRoot\");
                if (keyWordFile != null)
                {
                    if (File.Exists(keyWordFile.GetValue("Path") == null ? "" : keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe"))
                    {
                        return new string[2] { "13", keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe" };
                    }
                }
            }

            keyWordFile = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\15.0\Word");
            if (keyWordFile != null)
            {
                if (File.Exists(keyWordFile.GetValue("Path") == null ? "" : keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe"))
                {
                    return new string[2] { "13", keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe" };
                }
                
            }
            else
            {
                keyWordFile = lm.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Office\15.0\Word\InstallRoot\");
                if (keyWordFile != null)
                {
                    if (File.Exists(keyWordFile.GetValue("Path") == null ? "" : keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe"))
                    {
                        return new string[2] { "13", keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe" };
                    }
                }
            }

            // From 14.0 down only the machine InstallRoot key is read, and 14.0, 12.0 and 11.0 map
            // to "10", "07" and "03".
            keyWordFile = lm.OpenSubKey(@"SOFTWARE\Microsoft\Office\14.0\Word\InstallRoot\");
            if (keyWordFile != null)
            {
                if (File.Exists(keyWordFile.GetValue("Path") == null ? "" : keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe"))
                {
                    return new string[2] { "10", keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe" };
                }
            }

            keyWordFile = lm.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\Word\InstallRoot\");
            if (keyWordFile != null)
            {
                if (File.Exists(keyWordFile.GetValue("Path") == null ? "" : keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe"))
                {
                    return new string[2] { "07", keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe" };
                }
            }

            keyWordFile = lm.OpenSubKey(@"SOFTWARE\Microsoft\Office\11.0\Word\InstallRoot\");
            if (keyWordFile != null)
            {
                if (File.Exists(keyWordFile.GetValue("Path") == null ? "" : keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe"))
                {
                    return new string[2] { "03", keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe" };
                }
            }

            // The last resort is the App Paths entry. The version defaults to "10" and is
            // otherwise taken from the last folder of Path with "office" removed: "...\Office15\"
            // trims to "Office15", then "15", then maps to "13". A folder name outside the switch
            // is returned as derived, and any parsing exception keeps the default.
            keyWordFile = lm.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe\");
            if (keyWordFile != null)
            {
                if (File.Exists(keyWordFile.GetValue("Path") == null ? "" : keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe"))
                {
                    string version = "10";
                    try
                    {
                        string valuePath = keyWordFile.GetValue("Path").ToString();
                        string valueTrim = valuePath.TrimEnd(new char[] { '\\' });
                        version = valueTrim.Substring(valueTrim.LastIndexOf("\\") + 1).ToLower().Replace("office", "");
                        switch (version)
                        {
                            case "16":
                                version = "16";
                                break;
                            case "15":
                                version = "13";
                                break;
                            case "14":
                                version = "10";
                                break;
                            case "12":
                                version = "07";
                                break;
                            case "11":
                                version = "03";
                                break;
                        }

                    }
                    catch
                    {

                    }



                    return new string[2] { version, keyWordFile.GetValue("Path").ToString() + @"WINWORD.exe" };
                }
            }

            return new string[2] { "", "" };
        }

        /// <summary>
        /// 获取WPS安装版本
        /// </summary>
        /// <returns></returns>
        public static string GetInstallWPSVersion()
        {
            // Checks the machine hive, then the current-user hive. A key counts only if it has at
            // least one subkey, so a missing or empty key in both places returns "".
            RegistryKey lm = Registry.LocalMachine;
            RegistryKey keyWps = lm.OpenSubKey(@"SOFTWARE\Kingsoft\Office\6.0\common\");

            if (keyWps == null || keyWps.SubKeyCount == 0)
            {
                keyWps = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Kingsoft\Office\6.0\common\");
            }

            if (keyWps == null || keyWps.SubKeyCount == 0)
            {
                return "";
            }
            else
            {
                return "Office";
            }

        }


        /// <summary>
        /// 根据Office版本获取支持的文件类型
        /// </summary>
        /// <returns></returns>
        public static string GetSupportOfficePrefx()
        {
            // Uses the same gating as IsAllowEdit. Only the listed Office names or any WPS name
            // produce the Word and Excel pattern list; everything else gets an empty string.
            if (!ComFunction.CanWord2PDF)
            {
                return "";
            }

            string OfficeVersion = GetOfficeVersion();
            if (string.IsNullOrEmpty(OfficeVersion) || OfficeVersion == "Office2003")
            {
                return "";
            }
            else if (OfficeVersion == "Office2010" || OfficeVersion == "Office2007" || OfficeVersion == "Office2013" || OfficeVersion == "Office2016")
            {
                // "Office2016" can only arrive through the App Paths branch, because the 16.0
                // probes report "13".
                return "*.doc;*.docx;*.xls;*.xlsx;";
            }
            else if (OfficeVersion.StartsWith("WPS"))
            {
                return "*.doc;*.docx;*.xls;*.xlsx;";
            }

            return "";
        }

        /// <summary>
        /// 根据Office版本获取文件过滤
        /// </summary>
        /// <param name="otherFilter"></param>
        /// <returns></returns>
        public static string GetFilter(string otherFilter)
        {
            // Combines the supported patterns with otherFilter into a file-dialog filter. With
            // Office2010 and "*.pdf" it returns
            // "支持文件类型(*.doc,*.docx,*.xls,*.xlsx,*.pdf)|*.doc;*.docx;*.xls;*.xlsx;*.pdf". When
            // nothing is supported, only otherFilter remains.
            string Filter = GetSupportOfficePrefx() + otherFilter;
            return "支持文件类型(" + Filter.Replace(";", ",") + ")|" + Filter;
        }


        /// <summary>
        /// word是否支持保存为pdf，office2003皆不支持
        /// </summary>
        /// <returns></returns>
        public static bool IsWordSaveAsPdf()
        {
            // Unlike IsAllowEdit, this ignores CanWord2PDF and WPS and looks only at the Word
            // code; "03" or no code means false.
            string version = GetInstallWordVersion();
            if (string.IsNullOrEmpty(version) || version == "03")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断当前Access数据库是否已经注册
        /// </summary>
        /// <param name="TestAccess"></param>
        /// <param name="passWord"></param>
        /// <returns></returns>
        public static bool IsRegedAccdb(string TestAccess, string passWord)
        {
            // The provider's class key must be registered; without it the method returns false
            // without trying to open the file.
            RegistryKey lm = Registry.LocalMachine;
            RegistryKey keyWps = lm.OpenSubKey(@"SOFTWARE\Classes\Microsoft.ACE.OLEDB.12.0\");

            if (keyWps != null)
            {
                OleDbConnection aConnection = null;
                try
                {
                    // Opening the database with this provider and password is the test itself, and
                    // a successful Open leads to true.
                    string connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source="
                         + TestAccess + ";Jet OLEDB:Database Password=" + passWord + ";";

                    aConnection = new OleDbConnection();
                    aConnection.ConnectionString = connectionString;
                    aConnection.Open();
                }
                catch (System.InvalidOperationException)
                {
                    // Only InvalidOperationException becomes false. Any other exception from Open
                    // reaches the caller after finally closes the connection.
                    return false;
                }
                finally
                {
                    if (aConnection != null)
                    {
                        aConnection.Close();
                    }
                    
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 当前软件使用的CA类型
        /// </summary>
        /// <returns></returns>
        public static string GetCAType()
        {
            // Maps Bid_CAType values 1, 2 and 3 to fixed names; any other number is returned as
            // its decimal text, so 5 gives "5".
            BasicDB db = BasicDB.Instance;
            string CAType = "";
            switch (db.Bid_CAType)
            {
                case 1:
                    CAType = "LNCA";
                    break;
                case 2:
                    CAType = "CFCA";
                    break;
                case 3:
                    CAType = "JSCA";
                    break;
                default:
                    CAType = db.Bid_CAType.ToString();
                    break;
            }
            return CAType;
        }


        //获取当前软件使用的文件服务地址
        public static string GetTBFileServiceUrl()
        {
            // This and the next two getters return the values currently stored on the BasicDB
            // singleton, with no checks.
            return BasicDB.Instance.WebServiceIP;
        }

        //获取当前软件使用的会员系统地址
        public static string GetTBHySystemUrl()
        {
            return BasicDB.Instance.HuiYuanIP;
        }

        public static string GetTBZhiLiaoUrl()
        {
            return BasicDB.Instance.ShowZhiLiaoIP;
        }


        #region 系统信息获取
        /// <summary>
        /// 获取当前系统名称
        /// </summary>
        /// <returns></returns>
        public static string GetProductName()
        {
            string sysName = "";
            string sysVersion = "";
            try
            {
                RegistryKey rear = null;
                // The result has the form "ProductName(CurrentBuild)". A missing key or value
                // throws inside the try and is rethrown, so nothing is returned.
                rear = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion");
                sysName = rear.GetValue("ProductName").ToString();
                sysVersion = rear.GetValue("CurrentBuild").ToString();
            }
            catch (Exception e)
            {
                sysName = "";
                throw e;
            }
            return sysName + "(" + sysVersion + ")";
        }

        /// <summary>
        /// 获取当前系统的MAC地址
        /// </summary>
        /// <returns></returns>
        public static string GetMac()
        {
            string Mac = string.Empty;
            try
            {
                // Queries WMI for adapter configurations and keeps only the IP-enabled ones. Each
                // MAC is followed by three spaces, so two adapters give "A   B   " with a trailing
                // separator. Errors are rethrown.
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        Mac = Mac + mo["MacAddress"].ToString() + "   ";
                    }
                }
            }
            catch (Exception e)
            {
                Mac = "";
                throw e;
            }

            return Mac;
        }

        /// <summary>
        /// 获取当前目录下的文件组件
        /// </summary>
        /// <returns></returns>
        public static string GetComponent(string dllPath, string[] ExpPath)
        {
            DirectoryInfo dir = new DirectoryInfo(dllPath);
            if (dir == null)
            {
                return "";
            }
            // Lists every file under dllPath recursively; a file is skipped when its relative path
            // contains any ExpPath entry as a substring.
            string[] dirs1 = System.IO.Directory.GetFiles(dllPath, "*.*", System.IO.SearchOption.AllDirectories);
            string ss = "";
            ss = "";
            foreach (string sDir in dirs1)
            {
                // The relative path is everything after dllPath's length, so it keeps a leading
                // separator when dllPath has no trailing one.
                string file = sDir.Substring(dllPath.Length);
                bool isExp = false;
                foreach (string str in ExpPath)
                {
                    if (file.Contains(str))
                    {
                        isExp = true;
                        break;
                    }
                }

                // Each kept file adds one line of the form relative path, then the file version in
                // parentheses for .dll files, a colon, the SHA-1 digest and CRLF. A file that
                // cannot be hashed gets a single space in place of the digest.
                if (isExp == false)
                {
                    ss += file;
                    if (file.ToLower().EndsWith(".dll"))
                    {

                        ss += "(" + FileVersionInfo.GetVersionInfo(sDir).FileVersion + ")";
                    }
                    ss += ":";
                    try
                    {
                        ss += FileOpi.HashFile(sDir);
                    }
                    catch
                    {
                        ss += " ";
                    }

                    ss += "\r\n";
                }

            }

            // An MD5 of the whole listing goes on the first line, so any change in names, versions
            // or file contents changes this summary value.
            string guid = ComFunction.GetMD5(ss);
            ss = "所有文件的md5:" + guid + "\r\n" + ss;
            GC.Collect();
            return ss;
        }

        public static string GetMDAC()
        {
            RegistryKey rear;
            string MDAC = "";
            try
            {
                rear = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\DataAccess");
                // A missing key or value is caught and reported as an empty string rather than
                // thrown.
                MDAC = rear.GetValue("Version").ToString();
            }
            catch
            {
                MDAC = "";
            }
            return MDAC;
        }

        /// <summary>
        /// 当前使用的模板
        /// </summary>
        /// <returns></returns>
        public static string GetUseTemplateCode()
        {
            // Starts as null, so an empty view returns null rather than ""; each row adds its
            // FBCode value and a line break.
            string useCode = null;
            DataView dv = BasicDB.Instance.OpenFBList();
            foreach (DataRowView dr in dv)
            {
                useCode += dr["FBCode"] + "\r\n";
            }
            return useCode;
        }

        #endregion

    }
}
