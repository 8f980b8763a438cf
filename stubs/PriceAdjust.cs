// Stand-in for the framework members that the price-adjustment pages (TZYZJJ*, product features, cable
// model attributes) call and the other stand-in files do not hold: combo filling from SQL
// (TComboBox), the list's query-condition hook, the report hooks (printing is not rebuilt), module
// rights (BraraRia.N_MISPRO.TableCache: all granted, as in the masters) and the trace log (Mac).
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_CONTROL
{
    public static partial class TComboBox
    {
        /// <summary>Fills the list from the SQL (first column the value, second the text; one column
        /// serves as both), with a blank item first when asked; the value chosen before stays chosen.</summary>
        public static void SetComboBox(string db, ListControl combo, string sql, bool blank)
        {
            string value = combo.SelectedValue;
            DataTable table = TContextDatabases.GetDatabase(db).OpenDataSet(sql).Tables[0];
            combo.Items.Clear();
            if (blank) combo.Items.Add(new ListItem("", ""));
            foreach (DataRow row in table.Rows)
            {
                string id = row[0].ToString().Trim();
                combo.Items.Add(new ListItem(table.Columns.Count > 1 ? row[1].ToString().Trim() : id, id));
            }
            combo.SelectedValue = value;
        }
    }
}

namespace BraraRia.N_MODEL.Page
{
    public partial class SingleGridBase
    {
        /// <summary>Makes the query entity hold the current conditions: they are loaded from the view
        /// state (InitPage) or from the query page's hand-over (the Query command) already.</summary>
        public void InitEntityByCondition() { }
    }

    public partial class PageBase
    {
        // Report fields and data of the print (printing is not rebuilt).
        public void AddUserReportField(string table, string field, string title, string type) { }
        public void AddUserReportSQL(string table, BraraRia.N_MISPRO.Data.SqlCommandBuilder sql) { }
    }
}

namespace BraraRia.N_MISPRO.TableCache
{
    public partial class UserRight
    {
        public bool Open { get { return true; } }
    }

    public static partial class OpRightUtils
    {
        public static UserRight GetUserRight(string userId, int umid) { return new UserRight(); }
    }

    public static partial class DSActiveModule
    {
        public static bool IsActiveModule(int umid) { return true; }
    }
}

namespace Mac
{
    public static partial class MacLog
    {
        public static void TraceFormat(string format, params object[] args) { }
    }
}

namespace BraraRia.N_MODEL.Page
{
    /// <summary>One grid of an operation page: its tab page, grid, entity and update panel.</summary>
    public partial class ListSet
    {
        public ListSet(string pageId, object owner, BraraRia.N_CONTROL.gtAjaxGridView grid, EntityManager entity, System.Web.UI.UpdatePanel panel)
        {
            PageId = pageId; Grid = grid; Entity = entity; Panel = panel;
        }

        public string PageId { get; private set; }
        public BraraRia.N_CONTROL.gtAjaxGridView Grid { get; private set; }
        public EntityManager Entity { get; private set; }
        public System.Web.UI.UpdatePanel Panel { get; private set; }
    }

    public partial class OperationBase
    {
        private readonly System.Collections.Generic.List<ListSet> listSets = new System.Collections.Generic.List<ListSet>();

        public BraraRia.N_CONTROL.gtPageControl Tabs { get; set; }
        public int CustomPageSize { get; set; }

        /// <summary>Registers a grid; GridDataBind binds it through its entity, whose RowDataBound goes
        /// to Grid_RowDataBound.</summary>
        public void AddListSetMap(ListSet set)
        {
            listSets.Add(set);
            set.Grid.RowDataBound -= Grid_RowDataBound;
            set.Grid.RowDataBound += Grid_RowDataBound;
        }

        private void BindListSets()
        {
            foreach (ListSet set in listSets)
            {
                if (CustomPageSize > 0) set.Grid.PageSize = CustomPageSize;
                set.Entity.GridDataBind(set.Grid, CurSession);
            }
        }
    }
}

