// Stand-in for the framework's web controls (BraraRia.N_CONTROL): thin subclasses of the System.Web
// controls they extend, with the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraraRia.N_CONTROL
{
    public partial class gtTextBox : TextBox { }

    public partial class gtLabel : Label { }

    public partial class gtButton : Button { }

    /// <summary>A toolbar button of a page's own toolbar.</summary>
    public partial class gtToolButton : Button { }

    public partial class gtCheckBox : CheckBox
    {
        /// <summary>"Y" when checked, else "N".</summary>
        public string Value
        {
            get { return Checked ? "Y" : "N"; }
            set { Checked = value != null && value.Trim() == "Y"; }
        }
    }

    /// <summary>A number box: Value is the number typed (0 when blank), shown with DecimalPlaces.</summary>
    public partial class gtNumTextBox : TextBox
    {
        public int DecimalPlaces
        {
            get { object o = ViewState["DecimalPlaces"]; return o == null ? -1 : (int)o; }
            set { ViewState["DecimalPlaces"] = value; }
        }

        public double Value
        {
            get
            {
                double d;
                return double.TryParse(Text.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
            set { Text = DecimalPlaces >= 0 ? value.ToString("F" + DecimalPlaces, CultureInfo.InvariantCulture) : value.ToString(CultureInfo.InvariantCulture); }
        }
    }

    public partial class gtDateTime : TextBox
    {
        public string Value
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    public partial class gtDateTimeTextBox : gtDateTime { }

    public partial class gtComboBox : DropDownList
    {
        /// <summary>Empties the list; the value chosen is kept (read back, and chosen again once an item holds it).</summary>
        public void ClearItems()
        {
            string value = SelectedValue;
            Items.Clear();
            pending = value == "" ? null : value;
        }

        /// <summary>Setting a value that is not in the list selects nothing (the framework's combo does
        /// not throw as DropDownList does); the value is kept, and read back, until items holding it are added
        /// (stubs/Operation.cs); a combo read before it is filled shows the value as its one item
        /// (stubs/PriceTableFactorValues.cs).</summary>
        public override string SelectedValue
        {
            get { ApplyPending(); ShowPendingAlone(); return pending ?? base.SelectedValue; }
            set
            {
                ListItem item = Items.FindByValue(value ?? "");
                if (item == null && value != null) item = Items.FindByValue(value.Trim());
                ClearSelection();
                if (item != null) item.Selected = true;
                pending = item == null && value != null && value.Trim() != "" ? value.Trim() : null;
            }
        }
    }

    public partial class gtAjaxComboBox : gtComboBox { }

    /// <summary>A drop-down of check boxes: SelectedValue is the checked values, comma-joined.</summary>
    public partial class gtCheckedDropDownList : ListBox
    {
        public gtCheckedDropDownList() { SelectionMode = ListSelectionMode.Multiple; }

        public void ClearItems() { Items.Clear(); }

        public override string SelectedValue
        {
            get
            {
                List<string> values = new List<string>();
                foreach (ListItem item in Items) if (item.Selected) values.Add(item.Value);
                return string.Join(",", values);
            }
            set
            {
                List<string> values = new List<string>((value ?? "").Split(','));
                foreach (ListItem item in Items) item.Selected = values.Contains(item.Value);
            }
        }
    }

    /// <summary>File upload: a file posted with the form is saved under the application's temp folder
    /// and FilePath tells where (kept across postbacks until another file comes).</summary>
    public partial class gtAsyncFileUpload : FileUpload
    {
        public enum DFileSaveType { FileSave_Server, Model, NamePath, StrSaveCusPath, TEMP_DIR, TempDir, ftRelativePath }

        public DFileSaveType FileSaveType { get; set; }
        public string Filter { get; set; }

        public string FilePath
        {
            get { return (string)ViewState["FilePath"] ?? ""; }
            set { ViewState["FilePath"] = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!HasFile) return;
            string dir = Path.Combine(Page.Request.PhysicalApplicationPath, "work", "temp", "upload", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, Path.GetFileName(PostedFile.FileName));
            PostedFile.SaveAs(path);
            FilePath = path;
        }
    }

    public partial class gtHTMLEditor : TextBox { }

    public partial class gtPageControl : Panel { }

    public partial class gtPagePanel : Panel { }

    public partial class gtPager : WebControl
    {
        public int PageSize { get; set; }
        public int CurrentPageIndex { get; set; }
    }

    public enum TEditType
    {
        EditBox, CHECKBOX, CheckBox, DATERIME, DateTime, LABEL, NUM, Number, String, dit_DateTime, dit_Number, dit_ReadOnly, dit_String
    }

    public enum TDateTimeEditKinds { DK_DATETIME, DateTime, ymdhms, Date }

    /// <summary>Display settings of one grid column (the BoundField in Columns holds the data).</summary>
    public partial class gtGridView_Column
    {
        public string DataField { get; set; }
        public TEditType EditType { get; set; }
        public bool ShowHint { get; set; }
        public int NumberDecimalPlace { get; set; }
        public TDateTimeEditKinds DateTimeEditKins { get; set; }
    }

    public partial class RowDoubleClickEventArgs : EventArgs
    {
        public RowDoubleClickEventArgs(int rowIndex) { RowIndex = rowIndex; }
        public int RowIndex { get; private set; }
    }

    /// <summary>A grid whose rows can be selected, double-clicked and checked from the browser: the
    /// hidden fields &lt;id&gt;$sel, &lt;id&gt;$dbl and &lt;id&gt;$chk carry the row index, the double-clicked row and the
    /// checked rows (comma-separated) back with the form.</summary>
    public partial class gtGridView : GridView
    {
        private readonly List<gtGridView_Column> columnsEx = new List<gtGridView_Column>();

        public gtGridView()
        {
            AutoGenerateColumns = false;
        }

        public List<gtGridView_Column> ColumnsEx { get { return columnsEx; } }
        public string OnClientDblClick { get; set; }
        public bool ShowCheckBoxes { get; set; }
        public event EventHandler<RowDoubleClickEventArgs> RowDoubleClick;

        /// <summary>The checked rows' indexes, comma-separated ("" when none).</summary>
        public string CheckedRowIndexs
        {
            get { return (Page.Request.Form[UniqueID + "$chk"] ?? "").Trim(','); }
        }

        public DataControlField FindColumnByFieldName(string field)
        {
            foreach (DataControlField c in Columns)
            {
                BoundField b = c as BoundField;
                if (b != null && string.Equals(b.DataField, field, StringComparison.OrdinalIgnoreCase)) return c;
            }
            return null;
        }

        public gtGridView_Column FindColumnExByFieldName(string field)
        {
            foreach (gtGridView_Column c in columnsEx)
                if (string.Equals(c.DataField, field, StringComparison.OrdinalIgnoreCase)) return c;
            gtGridView_Column added = new gtGridView_Column { DataField = field };
            columnsEx.Add(added);
            return added;
        }

        public string GetValueByFieldName(string field, GridViewRow row)
        {
            object item = row.DataItem;
            if (item != null) return Convert.ToString(DataBinder.Eval(item, field));
            for (int i = 0; i < Columns.Count; i++)
            {
                BoundField b = Columns[i] as BoundField;
                if (b != null && string.Equals(b.DataField, field, StringComparison.OrdinalIgnoreCase))
                    return System.Web.HttpUtility.HtmlDecode(row.Cells[i].Text).Replace("\u00a0", " ").Trim();
            }
            return "";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack) return;
            string sel = Page.Request.Form[UniqueID + "$sel"];
            int index;
            if (!string.IsNullOrEmpty(sel) && int.TryParse(sel, out index) && index < Rows.Count) SelectedIndex = index;
        }

        protected override void OnRowCreated(GridViewRowEventArgs e)
        {
            base.OnRowCreated(e);
            if (e.Row.RowType != DataControlRowType.DataRow) return;
            int index = e.Row.RowIndex;
            e.Row.Attributes["data-row"] = index.ToString();
            e.Row.Attributes["onclick"] = "gtSelectRow('" + UniqueID + "'," + index + ")";
            // a double click opens the row's card, unless the page handles it (RowDoubleClick) or sets its own
            if (!string.IsNullOrEmpty(OnClientDblClick)) e.Row.Attributes["ondblclick"] = OnClientDblClick;
            else if (RowDoubleClick != null) e.Row.Attributes["ondblclick"] = Page.ClientScript.GetPostBackEventReference(this, "dbl$" + index);
            else e.Row.Attributes["ondblclick"] = "gtSelectRow('" + UniqueID + "'," + index + ");OpenCardForm('EDIT');";
        }

        protected override void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument != null && eventArgument.StartsWith("dbl$"))
            {
                int index = int.Parse(eventArgument.Substring(4));
                if (index < Rows.Count) SelectedIndex = index;
                if (RowDoubleClick != null) RowDoubleClick(this, new RowDoubleClickEventArgs(index));
                return;
            }
            base.RaisePostBackEvent(eventArgument);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "$sel\" value=\"" + (SelectedIndex >= 0 ? SelectedIndex.ToString() : "") + "\" />");
            // a box per row where the list asks for them: the ticked rows' indexes come back in $chk, comma-joined
            if (ShowCheckBoxes)
                foreach (GridViewRow row in Rows)
                    row.Cells.Add(new TableCell { Text = "<input type=\"checkbox\" name=\"" + UniqueID + "$chk\" value=\"" + row.RowIndex + "\" onclick=\"event.stopPropagation()\" />" });
            base.Render(writer);
        }
    }

    public partial class gtAjaxGridView : gtGridView
    {
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}
