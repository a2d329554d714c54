/*
 * Checks one bidder's specialist-works provisional estimate (专业工程暂估价) list against the tender list
 * and stores each discrepancy as a row in PingBiao_Eval_OtherAccordCheck. The public CheckItem
 * overloads fill the tender and bidder fields and then pass control to the base class. The
 * protected overload compares a single unit project, collecting rows in a DataTable from
 * BeginInsert and bulk-saving them at the end. Adjustment amounts come from GetTiaoZhengJE, which
 * reads the tender's je column and the bidder's je_Ok column. Each check runs only when its own
 * QingBiaoCfgDL switch is on.
 */
using System;
using System.Data;
using System.Web;

using System.Collections.Generic;


using System.Data.OracleClient;
using Alvorio.PingBiao.QingBiao.Entity;

using System.Transactions;
namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
    /// <summary>
    /// 专业工程暂估价
    /// </summary>
    public class DB_PingBiao_Eval_OKZhuanYeGCZGJMX : QingBiaoBase
    {
        public Dictionary<string, Dictionary<string, PingBiao_ZB_ZhuanYeGCZGJ>> lstZBs;
        public Dictionary<string, Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX>> lstTBs;
        protected string tableName = "", fieldList = "";
        public DB_PingBiao_Eval_OKZhuanYeGCZGJMX()
        {
            tableName = "PingBiao_Eval_OtherAccordCheck";
            // The column order must match the values array in InsertError_OtherItem, because rows
            // are added by position and the list is shared by BeginInsert and the bulk save.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }
        public override void CheckItem(string BiaoDuanGuid)
        {
            lstZBs = new PingBiao_ZB_ZhuanYeGCZGJ(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }
        /// <summary>
        /// The tender list is queried only while the field is still null. The bidder list is
        /// reloaded for each DanWeiGuid.
        /// </summary>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_ZhuanYeGCZGJ(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new PingBiao_TB_ZhuanYeGCZGJMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);

            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }
        /// <summary>
        /// Compares one unit project for one bidder on name, work content (Gcnr) and amount, and
        /// also checks for missing, extra and repeated items. Bid and tender items are paired by
        /// the shared dictionary key.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo,string DanWeiGCName)
        {
            DataTable dtError = BeginInsert(tableName, fieldList);


            Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX> dicTB;
            PingBiao_TB_ZhuanYeGCZGJMX entTB = new PingBiao_TB_ZhuanYeGCZGJMX(this);

            Dictionary<string, PingBiao_ZB_ZhuanYeGCZGJ> dicZB;
            PingBiao_ZB_ZhuanYeGCZGJ entZB = new PingBiao_ZB_ZhuanYeGCZGJ(this);


            dicTB = entTB.GetItems(BiaoDuanGuid,DanWeiGCNo, DanWeiGuid);
            dicZB = entZB.GetItems(BiaoDuanGuid, DanWeiGCNo);
            // This view keeps every tender row, so a tender XH that appears twice can be detected
            // inside the loop.
            DataView dvZB = ExecuteDataView("select * from PingBiao_ZB_ZhuanYeGCZGJ where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' order by xh");

            //缺项目
            if (QingBiaoCfgDL.ZygczgjQueXiang)
            {
                // A tender item missing from the bid is reported with the tender name as the right
                // content. Its adjustment is the tender je, as a positive value.
                foreach (KeyValuePair<string, PingBiao_ZB_ZhuanYeGCZGJ> k in dicZB)
                {
                    if (!dicTB.ContainsKey(k.Key))
                    {
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid,k.Value.DanWeiGCNO, k.Value.DanWeiGCName, DanWeiGuid, DanWeiName, k.Value.Xh, k.Value.Mc,
                            "", k.Value.Mc, 1, GetTiaoZhengJE(k.Value.Xh, k.Value.DanWeiGCNO, DanWeiGuid, "缺项目"), "100", "专业工程暂估价", "缺项目", 0);
                    }
                }
            }
            //项目层级无法对比,查重
            string XH = "";
            string MC = "";
            string GCNR = "";
            decimal JE = 0;
            foreach (KeyValuePair<string, PingBiao_TB_ZhuanYeGCZGJMX> k in dicTB)
            {
                XH = k.Value.Xh;
                MC = k.Value.Mc;
                GCNR = k.Value.Gcnr;
                JE = Convert.ToDecimal(k.Value.Je);

                string ErrorContent = "";
                string ErrorDescription = "";
                string RightContent = "";
                // A repeated XH in the tender makes the method return at once, so later items and
                // the final bulk save are skipped.
                if (dvZB.Table.Select("XH='" + EscapeSql(XH) + "'").Length > 1)
                {
                    return;
                }
                // An extra item is reported with adjustment type "901" only when the switch is on;
                // otherwise the else-if below is false for it and no row is added.
                if (QingBiaoCfgDL.ZygczgjDuoXiang && !dicZB.ContainsKey(k.Key))
                {
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid,k.Value.DanWeiGCNO, k.Value.DanWeiGCName, DanWeiGuid, DanWeiName, XH, MC,
                       k.Value.Mc, "", 1, GetTiaoZhengJE(k.Value.Xh, k.Value.DanWeiGCNO, DanWeiGuid, "多项目"), "901", "专业工程暂估价", "多项目", k.Value.Row_ID);
                }
                else if (dicZB.ContainsKey(k.Key))
                {
                    // Text fields are compared after FormatSpecialStr on both sides, and each
                    // mismatch appends its own label, right value and wrong value.
                    if (QingBiaoCfgDL.ZygczgjMCError && ComFunction.FormatSpecialStr(MC) != ComFunction.FormatSpecialStr(dicZB[k.Key].Mc))
                    {
                        ErrorContent += "名称,<br/>";
                        RightContent += "正确名称：" + dicZB[k.Key].Mc + "~";
                        ErrorDescription += "错误名称：" + MC + "~";
                    }

                    if (QingBiaoCfgDL.ZygczgjGCMRError && ComFunction.FormatSpecialStr(GCNR) != ComFunction.FormatSpecialStr(dicZB[k.Key].Gcnr))
                    {
                        ErrorContent += "工程内容,<br/>";
                        RightContent += "正确工程内容：" + dicZB[k.Key].Gcnr + "~";
                        ErrorDescription += "错误工程内容：" + GCNR + "~";
                    }

                    // The comparison uses the Je values of the two entities rounded to two
                    // decimals. The adjustment, however, reads the bidder's je_Ok column in
                    // GetTiaoZhengJE.
                    if (QingBiaoCfgDL.ZygczgjJEError && ComFunction.FormatXiaoShuCount(JE, 2) != ComFunction.FormatXiaoShuCount(dicZB[k.Key].Je, 2))
                    {
                        ErrorContent += "金额,<br/>";
                        RightContent += "正确金额：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(dicZB[k.Key].Je), 2) + "~";
                        ErrorDescription += "错误金额：" + ComFunction.FormatXiaoShuCount(JE, 2) + "~";
                    }

                    // The test looks only for "<br/>", but six characters are removed, the length
                    // of the ",<br/>" that every appended part ends with. For example,
                    // "名称,<br/>工程内容,<br/>" becomes "名称,<br/>工程内容", giving ErrorNum 2; since it
                    // does not contain 金额, GetTiaoZhengJE returns 0.
                    if (ErrorContent.EndsWith("<br/>"))
                    {
                        ErrorContent = ErrorContent.Substring(0, ErrorContent.Length - 6);
                    }

                    if (ErrorContent != "")
                    {
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid,k.Value.DanWeiGCNO, k.Value.DanWeiGCName, DanWeiGuid, DanWeiName, XH, MC,
                            ErrorDescription, RightContent, ErrorContent.Split(',').Length, GetTiaoZhengJE(k.Value.Xh, k.Value.DanWeiGCNO, DanWeiGuid, ErrorContent), "100", "专业工程暂估价", ErrorContent,k.Value.Row_ID);
                    }
                }
            }
            //清单项重复
            if (QingBiaoCfgDL.ZygczgjCFError)
            {
                // GetRepeatQD is read from the same instance that GetItems was just called on;
                // GetItems' return value is discarded. Repeats get adjustment 0 and error type
                // "23".
                PingBiao_TB_ZhuanYeGCZGJMX enttb_Repeat = new PingBiao_TB_ZhuanYeGCZGJMX(this);
                enttb_Repeat.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                foreach (PingBiao_TB_ZhuanYeGCZGJMX k in enttb_Repeat.GetRepeatQD())
                {
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid,k.DanWeiGCNO, k.DanWeiGCName, k.DanWeiGuid, k.DanWeiName,
                            k.Xh, k.Mc, "", "", 1, 0, "100", "专业工程暂估价", "23", 0);
                }
            }

            // Saves the collected rows in batches of 500.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);


        }

        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid,string DanWeiGCNo,string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName,
            string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // RowGuid is a new GUID, and ISTiaoZheng and TiaoZhengRemark start as "0" and empty.
            object[] values = { Guid.NewGuid().ToString(), BiaoDuanGuid,DanWeiGCNo,DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, 
                                  ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, TiaoZhengType, "0", "", ErrorDescription, ErrorType };
            dtError.Rows.Add(values);

        }
        /// <summary>
        /// BiaoDuanGuid here is an inherited member, not a parameter. An empty query result counts
        /// as 0, and any type other than 缺项目, 多项目 or one containing 金额 returns 0.
        /// </summary>
        public decimal GetTiaoZhengJE(string XH, string DanWeiGCNo, string DanWeiGuid, string ErrorType)
        {
            decimal JEAmt = 0;
            decimal SubJEAmt = 0;
            if (ErrorType == "缺项目")
            {
                string s = ExecuteToString("select je from PingBiao_ZB_ZhuanYeGCZGJ where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and XH='" + EscapeSql(XH) + "'");
                if (s != "")
                {
                    JEAmt = Convert.ToDecimal(s);
                }
                return JEAmt;
            }
            else if (ErrorType == "多项目")
            {
                string s = ExecuteToString("select je_Ok from PingBiao_TB_ZhuanYeGCZGJMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and XH='" + EscapeSql(XH) + "'");
                if (s != "")
                {
                    SubJEAmt = Convert.ToDecimal(s);
                }
                // Returns the bidder's je_Ok for an extra item negated, so 300 gives -300.
                return -SubJEAmt;
            }
            else if (ErrorType.IndexOf("金额") != -1)
            {
                string s = ExecuteToString("select je_Ok from PingBiao_TB_ZhuanYeGCZGJMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and XH='" + EscapeSql(XH) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                if (s != "")
                {
                    SubJEAmt = Convert.ToDecimal(s);
                }
                s = ExecuteToString("select je from PingBiao_ZB_ZhuanYeGCZGJ where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and XH='" + EscapeSql(XH) + "'");
                if (s != "")
                {
                    JEAmt = Convert.ToDecimal(s);
                }
                // Returns tender je minus bidder je_Ok; the order of the two queries does not
                // affect the result. For example, tender 5000 and bidder 4800 give 200.
                return JEAmt - SubJEAmt;
            }
            return 0;
        }
        /// <summary>
        /// Doubles single quotes so values can be placed inside the quoted SQL literals; null
        /// becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}
