/*
 * Small dialog for entering a new material name, with every standard toolbar button turned off. On
 * the first request InitControls prefixes the name label with the BJCL page parameter.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System;
using System.Web.UI.WebControls;

namespace BraraRia.Entities
{
    public class CLWL_NEWInfo : SingleCardBase
    {
        /// <summary>
        /// Entity given to the card base class as CurEntity.
        /// </summary>
        private CLWL_NEW entity = new CLWL_NEW();
        protected Table MainTable;
        protected gtToolButton ConfirmButton;
        protected gtLabel MaterialNameLabel;
        protected gtTextBox NewMaterialNameTextBox;
        public N_MODEL.Page.MasterSingleCard Master
        {
            get { return (N_MODEL.Page.MasterSingleCard)((System.Web.UI.Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860013;
            UMName = "线缆销售报价材料物料";
            CurMaster = this.Master;
            CurEntity = entity;

            PageHeight = 180;
            PageWidth = 420;

            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            InitPage();

            if (!IsPostBack)
            {
                InitControls();
            }
        }
        private void InitControls()
        {
            // GetRTrimString drops trailing spaces and Trim drops leading ones as well, so the
            // label starts directly with the parameter text.
            MaterialNameLabel.Text = PageParam.GetRTrimString("BJCL").Trim() + "材料名称：";
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            
        }

    }
}
