/*
 * Loads rows of the PingBiao_ZB_MeasureItem_Main table through the Enterprise Library Database
 * held by a QingBiaoBase. Each row carries a serial Xh, a name Mc, a calculation basis Jsjc, a
 * rate Fl and a category Xmlb. The class is both the row model and the query entry. One GetItems
 * overload returns the rows of one BiaoDuanGuid and DANWEIGCNO keyed by Xh; the other returns
 * every row of a BiaoDuanGuid grouped by unit-project code and then Xh. SQL text is chosen by
 * provider so Oracle gets colon-prefixed parameters, and each row becomes a new instance sharing
 * the caller's QingBiaoBase.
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
    /// Entity of PingBiao_ZB_MeasureItem_Main	
    /// </Description>
    [Serializable]
    public class PingBiao_ZB_MeasureItem_Main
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
        /// Copied from the GCType column by both GetItems overloads, and left null when that column
        /// is null.
        /// </summary>
        private string _GCType;

        public string GCType
        {
            get { return _GCType; }
            set { _GCType = value; }
        }
        /// <summary>
        /// Xh is the key of every dictionary GetItems builds. Rows with a null Xh, or one already
        /// seen in the same group, are left out of the result.
        /// </summary>
        private string _Xh;
        /// <Description>
        /// 序号
        /// 【数据类型：nvarchar   数据长度：30 】
        /// </Description>		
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
        private string _Mc;
        /// <Description>
        /// 名称
        /// 【数据类型：nvarchar   数据长度：300 】
        /// </Description>		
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
        /// <summary>
        /// Filter value in the two-argument GetItems and outer grouping key in the one-argument
        /// overload.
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
        /// <summary>
        /// Stored as text in the table and read as a plain string, with no parsing of the basis it
        /// describes.
        /// </summary>
        private string _Jsjc;
        /// <Description>
        /// 计算基础
        /// 【数据类型：text   数据长度：16 】
        /// </Description>		
        public string Jsjc
        {
            get
            {
                return _Jsjc;
            }
            set
            {
                _Jsjc = value;
            }
        }
        /// <summary>
        /// Stays 0 when the column is null or ComFunction.IsNotDBNullOrEmpty rejects it, so 0 does
        /// not distinguish a stored zero rate from a missing one.
        /// </summary>
        private decimal _Fl;
        /// <Description>
        /// 费率
        /// 【数据类型：numeric   数据长度：5 】
        /// </Description>		
        public decimal Fl
        {
            get
            {
                return _Fl;
            }
            set
            {
                _Fl = value;
            }
        }
        private string _Xmlb;
        /// <Description>
        /// 项目类别
        /// 【数据类型：nvarchar   数据长度：20 】
        /// </Description>		
        public string Xmlb
        {
            get
            {
                return _Xmlb;
            }
            set
            {
                _Xmlb = value;
            }
        }
        /// <summary>
        /// GetItems reads the database from qbBase, and every row instance it creates is given this
        /// same QingBiaoBase.
        /// </summary>
        public PingBiao_ZB_MeasureItem_Main(QingBiaoBase qbBase)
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
        public Dictionary<string, PingBiao_ZB_MeasureItem_Main> GetItems(string BiaoDuanGuid, string DANWEIGCNO)
        {
            // The result holds the rows of one BiaoDuanGuid and DANWEIGCNO keyed by Xh. It is
            // empty, not null, when nothing matches.
            Dictionary<string, PingBiao_ZB_MeasureItem_Main> dic = new Dictionary<string, PingBiao_ZB_MeasureItem_Main>();
            Database db = qbBase.Db;
            // Non-Oracle text uses @name and filters xh<>'', which also drops a null xh because a
            // comparison with null is not true. The Oracle text uses :name and xh is not null,
            // since Oracle stores an empty string as null. Both therefore leave out rows without
            // an Xh.
            string strSql = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? @"SELECT * FROM PingBiao_ZB_MeasureItem_Main WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DANWEIGCNO=@DANWEIGCNO AND xh<>''"
                : @"SELECT * FROM PingBiao_ZB_MeasureItem_Main WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DANWEIGCNO=:DANWEIGCNO AND xh is not null";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            // A timeout of 0 removes the limit, so the query waits as long as the database needs.
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DANWEIGCNO", DbType.String, DANWEIGCNO);
            // The using block closes the reader even when a conversion inside the loop throws.
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    PingBiao_ZB_MeasureItem_Main model = new PingBiao_ZB_MeasureItem_Main(qbBase);
                    // Unlike the grouped overload, BiaoDuanGuid is read from the row here, because
                    // SELECT * returns it.
                    if (!Convert.IsDBNull(dataReader["BiaoDuanGuid"]))
                    {
                        model.BiaoDuanGuid = Convert.ToString(dataReader["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(dataReader["GCType"]))
                    {
                        model.GCType = Convert.ToString(dataReader["GCType"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Xh"]))
                    {
                        model.Xh = Convert.ToString(dataReader["Xh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Mc"]))
                    {
                        model.Mc = Convert.ToString(dataReader["Mc"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGcNO"]))
                    {
                        model.DanWeiGcNO = Convert.ToString(dataReader["DanWeiGcNO"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dataReader["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Jsjc"]))
                    {
                        model.Jsjc = Convert.ToString(dataReader["Jsjc"]);
                    }
                    // Convert.ToDecimal is reached only after the check, so a null Fl is never
                    // converted and the property keeps 0.
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Fl"]))
                    {
                        model.Fl = Convert.ToDecimal(dataReader["Fl"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Xmlb"]))
                    {
                        model.Xmlb = Convert.ToString(dataReader["Xmlb"]);
                    }
                    // Dictionary.Add throws on a repeated or null Xh, and the empty catch skips
                    // that row, keeping the first one read. For example, Xh values 1, 2, 2 give
                    // two entries.
                    try
                    {
                        dic.Add(model.Xh, model);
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
        public Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem_Main>> GetItems(string BiaoDuanGuid)
        {
            // Outer keys are DANWEIGCNO values and inner keys are Xh. For example, rows (A,1),
            // (A,2), (B,1) give {A:{1,2}, B:{1}}. No Xh filter is applied in this overload.
            Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem_Main>> dic = new Dictionary<string, Dictionary<string, PingBiao_ZB_MeasureItem_Main>>();
            Database db = qbBase.Db;
            string strSql = "";
            // Only Oracle gets :name; OleDb and every other provider share the same @name text.
            if (db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory")
            {
                strSql = @"SELECT GCType,Xh,Mc,DanWeiGcNO,DanWeiGCName,Jsjc,Fl,Xmlb FROM PingBiao_ZB_MeasureItem_Main WHERE  BiaoDuanGuid=:BiaoDuanGuid";
            }
            else if (db.DbProviderFactory.ToString() == "System.Data.OleDb.OleDbFactory")
            {
                strSql = @"SELECT GCType,Xh,Mc,DanWeiGcNO,DanWeiGCName,Jsjc,Fl,Xmlb FROM PingBiao_ZB_MeasureItem_Main WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }
            else
            {
                strSql = @"SELECT GCType,Xh,Mc,DanWeiGcNO,DanWeiGCName,Jsjc,Fl,Xmlb FROM PingBiao_ZB_MeasureItem_Main WHERE  BiaoDuanGuid=@BiaoDuanGuid";
            }
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    // DBNull.ToString() is the empty string, so rows with no unit-project code
                    // collect under the key "".
                    string DANWEIGCNO = dataReader["DANWEIGCNO"].ToString();
                    Dictionary<string, PingBiao_ZB_MeasureItem_Main> subdic = null;
                    // A group is created on the first row with a new code and reused for later
                    // rows, giving one outer entry per distinct code.
                    if (dic.ContainsKey(DANWEIGCNO))
                    {
                        subdic = dic[DANWEIGCNO];
                    }
                    else
                    {
                        subdic = new Dictionary<string, PingBiao_ZB_MeasureItem_Main>();
                        dic.Add(DANWEIGCNO, subdic);
                    }
                    PingBiao_ZB_MeasureItem_Main model = new PingBiao_ZB_MeasureItem_Main(qbBase);
                    // BiaoDuanGuid is not selected, so the argument is stored instead.
                    model.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dataReader["GCType"]))
                    {
                        model.GCType = Convert.ToString(dataReader["GCType"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Xh"]))
                    {
                        model.Xh = Convert.ToString(dataReader["Xh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Mc"]))
                    {
                        model.Mc = Convert.ToString(dataReader["Mc"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGcNO"]))
                    {
                        model.DanWeiGcNO = Convert.ToString(dataReader["DanWeiGcNO"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dataReader["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Jsjc"]))
                    {
                        model.Jsjc = Convert.ToString(dataReader["Jsjc"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Fl"]))
                    {
                        model.Fl = Convert.ToDecimal(dataReader["Fl"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Xmlb"]))
                    {
                        model.Xmlb = Convert.ToString(dataReader["Xmlb"]);
                    }
                    // This query has no Xh filter, so rows without an Xh reach this point and are
                    // skipped here, as are repeats. Their group was already created, so it can end
                    // up empty.
                    try
                    {
                        subdic.Add(model.Xh, model);
                    }
                    catch
                    { }
                }
            }
            return dic;
        }
    }
}
