/*
 * Compares a bidder's day-work (计日工) lines against the tender's lines for each unit project and
 * writes each mismatch as a row into PingBiao_Eval_OtherAccordCheck. The tender lines (lstZBs) are
 * loaded once per section and kept across bidders. The three-argument CheckItem refreshes the bid
 * lines (lstTBs) and the in-memory error table for each bidder before passing control to the base
 * class. The five-argument overload looks up both sides by DanWeiGCNo and runs the missing, extra,
 * field-mismatch and duplicate checks, each gated by a QingBiaoCfg flag. It appends rows through
 * InsertError_OtherItem and bulk-saves the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Alvorio.PingBiao.QingBiao;
using Alvorio.PingBiao.QingBiao.Entity;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace Alvorio.PingBiao.QingBiao.Eco
{
    /// <summary>
    /// 不符合计日工明细错误集合
    /// </summary>
    public class DB_PingBiao_Eval_OKJiRiGMX : QingBiaoBase
    {
        /// <summary>
        /// Tender day-work lines, keyed first by DanWeiGCNo and then by the item key that bid lines
        /// are matched on; loaded per section and reused for every bidder.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_JiRiGMX>> lstZBs;
        /// <summary>
        /// Bid day-work lines of the current bidder, keyed the same two-level way as lstZBs;
        /// replaced each time the three-argument CheckItem runs.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_JiRiGMX>> lstTBs;

        /// <summary>
        /// Error rows for one unit project; its columns follow fieldList, so InsertError_OtherItem
        /// must supply values in that order.
        /// </summary>
        protected DataTable dtError_OtherItem;

        protected string tableName = "";
        protected string fieldList = "";

        public DB_PingBiao_Eval_OKJiRiGMX()
        {
            this.tableName = "PingBiao_Eval_OtherAccordCheck";
            // 17 columns; this list is passed to both BeginInsert and ExecDBSaveTable_SqlBulkCopy,
            // and the value array in InsertError_OtherItem follows its order.
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        public override void CheckItem(string BiaoDuanGuid)
        {
            // Loads the tender lines for the whole section before the base class proceeds, so
            // later per-bidder calls find lstZBs already filled.
            lstZBs = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid);

            base.CheckItem(BiaoDuanGuid);
        }
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Loads tender lines only if the section-level overload did not run first.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid);
            }

            lstTBs = new PingBiao_TB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);

            // A fresh error table per bidder; the per-project overload clears it again before each
            // project.
            dtError_OtherItem = this.BeginInsert(tableName, fieldList);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);

        }
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Each call saves whatever the table holds at its end, so clearing on reuse keeps the
            // previous unit project's rows from being saved twice.
            if (dtError_OtherItem == null)
            {
                dtError_OtherItem = this.BeginInsert(tableName, fieldList);
            }
            else
            {
                dtError_OtherItem.Clear();
            }

            Dictionary<string, Entity.PingBiao_ZB_JiRiGMX> dicZB;

            #region 准备数据
            // These lazy loads let this overload work even when the outer overloads have not
            // filled the caches.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid);
            }

            // A unit project absent from either side is treated as having no lines, so every line
            // on the other side is reported as missing or extra.
            if (lstZBs.ContainsKey(DanWeiGCNo))
            {
                dicZB = lstZBs[DanWeiGCNo];
            }
            else
            {
                dicZB = new Dictionary<string, Entity.PingBiao_ZB_JiRiGMX>();
            }

            Dictionary<string, Entity.PingBiao_TB_JiRiGMX> dicTB;

            if (lstTBs == null)
            {
                lstTBs = new PingBiao_TB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            }

            if (lstTBs.ContainsKey(DanWeiGCNo))
            {
                dicTB = lstTBs[DanWeiGCNo];
            }
            else
            {
                dicTB = new Dictionary<string, Entity.PingBiao_TB_JiRiGMX>();
            }

            #endregion

            string XH, Name, replaceType, shouldValue, isValue;
            decimal tiaozhengje, price;

            string unitCode_TB;

            #region 缺项
            // Missing items are tender lines with no bid line under the same key; RightContent
            // holds the tender name and ErrorContent is empty.
            if (QingBiaoCfg.JrgQueXiang)
            {
                foreach (KeyValuePair<string, Entity.PingBiao_ZB_JiRiGMX> kv in dicZB)
                {
                    if (!dicTB.ContainsKey(kv.Key))
                    {
                        InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kv.Value.Xh, kv.Value.Mc, "", kv.Value.Mc, 1, 0, "100", "计日工", "计日工缺项目", 0);//填报方没有报招标文件中工程量清单存了的项目
                    }
                }
            }
            #endregion


            XH = "";
            Name = "";
            replaceType = "";
            shouldValue = "";
            isValue = "";
            tiaozhengje = 0M;
            price = 0M;
            unitCode_TB = "";

            foreach (KeyValuePair<string, Entity.PingBiao_TB_JiRiGMX> kv in dicTB)
            {


                XH = kv.Value.Xh;
                Name = kv.Value.Mc;
                // Despite its name, tiaozhengje holds the bid quantity here; it feeds both the
                // quantity comparison and the amount calculation.
                tiaozhengje = Convert.ToDecimal(kv.Value.ZdSl);
                price = Convert.ToDecimal(kv.Value.Zhdj);


                unitCode_TB = kv.Value.Dw;


                replaceType = "";
                shouldValue = "";
                isValue = "";


                if (!dicZB.ContainsKey(kv.Key))
                {
                    //多项
                    if (QingBiaoCfg.JrgDuoXiang)
                    {
                        InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, XH, Name, kv.Value.Mc, "", 1, 0, "901", "计日工", "计日工多项目", kv.Value.Row_ID);//填报方报了招标文件中没有的项目
                    }
                    // Extra lines skip the field checks, which index dicZB[kv.Key] and would throw
                    // KeyNotFoundException for a key the tender lacks.
                    continue;
                }



                #region 错误
                // Names and units are compared after both pass through FormatSpecialStr, and
                // quantities after FormatXiaoShuCount to two decimals; each mismatch appends a
                // labelled fragment to replaceType, shouldValue and isValue.
                if (QingBiaoCfg.JrgMcError && ComFunction.FormatSpecialStr(Name) != ComFunction.FormatSpecialStr(dicZB[kv.Key].Mc))
                {
                    replaceType += "名称错误,\r\n";
                    shouldValue += "正确名称：" + dicZB[kv.Key].Mc + "~";
                    isValue += "错误名称：" + Name + "~";
                }
                if (QingBiaoCfg.JrgDwError && ComFunction.FormatSpecialStr(unitCode_TB) != ComFunction.FormatSpecialStr(dicZB[kv.Key].Dw))
                {
                    replaceType += "单位错误,\r\n";
                    shouldValue += "正确单位：" + dicZB[kv.Key].Dw + "~";
                    isValue += "错误单位：" + unitCode_TB + "~";
                }
                if (QingBiaoCfg.JrgSLError && ComFunction.FormatXiaoShuCount(tiaozhengje, 2) != ComFunction.FormatXiaoShuCount(dicZB[kv.Key].ZdSl, 2))
                {
                    replaceType += "数量错误,\r\n";
                    shouldValue += "正确数量：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(dicZB[kv.Key].ZdSl), 2) + "~";
                    isValue += "错误数量：" + ComFunction.FormatXiaoShuCount(tiaozhengje, 2) + "~";
                }


                if (replaceType.EndsWith("\r\n"))
                {
                    // Removes the trailing ",\r\n" (three characters) so commas appear only
                    // between errors, e.g. name and unit errors give "名称错误,\r\n单位错误".
                    replaceType = replaceType.Substring(0, replaceType.Length - 3);

                }

                if (!string.IsNullOrEmpty(replaceType))
                {
                    replaceType = "计日工" + replaceType;
                }

                if (replaceType != "")
                {
                    decimal tiaozhengjee;
                    tiaozhengjee = 0;
                    // Only a quantity error carries an amount: price × (tender quantity − bid
                    // quantity), e.g. 50 × (10 − 8) = 100; a bid above the tender quantity gives a
                    // negative amount.
                    if (replaceType.IndexOf("数量") != -1)
                    {
                        tiaozhengjee = price * (Convert.ToDecimal(dicZB[kv.Key].ZdSl) - tiaozhengje);
                    }
                    // ErrorNum is the count of comma-separated parts, so the name-and-unit example
                    // above counts 2.
                    InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, XH, Name, isValue, shouldValue, replaceType.Split(new char[] { ',' }).Length, tiaozhengjee, "100", "计日工", replaceType, kv.Value.Row_ID);
                }
                #endregion


            }
            #region 重复
            // Duplicates come from a separate PingBiao_TB_JiRiGMX instance loaded for this project
            // and bidder; each line returned by GetRepeatQD becomes one row with no amount.
            if (QingBiaoCfg.JrgCFError)
            {
                PingBiao_TB_JiRiGMX jrg = new PingBiao_TB_JiRiGMX(this);
                jrg.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var lstRepeat = jrg.GetRepeatQD();
                foreach (PingBiao_TB_JiRiGMX jrgItem in lstRepeat)
                {
                    InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, jrgItem.DanWeiGCNO, jrgItem.DanWeiGCName, jrgItem.DanWeiGuid, jrgItem.DanWeiName, jrgItem.Xh, jrgItem.Mc, "", "", 1, 0, "100", "计日工", "计日工重复", 0);
                }
            }
            #endregion

            // Writes to the database only when at least one error was found.
            if (dtError_OtherItem.Rows.Count > 0)
                this.ExecDBSaveTable_SqlBulkCopy(dtError_OtherItem, tableName, 500, fieldList);
        }

        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // Values in fieldList order, with a new RowGuid, ISTiaoZheng fixed to "0" and
            // TiaoZhengRemark empty.
            object[] os =
                {
                    Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, TiaoZhengType, "0", "", ErrorDescription, ErrorType
                };
            dtError.Rows.Add(os);
        }
    }


}
