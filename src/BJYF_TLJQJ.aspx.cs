/*
 * Maintains freight ratios per region, one per price interval, stored in XLXSBJDQYFB. Province,
 * city and county combo boxes cascade through XZQH rows, where XZQH_FID points to the parent row
 * and provinces have FID '86'. The grid lists every interval whose YFJSGS is '6', with the
 * region's stored ratio or 0. On save, DataLogicValid resolves the most specific selected area
 * into txtXZQHID and checks it. Master_OnOK then deletes the region's rows and reinserts them from
 * the grid inside one transaction. The hidden fields carry the region across postbacks, and the
 * page closes itself after a save or delete.
 */
using System;
using BraraRia.N_MISPRO;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.Entities
{
    public class BJYF_TLJQJInfo : OperationBase
    {
        protected Table CustomButton;
        protected gtToolButton btnDel;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxKHSZDPRO;
        protected gtComboBox cbxKHSZDCITY;
        protected gtComboBox cbxKHSZDCOUNTY;
        protected gtPageControl Tab;
        protected gtPagePanel pagSHD;
        protected System.Web.UI.UpdatePanel UPSHD;
        protected gtAjaxGridView grdSHD;
        /// <summary>
        /// Region ID being edited. It is seeded from the page parameter, overwritten by
        /// DataLogicValid, and read by the query, save and delete paths.
        /// </summary>
        protected HiddenField txtXZQHID;
        /// <summary>
        /// Region ID the page was opened with; it stays empty for a new entry and lets
        /// DataLogicValid skip the duplicate check when the region is unchanged.
        /// </summary>
        protected HiddenField txtOLD_XZQHID;

        public MasterOperation Master
        {
            get { return (MasterOperation) this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860173;
            this.UMName = "按运距铜铝价区间维护运费比例";
            this.CurMaster = this.Master;
            this.Tabs = this.Tab;
            this.PageHeight = 500;
            this.PageWidth = 700;
            // The field initializer at the end of the class has already created entity, so the
            // grid tab is bound to a non-null query entity here.
            this.AddListSetMap(new ListSet(pagSHD.ID, null, grdSHD, entity, UPSHD));
            if (!IsPostBack)
            {
                Master.PnlQuery.GroupingText = "查询条件";
                Master.PnlBill.GroupingText = "单据信息";
                Master.PnlQuery.Visible = false;
                Master.BtnQueryVisible = false;
                InitControls();

                // A region parameter means edit mode: both hidden fields take it, the combos are
                // preloaded and delete is offered. Without one, delete is hidden.
                if (!PageParam.GetRTrimString("XLXSBJDQYFB_XZQHID").Equals(""))
                {
                    txtXZQHID.Value = PageParam.GetRTrimString("XLXSBJDQYFB_XZQHID");
                    txtOLD_XZQHID.Value = PageParam.GetRTrimString("XLXSBJDQYFB_XZQHID");
                    LoadXZQH(txtXZQHID.Value);
                    btnDel.Visible = true;
                }
                else
                {
                    btnDel.Visible = false;
                }
            }
            InitPage();
            if (!IsPostBack)
            {
                // On the first request the grid is queried after InitPage, using the region
                // already placed in txtXZQHID.
                Master_OnQuery();
                GridDataBind();
            }
        }

        protected override void Master_OnQuery()
        {
            // Copies the hidden region into the query entity before the base query runs, so the
            // grid filters by that region.
            entity.sXZQHID = txtXZQHID.Value.Trim();
            base.Master_OnQuery();
        }

        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        protected override Boolean DataLogicValid()
        {
            // At least one level must be chosen.
            if(cbxKHSZDPRO.SelectedValue.Trim().Equals("") && cbxKHSZDCITY.SelectedValue.Trim().Equals("") && cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("地区--不允许为空！");
                return false;
            }

            // The most specific non-empty level wins. With a province and city chosen and no
            // county, the city ID is saved.
            if (!cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
                txtXZQHID.Value = cbxKHSZDCOUNTY.SelectedValue.Trim();
            else if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
                txtXZQHID.Value = cbxKHSZDCITY.SelectedValue.Trim();
            else if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
                txtXZQHID.Value = cbxKHSZDPRO.SelectedValue.Trim();
            else
                txtXZQHID.Value = "";
            // In new mode the old value is empty, so the check always runs. In edit mode it runs
            // only when the region changed. It rejects a region that already has rows with a
            // non-blank interval code; doubling single quotes keeps the ID a single SQL literal.
            if (!txtOLD_XZQHID.Value.Trim().Equals(txtXZQHID.Value.Trim()))
            {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID='{0}' and XLXSBJDQYFB_YFJZQH<>' ' ", txtXZQHID.Value.Replace("'", "''"))))
                {
                    ShowMessage("所选地区已设置运费！");
                    return false;
                }
            }

            return base.DataLogicValid();
        }

        /// <summary>
        /// Delete and reinsert share one transaction, so a failed insert rolls back the delete as
        /// well. Success shows a message and closes this dialog.
        /// </summary>
        protected override Boolean Master_OnOK()
        {
            TDatabase dberp = null;
            try
            {
                String sXZQHID = txtXZQHID.Value.Trim();

                dberp = TContextDatabases.GetDatabase("DBERP");
                dberp.BeginTrans();
                InsertXLXSBJDQYFB(dberp);
                dberp.CommitTrans();

                ShowMessage("设置成功！");

                DialogOperationScript dialog = new DialogOperationScript(this);
                dialog.CloseSelf();
                dialog.Execute();
            }
            catch (Exception ee)
            {
                ShowMessage(ee.Message);
                dberp.RollbackTrans();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deleting takes two postbacks. With no stored answer, the first click asks the question.
        /// The reply comes back as "N", which clears and does nothing, or "Y", which clears and
        /// goes on to delete.
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            this.Confirm.Register("IsQD", "将删除当前记录，是否继续？");
            this.Confirm.ShowBtnText = TConfirm.cBtnText.ytybtYN;
            if (this.Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                this.Confirm.Ask("IsQD");
            }
            else if (this.Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                this.Confirm.Clear();
            }
            else
            {
                if (this.Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    this.Confirm.Clear();
                }

                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                dberp.BeginTrans();

                SqlCommandBuilder sql = new SqlCommandBuilder(dberp);
                // Uses the same non-blank interval filter as the save path, so rows whose interval
                // code is blank are left in place.
                sql.Add("delete from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:pXZQHID and XLXSBJDQYFB_YFJZQH<>' '");
                sql.ParamByName("pXZQHID").Value = txtXZQHID.Value.Trim();

                dberp.ExecSQL(sql);
                dberp.CommitTrans();

                ShowMessage("删除成功！");
                CloseWindow();
            }
        }

        protected void cbxKHSZDPRO_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts only on postbacks.
            if (!IsPostBack) return;

            // City and county must both be reset because their items belong to the previous
            // province.
            cbxKHSZDCITY.ClearItems();
            cbxKHSZDCITY.SelectedValue = "";

            cbxKHSZDCOUNTY.ClearItems();
            cbxKHSZDCOUNTY.SelectedValue = "";

            if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder sql = new SqlCommandBuilder(dberp);
                sql.Clear();
                sql.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                sql.Add(" order by XZQH_XZQHID ");
                sql.ParamByName("pFID").Value = cbxKHSZDPRO.SelectedValue.Trim();
                System.Data.DataSet ds = dberp.OpenDataSet(sql);

                // A blank first item lets the user leave the city unset. Rows with a blank city
                // name are skipped.
                cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                    {
                        if (!ds.Tables[0].Rows[j]["XZQH_CITY"].ToString().Trim().Equals(""))
                        {
                            cbxKHSZDCITY.Items.Add(new
                                ListItem(ds.Tables[0].Rows[j]["XZQH_CITY"].ToString().Trim(),
                                         ds.Tables[0].Rows[j]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }

                    // Two items means the blank plus exactly one city, so that city is selected
                    // automatically.
                    if (cbxKHSZDCITY.Items.Count == 2)
                    {
                        cbxKHSZDCITY.SelectedIndex = 1;
                    }
                }
            }

            // Reloads the grid for whichever level is now most specific.
            RefreshGrid();
        }

        protected void cbxKHSZDCITY_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsPostBack) return;

            // Only the county list depends on the city, so the province is left untouched.
            cbxKHSZDCOUNTY.ClearItems();
            cbxKHSZDCOUNTY.SelectedValue = "";

            if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder sql = new SqlCommandBuilder(dberp);
                sql.Clear();
                sql.Add(" select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_FID = :pFID ");
                sql.Add(" order by XZQH_XZQHID ");
                sql.ParamByName("pFID").Value = cbxKHSZDCITY.SelectedValue.Trim();
                System.Data.DataSet ds = dberp.OpenDataSet(sql);

                cbxKHSZDCOUNTY.Items.Add(new ListItem("", ""));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                    {
                        if (!ds.Tables[0].Rows[j]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                        {
                            cbxKHSZDCOUNTY.Items.Add(new
                                ListItem(ds.Tables[0].Rows[j]["XZQH_COUNTY"].ToString().Trim(),
                                         ds.Tables[0].Rows[j]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }

                    // As with cities, a single real county is selected automatically.
                    if (cbxKHSZDCOUNTY.Items.Count == 2)
                    {
                        cbxKHSZDCOUNTY.SelectedIndex = 1;
                    }
                }
            }

            RefreshGrid();
        }

        protected void cbxKHSZDCOUNTY_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        /// <summary>
        /// 初始化自控制
        /// </summary>
        private void InitControls()
        {
            // Provinces are the XZQH rows whose parent is '86'.
            TComboBox.SetComboBox("DBERP", cbxKHSZDPRO, "select XZQH_XZQHID,XZQH_PROVINCE from XZQH where XZQH_FID = '86' ORDER BY XZQH_XZQHID ", false);
        }
        /// <summary>
        /// 加载省、市、区县
        /// </summary>
        /// <param name="sXZQHID"></param>
        private void LoadXZQH(String sXZQHID)
        {
            // Rebuilds the combo state from a stored region ID by finding its level from its
            // parent, then fills the city and county lists for the resulting selection.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(dberp);
            sql.Clear();
            sql.Add("select XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY,XZQH_COUNTY from XZQH where XZQH_XZQHID = :pXZQHID ");
            sql.ParamByName("pXZQHID").Value = sXZQHID;
            System.Data.DataSet ds = dberp.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A parent of '86' marks a province, so city and county stay unset.
                if (ds.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().Equals("86"))
                {
                    cbxKHSZDPRO.SelectedValue = ds.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                    cbxKHSZDCITY.SelectedValue = "";
                    cbxKHSZDCOUNTY.SelectedValue = "";
                }
                else if (ds.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().EndsWith("0000"))
                {
                    cbxKHSZDPRO.SelectedValue = ds.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                    cbxKHSZDCITY.SelectedValue = ds.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                }
                else
                {
                    // Otherwise the row is a county: its parent is the city, and a second lookup
                    // finds the city's parent as the province.
                    cbxKHSZDCITY.SelectedValue = ds.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                    cbxKHSZDCOUNTY.SelectedValue = ds.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                    SqlCommandBuilder sql2 = new SqlCommandBuilder(dberp);
                    sql2.Clear();
                    sql2.Add("select XZQH_XZQHID,XZQH_FID from XZQH where XZQH_XZQHID = :pXZQHID ");
                    sql2.ParamByName("pXZQHID").Value = cbxKHSZDCITY.SelectedValue.Trim();
                    System.Data.DataSet ds2 = dberp.OpenDataSet(sql2);
                    if (ds2.Tables[0].Rows.Count > 0)
                    {
                        cbxKHSZDPRO.SelectedValue = ds2.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                    }
                }

                // The city list is loaded for the resolved province even when the region itself is
                // a province.
                sql.Clear();
                sql.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                sql.Add(" order by XZQH_XZQHID ");
                sql.ParamByName("pFID").Value = cbxKHSZDPRO.SelectedValue.Trim();
                System.Data.DataSet ds3 = dberp.OpenDataSet(sql);
                cbxKHSZDCITY.Items.Add(new ListItem("", ""));
                if (ds3.Tables[0].Rows.Count > 0)
                {
                    for (int j = 0; j < ds3.Tables[0].Rows.Count; j++)
                    {
                        if (!ds3.Tables[0].Rows[j]["XZQH_CITY"].ToString().Trim().Equals(""))
                        {
                            cbxKHSZDCITY.Items.Add(new
                                ListItem(ds3.Tables[0].Rows[j]["XZQH_CITY"].ToString().Trim(),
                                         ds3.Tables[0].Rows[j]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }
                }

                // The county list is loaded for the resolved city; in the province case the city
                // is empty, so the lookup runs with an empty parent ID.
                sql.Clear();
                sql.Add(" select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_FID = :pFID ");
                sql.Add(" order by XZQH_XZQHID ");
                sql.ParamByName("pFID").Value = cbxKHSZDCITY.SelectedValue.Trim();
                System.Data.DataSet ds5 = dberp.OpenDataSet(sql);
                cbxKHSZDCOUNTY.Items.Add(new ListItem("", ""));
                if (ds5.Tables[0].Rows.Count > 0)
                {
                    for (int j = 0; j < ds5.Tables[0].Rows.Count; j++)
                    {
                        if (!ds5.Tables[0].Rows[j]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                        {
                            cbxKHSZDCOUNTY.Items.Add(new
                                ListItem(ds5.Tables[0].Rows[j]["XZQH_COUNTY"].ToString().Trim(),
                                         ds5.Tables[0].Rows[j]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 重写当前地区的运费比例
        /// </summary>
        /// <param name="dberp"></param>
        private void InsertXLXSBJDQYFB(TDatabase dberp)
        {
            // Runs inside Master_OnOK's transaction. It replaces the region's whole set of ratios
            // rather than updating rows one by one.
            String sXZQHID = txtXZQHID.Value.Trim();

            //清除吧
            SqlCommandBuilder sql = new SqlCommandBuilder(dberp);
            sql.Add("delete from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:pXZQHID and XLXSBJDQYFB_YFJZQH<>' '");
            sql.ParamByName("pXZQHID").Value = sXZQHID;
            dberp.ExecSQL(sql);

            double fYSFL = 0;
            string sYFJZQH = "";
            foreach (GridViewRow gvr in grdSHD.NewRows)
            {
                //运费比例
                fYSFL = CMISproConvert.StrToFloat(grdSHD.GetValueByFieldName("YSFL", gvr), 0);
                //运费价格期间
                sYFJZQH = grdSHD.GetValueByFieldName("XLXSBJYFJZQJ_YFJZQH", gvr).Trim();
                // Grid rows without an interval code are not stored.
                if (string.IsNullOrEmpty(sYFJZQH))
                {
                    continue;
                }

                sql.Clear();
                sql.Add("insert into XLXSBJDQYFB(XLXSBJDQYFB_XZQHID,XLXSBJDQYFB_YFJZQH,XLXSBJDQYFB_YSFL,XLXSBJDQYFB_WHR,XLXSBJDQYFB_WHRID,XLXSBJDQYFB_WHSJ,XLXSBJDQYFB_GCID)");
                // Inserts a single row through a SELECT of literals, with GCID stored as a single
                // space. Quotes in the region and interval codes are doubled to keep each one a
                // single literal.
                sql.Add(string.Format("select '{0}' as XZQHID,'{1}' as YFJZQH,'{2}' AS YSFL, '{3}' as WHR,'{4}' as WHRID,'{5}' as WHSJ,' ' ", sXZQHID.Replace("'", "''"), sYFJZQH.Replace("'", "''"), fYSFL, CurSession.UserName, CurSession.UserId, DateTime.Now));
                dberp.ExecSQL(sql);
            }
        }

        /// <summary>
        /// Picks the most specific selected level the same way DataLogicValid does, but doesn't
        /// write it to txtXZQHID. With nothing selected, every interval shows a ratio of 0.
        /// </summary>
        private void RefreshGrid()
        {
            String strXZQHID = "";
            if (!cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
                strXZQHID = cbxKHSZDCOUNTY.SelectedValue.Trim();
            else if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
                strXZQHID = cbxKHSZDCITY.SelectedValue.Trim();
            else if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
                strXZQHID = cbxKHSZDPRO.SelectedValue.Trim();

            grdSHD.DataSource = GetGridTable(strXZQHID);
            grdSHD.DataBind();
            // Flags the freshly bound grid data with DSaveDataFlag.Y.
            grdSHD.SaveDataInfo.SaveDataFlag = DSaveDataFlag.Y;

            this.FormAreaUpdate();
        }

        /// <summary>
        /// Lists every interval with YFJSGS '6', left-joined to the region's stored ratios; isnull
        /// turns a missing ratio into 0. An interval appears more than once only if the region has
        /// several rows with that interval code.
        /// </summary>
        private System.Data.DataTable GetGridTable(String sXZQHID)
        {
            System.Data.DataTable dt = new System.Data.DataTable();

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(dberp);

            sql.Clear();
            sql.Add("select XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,isnull(XLXSBJDQYFB_YSFL,0) as YSFL ");
            sql.Add(" from XLXSBJYFJZQJ");
            sql.Add(" left join (select XLXSBJDQYFB_YFJZQH,XLXSBJDQYFB_YSFL from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:pXZQHID and XLXSBJDQYFB_YFJZQH<>' ') a");
            sql.Add("        on a.XLXSBJDQYFB_YFJZQH=XLXSBJYFJZQJ_YFJZQH");
            sql.Add(" where XLXSBJYFJZQJ_YFJSGS = '6' ");

            sql.Add("order by XLXSBJYFJZQJ_YFJZQH");
            sql.ParamByName("pXZQHID").Value = sXZQHID;

            System.Data.DataSet ds = dberp.OpenDataSet(sql);

            // If no table comes back, an empty DataTable is returned instead of null.
            if (ds.Tables.Count > 0)
            {
                dt = ds.Tables[0];
            }

            return dt;
        }

        /// <summary>
        /// Field initializers run before Page_Load, so this object exists when the grid is
        /// registered.
        /// </summary>
        private BJYF_TLJQJ_Grid entity = new BJYF_TLJQJ_Grid();
    }
}
