/*
 * Holds PingBiao_TB_JiRiGMX rows as objects of this same class and loads them through the
 * QingBiaoBase given to the constructor. One GetItems overload reads the rows for a single
 * BiaoDuanGuid, DanWeiGCNO and DanWeiGuid and returns them keyed by Xh. The other reads the rows
 * for a BiaoDuanGuid and DanWeiGuid only and groups them by DanWeiGCNO, then keys them by Xh. Both
 * overloads fill fields the same way and send any row that cannot be added under its Xh to one
 * repeat collection owned by the instance, which GetRepeatQD exposes. No row is flagged on a
 * clash; the rejected row is only collected.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <summary>
    /// 表PingBiao_TB_JiRiGMX，实体类 PingBiao_TB_JiRiGMX 。
    /// </summary>
	[Serializable]
    public class PingBiao_TB_JiRiGMX
    {
        #region 私有字段
		private string _BelongXiaQuCode;
		private string _OperateUserName;
		private DateTime _OperateDate;
		private int _Row_ID;
		private string _YearFlag;
		private string _RowGuid;
		private string _BiaoDuanGuid;
		private string _Mc;
		private string _Dw;
		private decimal _ZdSl;
		private decimal _Zhdj;
		private decimal _Zhhj;
		private string _DanWeiGuid;
		private string _DanWeiName;
		private string _Xh;
		private string _DanWeiGCNO;
		private string _DanWeiGCName;
		private string _Lb;
		private string _ISValidCheckTZ;
		private string _DuoQueX;
		private string _ISMathErrCheckTZ;
		private string _Mc_OK;
		private decimal _ZdSl_OK;
		private decimal _Zhdj_OK;
		private decimal _Zhhj_OK;
        private string _ISBiaoDi;
        private string _GCType;
        /// <summary>
        /// Source of the Database for both GetItems overloads; each row object they build receives
        /// this same reference.
        /// </summary>
        private QingBiaoBase qbBase;
        #endregion

        /// <summary>
        /// Stores the base as given, so a null base is only noticed when a GetItems overload reads
        /// qbBase.Db.
        /// </summary>
        public PingBiao_TB_JiRiGMX(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }

        #region 属性
        /// <summary>
        /// Neither overload fills BelongXiaQuCode, OperateUserName, OperateDate, Row_ID, YearFlag
        /// or RowGuid, so on loaded rows these keep their defaults: null strings, DateTime.MinValue
        /// and 0.
        /// </summary>
        public string BelongXiaQuCode
        {
            get { return _BelongXiaQuCode; }
            set
            {
                _BelongXiaQuCode = value;
            }
        }
        public string OperateUserName
        {
            get { return _OperateUserName; }
            set
            {
                _OperateUserName = value;
            }
        }
        public DateTime OperateDate
        {
            get { return _OperateDate; }
            set
            {
                _OperateDate = value;
            }
        }
        public int Row_ID
        {
            get { return _Row_ID; }
            set
            {
                _Row_ID = value;
            }
        }
        public string YearFlag
        {
            get { return _YearFlag; }
            set
            {
                _YearFlag = value;
            }
        }
        public string RowGuid
        {
            get { return _RowGuid; }
            set
            {
                _RowGuid = value;
            }
        }
        public string BiaoDuanGuid
        {
            get { return _BiaoDuanGuid; }
            set
            {
                _BiaoDuanGuid = value;
            }
        }
        public string Mc
        {
            get { return _Mc; }
            set
            {
                _Mc = value;
            }
        }
        public string Dw
        {
            get { return _Dw; }
            set
            {
                _Dw = value;
            }
        }
        /// <summary>
        /// ZdSl, Zhdj and Zhhj, like their _OK counterparts, are set only when the loader's check
        /// on the column passes; otherwise they stay 0.
        /// </summary>
        public decimal ZdSl
        {
            get { return _ZdSl; }
            set
            {
                _ZdSl = value;
            }
        }
        public decimal Zhdj
        {
            get { return _Zhdj; }
            set
            {
                _Zhdj = value;
            }
        }
        public decimal Zhhj
        {
            get { return _Zhhj; }
            set
            {
                _Zhhj = value;
            }
        }
        public string DanWeiGuid
        {
            get { return _DanWeiGuid; }
            set
            {
                _DanWeiGuid = value;
            }
        }
        public string DanWeiName
        {
            get { return _DanWeiName; }
            set
            {
                _DanWeiName = value;
            }
        }
        public string Xh
        {
            get { return _Xh; }
            set
            {
                _Xh = value;
            }
        }
        public string DanWeiGCNO
        {
            get { return _DanWeiGCNO; }
            set
            {
                _DanWeiGCNO = value;
            }
        }
        public string DanWeiGCName
        {
            get { return _DanWeiGCName; }
            set
            {
                _DanWeiGCName = value;
            }
        }
        public string Lb
        {
            get { return _Lb; }
            set
            {
                _Lb = value;
            }
        }
        public string ISValidCheckTZ
        {
            get { return _ISValidCheckTZ; }
            set
            {
                _ISValidCheckTZ = value;
            }
        }
        public string DuoQueX
        {
            get { return _DuoQueX; }
            set
            {
                _DuoQueX = value;
            }
        }
        public string ISMathErrCheckTZ
        {
            get { return _ISMathErrCheckTZ; }
            set
            {
                _ISMathErrCheckTZ = value;
            }
        }
        public string Mc_OK
        {
            get { return _Mc_OK; }
            set
            {
                _Mc_OK = value;
            }
        }
        public decimal ZdSl_OK
        {
            get { return _ZdSl_OK; }
            set
            {
                _ZdSl_OK = value;
            }
        }
        public decimal Zhdj_OK
        {
            get { return _Zhdj_OK; }
            set
            {
                _Zhdj_OK = value;
            }
        }
        public decimal Zhhj_OK
        {
            get { return _Zhhj_OK; }
            set
            {
                _Zhhj_OK = value;
            }
        }
        public string ISBiaoDi
        {
            get { return _ISBiaoDi; }
            set
            {
                _ISBiaoDi = value;
            }
        }
        public string GCType
        {
            get { return _GCType; }
            set
            {
                _GCType = value;
            }
        }

        #endregion


        /// <summary>
        /// Both GetItems overloads share this collection and it is never cleared, so rows rejected
        /// by several calls on the same object pile up together here.
        /// </summary>
        private Collection<PingBiao_TB_JiRiGMX> col = new Collection<PingBiao_TB_JiRiGMX>();
        /// <summary>
        /// Returns the live collection rather than a copy, so anything added by later GetItems
        /// calls shows up in it.
        /// </summary>
        public Collection<PingBiao_TB_JiRiGMX> GetRepeatQD()
        {
            return col;
        }
        /// <summary>
        /// Returns the rows for one DanWeiGCNO, keyed by Xh. Example: rows with Xh "1", "2", "1"
        /// give a map holding the first "1" and the "2", and the second "1" goes to the repeat
        /// collection. No matching rows gives an empty map.
        /// </summary>
        public Dictionary<string, PingBiao_TB_JiRiGMX> GetItems(string BiaoDuanGuid, string DanWeiGCNO, string DanWeiGuid)
        {
            Dictionary<string, PingBiao_TB_JiRiGMX> items = new Dictionary<string, PingBiao_TB_JiRiGMX>();
            Database db = qbBase.Db;
            // Selects every column, but only the columns read below are copied and the rest are
            // ignored. The provider whose factory prints as the OracleClient factory type name
            // gets colon placeholders, and every other provider gets @ placeholders.
            string sqlCmd = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? @"SELECT * FROM PingBiao_TB_JiRiGMX WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO AND DanWeiGuid=@DanWeiGuid " : @"SELECT * FROM PingBiao_TB_JiRiGMX WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dbComm = db.GetSqlStringCommand(sqlCmd);
            // Zero removes the command time limit.
            dbComm.CommandTimeout = 0;
            // The three parameter names match the placeholders without their prefix, and every
            // provider gets the same names.
            db.AddInParameter(dbComm, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbComm, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            db.AddInParameter(dbComm, "DanWeiGuid", DbType.String, DanWeiGuid);
            // The using block closes the reader even if a conversion below throws, which ends the
            // loop and leaves the method without a result.
            using (IDataReader dr = db.ExecuteReader(dbComm))
            {
                while (dr.Read())
                {
                    // Each row becomes a new object sharing this instance's qbBase; the loader
                    // object itself is never one of the returned rows.
                    PingBiao_TB_JiRiGMX BiaoDuanJiRiGCLMingXiQD = new PingBiao_TB_JiRiGMX(qbBase);
                    // Here BiaoDuanGuid comes from the row, while the two-argument overload copies
                    // it from its parameter instead.
                    if (!Convert.IsDBNull(dr["BiaoDuanGuid"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.BiaoDuanGuid = Convert.ToString(dr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Dw = Convert.ToString(dr["Dw"]);
                    }

                    // Numeric columns are converted only when ComFunction.IsNotDBNullOrEmpty
                    // accepts the value. Text columns are tested only for DBNull, so an empty
                    // string stays an empty string there.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdSl"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.ZdSl = Convert.ToDecimal(dr["ZdSl"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhdj"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Zhdj = Convert.ToDecimal(dr["Zhdj"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhhj"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Zhhj = Convert.ToDecimal(dr["Zhhj"]);
                    }

                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    // Xh is the dictionary key below; if the column is NULL, the property stays
                    // null.
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["Lb"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Lb = Convert.ToString(dr["Lb"]);
                    }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["DuoQueX"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.DuoQueX = Convert.ToString(dr["DuoQueX"]);
                    }
                    if (!Convert.IsDBNull(dr["ISMathErrCheckTZ"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.ISMathErrCheckTZ = Convert.ToString(dr["ISMathErrCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc_OK"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Mc_OK = Convert.ToString(dr["Mc_OK"]);
                    }

                    // The _OK numeric columns follow the same rule as ZdSl, Zhdj and Zhhj: a
                    // rejected value leaves 0.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdSl_OK"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.ZdSl_OK = Convert.ToDecimal(dr["ZdSl_OK"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhdj_OK"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Zhdj_OK = Convert.ToDecimal(dr["Zhdj_OK"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhhj_OK"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Zhhj_OK = Convert.ToDecimal(dr["Zhhj_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["ISBiaoDi"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.GCType = Convert.ToString(dr["GCType"]);
                    }

                    // Dictionary.Add throws on a key already present and also on a null key, so
                    // both a repeated Xh and a NULL Xh end in the catch.
                    try
                    {
                        items.Add(BiaoDuanJiRiGCLMingXiQD.Xh, BiaoDuanJiRiGCLMingXiQD);
                    }
                    catch {
                        // The first row with a given Xh keeps its place in the map, and this one
                        // is stored only in the repeat collection; neither row is flagged.
                        col.Add(BiaoDuanJiRiGCLMingXiQD);
                    }
                }
            }
            return items;
        }
        /// <summary>
        /// Returns every DanWeiGCNO for the BiaoDuanGuid and DanWeiGuid at once, as a map from
        /// DanWeiGCNO to a map from Xh to row. Example: rows (A, "1"), (B, "1"), (A, "1") give {A:
        /// {"1": first}, B: {"1": second}}, and the third goes to the repeat collection. Xh only
        /// has to be unique within one DanWeiGCNO.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_JiRiGMX>> GetItems(string BiaoDuanGuid, string DanWeiGuid)
        {
            Dictionary<string, Dictionary<string, PingBiao_TB_JiRiGMX>> items = new Dictionary<string, Dictionary<string, PingBiao_TB_JiRiGMX>>();
            Database db = qbBase.Db;
            // Lists twenty columns by name and leaves out BiaoDuanGuid, so that value is taken
            // from the argument further down.
            string sqlCmd = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? @"SELECT Mc,Dw,ZdSl,Zhdj,Zhhj,DanWeiGuid,DanWeiName,Xh,DanWeiGCNO,DanWeiGCName,Lb,ISValidCheckTZ,DuoQueX,ISMathErrCheckTZ,Mc_OK,ZdSl_OK,Zhdj_OK,Zhhj_OK,ISBiaoDi,GCType FROM PingBiao_TB_JiRiGMX WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid " : @"SELECT Mc,Dw,ZdSl,Zhdj,Zhhj,DanWeiGuid,DanWeiName,Xh,DanWeiGCNO,DanWeiGCName,Lb,ISValidCheckTZ,DuoQueX,ISMathErrCheckTZ,Mc_OK,ZdSl_OK,Zhdj_OK,Zhhj_OK,ISBiaoDi,GCType FROM PingBiao_TB_JiRiGMX WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dbComm = db.GetSqlStringCommand(sqlCmd);
            dbComm.CommandTimeout = 0;
            db.AddInParameter(dbComm, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbComm, "DanWeiGuid", DbType.String, DanWeiGuid);
            using (IDataReader dr = db.ExecuteReader(dbComm))
            {
                while (dr.Read())
                {
                    // DBNull.ToString() gives "", so rows without a DanWeiGCNO share the group
                    // keyed by an empty string while their DanWeiGCNO property stays null.
                    string code = dr["DanWeiGCNO"].ToString();
                    Dictionary<string, PingBiao_TB_JiRiGMX> child = null;
                    // An inner map is created and added the first time a code appears, before its
                    // row is tried. It stays in the result even if every row for that code is
                    // later rejected.
                    if (items.ContainsKey(code))
                    {
                        child = items[code];
                    }
                    else
                    {
                        child = new Dictionary<string, PingBiao_TB_JiRiGMX>();
                        items.Add(code, child);
                    }
                    PingBiao_TB_JiRiGMX BiaoDuanJiRiGCLMingXiQD = new PingBiao_TB_JiRiGMX(qbBase);
                    // BiaoDuanGuid is copied from the argument, so every returned row carries the
                    // value the caller passed.
                    BiaoDuanJiRiGCLMingXiQD.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Dw = Convert.ToString(dr["Dw"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdSl"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.ZdSl = Convert.ToDecimal(dr["ZdSl"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhdj"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Zhdj = Convert.ToDecimal(dr["Zhdj"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhhj"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Zhhj = Convert.ToDecimal(dr["Zhhj"]);
                    }

                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    // Xh is the inner key; a NULL leaves it null, and the Add below then fails for
                    // that row.
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["Lb"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Lb = Convert.ToString(dr["Lb"]);
                    }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["DuoQueX"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.DuoQueX = Convert.ToString(dr["DuoQueX"]);
                    }
                    if (!Convert.IsDBNull(dr["ISMathErrCheckTZ"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.ISMathErrCheckTZ = Convert.ToString(dr["ISMathErrCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc_OK"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Mc_OK = Convert.ToString(dr["Mc_OK"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdSl_OK"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.ZdSl_OK = Convert.ToDecimal(dr["ZdSl_OK"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhdj_OK"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Zhdj_OK = Convert.ToDecimal(dr["Zhdj_OK"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhhj_OK"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.Zhhj_OK = Convert.ToDecimal(dr["Zhhj_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["ISBiaoDi"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        BiaoDuanJiRiGCLMingXiQD.GCType = Convert.ToString(dr["GCType"]);
                    }

                    // The same Xh under two different DanWeiGCNO values is accepted; only a repeat
                    // within one group, or a null Xh, throws.
                    try
                    {
                        child.Add(BiaoDuanJiRiGCLMingXiQD.Xh, BiaoDuanJiRiGCLMingXiQD);
                    }
                    catch
                    {
                        // The rejected row joins the same repeat collection used by the other
                        // overload, and the row already in the inner map is left unchanged.
                        col.Add(BiaoDuanJiRiGCLMingXiQD);
                    }
                }
            }
            // The outer map can contain empty inner maps, when every row of a DanWeiGCNO was
            // rejected.
            return items;
        }

    }

}
