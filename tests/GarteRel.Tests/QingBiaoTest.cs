using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Alvorio.PingBiao.QingBiao;
using GarteRel.Bizlogic;
using Xunit;

namespace GarteRel.Tests
{
    /// <summary>
    /// 在测试数据上按工程类型从清标窗体执行全部检查，记下各结果表，再重置
    /// </summary>
    public class QingBiaoFixture
    {
        public static readonly string[] Tables = { "PingBiao_Eval_QingDanAccordCheck", "PingBiao_Eval_MathErrors", "PingBiao_Eval_QuFeiCheck", "PingBiao_Eval_MeasureAccordCheck", "PingBiao_Eval_OtherAccordCheck" };
        public Dictionary<string, Dictionary<string, DataTable>> Results = new Dictionary<string, Dictionary<string, DataTable>>();
        public Dictionary<string, string> Messages = new Dictionary<string, string>();
        public Dictionary<string, DataView> Shown = new Dictionary<string, DataView>();
        public long CountAfterReset;

        public QingBiaoFixture()
        {
            QingBiaoDB db = TestDB.Open();
            DbCommand cmd = db.Connection.CreateCommand();
            cmd.CommandText = File.ReadAllText("QingBiaoData.sql");
            cmd.ExecuteNonQuery();
            foreach (string pt in new[] { "1", "2", "4", "5", "6", "7" })
            {
                using (FrmQingBiao frm = new FrmQingBiao())
                {
                    frm.ProjectType = pt;
                    frm.QingBiao(false);
                    Messages[pt] = frm.Controls["txtMessage"].Text;
                    Shown[pt] = frm.Result;
                    Results[pt] = new Dictionary<string, DataTable>();
                    foreach (string table in Tables)
                    {
                        cmd.CommandText = "select * from " + table;
                        DataTable dt = new DataTable();
                        dt.Load(cmd.ExecuteReader());
                        Results[pt][table] = dt;
                    }
                    frm.QingBiao(true);
                    cmd.CommandText = string.Join("+", Tables.Select(t => "(select count(*) from " + t + ")")).Insert(0, "select ");
                    CountAfterReset += (long)cmd.ExecuteScalar();
                }
            }
        }

        public DataRow[] Rows(string pt, string table, string filter)
        {
            return Results[pt][table].Select(filter);
        }
    }

    public class QingBiaoTest : IClassFixture<QingBiaoFixture>
    {
        private readonly QingBiaoFixture m_Fixture;

        public QingBiaoTest(QingBiaoFixture fixture)
        {
            m_Fixture = fixture;
        }

        [Fact]
        public void 工程类型1的清标工厂给出Eco的检查()
        {
            QingBiaoFactory factory = TestDB.Open().CreateFactory("1");
            Assert.IsType<Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_QingDanAccordCheck>(factory.DB_PingBiao_Eval_QingDanAccordCheck);
        }

        [Fact]
        public void 清单数量不符得错误类型7并按单价调整()
        {
            DataRow row = m_Fixture.Rows("1", "PingBiao_Eval_QingDanAccordCheck", "QingDanNO='010101001001'").Single();
            Assert.Equal("7", row["ErrorType"]);
            Assert.Equal(100.0, (double)row["TiaoZhengTotal"]);
            //投标缺的清单按招标单价乘招标数量调整
            Assert.Equal(100.0, (double)m_Fixture.Rows("1", "PingBiao_Eval_QingDanAccordCheck", "QingDanNO='010101002001' and TiaoZhengType='801'").Single()["TiaoZhengTotal"]);
            //窗体显示的就是这两行
            Assert.Equal(new[] { "7", "8" }, m_Fixture.Shown["1"].Cast<DataRowView>().Select(r => r["ErrorType"].ToString()).OrderBy(t => t).ToArray());
        }

