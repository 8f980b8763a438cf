// Stand-in for the page framework's data layer (BraraRia.N_MISPRO.Data): named databases, command
// builder with :name parameters, and the CMISproDataBase helpers, over Npgsql on the PostgreSQL
// database that stands in for SQL Server. Only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Npgsql;
using NpgsqlTypes;

namespace BraraRia.N_MISPRO.Data
{
    public static partial class TContextDatabases
    {
        [ThreadStatic] private static Dictionary<string, TDatabase> threadDatabases;

        /// <summary>The database of that name for this request (or thread), so that a transaction
        /// begun on it is seen by every caller that asks for the same name.</summary>
        public static TDatabase GetDatabase(string name)
        {
            Dictionary<string, TDatabase> map;
            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                map = context.Items["TContextDatabases"] as Dictionary<string, TDatabase>;
                if (map == null) context.Items["TContextDatabases"] = map = new Dictionary<string, TDatabase>(StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                map = threadDatabases ?? (threadDatabases = new Dictionary<string, TDatabase>(StringComparer.OrdinalIgnoreCase));
            }
            TDatabase db;
            if (!map.TryGetValue(name, out db)) map[name] = db = new TDatabase(ConnectionString(name));
            return db;
        }

        /// <summary>The connection string of that name: from the running application's configuration,
        /// else from the Web.config found above the program's folder (tests read the same file).</summary>
        public static string ConnectionString(string name)
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[name];
            if (setting != null) return Local(setting.ConnectionString);
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "Web.config");
                if (!File.Exists(path)) continue;
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlElement node = doc.SelectSingleNode("/configuration/connectionStrings/add[@name='" + name + "']") as XmlElement;
                if (node != null) return Local(node.GetAttribute("connectionString"));
            }
            throw new ConfigurationErrorsException("No connection string named " + name);
        }

        /// <summary>The database of run.sh's GT_DB where it is set (several checkouts side by side).</summary>
        private static string Local(string connectionString)
        {
            string db = Environment.GetEnvironmentVariable("GT_DB");
            return string.IsNullOrEmpty(db) ? connectionString : new NpgsqlConnectionStringBuilder(connectionString) { Database = db }.ConnectionString;
        }
    }

    public partial class TDatabase
    {
        internal static readonly Regex ParamName = new Regex(@"(?<![:\w]):([A-Za-z_][A-Za-z0-9_]*)");
        private readonly string connectionString;
        private NpgsqlConnection transConnection;
        private NpgsqlTransaction transaction;

        public TDatabase(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public bool InTransaction { get { return transaction != null; } }

        public void BeginTrans()
        {
            transConnection = new NpgsqlConnection(connectionString);
            transConnection.Open();
            transaction = transConnection.BeginTransaction();
        }

        public void CommitTrans()
        {
            if (transaction == null) return;
            try { transaction.Commit(); } finally { EndTrans(); }
        }

        public void RollbackTrans()
        {
            if (transaction == null) return;
            try { transaction.Rollback(); } finally { EndTrans(); }
        }

        private void EndTrans()
        {
            transaction = null;
            transConnection.Dispose();
            transConnection = null;
        }

        public DataSet OpenDataSet(SqlCommandBuilder sql)
        {
            return Run(sql.Text, sql.Params, cmd =>
            {
                DataSet ds = new DataSet();
                new NpgsqlDataAdapter(cmd).Fill(ds);
                if (ds.Tables.Count == 0) ds.Tables.Add(new DataTable());
                foreach (DataTable table in ds.Tables)
                    foreach (DataColumn column in table.Columns)
                    {
                        column.ReadOnly = false;
                        column.ColumnName = TSql.ColumnCase(sql.Text, column.ColumnName);
                    }
                return ds;
            });
        }

        public DataSet OpenDataSet(string sql)
        {
            return OpenDataSet(new SqlCommandBuilder(this, sql));
        }

        public int ExecSQL(SqlCommandBuilder sql)
        {
            return Run(sql.Text, sql.Params, cmd => cmd.ExecuteNonQuery());
        }

        public int ExecSQL(string sql)
        {
            return ExecSQL(new SqlCommandBuilder(this, sql));
        }

        public int ExecSQL(string sql, object unused)
        {
            return ExecSQL(sql);
        }

        private T Run<T>(string text, IEnumerable<SqlParam> parameters, Func<NpgsqlCommand, T> work)
        {
            NpgsqlConnection conn = transConnection ?? new NpgsqlConnection(connectionString);
            try
            {
                if (transConnection == null) conn.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand(TSql.CastSelectedStrings(TSql.Rewrite(text), parameters), conn, transaction))
                {
                    foreach (SqlParam p in parameters) cmd.Parameters.Add(p.ToNpgsql());
                    // a :name that was never given a value is bound to NULL
                    foreach (Match m in ParamName.Matches(text))
                        if (!cmd.Parameters.Contains(m.Groups[1].Value)) cmd.Parameters.Add(new SqlParam(m.Groups[1].Value).ToNpgsql());
                    return work(cmd);
                }
            }
            finally
            {
                if (transConnection == null) conn.Dispose();
            }
        }
    }

    /// <summary>One :name parameter of a command.</summary>
    public partial class SqlParam
    {
        public SqlParam(string name) { Name = name; }
        public string Name { get; private set; }
        public object Value { get; set; }

        internal NpgsqlParameter ToNpgsql()
        {
            object v = Value ?? DBNull.Value;
            // Strings go untyped, so that the server reads them as the column or function they meet
            // needs (SQL Server converts a string parameter the same way).
            // A blank (the code's ' ' for "none") goes as bpchar, so that isnull(:p,' ') stays
            // blank-insensitive when compared with a bpchar column.
            if (v is string && v.ToString().Length > 0 && v.ToString().Trim().Length == 0) return new NpgsqlParameter(Name, NpgsqlDbType.Char) { Value = v.ToString() };
            if (v is string || v is char) return new NpgsqlParameter(Name, NpgsqlDbType.Unknown) { Value = v.ToString() };
            if (v is float || v is double) return new NpgsqlParameter(Name, NpgsqlDbType.Numeric) { Value = Convert.ToDecimal(v) };
            if (v is bool) return new NpgsqlParameter(Name, NpgsqlDbType.Unknown) { Value = (bool)v ? "1" : "0" };
            if (v == DBNull.Value) return new NpgsqlParameter(Name, NpgsqlDbType.Unknown) { Value = DBNull.Value };
            return new NpgsqlParameter(Name, v);
        }
    }

    public partial class SqlCommandBuilder
    {
        private readonly StringBuilder text = new StringBuilder();
        private readonly Dictionary<string, SqlParam> parameters = new Dictionary<string, SqlParam>(StringComparer.OrdinalIgnoreCase);

        public SqlCommandBuilder(TDatabase database) { Database = database; }
        public SqlCommandBuilder(TDatabase database, string sql) : this(database) { Add(sql); }

        public TDatabase Database { get; private set; }

        public string Text
        {
            get { return text.ToString(); }
            set { text.Clear(); text.Append(value); }
        }

        public IEnumerable<SqlParam> Params { get { return parameters.Values; } }

        public void Add(string sql)
        {
            text.Append(sql).Append('\n');
        }

        public void Clear()
        {
            text.Clear();
            parameters.Clear();
        }

        /// <summary>The parameter of that name (without its colon); every :name in the text is bound to it.</summary>
        public SqlParam ParamByName(string name)
        {
            SqlParam p;
            if (!parameters.TryGetValue(name, out p)) parameters[name] = p = new SqlParam(name);
            return p;
        }

        public override string ToString() { return Text; }
    }

    /// <summary>The few rewrites that SQL Server text needs to run on PostgreSQL where no SQL
    /// function can do it (stubs/tsql.sql holds the functions).</summary>
    public static partial class TSql
    {
        private static readonly Regex NoLock = new Regex(@"with\s*\(\s*nolock\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex OuterTop = new Regex(@"^\s*select\s+(distinct\s+)?top\s+(\d+)\s", RegexOptions.IgnoreCase);
        private static readonly Regex DateUnit = new Regex(@"\b(DATEADD|DATEDIFF)\s*\(\s*(year|month|day)\s*,", RegexOptions.IgnoreCase);
        private static readonly Regex Desc = new Regex(@"(?<![\w.])desc\b(?!\s+nulls)", RegexOptions.IgnoreCase);
        private static readonly Regex ConvertDateTime = new Regex(@"\bCONVERT\s*\(\s*datetime\s*,\s*([^(),]*)\)", RegexOptions.IgnoreCase);
        private static readonly Regex ConvertChar = new Regex(@"\bconvert\s*\(\s*char\s*,", RegexOptions.IgnoreCase);
        private static readonly Regex ConvertFloat = new Regex(@"\bconvert\s*\(\s*float\s*,", RegexOptions.IgnoreCase);
        private static readonly Regex MergeAlias = new Regex(@"^\s*merge\s+into\s+\w+\s+(\w+)[\s\S]*?when\s+matched\s+then\s+update\s+set\s", RegexOptions.IgnoreCase);

        /// <summary>A result column under the name as the SQL spells it (PostgreSQL folds unquoted names to
        /// lower case; SQL Server keeps them as written).</summary>
        public static string ColumnCase(string sql, string column)
        {
            Match m = Regex.Match(sql, @"(?<![\w])" + Regex.Escape(column) + @"(?![\w])", RegexOptions.IgnoreCase);
            return m.Success ? m.Value : column;
        }

        private static readonly Regex SelectList = new Regex(@"\bselect\s+(.*?)\bfrom\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>A string parameter selected as a column (in a select list, followed by "," or "as") is
        /// read as the blank-padded string the table columns are, so that its other uses (compared with a
        /// column) agree on its type.</summary>
        public static string CastSelectedStrings(string sql, IEnumerable<SqlParam> parameters)
        {
            List<string> names = new List<string>();
            foreach (SqlParam p in parameters) if (p.Value is string) names.Add(Regex.Escape(p.Name));
            if (names.Count == 0) return sql;
            Regex param = new Regex("(?<![:\\w]):(" + string.Join("|", names) + ")(?=\\s*(,|as\\s|$))", RegexOptions.IgnoreCase);
            return SelectList.Replace(sql, m => m.Value.Substring(0, m.Groups[1].Index - m.Index)
                + param.Replace(m.Groups[1].Value.TrimEnd(), "cast(:$1 as bpchar)") + m.Value.Substring(m.Groups[1].Index - m.Index + m.Groups[1].Value.TrimEnd().Length));
        }

        public static string Rewrite(string sql)
        {
            sql = NoLock.Replace(sql, "");
            sql = DateUnit.Replace(sql, "$1('$2',");
            sql = ConvertDateTime.Replace(sql, "cast($1 as timestamp)");
            // SQL Server puts NULLs last in a descending order, PostgreSQL first
            sql = Desc.Replace(sql, "desc nulls last");
            // convert(char, x) -> convert_char(x), convert(float, x) -> convert_float(x) (stubs/tsql.sql); a MERGE's SET names its columns without the target alias
            sql = ConvertChar.Replace(sql, "convert_char(");
            sql = ConvertFloat.Replace(sql, "convert_float(");
            Match merge = MergeAlias.Match(sql);
            if (merge.Success)
                sql = sql.Substring(0, merge.Length - 4) + Regex.Replace(sql.Substring(merge.Length - 4), @"(\bset\s+|,\s*)" + merge.Groups[1].Value + @"\.(\w+\s*=)", "$1$2", RegexOptions.IgnoreCase);
            Match top = OuterTop.Match(sql);
            if (top.Success)
                sql = "select " + top.Groups[1].Value + sql.Substring(top.Length) + " limit " + top.Groups[2].Value;
            return sql;
        }
    }

    public static partial class CMISproDataBase
    {
        public static bool ExistsRecord(string db, string sql)
        {
            DataSet ds = TContextDatabases.GetDatabase(db).OpenDataSet(sql);
            return ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>The highest value of the field (0 when the table has none).</summary>
        public static int GetMaxXH(string db, string table, string field, string where)
        {
            string sql = "select coalesce(max(" + field + "),0) from " + table;
            if (!string.IsNullOrEmpty(where) && where.Trim() != "") sql += " where " + where;
            DataSet ds = TContextDatabases.GetDatabase(db).OpenDataSet(sql);
            return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
        }

        /// <summary>A new id for the table: one more than the highest of its <table>_ID column.</summary>
        public static int NewID(string db, string table)
        {
            return GetMaxXH(db, table, table + "_ID", "") + 1;
        }

        /// <summary>" (field='a' or field='b' ...)" for a comma-separated list of values.</summary>
        public static string GetWhereEqual(string field, string values)
        {
            return GetWhere(field, values, "='{0}'");
        }

        /// <summary>" (field like 'a%' or ...)": the field starts with one of the comma-separated values.</summary>
        public static string GetWhereLead(string field, string values)
        {
            return GetWhere(field, values, " like '{0}%'");
        }

        private static string GetWhere(string field, string values, string format)
        {
            List<string> terms = new List<string>();
            foreach (string v in (values ?? "").Split(','))
                if (v.Trim() != "") terms.Add(field + string.Format(format, v.Trim().Replace("'", "''")));
            return terms.Count == 0 ? " (1=2) " : " (" + string.Join(" or ", terms) + ") ";
        }
    }
}
