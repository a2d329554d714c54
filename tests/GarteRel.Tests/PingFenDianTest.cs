using System.IO;
using System.Linq;
using System.Windows.Forms;
using LorroLin.ViewZBFile;
using Xunit;

namespace GarteRel.Tests
{
    public class PingFenDianTest
    {
        private static string Point(string xh, string method)
        {
            return "<PSMX Xh=\"" + xh + "\" Psys=\"评分点" + xh + "\" Psbz=\"标准" + xh + "\" PingFenMethod=\"" + method + "\" MaxDF=\"10\" MinDF=\"2\" JZZGS=\"A*B\" JZZGSParams=\"A:平均价,B:0.95\" GS=\"(C-D)*E\" GSParams=\"C:报价,D:基准价,E:100\" IsMustPass=\"1\" PFDDangCi=\"优(8~10),良(5~7)\" />";
        }

        private static FrmPingFenDian Open(params string[] points)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<EconomicCS>" + string.Concat(points) + "</EconomicCS>");
            FrmPingFenDian frm = new FrmPingFenDian();
            frm.Show();
            frm.LoadPingFenDian(file);
            return frm;
        }

        private static string[] Names(ViewPFDInfo view)
        {
            DataGridView grid = (DataGridView)view.Controls.Find("dgViewPFD", true)[0];
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["名称"].Value.ToString() + "=" + r.Cells["详细内容"].Value).ToArray();
        }

        private static Button Button(ViewPFDInfo view, string name)
        {
            return (Button)view.Controls.Find(name, true)[0];
        }

        [Fact]
        public void 下一条按序号顺序走过评分点()
        {
            using (FrmPingFenDian frm = Open(Point("1", "0"), Point("2", "0"), Point("3", "0"), Point("2.1", "0")))
            using (ViewPFDInfo view = frm.CreateView(0))
            {
                view.Show();
                Assert.Contains("序号=1", Names(view));
                Assert.False(Button(view, "btnUpNum").Enabled);
                string order = "1";
                while (Button(view, "btnNextNum").Enabled)
                {
                    Button(view, "btnNextNum").PerformClick();
                    order += "," + Names(view)[0].Substring(3);
                }
                Assert.Equal("1,2,2.1,3", order);
                Assert.True(Button(view, "btnUpNum").Enabled);
                Button(view, "btnUpNum").PerformClick();
                Assert.Equal("序号=2.1", Names(view)[0]);
            }
        }

        [Fact]
        public void 查看评分点按设计的高度显示明细与按钮()
        {
            using (FrmPingFenDian frm = Open(Point("1", "0")))
            using (ViewPFDInfo view = frm.CreateView(0))
            {
                view.Show();
                Application.DoEvents();
                //明细表格与其下的按钮都在窗体之内
                Assert.True(view.ClientSize.Height > Button(view, "btnNextNum").Bottom);
                Assert.True(Button(view, "btnNextNum").Top > view.Controls.Find("dgViewPFD", true)[0].Bottom);
            }
        }

        [Theory]
        [InlineData("0", "总分=10")]
        [InlineData("1", "打分方式=符合性打分(必须通过)")]
        [InlineData("2", "最低分=2")]
        [InlineData("3", "打分等级信息=优(810分),良(57分)")]
        [InlineData("4", "打分等级信息=优(8分-10分),良(5分-7分)")]
        [InlineData("5", "打分方式=清单打分")]
        public void 各打分方式显示各自的信息(string method, string row)
        {
            using (FrmPingFenDian frm = Open(Point("1", method)))
            using (ViewPFDInfo view = frm.CreateView(0))
            {
                view.Show();
                Assert.Contains(row, Names(view));
            }
        }
    }
}
