/*
 * Query page for price tables with MXBH 'JZJ' and TJYS '4'. Page_Load registers the master, query
 * table and query entity with the base class on every request, and fills the combos only on the
 * first request. Picking a price table reloads the product-category combo from that table's factor
 * rows. QueryLogicValid runs its checks before deferring to the base validation. The two
 * measurement-extension controls are kept mutually exclusive by their change handlers.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    /// <summary>
    /// 查询--按电压芯线结构主芯截面范围调表价
    /// </summary>
    public class TZYZJJ4Query : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxJGBID;
        protected gtLabel GtLabel14;
        protected gtComboBox cbxCPMLID;
        protected gtLabel GtLabel1;
        protected gtTextBox txtXLXHID;
        protected TableCell TableCell3;
        protected gtCheckBox chkXLXHIDJQPP;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxDYDJID;
        protected gtCheckBox chkYCLQDCXWSZ;
        protected gtLabel GtLabel16;
        protected gtTextBox txtCLYLZDDH;
        protected gtLabel GtLabel3;
        protected gtTextBox txtXLJGID;
        protected gtLabel GtLabel5;
        protected gtNumTextBox txtZXJMSDY;
        protected gtLabel GtLabel6;
        protected gtNumTextBox txtZXJMSXY;
        protected gtLabel GtLabel7;
        protected gtNumTextBox txtZXJMZDY;
        protected gtLabel GtLabel8;
        protected gtNumTextBox txtZXJMZXY;

        private VoltageSectionPriceEntity queryentity = new VoltageSectionPriceEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860047;
            UMName = "按型号电压芯线结构主芯截面范围调表价";

            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;

            // InitControl runs only on the first request so that later postbacks keep the user's
            // selections; InitPage runs on every request.
            if (!IsPostBack)
            {
                InitControl();
            }

            InitPage();
        }

        //逻辑检查
        protected override bool QueryLogicValid()
        {
            //调表价不能为空
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }

            //多型号查询时，型号精确匹配必须勾选
            string sXLXHID = txtXLXHID.Text.Trim();
            // Empty entries are dropped, so "A,B" counts as two models but "A," counts as one.
            string[] sAttr = sXLXHID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (sAttr.Length >= 2)
            {
                if (!chkXLXHIDJQPP.Checked)
                {
                    ShowMessage("多型号查询时，型号精确匹配必须勾选！");
                    return false;
                }
            }

            //主芯截面不允许小于0
            if (txtZXJMSDY.Value < 0 || txtZXJMSXY.Value < 0 || txtZXJMZDY.Value < 0 || txtZXJMZXY.Value < 0)
            {
                ShowMessage("主芯截面查询不允许小于0！");
                return false;
            }

            //基础信息检查成功才做表价单查询
            return base.QueryLogicValid();
        }

        //初始化控件属性
        private void InitControl()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sSQL = new SqlCommandBuilder(dberp);
            // Lists the price tables; InitControl labels each one as "id|start至end", adding
            // "|name" when a name exists.
            sSQL.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='4' order by XLXSJGB_JGBID");

            DataSet ds = dberp.OpenDataSet(sSQL);
            cbxJGBID.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sJGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string sYXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string sYXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string sJGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // A missing validity start or end shows as "--" instead of a converted date.
                if (sYXQS.Equals("")) sYXQS = "--";
                else sYXQS = CMISproConvert.ConvertDate(sYXQS);
                if (sYXQZ.Equals("")) sYXQZ = "--";
                else sYXQZ = CMISproConvert.ConvertDate(sYXQZ);

                if (sJGBMC.Equals(""))
                    cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ, sJGBID));
                else
                    cbxJGBID.Items.Add(new ListItem(sJGBID + "|" + sYXQS + "至" + sYXQZ + "|" + sJGBMC, sJGBID));
            }
            // Called directly because filling the combo does not raise the change event, so the
            // category list must be loaded for the initially selected table.
            this.cbxJGBID_SelectedIndexChanged(null, null);

            TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
        }

        //选择调价表后，动态调整产品明细分类的内容
        protected void cbxJGBID_SelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sSQL = new SqlCommandBuilder(dberp);

            sSQL.Clear();
            sSQL.Add("SELECT DISTINCT  XLXSCPML_CPMLID,XLXSCPML_CPMLMC");
            sSQL.Add(" FROM XLXSJGBYZZ4 ");

            // A category is resolved first by model plus voltage (a null voltage compares as ' ')
            // and otherwise by the model's row with blank voltage ' '. Factor rows that resolve to
            // no category are filtered out by the WHERE clause.
            sSQL.Add(" LEFT JOIN XLXSBJTJXHML AA ON AA.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ4_XLXHID AND AA.XLXSBJTJXHML_DYDJID = isnull( XLXSJGBYZZ4_DYDJID, ' ' )");
            sSQL.Add(" LEFT JOIN XLXSBJTJXHML BB ON BB.XLXSBJTJXHML_XLXHID = XLXSJGBYZZ4_XLXHID AND BB.XLXSBJTJXHML_DYDJID = ' '");
            sSQL.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end");


            sSQL.Add(" where XLXSJGBYZZ4_JGBID=:pJGBID and ISNULL(XLXSCPML_CPMLID, ' ') <>' '");
            sSQL.Add(" ORDER BY XLXSCPML_CPMLID");
            sSQL.ParamByName("pJGBID").Value = cbxJGBID.SelectedValue.Trim();

            DataSet ds = dberp.OpenDataSet(sSQL);
            cbxCPMLID.ClearItems();
            // The list always starts with an empty item and a "空" item before the categories found
            // for the selected table.
            cbxCPMLID.Items.Add(new ListItem("", ""));
            cbxCPMLID.Items.Add(new ListItem("空", "空"));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sCPMLID = ds.Tables[0].Rows[i]["XLXSCPML_CPMLID"].ToString().Trim();
                string sCPMLMC = ds.Tables[0].Rows[i]["XLXSCPML_CPMLMC"].ToString().Trim();
                // Rows with a blank category id are skipped.
                if (!sCPMLID.Equals(""))
                    cbxCPMLID.Items.Add(new ListItem(sCPMLMC, sCPMLID));
            }
        }

        //输入测量延伸多段，清空测量延伸外三者
        protected void txtCLYLZDDH_OnTextChanged(object Sender, EventArgs e)
        {
            // Entering a measurement-extension value clears and disables the checkbox; clearing
            // the value enables it again. Together with the handler below, the text box and the
            // checkbox are never both set.
            if (!string.IsNullOrEmpty(txtCLYLZDDH.Text.Trim()))
            {
                chkYCLQDCXWSZ.Checked = false;
                chkYCLQDCXWSZ.Enabled = false;
            }
            else
            {
                chkYCLQDCXWSZ.Enabled = true;
            }
        }

        //测量延长取得长线外三者
        protected void chkYCLQDCXWSZ_OnCheckedChanged(object Sender, EventArgs e)
        {
            // Checking the box empties the text box; unchecking it leaves the text box unchanged.
            if (chkYCLQDCXWSZ.Checked) txtCLYLZDDH.Text = "";
        }

        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)(Page.Master);
            }
        }
    }
}
