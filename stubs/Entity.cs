// Stand-in for the framework's entity layer (BraraRia.N_MODEL.Page): TableMap / ColumnMap attributes,
// EntityManager (grid binding from QuerySelSql; card load, insert, update and delete from
// EntitySelSql / InsertSql / UpdateSql / DeleteSql with :FIELD parameters taken from the ColumnMap
// properties, which are bound to the card's controls by CtrlName) and the named queries
// (TBaseNamedQuery) that query pages hand to list pages.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    public enum FieldType
    {
        String, AnsiString, Int, Integer, Float, Double, Decimal, DateTime, Date, TextBox, NumberBox, ComboBox,
        CheckBox, DateBox, ftString, ftDropDownList, ftText, ftFloat, ftDateTime, ftInt,
        LFVCHAR, LCBXVCHAR, LNOT, LVCHAR, LDATETIME
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class TableMapAttribute : Attribute
    {
        public TableMapAttribute() { }
        public TableMapAttribute(string db, string dbTableName, int umid) { DB = db; DbTableName = dbTableName; Umid = umid; }
        public string DB { get; set; }
        public string DbTableName { get; set; }
        public int Umid { get; set; }
        public bool IsWorkFlow { get; set; }
        public bool IsAttach { get; set; }
        public bool UseWhr { get; set; }
        public string QuerySelSql { get; set; }
        public string EntitySelSql { get; set; }
        public string InsertSql { get; set; }
        public string UpdateSql { get; set; }
        public string DeleteSql { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public partial class ColumnMapAttribute : Attribute
    {
        public string DbField { get; set; }
        public string CtrlName { get; set; }
        public string DbTitle { get; set; }
        public FieldType Type { get; set; }
        public string DefaultValue { get; set; }
        public bool IsAllowNull { get; set; }
        public bool IsKey { get; set; }
        public int Length { get; set; }
        public bool PrintVisible { get; set; }
    }

    /// <summary>The SQL texts of one entity; pages change them before a query or delete.</summary>
    public partial class TEntityTable
    {
        public string DB { get; set; }
        public string DbTableName { get; set; }
        public int Umid { get; set; }
        public string QuerySelSql { get; set; }
        public string EntitySelSql { get; set; }
        public string InsertSql { get; set; }
        public string UpdateSql { get; set; }
        public string DeleteSql { get; set; }
    }

    /// <summary>Named values bound to the :names of the entity's SQL before the field values are.</summary>
    public partial class TParamList
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void Add(string name, object value) { values[name] = value; }
        public bool Contains(string name) { return values.ContainsKey(name); }
        public void Clear() { values.Clear(); }
        public IEnumerable<KeyValuePair<string, object>> Items { get { return values; } }
    }

    public partial class EntityManager
    {
        private static readonly Regex ParamName = new Regex(@"(?<![:\w]):([A-Za-z_][A-Za-z0-9_]*)");

        public EntityManager()
        {
            TableMapAttribute map = (TableMapAttribute)Attribute.GetCustomAttribute(GetType(), typeof(TableMapAttribute), true) ?? new TableMapAttribute();
            EntityTable = new TEntityTable
            {
                DB = map.DB ?? "DBERP", DbTableName = map.DbTableName, Umid = map.Umid, QuerySelSql = map.QuerySelSql,
                EntitySelSql = map.EntitySelSql, InsertSql = map.InsertSql, UpdateSql = map.UpdateSql, DeleteSql = map.DeleteSql
            };
            Param = new TParamList();
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                ColumnMapAttribute c = (ColumnMapAttribute)Attribute.GetCustomAttribute(p, typeof(ColumnMapAttribute), true);
                if (c != null) Columns.Add(new KeyValuePair<PropertyInfo, ColumnMapAttribute>(p, c));
            }
        }

        public TEntityTable EntityTable { get; private set; }
        public TParamList Param { get; private set; }
        internal readonly List<KeyValuePair<PropertyInfo, ColumnMapAttribute>> Columns = new List<KeyValuePair<PropertyInfo, ColumnMapAttribute>>();

        public TDatabase Database { get { return TContextDatabases.GetDatabase(EntityTable.DB); } }

        /// <summary>Binds the grid to QuerySelSql, with Param bound to its :names.</summary>
        public virtual void GridDataBind(GridView grid, CMISproSession session)
        {
            DataTable table = Open(EntityTable.QuerySelSql);
            grid.DataSource = table;
            if (grid.AllowPaging && grid.PageSize > 0)
            {
                int pages = Math.Max(1, (table.Rows.Count + grid.PageSize - 1) / grid.PageSize);
                if (grid.PageIndex >= pages) grid.PageIndex = pages - 1;
            }
            grid.DataBind();
        }

        public DataTable Open(string sql)
        {
            return Database.OpenDataSet(Command(sql)).Tables[0];
        }

        public int Exec(string sql)
        {
            return Database.ExecSQL(Command(sql));
        }

        /// <summary>The SQL with every :name bound: from Param first, else from the ColumnMap property of
        /// that DbField (OLD_ fields included).</summary>
        public SqlCommandBuilder Command(string sql)
        {
            SqlCommandBuilder cmd = new SqlCommandBuilder(Database);
            cmd.Add(sql ?? "");
            foreach (Match m in ParamName.Matches(sql ?? ""))
            {
                string name = m.Groups[1].Value;
                SqlParam p = cmd.ParamByName(name);
                object value;
                if (TryParam(name, out value)) p.Value = value;
                else p.Value = FieldValue(name);
            }
            return cmd;
        }

        private bool TryParam(string name, out object value)
        {
            foreach (KeyValuePair<string, object> kv in Param.Items)
                if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) { value = kv.Value; return true; }
            value = null;
            return false;
        }

        /// <summary>The value of the ColumnMap property for that DbField, typed as its FieldType says.</summary>
        public object FieldValue(string dbField)
        {
            foreach (KeyValuePair<PropertyInfo, ColumnMapAttribute> c in Columns)
            {
                if (!string.Equals(c.Value.DbField, dbField, StringComparison.OrdinalIgnoreCase)) continue;
                string s = Convert.ToString(c.Key.GetValue(this, null)) ?? "";
                if (IsNumber(c.Value.Type))
                {
                    if (s.Trim() == "") s = string.IsNullOrEmpty(c.Value.DefaultValue) ? "0" : c.Value.DefaultValue;
                    double d;
                    return double.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? (object)d : s;
                }
                if (IsDate(c.Value.Type))
                {
                    DateTime t;
                    if (s.Trim() == "") return DBNull.Value;
                    return DateTime.TryParse(s, out t) ? (object)t : s;
                }
                return s;
            }
            return null;
        }

        internal static bool IsNumber(FieldType t)
        {
            return t == FieldType.Int || t == FieldType.Integer || t == FieldType.Float || t == FieldType.Double || t == FieldType.Decimal
                || t == FieldType.NumberBox || t == FieldType.ftFloat || t == FieldType.ftInt || t == FieldType.LNOT;
        }

        internal static bool IsDate(FieldType t)
        {
            return t == FieldType.DateTime || t == FieldType.Date || t == FieldType.DateBox || t == FieldType.ftDateTime || t == FieldType.LDATETIME;
        }

        /// <summary>Reads EntitySelSql's first row into the ColumnMap properties; false when there is none.</summary>
        public bool LoadRecord()
        {
            DataTable table = Open(EntityTable.EntitySelSql);
            if (table.Rows.Count == 0) return false;
            DataRow row = table.Rows[0];
            foreach (KeyValuePair<PropertyInfo, ColumnMapAttribute> c in Columns)
            {
                if (!table.Columns.Contains(c.Value.DbField)) continue;
                object v = row[c.Value.DbField];
                string s;
                if (v == DBNull.Value) s = "";
                else if (v is DateTime) s = ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                else if (v is decimal) s = ((decimal)v).ToString(CultureInfo.InvariantCulture);
                else s = v.ToString().TrimEnd();
                c.Key.SetValue(this, s, null);
            }
            return true;
        }

        /// <summary>Inserts the record: InsertSql as written, or, when there is none, an insert of every
        /// ColumnMap field of the table.</summary>
        public virtual void Insert()
        {
            string sql = EntityTable.InsertSql;
            if (string.IsNullOrEmpty(sql) || sql.Trim() == "")
            {
                List<string> names = new List<string>();
                foreach (KeyValuePair<PropertyInfo, ColumnMapAttribute> c in Columns)
                    if (IsTableField(c.Value.DbField)) names.Add(c.Value.DbField);
                sql = "insert into " + EntityTable.DbTableName + " (" + string.Join(",", names) + ") values (:" + string.Join(",:", names) + ")";
            }
            Exec(sql);
        }

        /// <summary>Updates the record: UpdateSql as written, or an update of every ColumnMap field of the
        /// table found by its keys (their OLD_ values where the entity keeps them).</summary>
        public virtual void Update()
        {
            string sql = EntityTable.UpdateSql;
            if (string.IsNullOrEmpty(sql) || sql.Trim() == "")
            {
                List<string> sets = new List<string>();
                List<string> keys = new List<string>();
                foreach (KeyValuePair<PropertyInfo, ColumnMapAttribute> c in Columns)
                {
                    string f = c.Value.DbField;
                    if (!IsTableField(f)) continue;
                    sets.Add(f + "=:" + f);
                    if (c.Value.IsKey) keys.Add(f + "=:" + (HasField("OLD_" + f) ? "OLD_" + f : f));
                }
                sql = "update " + EntityTable.DbTableName + " set " + string.Join(",", sets) + " where " + string.Join(" and ", keys);
            }
            Exec(sql);
        }

        public virtual void Delete()
        {
            Exec(EntityTable.DeleteSql);
        }

        private bool IsTableField(string f)
        {
            return EntityTable.DbTableName != null && f.StartsWith(EntityTable.DbTableName + "_", StringComparison.OrdinalIgnoreCase);
        }

        private bool HasField(string f)
        {
            foreach (KeyValuePair<PropertyInfo, ColumnMapAttribute> c in Columns)
                if (string.Equals(c.Value.DbField, f, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        /// <summary>Copies the properties to the controls named by CtrlName.</summary>
        public void ToControls(Control container)
        {
            foreach (KeyValuePair<PropertyInfo, ColumnMapAttribute> c in Columns)
            {
                Control ctrl = ControlValues.Find(container, c.Value.CtrlName);
                if (ctrl != null) ControlValues.Set(ctrl, Convert.ToString(c.Key.GetValue(this, null)) ?? "");
            }
        }

        /// <summary>Copies the values of the controls named by CtrlName to the properties.</summary>
        public void FromControls(Control container)
        {
            foreach (KeyValuePair<PropertyInfo, ColumnMapAttribute> c in Columns)
            {
                Control ctrl = ControlValues.Find(container, c.Value.CtrlName);
                if (ctrl != null) c.Key.SetValue(this, ControlValues.Get(ctrl), null);
            }
        }

        /// <summary>Sets every property to its DefaultValue and shows it.</summary>
        public void Reset(Control container)
        {
            foreach (KeyValuePair<PropertyInfo, ColumnMapAttribute> c in Columns)
                c.Key.SetValue(this, c.Value.DefaultValue ?? "", null);
            ToControls(container);
        }
    }

    public partial class TreeEntityManager : EntityManager { }

    /// <summary>One field of a named query: the value a query page hands to its list page.</summary>
    public partial class TQueryField
    {
        public TQueryField(string name, string title) { Name = name; Title = title; Value = ""; }
        public string Name { get; private set; }
        public string Title { get; private set; }
        private string value;
        public string Value { get { return value; } set { this.value = value ?? ""; } }
    }

    /// <summary>A named query: the fields that a query page fills (control id = prefix + field name) and
    /// that the list page reads through FieldByName.</summary>
    public partial class TBaseNamedQuery
    {
        private readonly Dictionary<string, TQueryField> fields = new Dictionary<string, TQueryField>(StringComparer.OrdinalIgnoreCase);
        private readonly List<TQueryField> order = new List<TQueryField>();

        public void AddFieldDefs(string name, string title)
        {
            AddFieldDefs(name, title, false);
        }

        public void AddFieldDefs(string name, string title, bool required)
        {
            if (fields.ContainsKey(name)) return;
            TQueryField f = new TQueryField(name, title);
            fields[name] = f;
            order.Add(f);
        }

        public TQueryField FieldByName(string name)
        {
            TQueryField f;
            if (!fields.TryGetValue(name, out f)) AddFieldDefs(name, name);
            return fields[name];
        }

        public IList<TQueryField> Fields { get { return order; } }

        /// <summary>The values as name=value lines, for hand-over and view state.</summary>
        public string Save()
        {
            List<string> parts = new List<string>();
            foreach (TQueryField f in order) parts.Add(Uri.EscapeDataString(f.Name) + "=" + Uri.EscapeDataString(f.Value));
            return string.Join("&", parts);
        }

        public void Load(string saved)
        {
            if (string.IsNullOrEmpty(saved)) return;
            foreach (string part in saved.Split('&'))
            {
                int i = part.IndexOf('=');
                if (i > 0) FieldByName(Uri.UnescapeDataString(part.Substring(0, i))).Value = Uri.UnescapeDataString(part.Substring(i + 1));
            }
        }
    }
}

namespace BraraRia.N_MODEL.ModelBase
{
    /// <summary>Base of the framework's plain model classes (no member is called).</summary>
    public partial class ModelBase { }
}
