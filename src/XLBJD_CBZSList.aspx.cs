/*
 * Shows a read-only grid of the material cost rows behind one quoted product and adds their costs
 * into a total. Page_Load configures the shared grid base and, on the first request, runs the
 * standard query, which binds the grid to GetTable, and calls InitControl to fill the product and
 * ratio labels. GetTable reads the product keys from the page parameters and may swap them for
 * linked or trial keys. It then builds one large SQL statement with a CASE branch per
 * material-list column and writes the summed CLCB into MaterialCostBox as a side effect. For
 * columns priced by item it first writes, merges, reads back and deletes scratch rows in
 * V_XLXSCLQDWLHQ under a static lock, while the buttons open other modules with parameters copied
 * from this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
namespace BraraRia.Entities
{
    /// <summary>
    /// Single-grid page; the grid, entity and master assigned in Page_Load are what the base query,
    /// paging and report hooks work on.
    /// </summary>
    public class MaterialCostListPage : SingleGridBase
    {
        protected Table AddTable;
        protected gtButton AdjustPriceButton;
        protected gtButton RefreshPriceButton;
        protected LinkButton CostPriceLink;
        protected gtLabel ConversionLabel;
        protected gtLabel ResultProductLabel;
        protected gtLabel MaterialCostLabel;
        protected gtNumTextBox MaterialCostBox;
        protected gtLabel UnitLabel;
        protected gtGridView grdContentGrid;
        /// <summary>
        /// txtBJCLID, MaterialNameField and MaterialInfoField carry values posted back from the
        /// page; btnTZJG_Click reads them to build the dialog title and the BJCLID parameter.
        /// </summary>
        protected HiddenField txtBJCLID;
        protected HiddenField MaterialNameField;
        protected HiddenField MaterialInfoField;

        /// <summary>
        /// Registered as CurEntity and used by both binding paths; its QuerySelSql is overwritten
        /// before every base query call in this class.
        /// </summary>
        MaterialCostEntity entity = new MaterialCostEntity();
        /// <summary>
        /// Static, so one lock object is shared by all requests in this process; GetTable holds it
        /// while it creates, fills, reads and deletes its scratch rows.
        /// </summary>
        private static readonly object oScratchIDLock = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Identity and dialog size for the base page, set on every request before InitPage
            // reads them.
            this.UMID = 100860044;
            this.UMName = "成本追溯";
            this.CurMaster = Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = entity;
            PageWidth = 700;
            PageHeight = 500;

            Master.EnableQueryBtn = false;  // 标准查询按钮
            Master.EnableAttachBtn = false; // 标准附件按钮
            Master.EnableNewBtn = false;     // 标准新建按钮
            Master.EnableViewBtn = false;    // 标准查看按钮
            Master.EnableEditBtn = false;    // 标准修改按钮
            Master.EnableCopyBtn = false;    // 标准复制按钮
            Master.EnableDeleteBtn = false; // 标准删除按钮
            InitPage();			// 根据上面的设置初始化页面

            // Double-clicking a row does nothing. The px0 column only feeds the sort order in
            // GetTable, so it is hidden.
            this.ModuleGV.OnClientDblClick = "return false;";
            grdContentGrid.FindColumnByFieldName("px0").Visible = false;

            // The cost column and the total box take their decimal places from option BJU002.
            // GetTable reads the same option but substitutes 5 when it is empty and clamps it to
            // 0..8, so display and rounding precision can differ.
            if (GetOption(100860000, "BJU002") != null)
            {
                grdContentGrid.FindColumnExByFieldName("CLCB").NumberDecimalPlace = CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 2);
                MaterialCostBox.DecimalPlaces = CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 2);
            }
            if (GetOption(100860000, "BJU003") != null)
            {
                // BJU003 is appended as the per-unit suffix of the quantity and cost headers and
                // of UnitLabel; when the option is null the markup headers stay.
                grdContentGrid.FindColumnByFieldName("CLSL").HeaderText = "材料用量(Kg/" + GetOption(100860000, "BJU003") + ")";
				grdContentGrid.FindColumnByFieldName("CLCB").HeaderText = "材料成本(元/" + GetOption(100860000, "BJU003") + ")";
                UnitLabel.Text = "元/" + GetOption(100860000, "BJU003") + "";
            }

            // InitControl runs only here, on the first request. Postbacks rebuild the grid through
            // moduleGV_PageIndexChanging, which btnRefreshCLHQTZ_Click also calls.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
                InitControl();
            }
            // 设置数据表格列属性
            this.grdContentGrid.FindColumnExByFieldName("CLJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
        }
        /// <summary>
        /// 标准查询方法进行查询操作
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, System.EventArgs e)
        {
            // The where clause 1<>1 is always false, so the base query returns no rows; the rows
            // shown come from GetTable below.
            this.entity.EntityTable.QuerySelSql = "select 1 from XLXSCLQD where 1<>1";
            base.Master_OnStandardQuery(sender, e);

            // GetTable also writes MaterialCostBox, so the total is recomputed every time the grid
            // is rebuilt.
            DataSet ds = GetTable();
            entity.GridDataBind(grdContentGrid, tSession);

            // The row count passed is that of the whole GetTable result.
            entity.GridDataBind(grdContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
            this.grdContentGrid.DataSource = ds;
        }

        /// <summary>
        /// 模板的索引发生改变的时候进行数据重绑定
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            // Same sequence as Master_OnStandardQuery, so paging shows the same GetTable result
            // and the total is recomputed.
            this.entity.EntityTable.QuerySelSql = "select 1 from XLXSCLQD where 1<>1";
            base.moduleGV_PageIndexChanging(sender, e);
            // Clearing the selection here is why btnRefreshCLHQTZ_Click saves and restores
            // SelectedIndex around its call.
            this.grdContentGrid.SelectedIndex = -1;

            DataSet ds = GetTable();
            entity.GridDataBind(grdContentGrid, tSession);

            entity.GridDataBind(grdContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
            this.grdContentGrid.DataSource = ds;
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cell 4 becomes a link only when both the TZCLHQ and CANEDIT page parameters are
                // Y. Cells are addressed by position, so the grid's column order must keep cells
                // 0, 1, 3 and 4 where they are; CellClick receives the texts of cells 0, 1 and 3.
                if (PageParam.GetRTrimString("TZCLHQ").Equals("Y") && PageParam.GetRTrimString("CANEDIT").Equals("Y"))
                {
                    // The price text is padded to BJCLPriceDecimal places before it is wrapped in
                    // the link, e.g. 12.5 with 4 places becomes 12.5000.
                    e.Row.Cells[4].Text = String.Format(@"<A href='#' onclick=""CellClick('{0}','{1}','{2}') ""><U>" + strPadRight(e.Row.Cells[4].Text.ToString().Trim(), XLBJDUtils.BJCLPriceDecimal) + @"</U></A>",
                                                        e.Row.Cells[0].Text.Trim(), e.Row.Cells[1].Text.Trim(), e.Row.Cells[3].Text.Trim());//此处修改调价系数列
                }
            }
            // The base handler runs after the cell has been rewritten.
            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void ReportRecordSetAdd()
        {
            // The report data comes from a fresh GetTable call, so it reflects current prices and
            // also resets MaterialCostBox.
            DataSet ds = GetTable();
            AddUserReportDataSet("XLXSBJDMXCLCB", ds);
            base.ReportRecordSetAdd();
        }
        protected override void ReportDataSetAdd()
        {
            DataSet ds = GetTable();

            // Every grid column must be a BoundField: for any other type the as cast yields null
            // and reading DataField throws. Each column is registered as a string field under its
            // on-screen header.
            for (int i = 0; i < grdContentGrid.Columns.Count; i++)
            {
                string sDataField = (grdContentGrid.Columns[i] as BoundField).DataField.ToString().Trim();
                string sHeadText = grdContentGrid.Columns[i].HeaderText;
                AddUserReportField("XLXSBJDMXCLCB", sDataField, sHeadText, "S");
            }

            base.ReportDataSetAdd();
        }

        // 初始化
        private void InitControl()
        {
            // The three ref values start at neutral defaults (index 0, ratios 1.0) and change only
            // when the XLBJDUtils calls below write them.
            int nSYXH = 0;
            double dSYHSBL = 1.0;
            double dSYBLBL = 1.0;
            string sJGBID = PageParam.GetRTrimString("JGBID");
            string sXLXHID = PageParam.GetRTrimString("XLXHID");
            string sXLGGID = PageParam.GetRTrimString("XLGGID");
            string sXLBZID = PageParam.GetRTrimString("XLBZID");
            string sDYDJID = PageParam.GetRTrimString("DYDJID");

            // The price table's TJYS value and the global CPLJGS setting together decide whether a
            // ratio is shown. GetTable applies the same tests when it scales the total.
            string sTJYSLY = XLBJDUtils.GetXLXSJGBXX(sJGBID, "JGB").XLXSJGB_TJYS;
            string sCPLJGS = XLBJDUtils.GetCPLJGS();
            bool blHasCLQD = HasCLQD(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
            // sCPLJXLXHID starts as the requested series ID so that GetCLQDLJJDZ can rewrite it
            // without touching sXLXHID; sXLXHID only takes the new value when the ratio turns out
            // above 1.0.
            string sCPLJXLXHID = sXLXHID;

            // 根据实验结构表明细判断是否是转到了实验明细
            if (XLBJDUtils.ExistedSYJGBMX(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, ref nSYXH, ref dSYHSBL, ref dSYBLBL)
                && blHasCLQD == false)
            {
                // ResultProductLabel shows the requested product. It is built before
                // GetJGBMXBySYXH replaces the keys with the trial ones.
                ResultProductLabel.Visible = true;
                ResultProductLabel.Text = GetBJCP(sXLXHID, sXLGGID, GetXLBZXX(sXLBZID), sDYDJID);

                // A ratio is shown only for TJYS 1 or 3 together with CPLJGS 2 or 4. With CPLJGS 4
                // the second ratio, dSYBLBL, replaces the first in the label.
                if ((sTJYSLY == "1" || sTJYSLY == "3") && (sCPLJGS == "2" || sCPLJGS == "4"))
                {
                    ConversionLabel.Visible = true;
                    ConversionLabel.Text = dSYHSBL.ToString();

                    if (sCPLJGS == "4")
                        ConversionLabel.Text = dSYBLBL.ToString();
                }

                // Replaces all four keys with the trial detail keys, so CostPriceLink below names
                // the product whose material list is actually used.
                XLBJDUtils.GetJGBMXBySYXH(sJGBID, nSYXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
            }

            // Runs independently of the branch above. With CPLJGS 3 and no own list, the linked
            // series is taken only when its ratio exceeds 1.0; e.g. a ratio of 1.0 leaves the
            // label hidden and keeps the original series ID.
            if (blHasCLQD == false && sCPLJGS == "3")
            {
                XLBJDUtils.GetCLQDLJJDZ(sDYDJID, ref sCPLJXLXHID, ref dSYHSBL);

                if (dSYHSBL > 1.0)
                {
                    ConversionLabel.Visible = true;
                    ConversionLabel.Text = dSYHSBL.ToString();
                    sXLXHID = sCPLJXLXHID;
                }
            }

            // The bundle part passed here is the XLBZ lookup string from GetXLBZXX, not the raw
            // ID.
            CostPriceLink.Text = GetBJCP(sXLXHID, sXLGGID, GetXLBZXX(sXLBZID), sDYDJID);
        }

        /// <summary>
        /// Runs the cost query for the product named by the page parameters and returns one row per
        /// material-list column whose quantity is positive, while also writing MaterialCostBox. The
        /// steps depend on one another and must keep their order: key resolution, splitting the
        /// columns by BJHQ, the scratch price pass for item-priced columns, SQL generation, and
        /// finally the total.
        /// </summary>
        private DataSet GetTable()
        {
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sBJRQ = PageParam.GetRTrimString("BJRQ");
            string sBJFLID = PageParam.GetRTrimString("BJFLID");
            string sJGBID = PageParam.GetRTrimString("JGBID");
            string sXLXHID = PageParam.GetRTrimString("XLXHID");
            string sXLGGID = PageParam.GetRTrimString("XLGGID");
            string sXLBZID = PageParam.GetRTrimString("XLBZID");
            string sDYDJID = PageParam.GetRTrimString("DYDJID");
            string sBJDHQLY = PageParam.GetRTrimString("BJDHQLY");
            // HSBZ Y selects tax-inclusive prices (HSJG) in every price CASE below; any other
            // value selects tax-exclusive ones.
            bool blHSBZ = PageParam.GetRTrimString("HSBZ").Equals("Y");
            string sTBJCLID = PageParam.GetRTrimString("TBJCLID");
            string sLBJCLID = PageParam.GetRTrimString("LBJCLID");
            string sTJ = PageParam.GetRTrimString("TJ");
            string sLJ = PageParam.GetRTrimString("LJ");

            int nSYXH = 0;
            double dSYHSBL = 1.0;
            double dSYBLBL = 1.0;
            string sCPLJGS = XLBJDUtils.GetCPLJGS();
            // 是否有成本追溯结构尺重的明细
            bool blHasCLQD = HasCLQD(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
            // ExistedSYJGBMX is always called so that its ref outputs and blSYJGBMX are set, even
            // when the first branch below is taken.
            bool blSYJGBMX = XLBJDUtils.ExistedSYJGBMX(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, ref nSYXH, ref dSYHSBL, ref dSYBLBL);
            // Here the two cases exclude each other, with CPLJGS 3 tried first, and the series ID
            // returned by GetCLQDLJJDZ is used whatever the ratio.
            if (blHasCLQD == false && sCPLJGS == "3")
            {
                XLBJDUtils.GetCLQDLJJDZ(sDYDJID, ref sXLXHID, ref dSYHSBL);
            }
            else if (blSYJGBMX && blHasCLQD == false)
            {
                XLBJDUtils.GetJGBMXBySYXH(sJGBID, nSYXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
            }


            Dictionary<string, string> aBJHQ = new Dictionary<string, string>();//值为"1"的为材料行情
            Dictionary<string, string> aWLHQ = new Dictionary<string, string>();//值为"2"的为物料行情

            DataSet ds = null;

            // JSBLFS C1 switches CLCB to rounded-up amounts in the SQL below. C1, or C2 with TJYS
            // 3, also rounds up the total.
            string sJSBLFS = XLBJDUtils.GetXLXSJGBXX(sJGBID, "JGB").XLXSJGB_JSBLFS;


            // Sets the decimal places for rounding up: 5 when BJU002 is empty, otherwise its value
            // clamped to 0..8; e.g. 10 becomes 8 and -1 becomes 0.
            int nMoney = string.IsNullOrEmpty(GetOption(100860000, "BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption(100860000, "BJU002"));
            if (nMoney < 0)
            {
                nMoney = 0;
            }
            else if (nMoney > 8)//精度为8
            {
                nMoney = 8;
            }


            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);
            sql.Clear();
            // Lists each non-blank material-list column of the product with its BJCLID and BJHQ,
            // sorted by the column key; a missing XLXSBJCL row reads as BJHQ 1.
            sql.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,isnull(XLXSBJCL_BJHQ,'1') as XLXSBJCL_BJHQ");
            sql.Add(" from XLJGCZBLM");
            sql.Add(" left join XLXSCLQD on XLXSCLQD_JGCZBID=XLJGCZBLM_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID  ");
            sql.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            sql.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            sql.Add("   and XLXSCLQD_WPID='ZZZZ'");
            sql.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            sql.Add(" order by XLJGCZBLM_CLQDL");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet dsCLQD = db.OpenDataSet(sql);
            // Only rows whose BJHQ is "1" (material market price; NULL reads as "1") or "2" (item
            // market price) are kept. Other values are dropped and never appear in the generated CASE lists.
            for (int i = 0; i < dsCLQD.Tables[0].Rows.Count; i++)
            {
                // Dictionary.Add throws on a repeated key, so each column key may occur only once
                // among the rows of each BJHQ kind.
                if (dsCLQD.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("1"))
                    aBJHQ.Add(dsCLQD.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), dsCLQD.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                else if (dsCLQD.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                    aWLHQ.Add(dsCLQD.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), dsCLQD.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
            }

            DataSet dsWLHQ;
            // The scratch price pass runs only when at least one column is priced by item (BJHQ
            // 2).
            if (aWLHQ.Keys.Count > 0)
            {
                sql.Clear();
                sql.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH");
                sql.Add(" from XLXSCLQD ");
                sql.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                sql.Add("   and XLXSCLQD_WPID='ZZZZ'");
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                sql.ParamByName("pXLBZID").Value = sXLBZID;
                sql.ParamByName("pDYDJID").Value = sDYDJID;
                dsWLHQ = db.OpenDataSet(sql);
                // Only the first current ('ZZZZ') XLXSCLQD row for the product is used to key the scratch rows. If
                // there are no rows, ds stays null and every aWLHQ price falls back to a literal
                // 0.
                if (dsWLHQ.Tables[0].Rows.Count > 0)
                {
                    // The four structure keys of the first row identify the scratch rows and every
                    // XLXSCLQDWL lookup below.
                    string sJGCZBID = dsWLHQ.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                    string sJGCZBBBID = dsWLHQ.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                    string sJGCZBXH = dsWLHQ.Tables[0].Rows[0]["XLXSCLQD_JGCZBXH"].ToString().Trim();
                    string sDRHH = dsWLHQ.Tables[0].Rows[0]["XLXSCLQD_DRHH"].ToString().Trim();

                    // Both scratch rows share one server timestamp.
                    DateTime dServerTime = MISproUtils.GetServerTime();
                    lock (oScratchIDLock)
                    {
                    // The scratch ID is the current maximum plus one, read inside the lock. Every
                    // statement below, up to the delete, filters on this ID, so only this call's
                    // rows are touched.
                    int nID = CMISproDataBase.GetMaxXH("DBERP", "V_XLXSCLQDWLHQ", "V_XLXSCLQDWLHQ_ID", "") + 1;

                    // 插入未含税
                    sql.Clear();
                    // Two scratch rows are made, HSBZ N for tax-exclusive and Y for tax-inclusive
                    // prices. They copy the structure keys from XLXSCLQD, and their price columns
                    // are filled by the merges below.
                    sql.Add(@"insert into V_XLXSCLQDWLHQ(V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_TIMESTAMP,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_JGCZBXH,V_XLXSCLQDWLHQ_DRHH,V_XLXSCLQDWLHQ_HSBZ)
                                    select :pID,:pTime,XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,:pHSBZ  from XLXSCLQD
                                    where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_JGCZBXH=:pJGCZBXH and XLXSCLQD_DRHH=:pDRHH
                                     ");
                    sql.ParamByName("pID").Value = nID;
                    sql.ParamByName("pTime").Value = dServerTime;
                    sql.ParamByName("pHSBZ").Value = "N";
                    sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                    sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                    sql.ParamByName("pJGCZBXH").Value = CMISproConvert.StrToFloat(sJGCZBXH);
                    sql.ParamByName("pDRHH").Value = CMISproConvert.StrToFloat(sDRHH);
                    db.ExecSQL(sql);

                    // 插入含税
                    sql.Clear();
                    sql.Add(@"insert into V_XLXSCLQDWLHQ(V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_TIMESTAMP,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_JGCZBXH,V_XLXSCLQDWLHQ_DRHH,V_XLXSCLQDWLHQ_HSBZ)
                                    select :pID,:pTime,XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,:pHSBZ  from XLXSCLQD
                                    where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_JGCZBXH=:pJGCZBXH and XLXSCLQD_DRHH=:pDRHH
                                     ");
                    sql.ParamByName("pID").Value = nID;
                    sql.ParamByName("pTime").Value = dServerTime;
                    sql.ParamByName("pHSBZ").Value = "Y";
                    sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                    sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                    sql.ParamByName("pJGCZBXH").Value = CMISproConvert.StrToFloat(sJGCZBXH);
                    sql.ParamByName("pDRHH").Value = CMISproConvert.StrToFloat(sDRHH);
                    db.ExecSQL(sql);

                    // Each merge updates V_XLXSCLQDWLHQ_JG{n} of the scratch row that matches the
                    // structure keys, HSBZ and ID. For each column the price is the quote's own
                    // row in XLXSBJDWLHQ for this BJDID and item when there is one, else the
                    // latest blank-JGBID XLXSWLHQ price valid on BJRQ, else 0.
                    string sSqlHQJG = " merge into V_XLXSCLQDWLHQ tar   using (   select XLXSCLQDWL_JGCZBID,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_JGCZBXH,XLXSCLQDWL_DRHH,  ";
                    string sHQJGKV = string.Empty;

                    string sSqlHQJGFrm = @" ' ' as MJBZ from XLXSCLQDWL ";
                    string sSqlHQJGJoinKV = string.Empty;
                    string sSqlHQJGWhr = " where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH  ) sor   on (   XLXSCLQDWL_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQDWL_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQDWL_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQDWL_DRHH=V_XLXSCLQDWLHQ_DRHH and V_XLXSCLQDWLHQ_HSBZ=:pHSBZ and V_XLXSCLQDWLHQ_ID=:pID    ) when matched then update set V_XLXSCLQDWLHQ_HSBZ=:pHSBZ";

                    string sSqlHQJGKV = string.Empty;
                    int kv = 0;
                    foreach (string s in aWLHQ.Keys)
                    {
                        string sFirstColumn = s;
                        // The column key with the characters 第 and 列 removed is the suffix of the
                        // XLXSCLQDWL item column, of the scratch price column and of the join
                        // aliases; e.g. key 第3列 gives XLXSCLQDWL_WLID3, aliases d3, a3 and c3, and
                        // V_XLXSCLQDWLHQ_JG3.
                        sHQJGKV += string.Format("XLXSCLQDWL_WLID{0},", sFirstColumn.Replace("第", "").Replace("列", ""));
                        sHQJGKV += string.Format("case when d{0}.XLXSBJDWLHQ_WLID is null then isnull(c{0}.XLXSWLHQ_WSJG,0) else d{0}.XLXSBJDWLHQ_WSJG end as WSJG{0},", sFirstColumn.Replace("第", "").Replace("列", ""));
                        sHQJGKV += string.Format("case when d{0}.XLXSBJDWLHQ_WLID is null then isnull(c{0}.XLXSWLHQ_HSJG,0) else d{0}.XLXSBJDWLHQ_HSJG end as HSJG{0},", sFirstColumn.Replace("第", "").Replace("列", "")); ;

                        sSqlHQJGJoinKV += " left join XLXSBJDWLHQ d" + sFirstColumn.Replace("第", "").Replace("列", "") + " on d" + sFirstColumn.Replace("第", "").Replace("列", "") + ".XLXSBJDWLHQ_BJDID=:pBJDID and d" + sFirstColumn.Replace("第", "").Replace("列", "") + ".XLXSBJDWLHQ_WLID=XLXSCLQDWL_WLID" + sFirstColumn.Replace("第", "").Replace("列", "") + " ";
                        sSqlHQJGJoinKV += " left join";
                        sSqlHQJGJoinKV += " (";
                        sSqlHQJGJoinKV += "  select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG";
                        sSqlHQJGJoinKV += "    from XLXSWLHQ,";
                        sSqlHQJGJoinKV += "    (";
                        // Subquery a picks, per item, the latest start date not after BJRQ among
                        // rows whose end date is on or after BJRQ or open; c then joins back to
                        // the price row with that start date.
                        sSqlHQJGJoinKV += "     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                        sSqlHQJGJoinKV += "       from XLXSWLHQ";
                        sSqlHQJGJoinKV += "      where XLXSWLHQ_JGBID=' '";
                        sSqlHQJGJoinKV += "        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                        sSqlHQJGJoinKV += "      group by XLXSWLHQ_WLID";
                        sSqlHQJGJoinKV += ") a" + sFirstColumn.Replace("第", "").Replace("列", "") + " ";
                        sSqlHQJGJoinKV += "  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS";
                        sSqlHQJGJoinKV += ") c" + sFirstColumn.Replace("第", "").Replace("列", "") + " on c" + sFirstColumn.Replace("第", "").Replace("列", "") + ".XLXSWLHQ_WLID=XLXSCLQDWL_WLID" + sFirstColumn.Replace("第", "").Replace("列", "") + " ";

                        sSqlHQJGKV += "  ,V_XLXSCLQDWLHQ_JG" + sFirstColumn.Replace("第", "").Replace("列", "") + " = HSJG" + sFirstColumn.Replace("第", "").Replace("列", "") + " ";
                        kv++;

                        // Columns are merged in batches of 25, and the select list, joins and set
                        // list are cleared after each run; e.g. 60 columns run three merges, after
                        // columns 25, 50 and 60.
                        if (kv % 25 == 0 || kv == aWLHQ.Count)
                        {
                            sql.Clear();
                            sql.Add(sSqlHQJG);
                            sql.Add(sHQJGKV);
                            sql.Add(sSqlHQJGFrm);
                            sql.Add(sSqlHQJGJoinKV);
                            sql.Add(sSqlHQJGWhr);
                            sql.Add(sSqlHQJGKV);
                            sql.ParamByName("pID").Value = nID;
                            // This first pass writes HSJG into the Y row.
                            sql.ParamByName("pHSBZ").Value = "Y";
                            sql.ParamByName("pRQ").Value = sBJRQ;
                            sql.ParamByName("pBJDID").Value = sBJDID;
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                            sql.ParamByName("pJGCZBXH").Value = CMISproConvert.StrToFloat(sJGCZBXH);
                            sql.ParamByName("pDRHH").Value = CMISproConvert.StrToFloat(sDRHH);
                            db.ExecSQL(sql);
                            sHQJGKV = string.Empty;
                            sSqlHQJGJoinKV = string.Empty;
                            sSqlHQJGKV = string.Empty;
                        }
                    }

                    // The second pass repeats the batching but writes WSJG into the N row.
                    sSqlHQJG = " merge into V_XLXSCLQDWLHQ tar   using (   select XLXSCLQDWL_JGCZBID,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_JGCZBXH,XLXSCLQDWL_DRHH,  ";
                    sHQJGKV = string.Empty;

                    sSqlHQJGFrm = @" from XLXSCLQDWL ";
                    sSqlHQJGJoinKV = string.Empty;
                    sSqlHQJGWhr = " where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH  ) sor   on (   XLXSCLQDWL_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQDWL_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQDWL_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQDWL_DRHH=V_XLXSCLQDWLHQ_DRHH and V_XLXSCLQDWLHQ_HSBZ=:pHSBZ and V_XLXSCLQDWLHQ_ID=:pID    ) when matched then update set V_XLXSCLQDWLHQ_HSBZ=:pHSBZ";

                    sSqlHQJGKV = string.Empty;
                    kv = 0;
                    foreach (string s in aWLHQ.Keys)
                    {
                        string sFirstColumn = s;
                        sHQJGKV += string.Format("XLXSCLQDWL_WLID{0},", sFirstColumn.Replace("第", "").Replace("列", ""));
                        sHQJGKV += string.Format("case when d{0}.XLXSBJDWLHQ_WLID is null then isnull(c{0}.XLXSWLHQ_WSJG,0) else d{0}.XLXSBJDWLHQ_WSJG end as WSJG{0},", sFirstColumn.Replace("第", "").Replace("列", ""));
                        sHQJGKV += string.Format("case when d{0}.XLXSBJDWLHQ_WLID is null then isnull(c{0}.XLXSWLHQ_HSJG,0) else d{0}.XLXSBJDWLHQ_HSJG end as HSJG{0}", sFirstColumn.Replace("第", "").Replace("列", ""));

                        sSqlHQJGJoinKV += " left join XLXSBJDWLHQ d" + sFirstColumn.Replace("第", "").Replace("列", "") + " on d" + sFirstColumn.Replace("第", "").Replace("列", "") + ".XLXSBJDWLHQ_BJDID=:pBJDID and d" + sFirstColumn.Replace("第", "").Replace("列", "") + ".XLXSBJDWLHQ_WLID=XLXSCLQDWL_WLID" + sFirstColumn.Replace("第", "").Replace("列", "") + " ";
                        sSqlHQJGJoinKV += " left join";
                        sSqlHQJGJoinKV += " (";
                        sSqlHQJGJoinKV += "  select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG";
                        sSqlHQJGJoinKV += "    from XLXSWLHQ,";
                        sSqlHQJGJoinKV += "    (";
                        sSqlHQJGJoinKV += "     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                        sSqlHQJGJoinKV += "       from XLXSWLHQ";
                        sSqlHQJGJoinKV += "      where XLXSWLHQ_JGBID=' '";
                        sSqlHQJGJoinKV += "        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                        sSqlHQJGJoinKV += "      group by XLXSWLHQ_WLID";
                        sSqlHQJGJoinKV += ") a" + sFirstColumn.Replace("第", "").Replace("列", "") + " ";
                        sSqlHQJGJoinKV += "  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS";
                        sSqlHQJGJoinKV += ") c" + sFirstColumn.Replace("第", "").Replace("列", "") + " on c" + sFirstColumn.Replace("第", "").Replace("列", "") + ".XLXSWLHQ_WLID=XLXSCLQDWL_WLID" + sFirstColumn.Replace("第", "").Replace("列", "") + " ";

                        sSqlHQJGKV += "  ,V_XLXSCLQDWLHQ_JG" + sFirstColumn.Replace("第", "").Replace("列", "") + " = WSJG" + sFirstColumn.Replace("第", "").Replace("列", "") + " ";
                        kv++;

                        if (kv % 25 == 0 || kv == aWLHQ.Count)
                        {
                            sql.Clear();
                            sql.Add(sSqlHQJG);
                            sql.Add(sHQJGKV);
                            sql.Add(sSqlHQJGFrm);
                            sql.Add(sSqlHQJGJoinKV);
                            sql.Add(sSqlHQJGWhr);
                            sql.Add(sSqlHQJGKV);
                            sql.ParamByName("pID").Value = nID;
                            sql.ParamByName("pHSBZ").Value = "N";
                            sql.ParamByName("pRQ").Value = sBJRQ;
                            sql.ParamByName("pBJDID").Value = sBJDID;
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                            sql.ParamByName("pJGCZBXH").Value = CMISproConvert.StrToFloat(sJGCZBXH);
                            sql.ParamByName("pDRHH").Value = CMISproConvert.StrToFloat(sDRHH);
                            db.ExecSQL(sql);
                            sHQJGKV = string.Empty;
                            sSqlHQJGJoinKV = string.Empty;
                            sSqlHQJGKV = string.Empty;
                        }
                    }

                    // Reads the merged prices back as WSJG{n} from the N row and HSJG{n} from the
                    // Y row, with 0 where a scratch value is null, alongside the item column
                    // XLXSCLQDWL_WLID{n}.
                    sql.Clear();
                    sql.Add(@"select ");

                    #region //添加动态怕列
                    bool frist = true;
                    foreach (string s in aWLHQ.Keys)
                    {
                        string sFirstColumn = s;
                        if (frist == false)
                            sql.Add(",");
                        frist = false;
                        sql.Add(string.Format("XLXSCLQDWL_WLID{0},isnull(a.V_XLXSCLQDWLHQ_JG{0},0) as WSJG{0},isnull(b.V_XLXSCLQDWLHQ_JG{0},0) as HSJG{0}", sFirstColumn.Replace("第", "").Replace("列", "")));
                    }
                    #endregion
                    sql.Add(" from XLXSCLQDWL");
                    sql.Add(" left join");
                    sql.Add(" V_XLXSCLQDWLHQ a  on ");
                    sql.Add(" XLXSCLQDWL_JGCZBID=a.V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQDWL_JGCZBBBID=a.V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQDWL_JGCZBXH=a.V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQDWL_DRHH=a.V_XLXSCLQDWLHQ_DRHH and a.V_XLXSCLQDWLHQ_HSBZ='N' and a.V_XLXSCLQDWLHQ_ID =:pID ");
                    sql.Add(" left join");
                    sql.Add(" V_XLXSCLQDWLHQ b  on ");
                    sql.Add(" XLXSCLQDWL_JGCZBID=b.V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQDWL_JGCZBBBID=b.V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQDWL_JGCZBXH=b.V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQDWL_DRHH=b.V_XLXSCLQDWLHQ_DRHH and b.V_XLXSCLQDWLHQ_HSBZ='Y'  and b.V_XLXSCLQDWLHQ_ID =:pID ");
                    sql.Add(" where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID and XLXSCLQDWL_JGCZBXH=:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH");
                    sql.ParamByName("pID").Value = nID;
                    sql.ParamByName("pRQ").Value = sBJRQ;
                    sql.ParamByName("pJGCZBID").Value = sJGCZBID;
                    sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                    sql.ParamByName("pJGCZBXH").Value = sJGCZBXH;
                    sql.ParamByName("pDRHH").Value = sDRHH;
                    ds = db.OpenDataSet(sql);

                    sql.Clear();
                    // The scratch rows are deleted before the lock is released, once their prices
                    // are held in ds.
                    sql.Add("delete from V_XLXSCLQDWLHQ where V_XLXSCLQDWLHQ_ID=:pID  ");
                    sql.ParamByName("pID").Value = nID;
                    db.ExecSQL(sql);
                    }
                }
            }

            sql = new SqlCommandBuilder(db);
            sql.Clear();
            // The outer select fixes the column set. Each dynamic CASE below yields one of these
            // columns, and a row whose CLQDL matches no branch gets NULL for all of them, which
            // the CLSL>0 filter then drops.
            sql.Add("select XLJGCZBLM_BJCLID,XLJGCZBLM_CLQDL,XLXSBJCL_BJCLMC,XLXSBJCL_BJHQ,WLXX,CLJG,CLSL,px0,SHL,CLJGBL,CLCB from(  ");
            // BJHQ is shown as 1|材料行情 when it is null or 1, and as 2|物料行情 otherwise.
            sql.Add("select XLJGCZBLM_BJCLID,XLJGCZBLM_CLQDL,bjcl.XLXSBJCL_BJCLMC, case isnull(bjcl.XLXSBJCL_BJHQ,'1') when '1' then '1|材料行情' else '2|物料行情' end as XLXSBJCL_BJHQ ,");

            // When neither dictionary has keys, all six computed columns fall back to constants
            // and every row has CLSL 0.
            if (aBJHQ.Count != 0 || aWLHQ.Count != 0)
            {
                //判断该报价材料是否有替代材料
                Dictionary<string, string> aWLDZ = new Dictionary<string, string>();
                // aWLDZ maps an item ID to the ID whose description is shown instead. Only rows
                // whose JGYWLID is not - count, and the first mapping read for a WLID is kept.
                SqlCommandBuilder dbSql = new SqlCommandBuilder(db);

                dbSql.Clear();
                dbSql.Add(" select XLXSBJCLWL_WLID,XLXSBJCLWL_JGYWLID ");
                dbSql.Add(" from XLXSBJCLWL ");
                dbSql.Add(" where XLXSBJCLWL_JGYWLID <> '-' ");
                DataSet dsSql = db.OpenDataSet(dbSql);
                if (dsSql.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in dsSql.Tables[0].Rows)
                    {
                        string sWLID = row["XLXSBJCLWL_WLID"].ToString().Trim();
                        string sJGYWLID = row["XLXSBJCLWL_JGYWLID"].ToString().Trim();
                        if (!aWLDZ.ContainsKey(sWLID))
                        {
                            aWLDZ.Add(sWLID, sJGYWLID);
                        }
                    }
                }

                sql.Add(" case ");
                // Columns priced by material get a blank description.
                foreach (string s in aBJHQ.Keys)
                {
                    string sFirstColumn = s;
                    sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then ' ' ", sFirstColumn));
                }
                foreach (string s in aWLHQ.Keys)
                {
                    string sFirstColumn = s;

                    // Item columns take the WLID from the first scratch result row; when the
                    // scratch pass produced nothing, the description is blank.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        string sWLID = ds.Tables[0].Rows[0]["XLXSCLQDWL_WLID" + sFirstColumn.Replace("第", "").Replace("列", "")].ToString().Trim();
                        if (aWLDZ.ContainsKey(sWLID))
                        {
                            sWLID = aWLDZ[sWLID];
                        }
                        // GetWLXX returns WLID|name|spec, or the bare ID when WL has no row.
                        // Single quotes are doubled because the text is embedded as a SQL literal.
                        sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then '{1}' ", sFirstColumn, GetWLXX(sWLID).Replace("'", "''")));
                    }
                    else
                    {
                        sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then ' ' ", sFirstColumn));
                    }
                }
                sql.Add(" end as WLXX, ");
            }
            else
            {
                sql.Add(" ' '  as WLXX, ");
            }
            if (aBJHQ.Count != 0 || aWLHQ.Count != 0)
            {
                sql.Add(" case ");
                // Columns priced by material read CLJG or HSJG from the curbjdhq subquery joined
                // below, and a missing price counts as 0.
                foreach (string s in aBJHQ.Keys)
                {
                    string sFirstColumn = s;
                    if (blHSBZ)
                        sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(HSJG,0.0) ", sFirstColumn));
                    else
                        sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(CLJG,0.0) ", sFirstColumn));
                }
                foreach (string s in aWLHQ.Keys)
                {
                    string sFirstColumn = s;
                    // Item columns get their price as a literal number copied from the first
                    // scratch row, or 0.0 when the scratch pass did not run or returned nothing.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        if (blHSBZ)
                            sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then {1} ", sFirstColumn, ds.Tables[0].Rows[0]["HSJG" + sFirstColumn.Replace("第", "").Replace("列", "")].ToString().Trim()));
                        else
                            sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then {1} ", sFirstColumn, ds.Tables[0].Rows[0]["WSJG" + sFirstColumn.Replace("第", "").Replace("列", "")].ToString().Trim()));
                    }
                    else
                    {
                        sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", sFirstColumn));
                    }
                }
                sql.Add("  end as CLJG, ");
            }
            else
            {
                sql.Add("  0 as CLJG, ");
            }
            if (aBJHQ.Count != 0 || aWLHQ.Count != 0)
            {
                sql.Add(" case ");
                foreach (string s in aBJHQ.Keys)
                {
                    string sFirstColumn = s;
                    sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", "")));
                }
                foreach (string s in aWLHQ.Keys)
                {
                    string sFirstColumn = s;
                    sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", "")));
                }
                sql.Add(" end as CLSL, ");
            }
            else
            {
                sql.Add(" 0 as CLSL, ");
            }
            if (aBJHQ.Count != 0 || aWLHQ.Count != 0)
            {
                sql.Add(" case ");
                foreach (string s in aBJHQ.Keys)
                {
                    string sFirstColumn = s;
                    // px0 is 1 when the column's quantity is non-zero and 0 otherwise.
                    sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then ( case when XLXSCLQD_SL{1}  = 0 then 0 else 1 end) ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", "")));
                }
                foreach (string s in aWLHQ.Keys)
                {
                    string sFirstColumn = s;
                    sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then ( case when XLXSCLQD_SL{1}  = 0 then 0 else 1 end) ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", "")));
                }
                sql.Add(" end as px0, ");
            }
            else
            {
                sql.Add(" 0 as px0, ");
            }
            if (aBJHQ.Count != 0 || aWLHQ.Count != 0)
            {
                sql.Add(" case ");
                foreach (string s in aBJHQ.Keys)
                {
                    string sFirstColumn = s;
                    sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", "")));
                }
                foreach (string s in aWLHQ.Keys)
                {
                    string sFirstColumn = s;
                    sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", "")));
                }
                sql.Add(" end as SHL, ");
            }
            else
            {
                sql.Add(" 0 as SHL, ");
            }
            if (aBJHQ.Count != 0 || aWLHQ.Count != 0)
            {
                sql.Add(" case ");
                foreach (string s in aBJHQ.Keys)
                {
                    string sFirstColumn = s;
                    sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", "")));
                }
                foreach (string s in aWLHQ.Keys)
                {
                    string sFirstColumn = s;
                    sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", "")));
                }
                sql.Add(" end as CLJGBL, ");
            }
            else
            {
                sql.Add(" 0 as CLJGBL, ");
            }

            if (aBJHQ.Count != 0 || aWLHQ.Count != 0)
            {
                sql.Add(" case ");
                // With C1 each cost is price × SL × (1 + SHL/100) × CLJGBL, scaled by 10^nMoney,
                // passed through RoundFix(…,8) and CEILING, then divided back; e.g. price 3.333,
                // SL 1, SHL 0, CLJGBL 1, nMoney 2: 333.3 goes up to 334, giving 3.34.
                if (sJSBLFS.Equals("C1"))
                {
                    foreach (string s in aBJHQ.Keys)
                    {
                        string sFirstColumn = s;
                        if (blHSBZ)
                            sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then CEILING(RoundFix(isnull(HSJG,0.0)*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1}*{2},8))/{2}  ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", ""), Math.Pow(10, nMoney)));
                        else
                            sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then CEILING(RoundFix(isnull(CLJG,0.0)*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1}*{2},8))/{2}  ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", ""), Math.Pow(10, nMoney)));
                    }
                    foreach (string s in aWLHQ.Keys)
                    {
                        string sFirstColumn = s;
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            if (blHSBZ)
                                sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then CEILING(RoundFix({2}*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1}*{3},8))/{3} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", ""), ds.Tables[0].Rows[0]["HSJG" + sFirstColumn.Replace("第", "").Replace("列", "")].ToString().Trim(), Math.Pow(10, nMoney)));
                            else
                                sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then CEILING(RoundFix({2}*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1}*{3},8))/{3} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", ""), ds.Tables[0].Rows[0]["WSJG" + sFirstColumn.Replace("第", "").Replace("列", "")].ToString().Trim(), Math.Pow(10, nMoney)));
                        }
                        else
                        {
                            sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", sFirstColumn));
                        }
                    }
                }
                else
                {
                    // Other JSBLFS values leave each cost unrounded; e.g. price 10, SL 2, SHL 5,
                    // CLJGBL 1 gives 10 × 2 × 1.05 × 1 = 21.
                    foreach (string s in aBJHQ.Keys)
                    {
                        string sFirstColumn = s;
                        if (blHSBZ)
                            sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(HSJG,0.0)*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", "")));
                        else
                            sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(CLJG,0.0)*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", "")));
                    }
                    foreach (string s in aWLHQ.Keys)
                    {
                        string sFirstColumn = s;
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            if (blHSBZ)
                                sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then {2}*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", ""), ds.Tables[0].Rows[0]["HSJG" + sFirstColumn.Replace("第", "").Replace("列", "")].ToString().Trim()));
                            else
                                sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then {2}*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", sFirstColumn, sFirstColumn.Replace("第", "").Replace("列", ""), ds.Tables[0].Rows[0]["WSJG" + sFirstColumn.Replace("第", "").Replace("列", "")].ToString().Trim()));
                        }
                        else
                        {
                            sql.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", sFirstColumn));
                        }
                    }
                }
                sql.Add("  end as CLCB ");
            }
            else
            {
                sql.Add("  0 as CLCB ");
            }
            // XLXSCLQD is joined to XLJGCZBLM by structure ID and version in the where clause, and
            // only rows with WPID ZZZZ for the four resolved keys count.
            sql.Add(" from XLXSCLQD, ");
            sql.Add(" XLJGCZBLM");
            sql.Add(" left join XLXSBJCL bjcl on bjcl.XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            sql.Add(" left join ");
            sql.Add(" (");
            // The price subquery aliased curbjdhq depends on the table type. For a JGE table it is
            // built from HSBZ and the TBJCLID, LBJCLID, TJ and LJ parameters; otherwise BJDHQLY 1
            // selects GetBJDHQSql and any other value GetBJRHQSql.
            if (!XLBJDUtils.IsJGEJGB(sJGBID))
            {
                if (sBJDHQLY.Equals("1"))
                {
                    sql.Add(MaterialPriceAdjust.GetBJDHQSql().ToString());
                }
                else
                {
                    sql.Add(MaterialPriceAdjust.GetBJRHQSql().ToString());
                }
            }
            else
            {
                sql.Add(MaterialPriceAdjust.GetJGEHQSql(blHSBZ, sTBJCLID, sLBJCLID, sTJ, sLJ).ToString());
            }
            sql.Add(" ) curbjdhq on curbjdhq.XLXSBJCL_BJCLID=bjcl.XLXSBJCL_BJCLID ");
            sql.Add("where XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            sql.Add("  and XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ");
            sql.Add("  and XLXSCLQD_WPID='ZZZZ'");
            // Rows whose quantity is zero or null are dropped. The rest are ordered by px0
            // descending, then by column key and BJCLID.
            sql.Add(" ) M where CLSL>0 ");
            sql.Add(" order by px0 desc,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID ");
            // pBJDID, pBJRQ, pBJFLID and pJGBID are not referenced in the text built in this
            // method; they are set for the curbjdhq fragment.
            sql.ParamByName("pBJDID").Value = sBJDID;
            sql.ParamByName("pBJRQ").Value = sBJRQ;
            sql.ParamByName("pBJFLID").Value = sBJFLID;
            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet dsRtn = db.OpenDataSet(sql);

            // The total is the plain sum of CLCB over the returned rows, starting from 0 so that
            // an empty result shows 0.
            MaterialCostBox.Value = 0;
            for (int i = 0; i < dsRtn.Tables[0].Rows.Count; i++)
            {
                MaterialCostBox.Value = MaterialCostBox.Value + CMISproConvert.StrToFloat(dsRtn.Tables[0].Rows[i]["CLCB"].ToString());
            }

            // 是结算比例法则
            string sTJYSLY = XLBJDUtils.GetXLXSJGBXX(sJGBID, "JGB").XLXSJGB_TJYS;
            // && binds tighter than ||, so the total is rounded up for C1 always and for C2 only
            // when TJYS is 3. Math.Round to 8 places before Math.Ceiling keeps binary noise such
            // as 123.00000000000001 from becoming 124; e.g. total 1.234561 with nMoney 5: 123456.1
            // goes up to 123457, giving 1.23457.
            if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2") && sTJYSLY == "3")
            {
                MaterialCostBox.Value = Math.Ceiling(Math.Round(MaterialCostBox.Value * Math.Pow(10, nMoney), 8)) / Math.Pow(10, nMoney);
            }

            // The trial ratio is applied under the same test InitControl uses to show it: dSYBLBL
            // for CPLJGS 4, dSYHSBL for 2. E.g. a sum of 12.3 with ratio 2 shows 24.6.
            if (blSYJGBMX && blHasCLQD == false && (sTJYSLY == "1" || sTJYSLY == "3") && (sCPLJGS == "2" || sCPLJGS == "4"))
            {
                if (sCPLJGS == "4")
                {
                    MaterialCostBox.Value *= dSYBLBL;
                }
                else
                {
                    MaterialCostBox.Value *= dSYHSBL;
                }
            }

            // With CPLJGS 3 and no own list, dSYHSBL holds the ratio from GetCLQDLJJDZ. It is
            // applied even when it is 1.0 or lower, whereas InitControl shows it only above 1.0.
            if (blHasCLQD == false && sCPLJGS == "3")
            {
                MaterialCostBox.Value *= dSYHSBL;
            }

            return dsRtn;
        }

        // 根据物料ID获取物料信息
        private string GetWLXX(string sWLID)
        {
            // Runs one query per call; GetTable calls it once for each item-priced column.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);
            sql.Add("select WL_MC,WL_GG from WL where WL_WLID=:pWLID");
            sql.ParamByName("pWLID").Value = sWLID.Trim();
            DataSet ds = db.OpenDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // The ID, name and spec are joined with |, each trimmed.
                return sWLID.Trim() + "|" + ds.Tables[0].Rows[0]["WL_MC"].ToString().Trim() + "|" + ds.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
            }
            else
                return sWLID.Trim();
        }

        // 获取报价产品信息
        private string GetBJCP(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Each non-empty part is prefixed with two &nbsp; entities. Trim removes only
            // whitespace, not these entities.
            string sRet = "";
            // Empty parts are skipped, so no separator is doubled; four empty parts give an empty
            // string.
            if (!sXLXHID.Equals(""))
            {
                sRet = sRet + "&nbsp;&nbsp;" + sXLXHID;
            }
            if (!sXLGGID.Equals(""))
            {
                sRet = sRet + "&nbsp;&nbsp;" + sXLGGID;
            }
            if (!sXLBZID.Equals(""))
            {
                sRet = sRet + "&nbsp;&nbsp;" + sXLBZID;
            }
            if (!sDYDJID.Equals(""))
            {
                sRet = sRet + "&nbsp;&nbsp;" + sDYDJID;
            }
            sRet = sRet.Trim();
            return sRet;
        }

        private string GetXLBZXX(string sXLBZID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);
            sql.Clear();
            // The SQL joins the trimmed ID and XLBZLXMC with | using ||. An unknown ID yields an
            // empty string, which GetBJCP then leaves out.
            sql.Add(" select rtrim(XLBZ_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ_XLBZID from XLBZ where XLBZ_XLBZID= :pXLBZID  ");
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
                return "";
        }

        /// <summary>
        /// 格式化数量，使小数点后有指定小数位
        /// </summary>
        private string strPadRight(string s, int x)
        {
            // A value with exactly one dot has its fraction right-padded with zeros to x digits,
            // e.g. 12.5 with 4 gives 12.5000, and a longer fraction is kept as is. With no dot and
            // x above 0, a dot and x zeros are appended, e.g. 12 with 3 gives 12.000; with x of 0
            // or less the value is unchanged.
            string sRet = s;
            if (!(sRet.Split('.').Length == 2))
            {
                string sNum = "0";
                if (x > 0)
                {
                    sNum = sNum.PadRight(x, '0');
                    sRet = sRet + "." + sNum;
                }
            }
            else
            {
                sRet = sRet.Split('.')[0] + "." + (sRet.Split('.')[1]).PadRight(x, '0');
            }
            return sRet;
        }

        // 是否有成本追溯的明细
        private bool HasCLQD(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            string sDatabaseName = "DBERP";
            // Null keys become empty and quotes in each key are doubled before they are formatted
            // into the SQL. The result is true when any row with WPID ZZZZ exists for the four
            // keys.
            string sSql = "select 1 from XLXSCLQD where XLXSCLQD_XLXHID='{0}' and XLXSCLQD_XLGGID='{1}' and XLXSCLQD_XLBZID='{2}' and XLXSCLQD_DYDJID='{3}' and XLXSCLQD_WPID='ZZZZ' ";
            if (CMISproDataBase.ExistsRecord(sDatabaseName, string.Format(sSql, (sXLXHID ?? "").Replace("'", "''"), (sXLGGID ?? "").Replace("'", "''"), (sXLBZID ?? "").Replace("'", "''"), (sDYDJID ?? "").Replace("'", "''"))))
                return true;
            else
                return false;
        }

        protected void btnTZJG_Click(object sender, EventArgs e)
        {
            // Opens module 100860000 with the page's quote parameters forwarded unchanged, plus
            // the material picked in the grid, taken from the hidden fields.
            TPageParams pp = new TPageParams();
            pp.UrlPath = "XLBJD_CLHQTZList.aspx";
            // The bracketed info part is added only when MaterialInfoField is non-empty.
            pp.Title = "调整材料行情：" + this.txtBJCLID.Value.Trim() + "|" + this.MaterialNameField.Value.Trim()
                 + (this.MaterialInfoField.Value.Trim().Equals("") ? "" : "【" + this.MaterialInfoField.Value.Trim() + "】");
            pp.AddString("BJFLID", PageParam.GetRTrimString("BJFLID"));
            pp.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
            pp.AddString("BJRQ", PageParam.GetRTrimString("BJRQ"));
            pp.AddString("JGBID", PageParam.GetRTrimString("JGBID"));
            pp.AddString("JCLLX", PageParam.GetRTrimString("JCLLX"));
            pp.AddString("LJJCLLX", PageParam.GetRTrimString("LJJCLLX"));
            pp.AddString("BJDHQLY", PageParam.GetRTrimString("BJDHQLY"));
            pp.AddString("BJLY", PageParam.GetRTrimString("BJLY"));
            pp.AddString("ZDXJJCLLX", PageParam.GetRTrimString("ZDXJJCLLX"));
            // The refresh button's client ID is forwarded under btnRefreshCID.
            pp.AddString("btnRefreshCID", this.RefreshPriceButton.ClientID);
            pp.AddString("HSBZ", PageParam.GetRTrimString("HSBZ"));
            pp.AddString("TBJCLID", PageParam.GetRTrimString("TBJCLID"));
            pp.AddString("LBJCLID", PageParam.GetRTrimString("LBJCLID"));
            pp.AddString("TJ", PageParam.GetRTrimString("TJ"));
            pp.AddString("LJ", PageParam.GetRTrimString("LJ"));
            pp.AddString("CPBJMRXSWS", PageParam.GetRTrimString("CPBJMRXSWS"));
            pp.AddString("JYF", PageParam.GetRTrimString("JYF"));
            pp.AddString("YSJDID", PageParam.GetRTrimString("YSJDID"));
            pp.AddString("GYSID", PageParam.GetRTrimString("GYSID"));
            pp.AddString("YFWLID", PageParam.GetRTrimString("YFWLID"));
            pp.AddString("BJHYF", PageParam.GetRTrimString("BJHYF"));
            pp.AddString("BJCLID", this.txtBJCLID.Value.Trim());

            OpenModuleDialog(100860000, pp);
        }
        protected void btnRefreshCLHQTZ_Click(object sender, EventArgs e)
        {
            // moduleGV_PageIndexChanging clears SelectedIndex, so the index is saved before the
            // rebuild and restored after it. It is restored by position, even if the rows have
            // changed.
            int nrowIndex = this.grdContentGrid.SelectedIndex;
            moduleGV_PageIndexChanging(null, null);
            this.grdContentGrid.SelectedIndex = nrowIndex;
        }
        protected void lblBJCP_Click(object sender, EventArgs e)
        {
            string sJGCZBID = "";
            string sJGCZBBBID = "";
            // Key resolution here follows only the trial branch; the CPLJGS 3 link that GetTable
            // applies is not used.
            string sXLXHID = PageParam.GetRTrimString("XLXHID");
            string sXLGGID = PageParam.GetRTrimString("XLGGID");
            string sXLBZID = PageParam.GetRTrimString("XLBZID");
            string sDYDJID = PageParam.GetRTrimString("DYDJID");
            int nSYXH = 0;
            double dSYHSBL = 1.0;
            double dSYBLBL = 1.0;
            string sJGBID = PageParam.GetRTrimString("JGBID");
            // 根据实验结构表明细判断是否是转到了实验明细
            if (XLBJDUtils.ExistedSYJGBMX(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, ref nSYXH, ref dSYHSBL, ref dSYBLBL)
                && HasCLQD(sXLXHID, sXLGGID, sXLBZID, sDYDJID) == false)
            {
                XLBJDUtils.GetJGBMXBySYXH(sJGBID, nSYXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);
            sql.Clear();
            sql.Add(" select XLXSCLQD_JGCZBID as JGCZBID, XLXSCLQD_JGCZBBBID  as JGCZBBBID");
            sql.Add(" from XLXSCLQD where 1=1 and XLXSCLQD_WPID ='ZZZZ'  ");
            sql.Add(" and XLXSCLQD_XLXHID = :pXLXHID ");
            sql.Add(" and XLXSCLQD_XLGGID = :pXLGGID ");
            sql.Add(" and XLXSCLQD_XLBZID = :pXLBZID ");
            sql.Add(" and XLXSCLQD_DYDJID = :pDYDJID ");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            // An empty DYDJID is sent as a single space.
            sql.ParamByName("pDYDJID").Value = sDYDJID.Equals("") ? " " : sDYDJID;
            DataSet ds = db.OpenDataSet(sql);

            // Only the first matching row is used, and the structure ID is sent as ID|version.
            if (ds.Tables[0].Rows.Count > 0)
            {
                sJGCZBBBID = ds.Tables[0].Rows[0]["JGCZBBBID"].ToString().Trim();
                sJGCZBID = ds.Tables[0].Rows[0]["JGCZBID"].ToString().Trim() + "|" + sJGCZBBBID;
            }
            else
            {
                // With no row, a message is shown and no dialog opens.
                ShowMessage("未查询到结构尺重表信息，请在102579008|报价材料用量模块检查该记录是否补充完整并流转结束！");
                return;
            }

            TPageParams pp = new TPageParams();
            pp.UrlPath = @"../Components/N_XLBJCL/CLQDList.aspx";
            // The material list module 102579001 opens as a child dialog for the structure ID and
            // version found above.
            pp.CallAction = TPageCallAction.OPENCHILDDIALOG;
            pp.AddString("JGCZBIDFromJGCZBML", sJGCZBID);
            pp.AddString("JGCZBBBIDFromJGCZBML", sJGCZBBBID);
            OpenFuncModuleDialog(102579001, pp);
        }

        public MasterSingleGrid Master
        {
            get
            {
                // The explicit cast throws InvalidCastException when the page runs under a master
                // of another type.
                return (MasterSingleGrid)(base.Master);
            }
        }
    }
}
