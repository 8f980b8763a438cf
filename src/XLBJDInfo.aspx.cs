/*
 * Declares the controls of the XLBJDInfo page class, which derives from BDOBillBase. Each
 * protected field is a server control reached by its ID, and one private TControlState field is
 * added; the file holds declarations only and runs no logic.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Being private, this field is not one of the ASP.NET control bindings below, so the page
        /// parser never sets it. It keeps whatever code in this class assigns, and before that it
        /// holds the type's default value.
        /// </summary>
        private TControlState State;

        #region 界面对象定义

        #region 控件
        /// <summary>
        /// ASP.NET fills each protected field here from the server control in the markup whose ID
        /// matches the field name. The fields must stay accessible to the generated page class that
        /// assigns them. If a field is renamed without changing the control ID, it stays null and
        /// the first member access on it throws NullReferenceException.
        /// </summary>
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton btnWJGL;
        protected gtToolButton btnBJSM;
        protected gtToolButton btnDZ;
        protected gtToolButton btnMXOper;
        protected gtToolButton btnAIZXQK;
        protected gtToolButton btnPLTJNEW;
        protected gtToolButton btnDRCS;
        protected gtToolButton btnBJCPJX;
        protected gtToolButton btnTBSJKSLR;
        protected gtToolButton btnBJLR;
        protected gtToolButton btnAGXJLUHZ;
        protected gtToolButton btnCLCB;
        protected gtToolButton btnLJ;
        protected gtToolButton btnFZGX;
        protected gtToolButton btnBJ;
        protected gtToolButton btnBDBJ;
        protected gtButton btnRefresh1;
        protected gtToolButton btnCLCYZD;
        protected gtToolButton btnYLZDFP;
        protected gtToolButton btnZDFX;
        protected gtToolButton btnBJFK;
        protected gtToolButton btnSend;
        protected gtToolButton btnQXSend;
        protected gtToolButton btnKHWL;
        protected gtToolButton btnCXJS;
        protected gtToolButton btnJSCQFJ;
        protected gtToolButton btnZCJH;
        /// <summary>
        /// These are standard WebForms TextBox controls, unlike the gt-prefixed ones around them.
        /// On each postback their Text is restored from the posted form, so server code reads what
        /// the browser last held, not what was set during the previous request.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox hidKH;
        protected System.Web.UI.WebControls.TextBox hidXM;
        protected System.Web.UI.WebControls.TextBox hidYZ;
        protected gtLabel GtLabel1;
        protected gtButton txtKHChange;
        protected gtButton btnReLoad;
        protected gtButton btnRefreshOper;
        protected gtButton btnRefreshGLBJD;
        protected gtButton btnRefreshCLHQTZ;
        protected gtButton btnRefreshWBBJD;
        protected gtButton btnRefreshBJDYZ;
        protected gtButton btnRefreshYFYZ1;
        protected gtButton btnRefreshYFYZ2;
        protected gtButton btnRefreshYFYZ3;
        protected gtButton btnRefreshBJSL;
        protected gtButton btnRefreshJGBBJTZ;
        protected gtButton btnRefreshJGBBJSC;
        protected gtButton btnRefreshBJSF;
        protected gtButton btnRefreshBJXF;
        protected gtButton btnRefreshBJJCL;
        protected gtButton btnRefreshLJJCL;
        protected gtButton btnRefreshBJXJ;
        protected gtButton btnRefreshBJPLTJ;
        protected gtButton btnRefreshPLTZBZ;
        protected gtButton btnRefreshKHWL;
        protected gtButton btnCODECLASS;
        protected gtButton btnRefreshYZZCheck;
        protected gtButton btnRefTLJ;
        protected gtButton btnPFZP;
        protected gtButton btnPFJE;
        protected gtButton btnShowFJXX;
        protected gtButton btnRefreshFKQXTJB;
        protected gtButton btnZDBZ;
        protected gtTextBox txtBJDID;
        protected gtButton lblBJDID;
        protected gtLabel lblBJRQ;
        protected gtDateTimeTextBox datBJRQ;
        /// <summary>
        /// LinkButton renders an anchor that submits the form through a postback script instead of
        /// navigating. A click reaches the server as a Click event and carries the current values
        /// of all posted controls with it.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lblJGBID;
        protected gtLabel lblJGBIDMH;
        protected gtComboBox cbxJGBID;
        protected System.Web.UI.WebControls.LinkButton lblTJ;
        protected gtLabel lblTJMH;
        protected gtNumTextBox txtTJ;
        protected System.Web.UI.WebControls.LinkButton lblLJ;
        protected gtLabel lblLJMH;
        protected gtNumTextBox txtLJ;
        /// <summary>
        /// This HtmlAnchor takes server-side HRef and Visible settings and otherwise behaves as a
        /// plain link. Clicking it causes no postback unless a ServerClick handler is attached.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlAnchor aRefTLJ;
        /// <summary>
        /// Setting Visible to false on an HtmlTableRow drops the whole row from the output,
        /// including every control inside it. Those controls then post no values, so reads on the
        /// next postback see their server-side state rather than user input.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow trHQJCJY;
        protected gtLabel lblHQJCJY;
        protected gtLabel lblBJFL;
        protected gtComboBox cbxBJFLID;
        protected gtLabel lblXSQYID;
        protected gtComboBox cbxXSQYID;
        protected System.Web.UI.WebControls.LinkButton lblZJE;
        protected gtLabel lbllblZJEMH;
        protected gtNumTextBox txtZJE;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td1;
        protected gtLabel lblZZL;
        protected System.Web.UI.WebControls.LinkButton linkZZL;
        protected gtLabel LinkZZLMH;
        protected gtNumTextBox txtZZL;
        protected gtButton lblZLGZCLS;
        protected gtLabel lblKB1;
        protected gtLabel lblSYDWID;
        protected System.Web.UI.WebControls.LinkButton linkSYDWID;
        protected gtLabel linkSYDWIDMH;
        protected gtComboBox cbxSYDWID;
        protected gtComboBox cbxKHID;
        protected gtLabel lblXSJL;
        protected gtComboBox cbxXSJLMC;
        protected gtLabel lblKH;
        protected System.Web.UI.WebControls.LinkButton linkKH;
        protected gtLabel linkKHMH;
        protected gtTextBox txtKHID;
        protected gtTextBox txtKH;
        protected gtLabel lblXSBMID;
        protected gtComboBox cbxXSBMID;
        protected gtLabel lblTXY;
        protected gtComboBox cbxTXY;
        protected gtAjaxComboBox acbxTXY;
        protected gtLabel lblKHLXR;
        protected gtTextBox txtKHLXR;
        protected gtLabel lblLXDH;
        protected gtTextBox txtLXDH;
        /// <summary>
        /// This works like the other HtmlTableRow fields. Hiding the row removes the check box and
        /// date fields inside it from the rendered form.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow trST;
        protected gtCheckBox chkYZB;
        protected gtLabel lblYZBRQ;
        protected gtDateTimeTextBox datYZBRQ;
        protected gtLabel lblJHJHRQS;
        protected gtDateTimeTextBox datJHJHRQS;
        protected gtLabel lblJHJHRQZ;
        protected gtDateTimeTextBox datJHJHRQZ;
        protected gtCheckBox chkZCJH;
        protected gtLabel lblFKQXNR;
        protected System.Web.UI.WebControls.LinkButton linkFKQXNR;
        protected gtLabel linkFKQXNRMH;
        protected gtTextBox txtFKQXNR;
        protected gtComboBox cbxFKQXNR;
        protected gtButton lblFKQXTJB;
        protected gtLabel lblKHDH;
        protected System.Web.UI.WebControls.LinkButton linkKHDH;
        protected gtLabel linkKHDHMH;
        protected gtTextBox txtKHDH;
        protected gtLabel lblXM;
        protected System.Web.UI.WebControls.LinkButton linkXM;
        protected gtLabel linkXMMH;
        protected gtComboBox cbxKHSZDPRO;
        protected gtComboBox cbxKHSZDCITY;
        protected gtComboBox cbxKHSZDCOUNTY;
        protected gtTextBox txtXM;
        protected System.Web.UI.WebControls.LinkButton lblPJLX;
        protected gtLabel lblPJLXMH;
        protected System.Web.UI.WebControls.LinkButton lblFKSM;
        protected gtLabel lblFKSMMH;
        protected gtComboBox cbxPJLX;
        protected gtTextBox txtFKSM;
        protected gtLabel lblXXDZ;
        protected gtTextBox txtXXDZ;
        protected gtLabel lblWPID;
        protected gtTextBox txtLCZT;
        protected gtLabel lblLRL;
        protected gtNumTextBox txtLRL;
        /// <summary>
        /// This is another HtmlTableRow that can be hidden or shown as one unit. Its child controls
        /// follow its visibility when the page renders.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow trYSDW;
        protected gtLabel lblYSJDID;
        protected gtComboBox cbxYSJDID;
        protected gtLabel lblGYSID;
        protected gtComboBox cbxGYSID;
        protected gtLabel lblYSFY;
        protected gtNumTextBox txtYSFY;
        protected System.Web.UI.WebControls.LinkButton lblBZ;
        protected gtLabel lblBZMH;
        protected gtTextBox txtBZ;
        protected gtLabel lblCZJSXY;
        protected gtComboBox cbxCZJSXY;
        protected gtCheckBox chkKQZYZDBS;
        protected gtLabel lblFJS;
        protected gtNumTextBox txtFJS;
        protected gtCheckBox chkJZBJHS;
        protected gtLabel lblWHR;
        protected gtTextBox txtWHR;
        protected gtLabel lblWHSJ;
        protected gtDateTime datWHSJ;
        protected gtLabel lblHJXX;
        protected gtTextBox txtBJDYZ;
        protected gtTextBox txtJZBJHS;
        protected gtTextBox txtTJYSList;
        protected gtTextBox txtJGBIDS;
        protected gtTextBox txtJGCIDS;
        protected gtTextBox txtBJLY;
        protected gtTextBox txtYZWPIDList;
        protected gtTextBox txtJGBTJYS;
        protected gtTextBox txtJSBLFS;
        protected gtTextBox txtReadOnlyYZ;
        protected gtTextBox txtBTYZ;
        protected gtTextBox txtXSJEYZ;
        protected gtTextBox txtFSYZ;
        protected gtTextBox txtZDWPIDList;
        protected gtTextBox txtTZJGBBJ;
        protected gtTextBox txtTZBJDHQLJ;
        protected gtNumTextBox txtZDXJJCL;
        protected gtNumTextBox txtLJJCL;
        protected gtTextBox txtPFYZID;
        protected gtTextBox txtBZPFYZID;
        protected gtDateTime txtDRSJ;
        protected gtTextBox txtFirstBJSL;
        protected gtTextBox txtFirstJLDW;
        /// <summary>
        /// An HtmlGenericControl renders the tag written in the markup, here used as div
        /// containers. Server code can toggle Visible or set InnerHtml, and setting InnerHtml
        /// replaces any child controls declared inside the element.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl divFJXXLabel;
        protected gtLabel lblFJXX;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divFJXX;
        protected gtPager pgBar;
        /// <summary>
        /// This generic container is toggled the same way as the other div fields. Hiding it
        /// removes everything nested inside it from the response.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl divBarQY;
        protected gtHTMLEditor txtHJXX;
        protected gtAjaxGridView grdXLBJDMX;
        /// <summary>
        /// A HiddenField renders as an input of type hidden, and its Value round-trips on every
        /// postback. Client script can also read or rewrite that Value between requests, so server
        /// code gets whatever the browser submitted. If the posted value differs from the value
        /// rendered last time, ValueChanged fires after Page_Load.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtWHRID;
        protected System.Web.UI.WebControls.HiddenField txtZDZDLX;
        protected System.Web.UI.WebControls.HiddenField txtWFID;
        protected System.Web.UI.WebControls.HiddenField txtWPID;
        protected System.Web.UI.WebControls.HiddenField txtWFINST;
        protected System.Web.UI.WebControls.HiddenField txtHANDLER;
        protected System.Web.UI.WebControls.HiddenField txtAWAITER;
        protected System.Web.UI.WebControls.HiddenField maxXH;
        protected System.Web.UI.WebControls.HiddenField ctrlState;
        protected System.Web.UI.WebControls.HiddenField txtCLHQJGBID;
        protected System.Web.UI.WebControls.HiddenField txtNEWBJDID;
        protected System.Web.UI.WebControls.HiddenField txtJSCQDOCGRPID;
        protected System.Web.UI.WebControls.HiddenField txtJSCQFJS;
        protected System.Web.UI.WebControls.HiddenField IsXJY;
        protected System.Web.UI.WebControls.HiddenField IsSJY;
        protected System.Web.UI.WebControls.HiddenField IsHJY;
        protected System.Web.UI.WebControls.HiddenField CanCopyMX;
        protected System.Web.UI.WebControls.HiddenField txtXSSXFilter;
        protected System.Web.UI.WebControls.HiddenField txtXLXHIDFilter;
        protected System.Web.UI.WebControls.HiddenField txtXLGGIDFilter;
        protected System.Web.UI.WebControls.HiddenField txtXLBZIDFilter;
        protected System.Web.UI.WebControls.HiddenField txtDYDJIDFilter;
        protected System.Web.UI.WebControls.HiddenField txtXLYSIDFilter;
        protected System.Web.UI.WebControls.HiddenField txtBJCPFilter;
        protected System.Web.UI.WebControls.HiddenField txtCPMLFilter;
        protected System.Web.UI.WebControls.HiddenField txtZHCPMLFilter;
        /// <summary>
        /// This is another HiddenField carrying a string value between browser and server. Like the
        /// rest of this group, it stays an empty string unless code or the client sets it.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtBJU074;
        protected System.Web.UI.WebControls.HiddenField txtJGBBJFilter;
        protected System.Web.UI.WebControls.HiddenField txtZDXJJCLFilter;
        protected System.Web.UI.WebControls.HiddenField txtBZFilter;
        protected System.Web.UI.WebControls.HiddenField txtPLSZYZList;
        protected System.Web.UI.WebControls.HiddenField txtPLSZAll;
        protected System.Web.UI.WebControls.HiddenField txtPLSZJMBGS;
        protected System.Web.UI.WebControls.HiddenField txtBJSL;
        protected System.Web.UI.WebControls.HiddenField txtJGBBJTZ;
        protected System.Web.UI.WebControls.HiddenField txtBJSF;
        protected System.Web.UI.WebControls.HiddenField txtBJXF;
        protected System.Web.UI.WebControls.HiddenField txtTZZ;
        protected System.Web.UI.WebControls.HiddenField txtOLDTJ;
        protected System.Web.UI.WebControls.HiddenField txtOLDLJ;
        protected System.Web.UI.WebControls.HiddenField txtOLDBJDID;
        protected System.Web.UI.WebControls.HiddenField txtOLDBJDID2;
        protected System.Web.UI.WebControls.HiddenField txtPLSZBZID;
        protected System.Web.UI.WebControls.HiddenField txtPLSZKHWLID;
        protected System.Web.UI.WebControls.HiddenField txtMRBZID;
        protected System.Web.UI.WebControls.HiddenField txtXZQHID;
        protected System.Web.UI.WebControls.HiddenField txtXMID;
        protected System.Web.UI.WebControls.HiddenField txtOLDXM;
        protected System.Web.UI.WebControls.HiddenField txtZDM;
        protected System.Web.UI.WebControls.HiddenField txtSMID;
        protected System.Web.UI.WebControls.HiddenField txtSQR;
        protected System.Web.UI.WebControls.HiddenField txtSQRGH;
        protected System.Web.UI.WebControls.HiddenField txtZDQRRGH;
        protected System.Web.UI.WebControls.HiddenField txtSQRID;
        protected System.Web.UI.WebControls.HiddenField txtSQRQ;
        protected System.Web.UI.WebControls.HiddenField txtYBJDIDS;
        protected System.Web.UI.WebControls.HiddenField txtZT;
        protected System.Web.UI.WebControls.HiddenField txtLogicValid;
        protected System.Web.UI.WebControls.HiddenField txtOldJGBID;
        protected System.Web.UI.WebControls.HiddenField txtRefOldJGBBJ;
        protected System.Web.UI.WebControls.HiddenField txtPTBB;
        protected System.Web.UI.WebControls.HiddenField txtBGQKHID;
        protected System.Web.UI.WebControls.HiddenField txtBGQKH;
        protected System.Web.UI.WebControls.HiddenField txtFZBZ;
        protected System.Web.UI.WebControls.HiddenField txtBJSQDH;
        protected System.Web.UI.WebControls.HiddenField txtHidKHID;
        protected System.Web.UI.WebControls.HiddenField txtIsWebCtrl;
        /// <summary>
        /// IsKHChange is an HtmlInputText rather than a HiddenField. It renders a text input whose
        /// Value is read from the posted form, and the server sees an update only if the input is
        /// rendered and sent with the submitting form.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputText IsKHChange;
        /// <summary>
        /// This is a further HtmlGenericControl container whose visibility and content can be
        /// changed from server code before rendering.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl divAiButton;
        #endregion
        #endregion
    }
}
