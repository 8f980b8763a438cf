/*
 * Lists product-material usage summaries from XLXSCPWLML in a grid whose rows open CPWLMLInfo.aspx
 * with the row's ID. Deleting a summary first removes its detail rows in XLXSCPWLMX, then lets the
 * base class delete the summary, and afterwards re-binds the grid with GetQuerySql. Paging uses
 * the same query, and the query button is disabled.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace BraraRia.Entities
{
    public class CPWLMLList : SingleGridBase
    {
        private ProductMaterialUsage entity = new ProductMaterialUsage();
        protected gtGridView grdGrid;
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860045;
            UMName = "产品物料材料用量汇总";
            CurMaster = Master;
            PageWidth = 900;
            PageHeight = 600;
            ModuleGV = grdGrid;

            CurEntity = entity;

            sURLTarget = "CPWLMLInfo.aspx";
            Master.EnableQueryBtn = false;

            // The summary ID is the grid's data key; row binding and delete read it from DataKeys.
            DataKeyNames = new string[] { "XLXSCPWLML_CPWLMLID" };

            InitPage();

            if (!IsPostBack)
            {
                entity.GridDataBind(grdGrid, tSession);
            }
        }

        public N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (N_MODEL.Page.MasterSingleGrid)((System.Web.UI.Page)this).Master; }
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The ID is put into LinkPageParam before the base handler runs, so the link built
                // for this row carries it.
                LinkPageParam.AddString("XLXSCPWLML_CPWLMLID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSCPWLML_CPWLMLID"].ToString().Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySql();
            grdGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }


        #region "删除"
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Detail rows are deleted through a database fetched here rather than through db, and
            // before the base delete. A row must be selected, because SelectedIndex indexes
            // DataKeys.
            TDatabase erpDb = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(erpDb);
            sql.Clear();
            sql.Add("delete from XLXSCPWLMX where XLXSCPWLMX_CPWLMLID = :pCPWLMLID");
            sql.ParamByName("pCPWLMLID").Value = grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCPWLML_CPWLMLID"].ToString().Trim();
            erpDb.ExecSQL(sql);

            // Key the base delete uses to find the summary row.
            entity.Param.Add("XLXSCPWLML_CPWLMLID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCPWLML_CPWLMLID"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {

            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            else
            {
                //删除成功，刷新Query结果显示区
                entity.EntityTable.QuerySelSql = GetQuerySql();
                entity.GridDataBind(grdGrid, tSession);
                // Clears the selection so that no index points at the removed row.
                grdGrid.SelectedIndex = -1;

                return true;
            }
        }
        #endregion


        private String GetQuerySql()
        {
            String sqlStr;

            sqlStr = " select XLXSCPWLML_CPWLMLID,XLXSCPWLML_CPWLMLMC,XLXSCPWLML_BZ,XLXSCPWLML_WHR,XLXSCPWLML_WHRID,XLXSCPWLML_WHSJ from XLXSCPWLML ";

            return sqlStr;
        }
    }
}
