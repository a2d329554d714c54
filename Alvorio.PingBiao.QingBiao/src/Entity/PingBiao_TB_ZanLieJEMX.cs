/*
 * Loads rows of the PingBiao_TB_ZanLieJEMX table into objects of this same class, so each instance
 * both holds one row's values and can query for more rows through the QingBiaoBase it was built
 * with. Both GetItems overloads choose a parameter prefix by provider, run a parameterized SELECT
 * with no timeout, build one new item per row that shares the same qbBase, and key the items by
 * Xh. When an Xh cannot be added to its dictionary, the item goes into this instance's col list
 * instead, and GetRepeatQD hands that list back. So call GetItems first and then GetRepeatQD on
 * the same instance. col is never cleared, so repeated GetItems calls on one instance keep adding
 * to it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;

namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <summary>
    /// (基础数据)暂列金额子目清单
    /// </summary>
    [Serializable]
    public class PingBiao_TB_ZanLieJEMX
    {
        /// <summary>
        /// Neither GetItems overload fills BelongXiaQuCode, OperateUserName, OperateDate, Row_ID,
        /// YearFlag or RowGuid, so on loaded items these keep their default values.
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
        private Decimal _ZdJe;
        private string _Bz;
        private string _BiaoDuanGuid;
        private string _DanWeiGuid;
        private string _DanWeiName;
        private string _DanWeiGCNO;
        private string _DanWeiGCName;
        private Decimal _ZdJe_OK;
        private string _ISBiaoDi;
        private string _GCType;
        private string _ISValidCheckTZ;
        private string _Mc_OK;
        private string _Dw_OK;
        private string _DuoQueX;
        /// <summary>
        /// Supplies the Database used by both GetItems overloads and is passed on to every item
        /// they create, so loaded items can run queries too.
        /// </summary>
        private QingBiaoBase qbBase;
        /// <summary>
        /// Rows whose Xh could not become a dictionary key; created once per instance, only
        /// appended to, never cleared.
        /// </summary>
        private Collection<PingBiao_TB_ZanLieJEMX> col = new Collection<PingBiao_TB_ZanLieJEMX>();

        /// <summary>
        /// qbBase is stored without a check; a null only fails later, when GetItems reads
        /// qbBase.Db.
        /// </summary>
        public PingBiao_TB_ZanLieJEMX(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }


        public string BelongXiaQuCode
        {
            set { _BelongXiaQuCode = value; }
            get { return _BelongXiaQuCode; }
        }

        public string OperateUserName
        {
            set { _OperateUserName = value; }
            get { return _OperateUserName; }
        }

        public DateTime OperateDate
        {
            set { _OperateDate = value; }
            get { return _OperateDate; }
        }

        public int Row_ID
        {
            set { _Row_ID = value; }
            get { return _Row_ID; }
        }

        public string YearFlag
        {
            set { _YearFlag = value; }
            get { return _YearFlag; }
        }

        public string RowGuid
        {
            set { _RowGuid = value; }
            get { return _RowGuid; }
        }

        public string Xh
        {
            set { _Xh = value; }
            get { return _Xh; }
        }

        public string Mc
        {
            set { _Mc = value; }
            get { return _Mc; }
        }

        public string Dw
        {
            set { _Dw = value; }
            get { return _Dw; }
        }

        /// <summary>
        /// Stays 0 when GetItems finds the ZdJe column null or rejected by
        /// ComFunction.IsNotDBNullOrEmpty, so 0 cannot be told apart from a missing value.
        /// </summary>
        public Decimal ZdJe
        {
            set { _ZdJe = value; }
            get { return _ZdJe; }
        }

        public string Bz
        {
            set { _Bz = value; }
            get { return _Bz; }
        }

        public string BiaoDuanGuid
        {
            set { _BiaoDuanGuid = value; }
            get { return _BiaoDuanGuid; }
        }

        public string DanWeiGuid
        {
            set { _DanWeiGuid = value; }
            get { return _DanWeiGuid; }
        }

        public string DanWeiName
        {
            set { _DanWeiName = value; }
            get { return _DanWeiName; }
        }

        public string DanWeiGCNO
        {
            set { _DanWeiGCNO = value; }
            get { return _DanWeiGCNO; }
        }

        public string DanWeiGCName
        {
            set { _DanWeiGCName = value; }
            get { return _DanWeiGCName; }
        }

        public Decimal ZdJe_OK
        {
            set { _ZdJe_OK = value; }
            get { return _ZdJe_OK; }
        }

        public string ISBiaoDi
        {
            set { _ISBiaoDi = value; }
            get { return _ISBiaoDi; }
        }

        public string GCType
        {
            set { _GCType = value; }
            get { return _GCType; }
        }

        public string ISValidCheckTZ
        {
            set { _ISValidCheckTZ = value; }
            get { return _ISValidCheckTZ; }
        }

        public string Mc_OK
        {
            set { _Mc_OK = value; }
            get { return _Mc_OK; }
        }

        public string Dw_OK
        {
            set { _Dw_OK = value; }
            get { return _Dw_OK; }
        }

        public string DuoQueX
        {
            set { _DuoQueX = value; }
            get { return _DuoQueX; }
        }

        /// <summary>
        /// 检查重复的清单项
        /// </summary>
        public Collection<PingBiao_TB_ZanLieJEMX> GetRepeatQD()
        {
            // Returns the live collection, not a copy, holding the rejected rows from every
            // GetItems call made on this instance so far.
            return col;
        }

        /// <summary>
        /// 按段落和单位获取暂列金额明细
        /// </summary>
        public Dictionary<string, PingBiao_TB_ZanLieJEMX> GetItems(string BiaoDuanGuid, string DanWeiGCNO, string DanWeiGuid)
        {
            // Keyed by Xh; only the first row with a given Xh is kept here.
            Dictionary<string, PingBiao_TB_ZanLieJEMX> itemHT = new Dictionary<string, PingBiao_TB_ZanLieJEMX>();
            Database db = qbBase.Db;
            // The choice rests on the provider factory's ToString text: only
            // System.Data.OracleClient gets the colon-prefixed placeholders, and any other
            // provider, for example SqlClient, gets the @ form.
            string strCmd = (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory") ?
                    "SELECT * FROM PingBiao_TB_ZanLieJEMX WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO AND DanWeiGuid=@DanWeiGuid " :
                    "SELECT * FROM PingBiao_TB_ZanLieJEMX WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO AND DanWeiGuid=:DanWeiGuid ";
            DbCommand cmd = db.GetSqlStringCommand(strCmd);
            // A CommandTimeout of 0 lets the query run with no time limit.
            cmd.CommandTimeout = 0;
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(cmd, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            db.AddInParameter(cmd, "DanWeiGuid", DbType.String, DanWeiGuid);
            // The using block disposes the reader even if mapping a row throws part way through.
            using (IDataReader dr = db.ExecuteReader(cmd))
            {
                while (dr.Read())
                {
                    PingBiao_TB_ZanLieJEMX item = new PingBiao_TB_ZanLieJEMX(qbBase);

                    // DBNull columns are skipped, so the matching string properties stay null
                    // rather than becoming empty strings.
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        item.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        item.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        item.Dw = Convert.ToString(dr["Dw"]);
                    }
                    // Unlike the string columns, both decimal columns pass through
                    // ComFunction.IsNotDBNullOrEmpty before Convert.ToDecimal; when it returns
                    // false the property keeps 0.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdJe"]))
                    {
                        item.ZdJe = Convert.ToDecimal(dr["ZdJe"]);
                    }
                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        item.Bz = Convert.ToString(dr["Bz"]);
                    }
                    if (!Convert.IsDBNull(dr["BiaoDuanGuid"]))
                    {
                        item.BiaoDuanGuid = Convert.ToString(dr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        item.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        item.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        item.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        item.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdJe_OK"]))
                    {
                        item.ZdJe_OK = Convert.ToDecimal(dr["ZdJe_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["ISBiaoDi"]))
                    {
                        item.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        item.GCType = Convert.ToString(dr["GCType"]);
                    }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"]))
                    {
                        item.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc_OK"]))
                    {
                        item.Mc_OK = Convert.ToString(dr["Mc_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw_OK"]))
                    {
                        item.Dw_OK = Convert.ToString(dr["Dw_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["DuoQueX"]))
                    {
                        item.DuoQueX = Convert.ToString(dr["DuoQueX"]);
                    }
                    try
                    {
                        // Dictionary.Add throws on a repeated key and on a null key, and the bare
                        // catch sends the item to col in both cases. For rows with Xh "1", "2" and
                        // "1", the result has two entries and col gets the second "1" row. Any
                        // other failure inside Add would also be swallowed the same way.
                        itemHT.Add(item.Xh, item);
                    }
                    catch
                    {
                        col.Add(item);
                    }
                }
            }
            // Empty when no row matches all three arguments; no exception is raised for that case.
            return itemHT;
        }


        /// <summary>
        /// 按段落和单位获取暂列金额明细
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_ZanLieJEMX>> GetItems(string BiaoDuanGuid, string DanWeiGuid)
        {
            // Outer key is DanWeiGCNO and inner key is Xh, so one call returns every DanWeiGCNO
            // group for this BiaoDuanGuid and DanWeiGuid.
            Dictionary<string, Dictionary<string, PingBiao_TB_ZanLieJEMX>> gcItemHT = new Dictionary<string, Dictionary<string, PingBiao_TB_ZanLieJEMX>>();
            Database db = qbBase.Db;
            // The column list leaves out BiaoDuanGuid, which is filled from the argument further
            // down. Dropping any column read below would make its dr lookup throw.
            string strCmd = (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory") ?
                    "SELECT Xh,Mc,Dw,ZdJe,Bz,DanWeiGuid,DanWeiName,DanWeiGCNO,DanWeiGCName,ZdJe_OK,ISBiaoDi,GCType,ISValidCheckTZ,Mc_OK,Dw_OK,DuoQueX FROM PingBiao_TB_ZanLieJEMX WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid " :
                    "SELECT Xh,Mc,Dw,ZdJe,Bz,DanWeiGuid,DanWeiName,DanWeiGCNO,DanWeiGCName,ZdJe_OK,ISBiaoDi,GCType,ISValidCheckTZ,Mc_OK,Dw_OK,DuoQueX FROM PingBiao_TB_ZanLieJEMX WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid ";

            DbCommand cmd = db.GetSqlStringCommand(strCmd);
            cmd.CommandTimeout = 0;//超时时间无限延长
            db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(cmd, "DanWeiGuid", DbType.String, DanWeiGuid);
            using (IDataReader dr = db.ExecuteReader(cmd))
            {
                while (dr.Read())
                {
                    // ToString on a DBNull gives an empty string, so rows with a null DanWeiGCNO
                    // are grouped under the "" key, while their item.DanWeiGCNO stays null.
                    string gcNo = dr["DanWeiGCNO"].ToString();
                    Dictionary<string, PingBiao_TB_ZanLieJEMX> itemHT = null;
                    // Reuses the group created by an earlier row with the same DanWeiGCNO, so row
                    // order does not matter for grouping.
                    if (gcItemHT.ContainsKey(gcNo))
                    {
                        itemHT = gcItemHT[gcNo];
                    }
                    else
                    {
                        itemHT = new Dictionary<string, PingBiao_TB_ZanLieJEMX>();
                        gcItemHT.Add(gcNo, itemHT);
                    }
                    PingBiao_TB_ZanLieJEMX item = new PingBiao_TB_ZanLieJEMX(qbBase);

                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        item.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        item.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        item.Dw = Convert.ToString(dr["Dw"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdJe"]))
                    {
                        item.ZdJe = Convert.ToDecimal(dr["ZdJe"]);
                    }
                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        item.Bz = Convert.ToString(dr["Bz"]);
                    }
                    // Every row here matched BiaoDuanGuid in the WHERE clause, so copying the
                    // argument gives the same value without selecting the column.
                    item.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        item.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        item.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        item.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        item.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["ZdJe_OK"]))
                    {
                        item.ZdJe_OK = Convert.ToDecimal(dr["ZdJe_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["ISBiaoDi"]))
                    {
                        item.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        item.GCType = Convert.ToString(dr["GCType"]);
                    }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"]))
                    {
                        item.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc_OK"]))
                    {
                        item.Mc_OK = Convert.ToString(dr["Mc_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw_OK"]))
                    {
                        item.Dw_OK = Convert.ToString(dr["Dw_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["DuoQueX"]))
                    {
                        item.DuoQueX = Convert.ToString(dr["DuoQueX"]);
                    }
                    try
                    {
                        // Xh only has to be unique within one DanWeiGCNO group. Rows sharing Xh
                        // "3" under two different DanWeiGCNO values are both kept, and only a
                        // repeat inside one group, or a null Xh, goes to the same col used by the
                        // other overload.
                        itemHT.Add(item.Xh, item);
                    }
                    catch
                    {
                        col.Add(item);
                    }
                }
            }
            // Empty when nothing matches; each group holds at least one item, because a group is
            // only created for a row that is then added to it or to col.
            return gcItemHT;
        }
    }
}
