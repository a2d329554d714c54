using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace GarteRel.Tests
{
    /// <summary>
    /// 两个投标单位在单位工程 U3 上清标：工程类型 1 清标两次，工程类型 2 一次；结束时删除 U3 的数据、T2、T3 和清标结果
    /// </summary>
    public class QingBiaoDanWeiFixture : IDisposable
    {
        public Dictionary<string, DataTable> Results = new Dictionary<string, DataTable>();
        public long[] Counts = new long[2];

        public QingBiaoDanWeiFixture()
        {
            TestDB.Execute(File.ReadAllText("QingBiaoDanWei.sql"));
            using (FrmQingBiao frm = new FrmQingBiao())
            {
                frm.ProjectType = "1";
                for (int i = 0; i < 2; i++)
                {
                    frm.QingBiao(false);
                    Counts[i] = QingBiaoFixture.Tables.Sum(t => TestDB.Query("select * from " + t).Rows.Count);
                }
                foreach (string table in QingBiaoFixture.Tables)
                {
                    Results["1" + table] = TestDB.Query("select * from " + table + " where DanWeiGCNo='U3'");
                }
                frm.ProjectType = "2";
                frm.QingBiao(false);
                Results["2PingBiao_Eval_QingDanAccordCheck"] = TestDB.Query("select * from PingBiao_Eval_QingDanAccordCheck where DanWeiGCNo='U3'");
                frm.QingBiao(true);
            }
        }

        public void Dispose()
        {
            TestDB.Execute("delete from PingBiao_KaibiaoTouBiao where DanWeiGuid in ('T2','T3')");
            foreach (string table in new[] { "PingBiao_ZB_DanWeiGC", "PingBiao_ZB_QingDanItem", "PingBiao_TB_QingDanItem", "PingBiao_ZB_OtherItem", "PingBiao_TB_OtherItem" })
            {
                TestDB.Execute("delete from " + table + " where DanWeiGCNo='U3'");
            }
        }

        /// <summary>
        /// 某单位的结果行（按清单编码排序），各列以空格相连
        /// </summary>
        public string[] Rows(string key, string DanWeiGuid, params string[] columns)
        {
            return Results[key].Select("DanWeiGuid='" + DanWeiGuid + "'", "QingDanNO").Select(r => string.Join(" ", columns.Select(c => r[c]))).ToArray();
        }
    }

    public class QingBiaoDanWeiTest : IClassFixture<QingBiaoDanWeiFixture>
    {
        private readonly QingBiaoDanWeiFixture m_Fixture;

        public QingBiaoDanWeiTest(QingBiaoDanWeiFixture fixture)
        {
            m_Fixture = fixture;
        }

        [Fact]
        public void 每个投标单位按自己的清单检查()
        {
            string[] jia = m_Fixture.Rows("1PingBiao_Eval_QingDanAccordCheck", "T2", "QingDanNO", "ErrorType", "TiaoZhengTotal");
            Assert.Contains("010101001001 7 100", jia);
            Assert.Contains("010501001001 6 0", jia);
            Assert.Contains("01B001 9 -100", jia);
            Assert.Equal(new[] { "010401001001 7 1400" }, m_Fixture.Rows("1PingBiao_Eval_QingDanAccordCheck", "T3", "QingDanNO", "ErrorType", "TiaoZhengTotal"));
        }

        [Fact]
        public void 再次清标替换上次的结果()
        {
            Assert.Equal(m_Fixture.Counts[0], m_Fixture.Counts[1]);
        }

        [Fact]
        public void 暂列金额与专业工程暂估价各自比较()
        {
            DataTable other = m_Fixture.Results["1PingBiao_Eval_OtherAccordCheck"];
            Assert.Equal(new[] { "T2 暂列金额不同 200", "T3 专业工程暂估价不同 500" },
                other.Select("", "DanWeiGuid").Select(r => r["DanWeiGuid"] + " " + r["ErrorType"] + " " + r["TiaoZhengTotal"]).ToArray());
            //计日工、总承包服务费只与其他项目中各自的一行比较
            Assert.Empty(m_Fixture.Results["1PingBiao_Eval_MathErrors"].Select("ErrorType in ('14','15')"));
        }

        [Fact]
        public void 工程类型2按层级比较清单()
        {
            //甲：数量、单位、多清单、缺子目（漏项）；乙：只有砖基础数量不符，子目在其上级下比较
            Assert.Equal(new[] { "010101001001 7 清单数量：90~", "01040100100101  ", "010501001001 6 清单单位：m2~", "01B001  补充项" },
                m_Fixture.Rows("2PingBiao_Eval_QingDanAccordCheck", "T2", "QingDanNO", "ErrorType", "ErrorContent"));
            Assert.Equal(new[] { "010401001001 7 清单数量：45~" }, m_Fixture.Rows("2PingBiao_Eval_QingDanAccordCheck", "T3", "QingDanNO", "ErrorType", "ErrorContent"));
        }
    }
}
