/*
 * Holds one row of the PingBiao_TB_CaiLiaoZGMX table and loads sets of such rows for a
 * BiaoDuanGuid through three GetItems overloads. Each overload narrows the query further and nests
 * its results by DanWeiGuid, then DanWeiGCNO, then Clbh. Each runs a parameterised query through
 * the Enterprise Library Database taken from the QingBiaoBase given to the constructor, choosing
 * the parameter marker by provider. It copies each non-null column into a new entity that shares
 * that QingBiaoBase. A row whose Clbh cannot be added to its innermost dictionary goes to this
 * instance's col list, which GetRepeatQD exposes and which is never cleared here.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Alvorio.PingBiao.QingBiao.Entity
{
///<summary>
/// 实体
///</summary>
    [Serializable()]
    public class PingBiao_TB_CaiLiaoZGMX
    {
        /// <summary>
        /// qbBase supplies the Database that every GetItems call reads through qbBase.Db, so an
        /// instance built with null fails only when a loader runs, not here.
        /// </summary>
        public PingBiao_TB_CaiLiaoZGMX(QingBiaoBase qbBase)
        {
             this.qbBase = qbBase;
        }
#region 属性定义
        /// <summary>
        /// These first six fields, through _RowGuid, are set only through their properties. No
        /// GetItems overload reads them, even the SELECT * one, so loaded entities keep null,
        /// DateTime.MinValue or 0 here.
        /// </summary>
        private string _BelongXiaQuCode;
        private string _OperateUserName;
        private DateTime _OperateDate;
        private int _Row_ID;
        private string _YearFlag;
        private string _RowGuid;
        /// <summary>
        /// From here on each field matches a column of the same name, and every GetItems overload
        /// copies it from the reader. The exception is BiaoDuanGuid, which two overloads take from
        /// their argument instead.
        /// </summary>
        private string _Xh;
        private string _Mc;
        private string _Ggxh;
        private string _Dw;
        /// <summary>
        /// The decimal fields (_Sl, _Dj, _Hj, _Hj_OK, _Dj_OK) are guarded by
        /// ComFunction.IsNotDBNullOrEmpty before conversion, while the string fields are guarded
        /// only by Convert.IsDBNull. Either way a skipped column leaves 0 or null.
        /// </summary>
        private decimal _Sl;
        private decimal _Dj;
        private decimal _Hj;
        private string _Bz;
        private string _BiaoDuanGuid;
        private string _DanWeiGuid;
        private string _DanWeiName;
        private string _DanWeiGCNO;
        private string _RcjId;
        private string _Clbh;
        private string _DanWeiGCName;
        private decimal _Hj_OK;
        private string _ISBiaoDi;
        private string _DuoQueX;
        private string _ISMathErrCheckTZ;
        private string _GCType;
        private string _ISValidCheckTZ;
        private string _Mc_OK;
        private string _Ggxh_OK;
        private string _Dw_OK;
        private decimal _Dj_OK;
        /// <summary>
        /// Set once by the constructor and handed on to every entity the loaders create, so all of
        /// them share one database source.
        /// </summary>
        private QingBiaoBase qbBase;
        /// <summary>
        /// Collects entities that could not be keyed by Clbh in a GetItems result. It belongs to
        /// the instance that ran the query, so the entities created inside the loops each have
        /// their own col, which stays empty.
        /// </summary>
        private System.Collections.ObjectModel.Collection<PingBiao_TB_CaiLiaoZGMX> col =  new System.Collections.ObjectModel.Collection<PingBiao_TB_CaiLiaoZGMX>();
        /// <summary>
        /// Returns the live collection rather than a copy, so callers see rows added by later
        /// GetItems calls and can change the list. After two loads on one instance it holds the
        /// collisions of both.
        /// </summary>
        public System.Collections.ObjectModel.Collection<PingBiao_TB_CaiLiaoZGMX> GetRepeatQD()
        {
            return col;
        }


        /// <summary>
        /// Plain get/set wrappers with no validation or change tracking; the loaders assign through
        /// them one column at a time.
        /// </summary>
        public string BelongXiaQuCode
        {
            get
            {
                return  _BelongXiaQuCode;
            }
            set
            {
                _BelongXiaQuCode = value;
            }
        }

        public string OperateUserName
        {
            get
            {
                return  _OperateUserName;
            }
            set
            {
                _OperateUserName = value;
            }
        }

        public DateTime OperateDate
        {
            get
            {
                return  _OperateDate;
            }
            set
            {
                _OperateDate = value;
            }
        }

        public int Row_ID
        {
            get
            {
                return  _Row_ID;
            }
            set
            {
                _Row_ID = value;
            }
        }

        public string YearFlag
        {
            get
            {
                return  _YearFlag;
            }
            set
            {
                _YearFlag = value;
            }
        }

        public string RowGuid
        {
            get
            {
                return  _RowGuid;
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
                return  _Xh;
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
                return  _Mc;
            }
            set
            {
                _Mc = value;
            }
        }

        public string Ggxh
        {
            get
            {
                return  _Ggxh;
            }
            set
            {
                _Ggxh = value;
            }
        }

        public string Dw
        {
            get
            {
                return  _Dw;
            }
            set
            {
                _Dw = value;
            }
        }

        public decimal Sl
        {
            get
            {
                return  _Sl;
            }
            set
            {
                _Sl = value;
            }
        }

        public decimal Dj
        {
            get
            {
                return  _Dj;
            }
            set
            {
                _Dj = value;
            }
        }

        public decimal Hj
        {
            get
            {
                return  _Hj;
            }
            set
            {
                _Hj = value;
            }
        }

        public string Bz
        {
            get
            {
                return  _Bz;
            }
            set
            {
                _Bz = value;
            }
        }
        /// <summary>
        /// The first and third GetItems overloads fill this from the method argument, not the
        /// reader, because their column lists leave BiaoDuanGuid out.
        /// </summary>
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
        public string DanWeiGuid
        {
            get
            {
                return _DanWeiGuid;
            }
            set
            {
                _DanWeiGuid = value;
            }
        }
        public string DanWeiName
        {
            get
            {
                return _DanWeiName;
            }
            set
            {
                _DanWeiName = value;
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
        public string RcjId
        {
            get
            {
                return _RcjId;
            }
            set
            {
                _RcjId = value;
            }
        }
        /// <summary>
        /// Clbh is the innermost dictionary key in every GetItems result. An entity whose Clbh
        /// stayed null because the column was DBNull cannot be used as a key and ends up in col.
        /// </summary>
        public string Clbh
        {
            get
            {
                return _Clbh;
            }
            set
            {
                _Clbh = value;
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
        public decimal Hj_OK
        {
            get
            {
                return _Hj_OK;
            }
            set
            {
                _Hj_OK = value;
            }
        }
        public string ISBiaoDi
        {
            get
            {
                return _ISBiaoDi;
            }
            set
            {
                _ISBiaoDi = value;
            }
        }
        public string DuoQueX
        {
            get
            {
                return _DuoQueX;
            }
            set
            {
                _DuoQueX = value;
            }
        }
        public string ISMathErrCheckTZ
        {
            get
            {
                return _ISMathErrCheckTZ;
            }
            set
            {
                _ISMathErrCheckTZ = value;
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
        public string ISValidCheckTZ
        {
            get
            {
                return _ISValidCheckTZ;
            }
            set
            {
                _ISValidCheckTZ = value;
            }
        }
        public string Mc_OK
        {
            get
            {
                return _Mc_OK;
            }
            set
            {
                _Mc_OK = value;
            }
        }
        public string Ggxh_OK
        {
            get
            {
                return _Ggxh_OK;
            }
            set
            {
                _Ggxh_OK = value;
            }
        }
        public string Dw_OK
        {
            get
            {
                return _Dw_OK;
            }
            set
            {
                _Dw_OK = value;
            }
        }
        public decimal Dj_OK
        {
            get
            {
                return _Dj_OK;
            }
            set
            {
                _Dj_OK = value;
            }
        }
#endregion
        /// <summary>
        /// Returns every row for the BiaoDuanGuid, nested as DanWeiGuid, then DanWeiGCNO, then
        /// Clbh. For rows (A,1,C01), (A,1,C02), (A,2,C01), (A,1,C01), r["A"]["1"] holds C01 and C02
        /// and r["A"]["2"] holds C01, while the fourth row goes to col. No matching rows give an
        /// empty dictionary.
        /// </summary>
        public Dictionary<string, Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>>> GetItems(string BiaoDuanGuid)
        {
            Dictionary<string, Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>>> r = new Dictionary<string, Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>>>();

            Database db = qbBase.Db;
            // The factory's string form is compared with the OracleClient factory type name. That
            // provider gets the :name marker, and any other provider gets @name; the SQL text is
            // otherwise identical.
            string strSql = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? "SELECT Xh,Mc,Ggxh,Dw,Sl,Dj,Hj,Bz,DanWeiGuid,DanWeiName,DanWeiGCNO,RcjId,Clbh,DanWeiGCName,Hj_OK,ISBiaoDi,DuoQueX,ISMathErrCheckTZ,GCType,ISValidCheckTZ,Mc_OK,Ggxh_OK,Dw_OK,Dj_OK FROM PingBiao_TB_CaiLiaoZGMX WHERE  BiaoDuanGuid=@BiaoDuanGuid " : "SELECT Xh,Mc,Ggxh,Dw,Sl,Dj,Hj,Bz,DanWeiGuid,DanWeiName,DanWeiGCNO,RcjId,Clbh,DanWeiGCName,Hj_OK,ISBiaoDi,DuoQueX,ISMathErrCheckTZ,GCType,ISValidCheckTZ,Mc_OK,Ggxh_OK,Dw_OK,Dj_OK FROM PingBiao_TB_CaiLiaoZGMX WHERE  BiaoDuanGuid=:BiaoDuanGuid ";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            // A CommandTimeout of 0 means ADO.NET waits without limit, so a large BiaoDuanGuid is
            // never cut off, but a blocked query never returns either.
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            // The using block disposes the reader even when a conversion below throws. Such an
            // exception leaves the method, and the partly built result is lost.
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    // The grouping keys come from ToString, so a DBNull DanWeiGuid or DanWeiGCNO
                    // becomes an empty-string key instead of being skipped. Keys compare with the
                    // default case-sensitive string comparer.
                    string DanWeiGCNO = dataReader["DanWeiGCNO"].ToString();
                    string DanWeiGuid = dataReader["DanWeiGuid"].ToString();
                    Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>> singer1 = null;
                    // Finds or creates the per-DanWeiGuid level: the first row for a DanWeiGuid
                    // creates it, and later rows reuse it.
                    if (r.ContainsKey(DanWeiGuid))
                    {
                        singer1 = r[DanWeiGuid];
                    }
                    else
                    {
                        singer1 = new Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>>();
                        r.Add(DanWeiGuid, singer1);
                    }
                   
                    // The same find-or-create step one level down, keyed by DanWeiGCNO within the
                    // current DanWeiGuid. Equal DanWeiGCNO values under different DanWeiGuid
                    // values therefore stay apart.
                    Dictionary<string, PingBiao_TB_CaiLiaoZGMX> singer = null;
                    if (singer1.ContainsKey(DanWeiGCNO))
                    {
                        singer = singer1[DanWeiGCNO];
                    }
                    else
                    {
                        singer = new Dictionary<string, PingBiao_TB_CaiLiaoZGMX>();
                        singer1.Add(DanWeiGCNO,singer);
                    }

                    // Each row becomes a fresh entity sharing this instance's qbBase. Any column
                    // that is DBNull leaves the matching field at its default.
                    PingBiao_TB_CaiLiaoZGMX entity = new PingBiao_TB_CaiLiaoZGMX(qbBase);
                    if (!Convert.IsDBNull(dataReader["Xh"]))
                    {
                      entity.Xh=Convert.ToString(dataReader["Xh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Mc"]))
                    {
                      entity.Mc=Convert.ToString(dataReader["Mc"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Ggxh"]))
                    {
                      entity.Ggxh=Convert.ToString(dataReader["Ggxh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Dw"]))
                    {
                      entity.Dw=Convert.ToString(dataReader["Dw"]);
                    }
                    // A value that passes the check but is not numeric makes Convert.ToDecimal
                    // throw, which aborts the whole load, not just this row.
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Sl"]))
                    {
                      entity.Sl=Convert.ToDecimal(dataReader["Sl"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Dj"]))
                    {
                      entity.Dj=Convert.ToDecimal(dataReader["Dj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Hj"]))
                    {
                      entity.Hj=Convert.ToDecimal(dataReader["Hj"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Bz"]))
                    {
                      entity.Bz=Convert.ToString(dataReader["Bz"]);
                    }
                    // BiaoDuanGuid is not among the selected columns, so every entity in this
                    // result carries the queried argument.
                    entity.BiaoDuanGuid= BiaoDuanGuid;
                    if (!Convert.IsDBNull(dataReader["DanWeiGuid"]))
                    {
                      entity.DanWeiGuid=Convert.ToString(dataReader["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiName"]))
                    {
                      entity.DanWeiName=Convert.ToString(dataReader["DanWeiName"]);
                    }
                    // Unlike the grouping key above, a DBNull here leaves the property null, while
                    // the row is still filed under the empty-string key.
                    if (!Convert.IsDBNull(dataReader["DanWeiGCNO"]))
                    {
                      entity.DanWeiGCNO=Convert.ToString(dataReader["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dataReader["RcjId"]))
                    {
                      entity.RcjId=Convert.ToString(dataReader["RcjId"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Clbh"]))
                    {
                      entity.Clbh=Convert.ToString(dataReader["Clbh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCName"]))
                    {
                      entity.DanWeiGCName=Convert.ToString(dataReader["DanWeiGCName"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Hj_OK"]))
                    {
                      entity.Hj_OK=Convert.ToDecimal(dataReader["Hj_OK"]);
                    }
                    if (!Convert.IsDBNull(dataReader["ISBiaoDi"]))
                    {
                      entity.ISBiaoDi=Convert.ToString(dataReader["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DuoQueX"]))
                    {
                      entity.DuoQueX=Convert.ToString(dataReader["DuoQueX"]);
                    }
                    if (!Convert.IsDBNull(dataReader["ISMathErrCheckTZ"]))
                    {
                      entity.ISMathErrCheckTZ=Convert.ToString(dataReader["ISMathErrCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dataReader["GCType"]))
                    {
                      entity.GCType=Convert.ToString(dataReader["GCType"]);
                    }
                    if (!Convert.IsDBNull(dataReader["ISValidCheckTZ"]))
                    {
                      entity.ISValidCheckTZ=Convert.ToString(dataReader["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Mc_OK"]))
                    {
                      entity.Mc_OK=Convert.ToString(dataReader["Mc_OK"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Ggxh_OK"]))
                    {
                      entity.Ggxh_OK=Convert.ToString(dataReader["Ggxh_OK"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Dw_OK"]))
                    {
                      entity.Dw_OK=Convert.ToString(dataReader["Dw_OK"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Dj_OK"]))
                    {
                      entity.Dj_OK=Convert.ToDecimal(dataReader["Dj_OK"]);
                    }
                    // Dictionary.Add throws on a key already present or on a null Clbh. The bare
                    // catch sends the entity to col in those cases, or on any other exception from
                    // Add, so one such row does not stop the load. The first row with a given Clbh
                    // keeps the slot; later ones exist only in col.
                    try
                    {
                        singer.Add(entity.Clbh, entity);
                    }
                    catch
                    {
                        col.Add(entity);
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// Returns a flat Clbh-keyed dictionary for one BiaoDuanGuid, DanWeiGCNO and DanWeiGuid
        /// combination. It uses SELECT *, so the BiaoDuanGuid column itself is read. All three
        /// filters must match; no match gives an empty dictionary.
        /// </summary>
        public Dictionary<string, PingBiao_TB_CaiLiaoZGMX> GetItems(string BiaoDuanGuid, string DanWeiGCNO, string DanWeiGuid)
        {
            Dictionary<string, PingBiao_TB_CaiLiaoZGMX> r = new Dictionary<string, PingBiao_TB_CaiLiaoZGMX>();

            Database db = qbBase.Db;
            // Same provider test as the first overload; only the parameter marker differs between
            // the two statements.
            string strSql = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ?
                             "SELECT * FROM PingBiao_TB_CaiLiaoZGMX WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO AND DanWeiGuid=@DanWeiGuid " :
                             "SELECT * FROM PingBiao_TB_CaiLiaoZGMX WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            // 0 again removes the command time limit.
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            db.AddInParameter(dbCommand, "DanWeiGuid", DbType.String, DanWeiGuid);
            
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    // SELECT * may return more columns than are read below, and extra ones such as
                    // RowGuid or OperateDate are ignored. Reading a column name the table lacks
                    // would throw from the reader indexer.
                    PingBiao_TB_CaiLiaoZGMX entity = new PingBiao_TB_CaiLiaoZGMX(qbBase);
                    if (!Convert.IsDBNull(dataReader["Xh"]))
                    {
                        entity.Xh = Convert.ToString(dataReader["Xh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Mc"]))
                    {
                        entity.Mc = Convert.ToString(dataReader["Mc"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Ggxh"]))
                    {
                        entity.Ggxh = Convert.ToString(dataReader["Ggxh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Dw"]))
                    {
                        entity.Dw = Convert.ToString(dataReader["Dw"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Sl"]))
                    {
                        entity.Sl = Convert.ToDecimal(dataReader["Sl"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Dj"]))
                    {
                        entity.Dj = Convert.ToDecimal(dataReader["Dj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Hj"]))
                    {
                        entity.Hj = Convert.ToDecimal(dataReader["Hj"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Bz"]))
                    {
                        entity.Bz = Convert.ToString(dataReader["Bz"]);
                    }
                    // Unlike the other overloads, BiaoDuanGuid comes from the row. The WHERE
                    // clause makes it equal to the argument under the database's own comparison
                    // rules.
                    if (!Convert.IsDBNull(dataReader["BiaoDuanGuid"]))
                    {
                        entity.BiaoDuanGuid = Convert.ToString(dataReader["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGuid"]))
                    {
                        entity.DanWeiGuid = Convert.ToString(dataReader["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiName"]))
                    {
                        entity.DanWeiName = Convert.ToString(dataReader["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCNO"]))
                    {
                        entity.DanWeiGCNO = Convert.ToString(dataReader["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dataReader["RcjId"]))
                    {
                        entity.RcjId = Convert.ToString(dataReader["RcjId"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Clbh"]))
                    {
                        entity.Clbh = Convert.ToString(dataReader["Clbh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCName"]))
                    {
                        entity.DanWeiGCName = Convert.ToString(dataReader["DanWeiGCName"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Hj_OK"]))
                    {
                        entity.Hj_OK = Convert.ToDecimal(dataReader["Hj_OK"]);
                    }
                    if (!Convert.IsDBNull(dataReader["ISBiaoDi"]))
                    {
                        entity.ISBiaoDi = Convert.ToString(dataReader["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DuoQueX"]))
                    {
                        entity.DuoQueX = Convert.ToString(dataReader["DuoQueX"]);
                    }
                    if (!Convert.IsDBNull(dataReader["ISMathErrCheckTZ"]))
                    {
                        entity.ISMathErrCheckTZ = Convert.ToString(dataReader["ISMathErrCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dataReader["GCType"]))
                    {
                        entity.GCType = Convert.ToString(dataReader["GCType"]);
                    }
                    if (!Convert.IsDBNull(dataReader["ISValidCheckTZ"]))
                    {
                        entity.ISValidCheckTZ = Convert.ToString(dataReader["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Mc_OK"]))
                    {
                        entity.Mc_OK = Convert.ToString(dataReader["Mc_OK"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Ggxh_OK"]))
                    {
                        entity.Ggxh_OK = Convert.ToString(dataReader["Ggxh_OK"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Dw_OK"]))
                    {
                        entity.Dw_OK = Convert.ToString(dataReader["Dw_OK"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Dj_OK"]))
                    {
                        entity.Dj_OK = Convert.ToDecimal(dataReader["Dj_OK"]);
                    }
                    

                   
                        // Rows are keyed only by Clbh because the query already fixes the other
                        // three values. A second row with the same Clbh, or one with a null Clbh,
                        // goes to col instead. For rows C01, C02, C01, the result holds C01 and
                        // C02, and col gains the second C01.
                        try
                        {
                            r.Add(entity.Clbh, entity);
                        }
                        catch
                        {
                            col.Add(entity);
                        }
                }
            }
            return r;
        }

        /// <summary>
        /// Returns one DanWeiGuid's rows for a BiaoDuanGuid, grouped by DanWeiGCNO and then keyed
        /// by Clbh. This matches the shape of a single entry of the first overload's result.
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>> GetItems(string BiaoDuanGuid, string DanWeiGuid)
        {
            Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>> r = new Dictionary<string, Dictionary<string, PingBiao_TB_CaiLiaoZGMX>>();

            Database db = qbBase.Db;
            // Selects the same column list as the first overload with DanWeiGuid added to the
            // filter, so BiaoDuanGuid is again not read from the row.
            string strSql = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? "SELECT Xh,Mc,Ggxh,Dw,Sl,Dj,Hj,Bz,DanWeiGuid,DanWeiName,DanWeiGCNO,RcjId,Clbh,DanWeiGCName,Hj_OK,ISBiaoDi,DuoQueX,ISMathErrCheckTZ,GCType,ISValidCheckTZ,Mc_OK,Ggxh_OK,Dw_OK,Dj_OK FROM PingBiao_TB_CaiLiaoZGMX WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid " : "SELECT Xh,Mc,Ggxh,Dw,Sl,Dj,Hj,Bz,DanWeiGuid,DanWeiName,DanWeiGCNO,RcjId,Clbh,DanWeiGCName,Hj_OK,ISBiaoDi,DuoQueX,ISMathErrCheckTZ,GCType,ISValidCheckTZ,Mc_OK,Ggxh_OK,Dw_OK,Dj_OK FROM PingBiao_TB_CaiLiaoZGMX WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            // 0 again removes the command time limit.
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DanWeiGuid", DbType.String, DanWeiGuid);

            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    // A DBNull DanWeiGCNO becomes the empty-string key. For rows (1, C01), (null,
                    // C05), (1, C01), r["1"] holds C01 and r[""] holds C05, with the third row in
                    // col.
                    string DanWeiGCNO = dataReader["DanWeiGCNO"].ToString();

                    Dictionary<string, PingBiao_TB_CaiLiaoZGMX> singer = null;
                    // Finds or creates the DanWeiGCNO group; the first row for a DanWeiGCNO
                    // creates it, and later rows reuse it.
                    if (r.ContainsKey(DanWeiGCNO))
                    {
                        singer = r[DanWeiGCNO];
                    }
                    else
                    {
                        singer = new Dictionary<string, PingBiao_TB_CaiLiaoZGMX>();
                        r.Add(DanWeiGCNO, singer);
                    }


                    PingBiao_TB_CaiLiaoZGMX entity = new PingBiao_TB_CaiLiaoZGMX(qbBase);
                    if (!Convert.IsDBNull(dataReader["Xh"]))
                    {
                        entity.Xh = Convert.ToString(dataReader["Xh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Mc"]))
                    {
                        entity.Mc = Convert.ToString(dataReader["Mc"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Ggxh"]))
                    {
                        entity.Ggxh = Convert.ToString(dataReader["Ggxh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Dw"]))
                    {
                        entity.Dw = Convert.ToString(dataReader["Dw"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Sl"]))
                    {
                        entity.Sl = Convert.ToDecimal(dataReader["Sl"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Dj"]))
                    {
                        entity.Dj = Convert.ToDecimal(dataReader["Dj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Hj"]))
                    {
                        entity.Hj = Convert.ToDecimal(dataReader["Hj"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Bz"]))
                    {
                        entity.Bz = Convert.ToString(dataReader["Bz"]);
                    }
                    // Filled from the argument since the column is not selected, so every entity
                    // here carries the queried BiaoDuanGuid.
                    entity.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dataReader["DanWeiGuid"]))
                    {
                        entity.DanWeiGuid = Convert.ToString(dataReader["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiName"]))
                    {
                        entity.DanWeiName = Convert.ToString(dataReader["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCNO"]))
                    {
                        entity.DanWeiGCNO = Convert.ToString(dataReader["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dataReader["RcjId"]))
                    {
                        entity.RcjId = Convert.ToString(dataReader["RcjId"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Clbh"]))
                    {
                        entity.Clbh = Convert.ToString(dataReader["Clbh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCName"]))
                    {
                        entity.DanWeiGCName = Convert.ToString(dataReader["DanWeiGCName"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Hj_OK"]))
                    {
                        entity.Hj_OK = Convert.ToDecimal(dataReader["Hj_OK"]);
                    }
                    if (!Convert.IsDBNull(dataReader["ISBiaoDi"]))
                    {
                        entity.ISBiaoDi = Convert.ToString(dataReader["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DuoQueX"]))
                    {
                        entity.DuoQueX = Convert.ToString(dataReader["DuoQueX"]);
                    }
                    if (!Convert.IsDBNull(dataReader["ISMathErrCheckTZ"]))
                    {
                        entity.ISMathErrCheckTZ = Convert.ToString(dataReader["ISMathErrCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dataReader["GCType"]))
                    {
                        entity.GCType = Convert.ToString(dataReader["GCType"]);
                    }
                    if (!Convert.IsDBNull(dataReader["ISValidCheckTZ"]))
                    {
                        entity.ISValidCheckTZ = Convert.ToString(dataReader["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Mc_OK"]))
                    {
                        entity.Mc_OK = Convert.ToString(dataReader["Mc_OK"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Ggxh_OK"]))
                    {
                        entity.Ggxh_OK = Convert.ToString(dataReader["Ggxh_OK"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Dw_OK"]))
                    {
                        entity.Dw_OK = Convert.ToString(dataReader["Dw_OK"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Dj_OK"]))
                    {
                        entity.Dj_OK = Convert.ToDecimal(dataReader["Dj_OK"]);
                    }
                    // Same collision rule as the other overloads, and the same col list.
                    // Collisions from this call join those from earlier loads on this instance.
                    try
                    {
                        singer.Add(entity.Clbh, entity);
                    }
                    catch 
                    {
                        col.Add(entity);
                    }
                }
            }
            return r;
        }

    } //Class PingBiao_TB_CaiLiaoZGMX
}//Namespace Alvorio.PingBiao.QingBiao.Entity
