/*
 * Checks each statutory fee item per bid unit: it computes the expected amount as the fee base
 * times the rate set for the tender section, and flags the bidder's amount when the two differ
 * after rounding to cents. CheckItem drives the work. It calls GetZBFeiLv for the set rate and
 * GetTouBiaoPriced, GetQuFeiJS, GetFeiLv and GetFeiYongPrice for the bidder's figures, then
 * buffers one row per item and bulk-saves them to PingBiao_Eval_QuFeiCheck. The DataViews are
 * loaded lazily on first use, kept on the instance, and re-filtered by every lookup.
 * QingBiao_Reset deletes the saved rows for the current section.
 */
using System;
using System.Data;

namespace Alvorio.PingBiao.QingBiao.Eco_DL
{
	/// <summary>
	/// 规费风险投标报价
	/// </summary>
    public class DB_PingBiao_Eval_QuFeiCheck : Alvorio.PingBiao.QingBiao.QingBiaoBase
	{
        /// <summary>
        /// Fee-type list, loaded once by GetGuiFeiList; GetZBFeiLv overwrites its RowFilter on
        /// every call.
        /// </summary>
        protected DataView GuiFeiListDv;
        /// <summary>
        /// Rate settings loaded on the first GetZBFeiLv call with that call's BiaoDuanGuid and
        /// reused afterwards, whatever BiaoDuanGuid later calls pass.
        /// </summary>
        protected DataView dvGuiFeiProjectSet;

        /// <summary>
        /// Fee-file rows for this.BiaoDuanGuid, loaded only by GetTouBiaoPriced, so for type 1
        /// GetQuFeiJS and GetFeiLv need that method to have run first.
        /// </summary>
        public DataView FeiYongWjDv;
        /// <summary>
        /// Csxm1Mx rows for type 2, loaded by GetTouBiaoPriced and read by it (Je) and by GetFeiLv
        /// (Fl).
        /// </summary>
        public DataView OtherItemDV;
        /// <summary>
        /// Narrower Csxm1Mx projection that GetQuFeiJS reads for Js; it is also loaded only by
        /// GetTouBiaoPriced.
        /// </summary>
        public DataView QuFeiJSDv;

        protected string tableName = "";
        protected string fieldList = "";
        /// <summary>
        /// fieldList names the saved columns in the order InsertError_QuFei fills them, and it is
        /// passed to both BeginInsert and the bulk copy.
        /// </summary>
        public DB_PingBiao_Eval_QuFeiCheck()
			: base()
		{
            tableName = "PingBiao_Eval_QuFeiCheck";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QuFeiName,FeiyongxLb,QuFeiJS,FeiLv,TouBiaoPriced,GuiDingFl,CalPrice,FeiYongPrice,IsOK,TiaoZhengPrice";

		}

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b; null is returned unchanged.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 规费类型
        /// </summary>
        /// <returns></returns>
        protected virtual DataView GetGuiFeiList()
        {
            // Prefers a list from an external type resolved by QingBiaoFactory, calling its
            // parameterless GetGuiFeiList through reflection. When the type is absent or the call
            // yields no DataTable, it falls back to the shared rows with a null section id,
            // ordered by GuifeiId.
            Type guifeiInfotype = QingBiaoFactory.GetOutDllType("QDPDFWriterDlg.QuFeiInfo");
            if (guifeiInfotype != null)
            {
                object guifeiInfo = Activator.CreateInstance(guifeiInfotype);
                DataTable dtGuifeiInfo = guifeiInfotype.GetMethod("GetGuiFeiList").Invoke(guifeiInfo, new object[] { }) as DataTable;
                if (dtGuifeiInfo != null)
                {
                    return dtGuifeiInfo.DefaultView;
                }
            }
            return ExecuteDataView("SELECT * FROM PingBiao_Eval_GuiFeiList where biaoduanguid is null Order By GuifeiId asc");
        }
        protected virtual DataView GetGuiFeiProjectSet()
        {
            // Same external-first pattern as GetGuiFeiList, falling back to the project-set rows
            // whose section id is null.
            Type guifeiInfotype = QingBiaoFactory.GetOutDllType("QDPDFWriterDlg.QuFeiInfo");
            if (guifeiInfotype != null)
            {
                object guifeiInfo = Activator.CreateInstance(guifeiInfotype);
                DataTable dtGuifeiInfo = guifeiInfotype.GetMethod("GetGuiFeiProjectSet").Invoke(guifeiInfo, new object[] { }) as DataTable;
                if (dtGuifeiInfo != null)
                {
                    return dtGuifeiInfo.DefaultView;
                }
            }
            return ExecuteDataView("SELECT * FROM PingBiao_Eval_GuiFeiProjectSet where biaoduanguid is null ");
        }

