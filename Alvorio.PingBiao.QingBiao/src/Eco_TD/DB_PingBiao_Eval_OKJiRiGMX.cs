/*
 * Compares the PingBiao_TB_JiRiGMX items a bidder gave for one BiaoDuanGuid and DanWeiGCNo with
 * the PingBiao_ZB_JiRiGMX items for the same keys, and writes each difference found as a row of
 * PingBiao_Eval_OtherAccordCheck. The public CheckItem overloads load whole-section dictionaries
 * into lstZBs and lstTBs and then defer to the QingBiaoBase versions. The protected five-argument
 * overload does the per-unit-project work. It starts an empty error table with BeginInsert and
 * runs whichever missing, name, quantity, extra and repeat checks QingBiaoCfgTD switches on. It
 * adds rows through InsertError_OtherItem and bulk-saves them all at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco_TD
{
    public class DB_PingBiao_Eval_OKJiRiGMX : QingBiaoBase
    {
        /// <summary>
        /// Set by the public CheckItem overloads; the five-argument check below loads its own
        /// per-unit-project dictionaries and does not read lstZBs or lstTBs.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_JiRiGMX>> lstZBs;
        public Dictionary<string, Dictionary<string, PingBiao_TB_JiRiGMX>> lstTBs;

        protected string tableName = "";
        /// <summary>
        /// The same column list goes to BeginInsert and to the bulk save, and its order must match
        /// the 17 values InsertError_OtherItem puts in each row.
        /// </summary>
        protected string fieldList = "";

        public DB_PingBiao_Eval_OKJiRiGMX()
        {
            tableName = "PingBiao_Eval_OtherAccordCheck";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        public override void CheckItem(string BiaoDuanGuid)
        {
            // Loading the tender items here lets the three-argument overload skip its own load
            // when it runs later on this instance.
            lstZBs = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }

        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Loads only when the one-argument overload has not already filled lstZBs on this
            // instance.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new PingBiao_TB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName,string DanWeiGCNo,string DanWeiGCName)
        {
            // Rows added by every check below stay in dtError until the single bulk save at the
            // end.
            DataTable dtError = BeginInsert(tableName, fieldList);

            Dictionary<string, PingBiao_TB_JiRiGMX> lstTBItems1 = new PingBiao_TB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            Dictionary<string, PingBiao_ZB_JiRiGMX> lstZBItems1 = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
            // EscapeSql doubles single quotes so each value stays inside its quoted literal.
            DataView dvzbJRGMX = ExecuteDataView("select * from PingBiao_ZB_JiRiGMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' order by xh");
            // A tender item whose key is absent from the bidder's dictionary gets an empty
            // ErrorContent, the tender name as RightContent, 1 error and 0 adjustment; "计日工" goes
            // to the ErrorDescription column and "缺项目" to ErrorType.
            if (QingBiaoCfgTD.JrgQueXiang)
            {
                foreach (KeyValuePair<string, PingBiao_ZB_JiRiGMX> kv in lstZBItems1)
                {
                    if (!lstTBItems1.ContainsKey(kv.Key))
                    {
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kv.Value.Xh, kv.Value.Mc, "", kv.Value.Mc, 1, 0, "100", "计日工","缺项目" ,0);
                    }
                }
            }

            string Xh = "";
            string tiaozhengtype = "";
            string ErrorDescription = "";
            string ErrorContent = "";
            string RightContent = "";
            string mc = "";
            decimal zhdj = 0;
            decimal jrgsl = 0;
            foreach (KeyValuePair<string, PingBiao_TB_JiRiGMX> kv in lstTBItems1)
            {
                Xh = kv.Value.Xh;
                mc = kv.Value.Mc;
                jrgsl =Convert.ToDecimal( kv.Value.ZdSl);
                zhdj =Convert.ToDecimal( kv.Value.Zhdj);
                // Reset for each item so messages from one item do not carry into the next; the
                // other locals are overwritten on each pass.
                ErrorDescription = "";
                RightContent = "";
                ErrorContent = "";

                int count = dvzbJRGMX.Table.Select("XH='" + EscapeSql(Xh) + "'").Length;
                if (lstZBItems1.ContainsKey(kv.Key))
                {
                    if (QingBiaoCfgTD.JrgMcError)
                    {
                        // Names are compared after both pass through ComFunction.FormatSpecialStr,
                        // so only differences that survive it count.
                        if (ComFunction.FormatSpecialStr(mc) != ComFunction.FormatSpecialStr(lstZBItems1[kv.Key].Mc))
                        {
                            ErrorDescription += "名称,\r\n";
                            RightContent += "正确名称：" + lstZBItems1[kv.Key].Mc + "~";
                            ErrorContent += "错误名称：" + mc + "~";
                        }
                    }
                    if (QingBiaoCfgTD.JrgSLError)
                    {
                        // Quantities are compared as their two-decimal FormatXiaoShuCount results,
                        // not as raw decimals.
                        if (ComFunction.FormatXiaoShuCount(jrgsl, 2) != ComFunction.FormatXiaoShuCount(lstZBItems1[kv.Key].ZdSl, 2))
                        {
                            ErrorDescription += "数量,\r\n";
                            RightContent += "正确数量：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(lstZBItems1[kv.Key].ZdSl), 2) + "~";
                            ErrorContent += "错误数量：" + ComFunction.FormatXiaoShuCount(jrgsl, 2) + "~";
                        }
                    }
                  
                    // Each entry ends with ",\r\n", so cutting three characters drops the last
                    // comma and line break: "名称,\r\n数量,\r\n" becomes "名称,\r\n数量", which splits on
                    // ',' into 2 parts and gives ErrorNum 2.
                    if (ErrorDescription.EndsWith("\r\n"))
                    {
                        ErrorDescription = ErrorDescription.Substring(0, ErrorDescription.Length - 3);
                    }
                    if (ErrorDescription != "")
                    {
                        decimal TiaoZhengTotal = 0;
                        // Only a quantity mismatch gets an adjustment: the bidder's Zhdj times
                        // tender quantity minus bidder quantity, using the unrounded values. For
                        // example, Zhdj 50 with tender 10 and bidder 8 gives 100, and a bidder
                        // quantity above the tender's gives a negative amount.
                        if (ErrorDescription.IndexOf("数量") != -1)//数量不对
                        {
                            TiaoZhengTotal = zhdj * (Convert.ToDecimal(lstZBItems1[kv.Key].ZdSl) - jrgsl);
                        }
                        // Here the combined description text is passed in the ErrorType position,
                        // and "计日工" in the ErrorDescription position.
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, Xh, mc, ErrorContent, RightContent, ErrorDescription.Split(new char[] { ',' }).Length, TiaoZhengTotal, "100", "计日工", ErrorDescription, kv.Value.Row_ID);
                    }
                }
                else
                {
                    // An extra bidder item gets TiaoZhengType "901", the bidder's name as
                    // ErrorContent and an empty RightContent.
                    if (QingBiaoCfgTD.JrgDuoXiang)
                    {
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, Xh, mc, kv.Value.Mc, "", 1, 0, "901", "计日工","多项目",kv.Value.Row_ID);
                    }
                }
            }


            if (QingBiaoCfgTD.JrgCFError)
            {
                PingBiao_TB_JiRiGMX tbjrg = new PingBiao_TB_JiRiGMX(this);
                // The returned dictionary is discarded; GetRepeatQD is then called on the same
                // instance that has just loaded this unit project's items.
                tbjrg.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                //检查是否有重复的计日工项目
                var lstRepeatItem = tbjrg.GetRepeatQD();
                foreach (PingBiao_TB_JiRiGMX item in lstRepeatItem)
                {
                    // Repeat rows take unit project and bidder fields from each item itself, with
                    // ErrorType "24" and no content text.
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, item.DanWeiGCNO, item.DanWeiGCName, item.DanWeiGuid, item.DanWeiName, item.Xh, item.Mc, "", "", 1, 0, "100", "计日工","24", 0);
                }
            }

            // Saves all collected rows in batches of 500; if no check fired, the table is empty.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }

        /// <summary>
        /// Builds one row in fieldList order with a new GUID as RowGuid, ISTiaoZheng "0" and an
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
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, so a'b becomes
        /// a''b; null is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
