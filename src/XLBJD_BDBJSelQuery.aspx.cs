/*
 * Sets up a query page on SingleQueryBase: every load sets its id, name, master, condition table
 * and query entity, fills the category list on the first request only, then calls InitPage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.Entities
{
    public partial class XLBJD_BDBJSelQuery : SingleQueryBase
    {
        CableQuoteSelectModel queryentity = new CableQuoteSelectModel();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";

            this.CurMaster = this.Master;
            this.CurQueryTable = this.QueryTalbe; //输入查询条件的表格控件;

            this.CurQueryEntity = (TBaseNamedQuery)queryentity;
            if (!IsPostBack)
            {
                InitControl();
            }
            InitPage();
        }
        private void InitControl()
        {
            // Rows whose XLXSBJFL_TYBZ is 'Y' get the (停用) suffix; a null flag counts as blank, so
            // that row keeps its plain name.
            TComboBox.SetComboBox("DBERP", CategoryComboBox, String.Format(@"select XLXSBJFL_BJFLID,case isnull(XLXSBJFL_TYBZ,' ') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as Name from XLXSBJFL  order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID "), true);
        }
        public new MasterSingleQuery Master
        {
            // The cast throws InvalidCastException if the page's master is not a
            // MasterSingleQuery.
            get { return (MasterSingleQuery)(this.Page.Master); }
        }
              
    }
}
