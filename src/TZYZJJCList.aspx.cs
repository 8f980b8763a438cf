/*
 * Lists price-adjustment values by product feature and main-core section for one price table,
 * turning each adjustment factor into its own grid column. Every query goes through GetSQL, which
 * first calls InitGridView. That call reloads the factor rows into dsTJYSA, rebuilds the dynamic
 * TZYZ_ and WHR/WHSJ columns, and rewrites PriceItemListField and txtFirstYZID. GetSQL then builds
 * the pivot SQL from dsTJYSA. Query, delete, paging and refresh all reassign QuerySelSql from
 * GetSQL before binding, and the factor list in PriceItemListField travels on to the detail
 * dialog, the new/copy form and the delete statement.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraraRia.Entities
{
    public class TZYZJJCList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton FeatureMaintainButton;
        protected gtToolButton btnDR;
        protected gtButton btnRefresh;
        protected gtGridView ContentGrid;
        /// <summary>
        /// ID of the first factor row that InitGridView returns, handed to the new-record form as
        /// FirstYZID; it is assigned only when at least one factor row exists.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Holds the factor list built by InitGridView as comma-separated "YZID|name" items, e.g.
        /// "A|X(元),B|Y(%)"; the delete statement, the form parameters and the row links all read
        /// it.
        /// </summary>
        protected HiddenField PriceItemListField;
        protected HiddenField PriceItemValueField;

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860166;
            UMName = "按产品特性调表价";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;
            sURLTarget = "TZYZJJCInfo.aspx";
            sQueryURLTarget = "TZYZJJCQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;

            // One grid row stands for a product feature and section within a price table; minYZID
            // is the smallest factor ID among its stored rows and is what row links and the detail
            // dialog receive as the YZID.
            DataKeyNames = new string[] { "XLXSJGBYZZC_JGBID", "XLXSJGBYZZC_CPTX", "XLXSJGBYZZC_ZXJM", "minYZID" };
            ContentGrid.FindColumnByFieldName("XLXSJGBYZZC_JGBID").Visible = false;

            // On first load the price table comes from the JGBID page parameter, or else from
            // GetDefaultJGBID, which may return an empty string.
            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    CurQueryEntity.FieldByName("JGBID").Value = this.GetDefaultJGBID();
            }

            //启用批量删除
            this.CanDeleteCheckedRows = true;
            //初始化页面
            InitPage();
            //初始化页面控件
            InitControl();

            // The query runs at once when a price table was passed in or IsDefaultExecute is set;
            // otherwise New and Copy only show an alert until a query has run, because they need a
            // price table.
            if (!IsPostBack)
            {
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                    Master_OnStandardQuery(null, null);
                else
                {
                    if (IsDefaultExecute)
                        Master_OnStandardQuery(null, null);
                    else
                    {
                        this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // GetSQL must run before the base query and the binding, because it also rebuilds the
            // dynamic columns and fills dsTJYSA, PriceItemListField and txtFirstYZID, which the
            // rest of this method reads.
            entity.EntityTable.QuerySelSql = GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(this.ContentGrid, tSession);

            // New and Copy open the card form only when a price table is set; with an empty JGBID
            // the grid is empty, since GetSQL uses 1<>1, and the buttons just alert.
            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                this.Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                this.Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }

            // Values handed to the new/copy form: the price table, the current factor list and the
            // first factor ID.
            TPageParams formParams = new TPageParams();
            formParams.AddString("XLXSJGBYZZC_JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            formParams.AddString("TJYZList", PriceItemListField.Value.Trim());
            formParams.AddString("FirstYZID", txtFirstYZID.Value.Trim());

            SetNewFormParam(formParams);
        }

        /// <summary>
        /// 删除前执行
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            string sTJYZList = TZYZBJAInfo.GetYZIDList(PriceItemListField.Value.Trim());
            // One grid row pivots several stored rows, one per factor, so the delete removes the
            // rows of the selected price table, feature and section whose YZID matches the list
            // GetYZIDList derives from PriceItemListField.
            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:XLXSJGBYZZC_JGBID and XLXSJGBYZZC_CPTX =:XLXSJGBYZZC_CPTX " +
                " and XLXSJGBYZZC_ZXJM =:XLXSJGBYZZC_ZXJM " +
                " and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZC_YZID", sTJYZList);
            // Key values come from the selected row's data keys, so a row must be selected when
            // the delete runs.
            entity.Param.Add("XLXSJGBYZZC_JGBID", ContentGrid.SelectedDataKey["XLXSJGBYZZC_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZC_CPTX", ContentGrid.SelectedDataKey["XLXSJGBYZZC_CPTX"].ToString().Trim());
            entity.Param.Add("XLXSJGBYZZC_ZXJM", ContentGrid.SelectedDataKey["XLXSJGBYZZC_ZXJM"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // The SQL is rebuilt and the grid rebound only after the base delete action succeeds;
            // the selection is cleared because the selected row no longer exists.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind(ContentGrid, tSession);
            ContentGrid.SelectedIndex = -1;

            return true;
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // QuerySelSql is rebuilt before the base paging handler, so the new page uses the
            // current filters and freshly built dynamic columns; the selection is cleared because
            // row indexes change between pages.
            entity.EntityTable.QuerySelSql = GetSQL();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // For each data row, the row link gets the same keys OpenInfo uses, with minYZID
                // as the YZID, plus the factor list.
                LinkPageParam.AddString("XLXSJGBYZZC_JGBID", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZC_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZC_CPTX", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZC_CPTX"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZC_ZXJM", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZC_ZXJM"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGBYZZC_YZID", ContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", PriceItemListField.Value.Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// 初始化页面控件
        /// </summary>
        private void InitControl()
        {
        }

        private ProductPriceAdjustment entity = new ProductPriceAdjustment();
        private PriceAdjustQueryEntity qryEntity = new PriceAdjustQueryEntity();
        private DataSet dsTJYSA = new DataSet();

        /// <summary>
        /// True only for a single-factor filter: TJYZID is non-empty and has no comma, and SQDH is
        /// empty. E.g. TJYZID "A" gives true and "A,B" gives false. When true, GetSQL groups by and
        /// shows the maintainer and maintenance time, and InitGridView adds their columns.
        /// </summary>
        private bool XSWHR()
        {
            if (!PageParam.GetRTrimString("TJYZID").Equals("") && !PageParam.GetRTrimString("TJYZID").Contains(",")
                && string.IsNullOrEmpty(PageParam.GetRTrimString("SQDH")))
                return true;
            else return false;
        }

        /// <summary>
        /// Converts the ID with CMISproConvert.StrToInt and returns true only when that module is
        /// active and the current user's right on it has Open set.
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            int nUMID = CMISproConvert.StrToInt(sUMID);
            UserRight row = OpRightUtils.GetUserRight(tSession.UserId, nUMID);
            return DSActiveModule.IsActiveModule(nUMID) && row.Open;
        }

        #region 查询

        private string GetSQL()
        {
            // InitGridView must come before the SQL build: it refreshes dsTJYSA, whose factor IDs
            // become the TZYZ_ columns, and PriceItemListField, whose IDs filter the rows.
            InitEntityByCondition();
            InitGridView();

            String sTJYZList = TZYZBJAInfo.GetYZIDList(PriceItemListField.Value.Trim());

            StringBuilder sqlStr = new StringBuilder();

            // The outer select repeats the price table ID from :pJGBID as a constant column
            // because the grouping drops it; when XSWHR is false, WHR and WHSJ are blank literals,
            // so the outer column list keeps the same shape.
            sqlStr.AppendLine("select :pJGBID as XLXSJGBYZZC_JGBID,XLXSJGBYZZC_CPTX,XLXSJGBYZZC_ZXJM ");
            sqlStr.AppendLine(" ,minYZID");
            if (XSWHR())
            {
                sqlStr.AppendLine(" , WHR, WHSJ ");
            }
            else
            {
                sqlStr.AppendLine(" ,' ' as WHR, ' ' as WHSJ ");
            }
            for (int i = 0; i < dsTJYSA.Tables[0].Rows.Count; i++)
            {
                sqlStr.AppendLine(string.Format(",TZYZ_{0}", dsTJYSA.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sqlStr.AppendLine(" from ");
            sqlStr.AppendLine(" ( ");
            // The middle query pivots: grouped by feature and section, each factor becomes
            // sum(CASE ...) as TZYZ_<id>. E.g. with factors A and B and stored rows (F1, 10, A, 3)
            // and (F1, 10, B, 5), one row F1/10 results with minYZID A, TZYZ_A 3 and TZYZ_B 5; a
            // factor with no stored row yields 0.
            sqlStr.AppendLine(" select XLXSJGBYZZC_CPTX,XLXSJGBYZZC_ZXJM,min(XLXSJGBYZZC_YZID) as minYZID ");
            if (XSWHR())
            {
                sqlStr.AppendLine(" ,WHR,WHSJ ");
            }
            for (int i = 0; i < dsTJYSA.Tables[0].Rows.Count; i++)
            {
                sqlStr.AppendLine(string.Format(",sum(CASE XLXSJGBYZZC_YZID WHEN '{0}' THEN XLXSJGBYZZC_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYSA.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sqlStr.AppendLine(" from ");
            sqlStr.AppendLine(" (");
            // distinct drops identical stored rows before summing, so such duplicates are not
            // added twice.
            sqlStr.AppendLine("   select distinct XLXSJGBYZZC_CPTX,XLXSJGBYZZC_ZXJM,XLXSJGBYZZC_YZID,XLXSJGBYZZC_YZZ");
            if (XSWHR())
            {
                sqlStr.AppendLine(" ,XLXSJGBYZZC_WHR as WHR,XLXSJGBYZZC_WHSJ as WHSJ ");
            }
            sqlStr.AppendLine("    from XLXSJGBYZZC YZZ1");
            // An empty price table gives an always-false condition, so the grid shows no rows.
            if (string.IsNullOrEmpty(CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sqlStr.AppendLine(" where 1<>1 ");
            }
            else
            {
                sqlStr.AppendLine(" where YZZ1.XLXSJGBYZZC_JGBID = :pJGBID ");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPTX").Value.Trim()))
            {
                // Full-width commas in the feature filter become ASCII commas before the condition
                // is built, so either separator can be typed.
                sqlStr.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZC_CPTX", CurQueryEntity.FieldByName("CPTX").Value.Trim().Replace("，", ",")));
            }
            if (!string.IsNullOrEmpty(sTJYZList))
            {
                sqlStr.AppendLine(" and "+CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZC_YZID", sTJYZList));
            }
            sqlStr.AppendLine("   ) tmp");
            // WHR and WHSJ join the grouping only when XSWHR also adds them to the inner select,
            // keeping the selected and grouped columns in step.
            sqlStr.AppendLine(" group by XLXSJGBYZZC_CPTX,XLXSJGBYZZC_ZXJM ");
            if (XSWHR())
            {
                sqlStr.AppendLine(" , WHR, WHSJ ");
            }
            sqlStr.AppendLine(" ) a ");
            sqlStr.AppendLine(" where 1=1 ");
            sqlStr.AppendLine(" order by XLXSJGBYZZC_CPTX,XLXSJGBYZZC_ZXJM ");
            // pJGBID is bound once here and serves both the outer constant and the inner filter;
            // it is added even when empty.
            entity.Param.Add("pJGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return sqlStr.ToString();
        }

        #endregion

        #region 动态生成表头
        private void InitGridView()
        {
            //删除原有的动态列
            for (int i = ContentGrid.Columns.Count - 1; i >= 0; i--)
            {
                BoundField bf = ContentGrid.Columns[i] as BoundField;
                if (bf != null && (bf.DataField.StartsWith("TZYZ_") || bf.DataField == "WHR" || bf.DataField == "WHSJ")) ContentGrid.Columns.RemoveAt(i);
            }
            ContentGrid.ColumnsEx.RemoveAll(c => c.DataField.StartsWith("TZYZ_") || c.DataField == "WHR" || c.DataField == "WHSJ");

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder q = new SqlCommandBuilder(db);
            q.Clear();
            q.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            q.Add("  from XLXSTZYZ");
            // Factors of the price table with the fixed JZJ and C codes, optionally narrowed by
            // the TJYZID page parameter, ordered by ID and then display order.
            q.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='C' ");
            q.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                q.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            q.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            q.ParamByName("pJGBID").Value = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(q);
            // Kept for GetSQL, which reads column 0 (XLXSTZYZ_YZID) of each row to name the pivot
            // columns.
            dsTJYSA = ds;

            PriceItemListField.Value = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0) txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sJJUnit = "";
                // Decimal places and unit suffix follow JJFS: JJ gives 5 places and (元), JD or KD
                // give 2 places and (%), and any other value gives 2 places and no suffix.
                int nCDD = 2;
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    nCDD = 5;
                    sJJUnit = "(元)";
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                {
                    sJJUnit = "(%)";
                }

                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJJUnit, nCDD,80);
                // E.g. factors A (JJ, name X) and then B (JD, name Y) build "A|X(元),B|Y(%),", and
                // the trailing comma is trimmed below.
                PriceItemListField.Value = PriceItemListField.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + '|' + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJJUnit + ",";
            }
            PriceItemListField.Value = PriceItemListField.Value.TrimEnd(',');

            // The WHR and WHSJ columns exist only when XSWHR is true, which matches the real
            // values GetSQL selects in that case.
            if (XSWHR())
            {
                AddColumn("WHR", "维护人", 72);
                AddColumn("WHSJ", "维护时间", TDateTimeEditKinds.ymdhms);
            }
        }

        /// <summary>
        /// Returns the first price table ID in ascending order with the JZJ and C codes, or an
        /// empty string when there is none, which leaves the page with an empty query.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder q = new SqlCommandBuilder(db);
            q.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='C' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(q);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else return "";
        }

        /// <summary>
        /// Looks up a factor's name by model code and factor ID and returns the first match
        /// trimmed, or an empty string when nothing matches.
        /// </summary>
        public static string GetTJYZMC(string sTJYZID, string sMXBH)
        {
            string result = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder q = new SqlCommandBuilder(db);
            q.Clear();
            q.Add(" select XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = :pMXBH and XLXSTZYZ_YZID = :pYZID ");
            q.ParamByName("pMXBH").Value = sMXBH;
            q.ParamByName("pYZID").Value = sTJYZID;
            DataSet ds = db.OpenDataSet(q);
            if (ds.Tables[0].Rows.Count > 0)
            {
                result = ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim();
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Opens the detail dialog for the selected row with the same keys as the row links; a row
        /// must be selected, since the data keys are indexed by SelectedIndex.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction)
        {
            TPageParams pars = new TPageParams();
            pars.UrlPath = "TZYZJJCInfo.aspx";
            pars.AddString("XLXSJGBYZZC_JGBID",ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZC_JGBID"].ToString().Trim());
            pars.AddString("XLXSJGBYZZC_CPTX",ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZC_CPTX"].ToString().Trim());
            pars.AddString("XLXSJGBYZZC_ZXJM",ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGBYZZC_ZXJM"].ToString().Trim());
            pars.AddString("XLXSJGBYZZC_YZID", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["minYZID"].ToString().Trim());
            pars.AddString("TJYZList", PriceItemListField.Value.Trim());
            pars.CallAction = tpCallAction;
            OpenDialog(pars);
        }

        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            OpenInfo(TPageCallAction.edit);

        }
        protected void btnXHTX_Click(object sender, EventArgs e)
        {
            TPageParams pars = new TPageParams();
            pars.UrlPath = "XLXHCPTXWHList.aspx";
            OpenDialog(pars);
        }

        protected void btnDR_Click(object sender, EventArgs e)
        {
            // InitEntityByCondition runs before the JGBID check, as it does in GetSQL before the
            // query fields are read.
            InitEntityByCondition();

            if (CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                ShowMessage("调价表条件为空，请先进行查询！");
            }
            else
            {
                TPageParams pars = new TPageParams();
                pars.UrlPath = "TZYZJJC_DRInfo.aspx";
                pars.Title = "导入Excel文件";

                pars.AddString("JGBID", CurQueryEntity.FieldByName("JGBID").Value.Trim());
                // The import dialog receives the client ID of btnRefresh, whose click handler
                // reloads the grid.
                pars.AddString("btnRefreshCID", btnRefresh.ClientID);
                OpenDialog(pars);
            }
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Refresh reuses the paging handler with null arguments, so it rebuilds the SQL and
            // clears the selection.
            moduleGV_PageIndexChanging(null, null);
        }

        #region 添加自定义字段
        /// <summary>
        /// Each AddColumn overload appends a BoundField to Columns and inserts the matching
        /// gtGridView_Column at the front of ColumnsEx, so ColumnsEx holds the dynamic columns in
        /// the reverse order of Columns.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, Int32 Width, TEditType CheckBox)
        {
            BoundField outField = new BoundField();
            outField.DataField = sDataField;
            outField.HeaderText = HeadText;
            outField.ItemStyle.Width = Width;
            outField.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(outField);            

            gtGridView_Column genColumn = new gtGridView_Column();
            genColumn.DataField = sDataField;
            genColumn.EditType = TEditType.CheckBox;
            ContentGrid.ColumnsEx.Insert(0, genColumn);
        }

        /// <summary>
        /// String column with hints, used for WHR.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, Int32 Width)
        {
            BoundField outField = new BoundField();
            outField.DataField = sDataField;
            outField.HeaderText = HeadText;
            outField.ItemStyle.Width = Width;
            outField.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(outField);

            gtGridView_Column genColumn = new gtGridView_Column();
            genColumn.DataField = sDataField;
            genColumn.EditType = TEditType.String;
            genColumn.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(0, genColumn);
        }

        /// <summary>
        /// Numeric column, right-aligned, with the given decimal places, used for the TZYZ_ factor
        /// columns.
        /// </summary>
        private void AddColumn(String sDataField, String HeadText, int NumberDecimalPlace,Int32 Width)
        {
            BoundField outField = new BoundField();
            outField.DataField = sDataField;
            outField.HeaderText = HeadText;
            outField.ItemStyle.Width = Width;
            outField.HeaderStyle.Width = Width;
            outField.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(outField);

            gtGridView_Column genColumn = new gtGridView_Column();
            genColumn.DataField = sDataField;
            genColumn.EditType = TEditType.Number;
            genColumn.ShowHint = true;
            genColumn.NumberDecimalPlace = NumberDecimalPlace;
            ContentGrid.ColumnsEx.Insert(0, genColumn);
        }


        private void AddColumn(String sDataField, String HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField outField = new BoundField();
            outField.DataField = sDataField;
            outField.HeaderText = HeadText;
            // Full date-time columns are 125 wide and other kinds 72.
            outField.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.ymdhms) ? 125 : 72;
            outField.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.ymdhms) ? 125 : 72;
            ContentGrid.Columns.Add(outField);

            gtGridView_Column genColumn = new gtGridView_Column();
            genColumn.DataField = sDataField;
            genColumn.EditType = TEditType.DateTime;
            genColumn.DateTimeEditKins = DateTimeKind;
            ContentGrid.ColumnsEx.Insert(0, genColumn);
        }
        #endregion
    }
}
