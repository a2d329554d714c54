/*
 * Checks every fee item in the fee list, for each unit project of a bid section, against the
 * bidder's priced entries and the required rates, and writes one result row per item to
 * `PingBiao_Eval_QuFeiCheck`. `CheckItem` drives the flow. For each fee-list row it calls
 * `GetZBFeiLv`, `GetTouBiaoPriced`, `GetQuFeiJS`, `GetFeiLv` and `GetFeiYongPrice`, adds a row
 * through `InsertError_QuFei`, and finally bulk-saves the batch. The `DataView` fields are loaded
 * lazily on first use and reused for the instance's lifetime, and each lookup resets their
 * `RowFilter` before reading. `GetTouBiaoPriced` must run before `GetQuFeiJS` and `GetFeiLv`,
 * because only it loads the views those two read.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Reflection;

namespace Alvorio.PingBiao.QingBiao.Eco
{
    public class DB_PingBiao_Eval_QuFeiCheck : QingBiaoBase
    {
        /// <summary>
        /// Lazily loaded caches kept for the object's lifetime. `dtError_QuFeiItem` is the pending
        /// insert batch, created once and cleared on each `CheckItem` call.
        /// </summary>
        protected DataView GuiFeiListDv;
        protected DataView dvGuiFeiProjectSet;
        protected DataTable dtError_QuFeiItem;

        /// <summary>
        /// Bidder-side source views: `FeiYongWjDv` comes from the fee file table and `OtherItemDV`
        /// from `Csxm1Mx`. `QuFeiJSDv` is a second, narrower view over `Csxm1Mx`, so its
        /// `RowFilter` never disturbs `OtherItemDV`'s.
        /// </summary>
        public DataView FeiYongWjDv;
        public DataView OtherItemDV;
        public DataView QuFeiJSDv;


        /// <summary>
        /// Target table and column list shared by `BeginInsert`, the bulk save and the row layout
        /// in `InsertError_QuFei`.
        /// </summary>
        protected string tableName = "";
        protected string fieldList = "";
        public DB_PingBiao_Eval_QuFeiCheck()
        {
             
             tableName = "PingBiao_Eval_QuFeiCheck";
             fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QuFeiName,FeiyongxLb,QuFeiJS,FeiLv,TouBiaoPriced,GuiDingFl,CalPrice,FeiYongPrice,IsOK,TiaoZhengPrice";

        }

        /// <summary>
        /// Doubles single quotes for use inside SQL string literals; a null input returns null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

 
        /// <summary>
        /// Tries an externally loaded type first, creating it and invoking its parameterless
        /// `GetGuiFeiList` by reflection. If the type is missing or the call does not yield a
        /// `DataTable`, it falls back to the section-independent rows (null `biaoduanguid`) ordered
        /// by `GuifeiId`.
        /// </summary>
        protected virtual DataView GetGuiFeiList()
        {
            Type type = base.QingBiaoFactory.GetOutDllType("QDPDFWriterDlg.QuFeiInfo");
            if (type != null)
            {
                Object obj = Activator.CreateInstance(type);
                DataTable dt = type.GetMethod("GetGuiFeiList").Invoke(obj, new object[] { }) as DataTable ;
                if (dt != null)
                {
                    return dt.DefaultView;
                }
            }


            return this.ExecuteDataView("SELECT * FROM PingBiao_Eval_GuiFeiList where biaoduanguid is null Order By GuifeiId asc");
        }
        /// <summary>
        /// Same external-type-then-database fallback as `GetGuiFeiList`, here for the project-level
        /// rate settings.
        /// </summary>
        protected virtual DataView GetGuiFeiProjectSet()
        {
            Type type = base.QingBiaoFactory.GetOutDllType("QDPDFWriterDlg.QuFeiInfo");
            if (type != null)
            {
                Object obj = Activator.CreateInstance(type);
                DataTable dt = type.GetMethod("GetGuiFeiProjectSet").Invoke(obj, new object[] { }) as DataTable;
                if (dt != null)
                {
                    return dt.DefaultView;
                }
            }

            return this.ExecuteDataView("SELECT * FROM PingBiao_Eval_GuiFeiProjectSet where biaoduanguid is null ");
        }


        /// <summary>
        /// Returns the required rate for one fee item and unit project. It finds the first fee-list
        /// row matching the category and type, builds the column name from its `GuiFeiId`, and
        /// reads that column from the first project-set row for the unit project. Example:
        /// `GuiFeiId` 3 reads column `GuiFei3`, and a stored `"0.035"` returns 0.035. No matching
        /// fee-list row, no project-set row, or an empty or unparsable cell each give 0.
        /// </summary>
        public double GetZBFeiLv(string guifeitype ,string GuifeiLb, string BiaoDuanGuid, string DanWeiGcNO)
        {
            if (GuiFeiListDv == null)
            {
                GuiFeiListDv = GetGuiFeiList();
            }

            // Loaded once per instance with the `BiaoDuanGuid` of the first call. Later calls
            // reuse it whatever their `BiaoDuanGuid` argument. The rate columns run from `Guifei1`
            // to `Guifei21`.
            if (dvGuiFeiProjectSet == null)
            {
                dvGuiFeiProjectSet = ExecuteDataView("SELECT " +
               " BelongXiaQuCode," +
                "OperateUserName," +
                "OperateDate," +
                "Row_ID," +
              " YearFlag," +
                "RowGuid," +
                "BiaoDuanGuid," +
                "DanWeiGcNO," +
                "DanWeiGcName," +
                "Guifei1," +
                "Guifei2," +
                "Guifei3," +
                "Guifei4," +
                "Guifei5," +
                "Guifei6," +
                "Guifei7," +
                "Guifei8," +
                "Guifei9," +
                "Guifei10," +
                "Guifei11," +
                "Guifei12," +
                "Guifei13," +
                "Guifei14," +
                "Guifei15," +
                "Guifei16," +
                "Guifei17," +
                "Guifei18," +
                "Guifei19," +
                "Guifei20," +
                "Guifei21 " +
                " FROM PingBiao_Eval_GuiFeiProjectSet WHERE  BiaoDuanGuid='" + SqlEscape(BiaoDuanGuid) + "'");
            }
            GuiFeiListDv.RowFilter = "GuifeiLb='" + GuifeiLb + "' and guifeitype='" + guifeitype + "'";
            dvGuiFeiProjectSet.RowFilter = "DanWeiGcNO ='" + DanWeiGcNO + "'";
            if (GuiFeiListDv.Count == 0)
            {
                return 0;
            }


            // The query aliases the columns as `Guifei1`…; `DataTable` falls back to a
            // case-insensitive column-name match, so `"GuiFei"` finds them.
            string fieldName = "GuiFei" + GuiFeiListDv[0]["GuiFeiId"];

            string fl = "";

            if (dvGuiFeiProjectSet.Count > 0 && !string.IsNullOrEmpty(dvGuiFeiProjectSet[0][fieldName].ToString()))
            {
                fl = dvGuiFeiProjectSet[0][fieldName].ToString();
            }

            double dFl = 0;

            double.TryParse(fl, out dFl);

            return dFl;
        }


        /// <summary>
        /// Evaluates every fee item for one unit project of one bidder and saves the results. Rows
        /// left over from the previous unit are cleared first, so each call saves only its own
        /// batch.
        /// </summary>
        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            if (GuiFeiListDv == null)
            {
                GuiFeiListDv = GetGuiFeiList();
            }
            if (dtError_QuFeiItem == null)
            {
                dtError_QuFeiItem = BeginInsert(tableName,
               fieldList);
            }
            else
            {
                dtError_QuFeiItem.Clear();
            }

            // Iterates the underlying table rather than the view, because `GetZBFeiLv` changes
            // `GuiFeiListDv.RowFilter` inside this loop; iterating the view would shift under the
            // loop index.
            for (int j = 0; j < GuiFeiListDv.Table.Rows.Count; j++)
            {
                string QuFeiName = GuiFeiListDv.Table.Rows[j]["GuifeiName"].ToString();
                string guifeitype = GuiFeiListDv.Table.Rows[j]["GuifeiType"].ToString();
                string FeiyongxLb = GuiFeiListDv.Table.Rows[j]["GuifeiLb"].ToString();

                //招标要求费率
                double GuiDingFl = GetZBFeiLv(guifeitype, FeiyongxLb, BiaoDuanGuid, DanWeiGCNo);

                //投标价
                double TouBiaoPriced = GetTouBiaoPriced(guifeitype, FeiyongxLb, DanWeiGuid,DanWeiGCNo);

                double QuFeiJS = GetQuFeiJS(guifeitype, FeiyongxLb, DanWeiGuid ,DanWeiGCNo);

                double FeiLv = GetFeiLv(guifeitype, FeiyongxLb, DanWeiGuid, DanWeiGCNo);

                 //计算费用
                double FeiYongPrice = GetFeiYongPrice(guifeitype, FeiyongxLb, DanWeiGuid, DanWeiGCNo);

                // The expected fee is base times rate. Example: base 10000 and `FeiLv` 0.035 give
                // 350.
                double CalPrice = FeiYongPrice * FeiLv;

                // Converting to decimal before rounding keeps midpoints such as 2.345 exact, so
                // `AwayFromZero` yields 2.35.
                decimal d1 = Convert.ToDecimal(TouBiaoPriced);

                decimal d2 = Convert.ToDecimal(CalPrice);

                string IsOk = "1";

                double TiaoZheng = 0;

                // Bid and expected fee are compared at cents precision. Example: bid 349.50
                // against 350.00 fails, and `TiaoZheng` is 350.00 − 349.50 = 0.50, the amount to
                // add to the bid.
                if (Math.Round(d1, 2, MidpointRounding.AwayFromZero) != Math.Round(d2, 2, MidpointRounding.AwayFromZero))
                {
                    IsOk = "0";
                    TiaoZheng = Convert.ToDouble(Math.Round(d2, 2, MidpointRounding.AwayFromZero) - Math.Round(d1, 2, MidpointRounding.AwayFromZero));
                }
                // Exact rate comparison. `FeiLv` has already been divided by 100 in `GetFeiLv`,
                // while `GuiDingFl` is used as stored, so they only match when the project set
                // stores the fraction (0.035, not 3.5).
                if (Convert.ToDecimal(FeiLv) != Convert.ToDecimal(GuiDingFl))
                {
                    IsOk = "0";
                }
                

                InsertError_QuFei(
                    ref dtError_QuFeiItem,
                    BiaoDuanGuid,
                     DanWeiGCNo,
                     DanWeiGCName,
                     DanWeiGuid,
                     DanWeiName,
                     QuFeiName,
                     FeiyongxLb,
                    QuFeiJS,
                     FeiLv,
                    Convert.ToDouble(Math.Round(d1, 2, MidpointRounding.AwayFromZero)),//投标价
                    GuiDingFl,//规定费率 
                     Convert.ToDouble(Math.Round(d2, 2, MidpointRounding.AwayFromZero)),//计算结果
                    FeiYongPrice, //费用计算基数金额 
                    IsOk,
                    TiaoZheng
                    );
            }
            // With an empty fee list, or no rows added, nothing is written. Otherwise rows are
            // bulk-copied in batches of 500.
            if (dtError_QuFeiItem.Rows.Count > 0)
            {
                ExecDBSaveTable_SqlBulkCopy(dtError_QuFeiItem, tableName, 500,
                fieldList);
            }
        }

   


        /// <summary>
        /// Appends one result row positionally, in the same order as `fieldList`, with a fresh GUID
        /// as `RowGuid`.
        /// </summary>
        public void InsertError_QuFei(
            ref DataTable dtError,
            string BiaoDuanGuid,
            string DanWeiGCNo,
            string DanWeiGCName,
            string DanWeiGuid,
            string DanWeiName,
            
            string QuFeiName,
            string FeiyongxLb,
            double QuFeiJS,
            double FeiLv,
            
            double TouBiaoPriced,
            double GuiDingFl,
            double CalPrice,
            double FeiYongPrice,
            string IsOK,
            double TiaoZhengPrice)
        {
            //RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QuFeiName,FeiyongxLb,QuFeiJS,FeiLv,TouBiaoPriced,GuiDingFl,CalPrice,FeiYongPrice,IsOK,TiaoZhengPrice
            dtError.Rows.Add(new object[]{
            Guid.NewGuid().ToString(),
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
         TiaoZhengPrice});
        }





        #region 归档重置
        /// <summary>
        /// Removes every evaluation row of the current section so the check can be rerun.
        /// </summary>
        public override void QingBiao_Reset()
        {
            //删除评标表
            string sql = "DELETE FROM PingBiao_Eval_QuFeiCheck WHERE  BiaoDuanGuid='" + SqlEscape(BiaoDuanGuid) + "'";
            ExecuteNonQuery(sql);

        }
        #endregion

        /// <summary>
        /// Returns the bidder's priced amount for one fee item. Type `"1"` reads `TotalPrice` from
        /// the fee file table; type `"2"` reads `Je` from `Csxm1Mx`; any other type, or no matching
        /// row, gives 0. Both sources are loaded using the inherited `BiaoDuanGuid`, not a
        /// parameter.
        /// </summary>
        protected virtual double GetTouBiaoPriced(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double dTouBiaoPriced = 0;
            //费用表
            if (GuifeiType == "1")
            {
                if (FeiYongWjDv == null)
                {
                    FeiYongWjDv = ExecuteDataView("SELECT * FROM PingBiao_TB_FeiYongWJ where BiaoDuanGuid='" + SqlEscape(BiaoDuanGuid) + "'");
                }

                FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";

                if (FeiYongWjDv.Count > 0)
                {
                    double.TryParse(FeiYongWjDv[0]["TotalPrice"].ToString(), out dTouBiaoPriced);
                }

            }
            else if (GuifeiType == "2")
            {
                if (OtherItemDV == null)
                {
                    OtherItemDV = ExecuteDataView("SELECT * FROM PingBiao_TB_Csxm1Mx where BiaoDuanGuid='" + SqlEscape(BiaoDuanGuid) + "'");

                }

                // Loaded here even though only `GetQuFeiJS` reads it; this is why this method must
                // run first.
                if (QuFeiJSDv == null)
                {
                    QuFeiJSDv = ExecuteDataView(
                        "SELECT " +
                        " Xmlb," +
                       " Js," +
                      " DanWeiGCNo," +
                      " DanWeiGuid " +
                      " FROM PingBiao_TB_Csxm1Mx WHERE  BiaoDuanGuid='" + SqlEscape(BiaoDuanGuid) + "' ");

                }

                OtherItemDV.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";


                if (OtherItemDV.Count > 0)
                {
                    double.TryParse(OtherItemDV[0]["Je"].ToString(), out dTouBiaoPriced);
                }
            }


            return dTouBiaoPriced;
        }

        /// <summary>
        /// Returns the fee's calculation base (`QuFeiJS` or `Js`), using the same filters as
        /// `GetTouBiaoPriced`. It assumes the views are already loaded; called first, they are
        /// still null.
        /// </summary>
        protected virtual double GetQuFeiJS(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double dQuFeiJS = 0;

            if (GuifeiType == "1")
            {
                //费用表
                FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";

                if (FeiYongWjDv.Count > 0)
                {
                    double.TryParse(FeiYongWjDv[0]["QuFeiJS"].ToString(), out dQuFeiJS);
                }

            }
            else if (GuifeiType == "2")
            {
            
                QuFeiJSDv.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";

                if (QuFeiJSDv.Count > 0)
                {
                    double.TryParse(QuFeiJSDv[0]["Js"].ToString(), out dQuFeiJS);
                }
            }


            return dQuFeiJS;

        }

        /// <summary>
        /// Returns the bidder's rate as a fraction, converting percent to a ratio. Example: a
        /// stored `"3.5"` gives 0.035. Missing rows or other types give 0.
        /// </summary>
        protected virtual double GetFeiLv(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double dFeiLv = 0;
            if (GuifeiType == "1")
            {
                //费用表
                FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";

                if (FeiYongWjDv.Count > 0)
                {
                    double.TryParse(FeiYongWjDv[0]["FeiLv"].ToString(), out dFeiLv);
                    dFeiLv = dFeiLv / 100;
                }

            }

            else if (GuifeiType == "2")
            {
                OtherItemDV.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";


                if (OtherItemDV.Count > 0)
                {
                    double.TryParse(OtherItemDV[0]["Fl"].ToString(), out dFeiLv);
                }

                dFeiLv = dFeiLv / 100;

            }
            return dFeiLv;

        }

        /// <summary>
        /// The base amount used for `CalPrice` is currently the same value as `GetQuFeiJS`;
        /// subclasses may override it.
        /// </summary>
        protected virtual double GetFeiYongPrice(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            return GetQuFeiJS(GuifeiType, GuifeiLb, DanWeiGuid, DanWeiGCNo);
        }
    }
}
