/*
 * Loads rows of the PingBiao_ZB_ZanLieJEMX table for a bid section (BiaoDuanGuid) into instances
 * of this same class, which serves as both row object and loader. Each instance holds a
 * QingBiaoBase whose Db property supplies the database. Both GetItems overloads build SQL that
 * depends on the provider, read rows with a data reader, copy the non-null columns into new
 * instances that share the caller's qbBase, and key those instances by Xh. The two-argument
 * overload returns one dictionary for a single DanWeiGCNO. The one-argument overload returns every
 * DanWeiGCNO of the section as an outer dictionary of such inner dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Alvorio.PingBiao.QingBiao.Entity;
namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <summary>
    /// 实现PingBiao_ZB_ZanLieJEMX类的实体类。
    /// <summary>	
    [Serializable]
    public class PingBiao_ZB_ZanLieJEMX
    {
        /// <summary>
        ///	所属行政区划代码
        /// </summary>
        private string _BelongXiaQuCode;

        /// <summary>
        ///	填报人
        /// </summary>
        private string _OperateUserName;

        /// <summary>
        ///	填报日期
        /// </summary>
        private DateTime _OperateDate;

        /// <summary>
        ///	序号
        /// </summary>
        private int _Row_ID;

        /// <summary>
        ///	年份标识
        /// </summary>
        private string _YearFlag;

        /// <summary>
        ///	唯一标识
        /// </summary>
        private string _RowGuid;

        /// <summary>
        /// 序号
        /// </summary>
        private string _Xh;

        /// <summary>
        /// 名称
        /// </summary>
        private string _Mc;

        /// <summary>
        /// 单位
        /// </summary>
        private string _Dw;

        /// <summary>
        /// 暂定金额
        /// </summary>
        private decimal _ZdJe;

        /// <summary>
        /// 备注
        /// </summary>
        private string _Bz;

        /// <summary>
        /// 标段GUID
        /// </summary>
        private string _BiaoDuanGuid;

        /// <summary>
        /// 单位工程编号
        /// </summary>
        private string _DanWeiGCNO;

        /// <summary>
        /// 单位工程名称
        /// </summary>
        private string _DanWeiGCName;

        /// <summary>
        /// 工程类型
        /// </summary>
        private string _GCType;
       /// <summary>
       /// Supplies the Db that both GetItems overloads query. It is handed to every item they
       /// create, so any loaded item can run the same queries in turn.
       /// </summary>
       private QingBiaoBase qbBase;
       /// <summary>
       /// Both GetItems overloads read qbBase.Db directly, so an instance built with a null qbBase
       /// throws a NullReferenceException as soon as either query is called.
       /// </summary>
       public PingBiao_ZB_ZanLieJEMX(QingBiaoBase qbBase)
       {
           this.qbBase = qbBase;
       }
        ///<summary>
        ///所属行政区划代码
        ///<summary>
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
        ///<summary>
        ///填报人
        ///<summary>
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
        ///<summary>
        ///填报日期
        ///<summary>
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
        ///<summary>
        ///序号
        ///<summary>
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
        ///<summary>
        ///年份标识
        ///<summary>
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
        ///<summary>
        ///唯一标识
        ///<summary>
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
        public string Xh
        {
            get
            {
                return _Xh;
            }
            set
            {
                _Xh = value;
            }
        }
        public string Mc
        {
            get
            {
                return _Mc;
            }
            set
            {
                _Mc = value;
            }
        }
        public string Dw
        {
            get
            {
                return _Dw;
            }
            set
            {
                _Dw = value;
            }
        }
        public decimal ZdJe
        {
            get
            {
                return _ZdJe;
            }
            set
            {
                _ZdJe = value;
            }
        }
        public string Bz
        {
            get
            {
                return _Bz;
            }
            set
            {
                _Bz = value;
            }
        }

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
        public string DanWeiGCNO
        {
            get
            {
                return _DanWeiGCNO;
            }
            set
            {
                _DanWeiGCNO = value;
            }
        }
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
        /// Returns the rows for one DanWeiGCNO within one BiaoDuanGuid, keyed by Xh. Only Xh, Mc,
        /// Dw, ZdJe, Bz, BiaoDuanGuid, DanWeiGCNO, DanWeiGCName and GCType are copied from each
        /// row. BelongXiaQuCode, OperateUserName, OperateDate, Row_ID, YearFlag and RowGuid keep
        /// their default values. When no row matches, the result is an empty dictionary rather than
        /// null.
        /// </summary>
        public Dictionary<string, PingBiao_ZB_ZanLieJEMX> GetItems(string BiaoDuanGuid, string DanWeiGCNO)
        {
            Dictionary<string, PingBiao_ZB_ZanLieJEMX> result = new Dictionary<string, PingBiao_ZB_ZanLieJEMX>();
            #region 构造sql语句
            Microsoft.Practices.EnterpriseLibrary.Data.Database Db = qbBase.Db;
            string strSql = "";
            // The type name of the provider factory chooses the parameter marker. Only the
            // System.Data.OracleClient factory gets colon markers; every other provider, OleDb
            // included, gets @ markers.
            if (Db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory")
            {
                strSql = "SELECT * FROM PingBiao_ZB_ZanLieJEMX WHERE " +
                   " BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO";
            }
            else
            {
                strSql = "SELECT * FROM PingBiao_ZB_ZanLieJEMX WHERE " +
                  " BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO";
            }
            DbCommand dbCommand = Db.GetSqlStringCommand(strSql);
            // A timeout of 0 removes the time limit, so a slow query waits until it completes
            // instead of failing.
            dbCommand.CommandTimeout = 0;
            Db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            Db.AddInParameter(dbCommand, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            #endregion
            using (IDataReader dr = Db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    // Each row becomes a new instance that shares this object's qbBase. A string
                    // column that is DBNull is skipped, so its property stays null.
                    PingBiao_ZB_ZanLieJEMX pingbiao_zb_zanlieItem = new PingBiao_ZB_ZanLieJEMX(qbBase);
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        pingbiao_zb_zanlieItem.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        pingbiao_zb_zanlieItem.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        pingbiao_zb_zanlieItem.Dw = Convert.ToString(dr["Dw"]);
                    }
                    // ZdJe is converted only when ComFunction.IsNotDBNullOrEmpty accepts the
                    // value. Otherwise it stays at the decimal default of 0, so a missing amount
                    // reads as 0. A value that Convert.ToDecimal cannot convert throws and ends
                    // the whole call.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdJe"]))
                    {
                        pingbiao_zb_zanlieItem.ZdJe = Convert.ToDecimal(dr["ZdJe"]);
                    }
                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        pingbiao_zb_zanlieItem.Bz = Convert.ToString(dr["Bz"]);
                    }
                    if (!Convert.IsDBNull(dr["BiaoDuanGuid"]))
                    {
                        pingbiao_zb_zanlieItem.BiaoDuanGuid = Convert.ToString(dr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        pingbiao_zb_zanlieItem.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        pingbiao_zb_zanlieItem.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        pingbiao_zb_zanlieItem.GCType = Convert.ToString(dr["GCType"]);
                    }

                    // Dictionary.Add throws on a key that is already present or on a null key, and
                    // the empty catch drops that row. Example: rows with Xh "1", "2", "1" leave
                    // two entries, and the first "1" row read is the one kept. The SQL has no
                    // ORDER BY, so the database decides which duplicate is read first. A row whose
                    // Xh is DBNull gives a null key and is dropped.
                    try
                    {
                        result.Add(pingbiao_zb_zanlieItem.Xh, pingbiao_zb_zanlieItem);
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns every row of a bid section grouped by DanWeiGCNO. The outer key is DanWeiGCNO,
        /// and each inner dictionary is keyed by Xh, as in the two-argument overload. Example: rows
        /// (A, Xh 1), (B, Xh 1), (A, Xh 2) give the outer keys A and B, with two items under A and
        /// one under B.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_ZanLieJEMX>> GetItems(string BiaoDuanGuid)
        {
            Dictionary<string, Dictionary<string, PingBiao_ZB_ZanLieJEMX>> result = new Dictionary<string, Dictionary<string, PingBiao_ZB_ZanLieJEMX>>();
            #region 构造sql语句
            Microsoft.Practices.EnterpriseLibrary.Data.Database Db = qbBase.Db;
            string strSql = "";
            // The Oracle branch uses colon markers. The OleDb branch and the fallback build
            // identical @ text, so Oracle is the only provider that differs. The select list
            // leaves out BiaoDuanGuid and the audit columns.
            if (Db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory")
            {
                strSql = "SELECT Xh,Mc,Dw,ZdJe,Bz,DanWeiGCNO,DanWeiGCName,GCType FROM PingBiao_ZB_ZanLieJEMX WHERE " +
                   " BiaoDuanGuid=:BiaoDuanGuid";
            }
            else if (Db.DbProviderFactory.ToString() == "System.Data.OleDb.OleDbFactory")
            {
                strSql = "SELECT Xh,Mc,Dw,ZdJe,Bz,DanWeiGCNO,DanWeiGCName,GCType FROM PingBiao_ZB_ZanLieJEMX WHERE " +
                  " BiaoDuanGuid=@BiaoDuanGuid";
            }
            else
            {
                strSql = "SELECT Xh,Mc,Dw,ZdJe,Bz,DanWeiGCNO,DanWeiGCName,GCType FROM PingBiao_ZB_ZanLieJEMX WHERE " +
                  " BiaoDuanGuid=@BiaoDuanGuid";
            }

            DbCommand dbCommand = Db.GetSqlStringCommand(strSql);
            dbCommand.CommandTimeout = 0;
            Db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            #endregion
            using (IDataReader dr = Db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    // Calling ToString on a DBNull value gives String.Empty, so rows without a
                    // DanWeiGCNO are grouped under that key instead of being skipped.
                    string DanWeiGCNO = dr["DANWEIGCNO"].ToString();
                    Dictionary<string, PingBiao_ZB_ZanLieJEMX> dw_pbItems = null;
                    // The inner dictionary is created the first time a DanWeiGCNO is seen and
                    // reused after that. All rows with the same DanWeiGCNO therefore end up
                    // together, whatever order the reader returns them in.
                    if (result.ContainsKey(DanWeiGCNO))
                    {
                        dw_pbItems = result[DanWeiGCNO];
                    }
                    else
                    {
                        dw_pbItems = new Dictionary<string, PingBiao_ZB_ZanLieJEMX>();
                        result.Add(DanWeiGCNO, dw_pbItems);
                    }
                    PingBiao_ZB_ZanLieJEMX dw_pingbiao_zb_zanlieItem = new PingBiao_ZB_ZanLieJEMX(qbBase);
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        dw_pingbiao_zb_zanlieItem.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        dw_pingbiao_zb_zanlieItem.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        dw_pingbiao_zb_zanlieItem.Dw = Convert.ToString(dr["Dw"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdJe"]))
                    {
                        dw_pingbiao_zb_zanlieItem.ZdJe = Convert.ToDecimal(dr["ZdJe"]);
                    }
                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        dw_pingbiao_zb_zanlieItem.Bz = Convert.ToString(dr["Bz"]);
                    }
                    // BiaoDuanGuid is not in the select list, so reading it from the reader would
                    // throw. The argument is copied instead, and the WHERE clause ensures every
                    // row matches it.
                    dw_pingbiao_zb_zanlieItem.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        // This property is set from the column only when the column is non-null.
                        // For a DBNull row the item's DanWeiGCNO stays null while the item sits
                        // under the String.Empty group key.
                        dw_pingbiao_zb_zanlieItem.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        dw_pingbiao_zb_zanlieItem.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        dw_pingbiao_zb_zanlieItem.GCType = Convert.ToString(dr["GCType"]);
                    }
                    // Duplicates are checked within each group, so one Xh may appear once under
                    // every DanWeiGCNO. A repeated or null Xh within one group is dropped by the
                    // empty catch. The outer entry was added before this step, so a group whose
                    // rows are all dropped still appears with an empty inner dictionary.
                    try
                    {
                        dw_pbItems.Add(dw_pingbiao_zb_zanlieItem.Xh, dw_pingbiao_zb_zanlieItem);
                    }
                    catch
                    {
                    }
                }
            }
            // The dictionaries are built fresh on every call and are not stored on this object.
            return result;
        }
        
 
    }
}
