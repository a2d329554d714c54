/*
 * Checks a bidder's items, loaded through PingBiao_TB_ZhuanYeGCZGJMX, against the tender's items
 * from PingBiao_ZB_ZhuanYeGCZGJ, one DanWeiGCNo at a time, and turns each mismatch into a row
 * bound for PingBiao_Eval_OtherAccordCheck. The public CheckItem overloads fill the shared caches
 * lstZBs, lstTBs and dicZBZhuanYeGCZGJMXDv and then call QingBiaoBase. The protected overload
 * reloads any cache that is still null, so it also works when it is called first. For one project
 * it runs the QingBiaoCfg-enabled checks for missing items, extra items, field mismatches and
 * repeated entries. Rows are added through InsertError_OtherItem with an amount from
 * GetTiaoZhengJE and bulk-copied at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco 
{
    public class DB_PingBiao_Eval_OKZhuanYeGCZGJMX : QingBiaoBase
    {
        /// <summary>
        /// Tender items for the current BiaoDuanGuid, keyed first by DanWeiGCNo and then by the
        /// item key that the bidder dictionaries also use.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_ZhuanYeGCZGJ>> lstZBs = null;
        /// <summary>
        /// Bidder items for one DanWeiGuid, with the same two-level keying as lstZBs, so an item
        /// key can be looked up directly in both.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX>> lstTBs = null;
        /// <summary>
        /// Pending error rows for the project being checked; it is cleared per project and written
        /// out in one bulk copy.
        /// </summary>
        protected DataTable dtError_OtherItem = null;
        /// <summary>
        /// For each DanWeiGCNo and Xh pair in the tender table, holds true when more than one
        /// tender row shares that pair. It is built only while null.
        /// </summary>
        protected Dictionary<string, Dictionary<string, bool>> dicZBZhuanYeGCZGJMXDv = null;
        protected string tableName = "";
        protected string fieldList = "";

        public DB_PingBiao_Eval_OKZhuanYeGCZGJMX()
        {
            tableName = "PingBiao_Eval_OtherAccordCheck";

            // Column order matters: InsertError_OtherItem adds values by position, so its object
            // array must list the same 17 values in this order.
            fieldList =
                "RowGuid," +
                "BiaoDuanGuid," +
                "DanWeiGCNo," +
                "DanWeiGCName," +
                "DanWeiGuid," +
                "DanWeiName," +
                "XH," +
                "ItemName," +
                "ErrorContent," +
                "RightContent," +
                "ErrorNum," +
                "TiaoZhengTotal," +
                "TiaoZhengType," +
                "ISTiaoZheng," +
                "TiaoZhengRemark," +
                "ErrorDescription,"+
                "ErrorType"
                    ;
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal. Null
            // stays null, and string concatenation then inserts it as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        public override void CheckItem(string BiaoDuanGuid)
        {
            // Unlike the three-argument overload, this one always reloads the tender items, so
            // starting a new BiaoDuanGuid replaces the previous cache.
            lstZBs = new PingBiao_ZB_ZhuanYeGCZGJ(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }

        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Tender items do not depend on the bidder, so they are loaded once and reused across
            // bidders. Bidder items are reloaded on every call.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_ZhuanYeGCZGJ(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new PingBiao_TB_ZhuanYeGCZGJMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);

            if (dicZBZhuanYeGCZGJMXDv == null)
            {
                dicZBZhuanYeGCZGJMXDv = new Dictionary<string, Dictionary<string, bool>>();
                // One row per DanWeiGCNo and Xh pair with its row count. GROUP BY makes the pairs
                // unique, so the Add below does not meet a duplicate key.
                foreach (DataRowView drv in ExecuteDataView("SELECT DanWeiGCNo,Xh,COUNT(*) AS NUM from PingBiao_ZB_ZhuanYeGCZGJ where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' GROUP BY DanWeiGCNo,Xh"))
                {
                    if (dicZBZhuanYeGCZGJMXDv.ContainsKey(drv["DanWeiGCNo"].ToString()) == false)
                    {
                        dicZBZhuanYeGCZGJMXDv.Add(drv["DanWeiGCNo"].ToString(), new Dictionary<string, bool>());
                    }
                    // Example: two tender rows with DanWeiGCNo "01" and Xh "3" give NUM 2, so the
                    // entry ["01"]["3"] becomes true. A single row gives false.
                    dicZBZhuanYeGCZGJMXDv[drv["DanWeiGCNo"].ToString()].Add(drv["Xh"].ToString(), int.Parse(drv["NUM"].ToString()) > 1);
                }
            }
            // Starts a fresh error table for this bidder before QingBiaoBase takes over.
            dtError_OtherItem = BeginInsert(tableName, fieldList);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            if (dtError_OtherItem == null)
            {
                dtError_OtherItem = BeginInsert(tableName, fieldList);
            }
            else
            {
                // Drops the rows from the previous project, which were already saved at the end of
                // its call, so they are not inserted twice.
                dtError_OtherItem.Clear();
            }

            Dictionary<string, PingBiao_ZB_ZhuanYeGCZGJ> lstZB = null;

            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_ZhuanYeGCZGJ(this).GetItems(BiaoDuanGuid);
            }
            // A project missing from either side falls back to an empty dictionary. A project that
            // only the tender has reports every item as missing; one that only the bidder has
            // reports every item as extra.
            if (lstZBs.ContainsKey(DanWeiGCNo))
            {
                lstZB = lstZBs[DanWeiGCNo];
            }
            else
            {
                lstZB = new Dictionary<string, PingBiao_ZB_ZhuanYeGCZGJ>();
            }

            Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX> lstTB = null;

            if (lstTBs == null)
            {
                lstTBs = new PingBiao_TB_ZhuanYeGCZGJMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            }
            if (lstTBs.ContainsKey(DanWeiGCNo))
            {
                lstTB = lstTBs[DanWeiGCNo];
            }
            else
            {
                lstTB = new Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX>();
            }

            string xh = "";
            string errorContent = "";
            string errorType = "";
            string rightContent = "";
            string title = "";
            string mc = "";
            string gcnr = "";
            decimal je = 0;

            #region 缺项
            //缺项
            if (QingBiaoCfg.ZygczgjQueXiang)
            {
                // Walks the tender items. A key with no bidder counterpart becomes one error with
                // the tender name as ItemName and RightContent, and a positive adjustment equal to
                // the tender amount.
                foreach (KeyValuePair<string, PingBiao_ZB_ZhuanYeGCZGJ> item in lstZB)
                {
                    if (lstTB.ContainsKey(item.Key) == false)
                    {
                        InsertError_OtherItem(ref dtError_OtherItem,
                            BiaoDuanGuid,
                            item.Value.DanWeiGCNO,
                            item.Value.DanWeiGCName,
                            DanWeiGuid,
                            DanWeiName,
                            item.Value.Xh,
                            item.Value.Mc,
                            "",
                            item.Value.Mc,
                            1,
                            GetTiaoZhengJE(item.Value.Xh, item.Value.DanWeiGCNO, DanWeiGuid, "缺项目"),
                            "100",
                            "专业工程暂估价",
                            "专业工程暂估价缺项目",
                            0
                            );
                    }
                }
            }

            #endregion

            #region 专业工程暂估价清单
            // The working variables are reset for each item because the field checks below build
            // them up with +=.
            foreach (KeyValuePair<string, PingBiao_TB_ZhuanYeGCZGJMX> item in lstTB)
            {

                xh = item.Value.Xh;
                mc = item.Value.Mc;
                gcnr = item.Value.Gcnr;
                // Convert.ToDecimal on the stored amount. The later amount comparison relies on
                // this decimal value.
                je = Convert.ToDecimal(item.Value.Je);


                errorType = "";
                errorContent = "";
                rightContent = "";

                if (dicZBZhuanYeGCZGJMXDv != null &&
                    dicZBZhuanYeGCZGJMXDv.ContainsKey(DanWeiGCNo) &&
                    dicZBZhuanYeGCZGJMXDv[DanWeiGCNo].ContainsKey(xh) &&
                    dicZBZhuanYeGCZGJMXDv[DanWeiGCNo][xh]
                    )
                {
                    return;
                }

                //多项
                if (QingBiaoCfg.ZygczgjDuoXiang)
                {
                    // A bidder key with no tender counterpart is reported once as code "901", with
                    // the bidder name as ErrorContent and a negative adjustment. The continue then
                    // skips the field checks.
                    if (lstZB.ContainsKey(item.Key) == false)
                    {
                        InsertError_OtherItem(ref dtError_OtherItem,
                            BiaoDuanGuid,
                            item.Value.DanWeiGCNO,
                            item.Value.DanWeiGCName,
                            DanWeiGuid,
                            DanWeiName,
                             xh,
                            mc,
                            item.Value.Mc,
                            "",
                            1,
                             GetTiaoZhengJE(xh, item.Value.DanWeiGCNO, DanWeiGuid, "多项目"),
                            "901",
                            "专业工程暂估价",
                            "专业工程暂估价多项目",
                            item.Value.Row_ID
                            );
                        continue;
                    }
                }

                #region 清单错误
                // Repeats the key test so that extra items are still skipped from field checks
                // when the extra-item check is switched off.
                if (lstZB.ContainsKey(item.Key) == false)
                {
                    continue;
                }
                //名称错
                if (QingBiaoCfg.ZygczgjMCError && ComFunction.FormatSpecialStr(mc)
                     != ComFunction.FormatSpecialStr(lstZB[item.Key].Mc))
                {
                    errorType += "名称错误,<br/>";
                    rightContent += "正确名称：" + lstZB[item.Key].Mc + "~";
                    errorContent += "错误名称：" + mc + "~";
                }
                //工程内容错
                if (QingBiaoCfg.ZygczgjGCMRError && ComFunction.FormatSpecialStr(gcnr)
                     != ComFunction.FormatSpecialStr(lstZB[item.Key].Gcnr))
                {
                    errorType += "工程内容错误,<br/>";
                    rightContent += "正确工程内容：" + lstZB[item.Key].Gcnr + "~";
                    errorContent += "错误工程内容：" + gcnr + "~";
                }

                //金额错误
                if (QingBiaoCfg.ZygczgjJEError && ComFunction.FormatXiaoShuCount(je, 2) != ComFunction.FormatXiaoShuCount(lstZB[item.Key].Je,2))
                {
                    errorType += "金额错误,<br/>";
                    rightContent += "正确金额：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(lstZB[item.Key].Je), 2) + "~";
                    errorContent += "错误金额：" + ComFunction.FormatXiaoShuCount(je, 2) + "~";
                }

                // ",<br/>" is six characters, so this cuts the trailing comma as well. Example:
                // "名称错误,<br/>工程内容错误,<br/>" becomes "名称错误,<br/>工程内容错误".
                if (errorType.EndsWith("<br/>"))
                {
                    errorType = errorType.Substring(0, errorType.Length - 6);
                }
                if (!string.IsNullOrEmpty(errorType))
                {
                    errorType = "专业工程暂估价" + errorType;
                }
                if (errorType != "")
                {
                    // ErrorNum counts comma-separated parts, which is one per failed check: the
                    // example above splits into 2. The full errorType is passed to GetTiaoZhengJE,
                    // which gives a non-zero amount only when it contains "金额".
                    InsertError_OtherItem(ref dtError_OtherItem,
                             BiaoDuanGuid,
                             item.Value.DanWeiGCNO,
                             item.Value.DanWeiGCName,
                             DanWeiGuid,
                             DanWeiName,
                              xh,
                            mc,
                            errorContent,
                            rightContent,
                            errorType.Split(',').Length,
                             GetTiaoZhengJE(xh, item.Value.DanWeiGCNO, DanWeiGuid, errorType),
                             "100",
                            "专业工程暂估价",
                            errorType,
                            item.Value.Row_ID
                             );
                }
                #endregion
             }
            #endregion

            if (QingBiaoCfg.ZygczgjCFError)
            {
                // A separate instance loads this project's bidder rows so that GetRepeatQD can
                // yield the repeated entries. Each one is reported with a zero adjustment and code
                // "100".
                PingBiao_TB_ZhuanYeGCZGJMX qdbll = new PingBiao_TB_ZhuanYeGCZGJMX(this);
                qdbll.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                foreach (PingBiao_TB_ZhuanYeGCZGJMX item in qdbll.GetRepeatQD())
                {
                    InsertError_OtherItem(ref dtError_OtherItem,
                         BiaoDuanGuid,
                         item.DanWeiGCNO,
                         item.DanWeiGCName,
                         item.DanWeiGuid,
                         item.DanWeiName,
                          item.Xh,
                            item.Mc,
                            "",
                            "",
                            1,
                            0,
                         "100",
                        "专业工程暂估价",
                        "专业工程暂估价重复",
                        0
                             );
                }
            }
            // Saves in batches of 500 only when this project produced rows. The columns are named
            // by fieldList.
            if (dtError_OtherItem.Rows.Count > 0)
                ExecDBSaveTable_SqlBulkCopy(dtError_OtherItem, tableName, 500, fieldList);
        }

        public void InsertError_OtherItem(
            ref DataTable dtError,
            string BiaoDuanGuid,
                    string DanWeiGCNo,
                    string DanWeiGCName,
                    string DanWeiGuid,
                    string DanWeiName,
                    string XH,
                    string ItemName,
                    string ErrorContent,
                    string RightContent,
                    int ErrorNum,
                    decimal TiaoZhengTotal,
                    string TiaoZhengType,
                    string ErrorDescription,
                    string ErrorType,
                    int RowID_QingDanItem
            )
        {
            // Positional values matching fieldList: a new RowGuid, then the arguments. ISTiaoZheng
            // starts as "0" and TiaoZhengRemark as empty. ErrorDescription takes the fixed
            // category text, and ErrorType takes the detailed message.
            dtError.Rows.Add(new Object[]{
                System.Guid.NewGuid().ToString(),
                 BiaoDuanGuid,
                   DanWeiGCNo,
                   DanWeiGCName,
                   DanWeiGuid,
                   DanWeiName,
                    XH,
                   ItemName,
                   ErrorContent,
                   RightContent,
                   ErrorNum,
                    TiaoZhengTotal,
                    TiaoZhengType,
                   "0",
                   "",
                   ErrorDescription,
                   ErrorType}
                  );
        }

        /// <summary>
        /// Gives the adjustment amount for one item from the error text. For "缺项目" it returns the
        /// tender je. For "多项目" it returns the negated bidder je_Ok. For any text containing "金额"
        /// it returns tender je minus bidder je_Ok. Any other text gives 0. An empty query result
        /// keeps the amount at 0.
        /// </summary>
        public decimal GetTiaoZhengJE( string XH ,string DanWeiGCNo, string DanWeiGuid,string ErrorType)
        {
            decimal returnV = new decimal();
            returnV = 0;
            decimal TiaoZhengJE = new decimal();
            TiaoZhengJE = 0;
            // The first two cases need an exact match, so callers must pass these literal strings.
            // The calls at the missing-item and extra-item checks do.
            if (ErrorType == "缺项目")
            {
                string v = ExecuteToString("select je from PingBiao_ZB_ZhuanYeGCZGJ where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and XH='" + EscapeSql(XH) + "'");
                if (v != "")
                {
                    returnV = Convert.ToDecimal(v);
                }
                return returnV;
            }
            if (ErrorType == "多项目")
            {
                string v = ExecuteToString("select je_Ok from PingBiao_TB_ZhuanYeGCZGJMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and XH='" + EscapeSql(XH) + "'");
                if (v != "")
                {
                    TiaoZhengJE = Convert.ToDecimal(v);
                }
                return -TiaoZhengJE;
            }

            if (ErrorType.IndexOf("金额")!=-1)
            {
                string v = ExecuteToString("select je_Ok from PingBiao_TB_ZhuanYeGCZGJMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and XH='" + EscapeSql(XH) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                if (v != "")
                {
                    TiaoZhengJE = Convert.ToDecimal(v);
                }
                v = ExecuteToString("select je from PingBiao_ZB_ZhuanYeGCZGJ where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and XH='" + EscapeSql(XH) + "'");
                if (v != "")
                {
                    returnV = Convert.ToDecimal(v);
                }
                // Example: tender je 1000 and bidder je_Ok 1200 give -200. A missing bidder value
                // gives the full tender amount, 1000.
                return returnV - TiaoZhengJE;

            }
            return 0;
        }
    }
}
