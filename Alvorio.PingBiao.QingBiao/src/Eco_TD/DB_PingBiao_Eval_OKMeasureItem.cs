/*
 * Checks the PingBiao_TB_MeasureItem entries a bidder gave for one section and unit project
 * against the PingBiao_ZB_MeasureItem entries. Each difference is recorded in a measure check
 * table whose name Init picks by database type. Init must run before any check, because tableName
 * and fieldList stay empty until then. The public CheckItem overloads fill lstZBs and lstTBs and
 * defer to QingBiaoBase. The protected overload compares items per unit project, runs the missing,
 * mismatch and duplicate checks enabled in QingBiaoCfgTD, and bulk-saves the rows. GetTiaoZhengJE
 * supplies the amount for a missing item from the stored bidder totals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Alvorio.PingBiao.QingBiao.Entity;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace Alvorio.PingBiao.QingBiao.Eco_TD
{
    public class DB_PingBiao_Eval_OKMeasureItem : QingBiaoBase
    {
        /// <summary>
        /// Set by the public CheckItem overloads; the per-unit-project check loads its own
        /// dictionaries instead.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem>> lstZBs;
        public Dictionary<string, Dictionary<string, PingBiao_TB_MeasureItem>> lstTBs;

        /// <summary>
        /// Left empty by the constructor and only set in Init.
        /// </summary>
        protected string tableName = "";
        protected string fieldList = "";

        public DB_PingBiao_Eval_OKMeasureItem()
        {
        }
        public override void Init(string BiaoDuanGuid, Database db, DbConnection conn)
        {
            base.Init(BiaoDuanGuid, db, conn);
            // base.Init runs first, and this choice uses IsOracle after it; only the table name
            // differs between the branches, not the columns.
            if (IsOracle())
            {
                tableName = "PB_Eval_MeasureAccordCheck";
            }
            else
            {
                tableName = "PingBiao_Eval_MeasureAccordCheck";
            }
            
            // 18 columns, with ISTiaoZheng ahead of TiaoZhengType and RowID_QingDanItem last;
            // InsertError_Csxm2Item must supply its values in exactly this order.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,MeasureItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorDescription,ErrorType,RowID_QingDanItem";
        }

        public override void CheckItem(string BiaoDuanGuid)
        {
            lstZBs = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }

        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Reuses lstZBs when the one-argument overload has already loaded it on this instance.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new PingBiao_TB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable dtError = BeginInsert(tableName, fieldList);

            Dictionary<string, PingBiao_TB_MeasureItem> lstTBItems1 = new PingBiao_TB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            Dictionary<string, PingBiao_ZB_MeasureItem> lstZBItems1 = new PingBiao_ZB_MeasureItem(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
         
            // A tender item missing from the bidder's dictionary gets TiaoZhengType "801" and
            // ErrorType "8". Its adjustment is the largest zonghetotalprice any bidder stored for
            // that OrderNum in this section and unit project.
            if (QingBiaoCfgTD.QueCsxm2)
            {
                foreach (KeyValuePair<string, PingBiao_ZB_MeasureItem> kv in lstZBItems1)
                {
                    //缺项(此招标文件中有该项目，但是投标人没有)
                    if (!lstTBItems1.ContainsKey(kv.Key))
                    {
                        InsertError_Csxm2Item(ref dtError, BiaoDuanGuid, kv.Value.DanWeiGcNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kv.Value.OrderNum, kv.Value.MeasureItemName, "", kv.Value.MeasureItemName, 1, GetTiaoZhengJE(kv.Value.OrderNum, DanWeiGCNo, DanWeiGuid, "801", "8"), "801", "措施项目二", "8", 0);
                    }
                }
            }
            // For each item present on both sides, name and unit are compared after
            // ComFunction.FormatSpecialStr, and quantity is compared as the raw values. Each
            // mismatch appends a code to errorDesc: "1," for name, "3," for unit and "4," for
            // quantity.
            if (QingBiaoCfgTD.Csxm2MCError)
            {
                foreach (KeyValuePair<string, PingBiao_TB_MeasureItem> kv in lstTBItems1)
                {
                    if (lstZBItems1.ContainsKey(kv.Key))
                    {
                        string orderNum = kv.Value.OrderNum;
                        string itemName = kv.Value.MeasureItemName;
                        string errorDesc = "";
                        string rightContent = "";
                        string errorContent = "";
                        if (ComFunction.FormatSpecialStr(itemName) != ComFunction.FormatSpecialStr(lstZBItems1[kv.Key].MeasureItemName))
                        {
                            errorDesc += "1,";
                            rightContent += "正确名称：" + lstZBItems1[kv.Key].MeasureItemName + "~";
                            errorContent += "错误名称：" + itemName + "~";

                        }
                        //单位
                        if (ComFunction.FormatSpecialStr(kv.Value.Unit) != ComFunction.FormatSpecialStr(lstZBItems1[kv.Key].Unit))
                        {
                            errorDesc += "3,";
                            rightContent += "正确单位：" + lstZBItems1[kv.Key].Unit + "~";
                            errorContent += "错误单位：" + kv.Value.Unit + "~";
                        }
                        //数量
                        if (kv.Value.Quantity != lstZBItems1[kv.Key].Quantity)
                        {
                            errorDesc += "4,";
                            rightContent += "正确数量：" + ComFunction.GetQuantity(lstZBItems1[kv.Key].Quantity.ToString()) + "~";
                            errorContent += "错误数量：" + ComFunction.GetQuantity(kv.Value.Quantity.ToString());
                        }

                        // The string ComFunction.GetErrorType returns is split on '~': part 0
                        // becomes ErrorType and part 1 is parsed as the integer ErrorNum, so it
                        // must hold a '~' followed by a number. These rows carry no adjustment and
                        // TiaoZhengType "100".
                        if (errorDesc != "")
                        {
                            InsertError_Csxm2Item(ref dtError, BiaoDuanGuid, kv.Value.DANWEIGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, orderNum, itemName, errorContent, rightContent, Convert.ToInt32(ComFunction.GetErrorType(errorDesc).Split(new char[] { '~' })[1]), 0, "100", "措施项目二", ComFunction.GetErrorType(errorDesc).Split(new char[] { '~' })[0], kv.Value.Row_ID);
                        }
                    }
                }
            }
            if (QingBiaoCfgTD.Csxm2CFError)
            {
                // Duplicates come from the Isduplicate flag on each bidder item; these rows use
                // the item's own unit project and bidder fields, with ErrorType "20".
                foreach (PingBiao_TB_MeasureItem kv in lstTBItems1.Values)
                {
                    if (kv.Isduplicate)
                    {
                        InsertError_Csxm2Item(ref dtError, BiaoDuanGuid, kv.DANWEIGCNO, kv.DanWeiGCName, kv.DanWeiGuid, kv.DanWeiName, kv.OrderNum, kv.MeasureItemName, "", "", 1, 0, "100", "措施项目二", "20", kv.Row_ID);
                    }
                }
            }

            // All rows collected above are written in one bulk save with batches of 500.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }
        /// <summary>
        /// 获取措施项目二调整金额
        /// </summary>
        /// <param name="OrderNum">字母编号</param>
        /// <param name="TiaoZhengType">调整类型</param>
        /// <param name="ErrorType">异常类型</param>
        /// <returns></returns>
        public decimal GetTiaoZhengJE(string OrderNum,string DanWeiGCNo,string DanWeiGuid, string TiaoZhengType, string ErrorType)
        {
            // Only types "801" and "901" read the database; "802", "803", "902", "100" and any
            // other value give 0.
            decimal jinetiaozheng = 0;
            //漏项时计算增加金额
            if (TiaoZhengType == "801")
            {
                // No DanWeiGuid filter is applied, so this is the maximum over all bidders;
                // BiaoDuanGuid here is the instance member, not a parameter. For example, bidders
                // at 1200 and 1500 give 1500.
                string num = ExecuteToString("select max(zonghetotalprice) from PingBiao_TB_MeasureItem where OrderNum='" + EscapeSql(OrderNum) + "' and BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");
                // An empty result leaves the amount at 0.
                if (num != "")
                {
                    jinetiaozheng = Convert.ToDecimal(num);
                }
                return jinetiaozheng;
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
                // Reads this bidder's own price and returns it negated, so 800 becomes -800.
                string num = ExecuteToString("select zonghetotalprice from PingBiao_TB_MeasureItem where OrderNum='" + EscapeSql(OrderNum) + "' and BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                if (num != "")
                {
                    jinetiaozheng = Convert.ToDecimal(num);
                }
                return -jinetiaozheng;//多项时调整金额为负，所以需要将取出值赋给负值
            }
            else if (TiaoZhengType == "902")
            {
                return 0;
            }
            else if (TiaoZhengType == "100")
            {
                return 0;
            }
            return 0;
        }
        /// <summary>
        /// Builds one 18-value row in fieldList order, with a new GUID, ISTiaoZheng "0", an empty
        /// TiaoZhengRemark and RowID_QingDanItem last.
        /// </summary>
        public void InsertError_Csxm2Item(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string MeasureItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            object[] objs = new object[] { 
                System.Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, 
                MeasureItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal,"0",TiaoZhengType , "", ErrorDescription, ErrorType ,  RowID_QingDanItem
             };
            dtError.Rows.Add(objs);
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null is returned
        /// as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
