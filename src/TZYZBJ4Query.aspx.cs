/*
 * Query page for adjusting quote prices by cable model. On the first request it fills the
 * price-table combo from XLXSJGB rows for model 'BJD' with type '4'. It also fills two
 * multi-selects, factor set and factor not set, with the same factor list from XLXSTZYZ. A query
 * requires a price table. The criteria go into PriceAdjustQueryFields, whose field keys match the
 * suffixes of the control names.
 */
using System;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class TZYZBJ4Query : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel16;
        protected gtTextBox txtCLYLZDDH;
        protected gtLabel LabelCableModel;
        protected gtTextBox txtXLXH;
        protected gtLabel LabelFactorSet;
        protected gtCheckedDropDownList drpYZZYSZ;
        protected gtLabel LabelFactorUnset;
        protected gtCheckedDropDownList drpYZZWSZ;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860028;
            UMName = "按型号调报价";
            // Resolves to this class's own Master property, which casts the page master to
            // MasterSingleQuery.
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }

        protected override Boolean QueryLogicValid()
        {
            // A price table must be chosen before the base checks run.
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

            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='4' order by XLXSJGB_JGBID");
            System.Data.DataSet ds = db.OpenDataSet(sql);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                String sSwitchLog = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                String sYXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                String sYXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                String sWBGS = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // A missing validity date is shown as "--". For example, a table J1 with no start
                // date and end date D is labelled "J1|--至" followed by D converted by ConvertDate.
                if(sYXQS.Equals("")) sYXQS = "--"; else sYXQS = CMISproConvert.ConvertDate(sYXQS);
                if(sYXQZ.Equals("")) sYXQZ = "--"; else sYXQZ = CMISproConvert.ConvertDate(sYXQZ);
                // The table name is appended as a third part only when it is non-empty; the item
                // value is always the bare table ID.
                if (sWBGS.Equals(""))
                {
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sSwitchLog + "|" + sYXQS + "至" + sYXQZ, sSwitchLog));
                }
                else
                { 
                    cbxJGBID.Items.Add(new System.Web.UI.WebControls.ListItem(sSwitchLog + "|" + sYXQS + "至" + sYXQZ + "|" + sWBGS, sSwitchLog));
                }
            }


            sql.Clear();
            ds.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='4' ");
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            ds = db.OpenDataSet(sql);
            drpYZZYSZ.Items.Clear();
            drpYZZWSZ.Items.Clear();
            // Both lists get identical items in ID then display order. Factors with a blank ID are
            // skipped.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                String sYZID = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                String sYZMC = ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                if (!sYZID.Equals(""))
                {
                    drpYZZYSZ.Items.Add(new System.Web.UI.WebControls.ListItem(sYZMC, sYZID));
                    drpYZZWSZ.Items.Add(new System.Web.UI.WebControls.ListItem(sYZMC, sYZID));   
                }
            }
        }

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery) this.Page.Master; }
        }
        
        /// <summary>
        /// Created by the field initializer before Page_Load assigns it as the query entity.
        /// </summary>
        private PriceAdjustQueryFields queryentity = new PriceAdjustQueryFields();
    }
}
