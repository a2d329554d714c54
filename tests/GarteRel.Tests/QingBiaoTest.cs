using Alvorio.PingBiao.QingBiao;
using GarteRel.Bizlogic;
using Xunit;

namespace GarteRel.Tests
{
    public class QingBiaoTest
    {
        [Fact]
        public void 工程类型1的清标工厂给出Eco的检查()
        {
            QingBiaoFactory factory = TestDB.Open().CreateFactory("1");
            Assert.IsType<Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_QingDanAccordCheck>(factory.DB_PingBiao_Eval_QingDanAccordCheck);
            Assert.IsType<Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_MathErrors>(factory.DB_PingBiao_Eval_MathErrors);
        }
    }
}
