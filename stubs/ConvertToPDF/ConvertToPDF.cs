// 替身：代替 GalneNix.Common.ConvertToPDF。原来经 Office 把 Excel 工作表打印到 PDF 打印机（设备）；
// 这里不用打印机，用 NPOI 读出工作表的单元格，再用 PDFsharp 逐行写成 PDF。编译进 GalneNix.dll。
using System;
using System.Data;
using System.IO;
using GalneNix.DataReExcel;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace GalneNix.Common
{
    public class ConvertToPDF
    {
        /// <summary>
        /// 把工作表 sheetName 的单元格写成 PDF（printerName 为原来的 PDF 打印机，这里不用）
        /// </summary>
        public void ConvertExcel2PDF(string excelPath, string pdfPath, string printerName, string sheetName)
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new SystemFontResolver();
            }
            DataTable dt = new ReadExcel().ReadExcelFromFile(excelPath, sheetName);
            XFont font = new XFont("宋体", 9);
            PdfDocument doc = new PdfDocument();
            PdfPage page = doc.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(page);
            double y = 40;
            foreach (DataRow row in dt.Rows)
            {
                if (y > page.Height.Point - 40)
                {
                    gfx.Dispose();
                    page = doc.AddPage();
                    gfx = XGraphics.FromPdfPage(page);
                    y = 40;
                }
                double width = (page.Width.Point - 80) / Math.Max(dt.Columns.Count, 1);
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    gfx.DrawString(row[i].ToString(), font, XBrushes.Black, 40 + i * width, y);
                }
                y += 14;
            }
            gfx.Dispose();
            doc.Save(pdfPath);
        }

        /// <summary>
        /// 所有字体都用本机的一个中文字体
        /// </summary>
        private class SystemFontResolver : IFontResolver
        {
            private static readonly string[] m_Files =
            {
                "/usr/share/fonts/truetype/droid/DroidSansFallbackFull.ttf",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "simhei.ttf"),
            };

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo("CJK");
            }

            public byte[] GetFont(string faceName)
            {
                foreach (string file in m_Files)
                {
                    if (File.Exists(file))
                    {
                        return File.ReadAllBytes(file);
                    }
                }
                throw new FileNotFoundException("没有找到中文字体：" + string.Join("、", m_Files));
            }
        }
    }
}
