using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

namespace BraraRia.Entities
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ1", Umid = 100860017, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class WireDiameterFeeEntity : N_MODEL.Page.EntityManager
    {
    }
    public class WireDiameterFeeView : SingleGridBase
    {
        private WireDiameterFeeEntity entity = new WireDiameterFeeEntity();
        public N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (N_MODEL.Page.MasterSingleGrid)((System.Web.UI.Page)this).Master; }
        }
        protected gtGridView ContentGrid;
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860017;
            UMName = "查看线径费用";
            CurMaster = Master;

            ModuleGV = ContentGrid;
            CurEntity = entity;
            PageHeight = 500;
            PageWidth = 650;

            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableQueryBtn = false;

            InitPage();

            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }

            ContentGrid.OnClientDblClick = "return false;";
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            entity.EntityTable.QuerySelSql = "select 1 from XLXSJGBYZZ1 where 1<>1";
            base.Master_OnStandardQuery(sender, e);

            DataSet ds = GetExcelData();
            if (ds != null)
            {
                entity.GridDataBind(this.ContentGrid, tSession);
                entity.GridDataBind(this.ContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);

                ContentGrid.DataSource = ds;
            }
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = "select 1 from XLXSJGBYZZ1 where 1<>1";
            base.moduleGV_PageIndexChanging(sender, e);

            DataSet ds = GetExcelData();

            ContentGrid.SelectedIndex = -1;

            if (ds != null)
            {
                entity.GridDataBind(this.ContentGrid, tSession);
                entity.GridDataBind(this.ContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);

                ContentGrid.DataSource = ds;
            }
        }

        private DataSet GetExcelData()
        {
            string filePath = Path.Combine(HttpContext.Current.Server.MapPath(@"~/work/temp/外径盘具金额/"), "外径盘具金额.xlsx");

            if (!File.Exists(filePath))
            {
                ShowMessage("外径盘具金额Excel文件不存在，请先通过“按线径规则计算导入”功能导入！");
                return null;
            }

            string sErrMsg = "";
            DataSet ds = TExcelData.ReadExcel_NPOI(filePath, 0, true, ref sErrMsg);
            if (ds == null || ds.Tables.Count < 1 || !sErrMsg.Trim().Equals(""))
            {
                ShowMessage("读取外径盘具金额Excel失败：" + sErrMsg);
                return null;
            }

            return ds;
        }
    }
}
