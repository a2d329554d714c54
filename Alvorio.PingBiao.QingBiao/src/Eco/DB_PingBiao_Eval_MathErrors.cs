/*
 * Runs arithmetic consistency checks over bid pricing tables and records each mismatch as a row
 * bound for PingBiao_Eval_MathErrors. The section-level CheckItem walks the units returned by
 * GetAllCanYuChuBuPSDanWei and calls the per-unit CheckItem for each one. That overload empties
 * the shared MethErrorItem buffer, runs the seven check methods in a fixed order, then bulk-saves
 * the buffer. Each check is switched on by a QingBiaoCfg flag. It queries sums or rows, compares a
 * computed figure with a declared one through IsPriceError, and appends a row through
 * InsertError_MathError. Subproject-level checks iterate the lists cached by LoopDanWeiGC and
 * LoopDXGC, and some later checks read rows already in the buffer before adding a summary row.
 */
namespace Alvorio.PingBiao.QingBiao.Eco
{
    using System;
    using System.Data;
    using System.Text;

    /// <summary>
    /// All checks work at unit level and use DanWeiGCNo groupings for finer detail. The
    /// five-argument CheckItem rejects per-subproject calls outright.
    /// </summary>
    public class DB_PingBiao_Eval_MathErrors : QingBiaoBase
    {
        /// <summary>
        /// Row buffer for the unit currently being checked. It is created once through BeginInsert,
        /// then cleared and refilled for each unit, so it holds only that unit's error rows.
        /// MathCheck5, MathCheckTBInfo and MathCheckDXGC query it before adding a summary row.
        /// </summary>
        protected DataTable MethErrorItem;
        protected string tableName;
        /// <summary>
        /// Comma-separated column list used both to build the buffer and for the bulk save.
        /// InsertError_MathError fills its value array positionally in this same order, so adding,
        /// removing or reordering a column means changing both places together.
        /// </summary>
        protected string fieldList;

        public DB_PingBiao_Eval_MathErrors()
        {
            this.tableName = "";
            this.fieldList = "";
            this.tableName = "PingBiao_Eval_MathErrors";
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGuid,DanWeiName,DanWeiGCName,DanWeiGCNO,Formula,TSXX,ErrorDW,TotalPrice,CalTotalPrice,ISTiaoZheng,ErrorType,TiaoZhengPrice,Name,Unit,Quantity,UnitPrice,LaborUnitPrice,MaterialUnitPrice,MachineUnitPrice,OverheadUnitPrice,Profit";
        }

        /// <summary>
        /// Processes the section's participating units one at a time. Each call to the per-unit
        /// overload ends with its own save of that unit's rows.
        /// </summary>
        public override void CheckItem(string BiaoDuanGuid)
        {
            // Start tick for the elapsed-seconds text built after the loop.
            long startTick = GetStartTick();
            DataView allCanYuChuBuPSDanWei = this.GetAllCanYuChuBuPSDanWei(BiaoDuanGuid);
            for (int i = 0; i < allCanYuChuBuPSDanWei.Count; i++)
            {
                // DanWeiGuid and DanWeiName are taken from the row as strings; a DBNull value
                // becomes an empty string through ToString.
                this.CheckItem(BiaoDuanGuid, allCanYuChuBuPSDanWei[i]["DanWeiGuid"].ToString(), allCanYuChuBuPSDanWei[i]["DanWeiName"].ToString());
            }
            string message = "计算错误检查用时：" + GetSpanSecond(startTick) + "秒   ";
        }

