// Stand-in for the framework members that the material-usage request lines entity (XLXSBJYLZDMX) uses:
// the DataMember field attribute of an EntityObject, its field values and SQL hooks, and the workflow step lookup
// (workflow is not rebuilt: no workflow point has a step).
using System;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    public enum TGtdbType { ftString, ftInt, ftFloat, ftDateTime }

    [AttributeUsage(AttributeTargets.Property)]
    public partial class DataMemberAttribute : Attribute
    {
        public string DbField { get; set; }
        public string DbTitle { get; set; }
        public bool IsKey { get; set; }
        public TGtdbType DbType { get; set; }
        public int Len { get; set; }
        public bool IsNullable { get; set; }
        public string DefValue { get; set; }
        public string CtlName { get; set; }
        public FieldType CtlType { get; set; }
    }

    public partial class EntityObject
    {
        private readonly System.Collections.Generic.Dictionary<string, object> fields = new System.Collections.Generic.Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The value of a field ("" until set).</summary>
        public object GetField(string name)
        {
            object v;
            return fields.TryGetValue(name, out v) && v != null ? v : "";
        }

        public void SetField(string name, object value) { fields[name] = value; }

        public virtual SqlCommandBuilder SetQuerySqlByKey() { return SetQuerySql(); }
        public virtual SqlCommandBuilder SetInsertSql() { return SetQuerySql(); }
        public virtual SqlCommandBuilder SetUpdateSql() { return SetQuerySql(); }
        public virtual SqlCommandBuilder SetDeleteSql() { return SetQuerySql(); }
        public virtual bool Inserting(SqlCommandBuilder SQL) { return true; }
    }
}

namespace BraraRia.N_WORKFLOW.TWorkflow
{
    public static partial class Utils
    {
        /// <summary>The step of a workflow point: none, as workflow is not rebuilt.</summary>
        public static string WFGetBZSWID(string wfid, string wpid) { return ""; }
    }
}
