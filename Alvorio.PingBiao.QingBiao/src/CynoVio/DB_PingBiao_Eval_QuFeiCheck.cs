/*
 * For one unit project, compares each fee a bidder priced with the amount obtained from the fee's
 * base and the prescribed rate, and writes one row per fee to PingBiao_Eval_QuFeiCheck. The fee
 * list comes from an external QDPDFWriterDlg.QuFeiInfo type when one is found, otherwise from the
 * database; prescribed rates come from the section's project settings. Bid-side figures sit in
 * three views that are loaded lazily and narrowed with RowFilter for each lookup. GetTouBiaoPriced
 * must run before GetQuFeiJS and GetFeiLv because it alone loads those views.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Reflection;
using System.Data.Common;
using Alvorio.PingBiao.QingBiao.Entity;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Alvorio.PingBiao.QingBiao.CynoVio
{
    /// <summary>
    /// 规费、取费检查
    /// </summary>
    public class DB_PingBiao_Eval_QuFeiCheck : QingBiaoBase
    {
        /// <summary>
        /// Fee definitions, loaded once per instance; GetZBFeiLv changes the RowFilter on every
        /// call.
        /// </summary>
        protected DataView GuiFeiListDv;

        /// <summary>
        /// Prescribed rates per unit project. They are loaded on the first GetZBFeiLv call with the
        /// BiaoDuanGuid passed then, and kept for the rest of this instance's life.
        /// </summary>
        protected DataView dvGuiFeiProjectSet;

        /// <summary>
        /// Bid fee rows for fee type 1. GetTouBiaoPriced fills this view on first use, and
        /// GetQuFeiJS and GetFeiLv read it without a null check.
        /// </summary>
        public DataView FeiYongWjDv;

        public DataView OtherItemDV;

        /// <summary>
        /// Reads the same table as OtherItemDV through its own view, so its filter can change
        /// without disturbing the other view.
        /// </summary>
        public DataView QuFeiJSDv;

        protected string tableName = "";
        protected string fieldList = "";

        public DB_PingBiao_Eval_QuFeiCheck()
        {
            tableName = "PingBiao_Eval_QuFeiCheck";
            fieldList = "RowGuid,BiaoDuanGuid,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,QuFeiName,FeiyongxLb,QuFeiJS,FeiLv,TouBiaoPriced,GuiDingFl,CalPrice,FeiYongPrice,IsOK,TiaoZhengPrice";
        }

        /// <summary>
        /// If the external type exists and its GetGuiFeiList returns a DataTable, that table's
        /// default view is used. Otherwise the shared fee rows with a null BiaoDuanGuid are read in
        /// GuifeiId order.
        /// </summary>
        protected virtual DataView GetGuiFeiList()
        {
            Type InfoType = QingBiaoFactory.GetOutDllType("QDPDFWriterDlg.QuFeiInfo");
            if (InfoType != null)
            {
                object obj = Activator.CreateInstance(InfoType);
                DataTable dt = InfoType.GetMethod("GetGuiFeiList").Invoke(obj, new object[] { }) as DataTable;
                if (dt != null)
                {
                    return dt.DefaultView;
                }
            }

            return ExecuteDataView("SELECT * FROM PingBiao_Eval_GuiFeiList where biaoduanguid is null Order By GuifeiId asc");
        }

        /// <summary>
        /// Uses the same fallback order as GetGuiFeiList, applied to the project settings.
        /// </summary>
        protected virtual DataView GetGuiFeiProjectSet()
        {
            Type InfoType = QingBiaoFactory.GetOutDllType("QDPDFWriterDlg.QuFeiInfo");
            if (InfoType != null)
            {
                object obj = Activator.CreateInstance(InfoType);
                DataTable dt = InfoType.GetMethod("GetGuiFeiProjectSet").Invoke(obj, new object[] { }) as DataTable;
                if (dt != null)
                {
                    return dt.DefaultView;
                }
            }
            return ExecuteDataView("SELECT * FROM PingBiao_Eval_GuiFeiProjectSet where biaoduanguid is null ");
        }

        /// <summary>
        /// Returns the prescribed rate for one fee and unit project. It returns 0 when no fee
        /// matches, no settings row exists, the cell is empty or the text does not parse.
        /// </summary>
        public double GetZBFeiLv(string guifeitype, string GuifeiLb,string BiaoDuanGuid, string DanWeiGcNO)
        {
            if (GuiFeiListDv == null)
            {
                GuiFeiListDv = GetGuiFeiList();
            }

            if (dvGuiFeiProjectSet == null)
            {
                dvGuiFeiProjectSet = ExecuteDataView("SELECT  BelongXiaQuCode,OperateUserName,OperateDate,Row_ID,YearFlag,RowGuid,BiaoDuanGuid,DanWeiGcNO,DanWeiGcName,Guifei1,Guifei2,Guifei3,Guifei4,Guifei5,Guifei6,Guifei7,Guifei8,Guifei9,Guifei10,Guifei11,Guifei12,Guifei13,Guifei14,Guifei15,Guifei16,Guifei17,Guifei18,Guifei19,Guifei20,Guifei21 FROM PingBiao_Eval_GuiFeiProjectSet WHERE  BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "'");
            }

            GuiFeiListDv.RowFilter = "GuifeiLb='" + GuifeiLb + "' and guifeitype='" + guifeitype + "'";
            dvGuiFeiProjectSet.RowFilter = "DanWeiGcNO ='" + DanWeiGcNO + "'";
            if (GuiFeiListDv.Count == 0) return 0;

            // The first matching fee's GuiFeiId picks the settings column: id 3 reads GuiFei3.
            // That resolves to the selected Guifei3 column because DataRow lookup falls back to a
            // case-insensitive match; only Guifei1 to Guifei21 are selected.
            string dataKey = "GuiFei" + GuiFeiListDv[0]["GuiFeiId"];
            string temp = "";
            if (dvGuiFeiProjectSet.Count > 0 && !string.IsNullOrEmpty(dvGuiFeiProjectSet[0][dataKey].ToString()))
            {
                temp = dvGuiFeiProjectSet[0][dataKey].ToString();
            }

            double FeiLv = 0;

            double.TryParse(temp, out FeiLv);

            return FeiLv;
        }

        protected override void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
            if (GuiFeiListDv == null)
            {
                GuiFeiListDv = GetGuiFeiList();
            }
            DataTable dt = BeginInsert(tableName, fieldList);

            // Walks the underlying Table.Rows rather than the view, so the RowFilter that
            // GetZBFeiLv sets on the same view during the loop does not change which fees are
            // visited.
            for (int i = 0; i < GuiFeiListDv.Table.Rows.Count; i++)
            {
                string QuFeiName = GuiFeiListDv.Table.Rows[i]["GuifeiName"].ToString();
                string GuifeiType = GuiFeiListDv.Table.Rows[i]["GuifeiType"].ToString();
                string Guifeilb = GuiFeiListDv.Table.Rows[i]["GuifeiLb"].ToString();
                double GuiDingFl = GetZBFeiLv(GuifeiType, Guifeilb, BiaoDuanGuid, DanWeiGCNo);
                // Runs before GetQuFeiJS and GetFeiLv because it loads the views they read.
                double TouBiaoPriced = GetTouBiaoPriced(GuifeiType, Guifeilb, DanWeiGuid, DanWeiGCNo);
                double QuFeiJS = GetQuFeiJS(GuifeiType, Guifeilb, DanWeiGuid, DanWeiGCNo);
                double FeiLv = GetFeiLv(GuifeiType, Guifeilb, DanWeiGuid, DanWeiGCNo);
                double FeiYongPrice = GetFeiYongPrice(GuifeiType, Guifeilb, DanWeiGuid, DanWeiGCNo);
                // The expected amount is the fee base (GetFeiYongPrice returns the base) times the
                // prescribed rate; for example, a base of 2000 and a rate of 0.5 give 1000.
                double CalPrice = FeiYongPrice * GuiDingFl;
                decimal TouBiaoPricedDecimal = Convert.ToDecimal(TouBiaoPriced);
                decimal CalPriceDecimal = Convert.ToDecimal(CalPrice);

                string IsOK = "1";
                double TiaoZhengPrice = 0;
                // Both amounts are compared after rounding to 2 decimals away from zero. An
                // expected 1000.004 against a bid 995.5 gives IsOK "0" and TiaoZhengPrice 4.5, the
                // rounded expected amount minus the rounded bid.
                if (Math.Round(TouBiaoPricedDecimal, 2, MidpointRounding.AwayFromZero) != Math.Round(CalPriceDecimal, 2, MidpointRounding.AwayFromZero))
                {
                    IsOK = "0";
                    TiaoZhengPrice = Convert.ToDouble(Math.Round(CalPriceDecimal, 2, MidpointRounding.AwayFromZero) - Math.Round(TouBiaoPricedDecimal, 2, MidpointRounding.AwayFromZero));
                }
                // Every fee gets a row, whether it matches or not, and the row carries the rounded
                // amounts.
                InsertError_QuFei(ref dt, BiaoDuanGuid, DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName, QuFeiName, Guifeilb, QuFeiJS, FeiLv, Convert.ToDouble(Math.Round(TouBiaoPricedDecimal, 2, MidpointRounding.AwayFromZero)), GuiDingFl, Convert.ToDouble(Math.Round(CalPriceDecimal, 2, MidpointRounding.AwayFromZero)), FeiYongPrice, IsOK, TiaoZhengPrice);
            }

            ExecDBSaveTable_SqlBulkCopy(dt, tableName, 500, fieldList);
        }

        /// <summary>
        /// Values are positional and follow the fieldList column order.
        /// </summary>
        public void InsertError_QuFei(ref DataTable dtError,
            string BiaoDuanGuid, string DanWeiGCNo, string DanWeiGCName, string DanWeiGuid, string DanWeiName,
                                        string QuFeiName, string FeiyongxLb, double QuFeiJS, double FeiLv, double TouBiaoPriced,
                                        double GuiDingFl, double CalPrice, double FeiYongPrice, string IsOK, double TiaoZhengPrice)
        {
            dtError.Rows.Add
                (
                    Guid.NewGuid().ToString(),
                    BiaoDuanGuid,
                    DanWeiGCNo, DanWeiGCName, DanWeiGuid, DanWeiName,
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
                );
        }

        public override void QingBiao_Reset()
        {
            // Deletes the section's rows using the inherited BiaoDuanGuid, with null turned into
            // an empty string and quotes doubled.
            ExecuteNonQuery("DELETE FROM PingBiao_Eval_QuFeiCheck WHERE  BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "'");
        }

        /// <summary>
        /// Type 1 reads TotalPrice and type 2 reads Je, taken from the first row matching fee
        /// category, unit project and bidder; other types and no match give 0.
        /// </summary>
        protected virtual double GetTouBiaoPriced(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double TouBiaoPriced = 0;
            if (GuifeiType == "1")
            {
                if (FeiYongWjDv == null)
                {
                    // Loaded with the inherited BiaoDuanGuid member rather than a parameter, and
                    // reused for every later bidder and unit project.
                    FeiYongWjDv = ExecuteDataView("SELECT * FROM PingBiao_TB_FeiYongWJ where BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "'");
                }
                FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (FeiYongWjDv.Count > 0)
                {
                    double.TryParse(FeiYongWjDv[0]["TotalPrice"].ToString(), out TouBiaoPriced);
                }
            }
            else if (GuifeiType == "2")
            {
                if (OtherItemDV == null)
                {
                    OtherItemDV = ExecuteDataView("SELECT * FROM PingBiao_TB_Csxm1Mx where BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "'");
                }

                if (QuFeiJSDv == null)
                {
                    QuFeiJSDv = ExecuteDataView("SELECT  Xmlb,Js,DanWeiGCNo,DanWeiGuid  FROM PingBiao_TB_Csxm1Mx WHERE  BiaoDuanGuid='" + (BiaoDuanGuid ?? "").Replace("'", "''") + "' ");
                }
                OtherItemDV.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (OtherItemDV.Count > 0)
                {
                    double.TryParse(OtherItemDV[0]["Je"].ToString(), out TouBiaoPriced);
                }
            }
            return TouBiaoPriced;
        }

        /// <summary>
        /// Expects GetTouBiaoPriced to have loaded the view for this fee type already; with the
        /// view still null, setting RowFilter throws NullReferenceException.
        /// </summary>
        protected virtual double GetQuFeiJS(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double QuFeiJS = 0;
            if (GuifeiType == "1")
            {
                FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (FeiYongWjDv.Count > 0)
                {
                    double.TryParse(FeiYongWjDv[0]["QuFeiJS"].ToString(), out QuFeiJS);
                }
            }
            else if (GuifeiType == "2")
            {
                QuFeiJSDv.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (QuFeiJSDv.Count > 0)
                {
                    double.TryParse(QuFeiJSDv[0]["Js"].ToString(), out QuFeiJS);
                }
            }
            return QuFeiJS;
        }

        protected virtual double GetFeiLv(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            double FeiLv = 0;
            if (GuifeiType == "1")
            {
                FeiYongWjDv.RowFilter = "FeiYongXType='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (FeiYongWjDv.Count > 0)
                {
                    double.TryParse(FeiYongWjDv[0]["FeiLv"].ToString(), out FeiLv);
                    // The stored percentage is turned into a fraction: 3.5 becomes 0.035.
                    FeiLv = FeiLv / 100;
                }
            }
            else if (GuifeiType == "2")
            {
                double QuFeiJE = 0;
                double QuFeiJS = 0;
                OtherItemDV.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (OtherItemDV.Count > 0)
                {
                    double.TryParse(OtherItemDV[0]["Je"].ToString(), out QuFeiJE);
                }

                QuFeiJSDv.RowFilter = "Xmlb='" + GuifeiLb + "' and DanWeiGCNo='" + DanWeiGCNo + "' and DanWeiGuid='" + DanWeiGuid + "'";
                if (QuFeiJSDv.Count > 0)
                {
                    double.TryParse(QuFeiJSDv[0]["Js"].ToString(), out QuFeiJS);
                }
                // The type 2 rate is the amount over the base, so Je 350 and Js 10000 give 0.035.
                // A zero base gives 0 instead of dividing.
                FeiLv = QuFeiJS == 0 ? 0 : QuFeiJE / QuFeiJS;
            }
            return FeiLv;
        }

        protected virtual double GetFeiYongPrice(string GuifeiType, string GuifeiLb, string DanWeiGuid, string DanWeiGCNo)
        {
            return GetQuFeiJS(GuifeiType, GuifeiLb, DanWeiGuid, DanWeiGCNo);
        }
    }
}
