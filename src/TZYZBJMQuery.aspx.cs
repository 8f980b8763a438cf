/*
 * Query page for module 100860178. On the first request it fills the price-table, catalog and
 * voltage lists from DBERP. On every request it gives the base class its master, query table and
 * VoltageQuoteQueryEntity before InitPage. QueryLogicValid stops the query with a message before
 * the base checks run.
 */
using System;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// Query page of TZYZBJMList (quantity-range quote factors, BJD/M): the criteria of
    /// VoltageQuoteQueryEntity, handed to the list. A price table must be chosen.
    /// </summary>
    public class TZYZBJMQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtComboBox cbxJGBID;
        protected gtComboBox cbxCPMLID;
        protected gtTextBox txtXLXHID;
        protected gtTextBox txtXLGGID;
        protected gtComboBox cbxDYDJID;
        protected gtNumTextBox txtBJSLSDY;
        protected gtNumTextBox txtBJSLSXY;
        protected gtNumTextBox txtBJSLZDY;
        protected gtNumTextBox txtBJSLZXY;

        private VoltageQuoteQueryEntity queryentity = new VoltageQuoteQueryEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860178;
            UMName = "按型号规格电压等级报价数量区间调报价";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            // Postbacks skip InitControl, so the lists are not rebuilt and a selection is not
            // reset by reloading them.
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

        protected override Boolean QueryLogicValid()
        {
            // The value is trimmed, so an id of only spaces also counts as not chosen; when this
            // check fails, base.QueryLogicValid is never reached.
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }
            return base.QueryLogicValid();
        }

        private void InitControl()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='M' order by XLXSJGB_JGBID");
            System.Data.DataSet ds = db.OpenDataSet(sql);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                String sJGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                String sYXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                String sYXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                String sJGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Empty dates show as "--". For id J01 with no dates and no name the text is
                // "J01|--至--"; with name N it becomes "J01|--至--|N"; the value stays the bare id
                // J01.
                sYXQS = sYXQS.Equals("") ? "--" : CMISproConvert.ConvertDate(sYXQS);
                sYXQZ = sYXQZ.Equals("") ? "--" : CMISproConvert.ConvertDate(sYXQZ);
                cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ + (sJGBMC.Equals("") ? "" : "|" + sJGBMC), sJGBID));
            }
            TComboBox.SetComboBox("DBERP", this.cbxCPMLID, "select XLXSCPML_CPMLID as ID,XLXSCPML_CPMLMC as Name from XLXSCPML order by ID ", true);
            // Inserted at index 1, just after whatever entry SetComboBox puts first, with 空 as
            // both text and value, so 空 can be sent as a catalog criterion.
            cbxCPMLID.Items.Insert(1, new ListItem("空", "空"));
            // Voltage grades whose XLDYDJB_TYBZ is 'Y' are left out, with a null flag counting as
            // 'N'. The id serves as both value and text, and the list is ordered by XLDYDJB_XH.
            TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
        }

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }
    }
}
