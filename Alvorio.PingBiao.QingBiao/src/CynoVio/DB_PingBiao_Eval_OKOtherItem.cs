/*
 * Checks a bidder's other items for one unit project by comparing the provisional sum (暂列金额) and
 * the specialist-work estimate (专业工程暂估价) with the tender's. Mismatches go to
 * PingBiao_Eval_OtherAccordCheck, the table the day-work check also writes. Only the five-argument
 * CheckItem is overridden. It runs four queries, compares the first row of each bid/tender pair
 * under its own QingBiaoCfgTL flag, and then bulk-saves. Both reset methods delete every row of
 * that table for the current section.
 */
using System;
using System.Linq;
using System.Data;

namespace Alvorio.PingBiao.QingBiao.CynoVio
{
    public class DB_PingBiao_Eval_OKOtherItem : QingBiaoBase
    {
        protected string tableName = "";
        protected string fieldList = "";
        public DB_PingBiao_Eval_OKOtherItem()
        {
            this.tableName = "PingBiao_Eval_OtherAccordCheck";
            // InsertError_OtherItem fills its values in this column order, so the two must change
            // together.
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        #region 清单符合性检查,供安微使用
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable tableAdd = this.BeginInsert(tableName, fieldList);
            // PBOtherItemZLConfig and PBOtherItemZYConfig are concatenated as raw SQL between the
            // unit filter and the project filter. The two tender queries below have no DanWeiGuid
            // filter.
            DataView tbItems_ZongLan = this.ExecuteDataView("select * from PingBiao_TB_OtherItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + PBOtherItemZLConfig + " and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");
            DataView tbItems_ZhuanYe = this.ExecuteDataView("select * from PingBiao_TB_OtherItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + PBOtherItemZYConfig + " and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");
            DataView zbItems_ZongLan = this.ExecuteDataView("select * from PingBiao_ZB_OtherItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'" + PBOtherItemZLConfig + " and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");
            DataView zbItems_ZhuanYe = this.ExecuteDataView("select * from PingBiao_ZB_OtherItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'" + PBOtherItemZYConfig + " and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");

            //错误判断暂列金额
            if (QingBiaoCfgTL.QtxmZLJEError == true && tbItems_ZongLan.Count > 0 && zbItems_ZongLan.Count > 0)
            {
                // An empty or DBNull TotalPrice counts as 0, since Convert.ToString of DBNull
                // gives "".
                decimal tbTotal = string.IsNullOrEmpty(Convert.ToString(tbItems_ZongLan[0]["TotalPrice"])) == true ? 0 : Convert.ToDecimal(tbItems_ZongLan[0]["TotalPrice"]);
                decimal zbTotal = string.IsNullOrEmpty(Convert.ToString(zbItems_ZongLan[0]["TotalPrice"])) == true ? 0 : Convert.ToDecimal(zbItems_ZongLan[0]["TotalPrice"]);
                if (tbTotal != zbTotal)
                {
                    // The adjustment is tender minus bid: tender 100000 and bid 90000 give 10000.
                    // The bid row's order number, name and Row_ID are used.
                    this.InsertError_OtherItem(ref tableAdd, BiaoDuanGuid, tbItems_ZongLan[0]["DanWeiGCNo"].ToString(), tbItems_ZongLan[0]["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, tbItems_ZongLan[0]["OrderNum"].ToString(), tbItems_ZongLan[0]["OtherItemName"].ToString(), "错误暂列金额：" + ComFunction.FormatXiaoShuCount(tbTotal, 2), "正确暂列金额：" + ComFunction.FormatXiaoShuCount(zbTotal, 2), 1, (zbTotal - tbTotal), "100", "其他项目", "暂列金额", Convert.ToInt32(tbItems_ZongLan[0]["Row_ID"]));
                }
            }

            //错误判断专业工程暂估价
            if (QingBiaoCfgTL.QtxmZYGCZGJError == true && tbItems_ZhuanYe.Count > 0 && zbItems_ZhuanYe.Count > 0)
            {
                // Same empty-to-zero rule, applied as strings: "" becomes "0" before both sides
                // are converted to decimal.
                string tbTotal = string.IsNullOrEmpty(tbItems_ZhuanYe[0]["TotalPrice"].ToString()) ? "0" : tbItems_ZhuanYe[0]["TotalPrice"].ToString();
                string zbTotal = string.IsNullOrEmpty(zbItems_ZhuanYe[0]["TotalPrice"].ToString()) ? "0" : zbItems_ZhuanYe[0]["TotalPrice"].ToString();
                if (Convert.ToDecimal(tbTotal) != Convert.ToDecimal(zbTotal))
                {
                    // The adjustment is the tender estimate minus the bid estimate, so an
                    // underpriced bid gives a positive amount.
                    this.InsertError_OtherItem(ref tableAdd, BiaoDuanGuid, tbItems_ZhuanYe[0]["DanWeiGCNo"].ToString(), tbItems_ZhuanYe[0]["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, tbItems_ZhuanYe[0]["OrderNum"].ToString(), tbItems_ZhuanYe[0]["OtherItemName"].ToString(), "错误专业工程暂估价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(tbTotal), 2), "正确专业工程暂估价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(zbTotal), 2), 1, (Convert.ToDecimal(zbTotal) - Convert.ToDecimal(tbTotal)), "100", "其他项目", "专业工程暂估价", Convert.ToInt32(tbItems_ZhuanYe[0]["Row_ID"]));
                }
            }
            // Single bulk save in batches of 500. Nothing is written if either query or conversion
            // above throws.
            this.ExecDBSaveTable_SqlBulkCopy(tableAdd, tableName, 500, fieldList);
        }
        #endregion

        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // Rows.Add maps by column position. "0" fills ISTiaoZheng and "" fills
            // TiaoZhengRemark, following fieldList.
            object[] addValues = new object[]
            {
                System.Guid.NewGuid().ToString(), BiaoDuanGuid,DanWeiGCNo,DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, ErrorContent,
                RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,"0","",ErrorDescription,ErrorType
            };
            dtError.Rows.Add(addValues);
        }

        public void PingBiao_OtherAccordCheck_Reset()
        {
            // Deletes every row for this.BiaoDuanGuid across all units, including rows the
            // day-work check wrote to the same table.
            this.ExecuteNonQuery("delete from PingBiao_Eval_OtherAccordCheck where BiaoDuanGuid='" + EscapeSql(this.BiaoDuanGuid) + "'");
        }

        public override void QingBiao_Reset()
        {
            // Same delete as PingBiao_OtherAccordCheck_Reset, reached through the base class's
            // reset override.
            this.ExecuteNonQuery("delete from PingBiao_Eval_OtherAccordCheck where BiaoDuanGuid='" + EscapeSql(this.BiaoDuanGuid) + "'");
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes for the SQL literals, for example a'b becomes a''b. Null
            // becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
