// Stand-in for the framework's TComboBox (BraraRia.N_MODEL.Page): a combo box filled from a query.
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    public static partial class TComboBox
    {
        /// <summary>Fills the combo box from the query: first column the value, second the text (the value
        /// when there is none); with addBlank an empty item comes first; the selected value is kept.</summary>
        public static void SetComboBox(string db, gtComboBox combo, string sql, bool addBlank)
        {
            DataTable table = TContextDatabases.GetDatabase(db).OpenDataSet(sql).Tables[0];
            string selected = combo.SelectedValue;
            combo.ClearItems();
            if (addBlank) combo.Items.Add(new ListItem("", ""));
            foreach (DataRow row in table.Rows)
            {
                string value = row[0].ToString().Trim();
                combo.Items.Add(new ListItem(table.Columns.Count > 1 ? row[1].ToString().Trim() : value, value));
            }
            combo.SelectedValue = selected; // the value shown stays selected when the new list holds it
        }
    }
}
