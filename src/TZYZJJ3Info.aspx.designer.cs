namespace BraraRia.Entities
{
    public partial class TZYZJJ3Info
    {
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtComboBox cbxXSQYID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox cbxDTCLID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel8;
        protected BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected BraraRia.N_CONTROL.gtNumTextBox txtZXJM;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ1;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ1;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ2;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ2;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ3;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ3;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ4;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ4;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ5;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ5;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ6;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ6;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ7;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ7;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ8;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ8;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ9;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ9;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ10;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ10;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ11;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ11;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ12;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ12;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ13;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ13;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ14;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ14;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ15;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ15;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ16;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ16;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ17;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ17;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ18;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ18;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ19;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ19;
        protected BraraRia.N_CONTROL.gtLabel lblTJYZ20;
        protected BraraRia.N_CONTROL.gtNumTextBox txtTJYZ20;
        protected BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtDateTime datWHSJ;
        protected System.Web.UI.WebControls.HiddenField txtWHRID;
        protected System.Web.UI.WebControls.HiddenField txtJGBID;
        protected System.Web.UI.WebControls.HiddenField txtYZID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_XSQYID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_DTCLID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_XLXHID;
        protected System.Web.UI.WebControls.HiddenField txtOLD_ZXJM;
    }
}
