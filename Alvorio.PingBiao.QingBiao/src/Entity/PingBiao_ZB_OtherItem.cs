/*
 * Holds one row of the PingBiao_ZB_OtherItem table and reads such rows back through the Database
 * of the QingBiaoBase given to the constructor. GetItems(BiaoDuanGuid) groups every row of a
 * BiaoDuanGuid by DANWEIGCNO and then by OrderNum, while GetItems(BiaoDuanGuid, DANWEIGCNO)
 * returns one group keyed by OrderNum. Unlike the silent skip used elsewhere, a repeated OrderNum
 * is recorded: the item already stored under that key gets Isduplicate set to true, and the later
 * row is not stored. The two overloads read rows differently, one through an open data reader and
 * the other through a DataView that is filled before the loop starts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <summary>
    ///     PingBiao_ZB_OtherItem实体
    /// </summary>
    [Serializable]
    public class PingBiao_ZB_OtherItem
    {
        #region 私有变量
        /// <summary>
        ///     BelongXiaQuCode
        /// </summary>
        private string _BelongXiaQuCode;

        /// <summary>
        ///     OperateUserName
        /// </summary>
        private string _OperateUserName;

        /// <summary>
        ///     OperateDate
        /// </summary>
        private DateTime _OperateDate;

        /// <summary>
        ///     Row_ID
        /// </summary>
        private Int32 _Row_ID;

        /// <summary>
        ///     YearFlag
        /// </summary>
        private string _YearFlag;

        /// <summary>
        ///     RowGuid
        /// </summary>
        private string _RowGuid;

        /// <summary>
        ///     BiaoDuanGuid
        /// </summary>
        private string _BiaoDuanGuid;

        /// <summary>
        ///     OrderNum
        /// </summary>
        private string _OrderNum;

        /// <summary>
        ///     OtherItemName
        /// </summary>
        private string _OtherItemName;

        /// <summary>
        ///     OtherItemType
        /// </summary>
        private string _OtherItemType;

        /// <summary>
        ///     TotalPrice
        /// </summary>
        private Decimal _TotalPrice;

        /// <summary>
        ///     Remark
        /// </summary>
        private string _Remark;

        /// <summary>
        ///     DW
        /// </summary>
        private string _DW;

        /// <summary>
        ///     DanWeiGuid
        /// </summary>
        private string _DanWeiGuid;

        /// <summary>
        ///     DanWeiName
        /// </summary>
        private string _DanWeiName;

        /// <summary>
        ///     GCType
        /// </summary>
        private string _GCType;

        /// <summary>
        ///     DANWEIGCNO
        /// </summary>
        private string _DANWEIGCNO;

        /// <summary>
        ///     DanWeiGCName
        /// </summary>
        private string _DanWeiGCName;

        /// <summary>
        /// False by default; set only in the catch blocks of GetItems, when a later row reuses this
        /// item's OrderNum within the same dictionary.
        /// </summary>
        private bool _isduplicate;

        /// <summary>
        /// Database holder passed on to every item that GetItems creates, so each loaded item can
        /// itself run GetItems against the same database.
        /// </summary>
        private QingBiaoBase qbBase;
        #endregion

        #region 属性
        /// <summary>
        /// True means at least one other row with the same OrderNum existed in the dictionary this
        /// item was stored in; only the first such row is stored, so this flag is the only trace of
        /// the others.
        /// </summary>
        public bool Isduplicate
        {
            get { return _isduplicate; }
            set { _isduplicate = value; }
        }
        /// <summary>
        /// The only constructor, so an instance always carries a QingBiaoBase; nothing is read from
        /// the database here.
        /// </summary>
        public PingBiao_ZB_OtherItem(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }

        /// <summary>
        ///     BelongXiaQuCode
        /// </summary>
        public string BelongXiaQuCode
        {
            set { _BelongXiaQuCode = value; }
            get { return _BelongXiaQuCode; }
        }

        /// <summary>
        ///     OperateUserName
        /// </summary>
        public string OperateUserName
        {
            set { _OperateUserName = value; }
            get { return _OperateUserName; }
        }

        /// <summary>
        ///     OperateDate
        /// </summary>
        public DateTime OperateDate
        {
            set { _OperateDate = value; }
            get { return _OperateDate; }
        }

        /// <summary>
        ///     Row_ID
        /// </summary>
        public Int32 Row_ID
        {
            set { _Row_ID = value; }
            get { return _Row_ID; }
        }

        /// <summary>
        ///     YearFlag
        /// </summary>
        public string YearFlag
        {
            set { _YearFlag = value; }
            get { return _YearFlag; }
        }

        /// <summary>
        ///     RowGuid
        /// </summary>
        public string RowGuid
        {
            set { _RowGuid = value; }
            get { return _RowGuid; }
        }

        /// <summary>
        ///     BiaoDuanGuid
        /// </summary>
        public string BiaoDuanGuid
        {
            set { _BiaoDuanGuid = value; }
            get { return _BiaoDuanGuid; }
        }

        /// <summary>
        ///     OrderNum
        /// </summary>
        public string OrderNum
        {
            set { _OrderNum = value; }
            get { return _OrderNum; }
        }

        /// <summary>
        ///     OtherItemName
        /// </summary>
        public string OtherItemName
        {
            set { _OtherItemName = value; }
            get { return _OtherItemName; }
        }

        /// <summary>
        ///     OtherItemType
        /// </summary>
        public string OtherItemType
        {
            set { _OtherItemType = value; }
            get { return _OtherItemType; }
        }

        /// <summary>
        ///     TotalPrice
        /// </summary>
        public Decimal TotalPrice
        {
            // Left at decimal zero when the column is null or empty, so zero cannot be told apart
            // from a missing price.
            set { _TotalPrice = value; }
            get { return _TotalPrice; }
        }

        /// <summary>
        ///     Remark
        /// </summary>
        public string Remark
        {
            set { _Remark = value; }
            get { return _Remark; }
        }

        /// <summary>
        ///     DANWEIGCNO
        /// </summary>
        public string DANWEIGCNO
        {
            // The two-argument GetItems groups on this column, keying a null value as an empty
            // string.
            set { _DANWEIGCNO = value; }
            get { return _DANWEIGCNO; }
        }

        /// <summary>
        ///     DanWeiGCName
        /// </summary>
        public string DanWeiGCName
        {
            set { _DanWeiGCName = value; }
            get { return _DanWeiGCName; }
        }

        /// <summary>
        ///     DW
        /// </summary>
        public string DW
        {
            set { _DW = value; }
            get { return _DW; }
        }

        /// <summary>
        ///     DanWeiGuid
        /// </summary>
        public string DanWeiGuid
        {
            set { _DanWeiGuid = value; }
            get { return _DanWeiGuid; }
        }

        /// <summary>
        ///     DanWeiName
        /// </summary>
        public string DanWeiName
        {
            set { _DanWeiName = value; }
            get { return _DanWeiName; }
        }

        /// <summary>
        ///     GCType
        /// </summary>
        public string GCType
        {
            set { _GCType = value; }
            get { return _GCType; }
        }

        #endregion

        #region 扩展方法
        /// <summary>
        /// 根据标段标识获取招标人其他取费工程项
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_OtherItem>> GetItems(string BiaoDuanGuid)
        {
            // Outer key is DANWEIGCNO, inner key is OrderNum; empty, not null, when the
            // BiaoDuanGuid has no rows.
            Dictionary<string, Dictionary<string, PingBiao_ZB_OtherItem>> pagedHis = new Dictionary<string, Dictionary<string, PingBiao_ZB_OtherItem>>();
            Database db = qbBase.Db;
            string sql = "";
            // The branch compares the factory's type name; the OleDb branch and the fallback build
            // identical '@' SQL, and only Oracle's client gets ':' markers.
            if (db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory")
            {
                sql = "SELECT OrderNum,OtherItemName,OtherItemType,TotalPrice,Remark,DANWEIGCNO,DanWeiGCName,DW,DanWeiGuid,DanWeiName,GCType FROM PingBiao_ZB_OtherItem WHERE  BiaoDuanGuid=:BiaoDuanGuid";
            }
            else if (db.DbProviderFactory.ToString() == "System.Data.OleDb.OleDbFactory")
            {
                sql = "SELECT OrderNum,OtherItemName,OtherItemType,TotalPrice,Remark,DANWEIGCNO,DanWeiGCName,DW,DanWeiGuid,DanWeiName,GCType FROM PingBiao_ZB_OtherItem WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }
            else
            {
                sql = "SELECT OrderNum,OtherItemName,OtherItemType,TotalPrice,Remark,DANWEIGCNO,DanWeiGCName,DW,DanWeiGuid,DanWeiName,GCType FROM PingBiao_ZB_OtherItem WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }
            DbCommand cmd = db.GetSqlStringCommand(sql);
            // Zero lifts the command timeout, so the call waits as long as the query runs.
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            using (IDataReader rdr = db.ExecuteReader(cmd))
            {
                while (rdr.Read())
                {
                    // A null DANWEIGCNO gives an empty-string key, since DBNull.ToString() returns
                    // an empty string.
                    string DanWeiGCNO = rdr["DANWEIGCNO"].ToString();
                    Dictionary<string, PingBiao_ZB_OtherItem> otherItem = null;
                    if (pagedHis.ContainsKey(DanWeiGCNO))
                    {
                        otherItem = pagedHis[DanWeiGCNO];
                    }
                    else
                    {
                        otherItem = new Dictionary<string, PingBiao_ZB_OtherItem>();
                        pagedHis.Add(DanWeiGCNO, otherItem);
                    }
                    // Each row becomes a new instance with Isduplicate false, sharing qbBase with
                    // the caller.
                    PingBiao_ZB_OtherItem tmpOtherItem = new PingBiao_ZB_OtherItem(qbBase);
                    tmpOtherItem.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(rdr["OrderNum"]))
                    {
                        tmpOtherItem.OrderNum = Convert.ToString(rdr["OrderNum"]);
                    }
                    if (!Convert.IsDBNull(rdr["OtherItemName"]))
                    {
                        tmpOtherItem.OtherItemName = Convert.ToString(rdr["OtherItemName"]);
                    }
                    if (!Convert.IsDBNull(rdr["OtherItemType"]))
                    {
                        tmpOtherItem.OtherItemType = Convert.ToString(rdr["OtherItemType"]);
                    }
                    // Decimal columns use ComFunction.IsNotDBNullOrEmpty before Convert.ToDecimal;
                    // a failed check leaves the value at zero.
                    if (ComFunction.IsNotDBNullOrEmpty(rdr["TotalPrice"]))
                    {
                        tmpOtherItem.TotalPrice = Convert.ToDecimal(rdr["TotalPrice"]);
                    }
                    if (!Convert.IsDBNull(rdr["Remark"]))
                    {
                        tmpOtherItem.Remark = Convert.ToString(rdr["Remark"]);
                    }
                    if (!Convert.IsDBNull(rdr["DANWEIGCNO"]))
                    {
                        tmpOtherItem.DANWEIGCNO = Convert.ToString(rdr["DANWEIGCNO"]);
                    }
                    if (!Convert.IsDBNull(rdr["DanWeiGCName"]))
                    {
                        tmpOtherItem.DanWeiGCName = Convert.ToString(rdr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(rdr["DW"]))
                    {
                        tmpOtherItem.DW = Convert.ToString(rdr["DW"]);
                    }
                    // DanWeiGuid and DanWeiName are copied from the row, so items in one group can
                    // carry different DanWeiGuid values, since the query does not filter on them.
                    if (!Convert.IsDBNull(rdr["DanWeiGuid"]))
                    {
                        tmpOtherItem.DanWeiGuid = Convert.ToString(rdr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(rdr["DanWeiName"]))
                    {
                        tmpOtherItem.DanWeiName = Convert.ToString(rdr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(rdr["GCType"]))
                    {
                        tmpOtherItem.GCType = Convert.ToString(rdr["GCType"]);
                    }
                    // Add throws when OrderNum already exists in this DANWEIGCNO group; the catch
                    // then marks the duplicate instead of replacing the stored item.
                    try
                    {
                        otherItem.Add(tmpOtherItem.OrderNum, tmpOtherItem);
                    }
                    catch
                    {
                        // Flags the item already stored, which is the one callers see; e.g. three
                        // rows with OrderNum "2" in group "01" leave one stored item with
                        // Isduplicate true. A null OrderNum makes this indexer throw as well, so
                        // that exception leaves the method.
                        otherItem[tmpOtherItem.OrderNum].Isduplicate = true;
                        // The new item is not stored anywhere, so this flag is not visible in the
                        // returned result.
                        tmpOtherItem.Isduplicate = true;
                    }
                }
            }
            return pagedHis;
        }

        /// <summary>
        /// 根据标段标识和单位工程编号获取招标人其他取费工程项
        /// </summary>
        public Dictionary<string, PingBiao_ZB_OtherItem> GetItems(string BiaoDuanGuid,string DANWEIGCNO)
        {
            // Flat result for one DANWEIGCNO, keyed by OrderNum; empty when nothing matches.
            Dictionary<string, PingBiao_ZB_OtherItem> pagedHis = new Dictionary<string, PingBiao_ZB_OtherItem>();
            Database db = qbBase.Db;
            string sql = "";
            if (db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory")
            {
                sql = "SELECT OrderNum,OtherItemName,OtherItemType,TotalPrice,Remark,DANWEIGCNO,DanWeiGCName,DW,DanWeiGuid,DanWeiName,GCType FROM PingBiao_ZB_OtherItem WHERE  BiaoDuanGuid=:BiaoDuanGuid and DANWEIGCNO=:DANWEIGCNO";
            }
            else if (db.DbProviderFactory.ToString() == "System.Data.OleDb.OleDbFactory")
            {
                sql = "SELECT OrderNum,OtherItemName,OtherItemType,TotalPrice,Remark,DANWEIGCNO,DanWeiGCName,DW,DanWeiGuid,DanWeiName,GCType FROM PingBiao_ZB_OtherItem WHERE  BiaoDuanGuid=@BiaoDuanGuid and DANWEIGCNO=@DANWEIGCNO";
            }
            else
            {
                sql = "SELECT OrderNum,OtherItemName,OtherItemType,TotalPrice,Remark,DANWEIGCNO,DanWeiGCName,DW,DanWeiGuid,DanWeiName,GCType FROM PingBiao_ZB_OtherItem WHERE  BiaoDuanGuid=@BiaoDuanGuid and DANWEIGCNO=@DANWEIGCNO";
            }
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(cmd, "DANWEIGCNO", DbType.String, DANWEIGCNO);
            // All matching rows are loaded into memory before the loop runs, so no reader stays
            // open while items are built.
            DataView dv=db.ExecuteDataView(cmd);
            // Iterates the underlying table's rows rather than the view, so the rows come in the
            // order the query returned them.
            foreach (DataRow item in dv.Table.Rows)
            {
                PingBiao_ZB_OtherItem  tmpOtherItem = new PingBiao_ZB_OtherItem(qbBase);
                tmpOtherItem.BiaoDuanGuid = BiaoDuanGuid;
                if (!Convert.IsDBNull(item["OrderNum"]))
                {
                    tmpOtherItem.OrderNum = Convert.ToString(item["OrderNum"]);
                }
                if (!Convert.IsDBNull(item["OtherItemName"]))
                {
                    tmpOtherItem.OtherItemName = Convert.ToString(item["OtherItemName"]);
                }
                if (!Convert.IsDBNull(item["OtherItemType"]))
                {
                    tmpOtherItem.OtherItemType = Convert.ToString(item["OtherItemType"]);
                }
                if (ComFunction.IsNotDBNullOrEmpty(item["TotalPrice"]))
                {
                    tmpOtherItem.TotalPrice = Convert.ToDecimal(item["TotalPrice"]);
                }
                if (!Convert.IsDBNull(item["Remark"]))
                {
                    tmpOtherItem.Remark = Convert.ToString(item["Remark"]);
                }
                if (!Convert.IsDBNull(item["DANWEIGCNO"]))
                {
                    tmpOtherItem.DANWEIGCNO = Convert.ToString(item["DANWEIGCNO"]);
                }
                if (!Convert.IsDBNull(item["DanWeiGCName"]))
                {
                    tmpOtherItem.DanWeiGCName = Convert.ToString(item["DanWeiGCName"]);
                }
                if (!Convert.IsDBNull(item["DW"]))
                {
                    tmpOtherItem.DW = Convert.ToString(item["DW"]);
                }
                if (!Convert.IsDBNull(item["DanWeiGuid"]))
                {
                    tmpOtherItem.DanWeiGuid = Convert.ToString(item["DanWeiGuid"]);
                }
                if (!Convert.IsDBNull(item["DanWeiName"]))
                {
                    tmpOtherItem.DanWeiName = Convert.ToString(item["DanWeiName"]);
                }
                if (!Convert.IsDBNull(item["GCType"]))
                {
                    tmpOtherItem.GCType = Convert.ToString(item["GCType"]);
                }
                // Same duplicate rule as the grouped overload: the first row keeps the key and is
                // flagged when another row with the same OrderNum follows.
                try
                {
                    pagedHis.Add(tmpOtherItem.OrderNum, tmpOtherItem);
                }
                catch
                {
                    // Reached on a repeated OrderNum; with a null OrderNum this indexer throws
                    // too, and that exception escapes the method.
                    pagedHis[tmpOtherItem.OrderNum].Isduplicate = true;
                    tmpOtherItem.Isduplicate = true;
                }
            }
            // Each OrderNum appears at most once, so the Count can be lower than the number of
            // rows loaded.
            return pagedHis;
        }
        #endregion
    }
}
