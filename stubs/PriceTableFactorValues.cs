// Stand-in for the framework members that the price-table factor value pages (CLQDYZList, CLQDYZInfo,
// WireDiameterFeeView) call and the other stand-in files do not hold: the query page's extra parameters
// (QueryPageParam), AJAXRunScript, grid binding from a table, tool-button menus (MenuItemClick), a combo
// read before it is filled (gtComboBox), the
// Excel export with cell and sheet settings (NpoiCellData, NpoiSheetData) on NPOI; and the
// formatted form of the trace log Mac.MacLog.TraceFormat; the temp-file download
// ~/N_MODEL/Dialog/TempFileDownload.ashx (stubs/N_MODEL/Dialog/TempFileDownload.ashx; run.sh's nginx maps /N_MODEL/ there).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace BraraRia.N_MODEL.Page
{
    public partial class SingleGridBase
    {
        private TPageParams queryPageParam = new TPageParams();

        /// <summary>Extra parameters for the query page the list opens.</summary>
        public TPageParams QueryPageParam
        {
            get { return queryPageParam; }
            set { queryPageParam = value ?? new TPageParams(); }
        }
    }

    public partial class PageBase
    {
        /// <summary>Runs the script in the page when it is rendered.</summary>
        public void AJAXRunScript(System.Web.UI.Page page, string key, string script)
        {
            AddScript(script);
        }
    }

    public partial class EntityManager
    {
        /// <summary>Binds the grid to the rows of the table (all rows: totalRows is their count).</summary>
        public virtual void GridDataBind(GridView grid, DataTable table, int totalRows)
        {
            grid.DataSource = table;
            if (grid.AllowPaging && grid.PageSize > 0)
            {
                int pages = Math.Max(1, (totalRows + grid.PageSize - 1) / grid.PageSize);
                if (grid.PageIndex >= pages) grid.PageIndex = pages - 1;
            }
            grid.DataBind();
        }
    }
}

namespace BraraRia.N_CONTROL
{
    public delegate void MenuItemClickEventHandler(object sender, string ItemIndex);

    /// <summary>A tool button with a drop-down menu: MenuItems lists "value:text;value:text"; choosing an
    /// item posts the button back with the argument "menu$value" and raises MenuItemClick.</summary>
    public partial class gtToolButton
    {
        public event MenuItemClickEventHandler MenuItemClick;

        public string MenuItems { get; set; }

        protected override void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument != null && eventArgument.StartsWith("menu$"))
            {
                if (MenuItemClick != null) MenuItemClick(this, eventArgument.Substring(5));
                return;
            }
            base.RaisePostBackEvent(eventArgument);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            if (string.IsNullOrEmpty(MenuItems) || !Visible) return;
            foreach (string item in MenuItems.Split(';'))
            {
                string[] parts = item.Split(':');
                if (parts[0].Trim() == "") continue;
                writer.Write("<a class=\"gtMenuItem\" href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, "menu$" + parts[0].Trim())
                    + "\">" + System.Web.HttpUtility.HtmlEncode(parts.Length > 1 ? parts[1] : parts[0]) + "</a>");
            }
        }
    }

    public partial class gtComboBox
    {
        /// <summary>A value set before the combo has any items is, once read, its one item (the card shows
        /// the key of a record whose lists are filled only while editing).</summary>
        private void ShowPendingAlone()
        {
            if (pending == null || Items.Count > 0) return;
            Items.Add(new ListItem(pending, pending));
            ApplyPending();
        }
    }
}

namespace BraraRia.N_MISPRO.Data
{
    public enum NpoiColumnType { ctString, ctNumber, ctDate }

    public partial class NpoiColumnStyle
    {
        public string DataFormat { get; set; }
    }

    /// <summary>Comments on cells, by cell reference ("A1").</summary>
    public partial class NpoiCellData
    {
        public Dictionary<string, string> CellComment { get; set; }
    }

    /// <summary>Per column (by letter) the value type and cell format; the rows frozen at the top.</summary>
    public partial class NpoiSheetData
    {
        public Dictionary<string, NpoiColumnType> ColumnType { get; set; }
        public Dictionary<string, NpoiColumnStyle> ColumnStyle { get; set; }
        public int FreezePaneRows { get; set; }
    }

