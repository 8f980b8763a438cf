/*
 * Imports material IDs into the quotation material table XLXSBJCLWL from material-usage results,
 * in a dialog with its standard toolbar buttons turned off. On the first request InitControl fills
 * the factory box and both category lists. btnQD_Click checks that a factory, a product category
 * and a material category are chosen, then runs one insert-select and closes the window. Materials
 * already present in XLXSBJCLWL are skipped, so repeating the import adds only new ones.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace BraraRia.Entities
{
    public class CLWL_DRInfo : SingleCardBase
    {
        private CableMaterialImport entity = new CableMaterialImport();
        protected Table MainTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel MaterialNameLabel;
        protected gtComboBox FactoryComboBox;
        protected gtLabel GtLabel1;
        protected gtCheckedDropDownList ProductCategoryList;
        protected gtLabel GtLabel2;
        protected gtCheckedDropDownList MaterialCategoryList;
        public N_MODEL.Page.MasterSingleCard Master
        {
            get { return (N_MODEL.Page.MasterSingleCard)((System.Web.UI.Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860013;
            UMName = "线缆销售报价材料物料";
            CurMaster = this.Master;
            CurEntity = entity;

            PageHeight = 400;
            PageWidth = 500;

            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            InitPage();

            if (!IsPostBack)
            {
                InitControl();
            }
        }
        private void InitControl()
        {
            // Factories flagged Y in GC_TYBZ are left out; a null flag is read as a space, so
            // those factories are kept.
            TComboBox.SetComboBox("DBERP", this.FactoryComboBox, "select GC_GCID,GC_GCMC from GC where 1=1 and ISNULL(GC_TYBZ,' ')<>'Y' order by GC_GCID ", false);
            ProductCategoryList.ClearItems();
            MaterialCategoryList.ClearItems();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);
            sql.Clear();
            // Both lists get the same active categories from PL, with the name as text and the ID
            // as value; one filters the product material and the other the material it uses.
            sql.Add("select PL_PIID,PL_MC from PL where 1=1 and ISNULL(PL_TYBZ,' ')<>'Y' ");
            sql.Add(" order by PL_PIID ");
            DataSet ds = db.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ProductCategoryList.Items.Add(new ListItem(ds.Tables[0].Rows[i]["PL_MC"].ToString().Trim(), ds.Tables[0].Rows[i]["PL_PIID"].ToString().Trim()));
                MaterialCategoryList.Items.Add(new ListItem(ds.Tables[0].Rows[i]["PL_MC"].ToString().Trim(), ds.Tables[0].Rows[i]["PL_PIID"].ToString().Trim()));
            }
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // Checks run in this order and only the first missing selection is reported; nothing
            // is written until all three are set.
            if (FactoryComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("工厂不允许为空！");
            }
            else if (ProductCategoryList.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("产品物料类别不允许为空！");
            }
            else if (MaterialCategoryList.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("材料物料类别不允许为空！");
            }
            else
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder sql = new SqlCommandBuilder(db);
                sql.Clear();
                sql.Add(" insert into XLXSBJCLWL(XLXSBJCLWL_WLID, XLXSBJCLWL_BJCLID, XLXSBJCLWL_BZ, ");
                sql.Add(" XLXSBJCLWL_WHRID, XLXSBJCLWL_WHR, XLXSBJCLWL_WHSJ) ");
                // Each new row gets an empty quotation material ID and remark, plus the current
                // user and time.
                sql.Add(" select  WLID,'','',:pWHRID,:pWHR,:pWHSJ ");
                sql.Add(" from ");
                sql.Add(" ( ");
                sql.Add(" select distinct  CLYLJSJG_WLID as WLID ");
                // WL is joined twice to CLYLJSJG. Alias a is the product material, whose category
                // must match the product list; alias b is the used material, whose category must
                // match the material list. Distinct keeps one row per material.
                sql.Add(" from CLYLJSJG,WL a,WL b ");
                sql.Add(" where CLYLJSJG_GCID=:pGCID ");
                sql.Add(" and a.WL_WLID=CLYLJSJG_CPWLID ");
                sql.Add(string.Format(" and " + CMISproDataBase.GetWhereLead("a.WL_PIID", ProductCategoryList.SelectedValue.Trim()) + ""));
                sql.Add(" and b.WL_WLID=CLYLJSJG_WLID ");
                sql.Add(string.Format(" and " + CMISproDataBase.GetWhereLead("b.WL_PIID", MaterialCategoryList.SelectedValue.Trim()) + ""));
                sql.Add(" ) c ");
                // Leaves out materials already in XLXSBJCLWL; duplicates inside this import were
                // already removed by distinct.
                sql.Add(" where not exists ");
                sql.Add(" ( ");
                sql.Add(" select 1 ");
                sql.Add(" from XLXSBJCLWL ");
                sql.Add(" where XLXSBJCLWL_WLID=WLID ");
                sql.Add(" ) ");
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHSJ").Value = DateTime.Now;
                sql.ParamByName("pGCID").Value = FactoryComboBox.SelectedValue.Trim();
                db.ExecSQL(sql);
                ShowMessage("导入完成！");
                CloseWindow();
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

    }
}