        /// <summary>
        /// 规费型报费率
        /// </summary>
        /// <param name="guifeitype">1:费用型（文件模板中） 2.工程型（清单套定额）</param>
        /// <param name="GuifeiLb"></param>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DanWeiGcNO"></param>
        /// <returns></returns>
        public double GetZBFeiLv(string guifeitype,string GuifeiLb,string BiaoDuanGuid,string DanWeiGcNO)
        {
            if (GuiFeiListDv == null)
            {
                GuiFeiListDv = GetGuiFeiList();
            }
            if (dvGuiFeiProjectSet == null)
            {
                dvGuiFeiProjectSet = ExecuteDataView("SELECT  BelongXiaQuCode,OperateUserName,OperateDate,Row_ID,YearFlag,RowGuid,BiaoDuanGuid,DanWeiGcNO,DanWeiGcName,Guifei1,Guifei2,Guifei3,Guifei4,Guifei5,Guifei6,Guifei7,Guifei8,Guifei9,Guifei10,Guifei11,Guifei12,Guifei13,Guifei14,Guifei15,Guifei16,Guifei17,Guifei18,Guifei19,Guifei20,Guifei21 FROM PingBiao_Eval_GuiFeiProjectSet WHERE  BiaoDuanGuid='" + SqlEscape(BiaoDuanGuid) + "'");
            }
            // Picks the fee type by category and kind. If none matches, the rate is 0; if several
            // match, the first in view order is used.
            GuiFeiListDv.RowFilter = "GuifeiLb='" + GuifeiLb + "' and guifeitype='" + guifeitype + "'";
            dvGuiFeiProjectSet.RowFilter = "DanWeiGcNO ='" + DanWeiGcNO + "'";
            if (GuiFeiListDv.Count == 0)
            {
                return 0;
            }
            // A GuiFeiId of 3 selects column GuiFei3 of the section's settings; the query above
            // fetches Guifei1 through Guifei21.
            string Cols = "GuiFei" + GuiFeiListDv[0]["GuiFeiId"];
            string strValue = "";
            // No row for the unit, or an empty cell, leaves strValue empty, which TryParse turns
            // into 0; unparseable text also gives 0.
            if (dvGuiFeiProjectSet.Count > 0 && !string.IsNullOrEmpty(dvGuiFeiProjectSet[0][Cols].ToString()))
            {
                strValue = dvGuiFeiProjectSet[0][Cols].ToString();
            }
            double dValue = 0;

            double.TryParse(strValue, out dValue);
            return dValue;
        }


        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            if (GuiFeiListDv == null)
            {
                GuiFeiListDv = GetGuiFeiList();
            }
            DataTable dtLocal = BeginInsert(tableName, fieldList);

