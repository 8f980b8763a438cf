/*
 * Shows cable-model additional attribute rows from table XLXSBJCPYS in a grid, filtered by the
 * query entity's XLXHID, DYDJ and XLXHFJSX fields. Page_Load hands the entity, query entity and
 * grid to the SingleGridBase framework. The initial load, paging, the refresh after a delete and
 * the refresh button all rebuild the select text with GetSql before binding. Rows are keyed by
 * three columns, which BeforeDelete also uses as its delete condition. The import button opens a
 * dialog and passes it the refresh button's client ID, so the dialog can reload this list when it
 * finishes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Text;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace BraraRia.Entities
{
    public partial class CableModelAttributeList : SingleGridBase
    {
        /// <summary>
        /// Shared by GetSql, BeforeDelete and binding: it carries the select text, the delete text
        /// and the named parameters that both statements use.
        /// </summary>
        private XLXHCPTXWH entity = new XLXHCPTXWH();
        private XLXHCPTXWH_M qryEntity = new XLXHCPTXWH_M();
        public static Dictionary<string, string> dict = new Dictionary<string, string>();
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860166;
            UMName = "线缆型号附加属性维护";

            this.CurMaster = this.Master as MasterBase;
            this.ModuleGV = this.ContentGrid;
            // The base class gets these same instances, so its handlers work on the objects that
            // GetSql fills.
            this.CurEntity = (EntityManager)entity;
            this.CurQueryEntity = (TBaseNamedQuery)qryEntity;
            sURLTarget = "XLXHCPTXWHInfo.aspx";
            sQueryURLTarget = "XLXHCPTXWHQuery.aspx";
            PageHeight = 600;
            PageWidth = 600;
            this.CanDeleteCheckedRows = true;//支持删除多条记录
            // These three names must match the columns selected in GetSql and the keys read in
            // BeforeDelete, because SelectedDataKey looks them up by name.
            this.DataKeyNames = new string[] { "XLXSBJCPYS_XLJBXHID","XLXSBJCPYS_DYDJID", "XLXSBJCPYS_XXJGID" };
            //通过设置按钮状态，可以影响框架功能（是否显示按钮）
            Master.EnableNewBtn = false;//是否允许使用【新建】功能
            Master.EnableCopyBtn = false;//是否允许使用【复制】功能
            Master.EnableViewBtn = false;//是否允许使用【查看】功能
            Master.EnableEditBtn = false;//是否允许使用【编辑】功能
            Master.EnableAttachBtn = false;//是否允许使用【附件】功能

            InitPage();
            // Data is loaded only on the first request; postbacks reload through the event
            // handlers below.
            if (!IsPostBack)
            {
                //初始化数据
                Master_OnStandardQuery(null, null);
            }
        }

        //[MASTER按钮]查询
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            //查询条件重置
            InitEntityByCondition();
            // Set before the base query runs so that the base uses the filtered text.
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
        }

        //分页功能
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //查询条件重置
            InitEntityByCondition();
            // Set before the base paging step so that the new page comes from the same filters as
            // the current one.
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            // Clears the selection so that a row from the previous page is not the target of a
            // later delete.
            ContentGrid.SelectedIndex = -1;
        }

        //删除后刷新列表
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete reports failure, the grid is left as it is and false is passed
            // on.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(ContentGrid, tSession);
            ContentGrid.SelectedIndex = -1;

            return true;
        }

        //GridView绑定行
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.moduleGV_RowDataBound(sender, e);
        }

        //============================
        // 删除记录前，设置删除语句及参数
        //============================
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The row is matched on all three key columns, and the values come from the currently
            // selected row's data key. A row must therefore be selected, or SelectedDataKey has
            // nothing to read.
            entity.EntityTable.DeleteSql = " delete from XLXSBJCPYS where XLXSBJCPYS_XLJBXHID=:XLXSBJCPYS_XLJBXHID and XLXSBJCPYS_DYDJID =:XLXSBJCPYS_DYDJID and XLXSBJCPYS_XXJGID =:XLXSBJCPYS_XXJGID ";
            entity.Param.Add("XLXSBJCPYS_XLJBXHID", ContentGrid.SelectedDataKey["XLXSBJCPYS_XLJBXHID"].ToString().Trim());
            entity.Param.Add("XLXSBJCPYS_DYDJID", ContentGrid.SelectedDataKey["XLXSBJCPYS_DYDJID"].ToString().Trim());
            entity.Param.Add("XLXSBJCPYS_XXJGID", ContentGrid.SelectedDataKey["XLXSBJCPYS_XXJGID"].ToString().Trim());
            // Called after the SQL and parameters are set so that the base step runs this
            // statement.
            base.BeforeDelete(db, ref ActionIsDone);
        }

        //查询
        private string GetSql()
        {
            // "where 1=1" lets each optional filter be appended with "and". A filter is added only
            // when its trimmed value is non-empty, so with no conditions every row is returned.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine(" select XLXSBJCPYS_DYDJID, XLXSBJCPYS_XLJBXHID,XLXSBJCPYS_XXJGID ");
            strSql.AppendLine(" from XLXSBJCPYS ");
            strSql.AppendLine(" where 1=1 ");
            //线路型号
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {
                strSql.AppendLine(" and XLXSBJCPYS_XLJBXHID = :pXLXHID ");
                entity.Param.Add("pXLXHID", this.CurQueryEntity.FieldByName("XLXHID").Value.Trim());
            }
            //电压等级
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
            {
                strSql.AppendLine(" and XLXSBJCPYS_DYDJID = :XLXSBJCPYS_DYDJID ");
                entity.Param.Add("XLXSBJCPYS_DYDJID", this.CurQueryEntity.FieldByName("DYDJ").Value.Trim());
            }
            //线芯结构
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHFJSX").Value.Trim()))
            {
                // Core structure is a substring match. For example, input "3" becomes "%3%" and
                // matches any ID that contains 3.
                strSql.AppendLine(" and XLXSBJCPYS_XXJGID like :XLXSBJCPYS_XXJGID ");
                entity.Param.Add("XLXSBJCPYS_XXJGID", "%" + this.CurQueryEntity.FieldByName("XLXHFJSX").Value.Trim() + "%");
            }
            // Sorted by the same three columns that form the row key.
            strSql.AppendLine(" order by XLXSBJCPYS_XLJBXHID,XLXSBJCPYS_DYDJID,XLXSBJCPYS_XXJGID ");
            return strSql.ToString();
        }


        //导入
        protected void btnDR_Click(object sender, EventArgs e)
        {
            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "DRXLXHCPTXWH.aspx";
            pageParams.Title = "导入Excel文件";
            // The dialog receives this client ID so it can click the refresh button after an
            // import.
            pageParams.AddString("btnRefreshCID", btnRefresh.ClientID);
            OpenDialog(pageParams);
        }

        //刷新本页
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reuses the paging handler, which rebuilds the filtered query and clears the
            // selection; the base paging step receives null arguments.
            this.moduleGV_PageIndexChanging(null, null);
        }
    }
}
