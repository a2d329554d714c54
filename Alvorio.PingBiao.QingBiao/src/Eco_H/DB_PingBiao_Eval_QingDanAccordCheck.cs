/*
 * Checks each passed tenderer's parameter data against the tender-side parameter data, one unit
 * project number at a time, and writes every discrepancy to PingBiao_Eval_QingDanAccordCheck.
 * CheckItem clears earlier results for the section, loads the tender-side data into lstZBs, and
 * calls QingDan_ValidCheck for every pair of passed tenderer and unit project number. That method
 * reports tender-side items the tenderer left out, and items whose values differ. Result rows are
 * buffered in a DataSet that BeginInsert creates and InsertError fills. CommonData writes them out
 * every 100 rows, and EndInsert writes the rest and disposes the buffer, so BeginInsert must run
 * before any InsertError.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient; 
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Alvorio.PingBiao.QingBiao.Eco_H
{

    public class DB_PingBiao_Eval_QingDanAccordCheck : QingBiaoBase
    {
        /// <summary>
        /// Keyed by unit project number, then by item key. CheckItem fills it and
        /// QingDan_ValidCheck reads it, so QingDan_ValidCheck only works after this field has been
        /// assigned.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_QdCSData>> lstZBs;
        #region [执行算法]
        /// <summary>
        /// 对清单开始执行核查
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        public override void CheckItem(string BiaoDuanGuid)
        {
            // Must come first, because InsertError adds rows to the DataSet that BeginInsert
            // creates.
            BeginInsert();

            // Deleting the section's old results first makes a rerun replace them instead of
            // duplicating them.
            ExecuteNonQuery("delete from PingBiao_Eval_QingDanAccordCheck where BiaoDuanGuid='" + QuoteSql(BiaoDuanGuid) + "'");
            lstZBs = new Entity.PingBiao_ZB_QdCSData(this).GetItems(BiaoDuanGuid);



            System.Data.DataView dvTenderDate = SelectPassRecord(BiaoDuanGuid);
            // The unit project numbers are taken from the tender-side table only, so a unit
            // project that exists only in a tenderer's data is never visited.
            System.Data.DataView dvDanWeiGC = ExecuteDataView(string.Format("SELECT DISTINCT (DanWeiGcNo)  FROM PingBiao_ZB_QdCSData where BiaoDuanGuid='{0}'", QuoteSql(BiaoDuanGuid)));


            for (int i = 0; i < dvTenderDate.Count; i++)
            {
                // Loaded once per tenderer and reused for every unit project in the inner loop.
                System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_QdCSData>> lstTBs = new Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_QdCSData(this).GetItems(BiaoDuanGuid, dvTenderDate[i]["DanWeiGuid"].ToString());
                for (int j = 0; j < dvDanWeiGC.Count; j++)
                {
                    // If the tenderer has no data for this unit project, the dictionary stays
                    // empty. Every tender-side item is then reported as missing, and the value
                    // comparison finds nothing.
                    System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_QdCSData> lstPB = new System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_QdCSData>();
                    if (lstTBs.ContainsKey(dvDanWeiGC[j]["DanWeiGCNo"].ToString()))
                        lstPB = lstTBs[dvDanWeiGC[j]["DanWeiGCNo"].ToString()];
                    QingDan_ValidCheck(BiaoDuanGuid, dvDanWeiGC[j]["DanWeiGCNo"].ToString(), dvTenderDate[i]["DanWeiGuid"].ToString(), dvTenderDate[i]["DanWeiName"].ToString(), lstPB);
                }
            }

            // Writes out the last batch of fewer than 100 rows, then releases the adapter and the
            // DataSet.
            EndInsert();
        }


        public void QingDan_ValidCheck(string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGuid, string DanWeiName
                                  , System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_QdCSData> lstPB
                                  )
        {

            System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_QdCSData> lstZB = null;
            // If the unit project has no tender-side items, the empty dictionary means no
            // missing-item rows are written for it.
            if (this.lstZBs.ContainsKey(DanWeiGCNo))
            {
                lstZB = this.lstZBs[DanWeiGCNo];
            }
            else
            {
                lstZB = new System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_QdCSData>();
            }

            //漏项
            string TB_CSData;


            // Each missing item is recorded with ErrorNum 1, adjustment total 0, adjustment type
            // "100" and error type "8". Both content fields are left empty, since the tenderer has
            // no value to show.
            foreach (System.Collections.Generic.KeyValuePair<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_QdCSData> item in lstZB)
            {
                if (!lstPB.ContainsKey(item.Key))
                {
                    InsertError(BiaoDuanGuid, DanWeiGCNo, item.Value.DanWeiGcName, DanWeiGuid, DanWeiName
                            , Convert.ToString(item.Value.CanShuNumber), item.Value.CanShuName
                            , "", "", 1, 0, "100", "8", item.Value.Row_ID);
                }
            }



            // Items that appear only in the tenderer's data are not reported. Only keys present on
            // both sides whose values differ produce a row.
            foreach (System.Collections.Generic.KeyValuePair<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_QdCSData> item in lstPB)
            {
                string ErrorTypeStr = "";
                string ErrorStrZB = "";
                string ErrorStrTB_Right = "";


                TB_CSData = item.Value.CanShuData.ToString();
                // The values are compared as strings, so numbers that are equal but written
                // differently, such as "1.0" and "1", count as a mismatch.
                if (lstZB.ContainsKey(item.Key) && TB_CSData != lstZB[item.Key].CanShuData.ToString())
                {
                    // Codes are collected with a trailing comma, for example "4,".
                    // ComFunction.GetErrorType turns this into a '~'-separated string: part 1
                    // becomes ErrorNum and part 0 becomes the error type.
                    ErrorTypeStr += "4,";
                    ErrorStrZB = ErrorStrZB + "正确参数值：" + lstZB[item.Key].CanShuData.ToString() + "~";
                    ErrorStrTB_Right += "错误参数值：" + TB_CSData + "~";
                }


                // A row is written only when at least one code was collected.
                if (ErrorTypeStr != "")
                {
                    InsertError(BiaoDuanGuid, DanWeiGCNo, item.Value.DanWeiGcName, DanWeiGuid, DanWeiName
                           , Convert.ToString(item.Value.CanShuNumber), item.Value.CanShuName, ErrorStrTB_Right, ErrorStrZB
                           , Convert.ToInt32(ComFunction.GetErrorType(ErrorTypeStr).Split('~')[1])
                           , 0
                           , "100", ComFunction.GetErrorType(ErrorTypeStr).Split('~')[0], item.Value.Row_ID);
                }
            }
        }

        /// <summary>
        /// 重置清单符合性检查
        /// </summary>
        public void PingBiao_QingDanItemAccordCheck_Reset(string BiaoDuanGuid)
        {
            // Resetting clears the results, deletes the rows marked DuoQueX=1, and copies the
            // original values back into the _OK columns of rows flagged IS_Accord_TZ=1.
            ExecuteNonQuery("delete from PingBiao_Eval_QingDanAccordCheck where BiaoDuanGuid='" + QuoteSql(BiaoDuanGuid) + "'");
            ExecuteNonQuery("delete from PingBiao_TB_QingDanItem where BiaoDuanGuid='" + QuoteSql(BiaoDuanGuid) + "' and DuoQueX=1");
            ExecuteNonQuery("Update PingBiao_TB_QingDanItem set QingDanName_OK=QingDanName,"
                                                            + "\tXiangMuTZ_OK =XiangMuTZ,"
                                                            + "Unit_OK =Unit, "
                                                            + "Quantity_OK =Quantity,"
                                                            + "ZongHeUnitPrice_OK =ZongHeUnitPrice ,"
                                                            + "ZongHeTotalPrice_OK = ZongHeTotalPrice,"
                                                            + "DuoQueX =0 "
                                                            + "Where IS_Accord_TZ=1 and BiaoDuanGuid='" + QuoteSql(BiaoDuanGuid) + "'");
        }

        private static string QuoteSql(string value)
        {
            // Doubles single quotes so the value can sit inside the quoted SQL literals above. A
            // null value becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }


        private SqlDataAdapter sd = null;
        private DataSet dataset = null;
        /// <summary>
        /// The condition 1=2 returns no rows but still gives the schema. FillSchema builds the
        /// table from it, and SqlCommandBuilder derives the INSERT command from the same column
        /// list.
        /// </summary>
        public void BeginInsert()
        {
            //字段顺序与 InsertError 中的 rowValues 一致
            sd = new SqlDataAdapter("select RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QingDanNO,QingDanName,ErrorContent,RightContent,ErrorNum,TiaoZhengTotal,ISTiaoZheng,TiaoZhengType,TiaoZhengRemark,ErrorType,RowID_QingDanItem from PingBiao_Eval_QingDanAccordCheck where 1=2"
                , System.Configuration.ConfigurationManager.ConnectionStrings["AlvorioMis_ConnectionString"].ConnectionString);
            sd.InsertCommand = new SqlCommandBuilder(sd).GetInsertCommand();
            dataset = new DataSet();
            sd.FillSchema(dataset, SchemaType.Source);
        }

        /// <summary>
        /// Opens a fresh connection for each flush and attaches it to both commands. Update inserts
        /// the added rows, and Clear empties the table so the next batch counts from zero.
        /// </summary>
        public void CommonData()
        {
            using (SqlConnection sqlConnection = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["AlvorioMis_ConnectionString"].ConnectionString))
            {
                sqlConnection.Open();
                sd.SelectCommand.Connection = sqlConnection;
                sd.InsertCommand.Connection = sqlConnection;
                sd.Update(dataset.Tables[0]);
                dataset.Tables[0].Clear();
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// After this, sd and dataset are disposed, so BeginInsert has to be called again before
        /// any further InsertError.
        /// </summary>
        public void EndInsert()
        {
            CommonData();
            sd.Dispose();
            dataset.Dispose();
        }

        /// <summary>
        /// The values are added by position, so their order must match the select list in
        /// BeginInsert. ISTiaoZheng is always "1" and TiaoZhengRemark is always empty.
        /// </summary>
        public void InsertError(string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName
                               , string QingDanNo, string QingDanName, string ErrorContent, string RightContent, Int32 ErrorNum, decimal TiaoZhengTotal
                               , string TiaoZhengType, string ErrorType, int RowID_QingDanItem
                               )
        {
            // 添加缺陷行
            object[] rowValues = { System.Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName
                                 , QingDanNo, QingDanName, ErrorContent, RightContent, ErrorNum, TiaoZhengTotal, "1"
                                 , TiaoZhengType, "", ErrorType, RowID_QingDanItem };

            dataset.Tables[0].Rows.Add(rowValues);
            // Buffered rows are written every 100 rows, which keeps memory bounded on large
            // sections.
            if (dataset.Tables[0].Rows.Count >= 100)
                CommonData();
        }

        /// <summary>
        /// Computes an adjustment amount from the unit price, preferring the tenderer's price and
        /// falling back to the tender-side price. For example, a price of 50 with tender-side
        /// quantity 3 under type "801" gives 150. Under "901" it gives the negative of price times
        /// the tenderer's quantity. Under "100" with a listed error type, price 50, tender-side
        /// quantity 10 and tenderer quantity 8 give 50 × 2 = 100. Every other case gives 0.
        /// </summary>
        private decimal GetTiaoZhengJE(string QingDanNo, string DanWeiGCNo, string DanWeiGuid, string TiaoZhengType
                                      , string ErrorType, string BiaoDuanGuid
                                      , System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_ZB_QingDanItem> lstZB
                                      , System.Collections.Generic.Dictionary<string, Alvorio.PingBiao.QingBiao.Entity.PingBiao_TB_QingDanItem> lstTB)
        {
            decimal UnitPrice = 0;
            decimal Quantity_ZB = 0;
            decimal Quantity_TB = 0;

            if (lstTB.ContainsKey(QingDanNo))
                UnitPrice = lstTB[QingDanNo].ZongHeUnitPrice;
            else if (lstZB.ContainsKey(QingDanNo))
                UnitPrice = lstZB[QingDanNo].ZongheUnitPrice;

            if (lstZB.ContainsKey(QingDanNo))
                Quantity_ZB = lstZB[QingDanNo].Quantity;

            if (lstTB.ContainsKey(QingDanNo))
                Quantity_TB = lstTB[QingDanNo].Quantity;

            if (TiaoZhengType == "801")  //漏报
            {
                return UnitPrice * Quantity_ZB;
            }

            if (TiaoZhengType == "802")  //缺量
            {
                return 0;
            }
            if (TiaoZhengType == "803")  //缺价且算数错误
            {
                return 0;
            }
            if (TiaoZhengType == "901")  //多报
            {
                return -UnitPrice * Quantity_TB;
            }
            if (TiaoZhengType == "902")  //多量
            {
                return 0;
            }
            if (TiaoZhengType == "100")  //检查错误
            {
                if (ErrorType == "1"  ||  ErrorType == "3" || ErrorType == "4" || ErrorType == "7" || ErrorType == "10" || ErrorType == "12" || ErrorType == "13" || ErrorType == "16")  //综合单价错误
                {
                    return UnitPrice * (Quantity_ZB - Quantity_TB);
                }

                return 0;
            }
            return 0;
        }

        #endregion
        public System.Data.DataView GetErrorType(string ErrorType)
        {
            System.Data.DataView dataView;
            // Convert.ToInt16 throws on non-numeric input. Codes 8 and 9 select items whose value
            // starts with that digit, and every other code selects items starting with '1'.
            switch (Convert.ToInt16(ErrorType))
            {
                case 8:
                    dataView = this.ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='8'");
                    break;
                case 9:
                    dataView = this.ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='9'");
                    break;
                default:
                    dataView = this.ExecuteDataView("select * from VIEW_CodeMain_CodeItems where codename='符合性检查_调整方式' and substring(ItemValue,1,1)='1'");
                    break;
            }
            return dataView;
        }
    }
}
