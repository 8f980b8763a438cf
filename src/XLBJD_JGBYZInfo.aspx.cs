/*
 * Dialog that collects one price factor value and a scope, then writes them back to the page that
 * opened it. The caller's page parameters give the factor id and name, the initial scope, and the
 * client ids of the opener's controls and refresh button. InitControl fills the scope list and
 * label on the first request only, and btnOK_Click builds the result and runs the client script.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    public class XLBJD_JGBYZInfo : N_MODEL.Page.SingleCardBase
    {
        protected global::System.Web.UI.WebControls.Table ContentTable;
        protected global::BraraRia.N_CONTROL.gtToolButton SaveButton;
        protected global::BraraRia.N_CONTROL.gtToolButton CancelButton;

        /// <summary>
        /// Assigned as CurEntity in Page_Load.
        /// </summary>
        private CablePriceFactorEntity entity = new CablePriceFactorEntity();
        protected global::BraraRia.N_CONTROL.gtLabel ScopeLabel;
        protected global::BraraRia.N_CONTROL.gtComboBox ScopeComboBox;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow ScopeRow;

        protected global::BraraRia.N_CONTROL.gtLabel FactorLabel;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtYZZ;
        public N_MODEL.Page.MasterSingleCard Master
        {
            get { return (N_MODEL.Page.MasterSingleCard)this.Page.Master; }
        }
        protected void Page_Load( object sender, EventArgs e )
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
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
            // Filling the controls only on the first request keeps the user's choice and value
            // across postbacks.
            if( !this.IsPostBack )
            {
                this.InitControl();
            }
        }
        private void InitControl()
        {
            ScopeComboBox.ClearItems();
            // "勾选记录" (value N) is offered only when PLSZAll is N; "整单记录" (value Y) is always
            // offered.
            if( this.PageParam.GetRTrimString( "PLSZAll" ).Equals( "N" ) )
                ScopeComboBox.Items.Add( new System.Web.UI.WebControls.ListItem( "勾选记录", "N" ) );
            ScopeComboBox.Items.Add( new System.Web.UI.WebControls.ListItem( "整单记录", "Y" ) );

            // Selects the option whose value equals PLSZAll.
            ScopeComboBox.SelectedValue = PageParam.GetRTrimString( "PLSZAll" );

            // The label shows the factor name from YZMC followed by a full-width colon.
            FactorLabel.Text = PageParam.GetRTrimString( "YZMC" ) + "：";
            txtYZZ.Value = 0.00;
        }
        protected void btnOK_Click( object sender, EventArgs e )
        {
            if( this.ScopeComboBox.SelectedValue.Trim().Equals( "" ) )
            {
                this.ShowMessage( "调价范围--不允许为空！" );
                return;
            }
            string YZID = PageParam.GetRTrimString( "YZID" );
            // Packs the factor id and value as "id|value", for example "F01|1.5".
            string YZList = YZID + "|" + txtYZZ.Value.ToString();

            N_MODEL.Page.DialogOperationScript Script = new N_MODEL.Page.DialogOperationScript( this.Page );
            // Both opener controls are written before the refresh button is clicked, so the
            // opener's handler can read the new scope and factor list.
            Script.SetOwnerControlValue( PageParam.GetRTrimString( "txtPLSZAllCID" ), ScopeComboBox.SelectedValue.Trim() );
            Script.SetOwnerControlValue( PageParam.GetRTrimString( "txtPLSZYZListCID" ), YZList );
            Script.ClickOwnerButton( PageParam.GetRTrimString( "btnRefreshCID" ) );

            Script.CloseSelf();

            Script.Execute();
        }

        protected void btnQX_Click( object sender, EventArgs e )
        {
            CloseWindow();
        }
    }
}
