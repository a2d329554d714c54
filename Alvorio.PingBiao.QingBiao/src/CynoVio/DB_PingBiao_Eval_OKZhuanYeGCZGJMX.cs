/*
 * Compares a bidder's specialist-works provisional-estimate rows (TB) for one section and unit
 * project against the tenderer's rows (ZB), checking name, works content (Gcnr) and amount.
 * Differences are written as rows to PingBiao_Eval_OtherAccordCheck. The public CheckItem
 * overloads cache the tender items for the section and load the current bidder's items before
 * handing over to the base class. The protected overload collects missing, extra, mismatched and
 * repeated items into one DataTable, each gated by a QingBiaoCfgTL flag, and bulk-saves it at the
 * end. GetTiaoZhengJE queries column je of the tender table and je_Ok of the bidder table to price
 * each error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alvorio.PingBiao.QingBiao.Entity;
using System.Data;

namespace Alvorio.PingBiao.QingBiao.CynoVio
{
    /// <summary>
    /// 数据库检查-定标结果_专业工程暂估价明细表。检查【表DB_PingBiao_Eval_OKZhuanYeGCZGJMX】
    /// </summary>
    public class DB_PingBiao_Eval_OKZhuanYeGCZGJMX : QingBiaoBase
    {
        /// <summary>
        /// Tender items for the whole section from GetItems(BiaoDuanGuid); kept across bidders once
        /// loaded.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_ZhuanYeGCZGJ>> lstZBs;
        /// <summary>
        /// Items of the current bidder, replaced each time the three-argument CheckItem runs.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX>> lstTBs;
        protected string tableName = "";
        protected string fieldList = "";


        /// <summary>
        /// 数据库检查-定标结果_专业工程暂估价明细表。
        /// </summary>
        public DB_PingBiao_Eval_OKZhuanYeGCZGJMX()
        {
            this.tableName = "PingBiao_Eval_OtherAccordCheck";
            // Rows are added by position, so this column order must stay in step with the value
            // array in InsertError_OtherItem.
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        /// <summary>
        /// 数据库检查-定标结果_专业工程暂估价明细表。检查
        /// </summary>
        public override void CheckItem(string BiaoDuanGuid)
        {
            // Set before control passes to the base class, so the later bidder-level call finds
            // the tender items already loaded.
            this.lstZBs = new PingBiao_ZB_ZhuanYeGCZGJ(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }



        /// <summary>
        /// 数据库检查-定标结果_专业工程暂估价明细表。检查
        /// </summary>
        /// <param name="BiaoDuanGuid">标段Guid</param>
        /// <param name="DanWeiGuid">投标单位Guid</param>
        /// <param name="DanWeiName">投标单位名称</param>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // The section-level load is reused when present. It is repeated here only if that
            // overload was not called, while bidder items are fetched again for every bidder.
            if (this.lstZBs == null)
            {
                this.lstZBs = new PingBiao_ZB_ZhuanYeGCZGJ(this).GetItems(BiaoDuanGuid);
            }
            this.lstTBs = new PingBiao_TB_ZhuanYeGCZGJMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }


        /// <summary>
        /// 数据库检查-清标数据_专业工程暂估价明细表检查
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Collects every error for this unit project; the columns come from fieldList and the
            // table is saved once at the end.
            DataTable dtError = this.BeginInsert(tableName, fieldList);

            // Both dictionaries are limited to this unit project; missing and extra items are
            // found by looking up each key in the other dictionary.
            Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX> lstTBItems = new PingBiao_TB_ZhuanYeGCZGJMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            Dictionary<string, PingBiao_ZB_ZhuanYeGCZGJ> lstZBItems = new PingBiao_ZB_ZhuanYeGCZGJ(this).GetItems(BiaoDuanGuid, DanWeiGCNo);

            // Tender rows read directly, used only to count how often an XH value occurs.
            DataView dv = ExecuteDataView("select * from PingBiao_ZB_ZhuanYeGCZGJ where BiaoDuanGuid='" + SafeSqlValue(BiaoDuanGuid) + "' and DanWeiGCNo='" + SafeSqlValue(DanWeiGCNo) + "' order by xh");

            //检查缺项问题
            if (QingBiaoCfgTL.ZygczgjQueXiang)
            {
                foreach (KeyValuePair<string, PingBiao_ZB_ZhuanYeGCZGJ> item in lstZBItems)
                {
                    //如果投标人清单没有这个项
                    if (!lstTBItems.ContainsKey(item.Key))
                    {
                        // Missing item: a tender key absent from the bidder's list. It records the
                        // tender name as right content and the tender amount as the adjustment.
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, item.Value.Xh, item.Value.Mc, "", item.Value.Mc, 1, GetTiaoZhengJE(item.Value.Xh, item.Value.DanWeiGCNO, DanWeiGuid, "缺项目"), "100", "专业工程暂估价", "缺项目", 0);
                    }
                }
            }

            #region each

            string code = "";
            string name = "";
            string gcnr = "";
            decimal je = 0;
            string ErrorDescription = "";
            string ErrorContent = "";
            string RightContent = "";

            // Message strings are cleared for each item so one item's differences never appear in
            // the next item's row.
            foreach (KeyValuePair<string, PingBiao_TB_ZhuanYeGCZGJMX> item in lstTBItems)
            {
                code = item.Value.Xh;
                name = item.Value.Mc;
                gcnr = item.Value.Gcnr;
                je = Convert.ToDecimal(item.Value.Je);

                ErrorDescription = "";
                ErrorContent = "";
                RightContent = "";

                // When the tender holds this XH more than once, the method returns immediately.
                // The remaining items, the repeat check and the save at the end are all skipped
                // for this unit project.
                if (dv.Table.Select("XH='" + SafeSqlValue(code) + "'").Length > 1)
                {
                    //若定额编码存在重复，则本规则不计算
                    return;
                }

                #region 检查多项问题

                //投标人清单中出现招标人清单中没有的项！
                if (QingBiaoCfgTL.ZygczgjDuoXiang && lstZBItems.ContainsKey(item.Key) == false)
                {
                    // Extra item: the bidder has a key the tender does not. It is priced at minus
                    // the bidder's je_Ok value and tagged 901 in TiaoZhengType instead of 100.
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, code, name, item.Value.Mc, "", 1, GetTiaoZhengJE(code, item.Value.DanWeiGCNO, DanWeiGuid, "多项目"), "901", "专业工程暂估价", "多项目", item.Value.Row_ID);
                }
                else if (lstZBItems.ContainsKey(item.Key))
                {
                    //定额名称不相同
                    if (QingBiaoCfgTL.ZygczgjMCError
                        && ComFunction.FormatSpecialStr(name) != ComFunction.FormatSpecialStr(lstZBItems[item.Key].Mc))
                    {
                        // Each enabled mismatch adds a label ending in ",<br/>" and a right/wrong
                        // pair ending in "~", so one row can carry name, works content and amount
                        // differences.
                        ErrorDescription += "名称,<br/>";
                        RightContent += "正确名称：" + lstZBItems[item.Key].Mc + "~";
                        ErrorContent += "错误名称：" + name + "~";
                    }

                    //工程内容不相同
                    if (QingBiaoCfgTL.ZygczgjGCMRError
                        && ComFunction.FormatSpecialStr(gcnr) != ComFunction.FormatSpecialStr(lstZBItems[item.Key].Gcnr))
                    {
                        // Works content is compared after both sides pass through
                        // FormatSpecialStr, the same treatment the name gets.
                        ErrorDescription += "工程内容,<br/>";
                        RightContent += "正确工程内容：" + lstZBItems[item.Key].Gcnr + "~";
                        ErrorContent += "错误工程内容：" + gcnr + "~";
                    }


                    //定额金额不相同
                    if (QingBiaoCfgTL.ZygczgjJEError
                        && ComFunction.FormatXiaoShuCount(je, 2) != ComFunction.FormatXiaoShuCount(lstZBItems[item.Key].Je, 2))
                    {
                        // Amounts are compared after the same two-decimal formatting on both
                        // sides, and the messages show the formatted figures.
                        ErrorDescription += "金额,<br/>";
                        RightContent += "正确金额：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(lstZBItems[item.Key].Je), 2) + "~";
                        ErrorContent += "错误金额：" + ComFunction.FormatXiaoShuCount(je, 2) + "~";
                    }

                    //安装专业工程暂估价错误
                    if (ErrorDescription.EndsWith("<br/>"))
                    {
                        // Strips the final ",<br/>", which is six characters: "名称,<br/>工程内容,<br/>"
                        // becomes "名称,<br/>工程内容".
                        ErrorDescription = ErrorDescription.Substring(0, ErrorDescription.Length - 6);
                    }
                    if (ErrorDescription != "")
                    {
                        // ErrorNum is the number of comma-separated parts, so
                        // "名称,<br/>工程内容,<br/>金额" gives 3. The description also serves as the error
                        // type for GetTiaoZhengJE, which gives an amount only if "金额" appears in
                        // it.
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.Value.DanWeiGCNO, item.Value.DanWeiGCName, DanWeiGuid, DanWeiName, code, name, ErrorContent, RightContent, ErrorDescription.Split(',').Length, GetTiaoZhengJE(code, item.Value.DanWeiGCNO, DanWeiGuid, ErrorDescription), "100", "专业工程暂估价", ErrorDescription, item.Value.Row_ID);
                    }
                }
                #endregion
            }

            #endregion

            //检查重项问题
            if (QingBiaoCfgTL.ZygczgjCFError)
            {
                // A fresh entity instance is loaded for this unit project and bidder, then
                // GetRepeatQD is called on it. Each repeated item becomes a row with error type
                // "23", count 1 and zero adjustment.
                PingBiao_TB_ZhuanYeGCZGJMX value = new Entity.PingBiao_TB_ZhuanYeGCZGJMX(this);
                value.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var lstrp = value.GetRepeatQD();
                foreach (PingBiao_TB_ZhuanYeGCZGJMX tbitem in lstrp)
                {
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, tbitem.DanWeiGCNO, tbitem.DanWeiGCName, tbitem.DanWeiGuid, tbitem.DanWeiName, tbitem.Xh, tbitem.Mc, "", "", 1, 0, "100", "专业工程暂估价", "23", 0);
                }
            }
            // All rows collected above are written in one bulk copy to the same table and column
            // list used by BeginInsert.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }

        /// <summary>
        /// Assembles one row in fieldList order: a new GUID first, then the arguments, with
        /// ISTiaoZheng set to "0" and TiaoZhengRemark empty.
        /// </summary>
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            //添加新的数据错误记录到错误记录表
            object[] values = { System.Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, TiaoZhengType, "0", "", ErrorDescription, ErrorType };

            dtError.Rows.Add(values);
        }

        /// <summary>
        /// 获取对应的调整值
        /// </summary>
        /// <param name="Xh">第一种清单的code，取个名字比较无奈，发现接着用有点用不过来</param>
        /// <param name="DanWeiGuid"></param>
        /// <returns></returns>
        public decimal GetTiaoZhengJE(string XH, string DanWeiGCNo, string DanWeiGuid, string ErrorType)
        {
            // Amounts come from the database rather than the in-memory items. BiaoDuanGuid is the
            // class member, not an argument. An empty query result keeps the amount at zero.
            decimal JE_LowerTotal = decimal.Zero,
                 JE_UpperTotal = decimal.Zero;
            if (ErrorType == "缺项目")
            {
                // Missing item: the tender's je is returned unchanged as a positive adjustment.
                string zbje = ExecuteToString("select je from PingBiao_ZB_ZhuanYeGCZGJ where BiaoDuanGuid='" + SafeSqlValue(BiaoDuanGuid) + "' and DanWeiGCNo='" + SafeSqlValue(DanWeiGCNo) + "' and XH='" + SafeSqlValue(XH) + "'");
                if (zbje != "")
                {
                    JE_LowerTotal = Convert.ToDecimal(zbje);
                }
                return JE_LowerTotal;
            }
            else if (ErrorType == "多项目")
            {
                // Extra item: the bidder's je_Ok is returned negated, so 300.00 becomes -300.00.
                string tbje = ExecuteToString("select je_Ok from PingBiao_TB_ZhuanYeGCZGJMX where BiaoDuanGuid='" + SafeSqlValue(BiaoDuanGuid) + "' and DanWeiGCNo='" + SafeSqlValue(DanWeiGCNo) + "' and DanWeiGuid='" + SafeSqlValue(DanWeiGuid) + "' and XH='" + SafeSqlValue(XH) + "'");
                if (tbje != "")
                {
                    JE_UpperTotal = Convert.ToDecimal(tbje);
                }
                return -JE_UpperTotal;
            }
            else if (ErrorType.IndexOf("金额") != -1)
            {
                // For any description containing "金额", the bidder's je_Ok is read first, then the
                // tender's je, and the result is tender minus bidder. For example, tender 1200 and
                // bidder 1500 give -300.
                string zbje = ExecuteToString("select je_Ok from PingBiao_TB_ZhuanYeGCZGJMX where BiaoDuanGuid='" + SafeSqlValue(BiaoDuanGuid) + "' and DanWeiGCNo='" + SafeSqlValue(DanWeiGCNo) + "' and XH='" + SafeSqlValue(XH) + "' and DanWeiGuid='" + SafeSqlValue(DanWeiGuid) + "'");
                if (zbje != "")
                {
                    JE_UpperTotal = Convert.ToDecimal(zbje);
                }

                zbje = ExecuteToString("select je from PingBiao_ZB_ZhuanYeGCZGJ where BiaoDuanGuid='" + SafeSqlValue(BiaoDuanGuid) + "' and DanWeiGCNo='" + SafeSqlValue(DanWeiGCNo) + "' and XH='" + SafeSqlValue(XH) + "'");
                if (zbje != "")
                {
                    JE_LowerTotal = Convert.ToDecimal(zbje);
                }
                return JE_LowerTotal - JE_UpperTotal;
            }
            else
            {
                // Differences in name or works content only carry no amount adjustment.
                return 0;
            }


        }

        /// <summary>
        /// 转义字符串中的单引号，用于拼接查询条件
        /// </summary>
        private static string SafeSqlValue(string value)
        {
            // Single quotes are doubled so a value such as a'b becomes a''b inside a quoted SQL
            // literal or a Select filter; null is turned into an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
