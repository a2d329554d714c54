using System;
using System.Linq;
using System.Windows.Forms;

namespace GarteRel.Tests
{
    /// <summary>
    /// 测试中程序弹出的提示框：自动关闭
    /// </summary>
    public class MessageBoxCloser : IDisposable
    {
        private readonly Timer m_Timer = new Timer();

        public MessageBoxCloser()
        {
            m_Timer.Interval = 200;
            m_Timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
                {
                    form.Close();
                }
            };
            m_Timer.Start();
        }

        public void Dispose()
        {
            m_Timer.Stop();
        }
    }
}
