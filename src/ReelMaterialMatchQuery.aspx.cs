/*
 * Query page whose caption says it matches reel material by product outer diameter and quoted
 * quantity. The table holds numeric boxes txtCPWJXX, txtCPWJSX, txtBJSLXX and txtBJSLSX, plus the
 * text box txtPJWLID. Page_Load gives the base class the master, the query entity and the table,
 * and then calls InitPage.
 */
using System;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class ReelMaterialMatchQuery : BraraRia.N_MODEL.Page.SingleQueryBase
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtCPWJXX;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtCPWJSX;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtBJSLXX;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtBJSLSX;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected global::BraraRia.N_CONTROL.gtTextBox txtPJWLID;

       
        public ReelMaterialMatchQuery()
        {
        }

        /// <summary>
        /// Assigned as CurQueryEntity in Page_Load.
        /// </summary>
        private OuterDiameterQuantityRangeQuery queryentity = new OuterDiameterQuantityRangeQuery();
      
        public BraraRia.N_MODEL.Page.MasterSingleQuery Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleQuery)this.Page.Master; }
        }


        protected void Page_Load( object sender, EventArgs e )
        {
            UMID = 100860162;
            UMName = "按产品外径及报价数量匹配盘具物料";
            CurMaster = Master;

            // Both values must be set before InitPage, which runs last.
            CurQueryEntity = queryentity;
            CurQueryTable = this.QueryTalbe;
            InitPage();
        }
    }
}
