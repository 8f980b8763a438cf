// Stand-in for the framework's operation-page pieces (BraraRia.N_MODEL.Page, BraraRia.N_CONTROL): the
// tab control and the grids an operation page registers (AddListSetMap / ListSet), bound from their
// entity's query; the editable grid (gtAjaxGridView) whose rows come back with the form; combo boxes
// keeping a value set before their items; and the list page's hand-over
// of query criteria (InitEntityByCondition).
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    /// <summary>One grid of an operation page: its tab page, grid, entity and update panel.</summary>
    public partial class ListSet
    {
        public ListSet(string pageId, object pager, GridView grid, EntityManager entity, UpdatePanel panel)
        {
            PageId = pageId;
            Grid = grid;
            Entity = entity;
        }

        public string PageId { get; private set; }
        public GridView Grid { get; private set; }
        public EntityManager Entity { get; private set; }
    }

    public partial class OperationBase
    {
        private readonly List<ListSet> listSets = new List<ListSet>();

        public gtPageControl Tabs { get; set; }
        public int CustomPageSize { get; set; }

        /// <summary>Registers a grid: GridDataBind binds it through its entity; its rows go to Grid_RowDataBound.</summary>
        public void AddListSetMap(ListSet listSet)
        {
            listSets.Add(listSet);
            listSet.Grid.RowDataBound -= Grid_RowDataBound;
            listSet.Grid.RowDataBound += Grid_RowDataBound;
        }

        /// <summary>Binds each registered grid through its entity.</summary>
        private void BindListSets()
        {
            foreach (ListSet l in listSets)
                if (l.Grid != null && l.Entity != null)
                {
                    if (CustomPageSize > 0) l.Grid.PageSize = CustomPageSize;
                    l.Entity.GridDataBind(l.Grid, tSession);
                }
        }
    }

    public partial class SingleGridBase
    {
        /// <summary>The criteria of the query page are already in CurQueryEntity (handed over by the
        /// Query command, kept in view state), so nothing is left to do here.</summary>
        public void InitEntityByCondition() { }
    }
}

namespace BraraRia.N_CONTROL
{
    public enum DSaveDataFlag { N, Y }

    public partial class TSaveDataInfo
    {
        public DSaveDataFlag SaveDataFlag { get; set; }
    }

    /// <summary>An editable grid: its rows are kept in view state, every BoundField not marked ReadOnly
    /// is an input (&lt;id&gt;$e&lt;row&gt;_&lt;column&gt;) whose posted value the row then holds.</summary>
    public partial class gtAjaxGridView
    {
        private readonly TSaveDataInfo saveDataInfo = new TSaveDataInfo();

        public TSaveDataInfo SaveDataInfo { get { return saveDataInfo; } }

        /// <summary>The rows to be saved: every data row the grid holds.</summary>
        public List<GridViewRow> NewRows
        {
            get
            {
                List<GridViewRow> rows = new List<GridViewRow>();
                foreach (GridViewRow row in Rows)
                {
                    if (row.RowType != DataControlRowType.DataRow) continue;
                    // the row's edit action comes back in <id>$act$<row> ("D" deleted, else "")
                    if (row.Attributes["EditAction"] == null) row.Attributes["EditAction"] = (Page.Request.Form[UniqueID + "$act$" + row.RowIndex] ?? "").Trim();
                    rows.Add(row);
                }
                return rows;
            }
        }

        private bool Editable(int column)
        {
            BoundField b = Columns[column] as BoundField;
            return b != null && b.Visible && !b.ReadOnly;
        }

        private string EditName(GridViewRow row, int column) { return UniqueID + "$e" + row.RowIndex + "_" + column; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack) return;
            foreach (GridViewRow row in Rows)
                for (int i = 0; i < Columns.Count && i < row.Cells.Count; i++)
                {
                    string posted = Editable(i) ? Page.Request.Form[EditName(row, i)] : null;
                    if (posted != null) row.Cells[i].Text = HttpUtility.HtmlEncode(posted);
                }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            foreach (GridViewRow row in Rows)
                for (int i = 0; i < Columns.Count && i < row.Cells.Count; i++)
                    if (Editable(i))
                    {
                        string value = HttpUtility.HtmlDecode(row.Cells[i].Text).Replace("\u00a0", " ").Trim();
                        row.Cells[i].Text = "<input type=\"text\" name=\"" + EditName(row, i) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(value) + "\" />";
                    }
            // a bill page's line is deleted by its button: the row, hidden, comes back as "D" in <id>$act$<row> (NewRows)
            if (Page is BraraRia.N_MODEL.Page.BDOBillBase)
                foreach (GridViewRow row in Rows)
                {
                    string act = (Page.Request.Form[UniqueID + "$act$" + row.RowIndex] ?? "").Trim();
                    if (act == "D") row.Style["display"] = "none";
                    row.Cells.Add(new TableCell { Text = "<input type=\"hidden\" name=\"" + UniqueID + "$act$" + row.RowIndex + "\" value=\"" + HttpUtility.HtmlAttributeEncode(act)
                        + "\" /><input type=\"button\" value=\"删除\" onclick=\"this.previousSibling.value='D';this.parentNode.parentNode.style.display='none'\" />" });
                }
            base.Render(writer);
        }
    }

    /// <summary>A column of an editable grid, found by its data field.</summary>
    public partial class gtAjaxGridViewColumn
    {
        internal gtAjaxGridViewColumn(DataControlField field) { Field = field; }

        public DataControlField Field { get; private set; }
        public bool Visible { get { return Field.Visible; } set { Field.Visible = value; } }
        public string HeaderText { get { return Field.HeaderText; } set { Field.HeaderText = value; } }

        /// <summary>Decimals shown.</summary>
        public int NumberDecimalPlace
        {
            set { BoundField b = Field as BoundField; if (b != null) { b.DataFormatString = "{0:F" + value + "}"; b.HtmlEncode = false; } }
        }
    }

    public partial class gtAjaxGridView
    {
        public new gtAjaxGridViewColumn FindColumnByFieldName(string field)
        {
            DataControlField f = base.FindColumnByFieldName(field);
            return f == null ? null : new gtAjaxGridViewColumn(f);
        }
    }

    /// <summary>A value set before the items that hold it (SelectedValue) is selected once they are there.</summary>
    public partial class gtComboBox
    {
        private string pending;

        private void ApplyPending()
        {
            ListItem item = pending == null ? null : Items.FindByValue(pending);
            if (item == null) return;
            ClearSelection();
            item.Selected = true;
            pending = null;
        }

        public override int SelectedIndex
        {
            get { ApplyPending(); return base.SelectedIndex; }
            set { pending = null; base.SelectedIndex = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            ApplyPending();
            base.OnPreRender(e);
        }
    }
}
