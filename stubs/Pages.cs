// Stand-in for the framework's page bases (BraraRia.N_MODEL.Page): the common page (module id, page
// parameters, messages, dialogs, confirm, options) and the list, card, query, operation, help and bill
// pages, with the toolbar flow that calls the virtual hooks the pages override. Dialogs are browser
// windows: OpenDialog opens one, CloseWindow closes it and refreshes its opener.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    public enum TControlState
    {
        Browse = 0, Reload = 0,
        Append = 1, Add = 1, Insert = 1, New = 1, csNew = 1,
        Copy = 2, csCopy = 2,
        Editting = 3, Edit = 3, csEdit = 3,
        Delete = 4
    }

    public enum TPageCallAction
    {
        DialogOpen, OPENCHILDDIALOG, ShowPageDialogInsert, ShowPageDialogCopy, ShowPageDialogEdit, ShowPageDialogView, Modify, edit
    }

    /// <summary>Page parameters: the query string of a page, or the parameters handed to a page it opens.</summary>
    public partial class TPageParams
    {
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        public string UrlPath { get; set; }
        public string Title { get; set; }
        public TPageCallAction? CallAction { get; set; }

        public void AddString(string key, string value)
        {
            items.RemoveAll(kv => string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase));
            items.Add(new KeyValuePair<string, string>(key, value ?? ""));
        }

        public void Add(string key, string value) { AddString(key, value); }
        public void Clear() { items.Clear(); }
        public bool Contains(string key) { return ContainsKey(key); }

        public bool ContainsKey(string key)
        {
            return items.Exists(kv => string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        public string GetRTrimString(string key)
        {
            KeyValuePair<string, string> kv = items.Find(i => string.Equals(i.Key, key, StringComparison.OrdinalIgnoreCase));
            return (kv.Value ?? "").TrimEnd();
        }

        public IEnumerable<KeyValuePair<string, string>> Items { get { return items; } }

        public string ToQueryString()
        {
            StringBuilder sb = new StringBuilder();
            if (CallAction.HasValue) sb.Append("CallAction=").Append(CallAction.Value);
            foreach (KeyValuePair<string, string> kv in items)
                sb.Append(sb.Length > 0 ? "&" : "").Append(HttpUtility.UrlEncode(kv.Key)).Append('=').Append(HttpUtility.UrlEncode(kv.Value));
            return sb.ToString();
        }

        public string ToUrl()
        {
            string q = ToQueryString();
            return (UrlPath ?? "") + (q.Length > 0 ? ((UrlPath ?? "").Contains("?") ? "&" : "?") + q : "");
        }

        public static TPageParams FromRequest(HttpRequest request)
        {
            TPageParams p = new TPageParams();
            foreach (string key in request.QueryString.AllKeys)
                if (key != null) p.AddString(key, request.QueryString.GetValues(key)[0]);
            return p;
        }
    }

    /// <summary>A yes/no question asked in the browser: Ask sends it, the answer comes back as the form
    /// field TConfirm_&lt;key&gt; ("Y" or "N") with the same button pressed again.</summary>
    public partial class TConfirm
    {
        public enum cBtnText { Default, YesNo, btYesNo, bt_YesNo, ytybtYN }

        private readonly PageBase page;
        private readonly Dictionary<string, string> questions = new Dictionary<string, string>();

        public TConfirm(PageBase page) { this.page = page; }

        public cBtnText ShowBtnText { get; set; }

        public void Register(string key, string message) { questions[key] = message; }
        public void Clear() { questions.Clear(); }

        public string GetValue(string key)
        {
            return page.Request.Form["TConfirm_" + key] ?? "";
        }

        public void Ask(string key)
        {
            string message;
            questions.TryGetValue(key, out message);
            string target = page.Request.Form["__EVENTTARGET"];
            if (string.IsNullOrEmpty(target))
                foreach (string k in page.Request.Form.AllKeys)
                    if (k != null && page.FindControl(k) is IButtonControl) target = k;
            page.AddScript("gtConfirm(" + Js(key) + "," + Js(message ?? "") + "," + Js(target ?? "") + "," + Js(page.Request.Form["__EVENTARGUMENT"] ?? "") + ");");
        }

        internal static string Js(string s) { return "\"" + HttpUtility.JavaScriptStringEncode(s) + "\""; }
    }

    /// <summary>Script that a dialog runs on its opener: set a field, click a button, close itself.</summary>
    public partial class DialogOperationScript
    {
        private readonly System.Web.UI.Page page;
        private readonly StringBuilder script = new StringBuilder();

        public DialogOperationScript(System.Web.UI.Page page) { this.page = page; }
        public DialogOperationScript(Control control) : this(control.Page) { }

        public void SetOwnerControlValue(string clientId, string value)
        {
            script.Append("gtSetOwnerValue(" + TConfirm.Js(clientId) + "," + TConfirm.Js(value ?? "") + ");");
        }

        public void ClickOwnerButton(string clientId)
        {
            script.Append("gtClickOwner(" + TConfirm.Js(clientId) + ");");
        }

        public void CloseSelf() { script.Append("gtCloseSelf();"); }

        public void Execute()
        {
            ((PageBase)page).AddScript(script.ToString());
            script.Clear();
        }
    }

    public partial class PageBase : System.Web.UI.Page
    {
        private TPageParams pageParam;
        private TConfirm confirm;
        private readonly StringBuilder scripts = new StringBuilder();

        public int UMID { get; set; }
        public string UMName { get; set; }
        public MasterBase CurMaster { get; set; }
        public EntityManager CurEntity { get; set; }
        public TBaseNamedQuery CurQueryEntity { get; set; }
        public int PageHeight { get; set; }
        public int PageWidth { get; set; }
        public bool IsDefaultExecute { get { return true; } }

        public TPageParams PageParam { get { return pageParam ?? (pageParam = TPageParams.FromRequest(Request)); } }
        public CMISproSession tSession { get { return CMISproSession.Current; } }
        public CMISproSession CurSession { get { return CMISproSession.Current; } }
        public TConfirm Confirm { get { return confirm ?? (confirm = new TConfirm(this)); } }

        public string GetOption(string code) { return CMISproSession.GetOption(UMID, code); }
        public string GetOption(int umid, string code) { return CMISproSession.GetOption(umid, code); }

        public virtual void InitPage()
        {
            if (CurMaster != null) CurMaster.Attach(this);
        }

        /// <summary>Runs the work in a transaction on the database: committed when it ends, rolled back when it throws;
        /// what the database refuses is shown as a message (false).</summary>
        protected bool InTransaction(TDatabase db, Action work)
        {
            db.BeginTrans();
            try
            {
                work();
                db.CommitTrans();
                return true;
            }
            catch (System.Data.Common.DbException ex)
            {
                db.RollbackTrans();
                ShowMessage(ex.Message);
                return false;
            }
            catch
            {
                db.RollbackTrans();
                throw;
            }
        }

        public void AddScript(string script) { scripts.Append(script).Append('\n'); }

        public void ShowMessage(string message)
        {
            AddScript("gtMessage(" + TConfirm.Js(message ?? "") + ");");
        }

        public void OpenDialog(TPageParams param)
        {
            AddScript("gtOpenDialog(" + TConfirm.Js(ResolveUrl(param.ToUrl())) + "," + PageWidth + "," + PageHeight + ");");
        }

        public void OpenModuleDialog(int umid, TPageParams param)
        {
            OpenDialog(param);
        }

        public void OpenModuleDialog(int umid, TPageParams param, string refreshButtonClientId)
        {
            param.AddString("btnRefreshCID", refreshButtonClientId);
            OpenDialog(param);
        }

        /// <summary>Opens a dialog of another module, as OpenModuleDialog does.</summary>
        public void OpenFuncModuleDialog(int umid, TPageParams param)
        {
            OpenDialog(param);
        }

        /// <summary>Closes this dialog; the opener refreshes through the button it passed (btnRefreshCID), or
        /// requeries.</summary>
        public void CloseWindow()
        {
            AddScript("gtCloseWindow(" + TConfirm.Js(PageParam.GetRTrimString("btnRefreshCID")) + ",true);");
        }

        public void CloseWindowNoQuery()
        {
            AddScript("gtCloseWindow(\"\",false);");
        }

        public void FormAreaUpdate() { }
        public void MenuAreaUpdate() { }
        public virtual void RefreshForm() { }

        /// <summary>The toolbar of the master page calls this with the button's command.</summary>
        public virtual void DoCommand(string command, object sender, EventArgs e) { }

        protected override void OnInit(EventArgs e)
        {
            Response.ContentType = "text/html";
            Response.Charset = "utf-8";
            base.OnInit(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (scripts.Length > 0)
                ClientScript.RegisterStartupScript(typeof(PageBase), "gtScripts", scripts.ToString(), true);
        }

        /// <summary>The control of that id on the page's content.</summary>
        public Control FindContentControl(string id)
        {
            return ControlValues.Find(CurMaster != null ? (Control)CurMaster.ContentFormControl : this, id);
        }

        protected Control ContentRoot { get { return CurMaster != null ? (Control)CurMaster.ContentFormControl : this; } }

        // Report hooks (printing is not rebuilt).
        protected virtual void ReportDataSetAdd() { }
        protected virtual void ReportRecordSetAdd() { }
        protected virtual void SetComboxItems() { }
    }

    /// <summary>List page: grid bound from the entity's QuerySelSql, paging, row links to the card
    /// (sURLTarget), delete of the selected row, and criteria from the query page (sQueryURLTarget).</summary>
    public partial class SingleGridBase : PageBase
    {
        private readonly TPageParams linkPageParam = new TPageParams();

        public gtGridView ModuleGV { get; set; }
        public string sURLTarget { get; set; }
        public string sQueryURLTarget { get; set; }
        public string[] DataKeyNames { get; set; }
        public bool CanDeleteCheckedRows { get; set; }
        public TPageParams LinkPageParam { get { return linkPageParam; } }

        /// <summary>The parameters of a new card opened from this list, kept across postbacks.</summary>
        public void SetNewFormParam(TPageParams param) { ViewState["gtNewParams"] = param == null ? "" : param.ToQueryString(); }

        public override void InitPage()
        {
            base.InitPage();
            if (ModuleGV != null)
            {
                if (DataKeyNames != null) ModuleGV.DataKeyNames = DataKeyNames;
                ModuleGV.RowDataBound -= moduleGV_RowDataBound;
                ModuleGV.RowDataBound += moduleGV_RowDataBound;
                ModuleGV.PageIndexChanging -= moduleGV_PageIndexChanging;
                ModuleGV.PageIndexChanging += moduleGV_PageIndexChanging;
                gtGridView grid = ModuleGV as gtGridView;
                if (grid != null) grid.ShowCheckBoxes = CanDeleteCheckedRows;
            }
            if (CurQueryEntity != null && IsPostBack) CurQueryEntity.Load((string)ViewState["gtQuery"]);
        }

        public override void DoCommand(string command, object sender, EventArgs e)
        {
            switch (command)
            {
                case "Query":
                    // criteria handed over by the query page opened from this list
                    if (CurQueryEntity != null)
                    {
                        string key = "gtQuery:" + Request.Path;
                        CurQueryEntity.Load((string)Session[key]);
                        Session.Remove(key);
                    }
                    if (ModuleGV != null) ModuleGV.PageIndex = 0;
                    Master_OnStandardQuery(sender, e);
                    break;
                case "Refresh":
                    Master_OnStandardQuery(sender, e);
                    break;
                case "Delete":
                    DeleteSelected(sender, e);
                    break;
            }
        }

        protected virtual void Master_OnStandardQuery(object sender, EventArgs e)
        {
            if (CurEntity != null && ModuleGV != null && !string.IsNullOrEmpty(CurEntity.EntityTable.QuerySelSql))
                CurEntity.GridDataBind(ModuleGV, tSession);
        }

        private void DeleteSelected(object sender, EventArgs e)
        {
            gtGridView grid = ModuleGV as gtGridView;
            bool anyChecked = grid != null && CanDeleteCheckedRows && grid.CheckedRowIndexs != "";
            if (ModuleGV == null || (ModuleGV.SelectedIndex < 0 && !anyChecked))
            {
                ShowMessage("请选择要删除的记录！");
                return;
            }
            if (!Master_BeforeDeleteAction(sender, e)) return;
            // the checked rows, else the selected one: each in turn is the selected row while it is deleted
            List<int> rows = new List<int>();
            if (anyChecked)
                foreach (string s in grid.CheckedRowIndexs.Split(','))
                {
                    int i;
                    if (int.TryParse(s, out i) && i >= 0 && i < ModuleGV.Rows.Count && !rows.Contains(i)) rows.Add(i);
                }
            if (rows.Count == 0) rows.Add(ModuleGV.SelectedIndex);
            List<string> keysFromRow = new List<string>();
            TDatabase db = CurEntity.Database;
            if (!InTransaction(db, () =>
            {
                foreach (int row in rows)
                {
                    ModuleGV.SelectedIndex = row;
                    bool done = false;
                    BeforeDelete(db, ref done);
                    if (!done)
                    {
                        if (ModuleGV.SelectedIndex >= 0 && DataKeyNames != null)
                            foreach (string k in DataKeyNames)
                                if (!CurEntity.Param.Contains(k) || keysFromRow.Contains(k))
                                {
                                    CurEntity.Param.Add(k, Convert.ToString(ModuleGV.SelectedDataKey[k]).Trim());
                                    keysFromRow.Add(k);
                                }
                        CurEntity.Delete();
                    }
                    done = false;
                    AfterDelete(db, ref done);
                }
            })) return;
            Master_AfterDeleteAction(sender, e);
        }

        protected virtual bool Master_BeforeDeleteAction(object sender, EventArgs e) { return true; }
        protected virtual void BeforeDelete(TDatabase db, ref bool ActionIsDone) { }
        protected virtual void AfterDelete(TDatabase db, ref bool ActionIsDone) { }

        protected virtual bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (ModuleGV != null) ModuleGV.SelectedIndex = -1;
            return true;
        }

        /// <summary>Gives each data row the card link: its data keys plus LinkPageParam (then emptied).</summary>
        protected virtual void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow) return;
            TPageParams keys = new TPageParams();
            if (DataKeyNames != null && e.Row.RowIndex < ModuleGV.DataKeys.Count)
                foreach (string k in DataKeyNames) keys.AddString(k, Convert.ToString(ModuleGV.DataKeys[e.Row.RowIndex][k]).Trim());
            foreach (KeyValuePair<string, string> kv in linkPageParam.Items) keys.AddString(kv.Key, kv.Value);
            linkPageParam.Clear();
            e.Row.Attributes["data-keys"] = keys.ToQueryString();
        }

        protected virtual void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (e != null) ModuleGV.PageIndex = e.NewPageIndex;
            if (CurEntity != null) CurEntity.GridDataBind(ModuleGV, tSession);
        }

        protected override void OnPreRender(EventArgs e)
        {
            if (CurQueryEntity != null) ViewState["gtQuery"] = CurQueryEntity.Save();
            AddScript("gtGridPage(" + TConfirm.Js(sURLTarget ?? "") + "," + TConfirm.Js((string)ViewState["gtNewParams"] ?? "") + ","
                + TConfirm.Js(sQueryURLTarget ?? "") + "," + TConfirm.Js(Request.Path) + "," + TConfirm.Js(ModuleGV != null ? ModuleGV.UniqueID : "") + ");");
            base.OnPreRender(e);
        }
    }

    /// <summary>Card page: the record of the entity, loaded by its keys from the page parameters, created,
    /// copied, edited, saved and deleted from the toolbar.</summary>
    public partial class SingleCardBase : PageBase
    {
        public TControlState ControlState
        {
            get { object o = ViewState["gtState"]; return o == null ? TControlState.Browse : (TControlState)o; }
            set { ViewState["gtState"] = value; }
        }

        public override void InitPage()
        {
            base.InitPage();
            if (IsPostBack) return;
            switch (PageParam.GetRTrimString("CallAction"))
            {
                case "ShowPageDialogInsert": ControlState = TControlState.Append; break;
                case "ShowPageDialogCopy": ControlState = TControlState.Copy; break;
                case "ShowPageDialogEdit": case "Modify": case "edit": ControlState = TControlState.Editting; break;
                default: ControlState = TControlState.Browse; break;
            }
            if (ControlState == TControlState.Append) OnNewRecorder();
            else
            {
                LoadRecord();
                if (ControlState == TControlState.Copy) OnCopyRecorder();
            }
            SetComboxItems();
            SetControlState();
        }

        /// <summary>Loads the record through EntitySelSql; its :names not set in Param come from the page
        /// parameters (OLD_X from X).</summary>
        protected virtual void LoadRecord()
        {
            if (CurEntity == null || string.IsNullOrEmpty(CurEntity.EntityTable.EntitySelSql)) return;
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(CurEntity.EntityTable.EntitySelSql, @"(?<![:\w]):([A-Za-z_][A-Za-z0-9_]*)"))
            {
                string name = m.Groups[1].Value;
                if (CurEntity.Param.Contains(name)) continue;
                if (PageParam.ContainsKey(name)) CurEntity.Param.Add(name, PageParam.GetRTrimString(name));
                else if (name.StartsWith("OLD_") && PageParam.ContainsKey(name.Substring(4))) CurEntity.Param.Add(name, PageParam.GetRTrimString(name.Substring(4)));
            }
            if (CurEntity.LoadRecord()) CurEntity.ToControls(ContentRoot);
        }

        protected virtual void OnNewRecorder()
        {
            if (CurEntity != null) CurEntity.Reset(ContentRoot);
        }

        protected virtual void OnCopyRecorder() { }

        /// <summary>Enables the toolbar buttons for the state (a button the page turned off stays off); the
        /// entity's controls are editable only while a record is being added, copied or edited.</summary>
        protected virtual void SetControlState()
        {
            bool editing = ControlState == TControlState.Append || ControlState == TControlState.Copy || ControlState == TControlState.Editting;
            MasterSingleCard card = CurMaster as MasterSingleCard;
            if (card != null) card.ShowState(editing);
        }

        public override void DoCommand(string command, object sender, EventArgs e)
        {
            switch (command)
            {
                case "Save": Save(sender, e); break;
                case "Insert":
                    ControlState = TControlState.Append;
                    OnNewRecorder();
                    SetComboxItems();
                    SetControlState();
                    break;
                case "Copy":
                    ControlState = TControlState.Copy;
                    OnCopyRecorder();
                    SetComboxItems();
                    SetControlState();
                    break;
                case "Edit":
                    if (!Master_BeforeEditAction(sender, e)) return;
                    ControlState = TControlState.Editting;
                    SetComboxItems();
                    SetControlState();
                    break;
                case "Cancel":
                case "Refresh":
                    if (ControlState != TControlState.Append) LoadRecord();
                    if (command == "Cancel") ControlState = TControlState.Browse;
                    SetControlState();
                    break;
                case "Delete": Delete(sender, e); break;
            }
        }

        private void Save(object sender, EventArgs e)
        {
            if (!DataLogicValid()) return;
            if (!Master_BeforeSaveAction(sender, e)) return;
            CurEntity.FromControls(ContentRoot);
            TDatabase db = CurEntity.Database;
            if (!InTransaction(db, () =>
            {
                bool done = false;
                BeforeSave(db, ref done);
                if (!done)
                {
                    if (ControlState == TControlState.Append || ControlState == TControlState.Copy) CurEntity.Insert();
                    else CurEntity.Update();
                    SaveLines(db);
                }
                done = false;
                AfterSave(db, ref done);
            })) return;
            if (!Master_AfterSaveAction(sender, e)) return;
            ControlState = TControlState.Editting;
            SetControlState();
        }

        private void Delete(object sender, EventArgs e)
        {
            if (!Master_BeforeDeleteAction(sender, e)) return;
            CurEntity.FromControls(ContentRoot);
            TDatabase db = CurEntity.Database;
            if (!InTransaction(db, () =>
            {
                bool done = false;
                BeforeDelete(db, ref done);
                if (!done) CurEntity.Delete();
                done = false;
                AfterDelete(db, ref done);
            })) return;
            if (!Master_AfterDeleteAction(sender, e)) return;
            CloseWindow();
        }

        /// <summary>A bill page writes its line grid here, in the header's transaction.</summary>
        internal virtual void SaveLines(TDatabase db) { }

        protected virtual bool DataLogicValid() { return true; }
        protected virtual bool Master_BeforeSaveAction(object sender, EventArgs e) { return true; }
        protected virtual bool Master_AfterSaveAction(object sender, EventArgs e) { return true; }
        protected virtual void BeforeSave(TDatabase db, ref bool ActionIsDone) { }
        protected virtual void AfterSave(TDatabase db, ref bool ActionIsDone) { }
        protected virtual bool Master_BeforeEditAction(object sender, EventArgs e) { return true; }
        protected virtual bool Master_BeforeDeleteAction(object sender, EventArgs e) { return true; }
        protected virtual bool Master_AfterDeleteAction(object sender, EventArgs e) { return true; }
        protected virtual void BeforeDelete(TDatabase db, ref bool ActionIsDone) { }
        protected virtual void AfterDelete(TDatabase db, ref bool ActionIsDone) { }
    }

    /// <summary>Query page: its controls (prefix + field of the named query) are handed to the list page
    /// that opened it (page parameter QueryKey), which then requeries.</summary>
    public partial class SingleQueryBase : PageBase
    {
        public Table CurQueryTable { get; set; }

        public override void DoCommand(string command, object sender, EventArgs e)
        {
            if (command != "OK" || CurQueryEntity == null) return;
            if (!QueryLogicValid()) return;
            foreach (TQueryField f in CurQueryEntity.Fields)
            {
                Control c = string.IsNullOrEmpty(f.CtrlName) ? ControlValues.FindByField(CurQueryTable ?? ContentRoot, f.Name) : ControlValues.Find(CurQueryTable ?? ContentRoot, f.CtrlName);
                if (c != null) f.Value = ControlValues.Get(c);
            }
            Session["gtQuery:" + PageParam.GetRTrimString("QueryKey")] = CurQueryEntity.Save();
            AddScript("gtQueryDone();");
        }

        protected virtual bool QueryLogicValid() { return true; }
    }

    /// <summary>Operation page: query criteria above, a grid of records below, and an OK button.</summary>
    public partial class OperationBase : PageBase
    {
        public override void InitPage()
        {
            base.InitPage();
            if (!IsPostBack) GridDataBind();
        }

        public override void DoCommand(string command, object sender, EventArgs e)
        {
            switch (command)
            {
                case "Query":
                    Master_OnQuery();
                    break;
                case "OK":
                    if (Master_OnBeforeOK(sender, e)) Master_OnOK();
                    break;
            }
        }

        protected virtual void Master_OnQuery() { GridDataBind(); }
        protected virtual void GridDataBind() { BindListSets(); }
        protected virtual bool Master_OnBeforeOK(object sender, EventArgs e) { return DataLogicValid(); }
        protected virtual bool Master_OnOK() { return true; }
        protected virtual bool DataLogicValid() { return true; }
        protected virtual void Grid_RowDataBound(object sender, GridViewRowEventArgs e) { }
    }

    public partial class HelpBase : PageBase { }

    /// <summary>Bill page: a card with a line grid (the gtAjaxGridView of its content, whose DataKeyNames are the
    /// keys of its line table). Saving the card writes the grid's rows after the header: a row marked deleted
    /// is deleted; any other row's posted and edited values (RowValues) update its line, or make it where
    /// there is none (a copied bill). A key that the header holds under the same name after the table prefix
    /// (XLXSBJDMX_BJDID: XLXSBJD_BJDID) takes the header's value, the others the row's.</summary>
    public partial class BDOBillBase : SingleCardBase
    {
        internal override void SaveLines(TDatabase db)
        {
            gtAjaxGridView grid = FindLineGrid(ContentRoot);
            if (grid == null || grid.DataKeyNames.Length == 0) return;
            string table = grid.DataKeyNames[0].Substring(0, grid.DataKeyNames[0].IndexOf('_'));
            foreach (GridViewRow row in grid.NewRows)
            {
                List<string> keys = new List<string>(), names = new List<string>();
                List<object> values = new List<object>();
                foreach (string k in grid.DataKeyNames)
                {
                    keys.Add(k + "=:p" + values.Count);
                    values.Add(CurEntity.FieldValue(CurEntity.EntityTable.DbTableName + k.Substring(table.Length)) ?? grid.GetValueByFieldName(k, row).Trim());
                }
                string where = " where " + string.Join(" and ", keys);
                if (row.Attributes["EditAction"] == "D")
                {
                    Exec(db, "delete from " + table + where, values);
                    continue;
                }
                List<string> sets = new List<string>();
                foreach (KeyValuePair<string, string> v in grid.RowValues(row))
                    if (v.Key.StartsWith(table + "_", StringComparison.OrdinalIgnoreCase) && Array.IndexOf(grid.DataKeyNames, v.Key) < 0)
                    {
                        names.Add(v.Key);
                        sets.Add(v.Key + "=:p" + values.Count);
                        values.Add(v.Value.Trim() == "" ? (object)DBNull.Value : v.Value.Trim());
                    }
                if (sets.Count == 0 || Exec(db, "update " + table + " set " + string.Join(",", sets) + where, values) > 0) continue;
                List<string> columns = new List<string>(grid.DataKeyNames), parameters = new List<string>();
                columns.AddRange(names);
                for (int i = 0; i < columns.Count; i++) parameters.Add(":p" + i);
                Exec(db, "insert into " + table + "(" + string.Join(",", columns) + ") values(" + string.Join(",", parameters) + ")", values);
            }
        }

        private static int Exec(TDatabase db, string sql, List<object> values)
        {
            SqlCommandBuilder cmd = new SqlCommandBuilder(db);
            cmd.Add(sql);
            for (int i = 0; i < values.Count; i++) cmd.ParamByName("p" + i).Value = values[i];
            return db.ExecSQL(cmd);
        }

        private static gtAjaxGridView FindLineGrid(Control container)
        {
            foreach (Control child in container.Controls)
            {
                gtAjaxGridView grid = child as gtAjaxGridView ?? FindLineGrid(child);
                if (grid != null) return grid;
            }
            return null;
        }
    }
}
