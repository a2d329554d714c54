/*
 * Checks each bidder's fee items for one construction unit against the rate set for the bid
 * segment. CheckItem walks the fee catalogue and, for each item, reads the bid amount, calculation
 * base and rate from cached DataViews. It recomputes the amount as base times segment rate and
 * records a result row that flags any mismatch at two-decimal precision. The views are loaded
 * lazily and shared, and every lookup resets their RowFilter, so each getter filters and reads in
 * one step. GetTouBiaoPriced loads the bid views that GetQuFeiJS and GetFeiLv read without a null
 * check, so it has to run first for each item.
 */
namespace Alvorio.PingBiao.QingBiao.Eco_TD
{
    using Alvorio.PingBiao.QingBiao;
    using System;
    using System.Data;

    public class DB_PingBiao_Eval_QuFeiCheck : QingBiaoBase
    {
        /// <summary>
        /// Fee catalogue rows; CheckItem iterates its Table, while GetZBFeiLv changes its
        /// RowFilter.
        /// </summary>
        protected DataView GuiFeiListDv;
        /// <summary>
        /// Per-unit rate columns for the segment, loaded on the first GetZBFeiLv call and only
        /// refiltered afterwards.
        /// </summary>
        protected DataView dvGuiFeiProjectSet;
        /// <summary>
        /// Bid-side views loaded by GetTouBiaoPriced: FeiYongWjDv for type "1" items, OtherItemDV
        /// and QuFeiJSDv for type "2" items.
        /// </summary>
        public DataView FeiYongWjDv;
        public DataView OtherItemDV;
        public DataView QuFeiJSDv;
        protected string tableName = "";
        protected string fieldList = "";

        public DB_PingBiao_Eval_QuFeiCheck()
        {
            // Target table and its column list, in the same order in which InsertError_QuFei fills
            // each row.
            this.tableName = "PingBiao_Eval_QuFeiCheck";
            this.fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QuFeiName,FeiyongxLb,QuFeiJS,FeiLv,TouBiaoPriced,GuiDingFl,CalPrice,FeiYongPrice,IsOK,TiaoZhengPrice";
        }

        /// <summary>
        /// Makes a value usable inside a single-quoted SQL literal: null becomes empty and each
        /// quote is doubled, so a'b becomes a''b.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Produces one result row per catalogue fee item for the given unit and saves them
        /// together at the end.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            if (this.GuiFeiListDv == null)
            {
                this.GuiFeiListDv = this.GetGuiFeiList();
            }
            DataTable dtError = this.BeginInsert(this.tableName, this.fieldList);
            // Loops over the underlying table rather than the view, so the RowFilter that
            // GetZBFeiLv sets on GuiFeiListDv does not shorten the iteration.
            for (int i = 0; i < this.GuiFeiListDv.Table.Rows.Count; i++)
            {
                string str = this.GuiFeiListDv.Table.Rows[i]["GuifeiName"].ToString();
                string guifeiType = this.GuiFeiListDv.Table.Rows[i]["GuifeiType"].ToString();
                string guifeiLb = this.GuiFeiListDv.Table.Rows[i]["GuifeiLb"].ToString();
                double rateZB = this.GetZBFeiLv(guifeiType, guifeiLb, BiaoDuanGuid, DanWeiGCNo);
                // This call loads the bid views that the QuFeiJS, FeiLv and FeiYongPrice lookups
                // below depend on.
                double touBiaoPriced = this.GetTouBiaoPriced(guifeiType, guifeiLb, DanWeiGuid, DanWeiGCNo);
                double quFeiJS = this.GetQuFeiJS(guifeiType, guifeiLb, DanWeiGuid, DanWeiGCNo);
                double feiLv = this.GetFeiLv(guifeiType, guifeiLb, DanWeiGuid, DanWeiGCNo);
                double feiYongPrice = this.GetFeiYongPrice(guifeiType, guifeiLb, DanWeiGuid, DanWeiGCNo);
                // The segment rate is used as a plain multiplier, not divided by 100 as in
                // GetFeiLv; for example, base 10000 and rate 0.12345 give 1234.5.
                double calPrice = feiYongPrice * rateZB;
                // Converting to decimal means the rounding and comparison below happen in decimal
                // rather than in binary floating point.
                decimal touBiaoPricedDec = (decimal) touBiaoPriced;
                decimal calPriceDec = (decimal) calPrice;
                string isOK = "1";
                double tiaoZhengPrice = 0.0;
                // A bid of 1234.56 against a computed 1234.50 differs after rounding, so IsOK
                // becomes "0" and the adjustment is 1234.50 - 1234.56 = -0.06; equal rounded
                // values keep IsOK "1" and an adjustment of 0.0.
                if (Math.Round(touBiaoPricedDec, 2, MidpointRounding.AwayFromZero) != Math.Round(calPriceDec, 2, MidpointRounding.AwayFromZero))
                {
                    isOK = "0";
                    tiaoZhengPrice = Convert.ToDouble((decimal) (Math.Round(calPriceDec, 2, MidpointRounding.AwayFromZero) - Math.Round(touBiaoPricedDec, 2, MidpointRounding.AwayFromZero)));
                }
                // Stored prices are the rounded values, while the base, rate and fee price are
                // stored unrounded.
                this.InsertError_QuFei(ref dtError, BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, str, guifeiLb, quFeiJS, feiLv, Convert.ToDouble(Math.Round(touBiaoPricedDec, 2, MidpointRounding.AwayFromZero)), rateZB, Convert.ToDouble(Math.Round(calPriceDec, 2, MidpointRounding.AwayFromZero)), feiYongPrice, isOK, tiaoZhengPrice);
            }
            // All rows for this unit are written in one bulk save, even when none were added.
            this.ExecDBSaveTable_SqlBulkCopy(dtError, this.tableName, 500, this.fieldList);
        }

