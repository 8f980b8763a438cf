/*
 * Lists every row of XLXSBJYFJZQJ in a grid on a SingleGridBase page, and opens
 * QuoteFreightWeightBandInfo.aspx for detail and new records. The YFJSFS page parameter goes into
 * each row link and the new-form parameters, and it picks which formula column is visible. Each
 * query, page change and post-delete reload first runs InitGridView and then GetSQL, and binds the
 * grid last. A delete is refused while XLXSBJDQYFB still holds rows that point at the selected
 * key.
 */
using System;
using System.Text;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities {
    public class CableSalesFreightList : SingleGridBase {
        protected gtGridView grdContentGrid;

        public MasterSingleGrid Master {
            get { return (MasterSingleGrid)base.Master; }
        }
        /// <summary>
        /// Shared with the base class through CurEntity, so its QuerySelSql must be set before any
        /// bind.
        /// </summary>
        private QuoteFreightWeightBand entity = new QuoteFreightWeightBand();

        protected void Page_Load(object sender, EventArgs e) {
            // These settings run on every request, postbacks included, before InitPage.
            this.UMID = 100860071;
            this.UMName = "线缆销售报价单运费";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            sURLTarget = "QuoteFreightWeightBandInfo.aspx";

            PageHeight = 400;
            PageWidth = 500;

            Master.EnableQueryBtn = false;

            // The single key column that BeforeDelete, Master_BeforeDeleteAction and
            // moduleGV_RowDataBound read from the grid's data keys.
            DataKeyNames = new string[]{"XLXSBJYFJZQJ_YFJZQH"};

            InitPage();
            if(!Page.IsPostBack) {
                if(GetOption("BJU025").Equals("2")) {
                    // Columns are picked by position, so reordering the grid's columns would
                    // relabel the wrong ones.
                    grdContentGrid.Columns[2].HeaderText = ">(吨)";
                    grdContentGrid.Columns[3].HeaderText = "<=(吨)";
                }

                // This block runs after the BJU025 check, so when both conditions match its
                // headers are the ones left.
                if(PageParam.GetRTrimString("YFJSFS").Equals("6")) {
                    grdContentGrid.Columns[2].HeaderText = ">(元)";
                    grdContentGrid.Columns[3].HeaderText = "<=(元)";
                }
                
                // The handler is called directly with null arguments to fill the grid on first
                // load.
                Master_OnStandardQuery(null,null);
            }

            // Runs on every request, so the new form always receives the current YFJSFS.
            TPageParams tPageParams = new TPageParams();
            tPageParams.AddString("YFJSFS",PageParam.GetRTrimString("YFJSFS"));
            SetNewFormParam(tPageParams);
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e) {
            InitGridView();
            // Set before the base query so the base uses this SQL.
            entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        protected override void BeforeDelete(TDatabase db,ref bool ActionIsDone) {
            // The trimmed key goes into entity.Param before the base delete runs.
            entity.Param.Add("XLXSBJYFJZQJ_YFJZQH",grdContentGrid.SelectedDataKey["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim());
            base.BeforeDelete(db,ref ActionIsDone);
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e) {
            bool flag = base.Master_BeforeDeleteAction(sender, e);
            // Single quotes are doubled before the key is embedded in the literal, so a key such
            // as A'B becomes A''B.
            if(CMISproDataBase.ExistsRecord("DBERP",string.Format("select 1 from XLXSBJDQYFB where XLXSBJDQYFB_YFJZQH='{0}'",grdContentGrid.SelectedDataKey["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim().Replace("'", "''")))) {
                ShowMessage("计重区间已维护运费，不允许删除！");
                return false;
            }
            // The base check's result counts only when no dependent rows exist.
            return flag;
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e) {
            if (! base.Master_AfterDeleteAction(sender, e)) return false;

            InitGridView();
            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(grdContentGrid, tSession);
            // Clears the selection so that no row stays selected once the deleted row is gone.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        protected override void moduleGV_RowDataBound(object sender,System.Web.UI.WebControls.GridViewRowEventArgs e) {
            if(e.Row.RowType==System.Web.UI.WebControls.DataControlRowType.DataRow) {
                // Added for each data row before the base call, so that call sees this row's key
                // and YFJSFS.
                LinkPageParam.AddString("XLXSBJYFJZQJ_YFJZQH",grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim());
                LinkPageParam.AddString("YFJSFS",PageParam.GetRTrimString("YFJSFS"));
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender,System.Web.UI.WebControls.GridViewPageEventArgs e) {
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSQL();
            // The SQL and the selection are reset before the base class changes the page.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        private string GetSQL() {
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendLine("select XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX,");
            strSQL.AppendLine("       XLXSBJYFJZQJ_YFJSGS,XLXSBJYFJZQJ_YFJSGS3,XLXSBJYFJZQJ_WHR,XLXSBJYFJZQJ_WHRID,XLXSBJYFJZQJ_WHSJ ");
            strSQL.AppendLine("from XLXSBJYFJZQJ ");
            // An always-true condition, so no rows are filtered out.
            strSQL.AppendLine("where 1=1 ");
            strSQL.AppendLine("order by XLXSBJYFJZQJ_YFJZQH");

            return strSQL.ToString();
        }

        private void InitGridView() {
            // YFJSFS "1" shows only YFJSGS, "3" shows only YFJSGS3, and "6" hides both; any other
            // value leaves visibility as it was.
            if(PageParam.GetRTrimString("YFJSFS").Equals("1")) {
                grdContentGrid.FindColumnByFieldName("XLXSBJYFJZQJ_YFJSGS").Visible = true;
                grdContentGrid.FindColumnByFieldName("XLXSBJYFJZQJ_YFJSGS3").Visible = false;
            }
            else if(PageParam.GetRTrimString("YFJSFS").Equals("3")) {
                grdContentGrid.FindColumnByFieldName("XLXSBJYFJZQJ_YFJSGS").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJYFJZQJ_YFJSGS3").Visible = true;
            }
            else if(PageParam.GetRTrimString("YFJSFS").Equals("6")) {
                grdContentGrid.FindColumnByFieldName("XLXSBJYFJZQJ_YFJSGS").Visible = false;
                grdContentGrid.FindColumnByFieldName("XLXSBJYFJZQJ_YFJSGS3").Visible = false;
            }
        }
    }
}
