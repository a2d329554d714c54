using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalneNix;
using GalneNix.Bizlogic;
using GarteRel.Bizlogic;
using NPOI.XSSF.UserModel;
using Xunit;

namespace GarteRel.Tests
{
    /// <summary>
    /// Excel导入：导入到单位工程 U2，测试结束时删除 U2 的数据和清标结果
    /// </summary>
    public class ExcelImportTest : IDisposable
    {
        //CheckData 对无效编码弹出的提示框：自动关闭
        private readonly MessageBoxCloser m_CloseMessageBox = new MessageBoxCloser();
        private readonly bool m_AddDanWei;

        public ExcelImportTest()
        {
            //投标单位 T1：没有时才加上，测试结束时删掉
            m_AddDanWei = TestDB.Query("select * from PingBiao_KaibiaoTouBiao where DanWeiGuid='T1'").Rows.Count == 0;
            if (m_AddDanWei)
            {
                TestDB.Execute("insert into PingBiao_KaibiaoTouBiao(BiaoDuanGuid,DanWeiGuid,DanWeiName,IsCanYuPb,Row_ID) values('B1','T1','投标单位一','1',1)");
            }
            TestDB.Execute("insert into PingBiao_ZB_DanWeiGC(BiaoDuanGuid,DanWeiGuid,GCType,DanWeiGCNo,DanWeiGCName) values('B1','ZB001','2','U2','安装'),('B1','T1','2','U2','安装')");
        }

        public void Dispose()
        {
            m_CloseMessageBox.Dispose();
            TestDB.Execute("delete from PingBiao_ZB_DanWeiGC where DanWeiGCNo='U2'");
            if (m_AddDanWei)
            {
                TestDB.Execute("delete from PingBiao_KaibiaoTouBiao where DanWeiGuid='T1'");
            }
            foreach (string table in new[] { "PingBiao_ZB_QingDanItem", "PingBiao_TB_QingDanItem", "PingBiao_TB_OtherItem", "PingBiao_TB_MeasureItem", "PingBiao_TB_FywjMx", "PingBiao_TB_JiRiGMX", "PingBiao_TB_ZanLieJEMX", "PingBiao_Eval_QingDanAccordCheck" })
            {
                TestDB.Execute("delete from " + table + " where DanWeiGCNo='U2'");
            }
        }

