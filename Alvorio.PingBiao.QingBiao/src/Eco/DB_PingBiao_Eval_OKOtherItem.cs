/*
 * Checks a bidder's "other items" against the reference (ZB) figures of one section, unit project
 * by unit project. The bidder-level CheckItem reads four row sets: bidder rows and reference rows,
 * each once under PBOtherItemZLConfig and once under PBOtherItemZYConfig. It splits each set by
 * DANWEIGCNO into its own table, prepares the error buffer and then calls the base CheckItem. The
 * unit-project CheckItem reads those four dictionaries, so the bidder-level call must run first.
 * It compares the first TotalPrice on each side, buffers a row through InsertError_OtherItem on a
 * mismatch, and bulk-saves the buffer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Data.Sql;
using Alvorio.PingBiao.QingBiao.Entity;
using System.Data.OracleClient;
namespace Alvorio.PingBiao.QingBiao.Eco
{
    /// <summary>
    /// 本类分析其他项费用错误
    /// </summary>
    public class DB_PingBiao_Eval_OKOtherItem : QingBiaoBase
    {
        /// <summary>
        /// Bidder rows selected with PBOtherItemZLConfig, one table per DANWEIGCNO, each with the
        /// query's columns. The next field holds the same for PBOtherItemZYConfig. The two lstZB
        /// fields hold the whole section's reference rows under the same two filters.
        /// </summary>
        protected Dictionary<string, DataTable> lstPBOtherItemZLDv= null;
        protected Dictionary<string, DataTable> lstPBOtherItemZYGCZGJDv = null;
        protected Dictionary<string, DataTable> lstZBOtherItemZLDv = null;
        protected Dictionary<string, DataTable> lstZBOtherItemZYGCZGJDv = null;
        /// <summary>
        /// Buffer of error rows shaped by BeginInsert on tableName and fieldList.
        /// InsertError_OtherItem fills it, and it is flushed once per unit project.
        /// </summary>
        protected DataTable dtError_OtherItem = null;
        protected string tableName = "";
        protected string fieldList = "";
        /// <summary>
        /// 构造函数
        /// </summary>
        public DB_PingBiao_Eval_OKOtherItem()
        {
            // The provisional-sum detail check writes to this same result table, so the delete by
            // BiaoDuanGuid in the reset methods removes that check's rows as well.
            tableName = "PingBiao_Eval_OtherAccordCheck";//@其他项费用检测表
            // Rows are added positionally, so this column order must match the object array built
            // in InsertError_OtherItem. The same list goes to BeginInsert and to the bulk save.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 做清标任务所需准备
        //  说明：一定要重写，在做清标任务之前做一些准备工作(如得到所有文件所有补充项的集合),标段级实现
        /// </summary>
        /// <param name="BiaoDuanGuid">标段Guid</param>      
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            //1、暂列项目金额
            lstPBOtherItemZLDv = new Dictionary<string, DataTable>();
            // The config string is appended raw after the quoted conditions, so it must be SQL
            // text that narrows the rows further. Bidder rows are filtered by both section and
            // bidder.
            DataTable dtPBDanWeiGGJHZ = ExecuteDataView("SELECT Row_ID,DANWEIGCNO,DanWeiGCName,OrderNum,OtherItemName,TotalPrice FROM PingBiao_TB_OtherItem WHERE BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + PBOtherItemZLConfig + " ").Table;
            foreach (DataRow item in dtPBDanWeiGGJHZ.Rows)
            {
                if (!lstPBOtherItemZLDv.ContainsKey(item["DANWEIGCNO"].ToString()))
                {
                    // Clone copies only the schema, giving each unit project an empty table with
                    // the query's columns. Rows are then copied value by value, so each dictionary
                    // table holds its own rows.
                    lstPBOtherItemZLDv.Add(item["DANWEIGCNO"].ToString(), dtPBDanWeiGGJHZ.Clone());
                }
                DataRow dr = lstPBOtherItemZLDv[item["DANWEIGCNO"].ToString()].NewRow();
                foreach (DataColumn dc in dtPBDanWeiGGJHZ.Columns)
                {
                    dr[dc.ColumnName] = item[dc.ColumnName];
                }
                lstPBOtherItemZLDv[item["DANWEIGCNO"].ToString()].Rows.Add(dr);
            }
            //2、专业工程暂估价
            lstPBOtherItemZYGCZGJDv = new Dictionary<string, DataTable>();
            DataTable dtPBDanWeiGGJZY = ExecuteDataView("SELECT Row_ID,DANWEIGCNO,DanWeiGCName,OrderNum,OtherItemName,TotalPrice FROM PingBiao_TB_OtherItem WHERE BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + PBOtherItemZYConfig + " ").Table;
            foreach (DataRow item in dtPBDanWeiGGJZY.Rows)
            {
                if (!lstPBOtherItemZYGCZGJDv.ContainsKey(item["DANWEIGCNO"].ToString()))
                {
                    lstPBOtherItemZYGCZGJDv.Add(item["DANWEIGCNO"].ToString(), dtPBDanWeiGGJZY.Clone());
                }
                DataRow dr = lstPBOtherItemZYGCZGJDv[item["DANWEIGCNO"].ToString()].NewRow();
                foreach (DataColumn dc in dtPBDanWeiGGJZY.Columns)
                {
                    dr[dc.ColumnName] = item[dc.ColumnName];
                }
                lstPBOtherItemZYGCZGJDv[item["DANWEIGCNO"].ToString()].Rows.Add(dr);
            }
            //3、暂列项目金额：业主暂列金额
            lstZBOtherItemZLDv = new Dictionary<string, DataTable>();
            // Reference rows are not filtered by DanWeiGuid, so one set serves every bidder of the
            // section. It is still reloaded on each bidder-level call.
            DataTable dtZBDanWeiGGJHZ = ExecuteDataView("SELECT Row_ID,DANWEIGCNO,DanWeiGCName,OrderNum,OtherItemName,TotalPrice FROM PingBiao_ZB_OtherItem WHERE BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'" + PBOtherItemZLConfig + " ").Table;
            foreach (DataRow item in dtZBDanWeiGGJHZ.Rows)
            {
                if (!lstZBOtherItemZLDv.ContainsKey(item["DANWEIGCNO"].ToString()))
                {
                    lstZBOtherItemZLDv.Add(item["DANWEIGCNO"].ToString(), dtZBDanWeiGGJHZ.Clone());
                }
                DataRow dr = lstZBOtherItemZLDv[item["DANWEIGCNO"].ToString()].NewRow();
                foreach (DataColumn dc in dtZBDanWeiGGJHZ.Columns)
                {
                    dr[dc.ColumnName] = item[dc.ColumnName];
                }
                lstZBOtherItemZLDv[item["DANWEIGCNO"].ToString()].Rows.Add(dr);
            }
            //4、专业工程暂估价
            lstZBOtherItemZYGCZGJDv = new Dictionary<string, DataTable>();
            DataTable dtZBDanWeiGGJZY = ExecuteDataView("SELECT Row_ID,DANWEIGCNO,DanWeiGCName,OrderNum,OtherItemName,TotalPrice FROM PingBiao_ZB_OtherItem WHERE BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'" + PBOtherItemZYConfig + " ").Table;
            foreach (DataRow item in dtZBDanWeiGGJZY.Rows)
            {
                if (!lstZBOtherItemZYGCZGJDv.ContainsKey(item["DANWEIGCNO"].ToString()))
                {
                    lstZBOtherItemZYGCZGJDv.Add(item["DANWEIGCNO"].ToString(), dtZBDanWeiGGJZY.Clone());
                }
                DataRow dr = lstZBOtherItemZYGCZGJDv[item["DANWEIGCNO"].ToString()].NewRow();
                foreach (DataColumn dc in dtZBDanWeiGGJZY.Columns)
                {
                    dr[dc.ColumnName] = item[dc.ColumnName];
                }
                lstZBOtherItemZYGCZGJDv[item["DANWEIGCNO"].ToString()].Rows.Add(dr);
            }

            // The buffer is created before base.CheckItem is called. The unit-project overload
            // also creates it if it is still null.
            dtError_OtherItem = BeginInsert(tableName, fieldList);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }
        /// <summary>
        /// 做清标任务具体实现
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Each unit project starts with an empty buffer. The previous unit project's rows were
            // already saved, and clearing keeps them from being written twice.
            if (dtError_OtherItem == null)
            {
                dtError_OtherItem = BeginInsert(tableName, fieldList);
            }
            else 
            {
                dtError_OtherItem.Clear();
            }
            DataView dv = null;
            // A unit project missing from a dictionary gets an empty DataView whose Count is 0.
            // That makes the matching check below skip instead of indexing a row that does not
            // exist.
            if (lstPBOtherItemZLDv.ContainsKey(DanWeiGCNo))
            {
                dv = lstPBOtherItemZLDv[DanWeiGCNo].DefaultView;
            }
            else
            {
                dv = new DataView();
            }
            DataView dv1 = null;
            if (lstPBOtherItemZYGCZGJDv .ContainsKey(DanWeiGCNo))
            {
                dv1 = lstPBOtherItemZYGCZGJDv[DanWeiGCNo].DefaultView;
            }
            else
            {
                dv1 = new DataView();
            }
            DataView dv2 = null;
            if (lstZBOtherItemZLDv.ContainsKey(DanWeiGCNo))
            {
                dv2 = lstZBOtherItemZLDv[DanWeiGCNo].DefaultView;
            }
            else
            {
                dv2 = new DataView();
            }
            DataView dv3 = null;
            if (lstZBOtherItemZYGCZGJDv.ContainsKey(DanWeiGCNo))
            {
                dv3 = lstZBOtherItemZYGCZGJDv[DanWeiGCNo].DefaultView;
            }
            else
            {
                dv3 = new DataView();
            }
            ///避免出现暂列金额对应的清单漏项目，此时会导致用户以为暂列金额没有漏项目导致清标引擎没有分析到
            if (QingBiaoCfg.QtxmZLJEError && dv.Count > 0 && dv2.Count > 0)//暂列项目金额错误
            {
                // Only the first row on each side is compared, and a null or empty TotalPrice
                // counts as 0. For example, bid 50000 against reference 60000 differs, and the row
                // records TiaoZhengTotal = 60000 - 50000 = 10000, the reference minus the bid.
                decimal PBZanLieJE = string.IsNullOrEmpty(Convert.ToString(dv[0]["TotalPrice"])) ? 0 : Convert.ToDecimal(dv[0]["TotalPrice"]);//投标暂列金额
                decimal ZBZanLieJE = string.IsNullOrEmpty(Convert.ToString(dv2[0]["TotalPrice"])) ? 0 : Convert.ToDecimal(dv2[0]["TotalPrice"]);//标底暂列金额
                if (PBZanLieJE != ZBZanLieJE)//不同
                {
                    // ErrorNum is 1. The unit-project number and name, order number and item name
                    // all come from the bidder row, so the mismatch is filed under the bidder's
                    // entry.
                    InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, dv[0]["DanWeiGCNo"].ToString(), dv[0]["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName,
                         dv[0]["OrderNum"].ToString(), dv[0]["OtherItemName"].ToString(), "错误暂列金额：" + ComFunction.FormatXiaoShuCount(PBZanLieJE, 2), "正确暂列金额：" + ComFunction.FormatXiaoShuCount(ZBZanLieJE, 2), 1, ZBZanLieJE - PBZanLieJE, "100", "其他项目", "暂列金额不同",
                         Convert.ToInt32(dv[0]["Row_ID"]));
                }
            }
            if (QingBiaoCfg.QtxmZYGCZGJError && dv1.Count > 0 && dv3.Count > 0)//专业工程暂估价错误
            {
                // TotalPrice is kept as text, with empty replaced by "0", then converted for the
                // comparison, so "1000" and "1000.00" count as equal. A non-numeric value makes
                // Convert.ToDecimal throw.
                string PBZYGCZGJ = string.IsNullOrEmpty(dv1[0]["TotalPrice"].ToString()) ? "0" : dv1[0]["TotalPrice"].ToString();
                string ZBZYGCZGJ = string.IsNullOrEmpty(dv3[0]["TotalPrice"].ToString()) ? "0" : dv3[0]["TotalPrice"].ToString();
                if (Convert.ToDecimal(PBZYGCZGJ) != Convert.ToDecimal(ZBZYGCZGJ))//不同
                {
                    // The adjustment is again reference minus bid, e.g. reference 200000 and bid
                    // 180000 give 20000.
                    InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, dv1[0]["DanWeiGCNo"].ToString(), dv1[0]["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName,
                        dv1[0]["OrderNum"].ToString(), dv1[0]["OtherItemName"].ToString(), "错误专业工程暂估价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(PBZYGCZGJ), 2), "正确专业工程暂估价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(ZBZYGCZGJ), 2), 1, Convert.ToDecimal(ZBZYGCZGJ) - Convert.ToDecimal(PBZYGCZGJ), "100", "其他项目", "专业工程暂估价不同",
                        Convert.ToInt32(dv1[0]["Row_ID"]));
                }
            }
           
            // The bulk save runs only when at least one error was buffered for this unit project,
            // so no empty write is made.
            if (dtError_OtherItem.Rows.Count > 0)
            {
                ExecDBSaveTable_SqlBulkCopy(dtError_OtherItem, tableName, 500, fieldList);
            }
        }
        /// <summary>
        /// 插入一行错误项
        /// </summary>
        /// <param name="dtError"></param>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="XH"></param>
        /// <param name="ItemName"></param>
        /// <param name="ErrorContent"></param>
        /// <param name="RightContent"></param>
        /// <param name="ErrorNum"></param>
        /// <param name="TiaoZhengTotal"></param>
        /// <param name="TiaoZhengType"></param>
        /// <param name="ErrorDescription"></param>
        /// <param name="ErrorType"></param>
        /// <param name="RowID_QingDanItem"></param>
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent,
          string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // Values go in fieldList order: a fresh Guid as RowGuid, then the arguments, with
            // ISTiaoZheng fixed at "0" and TiaoZhengRemark empty. ErrorDescription and ErrorType
            // fill the last two columns, in that order.
            object[] obj = { Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, TiaoZhengType, "0", "", ErrorDescription, ErrorType };
            dtError.Rows.Add(obj);
        }

        /// <summary>
        /// 清标重置
        /// </summary>
        public void PingBiao_OtherAccordCheck_Reset()
        {
            // Deletes every row of the section from the shared result table, whichever check wrote
            // it. BiaoDuanGuid here is the inherited member, not a parameter.
            ExecuteNonQuery("delete from PingBiao_Eval_OtherAccordCheck where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'");
        }
        public override void QingBiao_Reset()
        {
            // Runs the same delete as PingBiao_OtherAccordCheck_Reset, as this class's override of
            // the base QingBiao_Reset.
            ExecuteNonQuery("delete from PingBiao_Eval_OtherAccordCheck where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'");
        }        
    }
}
