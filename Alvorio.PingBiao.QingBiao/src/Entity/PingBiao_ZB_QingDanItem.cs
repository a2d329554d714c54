/*
 * Holds one bill-of-quantities line item read from the PingBiao_ZB_QingDanItem table, and provides
 * two loaders that build such items from the database. Each instance keeps a QingBiaoBase whose Db
 * both GetItems overloads use. Every item they create is handed that same base, so results can
 * themselves load further items. Both overloads choose their SQL text from the provider factory's
 * type name: Oracle uses colon-prefixed parameters, and the other providers use @. They then map
 * nullable columns onto properties, leaving defaults where a column is null. One overload streams
 * rows through a data reader and groups them by DANWEIGCNO and then QingDanNO; the other loads a
 * DataView filtered by both keys and returns a flat map keyed by QingDanNO.
 */
using System;
using System.Collections.Generic;

namespace Alvorio.PingBiao.QingBiao.Entity
{
    [Serializable]
    public class PingBiao_ZB_QingDanItem
    {
        /// <summary>
        /// Supplies the Database used by GetItems and is passed to every item that GetItems builds;
        /// it must be non-null before either GetItems overload runs, or reading Db throws
        /// NullReferenceException.
        /// </summary>
        private QingBiaoBase qbBase;

        /// <summary>
        /// Items built by GetItems receive the caller's qbBase, so all items from one load share
        /// it.
        /// </summary>
        public PingBiao_ZB_QingDanItem(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }

        /// <summary>
        /// 行政区
        /// </summary>
        private string _BelongXiaQuCode;

        public string BelongXiaQuCode
        {
            get { return _BelongXiaQuCode; }
            set { _BelongXiaQuCode = value; }
        }


        private string _OperateUserName;
        /// <summary>
        /// OperateUserName
        /// </summary>
        public string OperateUserName
        {
            get { return _OperateUserName; }
            set { _OperateUserName = value; }
        }

        private DateTime _OperateDate;
        /// <summary>
        /// 录入时间
        /// </summary>

        public DateTime OperateDate
        {
            get { return _OperateDate; }
            set { _OperateDate = value; }
        }


        private int _Row_ID;
        public int Row_ID
        {
            get { return _Row_ID; }
            set { _Row_ID = value; }
        }


        private string _YearFlag;

        public string YearFlag
        {
            get { return _YearFlag; }
            set { _YearFlag = value; }
        }

        private string _RowGuid;
        public string RowGuid
        {
            get { return this._RowGuid; }
            set { this._RowGuid = value; }
        }

        private string _BiaoDuanGuid;
        public string BiaoDuanGuid
        {
            get { return _BiaoDuanGuid; }
            set { _BiaoDuanGuid = value; }
        }


        private string _QingDanNO;
        public string QingDanNO
        {
            get { return _QingDanNO; }
            set { _QingDanNO = value; }
        }


        private string _QingDanName;
        public string QingDanName
        {
            get { return _QingDanName; }
            set { _QingDanName = value; }
        }


        private string _XiangMuTZ;
        public string XiangMuTZ
        {
            get { return _XiangMuTZ; }
            set { _XiangMuTZ = value; }
        }


        private string _Unit;
        public string Unit
        {
            get { return _Unit; }
            set { _Unit = value; }
        }


