/*
 * Compares one bidder's provisional-sum detail rows with the tender's rows for each unit project,
 * and records mismatches as rows of PingBiao_Eval_OtherAccordCheck. The public CheckItem overloads
 * load tender rows per section and bidder rows per bidder into the shared dictionaries, then hand
 * control to the base class; the protected five-argument overload does the per-unit-project
 * comparison. Rows are matched on the XH key: tender keys absent from the bid become missing
 * items, bid keys absent from the tender become extra items, and matched keys are compared field
 * by field. Each finding goes into an in-memory DataTable through InsertError_OtherItem, priced by
 * GetTiaoZhengJE, and the table is bulk-saved at the end, with every check switched by its own
 * QingBiaoCfgTD flag.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco_TD
{
    /// <summary>
    /// 暂列金额明细表
    /// </summary>
    public class DB_PingBiao_Eval_OKZanLieJEMX : QingBiaoBase
    {
        /// <summary>
        /// &lt;XH,&lt;DanWeiGuid,bean&gt;&gt;
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_ZanLieJEMX>> lstZBs;
        /// <summary>
        /// &lt;DanWeiGuid,&lt;XH,bean&gt;&gt;
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_ZanLieJEMX>> lstTBs;

        /// <summary>
        /// Target table and its column list; InsertError_OtherItem fills values in exactly this
        /// column order, so the two must change together.
        /// </summary>
        protected string tableName = "";
        protected string fieldList = "";

        /// <summary>
        /// 初始化工具类
        /// </summary>
        public DB_PingBiao_Eval_OKZanLieJEMX()
        {
            tableName = "PingBiao_Eval_OtherAccordCheck";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        public override void CheckItem(string BiaoDuanGuid)
        {
            // Reloads tender rows for the whole section on each call, replacing whatever an
            // earlier call left in lstZBs.
            lstZBs = new PingBiao_ZB_ZanLieJEMX(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Tender rows are loaded only when no earlier call has loaded them, so they are shared
            // across the bidders of a section, while bidder rows are reloaded on every call.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_ZanLieJEMX(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new PingBiao_TB_ZanLieJEMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // All findings for this unit project collect in this table until the single bulk save
            // at the end of the method.
            DataTable dtError = BeginInsert(tableName, fieldList);

            // Both dictionaries are keyed by XH and limited to this unit project, so a key in one
            // lines up with the same key in the other.
            Dictionary<string, PingBiao_TB_ZanLieJEMX> lstTB = new PingBiao_TB_ZanLieJEMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);//&lt;XH,bean&gt;
            Dictionary<string, PingBiao_ZB_ZanLieJEMX> lstZB = new PingBiao_ZB_ZanLieJEMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo);//&lt;XH,bean&gt;
            // The raw tender rows are read as well, because the XH-keyed dictionary keeps only one
            // entry per XH, and repeated tender numbers can only be counted here.
            DataView dvZB = ExecuteDataView("select * from PingBiao_ZB_ZanLieJEMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' order by Xh");
            //缺项目
            if (QingBiaoCfgTD.ZljeQXError)
            {
                foreach (KeyValuePair<string, PingBiao_ZB_ZanLieJEMX> kv in lstZB)
                {
                    if (!lstTB.ContainsKey(kv.Key))
                    {
                        // One error with ErrorNum 1 per missing XH: the item name goes to
                        // RightContent, ErrorContent stays empty, and the adjustment is the tender
                        // amount.
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kv.Value.Xh, kv.Value.Mc, "", kv.Value.Mc, 1, GetTiaoZhengJE(kv.Value.Xh, DanWeiGCNo, DanWeiGuid, "缺项目"), "100", "暂列金额", "缺项目",0);
                    }
                }
            }
            string TB_XH = "", TB_Mc = "", TB_Dw ="";
            decimal TB_Je = 0;
            string ErrorStr = "";
            string ErrorRight = "";
            string ErrorContent = "";
            //多项目  名称错  单位错  金额错
            foreach (KeyValuePair<string, PingBiao_TB_ZanLieJEMX> kv in lstTB)
            {
                TB_XH = kv.Value.Xh;
                TB_Mc = kv.Value.Mc;
                TB_Dw = kv.Value.Dw;
                TB_Je = Convert.ToDecimal(kv.Value.ZdJe);
                // Cleared for each bid row; the three strings grow in step, one fragment per
                // failed field, so a row's texts never carry over to the next.
                ErrorStr = "";
                ErrorRight = "";
                ErrorContent = "";
                if (dvZB.Table.Select("XH='" + EscapeSql(TB_XH) + "'").Length > 1)
                {
                    return;
                }
                if (QingBiaoCfgTD.ZljeDXError && !lstZB.ContainsKey(kv.Key))
                {
                    // An extra bid item gets its name as ErrorContent, an empty RightContent and a
                    // negative adjustment equal to the bid amount.
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kv.Value.Xh, kv.Value.Mc, kv.Value.Mc, "", 1, GetTiaoZhengJE(kv.Value.Xh, kv.Value.DanWeiGCNO, DanWeiGuid, "多项目"), "801", "暂列金额", "多项目", kv.Value.Row_ID);
                }
                else if (lstZB.ContainsKey(kv.Key))
                {
                    // Both names pass through ComFunction.FormatSpecialStr before comparing, so
                    // only differences that survive it count as errors.
                    if (QingBiaoCfgTD.ZljeMcError && ComFunction.FormatSpecialStr(TB_Mc) != ComFunction.FormatSpecialStr(lstZB[kv.Key].Mc))
                    {
                        ErrorStr += "名称,<br/>";
                        ErrorRight += "正确名称：" + lstZB[kv.Key].Mc + "~";
                        ErrorContent += "错误名称：" + TB_Mc + "~";
                    }
                    if (QingBiaoCfgTD.ZljeDWError && ComFunction.FormatSpecialStr(TB_Dw) != ComFunction.FormatSpecialStr(lstZB[kv.Key].Dw))
                    {
                        ErrorStr += "单位,<br/>";
                        ErrorRight += "正确单位：" + lstZB[kv.Key].Dw + "~";
                        ErrorContent += "错误单位：" + TB_Dw + "~";
                    }
                    // Amounts are compared after FormatXiaoShuCount with 2, so differences beyond
                    // what that formatting keeps do not raise an error.
                    if (QingBiaoCfgTD.ZljeJEError && ComFunction.FormatXiaoShuCount(TB_Je, 2) != ComFunction.FormatXiaoShuCount(lstZB[kv.Key].ZdJe, 2))
                    {
                        ErrorStr += "金额,<br/>";
                        ErrorRight += "正确金额：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(lstZB[kv.Key].ZdJe), 2) + "~";
                        ErrorContent += "错误金额：" + ComFunction.FormatXiaoShuCount(TB_Je, 2) + "~";
                    }

                    // Drops the trailing six-character ",<br/>", e.g. "名称,<br/>单位,<br/>" becomes
                    // "名称,<br/>单位".
                    if (ErrorStr.EndsWith(",<br/>"))
                    {
                        ErrorStr = ErrorStr.Substring(0, ErrorStr.Length - 6);
                    }

                    if (ErrorStr != "")
                    {
                        // ErrorNum is the number of failed fields: "名称,<br/>单位" splits on commas
                        // into 2 parts. Passing ErrorStr as the error type means GetTiaoZhengJE
                        // returns a nonzero adjustment only when the amount check failed.
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, kv.Value.DanWeiGCNO, kv.Value.DanWeiGCName, DanWeiGuid, DanWeiName, TB_XH, TB_Mc, ErrorContent, ErrorRight, (ErrorStr.Split(',')).Length, GetTiaoZhengJE(TB_XH, kv.Value.DanWeiGCNO, DanWeiGuid, ErrorStr), "100", "暂列金额", ErrorStr, kv.Value.Row_ID);
                    }
                }
            }

            //计算重复
            if (QingBiaoCfgTD.ZljeCFError)
            {
                // GetItems' return value is dropped; GetRepeatQD is asked only after GetItems has
                // run on the same object.
                PingBiao_TB_ZanLieJEMX bean = new PingBiao_TB_ZanLieJEMX(this);
                bean.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                //计算重复
                foreach (PingBiao_TB_ZanLieJEMX bean1 in bean.GetRepeatQD())
                {
                    // Repeated bid rows take bidder fields from the repeated row itself, with
                    // ErrorNum 1 and a zero adjustment.
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, bean1.DanWeiGCNO, bean1.DanWeiGCName, bean1.DanWeiGuid, bean1.DanWeiName, bean1.Xh, bean1.Mc, "", "", 1, 0, "100", "暂列金额", "21", 0);
                }
            }

            // Writes every collected finding for this unit project to tableName in one bulk copy.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }

        /// <summary>
        /// 插入工程量清单解析错误记录
        /// </summary>
        /// <param name="dtError"></param>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="XH"></param>
        /// <param name="ItemName"></param>
        /// <param name="ErrorContent"></param>
        /// <param name="RightContent"></param>
        /// <param name="ErrorNum"></param>
        /// <param name="TiaoZhengTotal"></param>
        /// <param name="TiaoZhengType"></param>
        /// <param name="ErrorDescription"></param>
        /// <param name="ErrorType"></param>
        /// <param name="RowID_QingDanItem"></param>
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName,
            string XH, string ItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // DataRowCollection.Add fills columns by position, so this array follows fieldList: a
            // fresh RowGuid first, then ISTiaoZheng fixed to "0" and TiaoZhengRemark empty.
            object[] objArr = { Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, ErrorContent, RightContent, ErrorNum,
                                  TiaoZhengTotal, TiaoZhengType, "0", "", ErrorDescription, ErrorType};
            dtError.Rows.Add(objArr);
        }

        /// <summary>
        /// 得到调整金额
        /// </summary>
        /// <param name="XH"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="ErrorType"></param>
        /// <returns></returns>
        public decimal GetTiaoZhengJE(string XH, string DanWeiGCNo, string DanWeiGuid, string ErrorType)
        {
            // Returns a signed adjustment, tender amount minus bid amount, chosen by the error
            // type; an empty query result leaves that side at 0.
            decimal A = 0;
            decimal B = 0;

            // Missing item: the whole tender amount, looked up by section, unit project and XH.
            if (ErrorType == "缺项目")
            {
                string obj = ExecuteToString("select zdje from PingBiao_ZB_ZanLieJEMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and XH='" + EscapeSql(XH) + "'");
                if (obj != "")
                {
                    A = Convert.ToDecimal(obj);
                }
                return A;
            }
            else if (ErrorType == "多项目")
            {
                // Extra item: the bid amount for this bidder negated, e.g. a bid zdje of 500 gives
                // -500.
                string obj = ExecuteToString("select zdje from PingBiao_TB_ZanLieJEMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and XH='" + EscapeSql(XH) + "'");
                if (obj != "")
                {
                    B = Convert.ToDecimal(obj);
                }
                return -B;
            }
            else if (ErrorType.IndexOf("金额") != -1)
            {
                // Any type containing "金额" (including combined strings such as "名称,<br/>金额") gives
                // tender minus bid, e.g. 1500 tender and 1200 bid give 300, and 1800 bid gives
                // -300.
                string obj = ExecuteToString("select zdje from PingBiao_ZB_ZanLieJEMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and XH='" + EscapeSql(XH) + "'");
                if (obj != "")
                {
                    A = Convert.ToDecimal(obj);
                }
                obj = ExecuteToString("select zdje from PingBiao_TB_ZanLieJEMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and XH='" + EscapeSql(XH) + "'");
                if (obj != "")
                {
                    B = Convert.ToDecimal(obj);
                }
                return A - B;
            }
            // Name-only or unit-only errors carry no adjustment.
            return 0;
        }

        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so the value can sit inside the quoted SQL and DataTable
            // filter literals built above; null becomes an empty literal instead of throwing.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