            // Walks the underlying table rather than the view, so the RowFilter left by GetZBFeiLv
            // does not narrow the loop and every fee type is checked.
            for (int i = 0; i < GuiFeiListDv.Table.Rows.Count; i++)
            {
                string GuifeiName = GuiFeiListDv.Table.Rows[i]["GuifeiName"].ToString();
                string GuifeiType = GuiFeiListDv.Table.Rows[i]["GuifeiType"].ToString();
                string GuifeiLb = GuiFeiListDv.Table.Rows[i]["GuifeiLb"].ToString();

                double QuFeiFl = GetZBFeiLv(GuifeiType, GuifeiLb, BiaoDuanGuid,DanWeiGCNo);
                // GetTouBiaoPriced must run before the next three calls, because it is what loads
                // the views they filter.
                double TouBiaoPriced = GetTouBiaoPriced(GuifeiType, GuifeiLb, DanWeiGuid, DanWeiGCNo);
                double QuFeiJS = GetQuFeiJS(GuifeiType, GuifeiLb, DanWeiGuid, DanWeiGCNo);
                double FeiLv= GetFeiLv(GuifeiType, GuifeiLb, DanWeiGuid, DanWeiGCNo);
                double FeiYongPrice= GetFeiYongPrice(GuifeiType, GuifeiLb, DanWeiGuid, DanWeiGCNo);

                // The expected amount is the base times the set rate, e.g. 10000 × 0.035 = 350.
                double QuFeiTotalPrice =  FeiYongPrice * QuFeiFl;
                Decimal dTouBiaoPriced = Convert.ToDecimal(TouBiaoPriced);
                Decimal dQuFeiTotalPrice = Convert.ToDecimal(QuFeiTotalPrice);
                string IsOk = "1";
                double TiaoZhengPrice = 0;

                // Both sides are compared as decimals rounded to cents, half away from zero. With
                // expected 350.00 and bid 340.00, IsOk becomes 0 and TiaoZhengPrice is 350.00 −
                // 340.00 = 10.00, which is positive when the bid is below the expected amount.
                if (Math.Round(dTouBiaoPriced, 2, MidpointRounding.AwayFromZero) != Math.Round(dQuFeiTotalPrice, 2, MidpointRounding.AwayFromZero))
                {
                    IsOk = "0";
                    TiaoZhengPrice = Convert.ToDouble(Math.Round(dQuFeiTotalPrice, 2, MidpointRounding.AwayFromZero)-Math.Round(dTouBiaoPriced, 2, MidpointRounding.AwayFromZero));
                }


                // Saves the rounded amounts rather than the raw doubles, so the stored figures
                // match the comparison.
                InsertError_QuFei(ref dtLocal, BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, GuifeiName, GuifeiLb, QuFeiJS, FeiLv, Convert.ToDouble(Math.Round(dTouBiaoPriced, 2, MidpointRounding.AwayFromZero)), QuFeiFl, Convert.ToDouble(Math.Round(dQuFeiTotalPrice, 2, MidpointRounding.AwayFromZero)), FeiYongPrice, IsOk, TiaoZhengPrice);
            }


            // Rows are only buffered in dtLocal until this point; here they are written in batches
            // of 500.
            ExecDBSaveTable_SqlBulkCopy(dtLocal, tableName, 500, fieldList);
        }

        public void InsertError_QuFei(ref DataTable dtError, string BiaoDuanGuid, string DanWeiGCNo,  string DanWeiGCName, string DanWeiGuid,string DanWeiName,string QuFeiName,string FeiyongxLb,double QuFeiJS,double FeiLv,double TouBiaoPriced,double GuiDingFl,double CalPrice,double FeiYongPrice,string IsOK,double TiaoZhengPrice)
        {
            // Values go in by position and follow fieldList's order, starting with a fresh
            // RowGuid, so reordering one requires reordering the other.
            var obj = new object[]{
                                      System.Guid.NewGuid().ToString(),  
                                      BiaoDuanGuid,
                                      DanWeiGCNo,
                                      DanWeiGCName,
                                      DanWeiGuid,
                                      DanWeiName,
                                      QuFeiName,
                                      FeiyongxLb,
                                      QuFeiJS,
                                      FeiLv,
                                      TouBiaoPriced,
                                      GuiDingFl,
                                      CalPrice,
                                      FeiYongPrice,
                                      IsOK,
                                      TiaoZhengPrice
                                  };
            dtError.Rows.Add(obj);
        }


