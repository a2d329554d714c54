/*
 * Checks one bidder's day-work (计日工) items against the tender items for each sub-project and
 * writes every mismatch as a row in PingBiao_Eval_OtherAccordCheck. The public CheckItem overloads
 * store the section's tender items in lstZBs and the bidder's items in lstTBs before calling
 * QingBiaoBase. The protected five-argument override reloads both lists for one sub-project,
 * matches them by dictionary key and collects findings in a DataTable from BeginInsert.
 * InsertError_OtherItem adds one row per finding, and the table is bulk-saved once at the end.
 * Each check runs only when its QingBiaoCfgDL flag is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
    public class DB_PingBiao_Eval_OKJiRiGMX : QingBiaoBase
    {

        /// <summary>
        /// Tender items for the whole section; the three-argument CheckItem loads them only when
        /// this is still null.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_JiRiGMX>> lstZBs;
        public Dictionary<string, Dictionary<string, PingBiao_TB_JiRiGMX>> lstTBs;

        protected string tableName = "";
        protected string fieldList = "";


        public DB_PingBiao_Eval_OKJiRiGMX()
        {
            // DB_PingBiao_Eval_OKOtherItem uses the same table and column list, so day-work and
            // other-item findings share rows in one table.
            tableName = "PingBiao_Eval_OtherAccordCheck";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; null
        /// becomes an empty string.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public override void CheckItem(string BiaoDuanGuid)
        {
            lstZBs = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }

        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid);
            }
            // lstTBs is replaced on every call, while lstZBs from an earlier section-level call is
            // kept.
            lstTBs = new PingBiao_TB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        /// <summary>
        /// Uses only the dictionaries it loads here for the given sub-project, not lstZBs or
        /// lstTBs.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable dt = BeginInsert(tableName, fieldList);

            Dictionary<string, PingBiao_TB_JiRiGMX> dictTB = new PingBiao_TB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);  //投标项目
            Dictionary<string, PingBiao_ZB_JiRiGMX> dictZB = new PingBiao_ZB_JiRiGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo);           //招标项目
            DataView dvZB = this.ExecuteDataView("select * from PingBiao_ZB_JiRiGMX where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "' order by xh");//招标项目

            if (QingBiaoCfgDL.JrgQueXiang)
                foreach (KeyValuePair<string, PingBiao_ZB_JiRiGMX> zb in dictZB)
                {
                    // A tender key missing from the bid gives a "缺项目" row with the tender name as
                    // RightContent, ErrorNum 1, adjustment 0 and type "100".
                    if (!dictTB.ContainsKey(zb.Key))
                    {
                        //缺项目
                        this.InsertError_OtherItem(ref dt, BiaoDuanGuid, zb.Value.DanWeiGCNO, zb.Value.DanWeiGCName, DanWeiGuid, DanWeiName, zb.Value.Xh, zb.Value.Mc, "", zb.Value.Mc, 1, 0, "100", "计日工", "缺项目", 0);
                    }
                }

            string xh;
            string tbmc, zbmc, errorContent, errorDescription;
            decimal tbsl, tbhdj;

            xh = "";
            tbmc = "";
            errorDescription = "";
            zbmc = "";
            errorContent = "";
            tbsl = 0;
            tbhdj = 0;

            foreach (KeyValuePair<string, PingBiao_TB_JiRiGMX> tb in dictTB)
            {
                //设置基础数据
                xh = tb.Value.Xh;
                tbmc = tb.Value.Mc;
                tbsl = Convert.ToDecimal(tb.Value.ZdSl);
                tbhdj = Convert.ToDecimal(tb.Value.Zhdj);
                // The three accumulators are cleared for each bid item so findings from the
                // previous item never carry over.
                errorDescription = "";
                zbmc = "";
                errorContent = "";

                int drszbs = dvZB.Table.Select("XH='" + SqlValue(xh) + "'").Length;
                // A bid key absent from the tender list is reported as "多项目" with type "901", the
                // bid name as ErrorContent and the item's Row_ID.
                if (!dictZB.ContainsKey(tb.Key))
                {
                    //多项目
                    if (QingBiaoCfgDL.JrgDuoXiang)
                        this.InsertError_OtherItem(ref dt, BiaoDuanGuid, tb.Value.DanWeiGCNO, tb.Value.DanWeiGCName, DanWeiGuid, DanWeiName, xh, tbmc, tb.Value.Mc, "", 1, 0, "901", "计日工", "多项目", tb.Value.Row_ID);
                } //if (!dictZB.ContainsKey(tb.Key))
                else
                {
                    if (QingBiaoCfgDL.JrgMcError)
                        if (ComFunction.FormatSpecialStr(tbmc) != ComFunction.FormatSpecialStr(dictZB[tb.Key].Mc))
                        {
                            // Each mismatch adds a label ending in ",\r\n" to errorDescription,
                            // the correct value to zbmc and the bid value to errorContent, each
                            // ending in "~".
                            errorDescription += "名称,\r\n";
                            zbmc += "正确名称：" + dictZB[tb.Key].Mc + "~";
                            errorContent += "错误名称：" + tbmc + "~";
                        }
                    if (QingBiaoCfgDL.JrgSLError)
                        if (ComFunction.FormatXiaoShuCount(tbsl, 2) != ComFunction.FormatXiaoShuCount(dictZB[tb.Key].ZdSl, 2))
                        {
                            errorDescription += "数量,\r\n";
                            zbmc += "正确数量：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(dictZB[tb.Key].ZdSl), 2) + "~";
                            errorContent += "错误数量：" + ComFunction.FormatXiaoShuCount(tbsl, 2) + "~";
                        }
                    // Dropping the final "\r\n" leaves a trailing comma: "名称,\r\n数量,\r\n" becomes
                    // "名称,\r\n数量,".
                    if (errorDescription.EndsWith("\r\n"))
                    {
                        errorDescription = errorDescription.Substring(0, errorDescription.Length - 2);
                    }

                    if (errorDescription != "")
                    {
                        decimal tolJE = 0;
                        // An amount is set only when the quantity differs: bid unit price 50,
                        // tender quantity 10, bid quantity 8 gives 50 × (10 − 8) = 100; a
                        // name-only mismatch keeps 0.
                        if (errorDescription.IndexOf("数量") != -1)
                        {
                            tolJE = tbhdj * (Convert.ToDecimal(dictZB[tb.Key].ZdSl) - tbsl);
                        }
                        // ErrorNum counts the labels: "名称,\r\n数量," loses its last comma and splits
                        // on commas into 2 parts, and a single label gives 1. zbmc goes in as
                        // RightContent and errorContent as ErrorContent.
                        this.InsertError_OtherItem(ref dt, BiaoDuanGuid, tb.Value.DanWeiGCNO, tb.Value.DanWeiGCName, DanWeiGuid, DanWeiName, xh, tbmc, errorContent, zbmc, errorDescription.TrimEnd(',').Split(",".ToCharArray()).Length, tolJE, "100", "计日工", errorDescription, tb.Value.Row_ID);
                    }
                }


            }

            // Duplicates come from GetRepeatQD on an entity that has just run GetItems for this
            // sub-project; each is written with ErrorType "24" and that item's own bidder fields.
            if (QingBiaoCfgDL.JrgCFError)
            {

                PingBiao_TB_JiRiGMX entity = new PingBiao_TB_JiRiGMX(this);
                entity.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var lstJRGTB = entity.GetRepeatQD();

                foreach (PingBiao_TB_JiRiGMX tb in lstJRGTB)
                {
                    this.InsertError_OtherItem(ref dt, BiaoDuanGuid, tb.DanWeiGCNO, tb.DanWeiGCName, tb.DanWeiGuid, tb.DanWeiName, tb.Xh, tb.Mc, "", "", 1, 0, "100", "计日工", "24", 0);
                }
            }

            // All rows gathered for this sub-project are written in one bulk save with a batch
            // size of 500.
            ExecDBSaveTable_SqlBulkCopy(dt, tableName, 500, fieldList);


        }

        /// <summary>
        /// Rows.Add fills columns by position, so the array follows fieldList order, with "0" for
        /// ISTiaoZheng and an empty TiaoZhengRemark.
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
    }
}
