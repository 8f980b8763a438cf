/*
 * Query page of module 100860173, the same module number as the BJYF_TLJQJ entities. Page_Load
 * names the module and gives the base class its master, query table and province/city criteria,
 * then calls InitPage last.
 */
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class BJYF_TLJQJQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;

        private BJYF_TLJQJ_M queryentity = new BJYF_TLJQJ_M();

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860173;
            this.UMName = "按运距铜铝价区间维护运费比例";

            this.CurMaster = Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;

            this.InitPage();
        }
    }
}