        public override void QingBiao_Reset()
        {
            // Deletes every stored result row of the current segment.
            base.ExecuteNonQuery("DELETE FROM PingBiao_Eval_QuFeiCheck WHERE  BiaoDuanGuid='" + SqlText(base.BiaoDuanGuid) + "'");
        }

        /// <summary>
        /// Prefers the list returned by an externally resolved type's parameterless GetGuiFeiList.
        /// If the type can't be resolved or the call returns no DataTable, it falls back to
        /// catalogue rows without a segment, ordered by GuifeiId.
        /// </summary>
        protected virtual DataView GetGuiFeiList()
        {
            Type outDllType = base.QingBiaoFactory.GetOutDllType("QDPDFWriterDlg.QuFeiInfo");
            if (outDllType != null)
            {
                object obj2 = Activator.CreateInstance(outDllType);
                DataTable table = outDllType.GetMethod("GetGuiFeiList").Invoke(obj2, new object[0]) as DataTable;
                if (table != null)
                {
                    return table.DefaultView;
                }
            }
            return base.ExecuteDataView("SELECT * FROM PingBiao_Eval_GuiFeiList where biaoduanguid is null Order By GuifeiId asc");
        }

        /// <summary>
        /// Uses the same external-first, shared-default fallback as GetGuiFeiList, here for the
        /// rate settings.
        /// </summary>
        protected virtual DataView GetGuiFeiProjectSet()
        {
            Type outDllType = base.QingBiaoFactory.GetOutDllType("QDPDFWriterDlg.QuFeiInfo");
            if (outDllType != null)
            {
                object obj2 = Activator.CreateInstance(outDllType);
                DataTable table = outDllType.GetMethod("GetGuiFeiProjectSet").Invoke(obj2, new object[0]) as DataTable;
                if (table != null)
                {
                    return table.DefaultView;
                }
            }
            return base.ExecuteDataView("SELECT * FROM PingBiao_Eval_GuiFeiProjectSet where biaoduanguid is null ");
        }

        /// <summary>
        /// Finds the item's GuiFeiId in the catalogue, then reads the matching numbered rate column
        /// from the unit's project-set row; for example, GuiFeiId 3 reads column GuiFei3. Returns
        /// 0.0 when the item or unit is absent, the cell is empty, or the text does not parse.
        /// </summary>
        public double GetZBFeiLv(string guifeitype, string GuifeiLb, string BiaoDuanGuid, string DanWeiGcNO)
        {
            if (this.GuiFeiListDv == null)
            {
                this.GuiFeiListDv = this.GetGuiFeiList();
            }
            if (this.dvGuiFeiProjectSet == null)
            {
                this.dvGuiFeiProjectSet = base.ExecuteDataView("SELECT  BelongXiaQuCode,OperateUserName,OperateDate,Row_ID,YearFlag,RowGuid,BiaoDuanGuid,DanWeiGcNO,DanWeiGcName,Guifei1,Guifei2,Guifei3,Guifei4,Guifei5,Guifei6,Guifei7,Guifei8,Guifei9,Guifei10,Guifei11,Guifei12,Guifei13,Guifei14,Guifei15,Guifei16,Guifei17,Guifei18,Guifei19,Guifei20,Guifei21 FROM PingBiao_Eval_GuiFeiProjectSet WHERE  BiaoDuanGuid='" + SqlText(BiaoDuanGuid) + "'");
            }
            // Filters are rebuilt on every call, so both views stay filtered to this item and unit
            // after it returns.
            this.GuiFeiListDv.RowFilter = "GuifeiLb='" + GuifeiLb + "' and guifeitype='" + guifeitype + "'";
            this.dvGuiFeiProjectSet.RowFilter = "DanWeiGcNO ='" + DanWeiGcNO + "'";
            if (this.GuiFeiListDv.Count == 0)
            {
                return 0.0;
            }
            string columnName = "GuiFei" + this.GuiFeiListDv[0]["GuiFeiId"];
            string s = "";
            if ((this.dvGuiFeiProjectSet.Count > 0) && !string.IsNullOrEmpty(this.dvGuiFeiProjectSet[0][columnName].ToString()))
            {
                s = this.dvGuiFeiProjectSet[0][columnName].ToString();
            }
            double result = 0.0;
            double.TryParse(s, out result);
            return result;
        }

