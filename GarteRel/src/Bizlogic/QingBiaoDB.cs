using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using Alvorio.PingBiao.QingBiao;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace GarteRel.Bizlogic
{
    /// <summary>
    /// 清标数据库：按配置 AlvorioMis_ConnectionString 打开本地数据库，新建时按 Schema.sql 建表
    /// </summary>
    public class QingBiaoDB
    {
        private static QingBiaoDB m_Instance = null;

        public static QingBiaoDB Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new QingBiaoDB();
                }
                return QingBiaoDB.m_Instance;
            }
        }

        private Database m_Db;
        private DbConnection m_Connection;

        public Database Db
        {
            get { return m_Db; }
        }

        public DbConnection Connection
        {
            get { return m_Connection; }
        }

        public QingBiaoDB()
        {
            m_Db = DatabaseFactory.CreateDatabase("AlvorioMis_ConnectionString");
            m_Connection = m_Db.CreateConnection();
            m_Connection.Open();

            DbCommand cmd = m_Connection.CreateCommand();
            cmd.CommandText = "select count(*) from sqlite_master where type='table'";
            if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
            {
                //新库：建表
                cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql"));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 当前标段
        /// </summary>
        public string BiaoDuanGuid
        {
            get { return ConfigurationManager.AppSettings["BiaoDuanGuid"]; }
        }

        /// <summary>
        /// 地区代号
        /// </summary>
        public string DQInfo
        {
            get { return ConfigurationManager.AppSettings["SysXiaQuCode"]; }
        }

        /// <summary>
        /// 执行查询，参数 @BiaoDuanGuid 为当前标段
        /// </summary>
        public DataView ExecuteDataView(string sql)
        {
            DbCommand cmd = m_Db.GetSqlStringCommand(sql);
            m_Db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            return m_Db.ExecuteDataView(cmd);
        }

        /// <summary>
        /// 按工程类型创建清标工厂
        /// </summary>
        public QingBiaoFactory CreateFactory(string ProjectType)
        {
            return new QingBiaoFactory(BiaoDuanGuid, m_Db, m_Connection, DQInfo, ProjectType);
        }
    }
}
