// Stand-in for the framework parts the quotation pages use: the bill page's editable line grid
// (gtAjaxGridView: typed columns, row edits), NumberUtils
// (rounding), a query field bound to a control whose id is not prefix + field, and EntityObject (an
// entity whose list SQL is built in code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Program")]

namespace BraraRia.N_MISPRO.Utility
{
    public static partial class NumberUtils
    {
        /// <summary>Rounds half away from zero to the given decimals.</summary>
        public static double RoundX(double value, int decimals)
        {
            return Math.Round(value, Math.Max(0, Math.Min(15, decimals)), MidpointRounding.AwayFromZero);
        }
    }
}

namespace BraraRia.N_MODEL.Page
{
    [AttributeUsage(AttributeTargets.Class)]
    public partial class EntityTypeAttribute : Attribute
    {
        public string Db { get; set; }
        public string Table { get; set; }
        public bool IsWf { get; set; }
        public bool IsWhr { get; set; }
        public string WhrPrefix { get; set; }
        public bool IsAttach { get; set; }
        public string DocGrpId { get; set; }
        public string DocFjs { get; set; }
    }

    /// <summary>An entity whose list query is built in code: SetQuerySql returns the command on the
    /// entity's database (EntityType Db) that the derived entity fills.</summary>
    public partial class EntityObject
    {
        public virtual SqlCommandBuilder SetQuerySql()
        {
            EntityTypeAttribute type = (EntityTypeAttribute)Attribute.GetCustomAttribute(GetType(), typeof(EntityTypeAttribute), true);
            return new SqlCommandBuilder(TContextDatabases.GetDatabase(type != null && !string.IsNullOrEmpty(type.Db) ? type.Db : "DBERP"));
        }
    }

    public partial class TQueryField
    {
        /// <summary>The id of the query page control that holds this field, where it is not prefix + name.</summary>
        public string CtrlName { get; set; }
    }
}

namespace BraraRia.N_CONTROL
{
    /// <summary>The line grid of a bill page. Its columns are BoundFields (DataField, HeaderText): the
    /// typed Columns is internal to the stand-in and the program (InternalsVisibleTo), so that the markup
    /// parser still finds GridView.Columns alone. EditRow changes a row's value.</summary>
    public partial class gtAjaxGridView
    {
        private readonly Dictionary<GridViewRow, Dictionary<string, string>> edits = new Dictionary<GridViewRow, Dictionary<string, string>>();

        internal new GridColumns Columns { get { return new GridColumns(base.Columns); } }

        /// <summary>The row's value of the field: its edit (EditRow), else the row's own.</summary>
        public new string GetValueByFieldName(string field, GridViewRow row)
        {
            Dictionary<string, string> e;
            if (edits.TryGetValue(row, out e) && e.ContainsKey(field)) return e[field];
            return base.GetValueByFieldName(field, row);
        }

        /// <summary>The row's values to save: each editable column's (as posted), then each edited one's.</summary>
        internal Dictionary<string, string> RowValues(GridViewRow row)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < base.Columns.Count; i++)
                if (Editable(i)) values[Columns[i].DataField] = GetValueByFieldName(Columns[i].DataField, row);
            Dictionary<string, string> e;
            if (edits.TryGetValue(row, out e)) foreach (KeyValuePair<string, string> kv in e) values[kv.Key] = kv.Value;
            return values;
        }

        public void EditRow(GridViewRow row, string field, string value)
        {
            Dictionary<string, string> e;
            if (!edits.TryGetValue(row, out e)) edits[row] = e = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            e[field] = value;
            for (int i = 0; i < base.Columns.Count; i++)
            {
                BoundField b = base.Columns[i] as BoundField;
                if (b != null && string.Equals(b.DataField, field, StringComparison.OrdinalIgnoreCase)) row.Cells[i].Text = value;
            }
        }
    }

    internal partial class GridColumns : IEnumerable
    {
        private readonly DataControlFieldCollection columns;
        public GridColumns(DataControlFieldCollection columns) { this.columns = columns; }
        public int Count { get { return columns.Count; } }
        public BoundField this[int index] { get { return columns[index] as BoundField ?? new BoundField(); } }
        public void Add(DataControlField field) { columns.Add(field); }
        public void Clear() { columns.Clear(); }
        public IEnumerator GetEnumerator() { return columns.GetEnumerator(); }
    }
}
