/*
 * Query page of module 100860166 that hands its markup table, master page and XLXHCPTXWH_M fields
 * to the base class and then calls InitPage.
 */
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 线缆型号附加属性维护的查询页：型号、电压等级、附加属性，交给打开它的列表
    /// </summary>
    public class XLXHCPTXWHQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        private XLXHCPTXWH_M queryentity = new XLXHCPTXWH_M();

        public MasterSingleQuery Master
        {
            // The direct cast throws InvalidCastException when the page's master is not a
            // MasterSingleQuery.
            get { return (MasterSingleQuery)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860166;
            this.UMName = "线缆型号附加属性维护";
            this.CurMaster = Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;
            this.InitPage();
        }
    }
}
