/*
 * Checks each bidder's provisional-material rows for one bid section against the tender's rows for
 * the same unit project. It writes one error row per finding into PingBiao_Eval_OtherAccordCheck.
 * The public CheckItem overloads cache tender rows for the section and bidder rows for one bidder.
 * The protected per-unit-project override, reached through the base class, reads those caches and
 * runs a direct query whenever a cache lacks the unit project. Findings collect in the DataTable
 * from BeginInsert through InsertError_OtherItem and are bulk-saved once per unit project, and
 * QingBiaoCfgTD switches decide which kinds are raised.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using System.Collections;
using Alvorio.PingBiao.QingBiao.Entity;
namespace Alvorio.PingBiao.QingBiao.Eco_TD
{
    /// <summary>
    /// 清标检测文件-土建-暂估材料明细
    /// </summary>
    public class DB_PingBiao_Eval_OKCaiLiaoZGMX : QingBiaoBase
    {
        #region 变量
        /// <summary>
        /// Tender rows, keyed first by unit project number and then by item key; the same inner key
        /// is looked up in the bidder dictionary to pair rows.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>> lstZBs=null;
        /// <summary>
        /// Bidder rows for the bidder last passed to the three-argument CheckItem, keyed the same
        /// way as lstZBs, so it is replaced on each such call.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>> lstTBs = null;
        /// <summary>
        /// Filled by StartCheck together with zblsts for the whole section.
        /// </summary>
        Dictionary<string, Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>>> tblsts = null;
        Dictionary<string, Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>> zblsts = null;
        /// <summary>
        /// Material price data loaded once, either by StartCheck or lazily by the per-unit-project
        /// check.
        /// </summary>
        Dictionary<string, Dictionary<string, Hashtable>> ResourcePriceInfo = null;
        /// <summary>
        /// Target table and column list for the bulk save; the column order must match the value
        /// order built in InsertError_OtherItem.
        /// </summary>
        protected string tableName = "";
        protected string fieldList = "";

        #endregion

        #region "构造函数"
        public DB_PingBiao_Eval_OKCaiLiaoZGMX()
        {
            tableName = "PingBiao_Eval_OtherAccordCheck";
            // 17 columns, matching the 17 values that InsertError_OtherItem puts in each row.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }
        #endregion


        public override void CheckItem(string BiaoDuanGuid)
        {
            // Reloads the tender rows for the whole section on every call, so a later per-bidder
            // call finds lstZBs already set.
            this.lstZBs = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);            
        }

        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid,string DanWeiName)
        {
            // Tender rows are loaded here only when the section-level overload has not run first.
            if (lstZBs == null)
            {
                this.lstZBs = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
            }
            // Bidder rows are always reloaded, because they differ for each bidder.
            lstTBs = new PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);            
        }


        /// <summary>
        /// 开始检测
        /// </summary>
        
        public void StartCheck()
        {
            // Runs a sequence of base-class loads for the current section, then loads the price
            // data and both the bidder and the tender row sets.
            GetAllCanYuChuBuPSDanWei(BiaoDuanGuid);
            SelectDWGC(BiaoDuanGuid, "ZB001");
            ResourcePriceInfo = Load_ResourceCaiLiaoPrice(BiaoDuanGuid);
            tblsts= new PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
            zblsts = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);            
        }
        
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName,string DanWeiGCNo,string DanWeiGCName)
        {
            // Loads the price data only if StartCheck has not already loaded it.
            if (ResourcePriceInfo == null)
            {
                ResourcePriceInfo = Load_ResourceCaiLiaoPrice(BiaoDuanGuid);
            }
            // Error rows for this unit project accumulate in this table until the single save at
            // the end.
            DataTable dtError = BeginInsert(tableName, fieldList);
            Dictionary<string, PingBiao_ZB_CaiLiaoZGMX> dicZB = null;
            // Uses the cached tender rows when the cache holds this unit project, and otherwise
            // queries them for this unit project alone.
            if(lstZBs != null && lstZBs.ContainsKey(DanWeiGCNo))
            {
                dicZB = lstZBs[DanWeiGCNo];
            }
            else
            {
                dicZB = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
            }
            Dictionary<string, PingBiao_TB_CaiLiaoZGMX> dicTB = null;
            // Same fallback for the bidder: a direct query for this unit project and bidder when
            // lstTBs has no entry for it.
            if (lstTBs != null && lstTBs.ContainsKey(DanWeiGCNo))
            {
                dicTB = lstTBs[DanWeiGCNo];
            }
            else
            {
                dicTB = new PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            }

            //缺项目
            if (QingBiaoCfgTD.ZgclQueXiang)
            {
                // A tender key with no bidder row is a missing item: ErrorNum 1, amount 0, the
                // tender name as RightContent and row id 0.
                foreach (KeyValuePair<string, PingBiao_ZB_CaiLiaoZGMX> key in dicZB)
                {
                    if (!dicTB.ContainsKey(key.Key))
                    {
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, key.Value.DanWeiGCNO, key.Value.DanWeiGCName, DanWeiGuid,
                            DanWeiName, key.Value.Clbh, key.Value.Mc, "", key.Value.Mc, 1, 0, "000", "暂估材料", "缺项目", 0);
                    }
                }
            }
            //对比错误
            foreach (KeyValuePair<string, PingBiao_TB_CaiLiaoZGMX> key in dicTB)
            {
                // Only Mc, Ggxh, Dw and Dj take part in the comparison below.
                string XH = key.Value.Xh;
                string Clbh = key.Value.Clbh;
                string RCJId = key.Value.RcjId;

                string Mc = key.Value.Mc;
                string Ggxh = key.Value.Ggxh;
                string Dw = key.Value.Dw;
                decimal Dj = key.Value.Dj;
               
                // Reset for each bidder row, so each row yields at most one combined error row.
                string ErrorDes = "";
                string ErrorConen = "";
                string RightContnet = "";
                // A bidder key absent from the tender is an extra item. If ZgclDuoXiang is off,
                // the else-if still requires the key, so such rows are skipped rather than
                // compared.
                if (QingBiaoCfgTD.ZgclDuoXiang && !dicZB.ContainsKey(key.Key))
                {
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, key.Value.DanWeiGCNO, key.Value.DanWeiGCName, DanWeiGuid,
                           DanWeiName, key.Value.Clbh, key.Value.Mc, "", "", 1, 0, "000", "暂估材料", "多项目", key.Value.Row_ID);
                }
                else if (dicZB.ContainsKey(key.Key))
                {
                    if (QingBiaoCfgTD.ZgclMcError)
                    {
                        // Text fields are compared only after both sides pass through
                        // ComFunction.FormatSpecialStr.
                        if (ComFunction.FormatSpecialStr(Mc) != ComFunction.FormatSpecialStr(dicZB[key.Key].Mc))
                        {
                            ErrorDes += "名称,<br/>";
                            RightContnet += "正确措施项目名称：" + dicZB[key.Key].Mc + "~";
                            ErrorConen += "错误措施项目名称：" + Mc + "~";
                        }
                    }
                    if (QingBiaoCfgTD.ZgclGEXHError)
                    {
                        if (ComFunction.FormatSpecialStr(Ggxh) != ComFunction.FormatSpecialStr(dicZB[key.Key].Ggxh))
                        {
                            ErrorDes += "规格型号,<br/>";
                            RightContnet += "正确规格型号：" + dicZB[key.Key].Ggxh + "~";
                            ErrorConen += "错误规格型号：" + Ggxh + "~";
                        }
                    }
                    if (QingBiaoCfgTD.ZgclDWError)
                    {
                        if (ComFunction.FormatSpecialStr(Dw) != ComFunction.FormatSpecialStr(dicZB[key.Key].Dw))
                        {
                            ErrorDes += "单位,<br/>";
                            RightContnet += "正确单位：" + dicZB[key.Key].Dw + "~";
                            ErrorConen += "错误单位：" + Dw + "~";
                        }
                    }
                    if (QingBiaoCfgTD.ZgclDJError)
                    {
                        // Prices are compared on their FormatXiaoShuCount(…, 2) output rather than
                        // raw, and the same formatting is used for the text shown in the error.
                        if (ComFunction.FormatXiaoShuCount(Dj, 2) != ComFunction.FormatXiaoShuCount(dicZB[key.Key].Dj, 2))
                        {
                            ErrorDes += "单价,<br/>";
                            RightContnet += "正确单价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(dicZB[key.Key].Dj), 2) + "~";
                            ErrorConen += "错误单价：" + ComFunction.FormatXiaoShuCount(Dj, 2) + "~";
                        }
                    }
                    // Drops the last ",<br/>" (6 characters). For example, a name and a unit
                    // mismatch give "名称,<br/>单位,<br/>", which becomes "名称,<br/>单位" and splits on
                    // ',' into 2 parts, so ErrorNum is 2.
                    if (ErrorDes.EndsWith(",<br/>"))
                    {
                        ErrorDes = ErrorDes.Substring(0, ErrorDes.Length - 6);
                    }

                    if (ErrorDes != "")
                    {
                        // One error row per bidder row lists every mismatched field, with the
                        // wrong and right values joined by '~'.
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, key.Value.DanWeiGCNO, key.Value.DanWeiGCName, DanWeiGuid,
                        DanWeiName, key.Value.Clbh, key.Value.Mc, ErrorConen, RightContnet, ErrorDes.Split(',').Length, 0, "000", "暂估材料", ErrorDes, key.Value.Row_ID);
                    }
                }
            }
            //重复
            if (QingBiaoCfgTD.ZgclCFError)
            {
                // GetItems runs first on this same instance, and GetRepeatQD is then asked of it.
                // Each duplicate is reported with its own unit project and bidder fields and
                // TiaoZhengType "100".
                PingBiao_TB_CaiLiaoZGMX db = new PingBiao_TB_CaiLiaoZGMX(this);
                db.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var lstdata = db.GetRepeatQD();
                foreach (PingBiao_TB_CaiLiaoZGMX key in lstdata)
                {
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, key.DanWeiGCNO, key.DanWeiGCName, key.DanWeiGuid,
                        key.DanWeiName, key.Clbh, key.Mc, "", "", 1, 0, "100", "暂估材料", "22", key.Row_ID);
                }
            }
            
            // Saves every row collected for this unit project in one bulk copy, with 500 as the
            // batch argument; an empty table is still passed through.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }
    
        #region "数据修正、添加错误数据"

        /// <summary>
        /// 添加错误信息
        /// </summary>
        /// <param name="dtError">错误数据</param>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGCNo">单位工程编号</param>
        /// <param name="DanWeiGCName">单位工程名称</param>
        /// <param name="DanWeiGuid">单位GUID</param>
        /// <param name="DanWeiName">单位名称</param>
        /// <param name="XH">材料编号</param>
        /// <param name="ItemName">材料名称</param>
        /// <param name="ErrorContent">投标内容</param>
        /// <param name="RightContent">正确内容</param>
        /// <param name="ErrorNum">错误条数</param>
        /// <param name="TiaoZhengTotal">涉及金额</param>
        /// <param name="TiaoZhengType">错误类型</param>
        /// <param name="ErrorDescription">错误描述</param>
        /// <param name="ErrorType">问题类型</param>
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName,
           string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent, string RightContent,
           Int32 ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType,int RowID_QingDanItem)
        {
            // Values follow fieldList order exactly: a fresh GUID for RowGuid, then "0" for
            // ISTiaoZheng and "" for TiaoZhengRemark in their column positions.
            object[] objParam = {Guid.NewGuid().ToString(),BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,
            RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,"0","",ErrorDescription,ErrorType};

            dtError.Rows.Add(objParam);
        }
        #endregion


    }
}
