/*
 * Page code-behind that, on each load, gives the base query page its identifiers, master page,
 * markup table and query entity, then has the base class build the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class TZYZBJQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtCheckBox FilterCheckBox;

        private PriceTableFactorQuery queryentity = new PriceTableFactorQuery();

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860005;
            this.UMName = "线缆销售报价报价单调价因子";

            this.CurMaster = Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;

            // Called last so initialization sees every value assigned above.
            this.InitPage();
        }
    }
}
