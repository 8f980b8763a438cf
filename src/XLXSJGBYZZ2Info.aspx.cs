/*
 * Edits the XLXSJGBYZZ2 rows of one JGBID, which comes from the page parameters and is keyed by
 * CPYT plus optional DYDJFL and DTCLID, and shows them in grdSHD through the shared entity query
 * object. Page_Load registers the grid, fills and possibly locks the key combos, builds the
 * visible TZYZ_JZ columns from TJYZList, and queries on first load. Changing any combo or the
 * checkbox re-runs Master_OnQuery and rebinds. Saving runs DataLogicValid, which may need a
 * confirm round trip, and then Master_OnOK, which replaces the matching rows in one transaction. A
 * blank DYDJFL or DTCLID is stored and matched as a single space.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    public partial class TZYZJJ2Info : OperationBase
    {
        /// <summary>
        /// Narrows base.Master to MasterOperation so Page_Load can reach PnlQuery and PnlBill; the
        /// cast throws if the page runs under a master of another type.
        /// </summary>
        public MasterOperation Master
        {
            get { return (MasterOperation)base.Master; }
        }

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These page settings are assigned on every request, postbacks included, not only on
            // the first load.
            UMID = 100860025;
            UMName = "按产品用途电压等级分类导体材料调材料损耗";

            CurMaster = Master;
            Tabs = Tab;
            PageHeight = 600;
            PageWidth = 750;

            // Runs on every request and passes the same entity field that Master_OnQuery fills, so
            // the grid's query always uses the filters set last.
            AddListSetMap(new ListSet(pagSHD.ID, null, grdSHD, entity, UPSHD));

            if (!IsPostBack)
            {
                this.Master.PnlQuery.GroupingText = "查询条件";
                this.Master.PnlBill.GroupingText = "单据信息";

                InitControls();

                // A non-empty CPYT parameter means an existing record is open: its key is
                // selected, copied into the hidden txtOLD_ field and locked, and only then is
                // delete offered.
                if (!PageParam.GetRTrimString("XLXSJGBYZZ2_CPYT").Equals(""))
                {
                    this.cbxCPYT.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ2_CPYT");
                    this.txtOLD_CPYT.Value = PageParam.GetRTrimString("XLXSJGBYZZ2_CPYT");
                    this.cbxCPYT.Enabled = false;

                    this.btnDel.Visible = true;
                }
                else
                    this.btnDel.Visible = false;

                // Unlike CPYT, these use ContainsKey, so a parameter that is present but blank
                // still locks the combo on an empty selection.
                if (PageParam.ContainsKey("XLXSJGBYZZ2_DYDJFL"))
                {
                    this.cbxDYDJFL.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ2_DYDJFL");
                    this.txtOLD_DYDJFL.Value = PageParam.GetRTrimString("XLXSJGBYZZ2_DYDJFL");
                    this.cbxDYDJFL.Enabled = false;
                }
                if (PageParam.ContainsKey("XLXSJGBYZZ2_DTCLID"))
                {
                    this.cbxDTCLID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ2_DTCLID");
                    this.txtOLD_DTCLID.Value = PageParam.GetRTrimString("XLXSJGBYZZ2_DTCLID");
                    this.cbxDTCLID.Enabled = false;
                }
            }

            // Runs on every request, so column visibility and headers are rebuilt from TJYZList
            // after each postback.
            InitGrdColumn();

            //列表行数
            CustomPageSize = 1000;
            // The page size is assigned before InitPage is called.
            InitPage();

            if (!IsPostBack)
            {
                // First load only: queries with the key values just put into the combos; later
                // postbacks rebind through the change handlers instead.
                Master_OnQuery();
                GridDataBind();
            }
        }

        #region 加载后台参数
        /// <summary>
        /// Query object shared by AddListSetMap and Master_OnQuery; its filter fields are
        /// overwritten on each query.
        /// </summary>
        private TZYZJJ2 entity = new TZYZJJ2();
        #endregion

        /// <summary>
        /// 主Form查询处理
        /// </summary>
        protected override void Master_OnQuery()
        {
            // JGBID is read from the page parameter, not from a control, so every query, check and
            // write stays on the JGBID the page was opened with.
            entity.sJGBID = PageParam.GetRTrimString("XLXSJGBYZZ2_JGBID");
            entity.sCPYT = cbxCPYT.SelectedValue.Trim();
            entity.sDYDJFL = cbxDYDJFL.SelectedValue.Trim();
            entity.sDTCLID = cbxDTCLID.SelectedValue.Trim();
            entity.FromJGCZB = chkFromJGCZB.Checked;
            base.Master_OnQuery();
        }

        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        /// <summary>
        /// 点确认前处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_OnBeforeOK(object sender, EventArgs e)
        {
            return base.Master_OnBeforeOK(sender, e);
        }

        /// <summary>
        /// Checks run in order: CPYT is required, at least one new grid row must exist, and the
        /// consistency checks and confirms apply only to a new record (empty CPYT parameter); base
        /// validation runs last.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (cbxCPYT.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("产品用途--不允许为空！");
                return false;
            }

            if (grdSHD.NewRows.Count == 0)
            {
                ShowMessage("没有可设置的报价材料！");
                return false;
            }

            // Each probe query compares with ' ' because a blank DYDJFL or DTCLID is saved as a
            // single space, so ' ' finds rows saved without that key.
            string sFilterWhereJGB = PageParam.GetRTrimString("XLXSJGBYZZ2_JGBID");
            string sFilterWhereCPYT = cbxCPYT.SelectedValue.Trim();
            string sFilterWhereDYDJFL = cbxDYDJFL.SelectedValue.Trim();
            string sFilterWhereDTCLID = cbxDTCLID.SelectedValue.Trim();
            string sFilterAllEmpty = "";
            string sFilterNotDYDJFL = "";
            string sFilterNotDTCLID = "";
            string ls_提示 = "";

            if (PageParam.GetRTrimString("XLXSJGBYZZ2_CPYT").Equals(""))
            {
                sFilterAllEmpty = string.Format("select top 1 XLXSJGBYZZ2_JGBID from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID='{0}' and XLXSJGBYZZ2_CPYT='{1}' and (XLXSJGBYZZ2_DYDJFL = ' ' or XLXSJGBYZZ2_DTCLID = ' ') "
                , QuoteSql(sFilterWhereJGB), QuoteSql(sFilterWhereCPYT));

                sFilterNotDYDJFL = string.Format("select top 1 XLXSJGBYZZ2_JGBID from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID='{0}' and XLXSJGBYZZ2_CPYT='{1}' and XLXSJGBYZZ2_DYDJFL = ' ' "
                , QuoteSql(sFilterWhereJGB), QuoteSql(sFilterWhereCPYT));

                sFilterNotDTCLID = string.Format("select top 1 XLXSJGBYZZ2_JGBID from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID='{0}' and XLXSJGBYZZ2_CPYT='{1}' and XLXSJGBYZZ2_DTCLID = ' ' "
                , QuoteSql(sFilterWhereJGB), QuoteSql(sFilterWhereCPYT));
                
                // Four cases by which keys are blank. Example: DYDJFL empty and DTCLID "A" takes
                // the second branch; if any row for this JGBID and CPYT has DTCLID ' ', saving is
                // refused, otherwise the user is asked to confirm.
                if (sFilterWhereDYDJFL.Equals("") && sFilterWhereDTCLID.Equals(""))
                {
                    ls_提示 = "电压等级分类为空，导体材料为空，将替换当前产品用途下所有已经设置的记录，是否继续？";
                    Confirm.Register("IsQD", ls_提示);
                    Confirm.ShowBtnText = TConfirm.cBtnText.bt_YesNo;

                    // Confirm round trip: with no answer yet, Ask shows the prompt and false
                    // cancels this save; on the later postback, N clears the answer and cancels,
                    // while Y clears it and continues to base validation, so the next save asks
                    // again.
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }
                }
                else if (sFilterWhereDYDJFL.Equals("") && !sFilterWhereDTCLID.Equals(""))
                {
                    // Refuses when rows for this CPYT exist without a DTCLID, so one CPYT cannot
                    // hold both a blank-DTCLID set and a per-DTCLID set.
                    if (CMISproDataBase.ExistsRecord("DBERP", sFilterNotDTCLID))
                    {
                        ShowMessage("当前产品用途下，已存在不按导体材料设置的记录，如再按导体材料细分将出现两种标准！");
                        return false;
                    }

                    ls_提示 = "电压等级分类为空，导体材料不为空，将替换当前产品用途，当前导体材料下所有已经设置的记录，是否继续？";
                    Confirm.Register("IsQD", ls_提示);
                    Confirm.ShowBtnText = TConfirm.cBtnText.bt_YesNo;

                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }


                }
                else if (!sFilterWhereDYDJFL.Equals("") && sFilterWhereDTCLID.Equals(""))
                {
                    // Same rule as above, applied to DYDJFL.
                    if (CMISproDataBase.ExistsRecord("DBERP", sFilterNotDYDJFL))
                    {
                        ShowMessage("当前产品用途下，已存在不按电压等级分类设置的记录，如再按电压等级分类细分将出现两种标准！");
                        return false;
                    }

                    ls_提示 = "电压等级分类不为空，导体材料为空，将替换当前产品用途，当前电压等级分类下所有已经设置的记录，是否继续？";
                    Confirm.Register("IsQD", ls_提示);
                    Confirm.ShowBtnText = TConfirm.cBtnText.bt_YesNo;

                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return false;
                    }
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }

                }
                else
                {
                    // With both keys chosen, only rows with exactly this key are replaced, so no
                    // confirm is asked; it refuses if any row under this CPYT lacks either key.
                    if (CMISproDataBase.ExistsRecord("DBERP", sFilterAllEmpty))
                    {
                        ShowMessage("当前产品用途下，已存在不按电压等级分类或者不按导体材料设置的记录，如再按电压等级分类或者导体材料细分将出现两种标准！");
                        return false;
                    }

                }
            }

            return base.DataLogicValid();
        }



        /// <summary>
        /// 主FORM OK事件
        /// </summary>
        /// <returns></returns>
        protected override bool Master_OnOK()
        {
            //实始化
            BraraRia.N_MISPRO.Data.TDatabase dberp = null;
            // The delete and all inserts share one transaction, and the window closes only after
            // the commit; on an exception the message is shown, the work is rolled back and false
            // is returned.
            try
            {
                dberp = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                dberp.BeginTrans();
                InsertXLXSJGBYZZ2(dberp);
                dberp.CommitTrans();
                ShowMessage("设置成功！");
                CloseWindow();
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
                dberp.RollbackTrans();
                return false;
            }
            return true;


        }


        /// <summary>
        /// Grid行数据绑定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

            }
            base.Grid_RowDataBound(sender, e);
        }

        protected void chkFromJGCZB_CheckedChanged(object sender, EventArgs e)
        {
            // Each change handler re-queries with the current control values, rebinds the grid and
            // refreshes the form area in that order, so the grid follows the selection.
            Master_OnQuery();
            GridDataBind();
            FormAreaUpdate();
        }

        protected void cbxCPYT_SelectedIndexChanged(object sender, EventArgs e)
        {
            Master_OnQuery();
            GridDataBind();
            FormAreaUpdate();
        }

        protected void cbxDYDJFL_SelectedIndexChanged(object sender, EventArgs e)
        {
            Master_OnQuery();
            GridDataBind();
            FormAreaUpdate();
        }

        protected void cbxDTCLID_SelectedIndexChanged(object sender, EventArgs e)
        {
            Master_OnQuery();
            GridDataBind();
            FormAreaUpdate();
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Uses the same confirm round trip as DataLogicValid: the first click only asks, and
            // an N answer clears and does nothing.
            string ls_提示;
            ls_提示 = "将删除当前记录，是否继续？";

            Confirm.Register("IsQD", ls_提示);

            Confirm.ShowBtnText = TConfirm.cBtnText.bt_YesNo;

            //提示再删除
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                // Any non-empty answer other than N reaches the delete; a Y answer also clears the
                // stored answer.
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                BraraRia.N_MISPRO.Data.TDatabase dberp = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder tSQLDel = new SqlCommandBuilder(dberp);
                // Deletes only rows with exactly the shown key; blank combos become ' ' to match
                // how rows are saved. This runs without a transaction or try block.
                tSQLDel.Add("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT and XLXSJGBYZZ2_DYDJFL=:pDYDJFL and XLXSJGBYZZ2_DTCLID = :pDTCLID");
                tSQLDel.ParamByName("pJGBID").Value = PageParam.GetRTrimString("XLXSJGBYZZ2_JGBID");
                tSQLDel.ParamByName("pCPYT").Value = cbxCPYT.SelectedValue.Trim();
                tSQLDel.ParamByName("pDYDJFL").Value = ( cbxDYDJFL.SelectedValue.Trim().Equals("") ? " " : cbxDYDJFL.SelectedValue.Trim() );
                tSQLDel.ParamByName("pDTCLID").Value = (cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : cbxDTCLID.SelectedValue.Trim());
                dberp.ExecSQL(tSQLDel);
                ShowMessage("删除成功！");
                CloseWindow();
            }

        }

        private void InitControls()
        {
            // Fills the three key combos from DBERP; the DTCLID list holds only rows whose
            // XLDTCLB_WLID is a single space.
            TComboBox.SetComboBox("DBERP", cbxCPYT, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_CPYT", false); 

            TComboBox.SetComboBox("DBERP", cbxDYDJFL, "select distinct XLDYDJB_DYDJFL,XLDYDJB_DYDJFL from XLDYDJB  where 1=1  group by XLDYDJB_DYDJFL ", true); 

            TComboBox.SetComboBox("DBERP", cbxDTCLID, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", true); 

        }

        /// <summary>
        /// 根据Parameter 设置表头标题与可视性
        /// </summary>
        private void InitGrdColumn()
        {
            #region 隐藏 调材料的列

            // Hides TZYZ_JZ01 to TZYZ_JZ20 ("D2" gives two digits) so that only columns named in
            // TJYZList become visible below.
            for (int i = 1; i <= 20; i++)
            {
                string fieldName = "TZYZ_JZ" + i.ToString("D2");

                var tempColumn = grdSHD.FindColumnByFieldName(fieldName);

                if (tempColumn != null)
                {
                    tempColumn.Visible = false;
                }
            }

            #endregion

            #region 根据传参设置调材料的列显示

            // TJYZList holds comma-separated items such as "JZ03|Cu(元)", which makes TZYZ_JZ03
            // visible with header "Cu(元)" and 5 decimals. Items that do not start with JZ, two
            // digits and '|' are skipped, and an empty parameter yields one empty item that fails
            // the length test.
            string[] enabledList = PageParam.GetRTrimString("TJYZList").Split(',');
            for (int i = 0; i < enabledList.Length; i++)
            {
                string tempItem = enabledList[i];

                //JZ&&&|
                if (tempItem.Length >= 5 && tempItem.StartsWith("JZ") && char.IsDigit(tempItem[2]) && char.IsDigit(tempItem[3]) && tempItem[4] == '|')
                {
                    string itemCode = tempItem.Substring(2, 2);
                    string fieldName = "TZYZ_JZ" + itemCode;

                    var tempColumn = grdSHD.FindColumnByFieldName(fieldName);
                    if (tempColumn != null)
                    {
                        tempColumn.Visible = true;
                        tempColumn.HeaderText = tempItem.Substring(5);
                        // Tested on the whole item, which is also the header text after '|'.
                        if (tempItem.EndsWith("(元)")) tempColumn.NumberDecimalPlace = 5; //调价值的特殊规则       
                    }
                }
            }

            #endregion 
        }

        /// <summary>
        /// Blank DYDJFL or DTCLID becomes ' ', which the Trim tests below still see as blank. The
        /// delete scope follows the chosen keys: both blank removes every row of this JGBID and
        /// CPYT. Example: DYDJFL blank and DTCLID "A" removes the CPYT rows with DTCLID "A" for
        /// every DYDJFL.
        /// </summary>
        private void InsertXLXSJGBYZZ2(BraraRia.N_MISPRO.Data.TDatabase dberp)
        {
            string sFilterWhereJGB = PageParam.GetRTrimString("XLXSJGBYZZ2_JGBID");
            string sFilterWhereCPYT = cbxCPYT.SelectedValue.Trim();
            string sFilterWhereDYDJFL = cbxDYDJFL.SelectedValue.Trim().Equals("") ? " " : cbxDYDJFL.SelectedValue.Trim();
            string sFilterWhereDTCLID = cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : cbxDTCLID.SelectedValue.Trim();
            SqlCommandBuilder tsql = new SqlCommandBuilder(dberp);

            #region 先行清空已有的
            if (sFilterWhereDYDJFL.Trim().Equals("") && sFilterWhereDTCLID.Trim().Equals(""))
            {
                tsql.Add("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT  ");
                tsql.ParamByName("pJGBID").Value = sFilterWhereJGB;
                tsql.ParamByName("pCPYT").Value = sFilterWhereCPYT;
                dberp.ExecSQL(tsql);
            }
            else if (sFilterWhereDYDJFL.Trim().Equals(""))
            {
                tsql.Add("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT and XLXSJGBYZZ2_DTCLID = :pDTCLID  ");
                tsql.ParamByName("pJGBID").Value = sFilterWhereJGB;
                tsql.ParamByName("pCPYT").Value = sFilterWhereCPYT;
                tsql.ParamByName("pDTCLID").Value = sFilterWhereDTCLID;
                dberp.ExecSQL(tsql);
            }
            else if (sFilterWhereDTCLID.Trim().Equals(""))
            {
                tsql.Add("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT and XLXSJGBYZZ2_DYDJFL = :pDYDJFL  ");
                tsql.ParamByName("pJGBID").Value = sFilterWhereJGB;
                tsql.ParamByName("pCPYT").Value = sFilterWhereCPYT;
                tsql.ParamByName("pDYDJFL").Value = sFilterWhereDYDJFL;
                dberp.ExecSQL(tsql);
            }
            else
            {
                tsql.Add("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:pJGBID and XLXSJGBYZZ2_CPYT=:pCPYT and XLXSJGBYZZ2_DYDJFL=:pDYDJFL and XLXSJGBYZZ2_DTCLID = :pDTCLID ");
                tsql.ParamByName("pJGBID").Value = sFilterWhereJGB;
                tsql.ParamByName("pCPYT").Value = sFilterWhereCPYT;
                tsql.ParamByName("pDYDJFL").Value = sFilterWhereDYDJFL;
                tsql.ParamByName("pDTCLID").Value = sFilterWhereDTCLID;
                dberp.ExecSQL(tsql);
            }
            

            #endregion

            // For each new grid row one INSERT ... SELECT statement is built, with one SELECT per
            // non-zero TZYZ_ cell joined by UNION ALL. enableUnionAll marks that a first SELECT
            // exists, so a row with only zero values runs nothing. Clear is needed because the
            // builder still holds the delete.
            foreach (GridViewRow dr in grdSHD.NewRows)
            {
                tsql.Clear();
                tsql.Add("insert into XLXSJGBYZZ2(XLXSJGBYZZ2_JGBID,XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_BJCLID,XLXSJGBYZZ2_DTCLID,XLXSJGBYZZ2_YZID,XLXSJGBYZZ2_YZZ,XLXSJGBYZZ2_WHR,XLXSJGBYZZ2_WHRID,XLXSJGBYZZ2_WHSJ)");

                bool enableUnionAll = false;

                for (int i = 0; i < grdSHD.Columns.Count; i++)
                {
                    if (grdSHD.Columns[i].DataField.Contains("TZYZ_"))
                    {
                        // Substring(5) drops "TZYZ_", so TZYZ_JZ03 is saved with YZID "JZ03"; the
                        // loop covers all TZYZ_ columns, hidden ones included.
                        string item = grdSHD.Columns[i].DataField.Substring(5);

                        double yzz = CMISproConvert.StrToFloat(grdSHD.GetValueByFieldName("TZYZ_" + item, dr), 0);

                        if (yzz != 0) // 值为0时不写入（这样的逻辑，可以使得界面上清空后也能正常计算出来）
                        {
                            string yzid = item;

                            if (enableUnionAll) { tsql.Add(" union all "); } else { enableUnionAll = true; }

                            // Text values pass through QuoteSql inside quotes, YZZ is written
                            // unquoted as the parsed number, and WHSJ is DateTime.Now formatted as
                            // text with the current culture.
                            tsql.Add(string.Format("select '{0}' as JGBID,'{1}' as CPYT,'{2}' as DYDJFL,'{3}' as BJCLID,'{4}' as DTCLID, '{5}' as YZID,{6} as YZZ,'{7}' as WHR,'{8}' as WHRID,'{9}' as WHSJ "
                                    , QuoteSql(sFilterWhereJGB)
                                    , QuoteSql(cbxCPYT.SelectedValue.Trim())
                                    , QuoteSql(cbxDYDJFL.SelectedValue.Trim().Equals("") ? " " : cbxDYDJFL.SelectedValue.Trim())
                                    , QuoteSql(grdSHD.GetValueByFieldName("XLXSBJCL_BJCLID", dr))
                                    , QuoteSql(cbxDTCLID.SelectedValue.Trim().Equals("") ? " " : cbxDTCLID.SelectedValue.Trim())
                                    , QuoteSql(yzid)
                                    , CMISproConvert.StrToFloat(grdSHD.GetValueByFieldName("TZYZ_" + item, dr), 0)
                                    , QuoteSql(CurSession.UserName)
                                    , QuoteSql(CurSession.UserId)
                                    , System.DateTime.Now));
                        }
                    }
                }
                if (enableUnionAll)
                {
                    dberp.ExecSQL(tsql);
                }
            }


        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, and doubling each apostrophe keeps the
        /// value inside a '...' literal, for example a'b becomes a''b.
        /// </summary>
        private static string QuoteSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

    }
}
