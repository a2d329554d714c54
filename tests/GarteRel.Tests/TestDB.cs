using System;
using System.IO;
using GarteRel.Bizlogic;

namespace GarteRel.Tests
{
    /// <summary>
    /// 测试用数据库：把 |DataDirectory| 指向一个新的临时目录，程序按 Schema.sql 建库
    /// </summary>
    public static class TestDB
    {
        private static readonly object m_Lock = new object();

        public static QingBiaoDB Open()
        {
            lock (m_Lock)
            {
                if (AppDomain.CurrentDomain.GetData("DataDirectory") == null)
                {
                    string dir = Path.Combine(Path.GetTempPath(), "GarteRelTest" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(dir);
                    AppDomain.CurrentDomain.SetData("DataDirectory", dir + Path.DirectorySeparatorChar);
                }
                return QingBiaoDB.Instance;
            }
        }
    }
}
