/*
 * Checks the arithmetic of the priced tables in one bid section and saves each mismatch as an
 * error row in PingBiao_Eval_MathErrors. CheckItem(BiaoDuanGuid) goes through every unit that
 * GetAllCanYuChuBuPSDanWei returns. For each one, the per-unit CheckItem clears the shared
 * MethErrorItem buffer, runs MathCheck1 to MathCheck5 and then MathCheckTBInfo, and bulk-saves the
 * rows they added. Each check has its own QingBiaoCfgTD switch and compares a computed figure with
 * a declared one through IsPriceError. Per-profession checks loop over the DanWeiGCNo list that
 * LoopDanWeiGC caches, and every mismatch goes through InsertError_MathError.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.OracleClient;
namespace Alvorio.PingBiao.QingBiao.Eco_TD
{
    /// <summary>
    /// 计算错误检查
    /// </summary>
    public class DB_PingBiao_Eval_MathErrors : QingBiaoBase
    {
        /// <summary>
        /// Holds the error rows for the unit being checked. Every MathCheck method appends to it
        /// through InsertError_MathError. The per-unit CheckItem saves it and then reuses it, so at
        /// save time it holds only one unit's rows.
        /// </summary>
        protected DataTable MethErrorItem;
        /// <summary>
        /// Names the table used three ways: as the schema source for BeginInsert, as the target of
        /// the bulk save, and as the table the reset and delete methods clear.
        /// </summary>
        protected string tableName = "";
        /// <summary>
        /// InsertError_MathError writes its values array in this column order, 23 names for 23
        /// values. Adding, removing or reordering a column means changing this string, that array
        /// and every caller's argument list together.
        /// </summary>
        protected string fieldList = "";
        /// <summary>
        /// Sets the table name and column list before any CheckItem call, because BeginInsert and
        /// the bulk save both read these fields.
        /// </summary>
        public DB_PingBiao_Eval_MathErrors()
        {
            tableName = "PingBiao_Eval_MathErrors";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGuid,DanWeiName,DanWeiGCName,DanWeiGCNO,Formula,TSXX,ErrorDW,TotalPrice,CalTotalPrice,ISTiaoZheng,ErrorType,TiaoZhengPrice,Name,Unit,Quantity,UnitPrice,LaborUnitPrice,MaterialUnitPrice,MachineUnitPrice,OverheadUnitPrice,Profit";
        }

        /// <summary>
        /// 重写计算错误检查方法
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        public override void CheckItem(string BiaoDuanGuid)
        {
            // Start tick for the elapsed-seconds figure built after the loop.
            long ss = GetStartTick();          
            //检索本标段下非运输节点
            DataView dvTree = GetAllCanYuChuBuPSDanWei(BiaoDuanGuid);          
            // Runs one pass per unit of the section. Each pass clears MethErrorItem, refills it
            // and saves it before the next unit is checked.
            for (int i = 0; i < dvTree.Count; i++)
            {
                // Takes DanWeiGuid and DanWeiName from the view row and passes the section Guid
                // through unchanged.
                CheckItem(BiaoDuanGuid, dvTree[i]["DanWeiGuid"].ToString(), dvTree[i]["DanWeiName"].ToString());
            }
            // Formats the seconds elapsed since GetStartTick into a message string.
            string msgresutl = "计算错误检查用时：" + GetSpanSecond(ss) + "秒   ";
        }
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            
            // Builds the buffer with the table's schema through BeginInsert only once. Later units
            // just clear its rows and keep the columns, so the positional values from
            // InsertError_MathError still line up.
            if (MethErrorItem == null)
                MethErrorItem = BeginInsert(tableName, fieldList);
            else
                MethErrorItem.Rows.Clear();
            //单位工程费用汇总表与单位工程费用统计表合计价格(分部分项+其他+税费合计）
            MathCheck1(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            //验算清单项金额
            MathCheck2(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            //验清单项合价
            MathCheck3(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            //验算单位工程合价，单项工程合价
            MathCheck4(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            //验筛工程总报价
            MathCheck5(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            //判断清单报价是否与开标时投标总价一致
            MathCheckTBInfo(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            // Runs only after all six checks have appended, so every error found for this unit
            // goes out in one save call with batch size 500.
            ExecDBSaveTable_SqlBulkCopy(MethErrorItem, tableName, 500, fieldList);
        }

        /// <summary>
        /// 循环处理专业工程
        /// </summary>
        /// <param name="Func"></param>
        public void LoopDanWeiGC(LoopDanWeiGCFunc Func)
        {
            // Fetches the profession list once per instance, using the BiaoDuanGuid member (not a
            // parameter) and the code "ZB001". Every later loop reuses it, including loops for
            // other units checked by the same object.
            if (DanWeiGCNODv == null)
                DanWeiGCNODv = SelectDWGC(BiaoDuanGuid, "ZB001");
            // Each row must have DanWeiGCName and DanWeiGCNo columns. If the list is empty the
            // callback never runs, so no per-profession error can be raised.
            foreach (DataRowView drc in DanWeiGCNODv)
            {
                // Passes name first and number second, the order of LoopDanWeiGCFunc that the
                // check lambdas depend on.
                Func(drc["DanWeiGCName"].ToString(), drc["DanWeiGCNo"].ToString());
            }
        }
        /// <summary>
        /// Rejects per-profession checking outright; these checks always run for a whole unit and
        /// loop over professions themselves.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            throw new Exception("计算错误检查不支持分单位工程");
        }

        /// <summary>
        /// 单位工程各项费用之和与单位工程费用统计各项费用之和是否一致
        /// 1、	分部分项工程项目清单计价表合价
        /// 2、	措施项目清单计价表合价 
        /// 3、	其他项目清单计价表合计 
        /// 4、	计日工项目清单计价表合价 
        /// 5、	总承包服务费项目清单计价表合价 
        /// 6、	暂列暂估价项目清单计价表合计
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        protected virtual void MathCheck1(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // These are outer locals that each lambda below writes. Every section assigns both
            // before comparing, so no value carries over from one profession to the next.
            decimal SumTotalPrice = 0;
            decimal TotalPrice = 0;
            DataView dv = new DataView();
            //1、	分部分项工程项目清单计价表合价 

            DataView fywjmxDV = ExecuteDataView("select DanWeiGCNo,fyxlb,sum(je_OK) as totalPrice,sum(zgj_OK) as zjg from PingBiao_TB_FywjMx " +
                       " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' group by DanWeiGCNo,fyxlb");

            // fywjmxDV is loaded once per unit, grouped by DanWeiGCNo and fyxlb, and shared by
            // sections 1, 2, 3, 9 and 10. Each section filters it through GetDataViewValue, which
            // restores the earlier RowFilter, so one section's lookups cannot disturb another's.
            if (QingBiaoCfgTD.JscwXMQDHJError == true)
            {
                // Gets the computed side for section 1: the sum of ZongHeTotalPrice_OK per
                // DanWeiGCNo and DanWeiGCName for this unit.
                DataView dvQingdan = ExecuteDataView("select DanWeiGCNo,DanWeiGCName,sum(ZongHeTotalPrice_OK) as sumPrice " +
                   " from PingBiao_TB_QingDanItem" +
                   " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' group by  DanWeiGCNo,DanWeiGCName");

                //计算每个专业
                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    // A profession missing from the grouped result gives an empty string, which
                    // ToDecimal turns into 0. If both sides are missing, the comparison is 0
                    // against 0 and raises nothing.
                    SumTotalPrice = ToDecimal(GetDvValue(dvQingdan, "DanWeiGCNo='" + DanWeiGCNo + "'", "sumPrice"), 0);

                    // JscwXMQDHJErrorConfig is joined with "and" into a DataView RowFilter, so it
                    // must be a filter expression over the view's columns (DanWeiGCNo, fyxlb,
                    // totalPrice, zjg), not SQL.
                    TotalPrice = ToDecimal(GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + this.JscwXMQDHJErrorConfig, "totalPrice"), 0);

                    // In ratio mode IsPriceError divides by its second argument, here the
                    // PingBiao_TB_FywjMx figure, not the item sum.
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        // Stores TotalPrice as the declared value and SumTotalPrice as
                        // CalTotalPrice, with their difference (sum minus declared) as
                        // TiaoZhengPrice and ErrorType "4". The trailing empty strings and zeros
                        // leave Name, Unit and the unit-price columns blank.
                        InsertError_MathError(
                                    ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                   , "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的清单费用总价", "分部分项工程量清单计价表", TotalPrice, SumTotalPrice, "1", "4"
                                   , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
                );
            }
            //2、	措施项目清单计价表合价 
            if (QingBiaoCfgTD.JscwCSXMQDJJHJError == true)
            {
                // JscwCSXMQDJJHJErrorConfig1 is pasted straight after the closing quote of the
                // where clause, so it must be empty or begin with its own " and ..." SQL
                // condition.
                DataView dvCuoShi1 = ExecuteDataView("select DanWeiGCNo,sum(je_OK) as SumTotalPriceCS1 " +
                    " from PingBiao_TB_Csxm1Mx" +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + this.JscwCSXMQDJJHJErrorConfig1 + " group by DanWeiGCNo");
                // Excludes rows whose quantity_ok is null or not above zero, so measure items
                // without a quantity add nothing to the computed side.
                DataView dvCuoShi2 = ExecuteDataView("select DanWeiGCNo,sum(ZongHeTotalPrice_OK) as SumTotalPriceCS2 " +
                    " from PingBiao_TB_MeasureItem" +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and quantity_ok is not null and quantity_ok>0 group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    decimal SumTotalPriceCS1 = ToDecimal(GetDvValue(dvCuoShi1, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPriceCS1"), 0);
                    decimal SumTotalPriceCS2 = ToDecimal(GetDvValue(dvCuoShi2, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPriceCS2"), 0);
                    // The computed side adds both measure tables. For example, 12,000 from
                    // PingBiao_TB_Csxm1Mx plus 3,500 from PingBiao_TB_MeasureItem gives 15,500,
                    // which is compared with the fywjmxDV total selected by
                    // JscwCSXMQDJJHJErrorConfig2.
                    SumTotalPrice = SumTotalPriceCS1 + SumTotalPriceCS2;

                    TotalPrice = ToDecimal(GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + this.JscwCSXMQDJJHJErrorConfig2, "totalPrice"), 0);

                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(
                                   ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                   , "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的措施项目清单费用总价", "措施项目清单计价表", TotalPrice, SumTotalPrice, "1", "5"
                                   , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
                );
            }
            //3、	其他项目清单计价表合计 
            if (QingBiaoCfgTD.JscwQTXMHJError == true)
            {
                // JscwQTXMHJErrorConfig1 goes into SQL here, while JscwQTXMHJErrorConfig2 below
                // goes into a RowFilter on fywjmxDV, so the two fragments need different syntax.
                DataView dmQtxm = ExecuteDataView("select DanWeiGCNo,sum(TotalPrice_OK) as SumTotalPrice " +
                    " from PingBiao_TB_OtherItem " +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwQTXMHJErrorConfig1 + " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(GetDvValue(dmQtxm, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0);

                    // Reads the same fywjmxDV view as section 1, narrowed by a different RowFilter
                    // fragment.
                    TotalPrice = ToDecimal(GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + this.JscwQTXMHJErrorConfig2, "totalPrice"), 0);

                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(
                                   ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                   , "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的其他项目费用总价", "其他项目清单计价表", TotalPrice, SumTotalPrice, "1", "5"
                                   , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
                );
            }
            //4、	计日工项目清单-->计日工项目人工小计
            if (QingBiaoCfgTD.JscwJRGRGError == true)
            {
                // Sections 4 to 6 each pair a zhhj_OK sum from PingBiao_TB_JiRiGmx with a je_OK
                // sum from PingBiao_TB_JiRiGBT. Only their config fragments decide which rows each
                // section counts.
                DataView dmJrgRengong = ExecuteDataView("select DanWeiGCNo,sum(zhhj_OK) as SumTotalPrice " +
                    " from PingBiao_TB_JiRiGmx  " +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGRGErrorConfig1 + " group by DanWeiGCNo");

                DataView dmJrgRengongToC = ExecuteDataView("select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT  " +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + this.JscwJRGRGErrorConfig2 + " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(GetDvValue(dmJrgRengong, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0);

                    // Takes both sides from views built in this section, not from fywjmxDV, so
                    // GetDvValue's lasting filter affects only this section's views.
                    TotalPrice = ToDecimal(GetDvValue(dmJrgRengongToC, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0);

                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(
                                  ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                  , "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目人工小计", "计日工项目人工小计", TotalPrice, SumTotalPrice, "1", "11"
                                  , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
                );
            }

            //5、	计日工项目清单-->计日工项目材料小计
            if (QingBiaoCfgTD.JscwJRGCLError == true)
            {
                // Queries the same two tables as section 4 with a different pair of config
                // fragments, and these fragments decide which rows fall on each side.
                DataView dvJrgCailiao1 = ExecuteDataView("select DanWeiGCNo,sum(zhhj_OK) as SumTotalPrice  from PingBiao_TB_JiRiGmx " +
                    "  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGCLErrorConfig1 + " group by DanWeiGCNo");

                DataView dvJrgCailiao2 = ExecuteDataView("select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT" +
                    "  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGCLErrorConfig2 + " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(GetDvValue(dvJrgCailiao1, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0);

                    TotalPrice = ToDecimal(GetDvValue(dvJrgCailiao2, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0);

                    // Records ErrorType "12" here, with "11" and "13" in the neighbouring day-work
                    // sections; the type is what separates these otherwise identical error rows.
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(
                                  ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                  , "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目材料小计", "计日工项目材料小计", TotalPrice, SumTotalPrice, "1", "12"
                                  , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
                );
            }
            //6、	计日工项目清单-->计日工项目机械小计
            if (QingBiaoCfgTD.JscwJRGJXError == true)
            {
                DataView dvJrgjiangxie1 = ExecuteDataView("select DanWeiGCNo,sum(zhhj_OK) as SumTotalPrice from PingBiao_TB_JiRiGmx" +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGJXErrorConfig1 + " group by DanWeiGCNo");

                DataView dvJrgjiangxie2 = ExecuteDataView("select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT" +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGJXErrorConfig2 + " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(GetDvValue(dvJrgjiangxie1, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0);

                    TotalPrice = ToDecimal(GetDvValue(dvJrgjiangxie2, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(
                                    ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                    , "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目机械小计", "计日工项目机械小计", TotalPrice, SumTotalPrice, "1", "13"
                                    , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
                );
            }
            //       7、	计日工项目清单-->计日工项目费用总价 

            if (QingBiaoCfgTD.JscwJRGXMFYZJError == true)
            {
                // Section 7 compares the je_OK sum of PingBiao_TB_JiRiGBT with the TotalPrice_OK
                // sum of the PingBiao_TB_OtherItem rows selected by JscwJRGXMFYZJErrorConfig2.
                DataView dvJrgxiangmu1 = ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as SumTotalPrice  from PingBiao_TB_JiRiGBT  " +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGXMFYZJErrorConfig1 + " group by DanWeiGCNo");
                DataView dvJrgxiangmu2 = ExecuteDataView(" select DanWeiGCNo,sum(TotalPrice_OK) as totalPrice from PingBiao_TB_OtherItem   " +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGXMFYZJErrorConfig2 + " group by DanWeiGCNo");


                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(GetDvValue(dvJrgxiangmu1, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0);

                    TotalPrice = ToDecimal(GetDvValue(dvJrgxiangmu2, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(
                                ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                , "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目费用总价", "计日工项目清单计价表", TotalPrice, SumTotalPrice, "1", "14"
                                , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
                );
            }
            //8、	总承包服务清单-->总承包服务费项目费用总价
            if (QingBiaoCfgTD.JscwZCBFUFXMQDJJBError == true)
            {
                // Uses no config fragment on this side, so every PingBiao_TB_ZongChengBFWFMX row
                // of the unit counts; only the other side is narrowed by
                // JscwZCBFUFXMQDJJBErrorConfig.
                DataView dvZcbffuwu1 = ExecuteDataView("select DanWeiGCNo,sum(je_OK) as SumTotalPrice  from PingBiao_TB_ZongChengBFWFMX" +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'  group by DanWeiGCNo");

                DataView dvZcbffuwu2 = ExecuteDataView("select DanWeiGCNo,sum(TotalPrice_OK) as totalPrice from PingBiao_TB_OtherItem" +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + this.JscwZCBFUFXMQDJJBErrorConfig + "  group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(GetDvValue(dvZcbffuwu1, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0);
                    //其他项目清单
                    TotalPrice = ToDecimal(GetDvValue(dvZcbffuwu2, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(
                                 ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                 , "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的总承包服务费项目费用总价", "总承包服务费项目清单计价表", TotalPrice, SumTotalPrice, "1", "15"
                                 , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
                );
            }
            //9、	清单项目暂估价合计
            if (QingBiaoCfgTD.JscwQdzgjError == true)
            {
                // Section 9 uses the section 1 RowFilter but reads the zjg column of fywjmxDV,
                // which holds the zgj_OK sum, instead of totalPrice.
                DataView dvQdzgj = ExecuteDataView(" select DanWeiGCNo,sum(zgj_OK) as SumTotalPrice " +
                    " from PingBiao_TB_QingDanItem  " +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' group by  DanWeiGCNo ");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(GetDvValue(dvQdzgj, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0);

                    TotalPrice = ToDecimal(GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + this.JscwXMQDHJErrorConfig, "zjg"), 0);

                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(
                                   ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                   , "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的清单暂估价合计", "清单暂估价合计", TotalPrice, SumTotalPrice, "1", "16"
                                   , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
                );
            }
            //10、措施暂估价合计
            if (QingBiaoCfgTD.JscwCszgjError == true)
            {
                // Section 10 follows section 9 for measure items, with the section 2 RowFilter on
                // fywjmxDV; both sections record ErrorType "16".
                DataView dvCszgj = ExecuteDataView(" select DanWeiGCNo,sum(zgj_OK) as SumTotalPrice " +
                    " from PingBiao_TB_MeasureItem  " +
                    " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' group by  DanWeiGCNo ");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(GetDvValue(dvCszgj, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0);

                    TotalPrice = ToDecimal(GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + this.JscwCSXMQDJJHJErrorConfig2, "zjg"), 0);

                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(
                                   ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                   , "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的措施暂估价合计", "措施暂估价合计", TotalPrice, SumTotalPrice, "1", "16"
                                   , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }

                }
                );
            }
        }

        /// <summary>
        /// 单位工程费用统计表中合计＝单位工程费用汇总表中总价－暂列金额－专业工程暂估价－计日工合计－总承包服务费－规费见其他项目清单与计价汇总表；
        /// 其中每个专业的“项目费+措施费+规费（项目）+税金=分部分项工程费+措施项目费+其他项目费+规费+税金”；
        /// </summary>
        protected virtual void MathCheck2(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {

            // Assigned only inside the lambda, where both are reset to zero for each profession
            // before being read.
            decimal SumTotalPrice;
            decimal TotalPrice;
            if (QingBiaoCfgTD.JscwDwgczj == true)
            {
                // Both sides sum je_OK from this unit's PingBiao_TB_FywjMx rows. JscwDwgczjConfig1
                // and JscwDwgczjConfig2 alone decide which fee lines fall on each side, and each
                // must be empty or start with its own SQL "and" condition.
                DataView dvSumTotalPrice = ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as SumTotalPrice " +
                             " from PingBiao_TB_FywjMx  " +
                             " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwDwgczjConfig1 + " group by DanWeiGCNo");

                DataView dvTotalPrice = ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as totalPrice " +
                              " from PingBiao_TB_FywjMx   " +
                              " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwDwgczjConfig2 + " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = 0;
                    TotalPrice = 0;
                    SumTotalPrice = ToDecimal(GetDvValue(dvSumTotalPrice, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0);

                    TotalPrice = ToDecimal(GetDvValue(dvTotalPrice, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0);

                    // Records a mismatch here with ErrorType "7" and the unit fee summary as its
                    // location.
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(
                                    ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo
                                    , "单位工程各项费用之和=总价", "专业为：" + DanWeiGCName + "的单位工程项目总价", "单位工程费汇总表", TotalPrice, SumTotalPrice, "1", "7"
                                    , SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                });
            }
        }

        /// <summary>
        /// 验算各项费用，金额，金额
        /// 1、	清单计价表	综合单价*数量＝合价$#错误单位（子目）$# 
        /// 2、	措施项目清单计价表(开标V2.2)	综合单价*数量＝合价 
        /// 3、	计日工项目清单计价表	单价×数量＝合价
        /// 4、	各种材料暂估表	单价×数量＝合价
        /// 5、	各种材料甲供表	单价×数量＝合价
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        protected virtual void MathCheck3(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            DataView dv = new DataView();
            decimal UnitPriceMultQuantity = 0;
            decimal TotalPrice = 0;
            // Row-level checks: each section reads every row of one table for the unit and flags
            // rows whose own figures disagree. They are not grouped through LoopDanWeiGC, so
            // DanWeiGCName and DanWeiGCNo come from each row.
            if (QingBiaoCfgTD.JscwQDZJ == true)
            {
                //清单表--验算  综合单价*数量＝合价
                StringBuilder sqlQdzj = new StringBuilder();
                // The database computes the product. If either factor is null the product is null,
                // which ToDecimal reads as 0, so such a row is compared as 0 against its stored
                // total.
                sqlQdzj.Append(@"select DanWeiGCName, DanWeiGCNo,ZongHeUnitPrice_OK as ZongHeUnitPrice,Quantity_OK as Quantity,(ZongHeUnitPrice_OK*Quantity_OK) as  UnitPriceMultQuantity
                , ZongHeTotalPrice_OK as ZongHeTotalPrice, QingDanNo,QingDanName,Unit from PingBiao_TB_QingDanItem 
                where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                dv = ExecuteDataView(sqlQdzj.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    UnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);

                    TotalPrice = ToDecimal(dv[i]["ZongHeTotalPrice"], 0);
                    // For example, a unit price of 12.50 and a quantity of 8 give 100.00. A stored
                    // total of 100.40 differs by 0.40 and, in ChaE mode, is flagged only if 0.40
                    // exceeds MathCheckData.
                    if (IsPriceError(UnitPriceMultQuantity, TotalPrice))
                    {
                        // Uses QingDanNo as both the location (ErrorDW) and part of the message.
                        // Quantity and unit price fill the Quantity and UnitPrice columns, and the
                        // cost-breakdown columns stay 0.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString()
                               , "综合单价×数量＝总价", "清单错误：编码为：" + dv[i]["QingDanNo"].ToString() + "", dv[i]["QingDanNo"].ToString(), TotalPrice, UnitPriceMultQuantity, "1", "1"
                               , UnitPriceMultQuantity - TotalPrice, dv[i]["QingDanName"].ToString(), dv[i]["Unit"].ToString()
                               , ToDecimal(dv[i]["Quantity"], 0), ToDecimal(dv[i]["ZongHeUnitPrice"], 0), 0, 0, 0, 0, 0);
                    }
                }
            }
            if (QingBiaoCfgTD.JscwCSXM1JE == true)
            {
                //措施项目清单计价表(开标V2.2)--验算  基数×费率＝金额 
                StringBuilder sqlcah1 = new StringBuilder();
                // The database divides js_OK by 100.0 before the product. For example, fl 3 and js
                // 250,000 give 3 × 2,500 = 7,500, which is compared with je.
                sqlcah1.Append(@"select DanWeiGCName, DanWeiGCNo,fl_OK as fl,(js_OK/100.0) as Quantity,je_OK as je ,mc ,xh ,js_OK as js from PingBiao_TB_Csxm1Mx 
                         where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + this.JscwCSXM1JEConfig);
                dv = ExecuteDataView(sqlcah1.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    //基数×费率  

                    UnitPriceMultQuantity = ToDecimal(dv[i]["fl"], 0) * ToDecimal(dv[i]["Quantity"], 0);

                    TotalPrice = ToDecimal(dv[i]["je"], 0);
                    if (IsPriceError(UnitPriceMultQuantity, TotalPrice))
                    {
                        // Puts fl into the Quantity column and the undivided js into the UnitPrice
                        // column. mc fills the location, the message and Name, and Unit is left
                        // empty.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString()
                               , "基数×费率＝金额", "措施项目一错误：项目为：" + dv[i]["mc"].ToString() + "", dv[i]["mc"].ToString(), TotalPrice, UnitPriceMultQuantity
                               , "1", "2", UnitPriceMultQuantity - TotalPrice, dv[i]["mc"].ToString(), "", ToDecimal(dv[i]["fl"], 0)
                               , ToDecimal(dv[i]["js"], 0), 0, 0, 0, 0, 0);
                    }
                }
            }

            if (QingBiaoCfgTD.JscwCSXM2HJ == true)
            {
                //措施项目清单计价表--验算 综合单价×数量＝合价 
                StringBuilder sqlcah2 = new StringBuilder();
                // Has the same shape as the bill-item check but reads PingBiao_TB_MeasureItem,
                // records ErrorType "3" and uses MeasureItemName as the location.
                sqlcah2.Append(@" select DanWeiGCName, DanWeiGCNo,ZongHeUnitPrice_OK as ZongHeUnitPrice ,Quantity_OK as Quantity,(ZongHeUnitPrice_OK * Quantity_OK)as UnitPriceMultQuantity,
                         ZongHeTotalPrice_OK as ZongHeTotalPrice,MeasureItemName,ordernum,Unit  from PingBiao_TB_MeasureItem
                         where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' ");
                dv = ExecuteDataView(sqlcah2.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    UnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);

                    TotalPrice = ToDecimal(dv[i]["ZongHeTotalPrice"], 0);

                    if (IsPriceError(UnitPriceMultQuantity, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString()
                               , "综合单价×数量＝总价", "措施项目二错误：名称为：" + dv[i]["MeasureItemName"].ToString() + "", dv[i]["MeasureItemName"].ToString(), TotalPrice, UnitPriceMultQuantity
                               , "1", "3", UnitPriceMultQuantity - TotalPrice, dv[i]["MeasureItemName"].ToString(), dv[i]["Unit"].ToString(), ToDecimal(dv[i]["Quantity"], 0)
                               , ToDecimal(dv[i]["ZongHeUnitPrice"], 0), 0, 0, 0, 0, 0);
                    }
                }
            }

            if (QingBiaoCfgTD.JscwJRGXMHJ == true)
            {
                //计日工项目清单计价表-->计日工项目费用-->单价×数量＝合价
                StringBuilder sqljrg = new StringBuilder();
                // Multiplies zhdj_OK by zdsl_OK and compares the result with zhhj_OK, the same
                // column that sections 4 to 6 of MathCheck1 sum per profession.
                sqljrg.Append(@"select DanWeiGCName, DanWeiGCNo,zhdj_OK as zhdj,zdsl_OK as zdsl,(zhdj_OK*zdsl_OK) as UnitPriceMultQuantity,zhhj_OK as zhhj,mc,xh,dw from PingBiao_TB_JiRiGMX 
                         where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' ");
                dv = ExecuteDataView(sqljrg.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    UnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);
                    TotalPrice = ToDecimal(dv[i]["zhhj"], 0);

                    if (IsPriceError(UnitPriceMultQuantity, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString()
                               , "综合单价×数量＝总价", "计日工错误：名称为：" + dv[i]["mc"].ToString() + "", dv[i]["mc"].ToString(), TotalPrice, UnitPriceMultQuantity
                               , "1", "18", UnitPriceMultQuantity - TotalPrice, dv[i]["mc"].ToString(), dv[i]["dw"].ToString(), ToDecimal(dv[i]["zdsl"], 0)
                               , ToDecimal(dv[i]["zhdj"], 0), 0, 0, 0, 0, 0);
                    }
                }
            }

            if (QingBiaoCfgTD.JscwZGJCLHJ == true)
            {
                //各种材料暂估价表--验算  单价×数量＝合价 
                StringBuilder sqlzan = new StringBuilder();
                // Checks the PingBiao_TB_CaiLiaoZGMX rows with the same product rule and records
                // ErrorType "19".
                sqlzan.Append(@"select DanWeiGCName, DanWeiGCNo,xh,Dj_OK as dj ,sl_OK as sl,(Dj_OK*sl_OK) as UnitPriceMultQuantity,hj_OK as hj,mc,dw from PingBiao_TB_CaiLiaoZGMX 
                       where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' ");
                dv = ExecuteDataView(sqlzan.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    UnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);

                    TotalPrice = ToDecimal(dv[i]["hj"], 0);

                    if (IsPriceError(UnitPriceMultQuantity, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString()
                               , "综合单价×数量＝总价", "暂估材料错误：名称为：" + dv[i]["mc"].ToString() + "", dv[i]["mc"].ToString(), TotalPrice, UnitPriceMultQuantity
                               , "1", "19", UnitPriceMultQuantity - TotalPrice, dv[i]["mc"].ToString(), dv[i]["dw"].ToString(), ToDecimal(dv[i]["sl"], 0)
                               , ToDecimal(dv[i]["dj"], 0), 0, 0, 0, 0, 0);
                    }
                }
            }

            if (QingBiaoCfgTD.JscwJGCLHJ == true)
            {
                //各种材料表-->甲供材料表--验算  单价×数量＝合价 
                StringBuilder sqlbiao = new StringBuilder();
                // Uses sl_OK in the product, while the Quantity written to an error row comes from
                // the sl column.
                sqlbiao.Append(@"select DanWeiGCName, DanWeiGCNo,xh, dj_OK as dj,sl as sl,(dj_OK*sl_OK) as UnitPriceMultQuantity,hj_OK as  hj,mc,dw from PingBiao_TB_FbrgyclMx 
                     where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' ");
                dv = ExecuteDataView(sqlbiao.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    UnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);
                    TotalPrice = ToDecimal(dv[i]["hj"], 0);
                    if (IsPriceError(UnitPriceMultQuantity, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString()
                               , "综合单价×数量＝总价", "甲供材料错误：名称为：" + dv[i]["mc"].ToString() + "", dv[i]["mc"].ToString(), TotalPrice, UnitPriceMultQuantity
                               , "1", "20", UnitPriceMultQuantity - TotalPrice, dv[i]["mc"].ToString(), dv[i]["dw"].ToString(), ToDecimal(dv[i]["sl"], 0)
                               , ToDecimal(dv[i]["dj"], 0), 0, 0, 0, 0, 0);
                    }
                }
            }
        }
        /// <summary>
        /// 验算组合单价，注意的是组合单价可能包含利润
        /// 1、	清单表计价表
        /// 2、	措施项目清单计价表
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        protected virtual void MathCheck4(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            decimal SumPrice = 0;
            decimal ZongHeUnitPrice = 0;
            DataView dv = new DataView();
            // The database adds labour, material, machine, overhead and profit unit prices; a null
            // in any one makes the sum null, which ToDecimal reads as 0.
            if (QingBiaoCfgTD.JscwQDZHDJ == true)
            {
                //清单表验算组合单价
                StringBuilder sqlqdzhqd = new StringBuilder();
                sqlqdzhqd.Append(@" select DanWeiGCName,DanWeiGCNo,(LaborUnitPrice_OK+MaterialUnitPrice_OK+MachineUnitPrice_OK+OverheadUnitPrice_OK+Profit_OK) as SumPrice,ZongHeUnitPrice_OK as ZongHeUnitPrice,
                        QingDanNo,QingDanName,Unit,LaborUnitPrice_OK as LaborUnitPrice ,MaterialUnitPrice_OK as MaterialUnitPrice,
                        MachineUnitPrice_OK as MachineUnitPrice,OverheadUnitPrice_OK as OverheadUnitPrice,Profit_OK as Profit,Quantity_OK as Quantity from PingBiao_TB_QingDanItem                
                        where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                dv = ExecuteDataView(sqlqdzhqd.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    // For example, 20 + 55 + 10 + 8 + 7 = 100 against a stored 102 gives
                    // TiaoZhengPrice -2, since the difference is recorded as sum minus stored
                    // price.
                    SumPrice = ToDecimal(dv[i]["SumPrice"], 0);
                    ZongHeUnitPrice = ToDecimal(dv[i]["ZongHeUnitPrice"], 0);

                    if (IsPriceError(SumPrice, ZongHeUnitPrice))
                    {
                        // Bill rows record ErrorType "8" and leave the five breakdown columns at
                        // 0, even though the query selects them.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString()
                               , "人工费+材料费+机械费+管理费+利润＝综合单价", "清单错误：编码为：" + dv[i]["QingDanNo"].ToString() + "", dv[i]["QingDanNo"].ToString(), ZongHeUnitPrice, SumPrice, "1", "8"
                               , SumPrice - ZongHeUnitPrice, dv[i]["QingDanName"].ToString(), dv[i]["Unit"].ToString()
                               , ToDecimal(dv[i]["Quantity"], 0), ToDecimal(dv[i]["ZongHeUnitPrice"], 0), 0, 0, 0, 0, 0);
                    }
                }
            }
            if (QingBiaoCfgTD.JscwCSXMZHDJ == true)
            {
                //措施项目清单计价表--验算  人工费＋材料费＋机械费＋管理费＋利润＝综合单价
                StringBuilder sqlcsxmzhdj = new StringBuilder();
                // Builds the sum from the _OK columns, while the breakdown values passed to the
                // error row come from the unsuffixed columns of the same table.
                sqlcsxmzhdj.Append(@" select DanWeiGCName,DanWeiGCNo,(LaborUnitPrice_OK+MaterialUnitPrice_OK+MachineUnitPrice_OK+OverheadUnitPrice_OK+Profit_OK) as SumPrice,
                                    ZongHeUnitPrice_OK as ZongHeUnitPrice,MeasureItemName,Unit,LaborUnitPrice,MaterialUnitPrice,
                                    MachineUnitPrice,OverheadUnitPrice,Quantity,Profit from PingBiao_TB_MeasureItem                
                        where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                dv = ExecuteDataView(sqlcsxmzhdj.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    SumPrice = ToDecimal(dv[i]["SumPrice"], 0);
                    ZongHeUnitPrice = ToDecimal(dv[i]["ZongHeUnitPrice"], 0);
                    if (IsPriceError(SumPrice, ZongHeUnitPrice))
                    {
                        // Measure rows record ErrorType "9" and fill all five breakdown columns,
                        // unlike the bill-item branch.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString()
                               , "人工费+材料费+机械费+管理费+利润＝综合单价", "措施项目错误：名称为：" + dv[i]["MeasureItemName"].ToString() + "", dv[i]["MeasureItemName"].ToString(), ZongHeUnitPrice, SumPrice, "1", "9"
                               , SumPrice - ZongHeUnitPrice, dv[i]["MeasureItemName"].ToString(), dv[i]["Unit"].ToString()
                               , ToDecimal(dv[i]["Quantity"], 0), ToDecimal(dv[i]["ZongHeUnitPrice"], 0)
                               , ToDecimal(dv[i]["LaborUnitPrice"], 0), ToDecimal(dv[i]["MaterialUnitPrice"], 0), ToDecimal(dv[i]["MachineUnitPrice"], 0)
                               , ToDecimal(dv[i]["OverheadUnitPrice"], 0), ToDecimal(dv[i]["Profit"], 0));
                    }
                }
            }
        }
        /// <summary>
        /// 验算工程总价－价格表-分项
        /// 1、	价格表-分项	$#{单位工程费用统计表}＋暂列金额＋专业工程暂估价＋计日工合计＋总承包服务费－SUM（分项）＝0$#横道图报价

        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        protected virtual void MathCheck5(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            DataView dv = new DataView();
            // Runs once per unit: the je_OK total of PingBiao_FywjMx narrowed by JscwGCZZJConfig,
            // which must be empty or start with its own SQL "and" condition, is compared with
            // TouBiaoTotal from the PingBiao_TouBiao_DetailBaoJia row whose OrderNum is 0.
            if (QingBiaoCfgTD.JscwGCZZJ == true)
            {
                //计算工程总价
                decimal SumPrice = 0;
                decimal TotalPrice = 0;
                //验证工程总报价  单位工程费汇总表的合计 需要最其他部分数据（暂列金额 专业工程暂估价 计日工合 计总承包服务费 规费）
                SumPrice = ToDecimal(ExecuteToString(" select sum(Je_OK) as sumPrice from PingBiao_TB_FywjMx " +
                                 " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + JscwGCZZJConfig), 0);

                TotalPrice = ToDecimal(ExecuteToString(" select TouBiaoTotal as TotalPrice from PingBiao_TouBiao_DetailBaoJia" +
                     " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and OrderNum = 0"), 0);

                if (IsPriceError(SumPrice, TotalPrice))
                {
                    // Skips the insert when the buffer already holds an ErrorType 10 row for this
                    // DanWeiGuid. The buffer is cleared per unit, so this looks only at rows added
                    // during the current unit's run.
                    if (MethErrorItem.Select("DanWeiGuid='" + DanWeiGuid + "' and ErrorType=10").Length == 0)
                    {
                        // Sets DanWeiGCName to a fixed label and leaves DanWeiGCNo empty, so the
                        // row is tied to the unit rather than to any profession.
                        InsertError_MathError(
                                   ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, "单项工程", "", "单位工程总价之和=工程总造价", "单项工程总价", "单项工程费汇总表", TotalPrice, SumPrice, "1", "10"
                                   , SumPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// 验算工程总报价
        /// </summary>
        private void MathCheckTBInfo(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            DataView dv = new DataView();
            // Compares TouBiaoTotal from pingbiao_kaibiaotoubiao with the value stored under the
            // 投标总价 bookmark in PingBiao_TBInfoMx.
            if (QingBiaoCfgTD.QingDanBJYZ == true)
            {
                //计算工程总价
                decimal SumPrice = 0;
                decimal TotalPrice = 0;
                //验证工程总报价  单位工程费汇总表的合计 需要最其他部分数据（暂列金额 专业工程暂估价 计日工合 计总承包服务费 规费）
                SumPrice = ToDecimal(ExecuteToString(" select TouBiaoTotal from pingbiao_kaibiaotoubiao " +
                                 " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'"), 0);

                // Returns before comparing when the bookmark value is null or empty, so an absent
                // figure is never turned into 0 and reported; the same query then runs a second
                // time to read the value.
                if (string.IsNullOrEmpty(ExecuteToString(" select Markvalue from PingBiao_TBInfoMx" +
                     " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and BookMarkName='投标总价'")))
                    return;

                TotalPrice = ToDecimal(ExecuteToString(" select Markvalue from PingBiao_TBInfoMx" +
                     " where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and BookMarkName='投标总价'"), 0);

                if (IsPriceError(SumPrice, TotalPrice))
                {
                    // Adds at most one ErrorType 26 row per unit within the current buffer, just
                    // as MathCheck5 does for ErrorType 10.
                    if (MethErrorItem.Select("DanWeiGuid='" + DanWeiGuid + "' and ErrorType=26").Length == 0)
                    {
                        InsertError_MathError(
                                   ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, "单项工程", "", "工程量清单报价=投标函报价", "工程量清单报价不等于投标函报价", "工程量清单报价不等于投标函报价", TotalPrice, SumPrice, "1", "26"
                                   , SumPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// 是否相等
        /// </summary>
        /// <param name="SumTotalPrice"></param>
        /// <param name="TotalPrice"></param>
        /// <returns></returns>
        protected virtual bool IsPriceError(decimal SumTotalPrice, decimal TotalPrice)
        {
            bool bError = false;
            // MathCheckMothed must equal "ChaE" exactly, including case, to select the
            // absolute-difference rule; any other value, null included, selects the ratio rule.
            if (QingBiaoCfgTD.MathCheckMothed == "ChaE")
            {
                //差额=报表【XX】-数据表【dsf_PriceEquation】
                if (Math.Abs(SumTotalPrice - TotalPrice) > QingBiaoCfgTD.MathCheckData)
                {
                    // Absolute rule example: with MathCheckData 0.05, 100.00 against 100.04 passes
                    // and 100.00 against 100.06 is flagged. A difference equal to the threshold is
                    // not an error.
                    bError = true;
                }
            }
            else
            {
                //差比＝（报表【XX】-数据表【dsf_PriceEquation】）/数据表【dsf_PriceEquation】 
                if (TotalPrice != 0 && Math.Abs((SumTotalPrice - TotalPrice) / TotalPrice) > QingBiaoCfgTD.MathCheckData)
                {
                    // Ratio rule divides by the second argument: 101 against 100 gives 0.01,
                    // flagged when MathCheckData is below 0.01. A declared value of 0 is never
                    // flagged in this mode, whatever the computed side holds, since the zero test
                    // comes first.
                    bError = true;
                }
            }
            return bError;
        }

        /// <summary>
        /// 根据DataView取DataView的某行某列值
        /// </summary>
        /// <param name="dv">数据集</param>
        /// <param name="RowFilter">表达式</param>
        /// <param name="Field">列</param>
        /// <returns></returns>
        protected string GetDvValue(DataView dv, string RowFilter, string Field)
        {
            // Leaves the filter in place after return, unlike GetDataViewValue, so a later direct
            // read of dv sees only the rows matched here.
            dv.RowFilter = RowFilter;
            // Returns an empty string when nothing matches, which ToDecimal converts to the
            // caller's default.
            if (dv.Count == 0)
                return "";
            // Reads only the first matching row; any further matches are ignored.
            return dv[0][Field].ToString();
        }
        /// <summary>
        /// 转换字符到decimal
        /// </summary>
        /// <param name="str"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        protected decimal ToDecimal(object str, decimal defaultValue)
        {
            // Returns the default for null and for empty text; DBNull also gives the default,
            // because its ToString is empty.
            if (str == null) return defaultValue;
            if (str.ToString() == "") return defaultValue;
            decimal rV = 0;
            // Parses with the current culture's number format, and any text that fails to parse
            // gives the default. For example, "12.5" gives 12.5, while "abc" with default 0 gives
            // 0.
            if (!decimal.TryParse(str.ToString(), out rV))
                rV = defaultValue;
            return rV;
        }
        /// <summary>
        /// 取查询DataView某字段的值
        /// </summary>
        /// <param name="dv">dv</param>
        /// <param name="RowFilter">查询条件</param>
        /// <param name="Field">字段</param>
        /// <returns>值</returns>
        protected object GetDataViewValue(DataView dv, string RowFilter, string Field)
        {
            // Saves the previous filter and restores it afterwards, so shared views such as
            // fywjmxDV keep their state between lookups that use different filters.
            string save = dv.RowFilter;
            dv.RowFilter = RowFilter;
            object rV = null;
            if (dv.Count > 0)
                rV = dv[0][Field];
            dv.RowFilter = save;
            return rV;
        }

        /// <summary>
        /// SQL字符串中的单引号转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected static string EscapeSql(string value)
        {
            // Doubles every single quote so the value stays inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null is returned as null.
            if (value == null) return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        ///  计算错误列表
        /// </summary>
        public void InsertError_MathError(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCName, string DanWeiGCNO, string Formula, string TSXX, string ErrorDW, decimal TotalPrice, decimal CalTotalPrice, string ISTiaoZheng, string ErrorType
            , decimal TiaoZhengPrice, string Name, string Unit, decimal Quantity, decimal UnitPrice, decimal LaborUnitPrice, decimal MaterialUnitPrice, decimal MachineUnitPrice, decimal OverheadUnitPrice, decimal Profit)
        {
            //错误处理
            object[] values =
            {   
                Guid.NewGuid().ToString(),
                BiaoDuanGuid, 
                DanWeiGuid, 
                DanWeiName, 
                DanWeiGCName,
                DanWeiGCNO, 
                Formula,
                TSXX,
                ErrorDW,
                TotalPrice,
                CalTotalPrice,
                ISTiaoZheng,
                ErrorType,
                TiaoZhengPrice,
                Name,
                Unit,
                Quantity,
                UnitPrice,
                LaborUnitPrice,
                MaterialUnitPrice,
                MachineUnitPrice,
                OverheadUnitPrice, 
                Profit
            };
            // Adds the values by position, so they must follow fieldList order. RowGuid is a new
            // Guid on every call, so identical errors reported twice become separate rows.
            dtError.Rows.Add(values);
        }

        /// <summary>
        /// 删除计算错误
        /// </summary>
        public void DeleteMathErrorsItems()
        {
            // Deletes every saved error of the section in the BiaoDuanGuid member, for all units
            // at once, and leaves the in-memory buffer untouched.
            ExecuteNonQuery("delete from PingBiao_Eval_MathErrors where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'");
        }

        /// <summary>
        /// 重写清标复位
        /// </summary>
        public override void QingBiao_Reset()
        {
            // Performs the same section-wide delete as DeleteMathErrorsItems.
            ExecuteNonQuery("delete from PingBiao_Eval_MathErrors where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'");
        }
        /// <summary>
        /// 循环专业工程
        /// </summary>
        /// <param name="DanWeiGCName"></param>
        /// <param name="DanWeiGCNo"></param>
        public delegate void LoopDanWeiGCFunc(string DanWeiGCName, string DanWeiGCNo);
    }
}
