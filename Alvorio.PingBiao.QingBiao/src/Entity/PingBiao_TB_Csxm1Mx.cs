/*
 * Reads rows of the PingBiao_TB_Csxm1Mx table through the Enterprise Library Database held by a
 * QingBiaoBase, turning each row into an instance of this same class with one property per column.
 * An instance built with a QingBiaoBase acts as the loader. Either GetItems overload queries by
 * its key arguments, creates a fresh object per row that shares the same qbBase, and indexes the
 * objects by Xh. When two rows share an Xh, the first stays in the dictionary, both are flagged
 * Isduplicate, and the later one is added to the loader's col list, which GetRepeatQD exposes and
 * which keeps growing across calls.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Alvorio.PingBiao.QingBiao.Entity;

using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.ObjectModel;

namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <summary>
    /// None of the fields is marked NonSerialized, so qbBase and col are part of the serialized
    /// state along with the column values.
    /// </summary>
    [Serializable]
    public class PingBiao_TB_Csxm1Mx
    {
        /// <summary>
        /// Fields stay at their defaults when a column is DBNull or unread: null for strings, 0 for
        /// numbers, DateTime.MinValue for dates. Neither GetItems overload sets BelongXiaQuCode,
        /// OperateUserName, OperateDate, Row_ID, YearFlag or RowGuid.
        /// </summary>
        private string _BelongXiaQuCode;
        private string _OperateUserName;
        private DateTime _OperateDate;
        private int _Row_ID;
        private string _YearFlag;
        private string _RowGuid;
        private string _BiaoDuanGuid;
        private string _DanWeiName;
        private string _DanWeiGuid;
        private string _ISBiaoDi;
        private string _ISMathErrCheckTZ;
        private string _DuoQueX;
        private string _GCType;
        private string _Mc_OK;
        private decimal _Je_OK;
        private string _ISValidCheckTZ;
        private string _Jsjc;
        private decimal _Fl;
        private decimal _Je;
        private string _Xmlb;
        private string _DANWEIGCNO;
        private string _DanWeiGCName;
        private string _Xh;
        private string _Mc;
        private decimal _Js;
        /// <summary>
        /// Gives GetItems its Database, and is handed on to every object created from a row so
        /// those objects can act as loaders too.
        /// </summary>
        private QingBiaoBase qbBase;
        /// <summary>
        /// A null qbBase is accepted here, but GetItems then fails on its first line when it reads
        /// qbBase.Db.
        /// </summary>
        public PingBiao_TB_Csxm1Mx(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }

        #region 属性列表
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
        public string BiaoDuanGuid
        {
            set { _BiaoDuanGuid = value; }
            get { return _BiaoDuanGuid; }
        }
        public string DanWeiName
        {
            set { _DanWeiName = value; }
            get { return _DanWeiName; }
        }
        public string DanWeiGuid
        {
            set { _DanWeiGuid = value; }
            get { return _DanWeiGuid; }
        }
        public string ISBiaoDi
        {
            set { _ISBiaoDi = value; }
            get { return _ISBiaoDi; }
        }
        public string ISMathErrCheckTZ
        {
            set { _ISMathErrCheckTZ = value; }
            get { return _ISMathErrCheckTZ; }
        }
        public string DuoQueX
        {
            set { _DuoQueX = value; }
            get { return _DuoQueX; }
        }
        public string GCType
        {
            set { _GCType = value; }
            get { return _GCType; }
        }
        public string Mc_OK
        {
            set { _Mc_OK = value; }
            get { return _Mc_OK; }
        }
        public decimal Je_OK
        {
            set { _Je_OK = value; }
            get { return _Je_OK; }
        }
        public string ISValidCheckTZ
        {
            set { _ISValidCheckTZ = value; }
            get { return _ISValidCheckTZ; }
        }
        public string Jsjc
        {
            set { _Jsjc = value; }
            get { return _Jsjc; }
        }
        public decimal Fl
        {
            set { _Fl = value; }
            get { return _Fl; }
        }
        public decimal Je
        {
            set { _Je = value; }
            get { return _Je; }
        }
        public string Xmlb
        {
            set { _Xmlb = value; }
            get { return _Xmlb; }
        }
        public string DANWEIGCNO
        {
            set { _DANWEIGCNO = value; }
            get { return _DANWEIGCNO; }
        }
        public string DanWeiGCName
        {
            set { _DanWeiGCName = value; }
            get { return _DanWeiGCName; }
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
        public decimal Js
        {
            set { _Js = value; }
            get { return _Js; }
        }

        /// <summary>
        /// Set by GetItems on both rows of a clashing Xh pair. It is not reset, so an object
        /// flagged once stays flagged.
        /// </summary>
        private bool _isduplicate;
        public bool Isduplicate
        {
            get { return _isduplicate; }
            set { _isduplicate = value; }
        }

        /// <summary>
        /// Holds only the later rows of each duplicate pair; the first row of each pair stays in
        /// the returned dictionary instead. The list is never cleared, so a second GetItems call on
        /// the same loader appends to the first call's results.
        /// </summary>
        Collection<PingBiao_TB_Csxm1Mx> col = new Collection<PingBiao_TB_Csxm1Mx>();

        /// <summary>
        /// Returns the live collection, not a copy, so the caller sees later additions and any
        /// change the caller makes shows up here.
        /// </summary>
        public Collection<PingBiao_TB_Csxm1Mx> GetRepeatQD()
        {
            return col;
        }

        #endregion


        /// <summary>
        /// Returns the rows for one BiaoDuanGuid, DanWeiGCNO and DanWeiGuid, keyed by Xh. If no
        /// rows match, the dictionary is empty, not null.
        /// </summary>
        public Dictionary<string, PingBiao_TB_Csxm1Mx> GetItems(string BiaoDuanGuid, string DanWeiGCNO, string DanWeiGuid)
        {
            Dictionary<string, PingBiao_TB_Csxm1Mx> list = new Dictionary<string, PingBiao_TB_Csxm1Mx>();

            #region 获取清标文件数据
            Database db = qbBase.Db;
            // The provider name picks the parameter prefix: ':' for the Oracle client factory, '@'
            // for every other provider. The SELECT * text and the WHERE clause are the same in
            // both branches.
            string strSql = db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory" ? "SELECT * FROM PingBiao_TB_Csxm1Mx WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO AND DanWeiGuid=:DanWeiGuid " : "SELECT * FROM PingBiao_TB_Csxm1Mx WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO AND DanWeiGuid=@DanWeiGuid ";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            // A timeout of 0 lets the command run with no time limit, so a slow query blocks the
            // caller instead of throwing a timeout.
            dbCommand.CommandTimeout = 0;
            // The three parameters are added in the order their placeholders appear, and they are
            // bound by name.
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            db.AddInParameter(dbCommand, "DanWeiGuid", DbType.String, DanWeiGuid);
            // The using block closes the reader even when a conversion or the duplicate handling
            // throws partway through the rows.
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    PingBiao_TB_Csxm1Mx item = new PingBiao_TB_Csxm1Mx(qbBase);
                    // String columns are copied only when not DBNull, so a null column leaves the
                    // property null rather than an empty string.
                    if (!Convert.IsDBNull(dr["BiaoDuanGuid"])) { item.BiaoDuanGuid = Convert.ToString(dr["BiaoDuanGuid"]); }
                    if (!Convert.IsDBNull(dr["ISBiaoDi"])) { item.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]); }
                    if (!Convert.IsDBNull(dr["ISMathErrCheckTZ"])) { item.ISMathErrCheckTZ = Convert.ToString(dr["ISMathErrCheckTZ"]); }
                    if (!Convert.IsDBNull(dr["DuoQueX"])) { item.DuoQueX = Convert.ToString(dr["DuoQueX"]); }
                    if (!Convert.IsDBNull(dr["GCType"])) { item.GCType = Convert.ToString(dr["GCType"]); }
                    if (!Convert.IsDBNull(dr["Mc_OK"])) { item.Mc_OK = Convert.ToString(dr["Mc_OK"]); }
                    // Numeric columns go through ComFunction.IsNotDBNullOrEmpty before
                    // Convert.ToDecimal. A value that fails that test leaves the property at 0.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Je_OK"])) { item.Je_OK = Convert.ToDecimal(dr["Je_OK"]); }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"])) { item.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]); }
                    if (!Convert.IsDBNull(dr["Jsjc"])) { item.Jsjc = Convert.ToString(dr["Jsjc"]); }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Fl"])) { item.Fl = Convert.ToDecimal(dr["Fl"]); }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Je"])) { item.Je = Convert.ToDecimal(dr["Je"]); }
                    if (!Convert.IsDBNull(dr["Xmlb"])) { item.Xmlb = Convert.ToString(dr["Xmlb"]); }
                    if (!Convert.IsDBNull(dr["DANWEIGCNO"])) { item.DANWEIGCNO = Convert.ToString(dr["DANWEIGCNO"]); }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"])) { item.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]); }
                    if (!Convert.IsDBNull(dr["Xh"])) { item.Xh = Convert.ToString(dr["Xh"]); }
                    if (!Convert.IsDBNull(dr["Mc"])) { item.Mc = Convert.ToString(dr["Mc"]); }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Js"])) { item.Js = Convert.ToDecimal(dr["Js"]); }
                    if (!Convert.IsDBNull(dr["DanWeiName"])) { item.DanWeiName = Convert.ToString(dr["DanWeiName"]); }
                    if (!Convert.IsDBNull(dr["DanWeiGuid"])) { item.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]); }

                    // Dictionary.Add throws when the key already exists, and the catch treats that
                    // as a duplicate Xh. For example, rows with Xh "1", "2", "1" give two keys.
                    // Row one stays under "1", and row one and row three both get Isduplicate
                    // true. Row three goes only into col.
                    try
                    {
                        list.Add(item.Xh, item);
                    }
                    catch
                    {
                        // The object already stored under the key is flagged too, so readers of
                        // the dictionary can see that its Xh was repeated.
                        list[item.Xh].Isduplicate = true;
                        item.Isduplicate = true;
                        col.Add(item);
                    }
                }
                //while循环结束
            }
            return list;
            #endregion
        }
        /// <summary>
        /// Loads every row for a BiaoDuanGuid and DanWeiGuid at once, grouped first by DanWeiGCNO
        /// and then keyed by Xh within each group.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_Csxm1Mx>> GetItems(string BiaoDuanGuid, string DanWeiGuid)
        {
            Dictionary<string, Dictionary<string, PingBiao_TB_Csxm1Mx>> list = new Dictionary<string, Dictionary<string, PingBiao_TB_Csxm1Mx>>();

            #region 获取清标文件数据
            Database db = qbBase.Db;
            // Names its columns instead of using SELECT *, and BiaoDuanGuid is not among them.
            // That is why the item takes BiaoDuanGuid from the argument further down rather than
            // from the row.
            string strSql = db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory" ? "SELECT ISBiaoDi,ISMathErrCheckTZ,DuoQueX,GCType,Mc_OK,Je_OK,ISValidCheckTZ,Jsjc,Fl,Je,Xmlb,DANWEIGCNO,DanWeiGCName,Xh,Mc,Js,DanWeiName,DanWeiGuid FROM PingBiao_TB_Csxm1Mx WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid " : "SELECT ISBiaoDi,ISMathErrCheckTZ,DuoQueX,GCType,Mc_OK,Je_OK,ISValidCheckTZ,Jsjc,Fl,Je,Xmlb,DANWEIGCNO,DanWeiGCName,Xh,Mc,Js,DanWeiName,DanWeiGuid FROM PingBiao_TB_Csxm1Mx WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid ";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DanWeiGuid", DbType.String, DanWeiGuid);
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    // DBNull.ToString() returns an empty string, so rows with a null DanWeiGCNO
                    // are grouped under the key "".
                    string dwgc = dr["DanWeiGCNO"].ToString();
                    //dic
                    Dictionary<string, PingBiao_TB_Csxm1Mx> dic = null;
                    // The inner dictionary is created the first time its DanWeiGCNO appears, so
                    // every group in the result has at least one row.
                    if (list.ContainsKey(dwgc))
                    {
                        dic = list[dwgc];
                    }
                    else
                    {
                        dic = new Dictionary<string, PingBiao_TB_Csxm1Mx>();
                        list.Add(dwgc, dic);
                    }

                    //item
                    PingBiao_TB_Csxm1Mx item = new PingBiao_TB_Csxm1Mx(qbBase);
                    // Copied from the argument, so every item carries the BiaoDuanGuid that was
                    // queried even though the column is not selected.
                    item.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dr["ISBiaoDi"])) { item.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]); }
                    if (!Convert.IsDBNull(dr["ISMathErrCheckTZ"])) { item.ISMathErrCheckTZ = Convert.ToString(dr["ISMathErrCheckTZ"]); }
                    if (!Convert.IsDBNull(dr["DuoQueX"])) { item.DuoQueX = Convert.ToString(dr["DuoQueX"]); }
                    if (!Convert.IsDBNull(dr["GCType"])) { item.GCType = Convert.ToString(dr["GCType"]); }
                    if (!Convert.IsDBNull(dr["Mc_OK"])) { item.Mc_OK = Convert.ToString(dr["Mc_OK"]); }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Je_OK"])) { item.Je_OK = Convert.ToDecimal(dr["Je_OK"]); }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"])) { item.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]); }
                    if (!Convert.IsDBNull(dr["Jsjc"])) { item.Jsjc = Convert.ToString(dr["Jsjc"]); }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Fl"])) { item.Fl = Convert.ToDecimal(dr["Fl"]); }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Je"])) { item.Je = Convert.ToDecimal(dr["Je"]); }
                    if (!Convert.IsDBNull(dr["Xmlb"])) { item.Xmlb = Convert.ToString(dr["Xmlb"]); }
                    // The property stays null for a null column, while the grouping key for the
                    // same row is "".
                    if (!Convert.IsDBNull(dr["DANWEIGCNO"])) { item.DANWEIGCNO = Convert.ToString(dr["DANWEIGCNO"]); }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"])) { item.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]); }
                    if (!Convert.IsDBNull(dr["Xh"])) { item.Xh = Convert.ToString(dr["Xh"]); }
                    if (!Convert.IsDBNull(dr["Mc"])) { item.Mc = Convert.ToString(dr["Mc"]); }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Js"])) { item.Js = Convert.ToDecimal(dr["Js"]); }
                    if (!Convert.IsDBNull(dr["DanWeiName"])) { item.DanWeiName = Convert.ToString(dr["DanWeiName"]); }
                    if (!Convert.IsDBNull(dr["DanWeiGuid"])) { item.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]); }

                    // Duplicates are checked only within one DanWeiGCNO group. For example, Xh "3"
                    // under group "A" and Xh "3" under group "B" are both kept and neither is
                    // flagged. Two "3" rows inside "A" flag both, and the second goes to col.
                    try
                    {
                        dic.Add(item.Xh, item);

                    }
                    catch
                    {
                        // Here the later row is added to col before the flags are set, which the
                        // first overload does in the other order. The resulting state is the same
                        // either way.
                        col.Add(item);
                        dic[item.Xh].Isduplicate = true;
                        item.Isduplicate = true;
                    }
                }
                //while循环结束
            }
            // The outer dictionary is empty when no rows match, and it only holds groups that
            // appeared in the reader.
            return list;
            #endregion
        }
    }
}
