using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

namespace GarteRel.Tests
{
    public class TouBiaoWenJianTest
    {
        private static readonly string Dir = Path.Combine(Path.GetTempPath(), "GarteRelTB" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// 只含一个文件的压缩包
        /// </summary>
        private static byte[] Zip(string name, string content)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create))
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
                {
                    writer.Write(content);
                }
                return ms.ToArray();
            }
        }

        private static string TBXml()
        {
            return "<XiangMuInfo XiangMuMC=\"办公楼\" BiaoDuanBM=\"BD001\" BiaoDuanMC=\"一标段\" ZhaoBiaoDL=\"某代理\" JianSheDW=\"某建设单位\" TBDW=\"投标单位一\">"
                + "<BiaoShu><TBFiles FileName=\"商务标.doc\" BinFile=\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes("商务")) + "\" FileType=\"doc\" TBFileLx=\"1\" FileCatalog=\"商务\" TenderName=\"投标单位一\" />"
                + "<TBFiles FileName=\"技术标.pdf\" FileType=\"pdf\" TBFileLx=\"2\" FileCatalog=\"技术\" />"
                + "<TBNetFileInfo><TBDWInfo DWGuid=\"T1\" DWName=\"投标单位一\"><TBNetFileBT ZLLX=\"1\" ZLMC=\"资质\" Name=\"营业执照\" NameGuid=\"N1\" Xh=\"1\" /></TBDWInfo></TBNetFileInfo></BiaoShu>"
                + "<TBFileContent>" + Convert.ToBase64String(Zip("招标文件.txt", "招标")) + "</TBFileContent></XiangMuInfo>";
        }

        private static string Write(string name, byte[] content)
        {
            Directory.CreateDirectory(Dir);
            string file = Path.Combine(Dir, name);
            File.WriteAllBytes(file, content);
            return file;
        }

        private static void AssertShown(FrmTouBiaoWenJian frm)
        {
            Assert.Contains("项目名称：办公楼", frm.Controls["txtInfo"].Text);
            Assert.Contains("投标单位：投标单位一", frm.Controls["txtInfo"].Text);
            DataView files = frm.TBFileInfo.GetTBFileTender();
            Assert.Equal(2, files.Count);
            Assert.Equal("商务", Encoding.UTF8.GetString((byte[])files[0]["BinFile"]));
            Assert.Equal("营业执照", frm.TBFileInfo.GetTBNetFileInfo()[0]["Name"]);
        }

        [Fact]
        public void 打开投标文件xml并分离整体包()
        {
            using (FrmTouBiaoWenJian frm = new FrmTouBiaoWenJian())
            {
                frm.OpenTBFile(Write("TB.xml", Encoding.UTF8.GetBytes(TBXml())));
                AssertShown(frm);
                string dir = frm.SeparateTBFile();
                Assert.Equal("招标", File.ReadAllText(Path.Combine(dir, "招标文件.txt")));
                Assert.DoesNotContain("BiaoShu", frm.SepEconFile());
            }
        }

        [Fact]
        public void 打开压缩的投标文件()
        {
            using (FrmTouBiaoWenJian frm = new FrmTouBiaoWenJian())
            {
                frm.OpenTBFile(Write("TB.zip", Zip("TB.xml", TBXml())));
                AssertShown(frm);
                string xml = frm.SepEconFile();
                Assert.StartsWith("<XiangMuInfo", xml);
                Assert.DoesNotContain("BiaoShu", xml);
            }
        }

        [Fact]
        public void 不是投标文件时显示出错信息()
        {
            using (FrmTouBiaoWenJian frm = new FrmTouBiaoWenJian())
            {
                frm.OpenTBFile(Write("bad.xml", Encoding.UTF8.GetBytes("不是xml")));
                Assert.StartsWith("打开投标文件出错：", frm.Controls["txtInfo"].Text);
            }
        }

        [Fact]
        public void 资审文件解码为压缩包()
        {
            byte[] zip = Zip("资审.txt", "资审");
            string file = Write("ZS.xml", Encoding.UTF8.GetBytes("<ZiShen><Cryptograph>" + Convert.ToBase64String(zip) + "</Cryptograph></ZiShen>"));
            using (FrmTouBiaoWenJian frm = new FrmTouBiaoWenJian())
            {
                Assert.Equal(zip, File.ReadAllBytes(frm.SeparateZSFile(file)));
            }
        }
    }
}
