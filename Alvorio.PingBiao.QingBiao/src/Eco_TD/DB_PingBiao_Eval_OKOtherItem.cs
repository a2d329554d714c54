/*
 * Compares the total price of the bidder's PingBiao_TB_OtherItem rows against the tender's
 * PingBiao_ZB_OtherItem rows for one section and unit project. The rows fall into two groups,
 * picked by the PBOtherItemZLConfig and PBOtherItemZYConfig filters. Each check, when
 * QingBiaoCfgTD enables it, looks only at the first row of each view. It records one row in
 * PingBiao_Eval_OtherAccordCheck when the totals differ, with the tender total minus the bidder
 * total as the adjustment. The rows are bulk-saved at the end, and the two reset methods delete
 * every row for the section from that table.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Alvorio.PingBiao.QingBiao.Eco_TD
{
    public class DB_PingBiao_Eval_OKOtherItem : QingBiaoBase
    {

        /// <summary>
        /// Set in the constructor to the same table and columns DB_PingBiao_Eval_OKJiRiGMX uses.
        /// </summary>
        protected string tableName = "";
        protected string fieldList = "";

        public DB_PingBiao_Eval_OKOtherItem()
        {
            tableName = "PingBiao_Eval_OtherAccordCheck";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable dtError = BeginInsert(tableName, fieldList);
            // PBOtherItemZLConfig and PBOtherItemZYConfig are spliced into the WHERE clause
            // between two conditions, so each must be empty or start with a connective such as "
            // and " for the query to parse. The bidder views filter by DanWeiGuid; the tender
            // views below do not.
            DataView dvTBZLXMQD = ExecuteDataView("select * from PingBiao_TB_OtherItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + PBOtherItemZLConfig + " and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");
            DataView dvTBZYXMQD = ExecuteDataView("select * from PingBiao_TB_OtherItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + PBOtherItemZYConfig + " and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");

            DataView dvZBZLXMQD = ExecuteDataView("select * from PingBiao_ZB_OtherItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'" + PBOtherItemZLConfig + " and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");
            DataView dvZBZYXMQD = ExecuteDataView("select * from PingBiao_ZB_OtherItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'" + PBOtherItemZYConfig + " and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");
           
            if (QingBiaoCfgTD.QtxmZLJEError)
            {
                // Both views need at least one row, and only the first row of each is compared; if
                // either side has none, no error is recorded.
                if (dvTBZLXMQD.Count > 0 && dvZBZLXMQD.Count > 0)
                {
                    // A null or empty TotalPrice counts as 0, since Convert.ToString of DBNull
                    // gives an empty string.
                    decimal ztzlje = string.IsNullOrEmpty(Convert.ToString(dvTBZLXMQD[0]["TotalPrice"])) ? 0 : Convert.ToDecimal(dvTBZLXMQD[0]["TotalPrice"]);
                    decimal zbzlje = string.IsNullOrEmpty(Convert.ToString(dvZBZLXMQD[0]["TotalPrice"])) ? 0 : Convert.ToDecimal(dvZBZLXMQD[0]["TotalPrice"]);
                    if (ztzlje != zbzlje)
                    {
                        
                        // The adjustment is tender minus bidder: tender 100000 and bidder 80000
                        // give 20000, and a bidder above the tender gives a negative amount. Row
                        // fields come from the bidder's first row.
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, dvTBZLXMQD[0]["DanWeiGCNo"].ToString(), dvTBZLXMQD[0]["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, dvTBZLXMQD[0]["OrderNum"].ToString(), dvTBZLXMQD[0]["OtherItemName"].ToString(), "错误暂列金额：" + ComFunction.FormatXiaoShuCount(ztzlje, 2), "正确暂列金额：" + ComFunction.FormatXiaoShuCount(zbzlje, 2), 1, zbzlje - ztzlje, "100", "其他项目", "暂列金额", Convert.ToInt32(dvTBZLXMQD[0]["Row_ID"]));
                    }
                }
            }
            if (QingBiaoCfgTD.QtxmZYGCZGJError)
            {
                if (dvTBZYXMQD.Count > 0 && dvZBZYXMQD.Count > 0)
                {
                    // The same comparison, done through strings, with an empty TotalPrice replaced
                    // by "0" before parsing.
                    string ztzygczgjStr = string.IsNullOrEmpty(dvTBZYXMQD[0]["TotalPrice"].ToString()) ? "0" : dvTBZYXMQD[0]["TotalPrice"].ToString();
                    string zbzygczgjStr = string.IsNullOrEmpty(dvZBZYXMQD[0]["TotalPrice"].ToString()) ? "0" : dvZBZYXMQD[0]["TotalPrice"].ToString();
                    if (Convert.ToDecimal(ztzygczgjStr) != Convert.ToDecimal(zbzygczgjStr))
                    {
                        decimal ztzygczgj = Convert.ToDecimal(ztzygczgjStr);
                        decimal zbzygczgj = Convert.ToDecimal(zbzygczgjStr);
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, dvTBZYXMQD[0]["DanWeiGCNo"].ToString(), dvTBZYXMQD[0]["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, dvTBZYXMQD[0]["OrderNum"].ToString(), dvTBZYXMQD[0]["OtherItemName"].ToString(), "错误专业工程暂估价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(ztzygczgj), 2), "正确专业工程暂估价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(zbzygczgj), 2), 1, Convert.ToDecimal(zbzygczgj) - Convert.ToDecimal(ztzygczgj), "100", "其他项目", "专业工程暂估价", Convert.ToInt32(dvTBZYXMQD[0]["Row_ID"]));
                    }
                }
            }

            // Saves the collected rows, at most two here, in batches of 500.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }
        /// <summary>
        /// Builds 17 values in fieldList order, with a new GUID as RowGuid, ISTiaoZheng "0" and an
        /// empty TiaoZhengRemark.
        /// </summary>
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            object[] objs = new object[] { 
                System.Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, 
                ItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal,TiaoZhengType , "0", "", ErrorDescription, ErrorType
             };
            dtError.Rows.Add(objs);
        }

        /// <summary>
        /// 重置异常
        /// </summary>
        public void PingBiao_OtherAccordCheck_Reset()
        {
            // Deletes every row for the instance's BiaoDuanGuid, including rows written by
            // DB_PingBiao_Eval_OKJiRiGMX, which stores into the same table.
            ExecuteNonQuery("delete from PingBiao_Eval_OtherAccordCheck where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'");
        }

        /// <summary>
        /// 重置评标异常(专家认为该异常忽略)
        /// </summary>
        public override void QingBiao_Reset()
        {
            // Runs the same delete as PingBiao_OtherAccordCheck_Reset.
            ExecuteNonQuery("delete from PingBiao_Eval_OtherAccordCheck where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'");
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal; null is
            // returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
