// Stand-in for the framework's master pages (BraraRia.N_MODEL.Page): the code behind stubs/*.master,
// with the toolbar buttons that the pages enable or disable; a button's command goes to the page.
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.N_MODEL.Page
{
    public partial class MasterBase : MasterPage
    {
        protected ContentPlaceHolder Content;

        public Control ContentFormControl { get { return Content; } }

        public virtual void Attach(PageBase page) { }

        protected void Toolbar_Command(object sender, CommandEventArgs e)
        {
            ((PageBase)Page).DoCommand(e.CommandName, sender, e);
        }

        private readonly HashSet<Button> turnedOff = new HashSet<Button>();

        /// <summary>A button the page turns off stays off when the card's state changes (ShowState).</summary>
        protected void Enable(Button b, bool value)
        {
            if (b == null) return;
            b.Enabled = value;
            if (value) turnedOff.Remove(b); else turnedOff.Add(b);
        }

        protected void EnableForState(Button b, bool value)
        {
            if (b != null && !turnedOff.Contains(b)) b.Enabled = value;
        }
    }

    public partial class MasterSingleGrid : MasterBase
    {
        protected gtToolButton btnNew, btnCopy, btnView, btnEdit, btnDelete, btnQuery, btnRefresh, btnPrint, btnAttach;

        public Button StandardNewButton { get { return btnNew; } }
        public Button StandardCopyButton { get { return btnCopy; } }
        public Button StandardViewButton { get { return btnView; } }
        public Button StandardEditButton { get { return btnEdit; } }
        public Button StandardDeleteButton { get { return btnDelete; } }

        public bool EnableNewBtn { set { Enable(btnNew, value); } }
        public bool EnableCopyBtn { set { Enable(btnCopy, value); } }
        public bool EnableViewBtn { set { Enable(btnView, value); } }
        public bool EnableEditBtn { set { Enable(btnEdit, value); } }
        public bool EnableDeleteBtn { set { Enable(btnDelete, value); } }
        public bool EnableQueryBtn { set { Enable(btnQuery, value); } }
        public bool EnableRefreshBtn { set { Enable(btnRefresh, value); } }
        public bool EnablePrintBtn { set { Enable(btnPrint, value); } }
        public bool EnableAttachBtn { set { Enable(btnAttach, value); } }

        // module rights of the session user (all granted: rights are not rebuilt)
        public bool RightNewBtn { get { return true; } set { } }
        public bool RightCopyBtn { get { return true; } set { } }
        public bool RightViewBtn { get { return true; } set { } }
        public bool RightEditBtn { get { return true; } set { } }
        public bool RightDeleteBtn { get { return true; } set { } }
    }

    public partial class MasterSingleCard : MasterBase
    {
        protected gtToolButton btnInsert, btnCopy, btnEdit, btnDelete, btnSave, btnCancel, btnRefresh, btnPrint, btnAttach;

        public bool EnableInsertBtn { set { Enable(btnInsert, value); } }
        public bool EnableCopyBtn { set { Enable(btnCopy, value); } }
        public bool EnableEditBtn { set { Enable(btnEdit, value); } }
        public bool EnableDeleteBtn { set { Enable(btnDelete, value); } }
        public bool EnableSaveBtn { set { Enable(btnSave, value); } }
        public bool EnableCancelBtn { set { Enable(btnCancel, value); } }
        public bool EnableRefreshBtn { set { Enable(btnRefresh, value); } }
        public bool EnablePrintBtn { set { Enable(btnPrint, value); } }
        public bool EnableAttachBtn { set { Enable(btnAttach, value); } }
        public bool EnableViewBtn { set { } }

        /// <summary>The toolbar of the card's state: Save and Cancel while editing, the others while not.</summary>
        internal void ShowState(bool editing)
        {
            EnableForState(btnSave, editing);
            EnableForState(btnCancel, editing);
            foreach (Button b in new Button[] { btnEdit, btnDelete, btnInsert, btnCopy }) EnableForState(b, !editing);
        }
    }

    public partial class MasterSingleQuery : MasterBase
    {
        protected gtToolButton btnOK;
    }

    public partial class MasterOperation : MasterBase
    {
        protected Panel pnlQuery, pnlBill;
        protected gtToolButton btnQuery, btnOK;

        public Panel PnlQuery { get { return pnlQuery; } }
        public Panel PnlBill { get { return pnlBill; } }
        public bool BtnQueryVisible { set { if (btnQuery != null) btnQuery.Visible = value; } }
    }
}
