/*
 * Sets up a query page for the shared query base. Each load, Page_Load hands its master,
 * QueryTalbe table and a PriceTableEntity to the base class through the Cur* properties, then
 * calls InitPage. The cbxJGBID combo box is filled only on the first request, from XLXSJGB rows
 * with MXBH 'JZJ' and TJYS 'A'. QueryLogicValid blocks the query until a value is picked in that
 * combo box, then defers to the base checks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    public class TZYZJJAQuery : BraraRia.N_MODEL.Page.SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;

        PriceTableEntity queryentity = new PriceTableEntity();

        protected gtLabel ProductCatalogLabel;
        protected gtTextBox txtCPMLID;

        protected gtLabel GtLabel12;
        protected gtTextBox txtXLGGID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The Cur* assignments come before InitPage, so the base class sees this page's
            // settings when it initialises.
            UMID = 100860164;
            UMName = "按产品目录规格调表价";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            // On postbacks the combo box keeps its items from the first request and is not
            // reloaded.
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

        protected override bool QueryLogicValid()
        {
            // A blank or whitespace-only selection stops the query with a message before the base
            // validation runs.
            if (cbxJGBID.SelectedValue.Trim().Equals("")) { ShowMessage("调价表--不允许为空！"); return false; }
            return base.QueryLogicValid();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sSQL = new SqlCommandBuilder(db);

            // Rows come back sorted by JGBID, so the combo box lists them in that order.
            sSQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='A' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sSQL);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sJGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string sYXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string sYXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string sJGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // An empty start or end value is shown as "--". For example, ID "P1" with neither
                // set becomes the item text "P1|--至--" with value "P1".
                if (sYXQS.Equals(""))
                    sYXQS = "--";
                else
                    sYXQS = CMISproConvert.ConvertDate(sYXQS);
                if (sYXQZ.Equals(""))
                    sYXQZ = "--";
                else
                    sYXQZ = CMISproConvert.ConvertDate(sYXQZ);
                // JGBMC is appended as a third "|" segment only when it is non-empty; the item
                // value is always the bare JGBID.
                if (sJGBMC.Equals(""))
                {
                    cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ, sJGBID));
                }
                else
                {
                    cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ + "|" + sJGBMC, sJGBID));
                }
            }
        }

        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)this.Page.Master;
            }
        }
    }
}
