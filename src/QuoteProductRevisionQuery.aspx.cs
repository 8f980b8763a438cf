/*
 * Query-condition page for product revisions: binds the query entity and the QueryTalbe table to
 * SingleQueryBase. On the first load it fills the status and voltage-level drop-downs from DBERP.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.Entities
{
    public partial class QuoteProductRevisionQuery : SingleQueryBase
    {

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }

        private BJCPXD_M queryentity = new BJCPXD_M();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860097;
            UMName = "报价产品修订";
            this.CurMaster = this.Master as MasterBase;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = (TBaseNamedQuery)queryentity;

            if (!IsPostBack)
            {
                InitControl();
            }

            // Runs on every request, after the drop-downs have been filled on the first load.
            InitPage();
        }

        //初始化页面控件
        private void InitControl()
        {
            TComboBox.SetComboBox("DBERP", StatusComboBox,
                "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ order by XLBZ_PX,XLBZ_XLBZID", true);
            // Distinct voltage IDs serve as both the value and the text of each item.
            TComboBox.SetComboBox("DBERP", VoltageLevelComboBox,
              "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where 1=1 order by ID ", true);
        }
    }
}
