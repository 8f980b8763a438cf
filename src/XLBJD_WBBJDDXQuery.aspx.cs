/*
 * Query page for external cable product import with before and after boxes for model,
 * specification and voltage, plus a standard box, all in QueryTalbe. Page_Load gives the base
 * class the master, an ExternalCableProductEntity as the query entity, and the table, and then
 * calls InitPage.
 */
using System;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class XLBJD_WBBJDDXQuery : BraraRia.N_MODEL.Page.SingleQueryBase
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtLabel BeforeModelLabel;
        protected global::BraraRia.N_CONTROL.gtTextBox BeforeModelBox;
        protected global::BraraRia.N_CONTROL.gtLabel AfterModelLabel;
        protected global::BraraRia.N_CONTROL.gtTextBox AfterModelBox;
        protected global::BraraRia.N_CONTROL.gtLabel BeforeSpecLabel;
        protected global::BraraRia.N_CONTROL.gtTextBox BeforeSpecBox;
        protected global::BraraRia.N_CONTROL.gtLabel AfterSpecLabel;
        protected global::BraraRia.N_CONTROL.gtTextBox AfterSpecBox;
        protected global::BraraRia.N_CONTROL.gtLabel BeforeVoltageLabel;
        protected global::BraraRia.N_CONTROL.gtTextBox BeforeVoltageBox;
        protected global::BraraRia.N_CONTROL.gtLabel AfterVoltageLabel;
        protected global::BraraRia.N_CONTROL.gtTextBox AfterVoltageBox;
        protected global::BraraRia.N_CONTROL.gtLabel StandardLabel;
        protected global::BraraRia.N_CONTROL.gtTextBox StandardBox;
        public XLBJD_WBBJDDXQuery()
        {
        }
        /// <summary>
        /// Assigned as CurQueryEntity in Page_Load.
        /// </summary>
        private ExternalCableProductEntity queryentity = new ExternalCableProductEntity();
        public BraraRia.N_MODEL.Page.MasterSingleQuery Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleQuery)this.Page.Master; }
        }


        protected void Page_Load( object sender, EventArgs e )
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;

            // The entity and table must be assigned before InitPage, which runs last.
            CurQueryEntity = queryentity;
            CurQueryTable = this.QueryTalbe;
            InitPage();
        }
    }
}
