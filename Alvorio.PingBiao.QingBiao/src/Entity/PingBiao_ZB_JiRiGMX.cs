/*
 * Holds one row of the PingBiao_ZB_JiRiGMX table and loads such rows for a section through the
 * Database of a QingBiaoBase. It follows the same pattern as PingBiao_ZB_CaiLiaoZGMX: an instance
 * built with a QingBiaoBase calls GetItems and receives new instances that share it. One overload
 * returns the rows of a single DanWeiGCNO keyed by Xh. The other returns the whole section grouped
 * by DanWeiGCNO and then keyed by Xh. ZdSl, Zhdj and Zhhj stay at 0 when their column is missing
 * or rejected, and a row whose Xh is null or repeated within its dictionary is dropped without
 * notice.
 */
namespace Alvorio.PingBiao.QingBiao.Entity
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    /// <summary>
    /// When qbBase is not null, serialization also requires QingBiaoBase to be serializable,
    /// because qbBase is an ordinary field.
    /// </summary>
    [Serializable]
    public class PingBiao_ZB_JiRiGMX
    {
        /// <summary>
        /// Neither GetItems overload sets this field or the five after it, so loaded objects keep
        /// null, DateTime.MinValue and 0 here.
        /// </summary>
        private string _BelongXiaQuCode;
        private string _OperateUserName;
        private DateTime _OperateDate;
        private int _Row_ID;
        private string _YearFlag;
        private string _RowGuid;
        private string _Xh;
        private string _Mc;
        private string _Dw;
        /// <summary>
        /// ZdSl, Zhdj and Zhhj are set only when ComFunction.IsNotDBNullOrEmpty accepts the column.
        /// Otherwise they stay at 0m.
        /// </summary>
        private decimal _ZdSl;
        private decimal _Zhdj;
        private decimal _Zhhj;
        private string _BiaoDuanGuid;
        private string _DanWeiGCNO;
        private string _DanWeiGCName;
        private string _GCType;
        /// <summary>
        /// Provides the Database for both overloads. It is handed to every object they create.
        /// </summary>
        private QingBiaoBase qbBase;

        /// <summary>
        /// qbBase is not checked here. A null value fails at the first GetItems call, when it reads
        /// qbBase.Db.
        /// </summary>
        public PingBiao_ZB_JiRiGMX(QingBiaoBase qbBase)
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

        public decimal ZdSl
        {
            get
            {
                return this._ZdSl;
            }
            set
            {
                this._ZdSl = value;
            }
        }

        public decimal Zhdj
        {
            get
            {
                return this._Zhdj;
            }
            set
            {
                this._Zhdj = value;
            }
        }

        public decimal Zhhj
        {
            get
            {
                return this._Zhhj;
            }
            set
            {
                this._Zhhj = value;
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
        /// Returns the rows of one section and one DanWeiGCNO, keyed by Xh. If two rows share an
        /// Xh, only the first one read is kept. No match gives an empty dictionary.
        /// </summary>
        public Dictionary<string, PingBiao_ZB_JiRiGMX> GetItems(string BiaoDuanGuid, string DanWeiGCNO)
        {
            Dictionary<string, PingBiao_ZB_JiRiGMX> dictionarys = new Dictionary<string, PingBiao_ZB_JiRiGMX>();
            Database db = this.qbBase.Db;
            // Only the System.Data.OracleClient factory, matched by its type name, gets the :
            // markers; every other provider gets @. SELECT * means every column read below must
            // exist, or the reader indexer throws.
            string sql = (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? "SELECT * FROM PingBiao_ZB_JiRiGMX WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO " : "SELECT * FROM PingBiao_ZB_JiRiGMX WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO ");
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(cmd, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            // The reader is disposed even if a conversion in the loop throws part way through.
            using (IDataReader dr = db.ExecuteReader(cmd))
            {
                while (dr.Read())
                {
                    // Each row becomes a new object that shares this loader's qbBase. Properties
                    // not set below keep their defaults.
                    PingBiao_ZB_JiRiGMX info = new PingBiao_ZB_JiRiGMX(this.qbBase);
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        info.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        info.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        info.Dw = Convert.ToString(dr["Dw"]);
                    }
                    // A value that IsNotDBNullOrEmpty accepts but that is not a number makes
                    // Convert.ToDecimal throw, which ends the whole load rather than only that
                    // row.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdSl"]))
                    {
                        info.ZdSl = Convert.ToDecimal(dr["ZdSl"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhdj"]))
                    {
                        info.Zhdj = Convert.ToDecimal(dr["Zhdj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhhj"]))
                    {
                        info.Zhhj = Convert.ToDecimal(dr["Zhhj"]);
                    }
                    // This overload reads BiaoDuanGuid from the row, which SELECT * returns.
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
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        info.GCType = Convert.ToString(dr["GCType"]);
                    }
                    // Add throws on a repeated or null Xh, and the empty catch drops that row
                    // without notice.
                    try
                    {
                        dictionarys.Add(info.Xh, info);
                    }
                    catch
                    {
                    }
                }
            }
            return dictionarys;
        }

        /// <summary>
        /// Loads every row of the section, keyed first by DanWeiGCNO text and then by Xh. For
        /// example, rows (A, 1), (A, 2) and (B, 1) give {A: {1, 2}, B: {1}}, and a repeated (A, 1)
        /// would be ignored.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_JiRiGMX>> GetItems(string BiaoDuanGuid)
        {
            Dictionary<string, Dictionary<string, PingBiao_ZB_JiRiGMX>> dictionarys = new Dictionary<string, Dictionary<string, PingBiao_ZB_JiRiGMX>>();
            Database db = this.qbBase.Db;
            // Three provider cases are tested, but the OleDb branch and the final branch build
            // identical @ text. Only the Oracle factory changes the marker to :.
            string SQL = "";
            if (db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory")
            {
                SQL = "SELECT Xh,Mc,Dw,ZdSl,Zhdj,Zhhj,DanWeiGCNO,DanWeiGCName,GCType FROM PingBiao_ZB_JiRiGMX WHERE  BiaoDuanGuid=:BiaoDuanGuid";
            }
            else if (db.DbProviderFactory.ToString() == "System.Data.OleDb.OleDbFactory")
            {
                SQL = "SELECT Xh,Mc,Dw,ZdSl,Zhdj,Zhhj,DanWeiGCNO,DanWeiGCName,GCType FROM PingBiao_ZB_JiRiGMX WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }
            else
            {
                SQL = "SELECT Xh,Mc,Dw,ZdSl,Zhdj,Zhhj,DanWeiGCNO,DanWeiGCName,GCType FROM PingBiao_ZB_JiRiGMX WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }
            DbCommand cmd = db.GetSqlStringCommand(SQL);
            // 0 removes the command time limit, so a slow query is not cut off.
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            using (IDataReader dr = db.ExecuteReader(cmd))
            {
                while (dr.Read())
                {
                    // The group key is read under the upper-case name DANWEIGCNO, while the
                    // property below is read as DanWeiGCNO; both go through the reader's name
                    // indexer. A NULL value becomes the key "" because DBNull.ToString gives an
                    // empty string.
                    string danWeiGCNO = dr["DANWEIGCNO"].ToString();
                    // The group is added before the row is read. If all of its rows are later
                    // dropped at the Add, it remains in the result as an empty dictionary.
                    Dictionary<string, PingBiao_ZB_JiRiGMX> hashtables = null;
                    if (dictionarys.ContainsKey(danWeiGCNO))
                    {
                        hashtables = dictionarys[danWeiGCNO];
                    }
                    else
                    {
                        hashtables = new Dictionary<string, PingBiao_ZB_JiRiGMX>();
                        dictionarys.Add(danWeiGCNO, hashtables);
                    }
                    PingBiao_ZB_JiRiGMX info = new PingBiao_ZB_JiRiGMX(this.qbBase);
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        info.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        info.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        info.Dw = Convert.ToString(dr["Dw"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdSl"]))
                    {
                        info.ZdSl = Convert.ToDecimal(dr["ZdSl"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhdj"]))
                    {
                        info.Zhdj = Convert.ToDecimal(dr["Zhdj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zhhj"]))
                    {
                        info.Zhhj = Convert.ToDecimal(dr["Zhhj"]);
                    }
                    // Copied from the argument because the column list above does not select
                    // BiaoDuanGuid.
                    info.BiaoDuanGuid = BiaoDuanGuid;
                    // If the column is NULL this property stays null, although the row sits in the
                    // "" group.
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        info.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        info.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        info.GCType = Convert.ToString(dr["GCType"]);
                    }
                    // A null Xh or an Xh already in this group makes Add throw. The catch drops
                    // the row, so the first row the database returns for that Xh wins.
                    try
                    {
                        hashtables.Add(info.Xh, info);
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