        /// <summary>
        /// The order of the calls below matters. MathCheckDXGC's second step looks for ErrorType 27
        /// rows added by its first step, and MathCheck5 and MathCheckTBInfo each look for their own
        /// type in the buffer. All checks therefore have to add rows to the same buffer before the
        /// single save at the end.
        /// </summary>
        public override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // The first call builds the buffer with the fieldList columns. Later calls clear the
            // rows left from the previous unit, so those rows are not handed to the save a second
            // time.
            if (this.MethErrorItem == null)
            {
                this.MethErrorItem = this.BeginInsert(this.tableName, this.fieldList);
            }
            else
            {
                this.MethErrorItem.Rows.Clear();
            }
            this.MathCheck1(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            this.MathCheck2(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            this.MathCheck3(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            this.MathCheck4(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            this.MathCheck5(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            this.MathCheckTBInfo(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            this.MathCheckDXGC(BiaoDuanGuid, DanWeiGuid, DanWeiName);
            // Passes the whole buffer and 500 as the batch argument to the bulk save. This call
            // runs even when no check added a row.
            this.ExecDBSaveTable_SqlBulkCopy(this.MethErrorItem, this.tableName, 500, this.fieldList);
        }

        /// <summary>
        /// Calls Func once per subproject row of DanWeiGCNODv, passing the name first and then the
        /// number. The view is loaded on first use with the instance BiaoDuanGuid (not a parameter)
        /// and with "ZB001". It is then reused for every later unit and check, so all units are
        /// checked against the same subproject list.
        /// </summary>
        public void LoopDanWeiGC(LoopDanWeiGCFunc Func)
        {
            if (this.DanWeiGCNODv == null)
            {
                this.DanWeiGCNODv = this.SelectDWGC(this.BiaoDuanGuid, "ZB001");
            }
            foreach (DataRowView row in this.DanWeiGCNODv)
            {
                // Subprojects absent from a check's grouped query still get a callback. The lookup
                // then yields 0 for the side with no data.
                Func(row["DanWeiGCName"].ToString(), row["DanWeiGCNo"].ToString());
            }
        }

        /// <summary>
        /// Works like LoopDanWeiGC but over DXGCDv, which is loaded once through SelectZhaoBiaoDWGC
        /// with "1" and kept for later calls. MathCheckDXGC matches these numbers against Parent_No
        /// and against DetailBaoJia rows.
        /// </summary>
        public void LoopDXGC(LoopDXGCFunc Func)
        {
            if (this.DXGCDv == null)
            {
                this.DXGCDv = this.SelectZhaoBiaoDWGC(this.BiaoDuanGuid, "1");
            }
            foreach (DataRowView row in this.DXGCDv)
            {
                Func(row["DanWeiGCName"].ToString(), row["DanWeiGCNo"].ToString());
            }
        }

        /// <summary>
        /// Always throws, so callers must use the unit-level overload; this check set has no
        /// per-subproject mode.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            throw new Exception("计算错误检查不支持分单位工程");
        }

        /// <summary>
        /// For each subproject, compares an item-level sum with the matching declared figure,
        /// usually from the fee summary PingBiao_TB_FywjMx. Each enabled block queries once for the
        /// whole unit, then LoopDanWeiGC looks up both sides by DanWeiGCNo. A missing group yields
        /// an empty string and therefore 0, so a subproject present on only one side is compared
        /// against 0.
        /// </summary>
        protected virtual void MathCheck1(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            DataView dv;
            // These locals are shared by all the anonymous methods below. Each one sets both
            // values before comparing them, so nothing carries over between subprojects or blocks.
            decimal sumTotalPrice = 0M;
            decimal totalPrice = 0M;
            // Fee summary grouped by subproject and fyxlb, summing je_OK as totalPrice and zgj_OK
            // as zjg. Four blocks reuse it, each narrowing it with its own config filter through
            // GetDataViewValue, which restores the previous filter afterwards.
            DataView fywjmxDV = this.ExecuteDataView("select DanWeiGCNo,fyxlb,sum(je_OK) as totalPrice,sum(zgj_OK) as zjg from PingBiao_TB_FywjMx  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' group by DanWeiGCNo,fyxlb");
            if (QingBiaoCfg.JscwXMQDHJError)
            {
                dv = this.ExecuteDataView("select DanWeiGCNo,DanWeiGCName,sum(ZongHeTotalPrice_OK) as sumPrice from PingBiao_TB_QingDanItem  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' group by  DanWeiGCNo,DanWeiGCName");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    // GetDvValue takes only the first row that matches. The query groups by both
                    // number and name, so if a number appears under two names, only one group's
                    // sum is used.
                    sumTotalPrice = this.ToDecimal(this.GetDvValue(dv, "DanWeiGCNo='" + DanWeiGCNo + "'", "sumPrice"), 0M);
                    // The config text follows " and ", so it must be a complete filter expression
                    // on its own. If several fyxlb groups pass the filter, only the first row's
                    // total is used.
                    totalPrice = this.ToDecimal(this.GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + this.JscwXMQDHJErrorConfig, "totalPrice"), 0M);
                    // The computed sum is passed first and the declared total second; in ratio
                    // mode the second argument is the divisor.
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        // The declared total goes into TotalPrice, the computed sum into
                        // CalTotalPrice, and computed minus declared into TiaoZhengPrice. For
                        // example, an item sum of 10,050 against a fee line of 10,000 stores 50.
                        // ErrorType 4 marks this check.
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的清单费用总价", "分部分项工程量清单计价表", totalPrice, sumTotalPrice, "1", "4", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
            if (QingBiaoCfg.JscwCSXMQDJJHJError)
            {
                // Config1 is appended straight after the closing quote of the DanWeiGuid literal,
                // so it must be empty or begin with an operator such as " and ".
                DataView dv2 = this.ExecuteDataView("select DanWeiGCNo,sum(je_OK) as SumTotalPriceCS1 from PingBiao_TB_Csxm1Mx where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + this.JscwCSXMQDJJHJErrorConfig1 + " group by DanWeiGCNo");
                // Only measure items whose quantity_ok is not null are summed here.
                DataView dv4 = this.ExecuteDataView("select DanWeiGCNo,sum(ZongHeTotalPrice_OK) as SumTotalPriceCS2 from PingBiao_TB_MeasureItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and quantity_ok is not null  group by DanWeiGCNo");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    decimal num = this.ToDecimal(this.GetDvValue(dv2, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPriceCS1"), 0M);
                    decimal num2 = this.ToDecimal(this.GetDvValue(dv4, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPriceCS2"), 0M);
                    // Both measure-item tables are added together. For example, 3,000 from Csxm1Mx
                    // plus 7,000 from MeasureItem gives 10,000, which is compared with the
                    // fee-summary line chosen by Config2. ErrorType 5.
                    sumTotalPrice = num + num2;
                    totalPrice = this.ToDecimal(this.GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + this.JscwCSXMQDJJHJErrorConfig2, "totalPrice"), 0M);
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的措施项目清单费用总价", "措施项目清单计价表", totalPrice, sumTotalPrice, "1", "5", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
            if (QingBiaoCfg.JscwQTXMHJError)
            {
                // Other-item totals narrowed by Config1 are compared with the fee-summary line
                // chosen by Config2. ErrorType 6.
                DataView dv5 = this.ExecuteDataView("select DanWeiGCNo,sum(TotalPrice_OK) as SumTotalPrice from PingBiao_TB_OtherItem  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwQTXMHJErrorConfig1 + " group by DanWeiGCNo");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    sumTotalPrice = this.ToDecimal(this.GetDvValue(dv5, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0M);
                    totalPrice = this.ToDecimal(this.GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + this.JscwQTXMHJErrorConfig2, "totalPrice"), 0M);
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的其他项目费用总价", "其他项目清单计价表", totalPrice, sumTotalPrice, "1", "6", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
            if (QingBiaoCfg.JscwJRGRGError)
            {
                // Both sides come from the JiRiG tables, each narrowed by its own config string;
                // the fee summary is not used in this block or the next two. ErrorTypes 11, 12 and
                // 13 distinguish the three.
                DataView dv6 = this.ExecuteDataView("select DanWeiGCNo,sum(zhhj_OK) as SumTotalPrice from PingBiao_TB_JiRiGmx   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGRGErrorConfig1 + " group by DanWeiGCNo");
                DataView dv7 = this.ExecuteDataView("select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + this.JscwJRGRGErrorConfig2 + " group by DanWeiGCNo");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    sumTotalPrice = this.ToDecimal(this.GetDvValue(dv6, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0M);
                    totalPrice = this.ToDecimal(this.GetDvValue(dv7, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0M);
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目人工小计", "计日工项目人工小计", totalPrice, sumTotalPrice, "1", "11", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
            if (QingBiaoCfg.JscwJRGCLError)
            {
                DataView dv8 = this.ExecuteDataView("select DanWeiGCNo,sum(zhhj_OK) as SumTotalPrice from PingBiao_TB_JiRiGmx   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGCLErrorConfig1 + " group by DanWeiGCNo");
                DataView dv9 = this.ExecuteDataView("select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGCLErrorConfig2 + " group by DanWeiGCNo");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    sumTotalPrice = this.ToDecimal(this.GetDvValue(dv8, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0M);
                    totalPrice = this.ToDecimal(this.GetDvValue(dv9, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0M);
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目材料小计", "计日工项目材料小计", totalPrice, sumTotalPrice, "1", "12", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
            if (QingBiaoCfg.JscwJRGJXError)
            {
                DataView dv10 = this.ExecuteDataView("select DanWeiGCNo,sum(zhhj_OK) as SumTotalPrice from PingBiao_TB_JiRiGmx   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGJXErrorConfig1 + " group by DanWeiGCNo");
                DataView dv11 = this.ExecuteDataView("select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_JiRiGBT   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGJXErrorConfig2 + " group by DanWeiGCNo");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    sumTotalPrice = this.ToDecimal(this.GetDvValue(dv10, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0M);
                    totalPrice = this.ToDecimal(this.GetDvValue(dv11, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0M);
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目机械小计", "计日工项目机械小计", totalPrice, sumTotalPrice, "1", "13", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
            if (QingBiaoCfg.JscwJRGXMFYZJError)
            {
                // Sums JiRiGBT amounts and compares them with the other-item line chosen by
                // Config2. ErrorType 14.
                DataView dv12 = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as SumTotalPrice from PingBiao_TB_JiRiGBT   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGXMFYZJErrorConfig1 + " group by DanWeiGCNo");
                DataView dv13 = this.ExecuteDataView(" select DanWeiGCNo,sum(TotalPrice_OK) as totalPrice from PingBiao_TB_OtherItem    where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwJRGXMFYZJErrorConfig2 + " group by DanWeiGCNo");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    sumTotalPrice = this.ToDecimal(this.GetDvValue(dv12, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0M);
                    totalPrice = this.ToDecimal(this.GetDvValue(dv13, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0M);
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的计日工项目费用总价", "计日工项目清单计价表", totalPrice, sumTotalPrice, "1", "14", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
            if (QingBiaoCfg.JscwZCBFUFXMQDJJBError)
            {
                // This side has no config filter, so every ZongChengBFWFMX amount for the
                // subproject is summed. The other-item side is narrowed by the config string.
                // ErrorType 15.
                DataView dv14 = this.ExecuteDataView("select DanWeiGCNo,sum(je_OK) as SumTotalPrice from PingBiao_TB_ZongChengBFWFMX  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'  group by DanWeiGCNo");
                DataView dv15 = this.ExecuteDataView("select DanWeiGCNo,sum(TotalPrice_OK) as totalPrice from PingBiao_TB_OtherItem where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + this.JscwZCBFUFXMQDJJBErrorConfig + "  group by DanWeiGCNo");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    sumTotalPrice = this.ToDecimal(this.GetDvValue(dv14, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0M);
                    totalPrice = this.ToDecimal(this.GetDvValue(dv15, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0M);
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的总承包服务费项目费用总价", "总承包服务费项目清单计价表", totalPrice, sumTotalPrice, "1", "15", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
            if (QingBiaoCfg.JscwQdzgjError)
            {
                DataView dv16 = this.ExecuteDataView(" select DanWeiGCNo,sum(zgj_OK) as SumTotalPrice from PingBiao_TB_QingDanItem   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' group by  DanWeiGCNo ");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    sumTotalPrice = this.ToDecimal(this.GetDvValue(dv16, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0M);
                    // Reads the zjg column, the zgj_OK sum, under the same fee-summary filter as
                    // the first block. ErrorType 16.
                    totalPrice = this.ToDecimal(this.GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + this.JscwXMQDHJErrorConfig, "zjg"), 0M);
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的清单暂估价合计", "清单暂估价合计", totalPrice, sumTotalPrice, "1", "16", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
            if (QingBiaoCfg.JscwCszgjError)
            {
                DataView dv17 = this.ExecuteDataView(" select DanWeiGCNo,sum(zgj_OK) as SumTotalPrice from PingBiao_TB_MeasureItem   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' group by  DanWeiGCNo ");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    sumTotalPrice = this.ToDecimal(this.GetDvValue(dv17, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0M);
                    // Reads zjg under the measure-item fee filter and compares it with the summed
                    // measure-item zgj_OK. ErrorType 17.
                    totalPrice = this.ToDecimal(this.GetDataViewValue(fywjmxDV, "DanWeiGCNo='" + DanWeiGCNo + "' and " + this.JscwCSXMQDJJHJErrorConfig2, "zjg"), 0M);
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "各项费用分项之和=各项费用总价", "专业为：" + DanWeiGCName + "的措施暂估价合计", "措施暂估价合计", totalPrice, sumTotalPrice, "1", "17", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
        }

        /// <summary>
        /// For each subproject, checks that the fee-summary lines selected by JscwDwgczjConfig1 add
        /// up to the line selected by JscwDwgczjConfig2. Both sides come from the same table, so
        /// the outcome depends entirely on those two filter strings.
        /// </summary>
        protected virtual void MathCheck2(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            if (QingBiaoCfg.JscwDwgczj)
            {
                DataView dv3 = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as SumTotalPrice  from PingBiao_TB_FywjMx   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwDwgczjConfig1 + " group by DanWeiGCNo");
                DataView dv18 = this.ExecuteDataView(" select DanWeiGCNo,sum(je_OK) as totalPrice from PingBiao_TB_FywjMx    where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwDwgczjConfig2 + " group by DanWeiGCNo");
                this.LoopDanWeiGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    decimal num = 0M;
                    decimal num2 = 0M;
                    num = this.ToDecimal(this.GetDvValue(dv3, "DanWeiGCNo='" + DanWeiGCNo + "'", "SumTotalPrice"), 0M);
                    num2 = this.ToDecimal(this.GetDvValue(dv18, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0M);
                    // Raised as ErrorType 7, with num2 as the declared total and num as the
                    // computed one.
                    if (this.IsPriceError(num, num2))
                    {
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "单位工程各项费用之和=总价", "专业为：" + DanWeiGCName + "的单位工程项目总价", "单位工程费汇总表", num2, num, "1", "7", num - num2, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
        }

        /// <summary>
        /// Row-level checks. Each block reads every row of one table for the unit and flags rows
        /// whose product of two columns differs from the stored total. Where the product is
        /// computed in SQL, a NULL factor gives NULL; ToDecimal turns that into 0, which is then
        /// compared with the stored total.
        /// </summary>
        protected virtual void MathCheck3(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            DataView dv = new DataView();
            decimal num2 = 0M;
            decimal num3 = 0M;
            if (QingBiaoCfg.JscwQDZJ)
            {
                StringBuilder builder4 = new StringBuilder();
                // The database computes unit price times quantity as UnitPriceMultQuantity.
                builder4.Append("select DanWeiGCName, DanWeiGCNo,ZongHeUnitPrice_OK as ZongHeUnitPrice,Quantity_OK as Quantity,(ZongHeUnitPrice_OK*Quantity_OK) as  UnitPriceMultQuantity\r\n                , ZongHeTotalPrice_OK as ZongHeTotalPrice, QingDanNo,QingDanName,Unit from PingBiao_TB_QingDanItem \r\n                where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                dv = this.ExecuteDataView(builder4.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    num2 = this.ToDecimal(dv[i]["UnitPriceMultQuantity"], 0M);
                    num3 = this.ToDecimal(dv[i]["ZongHeTotalPrice"], 0M);
                    if (this.IsPriceError(num2, num3))
                    {
                        // QingDanNo goes into ErrorDW, and quantity and unit price go into the
                        // Quantity and UnitPrice columns. ErrorType 1.
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString(), "综合单价×数量＝总价", "清单错误：编码为：" + dv[i]["QingDanNo"].ToString(), dv[i]["QingDanNo"].ToString(), num3, num2, "1", "1", num2 - num3, dv[i]["QingDanName"].ToString(), dv[i]["Unit"].ToString(), this.ToDecimal(dv[i]["Quantity"], 0M), this.ToDecimal(dv[i]["ZongHeUnitPrice"], 0M), 0M, 0M, 0M, 0M, 0M);
                    }
                }
            }
            if (QingBiaoCfg.JscwCSXM1JE)
            {
                StringBuilder builder7 = new StringBuilder();
                // js_OK is divided by 100.0 so that rate times base gives the amount. For example,
                // rate 3 with base 200,000 gives 3 × 2,000 = 6,000. JscwCSXM1JEConfig is appended
                // after the DanWeiGuid literal, so it must be empty or start with an operator.
                builder7.Append("select DanWeiGCName, DanWeiGCNo,fl_OK as fl,(js_OK/100.0) as Quantity,je_OK as je ,mc ,xh ,js_OK as js from PingBiao_TB_Csxm1Mx \r\n                         where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + this.JscwCSXM1JEConfig);
                dv = this.ExecuteDataView(builder7.ToString());
                for (int j = 0; j < dv.Count; j++)
                {
                    // The multiplication happens in C# here, not in SQL. A missing rate or base
                    // therefore makes only that factor 0, and the product becomes 0.
                    num2 = this.ToDecimal(dv[j]["fl"], 0M) * this.ToDecimal(dv[j]["Quantity"], 0M);
                    num3 = this.ToDecimal(dv[j]["je"], 0M);
                    if (this.IsPriceError(num2, num3))
                    {
                        // The argument slots differ from the other blocks: the rate goes into
                        // Quantity and the raw base js into UnitPrice. ErrorType 2.
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[j]["DanWeiGCName"].ToString(), dv[j]["DanWeiGCNo"].ToString(), "基数×费率＝金额", "措施项目一错误：项目为：" + dv[j]["mc"].ToString(), dv[j]["mc"].ToString(), num3, num2, "1", "2", num2 - num3, dv[j]["mc"].ToString(), "", this.ToDecimal(dv[j]["fl"], 0M), this.ToDecimal(dv[j]["js"], 0M), 0M, 0M, 0M, 0M, 0M);
                    }
                }
            }
            if (QingBiaoCfg.JscwCSXM2HJ)
            {
                StringBuilder builder10 = new StringBuilder();
                builder10.Append(" select DanWeiGCName, DanWeiGCNo,ZongHeUnitPrice_OK as ZongHeUnitPrice ,Quantity_OK as Quantity,(ZongHeUnitPrice_OK * Quantity_OK)as UnitPriceMultQuantity,\r\n                         ZongHeTotalPrice_OK as ZongHeTotalPrice,MeasureItemName,ordernum,Unit  from PingBiao_TB_MeasureItem\r\n                         where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' ");
                dv = this.ExecuteDataView(builder10.ToString());
                for (int k = 0; k < dv.Count; k++)
                {
                    num2 = this.ToDecimal(dv[k]["UnitPriceMultQuantity"], 0M);
                    num3 = this.ToDecimal(dv[k]["ZongHeTotalPrice"], 0M);
                    if (this.IsPriceError(num2, num3))
                    {
                        // The measure item name fills ErrorDW and Name. ErrorType 3.
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[k]["DanWeiGCName"].ToString(), dv[k]["DanWeiGCNo"].ToString(), "综合单价×数量＝总价", "措施项目二错误：名称为：" + dv[k]["MeasureItemName"].ToString(), dv[k]["MeasureItemName"].ToString(), num3, num2, "1", "3", num2 - num3, dv[k]["MeasureItemName"].ToString(), dv[k]["Unit"].ToString(), this.ToDecimal(dv[k]["Quantity"], 0M), this.ToDecimal(dv[k]["ZongHeUnitPrice"], 0M), 0M, 0M, 0M, 0M, 0M);
                    }
                }
            }
            if (QingBiaoCfg.JscwJRGXMHJ)
            {
                StringBuilder builder12 = new StringBuilder();
                builder12.Append("select DanWeiGCName, DanWeiGCNo,zhdj_OK as zhdj,zdsl_OK as zdsl,(zhdj_OK*zdsl_OK) as UnitPriceMultQuantity,zhhj_OK as zhhj,mc,xh,dw from PingBiao_TB_JiRiGMX \r\n                         where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' ");
                dv = this.ExecuteDataView(builder12.ToString());
                for (int m = 0; m < dv.Count; m++)
                {
                    num2 = this.ToDecimal(dv[m]["UnitPriceMultQuantity"], 0M);
                    num3 = this.ToDecimal(dv[m]["zhhj"], 0M);
                    if (this.IsPriceError(num2, num3))
                    {
                        // Flags JiRiGMX rows where zhdj × zdsl differs from zhhj. ErrorType 18.
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[m]["DanWeiGCName"].ToString(), dv[m]["DanWeiGCNo"].ToString(), "综合单价×数量＝总价", "计日工错误：名称为：" + dv[m]["mc"].ToString(), dv[m]["mc"].ToString(), num3, num2, "1", "18", num2 - num3, dv[m]["mc"].ToString(), dv[m]["dw"].ToString(), this.ToDecimal(dv[m]["zdsl"], 0M), this.ToDecimal(dv[m]["zhdj"], 0M), 0M, 0M, 0M, 0M, 0M);
                    }
                }
            }
            if (QingBiaoCfg.JscwZGJCLHJ)
            {
                StringBuilder builder13 = new StringBuilder();
                builder13.Append("select DanWeiGCName, DanWeiGCNo,xh,Dj_OK as dj ,sl_OK as sl,(Dj_OK*sl_OK) as UnitPriceMultQuantity,hj_OK as hj,mc,dw from PingBiao_TB_CaiLiaoZGMX \r\n                       where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' ");
                dv = this.ExecuteDataView(builder13.ToString());
                for (int n = 0; n < dv.Count; n++)
                {
                    num2 = this.ToDecimal(dv[n]["UnitPriceMultQuantity"], 0M);
                    num3 = this.ToDecimal(dv[n]["hj"], 0M);
                    if (this.IsPriceError(num2, num3))
                    {
                        // Flags CaiLiaoZGMX rows where Dj × sl differs from hj. ErrorType 19.
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[n]["DanWeiGCName"].ToString(), dv[n]["DanWeiGCNo"].ToString(), "综合单价×数量＝总价", "暂估材料错误：名称为：" + dv[n]["mc"].ToString(), dv[n]["mc"].ToString(), num3, num2, "1", "19", num2 - num3, dv[n]["mc"].ToString(), dv[n]["dw"].ToString(), this.ToDecimal(dv[n]["sl"], 0M), this.ToDecimal(dv[n]["dj"], 0M), 0M, 0M, 0M, 0M, 0M);
                    }
                }
            }
            if (QingBiaoCfg.JscwJGCLHJ)
            {
                StringBuilder builder14 = new StringBuilder();
                builder14.Append("select DanWeiGCName, DanWeiGCNo,xh, dj_OK as dj,sl as sl,(dj_OK*sl_OK) as UnitPriceMultQuantity,hj_OK as  hj,mc,dw from PingBiao_TB_FbrgyclMx \r\n                     where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "'and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' ");
                dv = this.ExecuteDataView(builder14.ToString());
                for (int num = 0; num < dv.Count; num++)
                {
                    num2 = this.ToDecimal(dv[num]["UnitPriceMultQuantity"], 0M);
                    num3 = this.ToDecimal(dv[num]["hj"], 0M);
                    if (this.IsPriceError(num2, num3))
                    {
                        // Flags FbrgyclMx rows where dj × sl differs from hj. ErrorType 20.
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[num]["DanWeiGCName"].ToString(), dv[num]["DanWeiGCNo"].ToString(), "综合单价×数量＝总价", "甲供材料错误：名称为：" + dv[num]["mc"].ToString(), dv[num]["mc"].ToString(), num3, num2, "1", "20", num2 - num3, dv[num]["mc"].ToString(), dv[num]["dw"].ToString(), this.ToDecimal(dv[num]["sl"], 0M), this.ToDecimal(dv[num]["dj"], 0M), 0M, 0M, 0M, 0M, 0M);
                    }
                }
            }
        }

        /// <summary>
        /// For each row, checks that the labour, material, machine, overhead and profit unit prices
        /// add up to the composite unit price. The addition happens in SQL, so a NULL in any
        /// component makes SumPrice NULL. That row is then compared as if its components summed to
        /// 0.
        /// </summary>
        protected virtual void MathCheck4(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            decimal sumPrice = 0M;
            decimal zongHeUnitPrice = 0M;
            DataView dv = new DataView();
            if (QingBiaoCfg.JscwQDZHDJ)
            {
                StringBuilder builder4 = new StringBuilder();
                builder4.Append(" select DanWeiGCName,DanWeiGCNo,(LaborUnitPrice_OK+MaterialUnitPrice_OK+MachineUnitPrice_OK+OverheadUnitPrice_OK+Profit_OK) as SumPrice,ZongHeUnitPrice_OK as ZongHeUnitPrice,\r\n                        QingDanNo,QingDanName,Unit,LaborUnitPrice_OK as LaborUnitPrice ,MaterialUnitPrice_OK as MaterialUnitPrice,\r\n                        MachineUnitPrice_OK as MachineUnitPrice,OverheadUnitPrice_OK as OverheadUnitPrice,Profit_OK as Profit,Quantity_OK as Quantity from PingBiao_TB_QingDanItem                \r\n                        where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                dv = this.ExecuteDataView(builder4.ToString());
                for (int i = 0; i < dv.Count; i++)
                {
                    sumPrice = this.ToDecimal(dv[i]["SumPrice"], 0M);
                    zongHeUnitPrice = this.ToDecimal(dv[i]["ZongHeUnitPrice"], 0M);
                    if (this.IsPriceError(sumPrice, zongHeUnitPrice))
                    {
                        // List items pass zeros for the five component columns of the error row.
                        // ErrorType 8.
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[i]["DanWeiGCName"].ToString(), dv[i]["DanWeiGCNo"].ToString(), "人工费+材料费+机械费+管理费+利润＝综合单价", "清单错误：编码为：" + dv[i]["QingDanNo"].ToString(), dv[i]["QingDanNo"].ToString(), zongHeUnitPrice, sumPrice, "1", "8", sumPrice - zongHeUnitPrice, dv[i]["QingDanName"].ToString(), dv[i]["Unit"].ToString(), this.ToDecimal(dv[i]["Quantity"], 0M), this.ToDecimal(dv[i]["ZongHeUnitPrice"], 0M), 0M, 0M, 0M, 0M, 0M);
                    }
                }
            }
            if (QingBiaoCfg.JscwCSXMZHDJ)
            {
                StringBuilder builder5 = new StringBuilder();
                builder5.Append(" select DanWeiGCName, DanWeiGCNo,(LaborUnitPrice_OK+MaterialUnitPrice_OK+MachineUnitPrice_OK+OverheadUnitPrice_OK+Profit_OK) as SumPrice,\r\n                                    ZongHeUnitPrice_OK as ZongHeUnitPrice,MeasureItemName,Unit,LaborUnitPrice,MaterialUnitPrice,\r\n                                    MachineUnitPrice,OverheadUnitPrice,Quantity,Profit from PingBiao_TB_MeasureItem                \r\n                        where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'");
                dv = this.ExecuteDataView(builder5.ToString());
                for (int j = 0; j < dv.Count; j++)
                {
                    sumPrice = this.ToDecimal(dv[j]["SumPrice"], 0M);
                    zongHeUnitPrice = this.ToDecimal(dv[j]["ZongHeUnitPrice"], 0M);
                    if (this.IsPriceError(sumPrice, zongHeUnitPrice))
                    {
                        // Measure items copy all five component prices into the error row.
                        // ErrorType 9.
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, dv[j]["DanWeiGCName"].ToString(), dv[j]["DanWeiGCNo"].ToString(), "人工费+材料费+机械费+管理费+利润＝综合单价", "措施项目错误：名称为：" + dv[j]["MeasureItemName"].ToString(), dv[j]["MeasureItemName"].ToString(), zongHeUnitPrice, sumPrice, "1", "9", sumPrice - zongHeUnitPrice, dv[j]["MeasureItemName"].ToString(), dv[j]["Unit"].ToString(), this.ToDecimal(dv[j]["Quantity"], 0M), this.ToDecimal(dv[j]["ZongHeUnitPrice"], 0M), this.ToDecimal(dv[j]["LaborUnitPrice"], 0M), this.ToDecimal(dv[j]["MaterialUnitPrice"], 0M), this.ToDecimal(dv[j]["MachineUnitPrice"], 0M), this.ToDecimal(dv[j]["OverheadUnitPrice"], 0M), this.ToDecimal(dv[j]["Profit"], 0M));
                    }
                }
            }
        }

        /// <summary>
        /// Sums the fee-summary lines chosen by JscwGCZZJConfig over the whole unit and compares
        /// the result with the OrderNum 0 row of PingBiao_TouBiao_DetailBaoJia. An empty or
        /// unparsable query result counts as 0.
        /// </summary>
        protected virtual void MathCheck5(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            if (QingBiaoCfg.JscwGCZZJ)
            {
                decimal num = 0M;
                decimal num2 = 0M;
                num = this.ToDecimal(this.ExecuteToString(" select sum(Je_OK) as sumPrice from PingBiao_TB_FywjMx  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'" + this.JscwGCZZJConfig), 0M);
                num2 = this.ToDecimal(this.ExecuteToString(" select TouBiaoTotal as TotalPrice from PingBiao_TouBiao_DetailBaoJia  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and OrderNum = 0"), 0M);
                // The ErrorType 10 row is added only if the buffer holds none for this unit yet.
                // The buffer was cleared at the start of the unit, so only a row added earlier in
                // the same unit's run counts.
                if (this.IsPriceError(num, num2) && (this.MethErrorItem.Select("DanWeiGuid='" + DanWeiGuid + "' and ErrorType=10").Length == 0))
                {
                    // The fixed name text and the empty subproject number mark this as a
                    // unit-level row rather than a subproject row.
                    this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, "单项工程", "", "单位工程总价之和=工程总造价", "单项工程总价", "单项工程费汇总表", num2, num, "1", "10", num - num2, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                }
            }
        }

        /// <summary>
        /// Runs two project-level checks. First, each DXGC entry's child fee lines are compared
        /// with that entry's OrderNum 1 total. Then the OrderNum 1 totals are compared with the
        /// OrderNum 0 grand total.
        /// </summary>
        protected virtual void MathCheckDXGC(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            DataView dv;
            decimal sumTotalPrice = 0M;
            decimal totalPrice = 0M;
            if (QingBiaoCfg.JscwDXGC1)
            {
                // Groups fee lines by Parent_No, reusing JscwDwgczjConfig1, so each group's sum
                // belongs to the entry whose number equals that Parent_No.
                dv = this.ExecuteDataView(" select Parent_No,sum(je_OK) as SumTotalPrice  from PingBiao_TB_FywjMx   where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' " + this.JscwDwgczjConfig1 + " group by Parent_No");
                // The lookup below asks for "totalPrice" while this alias is "TotalPrice".
                // DataRowView column lookup falls back to a case-insensitive match when the name
                // is unique, so the lookup still resolves.
                DataView dv3 = this.ExecuteDataView(" select DanWeiGCNo,sum(TouBiaoTotal) as TotalPrice from PingBiao_TouBiao_DetailBaoJia  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and OrderNum = 1 group by DanWeiGCNo");
                this.LoopDXGC(delegate (string DanWeiGCName, string DanWeiGCNo) {
                    sumTotalPrice = 0M;
                    totalPrice = 0M;
                    sumTotalPrice = this.ToDecimal(this.GetDvValue(dv, "Parent_No='" + DanWeiGCNo + "'", "SumTotalPrice"), 0M);
                    totalPrice = this.ToDecimal(this.GetDvValue(dv3, "DanWeiGCNo='" + DanWeiGCNo + "'", "totalPrice"), 0M);
                    if (this.IsPriceError(sumTotalPrice, totalPrice))
                    {
                        // The mismatch is recorded against the DXGC entry's own name and number.
                        // ErrorType 27.
                        this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNo, "单位工程金额之和=单位工程的单项工程金额", "专业为：" + DanWeiGCName + "的单项工程项目总价", "单项工程费汇总表", totalPrice, sumTotalPrice, "1", "27", sumTotalPrice - totalPrice, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                    }
                });
            }
            if (QingBiaoCfg.JscwDXGC2)
            {
                decimal num5 = 0M;
                decimal num6 = 0M;
                // Sums all OrderNum 1 totals and compares them with the single OrderNum 0 total.
                // For example, 4,000 + 6,000 against 10,200 stores a TiaoZhengPrice of -200 with
                // ErrorType 28.
                num5 = this.ToDecimal(this.ExecuteToString(" select sum(TouBiaoTotal) as TotalPrice from PingBiao_TouBiao_DetailBaoJia  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and OrderNum = 1"), 0M);
                num6 = this.ToDecimal(this.ExecuteToString(" select TouBiaoTotal as TotalPrice from PingBiao_TouBiao_DetailBaoJia  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and OrderNum = 0"), 0M);
                // This step is skipped when the first step already recorded any ErrorType 27 row
                // for this unit. A mismatch already traced to one entry is then not reported again
                // at the top level.
                if (this.IsPriceError(num5, num6) && (this.MethErrorItem.Select("DanWeiGuid='" + DanWeiGuid + "' and ErrorType=27").Length == 0))
                {
                    this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, "单项工程", "", "单项工程总价之和=工程总造价", "单项工程总价", "单项工程费汇总表", num6, num5, "1", "28", num5 - num6, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                }
            }
        }

        /// <summary>
        /// Compares the unit's TouBiaoTotal in pingbiao_kaibiaotoubiao with the Markvalue that
        /// PingBiao_TBInfoMx holds under the given BookMarkName or MarkType.
        /// </summary>
        protected virtual void MathCheckTBInfo(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            if (QingBiaoCfg.QingDanBJYZ)
            {
                decimal num = 0M;
                decimal num2 = 0M;
                num = this.ToDecimal(this.ExecuteToString(" select TouBiaoTotal from pingbiao_kaibiaotoubiao  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "'"), 0M);
                // Returns without adding a row when the Markvalue is missing or empty, so an
                // unfilled value is never treated as 0. The same query then runs a second time to
                // read the value.
                if (string.IsNullOrEmpty(this.ExecuteToString(" select Markvalue from PingBiao_TBInfoMx  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and (BookMarkName='投标总价' or MarkType='Tbzj')")))
                {
                    return;
                }
                num2 = this.ToDecimal(this.ExecuteToString(" select Markvalue from PingBiao_TBInfoMx  where BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' and DanWeiGuid='" + EscapeSql(DanWeiGuid) + "' and (BookMarkName='投标总价' or MarkType='Tbzj')"), 0M);
                // The PingBiao_TBInfoMx value goes into TotalPrice and the kaibiaotoubiao figure
                // into CalTotalPrice; the row is added only if the buffer has no ErrorType 26 row
                // for this unit. ErrorType 26.
                if (this.IsPriceError(num, num2) && (this.MethErrorItem.Select("DanWeiGuid='" + DanWeiGuid + "' and ErrorType=26").Length == 0))
                {
                    this.InsertError_MathError(ref this.MethErrorItem, BiaoDuanGuid, DanWeiGuid, DanWeiName, "单项工程", "", "工程量清单报价=投标函报价", "工程量清单报价不等于投标函报价", "工程量清单报价不等于投标函报价", num2, num, "1", "26", num - num2, "", "", 0M, 0M, 0M, 0M, 0M, 0M, 0M);
                }
            }
        }

        /// <summary>
        /// Chooses between two tolerance rules based on QingBiaoCfg.MathCheckMothed. The exact,
        /// case-sensitive value "ChaE" selects the absolute rule; any other value, including null,
        /// selects the ratio rule. A difference exactly equal to MathCheckData is never an error
        /// under either rule.
        /// </summary>
        protected virtual bool IsPriceError(decimal SumTotalPrice, decimal TotalPrice)
        {
            bool flag = false;
            if (QingBiaoCfg.MathCheckMothed == "ChaE")
            {
                // Absolute rule. With a threshold of 1, 10,001.50 against 10,000 is flagged, but
                // 10,000.80 against 10,000 is not.
                if (Math.Abs((decimal) (SumTotalPrice - TotalPrice)) > QingBiaoCfg.MathCheckData)
                {
                    flag = true;
                }
            }
            else if ((TotalPrice != 0M) && (Math.Abs((decimal) ((SumTotalPrice - TotalPrice) / TotalPrice)) > QingBiaoCfg.MathCheckData))
            {
                // Ratio rule, measured relative to TotalPrice. With a threshold of 0.01, 10,150
                // against 10,000 (1.5%) is flagged, but 10,050 (0.5%) is not. When TotalPrice is 0
                // this rule never reports an error, whatever the computed sum.
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Leaves the filter applied to dv after returning, unlike GetDataViewValue; each caller
        /// sets its own filter before reading. Returns the first matching row's field as text, or
        /// an empty string when no row matches. A NULL field also becomes empty, because DBNull's
        /// ToString returns an empty string.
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
        /// Converts any value to a decimal. Null, empty text (including DBNull's) and text that
        /// decimal.TryParse rejects under the current culture all give defaultValue. Every caller
        /// in this class passes 0, so missing or unreadable data counts as zero.
        /// </summary>
        protected decimal ToDecimal(object str, decimal defaultValue)
        {
            decimal num;
            if (str == null)
            {
                return defaultValue;
            }
            if (str.ToString() == "")
            {
                return defaultValue;
            }
            if (!decimal.TryParse(str.ToString(), out num))
            {
                num = defaultValue;
            }
            return num;
        }

        /// <summary>
        /// Applies RowFilter temporarily and restores the previous filter before returning, so the
        /// shared fywjmxDV keeps its earlier state between lookups. Returns the raw field of the
        /// first matching row, which may be DBNull, or null when no row matches; ToDecimal maps
        /// both to its default.
        /// </summary>
        protected object GetDataViewValue(DataView dv, string RowFilter, string Field)
        {
            string rowFilter = dv.RowFilter;
            dv.RowFilter = RowFilter;
            object obj3 = null;
            if (dv.Count > 0)
            {
                obj3 = dv[0][Field];
            }
            dv.RowFilter = rowFilter;
            return obj3;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; for example, a'b
        /// becomes a''b. Null comes back as null, which string concatenation then treats as empty
        /// text.
        /// </summary>
        protected static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Appends one error row with a new GUID string as RowGuid. The values are positional and
        /// must stay in fieldList order. The table is passed by ref, but only its Rows collection
        /// is changed.
        /// </summary>
        public void InsertError_MathError(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCName, string DanWeiGCNO, string Formula, string TSXX, string ErrorDW, decimal TotalPrice, decimal CalTotalPrice, string ISTiaoZheng, string ErrorType, decimal TiaoZhengPrice, string Name, string Unit, decimal Quantity, decimal UnitPrice, decimal LaborUnitPrice, decimal MaterialUnitPrice, decimal MachineUnitPrice, decimal OverheadUnitPrice, decimal Profit)
        {
            object[] values = new object[] { Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCName, DanWeiGCNO, Formula, TSXX, ErrorDW, TotalPrice, CalTotalPrice, ISTiaoZheng, ErrorType, TiaoZhengPrice, Name, Unit, Quantity, UnitPrice, LaborUnitPrice, MaterialUnitPrice, MachineUnitPrice, OverheadUnitPrice, Profit };
            dtError.Rows.Add(values);
        }

        /// <summary>
        /// Deletes every stored error row for the instance BiaoDuanGuid, the section held by this
        /// object.
        /// </summary>
        public void DeleteMathErrorsItems()
        {
            this.ExecuteNonQuery("delete from PingBiao_Eval_MathErrors where BiaoDuanGuid='" + EscapeSql(this.BiaoDuanGuid) + "'");
        }

        /// <summary>
        /// Runs the same delete as DeleteMathErrorsItems, exposed here as the QingBiao_Reset
        /// override.
        /// </summary>
        public override void QingBiao_Reset()
        {
            this.ExecuteNonQuery("delete from PingBiao_Eval_MathErrors where BiaoDuanGuid='" + EscapeSql(this.BiaoDuanGuid) + "'");
        }

        /// <summary>
        /// Callback shape for LoopDanWeiGC: the name comes first, then the number. The anonymous
        /// methods in the checks rely on that order.
        /// </summary>
        public delegate void LoopDanWeiGCFunc(string DanWeiGCName, string DanWeiGCNo);

        /// <summary>
        /// Callback shape for LoopDXGC, with the same name-then-number order as LoopDanWeiGCFunc.
        /// </summary>
        public delegate void LoopDXGCFunc(string DanWeiGCName, string DanWeiGCNo);
    }
}
