using System;
using System.Data;
using System.Data.Common;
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

        public static void Execute(string sql)
        {
            DbCommand cmd = Open().Connection.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        public static DataTable Query(string sql)
        {
            DbCommand cmd = Open().Connection.CreateCommand();
            cmd.CommandText = sql;
            DataTable dt = new DataTable();
            dt.Load(cmd.ExecuteReader());
            return dt;
        }
    }
}
