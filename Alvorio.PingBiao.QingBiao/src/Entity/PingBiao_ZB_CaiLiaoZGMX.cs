/*
 * Holds one row of the PingBiao_ZB_CaiLiaoZGMX table and loads such rows for a section
 * (BiaoDuanGuid) through the Database held by a QingBiaoBase. Each instance keeps that
 * QingBiaoBase, so it can act as a loader. A caller builds one, calls a GetItems overload and gets
 * back new instances that share the same QingBiaoBase, which can load in turn. One overload
 * returns every row of the section, grouped by DanWeiGCNO and then keyed by Clbh. The other
 * returns only the rows of one DanWeiGCNO, keyed by Clbh. In both, a row whose Clbh is null or
 * already present in its dictionary is dropped without notice.
 */
namespace Alvorio.PingBiao.QingBiao.Entity
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    /// <summary>
    /// The binary serializer also writes the qbBase field, so when it is not null QingBiaoBase must
    /// be serializable too or serialization throws.
    /// </summary>
    [Serializable]
    public class PingBiao_ZB_CaiLiaoZGMX
    {
        /// <summary>
        /// Neither GetItems overload sets this field or the five after it. On loaded objects they
        /// keep their defaults: null strings, DateTime.MinValue and 0.
        /// </summary>
        private string _BelongXiaQuCode;
        private string _OperateUserName;
        private DateTime _OperateDate;
        private int _Row_ID;
        private string _YearFlag;
        private string _RowGuid;
        private string _Xh;
        private string _Mc;
        private string _Ggxh;
        private string _Dw;
        /// <summary>
        /// Sl, Dj and Hj are set only when ComFunction.IsNotDBNullOrEmpty accepts the column.
        /// Otherwise they stay at 0m, so a stored 0 looks the same as a missing value.
        /// </summary>
        private decimal _Sl;
        private decimal _Dj;
        private decimal _Hj;
        private string _Bz;
        private string _BiaoDuanGuid;
        private string _DanWeiGCNO;
        private string _DanWeiGCName;
        private string _Clbh;
        private string _RcjId;
        private string _GCType;
        /// <summary>
        /// Supplies both the Database and the IsOracle check used by the first GetItems overload.
        /// It is passed on to every object that GetItems creates.
        /// </summary>
        private QingBiaoBase qbBase;

        /// <summary>
        /// Stores qbBase without checking it. A null value fails only later, when GetItems reads
        /// qbBase.Db.
        /// </summary>
        public PingBiao_ZB_CaiLiaoZGMX(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }

        public string BelongXiaQuCode
        {
            get
            {
                return this._BelongXiaQuCode;
            }
            set
            {
                this._BelongXiaQuCode = value;
            }
        }

        public string OperateUserName
        {
            get
            {
                return this._OperateUserName;
            }
            set
            {
                this._OperateUserName = value;
            }
        }

        public DateTime OperateDate
        {
            get
            {
                return this._OperateDate;
            }
            set
            {
                this._OperateDate = value;
            }
        }

        public int Row_ID
        {
            get
            {
                return this._Row_ID;
            }
            set
            {
                this._Row_ID = value;
            }
        }

        public string YearFlag
        {
            get
            {
                return this._YearFlag;
            }
            set
            {
                this._YearFlag = value;
            }
        }

        public string RowGuid
        {
            get
            {
                return this._RowGuid;
            }
            set
            {
                this._RowGuid = value;
            }
        }

        public string Xh
        {
            get
            {
                return this._Xh;
            }
            set
            {
                this._Xh = value;
            }
        }

        public string Mc
        {
            get
            {
                return this._Mc;
            }
            set
            {
                this._Mc = value;
            }
        }

        public string Ggxh
        {
            get
            {
                return this._Ggxh;
            }
            set
            {
                this._Ggxh = value;
            }
        }

        public string Dw
        {
            get
            {
                return this._Dw;
            }
            set
            {
                this._Dw = value;
            }
        }

        public decimal Sl
        {
            get
            {
                return this._Sl;
            }
            set
            {
                this._Sl = value;
            }
        }

        public decimal Dj
        {
            get
            {
                return this._Dj;
            }
            set
            {
                this._Dj = value;
            }
        }

        public decimal Hj
        {
            get
            {
                return this._Hj;
            }
            set
            {
                this._Hj = value;
            }
        }

        public string Bz
        {
            get
            {
                return this._Bz;
            }
            set
            {
                this._Bz = value;
            }
        }

        public string BiaoDuanGuid
        {
            get
            {
                return this._BiaoDuanGuid;
            }
            set
            {
                this._BiaoDuanGuid = value;
            }
        }

        public string DanWeiGCNO
        {
            get
            {
                return this._DanWeiGCNO;
            }
            set
            {
                this._DanWeiGCNO = value;
            }
        }

        public string DanWeiGCName
        {
            get
            {
                return this._DanWeiGCName;
            }
            set
            {
                this._DanWeiGCName = value;
            }
        }

        public string Clbh
        {
            get
            {
                return this._Clbh;
            }
            set
            {
                this._Clbh = value;
            }
        }

        public string RcjId
        {
            get
            {
                return this._RcjId;
            }
            set
            {
                this._RcjId = value;
            }
        }

        public string GCType
        {
            get
            {
                return this._GCType;
            }
            set
            {
                this._GCType = value;
            }
        }

        /// <summary>
        /// Loads the whole section in two levels: the outer key is DanWeiGCNO as text and the inner
        /// key is Clbh. For example, rows (A, 01), (A, 02) and (B, 01) give {A: {01, 02}, B: {01}}.
        /// An unknown BiaoDuanGuid gives an empty outer dictionary.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>> GetItems(string BiaoDuanGuid)
        {
            Dictionary<string, Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>> dictionarys = new Dictionary<string, Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>>();
            Database db = this.qbBase.Db;
            // The two SQL texts differ only in the parameter marker: Oracle gets :BiaoDuanGuid and
            // any other provider gets @BiaoDuanGuid. The column list is explicit and does not
            // include BiaoDuanGuid, so that value is copied from the argument further down.
            string sql = (!this.qbBase.IsOracle() ? "SELECT Xh,Mc,Ggxh,Dw,Sl,Dj,Hj,Bz,DanWeiGCNO,DanWeiGCName,Clbh,RcjId,GCType FROM PingBiao_ZB_CaiLiaoZGMX WHERE  BiaoDuanGuid=@BiaoDuanGuid" : "SELECT Xh,Mc,Ggxh,Dw,Sl,Dj,Hj,Bz,DanWeiGCNO,DanWeiGCName,Clbh,RcjId,GCType FROM PingBiao_ZB_CaiLiaoZGMX WHERE  BiaoDuanGuid=:BiaoDuanGuid");
            DbCommand cmd = db.GetSqlStringCommand(sql);
            // A timeout of 0 lets the command run with no time limit. A large section is not cut
            // off, but a blocked query waits as long as it is blocked.
            cmd.CommandTimeout = 0;
            // The name is passed without a marker, and the same call serves both SQL texts.
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            // The using block disposes the reader even when a conversion inside the loop throws
            // and ends the load.
            using (IDataReader dr = db.ExecuteReader(cmd))
            {
                while (dr.Read())
                {
                    // ToString on DBNull gives an empty string, so rows with no DanWeiGCNO are
                    // grouped under the key "" and do not fail.
                    string danWeiGCNO = dr["DanWeiGCNO"].ToString();
                    // The group is created and registered before the row is read. If every row of
                    // that group is then dropped at the Add below, the group stays in the result
                    // as an empty dictionary.
                    Dictionary<string, PingBiao_ZB_CaiLiaoZGMX> hashtables = null;
                    if (dictionarys.ContainsKey(danWeiGCNO))
                    {
                        hashtables = dictionarys[danWeiGCNO];
                    }
                    else
                    {
                        hashtables = new Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>();
                        dictionarys.Add(danWeiGCNO, hashtables);
                    }
                    // Each row becomes a new object that shares this loader's qbBase. Any property
                    // not set below keeps its default.
                    PingBiao_ZB_CaiLiaoZGMX info = new PingBiao_ZB_CaiLiaoZGMX(this.qbBase);
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        info.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        info.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Ggxh"]))
                    {
                        info.Ggxh = Convert.ToString(dr["Ggxh"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        info.Dw = Convert.ToString(dr["Dw"]);
                    }
                    // A value that IsNotDBNullOrEmpty rejects leaves the property at 0 and never
                    // reaches Convert.ToDecimal. A value it accepts that cannot be parsed as a
                    // number still makes Convert.ToDecimal throw, which ends the whole load.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Sl"]))
                    {
                        info.Sl = Convert.ToDecimal(dr["Sl"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Dj"]))
                    {
                        info.Dj = Convert.ToDecimal(dr["Dj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Hj"]))
                    {
                        info.Hj = Convert.ToDecimal(dr["Hj"]);
                    }
                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        info.Bz = Convert.ToString(dr["Bz"]);
                    }
                    // Copied from the argument because this query does not select the BiaoDuanGuid
                    // column.
                    info.BiaoDuanGuid = BiaoDuanGuid;
                    // For a NULL column this property stays null, even though the row was grouped
                    // under "" above.
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        info.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        info.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["Clbh"]))
                    {
                        info.Clbh = Convert.ToString(dr["Clbh"]);
                    }
                    if (!Convert.IsDBNull(dr["RcjId"]))
                    {
                        info.RcjId = Convert.ToString(dr["RcjId"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        info.GCType = Convert.ToString(dr["GCType"]);
                    }
                    // Add throws when this group already holds the Clbh and also when Clbh is
                    // null. The empty catch drops that row, so the first row read for a Clbh wins,
                    // and which row is first depends on the order the database returns.
                    try
                    {
                        hashtables.Add(info.Clbh, info);
                    }
                    catch
                    {
                    }
                }
            }
            return dictionarys;
        }

        /// <summary>
        /// Loads one DanWeiGCNO of one section into a flat dictionary keyed by Clbh. Duplicate and
        /// null keys are dropped as in the grouped overload, and no match gives an empty
        /// dictionary.
        /// </summary>
        public Dictionary<string, PingBiao_ZB_CaiLiaoZGMX> GetItems(string BiaoDuanGuid, string DanWeiGCNO)
        {
            Dictionary<string, PingBiao_ZB_CaiLiaoZGMX> dictionarys = new Dictionary<string, PingBiao_ZB_CaiLiaoZGMX>();
            Database db = this.qbBase.Db;
            // Oracle is detected here by the exact type name of the provider factory, not by
            // qbBase.IsOracle. Only the System.Data.OracleClient factory gets the : markers; any
            // other provider gets the @ form. Because this is SELECT *, every column read by name
            // below must exist in the table, or the reader indexer throws.
            string sql = (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? "SELECT * FROM PingBiao_ZB_CaiLiaoZGMX WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO " : "SELECT * FROM PingBiao_ZB_CaiLiaoZGMX WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO ");
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(cmd, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            using (IDataReader dr = db.ExecuteReader(cmd))
            {
                while (dr.Read())
                {
                    PingBiao_ZB_CaiLiaoZGMX info = new PingBiao_ZB_CaiLiaoZGMX(this.qbBase);
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        info.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        info.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Ggxh"]))
                    {
                        info.Ggxh = Convert.ToString(dr["Ggxh"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        info.Dw = Convert.ToString(dr["Dw"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Sl"]))
                    {
                        info.Sl = Convert.ToDecimal(dr["Sl"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Dj"]))
                    {
                        info.Dj = Convert.ToDecimal(dr["Dj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Hj"]))
                    {
                        info.Hj = Convert.ToDecimal(dr["Hj"]);
                    }
                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        info.Bz = Convert.ToString(dr["Bz"]);
                    }
                    // Unlike the grouped overload, BiaoDuanGuid is read from the row itself,
                    // because SELECT * returns it.
                    if (!Convert.IsDBNull(dr["BiaoDuanGuid"]))
                    {
                        info.BiaoDuanGuid = Convert.ToString(dr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        info.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        info.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["Clbh"]))
                    {
                        info.Clbh = Convert.ToString(dr["Clbh"]);
                    }
                    if (!Convert.IsDBNull(dr["RcjId"]))
                    {
                        info.RcjId = Convert.ToString(dr["RcjId"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        info.GCType = Convert.ToString(dr["GCType"]);
                    }
                    // As in the grouped overload, a duplicate or null Clbh is dropped here without
                    // notice, and the first row read is kept.
                    try
                    {
                        dictionarys.Add(info.Clbh, info);
                    }
                    catch
                    {
                    }
                }
            }
            return dictionarys;
        }
    }
}