        /// <summary>
        /// 生成一个 xlsx：标题行、表头行，然后是数据行
        /// </summary>
        private static string Excel(string sheet, string[] header, params string[][] rows)
        {
            XSSFWorkbook workbook = new XSSFWorkbook();
            NPOI.SS.UserModel.ISheet s = workbook.CreateSheet(sheet);
            s.CreateRow(0).CreateCell(0).SetCellValue(sheet);
            string[][] all = new[] { header }.Concat(rows).ToArray();
            for (int i = 0; i < all.Length; i++)
            {
                NPOI.SS.UserModel.IRow row = s.CreateRow(i + 1);
                for (int j = 0; j < all[i].Length; j++)
                {
                    double number;
                    if (i > 0 && double.TryParse(all[i][j], out number) && all[i][j].Length < 9)
                    {
                        row.CreateCell(j).SetCellValue(number);
                    }
                    else
                    {
                        row.CreateCell(j).SetCellValue(all[i][j]);
                    }
                }
            }
            string file = Path.Combine(Path.GetTempPath(), "GarteRel" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (FileStream fs = File.Create(file))
            {
                workbook.Write(fs);
            }
            return file;
        }

        private static readonly string[] QDHeader = { "序号", "项目编码", "项目名称", "项目特征", "计量单位", "工程量", "综合单价", "合价", "暂估价" };

        private static FrmExcelImport Form(string TableGuid, string DanWeiGuid, string ExcelPath)
        {
            FrmExcelImport frm = new FrmExcelImport();
            frm.Show();
            ((ComboBox)frm.Controls["cboTable"]).SelectedValue = TableGuid;
            ((ComboBox)frm.Controls["cboDanWeiGC"]).SelectedValue = "U2";
            ((ComboBox)frm.Controls["cboDanWei"]).SelectedValue = DanWeiGuid;
            frm.Controls["txtExcel"].Text = ExcelPath;
            return frm;
        }

        [Fact]
        public void 导入清单两条有效一条无效再导入时替换()
        {
            string excel = Excel("分部分项工程量清单计价表", QDHeader,
                new[] { "1", "030101001001", "电缆敷设", "YJV", "m", "90", "10", "900", "0" },
                new[] { "2", "030101001002", "配电箱", "XL", "台", "2", "500", "1000", "0" },
                new[] { "3", "030101001", "错误编码", "", "m", "1", "1", "1", "0" });
            using (FrmExcelImport frm = Form("TB_QD", "T1", excel))
            {
                for (int i = 0; i < 2; i++)
                {
                    using (ExcelImport import = frm.CreateImport())
                    {
                        import.Show();
                        Application.DoEvents();
                        Assert.Equal("记录总条数：2，其中1条无效行", import.Controls["lblInfo"].Text);
                        import.IsBatchImport = true;
                        import.btnImport_Click(null, EventArgs.Empty);
                        Assert.Equal("成功导入2条数据！", import.ImportInfo);
                    }
                }
            }
            DataTable dt = TestDB.Query("select * from PingBiao_TB_QingDanItem where DanWeiGCNo='U2' and DanWeiGuid='T1' order by Xh");
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("030101001001", dt.Rows[0]["QingDanNO"]);
            Assert.Equal(90.0, Convert.ToDouble(dt.Rows[0]["Quantity_OK"]));
            Assert.Equal("安装", dt.Rows[0]["DanWeiGCName"]);
        }

        [Fact]
        public void 招标与投标清单导入后清标报出差异()
        {
            using (FrmExcelImport frm = Form("ZB_QD", "ZB001", Excel("分部分项工程量清单", QDHeader, new[] { "1", "030101001001", "电缆敷设", "YJV", "m", "100" })))
            {
                Assert.Equal("成功导入1条数据！", frm.AutoImport());
            }
            using (FrmExcelImport frm = Form("TB_QD", "T1", Excel("分部分项工程量清单计价表", QDHeader, new[] { "1", "030101001001", "电缆敷设", "YJV", "m", "90", "10", "900", "0" })))
            {
                Assert.Equal("成功导入1条数据！", frm.AutoImport());
            }
            using (FrmQingBiao frm = new FrmQingBiao())
            {
                frm.QingBiao(false);
                DataRow row = frm.Result.Table.Select("DanWeiGCNo='U2'").Single();
                Assert.Equal("7", row["ErrorType"]);
                Assert.Equal(100.0, Convert.ToDouble(row["TiaoZhengTotal"]));
                frm.QingBiao(true);
            }
        }

        [Fact]
        public void 综合单价与五项费用之和不符的清单和措施项目()
        {
            string[] qd = QDHeader.Concat(new[] { "人工费", "材料费", "机械费", "管理费", "利润" }).ToArray();
            using (FrmExcelImport frm = Form("TB_QD", "T1", Excel("分部分项工程量清单计价表", qd,
                new[] { "1", "030101001001", "电缆敷设", "YJV", "m", "90", "10", "900", "0", "2", "3", "2", "2", "1" },
                new[] { "2", "030101001002", "配电箱", "XL", "台", "2", "500", "1000", "0", "100", "200", "100", "50", "40" })))
            {
                frm.AutoImport();
            }
            string[] cs = ConvertContext.Instance.GetTableHeaderInfo("TB_CS2").Cast<DataRowView>().Select(r => r["CellName"].ToString()).ToArray();
            using (FrmExcelImport frm = Form("TB_CS2", "T1", Excel("措施项目清单计价表二", cs,
                new[] { "1", "041101001001", "脚手架", "", "项", "1", "100", "100", "20", "40", "20", "10", "10" },
                new[] { "2", "041102001001", "模板", "", "项", "1", "200", "200", "20", "40", "20", "10", "10" })))
            {
                frm.AutoImport();
            }
            using (FrmQingBiao frm = new FrmQingBiao())
            {
                frm.QingBiao(false);
                Assert.Equal(new[] { "8 030101001002", "9 模板" }, TestDB.Query("select ErrorType,ErrorDW from PingBiao_Eval_MathErrors where DanWeiGCNo='U2' and ErrorType in ('8','9') order by ErrorType")
                    .Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]).ToArray());
                frm.QingBiao(true);
            }
        }