        [Fact]
        public void 计算错误按费用类别汇总比较()
        {
            //清单合价 950 与 单价×数量 900 不符
            DataRow qd = m_Fixture.Rows("1", "PingBiao_Eval_MathErrors", "ErrorType='1'").Single();
            Assert.Equal(-50.0, (double)qd["TiaoZhengPrice"]);
            //分部分项（fyxlb='1'）900 与清单合计 950 不符
            Assert.Equal(50.0, (double)m_Fixture.Rows("1", "PingBiao_Eval_MathErrors", "ErrorType='4'").Single()["TiaoZhengPrice"]);
            //投标函报价 990 与开标价 1000 不符
            Assert.Equal(10.0, (double)m_Fixture.Rows("1", "PingBiao_Eval_MathErrors", "ErrorType='26'").Single()["TiaoZhengPrice"]);
            //工程总造价取合计行（不取单项工程行），计日工按改正后的合价比较
            Assert.Empty(m_Fixture.Rows("1", "PingBiao_Eval_MathErrors", "ErrorType in ('10','18')"));
        }

        [Fact]
        public void 规费费率不符()
        {
            DataRow row = m_Fixture.Rows("1", "PingBiao_Eval_QuFeiCheck", "FeiyongxLb='GF1'").Single();
            Assert.Equal("0", row["IsOK"]);
            Assert.Equal(-10.0, (double)row["TiaoZhengPrice"]);
        }

        [Fact]
        public void 措施项目缺项()
        {
            Assert.Equal(new[] { "安全文明施工费", "脚手架" }, m_Fixture.Rows("1", "PingBiao_Eval_MeasureAccordCheck", "TiaoZhengType='801'").Select(r => r["MeasureItemName"]).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void 其他项目的金额数量与缺项()
        {
            Assert.Equal(20.0, (double)m_Fixture.Rows("1", "PingBiao_Eval_OtherAccordCheck", "ErrorType='暂列金额金额错误'").Single()["TiaoZhengTotal"]);
            Assert.Equal(200.0, (double)m_Fixture.Rows("1", "PingBiao_Eval_OtherAccordCheck", "ErrorType='计日工数量错误'").Single()["TiaoZhengTotal"]);
            Assert.Equal(10.0, (double)m_Fixture.Rows("1", "PingBiao_Eval_OtherAccordCheck", "ErrorType='暂列金额不同'").Single()["TiaoZhengTotal"]);
            Assert.Equal("钢筋", m_Fixture.Rows("1", "PingBiao_Eval_OtherAccordCheck", "ErrorType='暂估材料缺项目'").Single()["ItemName"]);
            Assert.Equal("幕墙", m_Fixture.Rows("1", "PingBiao_Eval_OtherAccordCheck", "ErrorType='专业工程暂估价缺项目'").Single()["ItemName"]);
            Assert.Equal("水泥", m_Fixture.Rows("1", "PingBiao_Eval_OtherAccordCheck", "ErrorType='甲供材料缺项目'").Single()["ItemName"]);
        }

        [Theory]
        [InlineData("5")]
        [InlineData("6")]
        [InlineData("7")]
        public void 其他工程类型的检查全部执行(string pt)
        {
            Assert.DoesNotContain("出错", m_Fixture.Messages[pt]);
            Assert.Equal("7", m_Fixture.Rows(pt, "PingBiao_Eval_QingDanAccordCheck", "QingDanNO='010101001001'").Single()["ErrorType"]);
            Assert.Equal(100.0, (double)m_Fixture.Rows(pt, "PingBiao_Eval_QingDanAccordCheck", "QingDanNO='010101002001' and TiaoZhengType='801'").Single()["TiaoZhengTotal"]);
            Assert.Equal(2, m_Fixture.Rows(pt, "PingBiao_Eval_MeasureAccordCheck", "TiaoZhengType='801'").Length);
            Assert.Empty(m_Fixture.Rows(pt, "PingBiao_Eval_MathErrors", "ErrorType='10'"));
        }

        [Fact]
        public void 交通类型按清单合价检查计算错误()
        {
            Assert.DoesNotContain("出错", m_Fixture.Messages["2"]);
            Assert.Equal(-50.0, (double)m_Fixture.Rows("2", "PingBiao_Eval_MathErrors", "ErrorType='1'").Single()["TiaoZhengPrice"]);
        }

        [Fact]
        public void 一项检查出错时显示其信息其余照常执行()
        {
            //工程类型 4 的清单检查需要 SQL Server
            Assert.Contains("清单符合性检查：出错", m_Fixture.Messages["4"]);
            Assert.Contains("计算错误检查：完成", m_Fixture.Messages["4"]);
        }

        [Fact]
        public void 重置清空检查结果()
        {
            Assert.Equal(0, m_Fixture.CountAfterReset);
        }
    }
}
