using System;
using System.Data;
using System.IO;
using NPOI.SS.UserModel;

namespace GalneNix.DataReExcel
{
    /// <summary>
    /// 读取 Excel（.xls、.xlsx），结果与 OLE DB 读出的一样：工作表名为 'Name$'，数据列为 F1..Fn 的文本
    /// </summary>
    public class ReadExcel
    {
        private static IWorkbook Open(string excelPath)
        {
            using (FileStream fs = new FileStream(excelPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return WorkbookFactory.Create(fs);
            }
        }

        /// <summary>
        /// 所有工作表，列 TABLE_NAME
        /// </summary>
        public DataTable GetAllSheets(string excelPath)
        {
            IWorkbook workbook = Open(excelPath);
            DataTable dt = new DataTable();
            dt.Columns.Add("TABLE_NAME");
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                dt.Rows.Add("'" + workbook.GetSheetName(i) + "$'");
            }
            return dt;
        }

        /// <summary>
        /// 读取工作表的全部行，列为 F1..Fn
        /// </summary>
        public DataTable ReadExcelFromFile(string excelPath, string sheetName)
        {
            IWorkbook workbook = Open(excelPath);
            ISheet sheet = workbook.GetSheet(sheetName);
            IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
            DataTable dt = new DataTable();
            for (int i = 0; i <= sheet.LastRowNum; i++)
            {
                IRow row = sheet.GetRow(i);
                while (row != null && dt.Columns.Count < row.LastCellNum)
                {
                    dt.Columns.Add("F" + (dt.Columns.Count + 1));
                }
            }
            for (int i = 0; i <= sheet.LastRowNum; i++)
            {
                IRow row = sheet.GetRow(i);
                DataRow dr = dt.NewRow();
                for (int j = 0; row != null && j < row.LastCellNum; j++)
                {
                    dr[j] = GetText(row.GetCell(j), evaluator);
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        private static string GetText(ICell cell, IFormulaEvaluator evaluator)
        {
            if (cell == null)
            {
                return "";
            }
            CellType type = cell.CellType == CellType.Formula ? evaluator.EvaluateFormulaCell(cell) : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell) ? cell.DateCellValue.ToString() : cell.NumericCellValue.ToString();
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue ? "TRUE" : "FALSE";
                default:
                    return "";
            }
        }
    }
}
