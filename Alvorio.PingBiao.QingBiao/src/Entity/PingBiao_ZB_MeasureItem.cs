/*
 * Loads measurement payment items from the PingBiao_ZB_MeasureItem table through the Enterprise
 * Library Database held by a QingBiaoBase. The class is both the row model and the query entry
 * point. One GetItems overload returns the items of a single BiaoDuanGuid and DANWEIGCNO, keyed by
 * OrderNum. The other returns every item of a BiaoDuanGuid, grouped first by unit-project code and
 * then by OrderNum. Both choose the SQL text by provider, because Oracle needs colon-prefixed
 * parameters, and copy each non-null column of a row into a new instance that shares the same
 * QingBiaoBase.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <Description>	
    /// Entity of PingBiao_ZB_MeasureItem	
    /// </Description>
    [Serializable]
    public class PingBiao_ZB_MeasureItem
    {
        private string _BelongXiaQuCode;
        /// <Description>
        /// 所属行政区划代码
        /// 【数据类型：varchar   数据长度：10 】
        /// </Description>		
        public string BelongXiaQuCode
        {
            get
            {
                return _BelongXiaQuCode;
            }
            set
            {
                _BelongXiaQuCode = value;
            }

        }
        private string _OperateUserName;
        /// <Description>
        /// 操作用户
        /// 【数据类型：varchar   数据长度：100 】
        /// </Description>		
        public string OperateUserName
        {
            get
            {
                return _OperateUserName;
            }
            set
            {
                _OperateUserName = value;
            }
        }
        private DateTime _OperateDate;
        /// <Description>
        /// 操作时间
        /// 【数据类型：datetime   数据长度：8 】
        /// </Description>		
        public DateTime OperateDate
        {
            get
            {
                return _OperateDate;
            }
            set
            {
                _OperateDate = value;
            }
        }
        private int _Row_ID;
        /// <Description>
        /// 行号
        /// 【数据类型：int   数据长度：4 】
        /// </Description>		
        public int Row_ID
        {
            get
            {
                return _Row_ID;
            }
            set
            {
                _Row_ID = value;
            }
        }
        private string _YearFlag;
        /// <Description>
        /// 年代标志
        /// 【数据类型：nvarchar   数据长度：4 】
        /// </Description>		
        public string YearFlag
        {
            get
            {
                return _YearFlag;
            }
            set
            {
                _YearFlag = value;
            }
        }
        private string _RowGuid;
        /// <Description>
        /// 主键
        /// 【数据类型：nvarchar   数据长度：50 】
        /// </Description>		
        public string RowGuid
        {
            get
            {
                return _RowGuid;
            }
            set
            {
                _RowGuid = value;
            }
        }
        private string _BiaoDuanGuid;
        /// <Description>
        /// 公路标段号
        /// 【数据类型：varchar   数据长度：50 】
        /// </Description>		
        public string BiaoDuanGuid
        {
            get
            {
                return _BiaoDuanGuid;
            }
            set
            {
                _BiaoDuanGuid = value;
            }
        }
        /// <summary>
        /// OrderNum is the key of every dictionary GetItems builds. A row whose OrderNum is null,
        /// or repeats one already added to the same group, does not appear in the result.
        /// </summary>
        private string _OrderNum;
        /// <Description>
        /// 顺序号
        /// 【数据类型：nvarchar   数据长度：30 】
        /// </Description>		
        public string OrderNum
        {
            get
            {
                return _OrderNum;
            }
            set
            {
                _OrderNum = value;
            }
        }
        /// <summary>
        /// The two-argument GetItems drops rows whose type is the string '0' but keeps rows where
        /// it is null. The one-argument overload applies no such filter.
        /// </summary>
        private string _MeasureItemType;
        /// <Description>
        /// 计量支付项目类型
        /// 【数据类型：nvarchar   数据长度：2 】
        /// </Description>		
        public string MeasureItemType
        {
            get
            {
                return _MeasureItemType;
            }
            set
            {
                _MeasureItemType = value;
            }
        }
        private string _MeasureItemName;
        /// <Description>
        /// 计量支付项目节名称
        /// 【数据类型：nvarchar   数据长度：200 】
        /// </Description>		
        public string MeasureItemName
        {
            get
            {
                return _MeasureItemName;
            }
            set
            {
                _MeasureItemName = value;
            }
        }
        private string _Unit;
        /// <Description>
        /// 单位
        /// 【数据类型：nvarchar   数据长度：50 】
        /// </Description>		
        public string Unit
        {
            get
            {
                return _Unit;
            }
            set
            {
                _Unit = value;
            }
        }
        /// <summary>
        /// Stays at decimal's default 0 when the column is null or ComFunction.IsNotDBNullOrEmpty
        /// rejects it, so a loaded 0 may mean either a stored zero or no value.
        /// </summary>
        private decimal _Quantity;
        /// <Description>
        /// 工程量清单数量
        /// 【数据类型：numeric   数据长度：9 】
        /// </Description>		
        public decimal Quantity
        {
            get
            {
                return _Quantity;
            }
            set
            {
                _Quantity = value;
            }
        }
        /// <summary>
        /// Filter value in the two-argument GetItems and grouping key of the outer dictionary in
        /// the one-argument overload.
        /// </summary>
        private string _DanWeiGcNO;
        /// <Description>
        /// 单位工程码
        /// 【数据类型：nvarchar   数据长度：30 】
        /// </Description>		
        public string DanWeiGcNO
        {
            get
            {
                return _DanWeiGcNO;
            }
            set
            {
                _DanWeiGcNO = value;
            }
        }
        private string _DanWeiGCName;
        /// <Description>
        /// 单位工程名称
        /// 【数据类型：nvarchar   数据长度：100 】
        /// </Description>		
        public string DanWeiGCName
        {
            get
            {
                return _DanWeiGCName;
            }
            set
            {
                _DanWeiGCName = value;
            }
        }

        private string _MeasureItemID;
        /// <Description>
        /// 计量支付项目核心ID
        /// 【数据类型：nvarchar   数据长度：10 】
        /// </Description>		
        public string MeasureItemID
        {
            get
            {
                return _MeasureItemID;
            }
            set
            {
                _MeasureItemID = value;
            }
        }
        private string _Xmtz;
        /// <Description>
        /// 项目特征
        /// 【数据类型：varchar   数据长度：2048 】
        /// </Description>		
        public string Xmtz
        {
            get
            {
                return _Xmtz;
            }
            set
            {
                _Xmtz = value;
            }
        }
        private string _GCType;
        /// <summary>
        /// Read from the GCType column by both overloads and left null when that column is null.
        /// </summary>
        public string GCType
        {
            get
            {
                return _GCType;
            }
            set
            {
                _GCType = value;
            }
        }
        /// <summary>
        /// Every instance needs a QingBiaoBase because GetItems reads its Db. The row objects
        /// GetItems creates receive the same one, so any of them can run further queries.
        /// </summary>
        public PingBiao_ZB_MeasureItem(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }
        private QingBiaoBase qbBase;
        /// <summary>
        /// 投标-计量支付项目
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="DANWEIGCNO"></param>
        /// <returns></returns>
        public Dictionary<string, PingBiao_ZB_MeasureItem> GetItems(string BiaoDuanGuid, string DANWEIGCNO)
        {
            // The result holds only the rows of one BiaoDuanGuid and one DANWEIGCNO, keyed by
            // OrderNum. When no row matches, it comes back empty rather than null.
            Dictionary<string, PingBiao_ZB_MeasureItem> dic = new Dictionary<string, PingBiao_ZB_MeasureItem>();
            Database db = qbBase.Db;
            // Oracle's client takes parameters written as :name, and any provider whose factory
            // string differs from the Oracle type name gets the @name form. Both forms keep rows
            // whose MeasureItemType is null, which a bare <> '0' test would drop because comparing
            // null yields unknown.
            string strSql = db.DbProviderFactory.ToString()!= "System.Data.OracleClient.OracleClientFactory" ? @"SELECT * FROM PingBiao_ZB_MeasureItem WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DANWEIGCNO=@DANWEIGCNO AND (MeasureItemType<>'0' or MeasureItemType is null)"
                : @"SELECT * FROM PingBiao_ZB_MeasureItem WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DANWEIGCNO=:DANWEIGCNO AND (MeasureItemType<>'0' or MeasureItemType is null)";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            // A timeout of 0 lets the command wait without limit instead of failing after the
            // provider's default interval.
            dbCommand.CommandTimeout = 0;
            // The identifiers are bound as string parameters, so their values never become part of
            // the SQL text.
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DANWEIGCNO", DbType.String, DANWEIGCNO);
            // Disposing the reader at the end of the block closes it even if reading or a
            // conversion throws.
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    // Each row gets a new instance carrying the same QingBiaoBase as this one.
                    PingBiao_ZB_MeasureItem model = new PingBiao_ZB_MeasureItem(qbBase);
                    // Each column is copied only when it is not DBNull, so string properties stay
                    // null for null columns. With SELECT *, every column named below must exist in
                    // the table, or the reader's indexer fails.
                    if (!Convert.IsDBNull(dataReader["BiaoDuanGuid"]))
                    {
                        model.BiaoDuanGuid = Convert.ToString(dataReader["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dataReader["OrderNum"]))
                    {
                        model.OrderNum = Convert.ToString(dataReader["OrderNum"]);
                    }
                    if (!Convert.IsDBNull(dataReader["MeasureItemType"]))
                    {
                        model.MeasureItemType = Convert.ToString(dataReader["MeasureItemType"]);
                    }
                    if (!Convert.IsDBNull(dataReader["MeasureItemName"]))
                    {
                        model.MeasureItemName = Convert.ToString(dataReader["MeasureItemName"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Unit"]))
                    {
                        model.Unit = Convert.ToString(dataReader["Unit"]);
                    }
                    // Convert.ToDecimal runs only after this check, so a null Quantity never
                    // reaches it.
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Quantity"]))
                    {
                        model.Quantity = Convert.ToDecimal(dataReader["Quantity"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGcNO"]))
                    {
                        model.DanWeiGcNO = Convert.ToString(dataReader["DanWeiGcNO"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dataReader["DanWeiGCName"]);
                    }
                    
                    if (!Convert.IsDBNull(dataReader["MeasureItemID"]))
                    {
                        model.MeasureItemID = Convert.ToString(dataReader["MeasureItemID"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Xmtz"]))
                    {
                        model.Xmtz = Convert.ToString(dataReader["Xmtz"]);
                    }
                    if (!Convert.IsDBNull(dataReader["GCType"]))
                    {
                        model.GCType = Convert.ToString(dataReader["GCType"]);
                    }
                    // Dictionary.Add throws for a repeated key and for a null key, and the empty
                    // catch turns both into a skipped row, so the first row read for an OrderNum
                    // wins. For example, rows with OrderNum 1, 2, 1 yield two entries, and the
                    // second 1 is ignored.
                    try
                    {
                        dic.Add(model.OrderNum, model);
                    }
                    catch
                    { }
                }
            }
            return dic;
        }
        /// <summary>
        /// 投标-计量支付项目
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <returns></returns>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem>> GetItems(string BiaoDuanGuid)
        {
            // Outer keys are DANWEIGCNO values and inner keys are OrderNum. For example, rows
            // (A,1), (A,2), (B,1) give {A:{1,2}, B:{1}}.
            Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem>> dic = new Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem>>();
            Database db = qbBase.Db;
            string strSql = "";
            // Only Oracle gets the :name form; the OleDb branch and the fallback branch carry the
            // same @name text. Unlike the two-argument overload, no MeasureItemType filter is
            // applied, so rows of type '0' are included.
            if (db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory")
            {
                strSql = @"SELECT OrderNum,MeasureItemType,MeasureItemName,Unit,Quantity,DanWeiGcNO,DanWeiGCName,MeasureItemID,Xmtz,GCType FROM PingBiao_ZB_MeasureItem WHERE  BiaoDuanGuid=:BiaoDuanGuid";
            }
            else if (db.DbProviderFactory.ToString() == "System.Data.OleDb.OleDbFactory")
            {
                strSql = @"SELECT OrderNum,MeasureItemType,MeasureItemName,Unit,Quantity,DanWeiGcNO,DanWeiGCName,MeasureItemID,Xmtz,GCType FROM PingBiao_ZB_MeasureItem WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }
            else
            {
                strSql = @"SELECT OrderNum,MeasureItemType,MeasureItemName,Unit,Quantity,DanWeiGcNO,DanWeiGCName,MeasureItemID,Xmtz,GCType FROM PingBiao_ZB_MeasureItem WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    // DBNull.ToString() yields an empty string, so rows without a unit-project
                    // code are grouped under the key "".
                    string DANWEIGCNO = dataReader["DANWEIGCNO"].ToString();
                    Dictionary<string, PingBiao_ZB_MeasureItem> subdic = null;
                    // A group is created the first time its code is seen and reused afterwards, so
                    // the outer dictionary has one entry per distinct code.
                    if (dic.ContainsKey(DANWEIGCNO))
                    {
                        subdic = dic[DANWEIGCNO];
                    }
                    else
                    {
                        subdic = new Dictionary<string, PingBiao_ZB_MeasureItem>();
                        dic.Add(DANWEIGCNO, subdic);
                    }
                    PingBiao_ZB_MeasureItem model = new PingBiao_ZB_MeasureItem(qbBase);
                    // BiaoDuanGuid is not in the select list, so it is taken from the argument;
                    // reading it from the reader would fail.
                    model.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dataReader["OrderNum"]))
                    {
                        model.OrderNum = Convert.ToString(dataReader["OrderNum"]);
                    }
                    if (!Convert.IsDBNull(dataReader["MeasureItemType"]))
                    {
                        model.MeasureItemType = Convert.ToString(dataReader["MeasureItemType"]);
                    }
                    if (!Convert.IsDBNull(dataReader["MeasureItemName"]))
                    {
                        model.MeasureItemName = Convert.ToString(dataReader["MeasureItemName"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Unit"]))
                    {
                        model.Unit = Convert.ToString(dataReader["Unit"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Quantity"]))
                    {
                        model.Quantity = Convert.ToDecimal(dataReader["Quantity"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGcNO"]))
                    {
                        model.DanWeiGcNO = Convert.ToString(dataReader["DanWeiGcNO"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dataReader["DanWeiGCName"]);
                    }
                    
                    if (!Convert.IsDBNull(dataReader["MeasureItemID"]))
                    {
                        model.MeasureItemID = Convert.ToString(dataReader["MeasureItemID"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Xmtz"]))
                    {
                        model.Xmtz = Convert.ToString(dataReader["Xmtz"]);
                    }
                    if (!Convert.IsDBNull(dataReader["GCType"]))
                    {
                        model.GCType = Convert.ToString(dataReader["GCType"]);
                    }
                    // A null or repeated OrderNum within one group skips the row. Its group was
                    // already added, though, so a code whose every row is skipped still appears
                    // with an empty inner dictionary.
                    try
                    {
                        subdic.Add(model.OrderNum, model);
                    }
                    catch
                    { }
                }
            }
            return dic;
        }
    }
}
