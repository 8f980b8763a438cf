// Stand-in for the framework members that the quote-factor pages (TZYZBJM*) call beyond the common
// page flow: the report hooks' user fields, and the material cost trace's data set (printing is not
// rebuilt, so these only take them).
using System.Data;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    public partial class PageBase
    {
        public void AddUserReportField(string table, string field, string caption, string type) { }
        public void AddUserReportSQL(string table, SqlCommandBuilder sql) { }
        public void AddUserReportDataSet(string table, DataSet ds) { }
    }
}
