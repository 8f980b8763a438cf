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