        /// <summary>
        /// Rows.Add fills columns by position; the array follows fieldList's sixteen names, with a
        /// fresh Guid as RowGuid.
        /// </summary>
        public void InsertError_QuFei(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName, string QuFeiName, string FeiyongxLb, double QuFeiJS, double FeiLv, double TouBiaoPriced, double GuiDingFl, double CalPrice, double FeiYongPrice, string IsOK, double TiaoZhengPrice)
        {
            object[] values = new object[] { Guid.NewGuid().ToString(), BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, QuFeiName, FeiyongxLb, QuFeiJS, FeiLv, TouBiaoPriced, GuiDingFl, CalPrice, FeiYongPrice, IsOK, TiaoZhengPrice };
            dtError.Rows.Add(values);
        }

        /// <summary>
        /// Turns a percentage into a fraction, so FeiLv 3.5 becomes 0.035. A missing row,
        /// unparsable text or a type other than "1" or "2" gives 0.0.
        /// </summary>
        protected virtual double GetFeiLv(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double result = 0.0;
            if (GuifeiType == "1")
            {
                this.FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (this.FeiYongWjDv.Count > 0)
                {
                    double.TryParse(this.FeiYongWjDv[0]["FeiLv"].ToString(), out result);
                    result /= 100.0;
                }
                return result;
            }
            // For type "2" the rate comes from the Fl column of OtherItemDV.
            if (GuifeiType == "2")
            {
                this.OtherItemDV.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (this.OtherItemDV.Count > 0)
                {
                    double.TryParse(this.OtherItemDV[0]["Fl"].ToString(), out result);
                }
                result /= 100.0;
            }
            return result;
        }

        /// <summary>
        /// Defaults the fee price to the calculation base, so the check becomes base times segment
        /// rate; subclasses can supply another price.
        /// </summary>
        protected virtual double GetFeiYongPrice(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            return this.GetQuFeiJS(GuifeiType, GuifeiLb, DanWeiGuid, DanWeiGCNo);
        }

        /// <summary>
        /// Type "1" reads QuFeiJS from the fee view, and type "2" reads Js from the separate
        /// Xmlb/Js view; other types or no matching row give 0.0.
        /// </summary>
        protected virtual double GetQuFeiJS(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double result = 0.0;
            if (GuifeiType == "1")
            {
                this.FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (this.FeiYongWjDv.Count > 0)
                {
                    double.TryParse(this.FeiYongWjDv[0]["QuFeiJS"].ToString(), out result);
                }
                return result;
            }
            if (GuifeiType == "2")
            {
                this.QuFeiJSDv.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (this.QuFeiJSDv.Count > 0)
                {
                    double.TryParse(this.QuFeiJSDv[0]["Js"].ToString(), out result);
                }
            }
            return result;
        }

        /// <summary>
        /// The bid amount comes from TotalPrice for type "1" and from Je for type "2". This is also
        /// where the bid views are loaded, once, for the current segment.
        /// </summary>
        protected virtual double GetTouBiaoPriced(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double result = 0.0;
            if (GuifeiType == "1")
            {
                if (this.FeiYongWjDv == null)
                {
                    this.FeiYongWjDv = base.ExecuteDataView("SELECT * FROM PingBiao_TB_FeiYongWJ where BiaoDuanGuid='" + SqlText(base.BiaoDuanGuid) + "'");
                }
                this.FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (this.FeiYongWjDv.Count > 0)
                {
                    double.TryParse(this.FeiYongWjDv[0]["TotalPrice"].ToString(), out result);
                }
                return result;
            }
            if (GuifeiType == "2")
            {
                // Both type "2" views are loaded here because GetFeiLv and GetQuFeiJS filter them
                // without loading them.
                if (this.OtherItemDV == null)
                {
                    this.OtherItemDV = base.ExecuteDataView("SELECT * FROM PingBiao_TB_Csxm1Mx where BiaoDuanGuid='" + SqlText(base.BiaoDuanGuid) + "'");
                }
                if (this.QuFeiJSDv == null)
                {
                    this.QuFeiJSDv = base.ExecuteDataView("SELECT  Xmlb,Js,DanWeiGCNo,DanWeiGuid  FROM PingBiao_TB_Csxm1Mx WHERE  BiaoDuanGuid='" + SqlText(base.BiaoDuanGuid) + "' ");
                }
                this.OtherItemDV.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (this.OtherItemDV.Count > 0)
                {
                    double.TryParse(this.OtherItemDV[0]["Je"].ToString(), out result);
                }
            }
            return result;
        }
    }
}
