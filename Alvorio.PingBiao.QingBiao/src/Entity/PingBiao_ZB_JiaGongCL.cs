/*
 * Loads material rows for one section from the PingBiao_ZB_JiaGongCL table into instances of this
 * class, each built with the shared QingBiaoBase whose Db gives the connection. GetItems comes in
 * two overloads. One groups every row of the section by DanWeiGCNO and then by Clbh. The other
 * returns only one unit project's rows, keyed by Clbh. Both choose the parameter marker by
 * provider and map columns one at a time, skipping NULLs. Rows whose Clbh cannot be added to the
 * target map are dropped without being kept anywhere.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Alvorio.PingBiao.QingBiao.Entity
{
	/// <summary>
    /// 加工材料
	/// </summary>
	[Serializable]	
	public class PingBiao_ZB_JiaGongCL
	{
		/// <summary>
		/// Set once by the constructor and used only for its Db property when loading rows. Each
		/// row object built by GetItems receives the same instance.
		/// </summary>
		QingBiaoBase qbBase;
        public PingBiao_ZB_JiaGongCL(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }
		private string _BelongXiaQuCode;
		private string _OperateUserName;
		private DateTime _OperateDate;
		private int _Row_ID;
		private string _YearFlag;
		private string _RowGuid;
		private string _BiaoDuanGuid;
		private string _Mc;
		private string _DanWeiGCName;
		private string _Xh;
		private string _RcjId;
		private string _Clbh;
		private string _Ggxh;
		private string _Dw;
		/// <summary>
		/// The price, total and quantity are each read from their own column by GetItems, and
		/// nothing here computes one from the others.
		/// </summary>
		private decimal _Dj;
		private decimal _Hj;
		private decimal _Sl;
		private string _Bz;
		private string _DanWeiGCNO;
		private string _GCType;

		
		/// <summary>
		/// 节点关系代码
		/// </summary>
		public string BelongXiaQuCode
		{
			set{ _BelongXiaQuCode=value;}
			get{return _BelongXiaQuCode;}
		}
		/// <summary>
		/// 操作员
		/// </summary>
		public string OperateUserName
		{
			set{ _OperateUserName=value;}
			get{return _OperateUserName;}
		}
		/// <summary>
		/// 有效操作时间
		/// </summary>
		public DateTime OperateDate
		{
			set{ _OperateDate=value;}
			get{return _OperateDate;}
		}
		/// <summary>
		/// 工程量ID
		/// </summary>
		public int Row_ID
		{
			set{ _Row_ID=value;}
			get{return _Row_ID;}
		}
		/// <summary>
		/// 时间标识
		/// </summary>
		public string YearFlag
		{
			set{ _YearFlag=value;}
			get{return _YearFlag;}
		}
		/// <summary>
		/// guid
		/// </summary>
		public string RowGuid
		{
			set{ _RowGuid=value;}
			get{return _RowGuid;}
		}
		/// <summary>
		/// 标段guid
		/// </summary>
		public string BiaoDuanGuid
		{
			set{ _BiaoDuanGuid=value;}
			get{return _BiaoDuanGuid;}
		}
		/// <summary>
		/// 名称
		/// </summary>
		public string Mc
		{
			set{ _Mc=value;}
			get{return _Mc;}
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
		/// 人材机ID
		/// </summary>
		public string RcjId
		{
			set{ _RcjId=value;}
			get{return _RcjId;}
		}
		/// <summary>
		/// 材料指引号
		/// </summary>
		public string Clbh
		{
			set{ _Clbh=value;}
			get{return _Clbh;}
		}
		/// <summary>
		/// 规格型号
		/// </summary>
		public string Ggxh
		{
			set{ _Ggxh=value;}
			get{return _Ggxh;}
		}
		/// <summary>
		/// 单位
		/// </summary>
		public string Dw
		{
			set{ _Dw=value;}
			get{return _Dw;}
		}
		/// <summary>
		/// 单价
		/// </summary>
		public decimal Dj
		{
			set{ _Dj=value;}
			get{return _Dj;}
		}
		/// <summary>
		/// 合计
		/// </summary>
		public decimal Hj
		{
			set{ _Hj=value;}
			get{return _Hj;}
		}
		/// <summary>
		/// 数量
		/// </summary>
		public decimal Sl
		{
			set{ _Sl=value;}
			get{return _Sl;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string Bz
		{
			set{ _Bz=value;}
			get{return _Bz;}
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
		/// 工程类型
		/// </summary>
		public string GCType
		{
			set{ _GCType=value;}
			get{return _GCType;}
		}

        /// <summary>
        /// 获取已中标的加工材料
        /// </summary>
        public Dictionary<string, Dictionary<string, PingBiao_ZB_JiaGongCL>> GetItems(string BiaoDuanGuid)
        {
            // Outer key is the unit project code and inner key is Clbh. For example, rows (A,c1),
            // (A,c2), (B,c1) give {A:{c1,c2}, B:{c1}}.
            Dictionary<string, Dictionary<string, PingBiao_ZB_JiaGongCL>> RetrunList = new Dictionary<string, Dictionary<string, PingBiao_ZB_JiaGongCL>>();
            Database db = qbBase.Db;
            string strSql = "";
            // The provider factory's type name picks the parameter marker: ':' for
            // System.Data.OracleClient and '@' otherwise. The selected columns and the filter are
            // otherwise the same.
            if (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory")
                strSql = "SELECT Mc,DanWeiGCName,Xh,RcjId,Clbh,Ggxh,Dw,Dj,Hj,Sl,Bz,DanWeiGCNO,GCType FROM PingBiao_ZB_JiaGongCL WHERE "
                         + "  BiaoDuanGuid=@BiaoDuanGuid";
            else
                strSql = "SELECT Mc,DanWeiGCName,Xh,RcjId,Clbh,Ggxh,Dw,Dj,Hj,Sl,Bz,DanWeiGCNO,GCType FROM PingBiao_ZB_JiaGongCL WHERE "
                 + "  BiaoDuanGuid=:BiaoDuanGuid";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            // A timeout of 0 lets the query run without limit, so a large section can hold the
            // caller for as long as the database takes.
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
       
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    // ToString on the raw value means a NULL code still produces a group key while
                    // model.DanWeiGCNO stays null.
                    string key = dr["DanWeiGCNO"].ToString();
                    Dictionary<string, PingBiao_ZB_JiaGongCL> RetrunChildList = null;
                    // The inner map is fetched or created before the row is mapped, so a code can
                    // end up with an empty group if every one of its rows is rejected at the Add
                    // below.
                    if (RetrunList.ContainsKey(key))
                    {
                        RetrunChildList = RetrunList[key];
                    }
                    else
                    {
                        RetrunChildList = new Dictionary<string, PingBiao_ZB_JiaGongCL>();
                        RetrunList.Add(key, RetrunChildList);
                    }

                    PingBiao_ZB_JiaGongCL model = new PingBiao_ZB_JiaGongCL(qbBase);
                    // BiaoDuanGuid is not among the selected columns, so it is copied from the
                    // argument, which the WHERE clause guarantees every row matches.
                    model.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        model.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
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
                    if (!Convert.IsDBNull(dr["Ggxh"]))
                    {
                        model.Ggxh = Convert.ToString(dr["Ggxh"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        model.Dw = Convert.ToString(dr["Dw"]);
                    }
                    // Dj, Hj and Sl stay 0m when this check rejects the value, so a missing figure
                    // reads the same as a stored zero.
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Dj"]))
                    {
                        model.Dj =  Convert.ToDecimal(dr["Dj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Hj"]))
                    {
                        model.Hj =  Convert.ToDecimal(dr["Hj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Sl"]))
                    {
                        model.Sl =  Convert.ToDecimal(dr["Sl"]);
                    }
                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        model.Bz = Convert.ToString(dr["Bz"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        model.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        model.GCType = Convert.ToString(dr["GCType"]);
                    }
                    // The empty catch swallows the exception Dictionary.Add throws for a repeated
                    // or null Clbh. Only the first row per material number in each unit project is
                    // kept, and later ones are discarded without trace.
                    try
                    {
                        RetrunChildList.Add(model.Clbh, model);
                    }
                    catch
                    {
                    }
                }
            }
            return RetrunList;
        }

        /// <summary>
        /// 获取已中标的加工材料
        /// </summary>
        public Dictionary<string, PingBiao_ZB_JiaGongCL> GetItems(string BiaoDuanGuid, string DanWeiGCNO)
        {
            // Keyed by Clbh only, since every row here already shares the requested section and
            // unit project code.
            Dictionary<string, PingBiao_ZB_JiaGongCL> RetrunList = new Dictionary<string, PingBiao_ZB_JiaGongCL>();
            Database db = qbBase.Db;
            string strSql = "";
            // Same provider switch as the other overload. SELECT * means the reader must expose
            // every column named below, or the indexer throws.
            if (db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory")
                strSql = "SELECT * FROM PingBiao_ZB_JiaGongCL WHERE "
                         + "  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO ";
            else
                strSql = "SELECT * FROM PingBiao_ZB_JiaGongCL WHERE "
                 + "  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO ";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DanWeiGCNO", DbType.String, DanWeiGCNO);

            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {


                    PingBiao_ZB_JiaGongCL model = new PingBiao_ZB_JiaGongCL(qbBase);
                    // Unlike the grouped overload, this query returns BiaoDuanGuid, so it is read
                    // from the row and stays null if the column is NULL.
                    if (!Convert.IsDBNull(dr["BiaoDuanGuid"]))
                    {
                        model.BiaoDuanGuid = Convert.ToString(dr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dr["Mc"]))
                    {
                        model.Mc = Convert.ToString(dr["Mc"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dr["DanWeiGCName"]);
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
                    if (!Convert.IsDBNull(dr["Ggxh"]))
                    {
                        model.Ggxh = Convert.ToString(dr["Ggxh"]);
                    }
                    if (!Convert.IsDBNull(dr["Dw"]))
                    {
                        model.Dw = Convert.ToString(dr["Dw"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Dj"]))
                    {
                        model.Dj = Convert.ToDecimal(dr["Dj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Hj"]))
                    {
                        model.Hj=Convert.ToDecimal(dr["Hj"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dr["Sl"]))
                    {
                       model.Sl=Convert.ToDecimal(dr["Sl"]);
                    }
                    if (!Convert.IsDBNull(dr["Bz"]))
                    {
                        model.Bz = Convert.ToString(dr["Bz"]);
                    }
                    if (!Convert.IsDBNull(dr["DanWeiGCNO"]))
                    {
                        model.DanWeiGCNO = Convert.ToString(dr["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dr["GCType"]))
                    {
                        model.GCType = Convert.ToString(dr["GCType"]);
                    }
                    // A repeated or null Clbh makes Add throw, and the empty catch drops that row.
                    // Example: Clbh values "x", "y", "x" return a map of "x" (first row) and "y".
                    try
                    {
                        RetrunList.Add(model.Clbh, model);
                    }
                    catch
                    {
                    }
                }
            }
            // An empty map is returned when no rows match, never null.
            return RetrunList;
        }
	}
}
