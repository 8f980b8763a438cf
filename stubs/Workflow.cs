// Stand-in for the framework's people and workflow lists (BraraRia.N_PUBLIC): TRYXX fills a combo box
// with the staff, TWorkflow lists the workflows defined for a business object. Workflow itself is not
// rebuilt: the workflow list is read from the plain table WF (WF_DXID object, WF_WFID, WF_WFMC) and the
// staff from RYXX (RYXX_GH staff number, RYXX_XM name), both in db/schema.sql.
using System.Collections;
using System.Data;
using System.Web.Caching;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_PUBLIC
{
    public static partial class TRYXX
    {
        /// <summary>Fills the combo box with the staff: value the staff number, text the name; with addBlank
        /// an empty item first. The filter text and the last flag are not used by the stand-in.</summary>
        public static void SetComboBox_GH(gtComboBox combo, string filter, bool addBlank, bool flag)
        {
            DataTable table = TContextDatabases.GetDatabase("DBERP").OpenDataSet("select RYXX_GH,RYXX_XM from RYXX order by RYXX_GH").Tables[0];
            combo.ClearItems();
            if (addBlank) combo.Items.Add(new ListItem("", ""));
            foreach (DataRow row in table.Rows)
                combo.Items.Add(new ListItem(row[1].ToString().Trim(), row[0].ToString().Trim()));
        }
    }

    public partial class TWorkflow
    {
        public TWorkflow(CMISproSession session, Cache cache) { }

        /// <summary>The workflows of the business object: their ids and names, in id order.</summary>
        public void GetWFListALL(string objectId, ref ArrayList ids, ref ArrayList names)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db, "select WF_WFID,WF_WFMC from WF where WF_DXID=:pDXID order by WF_WFID");
            sql.ParamByName("pDXID").Value = objectId;
            foreach (DataRow row in db.OpenDataSet(sql).Tables[0].Rows)
            {
                ids.Add(row[0].ToString().Trim());
                names.Add(row[1].ToString().Trim());
            }
        }
    }
}
