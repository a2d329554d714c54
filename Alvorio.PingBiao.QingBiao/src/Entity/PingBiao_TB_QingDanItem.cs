/*
 * Loads bill-of-quantities line items (PingBiao_TB_QingDanItem rows) for a BiaoDuanGuid and
 * DanWeiGuid from the database that a QingBiaoBase supplies, and flags repeated QingDanNO values
 * while indexing them. An instance acts both as a data row and as the loader: the constructor
 * stores the QingBiaoBase whose Db each GetItems call queries, and every item it builds receives
 * that same QingBiaoBase. The two-argument GetItems groups rows by DanWeiGCNO into nested
 * dictionaries, while the three-argument one returns a single DanWeiGCNO's rows keyed by
 * QingDanNO. Rows whose QingDanNO collides are marked Isduplicate and collected in the loader's
 * col list, which GetRepeatQD hands out and which grows across calls.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Data.Common;
namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <summary>
    /// PingBiao_TB_QingDanItem:实体类
    /// </summary>
    [Serializable]
    public class PingBiao_TB_QingDanItem
    {
        /// <summary>
        /// True when another row loaded into the same dictionary had the same non-null QingDanNO;
        /// the GetItems catch blocks set it on both the row kept in the dictionary and the rejected
        /// one. It defaults to false through _isduplicate.
        /// </summary>
        public bool Isduplicate
        {
            set { _isduplicate = value; }
            get { return _isduplicate; }
        }
        /// <summary>
        /// Backing fields for the column properties below. OperateUserName, OperateDate, Row_ID,
        /// YearFlag and RowGuid are not filled by either GetItems here, so on loaded items they
        /// keep null, DateTime.MinValue or 0.
        /// </summary>
        private string _BelongXiaQuCode;
        private string _OperateUserName;
        private DateTime _OperateDate;
        private int _Row_ID;
        private string _YearFlag;
        private string _RowGuid;
        private string _BiaoDuanGuid;
        private string _QingDanNO;
        private string _QingDanName;
        private int _QingDanType;
        private string _XiangMuTZ;
        private string _Unit;
        /// <summary>
        /// Decimal amounts stay 0 when the loaders skip the column, so on a loaded item a stored 0
        /// cannot be told apart from a column that ComFunction.IsNotDBNullOrEmpty rejected.
        /// </summary>
        private decimal _Quantity;
        private decimal _ZongHeUnitPrice;
        private decimal _LaborUnitPrice;
        private decimal _MaterialUnitPrice;
        private decimal _MachineUnitPrice;
        private decimal _OverheadUnitPrice;
        private decimal _Profit;
        private decimal _RiskUnitPrice;
        private decimal _ZongHeTotalPrice;
        private string _Remark;
        private string _DanWeiGCNO;
        private string _DanWeiGCName;
        private string _DanWeiGuid;
        private string _DanWeiName;
        private string _Gcnr;
        private string _Jsgz;
        private decimal _Zcf;
        private decimal _Fcf;
        private decimal _Zgr;
        private string _Xh;
        private decimal _Zgj;
        private Boolean _isduplicate = false;
        /// <summary>
        /// Rows rejected as duplicates by either GetItems on this instance. Nothing here clears it,
        /// so a second call appends to the rows of the first; items created by the loaders each get
        /// their own empty list that stays empty.
        /// </summary>
        private Collection<PingBiao_TB_QingDanItem> col = new Collection<PingBiao_TB_QingDanItem>();
        /// <summary>
        /// Stores the QingBiaoBase whose Db property both GetItems overloads query; it is not
        /// checked here, so a null value only fails on the first GetItems call, with a
        /// NullReferenceException.
        /// </summary>
        public PingBiao_TB_QingDanItem(QingBiaoBase qdbase)
        {
            this.qdbase = qdbase;
        }
        private QingBiaoBase qdbase;
        public String BelongXiaQuCode
        {
            set { this._BelongXiaQuCode = value; }
            get { return _BelongXiaQuCode; }
        }
        public String OperateUserName
        {
            set { this._OperateUserName = value; }
            get { return _OperateUserName; }
        }
        public DateTime OperateDate
        {
            set { this._OperateDate = value; }
            get { return _OperateDate; }
        }
        public int Row_ID
        {
            set { this._Row_ID = value; }
            get { return _Row_ID; }
        }
        public String YearFlag
        {
            set { this._YearFlag = value; }
            get { return _YearFlag; }
        }
        public String RowGuid
        {
            set { this._RowGuid = value; }
            get { return _RowGuid; }
        }
        public String BiaoDuanGuid
        {
            set { this._BiaoDuanGuid = value; }
            get { return _BiaoDuanGuid; }
        }
        public String QingDanNO
        {
            set { this._QingDanNO = value; }
            get { return _QingDanNO; }
        }
        public String QingDanName
        {
            set { this._QingDanName = value; }
            get { return _QingDanName; }
        }
        public int QingDanType
        {
            set { this._QingDanType = value; }
            get { return _QingDanType; }
        }
        public String XiangMuTZ
        {
            set { this._XiangMuTZ = value; }
            get { return _XiangMuTZ; }
        }
        public String Unit
        {
            set { this._Unit = value; }
            get { return _Unit; }
        }
        public decimal Quantity
        {
            set { this._Quantity = value; }
            get { return _Quantity; }
        }
        public decimal ZongHeUnitPrice
        {
            set { this._ZongHeUnitPrice = value; }
            get { return _ZongHeUnitPrice; }
        }
        public decimal LaborUnitPrice
        {
            set { this._LaborUnitPrice = value; }
            get { return _LaborUnitPrice; }
        }
        public decimal MaterialUnitPrice
        {
            set { this._MaterialUnitPrice = value; }
            get { return _MaterialUnitPrice; }
        }
        public decimal MachineUnitPrice
        {
            set { this._MachineUnitPrice = value; }
            get { return _MachineUnitPrice; }
        }
        public decimal OverheadUnitPrice
        {
            set { this._OverheadUnitPrice = value; }
            get { return _OverheadUnitPrice; }
        }
        public decimal Profit
        {
            set { this._Profit = value; }
            get { return _Profit; }
        }
        public decimal RiskUnitPrice
        {
            set { this._RiskUnitPrice = value; }
            get { return _RiskUnitPrice; }
        }
        public decimal ZongHeTotalPrice
        {
            set { this._ZongHeTotalPrice = value; }
            get { return _ZongHeTotalPrice; }
        }
        public String Remark
        {
            set { this._Remark = value; }
            get { return _Remark; }
        }
        public String DanWeiGCNO
        {
            set { this._DanWeiGCNO = value; }
            get { return _DanWeiGCNO; }
        }
        public String DanWeiGCName
        {
            set { this._DanWeiGCName = value; }
            get { return _DanWeiGCName; }
        }
        public String DanWeiGuid
        {
            set { this._DanWeiGuid = value; }
            get { return _DanWeiGuid; }
        }
        public String DanWeiName
        {
            set { this._DanWeiName = value; }
            get { return _DanWeiName; }
        }
        public String Gcnr
        {
            set { this._Gcnr = value; }
            get { return _Gcnr; }
        }
        public String Jsgz
        {
            set { this._Jsgz = value; }
            get { return _Jsgz; }
        }
        public decimal Zcf
        {
            set { this._Zcf = value; }
            get { return _Zcf; }
        }
        public decimal Fcf
        {
            set { this._Fcf = value; }
            get { return _Fcf; }
        }
        public decimal Zgr
        {
            set { this._Zgr = value; }
            get { return _Zgr; }
        }
        public String Xh
        {
            set { this._Xh = value; }
            get { return _Xh; }
        }
        public decimal Zgj
        {
            set { this._Zgj = value; }
            get { return _Zgj; }
        }
        /// <summary>
        /// 获得重复的数据
        /// </summary>
        public Collection<PingBiao_TB_QingDanItem> GetRepeatQD()
        {
            // Returns the live list rather than a copy, so the caller sees rows added by later
            // GetItems calls and its own changes affect this loader.
            return col;
        }

        /// <summary>
        /// 根据标段、单位获得按单位工程分组的清单项
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_QingDanItem>> GetItems(string BiaoDuanGuid, string DanWeiGuid)
        {

            // Outer keys are DanWeiGCNO values; each inner dictionary maps QingDanNO to the first
            // row that carried it.
            Dictionary<string, Dictionary<string, PingBiao_TB_QingDanItem>> dic = new Dictionary<string, Dictionary<string, PingBiao_TB_QingDanItem>>();
            Database exdb = qdbase.Db;
            // Picks the parameter marker by provider: when the factory's type name is the
            // OracleClient factory the ':' form is used, and for any other provider, e.g. SQL
            // Server, the '@' form. Only BiaoDuanGuid and DanWeiGuid from the arguments filter the
            // rows; no ORDER BY is given, so which duplicate row arrives first depends on the
            // database.
            string strSql = exdb.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ?
                "SELECT QingDanNO,QingDanName,QingDanType,XiangMuTZ,Unit,Quantity,ZongHeUnitPrice,LaborUnitPrice,MaterialUnitPrice,MachineUnitPrice,OverheadUnitPrice,Profit,RiskUnitPrice,ZongHeTotalPrice,Remark,DanWeiGCNO,DanWeiGCName,DanWeiName,Gcnr,Jsgz,Zcf,Fcf,Zgr,Xh,Zgj FROM PingBiao_TB_QingDanItem WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid " :
                "SELECT QingDanNO,QingDanName,QingDanType,XiangMuTZ,Unit,Quantity,ZongHeUnitPrice,LaborUnitPrice,MaterialUnitPrice,MachineUnitPrice,OverheadUnitPrice,Profit,RiskUnitPrice,ZongHeTotalPrice,Remark,DanWeiGCNO,DanWeiGCName,DanWeiName,Gcnr,Jsgz,Zcf,Fcf,Zgr,Xh,Zgj FROM PingBiao_TB_QingDanItem WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dbCommand = exdb.GetSqlStringCommand(strSql);
            // A timeout of 0 makes the command wait without a time limit, so a large result is not
            // cut off, but a blocked query also never times out.
            dbCommand.CommandTimeout = 0;
            // The same bare parameter names serve both SQL dialects; only the marker in the text
            // above differs.
            exdb.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            exdb.AddInParameter(dbCommand, "DanWeiGuid", DbType.String, DanWeiGuid);
            // The using block disposes the reader even when a conversion below throws and ends the
            // load early.
            using (IDataReader dr = exdb.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    #region

                    // DBNull.ToString() yields an empty string, so rows without a DanWeiGCNO are
                    // grouped under the key "" instead of failing.
                    string DanWeiGCNO = dr["DanWeiGCNO"].ToString();
                    Dictionary<string, PingBiao_TB_QingDanItem> dic2 = null;
                    // Gets or creates the inner dictionary for this DanWeiGCNO. For example, rows
                    // (A,001), (A,002) and (B,001) give {A:{001,002}, B:{001}}.
                    if (dic.ContainsKey(DanWeiGCNO))
                    {
                        dic2 = dic[DanWeiGCNO];
                    }
                    else
                    {
                        dic2 = new Dictionary<string, PingBiao_TB_QingDanItem>();
                        dic.Add(DanWeiGCNO, dic2);
                    }


                    // Each row becomes a new item sharing this loader's qdbase; duplicates are
                    // recorded in the loader's col, not in the new item's own list.
                    PingBiao_TB_QingDanItem model = new PingBiao_TB_QingDanItem(qdbase);
                    // BiaoDuanGuid and DanWeiGuid are not in the select list, so they are copied
                    // from the arguments instead of the row.
                    model.BiaoDuanGuid = BiaoDuanGuid;
                    // Text columns are only assigned when not DBNull, so a DBNull column leaves
                    // the property null.
                    if (!Convert.IsDBNull(dr["QingDanNO"]))
                    {
                        model.QingDanNO = Convert.ToString(dr["QingDanNO"]);
                    }
                    if (!Convert.IsDBNull(dr["QingDanName"]))
                    {
                        model.QingDanName = Convert.ToString(dr["QingDanName"]);
                    }
                    if (!Convert.IsDBNull(dr["QingDanType"]))
                    {
                        // Convert.ToInt32 throws on a value it cannot convert, which aborts the
                        // whole load and returns nothing.
                        model.QingDanType = Convert.ToInt32(dr["QingDanType"]);
                    }
                    if (!Convert.IsDBNull(dr["XiangMuTZ"]))
                    {
                        model.XiangMuTZ = Convert.ToString(dr["XiangMuTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Unit"]))
                    {
                        model.Unit = Convert.ToString(dr["Unit"]);
                    }
                    // Numeric columns are gated by ComFunction.IsNotDBNullOrEmpty instead of
                    // Convert.IsDBNull; when it returns false the property keeps 0.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Quantity"]))
                    {
                        model.Quantity = Convert.ToDecimal(dr["Quantity"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZongHeUnitPrice"]))
                    {
                        model.ZongHeUnitPrice = Convert.ToDecimal(dr["ZongHeUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["LaborUnitPrice"]))
                    {
                        model.LaborUnitPrice = Convert.ToDecimal(dr["LaborUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["MaterialUnitPrice"]))
                    {
                        model.MaterialUnitPrice = Convert.ToDecimal(dr["MaterialUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["MachineUnitPrice"]))
                    {
                        model.MachineUnitPrice = Convert.ToDecimal(dr["MachineUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["OverheadUnitPrice"]))
                    {
                        model.OverheadUnitPrice = Convert.ToDecimal(dr["OverheadUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Profit"]))
                    {
                        model.Profit = Convert.ToDecimal(dr["Profit"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["RiskUnitPrice"]))
                    {
                        model.RiskUnitPrice = Convert.ToDecimal(dr["RiskUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZongHeTotalPrice"]))
                    {
                        model.ZongHeTotalPrice = Convert.ToDecimal(dr["ZongHeTotalPrice"]);
                    }
                    if (!Convert.IsDBNull(dr["Remark"]))
                    {
                        model.Remark = Convert.ToString(dr["Remark"]);
                    }
                    // Also the grouping key above: a DBNull value leaves this property null while
                    // the row sits in the "" group.
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        model.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    model.DanWeiGuid = DanWeiGuid;
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        model.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dr["Gcnr"]))
                    {
                        model.Gcnr = Convert.ToString(dr["Gcnr"]);
                    }
                    if (!Convert.IsDBNull(dr["Jsgz"]))
                    {
                        model.Jsgz = Convert.ToString(dr["Jsgz"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zcf"]))
                    {
                        model.Zcf = Convert.ToDecimal(dr["Zcf"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Fcf"]))
                    {
                        model.Fcf = Convert.ToDecimal(dr["Fcf"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zgr"]))
                    {
                        model.Zgr = Convert.ToDecimal(dr["Zgr"]);
                    }
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        model.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zgj"]))
                    {
                        model.Zgj = Convert.ToDecimal(dr["Zgj"]);
                    }
                    try
                    {
                        // Dictionary.Add throws ArgumentException for a QingDanNO already in this
                        // group and ArgumentNullException for a null one; both cases end in the
                        // catch below.
                        dic2.Add(model.QingDanNO, model);
                    }
                    catch
                    {
                        // With a null QingDanNO there is no stored entry to look up and the
                        // indexer would throw on a null key, so only the new row is marked.
                        if (model.QingDanNO != null)
                        {
                            // Flags the first row with this number, which stays in the dictionary.
                            // For example, two rows with QingDanNO 001 in group A leave the first
                            // in dic2 and the second only in col, both with Isduplicate true; a
                            // third such row also goes to col.
                            dic2[model.QingDanNO].Isduplicate = true;
                        }
                        model.Isduplicate = true;
                        // Rejected rows go only to col, not to the returned dictionary, so
                        // GetRepeatQD is the only way to reach them.
                        col.Add(model);
                    }
                    #endregion
                }
            }
            // Empty when no rows match; never null.
            return dic;
        }

        /// <summary>
        /// 根据标段、单位工程编号、单位获得清单项
        /// </summary>
        public Dictionary<string, PingBiao_TB_QingDanItem> GetItems(string BiaoDuanGuid, string DanWeiGCNO, string DanWeiGuid)
        {
            // Flat result for a single DanWeiGCNO, keyed by QingDanNO, with the same duplicate
            // handling as the grouped overload.
            Dictionary<string, PingBiao_TB_QingDanItem> dic = new Dictionary<string, PingBiao_TB_QingDanItem>();
            Database exdb = qdbase.Db;
            // SELECT * lets this overload read BiaoDuanGuid and DanWeiGuid from the row; every
            // column named below must exist in the table or the reader lookup fails. The marker is
            // chosen by provider as in the grouped overload.
            string strSql = exdb.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ?
                "SELECT * FROM PingBiao_TB_QingDanItem WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO AND DanWeiGuid=@DanWeiGuid " :
                "SELECT * FROM PingBiao_TB_QingDanItem WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dbCommand = exdb.GetSqlStringCommand(strSql);
            // A timeout of 0 again means no time limit for this query.
            dbCommand.CommandTimeout = 0;
            exdb.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            exdb.AddInParameter(dbCommand, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            exdb.AddInParameter(dbCommand, "DanWeiGuid", DbType.String, DanWeiGuid);
            using (IDataReader dr = exdb.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    #region
                    // Unlike the grouped overload, every field here, including BiaoDuanGuid and
                    // DanWeiGuid, comes from the row, so a DBNull column leaves the property null
                    // or 0.
                    PingBiao_TB_QingDanItem model = new PingBiao_TB_QingDanItem(qdbase);
                    if (!Convert.IsDBNull(dr["BiaoDuanGuid"]))
                    {
                        model.BiaoDuanGuid = Convert.ToString(dr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["QingDanNO"]))
                    {
                        model.QingDanNO = Convert.ToString(dr["QingDanNO"]);
                    }
                    if (!Convert.IsDBNull(dr["QingDanName"]))
                    {
                        model.QingDanName = Convert.ToString(dr["QingDanName"]);
                    }
                    if (!Convert.IsDBNull(dr["QingDanType"]))
                    {
                        model.QingDanType = Convert.ToInt32(dr["QingDanType"]);
                    }
                    if (!Convert.IsDBNull(dr["XiangMuTZ"]))
                    {
                        model.XiangMuTZ = Convert.ToString(dr["XiangMuTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Unit"]))
                    {
                        model.Unit = Convert.ToString(dr["Unit"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Quantity"]))
                    {
                        model.Quantity = Convert.ToDecimal(dr["Quantity"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZongHeUnitPrice"]))
                    {
                        model.ZongHeUnitPrice = Convert.ToDecimal(dr["ZongHeUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["LaborUnitPrice"]))
                    {
                        model.LaborUnitPrice = Convert.ToDecimal(dr["LaborUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["MaterialUnitPrice"]))
                    {
                        model.MaterialUnitPrice = Convert.ToDecimal(dr["MaterialUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["MachineUnitPrice"]))
                    {
                        model.MachineUnitPrice = Convert.ToDecimal(dr["MachineUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["OverheadUnitPrice"]))
                    {
                        model.OverheadUnitPrice = Convert.ToDecimal(dr["OverheadUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Profit"]))
                    {
                        model.Profit = Convert.ToDecimal(dr["Profit"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["RiskUnitPrice"]))
                    {
                        model.RiskUnitPrice = Convert.ToDecimal(dr["RiskUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZongHeTotalPrice"]))
                    {
                        model.ZongHeTotalPrice = Convert.ToDecimal(dr["ZongHeTotalPrice"]);
                    }
                    if (!Convert.IsDBNull(dr["Remark"]))
                    {
                        model.Remark = Convert.ToString(dr["Remark"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        model.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        model.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        model.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dr["Gcnr"]))
                    {
                        model.Gcnr = Convert.ToString(dr["Gcnr"]);
                    }
                    if (!Convert.IsDBNull(dr["Jsgz"]))
                    {
                        model.Jsgz = Convert.ToString(dr["Jsgz"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zcf"]))
                    {
                        model.Zcf = Convert.ToDecimal(dr["Zcf"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Fcf"]))
                    {
                        model.Fcf = Convert.ToDecimal(dr["Fcf"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zgr"]))
                    {
                        model.Zgr = Convert.ToDecimal(dr["Zgr"]);
                    }
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        model.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Zgj"]))
                    {
                        model.Zgj = Convert.ToDecimal(dr["Zgj"]);
                    }
                    // Same duplicate rule as the grouped overload, but across one DanWeiGCNO only;
                    // rejected rows join the same col list that the other overload fills.
                    try
                    {
                        dic.Add(model.QingDanNO, model);
                    }
                    catch
                    {
                        // A null QingDanNO cannot be used with the indexer, so only the incoming
                        // row is marked and added to col.
                        if (model.QingDanNO != null)
                        {
                            dic[model.QingDanNO].Isduplicate = true;
                        }
                        model.Isduplicate = true;
                        col.Add(model);
                    }
                    #endregion
                }
            }
            // Empty when no rows match; the duplicates dropped from it are available through
            // GetRepeatQD.
            return dic;
        }

    }
}
