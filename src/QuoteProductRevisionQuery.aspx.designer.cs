using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
namespace BraraRia.Entities
{
    public partial class QuoteProductRevisionQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtLabel CableModelLabel;
        protected global::BraraRia.N_CONTROL.gtTextBox CableModelTextBox;
        protected global::System.Web.UI.WebControls.TableCell TableCell3;
        protected global::BraraRia.N_CONTROL.gtCheckBox CableModelFuzzyCheckBox;
        protected global::BraraRia.N_CONTROL.gtLabel SpecLabel;
        protected global::BraraRia.N_CONTROL.gtTextBox SpecTextBox;
        protected global::BraraRia.N_CONTROL.gtCheckBox SpecFuzzyCheckBox;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtComboBox StatusComboBox;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtComboBox VoltageLevelComboBox;
    }
}
