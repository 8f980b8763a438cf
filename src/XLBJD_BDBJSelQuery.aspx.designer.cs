namespace BraraRia.Entities
{
    public partial class XLBJD_BDBJSelQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;

        protected global::BraraRia.N_CONTROL.gtLabel NumberLabel;

        protected global::BraraRia.N_CONTROL.gtComboBox CategoryComboBox;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;

        protected global::BraraRia.N_CONTROL.gtTextBox txtKH;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;

        protected global::BraraRia.N_CONTROL.gtTextBox txtXM;
    }
}
