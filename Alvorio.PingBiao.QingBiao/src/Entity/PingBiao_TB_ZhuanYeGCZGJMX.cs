/*
 * Reads one table of rows for a given section and unit back from the configured database and turns
 * each row into an instance of this same class, one instance per row. Each returned instance
 * shares the QingBiaoBase passed to the constructor, whose Db property supplies the connection.
 * GetItems comes in two overloads. One returns a flat map keyed by Xh for one unit project code.
 * The other returns a map keyed by DanWeiGCNO whose values are maps keyed by Xh. Rows that cannot
 * be added to a map under their Xh are kept in an instance-level collection that GetRepeatQD
 * exposes, so callers read it after calling GetItems on the same instance.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Alvorio.PingBiao.QingBiao.Entity;

namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <summary>
    /// 专业工程暂估价
    /// </summary>
	[Serializable]	
    public  class PingBiao_TB_ZhuanYeGCZGJMX
	{
	    #region Model
        QingBiaoBase qbBase;
        /// <summary>
        /// The qbBase given here is the only source of the database handle for both GetItems
        /// overloads, and it is handed on to every row object those methods create.
        /// </summary>
        public PingBiao_TB_ZhuanYeGCZGJMX(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }
		/// <summary>
		/// Neither GetItems overload fills BelongXiaQuCode, OperateUserName, OperateDate, Row_ID,
		/// YearFlag or RowGuid, so on loaded rows these keep their type defaults (null,
		/// DateTime.MinValue, 0).
		/// </summary>
		private string _BelongXiaQuCode;
		private string _OperateUserName;
		private DateTime _OperateDate;
		private int _Row_ID;
		private string _YearFlag;
		private string _RowGuid;
		private string _Mc;

		private decimal _Je;

		private string _Bz;

		private string _BiaoDuanGuid;

		private string _DanWeiGuid;

		private string _DanWeiName;
		private string _DanWeiGCNO;
		private string _DanWeiGCName;
		private string _Xh;
		private string _Gcnr;
		private string _GCType;
        private string _Mc_OK;
        private string _Gcnr_OK;
        private string _Je_OK;
        private string _ISBiaoDi;
        private string _ISValidCheckTZ;
        private string _DuoQueX;

	
        /// <summary>
        /// Shared by both GetItems overloads on this instance and never cleared in this class, so
        /// rejected rows from successive calls pile up here in read order.
        /// </summary>
        Collection<PingBiao_TB_ZhuanYeGCZGJMX> col = new Collection<PingBiao_TB_ZhuanYeGCZGJMX>();
        /// <summary>
        /// Returns the field itself rather than a copy, so rows rejected by a later GetItems call
        /// also show up in a collection the caller already holds.
        /// </summary>
        public Collection<PingBiao_TB_ZhuanYeGCZGJMX> GetRepeatQD()
        {
            return col;
        }

		
		public string BelongXiaQuCode
		{
			set{ _BelongXiaQuCode=value;}
			get{return _BelongXiaQuCode;}
		}
		public string OperateUserName
		{
			set{ _OperateUserName=value;}
			get{return _OperateUserName;}
		}
		public DateTime OperateDate
		{
			set{ _OperateDate=value;}
			get{return _OperateDate;}
		}
		public int Row_ID
		{
			set{ _Row_ID=value;}
			get{return _Row_ID;}
		}
		public string YearFlag
		{
			set{ _YearFlag=value;}
			get{return _YearFlag;}
		}
		public string RowGuid
		{
			set{ _RowGuid=value;}
			get{return _RowGuid;}
		}
		public string Mc
		{
			set{ _Mc=value;}
			get{return _Mc;}
		}
		public decimal Je
		{
			set{ _Je=value;}
			get{return _Je;}
		}
		public string Bz
		{
			set{ _Bz=value;}
			get{return _Bz;}
		}
		public string BiaoDuanGuid
		{
			set{ _BiaoDuanGuid=value;}
			get{return _BiaoDuanGuid;}
		}
		public string DanWeiGuid
		{
			set{ _DanWeiGuid=value;}
			get{return _DanWeiGuid;}
		}
		/// <summary>
		/// 单位名称
		/// </summary>
		public string DanWeiName
		{
			set{ _DanWeiName=value;}
			get{return _DanWeiName;}
		}
		/// <summary>
		/// 单位工程编码
		/// </summary>
		public string DanWeiGCNO
		{
			set{ _DanWeiGCNO=value;}
			get{return _DanWeiGCNO;}
		}
		/// <summary>
		/// 单位工程名称
		/// </summary>
		public string DanWeiGCName
		{
			set{ _DanWeiGCName=value;}
			get{return _DanWeiGCName;}
		}
		/// <summary>
		/// 序号
		/// </summary>
		public string Xh
		{
			set{ _Xh=value;}
			get{return _Xh;}
		}
		/// <summary>
		/// 工程内容
		/// </summary>
		public string Gcnr
		{
			set{ _Gcnr=value;}
			get{return _Gcnr;}
		}
		/// <summary>
		/// 工程类型
		/// </summary>
		public string GCType
		{
			set{ _GCType=value;}
			get{return _GCType;}
		}
        public string Mc_OK
        {
            set { _Mc_OK = value; }
            get { return _Mc_OK; }
        }		
        public string Gcnr_OK
        {
            set { _Gcnr_OK = value; }
            get { return _Gcnr_OK; }
        }		
        public string Je_OK
        {
            set { _Je_OK = value; }
            get { return _Je_OK; }
        }
        public string ISBiaoDi
        {
            get { return _ISBiaoDi; }
            set { _ISBiaoDi = value; }
        }
        public string ISValidCheckTZ
        {
            get { return _ISValidCheckTZ; }
            set { _ISValidCheckTZ = value; }
        }
        public string DuoQueX
        {
            get { return _DuoQueX; }
            set { _DuoQueX = value; }
        }
		#endregion Model


        /// <summary>
        /// 获取已中标的暂估价
        /// </summary>
        public Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX> GetItems(string BiaoDuanGuid, string DanWeiGCNO, string DanWeiGuid)
        {
            // Keyed by Xh; the first row seen for a given Xh wins and later ones go to col.
            Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX> RetrunList = new Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX>();
            Database db = qbBase.Db;
            string strSql = "";
            // The provider factory's type name picks the parameter marker: ':' for
            // System.Data.OracleClient and '@' for every other provider, with otherwise identical
            // SQL.
            if (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory")
                strSql = "SELECT * FROM PingBiao_TB_ZhuanYeGCZGJMX WHERE "
                         + "  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO AND DanWeiGuid=@DanWeiGuid ";
            else
                strSql = "SELECT * FROM PingBiao_TB_ZhuanYeGCZGJMX WHERE "
                 + "  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            // In ADO.NET a timeout of 0 means the command waits with no limit, so a slow query
            // blocks the caller instead of failing.
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            db.AddInParameter(dbCommand, "DanWeiGuid", DbType.String, DanWeiGuid);

            // The using block closes the reader even if mapping a row throws, for example when
            // Convert.ToDecimal cannot parse Je.
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    PingBiao_TB_ZhuanYeGCZGJMX model = new PingBiao_TB_ZhuanYeGCZGJMX(qbBase);
                    // Each column is copied only when it is not DBNull, so a NULL column leaves
                    // the string property at null instead of an empty string.
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        model.Mc = Convert.ToString(dr["Mc"]);
                    }
                    // Je is a decimal, so when this check rejects the value the property stays 0m
                    // and cannot be told apart from a stored zero.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Je"]))
                    {
                        model.Je = Convert.ToDecimal(dr["Je"]);
                    }


                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        model.Bz = Convert.ToString(dr["Bz"]);
                    }
                    if (!Convert.IsDBNull(dr["BiaoDuanGuid"]))
                    {
                        model.BiaoDuanGuid = Convert.ToString(dr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        model.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        model.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        model.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        model.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["Gcnr"]))
                    {
                        model.Gcnr = Convert.ToString(dr["Gcnr"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        model.GCType = Convert.ToString(dr["GCType"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc_OK"]))
                    {
                        model.Mc_OK = Convert.ToString(dr["Mc_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["Gcnr_OK"]))
                    {
                        model.Gcnr_OK = Convert.ToString(dr["Gcnr_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["Je_OK"]))
                    {
                        model.Je_OK = Convert.ToString(dr["Je_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["ISBiaoDi"]))
                    {
                        model.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"]))
                    {
                        model.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["DuoQueX"]))
                    {
                        model.DuoQueX = Convert.ToString(dr["DuoQueX"]);
                    }
                    // Dictionary.Add throws on a repeated key and on a null key, so a row with a
                    // duplicate Xh or a NULL Xh lands in col instead. Example: Xh values "1", "2",
                    // "1" give a map holding "1" (first row) and "2", and the third row goes to
                    // col.
                    try
                    {
                        RetrunList.Add(model.Xh, model);
                    }
                    catch
                    {
                        col.Add(model);
                    }
                }
            }
            return RetrunList;
        }

        /// <summary>
        /// 获取已中标的暂估价
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX>> GetItems(string BiaoDuanGuid, string DanWeiGuid)
        {
            // The outer key is the unit project code and the inner key is Xh. For example, rows
            // (A,1), (B,1), (A,1) yield {A:{1}, B:{1}}, and the third row goes to col.
            Dictionary<string, Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX>> RetrunList = new Dictionary<string, Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX>>();
            Database db = qbBase.Db;
            string strSql = "";
            // Same provider switch as the three-argument overload. This query filters only by
            // section and unit, so it spans every unit project code.
            if (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory")
                strSql = "SELECT Mc,Je,Bz,DanWeiGuid,DanWeiName,DanWeiGCName,DanWeiGCNO,DanWeiGCName,Xh,Gcnr,GCType,Mc_OK,Gcnr_OK,Je_OK,ISBiaoDi,ISValidCheckTZ,DuoQueX FROM PingBiao_TB_ZhuanYeGCZGJMX WHERE "
                         + "  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid ";
            else
                strSql = "SELECT Mc,Je,Bz,DanWeiGuid,DanWeiName,DanWeiGCName,DanWeiGCNO,DanWeiGCName,Xh,Gcnr,GCType,Mc_OK,Gcnr_OK,Je_OK,ISBiaoDi,ISValidCheckTZ,DuoQueX FROM PingBiao_TB_ZhuanYeGCZGJMX WHERE "
                 + "  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid ";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DanWeiGuid", DbType.String, DanWeiGuid);

            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    // The key comes from ToString on the raw value rather than from the
                    // DBNull-guarded property, so a NULL code still gets a group even though
                    // model.DanWeiGCNO stays null.
                    string key = dr["DanWeiGCNO"].ToString();
                    Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX> RetrunChildList = null;
                    // Looks up or creates the inner map before the row is mapped, so a group
                    // exists for the code even when this row is later rejected by the Add below.
                    if (RetrunList.ContainsKey(key))
                    {
                        RetrunChildList = RetrunList[key];
                    }
                    else
                    {
                        RetrunChildList = new Dictionary<string, PingBiao_TB_ZhuanYeGCZGJMX>();
                        RetrunList.Add(key, RetrunChildList);
                    }

                    PingBiao_TB_ZhuanYeGCZGJMX model = new PingBiao_TB_ZhuanYeGCZGJMX(qbBase);
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        model.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Je"]))
                    {
                        model.Je = Convert.ToDecimal(dr["Je"]);
                    }


                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        model.Bz = Convert.ToString(dr["Bz"]);
                    }
                    // BiaoDuanGuid is not in this SELECT list, so it is taken from the argument.
                    // Every row matched it by the WHERE clause, so the value is the same.
                    model.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dr["DanWeiGuid"]))
                    {
                        model.DanWeiGuid = Convert.ToString(dr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiName"]))
                    {
                        model.DanWeiName = Convert.ToString(dr["DanWeiName"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        model.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dr["Xh"]))
                    {
                        model.Xh = Convert.ToString(dr["Xh"]);
                    }
                    if (!Convert.IsDBNull(dr["Gcnr"]))
                    {
                        model.Gcnr = Convert.ToString(dr["Gcnr"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        model.GCType = Convert.ToString(dr["GCType"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc_OK"]))
                    {
                        model.Mc_OK = Convert.ToString(dr["Mc_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["Gcnr_OK"]))
                    {
                        model.Gcnr_OK = Convert.ToString(dr["Gcnr_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["Je_OK"]))
                    {
                        model.Je_OK = Convert.ToString(dr["Je_OK"]);
                    }
                    if (!Convert.IsDBNull(dr["ISBiaoDi"]))
                    {
                        model.ISBiaoDi = Convert.ToString(dr["ISBiaoDi"]);
                    }
                    if (!Convert.IsDBNull(dr["ISValidCheckTZ"]))
                    {
                        model.ISValidCheckTZ = Convert.ToString(dr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(dr["DuoQueX"]))
                    {
                        model.DuoQueX = Convert.ToString(dr["DuoQueX"]);
                    }
                    // Duplicates are checked only within one unit project's inner map. The same Xh
                    // under two different codes is kept in both.
                    try
                    {
                        RetrunChildList.Add(model.Xh, model);
                    }
                    catch
                    {
                        col.Add(model);
                    }
                }
            }
            return RetrunList;
        }
	}
}
