/*
 * Compares a bidder's provisional-sum detail lines with the reference (ZB) lines of the same
 * section, matching them by unit-project number and then by Xh. The section-level CheckItem loads
 * the reference lines once into lstZBs. The bidder-level CheckItem loads them if still missing and
 * reloads lstTBs for the bidder. It also builds, once per instance, the map of Xh values that
 * repeat in the reference, and creates the error buffer before calling the base CheckItem. The
 * unit-project CheckItem reports missing, extra, mismatched and repeated lines, prices each
 * through GetTiaoZhengJE, and bulk-saves into the table the other-item check also writes to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Data.Sql;
using Alvorio.PingBiao.QingBiao.Entity;
using System.Data.OracleClient;
namespace Alvorio.PingBiao.QingBiao.Eco
{
    /// <summary>
    /// 本类分析暂列金额错误
    /// </summary>
    public class DB_PingBiao_Eval_OKZanLieJEMX:QingBiaoBase
    {
        /// <summary>
        /// Reference lines keyed by unit-project number and then Xh, loaded once per section and
        /// kept across bidders. lstTBs has the same shape for the current bidder and is replaced on
        /// each bidder-level call.
        /// </summary>
        public Dictionary<string/*单位工程no*/, Dictionary<string/*序号*/, PingBiao_ZB_ZanLieJEMX>> lstZBs = null;
        public Dictionary<string/*单位工程no*/, Dictionary<string/*序号*/, PingBiao_TB_ZanLieJEMX>> lstTBs = null;
        protected DataTable dtError_OtherItem = null;
        /// <summary>
        /// For each unit project and Xh, true when the reference holds more than one row with that
        /// Xh. It is built on the first bidder-level call and kept afterwards.
        /// </summary>
        protected Dictionary<string/*单位工程no*/, Dictionary<string/*序号*/, bool>> dicZBZanLieJEMXDv = null;
        protected string tableName = "";
        protected string fieldList = "";
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public DB_PingBiao_Eval_OKZanLieJEMX()
        {
            // Uses the same result table and column list as the other-item check. The column order
            // must match the object array in InsertError_OtherItem.
            tableName = "PingBiao_Eval_OtherAccordCheck";//@042
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 做清标任务所需准备
        //  说明：一定要重写，在做清标任务之前做一些准备工作(如得到所有文件所有补充项的集合),标段级实现
        /// </summary>
        /// <param name="BiaoDuanGuid">标段Guid</param>
        public override void CheckItem(string BiaoDuanGuid)
        {
            //投标单位暂列明细表（表-19标底/投标1）
            Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_ZanLieJEMX ZanLieJEMX = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_ZanLieJEMX(this);
            // Stored so the bidder-level and unit-project overloads can reuse it instead of
            // querying again.
            lstZBs = ZanLieJEMX.GetItems(BiaoDuanGuid);
           
            base.CheckItem(BiaoDuanGuid);
        }
        //15、缺项、和定额名字不一样，金额不一样

        /// <summary>
        /// 做清标任务所需准备
        /// </summary> 
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            //投标单位暂列明细表（表-19标底/投标1）(为标底和投标都通过单位工程检测的中间步骤)
            if (lstZBs == null)
            {
                Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_ZanLieJEMX ZanLieJEMX = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_ZanLieJEMX(this);
                lstZBs = ZanLieJEMX.GetItems(BiaoDuanGuid);
            }
            //投标暂列金额明细//
            lstTBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_ZanLieJEMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            // The repeat map is built only on the first bidder-level call. lstTBs, set just above,
            // is reloaded for every bidder.
            if (dicZBZanLieJEMXDv == null)
            {
                dicZBZanLieJEMXDv = new Dictionary<string, Dictionary<string, bool>>();
                DataView dsZBZanLieJEMX = ExecuteDataView("select DanWeiGCNo,Xh,COUNT(*) AS NUM from PingBiao_ZB_ZanLieJEMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' GROUP BY DanWeiGCNo,Xh");
                foreach (DataRowView dr in dsZBZanLieJEMX)
                {
                    if (!dicZBZanLieJEMXDv.ContainsKey(dr["DanWeiGCNo"].ToString()))
                    {
                        dicZBZanLieJEMXDv.Add(dr["DanWeiGCNo"].ToString(), new Dictionary<string, bool>());
                    }
                    // GROUP BY gives one row per (DanWeiGCNo, Xh) pair, so each inner Add gets its
                    // own key. For example, two reference rows with Xh "3" give NUM 2 and store
                    // true.
                    dicZBZanLieJEMXDv[dr["DanWeiGCNo"].ToString()].Add(dr["Xh"].ToString(), int.Parse(dr["NUM"].ToString()) > 1 ? true : false);
                }
            }
            // A new buffer is created for each bidder, and the unit-project overload clears it
            // between unit projects.
            dtError_OtherItem = BeginInsert(tableName, fieldList);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);

        }
        /// <summary>
        /// 做清标任务具体实现
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Clearing drops rows already saved for the previous unit project, so they are not
            // bulk-copied again.
            if (dtError_OtherItem == null)
            {
                dtError_OtherItem = BeginInsert(tableName, fieldList);
            }
            else 
            {
                dtError_OtherItem.Clear();
            }

            //标底暂列金额明细//
            Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_ZanLieJEMX> dicZBZanLieJEMX = null;
            // Both dictionaries are loaded here if the preparation calls did not run. A unit
            // project absent on either side gets an empty dictionary, so the loops below simply
            // see no lines.
            if (lstZBs == null)
            {
                Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_ZanLieJEMX ZanLieJEMX = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_ZanLieJEMX(this);
                lstZBs = ZanLieJEMX.GetItems(BiaoDuanGuid);
            }
            if (lstZBs.ContainsKey(DanWeiGCNo))
            {
                dicZBZanLieJEMX = lstZBs[DanWeiGCNo];
            }
            else 
            {
                dicZBZanLieJEMX = new Dictionary<string, PingBiao_ZB_ZanLieJEMX>();
            }
            Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_ZanLieJEMX> dicTBZanLieJEMX = null;
            //投标暂列金额明细//
            if (lstTBs == null)
            {
                Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_ZanLieJEMX ZanLieJEMX = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_ZanLieJEMX(this);
                lstTBs = ZanLieJEMX.GetItems(BiaoDuanGuid, DanWeiGuid);
            }
            if (lstTBs.ContainsKey(DanWeiGCNo))
            {
                dicTBZanLieJEMX = lstTBs[DanWeiGCNo];
            }
            else 
            {
                dicTBZanLieJEMX = new Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_ZanLieJEMX>();
            }
            //分析缺项
            if (QingBiaoCfg.ZljeQXError)//缺项
            {
                // Missing lines: each reference Xh absent from the bid is reported with an empty
                // error text and the reference name as the right content. Its adjustment is the
                // reference amount, e.g. 3000 gives 3000.
                foreach (KeyValuePair<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_ZanLieJEMX> kvp in dicZBZanLieJEMX)
                {
                   if(!dicTBZanLieJEMX.ContainsKey(kvp.Key))
                    {
                        InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, kvp.Value.DanWeiGCNO, kvp.Value.DanWeiGCName, DanWeiGuid, DanWeiName,
                           kvp.Value.Xh, kvp.Value.Mc, "", kvp.Value.Mc, 1, GetTiaoZhengJE(kvp.Value.Xh, DanWeiGCNo, DanWeiGuid, "缺项目"), "100", "暂列金额", "暂列金额缺项目",0);
                    }

                }
            }
            // Each bid line is checked against the reference line with the same key. If it is
            // absent, the line is an extra; if present, name, unit and amount are compared.
            foreach (KeyValuePair<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_ZanLieJEMX> kvp in dicTBZanLieJEMX)
            {
                string XH = kvp.Value.Xh;
                string MC = kvp.Value.Mc;
                string DW = kvp.Value.Dw;
                decimal ZDJE = Convert.ToDecimal(kvp.Value.ZdJe);
                string ErrorContent = "";
                string RightContent = "";
                string ErrorText = "";
                // When the reference repeats this Xh in this unit project, the method returns at
                // once. The remaining bid lines, the repeat check and the bulk save below are all
                // skipped for this unit project, and rows buffered so far are not written.
                if (dicZBZanLieJEMXDv!=null&&dicZBZanLieJEMXDv.ContainsKey(DanWeiGCNo) && dicZBZanLieJEMXDv[DanWeiGCNo].ContainsKey(XH) && dicZBZanLieJEMXDv[DanWeiGCNo][XH])//标底重复//说明是测试数据
                {
                    return;
                }
                if (!dicZBZanLieJEMX.ContainsKey( kvp.Key))//多项//错误类型1
                {
                    // Without braces, the config flag guards only this call. Extra lines get
                    // TiaoZhengType "801" and an adjustment of minus the bid amount, e.g. a bid
                    // line of 2000 yields -2000.
                    if (QingBiaoCfg.ZljeDXError)
                    InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, kvp.Value.DanWeiGCNO, kvp.Value.DanWeiGCName, DanWeiGuid, DanWeiName,
                        kvp.Value.Xh, kvp.Value.Mc, kvp.Value.Mc, "", 1, GetTiaoZhengJE(kvp.Value.Xh, kvp.Value.DanWeiGCNO, DanWeiGuid, "多项目"), "801", "暂列金额", "暂列金额多项目", kvp.Value.Row_ID);
                }
                else//编号和名字都在
                {
                    // Names and units pass through ComFunction.FormatSpecialStr on both sides
                    // before the comparison, so only differences that remain after it count.
                    if (QingBiaoCfg.ZljeMcError && ComFunction.FormatSpecialStr(MC) != ComFunction.FormatSpecialStr(dicZBZanLieJEMX[kvp.Key].Mc))//名称错误//错误类型4
                    {
                        ErrorContent += "名称错误,<br/>";
                        RightContent += "正确名称：" + dicZBZanLieJEMX[kvp.Key].Mc + "~";
                        ErrorText += "错误名称：" + MC + "~";
                    }
                    if (QingBiaoCfg.ZljeDWError && ComFunction.FormatSpecialStr(DW) != ComFunction.FormatSpecialStr(dicZBZanLieJEMX[kvp.Key].Dw))//单位错误//错误类型5
                    {
                        ErrorContent += "单位错误,<br/>";
                        RightContent += "正确单位：" + dicZBZanLieJEMX[kvp.Key].Dw + "~";
                        ErrorText += "错误单位：" + DW + "~";
                    }
                    // Amounts are compared as their two-decimal formatted strings rather than as
                    // raw decimals.
                    if (QingBiaoCfg.ZljeJEError && ComFunction.FormatXiaoShuCount(ZDJE, 2) != ComFunction.FormatXiaoShuCount(dicZBZanLieJEMX[kvp.Key].ZdJe, 2))//金额有差异//错误类型3
                    {
                        ErrorContent += "金额错误,<br/>";
                        RightContent += "正确金额："+ComFunction.FormatXiaoShuCount(Convert.ToDecimal(dicZBZanLieJEMX[kvp.Key].ZdJe),2)+"~";
                        ErrorText += "错误金额：" + ComFunction.FormatXiaoShuCount(ZDJE,2) + "~";
                    }
                    // Strips the six characters of the trailing ",<br/>". For example, a wrong
                    // name and amount give "名称错误,<br/>金额错误,<br/>", which is trimmed to
                    // "名称错误,<br/>金额错误".
                    if (ErrorContent.EndsWith(",<br/>"))
                    {
                        ErrorContent = ErrorContent.Substring(0, ErrorContent.Length - 6);
                    }
                    // The prefix is added only when something was found, so the emptiness test
                    // below still holds.
                    if (!string.IsNullOrEmpty(ErrorContent))
                    {
                        ErrorContent = "暂列金额"+ErrorContent;
                    }
                    if (ErrorContent != "")//发生错误;
                    {
                        // ErrorNum counts the fragments: after trimming, splitting on commas gives
                        // one part per error, e.g. 2 for the example above. ErrorContent always
                        // starts with 暂列金额, which contains 金额, so GetTiaoZhengJE takes its amount
                        // branch here even for name- or unit-only errors.
                        InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, kvp.Value.DanWeiGCNO, kvp.Value.DanWeiGCName, DanWeiGuid, DanWeiName,
                        XH, MC, ErrorText, RightContent, ErrorContent.Split(',').Length, GetTiaoZhengJE(XH, kvp.Value.DanWeiGCNO, DanWeiGuid, ErrorContent), "100", "暂列金额", ErrorContent,kvp.Value.Row_ID);
                    }
                }
            }
            // Repeats come from a fresh PingBiao_TB_ZanLieJEMX, loaded for this bidder and unit
            // project and then asked for GetRepeatQD. Each repeat is recorded with empty contents
            // and a zero adjustment, using the names and bidder fields of the returned line.
            if (QingBiaoCfg.ZljeCFError)//重复 分析工程级别的暂列金额的明细重复错误
            {
                Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_ZanLieJEMX tbZanLie = new PingBiao_TB_ZanLieJEMX(this);
                tbZanLie.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var lstTbzanlie = tbZanLie.GetRepeatQD();
                foreach (PingBiao_TB_ZanLieJEMX qd in lstTbzanlie)
                {
                    InsertError_OtherItem(ref dtError_OtherItem, BiaoDuanGuid, qd.DanWeiGCNO, qd.DanWeiGCName, qd.DanWeiGuid, qd.DanWeiName
                                          ,qd.Xh, qd.Mc, "", "",1, 0, "100", "暂列金额" ,"暂列金额重复",0);
                }
            }
            // Saves only when this unit project produced at least one error row.
            if (dtError_OtherItem.Rows.Count > 0)
            {
                ExecDBSaveTable_SqlBulkCopy(dtError_OtherItem, tableName, 500, fieldList);
            }

        }
        /// <summary>
        /// 插入一行错误项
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
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent,
          string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType,int RowID_QingDanItem)
        {
            // Values are placed positionally in fieldList order: a new Guid, then the arguments,
            // ISTiaoZheng "0" and an empty TiaoZhengRemark, and finally ErrorDescription and
            // ErrorType.
            object[] obj = { Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, TiaoZhengType, "0", "", ErrorDescription,ErrorType };
            dtError.Rows.Add(obj);
        }
        /// <summary>
        /// 返回调整金额，用于以后调整金额
        /// </summary>
        /// <param name="XH"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="ErrorType"></param>
        /// <returns></returns>
        public decimal GetTiaoZhengJE(string XH, string DanWeiGCNo, string DanWeiGuid, string ErrorType)
        {
            // Derives the adjustment from stored zdje values, filtered by the inherited
            // BiaoDuanGuid. An empty result counts as 0, while a non-numeric one makes
            // Convert.ToDecimal throw.
            decimal ZhengJE = 0;
            decimal FuJE = 0;
            if (ErrorType == "缺项目")
            {
                // Missing line: returns the reference amount.
                string sZ = ExecuteToString("select zdje from PingBiao_ZB_ZanLieJEMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and XH='" + EscapeSql(XH) + "'");
                if (sZ != "")
                {
                    ZhengJE = Convert.ToDecimal(sZ);
                }
                return ZhengJE;
            }
            else if (ErrorType == "多项目")
            {
                // Extra line: returns the negative of the bid amount, with the query also filtered
                // by bidder.
                string sF = ExecuteToString("select zdje from PingBiao_TB_ZanLieJEMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and XH='" + EscapeSql(XH) + "'");
                if (sF != "")
                {
                    FuJE = Convert.ToDecimal(sF);
                }
                return -FuJE;
            }
            else if (ErrorType.IndexOf("金额") != -1)
            {             
                // Any type text containing 金额, which includes every ErrorContent built in the
                // unit-project check, returns reference minus bid, e.g. 8000 - 7500 = 500. When
                // both amounts agree the result is 0.
                string sZ = ExecuteToString("select zdje from PingBiao_ZB_ZanLieJEMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and XH='" + EscapeSql(XH) + "'");
                if (sZ != "")
                {
                    ZhengJE = Convert.ToDecimal(sZ);
                }
                string sF = ExecuteToString("select zdje from PingBiao_TB_ZanLieJEMX where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and XH='" + EscapeSql(XH) + "'");
                if (sF != "")
                {
                    FuJE = Convert.ToDecimal(sF);
                }
                return ZhengJE - FuJE;
            }
            else
            {
                // Any other ErrorType gives no adjustment.
                return 0;
            }

        }
    }
}