namespace BraraRia.N_CONTROL
{
    /// <summary>A column of an editable grid, found by its data field.</summary>
    public partial class gtAjaxGridViewColumn
    {
        internal gtAjaxGridViewColumn(DataControlField field) { Field = field; }

        public DataControlField Field { get; private set; }
        public string DataField { get { BoundField b = Field as BoundField; return b != null ? b.DataField : ""; } }
        public bool Visible { get { return Field.Visible; } set { Field.Visible = value; } }
        public string HeaderText { get { return Field.HeaderText; } set { Field.HeaderText = value; } }

        /// <summary>Decimals shown (-1: as stored).</summary>
        public int NumberDecimalPlace
        {
            get { BoundField b = Field as BoundField; return b != null && b.DataFormatString.StartsWith("{0:F") ? int.Parse(b.DataFormatString.Substring(4).TrimEnd('}')) : -1; }
            set { BoundField b = Field as BoundField; if (b != null) { b.DataFormatString = value >= 0 ? "{0:F" + value + "}" : ""; b.HtmlEncode = false; } }
        }
    }

    /// <summary>The columns of an editable grid, each read as a bound field.</summary>
    public partial class gtAjaxGridViewColumns
    {
        private readonly DataControlFieldCollection fields;
        internal gtAjaxGridViewColumns(DataControlFieldCollection fields) { this.fields = fields; }
        public int Count { get { return fields.Count; } }
        public BoundField this[int index] { get { return fields[index] as BoundField ?? new BoundField(); } }
    }

    /// <summary>An editable grid: each column not ReadOnly shows an input per row; the values typed come
    /// back with the form (field &lt;grid&gt;$&lt;row&gt;$&lt;data field&gt;) and are read by GetValueByFieldName.</summary>
    public partial class gtAjaxGridView
    {
        /// <summary>The grid's columns, as bound fields.</summary>
        public new gtAjaxGridViewColumns Columns { get { return new gtAjaxGridViewColumns(base.Columns); } }

        /// <summary>The columns as markup declares them (&lt;Fields&gt;: Columns is read as bound fields here).</summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        public DataControlFieldCollection Fields { get { return base.Columns; } }

        public new gtAjaxGridViewColumn FindColumnByFieldName(string field)
        {
            DataControlField f = base.FindColumnByFieldName(field);
            return f == null ? null : new gtAjaxGridViewColumn(f);
        }

        /// <summary>The rows to save: every data row of the grid.</summary>
        public System.Collections.Generic.List<GridViewRow> NewRows
        {
            get
            {
                System.Collections.Generic.List<GridViewRow> rows = new System.Collections.Generic.List<GridViewRow>();
                foreach (GridViewRow r in Rows) if (r.RowType == DataControlRowType.DataRow) rows.Add(r);
                return rows;
            }
        }

        public new string GetValueByFieldName(string field, GridViewRow row)
        {
            string posted = Page.Request.Form[UniqueID + "$" + row.RowIndex + "$" + field];
            return posted ?? base.GetValueByFieldName(field, row);
        }

        protected override void OnRowDataBound(GridViewRowEventArgs e)
        {
            base.OnRowDataBound(e);
            if (e.Row.RowType != DataControlRowType.DataRow) return;
            for (int i = 0; i < base.Columns.Count && i < e.Row.Cells.Count; i++)
            {
                BoundField b = base.Columns[i] as BoundField;
                if (b == null || b.ReadOnly) continue;
                string v = System.Web.HttpUtility.HtmlDecode(e.Row.Cells[i].Text).Replace("\u00a0", "").Trim();
                e.Row.Cells[i].Text = "<input name=\"" + System.Web.HttpUtility.HtmlAttributeEncode(UniqueID + "$" + e.Row.RowIndex + "$" + b.DataField)
                    + "\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(v) + "\" />";
            }
        }
    }
}
