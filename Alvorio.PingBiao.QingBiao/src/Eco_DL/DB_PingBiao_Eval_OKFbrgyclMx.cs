/*
 * Compares the bid-side labour, material and equipment detail rows (PingBiao_TB_FbrgyclMx) with
 * the tender-side PingBiao_ZB_JiaGongCL list for each unit project, and bulk-saves the mismatches
 * into PingBiao_Eval_OtherAccordCheck. The public CheckItem overloads preload lstZBs and lstTBs
 * and then call the base class. The protected override queries both sets afresh for each unit
 * project. QingBiaoCfgDL switches turn on the missing-item, extra-item, field-mismatch and
 * duplicate checks, and every row written here is labelled with one fixed description.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
    /// <summary>
    /// 造价信息中分部（分项）人工、材料、设备明细
    /// </summary>
    public class DB_PingBiao_Eval_OKFbrgyclMx : QingBiaoBase
    {
        /// <summary>
        /// Filled by the public overloads. The per-unit-project check queries its own sets instead
        /// of reading these.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_JiaGongCL>> lstZBs;
        public Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>> lstTBs;

        protected string tableName = "";
        protected string fieldList = "";

        /// <summary>
        /// 初始化甲供材料校审对象
        /// </summary>
        public DB_PingBiao_Eval_OKFbrgyclMx()
        {
            // Same table and columns as the other-item check, so the value order in
            // InsertError_OtherItem has to stay in step with fieldList.
            tableName = "PingBiao_Eval_OtherAccordCheck";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";

        }

        /// <summary>
        /// 造价信息中分部（分项）人工、材料、设备明细校审(按标段)
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        public override void CheckItem(string BiaoDuanGuid)
        {
            //先将招标项目预加载
            lstZBs = new PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }
        /// <summary>
        /// 造价信息中分部（分项）人工、材料、设备明细校审
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGuid">投标单位GUID</param>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {

            // Loads the ZB list only when the section-level overload has not already filled it.
            if (lstZBs == null)
            {
                lstZBs = new PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid);
            }
            // Reloaded on every call because the TB rows depend on DanWeiGuid.
            lstTBs = new PingBiao_TB_FbrgyclMx(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Rows build up in dtError. The TB and ZB sets below are queried for this unit project
            // only, and the TB one also by DanWeiGuid.
            DataTable dtError = BeginInsert(tableName, fieldList);
            //某一具体单位工程人材机及设备明细
            Dictionary<string, PingBiao_TB_FbrgyclMx> dic_TB = new PingBiao_TB_FbrgyclMx(this).GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
            //某一具体单位工程人材机及设备明细\甲供人材机
            Dictionary<string, PingBiao_ZB_JiaGongCL> dic_ZB = new PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid, DanWeiGCNo);

            if (QingBiaoCfgDL.JgclQueXiang)
            {
                // Each ZB key absent from the TB set gives one missing-item row with ErrorNum 1
                // and the ZB name as RightContent.
                foreach (KeyValuePair<string, PingBiao_ZB_JiaGongCL> kvp in dic_ZB)
                {
                    if (!dic_TB.ContainsKey(kvp.Key))
                    {
                        //缺少该项目
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, kvp.Value.DanWeiGCNO, kvp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, kvp.Value.Clbh, kvp.Value.Mc, "", kvp.Value.Mc, 1, 0, "000", "甲供材料", "缺项目", 0);
                    }
                }
            }

            // Declared once outside the loop, so they are cleared at the top of each pass; without
            // that, one item's errors would leak into the next item's row.
            string TB_Xh = "", TB_Clbh = "", TB_RcjId = "", TB_Mc = "", TB_Ggxh = "", TB_Dw = "";
            decimal TB_Dj = 0.0m;
            string ErrorType = "", RightContent = "", ErrorContent = "";
            // A TB key missing on the ZB side gives an extra-item row when that switch is on. A
            // key present on both sides runs the field checks. A missing key with the switch off
            // is skipped.
            foreach (KeyValuePair<string, PingBiao_TB_FbrgyclMx> kvp in dic_TB)
            {
                TB_Xh = kvp.Value.Xh;
                TB_Clbh = kvp.Value.Clbh;//材料编号
                TB_RcjId = kvp.Value.RcjId;//材料资源ID
                TB_Mc = kvp.Value.Mc;
                TB_Ggxh = kvp.Value.Ggxh;
                TB_Dw = kvp.Value.Dw;
                // Dj passes through Convert.ToDecimal before the price comparison.
                TB_Dj = Convert.ToDecimal(kvp.Value.Dj);
                //错误记录
                ErrorType = "";
                RightContent = "";
                ErrorContent = "";
                // Unlike the missing-item row, this extra-item row carries the TB name as
                // ErrorContent.
                if (QingBiaoCfgDL.JgclDuoXiang && !dic_ZB.ContainsKey(kvp.Key))
                {
                    //存在多项
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, kvp.Value.DanWeiGCNO, kvp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, TB_Clbh, TB_Mc, kvp.Value.Mc, "", 1, 0, "000", "甲供材料", "多项目", kvp.Value.Row_ID);
                }
                else if (dic_ZB.ContainsKey(kvp.Key))
                {
                    //名称错误
                    if (QingBiaoCfgDL.JgclMcError && ComFunction.FormatSpecialStr(TB_Mc) != ComFunction.FormatSpecialStr(dic_ZB[kvp.Key].Mc))
                    {
                        // Labels are separated by ",\r\n" here, and texts on both sides go through
                        // FormatSpecialStr before they are compared.
                        ErrorType += "名称,\r\n";
                        RightContent += "正确名称：" + dic_ZB[kvp.Key].Mc + "~";
                        ErrorContent += "错误名称：" + TB_Mc + "~";
                    }
                    //规格型号错误
                    if (QingBiaoCfgDL.JgclGGXHError && ComFunction.FormatSpecialStr(TB_Ggxh) != ComFunction.FormatSpecialStr(dic_ZB[kvp.Key].Ggxh))
                    {
                        ErrorType += "规格型号,\r\n";
                        RightContent += "正确规格型号：" + dic_ZB[kvp.Key].Ggxh + "~";
                        ErrorContent += "错误规格型号：" + TB_Ggxh + "~";
                    }
                    //单位错误
                    if (QingBiaoCfgDL.JgclDWError && ComFunction.FormatSpecialStr(TB_Dw) != ComFunction.FormatSpecialStr(dic_ZB[kvp.Key].Dw))
                    {
                        ErrorType += "单位,\r\n";
                        RightContent += "正确单位：" + dic_ZB[kvp.Key].Dw + "~";
                        ErrorContent += "错误单位：" + TB_Dw + "~";
                    }
                    //单价错误
                    if (QingBiaoCfgDL.JgclDJError && ComFunction.FormatXiaoShuCount(TB_Dj, 2) != ComFunction.FormatXiaoShuCount(dic_ZB[kvp.Key].Dj, 2))
                    {
                        // Prices count as different only when their FormatXiaoShuCount strings
                        // with 2 differ.
                        ErrorType += "单价,\r\n";
                        RightContent += "正确单价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(dic_ZB[kvp.Key].Dj), 2) + "~";
                        ErrorContent += "错误单价：" + ComFunction.FormatXiaoShuCount(TB_Dj, 2) + "~";
                    }

                    if (ErrorType.EndsWith(",\r\n"))//如果以“，”结束，则去掉
                    {
                        // Cuts the final 3-character ",\r\n" so that the last label has no
                        // trailing separator.
                        ErrorType = ErrorType.Substring(0, ErrorType.Length - 3);
                    }
                    //是否有差错
                    if (ErrorType != "")
                    {
                        // ErrorNum is the number of comma-separated labels, so "A,\r\nB" gives 2
                        // and a single label gives 1.
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, kvp.Value.DanWeiGCNO, kvp.Value.DanWeiGCName, DanWeiGuid, DanWeiName, TB_Clbh, TB_Mc, ErrorContent, RightContent, ErrorType.Split(new char[] { ',' }).Length, 0, "000", "甲供材料", ErrorType, kvp.Value.Row_ID);
                    }
                }
            }

             //重复项目
            if (QingBiaoCfgDL.JgclCFError)
            {
                //重新计算重复
                PingBiao_TB_FbrgyclMx TempZGCL = new PingBiao_TB_FbrgyclMx(this);
                // GetItems fills this new instance before GetRepeatQD is read from it, and its
                // return value is not kept.
                TempZGCL.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                foreach (Entity.PingBiao_TB_FbrgyclMx tem in TempZGCL.GetRepeatQD())
                {
                    // Duplicate rows use type "100" and ErrorType "25", with the bid unit fields
                    // taken from the duplicate entry.
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, tem.DanWeiGCNO, tem.DanWeiGCName, tem.DanWeiGuid, tem.DanWeiName, tem.Clbh, tem.Mc, "", "", 1, 0, "100", "甲供材料", "25", tem.Row_ID);
                }
            }

            // Writes all rows for this unit project in one call.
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
            // Values follow the fieldList order, with a new GUID as RowGuid, ISTiaoZheng "0" and
            // an empty TiaoZhengRemark.
            object[] objs = new object[] { Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, XH, ItemName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, TiaoZhengType, "0", "", ErrorDescription, ErrorType };
            dtError.Rows.Add(objs);
        }
    }
}
