/*
 * Query page for external cable product import. It registers QueryTalbe as the query control table
 * and the entity with the base class, and on the first request it fills the voltage level box
 * before InitPage runs.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Web.UI.WebControls;

namespace BraraRia.Entities
{
    public class ExternalCableProductImportQuery : SingleQueryBase
    {
        private ExternalCableProductImportModel queryentity = new ExternalCableProductImportModel();
        protected Table QueryTalbe;
        protected gtLabel GtLabel6;
        protected gtTextBox OuterVoltageTextBox;
        protected gtLabel GtLabel1;
        protected gtComboBox VoltageLevelComboBox;
        public N_MODEL.Page.MasterSingleQuery Master
        {
            get { return (N_MODEL.Page.MasterSingleQuery)((System.Web.UI.Page)this).Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            CurQueryEntity = queryentity;
            CurQueryTable = QueryTalbe;
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }

        private void InitControls()
        {
            // Lists each active voltage level once, with its ID as both value and text; a null
            // disabled flag counts as N, so those rows are kept.
            TComboBox.SetComboBox("DBERP", VoltageLevelComboBox, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID ", true);
        }
    }
}
