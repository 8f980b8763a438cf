/*
 * Backs a single-record card page that edits a set of adjustment factor values for one combination
 * of price-table id, product feature and discount rate, stored as one XLXSJGBYZZC row per factor.
 * The page parameter TJYZList is a comma-separated list of entries shaped like JZnn|label, and it
 * decides which of the ten factor boxes are labelled, enabled, loaded and saved. Entries that do
 * not start with JZ01| to JZ10| are ignored. Hidden fields carry the price-table id, a factor id,
 * and the feature and rate as last loaded or saved across postbacks, so an edit that changes the
 * key can still find the old rows. Before a save the entity's update SQL is aimed at the rows
 * under the old feature and rate. After the save, the rows under the new key are deleted and one
 * row per listed factor is inserted with the current box values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    /// <summary>
    /// Card page for one price-table, feature and rate key. The remaining members override
    /// base-page hooks for loading, control state, validation, reporting and saving.
    /// </summary>
    public class ProductPriceAdjustPage : SingleCardBase
    {
        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load. LoadRecord fills its Param with the
        /// four key values, and the delete and save hooks replace its table's DeleteSql and
        /// UpdateSql.
        /// </summary>
        private ProductPriceAdjustment entity = new ProductPriceAdjustment();

        protected new gtLabel GtLabel3;
        protected gtComboBox cbxProductFeature;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtDiscountRate;
        protected gtLabel lblAdjustFactor1;
        /// <summary>
        /// The boxes txtAdjustFactor1 to txtAdjustFactor10 map to factor ids JZ01 to JZ10.
        /// SetControlState finds them by the name prefix plus 1 to 10, so their control ids must
        /// keep that pattern.
        /// </summary>
        protected gtNumTextBox txtAdjustFactor1;
        protected gtLabel lblAdjustFactor2;
        protected gtNumTextBox txtAdjustFactor2;
        protected gtLabel lblAdjustFactor3;
        protected gtNumTextBox txtAdjustFactor3;
        protected gtLabel lblAdjustFactor4;
        protected gtNumTextBox txtAdjustFactor4;
        protected gtLabel lblAdjustFactor5;
        protected gtNumTextBox txtAdjustFactor5;
        protected gtLabel lblAdjustFactor6;
        protected gtNumTextBox txtAdjustFactor6;
        protected gtLabel lblAdjustFactor7;
        protected gtNumTextBox txtAdjustFactor7;
        protected gtLabel lblAdjustFactor8;
        protected gtNumTextBox txtAdjustFactor8;
        protected gtLabel lblAdjustFactor9;
        protected gtNumTextBox txtAdjustFactor9;
        protected gtLabel lblAdjustFactor10;
        protected gtNumTextBox txtAdjustFactor10;
        protected gtLabel GtLabel5;
        protected new gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datOperateTime;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Price-table id and part of every query's key. On new and copy it is filled from the
        /// XLXSJGBYZZC_JGBID page parameter.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Factor id used to reload the record on postback. It is set from the FirstYZID page
        /// parameter on the first request and again after each save.
        /// </summary>
        protected HiddenField txtYZID;
        /// <summary>
        /// Holds the product feature and discount rate as last loaded or saved. On postback they
        /// locate the stored rows, and the edit-mode duplicate check compares against them.
        /// </summary>
        protected HiddenField txtOLD_CPTX;
        protected HiddenField txtOLD_ZXJM;

        /// <summary>
        /// Typed view of the master page. SetControlState searches its ContentFormControl for the
        /// factor boxes.
        /// </summary>
        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        /// <summary>
        /// Factor labels are rebuilt from TJYZList on every request, postbacks included.
        /// InitControls runs only on the first request, so txtYZID keeps its posted value
        /// afterwards.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860166;
            UMName = "按产品特性调表价";
            // The master page and entity are handed to the base class before InitPage runs.
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 400;
            PageWidth = 500;  

            SetTJYZLable();
            InitPage();
            if (!IsPostBack)
            {
                InitControls();
            }
        }

        /// <summary>
        /// Declares one report field per factor that passes the JZJ/C filter, in display order.
        /// Each field is named TZYZ_ plus the factor id and captioned with the factor name, and
        /// these names match the columns built in ReportRecordSetAdd.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase mDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder mTSQL = new SqlCommandBuilder(mDatabase);

            mTSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='C' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet mDataSet = mDatabase.OpenDataSet(mTSQL);
            for (int i = 0; i < mDataSet.Tables[0].Rows.Count; i++)
            {
                // For example, factor id JZ03 gives field name TZYZ_JZ03, the same alias used for
                // its column in the record SQL.
                string mYZID = "TZYZ_" + mDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string mYZMC = mDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();

                AddUserReportField("XLXSJGBYZZC", mYZID, mYZMC, "N");

            }
            base.ReportDataSetAdd();

        }

        /// <summary>
        /// Builds a one-row pivot of the stored factor values for the current key. mTSQL1 fetches
        /// the factor list, and mTSQL collects one column fragment per factor.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase mDatabase = TContextDatabases.GetDatabase("DBERP");

            SqlCommandBuilder mTSQL = new SqlCommandBuilder(mDatabase);
            SqlCommandBuilder mTSQL1 = new SqlCommandBuilder(mDatabase);
            mTSQL1.Clear();
            mTSQL1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            mTSQL1.Add("  from XLXSTZYZ");
            mTSQL1.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='C' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet dataSet = mDatabase.OpenDataSet(mTSQL1);

            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
            {
                // Each column sums a value only on rows of its own factor and adds zero for every
                // other row. Because the select has aggregates and no group by, the result is a
                // single row with one column per factor.
                mTSQL.Add(string.Format(",sum(decode(XLXSJGBYZZC_YZID, '{0}', XLXSJGBYZZC_YZZ, 0)) as TZYZ_{0}", dataSet.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The leading select 1 gives the comma-prefixed fragments something to follow. For
            // example, factors JZ01 and JZ02 give select 1,sum(decode(...'JZ01'...)) as
            // TZYZ_JZ01,sum(decode(...'JZ02'...)) as TZYZ_JZ02 from XLXSJGBYZZC where ... . Single
            // quotes in the id and feature are doubled, and the rate is inserted as its ToString
            // text.
            mTSQL.Text =@"select 1" + mTSQL.Text +
                        " from XLXSJGBYZZC where XLXSJGBYZZC_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "'" +
                        " and XLXSJGBYZZC_CPTX='" + cbxProductFeature.SelectedValue.Trim().Replace("'", "''") + "'" +
                        " and XLXSJGBYZZC_ZXJM=" + txtDiscountRate.Value.ToString() + 
                        "";
            AddUserReportSQL("XLXSJGBYZZC", mTSQL);
            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// The maintainer and time boxes are read-only in every state. In new, copy or edit state,
        /// all ten factor boxes are first disabled, and then only those named in TJYZList are
        /// re-enabled with their decimal places set. In other states the base settings stand.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            txtWHR.Enabled = false;
            datOperateTime.Enabled = false;
            if (ControlState == TControlState.csNew || ControlState == TControlState.csCopy || ControlState == TControlState.csEdit)
            {
                for (int i = 1; i <= 10; i++)
                {
                    // If a box with this name is missing, FindControl yields null and the Enabled
                    // assignment throws.
                    gtNumTextBox mControl = (gtNumTextBox)Master.ContentFormControl.FindControl("txtAdjustFactor" + i);
                    mControl.Enabled = false;
                }


                string mTJYZList = PageParam.GetRTrimString("TJYZList");             
                // Entries are matched by their JZnn| prefix, so the label text after the bar does
                // not matter. An empty TJYZList splits into one empty entry that matches nothing,
                // which leaves all boxes disabled.
                string[] mList = mTJYZList.Split(',');
                for (int i = 0; i < mList.Length; i++)
                {
                    if (mList[i].StartsWith("JZ01|"))
                    {
                        // Each enabled box costs one database query in GetXSWS for its decimal
                        // places.
                        txtAdjustFactor1.DecimalPlaces = GetXSWS("JZ01");
                        txtAdjustFactor1.Enabled = true;
                    }
                    else if (mList[i].StartsWith("JZ02|"))
                    {
                        txtAdjustFactor2.DecimalPlaces = GetXSWS("JZ02");
                        txtAdjustFactor2.Enabled = true;
                    }
                    else if (mList[i].StartsWith("JZ03|"))
                    {
                        txtAdjustFactor3.DecimalPlaces = GetXSWS("JZ03");
                        txtAdjustFactor3.Enabled = true;
                    }
                    else if (mList[i].StartsWith("JZ04|"))
                    {
                        txtAdjustFactor4.DecimalPlaces = GetXSWS("JZ04");
                        txtAdjustFactor4.Enabled = true;
                    }
                    else if (mList[i].StartsWith("JZ05|"))
                    {
                        txtAdjustFactor5.DecimalPlaces = GetXSWS("JZ05");
                        txtAdjustFactor5.Enabled = true;
                    }
                    else if (mList[i].StartsWith("JZ06|"))
                    {
                        txtAdjustFactor6.DecimalPlaces = GetXSWS("JZ06");
                        txtAdjustFactor6.Enabled = true;
                    }
                    else if (mList[i].StartsWith("JZ07|"))
                    {
                        txtAdjustFactor7.DecimalPlaces = GetXSWS("JZ07");
                        txtAdjustFactor7.Enabled = true;
                    }
                    else if (mList[i].StartsWith("JZ08|"))
                    {
                        txtAdjustFactor8.DecimalPlaces = GetXSWS("JZ08");
                        txtAdjustFactor8.Enabled = true;
                    }
                    else if (mList[i].StartsWith("JZ09|"))
                    {
                        txtAdjustFactor9.DecimalPlaces = GetXSWS("JZ09");
                        txtAdjustFactor9.Enabled = true;
                    }
                    else if (mList[i].StartsWith("JZ10|"))
                    {
                        txtAdjustFactor10.DecimalPlaces = GetXSWS("JZ10");
                        txtAdjustFactor10.Enabled = true;
                    }
                }

            }
        }

        /// <summary>
        /// On the first request the key comes from the page parameters. On postback it comes from
        /// the hidden fields, using the old feature and rate because the visible combo and rate box
        /// may already hold edited values. The base load runs next, then the loaded feature and
        /// rate are recorded and the factor rows are read into the boxes.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSJGBYZZC_JGBID", PageParam.GetRTrimString("XLXSJGBYZZC_JGBID"));
                entity.Param.Add("XLXSJGBYZZC_CPTX", PageParam.GetRTrimString("XLXSJGBYZZC_CPTX"));
                entity.Param.Add("XLXSJGBYZZC_ZXJM", PageParam.GetRTrimString("XLXSJGBYZZC_ZXJM"));
                entity.Param.Add("XLXSJGBYZZC_YZID", PageParam.GetRTrimString("XLXSJGBYZZC_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSJGBYZZC_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZC_CPTX", txtOLD_CPTX.Value.Trim());
                entity.Param.Add("XLXSJGBYZZC_ZXJM", txtOLD_ZXJM.Value.Trim());
                entity.Param.Add("XLXSJGBYZZC_YZID", txtYZID.Value.Trim());
            }
            base.LoadRecord();

            // Recorded after base.LoadRecord so these fields hold the values just loaded, which
            // the edit-mode check in DataLogicValid later reads.
            txtOLD_CPTX.Value = cbxProductFeature.SelectedValue.Trim();
            // The rate is kept as text here and parsed back with StrToFloat in DataLogicValid.
            txtOLD_ZXJM.Value = txtDiscountRate.Value.ToString();

            TDatabase mDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder mTSQL = new SqlCommandBuilder(mDatabase);
            // Reads every factor row for the current key. Rows for factors missing from TJYZList
            // are filtered out below.
            mTSQL.Add("select XLXSJGBYZZC_YZID, XLXSJGBYZZC_YZZ, XLXSJGBYZZC_WHR, XLXSJGBYZZC_WHRID, XLXSJGBYZZC_WHSJ from XLXSJGBYZZC ");
            mTSQL.Add("where XLXSJGBYZZC_JGBID=:pJGBID and XLXSJGBYZZC_CPTX=:pCPTX  and XLXSJGBYZZC_ZXJM=:pZXJM order by XLXSJGBYZZC_YZID");
            mTSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            mTSQL.ParamByName("pCPTX").Value = cbxProductFeature.SelectedValue.Trim();
            mTSQL.ParamByName("pZXJM").Value = txtDiscountRate.Value;

            DataSet mDataSet = mDatabase.OpenDataSet(mTSQL);
            for (int i = 0; i < mDataSet.Tables[0].Rows.Count; i++)
            {
                string mYZID = mDataSet.Tables[0].Rows[i]["XLXSJGBYZZC_YZID"].ToString().Trim();
                double mYZZ = CMISproConvert.StrToFloat(mDataSet.Tables[0].Rows[i]["XLXSJGBYZZC_YZZ"].ToString().Trim());
                // This is a plain substring test on the raw list. For example, JZ03 matches
                // 'JZ01|A,JZ03|B' through 'JZ03|'. Boxes for factors that have no row keep their
                // prior values.
                if (PageParam.GetRTrimString("TJYZList").Contains(mYZID + "|"))
                {
                    if (mYZID.Equals("JZ01"))
                    {
                        txtAdjustFactor1.DecimalPlaces = GetXSWS(mYZID);
                        txtAdjustFactor1.Value = mYZZ;
                    }
                    else if (mYZID.Equals("JZ02"))
                    {
                        txtAdjustFactor2.DecimalPlaces = GetXSWS(mYZID);
                        txtAdjustFactor2.Value = mYZZ;
                    }
                    else if (mYZID.Equals("JZ03"))
                    {
                        txtAdjustFactor3.DecimalPlaces = GetXSWS(mYZID);
                        txtAdjustFactor3.Value = mYZZ;
                    }
                    else if (mYZID.Equals("JZ04"))
                    {
                        txtAdjustFactor4.DecimalPlaces = GetXSWS(mYZID);
                        txtAdjustFactor4.Value = mYZZ;
                    }
                    else if (mYZID.Equals("JZ05"))
                    {
                        txtAdjustFactor5.DecimalPlaces = GetXSWS(mYZID);
                        txtAdjustFactor5.Value = mYZZ;
                    }
                    else if (mYZID.Equals("JZ06"))
                    {
                        txtAdjustFactor6.DecimalPlaces = GetXSWS(mYZID);
                        txtAdjustFactor6.Value = mYZZ;
                    }
                    else if (mYZID.Equals("JZ07"))
                    {
                        txtAdjustFactor7.DecimalPlaces = GetXSWS(mYZID);
                        txtAdjustFactor7.Value = mYZZ;
                    }
                    else if (mYZID.Equals("JZ08"))
                    {
                        txtAdjustFactor8.DecimalPlaces = GetXSWS(mYZID);
                        txtAdjustFactor8.Value = mYZZ;
                    }
                    else if (mYZID.Equals("JZ09"))
                    {
                        txtAdjustFactor9.DecimalPlaces = GetXSWS(mYZID);
                        txtAdjustFactor9.Value = mYZZ;
                    }
                    else if (mYZID.Equals("JZ10"))
                    {
                        txtAdjustFactor10.DecimalPlaces = GetXSWS(mYZID);
                        txtAdjustFactor10.Value = mYZZ;
                    }
                }
            }

        }

        /// <summary>
        /// A new record starts from the price-table id in the page parameters and is stamped with
        /// the session user and the current time. The feature and rate come from the page
        /// parameters only when those are non-empty; otherwise the base defaults stand.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZC_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datOperateTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
            if (!PageParam.GetRTrimString("XLXSJGBYZZC_CPTX").Equals(""))
            {
                cbxProductFeature.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZC_CPTX");
            }
            if (!PageParam.GetRTrimString("XLXSJGBYZZC_ZXJM").Equals(""))
            {
                txtDiscountRate.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("XLXSJGBYZZC_ZXJM"));
            }

        }

        /// <summary>
        /// Unlike new, the feature and rate are not taken from the page parameters here. Only the
        /// price-table id, maintainer and time are reset.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZC_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datOperateTime.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Checks, for each listed factor, whether a row already exists under the new key. It stops
        /// at the first hit with a message and returns false; otherwise it defers to the base
        /// validation.
        /// </summary>
        protected override bool DataLogicValid()
        {
            TDatabase mDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder mTSQL = new SqlCommandBuilder(mDatabase);

            string mTJYZList = PageParam.GetRTrimString("TJYZList");
            string[] mList = mTJYZList.Split(',');
            for (int i = 0; i < mList.Length; i++)
            {
                // In new and copy states, any existing row for the key and factor blocks the save.
                if (ControlState == TControlState.csNew || ControlState == TControlState.csCopy)
                {
                    mTSQL.Clear();
                    mTSQL.Add("select 1 from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:pJGBID and XLXSJGBYZZC_CPTX=:pCPTX and XLXSJGBYZZC_ZXJM=:pZXJM and XLXSJGBYZZC_YZID=:pYZID");
                    mTSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    mTSQL.ParamByName("pCPTX").Value = cbxProductFeature.SelectedValue.Trim();
                    mTSQL.ParamByName("pZXJM").Value = txtDiscountRate.Value;
                    // The factor id is the part before the bar, so an entry JZ04|label gives JZ04.
                    mTSQL.ParamByName("pYZID").Value = mList[i].Split('|')[0];
                    if (mDatabase.OpenDataSet(mTSQL).Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }
                else
                {
                    mTSQL.Clear();
                    mTSQL.Add("select 1 from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:pJGBID and XLXSJGBYZZC_CPTX=:pCPTX and XLXSJGBYZZC_ZXJM=:pZXJM and XLXSJGBYZZC_YZID=:pYZID");
                    // In edit mode only the record's own rows, under the product feature and
                    // discount rate loaded before editing, are excluded from the match, so a key
                    // that changes either of the two is checked here.
                    mTSQL.Add(" and not (XLXSJGBYZZC_CPTX=:pOLD_CPTX and XLXSJGBYZZC_ZXJM=:pOLD_ZXJM) ");
                    mTSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    mTSQL.ParamByName("pCPTX").Value = cbxProductFeature.SelectedValue.Trim();
                    mTSQL.ParamByName("pZXJM").Value = txtDiscountRate.Value;
                    mTSQL.ParamByName("pYZID").Value = mList[i].Split('|')[0];
                    mTSQL.ParamByName("pOLD_CPTX").Value = txtOLD_CPTX.Value.Trim();
                    // The old rate is parsed back from its saved text so it compares numerically
                    // with the stored column.
                    mTSQL.ParamByName("pOLD_ZXJM").Value = CMISproConvert.StrToFloat(txtOLD_ZXJM.Value.Trim());
                    if (mDatabase.OpenDataSet(mTSQL).Tables[0].Rows.Count > 0)
                    {
                        ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }
            }

            return base.DataLogicValid();
        }

        protected override bool Master_BeforeEditAction(object sender, EventArgs e)
        {

            return base.Master_BeforeEditAction(sender, e);
        }

        /// <summary>
        /// Replaces the entity's delete SQL so it matches the key parameters, named like the
        /// entity's Param entries set in LoadRecord. It also limits the factor ids to the list that
        /// TZYZBJAInfo.GetYZIDList builds from TJYZList.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            string mYZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.DeleteSql = " delete from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:XLXSJGBYZZC_JGBID and XLXSJGBYZZC_CPTX =:XLXSJGBYZZC_CPTX and XLXSJGBYZZC_ZXJM =:XLXSJGBYZZC_ZXJM and "
                                          + CMISproDataBase.GetWhereEqual("XLXSJGBYZZC_YZID", mYZIDList);
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// The base check runs first and stops the save on failure. The update SQL then selects
        /// rows by the old feature and rate and sets the new ones, so a changed key carries the
        /// listed factors' rows along. Maintainer and time are stamped before the method returns
        /// true.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            string mYZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.UpdateSql = " update XLXSJGBYZZC "
                                  + " set XLXSJGBYZZC_CPTX= :XLXSJGBYZZC_CPTX"
                                  + ",XLXSJGBYZZC_ZXJM=:XLXSJGBYZZC_ZXJM "
                                  + "  where XLXSJGBYZZC_JGBID=:XLXSJGBYZZC_JGBID"
                                  + " and XLXSJGBYZZC_CPTX =:OLD_XLXSJGBYZZC_CPTX "
                                  + " and XLXSJGBYZZC_ZXJM=:OLD_XLXSJGBYZZC_ZXJM and "
                                  + CMISproDataBase.GetWhereEqual("XLXSJGBYZZC_YZID", mYZIDList);

            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datOperateTime.Text = CMISproConvert.ConvertTime(DateTime.Now); 
            return true;
        }

        //保存后动作
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // The saved feature and rate become the old key for the next edit. The factor id is
            // reset to FirstYZID so a later postback reload finds the record.
            txtOLD_CPTX.Value = cbxProductFeature.SelectedValue.Trim();
            txtOLD_ZXJM.Value = txtDiscountRate.Value.ToString();
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            string mJGBID = txtJGBID.Value.Trim();
            string mCPTX = cbxProductFeature.SelectedValue.Trim();
            TDatabase mDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder mTSQL = new SqlCommandBuilder(mDatabase);
            mTSQL.Clear();
            string mTJYZList = PageParam.GetRTrimString("TJYZList");
            string mYZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // Rows under the new key for the listed factors are deleted and then reinserted, so
            // afterwards the stored values match the boxes. Rows for factors not in TJYZList are
            // left untouched.
            mTSQL.Add("delete from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:pJGBID and XLXSJGBYZZC_CPTX=:pCPTX and XLXSJGBYZZC_ZXJM=:pZXJM  and "
                + CMISproDataBase.GetWhereEqual("XLXSJGBYZZC_YZID", mYZIDList));
            mTSQL.ParamByName("pJGBID").Value = mJGBID;
            mTSQL.ParamByName("pCPTX").Value = mCPTX;
            mTSQL.ParamByName("pZXJM").Value = txtDiscountRate.Value;
            mDatabase.ExecSQL(mTSQL);
            string[] mList = mTJYZList.Split(',');
            // A single timestamp is taken so every inserted row shares the same maintenance time.
            DateTime mSysTime = DateTime.Now;
            for (int i = 0; i < mList.Length; i++)
            {
                mTSQL.Clear();
                // After Clear, the insert text and all its parameters are built again on each
                // pass, with only the factor id and value differing between factors.
                mTSQL.Add("insert into XLXSJGBYZZC(XLXSJGBYZZC_JGBID,XLXSJGBYZZC_CPTX,XLXSJGBYZZC_ZXJM,XLXSJGBYZZC_YZID,XLXSJGBYZZC_YZZ,XLXSJGBYZZC_WHR,XLXSJGBYZZC_WHRID,XLXSJGBYZZC_WHSJ)");
                mTSQL.Add(" values(:pJGBID,:pCPTX,:pZXJM,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                mTSQL.ParamByName("pJGBID").Value = mJGBID;
                mTSQL.ParamByName("pCPTX").Value = mCPTX;
                mTSQL.ParamByName("pZXJM").Value = txtDiscountRate.Value;
                mTSQL.ParamByName("pWHR").Value = tSession.UserName;
                mTSQL.ParamByName("pWHRID").Value = tSession.UserId;
                mTSQL.ParamByName("pWHSJ").Value = mSysTime;
                // An entry that does not start with JZ01| to JZ10| inserts nothing. A factor
                // listed twice is inserted twice.
                if (mList[i].StartsWith("JZ01|"))
                {
                    mTSQL.ParamByName("pYZID").Value = "JZ01"; mTSQL.ParamByName("pYZZ").Value = txtAdjustFactor1.Value; mDatabase.ExecSQL(mTSQL);
                }
                else if (mList[i].StartsWith("JZ02|"))
                {
                    mTSQL.ParamByName("pYZID").Value = "JZ02"; mTSQL.ParamByName("pYZZ").Value = txtAdjustFactor2.Value; mDatabase.ExecSQL(mTSQL);
                }
                else if (mList[i].StartsWith("JZ03|"))
                {
                    mTSQL.ParamByName("pYZID").Value = "JZ03"; mTSQL.ParamByName("pYZZ").Value = txtAdjustFactor3.Value; mDatabase.ExecSQL(mTSQL);
                }
                else if (mList[i].StartsWith("JZ04|"))
                {
                    mTSQL.ParamByName("pYZID").Value = "JZ04"; mTSQL.ParamByName("pYZZ").Value = txtAdjustFactor4.Value; mDatabase.ExecSQL(mTSQL);
                }
                else if (mList[i].StartsWith("JZ05|"))
                {
                    mTSQL.ParamByName("pYZID").Value = "JZ05"; mTSQL.ParamByName("pYZZ").Value = txtAdjustFactor5.Value; mDatabase.ExecSQL(mTSQL);
                }
                else if (mList[i].StartsWith("JZ06|"))
                {
                    mTSQL.ParamByName("pYZID").Value = "JZ06"; mTSQL.ParamByName("pYZZ").Value = txtAdjustFactor6.Value; mDatabase.ExecSQL(mTSQL);
                }
                else if (mList[i].StartsWith("JZ07|"))
                {
                    mTSQL.ParamByName("pYZID").Value = "JZ07"; mTSQL.ParamByName("pYZZ").Value = txtAdjustFactor7.Value; mDatabase.ExecSQL(mTSQL);
                }
                else if (mList[i].StartsWith("JZ08|"))
                {
                    mTSQL.ParamByName("pYZID").Value = "JZ08"; mTSQL.ParamByName("pYZZ").Value = txtAdjustFactor8.Value; mDatabase.ExecSQL(mTSQL);
                }
                else if (mList[i].StartsWith("JZ09|"))
                {
                    mTSQL.ParamByName("pYZID").Value = "JZ09"; mTSQL.ParamByName("pYZZ").Value = txtAdjustFactor9.Value; mDatabase.ExecSQL(mTSQL);
                }
                else if (mList[i].StartsWith("JZ10|"))
                {
                    mTSQL.ParamByName("pYZID").Value = "JZ10"; mTSQL.ParamByName("pYZZ").Value = txtAdjustFactor10.Value; mDatabase.ExecSQL(mTSQL);
                }
            }


            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// The combo lists each distinct XLXHB_XLTXID as both value and text, sorted. isnull turns
        /// a null id into a blank, so null and blank ids are both left out.
        /// </summary>
        protected override void SetComboxItems()
        {
            TComboBox.SetComboBox("DBERP", cbxProductFeature, "select distinct XLXHB_XLTXID as ID, XLXHB_XLTXID as Name from XLXHB where 1=1 and isnull(XLXHB_XLTXID,' ')<>' ' order by XLXHB_XLTXID ", false);           
            base.SetComboxItems();
        }

        /// <summary>
        /// Called only on the first request, from Page_Load.
        /// </summary>
        private void InitControls()
        {
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// Sets each listed factor's label to the text after its prefix plus a full-width colon;
        /// for example, JZ02|label gives 'label：'. Labels of unlisted factors keep their markup
        /// text.
        /// </summary>
        private void SetTJYZLable()
        {
            string mTJYZList = PageParam.GetRTrimString("TJYZList");

            string[] mList = mTJYZList.Split(',');
            for (int i = 0; i < mList.Length; i++)
            {
                if (mList[i].StartsWith("JZ01|"))
                {
                    lblAdjustFactor1.Text = mList[i].Replace("JZ01|", "") + "：";
                }
                else if (mList[i].StartsWith("JZ02|"))
                {
                    lblAdjustFactor2.Text = mList[i].Replace("JZ02|", "") + "：";
                }
                else if (mList[i].StartsWith("JZ03|"))
                {
                    lblAdjustFactor3.Text = mList[i].Replace("JZ03|", "") + "：";
                }
                else if (mList[i].StartsWith("JZ04|"))
                {
                    lblAdjustFactor4.Text = mList[i].Replace("JZ04|", "") + "：";
                }
                else if (mList[i].StartsWith("JZ05|"))
                {
                    lblAdjustFactor5.Text = mList[i].Replace("JZ05|", "") + "：";
                }
                else if (mList[i].StartsWith("JZ06|"))
                {
                    lblAdjustFactor6.Text = mList[i].Replace("JZ06|", "") + "：";
                }
                else if (mList[i].StartsWith("JZ07|"))
                {
                    lblAdjustFactor7.Text = mList[i].Replace("JZ07|", "") + "：";
                }
                else if (mList[i].StartsWith("JZ08|"))
                {
                    lblAdjustFactor8.Text = mList[i].Replace("JZ08|", "") + "：";
                }
                else if (mList[i].StartsWith("JZ09|"))
                {
                    lblAdjustFactor9.Text = mList[i].Replace("JZ09|", "") + "：";
                }
                else if (mList[i].StartsWith("JZ10|"))
                {
                    lblAdjustFactor10.Text = mList[i].Replace("JZ10|", "") + "：";
                }
            }
        }

        /// <summary>
        /// Returns the decimal places for a factor. The result is 5 when its XLXSTZYZ row under the
        /// JZJ/C filter has XLXSTZYZ_JJFS equal to JJ, and 2 otherwise, including when no row is
        /// found. Only the first row is read.
        /// </summary>
        private int GetXSWS(string sYZID)
        {
            int iResult = 2;
            TDatabase mDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder mTSQL = new SqlCommandBuilder(mDatabase);
            mTSQL.Clear();
            mTSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            mTSQL.Add("  from XLXSTZYZ");
            mTSQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='C' ");
            mTSQL.Add(" and XLXSTZYZ_YZID = :pYZID ");
            mTSQL.ParamByName("pYZID").Value = sYZID;
            DataSet mDataSet = mDatabase.OpenDataSet(mTSQL);
            if (mDataSet.Tables[0].Rows.Count > 0)
            {
                if (mDataSet.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ")) iResult = 5;
            }

            return iResult;
        }

    }
}
