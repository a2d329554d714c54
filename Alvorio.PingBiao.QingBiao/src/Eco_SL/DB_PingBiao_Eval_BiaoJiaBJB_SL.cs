/*
 * Rebuilds the quote summary rows of one section in PingBiao_Eval_BiaoJiaBJB. The constructor
 * keeps the section guid. StartCreate deletes that section's rows, then calls RecursiveInsert and
 * InsertProjectInfo for each bidder GetAllDanWei returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using Alvorio.PingBiao.QingBiao;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Configuration;

namespace Alvorio.PingBiao.QingBiao.Eco_SL
{
    /// <summary>
    /// 投标文件-报价汇总表数据生成
    /// </summary>
    public class DB_PingBiao_Eval_BiaoJiaBJB_SL : QingBiaoBase
    {
        /// <summary>
        /// StartCreate uses this guid for both the delete and the bidder query.
        /// </summary>
        private string m_BiaoDuanGuid = "";

        public DB_PingBiao_Eval_BiaoJiaBJB_SL(string biaoDuanGuid)
        {
            this.m_BiaoDuanGuid = biaoDuanGuid;
        }

        /// <summary>
        /// 添加报价汇总表数据。
        /// 首先清除此标段的所有报价信息。
        /// </summary>
        public void StartCreate()
        {
            this.DeleteByBiaoDuanGuid(this.m_BiaoDuanGuid);

            DataView dv = GetAllDanWei(m_BiaoDuanGuid);
            if (dv.Count > 0)
            {
                // Numbers bidders 1, 2, 3 in view order, and both insert calls receive the same
                // number.
                int xh = 1; //序号
                foreach (DataRowView rowView in dv)
                {
                    string DanWeiGuid = Convert.ToString(rowView["DanWeiGuid"]);
                    string DanWeiName = Convert.ToString(rowView["DanWeiName"]);

                    // Starts each bidder at level 1 with no unit project number.
                    this.RecursiveInsert(null, DanWeiGuid, DanWeiName, 1, xh);
                    this.InsertProjectInfo(DanWeiGuid, DanWeiName, xh);
                    xh++;
                }
            }
        }

        /// <summary>
        ///根据标段guid删除报价信息
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        public void DeleteByBiaoDuanGuid(string BiaoDuanGuid)
        {
            Database database = DatabaseFactory.CreateDatabase(Conn.GetConnectionString("AlvorioMis_ConnectionString"));
            // CmdSwitch picks one of two statements that differ only in the parameter prefix, '@'
            // or ':'.
            string sql = DatabaseSettings.CmdSwitch(
                 "DELETE FROM PingBiao_Eval_BiaoJiaBJB WHERE  BiaoDuanGuid=@BiaoDuanGuid ",
                 "DELETE FROM PingBiao_Eval_BiaoJiaBJB WHERE  BiaoDuanGuid=:BiaoDuanGuid "
             );
            DbCommand dc = database.GetSqlStringCommand(sql);
            // A CommandTimeout of 0 lets the delete run without a time limit.
            dc.CommandTimeout = 0;
            database.AddInParameter(dc, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            database.ExecuteNonQuery(dc);

        }


        #region 内部方法

        #region 表格内部数据计算

        protected void RecursiveInsert(string DanWeiGcNo, string DanWeiGuid, string DanWeiName, int level, int xh)
        {
        }

        protected void InsertProjectInfo(string DanWeiGuid, string DanWeiName, int xh)
        {
        }
        #endregion

        #endregion
    }
}
