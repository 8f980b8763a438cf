/*
 * Shows the rows of table XLXSBJDYZZM for one JGBID in a grid, with one column per factor (YZID)
 * built at run time and named TZYZ_<YZID>, and lets the user open, import, delete or bulk-delete
 * these rows. Page_Load fills the query entity from page parameters and, on the first request, may
 * run the query straight away. Each query, page change and reload goes through GetSQL. GetSQL
 * first calls InitGridView, which reads the factor list for the JGBID, rebuilds the dynamic
 * columns, fills two hidden fields and stores the list in dsTJYS1. GetSQL then uses dsTJYS1 to
 * write the pivot SQL. The hidden fields carry the factor list across postbacks into deletes, bulk
 * delete and the parameters passed to dialogs.
 */
using System;
using System.Text;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    /// <summary>
    /// Single-grid list page: the SingleGridBase overrides below replace the base query SQL, the
    /// delete statement and the row link parameters with versions for the grouped, pivoted rows.
    /// </summary>
    public class TZYZBJMList : SingleGridBase
    {
        protected Table Table1;
        protected gtButton btnRefresh1;
        protected gtToolButton GtToolButton1;
        protected gtToolButton btnDR;
        protected gtGridView grdContentGrid;
        /// <summary>
        /// YZID of the first factor row returned by InitGridView, in XLXSTZYZ_YZID, XLXSTZYZ_XSXH
        /// order. It is only written when at least one factor exists, so an empty factor list
        /// leaves the previous value in place.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Comma-separated factor list built by InitGridView as "YZID|YZMC" plus a unit suffix. For
        /// example, two factors F1 (JJFS "JJ") and F2 (JJFS "DX") give "F1|name1(元),F2|name2(X)".
        /// It is passed to GetYZIDList to restrict queries and deletes to these factors.
        /// </summary>
        protected HiddenField txtTJYZList;

        PriceTableFactor entity = new PriceTableFactor();
        VoltageQuoteQueryEntity queryentity = new VoltageQuoteQueryEntity();
        /// <summary>
        /// Starts with no tables. GetSQL reads Tables[0], so InitGridView must replace this DataSet
        /// before GetSQL's loops run, and GetSQL does call it first.
        /// </summary>
        DataSet dsTJYS1 = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860178;
            this.UMName = "按型号规格电压等级报价数量区间调报价";
            this.CurMaster = this.Master;
            this.ModuleGV = this.grdContentGrid;
            this.CurEntity = this.entity;
            this.CurQueryEntity = this.queryentity;
            this.sURLTarget = "TZYZBJMInfo.aspx";
            this.sQueryURLTarget = "TZYZBJMQuery.aspx";

            this.PageHeight = 600;
            this.PageWidth = 750;

            // Together, these seven keys identify one grouped grid row. minYZID is the smallest
            // YZID in the group, and it is passed on as XLXSBJDYZZM_YZID when a row is opened.
            this.DataKeyNames = new string[] { 
                "XLXSBJDYZZM_JGBID"
                ,"minYZID"
                ,"XLXSBJDYZZM_XLXHID"
                ,"XLXSBJDYZZM_XLGGID"
                ,"XLXSBJDYZZM_DYDJID"
                ,"XLXSBJDYZZM_BJSLSX"
                ,"XLXSBJDYZZM_BJSLXX"
            };

            // The JGBID column is hidden but stays a data key, so delete and row links can still
            // read it.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZM_JGBID").Visible = false;

            if (!IsPostBack)
            {
                // An explicit JGBID parameter wins. Otherwise GetDefaultJGBID supplies one, and
                // when that returns "" GetSQL emits "where 1<>1" and the grid stays empty.
                if (!this.PageParam.GetRTrimString("JGBID").Equals(""))
                    this.CurQueryEntity.FieldByName("JGBID").Value = this.PageParam.GetRTrimString("JGBID");
                else
                    this.CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();

                // The optional filters are copied only when the parameter key is present, so
                // missing keys leave the query entity's own values in place.
                if (this.PageParam.ContainsKey("XLXHID"))
                    this.CurQueryEntity.FieldByName("XLXHID").Value = this.PageParam.GetRTrimString("XLXHID");
                if (this.PageParam.ContainsKey("XLGGID"))
                    this.CurQueryEntity.FieldByName("XLGGID").Value = this.PageParam.GetRTrimString("XLGGID");
                if (this.PageParam.ContainsKey("DYDJID"))
                    this.CurQueryEntity.FieldByName("DYDJID").Value = this.PageParam.GetRTrimString("DYDJID");
                if (!this.PageParam.GetRTrimString("XLXHID").Equals("")) this.CurQueryEntity.FieldByName("XLXHID").Value = this.PageParam.GetRTrimString("XLXHID");
            }
            this.InitPage();
            if (!IsPostBack)
            {
                // On the first request, the query runs at once when a JGBID was passed or
                // IsDefaultExecute is set. Otherwise New and Copy are set to show an alert instead
                // of opening the form, because there is no JGBID to hand on yet.
                if (!this.PageParam.GetRTrimString("JGBID").Equals(""))
                    this.Master_OnStandardQuery(null, null);
                else if (this.IsDefaultExecute)
                    this.Master_OnStandardQuery(null, null);
                else
                {
                    this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                    this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                }
            }
        }
        /// <summary>
        /// QuerySelSql must be replaced before the base query runs so that the base handler
        /// executes the pivot SQL. GetSQL also adds its parameter values to entity.Param, which
        /// that query needs.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.InitEntityByCondition();

            this.entity.EntityTable.QuerySelSql = GetSQL();
            
            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind((GridView)grdContentGrid, this.tSession);

            // New and Copy are switched to open the card form only when a JGBID is in the query
            // entity. With an empty JGBID they keep showing the alert.
            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                this.Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                this.Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }

            // Parameters for the new and copy forms. JGBID comes from the query entity, while
            // XLXHID and XLGGID come from the page's own URL parameters and are added only when
            // non-empty.
            TPageParams params1 = new TPageParams();
            params1.AddString("XLXSBJDYZZM_JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            params1.AddString("TJYZList", txtTJYZList.Value.Trim());
            params1.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            if (!this.PageParam.GetRTrimString("XLXHID").Equals("")) params1.AddString("XLXHID", this.PageParam.GetRTrimString("XLXHID").Trim());
            if (!this.PageParam.GetRTrimString("XLGGID").Equals("")) params1.AddString("XLGGID", this.PageParam.GetRTrimString("XLGGID").Trim());
            this.SetNewFormParam(params1);
        }
        /// <summary>
        /// Deletes every factor row of the selected group, not a single record. Rows must match the
        /// group's six key columns, and YZID must lie in the set derived from txtTJYZList, so only
        /// factors shown in the grid are removed.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            string sWhere = TZYZBJAInfo.GetYZIDList(this.txtTJYZList.Value.Trim());
            entity.EntityTable.DeleteSql = "" 
                + " delete from XLXSBJDYZZM where XLXSBJDYZZM_JGBID =:XLXSBJDYZZM_JGBID " 
                + " and XLXSBJDYZZM_XLXHID=:XLXSBJDYZZM_XLXHID and XLXSBJDYZZM_XLGGID=isnull(:XLXSBJDYZZM_XLGGID,' ')" 
                + " and XLXSBJDYZZM_DYDJID=isnull(:XLXSBJDYZZM_DYDJID,' ')" 
                + " and XLXSBJDYZZM_BJSLSX=:XLXSBJDYZZM_BJSLSX" 
                + " and XLXSBJDYZZM_BJSLXX=:XLXSBJDYZZM_BJSLXX" 
                + " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZM_YZID",sWhere);
            entity.Param.Add("XLXSBJDYZZM_JGBID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZM_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZM_XLXHID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZM_XLXHID"].ToString().Trim());
            // A blank XLGGID or DYDJID key is sent as a single space, and the SQL's isnull(...,'
            // ') also maps a null parameter to a space. For example, a group whose XLGGID key is
            // "" matches stored rows whose XLGGID is ' '.
            entity.Param.Add("XLXSBJDYZZM_XLGGID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZM_XLGGID"].ToString().Trim().Equals("") ? " " : this.grdContentGrid.SelectedDataKey["XLXSBJDYZZM_XLGGID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZM_DYDJID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZM_DYDJID"].ToString().Trim().Equals("") ? " " : this.grdContentGrid.SelectedDataKey["XLXSBJDYZZM_DYDJID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZM_BJSLSX", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZM_BJSLSX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZM_BJSLXX", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZM_BJSLXX"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// After a successful delete, the grid is re-queried with freshly built SQL. The selection
        /// is cleared so no selected index points at a row that is gone or has moved.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            this.InitEntityByCondition();

            this.entity.EntityTable.QuerySelSql = GetSQL();
            entity.GridDataBind((GridView)grdContentGrid, this.tSession);

            ((GridView)grdContentGrid).SelectedIndex = -1;

            return true;
        }
        /// <summary>
        /// For each data row, the row's keys, its minYZID (as XLXSBJDYZZM_YZID) and both
        /// hidden-field values are put into LinkPageParam before the base handler runs, so the base
        /// handler sees this row's values.
        /// </summary>
        protected override void moduleGV_RowDataBound(Object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                this.LinkPageParam.AddString("XLXSBJDYZZM_JGBID", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZM_JGBID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZM_XLXHID", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZM_XLXHID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZM_XLGGID", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZM_XLGGID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZM_DYDJID", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZM_DYDJID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZM_BJSLSX", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZM_BJSLSX"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZM_BJSLXX", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["XLXSBJDYZZM_BJSLXX"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJDYZZM_YZID", ((GridView)grdContentGrid).DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                this.LinkPageParam.AddString("TJYZList", txtTJYZList.Value.Trim());
                this.LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());


            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// Rebuilds the SQL, and through GetSQL the dynamic columns, before the base paging runs,
        /// and clears the selection. The refresh button and bulk delete also call this with null
        /// arguments as a plain reload.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.InitEntityByCondition();

            this.entity.EntityTable.QuerySelSql = GetSQL();

            ((GridView)grdContentGrid).SelectedIndex = -1;


            base.moduleGV_PageIndexChanging(sender, e);

        }
        /// <summary>
        /// Returns the first XLXSJGB_JGBID in ascending order among rows with MXBH 'BJD' and TJYS
        /// 'M', or "" when there are none.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder SQL = new SqlCommandBuilder(db);
            SQL.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='M' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }else
                return "";
        }
        /// <summary>
        /// 得到sql
        /// </summary>
        /// <returns></returns>
        private string GetSQL()
        {
            // The inner query groups XLXSBJDYZZM by XLXHID, XLGGID, DYDJID, BJSLXX, BJSLSX and the
            // two CPMLID lookups. It pivots each factor with sum(CASE YZID WHEN id THEN YZZ ELSE
            // 0). For example, a group holding (A, 1.5) and (B, 3) with factors A, B, C gives
            // TZYZ_A=1.5, TZYZ_B=3, TZYZ_C=0 and minYZID=A.
            this.InitEntityByCondition();

            // Must run before the two loops below, because it loads dsTJYS1. Both loops iterate
            // the same rows, so the outer select list and the inner sums name the same TZYZ_
            // columns as the grid.
            InitGridView();

            string sWhere = TZYZBJAInfo.GetYZIDList(this.txtTJYZList.Value.Trim());

            StringBuilder SQL = new StringBuilder();
            SQL.AppendLine(" select :pJGBID as XLXSBJDYZZM_JGBID, XLXSBJDYZZM_XLXHID as XLXHID, XLXSBJDYZZM_XLGGID as XLGGID, XLXSBJDYZZM_DYDJID as DYDJID,  "); 
            SQL.AppendLine(" XLXSBJDYZZM_BJSLSX as BJSLSX, XLXSBJDYZZM_BJSLXX as BJSLXX, "); 
            SQL.AppendLine(" XLXSBJDYZZM_XLXHID, XLXSBJDYZZM_XLGGID, XLXSBJDYZZM_DYDJID, "); 
            SQL.AppendLine(" XLXSBJDYZZM_BJSLSX, XLXSBJDYZZM_BJSLXX");
            // Builds the display value "CPMLID|XLXSCPML_CPMLMC", or a single space when no CPMLID
            // was found for the group.
            SQL.AppendLine(" ,case when CPMLID is not null then rtrim(CPMLID)||'|'||XLXSCPML_CPMLMC else ' ' end as CPMLMC "); 
            SQL.AppendLine(" ,minYZID");
           
            for (int i = 0; i < this.dsTJYS1.Tables[0].Rows.Count; i++)
            {
                SQL.AppendLine(string.Format(",TZYZ_{0}",this.dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQL.AppendLine(" from "); 
            SQL.AppendLine(" ( "); 
            SQL.AppendLine(" select  XLXSBJDYZZM_XLXHID, XLXSBJDYZZM_XLGGID, XLXSBJDYZZM_DYDJID, XLXSBJDYZZM_BJSLXX, XLXSBJDYZZM_BJSLSX, min(XLXSBJDYZZM_YZID) as minYZID ");
            // The CPMLID comes from an XLXSBJTJXHML row whose DYDJID equals the row's DYDJID (null
            // treated as a space). If there is none, it falls back to the row for the same XLXHID
            // with DYDJID ' '.
            SQL.AppendLine(" ,case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end as CPMLID ");
            for (int i = 0; i < this.dsTJYS1.Tables[0].Rows.Count; i++)
            {
                SQL.AppendLine(string.Format(",sum(CASE XLXSBJDYZZM_YZID WHEN '{0}' THEN XLXSBJDYZZM_YZZ ELSE 0 END) as TZYZ_{0}",this.dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SQL.AppendLine(" from XLXSBJDYZZM YZZM");
            SQL.AppendLine(" left join XLXSBJTJXHML AA on AA.XLXSBJTJXHML_XLXHID = YZZM.XLXSBJDYZZM_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(YZZM.XLXSBJDYZZM_DYDJID, ' ')  ");   
            SQL.AppendLine(" left join XLXSBJTJXHML BB on BB.XLXSBJTJXHML_XLXHID = YZZM.XLXSBJDYZZM_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '   "); 
            // With no JGBID, "where 1<>1" keeps the statement valid and returns no rows. The
            // :pJGBID parameter is still bound further down.
            if (string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                SQL.AppendLine(" where 1<>1 ");
            }
            else
            {
                SQL.AppendLine(" where YZZM.XLXSBJDYZZM_JGBID = :pJGBID ");
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {
                SQL.AppendLine(" and YZZM.XLXSBJDYZZM_XLXHID = :pXLXHID ");
                this.entity.Param.Add("pXLXHID", this.CurQueryEntity.FieldByName("XLXHID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
            {
                // XLGGID is a substring match, built by wrapping the value in %, while XLXHID and
                // DYDJID must match exactly.
                SQL.AppendLine(" and YZZM.XLXSBJDYZZM_XLGGID like :pXLGGID ");
                this.entity.Param.Add("pXLGGID", "%" + this.CurQueryEntity.FieldByName("XLGGID").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                SQL.AppendLine(" and YZZM.XLXSBJDYZZM_DYDJID = :pDYDJID ");
                this.entity.Param.Add("pDYDJID", this.CurQueryEntity.FieldByName("DYDJID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(sWhere))
            {
                SQL.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZM.XLXSBJDYZZM_YZID",sWhere));
                                   
            }
            // In each of the four quantity filters, "0" or "" means unset. BJSLSDY and BJSLSXY
            // bound BJSLXX from below and above, and BJSLZDY and BJSLZXY do the same for BJSLSX.
            // For example, BJSLSDY=100 with BJSLSXY=0 adds only BJSLXX >= 100.
            if (this.CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "0" && this.CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "")
            {
                SQL.AppendLine(" and YZZM.XLXSBJDYZZM_BJSLXX >= :pBJSLSDY ");
                this.entity.Param.Add("pBJSLSDY", this.CurQueryEntity.FieldByName("BJSLSDY").Value.Trim());
            }
            if (this.CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "0" && this.CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "")
            {
                SQL.AppendLine(" and YZZM.XLXSBJDYZZM_BJSLXX <= :pBJSLSXY ");
                this.entity.Param.Add("pBJSLSXY", this.CurQueryEntity.FieldByName("BJSLSXY").Value.Trim());
            }
            if (this.CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "0" && this.CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "")
            {
                SQL.AppendLine(" and YZZM.XLXSBJDYZZM_BJSLSX >= :pBJSLZDY ");
                this.entity.Param.Add("pBJSLZDY", this.CurQueryEntity.FieldByName("BJSLZDY").Value.Trim());
            }
            if (this.CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "0" && this.CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "")
            {
                SQL.AppendLine(" and YZZM.XLXSBJDYZZM_BJSLSX <= :pBJSLZXY ");
                this.entity.Param.Add("pBJSLZXY", this.CurQueryEntity.FieldByName("BJSLZXY").Value.Trim());
            }
            // Both CPMLID lookups are grouped on so the CASE choosing between them can appear in
            // the select list.
            SQL.AppendLine(" group by YZZM.XLXSBJDYZZM_XLXHID, YZZM.XLXSBJDYZZM_XLGGID, YZZM.XLXSBJDYZZM_DYDJID,YZZM.XLXSBJDYZZM_BJSLXX, YZZM.XLXSBJDYZZM_BJSLSX ,AA.XLXSBJTJXHML_CPMLID,BB.XLXSBJTJXHML_CPMLID ");

            SQL.AppendLine(" ) a ");
            SQL.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = CPMLID ");
            SQL.AppendLine(" where 1=1 ");
            // An empty CPMLID adds no filter. The literal value "空" selects groups with no CPMLID
            // (null or a space), and any other value must match exactly after isnull.
            if (!this.CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                if (this.CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                {
                    SQL.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=' '");
                }
                else
                {
                    SQL.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=:pCPMLID");
                    this.entity.Param.Add("pCPMLID", this.CurQueryEntity.FieldByName("CPMLID").Value);
                }
            }


            SQL.AppendLine(" order by XLXSBJDYZZM_XLXHID, XLXSBJDYZZM_XLGGID, XLXSBJDYZZM_DYDJID,XLXSBJDYZZM_BJSLXX, XLXSBJDYZZM_BJSLSX  ");
            // pJGBID is added last but serves both the constant JGBID column in the select list
            // and the inner where clause.
            this.entity.Param.Add("pJGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return SQL.ToString();
        }
        /// <summary>
        /// 初始化GridView
        /// </summary>
        /// <returns></returns>
        private void InitGridView()
        {
            //删除原有的动态列
            for (int i = grdContentGrid.Columns.Count - 1; i >= 0; i--)
                if (grdContentGrid.Columns[i] is BoundField && ((BoundField)grdContentGrid.Columns[i]).DataField.StartsWith("TZYZ_")) grdContentGrid.Columns.RemoveAt(i);
            grdContentGrid.ColumnsEx.RemoveAll(c => c.DataField.StartsWith("TZYZ_"));
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder SQL = new SqlCommandBuilder(db);

            
            SQL.Clear();
            SQL.Add(@"select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            SQL.Add("  from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='M' ");
            SQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(this.PageParam.GetRTrimString("TJYZID")))
            {
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", this.PageParam.GetRTrimString("TJYZID").Trim()));
            }
            SQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            
            SQL.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();

           
            DataSet ds = db.OpenDataSet(SQL);

            // Hands the factor rows to GetSQL so its pivot columns line up one-to-one with the
            // columns added below.
            this.dsTJYS1 = ds;

            txtTJYZList.Value = "";

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                    txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                string title = "";
                int Decimal = 2;
                // JJFS sets the suffix and decimals: "JJ" gives "(元)" and 2, "MX" or "DX" give
                // "(X)" and 4, and any other value gives "(%)" and 2. For example, F1 named N with
                // JJFS "MX" yields header "N", 4 decimals, and list entry "F1|N(X)".
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    title = "(元)";
                    Decimal = 2;
                }
                else
                    if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                    {
                        title = "(X)";
                        Decimal = 4;
                    }
                    else
                    {
                        title = "(%)";
                        Decimal = 2;
                    }

                // The "(X)" suffix is dropped from the header but kept in txtTJYZList. This call
                // resolves to the (field, header, decimals, width) overload, giving a
                // right-aligned number column 80 wide.
                this.AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + title.Replace("(X)",""), Decimal, 80);
                
                txtTJYZList.Value = this.txtTJYZList.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() 
                    + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + title + ",";
            }

            // Drops the trailing comma left by the loop. The list stays "" when no factors were
            // found.
            this.txtTJYZList.Value = this.txtTJYZList.Value.TrimEnd(',');
        }
        /// <summary>
        /// Reads the keys of the selected row, so a row must be selected. It opens TZYZBJMInfo.aspx
        /// with the given action and passes minYZID as XLXSBJDYZZM_YZID, plus both hidden-field
        /// values.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction)
        {
            TPageParams params1 = new TPageParams();
            params1.UrlPath = "TZYZBJMInfo.aspx";
            params1.AddString("XLXSBJDYZZM_JGBID", ((GridView)grdContentGrid).DataKeys[((GridView)grdContentGrid).SelectedIndex]["XLXSBJDYZZM_JGBID"].ToString().Trim());
            params1.AddString("XLXSBJDYZZM_XLXHID", ((GridView)grdContentGrid).DataKeys[((GridView)grdContentGrid).SelectedIndex]["XLXSBJDYZZM_XLXHID"].ToString().Trim());
            params1.AddString("XLXSBJDYZZM_XLGGID", ((GridView)grdContentGrid).DataKeys[((GridView)grdContentGrid).SelectedIndex]["XLXSBJDYZZM_XLGGID"].ToString().Trim());
            params1.AddString("XLXSBJDYZZM_DYDJID", ((GridView)grdContentGrid).DataKeys[((GridView)grdContentGrid).SelectedIndex]["XLXSBJDYZZM_DYDJID"].ToString().Trim());
            params1.AddString("XLXSBJDYZZM_BJSLSX", ((GridView)grdContentGrid).DataKeys[((GridView)grdContentGrid).SelectedIndex]["XLXSBJDYZZM_BJSLSX"].ToString().Trim());
            params1.AddString("XLXSBJDYZZM_BJSLXX", ((GridView)grdContentGrid).DataKeys[((GridView)grdContentGrid).SelectedIndex]["XLXSBJDYZZM_BJSLXX"].ToString().Trim());
            params1.AddString("XLXSBJDYZZM_YZID", ((GridView)grdContentGrid).DataKeys[((GridView)grdContentGrid).SelectedIndex]["minYZID"].ToString().Trim());
            params1.AddString("TJYZList", this.txtTJYZList.Value.Trim());
            params1.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            params1.CallAction = tpCallAction;
            this.OpenDialog(params1);
        }
        /// <summary>
        /// 添加可编辑列
        /// </summary>
        /// <returns></returns>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField c = new BoundField();
            c.DataField = sDataField;
            c.HeaderText = HeadText;
            c.ItemStyle.Width = Width;
            c.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(c);
            gtGridView_Column c1 = new gtGridView_Column();
            c1.DataField = sDataField;
            c1.EditType = TEditType.dit_String;

            grdContentGrid.ColumnsEx.Insert(0, c1);
        }
        /// <summary>
        /// 添加不可编辑列
        /// </summary>
        /// <returns></returns>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField c = new BoundField();
            c.DataField = sDataField;
            c.HeaderText = HeadText;
            c.ItemStyle.Width = Width;
            c.HeaderStyle.Width = Width;
            grdContentGrid.Columns.Add(c);

            gtGridView_Column c1 = new gtGridView_Column();
            c1.DataField = sDataField;
            c1.EditType = TEditType.dit_ReadOnly;
            c1.ShowHint = true;

            grdContentGrid.ColumnsEx.Insert(0, c1);
        }
        /// <summary>
        /// Number overload: the column is right-aligned, read from dit_Number, shows a hint, and
        /// displays NumberDecimalPlace digits.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField c = new BoundField();
            c.DataField = sDataField;
            c.HeaderText = HeadText;
            c.ItemStyle.Width = Width;
            c.HeaderStyle.Width = Width;
            c.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdContentGrid.Columns.Add(c);

            gtGridView_Column c1 = new gtGridView_Column();
            c1.DataField = sDataField;
            c1.EditType= TEditType.dit_Number;
            c1.ShowHint = true;
            c1.NumberDecimalPlace = NumberDecimalPlace;

            grdContentGrid.ColumnsEx.Insert(0, c1);
        }
        /// <summary>
        /// Date overload: width is 125 for TDateTimeEditKinds.DateTime and 72 for any other kind.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField c = new BoundField();
            c.DataField = sDataField;
            c.HeaderText = HeadText;
            c.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            c.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            grdContentGrid.Columns.Add(c);
            gtGridView_Column c1 = new gtGridView_Column();
            c1.DataField = sDataField;
            c1.EditType = TEditType.dit_DateTime;
            c1.DateTimeEditKins = DateTimeKind;

            grdContentGrid.ColumnsEx.Insert(0, c1);
        }
        /// <summary>
        /// The query entity is refreshed before the selected row is opened in Modify mode.
        /// </summary>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            this.InitEntityByCondition();

            OpenInfo(TPageCallAction.Modify);

        }
        /// <summary>
        /// Reloads the grid through the paging path with the current conditions.
        /// </summary>
        protected void btnRefreshDRJGBMX_Click(object sender, EventArgs e)
        {
            this.moduleGV_PageIndexChanging(null, null);
        }
        /// <summary>
        /// Opens the TZYZBJMDRInfo.aspx import dialog for the current JGBID, but only after a JGBID
        /// has been set by a query. It passes btnRefresh1's client ID to the dialog.
        /// </summary>
        protected void btnDR_Click(object sender, EventArgs e)
        {
            this.InitEntityByCondition();

            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.ShowMessage("调价表条件为空，请先进行查询！");
            }
            else
            {
                TPageParams params1 = new TPageParams();
                params1.UrlPath = "TZYZBJMDRInfo.aspx";
                params1.Title = "导入Excel文件";
                params1.AddString("JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
                params1.AddString("btnRefreshCID", this.btnRefresh1.ClientID);
                this.OpenDialog(params1);
            }
        }
        /// <summary>
        /// Confirmation takes two rounds. The first click finds no answer, asks, and returns. On
        /// the next postback, "N" clears the answer and stops, while "Y" clears it and carries on
        /// to the delete.
        /// </summary>
        protected void btnSCSC_Click(object sender, EventArgs e)
        {
            String htmlText = "将删除所有当前查询结果记录，是否继续？";
            this.Confirm.Register("IsQD", htmlText);
            this.Confirm.ShowBtnText = TConfirm.cBtnText.Default;

            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
            {
                Confirm.Clear();
            }


            // An empty factor list means no query has filled the grid's factor columns yet, so
            // nothing is deleted.
            if (this.txtTJYZList.Value.Trim().Equals(""))
            {
                this.ShowMessage("请先查询调价表！");
                return;
            }

            this.InitEntityByCondition();

            // The delete repeats GetSQL's filters (JGBID, XLXHID, XLGGID substring, DYDJID, factor
            // list and quantity bounds). It therefore removes the underlying rows of every group
            // that matches the current conditions, not just the rows on the current grid page.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder SQL = new SqlCommandBuilder(db);
            SQL.Clear();
            SQL.Add("delete from XLXSBJDYZZM");
            SQL.Add(" where 1=1 and  XLXSBJDYZZM_JGBID = :pJGBID  ");
            SQL.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
            {
                SQL.Add(" and XLXSBJDYZZM_XLXHID = :pXLXHID ");
                SQL.ParamByName("pXLXHID").Value = this.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
            {
                SQL.Add(" and XLXSBJDYZZM_XLGGID like :pXLGGID ");
                SQL.ParamByName("pXLGGID").Value = "%" + this.CurQueryEntity.FieldByName("XLGGID").Value.Trim() + "%";
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                SQL.Add(" and XLXSBJDYZZM_DYDJID = :pDYDJID ");
                SQL.ParamByName("pDYDJID").Value = this.CurQueryEntity.FieldByName("DYDJID").Value.Trim();
            }
            if (!this.CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                // A delete has no join, so the CPMLID is found with correlated subqueries in the
                // same order as GetSQL: the XLXSBJTJXHML row with the record's DYDJID first, then
                // the one with DYDJID ' '. The result is checked against XLXSCPML and mapped to a
                // space when absent.
                string sCPML = " and isnull((select max(XLXSCPML_CPMLID) from XLXSCPML where XLXSCPML_CPMLID = isnull("
                    + "(select max(AA.XLXSBJTJXHML_CPMLID) from XLXSBJTJXHML AA where AA.XLXSBJTJXHML_XLXHID = XLXSBJDYZZM_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(XLXSBJDYZZM_DYDJID, ' ')),"
                    + "(select max(BB.XLXSBJTJXHML_CPMLID) from XLXSBJTJXHML BB where BB.XLXSBJTJXHML_XLXHID = XLXSBJDYZZM_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '))),' ')";
                // The literal "空" again stands for "no CPMLID" and compares against a space. Other
                // values compare against :pCPMLID.
                if (this.CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                {
                    SQL.Add(sCPML + "=' '");
                }
                else
                {
                    SQL.Add(sCPML + "=:pCPMLID");
                    SQL.ParamByName("pCPMLID").Value = this.CurQueryEntity.FieldByName("CPMLID").Value;
                }
            }

            string sWhere = TZYZBJAInfo.GetYZIDList(this.txtTJYZList.Value.Trim());
            if (!string.IsNullOrEmpty(sWhere))
            {
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZM_YZID", sWhere));
            }
            if (this.CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "0" && this.CurQueryEntity.FieldByName("BJSLSDY").Value.ToString().Trim() != "")
            {
                SQL.Add(" and XLXSBJDYZZM_BJSLXX  >= :pBJSLSDY ");
                SQL.ParamByName("pBJSLSDY").Value = this.CurQueryEntity.FieldByName("BJSLSDY").Value.Trim();
            }
            if (this.CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "0" && this.CurQueryEntity.FieldByName("BJSLSXY").Value.ToString().Trim() != "")
            {
                SQL.Add(" and XLXSBJDYZZM_BJSLXX  <= :pBJSLSXY ");
                SQL.ParamByName("pBJSLSXY").Value = this.CurQueryEntity.FieldByName("BJSLSXY").Value.Trim();
            }
            if (this.CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "0" && this.CurQueryEntity.FieldByName("BJSLZDY").Value.ToString().Trim() != "")
            {
                SQL.Add(" and XLXSBJDYZZM_BJSLSX  >= :pBJSLZDY ");
                SQL.ParamByName("pBJSLZDY").Value = this.CurQueryEntity.FieldByName("BJSLZDY").Value.Trim();
            }
            if (this.CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "0" && this.CurQueryEntity.FieldByName("BJSLZXY").Value.ToString().Trim() != "")
            {
                SQL.Add(" and XLXSBJDYZZM_BJSLSX  <= :pBJSLZXY ");
                SQL.ParamByName("pBJSLZXY").Value = this.CurQueryEntity.FieldByName("BJSLZXY").Value.Trim();
            }


            // Runs the delete, then reloads the grid through the paging path so the grid shows the
            // remaining rows.
            db.ExecSQL(SQL);
            this.moduleGV_PageIndexChanging(null, null);
        }
        /// <summary>
        /// Casts the base Master to MasterSingleGrid, which gives access to StandardNewButton and
        /// StandardCopyButton.
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)base.Master;
            }
        }
    }
}
