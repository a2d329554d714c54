/*
 * Checks the arithmetic of a bid's priced bill data and records every mismatch it finds. For one
 * unit project it compares sums or products from detail tables with the totals stored beside them.
 * The five-argument CheckItem creates an in-memory error table with BeginInsert and then runs
 * MathCheck1 to MathCheck5 and MathCheckTBInfo in that order. Each check adds rows to that table
 * through InsertError_MathError, and the whole table is then written to PingBiao_Eval_MathErrors
 * in one batch. IsPriceError decides what counts as a mismatch. The two bidder-level checks keep a
 * list of the DanWeiGuid values they have already done, so they run once per bidder for as long as
 * the object lives.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Collections.ObjectModel;



namespace Alvorio.PingBiao.QingBiao.CynoVio
{
    /// <summary>
    /// 数据层类
    /// </summary>
    public class DB_PingBiao_Eval_MathErrors : QingBiaoBase
    {
        /// <summary>
        /// Holds the error rows for one call of the five-argument CheckItem. A new table from
        /// BeginInsert replaces it at the start of every call, so the duplicate lookups in
        /// MathCheck5 and MathCheckTBInfo see only rows added during the current call.
        /// </summary>
        protected System.Data.DataTable MethErrorItem;
       
        protected string tableName = "";
        /// <summary>
        /// The column order here must match the order of the values array in InsertError_MathError,
        /// because rows are added by position. The same list is passed to BeginInsert and to the
        /// bulk save.
        /// </summary>
        protected string fieldList = "";
        /// <summary>
        /// Holds the DanWeiGuid values that MathCheck5 has already handled. Nothing in this class
        /// clears it, so a bidder is checked at most once per instance, even across calls for
        /// several unit projects.
        /// </summary>
        protected Collection<string> ischecked = new Collection<string>();
        /// <summary>
        /// Does the same job as ischecked, but for MathCheckTBInfo. It is kept separate so that
        /// each of the two bidder-level checks tracks its own progress.
        /// </summary>
        private Collection<string> ischeckedTBInfo = new Collection<string>();
       
        public DB_PingBiao_Eval_MathErrors()
        {
            tableName = "PingBiao_Eval_MathErrors";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGuid,DanWeiName,DanWeiGCName,DanWeiGCNO,Formula,TSXX,ErrorDW,TotalPrice,CalTotalPrice,ISTiaoZheng,ErrorType,TiaoZhengPrice,Name,Unit,Quantity,UnitPrice,LaborUnitPrice,MaterialUnitPrice,MachineUnitPrice,OverheadUnitPrice,Profit";       
        }

        /// <summary>
        /// Passes straight to the base implementation, with nothing added here.
        /// </summary>
        public override  void CheckItem(string BiaoDuanGuid)
        {
            base.CheckItem(BiaoDuanGuid);
            
        } public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            base.CheckItem(BiaoDuanGuid, DanWeiGuid,   DanWeiName);        
        }
     
        
        /// <summary>
        /// The order of steps matters. The table must exist before any check adds a row, and the
        /// save must come last so it includes the rows from all six checks. MathCheck5 and
        /// MathCheckTBInfo also search the table that the earlier checks filled.
        /// </summary>
        protected override  void CheckItem(string BiaoDuanGuid,string DanWeiGuid,string DanWeiName,string DanWeiGCNo,string DanWeiGCName)
        {
            
            MethErrorItem = BeginInsert(tableName, fieldList);
            MathCheck1(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            MathCheck2(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            MathCheck3(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            MathCheck4(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            MathCheck5(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNo, DanWeiGCName);
            MathCheckTBInfo(BiaoDuanGuid, DanWeiGuid, DanWeiName,  DanWeiGCNo,  DanWeiGCName);
            
            // Writes every row collected in this call to tableName in a single save, with 500 and
            // the field list passed as arguments. If no check found a mismatch, the table handed
            // over is empty.
            ExecDBSaveTable_SqlBulkCopy(MethErrorItem, tableName, 500, fieldList);            
            
        }
        /// <summary>
        /// 要素检查1
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGuid">单位GUID</param>
        /// <param name="DanWeiName">单位名称</param>
        /// <param name="DanWeiGCNo">单位工程编号</param>
        /// <param name="DanWeiGCName">单位工程名称</param>
        protected virtual void MathCheck1(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // The cost-summary query below is run once and reused by several branches.
            // GetDataViewValue picks a row out of it with the row filter taken from configuration.
            // Every branch sets both price and TotalPrice before it compares them, so no value
            // carries over from an earlier branch.
            DataView dv = new DataView();
            decimal price = 0;
            decimal TotalPrice = 0;

            dv = ExecuteDataView(@"select fyxlb,sum(je_OK) as totalPrice,sum(zgj_OK) as zjg from PingBiao_TB_FywjMx 
                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"' 
                                     group by fyxlb"); //各项费用
            //清单合计
            if (this.QingBiaoCfgTL.JscwXMQDHJError)
            {

                price = ToDecimal(ExecuteToString(@" select sum(ZongHeTotalPrice_OK) as sumPrice from PingBiao_TB_QingDanItem 
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"' "), 0);
                //各项费用中的清单合计金额
                TotalPrice = ToDecimal(GetDataViewValue(dv, JscwXMQDHJErrorConfig, "totalPrice"), 0);
                // Here price is the sum of the list items and TotalPrice is the amount in the cost
                // summary. A missing or NULL sum becomes 0 through ToDecimal, so an empty detail
                // table against a non-zero summary is still compared. If price is 10,250.00 and
                // TotalPrice is 10,200.00, the adjustment written is 50.00.
                if (IsPriceError(price, TotalPrice))
                {
                    // The arguments are the stated total (TotalPrice), the calculated total
                    // (price), the flag "1", an error-type code and the difference calculated
                    // minus stated. The five unit-price fields are passed as zero because this is
                    // a total-level check.
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价",
                        "专业为：" + DanWeiGCName + "的清单费用总价", "分部分项工程量清单计价表", TotalPrice, price, "1", "4", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
            //措施项目清单合计
            if (this.QingBiaoCfgTL.JscwCSXMQDJJHJError)
            {
                // The measure total is built from two sources. The first adds the je_OK column of
                // the first measure table, filtered by a configured suffix. The second adds the
                // priced measure items, counting only rows whose quantity_ok is greater than zero.
                decimal price1 = ToDecimal(ExecuteToString(@"select sum(je_OK) as SumTotalPriceCS1 from PingBiao_TB_Csxm1Mx where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + this.JscwCSXMQDJJHJErrorConfig1), 0);
                decimal price2 = ToDecimal(ExecuteToString(@"select sum(ZongHeTotalPrice_OK) as SumTotalPriceCS2 from PingBiao_TB_MeasureItem where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'  and quantity_ok is not null and quantity_ok>0"), 0);
                price = price1 + price2;

                // The same grouped cost summary is used, but with a different configured row
                // filter than the list total, so a different summary row supplies the comparison
                // figure.
                TotalPrice = ToDecimal(GetDataViewValue(dv, JscwCSXMQDJJHJErrorConfig2, "totalPrice") , 0);
                if (IsPriceError(price, TotalPrice))
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价",
                        "专业为：" + DanWeiGCName + "的措施项目清单费用总价", "措施项目清单计价表", TotalPrice, price, "1", "5", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
            //其他项目清单合计
            if (this.QingBiaoCfgTL.JscwQTXMHJError)
            {
                // Unlike the two branches above, both sides of this branch can be narrowed by
                // configured SQL suffixes. The detail side is appended here and the summary side
                // is applied as a DataView row filter.
                price = ToDecimal(ExecuteToString(@"select sum(TotalPrice_OK) as SumTotalPrice from PingBiao_TB_OtherItem 
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwQTXMHJErrorConfig1), 0);
                
                TotalPrice = ToDecimal(GetDataViewValue(dv, JscwQTXMHJErrorConfig2, "totalPrice") , 0);

                if (IsPriceError(price, TotalPrice))
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价",
               "专业为：" + DanWeiGCName + "的其他项目费用总价", "其他项目清单计价表", TotalPrice, price, "1", "5", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
            //计日工项目人工合计
            if (this.QingBiaoCfgTL.JscwJRGRGError)
            {
                // The labour, material and machine branches run the same two queries on the
                // day-work detail and header tables. They differ only in the configured suffixes,
                // which decide which rows each side adds up.
                price = ToDecimal(ExecuteToString(@"select sum(zhhj_OK) as SumTotalPrice from PingBiao_TB_JiRiGmx 
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwJRGRGErrorConfig1), 0);
                
                TotalPrice = ToDecimal(ExecuteToString(@"select sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT 
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwJRGRGErrorConfig2), 0);

                if (IsPriceError(price, TotalPrice))
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价",
               "专业为：" + DanWeiGCName + "的计日工项目人工小计", "计日工项目人工小计", TotalPrice, price, "1", "11", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
            //计日工项目材料合计
            if (this.QingBiaoCfgTL.JscwJRGCLError)
            {
                // This branch runs the same query shape as the labour branch, with the material
                // suffixes appended.
                price = ToDecimal(ExecuteToString(@"select sum(zhhj_OK) as SumTotalPrice from PingBiao_TB_JiRiGmx 
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwJRGCLErrorConfig1), 0);

                TotalPrice = ToDecimal(ExecuteToString(@"select sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT 
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwJRGCLErrorConfig2), 0);
                if (IsPriceError(price, TotalPrice))
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价",
               "专业为：" + DanWeiGCName + "的计日工项目材料小计", "计日工项目材料小计", TotalPrice, price, "1", "12", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
            //计日工项目机械合计
            if (this.QingBiaoCfgTL.JscwJRGJXError)
            {
                // This branch runs the same query shape again, with the machine suffixes appended.
                price = ToDecimal(ExecuteToString(@"select sum(zhhj_OK) as SumTotalPrice from PingBiao_TB_JiRiGmx 
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwJRGJXErrorConfig1), 0);

                TotalPrice = ToDecimal(ExecuteToString(@"select sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT 
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwJRGJXErrorConfig2), 0);
                if (IsPriceError(price, TotalPrice))
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价",
               "专业为：" + DanWeiGCName + "的计日工项目机械小计", "计日工项目机械小计", TotalPrice, price, "1", "13", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
            //计日工项目费用总价
            if (this.QingBiaoCfgTL.JscwJRGXMFYZJError)
            {
                // This branch checks day work against its entry in the other-items list. The
                // day-work header total is the calculated side.
                price = ToDecimal(ExecuteToString(@" select sum(je_OK) as SumTotalPrice from PingBiao_TB_JiRiGBT  
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwJRGXMFYZJErrorConfig1), 0);
                
                // This reads TotalPrice_OK directly instead of summing it. The configured suffix
                // decides which other-item row supplies the value, and no match yields 0.
                TotalPrice = ToDecimal(ExecuteToString(@" select TotalPrice_OK as totalPrice from PingBiao_TB_OtherItem  
                                                       where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwJRGXMFYZJErrorConfig2), 0);
                if (IsPriceError(price, TotalPrice))
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价",
               "专业为：" + DanWeiGCName + "的计日工项目费用总价", "计日工项目清单计价表", TotalPrice, price, "1", "14", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
            //总承包服务费项目清单费用总价
            if (this.QingBiaoCfgTL.JscwZCBFUFXMQDJJBError)
            {
                // The detail side of the general-contractor service fee has no configured suffix,
                // so it adds up every detail row of the unit project.
                price = ToDecimal(ExecuteToString(@"select sum(je_OK) as SumTotalPrice from PingBiao_TB_ZongChengBFWFMX 
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'"), 0);
                
                // As in the day-work branch, a single TotalPrice_OK value is read rather than a
                // sum, and the configured filter selects the row.
                TotalPrice = ToDecimal(ExecuteToString(@"select TotalPrice_OK as totalPrice from PingBiao_TB_OtherItem 
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwZCBFUFXMQDJJBErrorConfig), 0);
                if (IsPriceError(price, TotalPrice))
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价",
               "专业为：" + DanWeiGCName + "的总承包服务费项目费用总价", "总承包服务费项目清单计价表", TotalPrice, price, "1", "15", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
            //清单暂估价
            if (this.QingBiaoCfgTL.JscwQdzgjError)
            {
                // This adds up the provisional-price column of the list items.
                price = ToDecimal(ExecuteToString(@" select sum(zgj_OK) as SumTotalPrice from PingBiao_TB_QingDanItem  
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'"), 0);
                
                // This reuses the list-total row filter but reads the zjg column, which holds the
                // summed zgj_OK for the matching fee category.
                TotalPrice = ToDecimal(GetDataViewValue(dv, JscwXMQDHJErrorConfig, "zjg"), 0);
                
                if (IsPriceError(price, TotalPrice))
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价",
               "专业为：" + DanWeiGCName + "的清单暂估价合计", "清单暂估价合计", TotalPrice, price, "1", "16", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
            //措施项目清单暂估价
            if (this.QingBiaoCfgTL.JscwCszgjError)
            {
                // This mirrors the list provisional-price branch, but for measure items. It uses
                // the measure row filter on the shared summary view.
                price = ToDecimal(ExecuteToString(@" select sum(zgj_OK) as SumTotalPrice from PingBiao_TB_MeasureItem  
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'"), 0);
                
                TotalPrice = ToDecimal(GetDataViewValue(dv, JscwCSXMQDJJHJErrorConfig2, "zjg"), 0);
                if (IsPriceError(price, TotalPrice))
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价",
               "专业为：" + DanWeiGCName + "的措施暂估价合计", "措施暂估价合计", TotalPrice, price, "1", "16", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }

        }
        
        /// <summary>
        /// 要素检查2
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGuid">单位GUID</param>
        /// <param name="DanWeiName">单位名称</param>
        /// <param name="DanWeiGCNo">单位工程编号</param>
        /// <param name="DanWeiGCName">单位工程名称</param>
        protected virtual void MathCheck2(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            //单位工程各项合计
            if (this.QingBiaoCfgTL.JscwDwgczj)
            {
                decimal price = 0;
                decimal TotalPrice = 0;

                // Both sides read the same cost-summary table. Only the two configured suffixes
                // differ, and they decide which rows form the sum of parts and which form the
                // stated total.
                price = ToDecimal(ExecuteToString(@" select sum(je_OK) as SumTotalPrice  from PingBiao_TB_FywjMx  
                                                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwDwgczjConfig1), 0);
                
                TotalPrice = ToDecimal(ExecuteToString(@" select sum(je_OK) as totalPrice from PingBiao_TB_FywjMx  
                                                       where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'" + JscwDwgczjConfig2), 0);
                // The written error uses its own formula text and error type, but the field layout
                // is the same as in the MathCheck1 branches.
                if (IsPriceError(price, TotalPrice))
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "单位工程各项费用之和=总价",
                        "专业为：" + DanWeiGCName + "的单位工程项目总价", "单位工程费汇总表", TotalPrice, price, "1", "7", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }

        }
        /// <summary>
        /// 要素检查3
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGuid">单位GUID</param>
        /// <param name="DanWeiName">单位名称</param>
        /// <param name="DanWeiGCNo">单位工程编号</param>
        /// <param name="DanWeiGCName">单位工程名称</param>
        protected virtual void MathCheck3(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // Each enabled branch here checks individual rows rather than totals. Each row whose
            // product differs from its stored total produces its own error row.
            DataView dv = new DataView();
            decimal price = 0;  //单价或综合单价
            decimal TotalPrice = 0;//总价
            //清单项
            if (QingBiaoCfgTL.JscwQDZJ)
            {
                StringBuilder sb = new StringBuilder();
                // The product is computed inside the SQL. If either operand is NULL, the product
                // is NULL and ToDecimal turns it into 0, so the stored total is then compared with
                // 0. For example, 12.50 × 8 = 100.00 against a stored 100.40 gives a difference of
                // -0.40.
                sb.Append(@"select ZongHeUnitPrice_OK as ZongHeUnitPrice,Quantity_OK as Quantity,(ZongHeUnitPrice_OK*Quantity_OK) as  UnitPriceMultQuantity
                , ZongHeTotalPrice_OK as ZongHeTotalPrice, QingDanNo,QingDanName,Unit from PingBiao_TB_QingDanItem 
                where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + @"'");
                dv = ExecuteDataView(sb.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    price = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);
                    TotalPrice = ToDecimal(dv[i]["ZongHeTotalPrice"], 0);
                    if (IsPriceError(price, TotalPrice))
                    {
                        // An error row here carries the item name, unit, quantity and unit price,
                        // so the row shows where the mismatch came from.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "综合单价×数量＝总价", "清单错误：编码为：" + dv[i]["QingDanNo"].ToString(), dv[i]["QingDanNo"].ToString(), TotalPrice, price, "1", "1", price - TotalPrice,
                            dv[i]["QingDanName"].ToString(), dv[i]["Unit"].ToString(), ToDecimal(dv[i]["Quantity"], 0), ToDecimal(dv[i]["ZongHeUnitPrice"], 0), 0, 0, 0, 0, 0); 
                    }

                }
            }
            //措施一
            if (this.QingBiaoCfgTL.JscwCSXM1JE)
            {
                StringBuilder sb = new StringBuilder();
                // The js_OK value is divided by 100.0 in SQL, and the product is formed in C#
                // below. For example, fl 200000 and js 2.5 give 200000 × 0.025 = 5000, which is
                // then compared with je.
                sb.Append(@"select fl_OK as fl,(js_OK/100.0) as Quantity,je_OK as je ,mc ,xh ,js_OK as js from PingBiao_TB_Csxm1Mx 
                         where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'" + JscwCSXM1JEConfig);
                dv = ExecuteDataView(sb.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    // This is the calculated amount, fl multiplied by the scaled js value.
                    price = ToDecimal(dv[i]["fl"], 0)*ToDecimal(dv[i]["Quantity"], 0);
                    TotalPrice = ToDecimal(dv[i]["je"], 0);
                    if (IsPriceError(price, TotalPrice))
                    {
                        // The error row passes fl as the quantity and the unscaled js as the unit
                        // price.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "基数×费率＝金额", "措施项目一错误：项目为：" + dv[i]["mc"].ToString(), dv[i]["mc"].ToString(),
                            TotalPrice, price, "1", "2", price - TotalPrice, dv[i]["mc"].ToString(), "", ToDecimal(dv[i]["fl"], 0), ToDecimal(dv[i]["js"], 0), 0, 0, 0, 0, 0);
                    }
                }
            }
            //措施二
            if (this.QingBiaoCfgTL.JscwCSXM2HJ)
            {
                StringBuilder sb = new StringBuilder();
                // The measure items are checked the same way as the list items, with the product
                // computed in SQL.
                sb.Append(@" select ZongHeUnitPrice_OK as ZongHeUnitPrice ,Quantity_OK as Quantity,(ZongHeUnitPrice_OK * Quantity_OK)as UnitPriceMultQuantity,
                         ZongHeTotalPrice_OK as ZongHeTotalPrice,MeasureItemName,ordernum,Unit  from PingBiao_TB_MeasureItem
                         where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");
                dv = ExecuteDataView(sb.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    price = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);
                    TotalPrice = ToDecimal(dv[i]["ZongHeTotalPrice"], 0);
                    if (IsPriceError(price, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "综合单价×数量＝总价", "措施项目二错误：名称为：" + dv[i]["MeasureItemName"].ToString(), dv[i]["MeasureItemName"].ToString(), TotalPrice, price, "1", "3", price - TotalPrice,
                            dv[i]["MeasureItemName"].ToString(), dv[i]["Unit"].ToString(), ToDecimal(dv[i]["Quantity"], 0), ToDecimal(dv[i]["ZongHeUnitPrice"], 0), 0, 0, 0, 0, 0);
                    }

                }
            }
            //计日工
            if (this.QingBiaoCfgTL.JscwJRGXMHJ)
            {
                StringBuilder sb = new StringBuilder();
                // Day-work detail rows are checked with the product of zhdj_OK and zdsl_OK.
                sb.Append(@"select zhdj_OK as zhdj,zdsl_OK as zdsl,(zhdj_OK*zdsl_OK) as UnitPriceMultQuantity,zhhj_OK as zhhj,mc,xh,dw from PingBiao_TB_JiRiGMX 
                         where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");
                dv = ExecuteDataView(sb.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    price = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);
                    TotalPrice = ToDecimal(dv[i]["zhhj"], 0);
                    if (IsPriceError(price, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo,"综合单价×数量＝总价", "计日工错误：名称为：" + dv[i]["mc"].ToString(), dv[i]["mc"].ToString(), TotalPrice, price, "1", "18", price - TotalPrice,
                          dv[i]["mc"].ToString(), dv[i]["dw"].ToString(), ToDecimal(dv[i]["zdsl"], 0), ToDecimal(dv[i]["zhdj"], 0), 0, 0, 0, 0, 0);
                    }

                }
            }
            //暂估材料
            if (this.QingBiaoCfgTL.JscwZGJCLHJ)
            {
                StringBuilder sb = new StringBuilder();
                // Provisional material rows are checked with the product of Dj_OK and sl_OK,
                // compared against hj_OK.
                sb.Append(@"select xh,Dj_OK as dj ,sl_OK as sl,(Dj_OK*sl_OK) as UnitPriceMultQuantity,hj_OK as hj,mc,dw from PingBiao_TB_CaiLiaoZGMX 
                       where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");
                dv = ExecuteDataView(sb.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    price = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);
                    TotalPrice = ToDecimal(dv[i]["hj"], 0);
                    if (IsPriceError(price, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "综合单价×数量＝总价", "暂估材料错误：名称为：" + dv[i]["mc"].ToString(), dv[i]["mc"].ToString(), TotalPrice, price, "1", "19", price - TotalPrice,
                           dv[i]["mc"].ToString(), dv[i]["dw"].ToString(), ToDecimal(dv[i]["sl"], 0), ToDecimal(dv[i]["dj"], 0), 0, 0, 0, 0, 0);
                    }
                }
            }
            //甲供材料费
            if (this.QingBiaoCfgTL.JscwJGCLHJ)
            {
                StringBuilder sb = new StringBuilder();
                // Owner-supplied material rows are checked with the product of dj_OK and sl_OK.
                // The quantity shown in the error row comes from the sl column.
                sb.Append(@"select xh, dj_OK as dj,sl as sl,(dj_OK*sl_OK) as UnitPriceMultQuantity,hj_OK as  hj,mc,dw from PingBiao_TB_FbrgyclMx 
                     where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");
                dv = ExecuteDataView(sb.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    price = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);
                    TotalPrice = ToDecimal(dv[i]["hj"], 0);
                    if (IsPriceError(price, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "综合单价×数量＝总价", "甲供材料错误：名称为：" + dv[i]["mc"].ToString(), dv[i]["mc"].ToString(), TotalPrice, price, "1", "20", price - TotalPrice,
                         dv[i]["mc"].ToString(), dv[i]["dw"].ToString(), ToDecimal(dv[i]["sl"], 0), ToDecimal(dv[i]["dj"], 0), 0, 0, 0, 0, 0);
                    }

                }
            }
        }


        /// <summary>
        /// 要素检查4
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGuid">单位GUID</param>
        /// <param name="DanWeiName">单位名称</param>
        /// <param name="DanWeiGCNo">单位工程编号</param>
        /// <param name="DanWeiGCName">单位工程名称</param>
        protected virtual void MathCheck4(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // The five cost components of each row are added together in SQL and compared with the
            // row's composite unit price. Note the argument order: the composite price is the
            // stated side and the component sum is the calculated side.
            decimal SumPrice = 0;
            decimal ZongHePrice = 0;
            DataView dv = new DataView();

            //清单
            if (this.QingBiaoCfgTL.JscwQDZHDJ)
            {
                StringBuilder sb = new StringBuilder();
                // If any one of the five components is NULL, the whole sum is NULL and becomes 0.
                // The row is then reported unless the composite price is also within tolerance of
                // 0.
                sb.Append(@" select (LaborUnitPrice_OK+MaterialUnitPrice_OK+MachineUnitPrice_OK+OverheadUnitPrice_OK+Profit_OK) as SumPrice,ZongHeUnitPrice_OK as ZongHeUnitPrice,
                        QingDanNo,QingDanName,Unit,LaborUnitPrice_OK as LaborUnitPrice ,MaterialUnitPrice_OK as MaterialUnitPrice,
                        MachineUnitPrice_OK as MachineUnitPrice,OverheadUnitPrice_OK as OverheadUnitPrice,Profit_OK as Profit,Quantity_OK as Quantity from PingBiao_TB_QingDanItem                
                        where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");
                dv = ExecuteDataView(sb.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    SumPrice = ToDecimal(dv[i]["SumPrice"], 0);
                    ZongHePrice = ToDecimal(dv[i]["ZongHeUnitPrice"], 0);
                    if (IsPriceError(SumPrice, ZongHePrice))
                    {
                        // For list items the five component fields are written as zero. The
                        // measure branch below writes the actual component values.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "人工费+材料费+机械费+管理费+利润＝综合单价", "清单错误：编码为：" + dv[i]["QingDanNo"].ToString(), dv[i]["QingDanNo"].ToString(), ZongHePrice, SumPrice, "1", "8", SumPrice - ZongHePrice,
                         dv[i]["QingDanName"].ToString(), dv[i]["Unit"].ToString(), ToDecimal(dv[i]["Quantity"], 0), ToDecimal(dv[i]["ZongHeUnitPrice"], 0), 0, 0, 0, 0, 0);
                    }

                }

            }
            //措施项目
            if (this.QingBiaoCfgTL.JscwCSXMZHDJ)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@" select (LaborUnitPrice_OK+MaterialUnitPrice_OK+MachineUnitPrice_OK+OverheadUnitPrice_OK+Profit_OK) as SumPrice,
                                    ZongHeUnitPrice_OK as ZongHeUnitPrice,DanWeiGCNo,DanWeiGCName,MeasureItemName,Unit,LaborUnitPrice_OK as LaborUnitPrice,MaterialUnitPrice_OK as MaterialUnitPrice,
                                    MachineUnitPrice_OK as MachineUnitPrice,OverheadUnitPrice_OK as OverheadUnitPrice,Quantity_OK as Quantity,Profit_OK as Profit from PingBiao_TB_MeasureItem                
                        where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and DanWeiGCNo='" + SqlValue(DanWeiGCNo) + "'");
                dv = ExecuteDataView(sb.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    SumPrice = ToDecimal(dv[i]["SumPrice"], 0);
                    ZongHePrice = ToDecimal(dv[i]["ZongHeUnitPrice"], 0);
                    if (IsPriceError(SumPrice, ZongHePrice))
                    {
                        // This passes the labour, material, machine, overhead and profit unit
                        // prices, so the error row records each part of the sum.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "人工费+材料费+机械费+管理费+利润＝综合单价", "措施项目错误：名称为：" + dv[i]["MeasureItemName"].ToString(), dv[i]["MeasureItemName"].ToString(), ZongHePrice, SumPrice, "1", "9", SumPrice - ZongHePrice,
                        dv[i]["MeasureItemName"].ToString(), dv[i]["Unit"].ToString(), ToDecimal(dv[i]["Quantity"], 0), ToDecimal(dv[i]["ZongHeUnitPrice"], 0), ToDecimal(dv[i]["LaborUnitPrice"], 0),
                        ToDecimal(dv[i]["MaterialUnitPrice"], 0), ToDecimal(dv[i]["MachineUnitPrice"], 0), ToDecimal(dv[i]["OverheadUnitPrice"], 0), ToDecimal(dv[i]["Profit"], 0));
                    }
                }
            }
        }

        /// <summary>
        /// 要素检查5
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="DanWeiGuid">单位GUID</param>
        /// <param name="DanWeiName">单位名称</param>
        /// <param name="DanWeiGCNo">单位工程编号</param>
        /// <param name="DanWeiGCName">单位工程名称</param>
        protected virtual void MathCheck5(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            //工程造价
            if (this.QingBiaoCfgTL.JscwGCZZJ)
            {
                // This check covers the whole bidder rather than one unit project. Because of this
                // guard it runs only for the first unit project checked for each DanWeiGuid.
                if (ischecked.Contains(DanWeiGuid))
                {
                    return;
                }
                // The bidder is recorded before the queries run. So even if no error is written,
                // the check is not repeated for this bidder.
                ischecked.Add(DanWeiGuid);
                decimal price = 0;
                decimal TotalPrice = 0;
                DataView dvTmp = new DataView();

                // There is no DanWeiGCNo filter here, so this adds up cost-summary rows across all
                // of the bidder's unit projects. The configured suffix narrows which rows count.
                price = ToDecimal(ExecuteToString(@" select sum(Je_OK) as sumPrice from PingBiao_TB_FywjMx  where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"'" + JscwGCZZJConfig), 0);
               
                // The stated total is TouBiaoTotal from the detail bid-price row where OrderNum is
                // 0.
                TotalPrice = ToDecimal(ExecuteToString(@" select TouBiaoTotal as TotalPrice from PingBiao_TouBiao_DetailBaoJia  where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and OrderNum = 0"), 0);
                // Besides the tolerance test, this skips the insert if this call's table already
                // holds an error of type 10 for the bidder. The filter uses DataTable expression
                // syntax, in which quotes are doubled the same way.
                if (IsPriceError(price, TotalPrice) && MethErrorItem.Select("DanWeiGuid='" + SqlValue(DanWeiGuid) + "' and ErrorType=10").Length == 0)
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, "单项工程", "", "单位工程总价之和=工程总造价", "单项工程总价", "单项工程费汇总表", TotalPrice, price, "1", "10", price - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
        }
        /// <summary>
        /// This compares the bidder's priced total with the total stated in the bid letter. Like
        /// MathCheck5, it runs once per DanWeiGuid per instance. It is private, so unlike the
        /// MathCheck methods it cannot be overridden.
        /// </summary>
        private void MathCheckTBInfo( string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {

            if (this.QingBiaoCfgTL.QingDanBJYZ)
            {
                if (ischeckedTBInfo.Contains(DanWeiGuid))
                {
                    return;
                }
                // The bidder is marked as done before the early return below. A bidder without a
                // bid-letter value is therefore not tried again on later calls.
                ischeckedTBInfo.Add(DanWeiGuid);
                decimal thisPrice = 0;
                decimal TotalPrice = 0;
                DataView dvTmp = new DataView();

                thisPrice = ToDecimal(ExecuteToString(@" select TouBiaoTotal from pingbiao_kaibiaotoubiao  where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"'"), 0);

                // If there is no bid-letter value, the check stops here. This keeps a missing
                // value from being read as 0 and reported as a mismatch against the full price.
                if (string.IsNullOrEmpty(ExecuteToString(@" select Markvalue from PingBiao_TBInfoMx  where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and BookMarkName='投标总价'")))
                {
                    return;
                }
                // The same query is run a second time to get the value that was tested above.
                TotalPrice = ToDecimal(ExecuteToString(@" select Markvalue from PingBiao_TBInfoMx  where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"' and DanWeiGuid='" + SqlValue(DanWeiGuid) + @"' and BookMarkName='投标总价'"), 0);
                // As in MathCheck5, a row of type 26 already added for this bidder in the current
                // call blocks a second one.
                if (IsPriceError(thisPrice, TotalPrice) && MethErrorItem.Select("DanWeiGuid='" + SqlValue(DanWeiGuid) + "' and ErrorType=26").Length == 0)
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, "单项工程", "", "工程量清单报价=投标函报价", "工程量清单报价不等于投标函报价", "工程量清单报价不等于投标函报价", TotalPrice, thisPrice, "1", "26", thisPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                }
            }
        }
        /// <summary>
        /// 检查误差是否在范围内
        /// </summary>
        protected virtual bool IsPriceError(decimal SumTotalPrice, decimal TotalPrice)
        {
            // In "ChaE" mode the absolute difference is compared with MathCheckData. In any other
            // mode the difference relative to TotalPrice is compared with it. For example, with
            // tolerance 1 in ChaE mode, 100.5 against 100 passes. With tolerance 0.01 in relative
            // mode, 102 against 100 gives 0.02 and is an error.
            bool IsPriceError = false;

            if (QingBiaoCfgTL.MathCheckMothed == "ChaE")
            {
                // The comparison is strictly greater than, so a difference exactly equal to the
                // tolerance is accepted.
                if (Math.Abs(SumTotalPrice - TotalPrice) > QingBiaoCfgTL.MathCheckData)
                {
                    IsPriceError = true;
                }
            }
            else if (TotalPrice != 0 && Math.Abs((SumTotalPrice - TotalPrice) / TotalPrice) > QingBiaoCfgTL.MathCheckData)
            {
                IsPriceError = true;
            }

            return IsPriceError;
        }

        /// <summary>
        /// This returns the default for null, for an empty string and for text that does not parse.
        /// DBNull.Value turns into an empty string, so NULL database values also give the default.
        /// Parsing follows the current culture.
        /// </summary>
        protected decimal ToDecimal(object str, decimal defaultValue)
        {
            if (str == null) return defaultValue;
            if (str.ToString() == "") return defaultValue;

            decimal val = 0;
            if (!decimal.TryParse(str.ToString(), out val))
            {
                val = defaultValue;
            }
            return val;
        }
        /// <summary>
        /// This borrows the shared view by setting a temporary row filter, reads Field from the
        /// first matching row, and then puts back the earlier filter, so the same view can be
        /// reused by later branches. It returns null when no row matches, which ToDecimal turns
        /// into 0.
        /// </summary>
        protected object GetDataViewValue(DataView dv, string RowFilter, string Field)
        {
            string rowFiltertemp = dv.RowFilter;

            dv.RowFilter = RowFilter;
            object result = null;
            if (dv.Count > 0)
            {
                result = dv[0][Field];
            }

            dv.RowFilter = rowFiltertemp;
            return result;
        }
        /// <summary>
        /// Each single quote is doubled so the value can go inside a quoted SQL or DataTable
        /// literal. A null value comes back as null, and concatenating it produces an empty
        /// literal.
        /// </summary>
        private static string SqlValue(string value)
        {
            if (value == null) return value;
            return value.Replace("'", "''");
        }
        /// <summary>
        /// 向Error表中插入一条信息
        /// </summary>
        public void InsertError_MathError(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCName, string DanWeiGCNO, string Formula, string TSXX, string ErrorDW, decimal TotalPrice, decimal CalTotalPrice, string ISTiaoZheng, string ErrorType, decimal TiaoZhengPrice, string Name, string Unit, decimal Quantity, decimal UnitPrice,decimal LaborUnitPrice,
                                 decimal MaterialUnitPrice, decimal MachineUnitPrice, decimal OverheadUnitPrice, decimal Profit)
        {
            // A new GUID fills RowGuid. Rows.Add with an object array assigns values by column
            // position, so this order must follow fieldList.
            object[] values = { Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNO, Formula, TSXX, ErrorDW, TotalPrice, CalTotalPrice, ISTiaoZheng, ErrorType , TiaoZhengPrice, Name,Unit,Quantity,UnitPrice,LaborUnitPrice,MaterialUnitPrice,
                                  MachineUnitPrice,OverheadUnitPrice,Profit};
            dtError.Rows.Add(values);
        }
      
        /// <summary>
        /// This deletes every stored math error for the BiaoDuanGuid member held by the instance,
        /// not for a parameter. It does not touch the in-memory table or the two checked lists.
        /// </summary>
        public void DeleteMathErrorsItems()
        {
            ExecuteNonQuery(@"delete from PingBiao_Eval_MathErrors where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"'");
        }
        /// <summary>
        /// 重置
        /// </summary>
        public override void QingBiao_Reset()
        {
            // This runs the same delete as DeleteMathErrorsItems. The ischecked lists are not
            // cleared, so bidders checked earlier in this instance are still skipped by MathCheck5
            // and MathCheckTBInfo.
            ExecuteNonQuery(@"delete from PingBiao_Eval_MathErrors where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + @"'");
        }
    
    }




}
