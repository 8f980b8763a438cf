namespace BraraRia.Entities {
    
    
    public partial class CableModelAttributeList {
        protected global::System.Web.UI.WebControls.Table CustomButton;
        protected global::BraraRia.N_CONTROL.gtToolButton btnDR;
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh;
        protected global::BraraRia.N_CONTROL.gtGridView ContentGrid;
    }
}
