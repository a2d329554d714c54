/*
 * Checks one bidder's measure items (措施项目二) against the tender items for each sub-project and
 * records missing items, name, unit or quantity mismatches, and duplicates as rows in a measure
 * check table. Init must run first: it picks the table name for the database kind and sets the
 * column list that BeginInsert and the bulk save use. The public CheckItem overloads store
 * section-level tender items and per-bidder items before calling QingBiaoBase. The protected
 * override reloads both lists for one sub-project and matches them by key. GetTiaoZhengJE prices a
 * missing item, and InsertError_Csxm2Item appends each finding in column order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Alvorio.PingBiao.QingBiao.Entity;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
    public class DB_PingBiao_Eval_OKMeasureItem : QingBiaoBase
    {

        public Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem>> lstZBs;
        public Dictionary<string, Dictionary<string, PingBiao_TB_MeasureItem>> lstTBs;

        protected string tableName = "";
        protected string fieldList = "";


        public DB_PingBiao_Eval_OKMeasureItem()
        {
        }

        private static string SqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// On Oracle the table is PB_Eval_MeasureAccordCheck and on other databases
        /// PingBiao_Eval_MeasureAccordCheck; before this runs, both fields are empty strings.
        /// </summary>
        public override void Init(string BiaoDuanGuid, Database db, System.Data.Common.DbConnection conn)
        {
            base.Init(BiaoDuanGuid, db, conn);

            if (IsOracle())
            {
                tableName = "PB_Eval_MeasureAccordCheck";
            }
            else
            {
                tableName = "PingBiao_Eval_MeasureAccordCheck";
            }
            // Unlike the day-work and other-item lists, ISTiaoZheng comes before TiaoZhengType
            // here, and RowID_QingDanItem is a column.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,MeasureItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorDescription,ErrorType,RowID_QingDanItem";
        }

        public override void CheckItem(string BiaoDuanGuid)
        {
            lstZBs = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }

        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid);
            }
            // lstTBs is replaced for each bidder, while lstZBs is loaded only if no section-level
            // call set it.
            lstTBs = new PingBiao_TB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable dt = BeginInsert(tableName, fieldList);

            Dictionary<string, PingBiao_TB_MeasureItem> dictTB = new PingBiao_TB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);//投标项目
            Dictionary<string, PingBiao_ZB_MeasureItem> dictZB = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo);//招标项目
            // A missing item is priced through GetTiaoZhengJE with type "801" and stored with
            // ErrorType "8" and row id 0.
            if (QingBiaoCfgDL.QueCsxm2)
                foreach (KeyValuePair<string, PingBiao_ZB_MeasureItem> zb in dictZB)
                {
                    //缺措施项目二
                    if (!dictTB.ContainsKey(zb.Key))
                    {
                        this.InsertError_Csxm2Item(ref dt, BiaoDuanGuid, zb.Value.DanWeiGcNO, zb.Value.DanWeiGCName, DanWeiGuid, DanWeiName
                            , zb.Value.OrderNum, zb.Value.MeasureItemName, "", zb.Value.MeasureItemName, 1, GetTiaoZhengJE(zb.Value.OrderNum, DanWeiGCNo, DanWeiGuid, "801", "8"), "801", "措施项目二", "8", 0);
                    }

                }

            // This one flag controls the name, unit and quantity checks together; keys found only
            // in the bid are not reported here.
            if (QingBiaoCfgDL.Csxm2MCError)
                foreach (KeyValuePair<string, PingBiao_TB_MeasureItem> tb in dictTB)
                {
                    if (dictZB.ContainsKey(tb.Key))
                    {
                        string xh = tb.Value.OrderNum;
                        string measureItemName = tb.Value.MeasureItemName;
                        string errorType = "";
                        string TiaoZhengRemark = "";
                        string ErrorContent = "";
                        //名称
                        if (ComFunction.FormatSpecialStr(measureItemName) != ComFunction.FormatSpecialStr(dictZB[tb.Key].MeasureItemName))
                        {
                            // Error codes build up as a comma list: name "1,", unit "3,", quantity
                            // "4,". The local ErrorContent collects correct values and
                            // TiaoZhengRemark collects the bid values.
                            errorType += "1,";
                            ErrorContent += "正确名称：" + dictZB[tb.Key].MeasureItemName + "~";
                            TiaoZhengRemark += "错误名称：" + measureItemName + "~";
                        }
                        //单位
                        if (ComFunction.FormatSpecialStr(tb.Value.Unit) != ComFunction.FormatSpecialStr(dictZB[tb.Key].Unit))
                        {
                            errorType += "3,";
                            ErrorContent += "正确单位：" + dictZB[tb.Key].Unit + "~";
                            TiaoZhengRemark += "错误单位：" + tb.Value.Unit + "~";
                        }
                        //第三列
                        if (tb.Value.Quantity != dictZB[tb.Key].Quantity)
                        {
                            errorType += "4,";
                            ErrorContent += "正确数量：" + ComFunction.GetQuantity(dictZB[tb.Key].Quantity.ToString()) + "~";
                            TiaoZhengRemark += "错误数量：" + ComFunction.GetQuantity(tb.Value.Quantity.ToString());
                        }

                        if (errorType != "")
                        {

                            // The bid values go in as ErrorContent and the correct values as
                            // RightContent. GetErrorType's result is read as two '~'-separated
                            // parts: the first is stored as ErrorType and the second is parsed as
                            // ErrorNum.
                            this.InsertError_Csxm2Item(ref dt, BiaoDuanGuid, tb.Value.DANWEIGCNO, tb.Value.DanWeiGCName, DanWeiGuid, DanWeiName, xh, measureItemName, TiaoZhengRemark
                                , ErrorContent, Convert.ToInt32(ComFunction.GetErrorType(errorType).Split('~')[1]), 0, "100", "措施项目二"
                                , ComFunction.GetErrorType(errorType).Split('~')[0], tb.Value.Row_ID);
                        }

                    }
                }

            if (QingBiaoCfgDL.Csxm2CFError)
                foreach (PingBiao_TB_MeasureItem tb in dictTB.Values)
                {
                    // Uses the Isduplicate flag on each loaded item; such items get ErrorType "20"
                    // and keep their own Row_ID.
                    if (tb.Isduplicate)
                    {
                        this.InsertError_Csxm2Item(ref dt, BiaoDuanGuid, tb.DANWEIGCNO, tb.DanWeiGCName, tb.DanWeiGuid, tb.DanWeiName, tb.OrderNum, tb.MeasureItemName, "", "", 1, 0, "100", "措施项目二", "20", tb.Row_ID);
                    }

                }

            ExecDBSaveTable_SqlBulkCopy(dt, tableName, 500, fieldList);
        }

        /// <summary>
        /// Returns the adjustment amount for a type code. Only "801" and "901" query the database;
        /// every other code returns 0. The section key is the inherited BiaoDuanGuid, not a
        /// parameter.
        /// </summary>
        public decimal GetTiaoZhengJE(string OrderNum, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType, string ErrorType)
        {
            decimal TiaoZhengJE = 0;
            if (TiaoZhengType == "801")
            {

                // Takes the highest total price any bidder quoted for that OrderNum in the section
                // and sub-project, so quotes of 1200 and 1500 give 1500; an empty result leaves 0.
                string temp = this.ExecuteToString("select max(zonghetotalprice) from PingBiao_TB_MeasureItem where OrderNum='" + SqlValue(OrderNum) + "' and BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");
                if (temp != "") TiaoZhengJE = Convert.ToDecimal(temp);
                return TiaoZhengJE;//新增清单缺项目
            }
            else if (TiaoZhengType == "802")
            {
                return 0;//新增清单多项目
            }
            else if (TiaoZhengType == "803")
            {
                return 0;//新增清单重复报价计价
            }
            else if (TiaoZhengType == "901")
            {
                // Reads this bidder's own total for the item and returns it negated, so 800
                // becomes −800; an empty result leaves 0.
                string temp = this.ExecuteToString("select zonghetotalprice from PingBiao_TB_MeasureItem where OrderNum='" + SqlValue(OrderNum)
                  + "' and BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "' and DanWeiGuid='" + SqlValue(DanWeiGuid) + "'");
                if (temp != "") TiaoZhengJE = Convert.ToDecimal(temp);
                return -TiaoZhengJE;//删除清单不平衡报价
            }
            else if (TiaoZhengType == "902")
            {
                return 0;//新增清单重复报价计价
            }
            else if (TiaoZhengType == "100")
            {
                return 0;//清单项编辑修改
            }
            return 0;
        }

        public void InsertError_Csxm2Item(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo
        , string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string MeasureItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // Values are placed by position, so the order follows fieldList, with "0" in the
            // ISTiaoZheng slot ahead of TiaoZhengType and the row id last.
            object[] data = { System.Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo
                                , DanWeiGCName, DanWeiGuid, DanWeiName, XH, MeasureItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal,"0"
                                , TiaoZhengType // "100千分号错误" “901删除清单不平衡报价”
                                ,"" //任务TiaoZhengRemark
                                ,ErrorDescription
                                    ,ErrorType,RowID_QingDanItem};

            dtError.Rows.Add(data);
        }
    }
}