        public override void QingBiao_Reset()
        {
            // Removes only the rows of the current section, keyed by the instance's BiaoDuanGuid.
            ExecuteNonQuery("DELETE FROM PingBiao_Eval_QuFeiCheck WHERE  BiaoDuanGuid='" + SqlEscape(this.BiaoDuanGuid) + "'");
        }

        /// <summary>
        /// Reads the bidder's amount: type 1 from the fee file's TotalPrice, type 2 from Csxm1Mx's
        /// Je, matched by category, unit number and unit guid. Other types, or no match, give 0.
        /// Rows are queried by this.BiaoDuanGuid, not by a parameter.
        /// </summary>
        protected virtual double GetTouBiaoPriced(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double dValue = 0;


            if (GuifeiType == "1")//费用型
            {
                if (FeiYongWjDv == null)
                {
                    FeiYongWjDv = ExecuteDataView("SELECT * FROM PingBiao_TB_FeiYongWJ where BiaoDuanGuid='" + SqlEscape(this.BiaoDuanGuid) + "'");
                }

                FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (FeiYongWjDv.Count > 0)
                {
                    double.TryParse(FeiYongWjDv[0]["TotalPrice"].ToString(), out dValue);
                }
            }
            else if (GuifeiType == "2")
            {
                if (OtherItemDV == null)
                {
                    OtherItemDV = ExecuteDataView("SELECT * FROM PingBiao_TB_Csxm1Mx where BiaoDuanGuid='" + SqlEscape(this.BiaoDuanGuid) + "'");
                }

                if (QuFeiJSDv == null)
                {
                    QuFeiJSDv = ExecuteDataView("SELECT  Xmlb,Js,DanWeiGCNo,DanWeiGuid  FROM PingBiao_TB_Csxm1Mx WHERE  BiaoDuanGuid='" + SqlEscape(this.BiaoDuanGuid) + "' ");
                }
                OtherItemDV.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (OtherItemDV.Count>0)
                {
                    double.TryParse(OtherItemDV[0]["Je"].ToString(), out dValue);
                }
            }
            return dValue;
        }

        /// <summary>
        /// Reads the fee base: QuFeiJS from the fee file for type 1 and Js for type 2. It gives 0
        /// when nothing matches or the type is neither.
        /// </summary>
        protected virtual double GetQuFeiJS(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double dValue = 0;
            if (GuifeiType == "1")//费用型
            {
                FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (FeiYongWjDv.Count > 0)
                {
                    double.TryParse(FeiYongWjDv[0]["QuFeiJS"].ToString(), out dValue);
                }
            }
            else if (GuifeiType == "2")
            {
                QuFeiJSDv.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (QuFeiJSDv.Count > 0)
                {
                    double.TryParse(QuFeiJSDv[0]["Js"].ToString(), out dValue);
                }
            }
            return dValue;
        }

        protected virtual double GetFeiLv(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double dValue = 0;

            if (GuifeiType == "1")//费用型
            {
                FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (FeiYongWjDv.Count > 0)
                {
                    double.TryParse(FeiYongWjDv[0]["FeiLv"].ToString(), out dValue);
                    // Stored rates are percentages, so 3.5 becomes 0.035.
                    dValue = dValue / 100;
                }
            }
            else if (GuifeiType == "2")
            {
                OtherItemDV.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (OtherItemDV.Count > 0)
                {
                    double.TryParse(OtherItemDV[0]["Fl"].ToString(), out dValue);
                }
                // The division sits outside the match check here, but 0 / 100 is still 0, so both
                // branches give the same result.
                dValue = dValue / 100;
            }
            return dValue;
        }

        protected virtual double GetFeiYongPrice(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            // The fee amount used for the expected price is the same base that GetQuFeiJS returns.
            return GetQuFeiJS(GuifeiType, GuifeiLb, DanWeiGuid, DanWeiGCNo);
        }
	}
}
