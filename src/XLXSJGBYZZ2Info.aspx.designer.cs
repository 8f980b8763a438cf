namespace BraraRia.Entities
{
    public partial class TZYZJJ2Info
    {
        protected global::System.Web.UI.WebControls.Table CustomButton;

        protected global::BraraRia.N_CONTROL.gtToolButton btnDel;

        protected global::BraraRia.N_CONTROL.gtCheckBox chkFromJGCZB;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;

        protected global::BraraRia.N_CONTROL.gtComboBox cbxCPYT;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;

        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJFL;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;

        protected global::BraraRia.N_CONTROL.gtComboBox cbxDTCLID;

        protected global::BraraRia.N_CONTROL.gtPageControl Tab;

        protected global::BraraRia.N_CONTROL.gtPagePanel pagSHD;

        protected global::System.Web.UI.UpdatePanel UPSHD;

        protected global::BraraRia.N_CONTROL.gtAjaxGridView grdSHD;

        protected global::System.Web.UI.WebControls.HiddenField txtOLD_CPYT;

        protected global::System.Web.UI.WebControls.HiddenField txtOLD_DYDJFL;

        protected global::System.Web.UI.WebControls.HiddenField txtOLD_DTCLID;
    }
}
