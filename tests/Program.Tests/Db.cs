using System;
using System.Data;
using BraraRia.N_MISPRO.Data;

namespace Program.Tests
{
    /// <summary>Rows for one test: every key carries a prefix of its own, so tests never share rows.</summary>
    public static class Db
    {
        public static string NewKey(string tag)
        {
            return tag + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        }

        public static void Exec(string sql, params object[] values)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            db.ExecSQL(Command(db, sql, values));
        }

        public static DataTable Query(string sql, params object[] values)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            return db.OpenDataSet(Command(db, sql, values)).Tables[0];
        }

        /// <summary>The SQL with :p0, :p1 ... bound to the values in order.</summary>
        private static SqlCommandBuilder Command(TDatabase db, string sql, object[] values)
        {
            SqlCommandBuilder builder = new SqlCommandBuilder(db);
            builder.Add(sql);
            for (int i = 0; i < values.Length; i++) builder.ParamByName("p" + i).Value = values[i];
            return builder;
        }
    }
}
