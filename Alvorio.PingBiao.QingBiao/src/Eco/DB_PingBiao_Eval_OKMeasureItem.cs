/*
 * Checks a bidder's measure items (措施项目二) against the tender's for each unit project and
 * bulk-saves every mismatch to a table whose name Init chooses by database type. Tender items are
 * loaded per section and reused, while the bid items and the error table are reset for each
 * bidder. The five-argument CheckItem runs the missing, name/unit/quantity and duplicate checks,
 * each behind a QingBiaoCfg flag. Missing items are priced through GetTiaoZhengJE, which reads the
 * highest composite total any bidder quoted for that item and caches those maxima across calls.
 * InsertError_Csxm2Item turns each finding into a row in fieldList order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco
{
    /// <summary>
    /// 不符合措施项目二错误集合
    /// </summary>
    public class DB_PingBiao_Eval_OKMeasureItem : QingBiaoBase
    {

        /// <summary>
        /// 招标文件中措施项目
        /// key:DanWeiGCNo
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem>> lstZBs;
        /// <summary>
        /// Bid measure items of the current bidder, keyed by DanWeiGCNo and then by item key; the
        /// 901 branch of GetTiaoZhengJE looks items up here using OrderNum as the inner key.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_MeasureItem>> lstTBs;

        /// <summary>
        /// Cache for GetTiaoZhengJE mapping DanWeiGcNo → OrderNum → highest composite total across
        /// all bidders of the section; filled on the first 801 request and never rebuilt
        /// afterwards.
        /// </summary>
        public Dictionary<string, Dictionary<string, decimal>> dicMaxZongHePrice;
        /// <summary>
        /// Error rows for one unit project; cleared at the start of each per-project check.
        /// </summary>
        protected DataTable dtError_Csxm2Item;

        protected string tableName = "";
        protected string fieldList = "";

        #region 实例化

        /// <summary>
        /// 构造函数
        /// </summary>
        public DB_PingBiao_Eval_OKMeasureItem()
        {
            
        }
        /// <summary>
        /// Must run before any CheckItem: tableName and fieldList stay empty until then, and both
        /// are passed to BeginInsert and to the bulk save.
        /// </summary>
        public override void Init(string BiaoDuanGuid, Database db, DbConnection conn)
        {
            base.Init(BiaoDuanGuid, db, conn);

            // Oracle uses the PB_ table name; every other database uses the PingBiao_ name.
            if (this.IsOracle())
            {
                this.tableName = "PB_Eval_MeasureAccordCheck";
            }
            else
            {
                this.tableName = "PingBiao_Eval_MeasureAccordCheck";
            }

            // 18 columns; here ISTiaoZheng comes before TiaoZhengType, and InsertError_Csxm2Item
            // must build its values in exactly this order.
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,MeasureItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorDescription,ErrorType,RowID_QingDanItem";
        }

        #endregion
        #region 执行Check

        public override void CheckItem(string BiaoDuanGuid)
        {
            // Section-level load of the tender items, which every later bidder reuses.
            lstZBs = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid);

            base.CheckItem(BiaoDuanGuid);
        }
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid);
            }

            // Bid items are replaced for each bidder, and the error table is recreated as well.
            lstTBs = new PingBiao_TB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);

            dtError_Csxm2Item = this.BeginInsert(tableName, fieldList);

            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);

        }
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            if (dtError_Csxm2Item == null)
            {
                dtError_Csxm2Item = this.BeginInsert(tableName, fieldList);
            }
            else
            {
                // Clearing a reused table keeps the previous unit project's rows from being saved
                // again.
                dtError_Csxm2Item.Clear();
            }

            Dictionary<string, PingBiao_ZB_MeasureItem> dicZB;

            #region 准备数据
            // These lazy loads cover a direct call to this overload while the caches are still
            // empty.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid);
            }

            // An absent unit project counts as an empty item set on that side.
            if (lstZBs.ContainsKey(DanWeiGCNo))
            {
                dicZB = lstZBs[DanWeiGCNo];
            }
            else
            {
                dicZB = new Dictionary<string, PingBiao_ZB_MeasureItem>();
            }

            Dictionary<string, PingBiao_TB_MeasureItem> dicTB;

            if (lstTBs == null)
            {
                lstTBs = new PingBiao_TB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            }

            if (lstTBs.ContainsKey(DanWeiGCNo))
            {
                dicTB = lstTBs[DanWeiGCNo];
            }
            else
            {
                dicTB = new Dictionary<string, PingBiao_TB_MeasureItem>();
            }

            #endregion

            # region 第一步判断缺码质量数量单位是否有错，少码多码重码的

            // 招标文件中有，而施工组织设计中漏掉的片段
            if (QingBiaoCfg.QueCsxm2)
            {
                foreach (KeyValuePair<string, PingBiao_ZB_MeasureItem> kv in dicZB)
                {
                    if (!dicTB.ContainsKey(kv.Key))
                    {
                        // A missing item gets ErrorType "8" and TiaoZhengType "801", and its
                        // amount is the highest composite total any bidder quoted for that
                        // OrderNum in this unit project.
                        InsertError_Csxm2Item(ref dtError_Csxm2Item, BiaoDuanGuid, kv.Value.DanWeiGcNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kv.Value.OrderNum, kv.Value.MeasureItemName, "", kv.Value.MeasureItemName, 1, GetTiaoZhengJE(kv.Value.OrderNum, DanWeiGCNo, DanWeiGuid, "801", "8"), "801", "措施项目二", "8", 0);//填报方没有报招标文件中工程量清单存了的项目
                    }
                }
            }
            // 招标文件中，施工组织设计有，但是和清单的值不一致的数据
            if (QingBiaoCfg.Csxm2MCError)
            {
                // Only items present on both sides are compared; bid items with no tender
                // counterpart are not reported here.
                foreach (KeyValuePair<string, PingBiao_TB_MeasureItem> kv in dicTB)
                {
                    if (dicZB.ContainsKey(kv.Key))
                    {
                        string XH = kv.Value.OrderNum;
                        string Name = kv.Value.MeasureItemName;

                        string replaceType = "";
                        string shouldValue = "";
                        string isValue = "";

                        if (ComFunction.FormatSpecialStr(Name) != ComFunction.FormatSpecialStr(dicZB[kv.Key].MeasureItemName))
                        {
                            // Codes 1, 3 and 4 mark name, unit and quantity errors; e.g. a wrong
                            // name and a wrong quantity give "1,4,".
                            replaceType += "1,";
                            shouldValue += "正确名称：" + dicZB[kv.Key].MeasureItemName + "~";
                            isValue += "错误名称：" + Name + "~";
                        }
                        if (ComFunction.FormatSpecialStr(kv.Value.Unit) != ComFunction.FormatSpecialStr(dicZB[kv.Key].Unit))
                        {
                            replaceType += "3,";
                            shouldValue += "正确单位：" + dicZB[kv.Key].Unit + "~";
                            isValue += "错误单位：" + kv.Value.Unit + "~";
                        }
                        // Quantities are compared exactly, with no rounding, and are displayed
                        // through ComFunction.GetQuantity.
                        if (kv.Value.Quantity != dicZB[kv.Key].Quantity)
                        {
                            replaceType += "4,";
                            shouldValue += "正确数量：" + ComFunction.GetQuantity(dicZB[kv.Key].Quantity.ToString()) + "~";
                            isValue += "错误数量：" + ComFunction.GetQuantity(kv.Value.Quantity.ToString());
                        }


                        if (replaceType != "")
                        {
                            // The result of GetErrorType is split on '~': the first part becomes
                            // ErrorType and the second, converted to int, becomes ErrorNum.
                            InsertError_Csxm2Item(ref dtError_Csxm2Item, BiaoDuanGuid, kv.Value.DANWEIGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, XH, Name, isValue, shouldValue, Convert.ToInt32(ComFunction.GetErrorType(replaceType).Split('~')[1]), 0, "100", "措施项目二", ComFunction.GetErrorType(replaceType).Split('~')[0], kv.Value.Row_ID);
                        }



                    }
                }
            }

            // 存在重复的清单项
            if (QingBiaoCfg.Csxm2CFError)
            {
                // Duplicates rely on the Isduplicate flag on the loaded bid items; each flagged
                // item becomes one row with ErrorType "20".
                foreach (PingBiao_TB_MeasureItem ee in dicTB.Values)
                {
                    if (ee.Isduplicate)
                    {
                        InsertError_Csxm2Item(ref dtError_Csxm2Item, BiaoDuanGuid, ee.DANWEIGCNO, ee.DanWeiGCName, ee.DanWeiGuid, ee.DanWeiName, ee.OrderNum, ee.MeasureItemName, "", "", 1, 0, "100", "措施项目二", "20", ee.Row_ID);
                        //ErrorType = 20 重项
                    }
                }
            }
            #endregion

            // Saved only when at least one error row exists.
            if (dtError_Csxm2Item.Rows.Count > 0)
                this.ExecDBSaveTable_SqlBulkCopy(dtError_Csxm2Item, tableName, 500, fieldList);
        }


        #endregion


        /// <summary>
        /// Returns the adjustment amount for a TiaoZhengType. Only 801 and 901 compute a value;
        /// every other code, listed or not, returns 0.
        /// </summary>
        public decimal GetTiaoZhengJE(string OrderNum, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType, string ErrorType)
        {
            decimal tiaozhengje;
            tiaozhengje = 0;
            //801	汇总表一，工程量清单中没有的项目，请施工单位在此表中列出您填写单价的材料设备暂估价及专业工程暂估价项目。
            if (TiaoZhengType == "801")
            {
                // The first 801 call loads the maximum composite total per (DanWeiGcNo, OrderNum)
                // for the section in one grouped query, filtered by the BiaoDuanGuid member
                // because the method takes no section parameter. GROUP BY makes each pair unique,
                // so the inner Add meets no duplicate keys.
                if (dicMaxZongHePrice == null)
                {
                    dicMaxZongHePrice = new Dictionary<string, Dictionary<string, decimal>>();
                    DataView dv = ExecuteDataView("SELECT DanWeiGcNo,OrderNum,MAX(zonghetotalprice) as ZHTotalPrice FROM PingBiao_TB_MeasureItem WHERE BiaoDuanGuid='" + SqlText(BiaoDuanGuid) + "' GROUP BY DanWeiGcNo,OrderNum");
                    foreach (DataRowView drv in dv)
                    {
                        string tempDanWeiGCNo = drv["DanWeiGcNo"].ToString();
                        if (!dicMaxZongHePrice.ContainsKey(tempDanWeiGCNo))
                        {
                            dicMaxZongHePrice.Add(tempDanWeiGCNo, new Dictionary<string, decimal>());
                        }
                        dicMaxZongHePrice[tempDanWeiGCNo].Add(drv["OrderNum"].ToString(), Convert.ToDecimal(drv["ZHTotalPrice"].ToString()));
                    }
                }

                // A cache miss falls back to a per-item query, and an empty result leaves the
                // amount at 0.
                if (dicMaxZongHePrice.ContainsKey(DanWeiGCNo) && dicMaxZongHePrice[DanWeiGCNo].ContainsKey(OrderNum))
                {
                    tiaozhengje = dicMaxZongHePrice[DanWeiGCNo][OrderNum];
                }
                else
                {
                    string str = ExecuteToString("select max(zonghetotalprice) from PingBiao_TB_MeasureItem where OrderNum='" + SqlText(OrderNum) + "' and BiaoDuanGuid='" + SqlText(BiaoDuanGuid) + "' and DanWeiGCNo='" + SqlText(DanWeiGCNo) + "'");
                    if (str != "")
                    {
                        tiaozhengje = Convert.ToDecimal(str);
                    }
                }

                return tiaozhengje;
            }
            //802 明细表，投标报价漏报费用
            else if (TiaoZhengType == "802")
            {
                return 0;
            }
            //803	明细表，投标人报价错误
            else if (TiaoZhengType == "803")
            {
                return 0;
            }
            //901	明细表，投标人报了无效及无名称项目（投标方多报），扣款金额
            else if (TiaoZhengType == "901")
            {
                // 901 takes this bidder's own composite total from lstTBs, or from a query if the
                // item is not cached. The value is returned negated as a deduction, e.g. 1200
                // gives -1200.
                if (lstTBs.ContainsKey(DanWeiGCNo) && lstTBs[DanWeiGCNo].ContainsKey(OrderNum))
                {
                    tiaozhengje = lstTBs[DanWeiGCNo][OrderNum].ZongHeTotalPrice;
                }
                else
                {
                    string str = ExecuteToString("select zonghetotalprice from PingBiao_TB_MeasureItem where OrderNum='" + SqlText(OrderNum) + "' and BiaoDuanGuid='" + SqlText(BiaoDuanGuid) + "' and DanWeiGCNo='" + SqlText(DanWeiGCNo) + "' and DanWeiGuid='" + SqlText(DanWeiGuid) + "'");
                    if (str != "")
                    {
                        tiaozhengje = Convert.ToDecimal(str);
                    }
                }

                return -tiaozhengje;
            }
            //902 明细表，缺项
            else if (TiaoZhengType == "902")
            {
                return 0;
            }
            //100其他
            else if (TiaoZhengType == "100")
            {
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public void InsertError_Csxm2Item(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string MeasureItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // Values in fieldList order: a new RowGuid, ISTiaoZheng "0" placed before
            // TiaoZhengType, an empty TiaoZhengRemark, and RowID_QingDanItem last.
            object[] os =
                {
                    Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, MeasureItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, "0", TiaoZhengType, "", ErrorDescription, ErrorType, RowID_QingDanItem
                };
            dtError.Rows.Add(os);
        }
    }
}
