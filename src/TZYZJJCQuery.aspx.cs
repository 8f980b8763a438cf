/*
 * Query page for module 100860166 that hands a PriceAdjustQueryEntity and the page's query table
 * to the SingleQueryBase members.
 */
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 按产品特性调表价的查询页：调价表、产品特性，交给打开它的列表
    /// </summary>
    public class TZYZJJCQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        private PriceAdjustQueryEntity queryentity = new PriceAdjustQueryEntity();

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860166;
            this.UMName = "按产品特性调表价";
            // The master, query table and entity are assigned on every load, postbacks included,
            // and all before InitPage is called.
            this.CurMaster = Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;
            this.InitPage();
        }
    }
}
