/*
 * Checks one bidder's unit project for arithmetic errors in its bill of quantities and writes each
 * finding as a row for PingBiao_Eval_MathErrors. When JscwXMQDHJError is set, CheckItem compares
 * the section total with the sum of the level-one items, then compares each item at levels one to
 * three with the sum of its direct children. When JscwQDZJ is set, it compares every item's unit
 * price times quantity with its stated total. Each comparison goes through IsPriceError, each
 * finding is appended by InsertError_MathError, and the table is saved once at the end.
 */
using System;
using System.Data;
using Alvorio.PingBiao.QingBiao.Entity;
using System.Text;

namespace Alvorio.PingBiao.QingBiao.Eco_JT
{
    /// <summary>
    /// 数学错误项检查
    /// </summary>
    public class DB_PingBiao_Eval_MathErrors : QingBiaoBase
    {
        /// <summary>
        /// 错误清单
        /// </summary>
        protected DataTable MethErrorItem;

        /// <summary>
        /// 表名
        /// </summary>
        protected string tableName = "";
        /// <summary>
        /// 字段列表
        /// </summary>
        protected string fieldList = "";

        public DB_PingBiao_Eval_MathErrors()
        {
            tableName = "PingBiao_Eval_MathErrors";
            // fieldList is the column order that InsertError_MathError fills by position, so the
            // two must change together; tableName is both the save target and the table
            // QingBiao_Reset deletes from.
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGuid,DanWeiName,DanWeiGCName,DanWeiGCNO,Formula,TSXX,ErrorDW,TotalPrice,CalTotalPrice,ISTiaoZheng,ErrorType,TiaoZhengPrice,Name,Unit,Quantity,UnitPrice,LaborUnitPrice,MaterialUnitPrice,MachineUnitPrice,OverheadUnitPrice,Profit";
        }

