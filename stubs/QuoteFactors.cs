// Stand-in for the framework members that the quote-factor pages (TZYZBJM*, TZYZBJ_YZXZInfo,
// PriceFactorSurchargeImportPage) call beyond the common page flow: TComboBox (a combo box filled
// from a query), the list page's InitEntityByCondition, and the report hooks' user fields
// (printing is not rebuilt, so these only take the fields).
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    public static partial class TComboBox
    {
        /// <summary>Fills the combo box from the query: first column the value, second the text (the value
        /// when there is none); with addBlank an empty item comes first.</summary>
        public static void SetComboBox(string db, gtComboBox combo, string sql, bool addBlank)
        {
            DataTable table = TContextDatabases.GetDatabase(db).OpenDataSet(sql).Tables[0];
            combo.ClearItems();
            if (addBlank) combo.Items.Add(new ListItem("", ""));
            foreach (DataRow row in table.Rows)
            {
                string value = row[0].ToString().Trim();
                combo.Items.Add(new ListItem(table.Columns.Count > 1 ? row[1].ToString().Trim() : value, value));
            }
        }
    }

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
