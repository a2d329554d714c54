/*
 * Holds one row of PingBiao_ZB_QdCSData and loads, for a section, only the rows whose CanShuNeedQB
 * is '1', through the Database of a QingBiaoBase. GetItems groups them by DanWeiGcNo and, inside
 * each group, keys them by CanShuName, so a caller can find a row by those two values. Every
 * result is a new instance that shares the loader's QingBiaoBase. A row whose CanShuName is null
 * or repeated within its group is dropped without notice.
 */
namespace Alvorio.PingBiao.QingBiao.Entity
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    /// <summary>
    /// Because qbBase is a normal field, serializing a non-null instance also requires QingBiaoBase
    /// to be serializable.
    /// </summary>
    [Serializable]
    public class PingBiao_ZB_QdCSData
    {
        /// <summary>
        /// GetItems does not set this field or the five after it, so loaded objects keep null,
        /// DateTime.MinValue and 0 here.
        /// </summary>
        private string _BelongXiaQuCode;
        private string _OperateUserName;
        private DateTime _OperateDate;
        private int _Row_ID;
        private string _YearFlag;
        private string _RowGuid;
        private string _BiaoDuanGuid;
        private string _BookMarkName;
        private string _DanWeiGcName;
        private string _DanWeiGcNo;
        /// <summary>
        /// Stays 0 when the column is NULL.
        /// </summary>
        private int _CanShuNumber;
        private string _CanShuData;
        private string _BeiZhu;
        private string _CanShuName;
        /// <summary>
        /// For loaded objects this always holds the matched value, because the query keeps only
        /// rows with CanShuNeedQB='1'.
        /// </summary>
        private string _CanShuNeedQB;
        /// <summary>
        /// Provides the Database for GetItems and is passed to each object it creates.
        /// </summary>
        private QingBiaoBase qbBase;

        /// <summary>
        /// No null check is made. A null qbBase fails when GetItems reads qbBase.Db.
        /// </summary>
        public PingBiao_ZB_QdCSData(QingBiaoBase qbBase)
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

        public string BookMarkName
        {
            get
            {
                return this._BookMarkName;
            }
            set
            {
                this._BookMarkName = value;
            }
        }

        public string DanWeiGcName
        {
            get
            {
                return this._DanWeiGcName;
            }
            set
            {
                this._DanWeiGcName = value;
            }
        }

        public string DanWeiGcNo
        {
            get
            {
                return this._DanWeiGcNo;
            }
            set
            {
                this._DanWeiGcNo = value;
            }
        }

        public int CanShuNumber
        {
            get
            {
                return this._CanShuNumber;
            }
            set
            {
                this._CanShuNumber = value;
            }
        }

        public string CanShuData
        {
            get
            {
                return this._CanShuData;
            }
            set
            {
                this._CanShuData = value;
            }
        }

        public string BeiZhu
        {
            get
            {
                return this._BeiZhu;
            }
            set
            {
                this._BeiZhu = value;
            }
        }

        public string CanShuName
        {
            get
            {
                return this._CanShuName;
            }
            set
            {
                this._CanShuName = value;
            }
        }

        public string CanShuNeedQB
        {
            get
            {
                return this._CanShuNeedQB;
            }
            set
            {
                this._CanShuNeedQB = value;
            }
        }

        /// <summary>
        /// Returns {DanWeiGcNo: {CanShuName: row}} for the section. For example, rows (A, p), (A,
        /// q) and (B, p) give {A: {p, q}, B: {p}}. A section with no matching rows gives an empty
        /// dictionary.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_QdCSData>> GetItems(string BiaoDuanGuid)
        {
            Dictionary<string, Dictionary<string, PingBiao_ZB_QdCSData>> dictionarys = new Dictionary<string, Dictionary<string, PingBiao_ZB_QdCSData>>();
            Database db = this.qbBase.Db;
            // The two texts differ only in the marker: : for the System.Data.OracleClient factory,
            // matched by type name, and @ for every other provider. The '1' filter is a literal in
            // the SQL and is not a parameter.
            string sql = (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? "SELECT BookMarkName,DanWeiGcName,DanWeiGcNo,CanShuNumber,CanShuData,BeiZhu,CanShuName,CanShuNeedQB FROM PingBiao_ZB_QdCSData WHERE  BiaoDuanGuid=@BiaoDuanGuid and CanShuNeedQB='1'" : "SELECT BookMarkName,DanWeiGcName,DanWeiGcNo,CanShuNumber,CanShuData,BeiZhu,CanShuName,CanShuNeedQB FROM PingBiao_ZB_QdCSData WHERE  BiaoDuanGuid=:BiaoDuanGuid and CanShuNeedQB='1'");
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            using (IDataReader dr = db.ExecuteReader(cmd))
            {
                while (dr.Read())
                {
                    // The key is read as DANWEIGCNO in upper case, while the property below uses
                    // DanWeiGcNo. A NULL value gives the key "", because DBNull.ToString returns
                    // an empty string.
                    string danWeiGCNO = dr["DANWEIGCNO"].ToString();
                    // The group is registered before the row is read. A group whose rows are all
                    // dropped at the Add stays in the result as an empty dictionary.
                    Dictionary<string, PingBiao_ZB_QdCSData> hashtables = null;
                    if (dictionarys.ContainsKey(danWeiGCNO))
                    {
                        hashtables = dictionarys[danWeiGCNO];
                    }
                    else
                    {
                        hashtables = new Dictionary<string, PingBiao_ZB_QdCSData>();
                        dictionarys.Add(danWeiGCNO, hashtables);
                    }
                    // BiaoDuanGuid comes from the argument because the column list does not select
                    // it.
                    PingBiao_ZB_QdCSData data = new PingBiao_ZB_QdCSData(this.qbBase) {
                        BiaoDuanGuid = BiaoDuanGuid
                    };
                    if (!Convert.IsDBNull(dr["BookMarkName"]))
                    {
                        data.BookMarkName = Convert.ToString(dr["BookMarkName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGcName"]))
                    {
                        data.DanWeiGcName = Convert.ToString(dr["DanWeiGcName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGcNo"]))
                    {
                        data.DanWeiGcNo = Convert.ToString(dr["DanWeiGcNo"]);
                    }
                    // Only NULL is screened here. If the column comes back as a decimal,
                    // Convert.ToInt32 rounds to the nearest even integer, so 2.5 gives 2 and 3.5
                    // gives 4. A value that cannot be converted throws and ends the whole load.
                    if (!Convert.IsDBNull(dr["CanShuNumber"]))
                    {
                        data.CanShuNumber = Convert.ToInt32(dr["CanShuNumber"]);
                    }
                    if (!Convert.IsDBNull(dr["CanShuData"]))
                    {
                        data.CanShuData = Convert.ToString(dr["CanShuData"]);
                    }
                    if (!Convert.IsDBNull(dr["BeiZhu"]))
                    {
                        data.BeiZhu = Convert.ToString(dr["BeiZhu"]);
                    }
                    if (!Convert.IsDBNull(dr["CanShuName"]))
                    {
                        data.CanShuName = Convert.ToString(dr["CanShuName"]);
                    }
                    if (!Convert.IsDBNull(dr["CanShuNeedQB"]))
                    {
                        data.CanShuNeedQB = Convert.ToString(dr["CanShuNeedQB"]);
                    }
                    // Add throws on a null CanShuName or one already in this group. The empty
                    // catch drops that row, so the first row the database returns for that name
                    // wins.
                    try
                    {
                        hashtables.Add(data.CanShuName, data);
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
