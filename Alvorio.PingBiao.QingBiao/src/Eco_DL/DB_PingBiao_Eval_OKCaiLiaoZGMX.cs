/*
 * Compares the bid-side estimated-material rows (TB) with the tender-side list (ZB) for each bid
 * unit and unit project. Each mismatch found becomes a row for PingBiao_Eval_OtherAccordCheck. The
 * public CheckItem overloads fill lstZBs once per section and lstTBs once per bid unit, then pass
 * control to base.CheckItem. The protected five-argument override does the comparison for one unit
 * project. Switches in QingBiaoCfgDL turn on the missing-item, extra-item, field-mismatch and
 * duplicate checks, and the rows gathered in a DataTable are written in one bulk save at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
    /// <summary>
    /// 工料机认价暂估材料明细
    /// 材料规格型号错误，材料名称错误，材料单价错误，材料单位错误，缺项目 多项目 重复项目
    /// </summary>
    public class DB_PingBiao_Eval_OKCaiLiaoZGMX : QingBiaoBase
    {
        

        /// <summary>
        /// Tender-side items grouped by unit project number. The inner keys are compared with the
        /// bid-side keys to find missing and extra items.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>> lstZBs;
        /// <summary>
        /// Bid-side items of the bid unit being checked, grouped by unit project number. Each call
        /// of the three-argument CheckItem replaces it.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>> lstTBs;

        /// <summary>
        /// Bid-side items for the whole section, filled only by StartCheck.
        /// </summary>
        Dictionary<string, Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>>> tblsts;
        /// <summary>
        /// Tender-side items for the whole section, filled only by StartCheck.
        /// </summary>
        Dictionary<string, Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>> zblsts;

        /// <summary>
        /// Resource price data for the section. StartCheck fills it, and the per-unit-project check
        /// loads it itself while it is still null.
        /// </summary>
        Dictionary<string, Dictionary<string, Hashtable>> ResourcePriceInfo;

        /// <summary>
        /// The target table and its column list are handed to both BeginInsert and the bulk save.
        /// </summary>
        protected string tableName = "";
        protected string fieldList = "";

        /// <summary>
        /// 初始化暂估材料对象
        /// </summary>
        public DB_PingBiao_Eval_OKCaiLiaoZGMX()
        {
            tableName = "PingBiao_Eval_OtherAccordCheck";
            // Rows are added by position, so this column order must match the order of the value
            // array built in InsertError_OtherItem.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";

        }

        /// <summary>
        /// 施工暂估材料校审(按标段)
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        public override void CheckItem(string BiaoDuanGuid)
        {
            //先将招标项目预加载
            lstZBs = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
            // The ZB list is loaded before base.CheckItem, so the per-unit-project check can take
            // it from lstZBs instead of querying each unit project.
            base.CheckItem(BiaoDuanGuid);
        }
        /// <summary>
        /// 施工暂估材料校审
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGuid">投标单位GUID</param>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
           
            // Loads the ZB list only when the section-level overload has not already done so, so
            // this overload also works when called on its own.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
            }
            // The TB list depends on DanWeiGuid and is reloaded on every call; keeping the old one
            // would compare against another bid unit's rows.
            lstTBs = new PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGuid);

            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }
        /// <summary>
        /// 初始化缓存
        /// </summary>
        public void StartCheck()
        {
            //载入所有参与校审标段
            GetAllCanYuChuBuPSDanWei(BiaoDuanGuid);

            //选择造价分析总表单位工程[招标书总表单位工程]
            SelectDWGC(BiaoDuanGuid, "ZB001");

            //加载人材机综合单价分析表
            ResourcePriceInfo = Load_ResourceCaiLiaoPrice(BiaoDuanGuid);
           
            //投标的
            tblsts = new PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
            //招标的
            zblsts = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid);
        }

        /// <summary>
        /// Checks one unit project of one bid unit. It picks the ZB and TB item sets, runs each
        /// check switched on in QingBiaoCfgDL, and bulk-saves the rows. An item counts as present
        /// on both sides only when the same dictionary key exists in both sets.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            //载入单位工程综合单价分析表
            if (ResourcePriceInfo == null)
            {
                // Loaded here only when StartCheck has not filled it already.
                ResourcePriceInfo = Load_ResourceCaiLiaoPrice(BiaoDuanGuid);
            }

            // Rows for this unit project build up in memory in dtError and reach the database only
            // through the save at the end of the method.
            DataTable dtError = BeginInsert(tableName, fieldList);
            //某一具体单位工程综合单价分析表
            Dictionary<string, Entity.PingBiao_ZB_CaiLiaoZGMX> dic_ZB_ZGCL = null;
            // Uses the preloaded list when it holds this unit project number. Otherwise it queries
            // only this unit project.
            if (lstZBs != null && lstZBs.ContainsKey(DanWeiGCNo))
            {
                dic_ZB_ZGCL = lstZBs[DanWeiGCNo];
            }
            else
            {
                dic_ZB_ZGCL = new PingBiao_ZB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid, DanWeiGCNo);
            }
            Dictionary<string, Entity.PingBiao_TB_CaiLiaoZGMX> dic_TB_ZGCL = null;
            // Same fallback on the TB side, where the query is also narrowed to DanWeiGuid.
            if (lstTBs != null && lstTBs.ContainsKey(DanWeiGCNo))
            {
                dic_TB_ZGCL = lstTBs[DanWeiGCNo];
            }
            else
            {
                dic_TB_ZGCL = new PingBiao_TB_CaiLiaoZGMX(this).GetItems(BiaoDuanGuid,DanWeiGCNo, DanWeiGuid);
            }

            if (QingBiaoCfgDL.ZgclQueXiang)
            {
                // Each ZB key that is absent from the TB set gives one row. That row has ErrorNum
                // 1, the ZB material number Clbh as XH, and the ZB name as RightContent.
                foreach (KeyValuePair<string, PingBiao_ZB_CaiLiaoZGMX> kvp in dic_ZB_ZGCL)
                {
                    if (!dic_TB_ZGCL.ContainsKey(kvp.Key))
                    {
                        //缺少该项目
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, kvp.Value.DanWeiGCNO, kvp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kvp.Value.Clbh, kvp.Value.Mc, "", kvp.Value.Mc, 1, 0, "000", "暂估材料", "缺项目", 0);
                    }
                }
            }

            // Each TB item falls into one of three cases. If its key is missing on the ZB side and
            // extra-item checking is on, it gives an extra-item row. If its key is present, the
            // field comparisons run. If its key is missing and extra-item checking is off, it is
            // skipped.
            foreach (KeyValuePair<string, PingBiao_TB_CaiLiaoZGMX> kvp in dic_TB_ZGCL)
            {
                //投标 
                string TB_Xh = kvp.Value.Xh;
                string TB_Clbh = kvp.Value.Clbh;//材料编号
                string TB_RcjId = kvp.Value.RcjId;//材料资源ID
                string TB_Mc = kvp.Value.Mc;
                string TB_Ggxh = kvp.Value.Ggxh;
                string TB_Dw = kvp.Value.Dw;
                decimal TB_Dj = kvp.Value.Dj;

                //错误记录
                string ErrorType = "";
                // These strings are declared inside the loop, so each item starts from empty and
                // collects one fragment per failed comparison.
                string RightContent = "";
                string ErrorContent = "";
                if (QingBiaoCfgDL.ZgclDuoXiang && !dic_ZB_ZGCL.ContainsKey(kvp.Key))
                {
                    //存在多项
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, kvp.Value.DanWeiGCNO, kvp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kvp.Value.Clbh, kvp.Value.Mc, "", "", 1, 0, "000", "暂估材料", "多项目", kvp.Value.Row_ID);
                }
                else if (dic_ZB_ZGCL.ContainsKey(kvp.Key))
                {
                    //名称错误
                    if (QingBiaoCfgDL.ZgclMcError && ComFunction.FormatSpecialStr(TB_Mc) != ComFunction.FormatSpecialStr(dic_ZB_ZGCL[kvp.Key].Mc))
                    {
                        // Each failed check appends its label plus ",<br/>" to ErrorType, and a
                        // "~"-terminated fragment to RightContent and ErrorContent. Texts on both
                        // sides pass through FormatSpecialStr before they are compared.
                        ErrorType += "名称,<br/>";
                        RightContent += "正确措施项目名称：" + dic_ZB_ZGCL[kvp.Key].Mc + "~";
                        ErrorContent += "错误措施项目名称：" + TB_Mc + "~";
                    }
                    //规格型号错误
                    if (QingBiaoCfgDL.ZgclGEXHError && ComFunction.FormatSpecialStr(TB_Ggxh) != ComFunction.FormatSpecialStr(dic_ZB_ZGCL[kvp.Key].Ggxh))
                    {
                        ErrorType += "规格型号,<br/>";
                        RightContent += "正确规格型号：" + dic_ZB_ZGCL[kvp.Key].Ggxh + "~";
                        ErrorContent += "错误规格型号：" + TB_Ggxh + "~";
                    }
                    //单位错误
                    if (QingBiaoCfgDL.ZgclDWError && ComFunction.FormatSpecialStr(TB_Dw) != ComFunction.FormatSpecialStr(dic_ZB_ZGCL[kvp.Key].Dw))
                    {
                        ErrorType += "单位,<br/>";
                        RightContent += "正确单位：" + dic_ZB_ZGCL[kvp.Key].Dw + "~";
                        ErrorContent += "错误单位：" + TB_Dw + "~";
                    }
                    //单价错误
                    if (QingBiaoCfgDL.ZgclDJError && ComFunction.FormatXiaoShuCount(TB_Dj, 2) != ComFunction.FormatXiaoShuCount(dic_ZB_ZGCL[kvp.Key].Dj, 2))
                    {
                        // Prices are compared as the strings FormatXiaoShuCount gives with 2, so
                        // only values that format differently count as a price error.
                        ErrorType += "单价,<br/>";
                        RightContent += "正确单价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(dic_ZB_ZGCL[kvp.Key].Dj), 2) + "~";
                        ErrorContent += "错误单价：" + ComFunction.FormatXiaoShuCount(TB_Dj, 2) + "~";
                    }

                    if (ErrorType.EndsWith(",<br/>"))
                    {
                        // Cuts the final 6-character ",<br/>" so that the last label has no
                        // trailing separator.
                        ErrorType = ErrorType.Substring(0, ErrorType.Length - 6);
                    }
                    //是否有差错
                    if (ErrorType != "")
                    {
                        // ErrorNum counts the labels by splitting on commas. For example, two
                        // failed checks leave "A,<br/>B", which splits into 2 parts, so ErrorNum
                        // is 2; a single failure gives 1.
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, kvp.Value.DanWeiGCNO, kvp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kvp.Value.Clbh, kvp.Value.Mc, ErrorContent, RightContent, ErrorType.Split(new char[] { ',' }).Length, 0, "000", "暂估材料", ErrorType, kvp.Value.Row_ID);
                    }
                }
            }
            //重复项目
            if (QingBiaoCfgDL.ZgclCFError)
            {
                //重新计算重复
                PingBiao_TB_CaiLiaoZGMX TempZGCL = new PingBiao_TB_CaiLiaoZGMX(this);
                // GetItems is called on this new instance before GetRepeatQD, and its return value
                // is not kept. The duplicates then come from GetRepeatQD on the same instance.
                TempZGCL.GetItems(BiaoDuanGuid, DanWeiGCNo,DanWeiGuid);
                foreach (Entity.PingBiao_TB_CaiLiaoZGMX tem in TempZGCL.GetRepeatQD())
                {
                    // Duplicate rows use TiaoZhengType "100" and ErrorType "22", and take the bid
                    // unit fields stored on the duplicate entry itself.
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, tem.DanWeiGCNO, tem.DanWeiGCName, tem.DanWeiGuid, tem.DanWeiName, tem.Clbh, tem.Mc, "", "", 1, 0, "100", "暂估材料", "22", tem.Row_ID);
                }
            }
            
            // Writes every row gathered for this unit project in one call, using the same table
            // and column list that were given to BeginInsert.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }

        /// <summary>
        /// 插入其他错误文件项
        /// </summary>
        /// <param name="dtError">错误记录</param>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGCNo">单位编号</param>
        /// <param name="DanWeiGCName">单位名称</param>
        /// <param name="DanWeiGuid">单位GUID</param>
        /// <param name="DanWeiName">单位名称</param>
        /// <param name="XH">错误项编号</param>
        /// <param name="ItemName">错误项名称</param>
        /// <param name="ErrorContent">错误内容</param>
        /// <param name="RightContent">正确内容</param>
        /// <param name="ErrorNum">错误数</param>
        /// <param name="TiaoZhengTotal">调整金额</param>
        /// <param name="TiaoZhengType">检查编号</param>
        /// <param name="ErrorDescription">错误描述</param>
        /// <param name="ErrorType">错误类型</param>
        public void InsertError_OtherItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string XH, string ItemName, string ErrorContent, string RightContent, int ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType,int RowID_QingDanItem)
        {
            // Values follow the fieldList order: a new GUID as RowGuid, ISTiaoZheng fixed to "0",
            // and an empty TiaoZhengRemark. Rows.Add maps them to columns by position, so
            // reordering fieldList alone would shift values into the wrong columns.
            object[] objs = new object[] { Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, TiaoZhengType, "0", "", ErrorDescription, ErrorType };
            dtError.Rows.Add(objs);
        }
    }
}
