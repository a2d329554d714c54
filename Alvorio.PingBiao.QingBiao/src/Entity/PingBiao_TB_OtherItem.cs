/*
 * Holds one row of the PingBiao_TB_OtherItem table as plain properties and reads such rows back
 * through the Database held by the QingBiaoBase given to the constructor. Both GetItems overloads
 * pick a SELECT by provider, run it with no timeout, and turn each row into a new instance that
 * shares the same QingBiaoBase. The two-argument overload groups the results by DanWeiGCNo and
 * then by OrderNum. The three-argument overload filters to one DanWeiGCNo and keys by OrderNum
 * alone. In both, a row whose OrderNum repeats within its dictionary, or is null, is dropped
 * without notice, and the calling instance is used only for its QingBiaoBase.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <summary>
    ///     PingBiao_TB_OtherItem实体
    /// </summary>
    [Serializable]
    public class PingBiao_TB_OtherItem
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
        ///     DanWeiGCNo
        /// </summary>
        private string _DanWeiGCNo;

        /// <summary>
        ///     DanWeiGCName
        /// </summary>
        private string _DanWeiGCName;

        /// <summary>
        ///     DanWeiGuid
        /// </summary>
        private string _DanWeiGuid;

        /// <summary>
        ///     DanWeiName
        /// </summary>
        private string _DanWeiName;

        /// <summary>
        ///     OtherItemType_MX
        /// </summary>
        private string _OtherItemType_MX;

        /// <summary>
        ///     DW
        /// </summary>
        private string _DW;

        /// <summary>
        ///     TotalPrice_OK
        /// </summary>
        private Decimal _TotalPrice_OK;

        /// <summary>
        ///     ISValidCheckTZ
        /// </summary>
        private string _ISValidCheckTZ;

        /// <summary>
        ///     ISBiaoDi
        /// </summary>
        private string _ISBiaoDi;

        /// <summary>
        ///     GCType
        /// </summary>
        private string _GCType;

        #endregion

        #region 属性

        /// <summary>
        /// Source of the Database that both GetItems overloads query; every instance they create is
        /// handed this same object, so items loaded from it can load further items from the same
        /// database.
        /// </summary>
        private QingBiaoBase qdbase;
        /// <summary>
        /// The only constructor, so every instance needs a QingBiaoBase; it is stored as given and
        /// not used until GetItems is called.
        /// </summary>
        public PingBiao_TB_OtherItem(QingBiaoBase qdbase)
        {
            this.qdbase = qdbase;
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
            // GetItems fills this from its own argument, not from a column, because neither SELECT
            // reads BiaoDuanGuid back.
            set { _BiaoDuanGuid = value; }
            get { return _BiaoDuanGuid; }
        }

        /// <summary>
        ///     OrderNum
        /// </summary>
        public string OrderNum
        {
            // GetItems stores each item under this value; if the column is null it stays null, and
            // the item is then dropped, since a Dictionary rejects a null key.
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
            // Stays at decimal zero when GetItems finds the column null or empty, so a zero here
            // may be a stored zero or a missing value; the same holds for TotalPrice_OK.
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
        ///     DanWeiGCNo
        /// </summary>
        public string DanWeiGCNo
        {
            // Holds the same column that the two-argument GetItems uses as its outer key, except
            // that a null column leaves this null while the key becomes an empty string.
            set { _DanWeiGCNo = value; }
            get { return _DanWeiGCNo; }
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
        ///     OtherItemType_MX
        /// </summary>
        public string OtherItemType_MX
        {
            set { _OtherItemType_MX = value; }
            get { return _OtherItemType_MX; }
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
        ///     TotalPrice_OK
        /// </summary>
        public Decimal TotalPrice_OK
        {
            set { _TotalPrice_OK = value; }
            get { return _TotalPrice_OK; }
        }

        /// <summary>
        ///     ISValidCheckTZ
        /// </summary>
        public string ISValidCheckTZ
        {
            set { _ISValidCheckTZ = value; }
            get { return _ISValidCheckTZ; }
        }

        /// <summary>
        ///     ISBiaoDi
        /// </summary>
        public string ISBiaoDi
        {
            set { _ISBiaoDi = value; }
            get { return _ISBiaoDi; }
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
        /// 根据标段标识其他取费项信息工程项
        /// </summary>
        public Dictionary<string,Dictionary<string, PingBiao_TB_OtherItem>> GetItems(string BiaoDuanGuid,string DanWeiGuid)
        {
            // Outer key is DanWeiGCNo, inner key is OrderNum; with no matching rows the method
            // returns this dictionary empty, never null.
            Dictionary<string, Dictionary<string, PingBiao_TB_OtherItem>> pagedHis = new Dictionary<string, Dictionary<string, PingBiao_TB_OtherItem>>();
            Database db = qdbase.Db;
            // Compares the provider factory's type name: Oracle's client takes ':' parameter
            // markers and every other provider gets '@', so both strings must keep the same column
            // list and filters when either is edited.
            string sql = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory"
              ? "SELECT OrderNum,OtherItemName,OtherItemType,TotalPrice,Remark,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,OtherItemType_MX,DW,TotalPrice_OK,ISValidCheckTZ,ISBiaoDi,GCType FROM PingBiao_TB_OtherItem WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid "
              : "SELECT OrderNum,OtherItemName,OtherItemType,TotalPrice,Remark,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,OtherItemType_MX,DW,TotalPrice_OK,ISValidCheckTZ,ISBiaoDi,GCType FROM PingBiao_TB_OtherItem WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid ";
            DbCommand cmd = db.GetSqlStringCommand(sql);
            // Zero lifts the command timeout, so a slow query blocks the caller instead of
            // failing.
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(cmd, "DanWeiGuid", DbType.String, DanWeiGuid);
            // The reader is disposed when the loop ends or throws, which releases the connection
            // it holds.
            using (IDataReader rdr = db.ExecuteReader(cmd))
            {
                while (rdr.Read())
                {
                    // DBNull.ToString() returns an empty string, so rows with a null DanWeiGCNo
                    // are grouped together under the key "".
                    string DanWeiGCNO = rdr["DanWeiGCNO"].ToString();
                    Dictionary<string, PingBiao_TB_OtherItem> otherItem = null;
                    // The group is created before the row is checked, so a DanWeiGCNo whose only
                    // rows are all dropped still appears in the result with an empty inner
                    // dictionary.
                    if (pagedHis.ContainsKey(DanWeiGCNO))
                    {
                        otherItem = pagedHis[DanWeiGCNO];
                    }
                    else
                    {
                        otherItem = new Dictionary<string, PingBiao_TB_OtherItem>();
                        pagedHis.Add(DanWeiGCNO, otherItem);
                    }
                    // A new instance per row; it gets the same qdbase, and its OrderNum later
                    // becomes its key in the group.
                    PingBiao_TB_OtherItem tmpOtherItem = new PingBiao_TB_OtherItem(qdbase);
                    tmpOtherItem.BiaoDuanGuid = BiaoDuanGuid;
                    // Each string column is copied only when not DBNull, so a null column leaves
                    // the matching property null rather than an empty string.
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
                    // Decimal columns go through ComFunction.IsNotDBNullOrEmpty instead of
                    // Convert.IsDBNull before Convert.ToDecimal; when the check fails the property
                    // keeps its default of zero.
                    if (ComFunction.IsNotDBNullOrEmpty(rdr["TotalPrice"]))
                    {
                        tmpOtherItem.TotalPrice = Convert.ToDecimal(rdr["TotalPrice"]);
                    }
                    if (!Convert.IsDBNull(rdr["Remark"]))
                    {
                        tmpOtherItem.Remark = Convert.ToString(rdr["Remark"]);
                    }
                    if (!Convert.IsDBNull(rdr["DanWeiGCNo"]))
                    {
                        tmpOtherItem.DanWeiGCNo = Convert.ToString(rdr["DanWeiGCNo"]);
                    }
                    if (!Convert.IsDBNull(rdr["DanWeiGCName"]))
                    {
                        tmpOtherItem.DanWeiGCName = Convert.ToString(rdr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(rdr["OtherItemType_MX"]))
                    {
                        tmpOtherItem.OtherItemType_MX = Convert.ToString(rdr["OtherItemType_MX"]);
                    }
                    if (!Convert.IsDBNull(rdr["DW"]))
                    {
                        tmpOtherItem.DW = Convert.ToString(rdr["DW"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(rdr["TotalPrice_OK"]))
                    {
                        tmpOtherItem.TotalPrice_OK = Convert.ToDecimal(rdr["TotalPrice_OK"]);
                    }
                    if (!Convert.IsDBNull(rdr["ISValidCheckTZ"]))
                    {
                        tmpOtherItem.ISValidCheckTZ = Convert.ToString(rdr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(rdr["ISBiaoDi"]))
                    {
                        tmpOtherItem.ISBiaoDi = Convert.ToString(rdr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(rdr["GCType"]))
                    {
                        tmpOtherItem.GCType = Convert.ToString(rdr["GCType"]);
                    }
                    // Add throws on an OrderNum already in this group or on a null OrderNum; the
                    // empty catch drops that row, so the first row read with a given OrderNum
                    // wins. Example: two rows with DanWeiGCNo "01" and OrderNum "3" leave only the
                    // first one in the "01" group.
                    try
                    {
                        otherItem.Add(tmpOtherItem.OrderNum, tmpOtherItem);
                    }
                    catch
                    {
                    }
                }
            }
            // Order of groups and of items follows the order of insertion as the reader returned
            // rows, since the query has no ORDER BY.
            return pagedHis;
        }

        /// <summary>
        /// 获取指定标段分标下单位工程下的其他取费项信息
        /// </summary>
        public Dictionary<string,PingBiao_TB_OtherItem> GetItems(string BiaoDuanGuid,string DanWeiGCNO,string DanWeiGuid)
        {
            // Flat result keyed by OrderNum, for a single DanWeiGCNo; empty when nothing matches.
            Dictionary<string, PingBiao_TB_OtherItem> pagedHis = new Dictionary<string, PingBiao_TB_OtherItem>();
            Database db = qdbase.Db;
            // Same column list and provider split as the two-argument overload, with DanWeiGCNO
            // added as a third filter.
            string sql = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory"
              ? "SELECT OrderNum,OtherItemName,OtherItemType,TotalPrice,Remark,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,OtherItemType_MX,DW,TotalPrice_OK,ISValidCheckTZ,ISBiaoDi,GCType FROM PingBiao_TB_OtherItem WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid AND DanWeiGCNO=@DanWeiGCNO"
              : "SELECT OrderNum,OtherItemName,OtherItemType,TotalPrice,Remark,DanWeiGCNo,DanWeiGCName,DanWeiGuid,DanWeiName,OtherItemType_MX,DW,TotalPrice_OK,ISValidCheckTZ,ISBiaoDi,GCType FROM PingBiao_TB_OtherItem WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid AND DanWeiGCNO=:DanWeiGCNO";
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = 0;
            // Parameter names match the markers in the SQL without their prefix; the order of the
            // calls differs from the order in the WHERE clause.
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(cmd, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            db.AddInParameter(cmd, "DanWeiGuid", DbType.String, DanWeiGuid);
            using (IDataReader rdr = db.ExecuteReader(cmd))
            {
                while (rdr.Read())
                {
                    // Mapping is the same as in the two-argument overload, so a change to one
                    // column's handling has to be made in both places.
                    PingBiao_TB_OtherItem tmpOtherItem = new PingBiao_TB_OtherItem(qdbase);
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
                    if (ComFunction.IsNotDBNullOrEmpty(rdr["TotalPrice"]))
                    {
                        tmpOtherItem.TotalPrice = Convert.ToDecimal(rdr["TotalPrice"]);
                    }
                    if (!Convert.IsDBNull(rdr["Remark"]))
                    {
                        tmpOtherItem.Remark = Convert.ToString(rdr["Remark"]);
                    }
                    if (!Convert.IsDBNull(rdr["DanWeiGCNo"]))
                    {
                        tmpOtherItem.DanWeiGCNo = Convert.ToString(rdr["DanWeiGCNo"]);
                    }
                    if (!Convert.IsDBNull(rdr["DanWeiGCName"]))
                    {
                        tmpOtherItem.DanWeiGCName = Convert.ToString(rdr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(rdr["OtherItemType_MX"]))
                    {
                        tmpOtherItem.OtherItemType_MX = Convert.ToString(rdr["OtherItemType_MX"]);
                    }
                    if (!Convert.IsDBNull(rdr["DW"]))
                    {
                        tmpOtherItem.DW = Convert.ToString(rdr["DW"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(rdr["TotalPrice_OK"]))
                    {
                        tmpOtherItem.TotalPrice_OK = Convert.ToDecimal(rdr["TotalPrice_OK"]);
                    }
                    if (!Convert.IsDBNull(rdr["ISValidCheckTZ"]))
                    {
                        tmpOtherItem.ISValidCheckTZ = Convert.ToString(rdr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(rdr["ISBiaoDi"]))
                    {
                        tmpOtherItem.ISBiaoDi = Convert.ToString(rdr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(rdr["GCType"]))
                    {
                        tmpOtherItem.GCType = Convert.ToString(rdr["GCType"]);
                    }
                    // Same rule as the grouped overload: a repeated or null OrderNum is dropped
                    // without notice and the first row keeps the key.
                    try
                    {
                        pagedHis.Add(tmpOtherItem.OrderNum, tmpOtherItem);
                    }
                    catch
                    {
                    }
                }
            }
            // Returned directly; rows with no OrderNum are not in it, so its Count can be lower
            // than the number of rows the query matched.
            return pagedHis;
        }
        #endregion
    }
}
