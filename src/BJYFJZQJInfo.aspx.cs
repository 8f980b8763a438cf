/*
 * Edits one freight weight band of the cable sales quotation: a lower and upper weight limit, a
 * freight formula and maintainer stamps, all bound to the entity through the card base class. The
 * page parameter YFJSFS decides which of the two formula boxes is shown. The settings dialog edits
 * that formula and is handed the client ID of the hidden refresh button. DataLogicValid rejects
 * negative limits, inverted limits and any overlap with bands already stored in XLXSBJYFJZQJ.
 * OldWeightBandCodeField carries the band code, as loaded or last saved, across postbacks, so the
 * record keeps its key even after the code box is edited.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace BraraRia.Entities
{
    public class QuoteFreightWeightBandInfo : SingleCardBase
    {
        /// <summary>
        /// Entity given to the base class as CurEntity; LoadRecord adds its lookup key to
        /// entity.Param before the base load runs.
        /// </summary>
        private QuoteFreightWeightBand entity = new QuoteFreightWeightBand();
        protected Table tbl1;
        protected gtButton btnRefresh;
        protected gtLabel GtLabel1;
        protected gtTextBox WeightBandCodeTextBox;
        protected gtLabel GtLabel3;
        protected gtTextBox WeightBandNameTextBox;
        protected gtLabel GtLabel8;
        protected gtNumTextBox LowerWeightLimitBox;
        protected gtLabel GtLabelWeight;
        protected gtNumTextBox UpperWeightLimitBox;
        protected gtLabel GtLabel7;
        protected gtLabel GtLabel10;
        protected gtTextBox FreightFormulaTextBox;
        protected gtTextBox FreightFormulaDistanceTextBox;
        protected gtButton SettingsButton;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime RecordTimeBox;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Band code as it was when the record was loaded or last saved; it is the lookup key on
        /// postbacks and excludes the band's own row from the overlap check while editing.
        /// </summary>
        protected HiddenField OldWeightBandCodeField;
        public N_MODEL.Page.MasterSingleCard Master
        {
            get { return (N_MODEL.Page.MasterSingleCard)((System.Web.UI.Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860071;
            UMName = "线缆销售报价单运费";
            CurMaster = this.Master;
            CurEntity = entity;

            PageHeight = 400;
            PageWidth = 500;

            // YFJSFS equal to "1" selects the price-based formula box and any other value selects
            // the distance-based box; btnSZ_Click applies the same test when choosing which
            // formula to pass on.
            string sYFJSFS = PageParam.GetRTrimString("YFJSFS");

            if (!IsPostBack)
            {
                if (sYFJSFS.Equals("1"))
                {
                    FreightFormulaTextBox.Visible = true;
                    FreightFormulaDistanceTextBox.Visible = false;
                }
                else
                {
                    FreightFormulaTextBox.Visible = false;
                    FreightFormulaDistanceTextBox.Visible = true;
                }

                // With option BJU025 set to "2", the label between the two limits says the weight
                // is above the lower limit and at most the upper limit. This matches the overlap
                // query, which treats the lower bound as exclusive and the upper bound as
                // inclusive.
                if (GetOption("BJU025").Equals("2"))
                {
                    GtLabelWeight.Text = "吨 < 重量 <= ";
                }
            }

            InitPage();
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // Code or the settings dialog fills the formula, maintainer and time fields, so they
            // stay read-only in every state after the base class has set its defaults.
            this.FreightFormulaTextBox.Enabled = false;
            FreightFormulaDistanceTextBox.Enabled = false;
            txtWHR.Enabled = false;
            RecordTimeBox.Enabled = false;

            // The formula settings button works only while an existing band is being edited, not
            // while appending, copying or viewing.
            SettingsButton.Enabled = this.ControlState == TControlState.Editting;
        }


        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameter. On postbacks it comes
            // from OldWeightBandCodeField, because the code box may already hold an edited code
            // that is not in the table yet.
            if (!IsPostBack)
            {
                //获取主键
                entity.Param.Add("OLD_XLXSBJYFJZQJ_YFJZQH", PageParam.GetRTrimString("XLXSBJYFJZQJ_YFJZQH"));
            }
            else
            {
                entity.Param.Add("OLD_XLXSBJYFJZQJ_YFJZQH", OldWeightBandCodeField.Value);
            }

            base.LoadRecord();

            // Remembers the loaded code so that the next postback, the overlap check and the
            // dialog refresh all find this record by it.
            OldWeightBandCodeField.Value = WeightBandCodeTextBox.Text.Trim();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new band starts with formula text "6" when YFJSFS is "6" and with a
            // rate-times-weight expression otherwise; the distance box gets a
            // distance-times-rate-times-weight expression.
            FreightFormulaTextBox.Text = PageParam.GetRTrimString("YFJSFS").Equals("6") ? "6" : "运价*运重";
            FreightFormulaDistanceTextBox.Text = "运距*运率*运重";
            // Stamps the current user and time for display; Master_BeforeSaveAction stamps them
            // again at save.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            RecordTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            RecordTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }


        /// <summary>
        /// Base rules run first. An upper limit of 0 means the band has no upper bound, so the
        /// ordering check is skipped for it and the SQL below reads it as open-ended. Example:
        /// lower 5 with upper 0 passes, while lower 5 with upper 5 fails.
        /// </summary>
        protected override bool DataLogicValid()
        {
            //先调用基类方法
            if (base.DataLogicValid() == false) return false;

            if (LowerWeightLimitBox.Value < 0)
            {
                ShowMessage("计重区间下限--不允许为负数！");
                return false;
            }

            if (UpperWeightLimitBox.Value < 0)
            {
                ShowMessage("计重区间上限--不允许为负数！");
                return false;
            }

            if(UpperWeightLimitBox.Value != 0)
            {
                if (LowerWeightLimitBox.Value >= UpperWeightLimitBox.Value)
                {
                    ShowMessage("计重区间下限必须小于计重区间上限！");
                    return false;
                }
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(db);

            // Appending or copying checks against every stored band; editing, in the else branch,
            // leaves out the row whose code equals OldWeightBandCodeField.
            if (this.ControlState == TControlState.Append || this.ControlState == TControlState.Copy)
            {
                sql.Clear();
                // Finds stored bands (x, s] that overlap the new band (L, U]: one starting inside
                // it, one ending inside it, or one enclosing it, where s = 0 means no upper bound.
                // Example: new 5–10 against stored 8–20 matches the first clause; stored 0–5
                // matches none, so bands may touch at an edge.
                sql.Add("select XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX from XLXSBJYFJZQJ where 1=1 ");
                sql.Add(" and ((XLXSBJYFJZQJ_YFJZXX>=:pYFJZXX ");
                if (UpperWeightLimitBox.Value != 0)
                {
                    sql.Add("   and XLXSBJYFJZQJ_YFJZXX<:pYFJZSX ");
                }
                sql.Add("        ) ");
                sql.Add("     or (");
                if (UpperWeightLimitBox.Value != 0)
                {
                    sql.Add("     XLXSBJYFJZQJ_YFJZSX>0 and XLXSBJYFJZQJ_YFJZSX>:pYFJZXX and XLXSBJYFJZQJ_YFJZSX<=:pYFJZSX ");
                }
                else
                {
                    // When the new band has no upper limit, any stored band ending above L, and
                    // any stored open-ended band, counts as overlapping.
                    sql.Add("     (XLXSBJYFJZQJ_YFJZSX>0 and XLXSBJYFJZQJ_YFJZSX>:pYFJZXX) or (XLXSBJYFJZQJ_YFJZSX=0) ");
                }
                sql.Add("        ) ");
                sql.Add("     or (XLXSBJYFJZQJ_YFJZXX<:pYFJZXX and (XLXSBJYFJZQJ_YFJZSX=0 or XLXSBJYFJZQJ_YFJZSX>:pYFJZSX))");
                sql.Add("      ) ");
                sql.ParamByName("pYFJZXX").Value = LowerWeightLimitBox.Value;
                if (UpperWeightLimitBox.Value != 0)
                {
                    sql.ParamByName("pYFJZSX").Value = UpperWeightLimitBox.Value;
                }
                DataSet ds = db.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string sYFJZQJ = "";
                    // Only the first overlapping row is reported, shown as lower～upper, or as
                    // lower～-- when its upper limit is 0.
                    if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZSX"].ToString()) != 0)
                        sYFJZQJ = ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZSX"].ToString().Trim() + "吨";
                    else sYFJZQJ = ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZXX"].ToString().Trim() + "～--吨";

                    ShowMessage(string.Format("与已有计重区间【{0}】有交集，不允许保存！", sYFJZQJ));
                    return false;
                }
            }
            else
            {
                sql.Clear();
                // Same overlap query as the append branch, except that the band's own stored row
                // is excluded by its old code.
                sql.Add("select XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH<>:OLDYFJZQH ");
                sql.Add(" and ((XLXSBJYFJZQJ_YFJZXX>=:pYFJZXX ");
                if (UpperWeightLimitBox.Value != 0)
                {
                    sql.Add("   and XLXSBJYFJZQJ_YFJZXX<:pYFJZSX ");
                }
                sql.Add("        ) ");
                sql.Add("     or (");
                if (UpperWeightLimitBox.Value != 0)
                {
                    sql.Add("     XLXSBJYFJZQJ_YFJZSX>0 and XLXSBJYFJZQJ_YFJZSX>:pYFJZXX and XLXSBJYFJZQJ_YFJZSX<=:pYFJZSX ");
                }
                else
                {
                    sql.Add("     (XLXSBJYFJZQJ_YFJZSX>0 and XLXSBJYFJZQJ_YFJZSX>:pYFJZXX) or (XLXSBJYFJZQJ_YFJZSX=0) ");
                }
                sql.Add("        ) ");
                sql.Add("     or (XLXSBJYFJZQJ_YFJZXX<:pYFJZXX and (XLXSBJYFJZQJ_YFJZSX=0 or XLXSBJYFJZQJ_YFJZSX>:pYFJZSX))");
                sql.Add("      ) ");
                sql.ParamByName("OLDYFJZQH").Value = OldWeightBandCodeField.Value.Trim();
                sql.ParamByName("pYFJZXX").Value = LowerWeightLimitBox.Value;
                if (UpperWeightLimitBox.Value != 0)
                {
                    sql.ParamByName("pYFJZSX").Value = UpperWeightLimitBox.Value;
                }
                DataSet ds = db.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string sYFJZQJ = "";
                    if (CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZSX"].ToString()) != 0)
                        sYFJZQJ = ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZXX"].ToString().Trim() + "～" + ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZSX"].ToString().Trim() + "吨";
                    else sYFJZQJ = ds.Tables[0].Rows[0]["XLXSBJYFJZQJ_YFJZXX"].ToString().Trim() + "～--吨";

                    ShowMessage(string.Format("与已有计重区间【{0}】有交集，不允许保存！", sYFJZQJ));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stamps the current user and time only after the base checks pass, so a rejected save
        /// leaves the displayed stamps unchanged.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
            {
                return false;
            }
            else
            {
                txtWHR.Text = tSession.UserName;
                txtWHRID.Value = tSession.UserId;
                RecordTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);

                return true;
            }
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // A save may change the band code, so the hidden key moves to the new code before the
            // base handler continues; later postbacks then load the saved row.
            OldWeightBandCodeField.Value = WeightBandCodeTextBox.Text.Trim();

            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }


     
        /// <summary>
        /// Opens the formula settings dialog with the band code, the formula from whichever box the
        /// YFJSFS mode shows, the mode itself, and the client ID of btnRefresh, which the comment
        /// on btnRefresh_Click ties to refreshing after the dialog returns.
        /// </summary>
        protected void btnSZ_Click(object sender, EventArgs e)
        {
            TPageParams param = new TPageParams();
            param.UrlPath = "BJYFJZQJ_JSGSInfo.aspx";
            param.AddString("YFJZQH", WeightBandCodeTextBox.Text.Trim());
            if (PageParam.GetRTrimString("YFJSFS").Equals("1"))
                param.AddString("YFJSGS", FreightFormulaTextBox.Text.Trim());
            else
                param.AddString("YFJSGS", FreightFormulaDistanceTextBox.Text.Trim());
            param.AddString("YFJSFS", PageParam.GetRTrimString("YFJSFS"));
            param.AddString("btnRefreshCID", btnRefresh.ClientID);

            OpenDialog(param);
        }

        //从专用窗体返回时，刷新界面
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // On this postback LoadRecord reads the key from OldWeightBandCodeField; after that
            // the form, the control state and the page areas are redrawn in that order.
            LoadRecord();
            RefreshForm();

            SetControlState();
            FormAreaUpdate();
            MenuAreaUpdate();
        }
      
     
    }
}
