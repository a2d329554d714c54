/*
 * Checks the bid-side measure items (PingBiao_TB_Csxm1Mx) against the tender-side list
 * (PingBiao_ZB_MeasureItem_Main) for each unit project, and bulk-saves the mismatches into a
 * measure check table. Init has to run first, because it picks the table name by database kind and
 * sets the column list. The reset methods and the bulk save both depend on these. The protected
 * CheckItem reports missing items, with an amount from GetTiaoZhengJE, plus name mismatches and
 * items flagged as duplicates, each behind its own QingBiaoCfgDL switch. String values placed into
 * SQL text go through EscapeSql.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
    /// <summary>
    /// 施工招标书措施项目(一)清单明细校审
    /// </summary>
    public class DB_PingBiao_Eval_OKCsxm1Mx : QingBiaoBase
    {
        /// <summary>
        /// Filled by the public CheckItem overloads. The per-unit-project check queries its own ZB
        /// and TB sets and does not read these fields.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem_Main>> lstZBs;
        public Dictionary<string, Dictionary<string, PingBiao_TB_Csxm1Mx>> lstTBs;

        /// <summary>
        /// Both stay empty until Init runs; the delete statements, BeginInsert and the bulk save
        /// all use them.
        /// </summary>
        protected string tableName = "";
        protected string fieldList = "";

       
        public DB_PingBiao_Eval_OKCsxm1Mx()
        {
            
        }

        public override void Init(string BiaoDuanGuid, Database db, DbConnection conn)
        {
            // base.Init runs before IsOracle is consulted. The table name then carries the PB_
            // prefix on Oracle and the PingBiao_ prefix otherwise.
            base.Init(BiaoDuanGuid, db, conn);
            if (IsOracle())
            {
                tableName = "PB_Eval_MeasureAccordCheck";
            }
            else
            {
                tableName = "PingBiao_Eval_MeasureAccordCheck";
            }
            // This list ends with RowID_QingDanItem and puts ISTiaoZheng before TiaoZhengType.
            // InsertError_Csxm1Item builds its values in exactly this order.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,MeasureItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorDescription,ErrorType,RowID_QingDanItem";
        }

        /// <summary>
        /// 施工招标书措施项目(一)清单明细校审(按标段)
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        public override void CheckItem(string BiaoDuanGuid)
        {
            //先将招标项目预加载
            lstZBs = new PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }
        /// <summary>
        /// 施工招标书措施项目(一)清单明细校审(具体单位)
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGuid">投标单位GUID</param>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Loads the ZB list only if the section-level overload has not; lstTBs is reloaded for
            // each bid unit.
            if (lstZBs == null)
            {
                //先将招标项目预加载
                lstZBs = new PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new PingBiao_TB_Csxm1Mx(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            DataTable dtError = BeginInsert(tableName, fieldList);

            // Both sets are queried fresh for this unit project, and the TB query is also narrowed
            // to this bid unit.
            Dictionary<string, PingBiao_ZB_MeasureItem_Main> dic_ZB = new Entity.PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
            Dictionary<string, PingBiao_TB_Csxm1Mx> dic_TB = new Entity.PingBiao_TB_Csxm1Mx(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            //检查缺项
            if (QingBiaoCfgDL.QueCsxm1)
            {
                // Each ZB key missing from the TB set gives a row of type "801" with ErrorType "8"
                // and the ZB name as RightContent. Its TiaoZhengTotal comes from GetTiaoZhengJE
                // for the ZB item's Xh.
                foreach (KeyValuePair<string, PingBiao_ZB_MeasureItem_Main> kvp1 in dic_ZB)
                {
                    if (!dic_TB.ContainsKey(kvp1.Key))
                    {
                        //缺少该项目
                        InsertError_Csxm1Item(ref dtError, BiaoDuanGuid, kvp1.Value.DanWeiGcNO, kvp1.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kvp1.Value.Xh, kvp1.Value.Mc, "", kvp1.Value.Mc, 1, GetTiaoZhengJE(kvp1.Value.Xh, DanWeiGCNo, DanWeiGuid, "801", "8"), "801", "措施项目一", "8", 0);
                    }
                }
            }
            //检查差错
            if (QingBiaoCfgDL.Csxm1MCError)
            {
                
                    // Only keys present on both sides are compared here; TB items without a ZB
                    // counterpart produce no row in this check.
                    foreach (KeyValuePair<string, PingBiao_TB_Csxm1Mx> kvp2 in dic_TB)
            {
                if (dic_ZB.ContainsKey(kvp2.Key))
                {
                    string sXH = kvp2.Value.Xh;
                    string sMC = kvp2.Value.Mc;
                    string sErrorType = "";//错误类型
                    string sErrorContent = "";//错误内容
                    string sRightContent = "";//正确内容

                    //名称错误
                    if (ComFunction.FormatSpecialStr(sMC) != ComFunction.FormatSpecialStr(dic_ZB[kvp2.Key].Mc))
                    {
                        // "1," is the code collected for a name mismatch, and GetErrorType turns
                        // the collected codes into a "~"-separated pair.
                        sErrorType += "1,";
                        sRightContent += "正确措施项目名称：" + dic_ZB[kvp2.Key].Mc + "~";
                        sErrorContent += "错误措施项目名称：" + sMC + "~";
                    }

                    if (sErrorType != "")
                    {
                        // Part 1 of the GetErrorType result becomes ErrorNum through
                        // Convert.ToInt32, and part 0 becomes ErrorType; the method is called once
                        // for each part.
                        InsertError_Csxm1Item(ref dtError, BiaoDuanGuid, kvp2.Value.DANWEIGCNO, kvp2.Value.DanWeiGCName, DanWeiGuid, DanWeiName, sXH, sMC, sErrorContent, sRightContent, Convert.ToInt32(ComFunction.GetErrorType(sErrorType).Split(new char[] { '~' })[1]), 0, "100", "措施项目一", ComFunction.GetErrorType(sErrorType).Split(new char[] { '~' })[0], kvp2.Value.Row_ID);
                    }
                }
            }
            }
            if (QingBiaoCfgDL.Csxm1CFError)
            {
                //检查重复项
                foreach (Entity.PingBiao_TB_Csxm1Mx tem in dic_TB.Values)
                {
                    // Duplicates come from the Isduplicate flag already set on the loaded TB
                    // entries. Each one gives a type "100" row with ErrorType "19" and the entry's
                    // own bid unit fields.
                    if (tem.Isduplicate)
                    {
                        InsertError_Csxm1Item(ref dtError, BiaoDuanGuid, tem.DANWEIGCNO, tem.DanWeiGCName, tem.DanWeiGuid, tem.DanWeiName, tem.Xh, tem.Mc, "", "", 1, 0, "100", "措施项目一", "19", tem.Row_ID);
                    }
                }
            }
            // All rows for this unit project are written in this single call.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }

        /// <summary>
        /// 获取调整金额
        /// </summary>
        /// <param name="XH">措施项目编号</param>
        /// <returns>调整金额</returns>
        protected virtual decimal GetTiaoZhengJE(string XH, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType, string ErrorType)
        {
            // Picks the amount by TiaoZhengType. "801" takes the largest je for item XH across the
            // section and unit project, "901" returns this bid unit's je negated, and every other
            // type returns 0. BiaoDuanGuid in the SQL is the base-class field, not a parameter.
            decimal TiaoZhengJE = 0;
            string strsql = "";
            if (TiaoZhengType == "801")
            {
                //投标按招标调整
                strsql = "select max(je) from PingBiao_TB_Csxm1Mx where xh='" + EscapeSql(XH) + "' and BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'";
                // There is no DanWeiGuid filter here, so bids of 100, 120 and 90 for the same xh
                // give 120.
                string strje = ExecuteToString(strsql);
                // An empty result leaves the amount at 0. A non-numeric string would make
                // Convert.ToDecimal throw.
                if (strje != "")
                {
                    TiaoZhengJE = Convert.ToDecimal(strje);
                }
                return TiaoZhengJE;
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
                //归入该项
                strsql = "select je from PingBiao_TB_Csxm1Mx where xh='" + EscapeSql(XH) + "' and BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'";
                // Filtered to this bid unit as well; a je of 50 is returned as -50.
                string strje = ExecuteToString(strsql);
                if (strje != "")
                {
                    TiaoZhengJE = Convert.ToDecimal(strje);
                }
                return -1 * TiaoZhengJE;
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

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal, so O'Neil
            // becomes O''Neil. Null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        protected void InsertError_Csxm1Item(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string MeasureItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription,string ErrorType,int RowID_QingDanItem)
        {
            // The order matches fieldList: a new GUID, ISTiaoZheng "0" placed before
            // TiaoZhengType, an empty TiaoZhengRemark, and RowID_QingDanItem last.
            object[] objs = new object[] { Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, MeasureItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, "0", TiaoZhengType, "", ErrorDescription, ErrorType, RowID_QingDanItem };
            dtError.Rows.Add(objs);
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        public void PingBiao_MeasureItemAccordCheck_Reset()
        {
            //清空数据
            string sqlTrunc = "delete from " + tableName + " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'";
            // Deletes every row of tableName for the current BiaoDuanGuid field, so it needs Init
            // to have set tableName first.
            ExecuteNonQuery(sqlTrunc);
        }

        public override void QingBiao_Reset()
        {

            //清空数据
            string sqlTrunc = "delete from " + tableName + " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'";
            // The same delete as PingBiao_MeasureItemAccordCheck_Reset, reached through the
            // base-class override.
            ExecuteNonQuery(sqlTrunc);
        }

    }
}
