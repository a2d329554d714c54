/*
 * Static probes of the local Windows machine: processor address width and the matching system
 * folder, the installed Word or WPS version and a file dialog filter built from it, registry
 * markers for COM providers and type libraries, OS name, MAC addresses, file versions and Windows
 * services. The Office helpers chain: GetFilter calls GetSupportOfficePrefx, which calls
 * GetOfficeVersion, which tries Word before WPS. The install and repair helpers take file names
 * relative to a Driver folder. They report errors in a message box and return false instead of
 * throwing.
 */
#define DEBUG

using System;

using System.IO;

using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using System.Management;

using Microsoft.Win32;

using DetectionTool.Controls;

using System.Data.OleDb;
using System.Windows.Forms;


namespace DetectionTool.Bizlogic
{
    public class Sys
    {
        /// <summary>
        /// Queries WMI Win32_Processor on the local machine and keeps the AddressWidth of the last
        /// processor returned. If the query fails, returns no rows (int.Parse of the empty string
        /// throws) or gives an unparsable value, the catch falls back to the pointer size of the
        /// current process: IntPtr.Size 4 gives 32, 8 gives 64. On that fallback path, a 32-bit
        /// process on 64-bit Windows reports 32.
        /// </summary>
        public static int GetSysAddressWidth()
        {
            try
            {
                string addWidth = string.Empty;
                ConnectionOptions conn = new ConnectionOptions();
                ManagementScope scope = new ManagementScope("\\\\localhost", conn);
                ObjectQuery objectquery = new ObjectQuery("select AddressWidth from Win32_Processor");
                ManagementObjectSearcher objectsearcher = new ManagementObjectSearcher(scope, objectquery);
                ManagementObjectCollection objectcollection = objectsearcher.Get();
                foreach (ManagementObject mo in objectcollection)
                {
                    addWidth = mo["AddressWidth"].ToString();
                }
                return int.Parse(addWidth);
            }
            catch
            {
                if (IntPtr.Size == 4)
                {
                    return 32;
                }
                else if (IntPtr.Size == 8)
                {
                    return 64;
                }
                else
                {
                    throw (new Exception("未知的操作系统，请联系系统管理员!"));
                }
            }
        }

        /// <summary>
        /// On a 64-bit address width the folder is %windir%\syswow64, otherwise %windir%\system32;
        /// with windir set to C:\Windows on a 64-bit machine the result is C:\Windows\syswow64.
        /// Each call runs a new WMI query through GetSysAddressWidth.
        /// </summary>
        public static string GetWinDir()
        {
            if (GetSysAddressWidth() == 64)
            {
                return Environment.GetEnvironmentVariable("windir") + @"\syswow64";
            }
            else
            {
                return Environment.GetEnvironmentVariable("windir") + @"\system32";
            }
        }


        /// <summary>
        /// 获取Office或者WPS的版本，安装了Office则返回Office+版本,否则返回WPS+版本号
        /// </summary>
        public static string GetOfficeVersion()
        {
            // Word takes priority, and WPS is consulted only when GetInstallWordVersion returns
            // empty, so a machine with both reports e.g. "Office10". The WPS result is "WPS"
            // followed by the first subkey name under the Kingsoft key.
            string retVersion = GetInstallWordVersion();
            if (!string.IsNullOrEmpty(retVersion)) return "Office" + retVersion;
            retVersion = GetInstallWPSVersion();
            if (!string.IsNullOrEmpty(retVersion)) return "WPS" + retVersion;
            return "";
        }

