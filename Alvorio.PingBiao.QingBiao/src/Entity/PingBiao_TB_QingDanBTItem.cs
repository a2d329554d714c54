/*
 * Models one line of the PingBiao_TB_QdFb table and loads such lines keyed by their Xh value. An
 * instance built with a QingBiaoBase acts as the loader: both GetItems overloads query through
 * qbBase.Db and make a new item per row that shares that QingBiaoBase. The two-argument overload
 * groups a section and unit's lines by DanWeiGCNO, and the three-argument one returns the lines of
 * one unit project. When an Xh repeats, the first item stays in the dictionary, both it and the
 * newcomer are flagged Isduplicate, and the newcomer goes into the loader's own collection, which
 * GetRepeatQD returns. Both overloads share that collection and never clear it, so it gathers
 * repeats across every load made on the same loader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.ObjectModel;


namespace Alvorio.PingBiao.QingBiao.Entity
{
    [Serializable]
    public class PingBiao_TB_QingDanBTItem
    {
        /// <summary>
        /// The QingBiaoBase is kept only for database access in the GetItems overloads; the
        /// properties never use it.
        /// </summary>
        public PingBiao_TB_QingDanBTItem(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }
        #region Model
        private string _Xh;
        private string _Mc;
        private string _Bz;
        private string _BiaoDuanGuid;
        private string _DanWeiName;
        private string _DanWeiGuid;
        private string _DanWeiGCName;
        private decimal _Je;
        private string _DanWeiGCNO;
        private decimal _ZGJ;
        private decimal _Quantity;
        private string _Unit;
        private int _Row_ID;
        private decimal _ZongheTotalPrice;
        private decimal _ZongheUnitPrice;
        /// <summary>
        /// Rows whose Xh was already taken in the dictionary being built. Only the catch blocks in
        /// GetItems fill it, and they fill it on the loader, never on the items it creates.
        /// </summary>
        private Collection<PingBiao_TB_QingDanBTItem> col = new Collection<PingBiao_TB_QingDanBTItem>();
        /// <summary>
        /// Set true both on the item kept in the dictionary and on each later row that shares its
        /// Xh within the same dictionary.
        /// </summary>
        private Boolean _isduplicate;
        /// <summary>
        /// Source of the Database used by both GetItems overloads, passed on to every item they
        /// create.
        /// </summary>
        private QingBiaoBase qbBase;
        public Boolean Isduplicate { get { return _isduplicate; } set { _isduplicate = value; } }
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
        /// 序号
        /// </summary>
        public string Xh
        {
            set
            {
                _Xh = value;
            }
            get
            {
                return _Xh;
            }
        }
        /// <summary>
        /// 项目名称
        /// </summary>
        public string Mc
        {
            set
            {
                _Mc = value;
            }
            get
            {
                return _Mc;
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Bz
        {
            set
            {
                _Bz = value;
            }
            get
            {
                return _Bz;
            }
        }
        /// <summary>
        /// 标段GUID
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
        /// 单位GUID
        /// </summary>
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
        /// <summary>
        /// 单位工程名称
        /// </summary>
        public string DanWeiGCName
        {
            set
            {
                _DanWeiGCName = value;
            }
            get
            {
                return _DanWeiGCName;
            }
        }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Je
        {
            set
            {
                _Je = value;
            }
            get
            {
                return _Je;
            }
        }
        /// <summary>
        /// 单位工程编码
        /// </summary>
        public string DanWeiGCNO
        {
            set
            {
                _DanWeiGCNO = value;
            }
            get
            {
                return _DanWeiGCNO;
            }
        }
        /// <summary>
        /// 综合单价
        /// </summary>
        public decimal ZGJ
        {
            set
            {
                _ZGJ = value;
            }
            get
            {
                return _ZGJ;
            }
        }
        /// <summary>
        /// 工程量
        /// </summary>
        public decimal Quantity
        {
            set
            {
                _Quantity = value;
            }
            get
            {
                return _Quantity;
            }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            set
            {
                _Unit = value;
            }
            get
            {
                return _Unit;
            }
        }
        public decimal ZongheTotalPrice
        {
            set { _ZongheTotalPrice = value; }
            get { return _ZongheTotalPrice; }
        }
        public decimal ZongheUnitPrice
        {
            set { _ZongheUnitPrice = value; }
            get { return _ZongheUnitPrice; }
        }
        #endregion Model
        /// <summary>
        /// Returns the live collection rather than a copy, so later loads on this instance keep
        /// adding to what a caller already holds.
        /// </summary>
        public Collection<PingBiao_TB_QingDanBTItem> GetRepeatQD()
        {
            return col;
        }
        /// <summary>
        /// Loads every line for a section and unit, grouped by the DanWeiGCNO text and then by Xh.
        /// Example: rows with Xh 1, 2 and 1 under code A give map[A] holding the first "1" and "2".
        /// The first "1" and the third row are flagged Isduplicate, and the third row lands in
        /// GetRepeatQD's collection.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_QingDanBTItem>> GetItems(string BiaoDuanGuid, string DanWeiGuid)
        {
            //Dictionary<单位工程编码, Dictionary<序号，工程量清单数据>> 
            Dictionary<string, Dictionary<string, PingBiao_TB_QingDanBTItem>> map = new Dictionary<string, Dictionary<string, PingBiao_TB_QingDanBTItem>>();
            Database db = qbBase.Db;
            string q = "";
            // Same provider test as the other loaders: a colon marks parameters for Oracle's
            // client and an at sign for the others.
            if (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory")
            {
                // SELECT * means every column read below, including ZongheTotalPrice and
                // ZongheUnitPrice, has to exist in the table, or the reader's indexer throws.
                q = "SELECT * FROM PingBiao_TB_QdFb WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid ";
            }
            else
            {
                q = "SELECT * FROM PingBiao_TB_QdFb WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid ";
            }

            DbCommand cmd = db.GetSqlStringCommand(q);
            // A timeout of zero lifts the command limit, so a long read does not abort.
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(cmd, "DanWeiGuid", DbType.String, DanWeiGuid);
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // A NULL code becomes an empty-string key here, while DanWeiGCNO on the item
                    // itself stays null below.
                    string dwgcno = reader["DanWeiGCNO"].ToString();

                    Dictionary<string, PingBiao_TB_QingDanBTItem> value = null;
                    // The group exists before the row is parsed, so the code is present even if
                    // every row in it ends up only in col.
                    if (map.ContainsKey(dwgcno))
                    {
                        value = map[dwgcno];
                    }
                    else
                    {
                        value = new Dictionary<string, PingBiao_TB_QingDanBTItem>();
                        map.Add(dwgcno, value);
                    }
                    PingBiao_TB_QingDanBTItem obj = new PingBiao_TB_QingDanBTItem(qbBase);
                    obj.BiaoDuanGuid = BiaoDuanGuid;
                    // Both values come from the arguments; the WHERE clause makes every returned
                    // row match them.
                    obj.DanWeiGuid = DanWeiGuid;
                    if (!Convert.IsDBNull(reader["Row_ID"]))
                    {
                        obj.Row_ID = Convert.ToInt32(reader["Row_ID"]);
                    }
                    if (!Convert.IsDBNull(reader["Xh"]))
                    {
                        obj.Xh = Convert.ToString(reader["Xh"]);
                    }
                    if (!Convert.IsDBNull(reader["Mc"]))
                    {
                        obj.Mc = Convert.ToString(reader["Mc"]);
                    }
                    // Decimal columns go through ComFunction.IsNotDBNullOrEmpty instead of the
                    // plain DBNull test; when it returns false, the property stays 0.
                    if (ComFunction.IsNotDBNullOrEmpty(reader["ZongheTotalPrice"]))
                    {
                        obj.ZongheTotalPrice = Convert.ToDecimal(reader["ZongheTotalPrice"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(reader["ZongheUnitPrice"]))
                    {
                        obj.ZongheUnitPrice = Convert.ToDecimal(reader["ZongheUnitPrice"]);
                    }
                    if (!Convert.IsDBNull(reader["Bz"]))
                    {
                        obj.Bz = Convert.ToString(reader["Bz"]);
                    }
                    if (!Convert.IsDBNull(reader["DanWeiName"]))
                    {
                        obj.DanWeiName = Convert.ToString(reader["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(reader["DanWeiGCNO"]))
                    {
                        obj.DanWeiGCNO = Convert.ToString(reader["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(reader["DanWeiGCName"]))
                    {
                        obj.DanWeiGCName = Convert.ToString(reader["DanWeiGCName"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(reader["Je"]))
                    {
                        obj.Je = Convert.ToDecimal(reader["Je"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(reader["ZGJ"]))
                    {
                        obj.ZGJ = Convert.ToDecimal(reader["ZGJ"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(reader["Quantity"]))
                    {
                        obj.Quantity = Convert.ToDecimal(reader["Quantity"]);
                    }
                    if (!Convert.IsDBNull(reader["Unit"]))
                    {
                        obj.Unit = Convert.ToString(reader["Unit"]);
                    }
                    // A repeated Xh makes Add throw. The catch then flags the item already stored
                    // and the new one, and keeps the new one only in col. If Xh is NULL, it stays
                    // null, so both Add and the indexer inside the catch throw, and that second
                    // exception leaves the method.
                    try
                    {
                        value.Add(obj.Xh, obj);
                    }
                    catch
                    {
                        value[obj.Xh].Isduplicate = true;
                        obj.Isduplicate = true;
                        col.Add(obj);
                    }
                }
            }
            return map;
        }
        /// <summary>
        /// Loads the lines of one unit project, chosen by section, unit and DanWeiGCNO, into a flat
        /// dictionary keyed by Xh. Unlike the two-argument overload, it does not read
        /// ZongheTotalPrice or ZongheUnitPrice, so those stay 0 on the returned items.
        /// </summary>
        public Dictionary<string, PingBiao_TB_QingDanBTItem> GetItems(string BiaoDuanGuid, string DanWeiGCNO, string DanWeiGuid)
        {
            //Dictionary<序号，工程量清单数据>
            Dictionary<string, PingBiao_TB_QingDanBTItem> map = new Dictionary<string, PingBiao_TB_QingDanBTItem>();
            Database db = qbBase.Db;
            string q = "";
            // Picks the colon-marked text for Oracle's client and the at-sign text for the others,
            // both filtering on the same three columns.
            if (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory")
            {
                q = "SELECT * FROM PingBiao_TB_QdFb WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO AND DanWeiGuid=@DanWeiGuid ";
            }
            else
            {
                q = "SELECT * FROM PingBiao_TB_QdFb WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO AND DanWeiGuid=:DanWeiGuid ";
            }

            DbCommand cmd = db.GetSqlStringCommand(q);
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(cmd, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            db.AddInParameter(cmd, "DanWeiGuid", DbType.String, DanWeiGuid);
            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // Each row gets its own item; only the loader's col is shared across rows and
                    // calls.
                    PingBiao_TB_QingDanBTItem obj = new PingBiao_TB_QingDanBTItem(qbBase);
                    obj.BiaoDuanGuid = BiaoDuanGuid;
                    obj.DanWeiGuid = DanWeiGuid;
                    if (!Convert.IsDBNull(reader["Row_ID"]))
                    {
                        obj.Row_ID = Convert.ToInt32(reader["Row_ID"]);
                    }
                    if (!Convert.IsDBNull(reader["Xh"]))
                    {
                        obj.Xh = Convert.ToString(reader["Xh"]);
                    }
                    if (!Convert.IsDBNull(reader["Mc"]))
                    {
                        obj.Mc = Convert.ToString(reader["Mc"]);
                    }
                    if (!Convert.IsDBNull(reader["Bz"]))
                    {
                        obj.Bz = Convert.ToString(reader["Bz"]);
                    }
                    if (!Convert.IsDBNull(reader["DanWeiName"]))
                    {
                        obj.DanWeiName = Convert.ToString(reader["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(reader["DanWeiGCNO"]))
                    {
                        obj.DanWeiGCNO = Convert.ToString(reader["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(reader["DanWeiGCName"]))
                    {
                        obj.DanWeiGCName = Convert.ToString(reader["DanWeiGCName"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(reader["Je"]))
                    {
                        obj.Je = Convert.ToDecimal(reader["Je"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(reader["ZGJ"]))
                    {
                        obj.ZGJ = Convert.ToDecimal(reader["ZGJ"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(reader["Quantity"]))
                    {
                        obj.Quantity = Convert.ToDecimal(reader["Quantity"]);
                    }
                    if (!Convert.IsDBNull(reader["Unit"]))
                    {
                        obj.Unit = Convert.ToString(reader["Unit"]);
                    }
                    // Duplicate handling matches the two-argument overload and feeds the same col.
                    // Calls to both overloads on one loader therefore pile their repeats together,
                    // and two rows with equal Xh both stay flagged even if a later load returns
                    // them again.
                    try
                    {
                        map.Add(obj.Xh, obj);
                    }
                    catch
                    {
                        map[obj.Xh].Isduplicate = true;
                        obj.Isduplicate = true;
                        col.Add(obj);
                    }
                }
            }
            return map;
        }
    }
}
