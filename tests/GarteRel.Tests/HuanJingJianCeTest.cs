using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DetectionTool.Bizlogic;
using Microsoft.Win32;
using Xunit;

namespace GarteRel.Tests
{
    public class HuanJingJianCeTest
    {
        static HuanJingJianCeTest()
        {
            //当前用户的证书库放在临时的用户配置目录中（Mono 的 .mono/certs）
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "GarteRelConfig" + Guid.NewGuid().ToString("N")));
        }

        private static string Key
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CAKey.pfx"); }
        }

        private static FrmHuanJingJianCe JianCe()
        {
            FrmHuanJingJianCe frm = new FrmHuanJingJianCe();
            frm.JianCe();
            return frm;
        }

        [Fact]
        public void 插入key时加解密签名验签通过并读出有效期与序列号()
        {
            X509Certificate2 cert = new X509Certificate2(Key, "");
            using (FrmHuanJingJianCe frm = JianCe())
            {
                Assert.Equal("点聚", frm.GetResult("签章类型"));
                Assert.Equal("通过", frm.GetResult("CA接口初始化"));
                Assert.Equal("通过", frm.GetResult("加密"));
                Assert.Equal("通过", frm.GetResult("解密"));
                Assert.Equal("通过", frm.GetResult("签名"));
                Assert.Equal("通过", frm.GetResult("验证签名"));
                Assert.Equal(cert.NotAfter.ToString("yyyy-MM-dd HH:mm:ss"), frm.GetResult("key证书有效期"));
                Assert.Equal(cert.SerialNumber, frm.GetResult("key序列号"));
            }
        }

        [Fact]
        public void 拔出key时各项不通过()
        {
            File.Move(Key, Key + ".bak");
            try
            {
                using (FrmHuanJingJianCe frm = JianCe())
                {
                    Assert.Equal("未通过", frm.GetResult("CA接口初始化"));
                    Assert.Equal("未通过", frm.GetResult("加密"));
                    Assert.Equal("未通过", frm.GetResult("验证签名"));
                    Assert.Equal("", frm.GetResult("key序列号"));
                }
            }
            finally
            {
                File.Move(Key + ".bak", Key);
            }
        }

        [Fact]
        public void 证书库中的证书与注册的签章控件()
        {
            X509Certificate2 cert = new X509Certificate2(Key, "");
            X509Store my = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            X509Store root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            my.Open(OpenFlags.ReadWrite);
            root.Open(OpenFlags.ReadWrite);
            my.Add(cert);
            root.Add(cert);
            string clsid = Guid.NewGuid().ToString();
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"HWPOSTIL.HWPostilCtrl.1\CLSID"))
            {
                key.SetValue("", "{" + clsid + "}");
            }
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"CLSID\{" + clsid + @"}\InprocServer32"))
            {
                key.SetValue("", typeof(Sys).Assembly.Location);
            }
            try
            {
                using (FrmHuanJingJianCe frm = JianCe())
                {
                    Assert.Equal(Convert.ToString(cert.NotAfter), frm.GetResult("证书有效期"));
                    Assert.Equal("通过", frm.GetResult("根证书"));
                    Assert.Equal("通过 " + Sys.GetFileVersion(typeof(Sys).Assembly.Location), frm.GetResult("签章控件"));
                    Assert.Equal("未通过 ", frm.GetResult("解密控件"));
                }
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree("HWPOSTIL.HWPostilCtrl.1");
                Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\{" + clsid + "}");
                my.Remove(cert);
                root.Remove(cert);
                my.Close();
                root.Close();
            }
        }

        [Fact]
        public void 清除证书后重新检测没有证书有效期()
        {
            X509Store my = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            my.Open(OpenFlags.ReadWrite);
            my.Add(new X509Certificate2(Key, ""));
            my.Close();
            using (MessageBoxCloser closer = new MessageBoxCloser())
            using (FrmHuanJingJianCe frm = new FrmHuanJingJianCe())
            {
                frm.Show();
                Assert.NotEqual("", frm.GetResult("证书有效期"));
                ((Button)frm.Controls["btnDelCert"]).PerformClick();
                ((Button)frm.Controls["btnJianCe"]).PerformClick();
                Assert.Equal("", frm.GetResult("证书有效期"));
            }
            Assert.Empty(Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), ".mono", "certs", "My")));
        }

        [Fact]
        public void 清除证书失败时报告失败且窗口还在()
        {
            //证书库 My 不是目录时删除失败
            string store = Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), ".mono", "certs", "My");
            if (Directory.Exists(store))
            {
                Directory.Delete(store, true);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(store));
            File.WriteAllText(store, "");
            try
            {
                using (MessageBoxCloser closer = new MessageBoxCloser())
                using (FrmHuanJingJianCe frm = new FrmHuanJingJianCe())
                {
                    Assert.Throws<Exception>(() => DealCertificates.delCertificates());
                    frm.Show();
                    ((Button)frm.Controls["btnDelCert"]).PerformClick();
                    Assert.True(frm.Visible);
                }
            }
            finally
            {
                File.Delete(store);
            }
        }

        [Fact]
        public void 系统检测出错的项显示出错信息()
        {
            using (FrmHuanJingJianCe frm = JianCe())
            {
                Assert.Equal((IntPtr.Size * 8).ToString(), frm.GetResult("系统位数"));
                //Linux 上没有 Windows 的注册表项
                Assert.StartsWith("出错：", frm.GetResult("操作系统"));
                Assert.Equal("未通过", frm.GetResult("Access驱动"));
            }
            DealCertificates.delCertificates();
        }
    }
}