        /// <summary>
        /// Every query below is filtered by the section, bidder and unit project identifiers, each
        /// passed through EscapeSql; DanWeiName and DanWeiGCName are only copied into the error
        /// rows.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            // MethErrorItem is replaced before any row is added, and the rows added below are
            // saved from this table at the end of this call.
            MethErrorItem = BeginInsert(tableName, fieldList);
            //清单项目计算错误检查
            if (QingBiaoCfg.JscwXMQDHJError)
            {

                //清单项目合计
                decimal sumQDXMHJ = Convert.ToDecimal(ExecuteDataView("select * from PingBiao_TB_QdFb where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and lb='1'")[0]["JE"]);
                // The JE total read just above comes from the lb='1' row of PingBiao_TB_QdFb; that
                // query must return a row with a non-null JE, or the [0] index or
                // Convert.ToDecimal throws. The items are loaded once, ordered by QingDanNo, and
                // all four level checks select from this one in-memory table.
                DataView dvQingDanItem = ExecuteDataView("select * from PingBiao_TB_QingDanItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' order by QingDanNo");
                DataRow[] drFirstLevel = dvQingDanItem.Table.Select("js='1'");
                //清单项目合价
                decimal xiangmuTotal = 0;
                //清单项目明细合价
                decimal qingdanTotal = 0;
                //清单项目一级合计检查
                for (int m = 0; m < drFirstLevel.Length; m++)
                {
                    qingdanTotal += Convert.ToDecimal(drFirstLevel[m]["ZongHeTotalPrice"]);
                }
                // The section JE is the expected value, and in percentage mode the item sum is the
                // divisor. Example under ChaE with MathCheckData 5: JE 1000 and items summing to
                // 990 differ by 10 > 5, so a row records 1000, 990 and TiaoZhengPrice −10. The
                // message uses the xh of the first item in QingDanNo order.
                if (IsPriceError(sumQDXMHJ, qingdanTotal))
                {
                    //插入错误信息
                    InsertError_MathError(ref MethErrorItem, BiaoDuanGuid,
                        DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo,
                        "清单项目合计（一级）=清单项明细合计", "清单编码为：" + dvQingDanItem[0]["xh"] + "的清单费用总价",
                        "分部分项工程量清单计价表",
                       sumQDXMHJ, qingdanTotal, "0", "4", qingdanTotal - sumQDXMHJ, "", "", 0, 0, 0, 0, 0, 0, 0
                    );

                }

                //清单项目二级合计检查
                //二级清单检查不保留try，如果某个清单二级合计和报错误程序需要重新调整
                xiangmuTotal = 0;
                // For each level-one item, its children are the js='2' rows whose Parent_Qdbm
                // equals its QingDanNo. EscapeSql keeps that number a single literal inside the
                // Select expression.
                for (int m = 0; m < drFirstLevel.Length; m++)
                {
                    xiangmuTotal = Convert.ToDecimal(drFirstLevel[m]["ZongHeTotalPrice"]);
                    DataRow[] drSecondLevel = dvQingDanItem.Table.Select("js='2' and Parent_Qdbm='" + EscapeSql(drFirstLevel[m]["QingDanNo"].ToString()) + "'");
                    // An item with no children has nothing to add up, so it is skipped rather than
                    // compared with 0.
                    if (drSecondLevel.Length == 0)
                    {
                        continue;
                    }
                    // The sum restarts for each parent, so one parent's children do not carry into
                    // the next.
                    qingdanTotal = 0;
                    for (int n = 0; n < drSecondLevel.Length; n++)
                    {
                        qingdanTotal += Convert.ToDecimal(drSecondLevel[n]["ZongHeTotalPrice"]);
                    }
                    // Example: a parent total of 500 with children of 200 and 290 gives 490, so
                    // the row records 500, 490 and an adjustment of −10 under the parent's
                    // QingDanNo.
                    if (IsPriceError(xiangmuTotal, qingdanTotal))
                    {
                        //插入错误信息
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid,
                            DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo,
                            "清单项目合计（二级）=清单项明细合计", "清单编码为：" + drFirstLevel[m]["QingDanNo"] + "的清单费用总价",
                            "分部分项工程量清单计价表",
                            xiangmuTotal, qingdanTotal, "0", "4", qingdanTotal - xiangmuTotal, "", "", 0, 0, 0, 0, 0, 0, 0
                        );
                    }
                }
                //清单项目三级合计检查
                //三级清单检查不保留try，如果某个清单三级合计和报错误程序需要重新调整
                xiangmuTotal = 0;
                // drFirstLevel now holds the level-two items, which serve as parents for their
                // js='3' children; the loop body is the same as above.
                drFirstLevel = dvQingDanItem.Table.Select("js='2'");
                for (int m = 0; m < drFirstLevel.Length; m++)
                {
                    xiangmuTotal = Convert.ToDecimal(drFirstLevel[m]["ZongHeTotalPrice"]);
                    DataRow[] drSecondLevel = dvQingDanItem.Table.Select("js='3' and Parent_Qdbm='" + EscapeSql(drFirstLevel[m]["QingDanNo"].ToString()) + "'");
                    if (drSecondLevel.Length == 0)
                    {
                        continue;
                    }
                    qingdanTotal = 0;
                    for (int n = 0; n < drSecondLevel.Length; n++)
                    {
                        qingdanTotal += Convert.ToDecimal(drSecondLevel[n]["ZongHeTotalPrice"]);
                    }
                    if (IsPriceError(xiangmuTotal, qingdanTotal))
                    {
                        //插入错误信息
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid,
                            DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo,
                            "清单项目合计（三级）=清单项明细合计", "清单编码为：" + drFirstLevel[m]["QingDanNo"] + "的清单费用总价",
                            "分部分项工程量清单计价表",
                             xiangmuTotal, qingdanTotal, "0", "4", qingdanTotal - xiangmuTotal, "", "", 0, 0, 0, 0, 0, 0, 0
                        );
                    }

                }
                //清单项目四级合计检查
                //四级清单检查不保留try，如果某个清单四级合计和报错误程序需要重新调整
                xiangmuTotal = 0;
                // Level-three items are compared with their js='4' children, and no deeper level
                // is checked.
                drFirstLevel = dvQingDanItem.Table.Select("js='3'");
                for (int m = 0; m < drFirstLevel.Length; m++)
                {
                    xiangmuTotal = Convert.ToDecimal(drFirstLevel[m]["ZongHeTotalPrice"]);
                    DataRow[] drSecondLevel = dvQingDanItem.Table.Select("js='4' and Parent_Qdbm='" + EscapeSql(drFirstLevel[m]["QingDanNo"].ToString()) + "'");
                    if (drSecondLevel.Length == 0)
                    {
                        continue;
                    }
                    qingdanTotal = 0;
                    for (int n = 0; n < drSecondLevel.Length; n++)
                    {
                        qingdanTotal += Convert.ToDecimal(drSecondLevel[n]["ZongHeTotalPrice"]);
                    }
                    if (IsPriceError(xiangmuTotal, qingdanTotal))
                    {
                        //插入错误信息
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid,
                            DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo,
                            "清单项目合计（四级）=清单项明细合计", "清单编码为：" + drFirstLevel[m]["QingDanNo"] + "的清单费用总价",
                            "分部分项工程量清单计价表",
                            xiangmuTotal, qingdanTotal, "0", "4", qingdanTotal - xiangmuTotal, "", "", 0, 0, 0, 0, 0, 0, 0
                        );
                    }
                }
            }

            // 清单项目单价乘以工程量等于合价
            if (QingBiaoCfg.JscwQDZJ)
            {
                DataView dv = new DataView();//清单数据
                decimal dUnitPriceMultQuantity = 0;//清单单价乘以工程量
                decimal dZongHeTotalPrice = 0;//清单项目合价

                StringBuilder SQLQingDan = new StringBuilder();

                // The _OK columns are aliased to the plain names read below. The database rounds
                // price times quantity to two decimals, so 2.5 × 3.333 = 8.3325 becomes 8.33 and
                // matches a stated total of 8.33.
                SQLQingDan.Append(@"select ZongHeUnitPrice_OK as ZongHeUnitPrice,Quantity_OK as Quantity,ROUND(ZongHeUnitPrice_OK*Quantity_OK,2) as  UnitPriceMultQuantity
                , ZongHeTotalPrice_OK as ZongHeTotalPrice, QingDanNo,QingDanName,Unit from PingBiao_TB_QingDanItem 
                where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'");


                dv = ExecuteDataView(SQLQingDan.ToString());

                #region 清单项目单价每项都乘以工程量等于合价
                for (int i = 0; i < dv.Count; i++)
                {
                    // ToDecimal turns null, empty or unreadable values into 0. The product is
                    // passed first, so in percentage mode the stated total is the divisor, and a
                    // stated total of 0 is never flagged.
                    dUnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);
                    dZongHeTotalPrice = ToDecimal(dv[i]["ZongHeTotalPrice"], 0);
                    // Example under ChaE with a limit of 0.5: a product of 8.33 against a stated
                    // 9.00 differs by 0.67, so a row records TotalPrice 9.00, CalTotalPrice 8.33
                    // and TiaoZhengPrice −0.67, with QingDanNo in ErrorDW.
                    if (IsPriceError(dUnitPriceMultQuantity, dZongHeTotalPrice))
                    {
                        //插入错误信息
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid,
                            DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo,
                            "清单项目合价=清单项目单价*数量", "清单错误：编码为：" + dv[i]["QingDanNo"].ToString() + "",
                            dv[i]["QingDanNo"].ToString(),//xh
                           dZongHeTotalPrice,
                            dUnitPriceMultQuantity,
                            "1", "1", dUnitPriceMultQuantity - dZongHeTotalPrice,
                            dv[i]["QingDanName"].ToString(),//Name
                            dv[i]["Unit"].ToString(),//Unit
                            ToDecimal(dv[i]["Quantity"], 0),//Quantity
                            ToDecimal(dv[i]["ZongHeUnitPrice"], 0),//UnitPrice
                            0,
                            0,
                            0,
                            0,
                            0
                        );
                    }
                }
                #endregion
            }
            // The table is saved once after both checks; with both switches off, it holds no rows.
            ExecDBSaveTable_SqlBulkCopy(MethErrorItem, tableName, 500, fieldList);
        }

        /// <summary>
        /// 判断该划分算出错误
        /// </summary>
        /// <param name="SumTotalPrice"></param>
        /// <param name="TotalPrice"></param>
        /// <returns></returns>
        protected virtual bool IsPriceError(decimal SumTotalPrice, decimal TotalPrice)
        {
            //是否出错
            bool isError = false;
            //如果为差额
            if (QingBiaoCfg.MathCheckMothed == "ChaE")
            {
                // Under "ChaE" the absolute difference is compared with MathCheckData as an
                // amount. The test is strict, so a difference equal to the limit is not an error.
                if (Math.Abs(SumTotalPrice - TotalPrice) > QingBiaoCfg.MathCheckData)
                {
                    isError = true;
                }
            }
            //百分比
            else
            {
                // Any other method value is treated as a ratio: the difference divided by
                // TotalPrice is compared directly with MathCheckData, so the limit is a fraction.
                // Example: 105 against 100 gives 0.05, an error for a limit of 0.04 but not for
                // 0.05. A TotalPrice of 0 is never an error in this mode, which also avoids a
                // division by zero.
                if (TotalPrice != 0
                    && Math.Abs((SumTotalPrice - TotalPrice) / TotalPrice)
                        > QingBiaoCfg.MathCheckData)
                {
                    isError = true;
                }
            }
            return isError;
        }

        /// <summary>
        /// 替换空为0
        /// </summary>
        /// <param name="str"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        protected decimal ToDecimal(object str, decimal defaultValue)
        {
            if (str == null)
            {
                return defaultValue;
            }
            // DBNull.ToString() returns an empty string, so a database null also returns
            // defaultValue here.
            if (str.ToString() == "")
            {
                return defaultValue;
            }
            decimal result = 0;
            // TryParse reads text in the current culture's number format; text it cannot read
            // returns defaultValue instead of throwing.
            if (!decimal.TryParse(str.ToString(), out result))
            {
                result = defaultValue;
            }
            return result;
        }

        /// <summary>
        /// 插入错误项检查
        /// </summary>
        /// <param name="dtError"></param>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        /// <param name="DanWeiGCName"></param>
        /// <param name="Formula"></param>
        /// <param name="TSXX"></param>
        /// <param name="ErrorDW"></param>
        /// <param name="TotalPrice"></param>
        /// <param name="CalTotalPrice"></param>
        /// <param name="ErrorType"></param>
        /// <param name="Name"></param>
        /// <param name="Unit"></param>
        /// <param name="Quantity"></param>
        /// <param name="UnitPrice"></param>
        /// <param name="LaborUnitPrice"></param>
        /// <param name="MaterialUnitPrice"></param>
        /// <param name="MachineUnitPrice"></param>
        /// <param name="OverheadUnitPrice"></param>
        /// <param name="Profit"></param>
        public void InsertError_MathError(ref DataTable dtError, String BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCName, string DanWeiGCNO,
            String Formula, String TSXX, String ErrorDW, Decimal TotalPrice, Decimal CalTotalPrice, String ISTiaoZheng, String ErrorType,
            Decimal TiaoZhengPrice, string Name, string Unit, decimal Quantity, decimal UnitPrice, decimal LaborUnitPrice, decimal MaterialUnitPrice,
            decimal MachineUnitPrice, decimal OverheadUnitPrice, decimal Profit)
        {
            // Rows.Add fills the columns by position, so this order must match fieldList. Each row
            // gets a new RowGuid, so reporting the same finding twice adds two rows.
            Object[] objs ={System.Guid.NewGuid().ToString(),BiaoDuanGuid,DanWeiGuid,DanWeiName,DanWeiGCName,DanWeiGCNO,
                              Formula,TSXX,ErrorDW,TotalPrice,CalTotalPrice,ISTiaoZheng,ErrorType,TiaoZhengPrice,Name,Unit,Quantity,UnitPrice,LaborUnitPrice,MaterialUnitPrice,MachineUnitPrice,OverheadUnitPrice,Profit};
            dtError.Rows.Add(objs);
        }

        /// <summary>
        /// QingBiao_Reset 
        /// 清标重置
        /// </summary>
        /// <returns></returns>
        public override void QingBiao_Reset()
        {
            // This uses the BiaoDuanGuid member, not a parameter, and removes the findings of
            // every bidder in that section.
            ExecuteNonQuery("delete from PingBiao_Eval_MathErrors where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'");
        }

        /// <summary>
        /// 转义单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Each single quote is doubled so the value stays one quoted literal; null is returned
            // unchanged.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
