/*
 * Holds one row of the PingBiao_TB_QdCSData table and also loads such rows for a BiaoDuanGuid and
 * DanWeiGuid pair. An instance built with a QingBiaoBase acts as the loader. Its GetItems runs a
 * query through qbBase.Db and keeps only rows whose CanShuNeedQB is '1'. It builds a new instance
 * for each row, sharing the same QingBiaoBase. The rows come back as a two-level dictionary: the
 * outer key is the DanWeiGCNO column text and the inner key is CanShuName, so a caller can look up
 * a parameter by unit project code and parameter name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Data.Common;


namespace Alvorio.PingBiao.QingBiao.Entity
{
    [Serializable]
    public class PingBiao_TB_QdCSData
    {
        /// <summary>
        /// The QingBiaoBase is stored only so GetItems can reach its Db; the properties never touch
        /// it, so an instance used purely as a data holder does not need it.
        /// </summary>
        public PingBiao_TB_QdCSData(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }
        #region Model
        private string _BelongXiaQuCode;
        private string _OperateUserName;
        private DateTime _OperateDate;
        private int _Row_ID;
        private string _YearFlag;
        private string _RowGuid;
        private string _BiaoDuanGuid;
        private string _BookMarkName;
        private string _DanWeiName;
        private string _DanWeiGcName;
        private string _DanWeiGcNo;
        private int _CanShuNumber;
        private string _CanShuData;
        private string _BeiZhu;
        private string _DanWeiGuid;
        private string _CanShuName;
        private string _CanShuNeedQB;
        /// <summary>
        /// Source of the Database that GetItems queries; GetItems passes it on to every object it
        /// creates.
        /// </summary>
        private QingBiaoBase qbBase;
        /// <summary>
        /// 行政区划
        /// </summary>
        public string BelongXiaQuCode
        {
            set
            {
                _BelongXiaQuCode = value;
            }
            get
            {
                return _BelongXiaQuCode;
            }
        }
        /// <summary>
        /// 操作人
        /// </summary>
        public string OperateUserName
        {
            set
            {
                _OperateUserName = value;
            }
            get
            {
                return _OperateUserName;
            }
        }
        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime OperateDate
        {
            set
            {
                _OperateDate = value;
            }
            get
            {
                return _OperateDate;
            }
        }
        /// <summary>
        /// 自增
        /// </summary>
        public int Row_ID
        {
            set
            {
                _Row_ID = value;
            }
            get
            {
                return _Row_ID;
            }
        }
        /// <summary>
        /// 年度标识
        /// </summary>
        public string YearFlag
        {
            set
            {
                _YearFlag = value;
            }
            get
            {
                return _YearFlag;
            }
        }
        /// <summary>
        /// 行标识
        /// </summary>
        public string RowGuid
        {
            set
            {
                _RowGuid = value;
            }
            get
            {
                return _RowGuid;
            }
        }
        /// <summary>
        /// 标段Guid
        /// </summary>
        public string BiaoDuanGuid
        {
            set
            {
                _BiaoDuanGuid = value;
            }
            get
            {
                return _BiaoDuanGuid;
            }
        }
        /// <summary>
        /// 书签名
        /// </summary>
        public string BookMarkName
        {
            set
            {
                _BookMarkName = value;
            }
            get
            {
                return _BookMarkName;
            }
        }
        /// <summary>
        /// 单位名称
        /// </summary>
        public string DanWeiName
        {
            set
            {
                _DanWeiName = value;
            }
            get
            {
                return _DanWeiName;
            }
        }
        /// <summary>
        /// 单位工程名称
        /// </summary>
        public string DanWeiGcName
        {
            set
            {
                _DanWeiGcName = value;
            }
            get
            {
                return _DanWeiGcName;
            }
        }
        /// <summary>
        /// 单位工程编码
        /// </summary>
        public string DanWeiGcNo
        {
            set
            {
                _DanWeiGcNo = value;
            }
            get
            {
                return _DanWeiGcNo;
            }
        }
        /// <summary>
        /// 参数显示序号
        /// </summary>
        public int CanShuNumber
        {
            set
            {
                _CanShuNumber = value;
            }
            get
            {
                return _CanShuNumber;
            }
        }
        /// <summary>
        /// 参数数据
        /// </summary>
        public string CanShuData
        {
            set
            {
                _CanShuData = value;
            }
            get
            {
                return _CanShuData;
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string BeiZhu
        {
            set
            {
                _BeiZhu = value;
            }
            get
            {
                return _BeiZhu;
            }
        }
        public string DanWeiGuid
        {
            set
            {
                _DanWeiGuid = value;
            }
            get
            {
                return _DanWeiGuid;
            }
        }
        public string CanShuNeedQB
        {
            set { _CanShuNeedQB = value; }
            get { return _CanShuNeedQB; }
        }
        public string CanShuName
        {
            set { _CanShuName = value; }
            get { return _CanShuName; }
        }
        #endregion Model
        /// <summary>
        /// Reads the matching rows and groups them by unit project code, then by parameter name.
        /// Example: rows (code A, name P1), (A, P2) and (B, P1) give map[A] holding P1 and P2, and
        /// map[B] holding P1. No matching rows give an empty outer dictionary. The using block
        /// disposes the reader even if a conversion throws partway.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_QdCSData>> GetItems(string BiaoDuanGuid, string DanWeiGuid)
        {
            Dictionary<string, Dictionary<string, PingBiao_TB_QdCSData>> map = new Dictionary<string, Dictionary<string, PingBiao_TB_QdCSData>>();

            Database db = qbBase.Db;
            string q = "";
            // Oracle's client marks parameters with a colon and the other providers here use an at
            // sign, so the provider factory's type name picks which text to run. Both texts select
            // the same columns with the same filter.
            if (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory")
            {
                q = "SELECT BookMarkName,DanWeiName,DanWeiGcName,DanWeiGcNo,CanShuNumber,CanShuData,BeiZhu,DanWeiGuid,CanShuName,CanShuNeedQB FROM PingBiao_TB_QdCSData WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid and CanShuNeedQB='1'";
                
            }
            else
            {
                q = "SELECT BookMarkName,DanWeiName,DanWeiGcName,DanWeiGcNo,CanShuNumber,CanShuData,BeiZhu,DanWeiGuid,CanShuName,CanShuNeedQB FROM PingBiao_TB_QdCSData WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid and CanShuNeedQB='1'";
            }


            DbCommand cmd = db.GetSqlStringCommand(q);
            // A timeout of zero lifts the ADO.NET command limit, so a slow query waits instead of
            // failing.
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(cmd, "DanWeiGuid", DbType.String, DanWeiGuid);
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // Grouping key for the outer dictionary. A NULL code becomes an empty string
                    // through DBNull.ToString, so all such rows share one group.
                    string dwgcno = reader["DanWeiGCNO"].ToString();

                    Dictionary<string, PingBiao_TB_QdCSData> value = null;
                    // The inner dictionary is created and registered before the row is parsed. So
                    // a code whose rows are all dropped by the catch below still appears, with an
                    // empty inner dictionary.
                    if (map.ContainsKey(dwgcno))
                    {
                        value = map[dwgcno];
                    }
                    else
                    {
                        value = new Dictionary<string, PingBiao_TB_QdCSData>();
                        map.Add(dwgcno, value);

                    }

                    PingBiao_TB_QdCSData obj = new PingBiao_TB_QdCSData(qbBase);
                    // BiaoDuanGuid comes from the argument, not from the row. Fields the query
                    // does not select, such as RowGuid, YearFlag, Row_ID and the operator name and
                    // date, stay at their defaults.
                    obj.BiaoDuanGuid = BiaoDuanGuid;
                    // Each column is copied only when it is not DBNull, so a NULL leaves the
                    // property null, or 0 for CanShuNumber.
                    if (!Convert.IsDBNull(reader["BookMarkName"]))
                    {
                        obj.BookMarkName = Convert.ToString(reader["BookMarkName"]);
                    }
                    if (!Convert.IsDBNull(reader["DanWeiName"]))
                    {
                        obj.DanWeiName = Convert.ToString(reader["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(reader["DanWeiGcName"]))
                    {
                        obj.DanWeiGcName = Convert.ToString(reader["DanWeiGcName"]);
                    }
                    if (!Convert.IsDBNull(reader["DanWeiGcNo"]))
                    {
                        obj.DanWeiGcNo = Convert.ToString(reader["DanWeiGcNo"]);
                    }
                    if (!Convert.IsDBNull(reader["CanShuNumber"]))
                    {
                        obj.CanShuNumber = Convert.ToInt32(reader["CanShuNumber"]);
                    }
                    if (!Convert.IsDBNull(reader["CanShuData"]))
                    {
                        obj.CanShuData = Convert.ToString(reader["CanShuData"]);
                    }
                    if (!Convert.IsDBNull(reader["BeiZhu"]))
                    {
                        obj.BeiZhu = Convert.ToString(reader["BeiZhu"]);
                    }
                    if (!Convert.IsDBNull(reader["DanWeiGuid"]))
                    {
                        obj.DanWeiGuid = Convert.ToString(reader["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(reader["CanShuName"]))
                    {
                        obj.CanShuName = Convert.ToString(reader["CanShuName"]);
                    }
                    if (!Convert.IsDBNull(reader["CanShuNeedQB"]))
                    {
                        obj.CanShuNeedQB = Convert.ToString(reader["CanShuNeedQB"]);
                    }

                    // Adding under CanShuName throws on a repeated name or a null one, and the
                    // empty catch drops that row. So within one code, the first row read for a
                    // name is the one kept.
                    try
                    {
                        value.Add(obj.CanShuName, obj);                    
                    }
                    catch
                    {
                    }
                }
            }
            return map;
        }      
    }
}
