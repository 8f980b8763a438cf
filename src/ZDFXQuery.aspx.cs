/*
 * Query page of the collision analysis that hands its QueryTable, master page and ZDFX_M fields to
 * the base class, then calls InitPage.
 */
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>The query page of the collision analysis (ZDFXList): its fields go to the list.</summary>
    public class ZDFXQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTable;

        private ZDFX_M queryentity = new ZDFX_M();

        public MasterSingleQuery Master
        {
            // The direct cast throws InvalidCastException if the page uses another kind of master.
            get { return (MasterSingleQuery)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // This is the same module 100860068 that the ZDFX entity maps and ZDFXPZHelper reads
            // its settings under.
            this.UMID = 100860068;
            this.UMName = "撞单分析查询";

            this.CurMaster = Master;
            this.CurQueryTable = QueryTable;
            this.CurQueryEntity = queryentity;

            this.InitPage();
        }
    }
}
