// Stand-in for the framework's Excel and file helpers (BraraRia.N_MISPRO.Data.TExcelData,
// BraraRia.N_MISPRO.MISPROAS.FileService, BraraRia.N_MISPROAS.AppRuntime), on the NPOI package.
using System;
using System.Data;
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace BraraRia.N_MISPRO.Data
{
    public static partial class TExcelData
    {
        /// <summary>Reads a sheet (by name; "" for the first) into a table whose column names are its first
        /// row; every name listed in columns (comma-separated) must be there.</summary>
        public static DataSet ReadExcel(string path, string sheetName, string columns, bool unused, ref string error)
        {
            try
            {
                IWorkbook book = Open(path);
                ISheet sheet = string.IsNullOrEmpty(sheetName) ? book.GetSheetAt(0) : (book.GetSheet(sheetName) ?? book.GetSheetAt(0));
                DataSet ds = new DataSet();
                ds.Tables.Add(ReadSheet(sheet, true));
                foreach (string c in (columns ?? "").Split(','))
                    if (c.Trim() != "" && !ds.Tables[0].Columns.Contains(c.Trim())) error = "缺少列：" + c.Trim();
                return ds;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return null;
            }
        }

        /// <summary>Reads the sheet of that index; with header, its first row names the columns, else they
        /// are named F1, F2 ... and every row is data.</summary>
        public static DataSet ReadExcel_NPOI(string path, int sheetIndex, bool header, ref string error)
        {
            try
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(ReadSheet(Open(path).GetSheetAt(sheetIndex), header));
                return ds;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return null;
            }
        }

        /// <summary>Writes each table of the DataSet to a sheet of its own, the column names as the first row.</summary>
        public static void CreateExcel_NPOI(string path, DataSet ds, ref string error)
        {
            try
            {
                IWorkbook book = path.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
                foreach (DataTable table in ds.Tables)
                {
                    ISheet sheet = book.CreateSheet(string.IsNullOrEmpty(table.TableName) ? "Sheet" + (book.NumberOfSheets + 1) : table.TableName);
                    IRow head = sheet.CreateRow(0);
                    for (int c = 0; c < table.Columns.Count; c++) head.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                    for (int r = 0; r < table.Rows.Count; r++)
                    {
                        IRow row = sheet.CreateRow(r + 1);
                        for (int c = 0; c < table.Columns.Count; c++)
                        {
                            object v = table.Rows[r][c];
                            if (v is double || v is decimal || v is int || v is long || v is float) row.CreateCell(c).SetCellValue(Convert.ToDouble(v));
                            else row.CreateCell(c).SetCellValue(Convert.ToString(v));
                        }
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) book.Write(fs);
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
        }

        /// <summary>The cell's value as text: numbers as written, formulas by their cached value.</summary>
        public static string GetCellValue(ICell cell)
        {
            if (cell == null) return "";
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell) ? cell.DateCellValue.ToString("yyyy-MM-dd HH:mm:ss") : cell.NumericCellValue.ToString();
                case CellType.Boolean: return cell.BooleanCellValue ? "TRUE" : "FALSE";
                case CellType.String: return cell.StringCellValue;
                default: return "";
            }
        }

        private static IWorkbook Open(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) return WorkbookFactory.Create(fs);
        }

        private static DataTable ReadSheet(ISheet sheet, bool header)
        {
            DataTable table = new DataTable(sheet.SheetName);
            int width = 0;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                if (sheet.GetRow(r) != null) width = Math.Max(width, sheet.GetRow(r).LastCellNum);
            int first = sheet.FirstRowNum;
            IRow names = header ? sheet.GetRow(first) : null;
            for (int c = 0; c < width; c++)
            {
                string name = names == null ? "" : GetCellValue(names.GetCell(c)).Trim();
                if (name == "" || table.Columns.Contains(name)) name = "F" + (c + 1);
                table.Columns.Add(name, typeof(string));
            }
            for (int r = header ? first + 1 : first; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                DataRow dr = table.NewRow();
                bool any = false;
                for (int c = 0; c < width; c++)
                {
                    string v = GetCellValue(row.GetCell(c));
                    dr[c] = v;
                    any |= v.Trim() != "";
                }
                if (any) table.Rows.Add(dr);
            }
            return table;
        }
    }
}

namespace BraraRia.N_MISPRO.MISPROAS
{
    public static partial class FileService
    {
        /// <summary>A path in the application's temp folder (work/temp).</summary>
        public static string CombineTempPath(string fileName)
        {
            string dir = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "work", "temp");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, fileName);
        }
    }
}

namespace BraraRia.N_MISPROAS
{
    public enum AppBitType { X32 = 0, BIT32 = 0, Bit32 = 0, X64 = 1, BIT64 = 1, Bit64 = 1 }

    public static partial class AppRuntime
    {
        public static AppBitType BitType { get { return Environment.Is64BitProcess ? AppBitType.X64 : AppBitType.X32; } }
    }
}
