/*
 * Compares a bidder's bill items for one unit project with the tender's items, level by level, and
 * records missing, extra, mismatched and duplicated items for PingBiao_Eval_QingDanAccordCheck.
 * CheckItem loads both item sets once, then calls StartCheck with an empty parent number.
 * StartCheck handles the items under one parent and calls itself for each matched bidder item, so
 * the tree is walked through Parent_Qdbm links. Each StartCheck call builds and saves its own
 * error table, and only the root call runs the duplicate check.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco_JT
{
    /// <summary>
    /// 清单一致性检查
    /// </summary>
    public class DB_PingBiao_Eval_QingDanAccordCheck : QingBiaoBase
    {
        /// <summary>
        /// 表名
        /// </summary>
        protected string tableName = "";
        /// <summary>
        /// 字段列表
        /// </summary>
        protected string fieldList = "";

        public DB_PingBiao_Eval_QingDanAccordCheck()
        {
            tableName = "PingBiao_Eval_QingDanAccordCheck";
            // InsertError_QingDanItem fills these columns by position in this order.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QingDanNO,QingDanName,ErrorContent,RightContent,ErrorNum,ErrorType";
        }

        /// <summary>
        /// 开始检查
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        protected override void CheckItem(string BiaoDuanGuid,
            string DanWeiGuid,
            string DanWeiName,
            string DanWeiGCNo,
            string DanWeiGCName
            )
        {
            // Bidder items are filtered by DanWeiGuid, while tender items are filtered only by
            // section and unit project, so every bidder is compared with the same tender list.
            DataView dvTB = ExecuteDataView("select * from PingBiao_TB_QingDanItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");
            DataView dvZB = ExecuteDataView("select * from PingBiao_ZB_QingDanItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");

            // An empty parent number selects only items whose Parent_Qdbm is the empty string.
            StartCheck(dvZB, dvTB, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName, "");
        }

        /// <summary>
        /// 按父级清单开始检查
        /// </summary>
        /// <param name="dvZB"></param>
        /// <param name="dvTB"></param>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="ParentQingDanNo"></param>
        public void StartCheck(DataView dvZB, DataView dvTB, string BiaoDuanGuid,
           string DanWeiGuid,
           string DanWeiName, string DanWeiGCNo, string DanWeiGCName, string ParentQingDanNo)
        {
            //创建新数据表，为批量插入更新做准备
            DataTable dtNew = BeginInsert(tableName, fieldList);
            //单位工程检查
            if (QingBiaoCfgJT.QueQingDan)///漏项检查
            {
                // Missing check: each tender item under this parent needs a bidder item with the
                // same parent and number. GetErrorType returns a '~'-separated string; here and
                // below, part 1 goes to ErrorNum and part 0 to ErrorType.
                DataRow[] drArray = dvZB.Table.Select("Parent_Qdbm='" + EscapeSql(ParentQingDanNo) + "'");
                foreach (DataRow dr in drArray)
                {
                    string tmpqingdanno = dr["QingDanNO"].ToString();
                    // The filter is set right before Count is read, so any filter left on dvTB by
                    // an earlier iteration or a recursive call does not affect the result.
                    dvTB.RowFilter = " Parent_Qdbm='" + EscapeSql(ParentQingDanNo) + "' and QingDanNo='" + EscapeSql(tmpqingdanno) + "'";
                    if (dvTB.Count == 0)
                    {
                        // A missing item has an empty ErrorContent and the tender name in
                        // RightContent, and its children are not visited.
                        InsertError_QingDanItem(ref dtNew, BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, tmpqingdanno, dr["QingDanName"].ToString(), "",
                            dr["QingDanName"].ToString(), ComFunction.GetErrorType("801").Split(new char[] { '~' })[1], ComFunction.GetErrorType("801").Split(new char[] { '~' })[0]);
                  }
                }
            }

            //本级的投标清单（漏项检查与下级的递归都会改动 dvTB 的筛选）
            DataRow[] drTB = dvTB.Table.Select("Parent_Qdbm='" + EscapeSql(ParentQingDanNo) + "'");
            for (int i = 0; i < drTB.Length; i++)
            {
                string tmpqingdanno = drTB[i]["QingDanNO"].ToString();
                string tmpqingdanmc = drTB[i]["QingDanName"].ToString();
                string tmpqingdandw = drTB[i]["Unit"].ToString();
                string tmpqingdansl = ComFunction.GetQuantity(drTB[i]["Quantity"].ToString());
                string strError = "";
                string erroNeirong = "";
                string ZhengquNeirong = "";

                #region 多项检查
                // The tender counterpart must have the same parent and number; if several rows
                // match, only the first is compared.
                DataRow[] drZB = dvZB.Table.Select("Parent_Qdbm='" + EscapeSql(ParentQingDanNo) + "' and QingDanNo='" + EscapeSql(tmpqingdanno) + "'");

                // An extra item is reported only when DuoQingDan is set, takes its unit project
                // fields from its own row, and its children are not walked.
                if (drZB.Length == 0)
                {
                    //多清单检查
                    if (QingBiaoCfg.DuoQingDan)
                    {
                        InsertError_QingDanItem(ref dtNew, BiaoDuanGuid, drTB[i]["DanWeiGCNO"].ToString(), drTB[i]["DanWeiGCName"].ToString(), DanWeiGuid, DanWeiName, tmpqingdanno, tmpqingdanmc, tmpqingdanmc,
                            "",
                            ComFunction.GetErrorType("901").Split(new char[] { '~' })[1], ComFunction.GetErrorType("901").Split(new char[] { '~' })[0]);
                    }
                }
                //匹配到清单
                else
                {
                    // Name and unit are compared after FormatSpecialStr, and quantity after
                    // GetQuantity. Each mismatch appends its code and a text ending in '~'.
                    // Example: a different name and quantity give strError "1,4,", which yields
                    // one error type and one row holding both texts.
                    if (ComFunction.FormatSpecialStr(tmpqingdanmc) != ComFunction.FormatSpecialStr(drZB[0]["QingDanName"].ToString()))
                    {
                        strError += "1,";
                        ZhengquNeirong += "清单项目名称：" + drZB[0]["QingDanName"] + "~";
                        erroNeirong += "清单项目名称：" + tmpqingdanmc + "~";
                    }
                    if (ComFunction.FormatSpecialStr(tmpqingdandw) != ComFunction.FormatSpecialStr(drZB[0]["Unit"].ToString()))
                    {
                        strError += "3,";
                        ZhengquNeirong += "清单单位：" + drZB[0]["Unit"].ToString() + "~";
                        erroNeirong += "清单单位：" + tmpqingdandw + "~";
                    }
                    if (tmpqingdansl != ComFunction.GetQuantity(drZB[0]["Quantity"].ToString()))
                    {
                        strError += "4,";
                        ZhengquNeirong += "清单数量：" + ComFunction.GetQuantity(drZB[0]["Quantity"].ToString()) + "~";
                        erroNeirong += "清单数量：" + tmpqingdansl + "~";
                    }
                    if (strError != "")
                    {
                        InsertError_QingDanItem(ref dtNew, BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, tmpqingdanno, tmpqingdanmc, erroNeirong, ZhengquNeirong,
                            ComFunction.GetErrorType(strError).Split(new char[] { '~' })[1], ComFunction.GetErrorType(strError).Split(new char[] { '~' })[0]);
                    }
                    // Every matched item recurses, even one with mismatches, so its children are
                    // checked against the tender children listed under the same number.
                    StartCheck(dvZB, dvTB, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName, drTB[i]["QingDanNo"].ToString());
                }
                #endregion
            }

            //重复清单项检查，如果招标和投标重复项不参与检查则不需要特殊处理
            if (QingBiaoCfgJT.QingDanCFError && ParentQingDanNo == "")
            {
                //查询当前单位工程内重复项
                PingBiao_TB_QingDanItem qdtb = new PingBiao_TB_QingDanItem(this);
                // The duplicate check loads the bidder items through the entity class, separately
                // from dvTB, and reports each item from GetRepeatQD with code "100".
                qdtb.GetItems(BiaoDuanGuid, DanWeiGCNo, DanWeiGuid);
                var repeatQDS = qdtb.GetRepeatQD();
                
                foreach (PingBiao_TB_QingDanItem item in repeatQDS)
                 {
                        InsertError_QingDanItem(ref dtNew, BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, item.QingDanNO, item.QingDanName,
                           item.QingDanName,
                           "",
                            ComFunction.GetErrorType("100").Split(new char[] { '~' })[1], ComFunction.GetErrorType("100").Split(new char[] { '~' })[0]
                        );
                 }
            }

            //保存
            ExecDBSaveTable_SqlBulkCopy(dtNew, tableName, 500, fieldList);
        }

        /// <summary>
        /// 插入清单错误检查
        /// </summary>
        /// <param name="dtError"></param>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGCNo"></param>
        /// <param name="DanWeiGCName"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="QingDanNO"></param>
        /// <param name="QingDanName"></param>
        /// <param name="ErrorContent"></param>
        /// <param name="RightContent"></param>
        /// <param name="ErrorNum"></param>
        /// <param name="ErrorType"></param>
        protected void InsertError_QingDanItem(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName,
            string DanWeiGuid, string DanWeiName, string QingDanNO, string QingDanName, string ErrorContent, string RightContent,
            string ErrorNum, string ErrorType)
        {
            // DanWeiGCNo and DanWeiGCName come before DanWeiGuid and DanWeiName, following this
            // method's parameter order and fieldList.
            Object[] objs ={System.Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName,
                               QingDanNO, QingDanName, ErrorContent, RightContent, ErrorNum, ErrorType};
            dtError.Rows.Add(objs);
        }
        /// <summary>
        /// QingBiao_Reset 
        /// 清标重置
        /// </summary>
        /// <returns></returns>
        public override void QingBiao_Reset()
        {
            // This removes the results of all bidders for the section held in the member.
            ExecuteNonQuery("delete from PingBiao_Eval_QingDanAccordCheck where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'");
        }

        /// <summary>
        /// 转义单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Each single quote is doubled; null is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
