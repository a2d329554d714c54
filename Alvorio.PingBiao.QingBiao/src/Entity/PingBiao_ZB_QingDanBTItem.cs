/*
 * Loads rows of the PingBiao_ZB_QingDanItem_BiaoTi table for one BiaoDuanGuid through the
 * Enterprise Library Database held by a QingBiaoBase. The class is both the row model and the
 * query entry. GetItems groups the rows by unit-project code and then by Xh, creating a new
 * instance per row that shares the same QingBiaoBase. Parameter syntax is picked by provider:
 * :name for Oracle and @name for all others.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <Description>	
    /// Entity of PingBiao_ZB_QingDanBTItem	
    /// </Description>
    [Serializable]
    public class PingBiao_ZB_QingDanBTItem
    {
        /// <summary>
        /// Key of the inner dictionaries GetItems builds. Within one group, a row whose Xh is null
        /// or already present is dropped, and the first one read is kept.
        /// </summary>
        private string _Xh;
        /// <Description>
        /// 序号
        /// 【数据类型：nvarchar   数据长度：20 】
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
        /// 【数据类型：nvarchar   数据长度：50 】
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
        private string _Bz;
        /// <Description>
        /// 备注
        /// 【数据类型：nvarchar   数据长度：70 】
        /// </Description>		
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
        private string _DanWeiGCName;
        /// <Description>
        /// 单位工程名称
        /// 【数据类型：nvarchar   数据长度：50 】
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
        private string _DanWeiGCNO;
        /// <Description>
        /// 单位工程码
        /// 【数据类型：nvarchar   数据长度：100 】
        /// </Description>		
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
        private string _QingDanNo;
        /// <Description>
        /// 清单编号
        /// 【数据类型：nvarchar   数据长度：50 】
        /// </Description>		
        public string QingDanNo
        {
            get
            {
                return _QingDanNo;
            }
            set
            {
                _QingDanNo = value;
            }
        }

        /// <summary>
        /// Filled from the ZongheTotalPrice column. Stays 0 when the column is null, judged empty,
        /// or has an empty string form.
        /// </summary>
        private decimal _ZongheTotalPrice;
        public decimal ZongheTotalPrice
        {
            get
            {
                return _ZongheTotalPrice;
            }
            set
            {
                _ZongheTotalPrice = value;
            }
        }
        /// <summary>
        /// Filled like ZongheTotalPrice: it stays 0 unless the column holds a value that passes the
        /// check and converts to decimal.
        /// </summary>
        private decimal _ZongheUnitPrice;
        public decimal ZongheUnitPrice
        {
            get
            {
                return _ZongheUnitPrice;
            }
            set
            {
                _ZongheUnitPrice = value;
            }
        }
        private decimal _Quantity;
        /// <Description>
        /// 数量
        /// 【数据类型：numeric   数据长度：9 】
        /// </Description>		
        public decimal Quantity
        {
            get
            {
                return _Quantity;
            }
            set
            {
                _Quantity = value;
            }
        }
        private string _Unit;
        /// <Description>
        /// 单位
        /// 【数据类型：nvarchar   数据长度：50 】
        /// </Description>		
        public string Unit
        {
            get
            {
                return _Unit;
            }
            set
            {
                _Unit = value;
            }
        }


        /// <summary>
        /// Unlike the other entity classes in this document, this one fills Row_ID from the row. A
        /// null Row_ID leaves it at 0.
        /// </summary>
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

        /// <summary>
        /// GetItems reads the database from qbBase and passes the same QingBiaoBase to each row
        /// instance it creates.
        /// </summary>
        public PingBiao_ZB_QingDanBTItem(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }
        private QingBiaoBase qbBase;

        public Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanBTItem>> GetItems(string BiaoDuanGuid)
        {
            // Outer keys are DanWeiGCNO values and inner keys are Xh. For example, rows (A,1),
            // (A,2), (B,1) give {A:{1,2}, B:{1}}, and with no matching rows the result is empty.
            Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanBTItem>> dic = new Dictionary<string, Dictionary<string, PingBiao_ZB_QingDanBTItem>>();
            Database db = qbBase.Db;
            // Any provider whose factory string differs from the Oracle client factory type name
            // gets @name; Oracle gets :name.
            string strSql = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? @"SELECT Row_ID,Xh,Mc,Bz,BiaoDuanGuid,DanWeiGCName,DanWeiGCNO,QingDanNo,Quantity,ZongheTotalPrice,ZongheUnitPrice,Unit FROM PingBiao_ZB_QingDanItem_BiaoTi WHERE  BiaoDuanGuid=@BiaoDuanGuid"
                : @"SELECT Row_ID,Xh,Mc,Bz,BiaoDuanGuid,DanWeiGCName,DanWeiGCNO,QingDanNo,Quantity,ZongheTotalPrice,ZongheUnitPrice,Unit FROM PingBiao_ZB_QingDanItem_BiaoTi WHERE  BiaoDuanGuid=:BiaoDuanGuid";
            DbCommand dbCommand = db.GetSqlStringCommand(strSql);
            // A timeout of 0 lets the command wait without limit.
            dbCommand.CommandTimeout = 0;
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    // DBNull.ToString() gives the empty string, so rows with no unit-project code
                    // are grouped under the key "".
                    string DANWEIGCNO = dataReader["DanWeiGCNO"].ToString();
                    Dictionary<string, PingBiao_ZB_QingDanBTItem> subdic = null;
                    // A group is created on the first row with a new code and reused for later
                    // ones.
                    if (dic.ContainsKey(DANWEIGCNO))
                    {
                        subdic = dic[DANWEIGCNO];
                    }
                    else
                    {
                        subdic = new Dictionary<string, PingBiao_ZB_QingDanBTItem>();
                        dic.Add(DANWEIGCNO, subdic);
                    }
                    PingBiao_ZB_QingDanBTItem model = new PingBiao_ZB_QingDanBTItem(qbBase);
                    // The value is set from the argument; the BiaoDuanGuid column in the select
                    // list is not read.
                    model.BiaoDuanGuid = BiaoDuanGuid;
                    if (!Convert.IsDBNull(dataReader["Row_ID"]))
                    {
                        model.Row_ID = Convert.ToInt32(dataReader["Row_ID"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Xh"]))
                    {
                        model.Xh = Convert.ToString(dataReader["Xh"]);
                    }
                    if (!Convert.IsDBNull(dataReader["Mc"]))
                    {
                        model.Mc = Convert.ToString(dataReader["Mc"]);
                    }

                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["ZongheTotalPrice"]))
                    {
                        // If the check passes but the string form is empty, "0" is converted,
                        // giving 0. Otherwise the string form is parsed under the current culture;
                        // for example, a stored 12.5 becomes "12.5" and then 12.5m with a dot
                        // decimal separator.
                        model.ZongheTotalPrice = Convert.ToDecimal(dataReader["ZongheTotalPrice"].ToString() == "" ? "0" : dataReader["ZongheTotalPrice"].ToString());
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["ZongheUnitPrice"]))
                    {
                        model.ZongheUnitPrice = Convert.ToDecimal(dataReader["ZongheUnitPrice"].ToString() == "" ? "0" : dataReader["ZongheUnitPrice"].ToString());
                    }

                    if (!Convert.IsDBNull(dataReader["Bz"]))
                    {
                        model.Bz = Convert.ToString(dataReader["Bz"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCNO"]))
                    {
                        model.DanWeiGCNO = Convert.ToString(dataReader["DanWeiGCNO"]);
                    }
                    if (!Convert.IsDBNull(dataReader["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(dataReader["DanWeiGCName"]);
                    }
                    if (ComFunction.IsNotDBNullOrEmpty(dataReader["Quantity"]))
                    {
                        // Same conversion as the prices: an empty string form becomes "0", and any
                        // other form is parsed as a decimal string.
                        model.Quantity = Convert.ToDecimal(dataReader["Quantity"].ToString()==""?"0" : dataReader["Quantity"].ToString());
                    }
                    if (!Convert.IsDBNull(dataReader["Unit"]))
                    {
                        model.Unit = Convert.ToString(dataReader["Unit"]);
                    }
                    // Dictionary.Add throws for a null or repeated Xh, and the empty catch skips
                    // that row. Its group stays in the outer dictionary even if every row of it is
                    // skipped.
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
