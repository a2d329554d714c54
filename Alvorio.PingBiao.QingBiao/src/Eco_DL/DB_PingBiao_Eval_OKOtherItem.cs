/*
 * Compares two amounts from a bidder's other items (其他项目) with the tender values for each
 * sub-project: the 暂列金额 row and the 专业工程暂估价 row. Differences are recorded in
 * PingBiao_Eval_OtherAccordCheck. Four queries select bid and tender rows, narrowed by the
 * PBOtherItemZLConfig and PBOtherItemZYConfig SQL text, and each enabled check compares only the
 * first row on each side. The two reset methods delete this table's rows for the current section.
 */
using System;
using System.Data;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
    public class DB_PingBiao_Eval_OKOtherItem : QingBiaoBase
    {
        protected string tableName = "";
        protected string fieldList = "";

        public DB_PingBiao_Eval_OKOtherItem()
        {
            // Same table and column list as DB_PingBiao_Eval_OKJiRiGMX.
            tableName = "PingBiao_Eval_OtherAccordCheck";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        private static string SqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable dt = BeginInsert(tableName, fieldList);
            // Each config string is inserted verbatim between the DanWeiGuid and DanWeiGCNo
            // conditions, so it has to be SQL text that fits at that point; the tender queries
            // have no bidder condition.
            DataView DBTBZLZJ = this.ExecuteDataView("select * from PingBiao_TB_OtherItem where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + SqlValue(DanWeiGuid) + "'" + PBOtherItemZLConfig + " and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");
            DataView DBTBZYGCZGJ = this.ExecuteDataView("select * from PingBiao_TB_OtherItem where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + SqlValue(DanWeiGuid) + "'" + PBOtherItemZYConfig + " and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");
            DataView DBZBZLZJ = this.ExecuteDataView("select * from PingBiao_ZB_OtherItem where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'" + PBOtherItemZLConfig + " and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");
            DataView DBZBZYGCZGJ = this.ExecuteDataView("select * from PingBiao_ZB_OtherItem where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'" + PBOtherItemZYConfig + " and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");

            if (QingBiaoCfgDL.QtxmZLJEError)
                if (DBTBZLZJ.Count > 0 && DBZBZLZJ.Count > 0)
                {
                    // An empty or DBNull TotalPrice counts as 0, since Convert.ToString turns
                    // DBNull into an empty string.
                    decimal TBZLJE = string.IsNullOrEmpty(Convert.ToString(DBTBZLZJ[0]["TotalPrice"])) ? 0 : Convert.ToDecimal(DBTBZLZJ[0]["TotalPrice"]);
                    decimal ZBZLJE = string.IsNullOrEmpty(Convert.ToString(DBZBZLZJ[0]["TotalPrice"])) ? 0 : Convert.ToDecimal(DBZBZLZJ[0]["TotalPrice"]);
                    if (TBZLJE != ZBZLJE)
                    {
                        // The adjustment is tender minus bid: a tender of 100000 and a bid of
                        // 90000 give 10000. The bid row's OrderNum and OtherItemName identify the
                        // item.
                        this.InsertError_OtherItem(ref dt, BiaoDuanGuid, DBTBZLZJ[0]["DanWeiGCNo"].ToString(), DBTBZLZJ[0]["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName
                        , DBTBZLZJ[0]["OrderNum"].ToString(), DBTBZLZJ[0]["OtherItemName"].ToString(), "错误暂列金额：" + ComFunction.FormatXiaoShuCount(TBZLJE, 2), "正确暂列金额：" + ComFunction.FormatXiaoShuCount(ZBZLJE, 2)
                            , 1, ZBZLJE - TBZLJE, "100", "其他项目", "暂列金额", Convert.ToInt32(DBTBZLZJ[0]["Row_ID"]));
                    }
                }

            if (QingBiaoCfgDL.QtxmZYGCZGJError)
                if (DBTBZYGCZGJ.Count > 0 && DBZBZYGCZGJ.Count > 0)
                {
                    // Kept as strings with "0" for empty values, and converted to decimal for the
                    // comparison and the message text.
                    string TBZYZGJ = string.IsNullOrEmpty(DBTBZYGCZGJ[0]["TotalPrice"].ToString()) ? "0" : DBTBZYGCZGJ[0]["TotalPrice"].ToString();
                    string ZBZYZGJ = string.IsNullOrEmpty(DBZBZYGCZGJ[0]["TotalPrice"].ToString()) ? "0" : DBZBZYGCZGJ[0]["TotalPrice"].ToString();

                    if (Convert.ToDecimal(TBZYZGJ) != Convert.ToDecimal(ZBZYZGJ))
                    {
                        this.InsertError_OtherItem(ref dt, BiaoDuanGuid, DBTBZYGCZGJ[0]["DanWeiGCNo"].ToString(), DBTBZYGCZGJ[0]["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName
                        , DBTBZYGCZGJ[0]["OrderNum"].ToString(), DBTBZYGCZGJ[0]["OtherItemName"].ToString(), "错误专业工程暂估价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(TBZYZGJ), 2), "正确专业工程暂估价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(ZBZYZGJ), 2)
                            , 1, Convert.ToDecimal(ZBZYZGJ) - Convert.ToDecimal(TBZYZGJ), "100", "其他项目", "专业工程暂估价", Convert.ToInt32(DBTBZYGCZGJ[0]["Row_ID"]));

                    }
                }

            ExecDBSaveTable_SqlBulkCopy(dt, tableName, 500, fieldList);
        }

        /// <summary>
        /// Rows.Add fills columns by position, so the order follows fieldList, with ISTiaoZheng "0"
        /// and TiaoZhengRemark empty.
        /// </summary>
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo
        , string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            object[] data = { System.Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo
                                , DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, TiaoZhengType
                                ,"0" //任务ISTiaoZheng
                                ,"" //任务TiaoZhengRemark
                                ,ErrorDescription
                                    ,ErrorType};
            dtError.Rows.Add(data);
        }

        /// <summary>
        /// 投标方清单重置
        /// </summary>
        public void PingBiao_OtherAccordCheck_Reset()
        {
            // Deletes every finding for the section in PingBiao_Eval_OtherAccordCheck, including
            // the day-work rows that DB_PingBiao_Eval_OKJiRiGMX writes to the same table.
            this.ExecuteNonQuery("delete from PingBiao_Eval_OtherAccordCheck where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'");
        }
        //清标配置功能
        public override void QingBiao_Reset()
        {
            // Runs the same delete as PingBiao_OtherAccordCheck_Reset, as the QingBiao_Reset
            // override.
            this.ExecuteNonQuery("delete from PingBiao_Eval_OtherAccordCheck where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'");
        }
    }
}
