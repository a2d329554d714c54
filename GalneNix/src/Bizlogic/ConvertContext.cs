using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace GalneNix.Bizlogic
{
    /// <summary>
    /// 数据转换上下文：当前标段、当前单位，以及导入模板和导入数据的读写（清标数据库）
    /// </summary>
    public class ConvertContext
    {
        private static ConvertContext m_Instance = null;

        public static ConvertContext Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new ConvertContext();
                }
                return ConvertContext.m_Instance;
            }
        }

        private Database m_Db = DatabaseFactory.CreateDatabase("AlvorioMis_ConnectionString");

        private string m_DanWeiGuid = "ZB001";

        private string m_DanWeiName = "";

        /// <summary>
        /// 地区代号
        /// </summary>
        public string DQInfo
        {
            get { return ConfigurationManager.AppSettings["SysXiaQuCode"]; }
        }

        /// <summary>
        /// 当前标段
        /// </summary>
        public string BiaoDuanGuid
        {
            get { return ConfigurationManager.AppSettings["BiaoDuanGuid"]; }
        }

        /// <summary>
        /// 当前单位：招标人为 ZB001，否则为投标单位
        /// </summary>
        public string DanWeiGuid
        {
            get { return m_DanWeiGuid; }
            set { m_DanWeiGuid = value; }
        }

        /// <summary>
        /// 当前单位的名称
        /// </summary>
        public string DanWeiName
        {
            get { return m_DanWeiName; }
            set { m_DanWeiName = value; }
        }

        private DataView ExecuteDataView(string sql, string TableGuid)
        {
            DbCommand cmd = m_Db.GetSqlStringCommand(sql);
            m_Db.AddInParameter(cmd, "TableGuid", DbType.String, TableGuid);
            return m_Db.ExecuteDataView(cmd);
        }

        /// <summary>
        /// 导入模板：TableName、SaveDateTable、Where、StartField、ListText、ListLb、FFField
        /// </summary>
        public DataView GetTableInfo(string TableGuid)
        {
            return ExecuteDataView("select * from Convert_TableInfo where TableGuid=@TableGuid", TableGuid);
        }

        /// <summary>
        /// 导入模板的表头：每个单元格的行、列、名称、显示宽度、对齐，以及列导入的字段
        /// </summary>
        public DataView GetTableHeaderInfo(string TableGuid)
        {
            return ExecuteDataView("select * from Convert_TableHeader where TableGuid=@TableGuid order by CellOrderNum", TableGuid);
        }

        /// <summary>
        /// 当前标段的名称和编号
        /// </summary>
        public DataView GetBiaoDuanInfo()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("BiaoDuanName");
            dt.Columns.Add("BiaoDuanNo");
            dt.Rows.Add(ConfigurationManager.AppSettings["BiaoDuanName"], ConfigurationManager.AppSettings["BiaoDuanNo"]);
            return dt.DefaultView;
        }

        /// <summary>
        /// 表的列
        /// </summary>
        private DataColumnCollection GetColumns(string table)
        {
            return m_Db.ExecuteDataSet(m_Db.GetSqlStringCommand("select * from " + table + " where 1=2")).Tables[0].Columns;
        }

        /// <summary>
        /// 删除当前标段、当前单位的单位工程在表中的数据
        /// </summary>
        public void ClearData(string table, string DanWeiGCNo, string where)
        {
            string sql = "delete from " + table + " where BiaoDuanGuid=@BiaoDuanGuid and DanWeiGCNo=@DanWeiGCNo";
            if (GetColumns(table).Contains("DanWeiGuid"))
            {
                sql += " and DanWeiGuid=@DanWeiGuid";
            }
            if (!string.IsNullOrEmpty(where))
            {
                sql += " and " + where;
            }
            DbCommand cmd = m_Db.GetSqlStringCommand(sql);
            m_Db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            m_Db.AddInParameter(cmd, "DanWeiGCNo", DbType.String, DanWeiGCNo);
            m_Db.AddInParameter(cmd, "DanWeiGuid", DbType.String, DanWeiGuid);
            m_Db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// 导入有效行（FF 不为 -1）：按表头把 F 列写入对应字段，FF 写入模板的 FFField，
        /// Where 条件中的字段写入其值；返回导入条数，出错信息由 errInfo 返回
        /// </summary>
        public int ImportTable(DataTable data, DataTable headerTable, string table, string BiaoDuanGuid, string DanWeiGuid, string DanWeiGCNo, string DanWeiGCName, out string errInfo)
        {
            errInfo = "";
            DataColumnCollection columns = GetColumns(table);
            DataRowView tableInfo = GetTableInfo(headerTable.Rows[0]["TableGuid"].ToString())[0];
            string FFField = tableInfo["FFField"].ToString();
            string[] where = tableInfo["Where"].ToString().Split('=');

            int count = 0;
            using (DbConnection conn = m_Db.CreateConnection())
            {
                conn.Open();
                DbTransaction tran = conn.BeginTransaction();
                foreach (DataRow row in (data ?? new DataTable()).Rows)
                {
                    string FF = row["FF"].ToString();
                    if (FF == "-1")
                    {
                        continue;
                    }
                    DbCommand cmd = m_Db.GetSqlStringCommand("");
                    cmd.Connection = conn;
                    cmd.Transaction = tran;
                    AddValue(cmd, columns, "RowGuid", Guid.NewGuid().ToString());
                    AddValue(cmd, columns, "BiaoDuanGuid", BiaoDuanGuid);
                    AddValue(cmd, columns, "DanWeiGuid", DanWeiGuid);
                    AddValue(cmd, columns, "DanWeiName", DanWeiName);
                    AddValue(cmd, columns, "DanWeiGCNo", DanWeiGCNo);
                    AddValue(cmd, columns, "DanWeiGCName", DanWeiGCName);
                    AddValue(cmd, columns, "Row_ID", count + 1);
                    if (where.Length == 2)
                    {
                        AddValue(cmd, columns, where[0].Trim(), where[1].Trim().Trim('\''));
                    }
                    if (FFField != "")
                    {
                        AddValue(cmd, columns, FFField, FF);
                    }
                    foreach (DataRow header in headerTable.Rows)
                    {
                        string column = "F" + header["Col"];
                        if (data.Columns.Contains(column))
                        {
                            foreach (string field in header["FieldName"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                AddValue(cmd, columns, field, row[column].ToString().Trim());
                            }
                        }
                    }
                    string fields = "", values = "";
                    foreach (DbParameter parameter in cmd.Parameters)
                    {
                        fields += (fields == "" ? "" : ",") + parameter.ParameterName;
                        values += (values == "" ? "@" : ",@") + parameter.ParameterName;
                    }
                    cmd.CommandText = "insert into " + table + " (" + fields + ") values (" + values + ")";
                    try
                    {
                        cmd.ExecuteNonQuery();
                        count++;
                    }
                    catch (Exception ex)
                    {
                        errInfo += ex.Message + "\n";
                    }
                }
                tran.Commit();
            }
            return count;
        }

        /// <summary>
        /// 表中有该字段时加入参数，空值写为 NULL
        /// </summary>
        private void AddValue(DbCommand cmd, DataColumnCollection columns, string field, object value)
        {
            if (columns.Contains(field) && !cmd.Parameters.Contains(field))
            {
                m_Db.AddInParameter(cmd, field, DbType.String, "".Equals(value) ? null : value);
            }
        }

        /// <summary>
        /// 保存表的 PDF 文件（替换该单位工程原有的）
        /// </summary>
        public int ImportPDF(string pdfPath, string table, string TableGuid, string BiaoDuanGuid, string DanWeiGuid, string DanWeiGCNo, string DanWeiGCName, out string errInfo)
        {
            errInfo = "";
            if (string.IsNullOrEmpty(pdfPath) || !File.Exists(pdfPath))
            {
                errInfo = "没有生成PDF文件";
                return 0;
            }
            DbCommand cmd = m_Db.GetSqlStringCommand("delete from Convert_PDFFile where TableGuid=@TableGuid and BiaoDuanGuid=@BiaoDuanGuid and DanWeiGuid=@DanWeiGuid and DanWeiGCNo=@DanWeiGCNo;"
                + "insert into Convert_PDFFile (RowGuid,TableGuid,SaveDateTable,BiaoDuanGuid,DanWeiGuid,DanWeiGCNo,DanWeiGCName,PDFContent) values (@RowGuid,@TableGuid,@SaveDateTable,@BiaoDuanGuid,@DanWeiGuid,@DanWeiGCNo,@DanWeiGCName,@PDFContent)");
            m_Db.AddInParameter(cmd, "RowGuid", DbType.String, Guid.NewGuid().ToString());
            m_Db.AddInParameter(cmd, "TableGuid", DbType.String, TableGuid);
            m_Db.AddInParameter(cmd, "SaveDateTable", DbType.String, table);
            m_Db.AddInParameter(cmd, "BiaoDuanGuid", DbType.String, BiaoDuanGuid);
            m_Db.AddInParameter(cmd, "DanWeiGuid", DbType.String, DanWeiGuid);
            m_Db.AddInParameter(cmd, "DanWeiGCNo", DbType.String, DanWeiGCNo);
            m_Db.AddInParameter(cmd, "DanWeiGCName", DbType.String, DanWeiGCName);
            m_Db.AddInParameter(cmd, "PDFContent", DbType.Binary, File.ReadAllBytes(pdfPath));
            m_Db.ExecuteNonQuery(cmd);
            return 1;
        }
    }
}
