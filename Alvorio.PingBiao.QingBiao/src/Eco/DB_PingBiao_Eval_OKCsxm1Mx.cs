/*
 * Checks each unit project of one DanWeiGuid by comparing its PingBiao_TB_Csxm1Mx entries with the
 * section's PingBiao_ZB_MeasureItem_Main entries, and writes error rows to the measure accord
 * check table. Init must run first, because it picks the Oracle or non-Oracle table name and sets
 * fieldList, and both are empty after construction. The section-wide CheckItem loads lstZBs, and
 * the per-DanWeiGuid overload loads lstTBs and creates the error table. The per-unit-project
 * override clears that table, runs the missing-item, name and repeat checks enabled in
 * QingBiaoCfg, and bulk-saves any rows. GetTiaoZhengJE supplies the amount stored with each
 * missing item, and the reset methods delete a section's rows.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco
{
    public class DB_PingBiao_Eval_OKCsxm1Mx : QingBiaoBase
    {
        /// <summary>
        /// ZB entries keyed by DanWeiGCNo and then by the item key that is matched against the
        /// inner keys of lstTBs.
        /// </summary>
        public Dictionary<string, Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_MeasureItem_Main>> lstZBs = null;
        /// <summary>
        /// 存的投标的
        /// </summary>
        public Dictionary<string, Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_Csxm1Mx>> lstTBs = null;
        /// <summary>
        /// Shared across the unit projects of one DanWeiGuid and cleared at the start of each one,
        /// so rows already bulk-saved are not saved a second time.
        /// </summary>
        protected DataTable dtError_Csxm1Item;
        protected string tableName = "";
        protected string fieldList = "";
        public DB_PingBiao_Eval_OKCsxm1Mx()
        {
        }
        public override void Init(string BiaoDuanGuid, Database db, System.Data.Common.DbConnection conn)
        {
            base.Init(BiaoDuanGuid, db, conn);
            // The table name depends on the database kind. Unlike the other accord checks, this
            // fieldList ends with RowID_QingDanItem.
            if (IsOracle())
                tableName = "PB_Eval_MeasureAccordCheck";
            else
                tableName = "PingBiao_Eval_MeasureAccordCheck";
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,MeasureItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorDescription,ErrorType,RowID_QingDanItem";
        }
        /// <summary>
        /// 清单符合性检查分所有单项
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        public override void CheckItem(string BiaoDuanGuid)
        {
            // Loads the ZB entries once per section before the base loop runs.
            lstZBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid);
            //循环检查
            base.CheckItem(BiaoDuanGuid);
        }
        /// <summary>
        /// 清单符合性检查单位检查
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // ZB entries are loaded only if the section-wide overload was skipped, while TB
            // entries and the error table are renewed for every DanWeiGuid.
            if (lstZBs == null)
            {
                lstZBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_Csxm1Mx(this).GetItems(BiaoDuanGuid, DanWeiGuid); ;
            dtError_Csxm1Item = this.BeginInsert(tableName, fieldList);
            //循环检查
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }
        /// <summary>
        /// 循环检查单位工程
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Creates the table if the per-DanWeiGuid overload never ran; otherwise Clear drops
            // the previous unit project's rows and keeps the columns.
            if (dtError_Csxm1Item == null)
            {
                dtError_Csxm1Item = this.BeginInsert(tableName, fieldList);
            }
            else
            {
                dtError_Csxm1Item.Clear();
            }
            Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_MeasureItem_Main> dic_ZBMeasureItem = null;
            if (lstZBs == null)
            {
                lstZBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid);
            }
            // A unit project missing from either cache falls back to an empty dictionary, so the
            // loops below do nothing rather than querying per unit project.
            if (lstZBs.ContainsKey(DanWeiGCNo))
            {
                dic_ZBMeasureItem = lstZBs[DanWeiGCNo];
            }
            else
            {
                dic_ZBMeasureItem = new Dictionary<string, PingBiao_ZB_MeasureItem_Main>();
            }
            Dictionary<string, PingBiao_TB_Csxm1Mx> dic_TBMeasureItem = null;
            if (lstTBs == null)
            {
                lstTBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_Csxm1Mx(this).GetItems(BiaoDuanGuid, DanWeiGuid); ;
            }
            if (lstTBs.ContainsKey(DanWeiGCNo))
            {
                dic_TBMeasureItem = lstTBs[DanWeiGCNo];
            }
            else
            {
                dic_TBMeasureItem = new Dictionary<string, PingBiao_TB_Csxm1Mx>();
            }
            //判断是否缺项目
            if (QingBiaoCfg.QueCsxm1)
            {
                // A ZB key with no TB counterpart is stored with ErrorType "8" and TiaoZhengType
                // "801". Its TiaoZhengTotal is the largest je entered by any DanWeiGuid for that
                // Xh, as returned by GetTiaoZhengJE.
                foreach (KeyValuePair<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_MeasureItem_Main> kp in dic_ZBMeasureItem)
                {
                    if (!dic_TBMeasureItem.ContainsKey(kp.Key))
                    {
                        this.InsertError_Csxm1Item(ref dtError_Csxm1Item, BiaoDuanGuid, kp.Value.DanWeiGcNO, kp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kp.Value.Xh, kp.Value.Mc, "", kp.Value.Mc, 1, this.GetTiaoZhengJE(kp.Value.Xh, DanWeiGCNo, DanWeiGuid, "801", "8"), "801", "措施项目一", "8", 0);
                    }
                }
            }
            if (QingBiaoCfg.Csxm1MCError)
            {
                foreach (KeyValuePair<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_Csxm1Mx> kp in dic_TBMeasureItem)
                {
                    // Only keys present on both sides are compared, and only by name after
                    // FormatSpecialStr; TB keys absent from ZB produce no row in this class.
                    if (dic_ZBMeasureItem.ContainsKey(kp.Key))
                    {
                        string Xh = kp.Value.Xh;
                        string MeasureItemName = kp.Value.Mc;
                        string AccordContent = "";
                        string RightContent = "";
                        string WrongContent = "";
                        if (ComFunction.FormatSpecialStr(MeasureItemName) != ComFunction.FormatSpecialStr(dic_ZBMeasureItem[kp.Key].Mc))
                        {
                            // AccordContent is a comma-terminated list of mismatch codes; with
                            // only the name check, it is either empty or "1,".
                            AccordContent += "1,";
                            RightContent = RightContent + "正确措施项目名称：" + dic_ZBMeasureItem[kp.Key].Mc + "~";
                            WrongContent = WrongContent + "错误措施项目名称：" + MeasureItemName + "~";
                        }

                        if (AccordContent != "")
                        {
                            // ComFunction.GetErrorType turns the code list into a '~'-separated
                            // string. Its first part is stored as ErrorType and its second part is
                            // parsed as ErrorNum, and the same input is passed to both calls.
                            this.InsertError_Csxm1Item(ref dtError_Csxm1Item, BiaoDuanGuid, kp.Value.DANWEIGCNO, kp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, Xh, MeasureItemName, WrongContent, RightContent, Convert.ToInt32(ComFunction.GetErrorType(AccordContent).Split('~')[1]), 0, "100", "措施项目一", ComFunction.GetErrorType(AccordContent).Split('~')[0], kp.Value.Row_ID);
                        }

                    }
                }
            }
            //重复项检查
            if (QingBiaoCfg.Csxm1CFError)
            {
                // Repeats depend on the Isduplicate flag already set on each TB entry and are
                // stored with ErrorType "19".
                foreach (Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_Csxm1Mx tb in dic_TBMeasureItem.Values)
                {
                    if (tb.Isduplicate)
                    {
                        this.InsertError_Csxm1Item(ref dtError_Csxm1Item, BiaoDuanGuid, tb.DANWEIGCNO, tb.DanWeiGCName, tb.DanWeiGuid, tb.DanWeiName, tb.Xh, tb.Mc, "", "", 1, 0, "100", "措施项目一", "19", tb.Row_ID);
                    }
                }
            }
            // The bulk copy is skipped when this unit project produced no rows.
            if (dtError_Csxm1Item.Rows.Count > 0)
            {
                this.ExecDBSaveTable_SqlBulkCopy(dtError_Csxm1Item, this.tableName, 500, this.fieldList);
            }
        }
        /// <summary>
        /// 获取调整的金额
        /// </summary>
        /// <param name="XH"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="TiaoZhengType"></param>
        /// <param name="ErrorType"></param>
        protected virtual decimal GetTiaoZhengJE(string XH, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType, string ErrorType)
        {
            // The amount is chosen by TiaoZhengType. 801 returns the largest je for the Xh across
            // every DanWeiGuid of this section and unit project, and 901 returns this DanWeiGuid's
            // je negated; 802, 803, 902 and any other code return 0. The section comes from the
            // instance's BiaoDuanGuid, not from a parameter. Example: 901 with je "1500.00"
            // returns -1500.00, and a null or empty result returns 0.
            decimal TiaoZhengJE = 0;
            if (TiaoZhengType == "801")
            {
                // max(je) yields a single value even when several DanWeiGuids priced the same Xh.
                string je = this.ExecuteToString("select max(je) from PingBiao_TB_Csxm1Mx where xh='" + EscapeSql(XH) + "' and BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");
                if (je != null && je != "")
                {
                    TiaoZhengJE = Convert.ToDecimal(je);
                }
                return TiaoZhengJE;
            }
            else if (TiaoZhengType == "802")
            {
                //错误的不能调整范围
                return TiaoZhengJE;
            }
            else if (TiaoZhengType == "803")
            {
                //错误的不能调整范围
                return TiaoZhengJE;
            }
            else if (TiaoZhengType == "901")
            {
                // Also filtered by DanWeiGuid, so the amount belongs to one DanWeiGuid only.
                string je = this.ExecuteToString("select je from PingBiao_TB_Csxm1Mx where xh='" + EscapeSql(XH) + "' and BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                if (je != null && je != "")
                {
                    TiaoZhengJE = Convert.ToDecimal(je);
                }
                return -TiaoZhengJE;
            }
            else if (TiaoZhengType == "902")
            {
                //错误的不能调整范围
                return TiaoZhengJE;
            }
            return TiaoZhengJE;
        }
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, so A'B
            // becomes A''B. Null stays null, and string concatenation then adds nothing for it.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 保存错误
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
        public void InsertError_Csxm1Item(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName,
            string DanWeiGuid, string DanWeiName, string XH, string MeasureItemName, string ErrorContent, string RightContent,
            int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // Rows.Add fills the columns by position, so this order follows the fieldList set in
            // Init, with ISTiaoZheng before TiaoZhengType and RowID_QingDanItem last.
            object[] values = new object[]{
					Guid.NewGuid().ToString(), //RowGuid
					BiaoDuanGuid,//BiaoDuanGuid
					DanWeiGCNo, //DanWeiGCNo
					DanWeiGCName, //DanWeiGCName
					DanWeiGuid,//DanWeiGuid
					DanWeiName, //DanWeiName
                    XH, //XH
					MeasureItemName, //MeasureItemName
                    ErrorContent, //ErrorContent
                    RightContent, //RightContent
                    ErrorNum, //ErrorNum
                    TiaoZhengTotal,//TiaoZhengTotal
					"0", //ISTiaoZheng
                    TiaoZhengType, //TiaoZhengType
                    "", //TiaoZhengRemark
                    ErrorDescription, //ErrorDescription
					ErrorType,//ErrorType
                    RowID_QingDanItem};//RowID_QingDanItem
            dtError.Rows.Add(values);
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void PingBiao_MeasureItemAccordCheck_Reset()
        {
            // Depends on tableName, so Init must have run first. It deletes every row of the
            // instance's section, not only one DanWeiGuid's rows.
            this.ExecuteNonQuery("delete from " + tableName + " where BiaoDuanGuid='" + EscapeSql(this.BiaoDuanGuid) + "'");
        }
        /// <summary>
        /// 重置(其它路过重写)
        /// </summary>
        public override void QingBiao_Reset()
        {
            // Runs the same delete as the method above, reached through the base class's reset
            // override.
            this.ExecuteNonQuery("delete from " + tableName + " where BiaoDuanGuid='" + EscapeSql(this.BiaoDuanGuid) + "'");
        }
    }
}
