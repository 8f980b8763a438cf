// Part of the framework stand-in (BraraRia.N_CONTROL): finds a page's controls by id and reads or sets
// their values, for the entity binding (ColumnMap.CtrlName) and the query pages (prefix + field name).
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraraRia.N_CONTROL
{
    public static partial class ControlValues
    {
        private static readonly string[] QueryPrefixes = { "txt", "cbx", "chk", "drp", "dat", "num", "acbx", "hid" };

        public static Control Find(Control container, string id)
        {
            if (container == null || string.IsNullOrEmpty(id)) return null;
            if (container.ID == id) return container;
            foreach (Control child in container.Controls)
            {
                Control found = Find(child, id);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>The control for a query field: its id is a known prefix followed by the field name.</summary>
        public static Control FindByField(Control container, string field)
        {
            foreach (string prefix in QueryPrefixes)
            {
                Control c = Find(container, prefix + field);
                if (c != null) return c;
            }
            return null;
        }

        public static string Get(Control c)
        {
            if (c is gtCheckBox) return ((gtCheckBox)c).Value;
            if (c is CheckBox) return ((CheckBox)c).Checked ? "Y" : "N";
            if (c is ListControl) return ((ListControl)c).SelectedValue;
            if (c is ITextControl) return ((ITextControl)c).Text;
            if (c is HiddenField) return ((HiddenField)c).Value;
            return "";
        }

        public static void Set(Control c, string value)
        {
            if (c is gtCheckBox) ((gtCheckBox)c).Value = value;
            else if (c is CheckBox) ((CheckBox)c).Checked = value == "Y";
            else if (c is gtComboBox || c is gtCheckedDropDownList) ((ListControl)c).SelectedValue = value;
            else if (c is ListControl)
            {
                ListItem item = ((ListControl)c).Items.FindByValue(value);
                ((ListControl)c).ClearSelection();
                if (item != null) item.Selected = true;
            }
            else if (c is gtNumTextBox)
            {
                gtNumTextBox n = (gtNumTextBox)c;
                if (value.Trim() == "") n.Text = "";
                else n.Value = N_MISPRO.Utility.CMISproConvert.StrToFloat(value);
            }
            else if (c is ITextControl) ((ITextControl)c).Text = value;
            else if (c is HiddenField) ((HiddenField)c).Value = value;
        }
    }
}
