/*
 * Query page that filters daily quote workflow handling. It requires a workflow to be chosen
 * before querying. On the first request it fills the applicant combo, the workflow combo and the
 * multi-select of quote categories. The selected criteria are collected into queryentity, which
 * SingleQueryBase uses via CurQueryEntity.
 */
using System;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class CX_RBJLCCZQuery : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel lblSW;
        protected gtComboBox cbxWFID;
        protected gtLabel GtLabel11;
        protected gtComboBox cbxSQR;
        protected gtLabel GtLabel13;
        protected gtCheckedDropDownList cbxBJFLID;
        protected gtLabel GtLabel1;
        protected gtDateTimeTextBox datBJRQS;
        protected gtLabel GtLabel2;
        protected gtDateTimeTextBox datBJRQZ;

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery) this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860070;
            this.UMName = "日报价流程处置查询";
            this.CurMaster = this.Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;

            if (!IsPostBack)
            {
                InitControl();
            }

            InitPage();
        }

        /// <summary>
        /// The workflow is mandatory; the base checks run only after it is set.
        /// </summary>
        protected override Boolean QueryLogicValid()
        {
            if (cbxWFID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择工作流！");
                return false;
            }

            return base.QueryLogicValid();
        }
        /// <summary>
        /// 初始化自控制
        /// </summary>
        private void InitControl()
        {
            TRYXX.SetComboBox_GH(cbxSQR, "", true, true);

            cbxWFID.Items.Clear();
            TWorkflow wf = new TWorkflow(tSession, Cache);
            System.Collections.ArrayList arrList = new System.Collections.ArrayList();
            System.Collections.ArrayList arrListWfName = new System.Collections.ArrayList();
            // Fills two parallel lists by reference, IDs and display names. The loop pairs them by
            // index, so the name list must be at least as long as the ID list.
            wf.GetWFListALL("XLXSBJ_BJD", ref arrList, ref arrListWfName);
            for(int k=0;k<arrList.Count;k++)
            {
                cbxWFID.Items.Add(new System.Web.UI.WebControls.ListItem(arrListWfName[k].ToString().Trim(), arrList[k].ToString().Trim()));
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(dberp);
            sql.Clear();
            // Categories whose TYBZ is 'Y' stay selectable but get a "(停用)" suffix. The name is
            // right-trimmed first so the suffix follows it directly. Items are ordered by display
            // order, then ID.
            sql.Add("select XLXSBJFL_BJFLID,case isnull(XLXSBJFL_TYBZ,' ') when 'Y' then rtrim(XLXSBJFL_BJFLMC)||'(停用)' else XLXSBJFL_BJFLMC end as Name from XLXSBJFL where 1 = 1  ");
            sql.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ");
            System.Data.DataSet ds = dberp.OpenDataSet(sql);
            cbxBJFLID.ClearItems();
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Columns are read by position: 0 is the category ID, and 1 is the aliased
                    // display name.
                    string bjflid = ds.Tables[0].Rows[i][0].ToString().Trim();
                    string bjflmc = ds.Tables[0].Rows[i][1].ToString().Trim();

                    cbxBJFLID.Items.Add(new System.Web.UI.WebControls.ListItem(bjflmc, bjflid));
                }
            }
        }

        private CX_RBJLCCZ_M queryentity = new CX_RBJLCCZ_M();
    }
}