        [Fact]
        public void 工程类型2导入与招标相同的清单不报多清单()
        {
            string[] row = { "1", "030101001001", "电缆敷设", "YJV", "m", "100", "10", "1000", "0" };
            using (FrmExcelImport frm = Form("ZB_QD", "ZB001", Excel("分部分项工程量清单", QDHeader, row)))
            {
                frm.AutoImport();
            }
            using (FrmExcelImport frm = Form("TB_QD", "T1", Excel("分部分项工程量清单计价表", QDHeader, row)))
            {
                frm.AutoImport();
            }
            using (FrmQingBiao frm = new FrmQingBiao())
            {
                frm.ProjectType = "2";
                frm.QingBiao(false);
                Assert.Empty(frm.Result.Table.Select("DanWeiGCNo='U2'"));
                frm.QingBiao(true);
            }
        }

        [Fact]
        public void 导入时文件不存在报出错误并留在窗口()
        {
            using (FrmExcelImport frm = Form("TB_QD", "T1", ""))
            {
                ((Button)frm.Controls["btnImport"]).PerformClick();
                Application.DoEvents();
                Assert.StartsWith("导入出错：", frm.Controls["lblInfo"].Text);
                Assert.True(frm.Visible);
            }
        }

        [Fact]
        public void 没有数据工作表时导入窗口照常打开()
        {
            using (FrmExcelImport frm = Form("TB_QD", "T1", Excel("编制说明{PDF}", QDHeader)))
            using (ExcelImport import = frm.CreateImport())
            {
                import.Show();
                Application.DoEvents();
                Assert.Equal("记录总条数：0，其中0条无效行", import.Controls["lblInfo"].Text);
            }
        }

        [Fact]
        public void 投标单位的清单记下单位名称()
        {
            using (FrmExcelImport frm = Form("TB_QD", "T1", Excel("分部分项工程量清单计价表", QDHeader,
                new[] { "1", "030101001001", "电缆敷设", "YJV", "m", "90", "10", "900", "0" },
                new[] { "2", "030101001001", "电缆敷设", "YJV", "m", "90", "10", "900", "0" })))
            {
                frm.AutoImport();
            }
            using (FrmQingBiao frm = new FrmQingBiao())
            {
                frm.QingBiao(false);
                Assert.Equal("投标单位一", frm.Result.Table.Select("DanWeiGCNo='U2' and ErrorType='18'").Single()["DanWeiName"]);
                frm.QingBiao(true);
            }
        }

        [Theory]
        [InlineData("TB_QT", "PingBiao_TB_OtherItem", "OtherItemType", "项目名称", "暂列金额|1,专业工程暂估价|2.2,计日工|3,投标人自报|")]
        [InlineData("TB_FY", "PingBiao_TB_FywjMx", "fyxlb", "汇总内容", "分部分项工程|1,措施项目|2,规费|4,合计|6")]
        [InlineData("TB_JRG", "PingBiao_TB_JiRiGMX", "Lb", "项目名称", "人工|4,普通人工|1,人工小计|11,钢筋材料|2,普工|")]
        [InlineData("TB_ZL", "PingBiao_TB_ZanLieJEMX", "Mc", "项目名称", "不可预见费|不可预见费,合计|")]
        public void 各模板按行的内容定出类别(string TableGuid, string table, string field, string cellName, string cases)
        {
            string[] header = ConvertContext.Instance.GetTableHeaderInfo(TableGuid).Cast<DataRowView>().Select(r => r["CellName"].ToString()).ToArray();
            int col = Array.IndexOf(header, cellName);
            string[][] rows = cases.Split(',').Select(c => header.Select((h, i) => i == col ? c.Split('|')[0] : h == "序号" || h == "编号" ? "1" : "").ToArray()).ToArray();
            using (FrmExcelImport frm = Form(TableGuid, "T1", Excel("表", header, rows)))
            {
                frm.AutoImport();
            }
            string[] expected = cases.Split(',').Select(c => c.Split('|')[1]).Where(v => v != "").ToArray();
            string[] actual = TestDB.Query("select " + field + " from " + table + " where DanWeiGCNo='U2' and DanWeiGuid='T1' order by rowid").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
            Assert.Equal(expected, actual);
        }

        [Fact]
        public void PDF模板把工作表转成PDF保存()
        {
            using (FrmExcelImport frm = Form("TB_SM", "T1", Excel("编制说明{PDF}", new[] { "编制说明", "本工程按招标文件编制" })))
            {
                Assert.Equal("成功导入1条数据！", frm.AutoImport());
            }
            DataTable dt = TestDB.Query("select PDFContent from Convert_PDFFile where TableGuid='TB_SM' and DanWeiGCNo='U2'");
            Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString((byte[])dt.Rows[0][0], 0, 4));
        }
    }
}