        /// <summary>
        /// Left at 0 when GetItems finds the column null or empty, so a 0 here does not distinguish
        /// a stored zero from a missing value; the same holds for both price fields below.
        /// </summary>
        private decimal _Quantity;
        public decimal Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; }
        }


        private decimal _ZongheUnitPrice;
        public decimal ZongheUnitPrice
        {
            get { return _ZongheUnitPrice; }
            set { _ZongheUnitPrice = value; }
        }


        private decimal _ZongheTotalPrice;
        public decimal ZongheTotalPrice
        {
            get { return _ZongheTotalPrice; }
            set { _ZongheTotalPrice = value; }
        }


        private string _Remark;
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }


        private string _QingDanType;
        public string QingDanType
        {
            get { return _QingDanType; }
            set { _QingDanType = value; }
        }


        private string _DANWEIGCNO;
        public string DANWEIGCNO
        {
            get { return _DANWEIGCNO; }
            set { _DANWEIGCNO = value; }
        }


        private string _DanWeiGCName;
        public string DanWeiGCName
        {
            get { return _DanWeiGCName; }
            set { _DanWeiGCName = value; }
        }

        /// <summary>
        /// Kept as text even though the SQL Server branch supplies a numeric fallback of 0; only
        /// the two-level GetItems sets it, so items from the DANWEIGCNO overload leave it null.
        /// </summary>
        private string _Zgj;
        public string Zgj
        {
            get { return _Zgj; }
            set { _Zgj = value; }
        }



        #region 自定义方法
        /// <summary>
        /// 获取清单集合
        /// </summary>
        /// <param name="BiaoDuanGuid">标段主键</param>
        /// <returns>单位工程编号-清单编号-实体</returns>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanItem>> GetItems(string BiaoDuanGuid)
        {
            // Outer key is DANWEIGCNO, inner key is QingDanNO; for example, rows (A,1), (A,2),
            // (B,1) produce {A:{1,2}, B:{1}}.
            Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanItem>> obj = new Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanItem>>();

            Microsoft.Practices.EnterpriseLibrary.Data.Database db = qbBase.Db;
            string commandText = "";
            // The provider is identified by comparing the factory's ToString with full type names;
            // any factory not matched falls through to the SQL Server style query with ISNULL.
            if (db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory")
            {
                commandText = @"SELECT QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,ZongheUnitPrice,ZongheTotalPrice,Remark,QingDanType,DANWEIGCNO,DanWeiGCName,Zgj FROM PingBiao_ZB_QingDanItem WHERE  BiaoDuanGuid=:BiaoDuanGuid";
            }
            else if (db.DbProviderFactory.ToString() == "System.Data.OleDb.OleDbFactory")
            {
                // Unlike the last branch, the OleDb and SQLite queries return Zgj unchanged, so a
                // null Zgj stays DBNull and item.Zgj is left null rather than "0".
                commandText = @"SELECT QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,ZongheUnitPrice,ZongheTotalPrice,Remark,QingDanType,DANWEIGCNO,DanWeiGCName,Zgj as Zgj FROM PingBiao_ZB_QingDanItem WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }
            else if (db.DbProviderFactory.ToString() == "System.Data.SQLite.SQLiteFactory")
            {
                commandText = @"SELECT QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,ZongheUnitPrice,ZongheTotalPrice,Remark,QingDanType,DANWEIGCNO,DanWeiGCName,Zgj as Zgj FROM PingBiao_ZB_QingDanItem WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }
            else
            {
                commandText = @"SELECT QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,ZongheUnitPrice,ZongheTotalPrice,Remark,QingDanType,DANWEIGCNO,DanWeiGCName,ISNULL(Zgj,0) as Zgj FROM PingBiao_ZB_QingDanItem WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(commandText);
            // In ADO.NET a CommandTimeout of 0 means the command waits without limit, so a slow
            // query blocks instead of timing out.
            dbCommand.CommandTimeout = 0;
            // The section key is bound as a parameter rather than concatenated into the SQL text.
            db.AddInParameter(dbCommand, "BiaoDuanGuid", System.Data.DbType.String, BiaoDuanGuid);

            using (System.Data.IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    // DBNull.ToString() returns an empty string, so rows with a null DANWEIGCNO
                    // are grouped under the key "" instead of failing.
                    string key = dataReader["DANWEIGCNO"].ToString();
                    Dictionary<string, PingBiao_ZB_QingDanItem> dictQD = null;
                    // Creates each section's inner dictionary the first time its DANWEIGCNO
                    // appears and reuses it for later rows of the same section.
                    if (obj.ContainsKey(key))
                    {
                        dictQD = obj[key];
                    }
                    else
                    {
                        dictQD = new Dictionary<string, PingBiao_ZB_QingDanItem>();
                        obj.Add(key, dictQD);
                    }

                    PingBiao_ZB_QingDanItem item = new PingBiao_ZB_QingDanItem(qbBase);
                    // Taken from the argument because this query does not select the BiaoDuanGuid
                    // column.
                    item.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dataReader["QingDanNO"]))
                    {
                        item.QingDanNO = Convert.ToString(dataReader["QingDanNO"]);
                    }
                    if (!Convert.IsDBNull(dataReader["QingDanName"]))
                    {
                        item.QingDanName = Convert.ToString(dataReader["QingDanName"]);
                    }
                    if (!Convert.IsDBNull(dataReader["XiangMuTZ"]))
                    {
                        item.XiangMuTZ = Convert.ToString(dataReader["XiangMuTZ"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Unit"]))
                    {
                        item.Unit = Convert.ToString(dataReader["Unit"]);
                    }
                    // Numeric columns are converted only when ComFunction.IsNotDBNullOrEmpty
                    // passes; otherwise the decimal keeps its default of 0. Conversion errors here
                    // are outside the try below, so they abort the whole load.
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Quantity"]))
                    {
                        item.Quantity = Convert.ToDecimal(dataReader["Quantity"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["ZongheUnitPrice"]))
                    {
                        item.ZongheUnitPrice = Convert.ToDecimal(dataReader["ZongheUnitPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["ZongheTotalPrice"]))
                    {
                        item.ZongheTotalPrice = Convert.ToDecimal(dataReader["ZongheTotalPrice"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Remark"]))
                    {
                        item.Remark = Convert.ToString(dataReader["Remark"]);
                    }
                    if (!Convert.IsDBNull(dataReader["QingDanType"]))
                    {
                        item.QingDanType = Convert.ToString(dataReader["QingDanType"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DANWEIGCNO"]))
                    {
                        item.DANWEIGCNO = Convert.ToString(dataReader["DANWEIGCNO"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCName"]))
                    {
                        item.DanWeiGCName = Convert.ToString(dataReader["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Zgj"]))
                    {
                        item.Zgj = Convert.ToString(dataReader["Zgj"]);
                    }

                    // Add throws on a duplicate QingDanNO within a section and on a null
                    // QingDanNO; the empty catch discards that row. The first row for a number
                    // wins, and a section whose only rows were dropped still appears as an empty
                    // inner dictionary.
                    try
                    {
                        dictQD.Add(item.QingDanNO, item);
                    }
                    catch
                    {
                    }
                }
            }

            // Returns an empty dictionary when no rows match the BiaoDuanGuid.
            return obj;
        }

        /// <summary>
        /// 获取清单集合
        /// </summary>
        /// <param name="BiaoDuanGuid">标段主键</param>
        /// <returns>清单编号-实体</returns>
        public Dictionary<string, PingBiao_ZB_QingDanItem> GetItems(string BiaoDuanGuid, string DANWEIGCNO)
        {
            // Flat map keyed by QingDanNO for one section of one BiaoDuanGuid.
            Dictionary<string, PingBiao_ZB_QingDanItem> lst = new Dictionary<string, PingBiao_ZB_QingDanItem>();
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = qbBase.Db;
            string commandText = "";
            // Same provider switch as the other overload, with a second parameter for DANWEIGCNO;
            // the Oracle query here omits Zgj, which this overload never reads anyway.
            if (db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory")
            {
                commandText = @"SELECT BiaoDuanGuid,QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,ZongheUnitPrice,ZongheTotalPrice,Remark,QingDanType,DANWEIGCNO,DanWeiGCName FROM PingBiao_ZB_QingDanItem WHERE  BiaoDuanGuid=:BiaoDuanGuid  AND DANWEIGCNO=:DANWEIGCNO";
            }
            else if (db.DbProviderFactory.ToString() == "System.Data.OleDb.OleDbFactory")
            {
                commandText = @"SELECT BiaoDuanGuid,QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,ZongheUnitPrice,ZongheTotalPrice,Remark,QingDanType,DANWEIGCNO,DanWeiGCName,Zgj as Zgj FROM PingBiao_ZB_QingDanItem WHERE  BiaoDuanGuid=@BiaoDuanGuid  AND DANWEIGCNO=@DANWEIGCNO";
            }
            else if (db.DbProviderFactory.ToString() == "System.Data.SQLite.SQLiteFactory")
            {
                commandText = @"SELECT BiaoDuanGuid,QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,ZongheUnitPrice,ZongheTotalPrice,Remark,QingDanType,DANWEIGCNO,DanWeiGCName,IFNULL(Zgj,0) as Zgj FROM PingBiao_ZB_QingDanItem WHERE  BiaoDuanGuid=@BiaoDuanGuid  AND DANWEIGCNO=@DANWEIGCNO";
            }
            else
            {
                commandText = @"SELECT BiaoDuanGuid,QingDanNO,QingDanName,XiangMuTZ,Unit,Quantity,ZongheUnitPrice,ZongheTotalPrice,Remark,QingDanType,DANWEIGCNO,DanWeiGCName,ISNULL(Zgj,0) as Zgj FROM PingBiao_ZB_QingDanItem WHERE  BiaoDuanGuid=@BiaoDuanGuid  AND DANWEIGCNO=@DANWEIGCNO";
            }

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(commandText);
            // A timeout of 0 waits without limit, as in the other overload.
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", System.Data.DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DANWEIGCNO", System.Data.DbType.String, DANWEIGCNO);


            // ExecuteDataView loads the whole result into memory before the loop, whereas the
            // other overload reads row by row.
            System.Data.DataView dataView = db.ExecuteDataView(dbCommand);
            foreach (System.Data.DataRow row in dataView.Table.Rows)
            {
                PingBiao_ZB_QingDanItem item = new PingBiao_ZB_QingDanItem(qbBase);
                // Here BiaoDuanGuid is read from the row because this query selects it.
                if (!Convert.IsDBNull(row["BiaoDuanGuid"]))
                {
                    item.BiaoDuanGuid = Convert.ToString(row["BiaoDuanGuid"]);
                }
                if (!Convert.IsDBNull(row["QingDanNO"]))
                {
                    item.QingDanNO = Convert.ToString(row["QingDanNO"]);
                }
                if (!Convert.IsDBNull(row["QingDanName"]))
                {
                    item.QingDanName = Convert.ToString(row["QingDanName"]);
                }
                if (!Convert.IsDBNull(row["XiangMuTZ"]))
                {
                    item.XiangMuTZ = Convert.ToString(row["XiangMuTZ"]);
                }
                if (!Convert.IsDBNull(row["Unit"]))
                {
                    item.Unit = Convert.ToString(row["Unit"]);
                }
                // As in the other overload, a null or empty numeric column leaves the property at
                // 0.
                if (ComFunction.IsNotDBNullOrEmpty(row["Quantity"]))
                {
                    item.Quantity = Convert.ToDecimal(row["Quantity"]);
                }
                if (ComFunction.IsNotDBNullOrEmpty(row["ZongheUnitPrice"]))
                {
                    item.ZongheUnitPrice = Convert.ToDecimal(row["ZongheUnitPrice"]);
                }
                if (ComFunction.IsNotDBNullOrEmpty(row["ZongheTotalPrice"]))
                {
                    item.ZongheTotalPrice = Convert.ToDecimal(row["ZongheTotalPrice"]);
                }
                if (!Convert.IsDBNull(row["Remark"]))
                {
                    item.Remark = Convert.ToString(row["Remark"]);
                }
                if (!Convert.IsDBNull(row["QingDanType"]))
                {
                    item.QingDanType = Convert.ToString(row["QingDanType"]);
                }
                if (!Convert.IsDBNull(row["DANWEIGCNO"]))
                {
                    item.DANWEIGCNO = Convert.ToString(row["DANWEIGCNO"]);
                }
                if (!Convert.IsDBNull(row["DanWeiGCName"]))
                {
                    item.DanWeiGCName = Convert.ToString(row["DanWeiGCName"]);
                }
                // A duplicate or null QingDanNO makes Add throw; the row is then skipped silently
                // and the first entry for that number is kept.
                try
                {
                    lst.Add(item.QingDanNO, item);
                }
                catch
                {
                }
            }
            // Returns an empty dictionary when nothing matches both keys.
            return lst;
        }

        #endregion
    }
}
