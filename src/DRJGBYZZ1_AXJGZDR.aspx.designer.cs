namespace BraraRia.Entities
{
    public partial class DRJGBYZZ1_AXJGZDR
    {
        protected global::System.Web.UI.WebControls.Table tbl1;

        protected global::BraraRia.N_CONTROL.gtToolButton btnQD;

        protected global::BraraRia.N_CONTROL.gtToolButton btnQX;

        protected global::BraraRia.N_CONTROL.gtLabel lblYZ;

        protected global::BraraRia.N_CONTROL.gtTextBox txtYZMC;

        protected global::BraraRia.N_CONTROL.gtLabel lblWJ;

        protected global::BraraRia.N_CONTROL.gtAsyncFileUpload fupdPost;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;

        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.HiddenField txtJGBID;

        protected global::System.Web.UI.WebControls.HiddenField txtYZID;
    }
}
