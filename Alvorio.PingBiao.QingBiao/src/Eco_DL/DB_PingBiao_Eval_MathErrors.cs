/*
 * Runs arithmetic consistency checks on one section's priced bid data and stores each mismatch as
 * a row in PingBiao_Eval_MathErrors. The one-argument CheckItem walks the DanWei rows and calls
 * the three-argument CheckItem for each. That call creates or empties the shared MethErrorItem
 * table, runs MathCheck1 to MathCheck5 and then MathCheckTBInfo, and bulk-saves the buffered rows.
 * Each check is enabled by a QingBiaoCfgDL flag, queries a computed side and a declared side,
 * compares them with IsPriceError, and on a mismatch adds a row through InsertError_MathError with
 * a numeric ErrorType string. Per-unit-project checks go through LoopDanWeiGC, which loads its
 * unit-project list once and reuses it.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
    /// <summary>
    /// Eval数学错误
    /// </summary>
    public class DB_PingBiao_Eval_MathErrors : QingBiaoBase
    {
        /// <summary>
        /// Binds the instance to the PingBiao_Eval_MathErrors table and its column list, which are
        /// used for the buffer, the bulk save and both delete statements.
        /// </summary>
        public DB_PingBiao_Eval_MathErrors()
        {
            tableName = "PingBiao_Eval_MathErrors";
            // Twenty-three columns, with RowGuid first. InsertError_MathError fills its value
            // array in exactly this order, so adding or reordering a name here needs the same
            // change there and in every call's argument list.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGuid,DanWeiName,DanWeiGCName,DanWeiGCNO,Formula,TSXX,ErrorDW,TotalPrice,CalTotalPrice,ISTiaoZheng,ErrorType,TiaoZhengPrice,Name,Unit,Quantity,UnitPrice,LaborUnitPrice,MaterialUnitPrice,MachineUnitPrice,OverheadUnitPrice,Profit";
        }

        /// <summary>
        /// Entry point for a whole section. Each row from GetAllCanYuChuBuPSDanWei is checked in
        /// turn, so one DanWei's errors are saved before the next DanWei starts. An empty view
        /// means nothing is checked or written.
        /// </summary>
        public override void CheckItem(string BiaoDuanGuid)
        {
            // begTick is the start point for the elapsed seconds that GetSpanSecond reports after
            // the loop.
            long begTick = GetStartTick();

            DataView dv = GetAllCanYuChuBuPSDanWei(BiaoDuanGuid);
            for (int i = 0; i < dv.Count; i++)
            {
                // The values are passed as text, so a DBNull DanWeiName arrives as an empty
                // string.
                this.CheckItem(BiaoDuanGuid, dv[i]["DanWeiGuid"].ToString(), dv[i]["DanWeiName"].ToString());
            }

            string msg = "计算错误检查用时：" + GetSpanSecond(begTick) + "秒   ";
        }

        /// <summary>
        /// 检查数学计算
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // MethErrorItem is built from tableName and fieldList on the first call and reused
            // afterwards. Clearing its rows for each later DanWei stops the previous DanWei's
            // errors from being saved again.
            if (this.MethErrorItem == null)
            {
                MethErrorItem = BeginInsert(tableName, fieldList);
            }
            else
            {
                MethErrorItem.Rows.Clear();
            }   
                // The order matters. MathCheck5 and MathCheckTBInfo look for an existing row of
                // their own ErrorType in MethErrorItem before adding one, and those lookups only
                // see rows added since the clear above.
                MathCheck1(BiaoDuanGuid, DanWeiGuid, DanWeiName);

                MathCheck2(BiaoDuanGuid, DanWeiGuid, DanWeiName);


                MathCheck3(BiaoDuanGuid, DanWeiGuid, DanWeiName);


                MathCheck4(BiaoDuanGuid, DanWeiGuid, DanWeiName);


                MathCheck5(BiaoDuanGuid, DanWeiGuid, DanWeiName);

                ///检查标段信息
                this.MathCheckTBInfo(BiaoDuanGuid, DanWeiGuid, DanWeiName);

            // Writes every row buffered for this DanWei in one bulk save, passing 500 together
            // with tableName and fieldList to ExecDBSaveTable_SqlBulkCopy.
            this.ExecDBSaveTable_SqlBulkCopy(MethErrorItem, tableName, 500, fieldList);
        }
        /// <summary>
        /// Calls Func once per unit-project row with DanWeiGCName and DanWeiGCNo. The list comes
        /// from SelectDWGC using the instance field BiaoDuanGuid, not a method argument, and is
        /// loaded on the first call only. Every later check and every later DanWei reuses the same
        /// rows, so the list must belong to the section being checked.
        /// </summary>
        public void LoopDanWeiGC(LoopDanWeiGCFunc Func)
        {
            if (DanWeiGCNODv == null)
            {
                this.DanWeiGCNODv = SelectDWGC(BiaoDuanGuid, "ZB001");
            }
            foreach (DataRowView dv in DanWeiGCNODv)
            {
                // Unit projects that appear in the queried sums but not in this list are never
                // compared.
                Func(dv["DanWeiGCName"].ToString(), dv["DanWeiGCNo"].ToString());
            }
        }

        /// <summary>
        /// Compares TouBiaoTotal from pingbiao_kaibiaotoubiao with the Markvalue stored under the
        /// bookmark name in PingBiao_TBInfoMx. A mismatch is reported as section-level ErrorType 26
        /// with an empty DanWeiGCNO.
        /// </summary>
        private void MathCheckTBInfo(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            if (QingBiaoCfgDL.QingDanBJYZ == true)
            {
                decimal TotalPriceTB = 0.00M;
                decimal TBHTotalPrice = 0.00M;
                DataView dv = new DataView();
                TotalPriceTB = ToDecimal(this.ExecuteToString(" select TouBiaoTotal from pingbiao_kaibiaotoubiao " +
                                                              " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'"), 0.00M);
                // The bookmark value is read first only to test for a null or empty result.
                // Without this return, ToDecimal would turn it into 0 and any nonzero TouBiaoTotal
                // would be reported as a mismatch.
                if (string.IsNullOrEmpty(this.ExecuteToString(" select Markvalue from PingBiao_TBInfoMx " +
                                                              " where BiaoDuanGuid='"+EscapeSqlValue(BiaoDuanGuid)+"' and DanWeiGuid= '"+ EscapeSqlValue(DanWeiGuid) + "' and BookMarkName='投标总价'")))
                {
                    return;
                }
                // The same query again, now parsed; text that does not parse as a decimal reads as
                // 0.
                TBHTotalPrice = ToDecimal(this.ExecuteToString(" select Markvalue from PingBiao_TBInfoMx " +
                                                               " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid= '" + EscapeSqlValue(DanWeiGuid) + "' and BookMarkName='投标总价'"), 0.00M);
                // Adds the error only when MethErrorItem has no ErrorType 26 row for this DanWei
                // yet. The recorded difference is TouBiaoTotal minus Markvalue: for example,
                // 1,000,500 − 1,000,000 = 500.
                if (IsPriceError(TotalPriceTB,TBHTotalPrice) && MethErrorItem.Select("DanWeiGuid='" + DanWeiGuid + "' and ErrorType=" + 26 + "").Length == 0)
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, "单项工程", "", "工程量清单报价=投标函报价", "工程量清单报价不等于投标函报价", "工程量清单报价不等于投标函报价", TBHTotalPrice, TotalPriceTB, "1", "26", TotalPriceTB - TBHTotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                }
            }
        }

        ///单位工程各项费用之和=总价
        protected virtual void MathCheck2(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Both sides sum je_OK of PingBiao_TB_FywjMx per DanWeiGCNo. JscwDwgczjConfig1 and
            // JscwDwgczjConfig2 are appended as raw SQL after the DanWei condition, so each must
            // continue the WHERE clause or be empty, and they decide which rows form the summed
            // side and which form the total side.
            if (QingBiaoCfgDL.JscwDwgczj == true)
            {
                DataView dv = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as SumTotalPrice from PingBiao_TB_FywjMx " +
                                                    " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " + JscwDwgczjConfig1 +
                                                    " group by DanWeiGCNo");
                DataView dv1 = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_FywjMx " +
                                                    " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " + JscwDwgczjConfig2 +
                                                    " group by DanWeiGCNo");

                // The lambda runs once per unit project in DanWeiGCNODv and reads both grouped
                // views by its DanWeiGCNo.
                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    // A DanWeiGCNo missing from a view makes GetDvValue return an empty string,
                    // which ToDecimal turns into 0. A unit project with rows on only one side is
                    // therefore compared against 0, and in the relative mode of IsPriceError a
                    // zero TotalPrice is never reported.
                    decimal SumTotalPrice = ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0.00M);
                    decimal TotalPrice = ToDecimal(this.GetDvValue(dv1, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        // Reported as ErrorType 7, with TotalPrice as the declared side and
                        // SumTotalPrice as the computed side.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "单位工程各项费用之和=总价", "专业为：" + DanWeiGCName + "的单位工程项目总价", "单位工程费汇总表", TotalPrice, SumTotalPrice, "1", "7", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
        }

        ///综合单价×数量＝总价
        protected virtual void MathCheck3(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Six row-level checks, each behind its own flag. They share dv and the two decimals,
            // each block replaces dv with its own query result, and every row whose product
            // differs from its declared total produces one error row.
            DataView dv = new DataView();
            decimal UnitPriceMultQuantity = 0.00M;
            decimal ZongHeTotalPrice = 0.00M;
            if (QingBiaoCfgDL.JscwQDZJ == true)
            {
                /*错误项QDZJ_JSCW_QD_ERROR2 清单子目综合单价×清单子目工程量＝清单子目综合总价 
                 * 清单的人工费+材料费+机械费+管理费+利润＝清单综合单价
                 */
                StringBuilder ItemSql = new StringBuilder();
                // The product ZongHeUnitPrice_OK*Quantity_OK is computed in SQL. A NULL in either
                // column gives a NULL product, and its DBNull value has empty text, which
                // ToDecimal reads as 0.
                ItemSql.Append("select DanWeiGCName, DanWeiGCNo,ZongHeUnitPrice_OK as ZongHeUnitPrice,Quantity_OK as Quantity,(ZongHeUnitPrice_OK*Quantity_OK) as  UnitPriceMultQuantity\r\n                , ZongHeTotalPrice_OK as ZongHeTotalPrice, QingDanNo,QingDanName,Unit from PingBiao_TB_QingDanItem \r\n                where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'");
                                
                dv = this.ExecuteDataView(ItemSql.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    // Both locals are reassigned for every row before the comparison, so no value
                    // carries over from an earlier row or block.
                    UnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0.00M);
                    ZongHeTotalPrice = ToDecimal(dv[i]["ZongHeTotalPrice"], 0.00M);
                    // Item-level ErrorType 1. TotalPrice gets the declared ZongHeTotalPrice and
                    // CalTotalPrice gets the product: for example, 12.50 × 8 = 100.00 against a
                    // declared 98.00 gives a difference of 2.00.
                    if (IsPriceError(UnitPriceMultQuantity, ZongHeTotalPrice))
                    {
                       
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNO"].ToString(), "综合单价×数量＝总价", "清单错误：编码为："+dv[i]["QingDanNo"].ToString()??"", dv[i]["QingDanNo"].ToString()??"", ZongHeTotalPrice, UnitPriceMultQuantity, "1", "1", UnitPriceMultQuantity - ZongHeTotalPrice, dv[i]["QingDanName"].ToString(), dv[i]["Unit"].ToString(), ToDecimal(dv[i]["Quantity"],0.00M), ToDecimal(dv[i]["ZongHeUnitPrice"], 0.00M),0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                }
            }
            // JscwCSXM1JEConfig is appended raw to the WHERE clause of this query, so it must
            // continue that clause or be empty.
            if (QingBiaoCfgDL.JscwCSXM1JE == true)
            {
                /*错误项CSXM_ERR_JSCW_1JE  措施项目#1基数×费率＝金额
                  * 合计
                  */
                StringBuilder ItemSql = new StringBuilder();
                // The query returns js_OK divided by 100.0 as Quantity, and the product with fl is
                // formed in C#, not in SQL. For example, fl 3 and js 50,000 give 3 × 500 = 1,500,
                // which is compared with je.
                ItemSql.Append("select DanWeiGCName, DanWeiGCNo,fl_OK as fl,(js_OK/100.0) as Quantity,je_OK as je ,mc ,xh ,js_OK as js from PingBiao_TB_Csxm1Mx \r\n                         where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'" + JscwCSXM1JEConfig);
                dv = this.ExecuteDataView(ItemSql.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    UnitPriceMultQuantity = ToDecimal(dv[i]["fl"], 0.00M) * ToDecimal(dv[i]["Quantity"], 0.00M);
                    ZongHeTotalPrice = ToDecimal(dv[i]["je"], 0.00M);
                    if (IsPriceError(UnitPriceMultQuantity, ZongHeTotalPrice))
                    {
                        // Reported as ErrorType 2. The Quantity argument receives fl, UnitPrice
                        // receives the undivided js value, and Unit is left empty.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNO"].ToString(), "基数×费率＝金额", "措施项目一错误：项目为：" + dv[i]["mc"].ToString()??"", dv[i]["mc"].ToString()??"", ZongHeTotalPrice, UnitPriceMultQuantity, "1", "2", UnitPriceMultQuantity - ZongHeTotalPrice,dv[i]["mc"].ToString(),"" ,ToDecimal( dv[i]["fl"],0.00M), ToDecimal(dv[i]["js"],0.00M), 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                }
            }
            if (QingBiaoCfgDL.JscwCSXM2HJ == true)
            {
                /*错误项CSXM_ERR_JSCW_2HJ  措施项目#2错误
                  * 清单子目综合单价*清单子目工程量=清单子目综合总价
                  */
                StringBuilder ItemSql = new StringBuilder();
                // The same unit price × quantity comparison on PingBiao_TB_MeasureItem rows,
                // reported as ErrorType 3 and labelled by MeasureItemName.
                ItemSql.Append(" select DanWeiGCName, DanWeiGCNo,ZongHeUnitPrice_OK as ZongHeUnitPrice ,Quantity_OK as Quantity,(ZongHeUnitPrice_OK * Quantity_OK)as UnitPriceMultQuantity,\r\n                         ZongHeTotalPrice_OK as ZongHeTotalPrice,MeasureItemName,ordernum,Unit"+
"  from PingBiao_TB_MeasureItem\r\n                         where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' ");
              
                dv = this.ExecuteDataView(ItemSql.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    UnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0.00M);
                    ZongHeTotalPrice = ToDecimal(dv[i]["ZongHeTotalPrice"], 0.00M);
                    if (IsPriceError(UnitPriceMultQuantity, ZongHeTotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNO"].ToString(), "综合单价×数量＝总价", "措施项目二错误：名称为：" + dv[i]["MeasureItemName"].ToString()??"", dv[i]["MeasureItemName"].ToString()??"", ZongHeTotalPrice, UnitPriceMultQuantity, "1", "3", UnitPriceMultQuantity - ZongHeTotalPrice, dv[i]["MeasureItemName"].ToString(), dv[i]["Unit"].ToString(), ToDecimal(dv[i]["Quantity"], 0.00M), ToDecimal(dv[i]["ZongHeUnitPrice"], 0.00M), 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                }
            }
            // PingBiao_TB_JiRiGMX rows compare zhdj_OK × zdsl_OK against zhhj_OK, reported as
            // ErrorType 18 with mc as the name and dw as the unit.
            if (QingBiaoCfgDL.JscwJRGXMHJ == true)
            {
                /*错误项JRGXM_ERR_JSCW_1HJ  计日工项目#1错误
                 * 计日工项目的人工费综合单价×暂定数量=合计错误
                 * 计日工材料综合单价×暂定数量=合计错误
                    计日工机械综合单价×暂定数量=合计错误
                    计日工项目费用综合单价×暂定数量=合计错误
                */
                StringBuilder ItemSql = new StringBuilder();
                ItemSql.Append("select DanWeiGCName, DanWeiGCNo,zhdj_OK as zhdj,zdsl_OK as zdsl,(zhdj_OK*zdsl_OK) as UnitPriceMultQuantity,zhhj_OK as zhhj,mc,xh,dw from PingBiao_TB_JiRiGMX \r\n                         where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' ");
               
                dv = this.ExecuteDataView(ItemSql.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    UnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0.00M);
                    ZongHeTotalPrice = ToDecimal(dv[i]["zhhj"], 0.00M);
                    if (IsPriceError(UnitPriceMultQuantity, ZongHeTotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNO"].ToString(), "综合单价×数量＝总价", "计日工错误：名称为：" + dv[i]["mc"].ToString()??"", dv[i]["mc"].ToString()??"", ZongHeTotalPrice, UnitPriceMultQuantity, "1", "18", UnitPriceMultQuantity - ZongHeTotalPrice, dv[i]["mc"].ToString(), dv[i]["dw"].ToString(), ToDecimal(dv[i]["zdsl"], 0.00M), ToDecimal(dv[i]["zhdj"], 0.00M), 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                }
            }
            // PingBiao_TB_CaiLiaoZGMX rows compare Dj_OK × sl_OK against hj_OK, reported as
            // ErrorType 19.
            if (QingBiaoCfgDL.JscwZGJCLHJ == true)
            {
                /*暂估材料综合单价×暂定数量=合计错误
                    */
                StringBuilder ItemSql = new StringBuilder();
                ItemSql.Append("select DanWeiGCName, DanWeiGCNo,xh,Dj_OK as dj ,sl_OK as sl,(Dj_OK*sl_OK) as UnitPriceMultQuantity,hj_OK as hj,mc,dw from PingBiao_TB_CaiLiaoZGMX \r\n                       where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' ");
               
                dv = this.ExecuteDataView(ItemSql.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    UnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0.00M);
                    ZongHeTotalPrice = ToDecimal(dv[i]["hj"], 0.00M);
                    if (IsPriceError(UnitPriceMultQuantity, ZongHeTotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNO"].ToString(), "综合单价×数量＝总价", "暂估材料错误：名称为：" + dv[i]["mc"].ToString()??"", dv[i]["mc"].ToString()??"", ZongHeTotalPrice, UnitPriceMultQuantity, "1", "19", UnitPriceMultQuantity - ZongHeTotalPrice, dv[i]["mc"].ToString(),dv[i]["dw"].ToString(), ToDecimal(dv[i]["sl"], 0.00M), ToDecimal(dv[i]["dj"], 0.00M),0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                }
            }
            // PingBiao_TB_FbrgyclMx rows compare dj_OK × sl_OK against hj_OK, reported as
            // ErrorType 20.
            if (QingBiaoCfgDL.JscwJGCLHJ == true)
            {
                /*甲供材料综合单价×暂定数量=合计错误
                    */
                StringBuilder ItemSql = new StringBuilder();
                ItemSql.Append("select DanWeiGCName, DanWeiGCNo,xh, dj_OK as dj,sl as sl,(dj_OK*sl_OK) as UnitPriceMultQuantity,hj_OK as  hj,mc,dw from PingBiao_TB_FbrgyclMx \r\n                     where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' ");
                dv = this.ExecuteDataView(ItemSql.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    UnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0.00M);
                    ZongHeTotalPrice = ToDecimal(dv[i]["hj"], 0.00M);
                    if (IsPriceError(UnitPriceMultQuantity, ZongHeTotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNO"].ToString(), "综合单价×数量＝总价", "甲供材料错误：名称为：" + dv[i]["mc"].ToString()??"", dv[i]["mc"].ToString()??"", ZongHeTotalPrice, UnitPriceMultQuantity, "1", "20", UnitPriceMultQuantity - ZongHeTotalPrice, dv[i]["mc"].ToString(), dv[i]["dw"].ToString(), ToDecimal(dv[i]["sl"], 0.00M), ToDecimal(dv[i]["dj"], 0.00M), 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                }
            }
        }

        ///人工费+材料费+机械费+管理费+利润＝综合单价
        protected virtual void MathCheck4(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Two row-level checks that add five price components in SQL and compare the sum with
            // the declared composite unit price of the same row.
            decimal SumPrice = 0.00M;
            decimal ZongHeUnitPrice = 0.00M;
            DataView dv = new DataView();
            if (QingBiaoCfgDL.JscwQDZHDJ == true)
            {/*清单子目参数错误
                */
                StringBuilder ItemSql = new StringBuilder();
                // A NULL in any of the five _OK columns makes SumPrice NULL, which ToDecimal reads
                // as 0. For example, 30 + 50 + 10 + 6 + 4 = 100 against 98 gives a difference of
                // 2.
                ItemSql.Append(" select DanWeiGCName,DanWeiGCNo,(LaborUnitPrice_OK+MaterialUnitPrice_OK+MachineUnitPrice_OK+OverheadUnitPrice_OK+Profit_OK) as SumPrice,ZongHeUnitPrice_OK as ZongHeUnitPrice,\r\n                        QingDanNo,QingDanName,Unit,LaborUnitPrice_OK as LaborUnitPrice ,MaterialUnitPrice_OK as MaterialUnitPrice,\r\n                        MachineUnitPrice_OK as MachineUnitPrice,OverheadUnitPrice_OK as OverheadUnitPrice,Profit_OK as Profit,Quantity_OK as Quantity from PingBiao_TB_QingDanItem                \r\n                        where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'");
                
                dv = this.ExecuteDataView(ItemSql.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    SumPrice = ToDecimal(dv[i]["SumPrice"], 0.00M);
                    ZongHeUnitPrice = ToDecimal(dv[i]["ZongHeUnitPrice"], 0.00M);
                    if (IsPriceError(SumPrice, ZongHeUnitPrice))
                    {
                        // Reported as ErrorType 8. The five component arguments are passed as 0
                        // for this table.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNO"].ToString(),  "人工费+材料费+机械费+管理费+利润＝综合单价", "清单错误：编码为：" + dv[i]["QingDanNo"].ToString() ?? "", dv[i]["QingDanNo"].ToString() ?? "", ZongHeUnitPrice, SumPrice, "1", "8", SumPrice - ZongHeUnitPrice, dv[i]["QingDanName"].ToString(), dv[i]["Unit"].ToString(),ToDecimal(dv[i]["Quantity"],0.00M),ToDecimal( dv[i]["ZongHeUnitPrice"],0.00M), 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                }
            }
            if (QingBiaoCfgDL.JscwCSXMZHDJ == true)
            {/*措施项目计算错误
                */
                StringBuilder ItemSql = new StringBuilder();
                // The sum uses the _OK columns, but the component columns returned for the record
                // are the ones without the _OK suffix. Those are what the ErrorType 9 row stores
                // beside Quantity and ZongHeUnitPrice.
                ItemSql.Append(" select DanWeiGCName,DanWeiGCNo,(LaborUnitPrice_OK+MaterialUnitPrice_OK+MachineUnitPrice_OK+OverheadUnitPrice_OK+Profit_OK) as SumPrice,\r\n                                    ZongHeUnitPrice_OK as ZongHeUnitPrice,MeasureItemName,Unit,LaborUnitPrice,MaterialUnitPrice,\r\n                                    MachineUnitPrice,OverheadUnitPrice,Quantity,Profit from PingBiao_TB_MeasureItem                \r\n                        where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'");
              
                dv = this.ExecuteDataView(ItemSql.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    SumPrice = ToDecimal(dv[i]["SumPrice"], 0.00M);
                    ZongHeUnitPrice = ToDecimal(dv[i]["ZongHeUnitPrice"], 0.00M);
                    if (IsPriceError(SumPrice, ZongHeUnitPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNO"].ToString(),"人工费+材料费+机械费+管理费+利润＝综合单价", "措施项目错误：名称为：" + dv[i]["MeasureItemName"].ToString() ?? "", dv[i]["MeasureItemName"].ToString() ?? "", ZongHeUnitPrice, SumPrice, "1", "9", SumPrice - ZongHeUnitPrice, dv[i]["MeasureItemName"].ToString(), dv[i]["Unit"].ToString(), ToDecimal(dv[i]["Quantity"], 0.00M), ToDecimal(dv[i]["ZongHeUnitPrice"], 0.00M), ToDecimal(dv[i]["LaborUnitPrice"], 0.00M), ToDecimal(dv[i]["MaterialUnitPrice"], 0.00M), ToDecimal(dv[i]["MachineUnitPrice"], 0.00M), ToDecimal(dv[i]["OverheadUnitPrice"], 0.00M), ToDecimal(dv[i]["Profit"],0.00M));
                    }
                }
            }
        }
        ///分部分项
        protected virtual void MathCheck1(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Captured by every lambda below; each iteration assigns both before comparing them.
            decimal SumTotalPrice = 0.00M;
            decimal TotalPrice = 0.00M;
            // Loaded once and shared by several checks. It holds je_OK and zgj_OK summed per
            // DanWeiGCNo and fyxlb, so a unit project has one row per fyxlb. Checks pick one row
            // through GetDataViewValue with DanWeiGCNo plus a config expression.
            DataView fywjmxDV = this.ExecuteDataView("select DanWeiGCNo,fyxlb,sum(je_OK) as totalPrice,sum(zgj_OK) as zjg from PingBiao_TB_FywjMx " +
                                                     " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'"+
                                                     " group by DanWeiGCNo,fyxlb");
            // dv1 is grouped by both DanWeiGCNo and DanWeiGCName; if one number carries two names,
            // GetDvValue reads only the first matching row.
            if (QingBiaoCfgDL.JscwXMQDHJError == true)
            {/*错误项XMQD_JSCW_ERROR1   项目清单与计价的 单位工程按费用项类别的合计之和相等
              */
                DataView dv1 = this.ExecuteDataView("select DanWeiGCNo,DanWeiGCName,sum(ZongHeTotalPrice_OK) as sumPrice from PingBiao_TB_QingDanItem " +
                                          "  where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'" +
                                          " group by  DanWeiGCNo,DanWeiGCName");
                LoopDanWeiGC((DanWeiGCName,DanWeiGCNo)=> 
                {
                    SumTotalPrice = ToDecimal(this.GetDvValue(dv1, "DanWeiGCNo='" + DanWeiGCNo + "'", "sumPrice"), 0.00M);
                    // JscwXMQDHJErrorConfig is joined with "and" into a DataView RowFilter, so it
                    // must be a RowFilter expression over this view's columns (DanWeiGCNo, fyxlb,
                    // totalPrice, zjg), not SQL text. When several rows match, only the first
                    // row's totalPrice is used.
                    TotalPrice = ToDecimal(this.GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + JscwXMQDHJErrorConfig, "totalPrice"), 0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        // Reported as ErrorType 4, with the fywjmx amount as TotalPrice and the
                        // QingDanItem sum as CalTotalPrice.
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的清单费用总价", "分部分项工程量清单计价表", TotalPrice, SumTotalPrice, "1", "4", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
            if (QingBiaoCfgDL.JscwCSXMQDJJHJError == true)
            {/*错误项CSXMQD_JSCW_ERROR2  项目清单与计价的  措施项目清单计价表按费用项类别的合计之和相等 */
                DataView dv = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as SumTotalPriceCS1 from PingBiao_TB_Csxm1Mx " +
                                                   " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'" + JscwCSXMQDJJHJErrorConfig1 +
                                                   " group by DanWeiGCNo" );
                // Measure items count only when quantity_ok is present and above 0, while the
                // PingBiao_TB_Csxm1Mx side is narrowed by JscwCSXMQDJJHJErrorConfig1 as raw SQL.
                DataView dv2 = this.ExecuteDataView(" select DanWeiGCNo,sum(ZongHeTotalPrice_OK) as SumTotalPriceCS2 from PingBiao_TB_MeasureItem " +
                                                   " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'" + " and quantity_ok is not null and quantity_ok>0 "+
                                                   " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    decimal SumTotalPriceCS1 = ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPriceCS1"), 0.00M);
                    decimal SumTotalPriceCS2 = ToDecimal(this.GetDvValue(dv2, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPriceCS2"), 0.00M);
                    // The two sums are added before comparing: for example, 20,000 + 35,000 =
                    // 55,000 against the fywjmx total chosen by JscwCSXMQDJJHJErrorConfig2. A
                    // mismatch is ErrorType 5.
                    SumTotalPrice = SumTotalPriceCS1 + SumTotalPriceCS2;
                    TotalPrice = ToDecimal(this.GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + JscwCSXMQDJJHJErrorConfig2, "totalPrice"), 0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的措施项目清单费用总价", "措施项目清单计价表", TotalPrice, SumTotalPrice, "1", "5", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
            // The OtherItem TotalPrice_OK sum per unit project is compared with the fywjmx row
            // that JscwQTXMHJErrorConfig2 picks. This mismatch is also written with ErrorType 5,
            // so the rows are told apart by TSXX and ErrorDW.
            if (QingBiaoCfgDL.JscwQTXMHJError == true)
            {/*错误项 QTXM_JSCW_ERROR1  项目清单与计价的 其它项目清单计价表按费用项类别的合计之和相等
              */
                DataView dv = this.ExecuteDataView(" select DanWeiGCNo,sum(TotalPrice_OK) as SumTotalPrice from PingBiao_TB_OtherItem " +
                                                    " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " + JscwQTXMHJErrorConfig1 +
                                                    " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0.00M);
                    TotalPrice = ToDecimal(this.GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + JscwQTXMHJErrorConfig2 , "totalPrice"),0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的其他项目费用总价", "其他项目清单计价表", TotalPrice, SumTotalPrice, "1", "5", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
            // JiRiGmx zhhj_OK sums under JscwJRGRGErrorConfig1 are compared against JiRiGBT je_OK
            // sums under JscwJRGRGErrorConfig2. Both config strings are raw SQL and decide which
            // rows each side covers; a mismatch is ErrorType 11.
            if (QingBiaoCfgDL.JscwJRGRGError == true)
            {/*JRGXM_ERR_JSCW_1RG 计日工清单与计价的计日工项目人工小计按费用项类别的合计相等
              */
                DataView dv = this.ExecuteDataView(" select DanWeiGCNo,sum(zhhj_OK) as SumTotalPrice from PingBiao_TB_JiRiGmx  " +
                                                    " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " + JscwJRGRGErrorConfig1 +
                                                    " group by DanWeiGCNo"
                                                    );
                DataView dv1 = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT  " +
                                                    " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'" + JscwJRGRGErrorConfig2 +
                                                    " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0.00M);
                    TotalPrice = ToDecimal(this.GetDvValue(dv1, "DanWeiGCNo='" + DanWeiGCNo + "'" , "totalPrice"), 0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目人工小计", "计日工项目人工小计", TotalPrice, SumTotalPrice, "1", "11",SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
            // Same shape as the check above with the JscwJRGCLErrorConfig pair, reported as
            // ErrorType 12.
            if (QingBiaoCfgDL.JscwJRGCLError == true)
            {/*错误项JRGXM_ERR_JSCW_1HJ  计日工清单与计价的计日工项目材料小计按费用项类别的合计相等
              */
                DataView dv = this.ExecuteDataView(" select DanWeiGCNo,sum(zhhj_OK) as SumTotalPrice from PingBiao_TB_JiRiGmx  " +
                                                    " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " + JscwJRGCLErrorConfig1 +
                                                    " group by DanWeiGCNo"
                                                    );
                DataView dv1 = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT  " +
                                                    " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " + JscwJRGCLErrorConfig2 +
                                                    " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0.00M);
                    TotalPrice = ToDecimal(this.GetDvValue(dv1, "DanWeiGCNo='" + DanWeiGCNo + "'","totalPrice"), 0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目材料小计", "计日工项目材料小计", TotalPrice, SumTotalPrice, "1", "12", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
            // Same shape again with the JscwJRGJXErrorConfig pair, reported as ErrorType 13.
            if (QingBiaoCfgDL.JscwJRGJXError == true)
            {/*错误项JRGXM_ERR_JSCW_1JX 计日工项目机械小计
              */
                DataView dv = this.ExecuteDataView(" select DanWeiGCNo,sum(zhhj_OK) as SumTotalPrice from PingBiao_TB_JiRiGmx  " +
                                                    " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " + JscwJRGJXErrorConfig1 +
                                                    " group by DanWeiGCNo"
                                                    );
                DataView dv1 = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT  " +
                                                    " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " + JscwJRGJXErrorConfig2 +
                                                    " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0.00M);
                    TotalPrice = ToDecimal(this.GetDvValue(dv1, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目机械小计", "计日工项目机械小计", TotalPrice, SumTotalPrice, "1", "13", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
            // JiRiGBT je_OK summed under JscwJRGXMFYZJErrorConfig1 is compared against the
            // OtherItem TotalPrice_OK sum under JscwJRGXMFYZJErrorConfig2, reported as ErrorType
            // 14.
            if (QingBiaoCfgDL.JscwJRGXMFYZJError == true)
            {/*JRGCX_ERR_JSCW_1ZXMFYZJ  计日工项目费用总价
              */
                DataView dv = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as SumTotalPrice from PingBiao_TB_JiRiGBT  " +
                                                     " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " + JscwJRGXMFYZJErrorConfig1 +
                                                     " group by DanWeiGCNo");
                DataView dv1 = this.ExecuteDataView(" select DanWeiGCNo,sum(TotalPrice_OK) as totalPrice from PingBiao_TB_OtherItem " +
                                                   " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " + JscwJRGXMFYZJErrorConfig2 +
                                                   " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0.00M);
                    TotalPrice = ToDecimal(this.GetDvValue(dv1, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目费用总价", "计日工项目清单计价表", TotalPrice, SumTotalPrice, "1", "14", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
            // The ZongChengBFWFMX side takes every row of the DanWei unfiltered; only the
            // OtherItem side is narrowed by JscwZCBFUFXMQDJJBErrorConfig. A mismatch is ErrorType
            // 15.
            if (QingBiaoCfgDL.JscwZCBFUFXMQDJJBError == true)
            {/*错误项ZCBFWF_JSCW_ERROR1总承包服务费项目清单按费用项类别的合计之和相等
              */
                DataView dv = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as SumTotalPrice from PingBiao_TB_ZongChengBFWFMX " +
                                                    " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " +
                                                    " group by DanWeiGCNo");
                DataView dv1 = this.ExecuteDataView(" select DanWeiGCNo,sum(TotalPrice_OK) as totalPrice from PingBiao_TB_OtherItem " +
                                                   " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'" + JscwZCBFUFXMQDJJBErrorConfig +
                                                   " group by DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0.00M);
                    TotalPrice = ToDecimal(this.GetDvValue(dv1, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的总承包服务费项目费用总价", "总承包服务费项目清单计价表", TotalPrice, SumTotalPrice, "1", "15", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
            // QingDanItem zgj_OK sums are compared with the zjg column of the same fywjmx row the
            // ErrorType 4 check selects, because both use JscwXMQDHJErrorConfig. A mismatch is
            // ErrorType 16.
            if (QingBiaoCfgDL.JscwQdzgjError == true)
            {
                DataView dv = this.ExecuteDataView(" select DanWeiGCNo,sum(zgj_OK) as SumTotalPrice from PingBiao_TB_QingDanItem  " +
                                               " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " +
                                               " group by  DanWeiGCNo");

                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0.00M);
                    TotalPrice = ToDecimal(this.GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + JscwXMQDHJErrorConfig, "zjg"), 0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的清单暂估价合计", "清单暂估价合计", TotalPrice, SumTotalPrice, "1", "16", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
            // MeasureItem zgj_OK sums are compared against zjg of the fywjmx row chosen by
            // JscwCSXMQDJJHJErrorConfig2, as in the ErrorType 5 check. This is also recorded as
            // ErrorType 16.
            if (QingBiaoCfgDL.JscwCszgjError == true)
            {
                DataView dv = this.ExecuteDataView(" select DanWeiGCNo,sum(zgj_OK) as SumTotalPrice from PingBiao_TB_MeasureItem  " +
                                                   " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' " +
                                                   " group by  DanWeiGCNo");
                LoopDanWeiGC((DanWeiGCName, DanWeiGCNo) =>
                {
                    SumTotalPrice = ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0.00M);
                    TotalPrice = ToDecimal(this.GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + JscwCSXMQDJJHJErrorConfig2, "zjg"), 0.00M);
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的措施暂估价合计", "措施暂估价合计", TotalPrice, SumTotalPrice, "1", "16", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                    }
                });
            }
        }

        ///各单位工程造价之和＝工程造价
        protected virtual void MathCheck5(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // Section-level check: je_OK summed over all unit projects of the DanWei, narrowed by
            // JscwGCZZJConfig, is compared against TouBiaoTotal of the
            // PingBiao_TouBiao_DetailBaoJia row with OrderNum = 0.
            if (QingBiaoCfgDL.JscwGCZZJ == true)
            {/*错误项DWGC_JSCW_ERROR1单位工程总价之和=工程总造价
              */
                decimal SumTotalPrice = 0.00M;
                decimal TotalPrice = 0.00M;
                DataView dv = new DataView();
                SumTotalPrice = ToDecimal(this.ExecuteToString(" select sum(Je_OK) as sumPrice from PingBiao_TB_FywjMx " +
                                                               " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "'" + JscwGCZZJConfig), 0.00M);
                TotalPrice = ToDecimal(this.ExecuteToString(" select TouBiaoTotal as TotalPrice from PingBiao_TouBiao_DetailBaoJia " +
                                                            " where BiaoDuanGuid='" + EscapeSqlValue(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSqlValue(DanWeiGuid) + "' and OrderNum = 0"),0.00M);
                // The guard keeps at most one ErrorType 10 row per DanWei in MethErrorItem.
                // DanWeiGCNO is empty for this section-level row.
                if (IsPriceError(SumTotalPrice, TotalPrice) && MethErrorItem.Select("DanWeiGuid='" + DanWeiGuid + "' and ErrorType=" + 10 + "").Length == 0)
                {
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, "单项工程", "", "单位工程总价之和=工程总造价", "单项工程总价", "单项工程费汇总表", TotalPrice, SumTotalPrice, "1", "10", SumTotalPrice - TotalPrice, "", "", 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M);
                }
            }
        }
        /// <summary>
        /// 偏差值是否偏差
        /// </summary>
        /// <param name="SumTotalPrice"></param>
        /// <param name="TotalPrice"></param>
        /// <returns></returns>
        protected virtual bool IsPriceError(decimal SumTotalPrice, decimal TotalPrice)
        {
            bool IsError = false;
            // Mode "ChaE" compares the absolute difference with MathCheckData. With a threshold of
            // 1.00, 100.50 and 99.00 differ by 1.50 and are reported, while a difference of
            // exactly 1.00 is not, because the test is strict.
            if (QingBiaoCfgDL.MathCheckMothed == "ChaE")
            {
                if (Math.Abs(SumTotalPrice - TotalPrice) > QingBiaoCfgDL.MathCheckData)
                {
                    IsError = true;
                }
            }
            else//"XDWC"
            {
                // Any other mode uses the difference relative to TotalPrice. With a threshold of
                // 0.01, 101.5 against 100 gives 0.015 and is reported. A TotalPrice of 0 is never
                // reported in this mode, which also avoids a division by zero.
                if ((TotalPrice != 0.00M) &&(Math.Abs((SumTotalPrice - TotalPrice) / TotalPrice ) > QingBiaoCfgDL.MathCheckData))
                {
                    IsError = true;
                }
            }
            return IsError;
        }
        /// <summary>
        /// Leaves the RowFilter set on dv after returning, and each loop above re-filters before
        /// every read. No match returns an empty string, which callers pass to ToDecimal to get 0;
        /// several matches return the first row's value.
        /// </summary>
        protected string GetDvValue(DataView dv, string RowFilter, string Field)
        {
            dv.RowFilter = RowFilter;
            if (dv.Count == 0)
            {
                return "";
            }
            return dv[0][Field].ToString();
        }
        /// <summary>
        /// Returns defaultValue for null, for values whose text is empty (DBNull included) and for
        /// text that decimal.TryParse rejects. Parsing follows the current culture's number format.
        /// </summary>
        protected decimal ToDecimal(object str, decimal defaultValue)
        {
            if (str == null)
            {
                return defaultValue;
            }
            if (str.ToString() == "")
            {
                return defaultValue;
            }
            decimal value = 0;
            if (!decimal.TryParse(str.ToString(), out value))
            {
                value = defaultValue;
            }
            return value;
        }
        /// <summary>
        /// Unlike GetDvValue, this restores the previous RowFilter before returning, so the shared
        /// fywjmxDV is back to its earlier filter for the next check. It returns null when nothing
        /// matches, which ToDecimal turns into the default.
        /// </summary>
        protected object GetDataViewValue(DataView dv, string RowFilter, string Field)
        {
            string SaveFilter = dv.RowFilter;
            dv.RowFilter = RowFilter;

            object ret = null;
            if (dv.Count > 0)
            {
                ret = dv[0][Field];
            }
            dv.RowFilter = SaveFilter;
            return ret;
        }
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: for example,
        /// a'b becomes a''b. Null becomes an empty string.
        /// </summary>
        protected static string EscapeSqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Callback shape for LoopDanWeiGC, receiving one unit project's name and number.
        /// </summary>
        public delegate void LoopDanWeiGCFunc(string DanWeiGCName, string DanWeiGCNo);
        /// <summary>
        /// This check works per DanWei only, so asking for a single unit project always throws.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            throw new Exception("计算错误检查不支持分单位工程");
        }
        /// <summary>
        /// Builds one error row from a new Guid as RowGuid followed by the arguments in fieldList
        /// order, and appends it to dtError, the shared MethErrorItem buffer. Rows.Add maps values
        /// by position, so the 23 entries must match the table's columns. Every call in this class
        /// passes ISTiaoZheng as "1" and TiaoZhengPrice as CalTotalPrice minus TotalPrice.
        /// </summary>
        public void InsertError_MathError(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCName, string DanWeiGCNO, string Formula, string TSXX, string ErrorDW, decimal TotalPrice, decimal CalTotalPrice, string ISTiaoZheng, string ErrorType, decimal TiaoZhengPrice, string Name, string Unit, decimal Quantity, decimal UnitPrice, decimal LaborUnitPrice, decimal MaterialUnitPrice, decimal MachineUnitPrice, decimal OverheadUnitPrice, decimal Profit)
        {
            object[] EvalOwerObj = new object[] { System.Guid.NewGuid().ToString(), BiaoDuanGuid,DanWeiGuid,DanWeiName,DanWeiGCName,DanWeiGCNO,Formula, TSXX, ErrorDW, TotalPrice, CalTotalPrice, ISTiaoZheng, ErrorType, TiaoZhengPrice, Name, Unit, Quantity, UnitPrice, LaborUnitPrice, MaterialUnitPrice, MachineUnitPrice, OverheadUnitPrice, Profit };
            dtError.Rows.Add(EvalOwerObj);
        }

        /// <summary>
        /// Deletes every stored math-error row for the section in the BiaoDuanGuid field, whichever
        /// DanWei the row belongs to.
        /// </summary>
        public void DeleteMathErrorsItems()
        {
            this.ExecuteNonQuery("delete from " + this.tableName + " where BiaoDuanGuid='" + EscapeSqlValue(this.BiaoDuanGuid) + "'");
        }

        /// <summary>
        /// Per-DanWei error buffer shared by all checks. It stays null until the first
        /// three-argument CheckItem call, so the checks and InsertError_MathError rely on that call
        /// having run first.
        /// </summary>
        protected DataTable MethErrorItem = null;

        protected string tableName = "";
        protected string fieldList = "";

        /// <summary>
        /// Reset performs the same section-wide delete as DeleteMathErrorsItems.
        /// </summary>
        public override void QingBiao_Reset()
        {
            this.ExecuteNonQuery("delete from " + this.tableName + " where BiaoDuanGuid='" + EscapeSqlValue(this.BiaoDuanGuid) + "'");
        }
    }
}
