/*
 * Compares a bidder's 计日工 (day-work) detail list with the tender's list for one unit project and
 * writes each mismatch as a row to PingBiao_Eval_OtherAccordCheck. Before handing on to the base
 * class, the public CheckItem overloads load the tender items for the section and the bidder items
 * for a unit. The protected five-argument override does the per-project work. It fetches both
 * lists, reports tender keys missing from the bid, bid keys absent from the tender, name and
 * quantity differences, and repeated entries, each under its own QingBiaoCfgTL flag. All rows
 * collect in one DataTable from BeginInsert and are bulk-saved once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Alvorio.PingBiao.QingBiao.Entity;
namespace Alvorio.PingBiao.QingBiao.CynoVio
{
    //清单校审，计日工明细列表，符合性检查，安微版
    public class DB_PingBiao_Eval_OKJiRiGMX : QingBiaoBase
    {
        /// <summary>
        /// Tender items for the whole section. The one-argument CheckItem loads them, and the
        /// three-argument overload reuses them while they are non-null.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_JiRiGMX>> lstZBs;
        /// <summary>
        /// Bidder items for the unit last passed to the three-argument CheckItem. Every such call
        /// replaces them.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_JiRiGMX>> lstTBs;
        protected string tableName = "";
        protected string fieldList = "";
        public DB_PingBiao_Eval_OKJiRiGMX()
        {
            this.tableName = "PingBiao_Eval_OtherAccordCheck";
            // InsertError_OtherItem fills its value array in this column order, so the two must
            // change together.
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        #region 清单符合性检查,供安微使用
        /// <summary>
        /// 清单符合性检查
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        public override void CheckItem(string BiaoDuanGuid)
        {
            this.lstZBs = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }

        /// <summary>
        ///  清单符合性检查
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Loads only when the one-argument overload has not already done so. Checking several
            // units of one section therefore queries the tender items once.
            if (this.lstZBs == null)
            {
                this.lstZBs = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid);
            }
            this.lstTBs = new PingBiao_TB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable tableAdd = this.BeginInsert(tableName, fieldList);
            // Matching below is by dictionary key alone: ContainsKey on one list with a key from
            // the other decides whether an item is missing or extra.
            Dictionary<string, PingBiao_TB_JiRiGMX> tbItems = new PingBiao_TB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            Dictionary<string, PingBiao_ZB_JiRiGMX> zbItems = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
            DataView qdTotalItems = this.ExecuteDataView("select * from PingBiao_ZB_JiRiGMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' order by xh");
            string xh = "", zdmc = "", tzsm = "", szsm = "", cwlx = "";
            decimal zdsl = 0, zhdj = 0;
            // Each tender key absent from the bid gives one 缺项目 row. The row has the tender name
            // as right content, one error, zero adjustment, code "100" and row id 0.
            if (QingBiaoCfgTL.JrgQueXiang)
            {
                foreach (KeyValuePair<string, PingBiao_ZB_JiRiGMX> de in zbItems)
                {
                    if (!tbItems.ContainsKey(de.Key))//错误，漏清单
                    {
                        this.InsertError_OtherItem(ref tableAdd, BiaoDuanGuid, de.Value.DanWeiGCNO, de.Value.DanWeiGCName, DanWeiGuid, DanWeiName, (de.Value.Xh), (de.Value.Mc), "", (de.Value.Mc), 1, 0, "100", "计日工", "缺项目", 0);
                    }
                }
            }
            // Resets the scratch variables before the bid pass, so nothing from the missing-item
            // pass leaks in.
            xh = ""; szsm = ""; tzsm = ""; cwlx = ""; zdmc = ""; zdsl = 0; zhdj = 0;
            foreach (KeyValuePair<string, PingBiao_TB_JiRiGMX> item in tbItems)
            {
                xh = item.Value.Xh; zdmc = item.Value.Mc;
                zdsl = Convert.ToDecimal(item.Value.ZdSl); zhdj = Convert.ToDecimal(item.Value.Zhdj);
                // Cleared per item, so one item's messages never carry into the next row.
                szsm = ""; tzsm = ""; cwlx = "";
                int cwLength = qdTotalItems.Table.Select("XH='" + xh + "'").Length;//序号重复数量
                if (!zbItems.ContainsKey(item.Key))
                {
                    // Bid items with no tender key are reported only under this flag, with code
                    // "901" and the bid's Row_ID.
                    if (QingBiaoCfgTL.JrgDuoXiang)
                    {
                        this.InsertError_OtherItem(ref tableAdd, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, xh, zdmc, (item.Value.Mc), "", 1, 0, "901", "计日工", "多项目", item.Value.Row_ID);
                    }
                }
                else//规则检查
                {
                    // Names are compared only after both pass through
                    // ComFunction.FormatSpecialStr. Each failed check appends a label to szsm and
                    // a "~"-terminated part to tzsm and cwlx.
                    if (QingBiaoCfgTL.JrgMcError && ComFunction.FormatSpecialStr(zdmc) != ComFunction.FormatSpecialStr(zbItems[item.Key].Mc))
                    {
                        szsm += "名称,\r\n"; tzsm += "正确名称：" + zbItems[item.Key].Mc + "~"; cwlx += "错误名称：" + zdmc + "~";
                    }
                    // Both quantities go through ComFunction.FormatXiaoShuCount with 2 before
                    // comparing, and the same formatted values appear in the messages.
                    if (QingBiaoCfgTL.JrgSLError && ComFunction.FormatXiaoShuCount(zdsl, 2) != ComFunction.FormatXiaoShuCount(zbItems[item.Key].ZdSl, 2))
                    {
                        szsm += "数量,\r\n"; tzsm += "正确数量：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(zbItems[item.Key].ZdSl), 2) + "~";
                        cwlx += "错误数量：" + ComFunction.FormatXiaoShuCount(zdsl, 2) + "~";
                    }

                    // Strips only the trailing line break. The trailing comma stays so the count
                    // below works.
                    if (szsm.EndsWith("\r\n")) { szsm = szsm.Substring(0, szsm.Length - 2); }
                    if (szsm != "")
                    {
                        decimal tiaozhengTotal = 0;
                        // Only a quantity difference yields an amount. Example: unit price 50,
                        // tender quantity 10 and bid quantity 8 give 50 × (10 − 8) = 100. A
                        // name-only error keeps 0.
                        if (szsm.IndexOf("数量") != -1)
                        {
                            tiaozhengTotal = zhdj * (Convert.ToDecimal(zbItems[item.Key].ZdSl) - zdsl);
                        }
                        // The error count is the number of comma-separated labels. "名称,\r\n数量,"
                        // trims to "名称,\r\n数量" and splits into 2, while "名称," gives 1. szsm itself
                        // is stored as the error type.
                        this.InsertError_OtherItem(ref tableAdd, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, xh, zdmc, cwlx, tzsm, szsm.TrimEnd(',').Split(',').Length, tiaozhengTotal, "100", "计日工", szsm, item.Value.Row_ID);
                    }
                }
            }

            //重复计日工清单
            if (QingBiaoCfgTL.JrgCFError)
            {
                // GetRepeatQD is called on the same instance after GetItems for this project and
                // unit. Each returned entry becomes a row with type "24", one error and zero
                // adjustment, using the entry's own unit fields.
                PingBiao_TB_JiRiGMX qdItem = new PingBiao_TB_JiRiGMX(this); qdItem.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                foreach (PingBiao_TB_JiRiGMX cfItem in qdItem.GetRepeatQD())
                {
                    this.InsertError_OtherItem(ref tableAdd, BiaoDuanGuid, cfItem.DanWeiGCNO, cfItem.DanWeiGCName, cfItem.DanWeiGuid, cfItem.DanWeiName, cfItem.Xh, cfItem.Mc, "", "", 1, 0, "100", "计日工", "24", 0);
                }
            }
            // Nothing reaches the database before this single bulk save in batches of 500, so a
            // failure earlier in the method writes no rows.
            this.ExecDBSaveTable_SqlBulkCopy(tableAdd, tableName, 500, fieldList);
        }
        #endregion


        /// <summary>
        /// 添加一条符合性检查项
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
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // Rows.Add maps the array by column position. "0" fills ISTiaoZheng and "" fills
            // TiaoZhengRemark, following fieldList's order.
            object[] addValues = new object[]
            {
                System.Guid.NewGuid().ToString(), BiaoDuanGuid,DanWeiGCNo,DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, ErrorContent,
                RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,"0","",ErrorDescription,ErrorType
            };
            dtError.Rows.Add(addValues);
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes for the SQL string literals above, for example a'b becomes
            // a''b. Null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
