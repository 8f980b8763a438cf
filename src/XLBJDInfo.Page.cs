using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 线缆销售报价单: the card's start (module, master, entity, the quotation's lines) and the members
    /// its save check calls.
    /// </summary>
    public partial class XLBJDInfo : BDOBillBase
    {
        private XLBJDEntity entity = new XLBJDEntity();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)((System.Web.UI.Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = this.Master;
            CurEntity = entity;

            if (!IsPostBack)
            {
                TComboBox.SetComboBox("DBERP", cbxBJFLID, "select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID", true);
                TComboBox.SetComboBox("DBERP", cbxJGBID, "select distinct XLXSJGB_JGBID from XLXSJGB order by XLXSJGB_JGBID", true);
            }

            InitPage();

            if (!IsPostBack)
            {
                BindLines();
            }
        }

        /// <summary>The header, and the customer id it holds shown where the save reads it (txtKHID or cbxKHID).</summary>
        protected override void LoadRecord()
        {
            base.LoadRecord();
            if (this.txtKHID.Visible) this.txtKHID.Text = this.txtHidKHID.Value.Trim();
            else this.cbxKHID.SelectedValue = this.txtHidKHID.Value.Trim();
        }

        /// <summary>The quotation's lines (XLXSBJDMX) in display order.</summary>
        private void BindLines()
        {
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(dbERP);
            sql.Add("select * from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID order by XLXSBJDMX_XSSX,XLXSBJDMX_XH");
            sql.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
            this.grdXLBJDMX.DataSource = dbERP.OpenDataSet(sql).Tables[0];
            this.grdXLBJDMX.DataBind();
        }

        /// <summary>The grid's fixed columns before the first factor column (TZYZ_).</summary>
        private int sConColumnsCount
        {
            get
            {
                for (int i = 0; i < this.grdXLBJDMX.Columns.Count; i++)
                    if (this.grdXLBJDMX.Columns[i].DataField.StartsWith("TZYZ_")) return i;
                return this.grdXLBJDMX.Columns.Count;
            }
        }

        /// <summary>The grid's fixed columns after the last factor column (TZYZ_).</summary>
        private int sAddColumnsCount
        {
            get
            {
                for (int i = this.grdXLBJDMX.Columns.Count - 1; i >= 0; i--)
                    if (this.grdXLBJDMX.Columns[i].DataField.StartsWith("TZYZ_")) return this.grdXLBJDMX.Columns.Count - 1 - i;
                return 0;
            }
        }

        /// <summary>Price decimals: option BJU002, 5 when empty, held to 0..8.</summary>
        private int DecimalPlaces
        {
            get
            {
                int iXSWS = String.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
                if (iXSWS < 0) iXSWS = 0;
                else if (iXSWS > 8) iXSWS = 8;
                return iXSWS;
            }
        }

        /// <summary>Whether the lines are filtered: any of the line filters holds a value.</summary>
        private bool IsFilterState()
        {
            foreach (HiddenField filter in new HiddenField[] { txtXSSXFilter, txtXLXHIDFilter, txtXLGGIDFilter, txtXLBZIDFilter, txtDYDJIDFilter, txtXLYSIDFilter,
                txtBJCPFilter, txtCPMLFilter, txtZHCPMLFilter, txtJGBBJFilter, txtZDXJJCLFilter, txtBZFilter })
            {
                if (filter != null && !filter.Value.Trim().Equals("")) return true;
            }
            return false;
        }

        private bool dicValueContained(Dictionary<string, string> dic, string sValue)
        {
            return dic.ContainsValue(sValue);
        }

        /// <summary>
        /// Converts a factor value through the volume factor it depends on (XLXSTZYZ_TYZZYZID, read by
        /// XLBJDUtils.GetTYZZYZIDXX); the conversion rule is not in these files.
        /// </summary>
        private double GetTYZZ(string sTZZYZID, double dValue, Dictionary<string, double> dicTY)
        {
            throw new NotSupportedException("体积因子换算: the conversion rule is not in this program");
        }

        /// <summary>报价参数异常日志: records why a line of the quotation failed the save check.</summary>
        private void InsBJCSYCRZ(string sBJDID, double dXH, string sYCYY)
        {
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(dbERP);
            sql.Add("insert into XLXSBJCSYCRZ(XLXSBJCSYCRZ_BJDID,XLXSBJCSYCRZ_XH,XLXSBJCSYCRZ_YCYY,XLXSBJCSYCRZ_WHR,XLXSBJCSYCRZ_WHRID,XLXSBJCSYCRZ_WHSJ) values(:pBJDID,:pXH,:pYCYY,:pWHR,:pWHRID,:pWHSJ)");
            sql.ParamByName("pBJDID").Value = sBJDID;
            sql.ParamByName("pXH").Value = dXH;
            sql.ParamByName("pYCYY").Value = sYCYY;
            sql.ParamByName("pWHR").Value = CurSession.UserName;
            sql.ParamByName("pWHRID").Value = CurSession.UserId;
            sql.ParamByName("pWHSJ").Value = DateTime.Now;
            dbERP.ExecSQL(sql);
        }
    }
}
