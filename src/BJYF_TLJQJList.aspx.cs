/*
 * Lists freight ratios per region, with one dynamic column for each freight interval whose
 * calculation type is '6'. Every query, page change and post-delete refresh first rebuilds the
 * grid columns from the interval table. The rebuild also stores the comma-separated interval ids
 * in the hidden field txtYFJZQHList. GetSql reads that field to pivot ratios into YL_ columns, and
 * row binding and deletion use the same list. The order matters: columns and the hidden field must
 * be refreshed before the SQL is built.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;

namespace BraraRia.Entities
{
    public class FreightRatioList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnYFJZQJ;
        protected gtToolButton btnDR;
        protected gtButton btnRefresh;
        protected gtGridView grdContentGrid;
        protected HiddenField txtYFJZQHList;

        /// <summary>
        /// entity receives the grid query and the delete parameter; qryEntity supplies the SF and
        /// CS filter values read in GetSql.
        /// </summary>
        BJYF_TLJQJ entity = new BJYF_TLJQJ();
        BJYF_TLJQJ_M qryEntity = new BJYF_TLJQJ_M();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860173;
            UMName = "按运距铜铝价区间维护运费比例";

            CurMaster = this.Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;
            sURLTarget = "BJYF_TLJQJInfo.aspx";
            sQueryURLTarget = "BJYF_TLJQJQuery.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;
            // This key name matches the alias GetSql gives to the region id.
            this.DataKeyNames = new string[] { "XLXSBJDQYFB_XZQHID" };
            Master.EnableCopyBtn = false;
            InitPage();

            // The initial query runs only on the first load; postbacks are driven by the grid and
            // toolbar events.
            if (IsPostBack == false) Master_OnStandardQuery(null, null);
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // InitGridView must come before GetSql, because it rewrites txtYFJZQHList, which
            // GetSql turns into columns and filters.
            InitEntityByCondition();
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(this.grdContentGrid, tSession);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            // The selection is cleared after paging, so no row from the previous page stays
            // selected.
            this.grdContentGrid.SelectedIndex = -1;
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row gets its region id and the current interval list as link
                // parameters before the base binds the row.
                LinkPageParam.AddString("XLXSBJDQYFB_XZQHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFB_XZQHID"].ToString().Trim());
                LinkPageParam.AddString("YFJZQHList", txtYFJZQHList.Value.Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The selected region id is passed to the entity before the base delete runs.
            this.entity.Param.Add("XLXSBJDQYFB_XZQHID"
                , this.grdContentGrid.SelectedDataKey["XLXSBJDQYFB_XZQHID"].ToString().Trim());
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            string XZQHID = this.grdContentGrid.SelectedDataKey["XLXSBJDQYFB_XZQHID"].ToString().Trim();
            string YFJZQId = txtYFJZQHList.Value;

            // The delete is limited to the selected region and to the intervals currently listed.
            // With "1,3" it removes only rows whose interval is in ('1','3'), and an empty list
            // deletes nothing.
            string[] arrYFJZQidList = YFJZQId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (arrYFJZQidList.Length > 0)
            {
                string sqlYFJZQId = "'" + string.Join("','", arrYFJZQidList.Select(id => SqlQuote(id))) + "'";
                db.ExecSQL(string.Format("delete from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID='{0}' and XLXSBJDQYFB_YFJZQH in ({1})", SqlQuote(XZQHID), sqlYFJZQId), null);
            }

            // ActionIsDone is set to true before the base call, even when the interval list was
            // empty.
            ActionIsDone = true;
            base.AfterDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base reports failure, the grid is left as it is; otherwise columns and data
            // are rebuilt and the selection cleared.
            if (base.Master_AfterDeleteAction(sender, e) == false)
            {
                return false;
            }
            InitEntityByCondition();
            InitGridView();
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(this.grdContentGrid, tSession);
            this.grdContentGrid.SelectedIndex = -1;
            return true;
        }

        protected void btnYFJZQJ_Click(object sender, EventArgs e)
        {
            TPageParams ChildForm_tPageParam = new TPageParams();
            ChildForm_tPageParam.UrlPath = "BJYFJZQJList.aspx";
            // Mode "6" matches the '6' filter InitGridView uses. The refresh button's client id is
            // handed to the dialog.
            ChildForm_tPageParam.AddString("YFJSFS", "6");
            OpenModuleDialog(100860071, ChildForm_tPageParam, btnRefresh.ClientID);
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reuses the paging handler with null arguments, so columns, hidden list and query are
            // all rebuilt.
            moduleGV_PageIndexChanging(null, null);
        }

        protected void btnDR_Click(object sender, EventArgs e)
        {
            TPageParams ChildForm_tPageParam = new TPageParams();
            ChildForm_tPageParam.UrlPath = "BJYFDRInfo.aspx";
            ChildForm_tPageParam.AddString("YFJSFS", "6");
            OpenDialog(ChildForm_tPageParam);
        }

        private string GetSql()
        {
            InitEntityByCondition();
            // Empty entries are dropped, so "" yields no intervals and ",1,,3" yields 1 and 3.
            string[] arrYFJZQidList = txtYFJZQHList.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendLine(" select A.XZQH_XZQHID as XLXSBJDQYFB_XZQHID,");
            sbSql.AppendLine("        isnull(A.XZQH_PROVINCE,'') as XZQH_PROVINCE,");
            sbSql.AppendLine("        isnull(A.XZQH_CITY,'') as XZQH_CITY,");
            // With intervals 1 and 3, this adds YL_1 and YL_3, each the sum of ratios for that
            // interval, with 0 when a region has none.
            for (int i = 0; i < arrYFJZQidList.Length; i++)
            {
                sbSql.AppendLine(string.Format("        isnull(sum(case when B.XLXSBJDQYFB_YFJZQH='{0}' then B.XLXSBJDQYFB_YSFL else 0 end),0) as YL_{0},", arrYFJZQidList[i].Trim()));
            }
            sbSql.AppendLine("        max(B.XLXSBJDQYFB_WHR) as XLXSBJDQYFB_WHR,");
            sbSql.AppendLine("        max(B.XLXSBJDQYFB_WHSJ) as XLXSBJDQYFB_WHSJ");
            sbSql.AppendLine("   from XZQH A");
            sbSql.AppendLine("   left join XLXSBJDQYFB B on B.XLXSBJDQYFB_XZQHID = A.XZQH_XZQHID");
            // The interval filter sits in the join condition, and the exists clause keeps only
            // regions with at least one ratio in the listed intervals. With no intervals, 1<>1
            // returns an empty grid.
            if (arrYFJZQidList.Length > 0)
            {
                string sqlYFJZQId = "'" + string.Join("','", arrYFJZQidList) + "'";
                sbSql.AppendLine("    and B.XLXSBJDQYFB_YFJZQH in (" + sqlYFJZQId + ")");
                sbSql.AppendLine("  where exists(select 1 from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID = A.XZQH_XZQHID and XLXSBJDQYFB_YFJZQH in (" + sqlYFJZQId + "))");
            }
            else
            {
                sbSql.AppendLine("  where 1<>1");
            }
            // Both filters follow a where clause that is always present, so they start with "and"
            // and match partial text with quotes doubled.
            string strSF = CurQueryEntity.FieldByName("SF").Value.Trim();
            if (!string.IsNullOrEmpty(strSF))
            {
                sbSql.AppendLine(string.Format("  and XZQH_PROVINCE like '%{0}%' ", SqlQuote(strSF)));
            }
            string strCS = CurQueryEntity.FieldByName("CS").Value.Trim();
            if (!string.IsNullOrEmpty(strCS))
            {
                sbSql.AppendLine(string.Format("  and XZQH_CITY like '%{0}%' ", SqlQuote(strCS)));
            }
            // Grouping by region makes one row per region; maintainer and time are the maximum
            // across its ratio rows.
            sbSql.AppendLine("  group by A.XZQH_XZQHID, A.XZQH_PROVINCE, A.XZQH_CITY");
            sbSql.AppendLine("  order by A.XZQH_PROVINCE, A.XZQH_CITY");
            return sbSql.ToString();
        }

        private static string SqlQuote(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        private void InitGridView()
        {
            //删除原有的动态列
            for (int i = grdContentGrid.Columns.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards so RemoveAt does not shift columns still to be visited.
                // Only YL_ columns are removed, and static columns stay.
                BoundField bf = grdContentGrid.Columns[i] as BoundField;
                if (bf != null && bf.DataField.StartsWith("YL_"))
                {
                    grdContentGrid.Columns.RemoveAt(i);
                }
            }
            // ColumnsEx holds the paired extended settings and is cleaned the same way, keeping
            // both collections in step.
            for (int i = grdContentGrid.ColumnsEx.Count - 1; i >= 0; i--)
            {
                if (grdContentGrid.ColumnsEx[i].DataField.StartsWith("YL_"))
                {
                    grdContentGrid.ColumnsEx.RemoveAt(i);
                }
            }

            // Intervals are read in id order; each becomes a YL_ column headed by its name, with 2
            // decimals and width 120.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder qSql = new SqlCommandBuilder(db);
            qSql.Clear();
            qSql.Add("select XLXSBJYFJZQJ_YFJZQH, XLXSBJYFJZQJ_YFJZQJMC ");
            qSql.Add("  from XLXSBJYFJZQJ");
            qSql.Add(" where XLXSBJYFJZQJ_YFJSGS = '6'");
            qSql.Add(" order by XLXSBJYFJZQJ_YFJZQH");
            DataSet ds = db.OpenDataSet(qSql);

            StringBuilder sbYFJZQId = new StringBuilder();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string strYFJZQId = ds.Tables[0].Rows[i]["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim();
                string strYFJZQJMC = ds.Tables[0].Rows[i]["XLXSBJYFJZQJ_YFJZQJMC"].ToString().Trim();
                if (sbYFJZQId.Length > 0) sbYFJZQId.Append(",");
                sbYFJZQId.Append(strYFJZQId);
                AddColumn("YL_" + strYFJZQId, strYFJZQJMC, 2, 120);
            }
            // When no intervals exist, this stores an empty string, which leads GetSql to the 1<>1
            // branch.
            txtYFJZQHList.Value = sbYFJZQId.ToString();
        }

        /// <summary>
        /// 动态添加主GridView的字段列值
        /// </summary>
        /// <param name="sDataField">字段</param>
        /// <param name="HeadText">字段标题描述</param>
        /// <param name="NumberDecimalPlace">小数位数</param>
        /// <param name="Width">列宽度</param>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            // Each column is added to both Columns and ColumnsEx with the same DataField, which
            // lets InitGridView's prefix check remove both; values are right-aligned.
            BoundField gfield = new BoundField();
            gfield.DataField = sDataField;
            gfield.HeaderText = HeadText;
            gfield.ItemStyle.Width = Width;
            gfield.HeaderStyle.Width = Width;
            gfield.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(gfield);

            gtGridView_Column col = new gtGridView_Column();
            col.DataField = sDataField;
            col.EditType = N_CONTROL.TEditType.EditBox;
            col.ShowHint = true;
            col.NumberDecimalPlace = NumberDecimalPlace;
            grdContentGrid.ColumnsEx.Add(col);
        }

        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)this.Page.Master;
            }
        }
    }
}