    public static partial class TExcelData
    {
        /// <summary>Writes each table to a sheet (with header: the column names as the first row), typing
        /// and formatting the columns as sheetInfo says and commenting the cells cellData names.</summary>
        public static void CreateExcel_NPOI(string path, DataSet ds, bool header, NpoiCellData cellData, NpoiSheetData sheetInfo, ref string error)
        {
            try
            {
                IWorkbook book = path.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
                IDataFormat format = book.CreateDataFormat();
                foreach (DataTable table in ds.Tables)
                {
                    ISheet sheet = book.CreateSheet(string.IsNullOrEmpty(table.TableName) ? "Sheet" + (book.NumberOfSheets + 1) : table.TableName);
                    ICellStyle[] styles = new ICellStyle[table.Columns.Count];
                    NpoiColumnType[] types = new NpoiColumnType[table.Columns.Count];
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        string letter = CellReference.ConvertNumToColString(c);
                        NpoiColumnStyle style;
                        if (sheetInfo != null && sheetInfo.ColumnStyle != null && sheetInfo.ColumnStyle.TryGetValue(letter, out style) && !string.IsNullOrEmpty(style.DataFormat))
                        {
                            styles[c] = book.CreateCellStyle();
                            styles[c].DataFormat = format.GetFormat(style.DataFormat);
                            sheet.SetDefaultColumnStyle(c, styles[c]);
                        }
                        NpoiColumnType type;
                        types[c] = sheetInfo != null && sheetInfo.ColumnType != null && sheetInfo.ColumnType.TryGetValue(letter, out type) ? type : NpoiColumnType.ctString;
                    }
                    int first = 0;
                    if (header)
                    {
                        IRow head = sheet.CreateRow(0);
                        for (int c = 0; c < table.Columns.Count; c++) head.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                        first = 1;
                    }
                    for (int r = 0; r < table.Rows.Count; r++)
                    {
                        IRow row = sheet.CreateRow(r + first);
                        for (int c = 0; c < table.Columns.Count; c++)
                        {
                            ICell cell = row.CreateCell(c);
                            object v = table.Rows[r][c];
                            double d;
                            if (types[c] == NpoiColumnType.ctNumber && double.TryParse(Convert.ToString(v), out d)) cell.SetCellValue(d);
                            else cell.SetCellValue(Convert.ToString(v));
                            if (styles[c] != null) cell.CellStyle = styles[c];
                        }
                    }
                    if (sheetInfo != null && sheetInfo.FreezePaneRows > 0) sheet.CreateFreezePane(0, sheetInfo.FreezePaneRows);
                    if (cellData != null && cellData.CellComment != null && cellData.CellComment.Count > 0)
                    {
                        IDrawing drawing = sheet.CreateDrawingPatriarch();
                        foreach (KeyValuePair<string, string> kv in cellData.CellComment)
                        {
                            CellReference at = new CellReference(kv.Key);
                            ICell cell = (sheet.GetRow(at.Row) ?? sheet.CreateRow(at.Row)).GetCell(at.Col) ?? sheet.GetRow(at.Row).CreateCell(at.Col);
                            IComment comment = drawing.CreateCellComment(book.GetCreationHelper().CreateClientAnchor());
                            comment.String = book.GetCreationHelper().CreateRichTextString(kv.Value);
                            cell.CellComment = comment;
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
    }
}

namespace Mac
{
    public static partial class MacLog
    {
        /// <summary>Writes the formatted message to the trace log (the import dialogs' form).</summary>
        public static void TraceFormat(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(string.Format(format, args));
        }
    }
}

namespace BraraRia.N_MODEL.Dialog
{
    /// <summary>The framework's download of a file written to the temp folder (FileService.CombineTempPath):
    /// ~/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=&lt;name in work/temp&gt;&amp;FileName=&lt;name to save as&gt;.</summary>
    public partial class TempFileDownload : System.Web.IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(System.Web.HttpContext context)
        {
            string path = BraraRia.N_MISPRO.MISPROAS.FileService.CombineTempPath(Path.GetFileName(context.Request.QueryString["TempFileName"] ?? ""));
            if (!File.Exists(path))
            {
                context.Response.StatusCode = 404;
                return;
            }
            string name = context.Request.QueryString["FileName"] ?? Path.GetFileName(path);
            context.Response.ContentType = "application/octet-stream";
            context.Response.AddHeader("Content-Disposition", "attachment; filename*=UTF-8''" + Uri.EscapeDataString(name));
            context.Response.WriteFile(path);
        }
    }
}
