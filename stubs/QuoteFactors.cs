// Stand-in for the framework members that the quote-factor pages (TZYZBJM*) call beyond the common
// page flow: the list page's InitEntityByCondition, and the report hooks' user fields (printing is
// not rebuilt, so these only take the fields).
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    public partial class PageBase
    {
        public void AddUserReportField(string table, string field, string caption, string type) { }
        public void AddUserReportSQL(string table, SqlCommandBuilder sql) { }
    }

    public partial class SingleGridBase
    {
        /// <summary>The query criteria are already in CurQueryEntity (InitPage restores them on a
        /// postback, the Query command loads the handed-over ones), so nothing is left to do.</summary>
        public void InitEntityByCondition() { }
    }
}
