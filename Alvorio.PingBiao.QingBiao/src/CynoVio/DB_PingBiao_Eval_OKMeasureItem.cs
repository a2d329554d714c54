/*
 * Compares a bidder's 措施项目二 measure items with the tender's for one unit project and bulk-saves
 * each finding to PingBiao_Eval_MeasureAccordCheck. The public CheckItem overloads cache tender
 * items per section and bidder items per unit before deferring to the base class. The protected
 * five-argument override matches both lists by key and runs three flag-gated passes in order. The
 * first finds tender items missing from the bid and prices them through GetTiaoZhengJE. The second
 * finds name, unit and quantity differences on matched items, and the third finds repeated bid
 * entries. InsertError_Csxm2Item appends each finding positionally to the DataTable from
 * BeginInsert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Alvorio.PingBiao.QingBiao.Entity;
namespace Alvorio.PingBiao.QingBiao.CynoVio
{
    //清单校审，措施项目执行,符合性检查，安微版
    public class DB_PingBiao_Eval_OKMeasureItem : QingBiaoBase
    {
        /// <summary>
        /// Tender items for the section. They are loaded by the one-argument CheckItem and kept
        /// while non-null.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem>> lstZBs;
        /// <summary>
        /// Bidder items for the unit of the latest three-argument CheckItem call.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_MeasureItem>> lstTBs;
        protected string tableName = "";
        protected string fieldList = "";
        public DB_PingBiao_Eval_OKMeasureItem()
        {
            this.tableName = "PingBiao_Eval_MeasureAccordCheck";
            // Here ISTiaoZheng precedes TiaoZhengType and RowID_QingDanItem comes last, unlike the
            // other check table. InsertError_Csxm2Item's value array follows this exact order.
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,MeasureItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorDescription,ErrorType,RowID_QingDanItem";
        }

        public override void CheckItem(string BiaoDuanGuid)
        {
            this.lstZBs = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }

        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Skips the tender query when the one-argument overload has already filled lstZBs.
            if (this.lstZBs == null)
            {
                this.lstZBs = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid);
            }
            this.lstTBs = new PingBiao_TB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable tableAdd = this.BeginInsert(tableName, fieldList);
            Dictionary<string, PingBiao_TB_MeasureItem> tbItems = new PingBiao_TB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            Dictionary<string, PingBiao_ZB_MeasureItem> zbItems = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
            // Each missing tender item records its name as right content with one error, code
            // "801" and type "8". Its amount is what GetTiaoZhengJE returns for "801".
            if (QingBiaoCfgTL.QueCsxm2)
            {
                foreach (KeyValuePair<string, PingBiao_ZB_MeasureItem> item in zbItems)
                {
                    if (!tbItems.ContainsKey(item.Key))
                    {
                        this.InsertError_Csxm2Item(ref tableAdd, BiaoDuanGuid, item.Value.DanWeiGcNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item.Value.OrderNum, item.Value.MeasureItemName, "", item.Value.MeasureItemName, 1, this.GetTiaoZhengJE(item.Value.OrderNum, DanWeiGCNo, DanWeiGuid, "801", "8"), "801", "措施项目二", "8", 0);
                    }
                }
            }
            // One flag gates all three comparisons. Bid keys that have no tender match are skipped
            // in this pass and not reported.
            if (QingBiaoCfgTL.Csxm2MCError)
            {
                foreach (KeyValuePair<string, PingBiao_TB_MeasureItem> item in tbItems)
                {
                    if (zbItems.ContainsKey(item.Key))
                    {
                        string OrderNum = item.Value.OrderNum, Name = item.Value.MeasureItemName;
                        string ErrorType = "", RightContent = "", ErrorContent = "";
                        // ErrorType collects one code per failed check: "1," for name, "3," for
                        // unit and "4," for quantity. For example, a name and unit mismatch gives
                        // "1,3,".
                        if (ComFunction.FormatSpecialStr(Name) != ComFunction.FormatSpecialStr(zbItems[item.Key].MeasureItemName))
                        {
                            ErrorType += "1,";
                            RightContent += "正确名称：" + zbItems[item.Key].MeasureItemName + "~";
                            ErrorContent += "错误名称：" + Name + "~";
                        }
                        if (ComFunction.FormatSpecialStr(item.Value.Unit) != ComFunction.FormatSpecialStr(zbItems[item.Key].Unit))
                        {
                            ErrorType += "3,";
                            RightContent += "正确单位：" + zbItems[item.Key].Unit + "~";
                            ErrorContent += "错误单位：" + item.Value.Unit + "~";
                        }
                        // Quantities are compared directly, without the formatting used for names
                        // and units.
                        if (item.Value.Quantity != zbItems[item.Key].Quantity)
                        {
                            ErrorType += "4,";
                            RightContent += "正确数量：" + ComFunction.GetQuantity(zbItems[item.Key].Quantity.ToString()) + "~";
                            ErrorContent += "错误数量：" + ComFunction.GetQuantity(item.Value.Quantity.ToString());
                        }

                        if (ErrorType != "")
                        {
                            // ComFunction.GetErrorType's result is split on '~'. Part [1] is
                            // parsed as the error count and part [0] is stored as the error type,
                            // with zero adjustment and code "100".
                            this.InsertError_Csxm2Item(ref tableAdd, BiaoDuanGuid, item.Value.DANWEIGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, OrderNum, Name, ErrorContent, RightContent, Convert.ToInt32(ComFunction.GetErrorType(ErrorType).Split('~')[1]), 0, "100", "措施项目二", ComFunction.GetErrorType(ErrorType).Split('~')[0], item.Value.Row_ID);
                        }
                    }
                }
            }
            if (QingBiaoCfgTL.Csxm2CFError)
            {
                // GetRepeatQD runs on the same instance after GetItems. Each returned entry
                // becomes a row with type "20", one error and its own Row_ID.
                PingBiao_TB_MeasureItem qdItem = new PingBiao_TB_MeasureItem(this); qdItem.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                foreach (PingBiao_TB_MeasureItem cfItem in qdItem.GetRepeatQD())
                {
                    this.InsertError_Csxm2Item(ref tableAdd, BiaoDuanGuid, cfItem.DANWEIGCNO, cfItem.DanWeiGCName, cfItem.DanWeiGuid, cfItem.DanWeiName, cfItem.OrderNum, cfItem.MeasureItemName, "", "", 1, 0, "100", "措施项目二", "20", cfItem.Row_ID);
                }
            }
            // The only database write in the method: one bulk save in batches of 500.
            this.ExecDBSaveTable_SqlBulkCopy(tableAdd, tableName, 500, fieldList);
        }

        /// <summary>
        /// 取措施项目给金额
        /// </summary>
        /// <param name="OrderNum"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="TiaoZhengType"></param>
        /// <param name="ErrorType"></param>
        /// <returns></returns>
        public decimal GetTiaoZhengJE(string OrderNum, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType, string ErrorType)
        {
            // Only "801" and "901" query the database, and every other code returns 0. This file
            // passes only "801".
            decimal JE = 0;
            if (TiaoZhengType == "801")
            {
                // There is no DanWeiGuid filter, so this takes the largest bid price for the order
                // number across all units of the section and project. For example, units priced
                // 1200 and 1500 give 1500. BiaoDuanGuid here is the inherited member, not a
                // parameter.
                string zbTotal = this.ExecuteToString("select max(zonghetotalprice) from PingBiao_TB_MeasureItem where OrderNum='" + EscapeSql(OrderNum) + "' and BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");
                // An empty string from the query leaves JE at 0.
                if (zbTotal != "") { JE = Convert.ToDecimal(zbTotal); }
                return JE;
            }
            else if (TiaoZhengType == "802")
            {
                return 0;
            }
            else if (TiaoZhengType == "803")
            {
                return 0;
            }
            else if (TiaoZhengType == "901")
            {
                string ZongHeTotalPrice = this.ExecuteToString("select zonghetotalprice from PingBiao_TB_MeasureItem where OrderNum='" + EscapeSql(OrderNum) + "' and BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                if (ZongHeTotalPrice != "") { JE = Convert.ToDecimal(ZongHeTotalPrice); }
                // Uses this unit's own price and negates it, so a price of 800 returns -800.
                return -JE;
            }
            else if (TiaoZhengType == "902")
            {
                return 0;
            }
            else if (TiaoZhengType == "100")
            {
                return 0;
            }
            else { return 0; }
        }

        /// <summary>
        /// 添加措施项目二符合性检查项
        /// </summary>
        /// <param name="dtError"></param>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="XH"></param>
        /// <param name="MeasureItemName"></param>
        /// <param name="ErrorContent"></param>
        /// <param name="RightContent"></param>
        /// <param name="ErrorNum"></param>
        /// <param name="TiaoZhengTotal"></param>
        /// <param name="TiaoZhengType"></param>
        /// <param name="ErrorDescription"></param>
        /// <param name="ErrorType"></param>
        /// <param name="RowID_QingDanItem"></param>
        public void InsertError_Csxm2Item(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string MeasureItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // Rows.Add maps by column position. "0" fills ISTiaoZheng and "" fills
            // TiaoZhengRemark, matching fieldList.
            object[] addValues = new object[]
            {
                System.Guid.NewGuid().ToString(), BiaoDuanGuid,DanWeiGCNo,DanWeiGCName, DanWeiGuid, DanWeiName, XH, MeasureItemName, ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,"0",TiaoZhengType,"",ErrorDescription,ErrorType,RowID_QingDanItem
            };
            dtError.Rows.Add(addValues);
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes for the SQL literals, for example a'b becomes a''b. Null
            // becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
