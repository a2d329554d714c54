/*
 * Loads PingBiao_TB_FeiYongWJ rows for one BiaoDuanGuid and DanWeiGuid and maps each row onto a
 * new PingBiao_TB_FeiYongWJ object, so the class serves both as the row shape and as its own
 * loader. The instance that runs GetItems takes its database from the QingBiaoBase given to its
 * constructor, and it passes that same base to every row it creates. Rows come back grouped by
 * DanWeiGCNO and then keyed by FeiYongXType. A row whose pair of keys is already taken is left out
 * of the result and kept in the instance's repeat collection, and both it and the row already
 * stored get Isduplicate set.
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
    /// 表PingBiao_TB_FeiYongWJ，实体类 PingBiao_TB_FeiYongWJ 。
    /// </summary>
	[Serializable]
    public class PingBiao_TB_FeiYongWJ
    {
        #region 私有字段
		private string _BelongXiaQuCode;
		private string _OperateUserName;
		private DateTime _OperateDate;
		private int _Row_ID;
		private string _YearFlag;
		private string _RowGuid;
		private string _BiaoDuanGuid;
		private string _DanWeiName;
		private string _DanWeiGuid;
		private string _DANWEIGCNO;
		private string _DanWeiGCName;
		private string _OrderNum;
		private string _FeiYongName;
		private decimal _QuFeiJS;
		private decimal _FeiLv;
		private decimal _TotalPrice;
		private string _JsJc;
		private string _FeiYongXType;
		private string _CostCode;
        /// <summary>
        /// Source of the Database used by GetItems; the loader hands this same reference to every
        /// row object it builds.
        /// </summary>
        private QingBiaoBase qbBase;
        #endregion

        /// <summary>
        /// The base is stored as given and not checked, so a null base is only noticed when
        /// GetItems reads qbBase.Db.
        /// </summary>
        public PingBiao_TB_FeiYongWJ(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }

        #region 属性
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
        public string DanWeiName
        {
            get { return _DanWeiName; }
            set
            {
                _DanWeiName = value;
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
        public string DANWEIGCNO
        {
            get { return _DANWEIGCNO; }
            set
            {
                _DANWEIGCNO = value;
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
        public string OrderNum
        {
            get { return _OrderNum; }
            set
            {
                _OrderNum = value;
            }
        }
        public string FeiYongName
        {
            get { return _FeiYongName; }
            set
            {
                _FeiYongName = value;
            }
        }
        public decimal QuFeiJS
        {
            get { return _QuFeiJS; }
            set
            {
                _QuFeiJS = value;
            }
        }
        public decimal FeiLv
        {
            get { return _FeiLv; }
            set
            {
                _FeiLv = value;
            }
        }
        public decimal TotalPrice
        {
            get { return _TotalPrice; }
            set
            {
                _TotalPrice = value;
            }
        }
        public string JsJc
        {
            get { return _JsJc; }
            set
            {
                _JsJc = value;
            }
        }
        public string FeiYongXType
        {
            get { return _FeiYongXType; }
            set
            {
                _FeiYongXType = value;
            }
        }
        public string CostCode
        {
            get { return _CostCode; }
            set
            {
                _CostCode = value;
            }
        }

        /// <summary>
        /// GetItems sets this on both rows of a clash: the row kept in the dictionary and the later
        /// row that went to the repeat collection. It stays false for rows that never clashed.
        /// </summary>
        public bool Isduplicate
        {
            get { return _isduplicate; }
            set { _isduplicate = value; }
        }

        #endregion

        /// <summary>
        /// Holds rows that GetItems rejected as repeats; it belongs to the loader instance and is
        /// never cleared, so it keeps growing if GetItems is called more than once on the same
        /// object.
        /// </summary>
        private Collection<PingBiao_TB_FeiYongWJ> col = new Collection<PingBiao_TB_FeiYongWJ>();
        /// <summary>
        /// Returns the live collection rather than a copy, so callers see rows added by later
        /// GetItems calls and can change its contents.
        /// </summary>
        public Collection<PingBiao_TB_FeiYongWJ> GetRepeatQD()
        {
            return col;
        }

        private bool _isduplicate;
        /// <summary>
        /// Builds a map from DanWeiGCNO to a map from FeiYongXType to row. Example: rows (A, X),
        /// (A, X), (A, Y) give {A: {X: first, Y: third}}; the second row goes to the repeat
        /// collection, and the first and second both get Isduplicate true. An empty result set
        /// gives an empty outer map.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_FeiYongWJ>> GetItems(string BiaoDuanGuid, string DanWeiGuid)
        {
            Dictionary<string, Dictionary<string, PingBiao_TB_FeiYongWJ>> items = new Dictionary<string, Dictionary<string, PingBiao_TB_FeiYongWJ>>();
            Database db = qbBase.Db;
            // Any provider whose factory does not print as the OracleClient factory type name gets
            // @-prefixed placeholders, and only that one gets the colon form; both texts select
            // the same twelve columns.
            string sqlCmd = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? @"SELECT OrderNum,FeiYongName,QuFeiJS,FeiLv,TotalPrice,DanWeiGCName,DanWeiGuid,DanWeiName,JsJc,DanWeiGCNO,FeiYongXType,CostCode FROM PingBiao_TB_FeiYongWJ WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid " : @"SELECT OrderNum,FeiYongName,QuFeiJS,FeiLv,TotalPrice,DanWeiGCName,DanWeiGuid,DanWeiName,JsJc,DanWeiGCNO,FeiYongXType,CostCode FROM PingBiao_TB_FeiYongWJ WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dbComm = db.GetSqlStringCommand(sqlCmd);
            // A timeout of zero lets the query run with no time limit.
            dbComm.CommandTimeout = 0;
            db.AddInParameter(dbComm, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbComm, "DanWeiGuid", DbType.String, DanWeiGuid);
            using (IDataReader dr = db.ExecuteReader(dbComm))
            {
                while (dr.Read())
                {
                    // DBNull.ToString() yields an empty string, so rows with no DanWeiGCNO are
                    // grouped together under the key "".
                    string code = dr["DanWeiGCNO"].ToString();
                    Dictionary<string, PingBiao_TB_FeiYongWJ> child = null;
                    // The inner map is created the first time a DanWeiGCNO is seen and reused
                    // after that, so each code has exactly one inner map.
                    if (items.ContainsKey(code))
                    {
                        child = items[code];
                    }
                    else
                    {
                        child = new Dictionary<string, PingBiao_TB_FeiYongWJ>();
                        items.Add(code, child);
                    }
                    PingBiao_TB_FeiYongWJ BiaoDuanFeiYongXiangMuQD = new PingBiao_TB_FeiYongWJ(qbBase);
                    // BiaoDuanGuid is not in the select list, so it is copied from the argument;
                    // RowGuid, Row_ID, OperateDate and the other bookkeeping fields stay at their
                    // defaults.
                    BiaoDuanFeiYongXiangMuQD.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dr["DANWEIGCNO"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.DANWEIGCNO = Convert.ToString(dr["DANWEIGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["OrderNum"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.OrderNum = Convert.ToString(dr["OrderNum"]);
                    }
                    if (!Convert.IsDBNull(dr["FeiYongName"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.FeiYongName = Convert.ToString(dr["FeiYongName"]);
                    }
                    if (!Convert.IsDBNull(dr["FeiYongXType"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.FeiYongXType = Convert.ToString(dr["FeiYongXType"]);
                    }
                    // A NULL in any of the three decimal columns leaves that property at 0, so 0
                    // can mean either a stored zero or no value.
                    if (!Convert.IsDBNull(dr["QuFeiJS"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.QuFeiJS = Convert.ToDecimal(dr["QuFeiJS"]);
                    }
                    if (!Convert.IsDBNull(dr["FeiLv"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.FeiLv = Convert.ToDecimal(dr["FeiLv"]);
                    }
                    if (!Convert.IsDBNull(dr["TotalPrice"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.TotalPrice = Convert.ToDecimal(dr["TotalPrice"]);
                    }
                    if (!Convert.IsDBNull(dr["JsJc"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.JsJc = Convert.ToString(dr["JsJc"]);
                    }
                    if (!Convert.IsDBNull(dr["CostCode"]))
                    {
                        BiaoDuanFeiYongXiangMuQD.CostCode = Convert.ToString(dr["CostCode"]);
                    }

                    // A null FeiYongXType is keyed as an empty string because Dictionary rejects
                    // null keys, so a NULL type and an empty stored type clash with each other.
                    try
                    {
                        child.Add(BiaoDuanFeiYongXiangMuQD.FeiYongXType ?? string.Empty, BiaoDuanFeiYongXiangMuQD);
                    }
                    catch
                    {
                        // Dictionary.Add throws when the key is already present; the first row
                        // keeps its place, and the new row is kept only in the repeat collection.
                        col.Add(BiaoDuanFeiYongXiangMuQD);
                        // The row already in the map is fetched by the same key and flagged too,
                        // so a caller scanning only the map can still tell which entries had a
                        // rival.
                        child[BiaoDuanFeiYongXiangMuQD.FeiYongXType ?? string.Empty].Isduplicate = true;
                        BiaoDuanFeiYongXiangMuQD.Isduplicate = true;
                    }
                }
            }
            return items;
        }
    }

}
