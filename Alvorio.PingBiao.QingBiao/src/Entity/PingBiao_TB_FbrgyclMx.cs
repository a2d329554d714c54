/*
 * Loads rows of the PingBiao_TB_FbrgyclMx table for one BiaoDuanGuid and turns each into an
 * instance of this same class, which serves both as the row model and as the loader. Each GetItems
 * overload picks SQL text for the provider and runs it through the Database taken from the
 * QingBiaoBase given to the constructor. It copies non-null columns into a new model and files the
 * model in nested dictionaries whose innermost key is Clbh. A row whose Clbh cannot be added to
 * its innermost dictionary goes instead into the instance field col, which GetRepeatQD returns.
 * All three overloads share col and none clears it, so call GetRepeatQD after the loads whose
 * rejected rows are wanted.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;
namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <summary>
    /// Serializable covers every field, including qbBase and col, so binary serialization of an
    /// instance also takes in the QingBiaoBase it holds and any rows collected in col.
    /// </summary>
    [Serializable]
    public class PingBiao_TB_FbrgyclMx
    {
            /// <summary>
            /// No GetItems overload sets _BelongXiaQuCode, _OperateUserName, _OperateDate, _Row_ID,
            /// _YearFlag or _RowGuid, so loaded models keep null, DateTime.MinValue or 0 in them.
            /// </summary>
            private string _BelongXiaQuCode;
            private string _OperateUserName;
            private DateTime _OperateDate;
            private int _Row_ID;
            private string _YearFlag;
            private string _RowGuid;
            private string _Bz;
            private string _DanWeiGCName;
            private string _DanWeiName;
            private string _DanWeiGuid;
            private string _Xh;
            private string _RcjId;
            private string _Clbh;
            private string _Mc;
            private string _Ggxh;
            private string _Dw;
            /// <summary>
            /// _Sl, _Dj and _Hj are decimals, so a NULL or rejected column value leaves them at 0
            /// rather than null, and a stored zero looks the same as a missing value. GetItems
            /// reads Hj from the table as is; nothing here computes it from Sl and Dj.
            /// </summary>
            private decimal _Sl;
            private decimal _Dj;
            private decimal _Hj;
            private string _BiaoDuanGuid;
            private string _DanWeiGCNO;
            private string _DuoQueX;
            private string _ISValidCheckTZ;
            private string _Is_Error_TZ;
            private string _Dw_OK;
            /// <summary>
            /// _Dj_OK is the only numeric field among the *_OK fields; like _Dj it stays 0 when the
            /// column is NULL or fails the helper check.
            /// </summary>
            private decimal _Dj_OK;
            private string _ISBiaoDi;
            private string _GCType;
            private string _Mc_OK;
            private string _Ggxh_OK;
            /// <summary>
            /// Supplies the Database for every GetItems overload; each model built during a load
            /// receives this same reference through the constructor.
            /// </summary>
            QingBiaoBase qbBase;

            /// <summary>
            /// Holds rows whose Clbh could not be added to their innermost dictionary, appended in
            /// read order by any overload. It belongs to this instance, is never reset, and
            /// GetRepeatQD hands out this same object.
            /// </summary>
            System.Collections.ObjectModel.Collection<PingBiao_TB_FbrgyclMx> col = new System.Collections.ObjectModel.Collection<PingBiao_TB_FbrgyclMx>();

            /// <summary>
            /// The properties never touch qbBase; it is read only by GetItems, so an instance built
            /// with null works as a plain data holder but any load on it throws when it reads
            /// qbBase.Db.
            /// </summary>
            public PingBiao_TB_FbrgyclMx(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }


        public string BelongXiaQuCode
        {
            set { _BelongXiaQuCode=value; }
            get { return _BelongXiaQuCode; }
        }
        public string OperateUserName
        {
            set { _OperateUserName=value; }
            get { return _OperateUserName; }
        }
        public DateTime OperateDate
        {
            set { _OperateDate=value; }
            get { return _OperateDate; }
        }
        public int Row_ID
        {
            set { _Row_ID = value; }
            get { return _Row_ID; }
        }
        public string YearFlag
        {
            set { _YearFlag=value; }
            get { return _YearFlag; }
        }
        /// <summary>
        /// 自动生成Guid【程序必填】
        /// </summary>
        public string RowGuid
        {
            set { _RowGuid=value; }
            get { return _RowGuid; }
        }
        /// <summary>
        /// 备注【程序必填】
        /// </summary>
        public string Bz
        {
            set { _Bz=value; }
            get { return _Bz; }
        }
        /// <summary>
        /// 标段段落单位工程名权限控制用单位工程名【程序必填】
        /// </summary>
        public string DanWeiGCName
        {
            set { _DanWeiGCName=value; }
            get { return _DanWeiGCName; }
        }
        /// <summary>
        /// 标段段落的单位名称，【单位名称是作为包含关系的rcj必须节点，作为层级关系的控制权限时使用】【程序必填】
        /// </summary>
        public string DanWeiName
        {
            set { _DanWeiName=value; }
            get { return _DanWeiName; }
        }
        /// <summary>
        /// 标段段落的单位的GUID【作为层级关系的控制权限时使用】【程序必填】
        /// </summary>
        public string DanWeiGuid
        {
            // DanWeiGuid is the outer dictionary key of the one-argument GetItems and a filter
            // value in the other two.
            set { _DanWeiGuid=value; }
            get { return _DanWeiGuid; }
        }
        /// <summary>
        /// 序号
        /// </summary>
        public string Xh
        {
            set { _Xh=value; }
            get { return _Xh; }
        }
        /// <summary>
        /// 定额章节ID
        /// </summary>
        public string RcjId
        {
            set { _RcjId=value; }
            get { return _RcjId; }
        }
        /// <summary>
        /// 材料编号
        /// </summary>
        public string Clbh
        {
            // Clbh is the innermost dictionary key in every GetItems overload. Within one group
            // only the first row with a given Clbh is kept in the dictionary, and a null Clbh
            // cannot be a key at all, so such rows end up in col.
            set { _Clbh=value; }
            get { return _Clbh; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Mc
        {
            set { _Mc=value; }
            get { return _Mc; }
        }
        /// <summary>
        /// 规格型号
        /// </summary>
        public string Ggxh
        {
            set { _Ggxh=value; }
            get { return _Ggxh; }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string Dw
        {
            set { _Dw=value; }
            get { return _Dw; }
        }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal Sl
        {
            set { _Sl=value; }
            get { return _Sl; }
        }
        /// <summary>
        /// 单价 
        /// </summary>
        public decimal Dj
        {
            set { _Dj=value; }
            get { return _Dj; }
        }
        /// <summary>
        /// 合价
        /// </summary>
        public decimal Hj
        {
            set { _Hj=value; }
            get { return _Hj; }
        }
        /// <summary>
        /// 标段的GUID【用作数据查询的必要条件】【程序必填】
        /// </summary>
        public string BiaoDuanGuid
        {
            // The two-argument GetItems sets this from its parameter rather than from the row,
            // because its column list does not include BiaoDuanGuid.
            set { _BiaoDuanGuid=value; }
            get { return _BiaoDuanGuid; }
        }
        /// <summary>
        /// 单位工程号【用作快速匹配条件】【程序必填】
        /// </summary>
        public string DanWeiGCNO
        {
            // DanWeiGCNO is the grouping key in the one- and two-argument overloads. There the key
            // comes from ToString() on the raw value, while this property stays null when the
            // column is NULL.
            set { _DanWeiGCNO=value; }
            get { return _DanWeiGCNO; }
        }
        /// <summary>
        /// 多缺项
        /// </summary>
        public string DuoQueX
        {
            set { _DuoQueX = value; }
            get { return _DuoQueX; }
        }
        /// <summary>
        /// 投标文件 使用
        /// </summary>
        public string ISValidCheckTZ
        {
            // ISValidCheckTZ, Is_Error_TZ and ISBiaoDi are held as strings, not bools; GetItems
            // copies whatever text the column holds without interpreting it.
            set { _ISValidCheckTZ = value; }
            get { return _ISValidCheckTZ; }
        }
        /// <summary>
        /// 是否与投标文件数据有误
        /// </summary>
        public string Is_Error_TZ
        {
            set { _Is_Error_TZ = value; }
            get { return _Is_Error_TZ; }
        }
        /// <summary>
        /// 是否为标底文件数据
        /// </summary>
        public string ISBiaoDi
        {
            set { _ISBiaoDi = value; }
            get { return _ISBiaoDi; }
        }
        /// <summary>
        /// 单位工程类型
        /// </summary>
        public string GCType
        {
            set { _GCType = value; }
            get { return _GCType; }
        }
        /// <summary>
        /// 依据清单单位
        /// </summary>
        public string Dw_OK
        {
            set { _Dw_OK = value; }
            get { return _Dw_OK; }
        }
        /// <summary>
        /// 依据清单单价
        /// </summary>
        public decimal Dj_OK
        {
            set { _Dj_OK = value; }
            get { return _Dj_OK; }
        }

        /// <summary>
        /// 依据清单名称
        /// </summary>
        public string Mc_OK
        {
            set { _Mc_OK = value; }
            get { return _Mc_OK; }
        }

        /// <summary>
        /// 依据清单规格型号
        /// </summary>
        public string Ggxh_OK
        {
            set { _Ggxh_OK = value; }
            get { return _Ggxh_OK; }
        }

        /// <summary>
        /// Returns the live col field, not a copy, so clearing or adding to the result changes what
        /// later calls see. It holds rejected rows from every GetItems call made on this instance
        /// so far and is empty before the first load.
        /// </summary>
        public Collection<PingBiao_TB_FbrgyclMx> GetRepeatQD()
        {
            return col;
        }

        /// <summary>
        /// Loads every row of one BiaoDuanGuid into three levels keyed by DanWeiGuid, then
        /// DanWeiGCNO, then Clbh. For rows (A,01,C1), (A,01,C1), (A,02,C1) read in that order,
        /// t2[A][01][C1] is the first row and t2[A][02][C1] the third, and the second goes to col.
        /// Groups are created when first seen, so an unmatched BiaoDuanGuid returns an empty,
        /// non-null dictionary.
        /// </summary>
        public Dictionary<string, Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>>> GetItems(string BiaoDuanGuid)
        {
            Dictionary<string, Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>>> t2 = new Dictionary<string, Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>>>();

            Database db = qbBase.Db;
            // The System.Data.OracleClient provider names parameters with a ':' prefix and the
            // other branch uses '@'. The test is an exact match on the provider factory's full
            // type name, so any other factory gets the '@' text.
            string SQL = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory"
             ? "SELECT * FROM PingBiao_TB_FbrgyclMx WHERE  BiaoDuanGuid=@BiaoDuanGuid "
             : "SELECT * FROM PingBiao_TB_FbrgyclMx WHERE  BiaoDuanGuid=:BiaoDuanGuid ";
            DbCommand dc = db.GetSqlStringCommand(SQL);
            // ADO.NET treats a CommandTimeout of 0 as no limit, so a large tender waits for the
            // whole result rather than timing out.
            dc.CommandTimeout = 0;

            // The GUID is bound as a parameter instead of being pasted into the SQL text, so its
            // value is passed to the provider as data.
            db.AddInParameter(dc, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);

            // The using block disposes the reader even when a conversion throws partway through.
            // In that case the exception leaves the method, so t2 is never returned, but rows
            // already added to col stay there.
            using (System.Data.IDataReader dr = db.ExecuteReader(dc))
            {
                while (dr.Read())
                {
                    // Keys come from ToString() on the raw values, so rows whose DanWeiGuid or
                    // DanWeiGCNO is NULL still get a key and share one group. The model's own
                    // DanWeiGuid and DanWeiGCNO properties stay null for those rows.
                    string DanWeiGuid = dr["DanWeiGuid"].ToString();
                    string DanWeiGCNO = dr["DanWeiGCNO"].ToString();
                    Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>> t = null;
                    // Finds or creates the DanWeiGuid group before the model is built, so the
                    // group exists even if its only row later lands in col instead.
                    if (t2.ContainsKey(DanWeiGuid))
                    {
                        t = t2[DanWeiGuid];
                    }
                    else
                    {
                        t = new Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>>();
                        t2.Add(DanWeiGuid, t);

                    }

                    // Same find-or-create step one level down, for DanWeiGCNO inside the current
                    // DanWeiGuid group.
                    Dictionary<string, PingBiao_TB_FbrgyclMx> ts = null;
                    if (t.ContainsKey(DanWeiGCNO))
                    {
                        ts = t[DanWeiGCNO];
                    }
                    else
                    {
                        ts = new Dictionary<string, PingBiao_TB_FbrgyclMx>();
                        t.Add(DanWeiGCNO, ts);
                    }

                    // Each row gets a fresh model that shares qbBase. The model's own col stays
                    // empty, because rejected rows are added to the col of the instance running
                    // the load.
                    PingBiao_TB_FbrgyclMx model = new PingBiao_TB_FbrgyclMx(qbBase);


                    // Text columns are copied only when the value is not DBNull, so a NULL leaves
                    // the property null while an empty string in the table is kept as an empty
                    // string.
                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        model.Bz = Convert.ToString(dr["Bz"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        model.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        model.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        model.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["RcjId"]))
                    {
                        model.RcjId = Convert.ToString(dr["RcjId"]);
                    }
                    if (!Convert.IsDBNull(dr["Clbh"]))
                    {
                        model.Clbh = Convert.ToString(dr["Clbh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        model.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Ggxh"]))
                    {
                        model.Ggxh = Convert.ToString(dr["Ggxh"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        model.Dw = Convert.ToString(dr["Dw"]);
                    }

                    // Numeric columns pass through ComFunction.IsNotDBNullOrEmpty before
                    // Convert.ToDecimal, and a value it rejects leaves the field at 0. A value it
                    // accepts that Convert.ToDecimal cannot parse throws and ends the whole load.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Sl"]))
                    {
                        model.Sl = Convert.ToDecimal(dr["Sl"]);
                    }


                    if (ComFunction.IsNotDBNullOrEmpty(dr["Dj"]))
                    {
                        model.Dj = Convert.ToDecimal(dr["Dj"]);
                    }


                    if (ComFunction.IsNotDBNullOrEmpty(dr["Hj"]))
                    {
                        model.Hj = Convert.ToDecimal(dr["Hj"]);
                    }
                    // BiaoDuanGuid is read back from the row even though the WHERE clause already
                    // fixed it, so the model carries the stored value.
                    if (!Convert.IsDBNull(dr["BiaoDuanGuid"]))
                    {
                        model.BiaoDuanGuid = Convert.ToString(dr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        model.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DuoQueX"]))
                    {
                        model.DuoQueX = Convert.ToString(dr["DuoQueX"]);
                    }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"]))
                    {
                        model.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Is_Error_TZ"]))
                    {
                        model.Is_Error_TZ = Convert.ToString(dr["Is_Error_TZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw_OK"]))
                    {
                        model.Dw_OK = Convert.ToString(dr["Dw_OK"]);
                    }
                    // Dj_OK is the only *_OK column read as a number; Dw_OK, Mc_OK and Ggxh_OK are
                    // copied as text.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Dj_OK"]))
                    {
                        model.Dj_OK = Convert.ToDecimal(dr["Dj_OK"]);
                    }

                    if (!Convert.IsDBNull(dr["ISBiaoDi"]))
                    {
                        model.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        model.GCType = Convert.ToString(dr["GCType"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc_OK"]))
                    {
                        model.Mc_OK = Convert.ToString(dr["Mc_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["Ggxh_OK"]))
                    {
                        model.Ggxh_OK = Convert.ToString(dr["Ggxh_OK"]);
                    }
                    // Dictionary.Add throws on a key already present and on a null key, and the
                    // bare catch turns either case into an entry in col. The dictionary therefore
                    // keeps the first row per Clbh in each DanWeiGCNO group, and col receives the
                    // later ones in read order.
                    try
                    {
                        ts.Add(model.Clbh, model);
                    }
                    catch
                    {
                        col.Add(model);
                    }
                }
            }

            // The nested dictionaries are new on every call, while col keeps growing across calls
            // on the same instance.
            return t2;
        }

        /// <summary>
        /// Filters on all three keys and returns a flat dictionary keyed by Clbh, with no grouping
        /// levels since every matching row shares one DanWeiGuid and DanWeiGCNO. No matching rows
        /// gives an empty dictionary; duplicate or null Clbh rows go to col as in the other
        /// overloads.
        /// </summary>
        public Dictionary<string, PingBiao_TB_FbrgyclMx> GetItems(string BiaoDuanGuid, string DanWeiGCNO, string DanWeiGuid)
        {
            Dictionary<string, PingBiao_TB_FbrgyclMx> ts = new Dictionary<string, PingBiao_TB_FbrgyclMx>();

            Database db = qbBase.Db;
            // Same provider test as the one-argument overload, now with three placeholders; a row
            // is returned only when all three columns equal their parameters.
            string SQL = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory"
             ? "SELECT * FROM PingBiao_TB_FbrgyclMx WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO AND DanWeiGuid=@DanWeiGuid "
             : "SELECT * FROM PingBiao_TB_FbrgyclMx WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dc = db.GetSqlStringCommand(SQL);
            dc.CommandTimeout = 0;

            // The parameter names match the placeholder names in both SQL variants, so adding a
            // filter means changing both strings and adding a matching parameter here.
            db.AddInParameter(dc, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dc, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            db.AddInParameter(dc, "DanWeiGuid", DbType.String, DanWeiGuid);

            using (System.Data.IDataReader dr = db.ExecuteReader(dc))
            {
                while (dr.Read())
                {


                    // The row mapping repeats the one-argument overload column for column,
                    // including reading BiaoDuanGuid, DanWeiGCNO and DanWeiGuid back from the row.
                    PingBiao_TB_FbrgyclMx model = new PingBiao_TB_FbrgyclMx(qbBase);


                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        model.Bz = Convert.ToString(dr["Bz"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        model.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        model.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        model.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["RcjId"]))
                    {
                        model.RcjId = Convert.ToString(dr["RcjId"]);
                    }
                    if (!Convert.IsDBNull(dr["Clbh"]))
                    {
                        model.Clbh = Convert.ToString(dr["Clbh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        model.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Ggxh"]))
                    {
                        model.Ggxh = Convert.ToString(dr["Ggxh"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        model.Dw = Convert.ToString(dr["Dw"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["Sl"]))
                    {
                        model.Sl = Convert.ToDecimal(dr["Sl"]);
                    }


                    if (ComFunction.IsNotDBNullOrEmpty(dr["Dj"]))
                    {
                        model.Dj = Convert.ToDecimal(dr["Dj"]);
                    }


                    if (ComFunction.IsNotDBNullOrEmpty(dr["Hj"]))
                    {
                        model.Hj = Convert.ToDecimal(dr["Hj"]);
                    }
                    if (!Convert.IsDBNull(dr["BiaoDuanGuid"]))
                    {
                        model.BiaoDuanGuid = Convert.ToString(dr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        model.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DuoQueX"]))
                    {
                        model.DuoQueX = Convert.ToString(dr["DuoQueX"]);
                    }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"]))
                    {
                        model.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Is_Error_TZ"]))
                    {
                        model.Is_Error_TZ = Convert.ToString(dr["Is_Error_TZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw_OK"]))
                    {
                        model.Dw_OK = Convert.ToString(dr["Dw_OK"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Dj_OK"]))
                    {
                        model.Dj_OK = Convert.ToDecimal(dr["Dj_OK"]);
                    }

                    if (!Convert.IsDBNull(dr["ISBiaoDi"]))
                    {
                        model.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        model.GCType = Convert.ToString(dr["GCType"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc_OK"]))
                    {
                        model.Mc_OK = Convert.ToString(dr["Mc_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["Ggxh_OK"]))
                    {
                        model.Ggxh_OK = Convert.ToString(dr["Ggxh_OK"]);
                    }
                    // All rows share one dictionary here, so the first row per Clbh is kept and
                    // later ones are added to col in read order.
                    try
                    {
                        ts.Add(model.Clbh, model);
                    }
                    catch
                    {
                        col.Add(model);
                    }

                }
            }

            // Unlike the grouping overloads, the result is only the innermost level, so callers
            // who need DanWeiGCNO or DanWeiGuid must read them from each model.
            return ts;
        }

        /// <summary>
        /// Loads one DanWeiGuid within one BiaoDuanGuid, grouped by DanWeiGCNO and then Clbh. This
        /// gives the same shape as one DanWeiGuid entry in the one-argument overload's result,
        /// built with its own narrower query.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>> GetItems(string BiaoDuanGuid, string DanWeiGuid)
        {
            Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>> t2 = new Dictionary<string, Dictionary<string, PingBiao_TB_FbrgyclMx>>();

            Database db = qbBase.Db;
            // The column list names every column mapped below except BiaoDuanGuid, so the mapping
            // must not read dr["BiaoDuanGuid"], which would throw on a column the reader does not
            // have. A column added to the mapping has to be added to both SQL variants here as
            // well.
            string SQL = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory"
             ? "SELECT Bz,DanWeiGCName,DanWeiName,DanWeiGuid,Xh,RcjId,Clbh,Mc,Ggxh,Dw,Sl,Dj,Hj,DanWeiGCNO,DuoQueX,ISValidCheckTZ,Is_Error_TZ,Dw_OK,Dj_OK,ISBiaoDi,GCType,Mc_OK,Ggxh_OK FROM PingBiao_TB_FbrgyclMx WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid "
             : "SELECT Bz,DanWeiGCName,DanWeiName,DanWeiGuid,Xh,RcjId,Clbh,Mc,Ggxh,Dw,Sl,Dj,Hj,DanWeiGCNO,DuoQueX,ISValidCheckTZ,Is_Error_TZ,Dw_OK,Dj_OK,ISBiaoDi,GCType,Mc_OK,Ggxh_OK FROM PingBiao_TB_FbrgyclMx WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dc = db.GetSqlStringCommand(SQL);
            dc.CommandTimeout = 0;

            db.AddInParameter(dc, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dc, "DanWeiGuid", DbType.String, DanWeiGuid);

            using (System.Data.IDataReader dr = db.ExecuteReader(dc))
            {
                while (dr.Read())
                {
                    // The grouping key comes from ToString(), so rows with a NULL DanWeiGCNO share
                    // one group while their models' DanWeiGCNO stays null.
                    string DanWeiGCNO = dr["DanWeiGCNO"].ToString();
                    
                    // Finds or creates the DanWeiGCNO group; there is no DanWeiGuid level because
                    // the query fixes DanWeiGuid.
                    Dictionary<string, PingBiao_TB_FbrgyclMx> ts = null;
                    if (t2.ContainsKey(DanWeiGCNO))
                    {
                        ts = t2[DanWeiGCNO];
                    }
                    else
                    {
                        ts = new Dictionary<string, PingBiao_TB_FbrgyclMx>();
                        t2.Add(DanWeiGCNO, ts);
                    }

                    PingBiao_TB_FbrgyclMx model = new PingBiao_TB_FbrgyclMx(qbBase);


                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        model.Bz = Convert.ToString(dr["Bz"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        model.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        model.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        model.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["RcjId"]))
                    {
                        model.RcjId = Convert.ToString(dr["RcjId"]);
                    }
                    if (!Convert.IsDBNull(dr["Clbh"]))
                    {
                        model.Clbh = Convert.ToString(dr["Clbh"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        model.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["Ggxh"]))
                    {
                        model.Ggxh = Convert.ToString(dr["Ggxh"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        model.Dw = Convert.ToString(dr["Dw"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dr["Sl"]))
                    {
                        model.Sl = Convert.ToDecimal(dr["Sl"]);
                    }


                    if (ComFunction.IsNotDBNullOrEmpty(dr["Dj"]))
                    {
                        model.Dj = Convert.ToDecimal(dr["Dj"]);
                    }


                    if (ComFunction.IsNotDBNullOrEmpty(dr["Hj"]))
                    {
                        model.Hj = Convert.ToDecimal(dr["Hj"]);
                    }
                    // Set from the parameter because the query does not return BiaoDuanGuid; the
                    // WHERE clause matched the rows on this value.
                    model.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        model.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DuoQueX"]))
                    {
                        model.DuoQueX = Convert.ToString(dr["DuoQueX"]);
                    }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"]))
                    {
                        model.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Is_Error_TZ"]))
                    {
                        model.Is_Error_TZ = Convert.ToString(dr["Is_Error_TZ"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw_OK"]))
                    {
                        model.Dw_OK = Convert.ToString(dr["Dw_OK"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Dj_OK"]))
                    {
                        model.Dj_OK = Convert.ToDecimal(dr["Dj_OK"]);
                    }

                    if (!Convert.IsDBNull(dr["ISBiaoDi"]))
                    {
                        model.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        model.GCType = Convert.ToString(dr["GCType"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc_OK"]))
                    {
                        model.Mc_OK = Convert.ToString(dr["Mc_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["Ggxh_OK"]))
                    {
                        model.Ggxh_OK = Convert.ToString(dr["Ggxh_OK"]);
                    }
                    // Same fallback into col as the other overloads when the key is a duplicate or
                    // null.
                    try
                    {
                        ts.Add(model.Clbh, model);
                    }
                    catch
                    {
                        col.Add(model);
                    }
                }
            }

            // Empty but non-null when no row matches both filters; col may have grown even when
            // every group holds entries.
            return t2;
        }
    }

 
}
