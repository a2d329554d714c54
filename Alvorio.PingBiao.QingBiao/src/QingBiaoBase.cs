/*
 * Holds the context for checking one BiaoDuanGuid (an Enterprise Library Database, a DbConnection
 * and SQL condition fragments read from QingBiaoCfg) and runs queries and table inserts against
 * SQL Server, Oracle, OLE DB/Access or SQLite. Init must run first, with QingBiaoCfg already
 * assigned, because it stores the section id and turns each configured condition into either an
 * empty string or text that can be appended to a WHERE clause. ExecuteDataView, ExecuteToString,
 * ExecuteToInt and ExecuteNonQuery bind their commands to Connection, while the parameterized unit
 * queries and BeginInsert hand commands to Db without that binding. CheckItem walks from
 * participating units to unit projects and ends in a virtual hook that does nothing here, and
 * Load_ResourceCaiLiaoPrice builds a nested lookup of unit prices from stored XML. Static helpers
 * wrap the Windows high-resolution performance counter for timing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Xml;
using System.Collections;
using System.Transactions;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.ComponentModel;
using System.Configuration;
using System.Web.UI;

namespace Alvorio.PingBiao.QingBiao
{
    /// <summary>
    /// The query helpers read BiaoDuanGuid, Db and Connection from instance state, so Init or
    /// direct assignment must set them before use; CheckItem also caches DanWeiGCNODv on the
    /// instance.
    /// </summary>
    public class QingBiaoBase
    {

        /// <summary>
        /// Set by Init and read by PBJCalcType, Zgj and Zlje; the query methods that take a
        /// BiaoDuanGuid argument use that argument instead of this property.
        /// </summary>
        public string BiaoDuanGuid { get; set; }

        /// <summary>
        /// Creates every command in this class and supplies the provider factory that IsSqlite and
        /// IsOracle inspect.
        /// </summary>
        public Database Db { get; set; }

        /// <summary>
        /// Assigned to the commands built by ExecuteDataView, ExecuteToString, ExecuteToInt and
        /// ExecuteNonQuery; its runtime type picks the branch in ExecDBSaveTable_SqlBulkCopy and
        /// its connection string drives IsAccess.
        /// </summary>
        public System.Data.Common.DbConnection Connection { get; set; }

        /// <summary>
        /// Filled by Init from QingBiaoCfg: empty when the config returns an empty string,
        /// otherwise " and " followed by the configured condition, so it can be appended after an
        /// existing WHERE clause without any check.
        /// </summary>
        public string PBOtherItemZLConfig { get; set; }
        public string PBOtherItemZYConfig { get; set; }

        /// <summary>
        /// Unlike most of these fields, Init stores this one, JscwCSXMQDJJHJErrorConfig2 and
        /// JscwQTXMHJErrorConfig2 without the leading " and ", so code that appends them must add
        /// its own connector.
        /// </summary>
        public string JscwXMQDHJErrorConfig { get; set; }
        /// <summary>
        /// The 1 and 2 suffixes match the key ("1" or "2") passed to the QingBiaoCfg method of the
        /// same name in Init.
        /// </summary>
        public string JscwCSXMQDJJHJErrorConfig1 { get; set; }
        public string JscwCSXMQDJJHJErrorConfig2 { get; set; }
        public string JscwQTXMHJErrorConfig1 { get; set; }
        public string JscwQTXMHJErrorConfig2 { get; set; }
        public string JscwJRGRGErrorConfig1 { get; set; }
        public string JscwJRGRGErrorConfig2 { get; set; }
        public string JscwJRGCLErrorConfig1 { get; set; }
        public string JscwJRGCLErrorConfig2 { get; set; }
        public string JscwJRGJXErrorConfig1 { get; set; }
        public string JscwJRGJXErrorConfig2 { get; set; }
        public string JscwJRGXMFYZJErrorConfig1 { get; set; }
        public string JscwJRGXMFYZJErrorConfig2 { get; set; }
        public string JscwZCBFUFXMQDJJBErrorConfig { get; set; }
        public string JscwDwgczjConfig1 { get; set; }
        public string JscwDwgczjConfig2 { get; set; }
        public string JscwCSXM1JEConfig { get; set; }
        /// <summary>
        /// Must be assigned before Init, which reads every condition from it; if it is null, Init
        /// throws on its first config call.
        /// </summary>
        public QingBiaoConfig QingBiaoCfg { get; set; }

        public QingBiaoConfigJT QingBiaoCfgJT { get; set; }
        public QingBiaoConfigSL QingBiaoCfgSL { get; set; }
        public QingBiaoConfigTL QingBiaoCfgTL { get; set; }
        public QingBiaoConfigTD QingBiaoCfgTD { get; set; }
        public QingBiaoConfigDL QingBiaoCfgDL { get; set; }
        public QingBiaoFactory QingBiaoFactory { get; set; }

        /// <summary>
        /// Filled by Init from QingBiaoCfg.JscwGCZZJConfig("1"), with the " and " prefix when
        /// non-empty.
        /// </summary>
        public string JscwGCZZJConfig { get; set; }

        /// <summary>
        /// Empty by default, so DQInfo falls back to the application setting until a value is
        /// assigned.
        /// </summary>
        private String m_DQInfo = "";
        [Description("个性化子地区代号， 与评标系统、工具中一至，一般为市级单位")]
        public String DQInfo
        {
            get 
            {
                // Null and empty both count as unset, so assigning an empty string restores the
                // fallback; the setting is read on every get and is null when the SysXiaQuCode key
                // is absent.
                if (String.IsNullOrEmpty(m_DQInfo))
                {
                    return ConfigurationManager.AppSettings["SysXiaQuCode"];
                }
                else
                    return m_DQInfo;
            }
            set { m_DQInfo = value; } }


        /// <summary>
        /// Stores the section id, database and connection, then converts each QingBiaoCfg condition
        /// into its field. Each config method is called twice, once for the empty test and once for
        /// the stored value. An override that skips this base call leaves the condition fields null
        /// rather than empty.
        /// </summary>
        public virtual void Init(string BiaoDuanGuid, Database db, DbConnection conn)
        {
            this.BiaoDuanGuid = BiaoDuanGuid;
            this.Db = db;
            this.Connection = conn;
            // Example: if QtxmZLJEErrorConfig("1") returns "X > 0", PBOtherItemZLConfig becomes "
            // and X > 0"; if it returns "", the field is "" and appending it changes nothing.
            if (QingBiaoCfg.QtxmZLJEErrorConfig("1") != "")
            {
                this.PBOtherItemZLConfig = " and " + QingBiaoCfg.QtxmZLJEErrorConfig("1");
            }
            else
            {
                this.PBOtherItemZLConfig = "";
            }
            if (QingBiaoCfg.QtxmZYGCZGJErrorConfig("1") != "")
            {
                this.PBOtherItemZYConfig = " and " + QingBiaoCfg.QtxmZYGCZGJErrorConfig("1");
            }
            else
            {
                this.PBOtherItemZYConfig = "";
            }
            if (QingBiaoCfg.JscwXMQDHJErrorConfig("1") != "")
            {
                this.JscwXMQDHJErrorConfig = QingBiaoCfg.JscwXMQDHJErrorConfig("1");
            }
            else
            {
                this.JscwXMQDHJErrorConfig = "";
            }
            if (QingBiaoCfg.JscwCSXMQDJJHJErrorConfig("1") != "")
            {
                this.JscwCSXMQDJJHJErrorConfig1 = " and " + QingBiaoCfg.JscwCSXMQDJJHJErrorConfig("1");
            }
            else
            {
                this.JscwCSXMQDJJHJErrorConfig1 = "";
            }
            // Key "2" of this condition is stored bare, while key "1" above receives the " and "
            // prefix.
            if (QingBiaoCfg.JscwCSXMQDJJHJErrorConfig("2") != "")
            {
                this.JscwCSXMQDJJHJErrorConfig2 = QingBiaoCfg.JscwCSXMQDJJHJErrorConfig("2");
            }
            else
            {
                this.JscwCSXMQDJJHJErrorConfig2 = "";
            }
            if (QingBiaoCfg.JscwQTXMHJErrorConfig("1") != "")
            {
                this.JscwQTXMHJErrorConfig1 = " and " + QingBiaoCfg.JscwQTXMHJErrorConfig("1");
            }
            else
            {
                this.JscwQTXMHJErrorConfig1 = "";
            }
            if (QingBiaoCfg.JscwQTXMHJErrorConfig("2") != "")
            {
                this.JscwQTXMHJErrorConfig2 = QingBiaoCfg.JscwQTXMHJErrorConfig("2");
            }
            else
            {
                this.JscwQTXMHJErrorConfig2 = "";
            }
            if (QingBiaoCfg.JscwJRGRGErrorConfig("1") != "")
            {
                this.JscwJRGRGErrorConfig1 = " and " + QingBiaoCfg.JscwJRGRGErrorConfig("1");
            }
            else
            {
                this.JscwJRGRGErrorConfig1 = "";
            }

            // For the JRG, JRGXMFYZJ and Dwgczj conditions, both the "1" and "2" keys receive the
            // " and " prefix.
            if (QingBiaoCfg.JscwJRGRGErrorConfig("2") != "")
            {
                this.JscwJRGRGErrorConfig2 = " and " + QingBiaoCfg.JscwJRGRGErrorConfig("2");
            }
            else
            {
                this.JscwJRGRGErrorConfig2 = "";
            }

            if (QingBiaoCfg.JscwJRGCLErrorConfig("1") != "")
            {
                this.JscwJRGCLErrorConfig1 = " and " + QingBiaoCfg.JscwJRGCLErrorConfig("1");
            }
            else
            {
                this.JscwJRGCLErrorConfig1 = "";
            }

            if (QingBiaoCfg.JscwJRGCLErrorConfig("2") != "")
            {
                this.JscwJRGCLErrorConfig2 = " and " + QingBiaoCfg.JscwJRGCLErrorConfig("2");
            }
            else
            {
                this.JscwJRGCLErrorConfig2 = "";
            }

            if (QingBiaoCfg.JscwJRGJXErrorConfig("1") != "")
            {
                this.JscwJRGJXErrorConfig1 = " and " + QingBiaoCfg.JscwJRGJXErrorConfig("1");
            }
            else
            {
                this.JscwJRGJXErrorConfig1 = "";
            }

            if (QingBiaoCfg.JscwJRGJXErrorConfig("2") != "")
            {
                this.JscwJRGJXErrorConfig2 = " and " + QingBiaoCfg.JscwJRGJXErrorConfig("2");
            }
            else
            {
                this.JscwJRGJXErrorConfig2 = "";
            }

            if (QingBiaoCfg.JscwJRGXMFYZJErrorConfig("1") != "")
            {
                this.JscwJRGXMFYZJErrorConfig1 = " and " + QingBiaoCfg.JscwJRGXMFYZJErrorConfig("1");
            }
            else
             {
                this.JscwJRGXMFYZJErrorConfig1 = "";
            }
            if (QingBiaoCfg.JscwJRGXMFYZJErrorConfig("2") != "")
            {
                this.JscwJRGXMFYZJErrorConfig2 = " and " + QingBiaoCfg.JscwJRGXMFYZJErrorConfig("2");
            }
            else
            {
                this.JscwJRGXMFYZJErrorConfig2 = "";
            }
            if (QingBiaoCfg.JscwZCBFUFXMQDJJBErrorConfig("1") != "")
            {
                this.JscwZCBFUFXMQDJJBErrorConfig = " and " + QingBiaoCfg.JscwZCBFUFXMQDJJBErrorConfig("1");
            }
            else
            {
                this.JscwZCBFUFXMQDJJBErrorConfig = "";
            }
            if (QingBiaoCfg.JscwDwgczjConfig("1") != "")
            {
                this.JscwDwgczjConfig1 = " and " + QingBiaoCfg.JscwDwgczjConfig("1");
            }
            else
            {
                this.JscwDwgczjConfig1 = "";
            }
            if (QingBiaoCfg.JscwDwgczjConfig("2") != "")
            {
                this.JscwDwgczjConfig2 = " and " + QingBiaoCfg.JscwDwgczjConfig("2");
            }
            else
            {
                this.JscwDwgczjConfig2 = "";
            }
           
            // JscwGCZZJConfig and JscwCSXM1JEConfig are read only with key "1".
            if (QingBiaoCfg.JscwGCZZJConfig("1") != "")
            {
                this.JscwGCZZJConfig = " and " + QingBiaoCfg.JscwGCZZJConfig("1");
            }
            else
            {
                this.JscwGCZZJConfig = "";
            }
            if (QingBiaoCfg.JscwCSXM1JEConfig("1") != "")
            {
                this.JscwCSXM1JEConfig = " and " + QingBiaoCfg.JscwCSXM1JEConfig("1");
            }
            else
            {
                this.JscwCSXM1JEConfig = "";
            }
        }

        /// <summary>
        /// Matches on the factory's ToString text, which for a type that does not override it is
        /// its full type name; a factory of any other SQLite type returns false.
        /// </summary>
        public bool IsSqlite()
        {
            if (Db.DbProviderFactory.ToString() == "System.Data.SQLite.SQLiteFactory")
                return true;
            return false;
        }

        /// <summary>
        /// Same text match against the System.Data.OracleClient factory, so other Oracle providers
        /// return false and take the non-Oracle SQL in the query methods.
        /// </summary>
        public bool IsOracle()
        {
            if (Db.DbProviderFactory.ToString() == "System.Data.OracleClient.OracleClientFactory")
                return true;
            return false;
        }

        /// <summary>
        /// Checks the connection string, not the provider factory: true only when it names the ACE
        /// OLE DB 12.0 provider, in any letter case; other OLE DB providers return false.
        /// </summary>
        public bool IsAccess()
        {
            return this.Connection.ConnectionString.ToLower().Contains("ace.oledb.12.0");
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlValue(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, for
            // example a'b becomes a''b; null becomes an empty string, so a condition built from it
            // matches only empty column values.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 执行语句返回Dataview
        /// </summary>
        public DataView ExecuteDataView(string strSQL)
        {
            // The text runs as plain SQL with no parameters, and a CommandTimeout of 0 sets no
            // time limit.
            DbCommand dbcmd = this.Db.GetSqlStringCommand(strSQL);
            dbcmd.Connection = this.Connection;
            dbcmd.CommandTimeout = 0;
            // SQLite connections are recognised by class name and read into a DataTable by hand
            // instead of through Db.ExecuteDataView.
            if (this.Connection.GetType().Name.Equals("SQLiteConnection"))
            {
                DataTable dt = new DataTable();
                System.Data.Common.DbDataReader reader = dbcmd.ExecuteReader();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    System.Data.DataColumn column = new System.Data.DataColumn();
                    column.ColumnName = reader.GetName(i);
                    // Column types come from the type name the reader reports: TEXT or String give
                    // string, INTEGER gives int, Int64 and Double give double, BLOB gives byte[],
                    // and any other name falls back to string.
                    string colType = reader.GetDataTypeName(i);
                    if (colType.Equals("TEXT") || colType.Equals("String"))
                        column.DataType = typeof(string);
                    else if (colType.Equals("INTEGER"))
                        column.DataType = typeof(int);
                    else if (colType.Equals("Int64"))
                        column.DataType = typeof(double);
                    else if (colType.Equals("BLOB"))
                        column.DataType = typeof(byte[]);
                    else if (colType.Equals("Double"))
                        column.DataType = typeof(double);
                    else
                        column.DataType = typeof(string);
                    dt.Columns.Add(column);
                }
                while (reader.Read())
                {
                    System.Data.DataRow row = dt.NewRow();
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        // Values are copied by position, so column j of the table always holds
                        // field j of the reader; DBNull values stay DBNull.
                        row[j] = reader.GetValue(j);
                    }
                    dt.Rows.Add(row);//将此行添加到集合中
                }
                // AcceptChanges marks every row Unchanged, so the returned view behaves like a
                // filled table rather than one full of Added rows.
                dt.AcceptChanges();//将数据集提交
                return dt.DefaultView;
            }
            else
            {
                // Other providers go through Db, with the command already bound to Connection.
                return this.Db.ExecuteDataView(dbcmd);
            }
        }

        /// <summary>
        /// 执行语句返回string类型结果
        /// </summary>
        public string ExecuteToString(string strSQL)
        {
            string str = "";
            DbCommand dbcmd = this.Db.GetSqlStringCommand(strSQL);
            dbcmd.Connection = Connection;
            dbcmd.CommandTimeout = 0;
            // ExecuteScalar gives the first column of the first row; no row yields null and a NULL
            // value yields DBNull, and both end as an empty string because DBNull prints as empty.
            object obj = dbcmd.ExecuteScalar();
            if (obj != null)
            {
                str = obj.ToString();
            }
            return str;
        }

        /// <summary>
        /// 执行语句返回int类型结果
        /// </summary>
        public int ExecuteToInt(string strSQL)
        {
            int result = 0;
            DbCommand dbcmd = this.Db.GetSqlStringCommand(strSQL);
            dbcmd.Connection = Connection;
            dbcmd.CommandTimeout = 0;
            object obj = dbcmd.ExecuteScalar();
            if (obj != null)
            {
                // Parsing goes through the text form, so "42" gives 42, while "12.5", "abc" or an
                // empty value leave result at 0 because TryParse fails; a stored 0 and a failed
                // read look the same to the caller.
                Int32.TryParse(obj.ToString(), out result);
            }
            return result;
        }

        /// <summary>
        /// 执行语句无返回结果
        /// </summary>
        public void ExecuteNonQuery(string strSQL)
        {
            DbCommand dbcmd = this.Db.GetSqlStringCommand(strSQL);
            dbcmd.Connection = Connection;
            dbcmd.CommandTimeout = 0;
            // The affected-row count is discarded; provider errors surface as exceptions.
            dbcmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns an empty DataTable whose columns are the names in fieldList, in that order, with
        /// the types the database reports.
        /// </summary>
        public System.Data.DataTable BeginInsert(string tableName, string fieldList)
        {
            this.Db.CreateConnection();
            // The condition 1=2 returns no rows, so only the table's schema comes back; the
            // command is not bound to Connection.
            System.Data.Common.DbCommand tmpDbCommand = this.Db.GetSqlStringCommand("select * from " + tableName + " where 1=2");
            tmpDbCommand.CommandTimeout = 0;
            string queryField = "";
            DataTable srcDataTable = this.Db.ExecuteDataSet(tmpDbCommand).Tables[0];
            foreach (string tmpFiledName in fieldList.Split(new char[] { ',' }))
            {
                // DataTable column lookup falls back to a case-insensitive match, so each
                // requested name is rewritten in the table's own casing; a name the table lacks
                // gives a null column and throws NullReferenceException. Names are not trimmed, so
                // a space after a comma also fails the lookup.
                queryField += srcDataTable.Columns[tmpFiledName].ColumnName + ",";
            }
            queryField = queryField.TrimEnd(new char[] { ',' });
            // Example: fieldList "id,NAME" on a table with columns ID and Name produces select
            // ID,Name from it and a two-column empty table.
            tmpDbCommand = this.Db.GetSqlStringCommand("select " + queryField + " from " + tableName + " where 1=2");
            tmpDbCommand.CommandTimeout = 0;
            return this.Db.ExecuteDataSet(tmpDbCommand).Tables[0];
        }

        /// <summary>
        /// Writes every row of dtSource into tableName, picking the mechanism by the runtime type
        /// of Connection; a connection of any other type matches no branch and nothing is written.
        /// The fields list is used only by the adapter branches to build their schema select.
        /// </summary>
        public void ExecDBSaveTable_SqlBulkCopy(DataTable dtSource, string tableName, int batchSize, string fields)
        {
            if (this.Connection is SqlConnection)
            {
                // SQL Server path: the bulk copy runs inside a TransactionScope that is completed
                // only after WriteToServer returns, so an exception leaves the scope uncompleted.
                using (TransactionScope scope = new TransactionScope())
                {
                    using (SqlBulkCopy sqlbulkcopy = new SqlBulkCopy((SqlConnection)this.Connection))
                    {
                        sqlbulkcopy.DestinationTableName = tableName;           //数据库中的表的名称
                        sqlbulkcopy.BatchSize = 800;        //每次传输的行数
                        sqlbulkcopy.BulkCopyTimeout = 100;  //100秒后超时 

                        // A null or empty source skips the copy but still completes the scope.
                        if (dtSource != null && dtSource.Rows.Count != 0)
                        {
                            for (int i = 0; i < dtSource.Columns.Count; i++)
                            {
                                // Each source column maps to a destination column with the same
                                // name, so every column in dtSource must exist in the table;
                                // destination columns without a mapping are left to their defaults
                                // or NULL.
                                sqlbulkcopy.ColumnMappings.Add(dtSource.Columns[i].ColumnName, dtSource.Columns[i].ColumnName);
                            }
                            try
                            {
                                sqlbulkcopy.WriteToServer(dtSource);
                            }
                            catch (System.Exception ex)
                            {
                                throw ex;
                            }
                        }
                        scope.Complete();
                    }
                }
            }
            else if (this.Connection is OleDbConnection)
            {
                // OLE DB path: all statements run in one transaction on Connection, which is
                // committed only after Update succeeds.
                System.Data.Common.DbTransaction tmpDbTransaction = this.Connection.BeginTransaction();

                // The condition 1<>1 returns no rows; the select only supplies the columns from
                // which the command builder derives the INSERT, so fields must name the columns to
                // insert.
                string commandText = "select " + fields + " from " + tableName + " where 1<>1";
                System.Data.Common.DbCommand tmpSelectCommand = this.Db.GetSqlStringCommand(commandText);
                tmpSelectCommand.CommandTimeout = Int32.MaxValue;
                tmpSelectCommand.Transaction = tmpDbTransaction;
                tmpSelectCommand.Connection = this.Connection;

                System.Data.Common.DbDataAdapter adapter = this.Db.GetDataAdapter();
                adapter.SelectCommand = tmpSelectCommand;
                OleDbCommandBuilder tmpcb = new OleDbCommandBuilder(); //自动生成update、insert的值
                // The builder needs an OleDbDataAdapter, so this branch relies on
                // Db.GetDataAdapter returning one; the as cast yields null otherwise.
                tmpcb.DataAdapter = adapter as OleDbDataAdapter;
                adapter.InsertCommand = tmpcb.GetInsertCommand();

                // The generated INSERT must also carry the transaction, since an OLE DB command on
                // a connection with a pending local transaction is rejected without it.
                adapter.SelectCommand.Transaction = tmpDbTransaction;
                adapter.InsertCommand.Transaction = tmpDbTransaction;

                // UpdateRowSource.None stops the adapter from reading values back into each row
                // after its insert.
                adapter.InsertCommand.UpdatedRowSource = System.Data.UpdateRowSource.None;

                // Rows are copied into a clone so every row reaches Update in the Added state;
                // rows in dtSource may already be Unchanged, for example after AcceptChanges, and
                // Update inserts only Added rows.
                DataTable dtTarget = dtSource.Clone();

                foreach (DataRow row in dtSource.Rows)
                {
                    DataRow dr = dtTarget.NewRow();
                    dr.ItemArray = row.ItemArray;
                    dtTarget.Rows.Add(dr);//将此行添加到目标表中
                }

                adapter.Update(dtTarget);

                tmpDbTransaction.Commit();
            }
            else if (this.Connection is OracleConnection)
            {
                // Oracle path: same steps as the OLE DB branch, using OracleCommandBuilder and
                // relying on Db.GetDataAdapter returning an OracleDataAdapter.
                System.Data.Common.DbTransaction tmpDbTransaction = this.Connection.BeginTransaction();

                string commandText = "select " + fields + " from " + tableName + " where 1<>1";
                System.Data.Common.DbCommand tmpSelectCommand = this.Db.GetSqlStringCommand(commandText);
                tmpSelectCommand.CommandTimeout = Int32.MaxValue;
                tmpSelectCommand.Transaction = tmpDbTransaction;
                tmpSelectCommand.Connection = this.Connection;

                System.Data.Common.DbDataAdapter adapter = this.Db.GetDataAdapter();
                adapter.SelectCommand = tmpSelectCommand;
                OracleCommandBuilder tmpcb = new OracleCommandBuilder(); //自动生成update、insert的值
                tmpcb.DataAdapter = adapter as OracleDataAdapter;
                adapter.InsertCommand = tmpcb.GetInsertCommand();

                adapter.SelectCommand.Transaction = tmpDbTransaction;
                adapter.InsertCommand.Transaction = tmpDbTransaction;

                adapter.InsertCommand.UpdatedRowSource = System.Data.UpdateRowSource.None;

                DataTable dtTarget = dtSource.Clone();

                foreach (DataRow row in dtSource.Rows)
                {
                    DataRow dr = dtTarget.NewRow();
                    dr.ItemArray = row.ItemArray;
                    dtTarget.Rows.Add(dr);//将此行添加到目标表中
                }

                adapter.Update(dtTarget);

                tmpDbTransaction.Commit();
            }
            else if (this.Connection.GetType().Name.Equals("SQLiteConnection"))
            {
                // SQLite path: the transaction sits in a using block, so it is disposed even when
                // Update throws before Commit.
                using (System.Data.Common.DbTransaction tmpDbTransaction = this.Connection.BeginTransaction())
                {
                    string commandText = "select " + fields + " from " + tableName + " where 1<>1";
                    System.Data.Common.DbCommand tmpSelectCommand = this.Db.GetSqlStringCommand(commandText);
                    tmpSelectCommand.CommandTimeout = Int32.MaxValue;
                    tmpSelectCommand.Transaction = tmpDbTransaction;
                    tmpSelectCommand.Connection = this.Connection;

                    System.Data.Common.DbDataAdapter adapter = this.Db.GetDataAdapter();
                    adapter.SelectCommand = tmpSelectCommand;
                    // The builder comes from Db's provider factory rather than a named SQLite
                    // type.
                    System.Data.Common.DbCommandBuilder tmpcb = this.Db.DbProviderFactory.CreateCommandBuilder(); //自动生成update、insert的值
                    tmpcb.DataAdapter = adapter;
                    // If the factory's builder cannot produce an INSERT, any exception leads to a
                    // statement from GetInsertCmd with one parameter per name in fields.
                    try
                    {
                        adapter.InsertCommand = tmpcb.GetInsertCommand();
                    }
                    catch
                    {
                        DbCommand iCmd = this.Connection.CreateCommand();
                        iCmd.CommandText = GetInsertCmd(tableName, fields);
                        iCmd.CommandTimeout = Int32.MaxValue;
                        iCmd.Transaction = tmpDbTransaction;
                        iCmd.Connection = this.Connection;
                        foreach (string tmpFiledName in fields.Split(new char[] { ',' }))
                        {
                            // Each parameter takes the field name and binds to the dtSource column
                            // of that name through SourceColumn; int maps to Int32, Decimal to
                            // Decimal, and any other type, double or DateTime included, to String.
                            // A field missing from dtSource throws NullReferenceException.
                            System.Data.IDataParameter parameter = tmpSelectCommand.CreateParameter();
                            parameter.ParameterName = tmpFiledName;
                            if (dtSource.Columns[tmpFiledName].DataType == typeof(int))
                            {
                                parameter.DbType = System.Data.DbType.Int32;
                            }
                            else if (dtSource.Columns[tmpFiledName].DataType == typeof(Decimal))
                            {
                                parameter.DbType = System.Data.DbType.Decimal;
                            }
                            else
                            {
                                parameter.DbType = System.Data.DbType.String;
                            }
                            parameter.Direction = System.Data.ParameterDirection.Input;
                            parameter.SourceColumn = dtSource.Columns[tmpFiledName].ColumnName;
                            iCmd.Parameters.Add(parameter);
                        }
                        adapter.InsertCommand = iCmd;
                    }
                    adapter.SelectCommand.Transaction = tmpDbTransaction;
                    adapter.InsertCommand.Transaction = tmpDbTransaction;

                    adapter.InsertCommand.UpdatedRowSource = System.Data.UpdateRowSource.None;

                    // As in the other branches, rows are copied into a clone so Update sees every
                    // one as Added.
                    DataTable dtTarget = dtSource.Clone();
                    foreach (DataRow row in dtSource.Rows)
                    {
                        DataRow dr = dtTarget.NewRow();
                        dr.ItemArray = row.ItemArray;
                        dtTarget.Rows.Add(dr);//将此行添加到目标表中
                    }
                    adapter.Update(dtTarget);
                    tmpDbTransaction.Commit();
                }
            }
        }

        protected static string GetInsertCmd(string sTableName, string sFiled)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder fildName = new StringBuilder();
            StringBuilder fildParameter = new StringBuilder();
            int index = 1;
            string[] arrFild = sFiled.Split(',');
            foreach (string filedName in arrFild)
            {
                fildName.AppendFormat("[{0}]", filedName.Trim());
                fildParameter.AppendFormat("@{0}", filedName.Trim());
                // index counts fields from 1, so a separator follows every name except the last.
                if (index < arrFild.Length)
                {
                    fildName.Append(", ");
                    fildParameter.Append(", ");
                }
                index++;
            }
            str.AppendFormat("INSERT INTO [{0}] ({1}) VALUES ({2})", sTableName, fildName.ToString(), fildParameter.ToString());
            return str.ToString();
        }

        /// <summary>
        /// 查询当前标段开标情况
        /// </summary>
        public DataView GetAllDanWei(string BiaoDuanGuid)
        {
            // The section id is bound as a parameter; Oracle needs the :name marker and other
            // providers @name. The command is not bound to Connection, unlike the commands built
            // by ExecuteDataView in this class.
            string sqlstr = IsOracle() ? "SELECT * FROM PingBiao_KaibiaoTouBiao WHERE  BiaoDuanGuid=:BiaoDuanGuid   order by Row_ID asc" : "SELECT * FROM PingBiao_KaibiaoTouBiao WHERE  BiaoDuanGuid=@BiaoDuanGuid   order by Row_ID asc";
            DbCommand dbcom = Db.GetSqlStringCommand(sqlstr);
            Db.AddInParameter(dbcom, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);

            DataView dataview = Db.ExecuteDataView(dbcom);

            return dataview;

        }

        /// <summary>
        /// 查询当前标段参与初步评审的单位
        /// </summary>
        public DataView GetAllCanYuChuBuPSDanWei(string BiaoDuanGuid)
        {
            // Oracle rejects a bare * next to other select items, so its text qualifies it as
            // PingBiao_KaibiaoTouBiao.*; AnBiaoNo is also returned as AnBiaoName, and only rows
            // with IsCanYuPb='1' come back, ordered by Row_ID.
            string sqlstr = IsOracle() ? "SELECT AnBiaoNo AS AnBiaoName,PingBiao_KaibiaoTouBiao.* FROM PingBiao_KaibiaoTouBiao WHERE  BiaoDuanGuid=:BiaoDuanGuid  and IsCanYuPb='1' order by Row_ID " : "SELECT AnBiaoNo AS AnBiaoName,* FROM PingBiao_KaibiaoTouBiao WHERE  BiaoDuanGuid=@BiaoDuanGuid and IsCanYuPb='1'  order by Row_ID ";
            DbCommand dbcom = Db.GetSqlStringCommand(sqlstr);
            Db.AddInParameter(dbcom, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);

            DataView dataview = Db.ExecuteDataView(dbcom);

            return dataview;
        }

        /// <summary>
        /// 查询当前标段开标情况
        /// </summary>
        public DataView SelectPassRecord(string BiaoDuanGuid, string IsFeiBiao)
        {
            // Both values are embedded as quoted literals after SqlValue escaping and run on
            // Connection through ExecuteDataView; no order is imposed on the rows.
            return this.ExecuteDataView("SELECT  * FROM PingBiao_KaibiaoTouBiao WHERE  BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' AND IsFeiBiao='" + SqlValue(IsFeiBiao) + "'");
        }

        public DataView SelectPassRecord(string BiaoDuanGuid)
        {
            // Only rows with ISNextPass='1' are returned, ordered by Row_ID; both texts use the
            // table-qualified * form so they also work on Oracle.
            string sqlstr = IsOracle() ? "SELECT AnBiaoNo AS AnBiaoName,PingBiao_KaibiaoTouBiao.* FROM PingBiao_KaibiaoTouBiao WHERE  BiaoDuanGuid=:BiaoDuanGuid AND ISNextPass ='1' order by Row_ID" : "SELECT AnBiaoNo AS AnBiaoName,PingBiao_KaibiaoTouBiao.* FROM PingBiao_KaibiaoTouBiao WHERE  BiaoDuanGuid=@BiaoDuanGuid AND ISNextPass ='1' order by Row_ID";
            DbCommand dbcom = Db.GetSqlStringCommand(sqlstr);
            Db.AddInParameter(dbcom, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);

            DataView dataview = Db.ExecuteDataView(dbcom);

            return dataview;
        }


        /// <summary>
        /// 检查指定评标标段中参与初步评审的单位的计分项
        /// </summary>
        public virtual void CheckItem(string BiaoDuanGuid)
        {
            // Calls the per-unit CheckItem for each row from GetAllCanYuChuBuPSDanWei, passing its
            // DanWeiGuid and DanWeiName columns; with no participating rows it does nothing.
            DataView dvwAllDanWei = this.GetAllCanYuChuBuPSDanWei(BiaoDuanGuid);
            for (int i = 0; i < dvwAllDanWei.Count; i++)
            {
                CheckItem(BiaoDuanGuid, dvwAllDanWei[i]["DanWeiGuid"].ToString(), dvwAllDanWei[i]["DanWeiName"].ToString());
            }
        }

        /// <summary>
        /// 检查指定评标标段中参与初步评审的单位的计分项
        /// </summary>
        public virtual void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName)
        {
            // DanWeiGCNODv is loaded once, from the rows stored under DanWeiGuid ZB001 with GCType
            // '2', and then reused by every later call on this instance, even for another
            // BiaoDuanGuid, until it is set back to null.
            if (this.DanWeiGCNODv == null)
            {
                this.DanWeiGCNODv = this.SelectDWGC(BiaoDuanGuid, "ZB001");
            }
            for (int i = 0; i < DanWeiGCNODv.Count; i++)
            {
                // Every unit walks the whole shared list, so the five-argument hook runs units
                // times rows times; for example, 3 units and 4 rows give 12 calls.
                CheckItem(BiaoDuanGuid, DanWeiGuid, DanWeiName, DanWeiGCNODv[i]["DanWeiGCNo"].ToString(), DanWeiGCNODv[i]["DanWeiGCName"].ToString());
            }
        }

        /// <summary>
        /// 检查指定评标标段中参与初步评审的单位的计分项
        /// </summary>
        protected virtual void CheckItem(string BiaoDuanGuid, string DanWeiGuid, string DanWeiName, string DanWeiGCNo, string DanWeiGCName)
        {
        }

        /// <summary>
        /// 查询指定评标标段指定投标单位的单位工程
        /// </summary>
        public virtual DataView SelectDWGC(string BiaoDuanGuid, string DanWeiGuid)
        {
            // Same table as SelectDXGC and SelectZhaoBiaoDWGC; only the GCType literal differs,
            // '2' here, and the values are escaped by SqlValue.
            string sql = "SELECT * FROM PingBiao_ZB_DanWeiGC WHERE  BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' And DanWeiGuid='" + SqlValue(DanWeiGuid) + "' and GCType='2'";
            DataView dataview = this.ExecuteDataView(sql);

            return dataview;
        }

        public DataView SelectZhaoBiaoDWGC(string BiaoDuanGuid, string GcType)
        {
            // DanWeiGuid is fixed to ZB001, and only the GcType value comes from the caller.
            string sql = "SELECT * FROM PingBiao_ZB_DanWeiGC WHERE  BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' And DanWeiGuid='ZB001' and GcType='" + SqlValue(GcType) + "'";
            DataView dataview = this.ExecuteDataView(sql);

            return dataview;
        }
        /// <summary>
        /// 查询指定评标标段指定投标单位的单项工程
        /// </summary>
        public virtual DataView SelectDXGC(string BiaoDuanGuid, string DanWeiGuid)
        {
            string sql = "SELECT * FROM PingBiao_ZB_DanWeiGC WHERE  BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "' And DanWeiGuid='" + SqlValue(DanWeiGuid) + "' and GCType='1'";
            DataView dataview = this.ExecuteDataView(sql);

            return dataview;
        }

        public string PBJCalcType
        {
            get
            {
                // Queried again on every read, using the BiaoDuanGuid set by Init; the value comes
                // back as text, and a missing parameter row or a NULL gives an empty string.
                string sqlstr = "SELECT PBJCalcType FROM PingBiao_Parameter WHERE BiaoDuanGuid='" + SqlValue(this.BiaoDuanGuid) + "'";
                return this.ExecuteToString(sqlstr);
            }
        }

        /// <summary>
        /// 最高限价
        /// </summary>
        public string Zgj
        {
            get
            {
                // One query per read, returned as text and empty when absent, like PBJCalcType.
                string sqlstr = "SELECT Zgj FROM PingBiao_Parameter WHERE BiaoDuanGuid='" + SqlValue(this.BiaoDuanGuid) + "'";
                return this.ExecuteToString(sqlstr);
            }
        }

        /// <summary>
        /// 招标人提供的暂列金额
        /// </summary>
        public string Zlje
        {
            get
            {
                // Same per-read query pattern; reading it in a loop repeats the database call each
                // time.
                string sqlstr = "SELECT Zlje FROM PingBiao_Parameter WHERE BiaoDuanGuid='" + SqlValue(this.BiaoDuanGuid) + "'";
                return this.ExecuteToString(sqlstr);
            }
        }


        /// <summary>
        /// Use QueryPerformanceCounter get current tick
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceCounter(ref long count);

        /// <summary>
        /// Use QueryPerformanceFrequency get seconds per tick
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(ref long count);

        /// <summary>
        /// The first call also stores the counter frequency in the static freq shared by all
        /// instances, so GetStartTick must run at least once before GetSpanSecond.
        /// </summary>
        public static long GetStartTick()
        {
            long tmp = 0;
            if (freq == 0)
            {
                QueryPerformanceFrequency(ref freq);
            }
            QueryPerformanceCounter(ref tmp);
            return tmp;
        }

        public static string GetSpanSecond(long startTick)
        {
            long tmp = 0;
            QueryPerformanceCounter(ref tmp);
            // Seconds are elapsed ticks divided by ticks per second: with freq 10,000,000 and a
            // difference of 25,000,000 the result is 2.5, formatted with the current culture. If
            // freq is still 0, the double division gives infinity or NaN rather than an exception.
            return (Convert.ToDouble(tmp - startTick) / Convert.ToDouble(freq)).ToString();
        }
        /// <summary>
        /// Ticks per second, filled by the first GetStartTick call and zero until then.
        /// </summary>
        private static long freq = 0;

        /// <summary>
        /// 单位工程数组
        /// </summary>
        protected DataView DanWeiGCNODv;
        /// <summary>
        /// 单项工程数组
        /// </summary>
        protected DataView DXGCDv;

        /// <summary>
        /// 单价合计
        /// </summary>
        public DataView TBResourceDv_Jgcl;

        /// <summary>
        /// 预加载材料单价（单位工程->工程量清单Id->人材机单价）
        /// </summary>
        protected Dictionary<string, Dictionary<string, Hashtable>> Load_ResourceCaiLiaoPrice(string BiaoDuanGuid)
        {
            #region 预加载文件中的材料单价信息

            // 标底/投标 人材机具体价格

            Dictionary<string, Dictionary<string, Hashtable>> d1 = new Dictionary<string, Dictionary<string, Hashtable>>();

            // The method returns DanWeiGuid, then DanWeiGCNo, then a Hashtable of ResourceId to
            // ResourceUnitPrice for every stored file of the section. This Frame_Config value
            // decides where DanWeiGCNo comes from; only "1" selects the newer layout, and an
            // absent row gives "" and so the older one.
            string newFileType = "select ConfigValue from  Frame_Config where ConfigName='是否启用新JSGC_PB_EcoFile导入模式'";
            string typeStr = ExecuteToString(newFileType);

            // Access, Oracle and SQLite parse the XML blob in .NET; the else branch uses SQL
            // Server XQuery methods, nodes() and value(), to split it on the server.
            if(IsAccess() || IsOracle()|| IsSqlite())
            {
                // Older layout: each Row element carries its own DanWeiGCNO attribute, so one file
                // may fill several unit projects.
                if (typeStr != "1")
                {
                    string getStr_ResourceCailiaoPrice = "SELECT DanWeiGuid,RcjhzMXContent FROM JSGC_PB_EcoFile where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'";
                    DataView ResourceCailiaoPriceDv = this.ExecuteDataView(getStr_ResourceCailiaoPrice);

                    foreach (DataRowView drv_ResourceCailiaoPrice in ResourceCailiaoPriceDv)
                    {
                        Byte[] RcjhzMXContent = null;
                        if (ResourceCailiaoPriceDv.Count > 0)
                        {
                            // The as byte[] cast turns a DBNull column into null, and null or
                            // empty blobs are skipped.
                            RcjhzMXContent = drv_ResourceCailiaoPrice["RcjhzMXContent"] as byte[];
                        }
                        if (RcjhzMXContent != null && RcjhzMXContent.Length > 0)
                        {
                            System.Xml.XmlDocument TB_Resource10 = new System.Xml.XmlDocument();
                            System.IO.MemoryStream TB_ResourceStream10 = new System.IO.MemoryStream(RcjhzMXContent);
                            TB_Resource10.Load(TB_ResourceStream10);
                            // descendant::Row picks Row elements at any depth, whatever the root
                            // element is named.
                            XmlNodeList nodeList10 = TB_Resource10.SelectNodes("descendant::" + "Row");
                            foreach (XmlNode node10 in nodeList10)
                            {
                                //获取投标单位Guid
                                string TBDWGuid = (drv_ResourceCailiaoPrice)["DanWeiGuid"].ToString();
                                Dictionary<string, Hashtable> TB_DWResource;

                                // The outer and middle maps are created the first time a
                                // DanWeiGuid or DanWeiGCNo appears, so several files for the same
                                // unit merge into one entry.
                                if (d1.ContainsKey(TBDWGuid))
                                {
                                    TB_DWResource = d1[TBDWGuid];
                                }
                                else
                                {
                                    TB_DWResource = new Dictionary<string, Hashtable>();
                                    d1.Add(TBDWGuid, TB_DWResource);
                                }

                                //获取单位工程No
                                string TB_ResourceDWGC = node10.Attributes["DanWeiGCNO"].Value;

                                Hashtable h1;
                                if (TB_DWResource.ContainsKey(TB_ResourceDWGC))
                                {
                                    h1 = TB_DWResource[TB_ResourceDWGC];
                                }
                                else
                                {
                                    h1 = new Hashtable();
                                    TB_DWResource.Add(TB_ResourceDWGC, h1);
                                }
                                // Every Row must carry DanWeiGCNO, ResourceId and
                                // ResourceUnitPrice attributes, or .Value throws. The first price
                                // seen for a ResourceId within a unit project wins: two Rows with
                                // ResourceId R1 under unit project 01 priced 10 and 12 leave "10".
                                // Prices are stored as the attribute text.
                                if (!h1.ContainsKey(node10.Attributes["ResourceId"].Value))
                                {
                                    h1.Add(node10.Attributes["ResourceId"].Value, node10.Attributes["ResourceUnitPrice"].Value);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Newer layout: DanWeiGCNo is a column of the file row, so every Row in one
                    // blob belongs to that unit project and no DanWeiGCNO attribute is read.
                    string getStr_ResourceCailiaoPrice = "SELECT DanWeiGuid,RcjhzMXContent,DanWeiGCNo FROM JSGC_PB_EcoFile where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'";
                    DataView ResourceCailiaoPriceDv = this.ExecuteDataView(getStr_ResourceCailiaoPrice);

                    foreach (DataRowView drv_ResourceCailiaoPrice in ResourceCailiaoPriceDv)
                    {
                        Byte[] RcjhzMXContent = null;
                        if (ResourceCailiaoPriceDv.Count > 0)
                        {
                            RcjhzMXContent = drv_ResourceCailiaoPrice["RcjhzMXContent"] as byte[];
                        }
                        if (RcjhzMXContent != null && RcjhzMXContent.Length > 0)
                        {
                            System.Xml.XmlDocument TB_Resource11 = new System.Xml.XmlDocument();
                            System.IO.MemoryStream TB_ResourceStream11 = new System.IO.MemoryStream(RcjhzMXContent);
                            TB_Resource11.Load(TB_ResourceStream11);
                            XmlNodeList nodeList11 = TB_Resource11.SelectNodes("descendant::" + "Row");
                            foreach (XmlNode node11 in nodeList11)
                            {
                                //获取投标单位Guid
                                string TBDWGuid = (drv_ResourceCailiaoPrice)["DanWeiGuid"].ToString();
                                Dictionary<string, Hashtable> TB_DWResource;

                                if (d1.ContainsKey(TBDWGuid))
                                {
                                    TB_DWResource = d1[TBDWGuid];
                                }
                                else
                                {
                                    TB_DWResource = new Dictionary<string, Hashtable>();
                                    d1.Add(TBDWGuid, TB_DWResource);
                                }

                                //获取单位工程No
                                string TB_ResourceDWGC =  drv_ResourceCailiaoPrice["DanWeiGCNo"].ToString();

                                Hashtable h1;
                                if (TB_DWResource.ContainsKey(TB_ResourceDWGC))
                                {
                                    h1 = TB_DWResource[TB_ResourceDWGC];
                                }
                                else
                                {
                                    h1 = new Hashtable();
                                    TB_DWResource.Add(TB_ResourceDWGC, h1);
                                }
                                // Same first-wins rule as above; here only the ResourceId and
                                // ResourceUnitPrice attributes are required.
                                if (!h1.ContainsKey(node11.Attributes["ResourceId"].Value))
                                {
                                    h1.Add(node11.Attributes["ResourceId"].Value, node11.Attributes["ResourceUnitPrice"].Value);
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                string getStr_ResourceCailiaoPriceSqlServer = "";
                if (typeStr != "1")
                {
                    // CROSS APPLY nodes() yields one result row per Row element directly under the
                    // /PingBiao_TB_Resource root, with DanWeiGCNo taken from the element's
                    // DanWeiGCNO attribute; elements under any other root produce nothing.
                    getStr_ResourceCailiaoPriceSqlServer = "SELECT RowGuid,BiaoDuanGuid,DanWeiGuid,'0' ISBiaoDi,'2' GCType,nref.value('@ResourceType','varchar(100)') ResuurceType,nref.value('@ResourceId','varchar(100)') ResourceId,nref.value('@ResourceNO','varchar(100)') ResourceNO,nref.value('@ResourceName','varchar(100)') ResourceName,nref.value('@ResourceTypeName','varchar(1000)') ResourceTypeName,nref.value('@GuiGeXH','varchar(100)') GuiGeXH,nref.value('@Unit','varchar(100)') Unit,nref.value('@ResourceDingePrice','varchar(100)') ResourceDingePrice,nref.value('@ResourceUnitPrice','varchar(100)') ResourceUnitPrice,nref.value('@ChangDi','varchar(100)') ChangDi,nref.value('@GongHuoCS','varchar(100)')  GongHuoCS,nref.value('@DanWeiGCNO','varchar(100)') DanWeiGCNo,nref.value('@DanWeiGCName','varchar(100)') DanWeiGCName,nref.value('@Sl','varchar(100)') Sl,nref.value('@ResourceTotalPrice','varchar(100)') ResourcePrice,nref.value('@Zdjbz','varchar(100)') Zdjbz,nref.value('@ZcBz','varchar(100)') ZcBz, nref.value('@ZyclBz','varchar(100)') ZyclBz FROM JSGC_PB_EcoFile CROSS APPLY RcjhzMXContent.nodes('/PingBiao_TB_Resource/Row')AS R(nref)where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'";
                }
                else {
                    // Newer layout: Row elements are read under /RcjhzMxContent, and DanWeiGCNo
                    // and DanWeiGCName come from the file row's own columns; the path must match
                    // the XML names exactly, letter case included.
                    getStr_ResourceCailiaoPriceSqlServer = "SELECT RowGuid,BiaoDuanGuid,DanWeiGuid,'0' ISBiaoDi,'2' GCType,DanWeiGCNo,DanWeiGCName,nref.value('@ResourceType','varchar(100)') ResuurceType,nref.value('@ResourceId','varchar(100)') ResourceId,nref.value('@ResourceNO','varchar(100)') ResourceNO,nref.value('@ResourceName','varchar(100)') ResourceName,nref.value('@ResourceTypeName','varchar(1000)') ResourceTypeName,nref.value('@GuiGeXH','varchar(100)') GuiGeXH,nref.value('@Unit','varchar(100)') Unit,nref.value('@ResourceDingePrice','varchar(100)') ResourceDingePrice,nref.value('@ResourceUnitPrice','varchar(100)') ResourceUnitPrice,nref.value('@ChangDi','varchar(100)') ChangDi,nref.value('@GongHuoCS','varchar(100)')  GongHuoCS,nref.value('@Sl','varchar(100)') Sl,nref.value('@ResourceTotalPrice','varchar(100)') ResourcePrice,nref.value('@Zdjbz','varchar(100)') Zdjbz,nref.value('@ZcBz','varchar(100)') ZcBz, nref.value('@ZyclBz','varchar(100)') ZyclBz FROM JSGC_PB_EcoFile CROSS APPLY RcjhzMXContent.nodes('/RcjhzMxContent/Row')AS R(nref)where BiaoDuanGuid='" + SqlValue(BiaoDuanGuid) + "'";
                }
                DataView ResourceCailiaoPriceDv = this.ExecuteDataView(getStr_ResourceCailiaoPriceSqlServer);
                // Each result row feeds the same three-level map as the XML branches, keyed by its
                // DanWeiGuid and DanWeiGCNo columns.
                foreach (DataRowView drv_ResourceCailiaoPrice in ResourceCailiaoPriceDv)
                {
                    //获取投标单位Guid
                    string TBDWGuid = (drv_ResourceCailiaoPrice)["DanWeiGuid"].ToString();
                    Dictionary<string, Hashtable> TB_DWResource;

                    if (d1.ContainsKey(TBDWGuid))
                    {
                        TB_DWResource = d1[TBDWGuid];
                    }
                    else
                    {
                        TB_DWResource = new Dictionary<string, Hashtable>();
                        d1.Add(TBDWGuid, TB_DWResource);
                    }

                    //获取单位工程No
                    string TB_ResourceDWGC = drv_ResourceCailiaoPrice["DanWeiGCNo"].ToString();

                    Hashtable h1;

                    if (TB_DWResource.ContainsKey(TB_ResourceDWGC))
                    {
                        h1 = TB_DWResource[TB_ResourceDWGC];
                    }
                    else
                    {
                        h1 = new Hashtable();
                        TB_DWResource.Add(TB_ResourceDWGC, h1);
                    }

                    // Keys and prices here are the result cells themselves, varchar text or DBNull
                    // when an attribute is missing, rather than attribute strings; the first-wins
                    // rule is unchanged.
                    if (!h1.ContainsKey(drv_ResourceCailiaoPrice["ResourceId"]))
                    {
                        h1.Add(drv_ResourceCailiaoPrice["ResourceId"], drv_ResourceCailiaoPrice["ResourceUnitPrice"]);
                    }
                }
            }
          
            #endregion
            // An empty map means no stored file or no Row elements for the section; reading a
            // missing unit through the Dictionary indexer throws KeyNotFoundException.
            return d1;
        }

        /// <summary>
        /// 重置清标结果
        /// </summary>
        public virtual void QingBiao_Reset()
        {

        }

    }
}
