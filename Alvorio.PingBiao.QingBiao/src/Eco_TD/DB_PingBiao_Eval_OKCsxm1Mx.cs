/*
 * Checks each bidder's measure-item-one rows against the tender's measure items for every unit
 * project of a bid section. It writes findings for missing items, wrong names and duplicates into
 * a measure check table whose name depends on the database type. Init must run before any check or
 * reset, because it is where the table and column list are set. The per-unit-project override
 * queries both row sets directly, prices missing items through GetTiaoZhengJE, collects rows
 * through InsertError_Csxm1Item and bulk-saves them once. The two reset methods delete the
 * section's rows from the same table.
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
    /// 清标检测文件-土建-措施项目1明细
    /// </summary>
    public class DB_PingBiao_Eval_OKCsxm1Mx : QingBiaoBase
    {
        #region 变量
        /// <summary>
        /// Filled by the public CheckItem overloads, keyed by unit project number and then item
        /// key; the per-unit-project check below queries its own rows instead.
        /// </summary>
        public Dictionary<string,Dictionary<string, PingBiao_ZB_MeasureItem_Main>> lstZBs = null;
        public Dictionary<string, Dictionary<string, PingBiao_TB_Csxm1Mx>> lstTBs = null;
        protected string tableName = "";
        protected string fieldList = "";
        #endregion

        #region "构造函数"
        public DB_PingBiao_Eval_OKCsxm1Mx()
        {
            
        }

        public override void Init(string BiaoDuanGuid, Database db, DbConnection conn)
        {
            // The base Init runs first, so IsOracle can answer for the database it was given.
            base.Init(BiaoDuanGuid, db, conn);
            // An Oracle database uses the shorter table name, and any other uses the full name;
            // both share the same column list.
            if (IsOracle())
            {
                tableName = "PB_Eval_MeasureAccordCheck";
            }
            else
            {
                tableName = "PingBiao_Eval_MeasureAccordCheck";
            }
            // 18 columns, matching the 18 values built in InsertError_Csxm1Item, including
            // RowID_QingDanItem as the last column.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,MeasureItemName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorDescription,ErrorType,RowID_QingDanItem";
        }
        #endregion

        /// <summary>
        /// 检测标段
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>

        public override void CheckItem(string BiaoDuanGuid)
        {
            // Loads the tender measure items for the whole section before deferring to the base
            // class.
            this.lstZBs = new PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid);
            base.CheckItem(BiaoDuanGuid);
        }
               
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid,string DanWeiName)
        {
            // Loads the tender rows only if the section-level overload has not run, then always
            // reloads the rows for this bidder.
            if (lstZBs == null)
            {
                this.lstZBs = new PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid);
            }
            lstTBs = new PingBiao_TB_Csxm1Mx(this).GetItems(BiaoDuanGuid, DanWeiGuid);
            base.CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName);            
        }
                
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid,string DanWeiName,string DanWeiGCNo,string DanWeiGCName)
        {
            DataTable dtError = BeginInsert(tableName, fieldList);
            // Both sides are queried fresh for this unit project (and, for the bidder, this
            // bidder) on every call.
            Dictionary<string, PingBiao_ZB_MeasureItem_Main> dicZB = new PingBiao_ZB_MeasureItem_Main(this).GetItems(BiaoDuanGuid,DanWeiGCNo);
            Dictionary<string, PingBiao_TB_Csxm1Mx> dicTB = new PingBiao_TB_Csxm1Mx(this).GetItems(BiaoDuanGuid, DanWeiGCNo,DanWeiGuid);            
            //缺项目
            if (QingBiaoCfgTD.QueCsxm1)
            {
                // A tender item with no bidder row becomes a missing-item error. Its amount comes
                // from GetTiaoZhengJE with type "801", and the tender name goes in as
                // RightContent.
                foreach (KeyValuePair<string, PingBiao_ZB_MeasureItem_Main> key in dicZB)
                {
                    if (!dicTB.ContainsKey(key.Key))
                    {
                        InsertError_Csxm1Item(ref dtError, BiaoDuanGuid, key.Value.DanWeiGcNO, key.Value.DanWeiGCName, DanWeiGuid,
                            DanWeiName, key.Value.Xh, key.Value.Mc, "", key.Value.Mc, 1, GetTiaoZhengJE(key.Value.Xh, DanWeiGCNo, DanWeiGuid, "801", "8"), "801", "措施项目一", "8", 0);
                    }
                }
            }
            //对比错误
            if (QingBiaoCfgTD.Csxm1MCError)
            {
                foreach (KeyValuePair<string, PingBiao_TB_Csxm1Mx> key in dicTB)
                {
                    // Only bidder rows whose key also exists in the tender are compared; extra
                    // bidder rows raise nothing here.
                    if (dicZB.ContainsKey(key.Key))
                    {
                        string XH = key.Value.Xh;
                        string Mc = key.Value.Mc;
                        string ErrorDes = "";
                        string ErrorConen = "";
                        string RightContnet = "";
                        // The names are compared after FormatSpecialStr on both sides; a mismatch
                        // puts the code "1," into ErrorDes.
                        if (ComFunction.FormatSpecialStr(Mc) != ComFunction.FormatSpecialStr(dicZB[key.Key].Mc))
                        {
                            ErrorDes += "1,";
                            RightContnet += "正确措施项目名称：" + dicZB[key.Key].Mc + "~";
                            ErrorConen += "错误措施项目名称：" + Mc + "~";
                        }
                        if (ErrorDes != "")
                        {
                            // The result of ComFunction.GetErrorType on the code string is split
                            // on '~': part 0 becomes ErrorType and part 1 is converted to the
                            // error count, so that result must hold both parts with an integer
                            // second part.
                            InsertError_Csxm1Item(ref dtError, BiaoDuanGuid, key.Value.DANWEIGCNO, key.Value.DanWeiGCName, DanWeiGuid,
                               DanWeiName, XH, Mc, ErrorConen, RightContnet, Convert.ToInt32(ComFunction.GetErrorType(ErrorDes).Split('~')[1]), 0,
                               "100", "措施项目一", ComFunction.GetErrorType(ErrorDes).Split('~')[0], key.Value.Row_ID);
                        }
                    }
                }
            }
            //重复
            if (QingBiaoCfgTD.Csxm1CFError)
            {
                foreach (PingBiao_TB_Csxm1Mx key in dicTB.Values)
                {
                    // Duplicates are taken from the Isduplicate flag on each loaded bidder row,
                    // and each is reported with its own unit project and bidder fields.
                    if (key.Isduplicate)
                    {
                        InsertError_Csxm1Item(ref dtError, BiaoDuanGuid, key.DANWEIGCNO, key.DanWeiGCName, key.DanWeiGuid,
                        key.DanWeiName, key.Xh, key.Mc, "", "", 1, 0, "100", "措施项目一", "19", key.Row_ID);
                    }
                }
            }
            // All rows collected for this unit project are saved in one bulk copy, with 500 as the
            // batch argument.
            ExecDBSaveTable_SqlBulkCopy(dtError, tableName, 500, fieldList);

        }
        /// <summary>
        /// Works out the adjustment amount for a finding by its TiaoZhengType. "801" returns the
        /// largest je of any bidder's row with this XH in the section and unit project, "901"
        /// returns the negated je of this bidder's row, and every other type returns 0.
        /// </summary>
        protected virtual decimal GetTiaoZhengJE(string XH, string DanWeiGCNo, string DanWeiGuid,string TiaoZhengType,string ErrorType)
        {
            decimal s=0;
            if (TiaoZhengType == "801")//合价金额
            {
                // max() spans all bidders for this item. For example, rows with je 800 and 1250
                // give "1250", so 1250 is returned, and an empty result leaves 0.
                string s1 = ExecuteToString("select max(je) from PingBiao_TB_Csxm1Mx where xh='" + SqlValue(XH) + "' and BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");                
                if (s1 != "")
                {
                    s = Convert.ToDecimal(s1);
                }
                return s;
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
                // Filters on the bidder as well, and the value is negated before it is returned: a
                // je of 300 gives -300.
                string s1 = ExecuteToString("select je from PingBiao_TB_Csxm1Mx where xh='" + SqlValue(XH) + "' and BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "' and DanWeiGuid='" + SqlValue(DanWeiGuid) + "'"); 
                if (s1 != "")
                {
                    s = Convert.ToDecimal(s1);
                }
                return -s;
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
        /// Doubles each single quote before a value is placed between quotes in SQL text, so a
        /// value of O'Neil becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
      
        #region "数据修正、添加错误数据"        
        /// <summary>
        /// 添加措施项目错误信息
        /// </summary>
        /// <param name="dtError">错误数据</param>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGCNo">单位工程编号</param>
        /// <param name="DanWeiGCName">单位工程名称</param>
        /// <param name="DanWeiGuid">单位GUID</param>
        /// <param name="DanWeiName">单位名称</param>
        /// <param name="XH">序号</param>
        /// <param name="MeasureItemName">措施项目名称</param>
        /// <param name="ErrorContent">投标内容</param>
        /// <param name="RightContent">正确内容</param>
        /// <param name="ErrorNum">错误条数</param>
        /// <param name="TiaoZhengTotal">涉及金额</param>
        /// <param name="TiaoZhengType">错误类型</param>
        /// <param name="ErrorDescription">错误描述</param>
        /// <param name="ErrorType">问题类型</param>
        protected void InsertError_Csxm1Item(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName,
           string DanWeiGuid, string DanWeiName, string XH, string MeasureItemName, string ErrorContent, string RightContent,
           Int32 ErrorNum, decimal TiaoZhengTotal, string TiaoZhengType, string ErrorDescription, string ErrorType, int RowID_QingDanItem)
        {
            // Values follow fieldList order. Here ISTiaoZheng "0" comes before TiaoZhengType,
            // unlike the other-item table, and RowID_QingDanItem is stored as the last column.
            object[] objParam = {Guid.NewGuid().ToString(),BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,XH,MeasureItemName,ErrorContent,
            RightContent,ErrorNum,TiaoZhengTotal,"0",TiaoZhengType,"",ErrorDescription,ErrorType,RowID_QingDanItem};
            dtError.Rows.Add(objParam);
        }
        #endregion
        #region "重置报错数据"
        /// <summary>
        /// Removes all measure-check rows for the current section; it relies on Init having set
        /// tableName.
        /// </summary>
        public void PingBiao_MeasureItemAccordCheck_Reset()
        {
            ExecuteNonQuery("delete from " + tableName + " where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'");
        }

        /// <summary>
        /// Runs the same delete as PingBiao_MeasureItemAccordCheck_Reset, as this class's reset
        /// through the base class.
        /// </summary>
        public override void QingBiao_Reset()
        {
            ExecuteNonQuery("delete from " + tableName + " where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'");
        }
        #endregion

    }
}
