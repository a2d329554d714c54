using System;
using System.IO;
using TorveRex.Bizlogic;
using TorveRex.Bizlogic.Common;
using Xunit;

namespace GarteRel.Tests
{
    public class SystemInfoTest
    {
        [Fact]
        public void 基本设置与组件清单()
        {
            Assert.Equal("LNCA", SystemInfo.GetCAType());
            Assert.Equal("http://localhost/FileService/", SystemInfo.GetTBFileServiceUrl());
            Assert.Equal("FB001\r\n", SystemInfo.GetUseTemplateCode());
            //Linux 上没有 Office：不支持编辑，只有附加的文件类型
            Assert.False(SystemInfo.IsAllowEdit());
            Assert.Equal("支持文件类型(*.pdf)|*.pdf", SystemInfo.GetFilter("*.pdf"));

            string dir = Path.Combine(Path.GetTempPath(), "GarteRelCom" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path.Combine(dir, "Log"));
            File.WriteAllText(dir + "a.txt", "abc");
            File.WriteAllText(Path.Combine(dir, "Log", "b.txt"), "x");
            string list = SystemInfo.GetComponent(dir, new[] { "Log" });
            string line = "a.txt:" + FileOpi.HashFile(dir + "a.txt") + "\r\n";
            Assert.Equal("所有文件的md5:" + ComFunction.GetMD5(line) + "\r\n" + line, list);
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", FileOpi.HashFile(dir + "a.txt"));
        }

        [Fact]
        public void 文件与目录的复制移动()
        {
            string dir = Tools.GetUniqueTempFilePath("GarteRel", "");
            string src = Path.Combine(dir, "src");
            DirectoryOpi.Exists(src, true);
            File.WriteAllText(Path.Combine(src, "a.txt"), "abc");
            DirectoryOpi.Copy(src, Path.Combine(dir, "dst"));
            Assert.True(FileOpi.Exists(Path.Combine(dir, "dst", "src", "a.txt")));
            Assert.True(FileOpi.Instance.Copy(Path.Combine(src, "a.txt"), Path.Combine(dir, "b.txt")));
            //不覆盖时已有的文件保留
            Assert.Throws<IOException>(() => FileOpi.Instance.Copy(Path.Combine(src, "a.txt"), Path.Combine(dir, "b.txt")));
            Assert.True(FileOpi.Move(Path.Combine(dir, "b.txt"), Path.Combine(dir, "c.txt")));
            Assert.False(FileOpi.Move(Path.Combine(dir, "b.txt"), Path.Combine(dir, "c.txt")));
            Assert.Equal(Path.Combine(dir, "c(1).txt"), FileOpi.GetAvailableFileName(Path.Combine(dir, "c.txt")));
            DirectoryOpi.TruncateDirPath(dir);
            Assert.False(DirectoryOpi.Exists(dir));
        }
    }
}
