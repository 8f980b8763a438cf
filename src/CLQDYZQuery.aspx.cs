/*
 * Page_Load sets module 100860017 and its title, then gives the base class the master page, the
 * query table and a CLQDYZ_M instance created with the page; only after these three assignments
 * does it call InitPage.
 */
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 按型号规格电压等级标准调表价：查询页（CLQDYZ_M 的查询条件）
    /// </summary>
    public class CLQDYZQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTable;

        private CLQDYZ_M queryentity = new CLQDYZ_M();

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860017;
            this.UMName = "按型号规格电压等级标准调表价";

            this.CurMaster = Master;
            this.CurQueryTable = QueryTable;
            this.CurQueryEntity = queryentity;

            this.InitPage();
        }
    }
}
