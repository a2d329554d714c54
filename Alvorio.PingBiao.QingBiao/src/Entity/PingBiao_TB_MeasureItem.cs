/*
 * Loads rows of the PingBiao_TB_MeasureItem table for one BiaoDuanGuid and DanWeiGuid and turns
 * each row into an object of this same class, keyed by OrderNum. The instance that runs a query
 * acts as a loader: it supplies the database through the QingBiaoBase passed to its constructor,
 * and it gathers rows whose OrderNum repeats into its own collection, which GetRepeatQD exposes.
 * One GetItems overload also filters on DanWeiGCNO and returns a flat dictionary. The other
 * returns dictionaries grouped by DanWeiGCNO. Callers that want the repeated rows must call
 * GetRepeatQD on the same instance after a load.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Collections.ObjectModel;

namespace Alvorio.PingBiao.QingBiao.Entity
{
    /// <summary>
    /// Marked Serializable, so every instance field is part of the serialized form, including the
    /// repeat collection and the qbBase reference, not just the column values.
    /// </summary>
    [Serializable]
    public class PingBiao_TB_MeasureItem
    {
        /// <summary>
        /// Starts false and is set to true only in the two catch blocks, when a second row with the
        /// same OrderNum turns up in the same dictionary.
        /// </summary>
        private bool _isduplicate = false;
        /// <summary>
        /// True on both the row kept in the dictionary and each later row with the same OrderNum
        /// that went into the repeat collection. This lets a caller holding only the dictionary
        /// tell that an entry had rivals.
        /// </summary>
        public bool Isduplicate
        {
            get { return _isduplicate; }
            set { _isduplicate = value; }
        }
        /// <summary>
        /// Collects rows that could not enter a result dictionary because their OrderNum was
        /// already a key there. Both GetItems overloads append to this one collection and neither
        /// clears it, so repeated loads on one instance add up. A new instance is needed for a
        /// fresh list.
        /// </summary>
        private Collection<PingBiao_TB_MeasureItem> col = new Collection<PingBiao_TB_MeasureItem>();
        /// <summary>
        /// Provides the Database object through its Db property; each object a loader creates gets
        /// this same reference, so those objects can also run queries.
        /// </summary>
        private QingBiaoBase qbBase;
        /// <summary>
        /// The only constructor, so every instance, including each row object built by GetItems, is
        /// tied to a QingBiaoBase. Loading fails when Db is read if qbBase is null.
        /// </summary>
        public PingBiao_TB_MeasureItem(QingBiaoBase qbBase)
        {
            this.qbBase = qbBase;
        }
      
              private string _BelongXiaQuCode;
        public string BelongXiaQuCode
        {
            get { return _BelongXiaQuCode; }
            set { _BelongXiaQuCode = value;}
        }

              private string _OperateUserName;
        public string OperateUserName
        {
            get { return _OperateUserName; }
            set { _OperateUserName = value;}
        }

              private DateTime _OperateDate;
        public DateTime OperateDate
        {
            get { return _OperateDate; }
            set { _OperateDate = value;}
        }

              private int _Row_ID;
        public int Row_ID
        {
            get { return _Row_ID; }
            set { _Row_ID = value;}
        }

              private string _YearFlag;
        public string YearFlag
        {
            get { return _YearFlag; }
            set { _YearFlag = value;}
        }

              private string _RowGuid;
        public string RowGuid
        {
            get { return _RowGuid; }
            set { _RowGuid = value;}
        }

              private string _BiaoDuanGuid;
        public string BiaoDuanGuid
        {
            get { return _BiaoDuanGuid; }
            set { _BiaoDuanGuid = value;}
        }

              private string _MeasureItemID;
        public string MeasureItemID
        {
            get { return _MeasureItemID; }
            set { _MeasureItemID = value;}
        }

              /// <summary>
              /// Used as the key of every dictionary GetItems builds. Keys use the default string
              /// comparer, so "01" and "1", or values that differ only in case, count as different
              /// entries.
              /// </summary>
              private string _OrderNum;
        public string OrderNum
        {
            get { return _OrderNum; }
            set { _OrderNum = value;}
        }
        
              private string _MeasureItemType;
        public string MeasureItemType
        {
            get { return _MeasureItemType; }
            set { _MeasureItemType = value;}
        }

              private string _Unit;
        public string Unit
        {
            get { return _Unit; }
            set { _Unit = value;}
        }

              /// <summary>
              /// Like the other decimal columns, keeps 0m when the reader value fails the
              /// ComFunction.IsNotDBNullOrEmpty guard, so 0 cannot be told apart from an empty
              /// column after loading.
              /// </summary>
              private decimal _Quantity;
        public decimal Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value;}
        }

              private decimal _ZongHeUnitPrice;
        public decimal ZongHeUnitPrice
        {
            get { return _ZongHeUnitPrice; }
            set { _ZongHeUnitPrice = value;}
        }

              private decimal _LaborUnitPrice;
        public decimal LaborUnitPrice
        {
            get { return _LaborUnitPrice; }
            set { _LaborUnitPrice = value;}
        }

              private decimal _MaterialUnitPrice;
        public decimal MaterialUnitPrice
        {
            get { return _MaterialUnitPrice; }
            set { _MaterialUnitPrice = value;}
        }

              private decimal _MachineUnitPrice;
        public decimal MachineUnitPrice
        {
            get { return _MachineUnitPrice; }
            set { _MachineUnitPrice = value;}
        }

              private decimal _OverheadUnitPrice;
        public decimal OverheadUnitPrice
        {
            get { return _OverheadUnitPrice; }
            set { _OverheadUnitPrice = value;}
        }

              private decimal _Profit;
        public decimal Profit
        {
            get { return _Profit; }
            set { _Profit = value;}
        }

              private decimal _RiskUnitPrice;
        public decimal RiskUnitPrice
        {
            get { return _RiskUnitPrice; }
            set { _RiskUnitPrice = value;}
        }

              private decimal _ZongHeTotalPrice;
        public decimal ZongHeTotalPrice
        {
            get { return _ZongHeTotalPrice; }
            set { _ZongHeTotalPrice = value;}
        }

              /// <summary>
              /// Filled from the DANWEIGCNO column. The three-argument GetItems filters on this
              /// column, and the two-argument overload groups its results by it.
              /// </summary>
              private string _DANWEIGCNO;
        public string DANWEIGCNO
        {
            get { return _DANWEIGCNO; }
            set { _DANWEIGCNO = value;}
        }

              private string _DanWeiGCName;
        public string DanWeiGCName
        {
            get { return _DanWeiGCName; }
            set { _DanWeiGCName = value;}
        }

              private string _DanWeiGuid;
        public string DanWeiGuid
        {
            get { return _DanWeiGuid; }
            set { _DanWeiGuid = value;}
        }

              private string _DanWeiName;
        public string DanWeiName
        {
            get { return _DanWeiName; }
            set { _DanWeiName = value;}
        }

              private decimal _QuFeiJS;
        public decimal QuFeiJS
        {
            get { return _QuFeiJS; }
            set { _QuFeiJS = value;}
        }

              private decimal _FeiLv;
        public decimal FeiLv
        {
            get { return _FeiLv; }
            set { _FeiLv = value;}
        }

              private string _Gcnr;
        public string Gcnr
        {
            get { return _Gcnr; }
            set { _Gcnr = value;}
        }

              private decimal _Zcf;
        public decimal Zcf
        {
            get { return _Zcf; }
            set { _Zcf = value;}
        }

              private decimal _Fcf;
        public decimal Fcf
        {
            get { return _Fcf; }
            set { _Fcf = value;}
        }

              private string _Jsgz;
        public string Jsgz
        {
            get { return _Jsgz; }
            set { _Jsgz = value;}
        }

              private string _MeasureItemName;
        public string MeasureItemName
        {
            get { return _MeasureItemName; }
            set { _MeasureItemName = value;}
        }

              private decimal _Zgj;
        public decimal Zgj
        {
            get { return _Zgj; }
            set { _Zgj = value;}
        }

              private decimal _Zgr;
        public decimal Zgr
        {
            get { return _Zgr; }
            set { _Zgr = value;}
        }

              private string _Xmtz;
        public string Xmtz
        {
            get { return _Xmtz; }
            set { _Xmtz = value;}
        }

              private string _ISBiaoDi;
        public string ISBiaoDi
        {
            get { return _ISBiaoDi; }
            set { _ISBiaoDi = value;}
        }

              /// <summary>
              /// The _OK columns are read like their plain counterparts. Nothing in this class
              /// computes or compares them; they are only copied from the row.
              /// </summary>
              private decimal _ZongHeUnitPrice_OK;
        public decimal ZongHeUnitPrice_OK
        {
            get { return _ZongHeUnitPrice_OK; }
            set { _ZongHeUnitPrice_OK = value;}
        }

              private decimal _ZongHeTotalPrice_OK;
        public decimal ZongHeTotalPrice_OK
        {
            get { return _ZongHeTotalPrice_OK; }
            set { _ZongHeTotalPrice_OK = value;}
        }

              private string _ISValidCheckTZ;
        public string ISValidCheckTZ
        {
            get { return _ISValidCheckTZ; }
            set { _ISValidCheckTZ = value;}
        }

              private string _ISMathErrCheckTZ;
        public string ISMathErrCheckTZ
        {
            get { return _ISMathErrCheckTZ; }
            set { _ISMathErrCheckTZ = value;}
        }

              private string _GCType;
        public string GCType
        {
            get { return _GCType; }
            set { _GCType = value;}
        }

              private string _DuoQueX;
        public string DuoQueX
        {
            get { return _DuoQueX; }
            set { _DuoQueX = value;}
        }

              private string _MeasureItemName_OK;
        public string MeasureItemName_OK
        {
            get { return _MeasureItemName_OK; }
            set { _MeasureItemName_OK = value;}
        }

        /// <summary>
        /// Returns the live collection, not a copy, so a later GetItems call on this instance grows
        /// what the caller already holds. For example, after a load where OrderNum "1" occurs three
        /// times, it holds the second and third of those rows.
        /// </summary>
        public Collection<PingBiao_TB_MeasureItem> GetRepeatQD()
        {
            return col;
        }

        /// <summary>
        /// Selects every column with SELECT * for rows matching all three keys and maps each row
        /// onto a new object. For each OrderNum the first row read is kept; later rows go to the
        /// repeat collection. The reader fetches columns by name, so each column named below must
        /// exist in the table, or the indexer throws.
        /// </summary>
        public Dictionary<string,PingBiao_TB_MeasureItem> GetItems(string BiaoDuanGuid,string DanWeiGCNO,string DanWeiGuid)
        {
            // One entry per distinct OrderNum; an empty result leaves it empty instead of null.
            Dictionary<string, PingBiao_TB_MeasureItem> dic = new Dictionary<string, PingBiao_TB_MeasureItem>();
            Database db = qbBase.Db;
            // The factory's string form is compared with the OracleClient factory's type name to
            // choose the parameter marker: ':' for that provider and '@' for all others. Both
            // strings must keep the same WHERE clause.
            string sql = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ?
                "SELECT * FROM PingBiao_TB_MeasureItem WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGCNO=@DanWeiGCNO AND DanWeiGuid=@DanWeiGuid " :
                "SELECT * FROM PingBiao_TB_MeasureItem WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGCNO=:DanWeiGCNO AND DanWeiGuid=:DanWeiGuid "; 
            DbCommand dbCommand = db.GetSqlStringCommand(sql);
            // A CommandTimeout of 0 makes the command wait with no time limit, so a large tender
            // table cannot cut the load short with a timeout error.
            dbCommand.CommandTimeout = 0;
            // Parameter names are passed without the '@' or ':' marker, and the same three names
            // appear in both SQL strings. Renaming one here means renaming it in both strings too.
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DanWeiGCNO", DbType.String, DanWeiGCNO);
            db.AddInParameter(dbCommand, "DanWeiGuid", DbType.String, DanWeiGuid);
                // The using block disposes the reader once the loop ends, including when a
                // conversion inside the loop throws.
                using (IDataReader idr = db.ExecuteReader(dbCommand))
            {
                  while (idr.Read())
                {
                    // Each row becomes its own instance that shares the loader's qbBase but starts
                    // with its own empty repeat collection and Isduplicate false.
                    PingBiao_TB_MeasureItem model = new PingBiao_TB_MeasureItem(qbBase);
                    // String and integer columns are copied only when not DBNull, so a null column
                    // leaves the property at its default: null for strings, 0 for Row_ID.
                    if (!Convert.IsDBNull(idr["Row_ID"]))
                    {
                        model.Row_ID = Convert.ToInt32(idr["Row_ID"]);
                    }
                    if (!Convert.IsDBNull(idr["BiaoDuanGuid"]))
                    {
                        model.BiaoDuanGuid = Convert.ToString(idr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(idr["BiaoDuanGuid"]))
                    {
                        model.BiaoDuanGuid = Convert.ToString(idr["BiaoDuanGuid"]);
                    }
                    if (!Convert.IsDBNull(idr["MeasureItemID"]))
                    {
                        model.MeasureItemID = Convert.ToString(idr["MeasureItemID"]);
                    }
                    if (!Convert.IsDBNull(idr["OrderNum"]))
                    {
                        model.OrderNum = Convert.ToString(idr["OrderNum"]);
                    }
                    if (!Convert.IsDBNull(idr["MeasureItemType"]))
                    {
                        model.MeasureItemType = Convert.ToString(idr["MeasureItemType"]);
                    }
                    if (!Convert.IsDBNull(idr["Unit"]))
                    {
                        model.Unit = Convert.ToString(idr["Unit"]);
                    }  
                    // Decimal columns pass through ComFunction.IsNotDBNullOrEmpty instead of the
                    // plain DBNull test used for strings, and then Convert.ToDecimal. A value that
                    // passes but is not numeric makes Convert.ToDecimal throw and ends the whole
                    // load.
                    if (ComFunction.IsNotDBNullOrEmpty(idr["Quantity"]))
                    {
                        model.Quantity = Convert.ToDecimal(idr["Quantity"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["ZongHeUnitPrice"]))
                    {
                        model.ZongHeUnitPrice = Convert.ToDecimal(idr["ZongHeUnitPrice"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["LaborUnitPrice"]))
                    {
                        model.LaborUnitPrice = Convert.ToDecimal(idr["LaborUnitPrice"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["MaterialUnitPrice"]))
                    {
                        model.MaterialUnitPrice = Convert.ToDecimal(idr["MaterialUnitPrice"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["MachineUnitPrice"]))
                    {
                        model.MachineUnitPrice = Convert.ToDecimal(idr["MachineUnitPrice"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["OverheadUnitPrice"]))
                    {
                        model.OverheadUnitPrice = Convert.ToDecimal(idr["OverheadUnitPrice"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["Profit"]))
                    {
                        model.Profit = Convert.ToDecimal(idr["Profit"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["RiskUnitPrice"]))
                    {
                        model.RiskUnitPrice = Convert.ToDecimal(idr["RiskUnitPrice"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["ZongHeTotalPrice"]))
                    {
                        model.ZongHeTotalPrice = Convert.ToDecimal(idr["ZongHeTotalPrice"]);
                    }  
                    // The filter value is read back from the row instead of copied from the
                    // argument, so the property holds the column exactly as stored.
                    if (!Convert.IsDBNull(idr["DANWEIGCNO"]))
                    {
                        model.DANWEIGCNO = Convert.ToString(idr["DANWEIGCNO"]);
                    }
                    if (!Convert.IsDBNull(idr["DanWeiGCName"]))
                    {
                        model.DanWeiGCName = Convert.ToString(idr["DanWeiGCName"]);
                    }
                    if (!Convert.IsDBNull(idr["DanWeiGuid"]))
                    {
                        model.DanWeiGuid = Convert.ToString(idr["DanWeiGuid"]);
                    }
                    if (!Convert.IsDBNull(idr["DanWeiName"]))
                    {
                        model.DanWeiName = Convert.ToString(idr["DanWeiName"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["QuFeiJS"]))
                    {
                        model.QuFeiJS = Convert.ToDecimal(idr["QuFeiJS"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["FeiLv"]))
                    {
                        model.FeiLv = Convert.ToDecimal(idr["FeiLv"]);
                    }  
                    if (!Convert.IsDBNull(idr["Gcnr"]))
                    {
                        model.Gcnr = Convert.ToString(idr["Gcnr"]);
                    }   
                    if (ComFunction.IsNotDBNullOrEmpty(idr["Zcf"]))
                    {
                        model.Zcf = Convert.ToDecimal(idr["Zcf"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["Fcf"]))
                    {
                        model.Fcf = Convert.ToDecimal(idr["Fcf"]);
                    }  
                    if (!Convert.IsDBNull(idr["Jsgz"]))
                    {
                        model.Jsgz = Convert.ToString(idr["Jsgz"]);
                    }
                    if (!Convert.IsDBNull(idr["MeasureItemName"]))
                    {
                        model.MeasureItemName = Convert.ToString(idr["MeasureItemName"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["Zgj"]))
                    {
                        model.Zgj = Convert.ToDecimal(idr["Zgj"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["Zgr"]))
                    {
                        model.Zgr = Convert.ToDecimal(idr["Zgr"]);
                    }  
                    if (!Convert.IsDBNull(idr["Xmtz"]))
                    {
                        model.Xmtz = Convert.ToString(idr["Xmtz"]);
                    }
                    if (!Convert.IsDBNull(idr["ISBiaoDi"]))
                    {
                        model.ISBiaoDi = Convert.ToString(idr["ISBiaoDi"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["ZongHeUnitPrice_OK"]))
                    {
                        model.ZongHeUnitPrice_OK = Convert.ToDecimal(idr["ZongHeUnitPrice_OK"]);
                    }  
                    if (ComFunction.IsNotDBNullOrEmpty(idr["ZongHeTotalPrice_OK"]))
                    {
                        model.ZongHeTotalPrice_OK = Convert.ToDecimal(idr["ZongHeTotalPrice_OK"]);
                    }  
                    if (!Convert.IsDBNull(idr["ISValidCheckTZ"]))
                    {
                        model.ISValidCheckTZ = Convert.ToString(idr["ISValidCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(idr["ISMathErrCheckTZ"]))
                    {
                        model.ISMathErrCheckTZ = Convert.ToString(idr["ISMathErrCheckTZ"]);
                    }
                    if (!Convert.IsDBNull(idr["GCType"]))
                    {
                        model.GCType = Convert.ToString(idr["GCType"]);
                    }
                    if (!Convert.IsDBNull(idr["DuoQueX"]))
                    {
                        model.DuoQueX = Convert.ToString(idr["DuoQueX"]);
                    }
                    if (!Convert.IsDBNull(idr["MeasureItemName_OK"]))
                    {
                        model.MeasureItemName_OK = Convert.ToString(idr["MeasureItemName_OK"]);
                    }
                    // Dictionary.Add throws when the key is already there, and that exception is
                    // how a repeated OrderNum is found. Order of rows matters: whichever row the
                    // reader returns first stays in the dictionary.
                    try
                    {
                        dic.Add(model.OrderNum, model);
                    }
                    catch
                    {
                        // Example: rows with OrderNum "1", "2", "1" in that order give a
                        // dictionary with keys "1" and "2". The third row lands here, and the
                        // first "1" row stays in the dictionary.
                        col.Add(model); 
                        // Marks the entry already in the dictionary as well, so callers see the
                        // conflict from either side. Setting it again for a third or later repeat
                        // changes nothing.
                        dic[model.OrderNum].Isduplicate = true;
                        model.Isduplicate = true;
                    }
                }
             }
            // Rows whose OrderNum repeated are not in this dictionary; they are reachable only
            // through GetRepeatQD on this same loader.
            return dic;
        }


        /// <summary>
        /// Loads all rows for a BiaoDuanGuid and DanWeiGuid across every DanWeiGCNO and groups
        /// them. The outer key is the DanWeiGCNO text and the inner key is OrderNum. The same
        /// OrderNum may appear under different DanWeiGCNO values without being treated as a repeat;
        /// only a repeat inside one group goes to the repeat collection.
        /// </summary>
        public Dictionary<string,Dictionary<string, PingBiao_TB_MeasureItem>> GetItems(string BiaoDuanGuid,string DanWeiGuid)
        {
            // Outer groups are created on first sight of each DanWeiGCNO, so no empty inner
            // dictionary is ever added.
            Dictionary<string, Dictionary<string, PingBiao_TB_MeasureItem>> dic = new Dictionary<string, Dictionary<string, PingBiao_TB_MeasureItem>>();
            Database db = qbBase.Db;
            // Uses an explicit column list rather than SELECT *. BiaoDuanGuid is not in that list,
            // so the loop must not read it from the reader. Any column added to the mapping below
            // must also be added to both SQL strings.
            string sql = db.DbProviderFactory.ToString() != "System.Data.OracleClient.OracleClientFactory" ? 
                "SELECT Row_ID,MeasureItemID,OrderNum,MeasureItemType,Unit,Quantity,ZongHeUnitPrice,LaborUnitPrice,MaterialUnitPrice,MachineUnitPrice,OverheadUnitPrice,Profit,RiskUnitPrice,ZongHeTotalPrice,DanWeiGCNO,DanWeiGCName,DanWeiGuid,DanWeiName,QuFeiJS,FeiLv,Gcnr,Jsgz,Zcf,Fcf,Jsgz,MeasureItemName,Zgj,Zgr,Xmtz,ISBiaoDi,ZongHeUnitPrice_OK,ZongHeTotalPrice_OK,ISValidCheckTZ,GCType,DuoQueX,MeasureItemName_OK,ISMathErrCheckTZ FROM PingBiao_TB_MeasureItem WHERE  BiaoDuanGuid=@BiaoDuanGuid AND DanWeiGuid=@DanWeiGuid " : 
                "SELECT Row_ID,MeasureItemID,OrderNum,MeasureItemType,Unit,Quantity,ZongHeUnitPrice,LaborUnitPrice,MaterialUnitPrice,MachineUnitPrice,OverheadUnitPrice,Profit,RiskUnitPrice,ZongHeTotalPrice,DanWeiGCNO,DanWeiGCName,DanWeiGuid,DanWeiName,QuFeiJS,FeiLv,Gcnr,Jsgz,Zcf,Fcf,Jsgz,MeasureItemName,Zgj,Zgr,Xmtz,ISBiaoDi,ZongHeUnitPrice_OK,ZongHeTotalPrice_OK,ISValidCheckTZ,GCType,DuoQueX,MeasureItemName_OK,ISMathErrCheckTZ FROM PingBiao_TB_MeasureItem WHERE  BiaoDuanGuid=:BiaoDuanGuid AND DanWeiGuid=:DanWeiGuid "; 
            DbCommand dbCommand = db.GetSqlStringCommand(sql);
            dbCommand.CommandTimeout = 0;
            // Only two parameters here; both the '@' and ':' strings reference exactly these
            // names.
            db.AddInParameter(dbCommand, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            db.AddInParameter(dbCommand, "DanWeiGuid", DbType.String, DanWeiGuid);
            // Rows are handled one at a time as the reader advances, so groups fill in whatever
            // order the database returns rows.
            using (IDataReader idr = db.ExecuteReader(dbCommand))
            {
                  while (idr.Read())
                {
                      // DBNull.ToString() returns an empty string, so rows with a null DanWeiGCNO
                      // are grouped under the key "" instead of throwing.
                      string gcno = idr["DanWeiGCNO"].ToString().ToString();
                      Dictionary<string, PingBiao_TB_MeasureItem> tmp = null;
                      // Example: rows (GCNO "A", OrderNum "1"), ("B", "1"), ("A", "1") give groups
                      // "A" and "B" with one entry each. The third row goes to the repeat
                      // collection because "1" is already in group "A".
                      if (dic.ContainsKey(gcno))
                      {
                          tmp = dic[gcno];
                      }
                      else
                      {
                          tmp = new Dictionary<string, PingBiao_TB_MeasureItem>();
                          dic.Add(gcno, tmp);
                      }
                      // Same per-row mapping as the three-argument overload, except for
                      // BiaoDuanGuid, which is set from the argument.
                      PingBiao_TB_MeasureItem model = new PingBiao_TB_MeasureItem(qbBase);
                      if (!Convert.IsDBNull(idr["Row_ID"]))
                      {
                          model.Row_ID = Convert.ToInt32(idr["Row_ID"]);
                      }
                      // Taken from the method argument because the query does not return this
                      // column. Every row matched the WHERE clause, so the value agrees with the
                      // stored one.
                      model.BiaoDuanGuid = BiaoDuanGuid;
                      if (!Convert.IsDBNull(idr["MeasureItemID"]))
                      {
                          model.MeasureItemID = Convert.ToString(idr["MeasureItemID"]);
                      }
                      if (!Convert.IsDBNull(idr["OrderNum"]))
                      {
                          model.OrderNum = Convert.ToString(idr["OrderNum"]);
                      }
                      if (!Convert.IsDBNull(idr["MeasureItemType"]))
                      {
                          model.MeasureItemType = Convert.ToString(idr["MeasureItemType"]);
                      }
                      if (!Convert.IsDBNull(idr["Unit"]))
                      {
                          model.Unit = Convert.ToString(idr["Unit"]);
                      }
                      // Decimal columns use the same guard as the other overload; a failed guard
                      // leaves the value at 0m.
                      if (ComFunction.IsNotDBNullOrEmpty(idr["Quantity"]))
                      {
                          model.Quantity = Convert.ToDecimal(idr["Quantity"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["ZongHeUnitPrice"]))
                      {
                          model.ZongHeUnitPrice = Convert.ToDecimal(idr["ZongHeUnitPrice"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["LaborUnitPrice"]))
                      {
                          model.LaborUnitPrice = Convert.ToDecimal(idr["LaborUnitPrice"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["MaterialUnitPrice"]))
                      {
                          model.MaterialUnitPrice = Convert.ToDecimal(idr["MaterialUnitPrice"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["MachineUnitPrice"]))
                      {
                          model.MachineUnitPrice = Convert.ToDecimal(idr["MachineUnitPrice"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["OverheadUnitPrice"]))
                      {
                          model.OverheadUnitPrice = Convert.ToDecimal(idr["OverheadUnitPrice"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["Profit"]))
                      {
                          model.Profit = Convert.ToDecimal(idr["Profit"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["RiskUnitPrice"]))
                      {
                          model.RiskUnitPrice = Convert.ToDecimal(idr["RiskUnitPrice"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["ZongHeTotalPrice"]))
                      {
                          model.ZongHeTotalPrice = Convert.ToDecimal(idr["ZongHeTotalPrice"]);
                      }
                      // This property is set only when the column is not DBNull. The grouping key
                      // above was already taken from the same column, with null turned into "".
                      if (!Convert.IsDBNull(idr["DANWEIGCNO"]))
                      {
                          model.DANWEIGCNO = Convert.ToString(idr["DANWEIGCNO"]);
                      }
                      if (!Convert.IsDBNull(idr["DanWeiGCName"]))
                      {
                          model.DanWeiGCName = Convert.ToString(idr["DanWeiGCName"]);
                      }
                      if (!Convert.IsDBNull(idr["DanWeiGuid"]))
                      {
                          model.DanWeiGuid = Convert.ToString(idr["DanWeiGuid"]);
                      }
                      if (!Convert.IsDBNull(idr["DanWeiName"]))
                      {
                          model.DanWeiName = Convert.ToString(idr["DanWeiName"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["QuFeiJS"]))
                      {
                          model.QuFeiJS = Convert.ToDecimal(idr["QuFeiJS"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["FeiLv"]))
                      {
                          model.FeiLv = Convert.ToDecimal(idr["FeiLv"]);
                      }
                      if (!Convert.IsDBNull(idr["Gcnr"]))
                      {
                          model.Gcnr = Convert.ToString(idr["Gcnr"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["Zcf"]))
                      {
                          model.Zcf = Convert.ToDecimal(idr["Zcf"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["Fcf"]))
                      {
                          model.Fcf = Convert.ToDecimal(idr["Fcf"]);
                      }
                      if (!Convert.IsDBNull(idr["Jsgz"]))
                      {
                          model.Jsgz = Convert.ToString(idr["Jsgz"]);
                      }
                      if (!Convert.IsDBNull(idr["MeasureItemName"]))
                      {
                          model.MeasureItemName = Convert.ToString(idr["MeasureItemName"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["Zgj"]))
                      {
                          model.Zgj = Convert.ToDecimal(idr["Zgj"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["Zgr"]))
                      {
                          model.Zgr = Convert.ToDecimal(idr["Zgr"]);
                      }
                      if (!Convert.IsDBNull(idr["Xmtz"]))
                      {
                          model.Xmtz = Convert.ToString(idr["Xmtz"]);
                      }
                      if (!Convert.IsDBNull(idr["ISBiaoDi"]))
                      {
                          model.ISBiaoDi = Convert.ToString(idr["ISBiaoDi"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["ZongHeUnitPrice_OK"]))
                      {
                          model.ZongHeUnitPrice_OK = Convert.ToDecimal(idr["ZongHeUnitPrice_OK"]);
                      }
                      if (ComFunction.IsNotDBNullOrEmpty(idr["ZongHeTotalPrice_OK"]))
                      {
                          model.ZongHeTotalPrice_OK = Convert.ToDecimal(idr["ZongHeTotalPrice_OK"]);
                      }
                      if (!Convert.IsDBNull(idr["ISValidCheckTZ"]))
                      {
                          model.ISValidCheckTZ = Convert.ToString(idr["ISValidCheckTZ"]);
                      }
                      if (!Convert.IsDBNull(idr["ISMathErrCheckTZ"]))
                      {
                          model.ISMathErrCheckTZ = Convert.ToString(idr["ISMathErrCheckTZ"]);
                      }
                      if (!Convert.IsDBNull(idr["GCType"]))
                      {
                          model.GCType = Convert.ToString(idr["GCType"]);
                      }
                      if (!Convert.IsDBNull(idr["DuoQueX"]))
                      {
                          model.DuoQueX = Convert.ToString(idr["DuoQueX"]);
                      }
                      if (!Convert.IsDBNull(idr["MeasureItemName_OK"]))
                      {
                          model.MeasureItemName_OK = Convert.ToString(idr["MeasureItemName_OK"]);
                      }
                      // A repeat is judged only within the row's own DanWeiGCNO group (tmp), not
                      // across the whole result.
                      try
                      {
                          tmp.Add(model.OrderNum, model);
                      }
                      catch
                      {
                          // Goes into the same shared collection the three-argument overload uses,
                          // so after calls to both overloads on one instance the repeated rows
                          // from both are mixed together.
                          col.Add(model);
                          // Flags the entry already kept in this group; entries with the same
                          // OrderNum in other groups are not touched.
                          tmp[model.OrderNum].Isduplicate = true;
                          model.Isduplicate = true;
                      }
                }
             }
            // Returns an empty outer dictionary when no row matches; repeated rows are available
            // through GetRepeatQD.
            return dic;
        }

    }
}
