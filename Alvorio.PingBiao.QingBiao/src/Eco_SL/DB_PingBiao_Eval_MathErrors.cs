/*
 * Replaces the base arithmetic check with a pass over one whole bidder that covers all of its unit
 * projects at once. CheckItem reuses MethErrorItem and clears it, then checks unit price ×
 * quantity on every item of the bidder. It then compares each unit project's item total with its
 * fee-detail total and calls MathCheck5 to compare the bidder's item total with the detail quote.
 * All rows are saved once, and every comparison uses IsPriceError.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Text;


using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Eco_SL
{
    /// <summary>
    /// 数学错误项检查
    /// </summary>
    public class DB_PingBiao_Eval_MathErrors : Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_MathErrors
    {
        /// <summary>
        /// Keeping one table and clearing its rows means each call saves only the current bidder's
        /// findings.
        /// </summary>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            //如果为空则建表
            if (MethErrorItem == null)
            {
                MethErrorItem = BeginInsert(tableName, fieldList);
            }
            //如果有，清空表内容
            else
            {
                MethErrorItem.Rows.Clear();
            }

            //清单项目单价乘以工程量等于合价
            if (QingBiaoCfg.JscwQDZJ)
            {
                DataView dv = new DataView();//清单数据
                decimal dUnitPriceMultQuantity = 0;//清单单价乘以工程量
                decimal dZongHeTotalPrice = 0;//清单项目合价

                StringBuilder SQLQingDan = new StringBuilder();

                // The product is not rounded here, so 2.5 × 3.333 = 8.3325 against a stated 8.33
                // differs by 0.0025 and is flagged if the limit is smaller. The unit project name
                // and number come from each row because the query covers all of the bidder's unit
                // projects.
                SQLQingDan.Append(@"select DanWeiGCName, DanWeiGCNo,ZongHeUnitPrice_OK as ZongHeUnitPrice,Quantity_OK as Quantity,(ZongHeUnitPrice_OK*Quantity_OK) as  UnitPriceMultQuantity
                , ZongHeTotalPrice_OK as ZongHeTotalPrice, QingDanNo,QingDanName,Unit from PingBiao_TB_QingDanItem 
                where BiaoDuanGuid='"+EscapeSql(BiaoDuanGuid)+"' and DanWeiGuid='"+EscapeSql(DanWeiGuid)+"'");

                dv = ExecuteDataView(SQLQingDan.ToString());

                #region 清单项目单价每项都乘以工程量等于合价

                for (int i = 0; i < dv.Count; i++)
                {
                    dUnitPriceMultQuantity = ToDecimal(dv[i]["UnitPriceMultQuantity"], 0);
                    dZongHeTotalPrice = ToDecimal(dv[i]["ZongHeTotalPrice"], 0);

                    // In percentage mode the stated total is the divisor, so a zero total is never
                    // flagged.
                    if (IsPriceError(dUnitPriceMultQuantity, dZongHeTotalPrice))
                    {
                        //插入错误信息
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid,
                            DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString(),
                            "综合单价×数量＝总价", "清单错误：编码为：" + dv[i]["QingDanNo"].ToString() + "",
                            dv[i]["QingDanNo"].ToString(),
                            dZongHeTotalPrice,
                            dUnitPriceMultQuantity,
                            "1", "1", dUnitPriceMultQuantity - dZongHeTotalPrice,
                            dv[i]["QingDanName"].ToString(),
                            dv[i]["Unit"].ToString(),
                            ToDecimal(dv[i]["Quantity"], 0),
                            ToDecimal(dv[i]["ZongHeUnitPrice"], 0),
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

            // 各个专业算出来的单项工程总价，各个专业算出来的总和和表格中的整个项目汇总总价是否合理
            if (QingBiaoCfg.JscwXMQDHJError)
            {
                decimal SumTotalPrice;//分项之和
                decimal TotalPrice;//总价
                // Fee-detail amounts are summed per unit project and fee class, and item totals
                // per unit project. Both are read once and then filtered in memory for each unit
                // project.
                DataView fywjmxDV = ExecuteDataView("select DanWeiGCNo,fyxlb,sum(je_OK) as totalPrice,sum(zgj_OK) as zjg from PingBiao_TB_FywjMx  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' group by DanWeiGCNo,fyxlb");
                DataView dv = ExecuteDataView("select DanWeiGCNo,DanWeiGCName,sum(ZongHeTotalPrice_OK) as sumPrice from PingBiao_TB_QingDanItem  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' group by  DanWeiGCNo,DanWeiGCName");
                // The anonymous method assigns the two locals declared above each time it runs, so
                // they hold only the current unit project's values.
                LoopDanWeiGC(delegate(string DanWeiGCName, string DanWeiGCNo)
                {
                    //分项之和
                    SumTotalPrice = ToDecimal(GetDvValue(dv, "DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "'", "sumPrice"), 0);
                    // JscwXMQDHJErrorConfig is appended as an extra condition on the grouped fee
                    // rows; a missing or empty value becomes 0.
                    TotalPrice = ToDecimal(GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + EscapeSql(DanWeiGCNo) + "' and " + JscwXMQDHJErrorConfig, "totalPrice"), 0);
                    // The fee total is the divisor here. Example under ChaE with a limit of 1:
                    // items of 5000 against fees of 5003 give a row with TotalPrice 5003,
                    // CalTotalPrice 5000 and TiaoZhengPrice −3.
                    if (IsPriceError(SumTotalPrice, TotalPrice))
                    {
                        //插入错误信息
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid,
                            DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo,
                            "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的清单费用总价",
                            "分部分项工程量清单计价表",
                           TotalPrice, SumTotalPrice, "1", "4", SumTotalPrice - TotalPrice, "", "", 0, 0, 0, 0, 0, 0, 0
                        );
                    }
                });
            }
            // MathCheck5 adds to the same table, so its row is saved by the call on the next line.
            MathCheck5(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            ExecDBSaveTable_SqlBulkCopy(MethErrorItem, tableName, 500, fieldList);
        }

        /// <summary>
        /// 和表4检查
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGuid"></param>
        /// <param name="DanWeiName"></param>
        protected override void MathCheck5(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // 各个专业之和与表格中的整个项目汇总总价是否合理
            if (QingBiaoCfg.JscwGCZZJ)
            {
                decimal SumTotalPrice;//分项之和
                decimal TotalPrice;//总价
                DataView dv = new DataView();//数据

                // The sum uses ZongHeTotalPrice, not the _OK column. The expected value is
                // QingDanTotal plus zdjef from the detail quote, and each is 0 when empty.
                SumTotalPrice = ToDecimal(ExecuteToString(" select sum(ZongHeTotalPrice) as sumPrice from PingBiao_TB_QingDanItem  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'"), 0);

                TotalPrice = ToDecimal(ExecuteToString(" select QingDanTotal as TotalPrice from PingBiao_TouBiao_DetailBaoJia  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' "), 0);
                decimal sumPrice = ToDecimal(ExecuteToString(" select zdjef from PingBiao_TouBiao_DetailBaoJia  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' "), 0);
                //两个之和超过清标偏差
                if (IsPriceError(SumTotalPrice, TotalPrice + sumPrice))
                {
                    // At most one type-10 row is added per bidder, and because CheckItem clears
                    // the table first, this only blocks a repeat within one call. Example: items
                    // of 980 against 900 + 100 with a ChaE limit of 10 give TiaoZhengPrice −20.
                    if (MethErrorItem.Select("DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and ErrorType=10").Length == 0)
                    {
                        //插入错误信息
                        InsertError_MathError(ref MethErrorItem, BiaoDuanGuid,
                            DanWeiGuid, DanWeiName, "单项工程", "",
                            "分组工程总价之和=工程总造价", "工程项目总价",
                            "工程项目总价表",
                           TotalPrice + sumPrice, SumTotalPrice, "1", "10", SumTotalPrice - (TotalPrice + sumPrice), "", "", 0, 0, 0, 0, 0, 0, 0
                        );
                    }
                }
            }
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
                // The absolute difference must strictly exceed MathCheckData to count as an error.
                if (Math.Abs(SumTotalPrice - TotalPrice) > QingBiaoCfg.MathCheckData)
                {
                    isError = true;
                }
            }
            //百分比
            else
            {
                // The ratio to TotalPrice is compared with MathCheckData as a fraction, and a zero
                // TotalPrice is never an error.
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
