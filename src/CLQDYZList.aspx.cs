/*
 * Lists the factor values stored in XLXSJGBYZZ1 for one JGBID as a grid with one TZYZ_ column per
 * factor, and runs batch set, import, expansion and sync actions on those rows. Page_Load seeds
 * the query entity from page parameters and then queries. GetSQL first calls InitGridView, which
 * reloads the factor list into dsTJYS1, txtTJYZList and txtFirstYZID; the SQL text and the later
 * handlers all read these. The YCLQDCXWSZ and CLYLZDDH query fields switch the row source between
 * XLXSCLQD, XLXSBJYLZDMX and XLXSJGBYZZ1. Each handler that writes data works inside a DBERP
 * transaction and then rebinds the grid through moduleGV_PageIndexChanging.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    /// <summary>
    /// Single-grid list page. Each grid row is a group of XLXSJGBYZZ1 records that share model,
    /// spec, standard, voltage and TJDH, and the group's factor values are spread across
    /// dynamically added columns.
    /// </summary>
    public class CLQDYZList : SingleGridBase
    {
        protected Table CustomButton;
        /// <summary>
        /// Hidden button whose ClientID is passed to the batch-set dialog in btnPLSZ_Click. The
        /// dialog clicks it, and btnRefresh1_Click then applies txtTJYZValue.
        /// </summary>
        protected gtButton btnRefresh1;
        /// <summary>
        /// Hidden button whose ClientID is handed to the import dialogs (btnDRWJ_Click,
        /// btnAXJGZDR_Click) so they can trigger a refresh of this page.
        /// </summary>
        protected gtButton btnRefresh2;
        protected gtToolButton btnPLSZ;
        protected gtToolButton btnDRWJ;
        protected gtToolButton btnTBZJGB;
        protected gtToolButton btnTBSJ;
        protected gtToolButton btnXHJDDZKC;
        protected gtToolButton btnAXJGZDR;
        protected gtToolButton btnACLQDDR;
        protected gtToolButton btnAYSXHKC;
        protected gtGridView ContentGrid;
        /// <summary>
        /// First factor id returned by InitGridView. GetSQL uses it as the placeholder YZID for
        /// pending rows, and the import handlers refuse to run while it is blank.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Comma-separated "YZID|name(unit)" entries built by InitGridView, for example
        /// "F1|N1(元),F2|N2(%)". The delete, query, import and dialog-opening code all derive their
        /// factor id lists from it.
        /// </summary>
        protected HiddenField txtTJYZList;
        /// <summary>
        /// Filled on the client by the batch-set dialog. Each comma entry is split on '|' into
        /// factor id, value and a third flag; "Y" means add to the stored value, anything else
        /// means replace it.
        /// </summary>
        protected HiddenField txtTJYZValue;

        /// <summary>
        /// Entity whose EntityTable.QuerySelSql and Param collection are rebuilt by GetSQL before
        /// every bind.
        /// </summary>
        private CLQDYZ entity = new CLQDYZ();
        private CLQDYZ_M qryEntity = new CLQDYZ_M();
        /// <summary>
        /// Factor rows from the most recent InitGridView call. It starts as an empty DataSet with
        /// no tables, so GetSQL reads Tables[0] only after it has called InitGridView.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();
        /// <summary>
        /// Hides the base Master with a typed cast, so the standard toolbar buttons and Right flags
        /// of MasterSingleGrid can be reached directly.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)((Page)this).Master;
            }
        }
        /// <summary>
        /// Wires the base-class hooks on every request. On the first request only, it also seeds
        /// the query defaults and may run the query at once.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module id and title used by the base class; CheckModule applies the same kind of id
            // check to other modules.
            UMID = 100860017;
            UMName = "按型号规格电压等级标准调表价";

            CurMaster = this.Master;
            ModuleGV = this.ContentGrid;
            CurEntity = this.entity;
            CurQueryEntity = this.qryEntity;

            // Card page for view/insert/edit and the query page opened by the base toolbar.
            sURLTarget = "CLQDYZInfo.aspx";
            sQueryURLTarget = "CLQDYZQuery.aspx";

            PageHeight = 600;
            PageWidth = 750;
            // The five XLXSJGBYZZ1 key columns plus TJDH identify a grouped row. minYZID is the
            // smallest factor id in the group, and RowDataBound and OpenInfo pass it on as the
            // record's YZID.
            DataKeyNames = new string[] { "XLXSJGBYZZ1_JGBID", "XLXSJGBYZZ1_XLXHID", "XLXSJGBYZZ1_XLGGID", "XLXSJGBYZZ1_XLBZID", "XLXSJGBYZZ1_DYDJID", "XLXSJGBYZZ1_TJDH", "minYZID" };

            // Every row carries the same JGBID (GetSQL selects it as :pJGBID), so the column is
            // hidden but still kept as a data key.
            this.ContentGrid.FindColumnByFieldName("XLXSJGBYZZ1_JGBID").Visible = false;

            // Defaults are seeded only on the first request, so query conditions chosen later are
            // not overwritten on postback.
            if ((!this.IsPostBack))
            {
                // A JGBID page parameter wins; otherwise GetDefaultJGBID supplies the lowest
                // matching JGBID, or "" when there is none, which makes GetSQL return no rows.
                if (!this.PageParam.GetRTrimString("JGBID").Equals("")) this.CurQueryEntity.FieldByName("JGBID").Value = this.PageParam.GetRTrimString("JGBID");
                else this.CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
                this.CurQueryEntity.FieldByName("RDT").Value = "False";
                // "True" makes GetSQL match XLXHID exactly (equality or id list) rather than with
                // LIKE '%…%'.
                this.CurQueryEntity.FieldByName("XLXHIDJQPP").Value = "True";
                // YCLQDCXWSZ = "True" switches the grid to XLXSCLQD rows that still lack factor
                // records, and it also disables the toolbar edit buttons in InitControl.
                if (!this.PageParam.GetRTrimString("YCLQDCXWSZ").Equals("")) this.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = this.PageParam.GetRTrimString("YCLQDCXWSZ");
                else this.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value = "False";
                // An SQDH parameter becomes CLYLZDDH, which makes GetSQL and the batch handlers
                // work on the XLXSBJYLZDMX rows of that SQDH.
                if (!this.PageParam.GetRTrimString("SQDH").Equals("")) this.CurQueryEntity.FieldByName("CLYLZDDH").Value = this.PageParam.GetRTrimString("SQDH").Trim();
                if (!this.PageParam.GetRTrimString("XLXHID").Equals("")) this.CurQueryEntity.FieldByName("XLXHID").Value = this.PageParam.GetRTrimString("XLXHID");
            }

            this.CanDeleteCheckedRows = true;

            // Passes the caller's TJYZID on to the query page opened from the toolbar.
            TPageParams tPageParams = new TPageParams();
            tPageParams.AddString("TJYZID", this.PageParam.GetRTrimString("TJYZID"));
            this.QueryPageParam = tPageParams;

            InitPage();

            // If a JGBID was passed, or the base class asks for default execution, the query runs
            // immediately. Otherwise New and Copy only show an alert asking the user to query the
            // price table first.
            if ((!this.IsPostBack))
            {
                if (!this.PageParam.GetRTrimString("JGBID").Equals("")) Master_OnStandardQuery(null, null);
                else
                {
                    if (this.IsDefaultExecute) Master_OnStandardQuery(null, null);
                    else
                    {
                        setBtnVisibled(this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
                        this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                        this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                    }
                }
            }
        }
        /// <summary>
        /// Query handler. It must set QuerySelSql before the base runs, because GetSQL also
        /// refreshes the dynamic columns and the factor hidden fields that the rest of this method
        /// reads.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.entity.EntityTable.QuerySelSql = GetSQL();

            base.Master_OnStandardQuery(sender, e);

            this.entity.GridDataBind(this.ContentGrid, this.tSession);

            // Without a JGBID a new or copied record would have no table to belong to, so New and
            // Copy only alert. Otherwise they open the card form on the client and suppress the
            // postback.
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

            setBtnVisibled(this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            InitControl();

            // Parameters for the new-record form, read after GetSQL has refreshed txtTJYZList and
            // txtFirstYZID, so the form sees the current factor set.
            TPageParams tpp = new TPageParams();
            tpp.AddString("XLXSJGBYZZ1_JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            tpp.AddString("TJYZList", this.txtTJYZList.Value.Trim());
            tpp.AddString("FirstYZID", this.txtFirstYZID.Value.Trim());
            if (!this.PageParam.GetRTrimString("XLXHID").Equals("")) tpp.AddString("XLXHID", this.PageParam.GetRTrimString("XLXHID").Trim());

            base.SetNewFormParam(tpp);
        }
        /// <summary>
        /// Builds the delete for the selected grid row. One grid row stands for several records,
        /// one per factor, so the delete removes every record with the row's JGBID and four keys
        /// whose YZID is among the listed factors.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            string YZIDList = TZYZBJAInfo.GetYZIDList(this.txtTJYZList.Value.Trim());

            this.entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID =:XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID =:XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", YZIDList);
            this.entity.Param.Add("XLXSJGBYZZ1_JGBID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ1_JGBID"].ToString().Trim());
            this.entity.Param.Add("XLXSJGBYZZ1_XLXHID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ1_XLXHID"].ToString().Trim());
            this.entity.Param.Add("XLXSJGBYZZ1_XLGGID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ1_XLGGID"].ToString().Trim());
            this.entity.Param.Add("XLXSJGBYZZ1_XLBZID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ1_XLBZID"].ToString().Trim());
            // DYDJID is passed without Trim, as everywhere else on this page, so a DYDJID stored
            // as a blank keeps that value rather than becoming empty.
            this.entity.Param.Add("XLXSJGBYZZ1_DYDJID", this.ContentGrid.SelectedDataKey["XLXSJGBYZZ1_DYDJID"].ToString());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// After a successful base delete, rebinds with freshly built SQL and clears the selection
        /// so it cannot point at a row that no longer exists. A base failure is passed on as false.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e)) return false;
            this.entity.EntityTable.QuerySelSql = this.GetSQL();
            this.entity.GridDataBind(this.ContentGrid, this.tSession);
            this.ContentGrid.SelectedIndex = -1;
            return true;
        }
        /// <summary>
        /// Rebuilds the SQL before the base pages the grid. Handlers throughout this page call it
        /// with null arguments simply to rebind after writing data.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.entity.EntityTable.QuerySelSql = GetSQL();
            this.ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        /// <summary>
        /// Stores the keys of each data row in LinkPageParam for the base class's row link. minYZID
        /// is passed as XLXSJGBYZZ1_YZID, together with the whole factor list.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                this.LinkPageParam.AddString("XLXSJGBYZZ1_JGBID", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ1_JGBID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSJGBYZZ1_XLXHID", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ1_XLXHID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSJGBYZZ1_XLGGID", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ1_XLGGID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSJGBYZZ1_XLBZID", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ1_XLBZID"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSJGBYZZ1_DYDJID", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGBYZZ1_DYDJID"].ToString());
                this.LinkPageParam.AddString("XLXSJGBYZZ1_YZID", this.ContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());

                this.LinkPageParam.AddString("TJYZList", this.txtTJYZList.Value.Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// In the XLXSCLQD mode and the SQDH mode the rows are not saved records, so all standard
        /// edit buttons are disabled; otherwise they are re-enabled. The Right flags are set only
        /// on the first request.
        /// </summary>
        private void InitControl()
        {
            if (this.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || !string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                if ((!this.IsPostBack))
                {
                    this.Master.RightNewBtn = false;
                    this.Master.RightCopyBtn = false;
                    this.Master.RightViewBtn = false;
                    this.Master.RightEditBtn = false;
                    this.Master.RightDeleteBtn = false;
                }

                this.Master.StandardNewButton.Enabled = false;
                this.Master.StandardCopyButton.Enabled = false;
                this.Master.StandardEditButton.Enabled = false;
                this.Master.StandardDeleteButton.Enabled = false;
                this.Master.StandardViewButton.Enabled = false;
            }
            else
            {
                this.Master.StandardNewButton.Enabled = true;
                this.Master.StandardCopyButton.Enabled = true;
                this.Master.StandardEditButton.Enabled = true;
                this.Master.StandardDeleteButton.Enabled = true;
                this.Master.StandardViewButton.Enabled = true;
            }
        }
        /// <summary>
        /// 判断模块是否存在
        /// </summary>
        /// <param name="sUMID">模块编号，启用且有打开权限才是存在</param>
        private bool CheckModule(string sUMID)
        {
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight tright = OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return DSActiveModule.IsActiveModule(iUMID) && tright.Open;
        }
        /// <summary>
        /// TBZJGB shows only when an XLJGBID was passed and the table being viewed is the JGBID the
        /// page was opened with. TBSJ shows only for a single TJYZID, outside the SQDH mode, when
        /// module 100860041 passes CheckModule.
        /// </summary>
        private void setBtnVisibled(string sJGBID)
        {
            #region 同步至源报价
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLJGBID")) && PageParam.GetRTrimString("JGBID").Equals(sJGBID)) btnTBZJGB.Visible = true;
            else btnTBZJGB.Visible = false;
            #endregion
            #region 同步至金额表
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")) && !PageParam.GetRTrimString("TJYZID").Contains(",")
                && this.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim().Equals("")
                && CheckModule("100860041")) btnTBSJ.Visible = true;
            else btnTBSJ.Visible = false;
            #endregion
        }
        /// <summary>
        /// Builds the grid query in three nested levels. The innermost level "tmp" holds filtered
        /// per-factor records. The middle level "a" groups them by key and pivots each factor into
        /// a TZYZ_ column. The outer level adds names, applies the zero/non-zero filters and sorts.
        /// Parameters are added to entity.Param as the text grows.
        /// </summary>
        private string GetSQL()
        {
            // Called before any query field is read, as in every handler on this page.
            base.InitEntityByCondition();

            // Must run before the loops below, which read dsTJYS1, and before txtTJYZList is read
            // on the next line.
            InitGridView();

            string YZIDList = TZYZBJAInfo.GetYZIDList(this.txtTJYZList.Value.Trim());

            StringBuilder SqlScript = new StringBuilder();
            // JGBID is selected as the parameter because the inner levels do not carry it. XLBZ
            // joins id and name with '|' into one display column.
            SqlScript.AppendLine("select :pJGBID as XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,RTRIM(XLXSJGBYZZ1_XLBZID)|| '|' || XLBZ_XLBZLXMC as XLBZ,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_TJDH");
            SqlScript.AppendLine(" ,case when CPMLID is not null then rtrim(CPMLID)||'|'||XLXSCPML_CPMLMC else ' ' end as CPMLMC ");
            SqlScript.AppendLine(" ,minYZID");
            // One output column per factor, in the order InitGridView read them (YZID, then XSXH).
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                SqlScript.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // WHR and WHSJ are real columns only when XSWHR holds. Otherwise blank placeholders
            // keep the result shape stable.
            if (XSWHR())
            {
                SqlScript.AppendLine(" , WHR, WHSJ ");
            }
            else
            {
                SqlScript.AppendLine(" ,' ' as WHR, ' ' as WHSJ ");
            }
            SqlScript.AppendLine(" from ");
            SqlScript.AppendLine(" ( ");
            // Groups the per-factor records into one row per key set. min(YZID) gives the minYZID
            // data key.
            SqlScript.AppendLine(" select XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID, XLXSJGBYZZ1_TJDH,CLQDXH,CPMLID,min(XLXSJGBYZZ1_YZID) as minYZID ");
            if (XSWHR())
            {
                SqlScript.AppendLine(" , WHR,WHSJ ");
            }
            // Pivot step. For example, if a group has records (F1, 2.5) and (F2, -1), then TZYZ_F1
            // = 2.5, TZYZ_F2 = -1, and every other listed factor gets 0 because of ELSE 0.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                SqlScript.AppendLine(string.Format(",sum(CASE XLXSJGBYZZ1_YZID WHEN '{0}' THEN XLXSJGBYZZ1_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            SqlScript.AppendLine(" from ");
            SqlScript.AppendLine(" (");
            // isnull turns a missing TJDH into ' ' so those records group together. CPMLID takes
            // the catalogue entry matched on the row's DYDJID (AA) first and the one with a blank
            // DYDJID (BB) second.
            SqlScript.AppendLine("   select distinct XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,isnull(XLXSJGBYZZ1_TJDH,' ') as XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ");
            SqlScript.AppendLine(",case when AA.XLXSBJTJXHML_CPMLID is not null then AA.XLXSBJTJXHML_CPMLID else BB.XLXSBJTJXHML_CPMLID end as CPMLID ");
            if (XSWHR())
            {
                SqlScript.AppendLine(" ,XLXSJGBYZZ1_WHR as WHR,XLXSJGBYZZ1_WHSJ as WHSJ ");
            }
            // XLXSCLQD mode: lists ZZZZ rows that have no record for any listed factor. Each row
            // is given txtFirstYZID as its YZID and 0 as its value, so it appears once with zeros.
            if (this.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
            {
                string[] yzIDList = this.txtTJYZList.Value.Split(',');

                // XLXSCLQD_XH becomes CLQDXH, which is used for ordering in this mode.
                SqlScript.AppendLine(" ,XLXSCLQD_XH as CLQDXH from (");
                SqlScript.AppendLine(" select :pJGBID as XLXSJGBYZZ1_JGBID,XLXSCLQD_XLXHID as XLXSJGBYZZ1_XLXHID,XLXSCLQD_XLGGID as XLXSJGBYZZ1_XLGGID,XLXSCLQD_XLBZID as XLXSJGBYZZ1_XLBZID,XLXSCLQD_DYDJID as XLXSJGBYZZ1_DYDJID,:pFirstYZID as XLXSJGBYZZ1_YZID,0 as XLXSJGBYZZ1_YZZ ,XLXSCLQD_XH,' ' AS XLXSJGBYZZ1_TJDH");
                this.entity.Param.Add("pFirstYZID", this.txtFirstYZID.Value.Trim());
                SqlScript.AppendLine("   from XLXSCLQD ");
                SqlScript.AppendLine("   where 1=1 ");
                // Adds one NOT EXISTS clause per factor entry, with only the id part before '|'
                // bound. For "F1|a,F2|b", pYZID0 = F1 and pYZID1 = F2, and a row is listed only if
                // neither F1 nor F2 already has a record for it.
                for (int i = 0; i < yzIDList.Length; i++)
                {
                    SqlScript.AppendLine("   and not exists(select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID = :pJGBID ");
                    SqlScript.AppendLine(" and XLXSJGBYZZ1_YZID=:pYZID" + i + " ");
                    this.entity.Param.Add("pYZID" + i, yzIDList[i].Split('|')[0]);
                    SqlScript.AppendLine("                 and XLXSJGBYZZ1_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSCLQD_XLGGID and XLXSJGBYZZ1_XLBZID=XLXSCLQD_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSCLQD_DYDJID)");
                }
                SqlScript.AppendLine(" and XLXSCLQD_WPID='ZZZZ' ) YZZ1");
            }
            else if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                SqlScript.AppendLine(" ,0 as CLQDXH from ( ");
                SqlScript.AppendLine("  select :pJGBID as XLXSJGBYZZ1_JGBID,XLXSBJYLZDMX_XLXHID as XLXSJGBYZZ1_XLXHID,");
                SqlScript.AppendLine("         XLXSBJYLZDMX_XLGGID as XLXSJGBYZZ1_XLGGID,XLXSBJYLZDMX_XLBZID as XLXSJGBYZZ1_XLBZID,");
                SqlScript.AppendLine("         XLXSBJYLZDMX_DYDJID as XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_TJDH,");
                SqlScript.AppendLine("   case when isnull(XLXSJGBYZZ1_YZID,' ') = ' ' then  :pFirstYZID else  XLXSJGBYZZ1_YZID end as XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ");
                this.entity.Param.Add("pFirstYZID", this.txtFirstYZID.Value.Trim());
                SqlScript.AppendLine("         from (");
                SqlScript.AppendLine("         select distinct  ");
                SqlScript.AppendLine("         XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_YZID,isnull(XLXSJGBYZZ1_YZZ,0) as XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH  ");
                SqlScript.AppendLine("         from XLXSBJYLZDMX   ");
                SqlScript.AppendLine("         left join XLXSJGBYZZ1 on XLXSJGBYZZ1_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBYZZ1_XLGGID = XLXSBJYLZDMX_XLGGID   ");
                SqlScript.AppendLine("                               and XLXSJGBYZZ1_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBYZZ1_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSJGBYZZ1_JGBID = :pJGBID   ");
                // The factor restriction sits in the join condition, so a row whose only records
                // belong to other factors still appears as a pending row rather than being
                // dropped.
                if (!string.IsNullOrEmpty(YZIDList))
                {
                    SqlScript.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", YZIDList));
                }
                SqlScript.AppendLine("         where XLXSBJYLZDMX_SQDH = :pSQDH  ");
                SqlScript.AppendLine("         ) ab ");
                SqlScript.AppendLine("         ) YZZ1 ");

                this.entity.Param.Add("pSQDH", this.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim());
            }
            else SqlScript.AppendLine("   ,0 as CLQDXH  from XLXSJGBYZZ1 YZZ1");          
            // Lookup joins that supply the filter columns. XLGGB is matched after replacing '*'
            // with '×' in the spec id and on the model's XLGGJDGZ, with '0' when the model has
            // none.
            SqlScript.AppendLine("    left join XLXHB on XLXHB_XLXHID=YZZ1.XLXSJGBYZZ1_XLXHID");
            SqlScript.AppendLine("    left join XLDYDJB on XLDYDJB_DYDJID=YZZ1.XLXSJGBYZZ1_DYDJID");
            SqlScript.AppendLine("    left join XLGGB on XLGGB_XLGGID=REPLACE(YZZ1.XLXSJGBYZZ1_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
            SqlScript.AppendLine("    left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
            SqlScript.AppendLine("   left join XLXSBJTJXHML AA on AA.XLXSBJTJXHML_XLXHID = YZZ1.XLXSJGBYZZ1_XLXHID and AA.XLXSBJTJXHML_DYDJID = isnull(YZZ1.XLXSJGBYZZ1_DYDJID, ' ')  ");
            SqlScript.AppendLine("   left join XLXSBJTJXHML BB on BB.XLXSBJTJXHML_XLXHID = YZZ1.XLXSJGBYZZ1_XLXHID and BB.XLXSBJTJXHML_DYDJID = ' '   ");
            // With no JGBID the query still compiles but returns nothing.
            if (string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                SqlScript.AppendLine(" where 1<>1 ");
            }
            else
            {
                SqlScript.AppendLine(" where YZZ1.XLXSJGBYZZ1_JGBID = :pJGBID ");
            }
            // With exact matching off, XLXHID is a substring match. With it on, two or more
            // comma-separated ids go through GetWhereEqual as a list, and a single id is compared
            // with '='.
            if (!(this.CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE")))
            {
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    SqlScript.AppendLine(" and YZZ1.XLXSJGBYZZ1_XLXHID like :pXLXHID ");
                    this.entity.Param.Add("pXLXHID", "%" + this.CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                string sXLXHIDList = this.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!string.IsNullOrEmpty(sXLXHIDList))
                {
                    string[] sXLXHIDs = sXLXHIDList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (sXLXHIDs.Length >= 2)
                    {
                        SqlScript.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZ1_XLXHID", sXLXHIDList));
                    }
                    else
                    {
                        SqlScript.AppendLine(" and YZZ1.XLXSJGBYZZ1_XLXHID = :pXLXHID ");
                        this.entity.Param.Add("pXLXHID", sXLXHIDList);
                    }
                }
            }
            // DYDJID, XLTXID and CZCL go through GetWhereEqual, so each may hold a list of ids.
            // The other filters below bind one value each.
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
            {
                SqlScript.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZ1_DYDJID", this.CurQueryEntity.FieldByName("DYDJID").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("TJDH").Value.Trim()))
            {
                SqlScript.AppendLine(" and YZZ1.XLXSJGBYZZ1_TJDH = :pTJDH ");
                this.entity.Param.Add("pTJDH", this.CurQueryEntity.FieldByName("TJDH").Value.Trim());
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CPYT").Value.Trim()))
            {
                SqlScript.AppendLine(" and XLXHB_CPYT = :pCPYT ");
                this.entity.Param.Add("pCPYT", this.CurQueryEntity.FieldByName("CPYT").Value.Trim());
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
            {
                SqlScript.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXHB_XLTXID", this.CurQueryEntity.FieldByName("XLTXID").Value.Trim()));
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CZCL").Value.Trim()))
            {
                SqlScript.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXHB_KZCLID", this.CurQueryEntity.FieldByName("CZCL").Value.Trim()));
            }
            // RDT only narrows results. A model with no RDT value counts as 'N' and is excluded
            // when the flag is set.
            if (this.CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
            {
                SqlScript.AppendLine(" and isnull(XLXHB_RDT,'N')='Y' ");
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
            {
                SqlScript.AppendLine(" and XLXHB_DTCLID = :pDTCLID ");
                this.entity.Param.Add("pDTCLID", this.CurQueryEntity.FieldByName("DTCLID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
            {
                SqlScript.AppendLine(" and XLDYDJB_DYDJFL = :pDYDJFL ");
                this.entity.Param.Add("pDYDJFL", this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim());
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
            {
                SqlScript.AppendLine(" and XLGGB_XXJGID = :pXLJGID ");
                this.entity.Param.Add("pXLJGID", this.CurQueryEntity.FieldByName("XLJGID").Value.Trim());
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLGG").Value.Trim()))
            {
                SqlScript.AppendLine(" and YZZ1.XLXSJGBYZZ1_XLGGID like :pXLGGID ");
                this.entity.Param.Add("pXLGGID", "%" + this.CurQueryEntity.FieldByName("XLGG").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLBZID").Value.Trim()))
            {
                SqlScript.AppendLine(" and YZZ1.XLXSJGBYZZ1_XLBZID = :pXLBZID ");
                this.entity.Param.Add("pXLBZID", this.CurQueryEntity.FieldByName("XLBZID").Value.Trim());
            }
            // Keeps only the listed factors. In the XLXSCLQD mode the placeholder YZID is
            // txtFirstYZID, which is itself in the list.
            if (!string.IsNullOrEmpty(YZIDList))
            {
                SqlScript.AppendLine(" and " + CMISproDataBase.GetWhereEqual("YZZ1.XLXSJGBYZZ1_YZID", YZIDList));
            }
            // The bounds are skipped when empty or "0". When a bound is set, rows with no matching
            // XLDTJMZHB entry have a null DTJM1 and fail the comparison.
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !this.CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
            {
                SqlScript.AppendLine(" and XLDTJMZHB_DTJM1>=:pZJMS ");
                this.entity.Param.Add("pZJMS", this.CurQueryEntity.FieldByName("ZJMS").Value.Trim());
            }
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
            {
                SqlScript.AppendLine(" and XLDTJMZHB_DTJM1<=:pZJMZ ");
                this.entity.Param.Add("pZJMZ", this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim());
            }
            // Closes the per-factor level and groups. When shown, WHR and WHSJ are part of the
            // group key, so they can appear as plain columns.
            SqlScript.AppendLine("   ) tmp");
            SqlScript.AppendLine(" group by XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_TJDH,CPMLID,CLQDXH");
            if (XSWHR())
            {
                SqlScript.AppendLine(" , WHR, WHSJ ");
            }
            SqlScript.AppendLine(" ) a ");
            SqlScript.AppendLine(" left join XLBZ on XLBZ_XLBZID=XLXSJGBYZZ1_XLBZID ");
            // Outside the XLXSCLQD mode, XLXSCLQD is joined only to supply XLXSCLQD_XH for the
            // ORDER BY below.
            if (!this.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                SqlScript.AppendLine(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ1_XLGGID and XLXSCLQD_XLBZID=XLXSJGBYZZ1_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ1_DYDJID");
            SqlScript.AppendLine(" left join XLXSCPML on XLXSCPML_CPMLID = CPMLID ");
            SqlScript.AppendLine(" where 1=1 ");
            // YZZWSZ picks the factors whose id appears in its text and keeps rows where any of
            // them is zero. With F1 and F2 picked, the clause is "and ( TZYZ_F1 = 0 or TZYZ_F2 = 0
            // )". If no factor id appears in it, no clause is added.
            if (!this.CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().Equals(""))
            {
                if (dsTJYS1.Tables[0].Rows.Count > 0)
                {
                    string s = "";
                    for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
                    {
                        if (this.CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().Contains(dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()))
                        {
                            if (!s.Equals("")) s += " or ";
                            s += string.Format("  TZYZ_{0} = 0  ", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim());
                        }
                    }
                    if (!s.Equals(""))
                    {
                        SqlScript.AppendLine(" and ( ");
                        SqlScript.AppendLine(s);
                        SqlScript.AppendLine(" )");
                    }
                }
            }
            // Mirror of the block above: keeps rows where any picked factor is non-zero.
            if (!this.CurQueryEntity.FieldByName("YZZYSZ").Value.Trim().Equals(""))
            {
                if (dsTJYS1.Tables[0].Rows.Count > 0)
                {
                    string s = "";
                    for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
                    {
                        if (this.CurQueryEntity.FieldByName("YZZYSZ").Value.Trim().Contains(dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()))
                        {
                            if (!s.Equals("")) s += " or ";
                            s += string.Format("  TZYZ_{0} <> 0  ", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim());
                        }
                    }
                    if (!s.Equals(""))
                    {
                        SqlScript.AppendLine(" and ( ");
                        SqlScript.AppendLine(s);
                        SqlScript.AppendLine(" )");
                    }
                }
            }
            // The literal "空" selects rows with no catalogue (null or blank XLXSCPML_CPMLID). Any
            // other non-empty value must equal it.
            if (!this.CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
            {
                if (this.CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                {
                    SqlScript.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=' '");
                }
                else
                {
                    SqlScript.AppendLine("and isnull(XLXSCPML_CPMLID,' ')=:pCPMLID");
                    this.entity.Param.Add("pCPMLID", this.CurQueryEntity.FieldByName("CPMLID").Value);
                }
            }
            // Keeps rows with an XLXSCLQD entry whose JGCZBID matches any listed item. "P1|V2,P3"
            // gives (JGCZBID=P1 and JGCZBBBID=V2) or (JGCZBID=P3). The "1<>1" seed keeps the OR
            // chain valid, and items with more than two '|' parts add nothing.
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                SqlScript.AppendLine(@"
 and exists( select 1 from XLXSCLQD where XLXSCLQD_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ1_XLGGID and XLXSCLQD_XLBZID=XLXSJGBYZZ1_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ1_DYDJID ");
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
                {
                    string[] sXLJGCZBIDs = this.CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split(',');
                    SqlScript.AppendLine(" and ( 1<>1 ");
                    for (int i = 0; i < sXLJGCZBIDs.Length; i++)
                    {
                        string[] sXLJGCZBID_BBIDs = sXLJGCZBIDs[i].Split('|');
                        if (sXLJGCZBID_BBIDs.Length == 2)
                        {
                            SqlScript.AppendLine(string.Format(" or (XLXSCLQD_JGCZBID=:pJGCZBID{0} and XLXSCLQD_JGCZBBBID=:pJGCZBBBID{0} ) ", i));
                            this.entity.Param.Add("pJGCZBID" + i, sXLJGCZBID_BBIDs[0]);
                            this.entity.Param.Add("pJGCZBBBID" + i, sXLJGCZBID_BBIDs[1]);
                        }
                        else if (sXLJGCZBID_BBIDs.Length == 1)
                        {
                            SqlScript.AppendLine(string.Format(" or (XLXSCLQD_JGCZBID=:pJGCZBID{0} ) ", i));
                            this.entity.Param.Add("pJGCZBID" + i, sXLJGCZBID_BBIDs[0]);
                        }
                    }
                    SqlScript.AppendLine(" ) ");
                }
                SqlScript.AppendLine(@"
 )");
            }
            // Sorts by model, then by the XLXSCLQD sequence: the joined XLXSCLQD_XH normally, or
            // the CLQDXH carried from the inner level in the XLXSCLQD mode.
            if (!this.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE"))
                SqlScript.AppendLine(" order by XLXSJGBYZZ1_XLXHID,XLXSCLQD_XH");
            else SqlScript.AppendLine(" order by XLXSJGBYZZ1_XLXHID,CLQDXH");

            // pJGBID is used at every level and in the select list, so it is bound once here,
            // after all the text has been built.
            this.entity.Param.Add("pJGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());

            return SqlScript.ToString();
        }
        /// <summary>
        /// Rebuilds the factor-dependent grid columns and the hidden factor fields from XLXSTZYZ
        /// for the current JGBID.
        /// </summary>
        private void InitGridView()
        {
            //删除原有的动态列
            for (int i = this.ContentGrid.Columns.Count - 1; i >= 0; i--)
            {
                // Walks backwards so that RemoveAt does not shift the indexes still to be visited.
                // Static columns are kept; only TZYZ_, WHR and WHSJ columns are dropped.
                BoundField bf = this.ContentGrid.Columns[i] as BoundField;
                if (bf != null && (bf.DataField.StartsWith("TZYZ_") || bf.DataField == "WHR" || bf.DataField == "WHSJ")) this.ContentGrid.Columns.RemoveAt(i);
            }
            this.ContentGrid.ColumnsEx.RemoveAll(c => c.DataField.StartsWith("TZYZ_") || c.DataField == "WHR" || c.DataField == "WHSJ");
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);

            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            // Only factors of MXBH 'JZJ' with TJYS '1' belong to this table. A TJYZID page
            // parameter, possibly a list, narrows them further.
            sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            sql.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet dsTJYS = db.OpenDataSet(sql);
            this.dsTJYS1 = dsTJYS;

            // The list is rebuilt from empty each time, so it always matches the columns just
            // added.
            this.txtTJYZList.Value = "";
            for (int i = 0; i < dsTJYS.Tables[0].Rows.Count; i++)
            {
                if (i == 0) this.txtFirstYZID.Value = dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string JJFS = "";

                // JJ factors get 5 decimals and a "(元)" suffix; JD and KD get "(%)"; any other
                // method keeps 2 decimals and no suffix. The suffix goes into both the header and
                // the txtTJYZList entry.
                int textDecmical = 2;
                if (dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    textDecmical = 5;
                    JJFS = "(元)";
                }
                else if ((dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD")) || (dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD")))
                {
                    JJFS = "(%)";
                }
                AddColumn("TZYZ_" + dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()
                    , dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + JJFS, textDecmical, 80);

                this.txtTJYZList.Value = this.txtTJYZList.Value + dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + dsTJYS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + JJFS + ","; //记录因子清单
            }
            // Drops the trailing comma left by the loop, for example "F1|N1(元)," becomes
            // "F1|N1(元)".
            this.txtTJYZList.Value = this.txtTJYZList.Value.TrimEnd(',');

            // Maintainer columns are added only under the same XSWHR condition that makes GetSQL
            // select real WHR and WHSJ values.
            if (XSWHR())
            {
                AddColumn("WHR", "维护人", 72);
                AddColumn("WHSJ", "维护时间", TDateTimeEditKinds.DK_DATETIME);
            }
        }
        /// <summary>
        /// Returns the lowest JGBID of MXBH 'JZJ' with TJYS '1', or "" when none exists.
        /// </summary>
        private string GetDefaultJGBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);

            sql.Add("SELECT XLXSJGB_JGBID from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='1' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else return "";
        }
        /// <summary>
        /// Looks up a factor's name by MXBH and id, returning "" when no row matches. It is used
        /// for dialog texts and the exported factor-name column.
        /// </summary>
        public static string GetTJYZMC(string sTJYZID, string sMXBH)
        {
            string TJYZMC = "";

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);
            sql.Clear();
            sql.Add(" select XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = :pMXBH and XLXSTZYZ_YZID = :pYZID ");
            sql.ParamByName("pMXBH").Value = sMXBH;
            sql.ParamByName("pYZID").Value = sTJYZID;
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                TJYZMC = ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim();
            }

            return TJYZMC;
        }
        /// <summary>
        /// Opens the card page for the selected row, passing its keys, minYZID as YZID, the factor
        /// list and the mode flag. A grid row must be selected, since SelectedIndex indexes
        /// DataKeys.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sYCLQDCXWSZ)
        {
            TPageParams pageParam = new TPageParams();
            pageParam.UrlPath = "CLQDYZInfo.aspx";
            pageParam.AddString("XLXSJGBYZZ1_JGBID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_JGBID"].ToString().Trim());
            pageParam.AddString("XLXSJGBYZZ1_XLXHID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLXHID"].ToString().Trim());
            pageParam.AddString("XLXSJGBYZZ1_XLGGID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLGGID"].ToString().Trim());
            pageParam.AddString("XLXSJGBYZZ1_XLBZID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLBZID"].ToString().Trim());
            pageParam.AddString("XLXSJGBYZZ1_DYDJID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_DYDJID"].ToString());
            pageParam.AddString("XLXSJGBYZZ1_YZID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["minYZID"].ToString().Trim());

            pageParam.AddString("TJYZList", this.txtTJYZList.Value.Trim());

            pageParam.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            // BJDID is passed through only when the caller supplied it.
            if (this.PageParam.ContainsKey("BJDID")) pageParam.AddString("BJDID", PageParam.GetRTrimString("BJDID"));

            pageParam.CallAction = tpCallAction;

            this.OpenDialog(pageParam);
        }
        /// <summary>
        /// Same as the overload above, but the caller names the YZID to open instead of minYZID.
        /// </summary>
        private void OpenInfo(TPageCallAction tpCallAction, string sYCLQDCXWSZ, string sYZID)
        {
            TPageParams pageParam = new TPageParams();
            pageParam.UrlPath = "CLQDYZInfo.aspx";
            pageParam.AddString("XLXSJGBYZZ1_JGBID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_JGBID"].ToString().Trim());
            pageParam.AddString("XLXSJGBYZZ1_XLXHID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLXHID"].ToString().Trim());
            pageParam.AddString("XLXSJGBYZZ1_XLGGID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLGGID"].ToString().Trim());
            pageParam.AddString("XLXSJGBYZZ1_XLBZID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLBZID"].ToString().Trim());
            pageParam.AddString("XLXSJGBYZZ1_DYDJID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_DYDJID"].ToString());
            pageParam.AddString("XLXSJGBYZZ1_YZID", sYZID);

            pageParam.AddString("TJYZList", this.txtTJYZList.Value.Trim());

            pageParam.AddString("YCLQDCXWSZ", sYCLQDCXWSZ);
            if (this.PageParam.ContainsKey("BJDID")) pageParam.AddString("BJDID", PageParam.GetRTrimString("BJDID"));

            pageParam.CallAction = tpCallAction;

            this.OpenDialog(pageParam);
        }
        /// <summary>
        /// Returns the YZID of the first record the database finds for the selected row among the
        /// listed factors, or "" when none exists. The SQDH mode uses this to choose between edit
        /// and insert.
        /// </summary>
        private string GetCLFirstYZ()
        {
            string JGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_JGBID"].ToString().Trim();
            string XLXHID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLXHID"].ToString().Trim();
            string XLGGID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLGGID"].ToString().Trim();
            string XLBZID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_XLBZID"].ToString().Trim();
            string DYDJID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGBYZZ1_DYDJID"].ToString().Trim();
            string YZIDList = TZYZBJAInfo.GetYZIDList(this.txtTJYZList.Value.Trim());
            string sql = @"select XLXSJGBYZZ1_YZID from XLXSJGBYZZ1 where XLXSJGBYZZ1_XLXHID = :pXLXHID and XLXSJGBYZZ1_XLGGID = :pXLGGID
                                            and XLXSJGBYZZ1_XLBZID = :pXLBZID and XLXSJGBYZZ1_DYDJID =:pDYDJID  and XLXSJGBYZZ1_JGBID = :pJGBID  and" + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", YZIDList);
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder cursql = new SqlCommandBuilder(db);
            cursql.Add(sql);
            cursql.ParamByName("pXLXHID").Value = XLXHID;
            cursql.ParamByName("pXLGGID").Value = XLGGID;
            cursql.ParamByName("pXLBZID").Value = XLBZID;
            cursql.ParamByName("pDYDJID").Value = DYDJID;
            cursql.ParamByName("pJGBID").Value = JGBID;

            DataSet ds = db.OpenDataSet(cursql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else return "";
        }

        /// <summary>
        /// True only when exactly one TJYZID was passed (non-empty, no comma) and neither the SQDH
        /// mode nor the XLXSCLQD mode is active. That single-factor case is the only one where
        /// maintainer columns are shown.
        /// </summary>
        private bool XSWHR()
        {
            if (!this.PageParam.GetRTrimString("TJYZID").Equals("")
                && !this.PageParam.GetRTrimString("TJYZID").Contains(",")
                && string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim())
                && !this.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value.Trim().ToUpper().Equals("TRUE")) return true;
            else return false;
        }
        /// <summary>
        /// Returns the factor's XLXSTZYZ_YZZJDKCJSFS, or "M" when the factor is not found.
        /// btnTJYZJDKC_Click treats "M" as multiply, "D" as divide, and any other value as
        /// unchanged.
        /// </summary>
        public static string GetYZZJDKCJSFS(string sYZID)
        {
            string TJYZMC = "M";

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);
            sql.Clear();
            sql.Add(" select XLXSTZYZ_YZZJDKCJSFS from XLXSTZYZ where XLXSTZYZ_YZID = :pYZID ");
            sql.ParamByName("pYZID").Value = sYZID;
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                TJYZMC = ds.Tables[0].Rows[0]["XLXSTZYZ_YZZJDKCJSFS"].ToString().Trim();
            }

            return TJYZMC;
        }

        /// <summary>
        /// In the XLXSCLQD mode the row has no record yet, so it opens insert. In the SQDH mode it
        /// edits the first existing record, or inserts when there is none. Otherwise it opens a
        /// read-only view.
        /// </summary>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            base.InitEntityByCondition();
            if (this.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True") OpenInfo(TPageCallAction.ShowPageDialogInsert, "Y");
            else if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
            {
                string YZ1 = GetCLFirstYZ();
                if (!YZ1.Equals("")) OpenInfo(TPageCallAction.ShowPageDialogEdit, "N", YZ1);
                else OpenInfo(TPageCallAction.ShowPageDialogInsert, "Y");
            }
            else OpenInfo(TPageCallAction.ShowPageDialogView, "N");
        }
        /// <summary>
        /// Applies the dialog's txtTJYZValue entries. With checked rows, only those rows are
        /// changed, record by record; with no check, every row matching the current query is
        /// changed by set-based SQL. Each branch commits once or rolls back everything, then
        /// rebinds.
        /// </summary>
        protected void btnRefresh1_Click(object sender, EventArgs e)
        {
            base.InitEntityByCondition();

            //选中行更改
            if (!this.ContentGrid.CheckedRowIndexs.Equals(""))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder td = new SqlCommandBuilder(db);

                try
                {
                    db.BeginTrans();

                    // CheckedRowIndexs holds comma-separated grid row indexes, and each index is
                    // turned into data keys.
                    string[] sCheckedRowIndexList = this.ContentGrid.CheckedRowIndexs.Split(',');
                    for (int j = 0; j < sCheckedRowIndexList.Length; j++)
                    {
                        string JGBID = this.ContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckedRowIndexList[j])]["XLXSJGBYZZ1_JGBID"].ToString().Trim();
                        string XLXHID = this.ContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckedRowIndexList[j])]["XLXSJGBYZZ1_XLXHID"].ToString().Trim();
                        string XLGGID = this.ContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckedRowIndexList[j])]["XLXSJGBYZZ1_XLGGID"].ToString().Trim();
                        string XLBZID = this.ContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckedRowIndexList[j])]["XLXSJGBYZZ1_XLBZID"].ToString().Trim();
                        string DYDJID = this.ContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckedRowIndexList[j])]["XLXSJGBYZZ1_DYDJID"].ToString().Trim();
                        string TJDH = this.ContentGrid.DataKeys[CMISproConvert.StrToInt(sCheckedRowIndexList[j])]["XLXSJGBYZZ1_TJDH"].ToString().Trim();

                        string[] TJYZIDList = this.txtTJYZValue.Value.Split(',');
                        for (int i = 0; i < TJYZIDList.Length; i++)
                        {
                            // Blank entries, such as one left by a trailing comma, are skipped.
                            if (!TJYZIDList[i].Trim().Equals(""))
                            {
                                bool isUpdate = false;
                                // In the SQDH mode a checked row may have no record for this
                                // factor. isUpdate becomes true when none exists, and that leads
                                // to an insert below.
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                                {
                                    SqlCommandBuilder sql = new SqlCommandBuilder(db);
                                    sql.Add(@"select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_XLXHID = :pXLXHID and XLXSJGBYZZ1_XLGGID = :pXLGGID
                                            and XLXSJGBYZZ1_XLBZID = :pXLBZID and XLXSJGBYZZ1_DYDJID =:pDYDJID  and XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_YZID = :pYZID ");
                                    sql.ParamByName("pXLXHID").Value = XLXHID;
                                    sql.ParamByName("pXLGGID").Value = XLGGID;
                                    sql.ParamByName("pXLBZID").Value = XLBZID;
                                    sql.ParamByName("pDYDJID").Value = DYDJID;
                                    sql.ParamByName("pJGBID").Value = JGBID;
                                    sql.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0].Trim();
                                    if (db.OpenDataSet(sql).Tables[0].Rows.Count == 0) isUpdate = true;
                                }

                                // Insert path, used in the XLXSCLQD mode (rows shown there lack
                                // records) or when the record is missing. StrToFloat turns a
                                // non-numeric value into 0.
                                if (this.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True" || (isUpdate))
                                {
                                    td.Clear();
                                    td.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                                    td.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                                    td.ParamByName("pJGBID").Value = JGBID;
                                    td.ParamByName("pXLXHID").Value = XLXHID;
                                    td.ParamByName("pXLGGID").Value = XLGGID;
                                    td.ParamByName("pXLBZID").Value = XLBZID;
                                    td.ParamByName("pDYDJID").Value = DYDJID;
                                    td.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0].Trim();
                                    td.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZIDList[i].Split('|')[1], 0d);
                                    td.ParamByName("pWHR").Value = tSession.UserName;
                                    td.ParamByName("pWHRID").Value = tSession.UserId;
                                    td.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                    db.ExecSQL(td);
                                }
                                else
                                {
                                    // Existing record with a flag other than "Y": it is deleted
                                    // and re-inserted with the new value and the row's TJDH, which
                                    // replaces the value. An entry with fewer than three '|' parts
                                    // throws here, and the catch rolls back.
                                    if (!TJYZIDList[i].Split('|')[2].Equals("Y"))
                                    {
                                        td.Clear();
                                        td.Add("delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_XLXHID=:pXLXHID and XLXSJGBYZZ1_XLGGID=:pXLGGID ");
                                        td.Add("   and XLXSJGBYZZ1_XLBZID=:pXLBZID and XLXSJGBYZZ1_DYDJID=:pDYDJID ");
                                        td.Add("   and XLXSJGBYZZ1_YZID=:pYZID");
                                        td.ParamByName("pJGBID").Value = JGBID;
                                        td.ParamByName("pXLXHID").Value = XLXHID;
                                        td.ParamByName("pXLGGID").Value = XLGGID;
                                        td.ParamByName("pXLBZID").Value = XLBZID;
                                        td.ParamByName("pDYDJID").Value = DYDJID;
                                        td.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0].Trim();
                                        db.ExecSQL(td);

                                        td.Clear();
                                        td.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                                        td.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pYZID,:pYZZ,:pTJDH,:pWHR,:pWHRID,:pWHSJ)");
                                        td.ParamByName("pJGBID").Value = JGBID;
                                        td.ParamByName("pXLXHID").Value = XLXHID;
                                        td.ParamByName("pXLGGID").Value = XLGGID;
                                        td.ParamByName("pXLBZID").Value = XLBZID;
                                        td.ParamByName("pDYDJID").Value = DYDJID;
                                        td.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0].Trim();
                                        td.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZIDList[i].Split('|')[1], 0d);
                                        td.ParamByName("pTJDH").Value = TJDH;
                                        td.ParamByName("pWHR").Value = tSession.UserName;
                                        td.ParamByName("pWHRID").Value = tSession.UserId;
                                        td.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                        db.ExecSQL(td);
                                    }
                                    else
                                    {
                                        // Flag "Y" adds to the stored value. For example, a stored
                                        // 1.5 with entry "F1|0.5|Y" becomes 2.0, whereas
                                        // "F1|0.5|N" goes through the delete and re-insert above
                                        // and ends as 0.5.
                                        td.Clear();
                                        td.Add("update XLXSJGBYZZ1 set XLXSJGBYZZ1_YZZ=XLXSJGBYZZ1_YZZ+:pYZZ,XLXSJGBYZZ1_WHR=:pWHR,XLXSJGBYZZ1_WHRID=:pWHRID,XLXSJGBYZZ1_WHSJ=:pWHSJ");
                                        td.Add(" where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_XLXHID=:pXLXHID and XLXSJGBYZZ1_XLGGID=:pXLGGID");
                                        td.Add("   and XLXSJGBYZZ1_XLBZID=:pXLBZID and XLXSJGBYZZ1_DYDJID=:pDYDJID ");
                                        td.Add("   and XLXSJGBYZZ1_YZID=:pYZID");
                                        td.ParamByName("pJGBID").Value = JGBID;
                                        td.ParamByName("pXLXHID").Value = XLXHID;
                                        td.ParamByName("pXLGGID").Value = XLGGID;
                                        td.ParamByName("pXLBZID").Value = XLBZID;
                                        td.ParamByName("pDYDJID").Value = DYDJID;
                                        td.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0].Trim();
                                        td.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZIDList[i].Split('|')[1], 0d);
                                        td.ParamByName("pWHR").Value = tSession.UserName;
                                        td.ParamByName("pWHRID").Value = tSession.UserId;
                                        td.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                        db.ExecSQL(td);
                                    }
                                }
                            }
                        }
                    }

                    db.CommitTrans();
                    this.ShowMessage("设置完成！");
                }
                catch (Exception er)
                {
                    this.ShowMessage(er.Message);
                    db.RollbackTrans();
                }
            }
            else
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder td = new SqlCommandBuilder(db);

                try
                {
                    db.BeginTrans();

                    string[] TJYZIDList = this.txtTJYZValue.Value.Split(',');
                    for (int i = 0; i < TJYZIDList.Length; i++)
                    {
                        if (!TJYZIDList[i].Trim().Equals(""))
                        {
                            // SQDH mode in two steps. First, each SQDH row lacking this factor
                            // gets a zero record, regardless of the other filters. Then a MERGE
                            // updates the records whose source rows pass the filters.
                            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim()))
                            {
                                td.Clear();
                                td.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                                td.Add(" select distinct :pJGBID ,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,:pYZID, 0,XLXSJGBYZZ1_TJDH,:pWHR,:pWHRID,:pWHSJ ");
                                td.Add("  from XLXSBJYLZDMX ");
                                td.Add("  left join XLXSJGBYZZ1 on XLXSJGBYZZ1_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBYZZ1_XLGGID = XLXSBJYLZDMX_XLGGID ");
                                td.Add("  and XLXSJGBYZZ1_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBYZZ1_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSJGBYZZ1_JGBID = :pJGBID  and XLXSJGBYZZ1_YZID= :pYZID");
                                td.Add("   where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSJGBYZZ1_YZID,' ') = ' ' ");
                                td.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                td.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0].Trim();
                                td.ParamByName("pWHR").Value = tSession.UserName;
                                td.ParamByName("pWHRID").Value = tSession.UserId;
                                td.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                td.ParamByName("pSQDH").Value = this.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                db.ExecSQL(td);

                                td.Clear();
                                td.Add(" merge into");
                                td.Add(" XLXSJGBYZZ1 tar");
                                td.Add(" using(");
                                td.Add(" select distinct XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_YZID, isnull(XLXSJGBYZZ1_YZZ,0) as XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH");
                                td.Add(" from XLXSBJYLZDMX ");
                                td.Add(" left join XLXSJGBYZZ1 on XLXSJGBYZZ1_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBYZZ1_XLGGID = XLXSBJYLZDMX_XLGGID");
                                td.Add(" and XLXSJGBYZZ1_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBYZZ1_DYDJID =XLXSBJYLZDMX_DYDJID  and XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_YZID= :pYZID ");
                                td.Add(" left join XLXHB on XLXHB_XLXHID=XLXSBJYLZDMX_XLXHID");
                                td.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSBJYLZDMX_DYDJID");
                                td.Add(" left join XLGGB on XLGGB_XLGGID=replace(XLXSBJYLZDMX_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')  ");
                                td.Add(" where XLXSBJYLZDMX_SQDH = :pSQDH ");
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    td.Add(" and XLXSBJYLZDMX_XLXHID = :pXLXHID ");
                                    td.ParamByName("pXLXHID").Value = this.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    td.Add(" and XLXSBJYLZDMX_DYDJID = :pDYDJID ");
                                    td.ParamByName("pDYDJID").Value = this.CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("TJDH").Value.Trim()))
                                {
                                    td.Add(" and XLXSJGBYZZ1_TJDH = :pTJDH ");
                                    td.ParamByName("pTJDH").Value = this.CurQueryEntity.FieldByName("TJDH").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CPYT").Value.Trim()))
                                {
                                    td.Add(" and XLXHB_CPYT = :pCPYT ");
                                    td.ParamByName("pCPYT").Value = this.CurQueryEntity.FieldByName("CPYT").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
                                {
                                    td.Add(" and XLXHB_XLTXID = :pXLTXID ");
                                    td.ParamByName("pXLTXID").Value = this.CurQueryEntity.FieldByName("XLTXID").Value.Trim();
                                }
                                if (this.CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
                                {
                                    td.Add(" and isnull(XLXHB_RDT,'N')='Y' ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                                {
                                    td.Add(" and XLXHB_DTCLID = :pDTCLID ");
                                    td.ParamByName("pDTCLID").Value = this.CurQueryEntity.FieldByName("DTCLID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
                                {
                                    td.Add(" and XLDYDJB_DYDJFL = :pDYDJFL ");
                                    td.ParamByName("pDYDJFL").Value = this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    td.Add(" and XLGGB_XXJGID = :pXLJGID ");
                                    td.ParamByName("pXLJGID").Value = this.CurQueryEntity.FieldByName("XLJGID").Value.Trim();
                                }
                                // When a minimum is given, XLGGB_DTJMZHID is compared as a number:
                                // the whole text when it has no '/', otherwise the part before it.
                                // For "2.5/1", substring(…,0,4) gives "2.5", so 2.5 is compared.
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !this.CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
                                {
                                    td.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    td.Add("and convert(float,XLGGB_DTJMZHID)>=:pZJMS ");
                                    td.Add("       ) ");
                                    td.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    td.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))>=:pZJMS ");
                                    td.Add("          ) ");
                                    td.Add("     ) ");
                                    td.ParamByName("pZJMS").Value = this.CurQueryEntity.FieldByName("ZJMS").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
                                {
                                    td.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    td.Add("and convert(float,XLGGB_DTJMZHID)<=:pZJMZ ");
                                    td.Add("       ) ");
                                    td.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    td.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))<=:pZJMZ ");
                                    td.Add("          ) ");
                                    td.Add("     ) ");
                                    td.ParamByName("pZJMZ").Value = this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim();
                                }
                                if (!this.CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (this.CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        td.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJYLZDMX_DYDJID,' '))");
                                        td.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        td.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSBJYLZDMX_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        td.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSBJYLZDMX_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        td.Add("     )");
                                        td.ParamByName("pCPMLID").Value = this.CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }
                                }
                                td.Add(" ) sor");
                                td.Add(" on  (tar.XLXSJGBYZZ1_JGBID = :pJGBID");
                                td.Add(" and tar.XLXSJGBYZZ1_XLXHID = sor.XLXSBJYLZDMX_XLXHID");
                                td.Add("  and tar.XLXSJGBYZZ1_XLGGID = sor.XLXSBJYLZDMX_XLGGID");
                                td.Add(" and tar.XLXSJGBYZZ1_XLBZID = sor.XLXSBJYLZDMX_XLBZID");
                                td.Add(" and tar.XLXSJGBYZZ1_DYDJID = sor.XLXSBJYLZDMX_DYDJID");
                                td.Add("   and tar.XLXSJGBYZZ1_YZID = sor.XLXSJGBYZZ1_YZID )");
                                // The MERGE only updates, because the insert above already created
                                // every missing record. Flag "Y" adds :pYZZ and any other flag
                                // replaces.
                                td.Add("   when matched then update set  ");
                                if (!TJYZIDList[i].Split('|')[2].Equals("Y")) td.Add(" tar.XLXSJGBYZZ1_YZZ =:pYZZ,");
                                else td.Add(" tar.XLXSJGBYZZ1_YZZ =tar.XLXSJGBYZZ1_YZZ +:pYZZ,");
                                td.Add("  tar.XLXSJGBYZZ1_WHR=:pWHR,tar.XLXSJGBYZZ1_WHRID=:pWHRID,tar.XLXSJGBYZZ1_WHSJ=:pWHSJ ");
                                td.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                td.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0].Trim();
                                td.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZIDList[i].Split('|')[1], 0d);
                                td.ParamByName("pWHR").Value = tSession.UserName;
                                td.ParamByName("pWHRID").Value = tSession.UserId;
                                td.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                td.ParamByName("pSQDH").Value = this.CurQueryEntity.FieldByName("CLYLZDDH").Value.Trim();
                                db.ExecSQL(td);
                            }
                            else if (this.CurQueryEntity.FieldByName("YCLQDCXWSZ").Value == "True")
                            {
                                td.Clear();
                                td.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                                td.Add(" select :pJGBID ,XLXSCLQD_XLXHID ,XLXSCLQD_XLGGID ,XLXSCLQD_XLBZID ,XLXSCLQD_DYDJID , :pYZID ,:pYZZ ,:pWHR,:pWHRID,:pWHSJ");
                                td.Add("   from XLXSCLQD ");
                                td.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID");
                                td.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                                td.Add(" left join XLGGB on XLGGB_XLGGID=replace(XLXSCLQD_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')  ");
                                td.Add(" where not exists(select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_YZID=:pYZID and XLXSJGBYZZ1_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSCLQD_XLGGID");
                                td.Add("                     and XLXSJGBYZZ1_XLBZID=XLXSCLQD_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSCLQD_DYDJID)");
                                td.Add(" and XLXSCLQD_WPID='ZZZZ'");
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    td.Add(" and XLXSCLQD_XLXHID = :pXLXHID ");
                                    td.ParamByName("pXLXHID").Value = this.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    td.Add(" and XLXSCLQD_DYDJID = :pDYDJID ");
                                    td.ParamByName("pDYDJID").Value = this.CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                }
                                // A TJDH condition cannot match these source rows, so "1<>1" makes
                                // the insert add nothing.
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("TJDH").Value.Trim()))
                                {
                                    td.Add(" and 1<>1 ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CPYT").Value.Trim()))
                                {
                                    td.Add(" and XLXHB_CPYT = :pCPYT ");
                                    td.ParamByName("pCPYT").Value = this.CurQueryEntity.FieldByName("CPYT").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
                                {
                                    td.Add(" and XLXHB_XLTXID = :pXLTXID ");
                                    td.ParamByName("pXLTXID").Value = this.CurQueryEntity.FieldByName("XLTXID").Value.Trim();
                                }
                                if (this.CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
                                {
                                    td.Add(" and isnull(XLXHB_RDT,'N')='Y' ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                                {
                                    td.Add(" and XLXHB_DTCLID = :pDTCLID ");
                                    td.ParamByName("pDTCLID").Value = this.CurQueryEntity.FieldByName("DTCLID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
                                {
                                    td.Add(" and XLDYDJB_DYDJFL = :pDYDJFL ");
                                    td.ParamByName("pDYDJFL").Value = this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    td.Add(" and XLGGB_XXJGID = :pXLJGID ");
                                    td.ParamByName("pXLJGID").Value = this.CurQueryEntity.FieldByName("XLJGID").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !this.CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
                                {
                                    td.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    td.Add("and convert(float,XLGGB_DTJMZHID)>=:pZJMS ");
                                    td.Add("       ) ");
                                    td.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    td.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))>=:pZJMS ");
                                    td.Add("          ) ");
                                    td.Add("     ) ");
                                    td.ParamByName("pZJMS").Value = this.CurQueryEntity.FieldByName("ZJMS").Value.Trim();
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
                                {
                                    td.Add(" and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    td.Add("and convert(float,XLGGB_DTJMZHID)<=:pZJMZ ");
                                    td.Add("       ) ");
                                    td.Add("      or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    td.Add("and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))<=:pZJMZ ");
                                    td.Add("          ) ");
                                    td.Add("     ) ");
                                    td.ParamByName("pZJMZ").Value = this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim();
                                }
                                if (!this.CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (this.CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        td.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' '))");
                                        td.Add(" and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        td.Add(" and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSCLQD_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        td.Add("       or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSCLQD_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        td.Add("     )");
                                        td.ParamByName("pCPMLID").Value = this.CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                    }
                                }
                                td.Add(" group by XLXSCLQD_XLXHID ,XLXSCLQD_XLGGID ,XLXSCLQD_XLBZID ,XLXSCLQD_DYDJID ");
                                td.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                td.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0].Trim();
                                td.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZIDList[i].Split('|')[1], 0d);
                                td.ParamByName("pWHR").Value = tSession.UserName;
                                td.ParamByName("pWHRID").Value = tSession.UserId;
                                td.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                db.ExecSQL(td);
                            }
                            else
                            {
                                td.Clear();
                                td.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                                td.Add(" select distinct :pJGBID,a.XLXSJGBYZZ1_XLXHID, a.XLXSJGBYZZ1_XLGGID, a.XLXSJGBYZZ1_XLBZID, a.XLXSJGBYZZ1_DYDJID,:pYZID,0, isnull(a.XLXSJGBYZZ1_TJDH,' '),:pWHR,:pWHRID,:pWHSJ ");
                                td.Add(" from XLXSJGBYZZ1 a");
                                td.Add(" where a.XLXSJGBYZZ1_JGBID = :pJGBID ");
                                td.Add("   and a.XLXSJGBYZZ1_YZID<>:pYZID");
                                td.Add("   and not exists(select 1 from XLXSJGBYZZ1 b where b.XLXSJGBYZZ1_JGBID=:pJGBID and b.XLXSJGBYZZ1_XLXHID=a.XLXSJGBYZZ1_XLXHID and b.XLXSJGBYZZ1_XLGGID=a.XLXSJGBYZZ1_XLGGID ");
                                td.Add("                    and b.XLXSJGBYZZ1_XLBZID=a.XLXSJGBYZZ1_XLBZID and b.XLXSJGBYZZ1_DYDJID=a.XLXSJGBYZZ1_DYDJID and b.XLXSJGBYZZ1_YZID=:pYZID)");
                                td.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                td.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0].Trim();
                                td.ParamByName("pWHR").Value = tSession.UserName;
                                td.ParamByName("pWHRID").Value = tSession.UserId;
                                td.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                db.ExecSQL(td);

                                td.Clear();
                                td.Add("merge into XLXSJGBYZZ1  target");
                                td.Add("using (");
                                td.Add("    select XLXSJGBYZZ1_XLXHID as XLXHID, XLXSJGBYZZ1_XLGGID as XLGGID, XLXSJGBYZZ1_XLBZID as XLBZID, XLXSJGBYZZ1_DYDJID as DYDJID");
                                td.Add("    from XLXSJGBYZZ1");
                                td.Add("    left join XLXHB on XLXHB_XLXHID=XLXSJGBYZZ1_XLXHID");
                                td.Add("    left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBYZZ1_DYDJID");
                                td.Add("    left join XLGGB on XLGGB_XLGGID=replace(XLXSJGBYZZ1_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0')");
                                td.Add("    where XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_YZID=:pYZID ");
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                                {
                                    td.Add("     and XLXSJGBYZZ1_XLXHID = :pXLXHID ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJID").Value.Trim()))
                                {
                                    td.Add("     and XLXSJGBYZZ1_DYDJID = :pDYDJID ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("TJDH").Value.Trim()))
                                {
                                    td.Add("     and XLXSJGBYZZ1_TJDH = :pTJDH ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CPYT").Value.Trim()))
                                {
                                    td.Add("     and XLXHB_CPYT = :pCPYT ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLTXID").Value.Trim()))
                                {
                                    td.Add("     and XLXHB_XLTXID = :pXLTXID ");
                                }
                                if (this.CurQueryEntity.FieldByName("RDT").Value.Trim().ToUpper().Equals("TRUE"))
                                {
                                    td.Add("     and isnull(XLXHB_RDT,'N')='Y' ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DTCLID").Value.Trim()))
                                {
                                    td.Add("     and XLXHB_DTCLID = :pDTCLID ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim()))
                                {
                                    td.Add("     and XLDYDJB_DYDJFL = :pDYDJFL ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLJGID").Value.Trim()))
                                {
                                    td.Add("     and XLGGB_XXJGID = :pXLJGID ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !this.CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0"))
                                {
                                    td.Add("     and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    td.Add("    and convert(float,XLGGB_DTJMZHID)>=:pZJMS ");
                                    td.Add("          ) ");
                                    td.Add("         or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    td.Add("    and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))>=:pZJMS ");
                                    td.Add("            ) ");
                                    td.Add("       ) ");
                                }
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0"))
                                {
                                    td.Add("     and ((charindex('/',XLGGB_DTJMZHID)<=0 ");
                                    td.Add("    and convert(float,XLGGB_DTJMZHID)<=:pZJMZ ");
                                    td.Add("          ) ");
                                    td.Add("         or (charindex('/',XLGGB_DTJMZHID)>0 ");
                                    td.Add("    and convert(float,substring(XLGGB_DTJMZHID,0,charindex('/',XLGGB_DTJMZHID)))<=:pZJMZ ");
                                    td.Add("            ) ");
                                    td.Add("       ) ");
                                }
                                // When this factor's id appears in YZZWSZ, only its records whose
                                // value is 0 are updated.
                                if (!this.CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().Equals(""))
                                {
                                    if (this.CurQueryEntity.FieldByName("YZZWSZ").Value.Trim().Contains(TJYZIDList[i].Split('|')[0].Trim()))
                                    {
                                        td.Add("     and (XLXSJGBYZZ1_YZID=:pYZID and XLXSJGBYZZ1_YZZ=0) ");
                                    }
                                }
                                if (!this.CurQueryEntity.FieldByName("CPMLID").Value.Equals(""))
                                {
                                    if (this.CurQueryEntity.FieldByName("CPMLID").Value.Equals("空"))
                                    {
                                        td.Add("     and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ1_DYDJID,' '))");
                                        td.Add("     and not exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSBJTJXHML_DYDJID=' ')");
                                    }
                                    else
                                    {
                                        td.Add("     and (exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSBJTJXHML_DYDJID=isnull(XLXSJGBYZZ1_DYDJID,' ') and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        td.Add("           or exists(select 1 from XLXSBJTJXHML where XLXSBJTJXHML_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSBJTJXHML_DYDJID=' ' and XLXSBJTJXHML_CPMLID=:pCPMLID)");
                                        td.Add("         )");
                                    }
                                }
                                td.Add(")  source");
                                td.Add("on (target.XLXSJGBYZZ1_XLXHID = source.XLXHID");
                                td.Add("    and target.XLXSJGBYZZ1_XLGGID = source.XLGGID");
                                td.Add("    and target.XLXSJGBYZZ1_XLBZID = source.XLBZID");
                                td.Add("    and target.XLXSJGBYZZ1_DYDJID = source.DYDJID");
                                td.Add("    and target.XLXSJGBYZZ1_JGBID = :pJGBID");
                                td.Add("    and target.XLXSJGBYZZ1_YZID = :pYZID)");
                                td.Add("when matched then update set");
                                if (!TJYZIDList[i].Split('|')[2].Equals("Y"))
                                {
                                    td.Add("    XLXSJGBYZZ1_YZZ = :pYZZ,");
                                }
                                else
                                {
                                    td.Add("    XLXSJGBYZZ1_YZZ = XLXSJGBYZZ1_YZZ + :pYZZ,");
                                }
                                td.Add("    XLXSJGBYZZ1_WHR = :pWHR,");
                                td.Add("    XLXSJGBYZZ1_WHRID = :pWHRID,");
                                td.Add("    XLXSJGBYZZ1_WHSJ = :pWHSJ ");
                                // Parameters are bound after the text is complete; optional ones
                                // are bound only under the same conditions that added their
                                // placeholders.
                                td.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                                td.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0].Trim();
                                td.ParamByName("pYZZ").Value = CMISproConvert.StrToFloat(TJYZIDList[i].Split('|')[1], 0d);
                                td.ParamByName("pWHR").Value = tSession.UserName;
                                td.ParamByName("pWHRID").Value = tSession.UserId;
                                td.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim())) td.ParamByName("pXLXHID").Value = this.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJID").Value.Trim())) td.ParamByName("pDYDJID").Value = this.CurQueryEntity.FieldByName("DYDJID").Value.Trim();
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("TJDH").Value.Trim())) td.ParamByName("pTJDH").Value = this.CurQueryEntity.FieldByName("TJDH").Value.Trim();
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CPYT").Value.Trim())) td.ParamByName("pCPYT").Value = this.CurQueryEntity.FieldByName("CPYT").Value.Trim();
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLTXID").Value.Trim())) td.ParamByName("pXLTXID").Value = this.CurQueryEntity.FieldByName("XLTXID").Value.Trim();
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DTCLID").Value.Trim())) td.ParamByName("pDTCLID").Value = this.CurQueryEntity.FieldByName("DTCLID").Value.Trim();
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim())) td.ParamByName("pDYDJFL").Value = this.CurQueryEntity.FieldByName("DYDJFL").Value.Trim();
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLJGID").Value.Trim())) td.ParamByName("pXLJGID").Value = this.CurQueryEntity.FieldByName("XLJGID").Value.Trim();
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ZJMS").Value.Trim()) && !this.CurQueryEntity.FieldByName("ZJMS").Value.Trim().Equals("0")) td.ParamByName("pZJMS").Value = this.CurQueryEntity.FieldByName("ZJMS").Value.Trim();
                                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim()) && !this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim().Equals("0")) td.ParamByName("pZJMZ").Value = this.CurQueryEntity.FieldByName("ZJMZ").Value.Trim();
                                if (!this.CurQueryEntity.FieldByName("CPMLID").Value.Equals("") && !this.CurQueryEntity.FieldByName("CPMLID").Value.Equals("空")) td.ParamByName("pCPMLID").Value = this.CurQueryEntity.FieldByName("CPMLID").Value.Trim();
                                db.ExecSQL(td);
                            }
                        }
                    }

                    db.CommitTrans();
                    this.ShowMessage("设置完成！");
                }
                catch (Exception er)
                {
                    this.ShowMessage(er.Message);
                    db.RollbackTrans();
                }
            }
            // Rebinds with rebuilt SQL after either branch, even when the transaction was rolled
            // back.
            moduleGV_PageIndexChanging(null, null);
        }
        protected void btnRefreshDRJGBMX_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }
        /// <summary>
        /// Opens the batch-set dialog for the current table. txtTJYZValue is cleared first so an
        /// older entry cannot be applied again. GXDR tells the dialog whether checked rows exist.
        /// </summary>
        protected void btnPLSZ_Click(object sender, EventArgs e)
        {
            base.InitEntityByCondition();

            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.ShowMessage("调价表条件为空，请先进行查询！");
            }
            else
            {
                this.txtTJYZValue.Value = "";

                TPageParams tPageParams1 = new TPageParams();
                tPageParams1.UrlPath = "CLQDYZ_PLSZList.aspx";
                tPageParams1.AddString("JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
                tPageParams1.AddString("SelIndexs", this.ContentGrid.CheckedRowIndexs);
                tPageParams1.AddString("TJYZValueCID", this.txtTJYZValue.ClientID);
                tPageParams1.AddString("btnRefresh1CID", this.btnRefresh1.ClientID);
                tPageParams1.AddString("TJYS", "1");
                tPageParams1.AddString("YZID", PageParam.GetRTrimString("TJYZID"));
                if (!this.ContentGrid.CheckedRowIndexs.Equals("")) tPageParams1.AddString("GXDR", "Y");
                else tPageParams1.AddString("GXDR", "N");
                this.OpenDialog(tPageParams1);
            }
        }
        /// <summary>
        /// Requires a queried table and exactly one TJYZID (non-empty, no comma); otherwise it only
        /// shows a message.
        /// </summary>
        protected void btnAYSXHKC_Click(object sender, EventArgs e)
        {
            base.InitEntityByCondition();
            string sJGBID = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            string sYZID = PageParam.GetRTrimString("TJYZID");
            if (sJGBID.Equals(""))
            {
                this.ShowMessage("请先查询调价表！");
            }
            else if (sYZID.Equals("") || sYZID.Contains(","))
            {
                this.ShowMessage("请从线缆销售报价价格表调价因子模块打开！");
            }
            else
            {
                TPageParams pageParam1 = new TPageParams();
                pageParam1.UrlPath = "CLQDYZ_AYSXHKCInfo.aspx";
                pageParam1.AddString("JGBID", sJGBID);
                pageParam1.AddString("sYZID", sYZID);
                this.OpenDialog(pageParam1);
            }
        }
        /// <summary>
        /// Opens the import page, handing it btnRefresh2's ClientID for the refresh afterwards.
        /// </summary>
        protected void btnDRWJ_Click(object sender, EventArgs e)
        {
            base.InitEntityByCondition();

            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.ShowMessage("调价表条件为空，请先进行查询！");
            }
            else
            {
                TPageParams pageParam1 = new TPageParams();
                pageParam1.UrlPath = "DRJGBYZZ1.aspx";
                pageParam1.AddString("JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
                pageParam1.AddString("btnRefresh1CID", this.btnRefresh2.ClientID);
                this.OpenDialog(pageParam1);
            }
        }
        /// <summary>
        /// Same preconditions as btnAYSXHKC_Click: a queried table and a single TJYZID.
        /// </summary>
        protected void btnAXJGZDR_Click(object sender, EventArgs e)
        {
            base.InitEntityByCondition();
            string sJGBID = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            string sYZID = PageParam.GetRTrimString("TJYZID");
            if (sJGBID.Equals(""))
            {
                this.ShowMessage("请先查询调价表！");
            }
            else if (sYZID.Equals("") || sYZID.Contains(","))
            {
                this.ShowMessage("请从线缆销售报价价格表调价因子模块打开！");
            }
            else
            {
                TPageParams pageParam1 = new TPageParams();
                pageParam1.UrlPath = "DRJGBYZZ1_AXJGZDR.aspx";
                pageParam1.AddString("JGBID", sJGBID);
                pageParam1.AddString("sYZID", sYZID);
                pageParam1.AddString("btnRefresh1CID", this.btnRefresh2.ClientID);
                this.OpenDialog(pageParam1);
            }
        }
        /// <summary>
        /// Opens the amount view only if the Excel file under ~/work/temp/外径盘具金额/ exists; otherwise
        /// it shows a message naming the import that creates it.
        /// </summary>
        protected void btnCKXJFY_Click(object sender, EventArgs e)
        {
            string FilePath = System.IO.Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/work/temp/外径盘具金额/"), "外径盘具金额.xlsx");
            if (!System.IO.File.Exists(FilePath))
            {
                this.ShowMessage("外径盘具金额Excel文件不存在，请先通过“按线径规则计算导入”功能导入！");
                return;
            }
            TPageParams tpm = new TPageParams();
            tpm.UrlPath = "CLQDYZ_XJFYView.aspx";
            this.OpenDialog(tpm);
        }
        /// <summary>
        /// Rebuilds each listed factor's records for the ZZZZ XLXSCLQD rows, taking values from the
        /// Excel file. Several postbacks are needed: the first registers and asks for confirmation
        /// and returns; the user's answer reruns the handler, where "N" stops and "Y" clears the
        /// prompt and proceeds.
        /// </summary>
        protected void btnACLQDDR_Click(object sender, EventArgs e)
        {
            base.InitEntityByCondition();
            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }
            if (this.txtFirstYZID.Value.Trim().Equals(""))
            {
                this.ShowMessage("没有适用的调价因子！");
                return;
            }
            string FilePath = System.IO.Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/work/temp/外径盘具金额/"), "外径盘具金额.xlsx");
            if (!System.IO.File.Exists(FilePath))
            {
                this.ShowMessage("外径盘具金额Excel文件不存在，请先通过“按型号规格电压等级标准导入”功能导入外径盘具金额模板！");
                return;
            }
            Confirm.Register("IsQD", "将按照材料清单数据生成记录，是否继续？");
            Confirm.ShowBtnText = (BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo);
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
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y")) { Confirm.Clear(); }
            }
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            // The Excel read can return before BeginTrans, so rollback is attempted only once a
            // transaction has started.
            bool isTransBegun = false;
            try
            {
                string sError = "";
                DataSet dsExcel = TExcelData.ReadExcel_NPOI(FilePath, 0, true, ref sError);
                if (dsExcel == null || dsExcel.Tables.Count < 1 || !sError.Trim().Equals(""))
                {
                    this.ShowMessage("读取外径盘具金额Excel失败：" + sError);
                    return;
                }
                // Column 0 (text with line breaks removed) is the key, column 1 the normal amount
                // and column 2 the special amount; unreadable numbers become 0. For a repeated key
                // the first row wins, rows with a blank key are skipped, and keys are compared as
                // text.
                Dictionary<string, double> dicPJJE = new Dictionary<string, double>();
                Dictionary<string, double> dicTSPJJE = new Dictionary<string, double>();
                DataTable dtExcel = dsExcel.Tables[0];
                for (int i = 0; i < dtExcel.Rows.Count; i++)
                {
                    string sWJ = sGetCellText(dtExcel.Rows[i], 0);
                    if (sWJ.Equals("")) continue;
                    double dPJJE = CMISproConvert.StrToFloat(sGetCellText(dtExcel.Rows[i], 1), 0d);
                    double dTSPJJE = CMISproConvert.StrToFloat(sGetCellText(dtExcel.Rows[i], 2), 0d);
                    if (!dicPJJE.ContainsKey(sWJ)) dicPJJE.Add(sWJ, dPJJE);
                    if (!dicTSPJJE.ContainsKey(sWJ)) dicTSPJJE.Add(sWJ, dTSPJJE);
                }
                // Models whose upper-cased XLXHID contains any of these codes take the special
                // amount. For example, an id containing "BTTZ" uses column 2.
                string[] TSXHList = new string[] { "BTLY", "BTTRZ", "BTTVZ", "BTTYRZ", "BTTYZ", "BTTZ", "RTTVZ", "RTTYZ", "RTTZ", "YTTW", "YTTWG", "YTTWV", "YTTWY", "YTTWZ", "BTTVQ", "BTTYQ" };

                db.BeginTrans();
                isTransBegun = true;
                SqlCommandBuilder tsql = new SqlCommandBuilder(db);
                tsql.Clear();
                // Reads the ZZZZ XLXSCLQD rows, together with their XLXHGGJSJGB_BXWJ, from entries
                // with JSXH 888. This one result set serves every factor.
                tsql.Add("select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXHGGJSJGB_BXWJ ");
                tsql.Add("   from XLXSCLQD ");
                tsql.Add("   left join XLXHGGJSJGB on XLXHGGJSJGB_JGCZBID=XLXSCLQD_JGCZBID and XLXHGGJSJGB_JGCZBBBID=XLXSCLQD_JGCZBBBID and  XLXHGGJSJGB_JGCZBXH=XLXSCLQD_JGCZBXH and  XLXHGGJSJGB_DRHH=XLXSCLQD_DRHH ");
                tsql.Add("  where XLXHGGJSJGB_JSXH=888 ");
                tsql.Add("    and XLXSCLQD_WPID='ZZZZ' ");
                DataSet dsCLQD = db.OpenDataSet(tsql);

                string[] TJYZIDList = this.txtTJYZList.Value.Split(',');
                for (int i = 0; i < TJYZIDList.Length; i++)
                {
                    string sYZID = TJYZIDList[i].Split('|')[0];
                    tsql.Clear();
                    // Deletes this factor's records for those rows before inserting, so a rerun
                    // replaces rather than duplicates. A row later skipped for a blank BXWJ or a
                    // missing Excel key is left with no record.
                    tsql.Add("delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_YZID=:pYZID and exists(select 1 from XLXSCLQD ");
                    tsql.Add("   left join XLXHGGJSJGB on XLXHGGJSJGB_JGCZBID=XLXSCLQD_JGCZBID and XLXHGGJSJGB_JGCZBBBID=XLXSCLQD_JGCZBBBID and  XLXHGGJSJGB_JGCZBXH=XLXSCLQD_JGCZBXH and  XLXHGGJSJGB_DRHH=XLXSCLQD_DRHH ");
                    tsql.Add("    where XLXHGGJSJGB_JSXH=888  and XLXSCLQD_WPID='ZZZZ' and XLXSJGBYZZ1_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSCLQD_XLGGID and XLXSJGBYZZ1_XLBZID=XLXSCLQD_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSCLQD_DYDJID )");
                    tsql.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                    tsql.ParamByName("pYZID").Value = sYZID;
                    db.ExecSQL(tsql);

                    for (int j = 0; j < dsCLQD.Tables[0].Rows.Count; j++)
                    {
                        DataRow dr = dsCLQD.Tables[0].Rows[j];
                        string XLXHID = dr["XLXSCLQD_XLXHID"].ToString().Trim();
                        string XLGGID = dr["XLXSCLQD_XLGGID"].ToString().Trim();
                        string XLBZID = dr["XLXSCLQD_XLBZID"].ToString().Trim();
                        string DYDJID = dr["XLXSCLQD_DYDJID"].ToString().Trim();
                        string sWJ = dr["XLXHGGJSJGB_BXWJ"].ToString().Trim();
                        if (sWJ.Equals("")) continue;

                        bool isTSXH = false;
                        string sXLXH = XLXHID.ToUpper();
                        for (int k = 0; k < TSXHList.Length; k++)
                        {
                            if (sXLXH.Contains(TSXHList[k]))
                            {
                                isTSXH = true;
                                break;
                            }
                        }

                        double dYZZ = 0d;
                        if (isTSXH)
                        {
                            if (!dicTSPJJE.ContainsKey(sWJ)) continue;
                            dYZZ = dicTSPJJE[sWJ];
                        }
                        else
                        {
                            if (!dicPJJE.ContainsKey(sWJ)) continue;
                            dYZZ = dicPJJE[sWJ];
                        }

                        // One insert per row and factor. Every listed factor receives the same
                        // Excel amount for a given row.
                        tsql.Clear();
                        tsql.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                        tsql.Add(" values(:XLXSJGBYZZ1_JGBID,:XLXSJGBYZZ1_XLXHID,:XLXSJGBYZZ1_XLGGID,:XLXSJGBYZZ1_XLBZID,:XLXSJGBYZZ1_DYDJID,:XLXSJGBYZZ1_YZID,:XLXSJGBYZZ1_YZZ,:XLXSJGBYZZ1_WHR,:XLXSJGBYZZ1_WHRID,:XLXSJGBYZZ1_WHSJ)");
                        tsql.ParamByName("XLXSJGBYZZ1_JGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                        tsql.ParamByName("XLXSJGBYZZ1_XLXHID").Value = XLXHID;
                        tsql.ParamByName("XLXSJGBYZZ1_XLGGID").Value = XLGGID;
                        tsql.ParamByName("XLXSJGBYZZ1_XLBZID").Value = XLBZID;
                        tsql.ParamByName("XLXSJGBYZZ1_DYDJID").Value = DYDJID;
                        tsql.ParamByName("XLXSJGBYZZ1_YZID").Value = sYZID;
                        tsql.ParamByName("XLXSJGBYZZ1_YZZ").Value = dYZZ;
                        tsql.ParamByName("XLXSJGBYZZ1_WHR").Value = tSession.UserName;
                        tsql.ParamByName("XLXSJGBYZZ1_WHRID").Value = tSession.UserId;
                        tsql.ParamByName("XLXSJGBYZZ1_WHSJ").Value = System.DateTime.Now;
                        db.ExecSQL(tsql);
                    }
                }
                db.CommitTrans();
                this.ShowMessage("导入数据完成！");
                moduleGV_PageIndexChanging(null, null);
            }
            catch (Exception er)
            {
                this.ShowMessage(er.Message);
                if (isTransBegun) db.RollbackTrans();
            }
        }
        /// <summary>
        /// Cell text with surrounding spaces and line breaks removed, so keys from Excel compare
        /// equal to trimmed database values.
        /// </summary>
        private string sGetCellText(DataRow Row, int ColumnIndex)
        {
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }
        /// <summary>
        /// Dispatches the import button's drop-down item; "DRCLQD" creates pending records from
        /// XLXSCLQD.
        /// </summary>
        protected void btnDRWJ_MenuItemClick(object sender, string ItemIndex)
        {
            switch (ItemIndex)
            {
                case "DRCLQD":
                    this.btnDRCLQD_Click(null, null);
                    break;
            }
        }
        /// <summary>
        /// "CKPJJE" opens the amount view and "CKXLWJ" opens a product maintenance list.
        /// </summary>
        protected void btnAXJGZDR_MenuItemClick(object sender, string ItemIndex)
        {
            switch (ItemIndex)
            {
                case "CKPJJE":
                    this.btnCKXJFY_Click(null, null);
                    break;
                case "CKXLWJ":
                    TPageParams tpp = new TPageParams();
                    tpp.UrlPath = "../Components/N_XLJC/BJCPWHList.aspx";
                    this.OpenDialog(tpp);
                    break;
            }
        }
        /// <summary>
        /// After the same confirmation sequence as btnACLQDDR_Click, inserts a zero record for each
        /// listed factor on every ZZZZ XLXSCLQD row that lacks one. Existing records are left
        /// unchanged.
        /// </summary>
        protected void btnDRCLQD_Click(object sender, EventArgs e)
        {
            base.InitEntityByCondition();
            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }
            if (this.txtFirstYZID.Value.Trim().Equals(""))
            {
                this.ShowMessage("没有适用的调价因子！");
                return;
            }
            Confirm.Register("IsQD", "将按照材料清单数据生成待设置记录，是否继续？");
            Confirm.ShowBtnText = (BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo);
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
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y")) { Confirm.Clear(); }
            }
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            try
            {
                db.BeginTrans();
                SqlCommandBuilder tsql = new SqlCommandBuilder(db);
                string[] TJYZIDList = this.txtTJYZList.Value.Split(',');
                for (int i = 0; i < TJYZIDList.Length; i++)
                {
                    tsql.Clear();
                    tsql.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                    tsql.Add(" select :pJGBID,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,:pYZID,0,:pWHR,:pWHRID,:pWHSJ ");
                    tsql.Add("   from XLXSCLQD ");
                    tsql.Add(" where not exists(select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_YZID=:pYZID and XLXSJGBYZZ1_XLXHID=XLXSCLQD_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSCLQD_XLGGID");
                    tsql.Add("                     and XLXSJGBYZZ1_XLBZID=XLXSCLQD_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSCLQD_DYDJID)");
                    tsql.Add(" and XLXSCLQD_WPID='ZZZZ' ");
                    tsql.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                    tsql.ParamByName("pYZID").Value = TJYZIDList[i].Split('|')[0];
                    tsql.ParamByName("pWHR").Value = tSession.UserName;
                    tsql.ParamByName("pWHRID").Value = tSession.UserId;
                    tsql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                    db.ExecSQL(tsql);
                }
                db.CommitTrans();
                this.ShowMessage("导入材料清单数据完成！");
                moduleGV_PageIndexChanging(null, null);
            }
            catch (Exception er)
            {
                this.ShowMessage(er.Message);
                db.RollbackTrans();
            }
        }
        /// <summary>
        /// After confirmation, clicks the owner page's button whose ClientID came in as
        /// btnRefreshTBCID, then closes this dialog. The sync itself is left to that button's
        /// handler.
        /// </summary>
        protected void btnTBZJGB_Click(object sender, EventArgs e)
        {
            string msg = "当前数据将同步至价格表【" + this.PageParam.GetRTrimString("XLJGBMC") + "】的" + this.PageParam.GetRTrimString("XLJGBTJYZMC") + "中，并重算表价，是否继续？";
            Confirm.Register("IsQD", msg);
            Confirm.ShowBtnText = (BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo);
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
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y")) { Confirm.Clear(); }
            }

            DialogOperationScript doc = new DialogOperationScript(this);
            doc.ClickOwnerButton(this.PageParam.GetRTrimString("btnRefreshTBCID"));
            doc.CloseSelf();
            doc.Execute();
        }

        /// <summary>
        /// Copies this table's records for the single TJYZID into XLXSBJDYZZA for the BJD factor
        /// with TJYS 'A'. None found shows a message, exactly one is synced after confirmation, and
        /// several open a dialog to choose one.
        /// </summary>
        protected void btnTBSJ_Click(object sender, EventArgs e)
        {
            base.InitEntityByCondition();

            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.ShowMessage("调价表条件为空，请先进行查询！");
                return;
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);
            sql.Clear();
            sql.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS = 'A' ");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count == 0)
            {
                this.ShowMessage("不存在调价因素为【A|型号&规格&电压&标准】的报价单调价因子！");
                return;
            }
            else if (ds.Tables[0].Rows.Count == 1)
            {
                string JZJYZID = PageParam.GetRTrimString("TJYZID");
                string JZJYZMC = GetTJYZMC(JZJYZID, "JZJ");
                string msg = string.Concat("将同步【", JZJYZMC, "】价格表因子调价表数据至【",
                                ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim(), "】报价单因子调价表，是否确认？");
                Confirm.Register("IsQD", msg);
                Confirm.ShowBtnText = (BraraRia.N_MODEL.Page.TConfirm.cBtnText.YesNo);
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();

                    try
                    {
                        db.BeginTrans();

                        sql.Clear();
                        // Deletes the target factor's rows first, so the copy replaces them
                        // instead of adding to them.
                        sql.Add(" delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = :pJGBID and XLXSBJDYZZA_YZID = :pYZID ");
                        sql.ParamByName("pJGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        sql.ParamByName("pYZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                        db.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                        sql.Add(" select :XLXSBJDYZZA_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_XLBZID,:XLXSBJDYZZA_YZID,XLXSJGBYZZ1_YZZ,:XLXSBJDYZZA_WHR,:XLXSBJDYZZA_WHRID,:XLXSBJDYZZA_WHSJ from XLXSJGBYZZ1 ");
                        sql.Add(" where XLXSJGBYZZ1_JGBID = :XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_YZID = :XLXSJGBYZZ1_YZID ");
                        sql.ParamByName("XLXSBJDYZZA_JGBID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        sql.ParamByName("XLXSBJDYZZA_YZID").Value = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();

                        sql.ParamByName("XLXSJGBYZZ1_JGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
                        sql.ParamByName("XLXSJGBYZZ1_YZID").Value = JZJYZID;

                        sql.ParamByName("XLXSBJDYZZA_WHR").Value = tSession.UserName;
                        sql.ParamByName("XLXSBJDYZZA_WHRID").Value = tSession.UserId;
                        sql.ParamByName("XLXSBJDYZZA_WHSJ").Value = System.DateTime.Now;
                        db.ExecSQL(sql);

                        db.CommitTrans();

                        // Runs after the commit, so a failure here does not undo the copied rows.
                        XLBJDUtils.SyncXLXSBJXLGGTHB_Batch(db, this.tSession);

                        this.ShowMessage("同步成功！");
                    }
                    catch (Exception er)
                    {
                        this.ShowMessage(er.Message);
                        db.RollbackTrans();
                    }
                }
            }
            else if (ds.Tables[0].Rows.Count > 1)
            {
                string JZJYZID = PageParam.GetRTrimString("TJYZID");
                string JZJYZMC = GetTJYZMC(JZJYZID, "JZJ");

                TPageParams tpp = new TPageParams();
                tpp.UrlPath = "TZYZJJ_YZXZInfo.aspx";
                tpp.AddString("JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
                tpp.AddString("TJYZID", JZJYZID);
                tpp.AddString("TJYZMC", JZJYZMC);
                tpp.AddString("LY", "JGB");
                this.OpenDialog(tpp);
            }
        }

        /// <summary>
        /// Expands this factor's values to other models using TJYZJDKCB rules. Output rows carry
        /// XHKCBZ 'Y'; results whose value is not positive are exported to Excel instead of being
        /// saved. It requires a queried table and a single TJYZID.
        /// </summary>
        protected void btnTJYZJDKC_Click(object sender, EventArgs e)
        {
            base.InitEntityByCondition();

            string sJGBID = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            string sYZID = PageParam.GetRTrimString("TJYZID");
            if (sJGBID.Equals(""))
            {
                this.ShowMessage("请先查询调价表！");
            }
            else if (sYZID.Equals("") || sYZID.Contains(","))
            {
                this.ShowMessage("请从线缆销售报价价格表调价因子模块打开！");
            }
            else
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder td = new SqlCommandBuilder(db);
                // The transaction starts before the try, so RollbackTrans in the catch always has
                // one to undo.
                db.BeginTrans();
                try
                {
                    td.Clear();
                    // Removes the earlier expansion output first. Because of this, a rerun
                    // replaces it, and previously expanded records are not read back as source
                    // rows.
                    td.Add(" delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID = :pJGBID and XLXSJGBYZZ1_XHKCBZ='Y' and XLXSJGBYZZ1_YZID=:pYZID ");
                    td.ParamByName("pJGBID").Value = sJGBID;
                    td.ParamByName("pYZID").Value = sYZID;
                    db.ExecSQL(td);

                    // Chooses how a rule's JDZ is applied, as the SQL fragments below show.
                    string sYZZKCJSFS = GetYZZJDKCJSFS(sYZID);
                    DataTable dtKCSJ = new DataTable();
                    dtKCSJ.TableName = "sheet1";
                    dtKCSJ.Columns.Add("型号", typeof(string));
                    dtKCSJ.Columns.Add("规格", typeof(string));
                    dtKCSJ.Columns.Add("标准", typeof(string));
                    dtKCSJ.Columns.Add("电压等级", typeof(string));
                    dtKCSJ.Columns.Add("因子名称", typeof(string));

                    td.Clear();
                    td.Add(" select distinct XLXHID,XLGGID,XLBZID,DYDJID ");
                    td.Add(" from (");
                    td.Add("  select distinct TJYZJDKCB_KCQXLXHID as XLXHID,XLGGID,XLBZID,");
                    td.Add("         (case when (TJYZJDKCB_KCHDYDJID <>' ') then TJYZJDKCB_KCHDYDJID else JGBDYDJID end ) as DYDJID,");
                    // "M" multiplies: JDZ 1.2 with YZZ 5 gives 6. "D" divides and rounds to 2
                    // places with RoundFix: YZZ 5 over JDZ 2 gives 2.5, and a JDZ of 0 gives 0.
                    // Any other method keeps YZZ unchanged.
                    if (sYZZKCJSFS.Equals("M"))
                    {
                        td.Add(@"          (  
                                                case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  
                                                when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  
                                                else 0 end   
                                         )*YZZ ");
                    }
                    else if (sYZZKCJSFS.Equals("D"))
                    {
                        td.Add(@"       case when (  
                                                case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  
                                                when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  
                                                else 0 end   
                                         ) = 0 then 0 else RoundFix(YZZ/ (  
                                                case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  
                                                when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  
                                                else 0 end   
                                         ),2) end ");
                    }
                    else
                    {
                        td.Add(@"           1*YZZ ");
                    }
                    td.Add(@"           as YZZ ");
                    td.Add(" from");
                    td.Add("    (");
                    td.Add("     select distinct XLXSJGBYZZ1_XLXHID as JGBXLXHID,XLXSJGBYZZ1_XLGGID as XLGGID,XLXSJGBYZZ1_XLBZID as XLBZID,");
                    td.Add("            isnull(XLXSJGBYZZ1_DYDJID,' ') as JGBDYDJID,isnull(XLGGB_XXJGID,' ') as XXJGID, isnull(XLDTJMZHB_DTJM1,0) as ZXJM,");
                    td.Add("            XLXSJGBYZZ1_TJDH as TJDH,XLXSJGBYZZ1_YZZ as YZZ ");
                    td.Add("       from XLXSJGBYZZ1");
                    td.Add("       left join XLXHB on XLXHB_XLXHID=XLXSJGBYZZ1_XLXHID ");
                    td.Add("      left join XLGGB on  XLGGB_XLGGID=REPLACE(XLXSJGBYZZ1_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                    td.Add("      left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID  ");
                    td.Add("      where XLXSJGBYZZ1_JGBID=:pJGBID and  XLXSJGBYZZ1_YZID=:pYZID ");
                    td.Add("     ) jgbmx");
                    // Rules are matched by source model (KCQXLXHID). The CASE keeps rules whose
                    // DYDJID equals the record's, or is blank while the record's is not; -999
                    // drops the rest.
                    td.Add(" left join TJYZJDKCB on TJYZJDKCB_YZID =:pYZID and TJYZJDKCB_KCQXLXHID=JGBXLXHID");
                    td.Add(" where 1=1");
                    td.Add("     and      (  ");
                    td.Add("                  case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then 1  ");
                    td.Add("                  when TJYZJDKCB_DYDJID= ' ' and  JGBDYDJID<> ' ' then 2    ");
                    td.Add("                  else -999 end   ");
                    td.Add("           ) <> -999 ");
                    // Size band: the lower limit must not exceed ZXJM, and an upper limit of 0
                    // means unbounded. The structure id must match, or the rule's must be blank.
                    td.Add("   and TJYZJDKCB_ZXJMXX<= ZXJM and ((TJYZJDKCB_ZXJMSX<>0 and TJYZJDKCB_ZXJMSX>=ZXJM) or TJYZJDKCB_ZXJMSX=0)");
                    td.Add("   and (TJYZJDKCB_XXJGID=XXJGID or TJYZJDKCB_XXJGID=' ')");
                    td.Add(" ) DZB");
                    // Selects only non-positive results. The exported list names the source model,
                    // and for example a factor value of 0 under "M" lands here.
                    td.Add(" where DZB.YZZ <= 0 ");
                    td.ParamByName("pJGBID").Value = sJGBID;
                    td.ParamByName("pYZID").Value = sYZID;
                    DataSet dsKCSJ = db.OpenDataSet(td);
                    string sYZMC = GetTJYZMC(sYZID, "JZJ");
                    for (int i = 0; i < dsKCSJ.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = dtKCSJ.NewRow();
                        dr["型号"] = dsKCSJ.Tables[0].Rows[i]["XLXHID"].ToString().Trim();
                        dr["规格"] = dsKCSJ.Tables[0].Rows[i]["XLGGID"].ToString().Trim();
                        dr["标准"] = dsKCSJ.Tables[0].Rows[i]["XLBZID"].ToString().Trim();
                        dr["电压等级"] = dsKCSJ.Tables[0].Rows[i]["DYDJID"].ToString().Trim();
                        dr["因子名称"] = sYZMC;
                        dtKCSJ.Rows.Add(dr);
                    }

                    // MERGE writes each positive result under the target model (KCHXLXHID) and the
                    // target DYDJID (the rule's KCHDYDJID, or the source's when that is blank).
                    // Existing rows are overwritten, new ones get maintainer fields.
                    td.Clear();
                    td.Add(" merge into XLXSJGBYZZ1 tar   ");
                    td.Add(" using( select :pJGBID as JGBID,:pYZID as YZID,YZZ,TJDH,'Y' as XHKCBZ,  ");
                    td.Add("        XLXHID,XLGGID,XLBZID,DYDJID ");
                    td.Add(" from");
                    td.Add(" (");
                    td.Add("  select distinct TJDH,");
                    td.Add("         TJYZJDKCB_KCHXLXHID as XLXHID,XLGGID,XLBZID,");
                    td.Add("         (case when (TJYZJDKCB_KCHDYDJID <>' ') then TJYZJDKCB_KCHDYDJID else JGBDYDJID end ) as DYDJID,");
                    if (sYZZKCJSFS.Equals("M"))
                    {
                        td.Add(@"          (  
                                                case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  
                                                when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  
                                                else 0 end   
                                         )*YZZ ");
                    }
                    else if (sYZZKCJSFS.Equals("D"))
                    {
                        td.Add(@"       case when (  
                                                case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  
                                                when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  
                                                else 0 end   
                                         ) = 0 then 0 else RoundFix(YZZ/ (  
                                                case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then TJYZJDKCB_JDZ  
                                                when TJYZJDKCB_DYDJID= ' ' and JGBDYDJID<> ' ' then TJYZJDKCB_JDZ  
                                                else 0 end   
                                         ),2) end ");
                    }
                    else
                    {
                        td.Add(@"           1*YZZ ");
                    }
                    td.Add(@"           as YZZ ");
                    td.Add(" from");
                    td.Add("    (");
                    td.Add("     select distinct XLXSJGBYZZ1_XLXHID as JGBXLXHID,XLXSJGBYZZ1_XLGGID as XLGGID,XLXSJGBYZZ1_XLBZID as XLBZID,");
                    td.Add("            isnull(XLXSJGBYZZ1_DYDJID,' ') as JGBDYDJID,isnull(XLGGB_XXJGID,' ') as XXJGID, isnull(XLDTJMZHB_DTJM1,0) as ZXJM,");
                    td.Add("            XLXSJGBYZZ1_TJDH as TJDH,XLXSJGBYZZ1_YZZ as YZZ ");
                    td.Add("       from XLXSJGBYZZ1");
                    td.Add("       left join XLXHB on XLXHB_XLXHID=XLXSJGBYZZ1_XLXHID ");
                    td.Add("      left join XLGGB on  XLGGB_XLGGID=REPLACE(XLXSJGBYZZ1_XLGGID,'*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                    td.Add("      left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID  ");
                    td.Add("      where XLXSJGBYZZ1_JGBID=:pJGBID and  XLXSJGBYZZ1_YZID=:pYZID ");
                    td.Add("     ) jgbmx");
                    td.Add(" left join TJYZJDKCB on TJYZJDKCB_YZID =:pYZID and TJYZJDKCB_KCQXLXHID=JGBXLXHID");
                    td.Add(" where 1=1");
                    td.Add("     and      (  ");
                    td.Add("                  case  WHEN  TJYZJDKCB_DYDJID=JGBDYDJID then 1  ");
                    td.Add("                  when TJYZJDKCB_DYDJID= ' ' and  JGBDYDJID<> ' ' then 2    ");
                    td.Add("                  else -999 end   ");
                    td.Add("           ) <> -999 ");
                    td.Add("   and TJYZJDKCB_ZXJMXX<= ZXJM and ((TJYZJDKCB_ZXJMSX<>0 and TJYZJDKCB_ZXJMSX>=ZXJM) or TJYZJDKCB_ZXJMSX=0)");
                    td.Add("   and (TJYZJDKCB_XXJGID=XXJGID or TJYZJDKCB_XXJGID=' ')");
                    td.Add(" ) DZB");
                    td.Add(" left join XLDYDJB on XLDYDJB_DYDJID=DYDJID where DZB.YZZ>0 ) sor ");
                    td.Add(" on( XLXSJGBYZZ1_JGBID=JGBID and XLXSJGBYZZ1_YZID=YZID and  XLXSJGBYZZ1_XLXHID=XLXHID and XLXSJGBYZZ1_XLGGID=XLGGID and XLXSJGBYZZ1_XLBZID=XLBZID and XLXSJGBYZZ1_DYDJID=DYDJID )  ");
                    td.Add(" when matched then update set XLXSJGBYZZ1_XHKCBZ= XHKCBZ,XLXSJGBYZZ1_YZZ=YZZ,XLXSJGBYZZ1_TJDH=TJDH ");
                    td.Add(" when not matched then insert ");
                    td.Add("   ( ");
                    td.Add("       XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_XHKCBZ,  ");
                    td.Add("       XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,  ");
                    td.Add("       XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ  ");
                    td.Add("    )values ");
                    td.Add("   ( ");
                    td.Add("       JGBID,YZID,YZZ,TJDH,XHKCBZ,  ");
                    td.Add("       XLXHID,XLGGID,XLBZID,DYDJID,  ");
                    td.Add("       :pWHR,:pWHRID,:pWHSJ  ");
                    td.Add("    )  ");
                    td.ParamByName("pYZID").Value = sYZID;
                    td.ParamByName("pWHRID").Value = tSession.UserId;
                    td.ParamByName("pWHR").Value = tSession.UserName;
                    td.ParamByName("pWHSJ").Value = System.DateTime.Now;
                    td.ParamByName("pJGBID").Value = sJGBID;

                    db.ExecSQL(td);
                    db.CommitTrans();

                    // The export runs after the commit, and the message reports how many rows were
                    // left out.
                    if (dtKCSJ.Rows.Count > 0)
                    {
                        this.DCWKCExcel(dtKCSJ);
                        this.ShowMessage("按调价因子加点扩充表扩充成功，其中" + dtKCSJ.Rows.Count + "条记录因扩充后因子值小于等于0未扩充，已导出未扩充记录！");
                    }
                    else
                    {
                        this.ShowMessage("按调价因子加点扩充表扩充成功！");
                    }

                    moduleGV_PageIndexChanging(null, null);
                }
                catch (Exception er)
                {
                    db.RollbackTrans();

                    this.ShowMessage("按调价因子加点扩充表扩充出现异常：" + er.Message);
                }
            }
        }
        /// <summary>
        /// Writes the rows to a temporary .xls and starts a browser download. The GUID prefix keeps
        /// concurrent exports from sharing a file name.
        /// </summary>
        private void DCWKCExcel(DataTable dtWKC)
        {
            string sExportFileName = "未扩充记录" + ".xls";
            string sTempFileName = BraraRia.N_MISPRO.MISPROAS.FileService.CombineTempPath(System.Guid.NewGuid().ToString() + sExportFileName);
            DataSet dsResult = new DataSet();
            dsResult.Tables.Add(dtWKC);
            string sError = "";
            NpoiCellData cellData = new NpoiCellData();
            cellData.CellComment = new System.Collections.Generic.Dictionary<string, string>();
            NpoiSheetData sheetInfo = new NpoiSheetData();
            sheetInfo.ColumnType = new System.Collections.Generic.Dictionary<string, BraraRia.N_MISPRO.Data.NpoiColumnType>();
            // All five columns are written as strings with the "@" text format, so ids such as
            // "01" keep their leading zeros in Excel.
            sheetInfo.ColumnType.Add("A", NpoiColumnType.ctString);
            sheetInfo.ColumnType.Add("B", NpoiColumnType.ctString);
            sheetInfo.ColumnType.Add("C", NpoiColumnType.ctString);
            sheetInfo.ColumnType.Add("D", NpoiColumnType.ctString);
            sheetInfo.ColumnType.Add("E", NpoiColumnType.ctString);
            sheetInfo.ColumnStyle = new System.Collections.Generic.Dictionary<string, NpoiColumnStyle>();
            NpoiColumnStyle Numstyle = new NpoiColumnStyle();
            Numstyle.DataFormat = "@";
            sheetInfo.ColumnStyle.Add("A", Numstyle);
            sheetInfo.ColumnStyle.Add("B", Numstyle);
            sheetInfo.ColumnStyle.Add("C", Numstyle);
            sheetInfo.ColumnStyle.Add("D", Numstyle);
            sheetInfo.ColumnStyle.Add("E", Numstyle);
            sheetInfo.FreezePaneRows = 1;
            BraraRia.N_MISPRO.Data.TExcelData.CreateExcel_NPOI(sTempFileName, dsResult, true, cellData, sheetInfo, ref sError);
            if (string.IsNullOrEmpty(sError))
            {
                System.IO.FileInfo tempFi = new System.IO.FileInfo(sTempFileName);
                string sExportFileURL = ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + tempFi.Name + "&FileName=未扩充记录" + tempFi.Extension;
                // Adds a hidden zero-size iframe pointing at the download handler, so the file
                // downloads without leaving the page.
                string sjsExport = "var JLDCDiv = document.createElement('div');" +
                            "JLDCDiv.style.width=0;JLDCDiv.style.height=0;" +
                            "JLDCDiv.id = 'DivifrDownLoad';" +
                            "var ele=document.documentElement||document.body;ele.appendChild(JLDCDiv);" +
                            "var iJLDCfrm = document.createElement('iframe');" +
                            "iJLDCfrm.id = 'iJLDCfrmDownLoad';" +
                            "iJLDCfrm.src = '" + sExportFileURL + "';" +
                            "iJLDCfrm.style.width = 0;" +
                            "iJLDCfrm.style.height = 0;" +
                            "JLDCDiv.appendChild(iJLDCfrm);";
                base.AJAXRunScript(this, "OPENWKC", sjsExport);
            }
            else
            {
                base.ShowMessage("导出未扩充记录失败！");
            }
        }

        /// <summary>
        /// Adds a bound column plus its extended column at position 0 of ColumnsEx, edited as a
        /// checkbox.
        /// </summary>
        private void  AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = Width;
            bf.HeaderStyle.Width = Width;
            this.ContentGrid.Columns.Add(bf);

            gtGridView_Column gc = new gtGridView_Column();
            gc.DataField = sDataField;
            gc.EditType = TEditType.CHECKBOX;
            this.ContentGrid.ColumnsEx.Insert(0, gc);
        }
        /// <summary>
        /// Label column with hint, used for WHR.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = Width;
            bf.HeaderStyle.Width = Width;
            this.ContentGrid.Columns.Add(bf);

            gtGridView_Column gc = new gtGridView_Column();
            gc.DataField = sDataField;
            gc.EditType = TEditType.LABEL;
            gc.ShowHint = true;
            this.ContentGrid.ColumnsEx.Insert(0, gc);
        }
        /// <summary>
        /// Right-aligned numeric column with the given decimal places, used for each TZYZ_ factor
        /// column.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = Width;
            bf.HeaderStyle.Width = Width;
            bf.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            this.ContentGrid.Columns.Add(bf);

            gtGridView_Column gc = new gtGridView_Column();
            gc.DataField = sDataField;
            gc.EditType = TEditType.NUM;
            gc.ShowHint = true;

            gc.NumberDecimalPlace = NumberDecimalPlace;
            this.ContentGrid.ColumnsEx.Insert(0, gc);
        }
        /// <summary>
        /// Date column; DK_DATETIME gets width 125 and other kinds 72.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bf = new BoundField();
            bf.DataField = sDataField;
            bf.HeaderText = HeadText;
            bf.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DK_DATETIME ? 125 : 72;
            bf.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DK_DATETIME ? 125 : 72;
            this.ContentGrid.Columns.Add(bf);

            gtGridView_Column gc = new gtGridView_Column();
            gc.DataField = sDataField;
            gc.EditType = TEditType.DATERIME;
            gc.DateTimeEditKins = DateTimeKind;
            this.ContentGrid.ColumnsEx.Insert(0, gc);
        }
    }
}
