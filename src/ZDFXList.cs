/*
 * Finds other XLXSBJD rows that share customer, project, contact, phone, phrase or product-line
 * data with one chosen XLXSBJD row, and lists them in a grid with the reasons each one matched.
 * Page_Load sets up the page, seeds the threshold boxes from the XLXSBJPZXX configuration and may
 * run the first query. Master_OnStandardQuery, moduleGV_PageIndexChanging and btnCXCX_Click
 * validate the thresholds, call InitColumn and install the SQL built by GetSQL, which binds its
 * values into entity.Param. GetSQL also stores the chosen row's date in dBJRQ and an exclusion
 * fragment in sTSC, and moduleGV_RowDataBound reads both while the grid binds, so GetSQL must run
 * earlier in the same request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;


namespace BraraRia.Entities
{
    public class ZDFXList : SingleGridBase
    {
        protected Table ButtonTable;
        /// <summary>
        /// btnQD and btnQX are shown only when the page is opened with a non-empty BJDID parameter
        /// and the configuration's ZDQRWPID is empty. Every place that sets their Enabled state
        /// sets both together, one on and one off.
        /// </summary>
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtToolButton btnCXCX;
        /// <summary>
        /// Each threshold input has a label cell and a text cell (the td fields), so Page_Load can
        /// hide a whole input with a display:none style when configuration turns its check off.
        /// </summary>
        protected HtmlTableCell tdlblBZKH;
        protected gtLabel lblBZKH;
        protected HtmlTableCell tdtxtBZKH;
        protected gtTextBox txtBZKH;
        protected HtmlTableCell tdlblCZCFGS;
        protected gtLabel lblCZCFGS;
        protected HtmlTableCell tdtxtCZCFGS;
        protected gtNumTextBox txtCZCFGS;
        protected HtmlTableCell tdlblCPCFBL;
        protected gtLabel lblCPCFBL;
        protected HtmlTableCell tdtxtCPCFBL;
        protected gtNumTextBox txtCPCFBL;
        protected HtmlTableCell tdlblCPCFGS;
        protected gtLabel lblCPCFGS;
        protected HtmlTableCell tdtxtCPCFGS;
        protected gtNumTextBox txtCPCFGS;
        protected HtmlTableCell tdlblBZXM;
        protected gtLabel lblBZXM;
        protected HtmlTableCell tdtxtBZXM;
        protected gtTextBox txtBZXM;
        protected HtmlTableCell tdlblCPSLCFGS;
        protected gtLabel lblCPSLCFGS;
        protected HtmlTableCell tdtxtCPSLCFGS;
        protected gtNumTextBox txtCPSLCFGS;
        protected HtmlTableCell tdlblCPSLCFBL;
        protected gtLabel lblCPSLCFBL;
        protected HtmlTableCell tdtxtCPSLCFBL;
        protected gtNumTextBox txtCPSLCFBL;
        protected HtmlTableCell tdlblGGSLCFGS;
        protected gtLabel lblGGSLCFGS;
        protected HtmlTableCell tdtxtGGSLCFGS;
        protected gtNumTextBox txtGGSLCFGS;
        protected HtmlTableCell tdlblGGSLCFBL;
        protected gtLabel lblGGSLCFBL;
        protected HtmlTableCell tdtxtGGSLCFBL;
        protected gtNumTextBox txtGGSLCFBL;
        protected HtmlTableCell tdlblXHGGCFBL;
        protected gtLabel lblXHGGCFBL;
        protected HtmlTableCell tdtxtXHGGCFBL;
        protected gtNumTextBox txtXHGGCFBL;
        /// <summary>
        /// grdContentGrid is the result grid. InitColumn finds its columns by field name to show or
        /// hide them, and moduleGV_RowDataBound writes into its CZXTNR cell.
        /// </summary>
        protected gtGridView grdContentGrid;
        protected HiddenField txtInfo;
        /// <summary>
        /// GetSQL fills this hidden field from configuration and then reads it back to build the
        /// XLBZID CASE mappings. The double-click handler forwards its value to the detail dialog,
        /// so it carries the value from the most recent query.
        /// </summary>
        protected HiddenField txtCPCFXLBZ;

        /// <summary>
        /// Typed view of the master page, so the button switches in Page_Load can use
        /// MasterSingleGrid members; Page_Load also hands it to the base class as CurMaster.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        /// <summary>
        /// entity and qryEntity are handed to the base class as CurEntity and CurQueryEntity in
        /// Page_Load, so qryEntity.FieldByName and CurQueryEntity.FieldByName read the same object.
        /// entity carries the generated SQL in EntityTable.QuerySelSql and the bound values in
        /// Param.
        /// </summary>
        ZDFX entity = new ZDFX();

        ZDFX_M qryEntity = new ZDFX_M();

        //同上产品
        string sTSC = "";

        //报备项目的报备时间
        DateTime dBJRQ = CMISproConvert.StrToDateTime("1900-01-01");

        

        /// <summary>
        /// Runs on every request. The base-class wiring, the master switches and DataKeyNames are
        /// set each time. Defaults, threshold seeding, cell hiding and the optional first query run
        /// only on the initial load. The Confirm/Cancel Enabled state and the YFK column check also
        /// run on postbacks, so they follow the database after btnQD or btnQX change it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860068;
            UMName = "撞单分析查询";

            // Page fields do not survive postbacks, so CurMaster, ModuleGV, CurEntity and
            // CurQueryEntity are assigned again on every request before any base-class handler
            // uses them.
            CurMaster = Master; ModuleGV = grdContentGrid; CurEntity = entity; CurQueryEntity = qryEntity;
            sQueryURLTarget = "ZDFXQuery.aspx";
            PageHeight = 700;
            PageWidth = 1050;
            // Only the query functions of the master stay enabled; the New, Edit, Copy, Delete and
            // View buttons are switched off on every request.
            Master.EnableNewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;

            // DataKeyNames must list every key read through DataKeys: moduleGV_RowDataBound reads
            // XLXSBJD_BJRQ, XLXSBJD_BJDID and ZBQK, and the double-click handler reads sBZBJDH and
            // XLXSBJD_BJDID. GetSQL emits sBZBJDH as the :pBJDID value in every row.
            DataKeyNames = new string[] { "XLXSBJD_BJDID", "XLXSBJD_BJRQ", "ZBQK", "sBZBJDH" };


            if (!IsPostBack)
            {
                // ND defaults to 2, which GetSQL turns into a bound of two years before the
                // current date on XLXSBJD_BJRQ.
                CurQueryEntity.FieldByName("ND").Value = "2";
                //如果地址栏中，传入了BJDID
                if (!this.PageParam.GetRTrimString("BJDID").Trim().Equals(""))
                {
                    // With a BJDID passed in, BZBJDH is fixed to that id and SFYXXG is set to N;
                    // without one, SFYXXG is Y and the buttons stay hidden.
                    if (XLBJDUtils.GetXLXSBJPZXX(UMID).XLXSBJPZ_ZDQRWPID.Equals(""))
                    {
                        btnQD.Visible = true;
                        btnQX.Visible = true;
                    }
                    else
                    {
                        btnQD.Visible = false;
                        btnQX.Visible = false;
                    }
                    CurQueryEntity.FieldByName("BZBJDH").Value = PageParam.GetRTrimString("BJDID").Trim();
                    CurQueryEntity.FieldByName("SFYXXG").Value = "N";
                }
                else
                {
                    btnQD.Visible = false;
                    btnQX.Visible = false;
                    CurQueryEntity.FieldByName("SFYXXG").Value = "Y";
                }
                // InitCXTJ seeds the threshold boxes and, when a BJDID is present, fills txtBZKH
                // and txtBZXM from the chosen row. GetSQL later compares against whatever these
                // boxes hold.
                InitCXTJ();
            }

                //按钮区调用方法,为确定按钮赋值
                if (this.PageParam.ContainsKey("BJDID"))
                {
                    // The extra condition needs both XLXSBJD_ZDQRRGH and XLXSBJD_BJDID to be
                    // non-null and non-blank, so the row counts as confirmed only after
                    // btnQD_Click wrote a user id. Then only Cancel is enabled; otherwise only
                    // Confirm is.
                    if (ExistsBJD(this.PageParam.GetRTrimString("BJDID").Trim(), "and isnull(XLXSBJD_ZDQRRGH,' ')<>' ' and isnull(XLXSBJD_BJDID,' ')<>' '"))
                    {
                        btnQD.Enabled = false;
                        btnQX.Enabled = true;
                    }
            else
            {
                        btnQD.Enabled = true;
                        btnQX.Enabled = false;
            }
            }

                InitPage();

                //判断客户模块是否具有使用权限，如果不具有则不显示预付款信息
                if (!CheckModule("100860046"))
            {
                    // The YFK column is located by field name and hidden when CheckModule reports
                    // module 100860046 as inactive or not opened for this user. The grid must
                    // define a YFK column for the index to be valid.
                    int index = this.grdContentGrid.Columns.IndexOf(grdContentGrid.FindColumnByFieldName("YFK"));
                    this.grdContentGrid.Columns[index].Visible = false;
                }
            

                //初始化比较查询中用哪几种方式比较的初值
                if (!IsPostBack)
                {
                    // Each threshold group is hidden when its configuration flag, trimmed, equals
                    // N. The GGSL group instead follows ZDFXPZHelper.IsGGSLCFEnabled. The CZCFGS
                    // and XHGGCFBL groups have only two cells each, so only those two are hidden.
                    XLXSBJPZXX oXLXSBJPZXX = XLBJDUtils.GetXLXSBJPZXX(UMID);

                    if (oXLXSBJPZXX.XLXSBJPZ_CPCF.Trim().Equals("N"))
                    {
                        tdlblCPCFGS.Style.Add("display", "none");
                        tdtxtCPCFBL.Style.Add("display", "none");
                        tdlblCPCFBL.Style.Add("display", "none");
                        tdtxtCPCFGS.Style.Add("display", "none");
                    }

                    if (oXLXSBJPZXX.XLXSBJPZ_CPSLCF.Trim().Equals("N"))
                    {
                        tdlblCPSLCFGS.Style.Add("display", "none");
                        tdtxtCPSLCFGS.Style.Add("display", "none");
                        tdlblCPSLCFBL.Style.Add("display", "none");
                        tdtxtCPSLCFBL.Style.Add("display", "none");
                    }

                    if (!ZDFXPZHelper.IsGGSLCFEnabled())
            {
                        tdlblGGSLCFGS.Style.Add("display", "none");
                        tdtxtGGSLCFGS.Style.Add("display", "none");
                        tdlblGGSLCFBL.Style.Add("display", "none");
                        tdtxtGGSLCFBL.Style.Add("display", "none");
                    }
                
                    if (oXLXSBJPZXX.XLXSBJPZ_XMMCCZCF.Trim().Equals("N"))
                    {
                        tdlblCZCFGS.Style.Add("display", "none");
                        tdtxtCZCFGS.Style.Add("display", "none");
                    }

                    if (oXLXSBJPZXX.XLXSBJPZ_XHGGCF.Trim().Equals("N"))
                    {
                        tdlblXHGGCFBL.Style.Add("display", "none");
                        tdtxtXHGGCFBL.Style.Add("display", "none");
                    }

                    // With a BJDID parameter, the customer cells are hidden only when all five
                    // flags tested are N, and the project cells only when all seven tested flags
                    // are N. A single non-N flag keeps the field visible. These flags are compared
                    // without Trim.
                    if (PageParam.ContainsKey("BJDID"))
                    {
                        if (oXLXSBJPZXX.XLXSBJPZ_KHTXYXZ.Equals("N") && oXLXSBJPZXX.XLXSBJPZ_KHMCCF.Equals("N") && oXLXSBJPZXX.XLXSBJPZ_BAXMKHMCCF.Equals("N")
                            && oXLXSBJPZXX.XLXSBJPZ_XMKHMCXZ.Equals("N") && oXLXSBJPZXX.XLXSBJPZ_KHMCXMMCCF.Equals("N"))
                        {
                            tdlblBZKH.Style.Add("display", "none");
                            tdtxtBZKH.Style.Add("display", "none");
                        }

                        if (oXLXSBJPZXX.XLXSBJPZ_XMMCCF.Equals("N") && oXLXSBJPZXX.XLXSBJPZ_XMMCCZCF.Equals("N") && oXLXSBJPZXX.XLXSBJPZ_BAXMKHMCCF.Equals("N")
                            && oXLXSBJPZXX.XLXSBJPZ_BAXMMCCF.Equals("N") && oXLXSBJPZXX.XLXSBJPZ_BAXMMCTXYCF.Equals("N")
                            && oXLXSBJPZXX.XLXSBJPZ_XMKHMCXZ.Equals("N") && oXLXSBJPZXX.XLXSBJPZ_KHMCXMMCCF.Equals("N"))
                        {
                            tdlblBZXM.Style.Add("display", "none");
                            tdtxtBZXM.Style.Add("display", "none");
                        }
                    }

                // On the first load only, IsDefaultExecute runs the standard query directly with
                // null arguments, so results appear without a user action.
                if (IsDefaultExecute)
                {
                        Master_OnStandardQuery(null, null);
                    }

               
            }
        }

        /// <summary>
        /// Validates the inputs, then rebuilds the SQL and binds the grid. Ratios above 100 are
        /// rejected first; the positive-value checks below then apply per check code. A failed
        /// check shows a message and returns before QuerySelSql is replaced, so the grid keeps its
        /// previous data.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            XLXSBJPZXX oXLXSBJPZXX = XLBJDUtils.GetXLXSBJPZXX(UMID);

            // The three upper-bound checks are chained with else-if, so only the first ratio above
            // 100 is reported.
            if (this.txtCPCFBL.Value > 100d)
            {
                ShowMessage("产品重复比例不允许大于100");
                return;
            }
            else if (this.txtXHGGCFBL.Value > 100d)
            {
                ShowMessage("型号规格重复比例不允许大于100");
                return;
            }
            else if (this.txtGGSLCFBL.Value > 100d)
            {
                ShowMessage("规格+数量重复比例不允许大于100");
                return;
            }


            InitEntityByCondition();

            //初始化校验相关的指标
            InitColumn();


            //----------校验当前页面的比较条件中，是否有必输项没有输入----start----
            string sZDLX1 = qryEntity.FieldByName("ZDLX").Value.Trim();

            // A check applies when ZDLX is empty and configuration enables it, or when ZDLX lists
            // its code. && binds tighter than ||, so ZDLX "5,7" validates only codes 5 and 7,
            // whatever the configuration says. An empty ZDLX validates every check the
            // configuration enables. Wrapping ZDLX in commas keeps ",4," from matching inside
            // "14".
            if (sZDLX1.Equals("") && oXLXSBJPZXX.XLXSBJPZ_XMMCCZCF == "Y" || ("," + sZDLX1 + ",").Contains(",4,"))
            {
                if (this.txtCZCFGS.Value <= 0d)
                {
                    ShowMessage("词组重复个数必须大于0");
                    return;
                }
            }

            // Code 5 needs both its count and its ratio above zero. The ratio's upper bound of 100
            // was already checked at the top.
            if (sZDLX1.Equals("") && oXLXSBJPZXX.XLXSBJPZ_CPCF == "Y" || ("," + sZDLX1 + ",").Contains(",5,"))
            {
                if (this.txtCPCFGS.Value <= 0d)
                {
                    ShowMessage("产品重复个数必须大于0");
                    return;
                }

                if (this.txtCPCFBL.Value <= 0d)
                {
                    ShowMessage("产品重复比例必须大于0");
                    return;
                }
            }

            if (sZDLX1.Equals("") && oXLXSBJPZXX.XLXSBJPZ_CPSLCF == "Y" || ("," + sZDLX1 + ",").Contains(",6,"))
            {
                if (this.txtCPSLCFGS.Value <= 0d)
                {
                    ShowMessage("产品+数量重复个数必须大于0");
                    return;
                }
            }

            
            // Code 16 follows ZDFXPZHelper.IsGGSLCFEnabled instead of an XLXSBJPZXX flag. Only its
            // count is validated here; its ratio was bounded by the 100 test above.
            if (sZDLX1.Equals("") && ZDFXPZHelper.IsGGSLCFEnabled() || ("," + sZDLX1 + ",").Contains(",16,"))
            {
                if (this.txtGGSLCFGS.Value <= 0d)
                {
                    ShowMessage("规格+数量重复个数必须大于0");
                    return;
                }
            }

            if (sZDLX1.Equals("") && oXLXSBJPZXX.XLXSBJPZ_XHGGCF == "Y" || ("," + sZDLX1 + ",").Contains(",7,"))
            {
                if (this.txtXHGGCFBL.Value <= 0d)
                {
                    ShowMessage("型号规格重复比例必须大于0");
                    return;
                }
            }

            //----------校验当前页面的比较条件中，是否有必输项没有输入----end----

            entity.EntityTable.QuerySelSql = GetSQL();

            // QuerySelSql and entity.Param now hold GetSQL's output. GridDataBind binds the grid,
            // which raises moduleGV_RowDataBound for each row while dBJRQ and sTSC still hold the
            // values GetSQL set in this request.
            base.Master_OnStandardQuery(sender, e);

            this.entity.GridDataBind(this.grdContentGrid, tSession);
        }

        /// <summary>
        /// Adjusts each data row after binding. For check code 4 it fills the CZXTNR cell with the
        /// phrase values this row shares with the chosen row, and it colours rows by two flags.
        /// Each row costs one or two database queries.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // ZDYY gets a trailing comma and is then wrapped again, so "4" becomes ",4,,". The
                // extra empty entry does not change the Contains test.
                string sZDFXYY = CurQueryEntity.FieldByName("ZDYY").Value.Trim() + ",";

                //外部选择韵律词组重复处理
                if (("," + sZDFXYY + ",").Contains(",4,"))
                {
                    //如果选择了韵律词组重复，则要判断，报备项目与撞到项目是否是在远两年以内
                    DateTime dQTBJDBJRQ = CMISproConvert.StrToDateTime(grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_BJRQ"].ToString().Trim());
                    // The two branches together accept a row whose XLXSBJD_BJRQ lies within two
                    // years of dBJRQ on either side, ends included. A row dated 18 months before
                    // the chosen row qualifies; one dated 30 months before does not.
                    if ((dQTBJDBJRQ < dBJRQ && dQTBJDBJRQ.AddYears(2) >= dBJRQ)
                        || (dQTBJDBJRQ >= dBJRQ && dBJRQ.AddYears(2) >= dQTBJDBJRQ))
                    {
                        // sXTNR collects the XLXSBJZDCZ_XMCZ values this row's record shares with
                        // the chosen record. The subquery drops values matched by sTSC, the same
                        // exclusion GetSQL applies when it counts CZXTGS.
                        string sXTNR = "";
                    TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
                    SqlCommandBuilder oSQL = new SqlCommandBuilder(oDatabase);
                    oSQL.Clear();
                    oSQL.Add("select XLXSBJZDCZ_XMCZ from XLXSBJZDCZ GJCA where GJCA.XLXSBJZDCZ_BJDID=:pZJBJDID and GJCA.XLXSBJZDCZ_XMCZ in ");
                    oSQL.Add("       (select GJCB.XLXSBJZDCZ_XMCZ from XLXSBJZDCZ GJCB where GJCB.XLXSBJZDCZ_BJDID=:pDFBJDID   ");
                    if (!sTSC.Equals(""))
                        oSQL.Add("   and not " + sTSC);
                    oSQL.Add("       )");
                    oSQL.ParamByName("pZJBJDID").Value = grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_BJDID"].ToString().Trim();
                    // The chosen record comes from the BJDID page parameter when present,
                    // otherwise from the BZBJDH query field. GetSQL uses the same order for
                    // :pBJDID.
                    if (PageParam.ContainsKey("BJDID"))
                        oSQL.ParamByName("pDFBJDID").Value = PageParam.GetRTrimString("BJDID");
                    else
                        oSQL.ParamByName("pDFBJDID").Value = CurQueryEntity.FieldByName("BZBJDH").Value.Trim();

                    DataSet dset = oDatabase.OpenDataSet(oSQL);
                    if (dset.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
                            sXTNR = sXTNR + dset.Tables[0].Rows[i]["XLXSBJZDCZ_XMCZ"].ToString().Trim() + ",";
                    }
                    // The loop adds a comma after each value, so the last one is trimmed: shared
                    // values A and B give "A,B". With nothing shared the cell becomes an empty
                    // string. Rows outside the two-year window keep the blank CZXTNR from the SQL.
                    if (!sXTNR.Equals(""))
                        sXTNR = sXTNR.TrimEnd(new char[] { ',' });

                    // The CZXTNR cell is found by scanning for the BoundField whose DataField
                    // matches, so its position in the column list does not matter. Hidden columns
                    // still have a cell at their index.
                    for (int i = 0; i < grdContentGrid.Columns.Count; i++)
                    {
                        if (this.grdContentGrid.Columns[i] is BoundField && ((BoundField)this.grdContentGrid.Columns[i]).DataField == "CZXTNR")
                        {
                            e.Row.Cells[i].Text = sXTNR;
                            break;
                        }
                    }
                }
                }

                // ZBQK Y colours the row light blue. The ExistsBJD test below runs afterwards, so
                // a row with XLXSBJD_KQZYZDBS 'Y' takes the colour from option BJU058 instead. A
                // null XLXSBJD_KQZYZDBS counts as N.
                if (this.grdContentGrid.DataKeys[e.Row.RowIndex]["ZBQK"].ToString().Trim().Equals("Y"))
                {
                    e.Row.BackColor = System.Drawing.ColorTranslator.FromHtml("#87CEFA");
                }
                
                if (ExistsBJD(this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJD_BJDID"].ToString().Trim(), "and isnull(XLXSBJD_KQZYZDBS,'N')='Y'"))
                    e.Row.BackColor = System.Drawing.ColorTranslator.FromHtml(base.GetOption("BJU058"));
            }
            // The base handler runs for every row type after the changes above.
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Rebuilds the SQL before the base class changes page, because each paging postback needs
        /// QuerySelSql and entity.Param again. It repeats the positive-value checks of
        /// Master_OnStandardQuery but not the 100 upper bounds, which btnCXCX_Click applies itself
        /// before calling this handler. SelectedIndex is cleared so a selection from the old page
        /// does not carry over.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            XLXSBJPZXX oXLXSBJPZXX = XLBJDUtils.GetXLXSBJPZXX(UMID);
            base.InitEntityByCondition();

            //----------校验当前页面的比较条件中，是否有必输项没有输入----start----
            string sZDLX1 = qryEntity.FieldByName("ZDLX").Value.Trim();

            if (sZDLX1.Equals("") && oXLXSBJPZXX.XLXSBJPZ_XMMCCZCF == "Y" || ("," + sZDLX1 + ",").Contains(",4,"))
            {
                if (this.txtCZCFGS.Value <= 0d)
                {
                    ShowMessage("词组重复个数必须大于0");
                    return;
                }
            }

            if (sZDLX1.Equals("") && oXLXSBJPZXX.XLXSBJPZ_CPCF == "Y" || ("," + sZDLX1 + ",").Contains(",5,"))
            {
                if (this.txtCPCFGS.Value <= 0d)
                {
                    ShowMessage("产品重复个数必须大于0");
                    return;
                }

                if (this.txtCPCFBL.Value <= 0d)
                {
                    ShowMessage("产品重复比例必须大于0");
                    return;
                }
            }

            if (sZDLX1.Equals("") && oXLXSBJPZXX.XLXSBJPZ_CPSLCF == "Y" || ("," + sZDLX1 + ",").Contains(",6,"))
            {
                if (this.txtCPSLCFGS.Value <= 0d)
                {
                    ShowMessage("产品+数量重复个数必须大于0");
                    return;
                }
            }
            if (sZDLX1.Equals("") && ZDFXPZHelper.IsGGSLCFEnabled() || ("," + sZDLX1 + ",").Contains(",16,"))
            {
                if (this.txtGGSLCFGS.Value <= 0d)
                {
                    ShowMessage("规格+数量重复个数必须大于0");
                    return;
                }
            }

            if (sZDLX1.Equals("") && oXLXSBJPZXX.XLXSBJPZ_XHGGCF == "Y" || ("," + sZDLX1 + ",").Contains(",7,"))
            {
                if (this.txtXHGGCFBL.Value <= 0d)
                {
                    ShowMessage("型号规格重复比例必须大于0");
                    return;
                }
            }

            //----------校验当前页面的比较条件中，是否有必输项没有输入----end----

            //初始化校验相关的指标
            InitColumn();

            entity.EntityTable.QuerySelSql=GetSQL();

            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// 初始化列
        /// </summary>
        private void InitColumn()
        {

            // Shows or hides result columns to match the ZDYY codes in the query entity. Columns
            // GetSQL fills with placeholder zeros or blanks therefore stay hidden. Each code is
            // tested as ",n," in the comma-wrapped list, so "14" shows the product columns without
            // matching ",4,". XLXSBJD_ZJE is hidden whenever configuration YCJGXGLM is Y.
            XLXSBJPZXX oXLXSBJPZXX = XLBJDUtils.GetXLXSBJPZXX(UMID);

            if (oXLXSBJPZXX.XLXSBJPZ_YCJGXGLM.Equals("Y"))
            {
                grdContentGrid.FindColumnByFieldName("XLXSBJD_ZJE").Visible = false;
            }
            else
            {
                grdContentGrid.FindColumnByFieldName("XLXSBJD_ZJE").Visible = true;
            }

            string sZDYY = CurQueryEntity.FieldByName("ZDYY").Value.Trim();
            //韵律词组重复个数列显示
            if (("," + sZDYY + ",").Contains(",4,"))
            {
                grdContentGrid.FindColumnByFieldName("CZXTGS").Visible = true;
                grdContentGrid.FindColumnByFieldName("CZXTNR").Visible = true;
            }
            else
            {
                grdContentGrid.FindColumnByFieldName("CZXTGS").Visible = false;
                grdContentGrid.FindColumnByFieldName("CZXTNR").Visible = false;
            }

            //撞单原因为产品重复
            if (("," + sZDYY + ",").Contains(",5,") || ("," + sZDYY + ",").Contains(",14,"))
            {
                grdContentGrid.FindColumnByFieldName("CPCFBL").Visible = true;
                grdContentGrid.FindColumnByFieldName("sameBJCPS").Visible = true;
            }
            else
            {
                grdContentGrid.FindColumnByFieldName("CPCFBL").Visible = false;
                grdContentGrid.FindColumnByFieldName("sameBJCPS").Visible = false;
            }
            //撞单原因为产品+数量重复
            if (("," + sZDYY + ",").Contains(",6,"))
            {
                grdContentGrid.FindColumnByFieldName("sameBJCPSLS").Visible = true;
                grdContentGrid.FindColumnByFieldName("sameBJCPSLBL").Visible = true;
            }
            else
            {
                grdContentGrid.FindColumnByFieldName("sameBJCPSLS").Visible = false;
                grdContentGrid.FindColumnByFieldName("sameBJCPSLBL").Visible = false;
            }
            if (("," + sZDYY + ",").Contains(",16,"))
            {
                grdContentGrid.FindColumnByFieldName("sameBJGGSLS").Visible = true;
                grdContentGrid.FindColumnByFieldName("sameBJGGSLSBL").Visible = true;
            }
            else
            {
                grdContentGrid.FindColumnByFieldName("sameBJGGSLS").Visible = false;
                grdContentGrid.FindColumnByFieldName("sameBJGGSLSBL").Visible = false;
            }

            
                        //撞单原因为型号规格重复
            if (("," + sZDYY + ",").Contains(",7,"))
                    {
                grdContentGrid.FindColumnByFieldName("GGXHCFBL").Visible = true;
            }
                    else
                    {
                grdContentGrid.FindColumnByFieldName("GGXHCFBL").Visible = false;
            }

            //撞单原因为系统库客户重复，项目重复，项目+客户重复
            if (("," + sZDYY + ",").Contains(",8,") || ("," + sZDYY + ",").Contains(",9,") || ("," + sZDYY + ",").Contains(",10,"))
            {
                grdContentGrid.FindColumnByFieldName("BAXMKH").Visible = true;
                grdContentGrid.FindColumnByFieldName("YXXM_TXY").Visible = true;
                grdContentGrid.FindColumnByFieldName("YXXM_BARQS").Visible = true;
                grdContentGrid.FindColumnByFieldName("YXXM_BARQZ").Visible = true;
            }
            else
            {
                grdContentGrid.FindColumnByFieldName("BAXMKH").Visible = false;
                grdContentGrid.FindColumnByFieldName("YXXM_TXY").Visible = false;
                grdContentGrid.FindColumnByFieldName("YXXM_BARQS").Visible = false;
                grdContentGrid.FindColumnByFieldName("YXXM_BARQZ").Visible = false;
            }
        }

        /// <summary>
        /// 得到同上产品的SQL部分
        /// </summary>
        /// <returns></returns>
        private string GetTSC()
        {
            // Returns the exclusion condition for phrase values: when configuration XMMCTSCZ is
            // set, a condition built by GetWhereEqual on XLXSBJZDCZ_XMCZ; otherwise an empty
            // string. Callers prefix it with "and not", so an empty result means nothing is
            // excluded.
            XLXSBJPZXX oXLXSBJPZXX = XLBJDUtils.GetXLXSBJPZXX(UMID);

            if (!string.IsNullOrEmpty(oXLXSBJPZXX.XLXSBJPZ_XMMCTSCZ))
                return (CMISproDataBase.GetWhereEqual("XLXSBJZDCZ_XMCZ", oXLXSBJPZXX.XLXSBJPZ_XMMCTSCZ));
            else
                return "";
        }

        /// <summary> 设置查询参数，返回SQL中的参数名 </summary>
        private string SetParam(string sName, object oValue)
        {
            // Puts the value into entity.Param under sName and returns ":" + sName, so callers can
            // write the placeholder inline while building SQL. Several fragments call it with the
            // same name and value, such as pBZKH, so they all bind to one parameter.
            entity.Param[sName] = oValue;
            return ":" + sName;
        }

        /// <summary> 判断报备单是否满足附加条件 </summary>
        private bool ExistsBJD(string sBJDID, string sCondition)
        {
            // Returns true when an XLXSBJD row with this id also satisfies sCondition. sCondition
            // is appended as raw SQL and must start with "and"; every caller here passes fixed
            // text. Each call runs its own query, and moduleGV_RowDataBound calls it once per grid
            // row.
            TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder oSQL = new SqlCommandBuilder(oDatabase);

            oSQL.Add("select 1  from XLXSBJD WHERE XLXSBJD_BJDID=:pBJDID " + sCondition);
            oSQL.ParamByName("pBJDID").Value = sBJDID;

            DataSet dset = oDatabase.OpenDataSet(oSQL);
            return dset.Tables[0].Rows.Count > 0;
        }

        
        /// <summary> 初始化查询页面的初值 </summary>
        private void InitCXTJ()
        {
            // Seeds the threshold boxes from configuration, with 0d passed to StrToFloat as the
            // fallback. When a BJDID is passed it also fills txtBZKH and txtBZXM from the chosen
            // row. Page_Load calls it only on the first load, so user edits survive postbacks.
            XLXSBJPZXX oXLXSBJPZXX = XLBJDUtils.GetXLXSBJPZXX(UMID);

            this.txtCPCFBL.Value = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_CPCFBL, 0d);
            this.txtCPCFGS.Value = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_CPCFGS, 0d);
            this.txtCPSLCFGS.Value = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_CPSLCFGS, 0d);
            this.txtCPSLCFBL.Value = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_CPSLCFBL, 0d);
            this.txtGGSLCFGS.Value = ZDFXPZHelper.GetGGSLCFGS();
            this.txtGGSLCFBL.Value = ZDFXPZHelper.GetGGSLCFBL();
            this.txtXHGGCFBL.Value = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_XHGGCFBL, 0d);

            this.txtCZCFGS.Value = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_XMMCCZCFGS, 0d);

            if (PageParam.ContainsKey("BJDID"))
            {
                TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder oSQL = new SqlCommandBuilder(oDatabase);

                oSQL.Add(" select XLXSBJD_KH,XLXSBJD_XMMC from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
                oSQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID").Trim();

                DataSet dset = oDatabase.OpenDataSet(oSQL);
                // If the id matches no row, both boxes stay empty, which later turns off the
                // checks that need a customer or project name.
                if (dset.Tables[0].Rows.Count > 0)
                {
                    txtBZKH.Text = dset.Tables[0].Rows[0]["XLXSBJD_KH"].ToString().Trim();
                    txtBZXM.Text = dset.Tables[0].Rows[0]["XLXSBJD_XMMC"].ToString().Trim();
    }
}
        }

        /// <summary> 得到其他报备的报备ID串SQL片段</summary>
        private string GetQTBJDID(string sKH, string sTXY, double dND)
        {
            // Builds a parenthesised subquery returning the ids of the other XLXSBJD rows that
            // pass the same filters as the main WHERE in GetSQL. GetSQL places it after "in" in
            // each detail-line aggregate, so counts only read lines of candidate rows. Its
            // placeholders (:pBJDID, :pTXY, :pXTBJD, :pZCBJDID, :pKH, :pKHLXR, :pKHDH, :pXM,
            // :pBJFL) are bound later in GetSQL, so the string only works inside that query. A
            // filter changed here must change there too.
            StringBuilder sqlBuilder = new StringBuilder(); ;

            sqlBuilder.AppendLine("   ( select  XLXSBJD_BJDID from XLXSBJD left join BJD on BJD_BJDID=XLXSBJD_BJDID ");
            sqlBuilder.AppendLine("   where XLXSBJD_BJDID<>:pBJDID ");
            sqlBuilder.AppendLine("       and isnull(XLXSBJD_YWLX,' ') = ' ' ");

            // BJY is tested with Contains. A "1" drops rows whose customer and XLXSBJD_TXY both
            // equal the chosen row's; a "2" drops rows with the same XLXSBJD_TXY. Each applies
            // only when the values it compares are non-empty.
            if (!CurQueryEntity.FieldByName("BJY").Value.Trim().Equals(""))
            {
                //1比较客户+销售员
                if (CurQueryEntity.FieldByName("BJY").Value.Trim().Contains("1") && !sKH.Equals("") && !sTXY.Equals(""))
                {
                    sqlBuilder.AppendLine(" and ( XLXSBJD_KH <> " + SetParam("pBZKH", sKH) + " or XLXSBJD_TXY <> " + SetParam("pBZTXY", sTXY) + " ) ");
                }

                //2比较销售员
                if (CurQueryEntity.FieldByName("BJY").Value.Trim().Contains("2") && !sTXY.Equals(""))
                {
                    sqlBuilder.AppendLine(" and ( XLXSBJD_TXY <> " + SetParam("pBZTXY", sTXY) + " ) ");
                }

            }
                        //按报备日期初始化
            sqlBuilder.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", CurQueryEntity.FieldByName("BJRQS").Value.ToString().Trim(), CurQueryEntity.FieldByName("BJRQZ").Value.ToString().Trim(), DateTimeType.Date, DateTimeType.Date));

            if (!CurQueryEntity.FieldByName("STATE").Value.Trim().Equals(""))
            {
                sqlBuilder.AppendLine("  and " + CMISproDataBase.GetWhereEqual("XLXSBJD_WPID", CurQueryEntity.FieldByName("STATE").Value.Trim()));
            }

            // ND is in years and may be fractional: 1.5 gives iYE = (int)(0.5 * 12) = 6, so the
            // bound is 6 months before 1 year before today; 2 gives 0 months and 2 years. ND of 0
            // adds no bound. Both numbers are written into the SQL text rather than bound.
            if (dND != 0)
            {
                //计算取得几个月
                int iYE = (int)((dND - (int)dND) * 12);

                sqlBuilder.AppendLine(" and XLXSBJD_BJRQ >= DATEADD(month,-" + iYE + ",DATEADD(year, -" + (int)dND + ", getdate())) ");
            }
            if (!CurQueryEntity.FieldByName("TXY").Value.Trim().Equals(""))
            {
                sqlBuilder.AppendLine(" and XLXSBJD_TXY=:pTXY ");
            }
            // YFK is compared with the exact text True; in that case only rows with a matching BJD
            // row are kept.
            if (CurQueryEntity.FieldByName("YFK").Value.Trim().Equals("True"))
            {
                sqlBuilder.AppendLine(" and isnull(BJD_BJDID, ' ')<>' ' ");
            }
            //参照系统库不显示同一个系统库内的报备信息
            if (CurQueryEntity.FieldByName("PCXTBJD").Value.Trim().ToUpper().Equals("TRUE"))
            {
                // PCXTBJD is compared case-insensitively with TRUE. :pXTBJD holds the part of the
                // chosen id before its first '-', wrapped in %, so rows whose id contains that
                // part are left out.
                sqlBuilder.AppendLine(" and XLXSBJD_BJDID NOT LIKE :pXTBJD ");
            }

            //指定报备单
            if (!CurQueryEntity.FieldByName("ZCBJDH").Value.Trim().Equals(""))
            {
                sqlBuilder.AppendLine(" and XLXSBJD_BJDID=:pZCBJDID ");
            }
            if (!CurQueryEntity.FieldByName("KH").Value.Trim().Equals(""))
            {
                sqlBuilder.AppendLine(" and XLXSBJD_KH like :pKH ");
            }
            if (!CurQueryEntity.FieldByName("KHLXR").Value.Trim().Equals(""))
            {
                sqlBuilder.AppendLine(" and XLXSBJD_KHLXR like :pKHLXR ");
            }
            if (!CurQueryEntity.FieldByName("KHDH").Value.Trim().Equals(""))
            {
                sqlBuilder.AppendLine(" and XLXSBJD_LXDH like :pKHDH ");
            }
            if (!CurQueryEntity.FieldByName("XM").Value.Trim().Equals(""))
            {
                sqlBuilder.AppendLine(" and XLXSBJD_XMMC like :pXM ");
            }
            // A BJFL value from the query wins. Only when it is empty does option BJU012 restrict
            // XLXSBJD_BJFLID.
            string sBJU012 = GetOption("BJU012").Trim();
            if (!CurQueryEntity.FieldByName("BJFL").Value.Trim().Equals(""))
            {
                sqlBuilder.AppendLine(" and XLXSBJD_BJFLID = :pBJFL ");
            }
            else if (!sBJU012.Equals(""))
            {
                sqlBuilder.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", sBJU012));
            }

            sqlBuilder.AppendLine("   ) ");

            return sqlBuilder.ToString();
        }

        /// <summary> 得到查询SQL </summary>
        private string GetSQL()
        {
            // Builds the whole result query and fills entity.Param. It reads the chosen row and
            // decides which numbered checks apply. It then adds a 1/0 px column and a reason text
            // per check, joins the detail-line aggregates those checks need, and applies the query
            // filters. Finally it keeps rows matching at least one check and orders them. It also
            // sets the dBJRQ and sTSC fields that moduleGV_RowDataBound reads later.
            string sZDLX = qryEntity.FieldByName("ZDLX").Value.Trim();//检验多选
            // ZDYY carries an extra trailing comma, and each later test wraps it again: "5,7" is
            // tested as ",5,7,,".
            string sZDYY = qryEntity.FieldByName("ZDYY").Value.Trim()+",";
            string sOrderBy = "";
            string sPXYXJ = qryEntity.FieldByName("PXYXJ").Value.Trim();

            string sBZXM = "";
            string sBZKH = "";
            Dictionary<string, string> dicKHStr = new Dictionary<string, string>();
            bool isKHWJ = false;//客户属性为“外”标志
            string sKHLXR = "";
            string sKHDH = "";
            string sXMID = "";
            string sBZXMMC = "";
            //撞单分析选择近1年等
            double dND = CMISproConvert.StrToFloat(qryEntity.FieldByName("ND").Value.Trim());
            //输入一个日期
            dBJRQ = CMISproConvert.StrToDateTime("1900-01-01");


            
            // bXLXHGG is true when ZDFXXHGGDZB has at least one row. It switches line counts to
            // the remapped form, which replaces model and spec ids through that table and counts
            // each distinct group once.
            bool bXLXHGG = CMISproDataBase.ExistsRecord("DBERP", "select top 1 ZDFXXHGGDZB_XLXHID from ZDFXXHGGDZB ");

            #region |---------------- 获取界面查询条件中的参数 ----------------|

            TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder oSQL = new SqlCommandBuilder(oDatabase);

            oSQL.Clear();
            oSQL.Add("select XLXSBJD_TXY,XLXSBJD_XMMC,XLXSBJD_XMID,XLXSBJD_BJRQ,XLXSBJD_KH,XLXSBJD_KHLXR,XLXSBJD_LXDH,KH_TXY,KH_KHID ");
            oSQL.Add("from XLXSBJD left join KH on KH_MC=XLXSBJD_KH ");
            oSQL.Add("where XLXSBJD_BJDID=:pBJDID ");
            oSQL.Add(" and isnull(XLXSBJD_YWLX,' ') = ' ' ");
            // The chosen row's id comes from the BJDID page parameter when present, else from
            // BZBJDH. A row with a non-blank XLXSBJD_YWLX is not found here, which leaves every
            // compared value empty.
            if (this.PageParam.ContainsKey("BJDID"))
                oSQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
            else
                oSQL.ParamByName("pBJDID").Value = CurQueryEntity.FieldByName("BZBJDH").Value.Trim();
            DataSet dset = oDatabase.OpenDataSet(oSQL);
            if (dset.Tables[0].Rows.Count > 0)
            {
                // sBZXM receives XLXSBJD_TXY, not a project name; the project name compared later
                // is sBZXMMC from txtBZXM. Customer and project names come from the text boxes, so
                // edits to them change what is compared. The contact, phone and XMID come from the
                // row itself.
                sBZXM = dset.Tables[0].Rows[0]["XLXSBJD_TXY"].ToString().Trim();
                sBZKH = this.txtBZKH.Text.Trim();
                sKHLXR = dset.Tables[0].Rows[0]["XLXSBJD_KHLXR"].ToString().Trim();
                sKHDH = dset.Tables[0].Rows[0]["XLXSBJD_LXDH"].ToString().Trim();
                sBZXMMC = this.txtBZXM.Text;
                sXMID = dset.Tables[0].Rows[0]["XLXSBJD_XMID"].ToString().Trim();

                // isKHWJ becomes true only when all of these hold: the chosen row's XLXSBJD_TXY is
                // set; a KH row with the same name exists with a non-empty KH_TXY; the two TXY
                // values differ; and ZDLX is empty or contains "1,". It feeds bYFQCB below.
                string sTempZD = sZDLX + ",";
                //如果报备单中的客户属性不为空、
                //被撞单客户属性和撞单客户的属性不一致
                //还有撞单客户属性不为空
                //撞单类型必须选择“客户名称”
                //按选择客户+销售员撞
                if (!sBZXM.Equals("") && !sBZXM.Equals(dset.Tables[0].Rows[0]["KH_TXY"].ToString().Trim())
                    && !dset.Tables[0].Rows[0]["KH_KHID"].ToString().Trim().Equals("") && !dset.Tables[0].Rows[0]["KH_TXY"].ToString().Trim().Equals("")
                    && (sZDLX.Equals("") || sTempZD.Contains("1,")))
                    isKHWJ = true;

                
                // dBJRQ is set only when the chosen row is found. moduleGV_RowDataBound compares
                // each result row's date with it.
                dBJRQ = CMISproConvert.StrToDateTime(dset.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim());
                    }

                    #endregion

            #region |---------------- 获取配置中的参数 ----------------|

            // XLXSBJPZ_MXTMCBL is stored as a percentage and divided by 100 here, so 20 becomes
            // 0.2. The segment count and the two segment ratios are bound as read.
            XLXSBJPZXX oXLXSBJPZXX = XLBJDUtils.GetXLXSBJPZXX(UMID);
            double dMXTMCBL = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_MXTMCBL) / 100;
            //明细分段数设置
            double dMXFDS = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_MXFDS);
            //相应分段数产品撞单设置
            double dXYFDSCFBL = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_XYFDSCFBL);
            //大于分段数产品撞单设置
            double dDYFDSCFBL = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_DYFDSCFBL);

            double dCPSLCFBL = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_CPSLCFBL);

            double dKHMCXSBL = CMISproConvert.StrToFloat(oXLXSBJPZXX.XLXSBJPZ_KHMCXSBL);

            string sBCYZDKH = oXLXSBJPZXX.XLXSBJPZ_BCYZDKH;

            string sBCYZDXM = oXLXSBJPZXX.XLXSBJPZ_BCYZDXM;

            string sCFCPBQFBZ = oXLXSBJPZXX.XLXSBJPZ_CFCPBQFBZ;

                        //客户在不撞单客户类中则将不撞客户赋空
            if (!sBCYZDKH.Equals(""))
                    {
                // BCYZDKH is a comma list. Wrapping both sides in commas makes an exact-item test:
                // with list "A,B", customer "A" is blanked but "AB" is not. A blank sBZKH turns
                // off every check that needs a customer name, including the fragment matching.
                sBCYZDKH = "," + sBCYZDKH + ",";
                if (sBCYZDKH.Contains("," + sBZKH + ","))
                {
                    sBZKH = "";
                } 
            }
            
            //项目在不撞单项目类中则将不撞项目赋空
            if (!sBCYZDXM.Equals(""))
            {
                // The same exact-item test blanks the project name, which turns off codes 3, 11
                // and 15 because each needs a non-empty sBZXMMC.
                sBCYZDXM = "," + sBCYZDXM + ",";
                if (sBCYZDXM.Contains("," + sBZXMMC + ","))
                {
                    sBZXMMC = "";
                }
            }

            // The hidden field must be filled here, before the product aggregates read it back to
            // build their XLBZID CASE mappings.
            this.txtCPCFXLBZ.Value = oXLXSBJPZXX.XLXSBJPZ_CPCFXLBZ;

            // Built after the blanking above, so the BJY filter inside the subquery uses the
            // customer name only when it was not blanked.
            string sQTBJDIDGather = GetQTBJDID(sBZKH, sBZXM, dND);

            #endregion

            //是否满足进入SQL拼接的条件
            bool bYFQCB = isKHWJ && !sBZKH.Equals("")
                    && ("," + sZDLX + ",").Contains(",1,");
            // Each flag needs its code in ZDYY, an empty ZDLX or its code in ZDLX, and a non-empty
            // value for anything it compares. Example: ZDYY "2,5", empty ZDLX and a non-empty
            // customer set only bKHMCXM and bCPSXMCF. bYFQCB differs: it needs isKHWJ, a non-empty
            // customer and code 1 in ZDLX, and does not test ZDYY.
            bool bKHMCXM = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",2,")) && !sBZKH.Equals("")
                && ("," + sZDYY + ",").Contains(",2,");
            bool bXMMCXM = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",3,")) && !sBZXMMC.Equals("")
                && ("," + sZDYY + ",").Contains(",3,");
            bool bCZXTXM = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",4,"))
                && ("," + sZDYY + ",").Contains(",4,");
            bool bCPSXMCF = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",5,"))
                 && ("," + sZDYY + ",").Contains(",5,");
            bool bCPSLSXMCF = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",6,"))
               && ("," + sZDYY + ",").Contains(",6,");
            bool bGGSLSXMCF = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",16,"))
               && ("," + sZDYY + ",").Contains(",16,");

            bool bXHGGXMCF = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",7,"))
               && ("," + sZDYY + ",").Contains(",7,");

            bool bBAKHMC = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",8,")) && !sBZKH.Equals("")
                 && ("," + sZDYY + ",").Contains(",8,");
            bool bBAXM = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",9,")) && !sXMID.Equals("")
                 && ("," + sZDYY + ",").Contains(",9,");
            bool bBAXMTXY = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",10,")) && !sBZXM.Equals("")
                 && ("," + sZDYY + ",").Contains(",10,");
            bool bBAXMXM = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",11,")) && !sBZXMMC.Equals("")
                 && ("," + sZDYY + ",").Contains(",11,");
            bool bKHLXR = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",12,")) && !sKHLXR.Equals("")
                 && ("," + sZDYY + ",").Contains(",12,");
            bool bKHLXDH = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",13,")) && !sKHDH.Equals("")
                 && ("," + sZDYY + ",").Contains(",13,");
            //针对变电工程
            bool bXMCPS = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",14,"))
                 && ("," + sZDYY + ",").Contains(",14,");
            bool bKHMCXMMC = (sZDLX.Equals("") || ("," + sZDLX + ",").Contains(",15,"))
                 && (("," + sZDYY + ",").Contains(",15,")) && !sBZKH.Equals("")
                 && !sBZXMMC.Equals("");

            // Name fragments are built only when the similarity percentage is neither 0 nor 100
            // and the customer check is on. Otherwise dicKHStr stays empty and the customer check
            // falls back to an exact name comparison.
            if (dKHMCXSBL != 0 && dKHMCXSBL != 100
                && bKHMCXM)
                //生成客户名称的模糊匹配条件串
                GetKHStr(sBZKH, dKHMCXSBL, ref dicKHStr);

            //取得同上产品的组织的SQL片段
            sTSC = GetTSC();

         #region 最终SQL
  //------------拼接结果集SQL---------------
        System.Text.StringBuilder stbSQL = new System.Text.StringBuilder();

            // Every grid column appears in the select list whether or not its check is on, filled
            // with 0, blank or NULL when off, so the grid's fixed columns and the ORDER BY always
            // resolve. ":pBJDID as sBZBJDH" carries the chosen id into each result row for
            // DataKeys.
            stbSQL.AppendLine("select XLXSBJD_BJDID,XLXSBJD_BJRQ,XLXSBJD_KH,XLXSBJD_KHLXR,XLXSBJD_LXDH,XLXSBJD_XMMC,XLXSBJD_TXY,XLXSBJD_ZJE,:pBJDID as sBZBJDH,XLXSBJD_SQR,");
            stbSQL.AppendLine(" case when isnull(BJD_BJDID, ' ')<>' ' then 'Y' else 'N' end as YFK, ");
            //增加【参考外库】标志
            stbSQL.AppendLine("XLXSBJD_ZB as ZBQK,");
            //韵律词组重复个数
            if (("," + sZDYY + ",").Contains(",4,"))
                stbSQL.AppendLine(" CZXTGS, ");
            else
                stbSQL.AppendLine(" 0 as CZXTGS, ");
            //产品重复列,只对产品相同+数量相同的撞单有效
            if (("," + sZDYY + ",").Contains(",5,") || ("," + sZDYY + ",").Contains(",14,"))
                stbSQL.AppendLine(" (case when MX.SL>MXCount.MXCounts then round(100.0*sameCPBJD.sameBJCPS/MX.SL,2) else round(100.0*sameCPBJD.sameBJCPS/MXCount.MXCounts,2) end) AS CPCFBL,sameBJCPS,");
            else
                stbSQL.AppendLine(" 0 as CPCFBL,0 as sameBJCPS, ");
            //产品+数量重复列
            if (("," + sZDYY + ",").Contains(",6,"))
                stbSQL.AppendLine(" sameBJCPSLS,(case when MX.SL>MXCount.MXCounts then round(100.0*sameCPSLBJD.sameBJCPSLS/MX.SL,2) else round(100.0*sameCPSLBJD.sameBJCPSLS/MXCount.MXCounts,2) end) as sameBJCPSLBL, ");
            else
                stbSQL.AppendLine(" 0 as sameBJCPSLS,0 as sameBJCPSLBL, ");
            // Each ratio divides the shared count by the larger of the two line counts and rounds
            // to 2 places: MX.SL for the listed row, MXCount.MXCounts for the chosen row. 6 shared
            // lines with 8 and 10 lines give 100.0*6/10 = 60.00. The 100.0 literal keeps SQL from
            // dividing integers.
            if (("," + sZDYY + ",").Contains(",16,"))
                stbSQL.AppendLine(" sameBJGGSLS,(case when MX.SL>MXCount.MXCounts then round(100.0*sameGGSLBJD.sameBJGGSLS/MX.SL,2) else round(100.0*sameGGSLBJD.sameBJGGSLS/MXCount.MXCounts,2) end) as sameBJGGSLSBL, ");
            else
                stbSQL.AppendLine(" 0 as sameBJGGSLS,0 as sameBJGGSLSBL, ");
            //撞单原因仅为产品型号规格重复列
            if (("," + sZDYY + ",").Contains(",7,"))
            {
                stbSQL.AppendLine(" (case when MX.SL>MXCount.MXCounts then round(100.0*sameXHGGBJD.sameXHGGS/MX.SL,2) else round(100.0*sameXHGGBJD.sameXHGGS/MXCount.MXCounts,2) end) as GGXHCFBL,  ");
            }
            else
            {
                stbSQL.AppendLine(" 0 as GGXHCFBL, ");
            }
            // SL is MX.SL, the listed row's line count from the MX join; it is selected for every
            // check.
            stbSQL.AppendLine(" SL, ");
            //系统库项目列,仅选择系统库客户，系统库项目，系统库项目+销售员重复时要撞出研发系统库里面的数据
            if (("," + sZDYY + ",").Contains(",8,") || ("," + sZDYY + ",").Contains(",9,") || ("," + sZDYY + ",").Contains(",10,"))
                stbSQL.AppendLine(" YXXM_TXY,YXXM_BARQS,YXXM_BARQZ,isNull(K1MC,'')||isNull(K2MC,'')||isNull(K3MC,'')||isNull(K4MC,'') as BAXMKH, ");
            else
                stbSQL.AppendLine(" ' ' as YXXM_TXY,CONVERT(datetime,NULL) as YXXM_BARQS,CONVERT(datetime,NULL) as YXXM_BARQZ,'' as BAXMKH,  ");
            // CZXTNR starts blank; moduleGV_RowDataBound fills the cell with the shared phrase
            // values.
            stbSQL.AppendLine("       ' ' as CZXTNR,");
            stbSQL.AppendLine("	    XLXSBJD_BZ,XLXSBJD_WHR,XLXSBJD_WHRID,XLXSBJD_WHSJ,");
            //如果符合同项同客也撞条件
            if (bYFQCB)
            {
                // px1, px2, px3, px4, px5 and px15 hold 1 or 0 per row and exist only when their
                // check is on. The ORDER BY built later names them only under the same flags.
                stbSQL.AppendLine("       case when (XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + " and XLXSBJD_TXY=" + SetParam("pBZTXY", sBZXM) + ") then 1 else 0 end as px1, ");
            }
            //排序添加客户主次
            if (bKHMCXM)
            {
                // The px2 CASE tests the exact name, then one LIKE per name fragment. A fragment
                // containing '$' is split into front and back parts that must both occur somewhere
                // in the name, in either order; any other fragment is a single substring test.
                // iKey counts before the empty check, so the names pKHQZn, pKHHZn and pKHKEYn line
                // up across this loop, the reason loop and the WHERE loop, which all walk dicKHStr
                // the same way.
                if (dicKHStr.Count > 0)
                {
                    stbSQL.AppendLine(" case when XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + " then 1 ");
                    int iKey = 0;
                    foreach (string sKeyName in dicKHStr.Keys)
                    {
                        iKey++;
                        if (sKeyName.Equals("")) continue;

                        if (sKeyName.Contains("$"))
                        {
                            string sBZKHQZ = sKeyName.Split('$')[0];
                            string sBZKHHZ = sKeyName.Split('$')[1];

                            stbSQL.AppendLine(" when XLXSBJD_KH like " + SetParam("pKHQZ" + iKey, "%" + sBZKHQZ + "%") + " and XLXSBJD_KH like " + SetParam("pKHHZ" + iKey, "%" + sBZKHHZ + "%") + " then 1 ");
                        }
                        else
                            stbSQL.AppendLine(" when XLXSBJD_KH like " + SetParam("pKHKEY" + iKey, "%" + sKeyName + "%") + " then 1 ");
                    }
                    stbSQL.AppendLine("  else 0 end as px2, ");
                }
                else
                    stbSQL.AppendLine("       case when XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + " then 1 else 0 end as px2, ");
            }
            if (bXMMCXM)
                stbSQL.AppendLine("       case when (XLXSBJD_XMMC=" + SetParam("pBZXMMC", sBZXMMC) + " and not exists(select 1 from XLXSBJZDBJYXX where XLXSBJZDBJYXX_XXLX='XM' and XLXSBJZDBJYXX_XXNR=XLXSBJD_XMMC) ) then 1 else 0 end as px3, ");
            if (bKHLXR)
                stbSQL.AppendLine("       case when XLXSBJD_KHLXR=" + SetParam("pBZKHLXR", sKHLXR) + " then 1 else 0 end as px4, ");
            if (bKHLXDH)
                stbSQL.AppendLine("       case when XLXSBJD_LXDH=" + SetParam("pBZKHDH", sKHDH) + " then 1 else 0 end as px5, ");
            if (bKHMCXMMC)
                stbSQL.AppendLine("   case when (XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + " and XLXSBJD_XMMC=" + SetParam("pBZXMMC", sBZXMMC) + "  ) then 1 else 0 end as px15, ");

            // The reason texts are joined with || into one ZDLX string. Each active check
            // contributes its label when it matches, or an empty string. A row matching two checks
            // gets both labels, in the order of these blocks.
            if (bYFQCB)
                stbSQL.AppendLine("       case when (XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + " and XLXSBJD_TXY=" + SetParam("pBZTXY", sBZXM) + ") then '客户+销售员相撞;' else '' end || ");
            //客户名称模糊撞单逻辑
            if (bKHMCXM)
            {
                if (dicKHStr.Count > 0)
                {
                    stbSQL.AppendLine(" case when XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + " then '客户名称重复;' ");
                    int iKey = 0;
                    foreach (string sKeyName in dicKHStr.Keys)
                    {
                        iKey++;
                        if (sKeyName.Equals("")) continue;

                        if (sKeyName.Contains("$"))
                        {
                            string sBZKHQZ = sKeyName.Split('$')[0];
                            string sBZKHHZ = sKeyName.Split('$')[1];

                            stbSQL.AppendLine(" when XLXSBJD_KH like " + SetParam("pKHQZ" + iKey, "%" + sBZKHQZ + "%") + " and XLXSBJD_KH like " + SetParam("pKHHZ" + iKey, "%" + sBZKHHZ + "%") + " then '客户名称重复;' ");
                        }
                        else
                            stbSQL.AppendLine(" when XLXSBJD_KH like " + SetParam("pKHKEY" + iKey, "%" + sKeyName + "%") + " then '客户名称重复;' ");
                    }
                    stbSQL.AppendLine("  else '' end || ");
                }
                else
                    stbSQL.AppendLine("       case when XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + " then '客户名称重复;' else '' end || ");
            }
            if (bXMMCXM)
                stbSQL.AppendLine("       case when (XLXSBJD_XMMC=" + SetParam("pBZXMMC", sBZXMMC) + " and not exists(select 1 from XLXSBJZDBJYXX where XLXSBJZDBJYXX_XXLX='XM' and XLXSBJZDBJYXX_XXNR=XLXSBJD_XMMC) ) then '项目名称重复;' else '' end || ");
            // A.CZXTGS is NULL for rows sharing no phrase, so the comparison is not true and the
            // CASE adds no text.
            if (bCZXTXM)
                stbSQL.AppendLine("       case when A.CZXTGS >=:pCZCFGS then '项目名称词组重复;' else '' end || ");
            if (bCPSXMCF)
            {
                // Code 5 needs at least :pCPCFGS shared lines and a ratio reaching :pCPCFBL
                // through GE. The same expression reappears in the WHERE clause, so the two must
                // change together.
                stbSQL.AppendLine(" 	    case when sameCPBJD.sameBJCPS>=:pCPCFGS  ");
                stbSQL.AppendLine(" 	    and GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameCPBJD.sameBJCPS/MX.SL,2)  ");
                stbSQL.AppendLine(" 	            else round(100.0*sameCPBJD.sameBJCPS/MXCount.MXCounts,2) end),:pCPCFBL) then '产品重复;' else '' end || ");
            }
            //按产品个数区间+分段重复率查产品重复
            if (bXMCPS)
            {
                // Code 14 first needs the listed row's line count within the tolerance around the
                // chosen row's: with dMXTMCBL 0.2 and 10 lines, MX.SL must be strictly between 8
                // and 12. The ratio threshold is :pXYFDSCFBL when the chosen row has at most
                // :pMXFDS lines, and :pDYFDSCFBL above that.
                stbSQL.AppendLine(" \t    case when MX.SL>MXCount.MXCounts*(1- :pMXTMCBL) AND  MX.SL<MXCount.MXCounts*(1+ :pMXTMCBL)   ");
                stbSQL.AppendLine(" \t    and ((GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameCPBJD.sameBJCPS/MX.SL,2)   ");
                stbSQL.AppendLine(" \t            else round(100.0*sameCPBJD.sameBJCPS/MXCount.MXCounts,2) end),:pXYFDSCFBL) AND MXCount.MXCounts <= :pMXFDS)  ");
                stbSQL.AppendLine(" \t        OR (GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameCPBJD.sameBJCPS/MX.SL,2)   ");
                stbSQL.AppendLine(" \t            else round(100.0*sameCPBJD.sameBJCPS/MXCount.MXCounts,2) end),:pDYFDSCFBL) AND MXCount.MXCounts > :pMXFDS)) ");
                stbSQL.AppendLine(" \t            then '按产品个数区间+分段重复率查产品重复;' else '' end ||  ");
            }
            if (bCPSLSXMCF)
                {
                // Code 6 uses the same count-and-ratio pattern with sameCPSLBJD, which only counts
                // lines whose scaled quantities also match.
                stbSQL.AppendLine("       case when sameCPSLBJD.sameBJCPSLS>=:pCPSLCFGS ");
                stbSQL.AppendLine(" 	    and GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameCPSLBJD.sameBJCPSLS/MX.SL,2) ");
                stbSQL.AppendLine(" 	            else round(100.0*sameCPSLBJD.sameBJCPSLS/MXCount.MXCounts,2) end),:pCPSLCFBL) ");
                stbSQL.AppendLine("       then '产品+数量重复;' else '' end || ");
            }
            if (bGGSLSXMCF)
            {
                stbSQL.AppendLine("       case when sameGGSLBJD.sameBJGGSLS>=:pGGSLCFGS ");
                stbSQL.AppendLine(" 	    and GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameGGSLBJD.sameBJGGSLS/MX.SL,2) ");
                stbSQL.AppendLine(" 	            else round(100.0*sameGGSLBJD.sameBJGGSLS/MXCount.MXCounts,2) end),:pGGSLCFBL) ");
                stbSQL.AppendLine("       then '规格+数量重复;' else '' end || ");
            }
            if (bXHGGXMCF)
            {
                // Code 7 has no count threshold, only the ratio :pXHGGCFBL.
                stbSQL.AppendLine("       case when GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameXHGGBJD.sameXHGGS/MX.SL,2)  ");
                stbSQL.AppendLine("                   else round(100.0*sameXHGGBJD.sameXHGGS/MXCount.MXCounts,2) end),:pXHGGCFBL) then '仅型号规格重复;' else '' end || ");
            }

            //---项目+客户名称------
            
            if (bBAKHMC)
            {
                // These checks compare against the XM join. Code 8 needs the chosen customer name
                // among the four KHXX names of the listed row's project. Code 9 needs the listed
                // row's XMID to equal :pXMID and to exist in XM. Code 10 further needs that
                // project's YXXM_TXY to equal the chosen XLXSBJD_TXY.
                stbSQL.AppendLine("       case when (K1MC=" + SetParam("pBZKH", sBZKH) + " or K2MC=" + SetParam("pBZKH", sBZKH) + " or K3MC=" + SetParam("pBZKH", sBZKH) + " or K4MC=" + SetParam("pBZKH", sBZKH) + ") and isNull(XM.XMID,' ')=XLXSBJD_XMID then '备案项目客户名称重复;' else '' end || ");
            }
            if (bBAXM)
                stbSQL.AppendLine("       case when (isNull(XM.XMID,' ')=XLXSBJD_XMID and XLXSBJD_XMID=:pXMID) then '备案项目名称重复;' else '' end || ");
            if (bBAXMTXY)
                stbSQL.AppendLine("       case when (isNull(XM.XMID,' ')=XLXSBJD_XMID and XLXSBJD_XMID=:pXMID and  YXXM_TXY=" + SetParam("pBZTXY", sBZXM) + ") then '备案项目名称+销售员重复;' else '' end || ");
            //---项目与客户交叉出现----
            if (bBAXMXM)
            {
                // Code 11 matches in two cases: the listed customer name contains the chosen
                // project name, or the chosen project name contains a non-blank listed customer
                // name. Either way, the match is dropped if XLXSBJZDBJYXX has an XM entry equal to
                // the listed project name.
                stbSQL.AppendLine("       case when ((XLXSBJD_KH like " + SetParam("pBZXMMCLIKE", "%" + sBZXMMC + "%") + " or (" + SetParam("pBZXMMC", sBZXMMC) + " like '%' || rtrim(isnull(XLXSBJD_KH,' ')) || '%' and isnull(XLXSBJD_KH,' ') <>  ' '))  ");
                stbSQL.AppendLine("       and not exists(select 1 from XLXSBJZDBJYXX where XLXSBJZDBJYXX_XXLX='XM' and XLXSBJZDBJYXX_XXNR=XLXSBJD_XMMC) ) then '项目与客户名称相撞;' else '' end || ");
            }
            if (bKHLXR)
                stbSQL.AppendLine("       case when XLXSBJD_KHLXR=" + SetParam("pBZKHLXR", sKHLXR) + " then '客户联系人重复;' else '' end || ");
            if (bKHLXDH)
                stbSQL.AppendLine("       case when XLXSBJD_LXDH=" + SetParam("pBZKHDH", sKHDH) + " then '客户电话重复;' else '' end || ");
            if (bKHMCXMMC)
                stbSQL.AppendLine("       case when (XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + " and XLXSBJD_XMMC=" + SetParam("pBZXMMC", sBZXMMC) + "  ) then '客户名称、项目名称重复;' else '' end || ");
            
            
            
            // The ' ' literal closes the || chain, so the last || always has an operand and ZDLX
            // is at least one space.
            stbSQL.AppendLine("       ' ' as ZDLX ");
            stbSQL.AppendLine(" from  XLXSBJD");
            stbSQL.AppendLine(" left join BJD on BJD_BJDID=XLXSBJD_BJDID ");
            // MX gives SL, the line count of each candidate row. With mapping rows, each line's
            // model id is replaced by ZB's target when a mapping for that model and spec exists,
            // else by ZA's model-only target; the spec is replaced by ZB's target. Lines are then
            // counted as distinct groups of model, spec, XLBZID and DYDJID. Without mappings SL
            // counts XLXSBJDMX_XH per row.
            if (bXLXHGG)
            {
                stbSQL.AppendLine(" left join (select count(1) as SL,XLXSBJDMX_BJDID as BJDID\r\n                                                                    from (\r\n                                                                    select XLXSBJDMX_BJDID,\r\n                                                                    case when isnull(ZB.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLXHID \r\n                                                                         when isnull(ZA.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZA.ZDFXXHGGDZB_ZDXLXHID \r\n                                                                    else XLXSBJDMX_XLXHID end as XLXSBJDMX_XLXHID,\r\n                                                                    case when isnull(ZB.ZDFXXHGGDZB_ZDXLGGID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLGGID else XLXSBJDMX_XLGGID end as XLXSBJDMX_XLGGID \r\n                                                                    from XLXSBJDMX\r\n                                                                    left join ZDFXXHGGDZB ZA on  XLXSBJDMX_XLXHID=ZA.ZDFXXHGGDZB_XLXHID and isnull(ZA.ZDFXXHGGDZB_XLGGID,' ')=' '\r\n                                                                    left join ZDFXXHGGDZB ZB on  XLXSBJDMX_XLXHID=ZB.ZDFXXHGGDZB_XLXHID and isnull(ZB.ZDFXXHGGDZB_XLGGID,' ')=XLXSBJDMX_XLGGID ");

                // Limiting lines to sQTBJDIDGather keeps the aggregate to candidate rows; the
                // placeholders inside it are bound later in this method.
                stbSQL.AppendLine(" where XLXSBJDMX_BJDID in " + sQTBJDIDGather);
                stbSQL.AppendLine(" group by XLXSBJDMX_BJDID,case when isnull(ZB.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLXHID when isnull(ZA.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZA.ZDFXXHGGDZB_ZDXLXHID else XLXSBJDMX_XLXHID end,\r\n\t\t\t\t\t                                                                         case when isnull(ZB.ZDFXXHGGDZB_ZDXLGGID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLGGID else XLXSBJDMX_XLGGID end,\r\n\r\n                                                                             XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID\r\n                                                                    ) a\r\n                                                                    group by XLXSBJDMX_BJDID)MX on MX.BJDID=XLXSBJD_BJDID ");
            }
            else
                stbSQL.AppendLine(" left join (select XLXSBJDMX_BJDID as BJDID,count(XLXSBJDMX_XH) as SL from XLXSBJDMX where  XLXSBJDMX_BJDID in " + sQTBJDIDGather + " group by XLXSBJDMX_BJDID)MX on MX.BJDID=XLXSBJD_BJDID ");
            // Counts, for each other row, the XLXSBJZDCZ_XMCZ values it shares with the chosen
            // row, excluding values matched by sTSC. A is joined on the listed row's id; rows
            // sharing nothing get NULL.
            if (("," + sZDYY + ",").Contains(",4,"))
            {
                #region |--------------- 词组重复 ---------------|
                stbSQL.AppendLine("left join (select XLXSBJZDCZ_BJDID as BJDID,count(1)as CZXTGS  ");
                stbSQL.AppendLine("	 from XLXSBJZDCZ GJCA ");
                stbSQL.AppendLine("	 left join XLXSBJD BJDA on BJDA.XLXSBJD_BJDID=GJCA.XLXSBJZDCZ_BJDID ");
                stbSQL.AppendLine("	 where GJCA.XLXSBJZDCZ_BJDID<>:pBJDID  and isnull(XLXSBJD_YWLX,' ')= ' ' ");
                if(!CurQueryEntity.FieldByName("BJY").Value.Trim().Equals(""))
                {
                //1比较客户+销售员
                    if (CurQueryEntity.FieldByName("BJY").Value.Trim().Contains("1") && !sBZKH.Equals("") && !sBZXM.Equals(""))
                    {
                        stbSQL.AppendLine(" and ( XLXSBJD_KH <> " + SetParam("pBZKH", sBZKH) + " or XLXSBJD_TXY <> " + SetParam("pBZTXY", sBZXM) + " ) ");
                    }
                }

                // ZCBJDH narrows the counted rows to one id, like the same filter in the outer
                // query.
                if (!CurQueryEntity.FieldByName("ZCBJDH").Value.Trim().Equals(""))
                {
                    stbSQL.AppendLine(" and GJCA.XLXSBJZDCZ_BJDID=:pZCBJDID ");
                }

                stbSQL.AppendLine("    and GJCA.XLXSBJZDCZ_XMCZ in ");
                stbSQL.AppendLine("	 (select GJCB.XLXSBJZDCZ_XMCZ from XLXSBJZDCZ GJCB ");
                stbSQL.AppendLine("	 left join XLXSBJD BJDB on BJDB.XLXSBJD_BJDID=GJCB.XLXSBJZDCZ_BJDID ");
                // DATEDIFF(year) compares calendar years. Rows dated in the same or adjacent years
                // count, even if they are a month apart across a year end. Rows whose years differ
                // by two do not.
                stbSQL.AppendLine("	 where GJCB.XLXSBJZDCZ_BJDID=:pBJDID and abs(DATEDIFF(year,BJDA.XLXSBJD_BJRQ,BJDB.XLXSBJD_BJRQ))<2 ");
                if(!sTSC.Equals(""))
                    stbSQL.AppendLine("	 and not " + sTSC);
                
                stbSQL.AppendLine("	 )group by GJCA.XLXSBJZDCZ_BJDID)A ON A.BJDID=XLXSBJD_BJDID ");
                #endregion
            }
            // For each group of model, spec, DYDJID and (unless CFCPBQFBZ is Y) XLBZID, the listed
            // row contributes the smaller of its count and the chosen row's count, or 0 when the
            // chosen row lacks the group; sameBJCPS is the sum. A group on 3 lines of the listed
            // row and 2 of the chosen row adds 2. Both sides apply the same ZDFXXHGGDZB remapping
            // first.
            if (("," + sZDYY + ",").Contains(",5,") || ("," + sZDYY + ",").Contains(",14,"))
            {
                #region |--------------- 产品重复 ---------------|
                stbSQL.AppendLine("	left join (select a.XLXSBJDMX_BJDID as BJDID,sum(case when isnull(BZSL,0) = 0 then 0 else case when isNull(ZCSL,0)<BZSL then ZCSL else BZSL end end )as sameBJCPS  ");
                stbSQL.AppendLine("              from ");
                stbSQL.AppendLine("              (select XLXSBJDMX_BJDID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,");
                    // With mapping rows, ZCSL is 1 so each distinct group counts once; otherwise
                    // ZCSL counts the group's lines. BZSL on the chosen side follows the same
                    // rule.
                    if (sCFCPBQFBZ.Equals("Y"))
                    {
                    if (bXLXHGG)
                        stbSQL.AppendLine("                     XLXSBJDMX_DYDJID,1 as ZCSL ");                    
                    else
                        stbSQL.AppendLine("                     XLXSBJDMX_DYDJID,count(XLXSBJDMX_XH)as ZCSL ");
                    }
                    else
                    {
                    if (bXLXHGG)
                        stbSQL.AppendLine("                     XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,1 as ZCSL ");
                    else
                        stbSQL.AppendLine("                     XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,count(XLXSBJDMX_XH)as ZCSL ");
                }
                stbSQL.AppendLine("                   from ");
                stbSQL.AppendLine("                   (select XLXSBJDMX_BJDID,");
                stbSQL.AppendLine("                 case when isnull(ZB.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLXHID when isnull(ZA.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZA.ZDFXXHGGDZB_ZDXLXHID  else XLXSBJDMX_XLXHID end as XLXSBJDMX_XLXHID , ");
                stbSQL.AppendLine("                 case when isnull(ZB.ZDFXXHGGDZB_ZDXLGGID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLGGID else XLXSBJDMX_XLGGID end as XLXSBJDMX_XLGGID , ");
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("                       XLXSBJDMX_DYDJID,XLXSBJDMX_XH,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL ");
                }
                else
                {
                    stbSQL.AppendLine("                       XLXSBJDMX_DYDJID,XLXSBJDMX_XH,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL, ");
                    // When txtCPCFXLBZ lists XLBZID values, each listed value maps to the first,
                    // so those categories compare as equal. "A,B,C" yields when 'A' then 'A', when
                    // 'B' then 'A', when 'C' then 'A'. The values go into the SQL text through
                    // string.Format. The chosen side builds the identical mapping so both sides
                    // agree.
                    if (txtCPCFXLBZ.Value.Trim().Equals(""))
                    stbSQL.AppendLine("                     XLXSBJDMX_XLBZID ");
                    else
                    {
                        stbSQL.AppendLine("          case XLXSBJDMX_XLBZID ");
                        for (int i = 0; i < txtCPCFXLBZ.Value.Trim().Split(',').Length; i++)
                        {
                            stbSQL.AppendLine(string.Format(" when '{0}' then '{1}'  ", txtCPCFXLBZ.Value.Trim().Split(',')[i], txtCPCFXLBZ.Value.Trim().Split(',')[0]));
                        }
                        stbSQL.AppendLine(" else XLXSBJDMX_XLBZID end as XLXSBJDMX_XLBZID ");
                    }
                }
                stbSQL.AppendLine("               from XLXSBJDMX ");
                stbSQL.AppendLine("                 left join ZDFXXHGGDZB ZA on ZA.ZDFXXHGGDZB_XLXHID=XLXSBJDMX_XLXHID and isnull(ZA.ZDFXXHGGDZB_XLGGID,' ')=' '  ");
                stbSQL.AppendLine("                 left join ZDFXXHGGDZB ZB on ZB.ZDFXXHGGDZB_XLXHID=XLXSBJDMX_XLXHID and isnull(ZB.ZDFXXHGGDZB_XLGGID,' ')=XLXSBJDMX_XLGGID  ");
                // Only lines of candidate rows with a blank XLXSBJDMX_YWLX are counted on the
                // listed side.
                stbSQL.AppendLine("	            where XLXSBJDMX_BJDID in " + sQTBJDIDGather + " and isnull(XLXSBJDMX_YWLX,' ')= ' ' ");
                if (!CurQueryEntity.FieldByName("ZCBJDH").Value.Trim().Equals(""))
                {
                    stbSQL.AppendLine("           and XLXSBJDMX_BJDID=:pZCBJDID ");
                }
                stbSQL.AppendLine("               ) tmpA ");
                // The GROUP BY must name the same columns as the select above, including XLBZID
                // only when CFCPBQFBZ is not Y, so the two branches must change together.
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("                group by XLXSBJDMX_BJDID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID )a ");
                }
                else
                {
                    stbSQL.AppendLine("                group by XLXSBJDMX_BJDID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID )a ");
                }
                stbSQL.AppendLine("               left join ");
                stbSQL.AppendLine("              (select XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,");
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    if (bXLXHGG)
                        stbSQL.AppendLine("                     XLXSBJDMX_DYDJID,1 as BZSL ");
                    else
                        stbSQL.AppendLine("                     XLXSBJDMX_DYDJID,count(XLXSBJDMX_XH)as BZSL ");
                }
                else
                {
                    if (bXLXHGG)
                        stbSQL.AppendLine("                     XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,1 as BZSL ");
                    else
                        stbSQL.AppendLine("                     XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,count(XLXSBJDMX_XH)as BZSL ");
                }
                stbSQL.AppendLine("                from ");
                stbSQL.AppendLine("                (select case when isnull(ZB.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLXHID when isnull(ZA.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZA.ZDFXXHGGDZB_ZDXLXHID else XLXSBJDMX_XLXHID end as XLXSBJDMX_XLXHID , ");
                stbSQL.AppendLine("                 case when isnull(ZB.ZDFXXHGGDZB_ZDXLGGID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLGGID else XLXSBJDMX_XLGGID end as XLXSBJDMX_XLGGID , ");
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("                        XLXSBJDMX_DYDJID,XLXSBJDMX_XH   ");
                }
                else
                {
                    stbSQL.AppendLine("                        XLXSBJDMX_DYDJID,XLXSBJDMX_XH,   ");
                    if (txtCPCFXLBZ.Value.Trim().Equals(""))
                        stbSQL.AppendLine("                     XLXSBJDMX_XLBZID ");
                    else
                    {
                        stbSQL.AppendLine("          case XLXSBJDMX_XLBZID ");
                        for (int i = 0; i < txtCPCFXLBZ.Value.Trim().Split(',').Length; i++)
                        {
                            stbSQL.AppendLine(string.Format(" when '{0}' then '{1}'  ", txtCPCFXLBZ.Value.Trim().Split(',')[i], txtCPCFXLBZ.Value.Trim().Split(',')[0]));
                        }
                        stbSQL.AppendLine(" else XLXSBJDMX_XLBZID end as XLXSBJDMX_XLBZID ");
                    }
                }
                stbSQL.AppendLine("                 from XLXSBJDMX   ");
                stbSQL.AppendLine("                 left join ZDFXXHGGDZB ZA on ZA.ZDFXXHGGDZB_XLXHID=XLXSBJDMX_XLXHID and isnull(ZA.ZDFXXHGGDZB_XLGGID,' ')=' '   ");
                stbSQL.AppendLine("                 left join ZDFXXHGGDZB ZB on ZB.ZDFXXHGGDZB_XLXHID=XLXSBJDMX_XLXHID and isnull(ZB.ZDFXXHGGDZB_XLGGID,' ')=XLXSBJDMX_XLGGID   ");
                stbSQL.AppendLine("	              where XLXSBJDMX_BJDID=:pBJDID ");
                stbSQL.AppendLine("                ) tmpB ");
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("                 group by XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID)b ");
                }
                else
                {
                    stbSQL.AppendLine("                 group by XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID)b ");
                }
                // Groups are joined on model, spec and DYDJID, plus XLBZID when CFCPBQFBZ is not
                // Y. The left join keeps groups the chosen row lacks, and isnull(BZSL,0) makes
                // them add 0 to the sum.
                stbSQL.AppendLine("	              on a.XLXSBJDMX_XLXHID=b.XLXSBJDMX_XLXHID");
                stbSQL.AppendLine("	                and a.XLXSBJDMX_XLGGID=b.XLXSBJDMX_XLGGID");
                //区分备注类别时比较备注类别
                if (!sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("	                and a.XLXSBJDMX_XLBZID=b.XLXSBJDMX_XLBZID");
                }
                stbSQL.AppendLine("	                and a.XLXSBJDMX_DYDJID=b.XLXSBJDMX_DYDJID");
                stbSQL.AppendLine("	               group by a.XLXSBJDMX_BJDID)sameCPBJD on sameCPBJD.BJDID=XLXSBJD_BJDID");
                #endregion

            }
            // Like the product aggregate, but quantities must also match. Each quantity is
            // multiplied by 1000 when its unit is 'Km', so 1.5 in 'Km' is compared as 1500. This
            // path does not apply the ZDFXXHGGDZB remapping.
            if (("," + sZDYY + ",").Contains(",6,"))
            {
                #region |--------------- 产品+数量重复 ---------------|
                stbSQL.AppendLine("	left join (select a.XLXSBJDMX_BJDID as BJDID,sum(case when isnull(BZSL,0) = 0 then 0 else case when isNull(ZCSL,0)<BZSL then ZCSL else BZSL end end)as sameBJCPSLS  ");
                stbSQL.AppendLine("              from ");
                stbSQL.AppendLine("              (select XLXSBJDMX_BJDID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,");
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("                      XLXSBJDMX_DYDJID,count(XLXSBJDMX_XH)as ZCSL,ZCBJSL ");
                }
                else
                {
                    stbSQL.AppendLine("                      XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,count(XLXSBJDMX_XH)as ZCSL,ZCBJSL ");
                }
                stbSQL.AppendLine("               from ");
                stbSQL.AppendLine("              (select XLXSBJDMX_BJDID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,");
                stbSQL.AppendLine("                      XLXSBJDMX_DYDJID,XLXSBJDMX_XH,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL, ");
                //计量单位为Km时数量乘1000
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("                      (case when XLXSBJDMX_JLDW='Km' then XLXSBJDMX_BJSL*1000 else XLXSBJDMX_BJSL end) as ZCBJSL ");
                }
                else
                {
                    stbSQL.AppendLine("                      (case when XLXSBJDMX_JLDW='Km' then XLXSBJDMX_BJSL*1000 else XLXSBJDMX_BJSL end) as ZCBJSL, ");
                    if (txtCPCFXLBZ.Value.Trim().Equals(""))
                        stbSQL.AppendLine("                     XLXSBJDMX_XLBZID ");
                    else
                    {
                        stbSQL.AppendLine("          case XLXSBJDMX_XLBZID ");
                        for (int i = 0; i < txtCPCFXLBZ.Value.Trim().Split(',').Length; i++)
                        {
                            stbSQL.AppendLine(string.Format(" when '{0}' then '{1}'  ", txtCPCFXLBZ.Value.Trim().Split(',')[i], txtCPCFXLBZ.Value.Trim().Split(',')[0]));
                        }
                        stbSQL.AppendLine(" else XLXSBJDMX_XLBZID end as XLXSBJDMX_XLBZID ");
                    }
                }
                stbSQL.AppendLine("               from XLXSBJDMX ");
                stbSQL.AppendLine("	            where XLXSBJDMX_BJDID in " + sQTBJDIDGather + " and isnull(XLXSBJDMX_YWLX,' ')= ' ' ");
                if (!CurQueryEntity.FieldByName("ZCBJDH").Value.Trim().Equals(""))
                {
                    stbSQL.AppendLine("           and XLXSBJDMX_BJDID=:pZCBJDID ");
                }
                stbSQL.AppendLine("               ) tmpA ");
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("                group by XLXSBJDMX_BJDID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID,");
                }
                else
                {
                    stbSQL.AppendLine("                group by XLXSBJDMX_BJDID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,");
                }
                stbSQL.AppendLine("                        ZCBJSL)a ");
                stbSQL.AppendLine("               left join ");
                stbSQL.AppendLine("                (select XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID, ");
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("                        XLXSBJDMX_DYDJID,count(XLXSBJDMX_XH)as BZSL,BZBJSL   ");
                }
                else
                {
                    stbSQL.AppendLine("                        XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,count(XLXSBJDMX_XH)as BZSL,BZBJSL   ");
                }
                stbSQL.AppendLine("                   from   ");
                stbSQL.AppendLine("                   (select XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID, ");
                stbSQL.AppendLine("                        XLXSBJDMX_DYDJID,XLXSBJDMX_XH,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,   ");
                //计量单位为Km时数量乘1000
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("                        (case when XLXSBJDMX_JLDW ='Km' then XLXSBJDMX_BJSL*1000 else XLXSBJDMX_BJSL end) as BZBJSL ");
                }
                else
                {
                    stbSQL.AppendLine("                        (case when XLXSBJDMX_JLDW ='Km' then XLXSBJDMX_BJSL*1000 else XLXSBJDMX_BJSL end) as BZBJSL, ");
                    if (txtCPCFXLBZ.Value.Trim().Equals(""))
                        stbSQL.AppendLine("                     XLXSBJDMX_XLBZID ");
                    else
                    {
                        stbSQL.AppendLine("          case XLXSBJDMX_XLBZID ");
                        for (int i = 0; i < txtCPCFXLBZ.Value.Trim().Split(',').Length; i++)
                        {
                            stbSQL.AppendLine(string.Format(" when '{0}' then '{1}'  ", txtCPCFXLBZ.Value.Trim().Split(',')[i], txtCPCFXLBZ.Value.Trim().Split(',')[0]));
                        }
                        stbSQL.AppendLine(" else XLXSBJDMX_XLBZID end as XLXSBJDMX_XLBZID ");
                    }
                }
                stbSQL.AppendLine("                 from XLXSBJDMX   ");
                stbSQL.AppendLine("	              where XLXSBJDMX_BJDID=:pBJDID ");
                stbSQL.AppendLine("                   ) tmpB ");
                if (sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("                 group by XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID, ");
                }
                else
                {
                    stbSQL.AppendLine("                 group by XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID, ");
                }
                stbSQL.AppendLine("                        BZBJSL)b ");
                stbSQL.AppendLine("	              on a.XLXSBJDMX_XLXHID=b.XLXSBJDMX_XLXHID");
                stbSQL.AppendLine("	                and a.XLXSBJDMX_XLGGID=b.XLXSBJDMX_XLGGID");
                //区分备注类别时比较备注类别
                if (!sCFCPBQFBZ.Equals("Y"))
                {
                    stbSQL.AppendLine("	                and a.XLXSBJDMX_XLBZID=b.XLXSBJDMX_XLBZID");
                }
                stbSQL.AppendLine("	                and a.XLXSBJDMX_DYDJID=b.XLXSBJDMX_DYDJID");
                // The quantity join ZCBJSL = BZBJSL means lines with the same product but
                // different amounts add nothing.
                stbSQL.AppendLine("	                and a.ZCBJSL=b.BZBJSL ");
                stbSQL.AppendLine("	               group by a.XLXSBJDMX_BJDID)sameCPSLBJD on sameCPSLBJD.BJDID=XLXSBJD_BJDID");
                #endregion
            }
            // Code 16 groups only on spec id and the scaled quantity, ignoring model, XLBZID and
            // DYDJID; the min-per-group sum works as in the other aggregates.
            if (("," + sZDYY + ",").Contains(",16,"))
            {
                #region |--------------- 规格+数量重复 ---------------|
                stbSQL.AppendLine("	left join (select a.XLXSBJDMX_BJDID as BJDID,sum(case when isnull(BZSL,0) = 0 then 0 else case when isNull(ZCSL,0)<BZSL then ZCSL else BZSL end end)as sameBJGGSLS  ");
                stbSQL.AppendLine("              from ");
                stbSQL.AppendLine("              (select XLXSBJDMX_BJDID,XLXSBJDMX_XLGGID,count(XLXSBJDMX_XH)as ZCSL,ZCBJSL ");
                stbSQL.AppendLine("               from ");
                stbSQL.AppendLine("              (select XLXSBJDMX_BJDID,XLXSBJDMX_XLGGID,XLXSBJDMX_XH,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL, ");
                stbSQL.AppendLine("                      (case when XLXSBJDMX_JLDW='Km' then XLXSBJDMX_BJSL*1000 else XLXSBJDMX_BJSL end) as ZCBJSL ");
                stbSQL.AppendLine("               from XLXSBJDMX ");
                stbSQL.AppendLine("	            where XLXSBJDMX_BJDID in " + sQTBJDIDGather + " and isnull(XLXSBJDMX_YWLX,' ')= ' ' ");
                if (!CurQueryEntity.FieldByName("ZCBJDH").Value.Trim().Equals(""))
                {
                    stbSQL.AppendLine("           and XLXSBJDMX_BJDID=:pZCBJDID ");
                }
                stbSQL.AppendLine("               ) tmpA ");
                stbSQL.AppendLine("                group by XLXSBJDMX_BJDID,XLXSBJDMX_XLGGID,ZCBJSL)a ");
                stbSQL.AppendLine("               left join ");
                stbSQL.AppendLine("                (select XLXSBJDMX_XLGGID,count(XLXSBJDMX_XH)as BZSL,BZBJSL   ");
                stbSQL.AppendLine("                   from   ");
                stbSQL.AppendLine("                   (select XLXSBJDMX_XLGGID,XLXSBJDMX_XH,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,   ");
                stbSQL.AppendLine("                        (case when XLXSBJDMX_JLDW ='Km' then XLXSBJDMX_BJSL*1000 else XLXSBJDMX_BJSL end) as BZBJSL ");
                stbSQL.AppendLine("                 from XLXSBJDMX   ");
                stbSQL.AppendLine("	              where XLXSBJDMX_BJDID=:pBJDID ");
                stbSQL.AppendLine("                   ) tmpB ");
                stbSQL.AppendLine("                 group by XLXSBJDMX_XLGGID,BZBJSL)b ");
                stbSQL.AppendLine("	              on a.XLXSBJDMX_XLGGID=b.XLXSBJDMX_XLGGID");
                stbSQL.AppendLine("	                and a.ZCBJSL=b.BZBJSL ");
                stbSQL.AppendLine("	               group by a.XLXSBJDMX_BJDID)sameGGSLBJD on sameGGSLBJD.BJDID=XLXSBJD_BJDID");
                #endregion
            }
            // Code 7 groups on model and spec only, with no remapping and no quantity test, and
            // sums the smaller count per matched group.
            if (("," + sZDYY + ",").Contains(",7,"))
            {
                #region |--------------- 型号规格重复 ---------------|
                stbSQL.AppendLine("	left join (select a.XLXSBJDMX_BJDID as BJDID,sum(case when isnull(BZSL,0) = 0 then 0 else case when isNull(ZCSL,0)<BZSL then ZCSL else BZSL end end)as sameXHGGS  ");
                stbSQL.AppendLine("              from ");
                stbSQL.AppendLine("              (select XLXSBJDMX_BJDID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,count(XLXSBJDMX_XH)as ZCSL ");
                stbSQL.AppendLine("               from XLXSBJDMX ");
                // sQTBJDIDGather ends with a line break from AppendLine, which keeps it apart from
                // the "and" concatenated right after it.
                stbSQL.AppendLine("	            where XLXSBJDMX_BJDID in " + sQTBJDIDGather + "and isnull(XLXSBJDMX_YWLX,' ')= ' ' ");
                if (!CurQueryEntity.FieldByName("ZCBJDH").Value.Trim().Equals(""))
                {
                    stbSQL.AppendLine("           and XLXSBJDMX_BJDID=:pZCBJDID ");
                }
                stbSQL.AppendLine("                group by XLXSBJDMX_BJDID,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID)a ");
                stbSQL.AppendLine("                left join  ");
                stbSQL.AppendLine("                (select XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,count(XLXSBJDMX_XH)as BZSL ");
                stbSQL.AppendLine("                 from XLXSBJDMX   ");
                stbSQL.AppendLine("	              where XLXSBJDMX_BJDID=:pBJDID ");
                stbSQL.AppendLine("                 group by XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID)b ");
                stbSQL.AppendLine("	              on a.XLXSBJDMX_XLXHID=b.XLXSBJDMX_XLXHID");
                stbSQL.AppendLine("	                and a.XLXSBJDMX_XLGGID=b.XLXSBJDMX_XLGGID");
                stbSQL.AppendLine("	               group by a.XLXSBJDMX_BJDID)sameXHGGBJD on sameXHGGBJD.BJDID=XLXSBJD_BJDID");
                #endregion
            }
            // MXCount is the chosen row's line count, counted the same way as MX.SL so the ratios
            // compare like with like. Its join condition tests :pBJDID rather than the listed row,
            // so the single aggregate row is attached to every result row.
            if (("," + sZDYY + ",").Contains(",5,") || ("," + sZDYY + ",").Contains(",6,") || ("," + sZDYY + ",").Contains(",16,") || ("," + sZDYY + ",").Contains(",7,") || ("," + sZDYY + ",").Contains(",14,"))
            {
                if (bXLXHGG)
                {
                    stbSQL.AppendLine(" left join (select count(1) as MXCounts,XLXSBJDMX_BJDID \r\n                                                                    from (\r\n                                                                    select XLXSBJDMX_BJDID\r\n                                                                    ,case when isnull(ZB.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLXHID when isnull(ZA.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZA.ZDFXXHGGDZB_ZDXLXHID else XLXSBJDMX_XLXHID end as XLXSBJDMX_XLXHID ,\r\n                                                                    case when isnull(ZB.ZDFXXHGGDZB_ZDXLGGID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLGGID else XLXSBJDMX_XLGGID end as XLXSBJDMX_XLGGID \r\n                                                                    from XLXSBJDMX\r\n                                                                    left join ZDFXXHGGDZB ZA on  XLXSBJDMX_XLXHID=ZA.ZDFXXHGGDZB_XLXHID and isnull(ZA.ZDFXXHGGDZB_XLGGID,' ')=' '\r\n                                                                    left join ZDFXXHGGDZB ZB on  XLXSBJDMX_XLXHID=ZB.ZDFXXHGGDZB_XLXHID and isnull(ZB.ZDFXXHGGDZB_XLGGID,' ')=XLXSBJDMX_XLGGID\r\n                                                                    where XLXSBJDMX_BJDID=:pBJDID\r\n                                                                    group by XLXSBJDMX_BJDID,case when isnull(ZB.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLXHID  when isnull(ZA.ZDFXXHGGDZB_ZDXLXHID,' ')<>' ' then ZA.ZDFXXHGGDZB_ZDXLXHID else XLXSBJDMX_XLXHID end,\r\n\t\t\t\t\t                                                                         case when isnull(ZB.ZDFXXHGGDZB_ZDXLGGID,' ')<>' ' then ZB.ZDFXXHGGDZB_ZDXLGGID else XLXSBJDMX_XLGGID end ,\r\n\r\n                                                                    XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID\r\n                                                                    ) a\r\n                                                                    group by XLXSBJDMX_BJDID)MXCount on MXCount.XLXSBJDMX_BJDID=:pBJDID ");
                }
                else
                    stbSQL.AppendLine(" left join (select count(1) as MXCounts,XLXSBJDMX_BJDID from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID group by XLXSBJDMX_BJDID)MXCount on MXCount.XLXSBJDMX_BJDID=:pBJDID ");
            }
            //项目名称+客户名称撞单项目客户名称
            if (("," + sZDYY + ",").Contains(",8,") || ("," + sZDYY + ",").Contains(",9,") || ("," + sZDYY + ",").Contains(",10,"))
            {
                // Adds, per project XMID, its YXXM_TXY, YXXM_BARQS, YXXM_BARQZ and up to four
                // customer names from KHXX, skipping projects whose YXXM_WPID is one of the two
                // listed values. BAXMKH in the select list joins the four names with ||.
                stbSQL.AppendLine("   left join (select YXXM_XMID as XMID,YXXM_TXY,YXXM_BARQS,YXXM_BARQZ,");
                stbSQL.AppendLine(" 	                  K1.KHXX_MC as K1MC,K2.KHXX_MC as K2MC, K3.KHXX_MC as K3MC,K4.KHXX_MC as K4MC ");
                stbSQL.AppendLine(" 	from YXXM ");
                stbSQL.AppendLine(" 	left join KHXX K1 on K1.KHXX_CRMKHID=YXXM_CRMKHID");
                stbSQL.AppendLine(" 	left join KHXX K2 on K2.KHXX_CRMKHID=YXXM_CRMKHID2");
                stbSQL.AppendLine(" 	left join KHXX K3 on K3.KHXX_CRMKHID=YXXM_CRMKHID3");
                stbSQL.AppendLine(" 	left join KHXX K4 on K4.KHXX_CRMKHID=YXXM_CRMKHID4");
                stbSQL.AppendLine(" 	where YXXM_WPID not in ('ZZZZ','ZZZY')");
                stbSQL.AppendLine(" 	)XM on XM.XMID=XLXSBJD_XMID");
            }
            // The outer filters mirror GetQTBJDID: the chosen row is excluded, only rows with
            // blank XLXSBJD_YWLX stay, and the BJY, date, STATE, ND, TXY, YFK, PCXTBJD, ZCBJDH,
            // KH, KHLXR, KHDH, XM and BJFL filters follow in the same form.
            stbSQL.AppendLine("   where XLXSBJD_BJDID<>:pBJDID ");
            stbSQL.AppendLine("       and isnull(XLXSBJD_YWLX,' ') = ' ' ");

            if (!CurQueryEntity.FieldByName("BJY").Value.Trim().Equals(""))
            {
                //1比较客户+销售员
                if (CurQueryEntity.FieldByName("BJY").Value.Trim().Contains("1") && !sBZKH.Equals("") && !sBZXM.Equals(""))
                {
                    stbSQL.AppendLine(" and ( XLXSBJD_KH <> " + SetParam("pBZKH", sBZKH) + " or XLXSBJD_TXY <> " + SetParam("pBZTXY", sBZXM) + " ) ");
                }

                //2比较销售员
                if (CurQueryEntity.FieldByName("BJY").Value.Trim().Contains("2") && !sBZXM.Equals(""))
                {
                    stbSQL.AppendLine(" and ( XLXSBJD_TXY <> " + SetParam("pBZTXY", sBZXM) + " ) ");
                }

            }
            //按报备日期初始化
            stbSQL.AppendLine(CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", CurQueryEntity.FieldByName("BJRQS").Value.ToString().Trim(), CurQueryEntity.FieldByName("BJRQZ").Value.ToString().Trim(), DateTimeType.Date, DateTimeType.Date));

            if (!CurQueryEntity.FieldByName("STATE").Value.Trim().Equals(""))
            {
                stbSQL.AppendLine("  and " + CMISproDataBase.GetWhereEqual("XLXSBJD_WPID", CurQueryEntity.FieldByName("STATE").Value.Trim()));
            }

            if (dND != 0)
            {
                //计算取得几个月
                int iYE = (int)((dND - (int)dND) * 12);

                stbSQL.AppendLine(" and XLXSBJD_BJRQ >= DATEADD(month,-" + iYE + ",DATEADD(year, -" + (int)dND + ", getdate())) ");
            }
            if (!CurQueryEntity.FieldByName("TXY").Value.Trim().Equals(""))
            {
                stbSQL.AppendLine(" and XLXSBJD_TXY=:pTXY ");
                // From here, parameters are added with Param.Add. btnCXCX_Click clears
                // entity.Param before these calls run again.
                entity.Param.Add("pTXY", CurQueryEntity.FieldByName("TXY").Value.Trim());
            }
            if (CurQueryEntity.FieldByName("YFK").Value.Trim().Equals("True"))
            {
                stbSQL.AppendLine(" and isnull(BJD_BJDID, ' ')<>' ' ");
            }
            //参照系统库不显示同一个系统库内的报备信息
            if (CurQueryEntity.FieldByName("PCXTBJD").Value.Trim().ToUpper().Equals("TRUE"))
            {
                stbSQL.AppendLine(" and XLXSBJD_BJDID NOT LIKE :pXTBJD ");

                if (PageParam.ContainsKey("BJDID"))
                {
                    // Split('-')[0] keeps the part of the id before its first '-', or the whole id
                    // if it has none, and % is added on both sides.
                    entity.Param.Add("pXTBJD", "%" + PageParam.GetRTrimString("BJDID").Split('-')[0] + "%");
                }
                else
                {
                    entity.Param.Add("pXTBJD", "%" + CurQueryEntity.FieldByName("BZBJDH").Value.Trim().Split('-')[0] + "%");
                }
                }
            //指定报备单
            if (!CurQueryEntity.FieldByName("ZCBJDH").Value.Trim().Equals(""))
            {
                stbSQL.AppendLine(" and XLXSBJD_BJDID=:pZCBJDID ");
                entity.Param.Add("pZCBJDID", CurQueryEntity.FieldByName("ZCBJDH").Value.Trim());
            }
            if (!CurQueryEntity.FieldByName("KH").Value.Trim().Equals(""))
            {
                stbSQL.AppendLine(" and XLXSBJD_KH like :pKH ");
                // The free-text filters bind the value wrapped in %, so it matches anywhere in the
                // column.
                entity.Param.Add("pKH", "%" + CurQueryEntity.FieldByName("KH").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("KHLXR").Value.Trim().Equals(""))
            {
                stbSQL.AppendLine(" and XLXSBJD_KHLXR like :pKHLXR ");

                entity.Param.Add("pKHLXR", "%" + CurQueryEntity.FieldByName("KHLXR").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("KHDH").Value.Trim().Equals(""))
            {
                stbSQL.AppendLine(" and XLXSBJD_LXDH like :pKHDH ");

                entity.Param.Add("pKHDH", "%" + CurQueryEntity.FieldByName("KHDH").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("XM").Value.Trim().Equals(""))
            {
                stbSQL.AppendLine(" and XLXSBJD_XMMC like :pXM ");

                entity.Param.Add("pXM", "%" + CurQueryEntity.FieldByName("XM").Value.Trim() + "%");
            }
            string sBJU012 = GetOption("BJU012").Trim();
            if (!CurQueryEntity.FieldByName("BJFL").Value.Trim().Equals(""))
            {
                stbSQL.AppendLine(" and XLXSBJD_BJFLID = :pBJFL ");

                entity.Param.Add("pBJFL", qryEntity.FieldByName("BJFL").Value.Trim());
            }
            else if (!sBJU012.Equals(""))
            {
                stbSQL.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", sBJU012));
            }
            // BAXMKH, BAXMTXY and BACKRQ filter on XM columns, which exist only when code 8, 9 or
            // 10 is in ZDYY.
            if (!CurQueryEntity.FieldByName("BAXMKH").Value.Trim().Equals(""))
            {
                stbSQL.AppendLine(" and (K1MC like :pBAKH or K2MC like :pBAKH or K3MC like :pBAKH or K4MC like :pBAKH) ");
                entity.Param.Add("pBAKH", "%" + CurQueryEntity.FieldByName("BAXMKH").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("BAXMTXY").Value.Trim().Equals(""))
            {
                stbSQL.AppendLine(" and YXXM_TXY like :pBATXY ");
                entity.Param.Add("pBATXY", "%" + CurQueryEntity.FieldByName("BAXMTXY").Value.Trim() + "%");
            }
            if (!CurQueryEntity.FieldByName("BACKRQ").Value.Trim().Equals(""))
            {
                // :pBARQ must fall within the project's YXXM_BARQS to YXXM_BARQZ range, both ends
                // included.
                stbSQL.AppendLine(" and YXXM_BARQS<=:pBARQ and YXXM_BARQZ>=:pBARQ ");
                entity.Param.Add("pBARQ", CMISproConvert.StrToDateTime(CurQueryEntity.FieldByName("BACKRQ").Value.Trim()));
            }
            //增加第一行，防止or的问题
            stbSQL.AppendLine(" and    ");
            // Opening the match list with 1<>1, which is never true, lets each active check append
            // "or (...)" without tracking whether it comes first. With no active check the
            // condition stays false and the query returns no rows.
            stbSQL.AppendLine(" 	(1<>1  ");
            if (bCPSXMCF)
            {
                stbSQL.AppendLine(" 	or (sameCPBJD.sameBJCPS>=:pCPCFGS  ");
                stbSQL.AppendLine(" 	    and GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameCPBJD.sameBJCPS/MX.SL,2)  ");
                stbSQL.AppendLine(" 	        else round(100.0*sameCPBJD.sameBJCPS/MXCount.MXCounts,2) end),:pCPCFBL))  ");
                // The count and ratio are bound from the text boxes, not from configuration.
                entity.Param.Add("pCPCFGS", this.txtCPCFGS.Value);
                entity.Param.Add("pCPCFBL", this.txtCPCFBL.Value);
            }
            //按产品个数区间+分段重复率查产品重复
            if (bXMCPS)
            {
                stbSQL.AppendLine(" \tor (MX.SL>MXCount.MXCounts*(1- :pMXTMCBL) AND  MX.SL<MXCount.MXCounts*(1+ :pMXTMCBL)   ");
                stbSQL.AppendLine(" \t    and ((GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameCPBJD.sameBJCPS/MX.SL,2)   ");
                stbSQL.AppendLine(" \t        else round(100.0*sameCPBJD.sameBJCPS/MXCount.MXCounts,2) end),:pXYFDSCFBL) AND MXCount.MXCounts <= :pMXFDS)  ");
                stbSQL.AppendLine(" \t       OR (GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameCPBJD.sameBJCPS/MX.SL,2)  ");
                stbSQL.AppendLine(" \t        else round(100.0*sameCPBJD.sameBJCPS/MXCount.MXCounts,2) end),:pDYFDSCFBL) AND MXCount.MXCounts > :pMXFDS)))  ");
                // pMXTMCBL is the fraction computed earlier, the configured percentage divided by
                // 100.
                entity.Param.Add("pMXTMCBL", dMXTMCBL);
                entity.Param.Add("pMXFDS", dMXFDS);
                entity.Param.Add("pXYFDSCFBL", dXYFDSCFBL);
                entity.Param.Add("pDYFDSCFBL", dDYFDSCFBL);
            }

            //按撞单类型排序，排序优先级中选择的类型在前
            Dictionary<string, string> dicOrderBy = new Dictionary<string, string>();
            // Maps each active check code to its ORDER BY fragment. Codes 5 and 14 share one
            // fragment, which GetOrderByItem emits once. Every fragment ends in a comma because
            // the date and id sort keys are always appended after them.
            if (bCPSXMCF || bXMCPS)
            {
                dicOrderBy.Add("5", " CPCFBL desc,sameBJCPS desc, ");
                dicOrderBy.Add("14", " CPCFBL desc,sameBJCPS desc, ");
            }
            if (bCPSLSXMCF) dicOrderBy.Add("6", " sameBJCPSLS desc,");
            if (bGGSLSXMCF) dicOrderBy.Add("16", " sameBJGGSLS desc,");
            if (bXHGGXMCF) dicOrderBy.Add("7", " GGXHCFBL desc,");
            if (bCZXTXM) dicOrderBy.Add("4", " CZXTGS desc,");
            if (bXMMCXM) dicOrderBy.Add("3", " px3 desc,");
            if (bKHMCXM) dicOrderBy.Add("2", " px2 desc,");
            if (bKHMCXMMC) dicOrderBy.Add("15", " px15 desc,");
            if (bYFQCB) dicOrderBy.Add("1", " px1 desc,");
            if (bKHLXR) dicOrderBy.Add("12", " px4 desc,");
            if (bKHLXDH) dicOrderBy.Add("13", " px5 desc,");

            // This block only builds sOrderBy and writes nothing into stbSQL. With PXYXJ set,
            // fragments for listed codes come first and the rest follow. Within each pass the
            // order is dicOrderBy's enumeration order, not the order typed in PXYXJ. Example:
            // active codes 5, 3 and 2 with PXYXJ "2" put "px2 desc," before the product and px3
            // fragments.
            bool bCPCFPX = false;
            if (!sPXYXJ.Equals(""))
            {
                sPXYXJ = "," + sPXYXJ + ",";
                foreach (string sKey in dicOrderBy.Keys)
                {
                    if (sPXYXJ.Contains("," + sKey + ","))
                        sOrderBy += GetOrderByItem(dicOrderBy, sKey, ref bCPCFPX);
                }
                foreach (string sKey in dicOrderBy.Keys)
                {
                    if (!sPXYXJ.Contains("," + sKey + ","))
                        sOrderBy += GetOrderByItem(dicOrderBy, sKey, ref bCPCFPX);
                }
            }
            else
            {
                foreach (string sKey in dicOrderBy.Keys)
                    sOrderBy += GetOrderByItem(dicOrderBy, sKey, ref bCPCFPX);
            }

            // The remaining match conditions repeat the CASE tests from the ZDLX reason chain; a
            // row is listed when any one holds.
            if (bCPSLSXMCF)
            {
                stbSQL.AppendLine(" or (sameCPSLBJD.sameBJCPSLS>=:pCPSLCFGS ");
                stbSQL.AppendLine(" 	    and GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameCPSLBJD.sameBJCPSLS/MX.SL,2)  ");
                stbSQL.AppendLine(" 	            else round(100.0*sameCPSLBJD.sameBJCPSLS/MXCount.MXCounts,2) end),:pCPSLCFBL)) ");
                entity.Param.Add("pCPSLCFGS", this.txtCPSLCFGS.Value);
                entity.Param.Add("pCPSLCFBL", this.txtCPSLCFBL.Value);
}
            if (bGGSLSXMCF)
            {
                stbSQL.AppendLine(" or (sameGGSLBJD.sameBJGGSLS>=:pGGSLCFGS ");
                stbSQL.AppendLine(" 	    and GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameGGSLBJD.sameBJGGSLS/MX.SL,2)  ");
                stbSQL.AppendLine(" 	            else round(100.0*sameGGSLBJD.sameBJGGSLS/MXCount.MXCounts,2) end),:pGGSLCFBL)) ");
                entity.Param.Add("pGGSLCFGS", this.txtGGSLCFGS.Value);
                entity.Param.Add("pGGSLCFBL", this.txtGGSLCFBL.Value);
            }
                if (bXHGGXMCF)
                {
                stbSQL.AppendLine("  or GE((case when MX.SL>MXCount.MXCounts then round(100.0*sameXHGGBJD.sameXHGGS/MX.SL,2)  ");
                stbSQL.AppendLine("   else round(100.0*sameXHGGBJD.sameXHGGS/MXCount.MXCounts,2) end),:pXHGGCFBL) ");
                entity.Param.Add("pXHGGCFBL", this.txtXHGGCFBL.Value);
            }
            if (bCZXTXM)
                {
                stbSQL.AppendLine(" 	or (A.CZXTGS >=:pCZCFGS)    ");
                entity.Param.Add("pCZCFGS", this.txtCZCFGS.Value);
            }
            if (bXMMCXM)
                {
                    stbSQL.AppendLine(" 	or (XLXSBJD_XMMC=" + SetParam("pBZXMMC", sBZXMMC) + " and not exists(select 1 from XLXSBJZDBJYXX where XLXSBJZDBJYXX_XXLX='XM' and XLXSBJZDBJYXX_XXNR=XLXSBJD_XMMC) )   ");
                }
            if (bKHMCXM)
                {
                    // The fragment conditions reuse the same parameter names and values as the px2
                    // and reason loops, so each LIKE binds the pattern already set there.
                    if (dicKHStr.Count > 0)
                    {
                        stbSQL.AppendLine(" or (XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + ") ");

                        int iKey = 0;
                        foreach (string sKeyName in dicKHStr.Keys)
                        {
                            iKey++;
                            if (sKeyName.Equals("")) continue;

                            if (sKeyName.Contains("$"))
                            {
                                string sBZKHQZ = sKeyName.Split('$')[0];
                                string sBZKHHZ = sKeyName.Split('$')[1];

                                stbSQL.AppendLine(" or (XLXSBJD_KH like " + SetParam("pKHQZ" + iKey, "%" + sBZKHQZ + "%") + " and XLXSBJD_KH like " + SetParam("pKHHZ" + iKey, "%" + sBZKHHZ + "%") + ") ");
                            }
                            else
                                stbSQL.AppendLine(" or (XLXSBJD_KH like " + SetParam("pKHKEY" + iKey, "%" + sKeyName + "%") + ") ");
                        }
                    }
                    else
                        stbSQL.AppendLine(" 	or (XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + ")    ");
                }
                if (bKHMCXMMC)
                    stbSQL.AppendLine("   or (XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + " and XLXSBJD_XMMC=" + SetParam("pBZXMMC", sBZXMMC) + "  )");
                if (bYFQCB)
                    stbSQL.AppendLine(" 	or (XLXSBJD_KH=" + SetParam("pBZKH", sBZKH) + " and XLXSBJD_TXY=" + SetParam("pBZTXY", sBZXM) + ")  ");
                if (bKHLXR)
                    stbSQL.AppendLine(" 	or (XLXSBJD_KHLXR=" + SetParam("pBZKHLXR", sKHLXR) + ")    ");
                if (bKHLXDH)
                    stbSQL.AppendLine(" 	or (XLXSBJD_LXDH=" + SetParam("pBZKHDH", sKHDH) + ")    ");
                //---项目+客户名称------
                if (bBAKHMC)
                {
                    // Code 8 in the WHERE repeats the reason test: the chosen customer name among
                    // K1MC to K4MC of the row's own project.
                    stbSQL.AppendLine(" or ((K1MC=" + SetParam("pBZKH", sBZKH) + " or K2MC=" + SetParam("pBZKH", sBZKH) + " or K3MC=" + SetParam("pBZKH", sBZKH) + " or K4MC=" + SetParam("pBZKH", sBZKH) + ") and isNull(XM.XMID,' ')=XLXSBJD_XMID)  	 ");
                }
                if (bBAXM)
                {
                    stbSQL.AppendLine(" or (isNull(XM.XMID,' ')=XLXSBJD_XMID and XLXSBJD_XMID=:pXMID)  	 ");
                    entity.Param.Add("pXMID", sXMID);
                }
                if (bBAXMTXY)
                {
                    stbSQL.AppendLine("or (isNull(XM.XMID,' ')=XLXSBJD_XMID and XLXSBJD_XMID=:pXMID and  YXXM_TXY=" + SetParam("pBZTXY", sBZXM) + ")	 ");

                    // pXMID may already be bound by code 9; the Contains test keeps it from being
                    // added twice when codes 9 and 10 are both on.
                    if (!entity.Param.Contains("pXMID"))
                    {
                        entity.Param.Add("pXMID", sXMID);
                    }
                }
                //---项目与客户交叉出现----
                if (bBAXMXM)
                {
                    stbSQL.AppendLine(" 	or (XLXSBJD_KH like " + SetParam("pBZXMMCLIKE", "%" + sBZXMMC + "%") + " or (" + SetParam("pBZXMMC", sBZXMMC) + " like '%' || rtrim(isnull(XLXSBJD_KH,' ')) || '%' and isnull(XLXSBJD_KH,' ') <>  ' '))   ");
                }

                stbSQL.AppendLine(" 	) ");

                // BJRQDX equal to TRUE in any case sorts by date newest first; otherwise oldest
                // first. XLXSBJD_BJDID always breaks ties.
                if (this.qryEntity.FieldByName("BJRQDX").Value.ToString().Trim().ToUpper().Equals("TRUE"))
                stbSQL.AppendLine("order by " + sOrderBy + "XLXSBJD_BJRQ desc,XLXSBJD_BJDID ");
            else
                stbSQL.AppendLine("order by " + sOrderBy + "XLXSBJD_BJRQ,XLXSBJD_BJDID ");

            // :pBJDID appears throughout the query and inside sQTBJDIDGather, and is bound last:
            // from the page parameter when present, else from BZBJDH. The page parameter is only
            // right-trimmed, while BZBJDH is fully trimmed.
            if(PageParam.ContainsKey("BJDID"))
                entity.Param.Add("pBJDID", PageParam.GetRTrimString("BJDID"));
            else
                entity.Param.Add("pBJDID", CurQueryEntity.FieldByName("BZBJDH").Value.Trim());
                #endregion

            return stbSQL.ToString();
        }

        /// <summary> 取得排序项，产品重复的排序只取一次 </summary>
        private string GetOrderByItem(Dictionary<string, string> dicOrderBy, string sKey, ref bool bCPCFPX)
        {
            // Returns the fragment for sKey, except that codes 5 and 14 share the flag bCPCFPX.
            // The first of them returns the product fragment and sets the flag; any later one
            // returns an empty string. Without this, having both active would list CPCFBL twice in
            // the ORDER BY.
            if (sKey.Equals("5") || sKey.Equals("14"))
            {
                if (bCPCFPX)
                    return "";
                bCPCFPX = true;
            }
            return dicOrderBy[sKey];
        }

        /// <summary> 判断模块权限 </summary>
        private bool CheckModule(string sUMID)
        {
            // True only when the module is active and the current user's right for it has Open
            // set. The string id is converted with StrToInt first.
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight oUserRight = OpRightUtils.GetUserRight(tSession.UserId, iUMID);

            return DSActiveModule.IsActiveModule(iUMID) && oUserRight.Open;
        }
        /// <summary>
        /// 生成客户名字的匹配串
        /// </summary>
        /// <param name="sKH">客户名称</param>
        /// <param name="dKHMCXSBL">客户名称相似百分比</param>
        /// <param name="DicKHStr">反映概念因子KeyWord=KeyWord值</param>
        private void GetKHStr(string sKH, double dKHMCXSBL,ref Dictionary<string,string> DicKHStr)
        {
            // Fills DicKHStr with fragments of the customer name. iTSLength characters may differ,
            // computed as (100 minus the similarity) percent of the length, truncated; iMSLength
            // must match. For i below iMSLength the key is the name with iTSLength characters
            // removed at position i, written front$back when a front exists; after that it is a
            // run of iMSLength characters. Example, 10 characters at 80: 2 and 8; i=0 gives
            // zero-based characters 2 to 9, i=1 character 0$characters 3 to 9, i=8 and i=9 the
            // runs starting at 0 and 1.
            DicKHStr.Clear();

            int iKHLength = sKH.Length;
            double dTSBL = 100-dKHMCXSBL;
            int iTSLength = (int)(iKHLength * dTSBL / 100d);
            int iMSLength = iKHLength - iTSLength;
            // When the allowed difference covers the whole name, no fragment is made, and the
            // caller falls back to the exact comparison. When the truncated difference is 0, every
            // key is the full name, split at each position.
            if (iMSLength == 0 || (iKHLength == iTSLength))
                ;
            else
            {
                for (int i = 0; i < iKHLength; i++)
                {
                    string sKHKey = "";
                    if (i < iMSLength)
                    {

                        string sKHKeyQZ = sKH.Substring(0, i);
                        string sKHKeyHZ = sKH.Substring(i + iTSLength, iMSLength - i);
                        if (i == 0)
                        {
                            sKHKey = sKHKeyQZ + sKHKeyHZ;
                        }
                        else
                        {
                            sKHKey = sKHKeyQZ + "$" + sKHKeyHZ;
                        }
                    }
                    else
                    {
                        sKHKey = sKH.Substring(i - iMSLength, iMSLength);
                    }
                    // Duplicate fragments, which repeated characters can produce, are stored once.
                    if (!DicKHStr.ContainsKey(sKHKey))
                    {
                        DicKHStr.Add(sKHKey, sKHKey);
                    }
                }
            }
        }

        #region |---------------------- 按钮事件 ----------------------|
        /// <summary>
        /// Marks the BJDID row as confirmed: it writes the current user id and the time from
        /// CMISproConvert.ConvertTime(DateTime.Now), swaps the buttons and closes the dialog.
        /// Page_Load reads XLXSBJD_ZDQRRGH through ExistsBJD, so later loads see the row as
        /// confirmed.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder oSQL = new SqlCommandBuilder(oDatabase);

            oSQL.Add("update XLXSBJD  set XLXSBJD_ZDQRRGH=:pZDQRRGH ,XLXSBJD_ZDQRSJ=:pZDQRSJ WHERE  XLXSBJD_BJDID=:pBJDID");
            oSQL.ParamByName("pZDQRRGH").Value = tSession.UserId;
            oSQL.ParamByName("pZDQRSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
            oSQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID").Trim();
            oDatabase.ExecSQL(oSQL);

            btnQD.Enabled = false;
            btnQX.Enabled = true;

            // The menu refresh and the close script come after ExecSQL returns, so the dialog
            // closes only once the update has run.
            MenuAreaUpdate();

            DialogOperationScript ov = new DialogOperationScript(this);
            ov.CloseSelf();
            ov.Execute();
        }

        /// <summary>
        /// Clears both confirmation columns to NULL, so ExistsBJD's non-blank test fails on the
        /// next load and Confirm becomes available. Unlike btnQD_Click it leaves the dialog open.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder oSQL = new SqlCommandBuilder(oDatabase);

            oSQL.Add("update XLXSBJD  set XLXSBJD_ZDQRRGH=NULL ,XLXSBJD_ZDQRSJ=NULL WHERE  XLXSBJD_BJDID=:pBJDID");
            oSQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID").Trim();
            oDatabase.ExecSQL(oSQL);

            btnQD.Enabled = true;
            btnQX.Enabled = false;
            MenuAreaUpdate();
        }

        #endregion

        /// <summary>
        /// Requery button. It applies the three upper-bound ratio checks, which
        /// moduleGV_PageIndexChanging does not perform. It then clears entity.Param so GetSQL
        /// starts from an empty parameter set, and calls the paging handler with null arguments to
        /// rebuild and rerun the query.
        /// </summary>
        protected void btnCXCX_Click(object sender, EventArgs e)
        {
            //判断必输项是否有值
            if (this.txtCPCFBL.Value > 100d)
            {
                ShowMessage("产品重复比例不允许大于100");
                return;
            }
            else if (this.txtXHGGCFBL.Value > 100d)
            {
                ShowMessage("型号规格重复比例不允许大于100");
                return;
            }
            else if (this.txtGGSLCFBL.Value > 100d)
            {
                ShowMessage("规格+数量重复比例不允许大于100");
                return;
            }

            this.entity.Param.Clear();
            moduleGV_PageIndexChanging(null, null);

        }

        /// <summary>
        /// Opens a detail dialog for the selected result row, passing the row's id, its workflow
        /// ids, the chosen id and the XLBZID mapping list. The row comes from SelectedIndex, so the
        /// selection must already point at the clicked row. When YCJGXGLM is Y, ZDFXInfo.aspx
        /// opens; otherwise XLBJDInfo.aspx opens through module 100860000, and only while bBJD
        /// stays true.
        /// </summary>
        protected void grdContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            InitEntityByCondition();

            string sBZBJDID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["sBZBJDH"].ToString().Trim();
            string sQTBJDID = grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJD_BJDID"].ToString().Trim();

            string sWFID = "";
            string sWFINST = "";
 

            // bBJD turns false only when the current user's RYID equals the chosen row's
            // XLXSBJD_SQRID and its XLXSBJFL_JLRBJCP is Y.
            bool bBJD = true;

            //查看该报备单是否允许被修改
            TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder oSQL = new SqlCommandBuilder(oDatabase);

            oSQL.Clear();
            oSQL.Add(" select XLXSBJD_SQRID,XLXSBJFL_JLRBJCP ");
            oSQL.Add(" from XLXSBJD ");
            oSQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID = XLXSBJD_BJFLID ");
            oSQL.Add(" where XLXSBJD_BJDID = :pBJDID ");
            oSQL.ParamByName("pBJDID").Value = sBZBJDID;
            DataSet dset = oDatabase.OpenDataSet(oSQL);
            if (dset.Tables[0].Rows.Count > 0)
            {
                string sCHRYID = dset.Tables[0].Rows[0]["XLXSBJD_SQRID"].ToString().Trim();
                string sXLXSBJFLBCP = dset.Tables[0].Rows[0]["XLXSBJFL_JLRBJCP"].ToString().Trim();

                if (tSession.RYID.Equals(sCHRYID) && sXLXSBJFLBCP.Equals("Y"))
                    bBJD = false;
            }
            dset.Clear();

            // A second query on the listed row supplies XLXSBJD_WFID and XLXSBJD_WFINST; both stay
            // empty if the row is not found.
            oSQL.Clear();
            oSQL.Add(" select XLXSBJD_BJDID,XLXSBJD_WFID,XLXSBJD_WFINST ");
            oSQL.Add(" from XLXSBJD ");
            oSQL.Add(" where XLXSBJD_BJDID = :pBJDID ");
            oSQL.ParamByName("pBJDID").Value = sQTBJDID;
            dset = oDatabase.OpenDataSet(oSQL);
            if (dset.Tables[0].Rows.Count > 0)
            {
                sWFID = dset.Tables[0].Rows[0]["XLXSBJD_WFID"].ToString().Trim();
                sWFINST = dset.Tables[0].Rows[0]["XLXSBJD_WFINST"].ToString().Trim();
            }


            XLXSBJPZXX oXLXSBJPZXX = XLBJDUtils.GetXLXSBJPZXX(UMID);
            if (oXLXSBJPZXX.XLXSBJPZ_YCJGXGLM.Equals("Y"))
            {
                TPageParams tParam = new TPageParams();
                tParam.UrlPath = "ZDFXInfo.aspx";
                tParam.AddString("XLXSBJD_BJDID", sQTBJDID);
                tParam.AddString("WFID", sWFID);
                tParam.AddString("WFINST", sWFINST);
                tParam.AddString("BZBJDID", sBZBJDID);
                //把参数传到详细界面
                tParam.AddString("CPCFXLBZ", txtCPCFXLBZ.Value.Trim());
                // XSCPML comes from the configuration loaded for module id 100860000, not from
                // this page's own UMID.
                XLXSBJPZXX oXLXSBJPZXXYC = XLBJDUtils.GetXLXSBJPZXX(100860000);
                tParam.AddString("XSCPML", oXLXSBJPZXXYC.XLXSBJPZ_XSCPML);

                tParam.CallAction = TPageCallAction.DialogOpen;
                OpenDialog(tParam);
            }
            else
            {
            if (bBJD)
            {
                TPageParams tParam = new TPageParams();
                tParam.UrlPath = "XLBJDInfo.aspx";
                tParam.AddString("XLXSBJD_BJDID", sQTBJDID);
                tParam.AddString("WFID", sWFID);
                tParam.AddString("WFINST", sWFINST);
                tParam.AddString("BZBJDID", sBZBJDID);
                //把参数传到详细界面
                tParam.AddString("CPCFXLBZ", txtCPCFXLBZ.Value.Trim());
                tParam.CallAction = TPageCallAction.DialogOpen;
                OpenModuleDialog(100860000, tParam);
            }
        }
    }
    }
}