        /// <summary>
        /// 获取Word版本，如果没有安装，则返回空字符串
        /// </summary>
        public static string GetInstallWordVersion()
        {
            // Probes locations in a fixed order and returns the code of the first hit, so earlier
            // checks win when several versions are present. HKCU 15.0 gives "13", HKLM 14.0 "10",
            // 12.0 "07", 11.0 "03". After that, App Paths entries whose Path contains "14" give
            // "10", "15" gives "13" and "16" gives "16". These codes must match the strings
            // GetSupportOfficePrefx compares against.
            RegistryKey hkml = Registry.LocalMachine;

            //office 15
            RegistryKey InstallRootp15 = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\15.0\Word");
            if (InstallRootp15 != null)
            {
                // The Path value is joined directly to WINWORD.exe, so a folder like ...\Office15\
                // only matches when stored with its trailing backslash. A missing Path becomes
                // File.Exists(""), which is false.
                if (System.IO.File.Exists(InstallRootp15.GetValue("Path") == null ? "" : InstallRootp15.GetValue("Path").ToString() + "WINWORD.exe"))
                {
                    return "13";
                }
            }


            //office2010
            RegistryKey OfficeInstall07p14 = hkml.OpenSubKey(@"SOFTWARE\Microsoft\Office\14.0\Word\InstallRoot\");
            if (OfficeInstall07p14 != null)
            {
                if (System.IO.File.Exists(OfficeInstall07p14.GetValue("Path") == null ? "" : OfficeInstall07p14.GetValue("Path").ToString() + "WINWORD.exe"))
                {
                    return "10";
                }
            }
            //office2007
            RegistryKey OfficeInstall07 = hkml.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\Word\InstallRoot\");
            if (OfficeInstall07 != null)
            {
                if (System.IO.File.Exists(OfficeInstall07.GetValue("Path") == null ? "" : OfficeInstall07.GetValue("Path").ToString() + "WINWORD.exe"))
                {
                    return "07";
                }
            }
            //office2003
            RegistryKey OfficeInstall = hkml.OpenSubKey(@"SOFTWARE\Microsoft\Office\11.0\Word\InstallRoot\");
            if (OfficeInstall != null)
            {
                if (System.IO.File.Exists(OfficeInstall.GetValue("Path") == null ? "" : OfficeInstall.GetValue("Path").ToString() + "WINWORD.exe"))
                {
                    return "03";
                }
            }
            RegistryKey InstallOfficePathp14 = hkml.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe\");
            if (InstallOfficePathp14 != null)
            {
                // The Contains test runs only after File.Exists succeeded, which already proves
                // Path is not null; the digits are matched anywhere in the folder path.
                if (System.IO.File.Exists(InstallOfficePathp14.GetValue("Path") == null ? "" : InstallOfficePathp14.GetValue("Path").ToString() + "WINWORD.exe") && InstallOfficePathp14.GetValue("Path").ToString().Contains("14"))
                {
                    return "10";
                }
            }
            RegistryKey InstallOfficePathwin64p15 = hkml.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe");
            if (InstallOfficePathwin64p15 != null)
            {
                if (System.IO.File.Exists(InstallOfficePathwin64p15.GetValue("Path") == null ? "" : InstallOfficePathwin64p15.GetValue("Path").ToString() + "WINWORD.exe") && InstallOfficePathwin64p15.GetValue("Path").ToString().Contains("15"))
                {
                    return "13";
                }
            }
            // Same key as the previous check with a different digit, so a path containing both
            // "15" and "16" yields "13".
            RegistryKey InstallOfficePathwin64p16 = hkml.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe");
            if (InstallOfficePathwin64p16 != null)
            {
                if (System.IO.File.Exists(InstallOfficePathwin64p16.GetValue("Path") == null ? "" : InstallOfficePathwin64p16.GetValue("Path").ToString() + "WINWORD.exe") && InstallOfficePathwin64p16.GetValue("Path").ToString().Contains("16"))
                {
                    return "16";
                }
            }
            return "";
        }
        
        /// <summary>
        /// 获取WPS注册信息，成功返回版本号，否则返回空字符串
        /// </summary>
        public static string GetInstallWPSVersion()
        {
            RegistryKey hkml = Registry.LocalMachine;
            RegistryKey WPSInstallKey = hkml.OpenSubKey(@"SOFTWARE\Kingsoft\Office\");
            // A missing Kingsoft key or one with no subkeys means WPS is treated as absent;
            // otherwise the first name from GetSubKeyNames is used as the version text.
            if (WPSInstallKey == null || WPSInstallKey.SubKeyCount == 0) return "";            
            return WPSInstallKey.GetSubKeyNames()[0];            
        }

        /// <summary>
        /// 获取支持Office后缀名前缀
        /// </summary>
        public static string GetSupportOfficePrefx()
        {
            // Every returned pattern list ends in a semicolon so more patterns can be appended.
            // "Office03" gives "*.doc;*.xls;*.mpp;". Codes 07, 10, 13 and 16 add docx and xlsx.
            // Any WPS version gets the Word and Excel patterns without mpp, and an unrecognised
            // code gives an empty string.
            string OfficeVersion = GetOfficeVersion();
            if (string.IsNullOrEmpty(OfficeVersion)) return "";
            else if (OfficeVersion == "Office10" ||
                       OfficeVersion == "Office07" || OfficeVersion == "Office13" || OfficeVersion == "Office16")
                return "*.doc;*.docx;*.xls;*.xlsx;*.mpp;";
            else if (OfficeVersion == "Office03")
                return "*.doc;*.xls;*.mpp;";
            else if (OfficeVersion.StartsWith("WPS"))
                return "*.doc;*.docx;*.xls;*.xlsx;";
            else
                return "";
        }

        /// <summary>
        ///获取文本选择 
        /// </summary>
        public static string GetFilter(string otherFilter)
        {
            // With Office10 and otherFilter "*.pdf;" the result is
            // "支持文件类型(*.doc,*.docx,*.xls,*.xlsx,*.mpp,*.pdf,)|*.doc;*.docx;*.xls;*.xlsx;*.mpp;*.pdf;".
            // The description shows commas and the pattern part keeps semicolons. otherFilter is
            // appended as is, so it should use the same semicolon form.
            string prefix = GetSupportOfficePrefx() + otherFilter;
            return "支持文件类型(" + prefix.Replace(";", ",") + ")|" + prefix;
        }

        /// <summary>
        /// Returns true when a Word 12.0 or 14.0 install, or the App Paths entry for Winword.exe,
        /// is found together with the installer component key checked for it. The App Paths branch
        /// reuses the 14.0 component key and does not look at the version in the path.
        /// </summary>
        public static bool IsWordSaveAsPdf()
        {
            RegistryKey hkml = Registry.LocalMachine;

            RegistryKey OfficeInstall = hkml.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\Word\InstallRoot\");
            RegistryKey WebValue;
            if (OfficeInstall != null)
            {
                if (System.IO.File.Exists(OfficeInstall.GetValue("Path") == null ? "" : OfficeInstall.GetValue("Path").ToString() + "WINWORD.exe"))
                {
                    WebValue = hkml.OpenSubKey(@"SOFTWARE\Classes\Installer\Components\12B306B24E250DD428FC7016B6FB4BD8\");
                    if (WebValue != null)
                    {
                        return true;
                    }
                }
            }

            RegistryKey OfficeInstallp14 = hkml.OpenSubKey(@"SOFTWARE\Microsoft\Office\14.0\Word\InstallRoot\");
            if (OfficeInstallp14 != null)
            {
                if (System.IO.File.Exists(OfficeInstallp14.GetValue("Path") == null ? "" : OfficeInstallp14.GetValue("Path").ToString() + "WINWORD.exe"))
                {
                    WebValue = hkml.OpenSubKey(@"SOFTWARE\Classes\Installer\Components\3BB9B602DA94A8B4EA420BA5A73596C5\");
                    if (WebValue != null)
                    {
                        return true;
                    }
                }
            }            
            RegistryKey InstallOfficePathp14 = hkml.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe\");
            if (InstallOfficePathp14 != null)
            {
                if (System.IO.File.Exists(InstallOfficePathp14.GetValue("Path") == null ? "" : InstallOfficePathp14.GetValue("Path").ToString() + "WINWORD.exe"))
                {
                    WebValue = hkml.OpenSubKey(@"SOFTWARE\Classes\Installer\Components\3BB9B602DA94A8B4EA420BA5A73596C5\");
                    if (WebValue != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool IsRegedAccdb()
        {
            RegistryKey hkml = Registry.LocalMachine;
            // Only the existence of the Microsoft.ACE.OLEDB.12.0 class key under HKLM is tested;
            // the provider itself is not loaded.
            RegistryKey RegValue = hkml.OpenSubKey(@"SOFTWARE\Classes\Microsoft.ACE.OLEDB.12.0\");

            if (RegValue != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool IsSoapSDK()
        {
            RegistryKey hkml = Registry.LocalMachine;
            // True only when this type library key opens under HKLM; nothing inside the key is
            // read.
            RegistryKey RegValue = hkml.OpenSubKey(@"SOFTWARE\\Classes\\TypeLib\\{91147A58-DFE4-47C0-8E76-987FC1A6001B}");

            if (RegValue != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool IsXccedZip()
        {
            RegistryKey hkml = Registry.LocalMachine;
            // Same existence-only test as IsSoapSDK, for a different type library.
            RegistryKey RegValue = hkml.OpenSubKey(@"SOFTWARE\\Classes\\TypeLib\\{DB797681-40E0-11D2-9BD5-0060082AE372}");

            if (RegValue != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool IsOfficePatch()
        {
            RegistryKey hkml = Registry.LocalMachine;
            // The key's default value is the type library file path. That file's version is
            // compared component by component with 14.0.6106.5005, so 14.0.6106.5004 gives false
            // and 14.0.7015.1000 gives true. A missing file makes GetFileVersion return an empty
            // string, which also gives false.
            RegistryKey RegValue = hkml.OpenSubKey(@"SOFTWARE\\Classes\\TypeLib\\{2DF8D04C-5BFA-101B-BDE5-00AA0044DE52}\\2.5\\0\\win32");

            if (RegValue != null)
            {
                if (string.IsNullOrEmpty(RegValue.GetValue("").ToString())) return false;
                string fileVersion = Sys.GetFileVersion(RegValue.GetValue("").ToString());
                if (string.IsNullOrEmpty(fileVersion) || new Version(fileVersion) < new Version("14.0.6106.5005")) return false;
                return true;
            }
            else
            {
                return false;
            }
        }

        public static string GetProductName()
        {
            RegistryKey hkml;

            string strResult = "";
            string CurrentBuild = "";
            try
            {
                // A missing key or value raises an exception that is rethrown to the caller. On
                // success the result is the product name followed by the build in parentheses,
                // e.g. "Windows 10 Pro(19045)".
                hkml = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion");
                strResult = hkml.GetValue("ProductName").ToString();
                CurrentBuild = hkml.GetValue("CurrentBuild").ToString();


            }
            catch (Exception e)
            {
                strResult = "";
                throw e;
            }
            return strResult + "(" + CurrentBuild + ")";
        }

        public static string GetMac()
        {
            string mac = string.Empty;
            try
            {
                // Keeps only IP-enabled adapter configurations. Each MAC is followed by three
                // spaces, so one adapter yields "00:11:22:33:44:55   " with trailing spaces and
                // none yields an empty string. Exceptions go to the caller.
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if ((bool)mo["IPEnabled"])
                    {
                        mac = mac + mo["MacAddress"].ToString() + "   ";
                    }
                }

            }
            catch (Exception e)
            {
                mac = "";
                throw e;

            }
            return mac;
        }

        public static string GetMDAC()
        {
            RegistryKey hkml;

            string MDAC = "";
            try
            {
                // Unlike GetProductName, a missing DataAccess key or Version value is swallowed
                // and reported as an empty string.
                hkml = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\DataAccess");
                MDAC = hkml.GetValue("Version").ToString();
            }
            catch
            {
                MDAC = "";
            }
            return MDAC;
        }


        public static string GetFileVersion(string FileName)
        {
            if (!File.Exists(FileName)) return "";
            FileVersionInfo fv = FileVersionInfo.GetVersionInfo(FileName);
            string strVersion = string.Format("{0}.{1}.{2}.{3}", fv.FileMajorPart, fv.FileMinorPart, fv.FileBuildPart, fv.FilePrivatePart);
            return strVersion;
        }


         /// <summary>
        /// 判断系统某一服务是否启动
        /// </summary>
        /// <param name="serviceName">指定查询系统服务名称</param>
        /// <returns>true:服务启动/false:服务未启动</returns>
        public static bool IsServiceStart(string serviceName)
        {
            ServiceController sc = new ServiceController(serviceName);
            bool bStart = false;
            try
            {
                // Any status other than Stopped counts as started, including StartPending and
                // Paused. A failure reading Status, such as an unknown service name, is rethrown
                // as a new Exception carrying only the original message.
                if (!(sc.Status.Equals(ServiceControllerStatus.Stopped)))
                {
                    bStart = true;
                }
                return bStart;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        
        /// <summary>
        /// 启动某一系统服务
        /// </summary>
        /// <param name="serviceName">系统服务名称</param>
        /// <returns>true:启动成功/false:启动失败</returns>
        public static bool StartService(string serviceName)
        {

            bool isok = true;
            if (ServiceIsExisted(serviceName))
            {
                ServiceController sc = new ServiceController(serviceName);
                // Start is issued only when the service is neither Running nor StartPending.
                if (sc.Status != ServiceControllerStatus.Running && sc.Status != ServiceControllerStatus.StartPending)
                    sc.Start();

                // Each pass refreshes the status, sleeps one second and then checks for Running,
                // so the calling thread can block for about a minute. isok turns false only when
                // the 60th pass still finds the service not running.
                for (int i = 0; i < 60; i++)
                {
                    sc.Refresh();
                    Thread.Sleep(1000);
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        break;
                    }
                    if (i == 59) isok = false;
                }

            }

            return isok;
        }

        /// <summary>
        /// 检查操作系统服务中是否存在指定服务
        /// </summary>
        /// <param name="serviceName">系统服务名称</param>
        /// <returns>true:存在/false:不存在</returns>
        public static bool ServiceIsExisted(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController sc in services)
            {
                // The comparison is case-sensitive, so the exact service key name must be passed.
                if (sc.ServiceName == serviceName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 判断指定的类型库是否被注册
        /// </summary>
        public static bool IsRegistered(string clsid)
        {
            Debug.Assert(!String.IsNullOrEmpty(clsid), "clsid 不应该为空");
            bool bReg = false;
            // The CLSID is expected without braces: "abc" becomes the key path CLSID\{abc} under
            // HKEY_CLASSES_ROOT, and only its existence is checked.
            string path = String.Format(@"CLSID\{{{0}}}", clsid);
            RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(path);
            if (registryKey != null)
            {
                bReg = true;
            }

            return bReg;
        }


    

        public static bool InstallProcess(string strName, string arguments)
        {
            try
            {
                string path = strName;

                // explorer.exe and Regsvr32.exe (exact case) are started by name and resolved from
                // the search path. Any other name is looked for in the Driver folder beside the
                // executable, then in Root-微内核框架\Driver two levels up.
                if (!strName.Equals("explorer.exe")&&!strName.Equals("Regsvr32.exe"))
                {
                    path = Application.StartupPath + "\\Driver\\" + strName;

                    if (!File.Exists(path))
                        path = Application.StartupPath + "\\..\\..\\Root-微内核框架\\Driver\\" + strName;
                }

                Process pro = Process.Start(path, arguments); //要执行的程序名称
                // Blocks until the process exits; the exit code is not examined, so true means
                // only that the process started and finished.
                pro.WaitForExit();
                return true;


                
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
                return false;
            }

        }

        public static bool RepairDllStatrup(string strName)
        {
            try
            {
                string path = Application.StartupPath + "\\Driver\\" + strName;

                //如果目录不存在，表示当前位于DEBUG目录中，切换到Root-微内核框架目录中添加
                if (!File.Exists(path))
                    path= Application.StartupPath + "\\..\\..\\Root-微内核框架\\Driver\\" + strName;
                

                // Overwrites any existing copy in the executable's folder. A missing source or
                // locked target is shown in a message box and returns false.
                File.Copy(path, Application.StartupPath + "\\" + strName, true);

                return true;

            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
                return false;
            }

        }

        public static bool RepairDllSysWinDir(string strName)
        {
            try
            {
                string path = Application.StartupPath + "\\Driver\\" + strName;

                //如果目录不存在，表示当前位于DEBUG目录中，切换到Root-微内核框架目录中添加
                if (!File.Exists(path))
                    path = Application.StartupPath + "\\..\\..\\Root-微内核框架\\Driver\\" + strName;

                // The target is the GetWinDir folder, so on 64-bit machines the file goes to
                // syswow64; writing there needs administrator rights.
                File.Copy(path, Sys.GetWinDir() + "\\" + strName, true);
               
                return true;

            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
                return false;
            }

        }
    }
}
