/*
 * Checks each bidder's owner-supplied material rows (甲供材料) against the tender's rows for each unit
 * project of a bid section. It raises missing items, extra items, field mismatches and duplicates
 * into PingBiao_Eval_OtherAccordCheck. The public CheckItem overloads fill lstZBs and lstTBs for
 * the section and the bidder. The per-unit-project override queries both sides fresh, collects
 * findings through InsertError_OtherItem and bulk-saves them once per unit project, and
 * QingBiaoCfgTD switches decide which findings are produced.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using Alvorio.PingBiao.QingBiao.Entity;
namespace Alvorio.PingBiao.QingBiao.Eco_TD
{
    /// <summary>
    /// 清标检测文件-土建-甲供分包材料
    /// </summary>
    public class DB_PingBiao_Eval_OKFbrgyclMx : QingBiaoBase
    {
        #region 变量
        /// <summary>
        /// Tender rows keyed by unit project number, then item key; filled by the public CheckItem
        /// overloads.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_JiaGongCL>> lstZBs = null;
        public Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>> lstTBs = null;        
        protected string tableName = "";
        protected string fieldList = "";
        #endregion

        #region "构造函数"
        public DB_PingBiao_Eval_OKFbrgyclMx()
        {
            // The same target table and 17-column list as the provisional-material check;
            // InsertError_OtherItem must supply values in this order.
            tableName = "PingBiao_Eval_OtherAccordCheck";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,ISTiaoZheng,TiaoZhengRemark,ErrorDescription,ErrorType";
        }
        #endregion


        public override void CheckItem(string BiaoDuanGuid)
        {
            // Reloads the tender rows for the whole section, then defers to the base class.
            this.lstZBs = new PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);            
        }

        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid,string DanWeiName)
        {
            // Tender rows are loaded only if they are not already present, and bidder rows are
            // reloaded for each bidder.
            if (lstZBs == null)
            {
                this.lstZBs = new PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new PingBiao_TB_FbrgyclMx(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);            
        }       
        
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName,string DanWeiGCNo,string DanWeiGCName)
        {
            DataTable dtError = BeginInsert(tableName, fieldList);
            // Both sides are queried directly for this unit project; the bidder side is also
            // limited to this bidder.
            Dictionary<string, PingBiao_TB_FbrgyclMx> dicTB = new PingBiao_TB_FbrgyclMx(this).GetItems(BiaoDuanGuid, DanWeiGCNo,DanWeiGuid);
            Dictionary<string, PingBiao_ZB_JiaGongCL> dicZB = new PingBiao_ZB_JiaGongCL(this).GetItems(BiaoDuanGuid, DanWeiGCNo);

           
            //缺项目
            if (QingBiaoCfgTD.JgclQueXiang)
            {
                // Each tender key with no bidder row is reported once as a missing item, with the
                // tender name as the right content and row id 0.
                foreach (KeyValuePair<string, PingBiao_ZB_JiaGongCL> key in dicZB)
                {
                    if (!dicTB.ContainsKey(key.Key))
                    {
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, key.Value.DanWeiGCNO, key.Value.DanWeiGCName, DanWeiGuid,
                            DanWeiName, key.Value.Clbh, key.Value.Mc, "", key.Value.Mc, 1, 0, "000", "甲供材料", "缺项目", 0);
                    }
                }
            }
            //对比错误
            string XH = "";
            // Declared once outside the loop, but all are overwritten or reset at the top of each
            // iteration, so nothing carries over between rows.
            string Clbh = "";
            string RCJId = "";

            string Mc = "";
            string Ggxh = "";
            string Dw = "";
            decimal Dj ;

            string ErrorDes = "";
            string ErrorConen = "";
            string RightContnet = "";
            foreach (KeyValuePair<string, PingBiao_TB_FbrgyclMx> key in dicTB)
            {
                XH = key.Value.Xh;
                Clbh = key.Value.Clbh;
                RCJId = key.Value.RcjId;

                Mc = key.Value.Mc;
                Ggxh = key.Value.Ggxh;
                Dw = key.Value.Dw;
                // The bidder price is converted with Convert.ToDecimal before it is compared with
                // the tender price.
                Dj = Convert.ToDecimal(key.Value.Dj);

                ErrorDes = "";
                ErrorConen = "";
                RightContnet = "";
                // An extra bidder row records its own name as ErrorContent. When JgclDuoXiang is
                // off, the else-if still needs a tender key, so such rows get no other check.
                if (QingBiaoCfgTD.JgclDuoXiang && !dicZB.ContainsKey(key.Key))
                {
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, key.Value.DanWeiGCNO, key.Value.DanWeiGCName, DanWeiGuid,
                           DanWeiName, Clbh, Mc, key.Value.Mc, "", 1, 0, "000", "甲供材料", "多项目", key.Value.Row_ID);
                }
                else if (dicZB.ContainsKey(key.Key))
                {
                    if (QingBiaoCfgTD.JgclMcError)
                    {
                        // Each enabled field check compares the FormatSpecialStr forms and adds
                        // the field label with a ",\r\n" separator.
                        if (ComFunction.FormatSpecialStr(Mc) != ComFunction.FormatSpecialStr(dicZB[key.Key].Mc))
                        {
                            ErrorDes += "名称,\r\n";
                            RightContnet += "正确名称：" + dicZB[key.Key].Mc + "~";
                            ErrorConen += "错误名称：" + Mc + "~";
                        }
                    }
                    if (QingBiaoCfgTD.JgclGGXHError)
                    {
                        if (ComFunction.FormatSpecialStr(Ggxh) != ComFunction.FormatSpecialStr(dicZB[key.Key].Ggxh))
                        {
                            ErrorDes += "规格型号,\r\n";
                            RightContnet += "正确规格型号：" + dicZB[key.Key].Ggxh + "~";
                            ErrorConen += "错误规格型号：" + Ggxh + "~";
                        }
                    }
                    if (QingBiaoCfgTD.JgclDWError)
                    {
                        if (ComFunction.FormatSpecialStr(Dw) != ComFunction.FormatSpecialStr(dicZB[key.Key].Dw))
                        {
                            ErrorDes += "单位,\r\n";
                            RightContnet += "正确单位：" + dicZB[key.Key].Dw + "~";
                            ErrorConen += "错误单位：" + Dw + "~";
                        }
                    }
                    if (QingBiaoCfgTD.JgclDJError)
                    {
                        // Prices are compared on their two-decimal FormatXiaoShuCount text, and
                        // the same text is shown in the error contents.
                        if (ComFunction.FormatXiaoShuCount(Dj, 2) != ComFunction.FormatXiaoShuCount(dicZB[key.Key].Dj, 2))
                        {
                            ErrorDes += "单价,\r\n";
                            RightContnet += "正确单价：" + ComFunction.FormatXiaoShuCount(Convert.ToDecimal(dicZB[key.Key].Dj), 2) + "~";
                            ErrorConen += "错误单价：" + ComFunction.FormatXiaoShuCount(Dj, 2) + "~";
                        }
                    }
                    // Removes the final ",\r\n" (3 characters). For example, "名称,\r\n规格型号,\r\n"
                    // becomes "名称,\r\n规格型号", which splits on ',' into 2, so ErrorNum is 2.
                    if (ErrorDes.EndsWith(",\r\n"))
                    {
                        ErrorDes = ErrorDes.Substring(0, ErrorDes.Length - 3);
                    }

                    if (ErrorDes != "")
                    {
                        InsertError_OtherItem(ref dtError, BiaoDuanGuid, key.Value.DanWeiGCNO, key.Value.DanWeiGCName, DanWeiGuid,
                        DanWeiName, Clbh, Mc, ErrorConen, RightContnet, ErrorDes.Split(',').Length, 0, "000", "甲供材料", ErrorDes, key.Value.Row_ID);
                    }
                }
            }
            //重复
            if (QingBiaoCfgTD.JgclCFError)
            {
                // Duplicates come from GetRepeatQD on a fresh loader that GetItems has just run on
                // for this unit project and bidder. Each is reported with TiaoZhengType "100" and
                // its own bidder fields.
                PingBiao_TB_FbrgyclMx db = new PingBiao_TB_FbrgyclMx(this);
                db.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var lstdata = db.GetRepeatQD();
                foreach (PingBiao_TB_FbrgyclMx key in lstdata)
                {
                    InsertError_OtherItem(ref dtError, BiaoDuanGuid, key.DanWeiGCNO, key.DanWeiGCName, key.DanWeiGuid,
                        key.DanWeiName, key.Clbh, key.Mc, "", "", 1, 0, "100", "甲供材料", "25", key.Row_ID);
                }
            }            
            // One bulk save per unit project of every collected row, with 500 as the batch
            // argument.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);
        }
  
        #region "数据修正、添加错误数据"

        /// <summary>
        /// 添加甲供材料错误信息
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
            // Values line up with the constructor's fieldList: a new GUID first, TiaoZhengType
            // before ISTiaoZheng "0", then an empty TiaoZhengRemark.
            object[] objParam = {Guid.NewGuid().ToString(),BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,ItemName,ErrorContent,
            RightContent,ErrorNum,TiaoZhengTotal,TiaoZhengType,"0","",ErrorDescription,ErrorType};

            dtError.Rows.Add(objParam);
        }
        #endregion

    }
}
