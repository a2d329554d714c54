using System.Windows.Forms;
using GarteRel;
using Xunit;

namespace GarteRel.Tests
{
    public class FrmMainTest
    {
        [Fact]
        public void 主窗体可以打开和关闭()
        {
            using (var frm = new FrmMain())
            {
                frm.Show();
                Application.DoEvents();
                Assert.True(frm.Visible);
                Assert.Equal("清标工具", frm.Text);
                frm.Close();
            }
        }
    }
}
