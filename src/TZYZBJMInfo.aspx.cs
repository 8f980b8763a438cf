/*
 * Edits one group of XLXSBJDYZZM rows that share a JGBID, a model, spec and voltage-grade key and
 * a quoted-quantity range, with one row per factor id listed in the TJYZList page parameter.
 * Page_Load labels and sizes the twenty factor boxes from that list on every request. LoadRecord
 * fills the key fields and the boxes. DataLogicValid rejects ranges that overlap an existing range
 * for any listed factor. Saving then deletes and reinserts one row per listed factor. Hidden OLD_
 * fields hold the key as last loaded or saved, so an edit that changes the key can still find and
 * exclude the rows as they are stored.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    /// <summary>
    /// Overrides hooks of SingleCardBase; the base decides when LoadRecord, DataLogicValid and the
    /// Master_ save and delete hooks run.
    /// </summary>
    public class TZYZBJMInfo : SingleCardBase
    {
        protected gtLabel GtLabel7;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel8;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel4;
        /// <summary>
        /// Lower bound of the quantity range; must be zero or more and, when the upper bound is
        /// nonzero, no greater than it.
        /// </summary>
        protected gtNumTextBox txtBJSLXX;
        protected gtLabel GtLabel2;
        /// <summary>
        /// Upper bound of the quantity range; zero is treated as "no upper limit" by the overlap
        /// checks in DataLogicValid.
        /// </summary>
        protected gtNumTextBox txtBJSLSX;
        /// <summary>
        /// Shows the quantity unit chosen in Page_Load, and is also appended to the range text in
        /// overlap messages.
        /// </summary>
        protected gtLabel lblBJSLDW;
        /// <summary>
        /// The twenty lblTJYZn/txtTJYZn pairs are reached by building their IDs in loops, so every
        /// pair from 1 to 20 must exist in the content form, or FindControl returns null.
        /// </summary>
        protected gtLabel lblTJYZ1;
        protected gtNumTextBox txtTJYZ1;
        protected gtLabel lblTJYZ11;
        protected gtNumTextBox txtTJYZ11;
        protected gtLabel lblTJYZ2;
        protected gtNumTextBox txtTJYZ2;
        protected gtLabel lblTJYZ12;
        protected gtNumTextBox txtTJYZ12;
        protected gtLabel lblTJYZ3;
        protected gtNumTextBox txtTJYZ3;
        protected gtLabel lblTJYZ13;
        protected gtNumTextBox txtTJYZ13;
        protected gtLabel lblTJYZ4;
        protected gtNumTextBox txtTJYZ4;
        protected gtLabel lblTJYZ14;
        protected gtNumTextBox txtTJYZ14;
        protected gtLabel lblTJYZ5;
        protected gtNumTextBox txtTJYZ5;
        protected gtLabel lblTJYZ15;
        protected gtNumTextBox txtTJYZ15;
        protected gtLabel lblTJYZ6;
        protected gtNumTextBox txtTJYZ6;
        protected gtLabel lblTJYZ16;
        protected gtNumTextBox txtTJYZ16;
        protected gtLabel lblTJYZ7;
        protected gtNumTextBox txtTJYZ7;
        protected gtLabel lblTJYZ17;
        protected gtNumTextBox txtTJYZ17;
        protected gtLabel lblTJYZ8;
        protected gtNumTextBox txtTJYZ8;
        protected gtLabel lblTJYZ18;
        protected gtNumTextBox txtTJYZ18;
        protected gtLabel lblTJYZ9;
        protected gtNumTextBox txtTJYZ9;
        protected gtLabel lblTJYZ19;
        protected gtNumTextBox txtTJYZ19;
        protected gtLabel lblTJYZ10;
        protected gtNumTextBox txtTJYZ10;
        protected gtLabel lblTJYZ20;
        protected gtNumTextBox txtTJYZ20;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Hidden fields carry values across postbacks; txtJGBID and txtYZID feed LoadRecord's key
        /// on postback.
        /// </summary>
        protected HiddenField txtWHRID;
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        /// <summary>
        /// The txtOLD_ fields keep the key as loaded or saved; they are refreshed after
        /// base.LoadRecord and in Master_AfterSaveAction.
        /// </summary>
        protected HiddenField txtOLD_YZID;
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_XLGGID;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_BJSLXX;
        protected HiddenField txtOLD_BJSLSX;

        /// <summary>
        /// Handed to the base as CurEntity; LoadRecord fills its Param with the key, and the save
        /// and delete hooks replace its SQL text.
        /// </summary>
        private PriceTableFactor entity = new PriceTableFactor();

        /// <summary>
        /// SetTJYZLable runs on every request, postbacks included, before InitPage, while
        /// InitControls runs only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860178;
            UMName = "按型号规格电压等级报价数量区间调报价";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 450;
            PageWidth = 500;
            //根据价格单明细表数量单位更改界面说明
            if (XLBJDUtils.GetDefaultBJU003(GetOption(100860000, "BJU003")).Equals("M"))
            {
                lblBJSLDW.Text = "M";
            }
            else
            {
                // Any BJU003 result other than "M" shows Km.
                lblBJSLDW.Text = "Km";
            }
            // Labels and decimal places are reset each request from TJYZList, so they follow the
            // current page parameters.
            SetTJYZLable();
            if (!IsPostBack)
            {
                // Only on the first request, so that on postback txtYZID keeps the value posted
                // back or set after a save.
                InitControls();
            }
            InitPage();
        }

        /// <summary>
        /// Adds one numeric report field per XLXSTZYZ factor with MXBH 'BJD' and TJYS 'M', in
        /// display order. Each field is named TZYZ_ plus the factor id and captioned with its name,
        /// and the names must match the column aliases built in ReportRecordSetAdd, which uses the
        /// same filter and order.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(database);
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='M' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet yzRecord = database.OpenDataSet(sql);
            for (int i = 0; i < yzRecord.Tables[0].Rows.Count; i++)
            {
                string yzName = "TZYZ_" + yzRecord.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string yzZwName = yzRecord.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZM", yzName, yzZwName, "N");
            }
            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Pivots the stored rows into one row with a column per factor, using the same factor
        /// query as ReportDataSetAdd. For factors BJ01 and BJ02 the text becomes "select
        /// 1,sum(decode(XLXSBJDYZZM_YZID, 'BJ01', XLXSBJDYZZM_YZZ, 0)) as TZYZ_BJ01,sum(...) as
        /// TZYZ_BJ02 from XLXSBJDYZZM where ...", so each column sums only the matching factor's
        /// value.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder PubSQL = new SqlCommandBuilder(database);
            // PubSQL only gathers the column fragments, each starting with a comma. The leading
            // "select 1" keeps the select list valid even when no factor rows are found.
            SqlCommandBuilder sql = new SqlCommandBuilder(database);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='M' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet yzRecord = database.OpenDataSet(sql);
            for (int i = 0; i < yzRecord.Tables[0].Rows.Count; i++)
            {
                PubSQL.Add(",sum(decode(XLXSBJDYZZM_YZID, '" + yzRecord.Tables[0].Rows[i][0].ToString().Trim() + "', XLXSBJDYZZM_YZZ, 0)) as TZYZ_" + yzRecord.Tables[0].Rows[i][0].ToString().Trim());
            }
            // A blank selection becomes a single space, the same value Master_AfterSaveAction
            // stores for a blank key part. Single quotes are doubled because the value is
            // concatenated inside a quoted literal.
            string XLXHID = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim().Replace("'", "''");
            string XLGGID = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim().Replace("'", "''");
            string DYDJID = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim().Replace("'", "''");
            // Assigning Text replaces the gathered fragments with the full statement; the two
            // bounds are concatenated as unquoted numbers.
            PubSQL.Text = "select 1" + PubSQL.Text + " from XLXSBJDYZZM where XLXSBJDYZZM_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''") + "' and XLXSBJDYZZM_XLXHID = '" + XLXHID + "' and XLXSBJDYZZM_XLGGID = '" + XLGGID + "' and XLXSBJDYZZM_DYDJID = '" + DYDJID + "' and XLXSBJDYZZM_BJSLSX= " + txtBJSLSX.Value + " and XLXSBJDYZZM_BJSLXX= " + txtBJSLXX.Value + "";
            AddUserReportSQL("XLXSBJDYZZM", PubSQL);
            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// The maintainer fields are always read-only. In the edit, insert, append and copy states,
        /// all twenty factor boxes are disabled first and then only those named in TJYZList are
        /// re-enabled. For "BJ02|...,BJ05|...", only txtTJYZ2 and txtTJYZ5 are editable. Other
        /// states leave the boxes as the base set them.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;

            if (ControlState == TControlState.Edit || ControlState == TControlState.Insert || ControlState == TControlState.Append || ControlState == TControlState.Copy)
            {
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    txt.Enabled = false;
                }
                string YZList = PageParam.GetRTrimString("TJYZList");
                string[] yz = YZList.Split(',');
                for (int i = 0; i < yz.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // PadLeft yields BJ01 to BJ20, and the trailing bar makes the prefix match
                        // end exactly at the id.
                        string yzID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (yz[i].StartsWith(yzID))
                        {
                            txt.Enabled = true;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// On the first request the key comes from page parameters. On postback it comes from
        /// txtJGBID, txtYZID and the OLD_ hidden fields, so a reload after key fields were edited
        /// still looks up the rows as stored. Blank text key parts become a single space in both
        /// cases.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZM_JGBID", PageParam.GetRTrimString("XLXSBJDYZZM_JGBID"));
                entity.Param.Add("XLXSBJDYZZM_XLXHID", PageParam.GetRTrimString("XLXSBJDYZZM_XLXHID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZM_XLXHID"));
                entity.Param.Add("XLXSBJDYZZM_XLGGID", PageParam.GetRTrimString("XLXSBJDYZZM_XLGGID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZM_XLGGID"));
                entity.Param.Add("XLXSBJDYZZM_DYDJID", PageParam.GetRTrimString("XLXSBJDYZZM_DYDJID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJDYZZM_DYDJID"));
                entity.Param.Add("XLXSBJDYZZM_BJSLSX", PageParam.GetRTrimString("XLXSBJDYZZM_BJSLSX"));
                entity.Param.Add("XLXSBJDYZZM_BJSLXX", PageParam.GetRTrimString("XLXSBJDYZZM_BJSLXX"));
                // Selects which single factor row the base loads; it starts as FirstYZID through
                // InitControls.
                entity.Param.Add("XLXSBJDYZZM_YZID", PageParam.GetRTrimString("XLXSBJDYZZM_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSBJDYZZM_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZM_XLXHID", txtOLD_XLXHID.Value.Trim().Equals("") ? " " : txtOLD_XLXHID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZM_XLGGID", txtOLD_XLGGID.Value.Trim().Equals("") ? " " : txtOLD_XLGGID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZM_DYDJID", txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZM_BJSLSX", txtOLD_BJSLSX.Value);
                entity.Param.Add("XLXSBJDYZZM_BJSLXX", txtOLD_BJSLXX.Value);
                entity.Param.Add("XLXSBJDYZZM_YZID", txtYZID.Value.Trim());
            }

            // Must come before the lines below, which read the key fields the base has just
            // filled.
            base.LoadRecord();

            //用来记录缓存旧值
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            // These OLD_ values are what DataLogicValid's edit branch excludes, so a record never
            // conflicts with itself.
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            txtOLD_BJSLSX.Value = txtBJSLSX.Value.ToString().Trim();
            txtOLD_BJSLXX.Value = txtBJSLXX.Value.ToString().Trim();
            //把选中报价因子的值显示在右边的控件上
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            // Reads every factor row that shares the full loaded key, one row per stored factor
            // id.
            SqlCommandBuilder sql = new SqlCommandBuilder(database);
            sql.Clear();
            sql.Add(" select XLXSBJDYZZM_YZID, XLXSBJDYZZM_YZZ from XLXSBJDYZZM ");
            sql.Add(" where   XLXSBJDYZZM_JGBID=:pJGBID and XLXSBJDYZZM_XLXHID=:pXLXHID  ");
            sql.Add("     and XLXSBJDYZZM_XLGGID=:pXLGGID and XLXSBJDYZZM_DYDJID=:pDYDJID ");
            sql.Add("     and XLXSBJDYZZM_BJSLXX=:pBJSLXX and XLXSBJDYZZM_BJSLSX=:pBJSLSX ");
            sql.Add("     order by XLXSBJDYZZM_YZID");
            sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            sql.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
            sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            sql.ParamByName("pBJSLSX").Value = txtBJSLSX.Value;
            sql.ParamByName("pBJSLXX").Value = txtBJSLXX.Value;
            DataSet ds = database.OpenDataSet(sql);
            // Only ids present in TJYZList as "id|" are shown, and id BJnn goes to txtTJYZn. A row
            // BJ07 with value 1.5 sets txtTJYZ7 to 1.5; a stored id outside BJ01 to BJ20 matches
            // no box.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string Czylid = ds.Tables[0].Rows[i][0].ToString().Trim();
                double Czyzz = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][1].ToString().Trim());
                if (PageParam.GetRTrimString("TJYZList").Contains(Czylid + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        string ID = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                        if (Czylid.Equals(ID))
                            txt.Value = Czyzz;
                    }
                }
            }
        }

        /// <summary>
        /// A new record takes its JGBID from the page parameter and stamps the current user and
        /// time. When the XLXHID and XLGGID parameters are given, it also presets the model and
        /// spec.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZM_JGBID");
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID"))) this.cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLGGID"))) this.txtXLGGID.Text = PageParam.GetRTrimString("XLGGID");
        }

        /// <summary>
        /// Same stamping as a new record, but with no model or spec preset, so the key fields keep
        /// what the base copy leaves.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZM_JGBID");
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Checks run in order and the first failure shows its message and returns false. The base
        /// checks come first, then the blank-model rule, spec length, non-negative bounds and bound
        /// order, and finally one overlap query per listed factor.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

            // A blank model requires a blank spec and a blank voltage grade.
            if (cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                if (!txtXLGGID.Text.Trim().Equals("") || !cbxDYDJID.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("型号为空时规格和电压等级必须为空！");
                    return false;
                }
            }
            if (this.txtXLGGID.Text.Trim().Length > 60)
            {
                ShowMessage("规格长度不允许超过60个字符！");
                return false;
            }

            if (txtBJSLXX.Value < 0)
            {
                ShowMessage("报价数量下限--不允许为负数！");
                return false;
            }
            if (txtBJSLSX.Value < 0)
            {
                ShowMessage("报价数量上限--不允许为负数！");
                return false;
            }
            // An upper bound of zero means open-ended, so the order check is skipped. Lower 100
            // with upper 0 passes, while lower 100 with upper 50 fails.
            if (txtBJSLSX.Value != 0)
            {
                if (txtBJSLXX.Value > txtBJSLSX.Value)
                {
                    ShowMessage("报价数量下限不允许超过报价数量上限！");
                    return false;
                }
            }

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(database);

            string YZList = PageParam.GetRTrimString("TJYZList");
            string[] yz = YZList.Split(',');
            // The overlap test treats ranges as intersecting when existing lower < new upper (or
            // new upper is 0) and new lower < existing upper (or existing upper is 0). With an
            // existing 0–100, a new 100–200 passes because touching ends are allowed, while a new
            // 50–0 conflicts.
            for (int i = 0; i < yz.Length; i++)
            {
                // Insert-like states compare against every row with the same key. The edit branch
                // excludes the rows with the old key, which are the record being edited.
                if (ControlState == TControlState.Insert || ControlState == TControlState.Append || ControlState == TControlState.Copy)
                {
                    sql.Clear();
                    sql.Add("select XLXSBJDYZZM_XLXHID, XLXSBJDYZZM_XLGGID, XLXSBJDYZZM_DYDJID, XLXSBJDYZZM_BJSLXX, XLXSBJDYZZM_BJSLSX ");
                    sql.Add("from XLXSBJDYZZM ");
                    sql.Add("where XLXSBJDYZZM_JGBID=:pJGBID and XLXSBJDYZZM_YZID=:pYZID ");
                    sql.Add(" and XLXSBJDYZZM_XLXHID=:pXLXHID and XLXSBJDYZZM_XLGGID=:pXLGGID and XLXSBJDYZZM_DYDJID=:pDYDJID ");
                    sql.Add(" and ((:pBJSLSX = 0) or XLXSBJDYZZM_BJSLXX < :pBJSLSX) ");
                    sql.Add(" and ((XLXSBJDYZZM_BJSLSX = 0) or :pBJSLXX < XLXSBJDYZZM_BJSLSX) ");
                    sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    // The factor id is the text before the first bar, such as BJ03 from
                    // "BJ03|...".
                    sql.ParamByName("pYZID").Value = yz[i].Split('|')[0];
                    sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
                    sql.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
                    sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
                    sql.ParamByName("pBJSLXX").Value = txtBJSLXX.Value;
                    sql.ParamByName("pBJSLSX").Value = txtBJSLSX.Value;
                    DataSet Test = database.OpenDataSet(sql);
                    if (Test.Tables[0].Rows.Count > 0)
                    {
                        string yzInfo = "";
                        // The message shows "lower～upper" plus the unit, or "lower～--" plus the
                        // unit when the existing range is open-ended.
                        if (CMISproConvert.StrToFloat(Test.Tables[0].Rows[0]["XLXSBJDYZZM_BJSLSX"].ToString()) != 0)
                            yzInfo = Test.Tables[0].Rows[0]["XLXSBJDYZZM_BJSLXX"].ToString().Trim() + "～" + Test.Tables[0].Rows[0]["XLXSBJDYZZM_BJSLSX"].ToString().Trim() + lblBJSLDW.Text.Trim();
                        else
                            yzInfo = Test.Tables[0].Rows[0]["XLXSBJDYZZM_BJSLXX"].ToString().Trim() + "～--" + lblBJSLDW.Text.Trim() ;

                        string ggInfo="（型号："+Test.Tables[0].Rows[0]["XLXSBJDYZZM_XLXHID"].ToString().Trim()
                            +"，规格："+Test.Tables[0].Rows[0]["XLXSBJDYZZM_XLGGID"].ToString().Trim()
                            + "，电压等级：" + Test.Tables[0].Rows[0]["XLXSBJDYZZM_DYDJID"].ToString().Trim()+"）";
                        // Only the first conflicting row of the first conflicting factor is
                        // reported, and the factor is shown as its full list entry without "(X)".
                        ShowMessage(String.Format("因子{1}与已有报价数量区间【{0}】{2}的记录有交集，不允许保存！", yzInfo, yz[i].Replace("(X)", ""), ggInfo ));
                        return false;
                    }
                }
                else
                {
                    sql.Clear();
                    sql.Add("select XLXSBJDYZZM_XLXHID, XLXSBJDYZZM_XLGGID, XLXSBJDYZZM_DYDJID, XLXSBJDYZZM_BJSLXX, XLXSBJDYZZM_BJSLSX ");
                    sql.Add("from XLXSBJDYZZM ");
                    sql.Add("where XLXSBJDYZZM_JGBID=:pJGBID and XLXSBJDYZZM_YZID=:pYZID ");
                    // Leaves out the rows stored under the key captured in the txtOLD_ fields, so
                    // moving a record's range is checked only against other records.
                    sql.Add(" and not (XLXSBJDYZZM_XLXHID=:pOLDXLXHID and XLXSBJDYZZM_XLGGID=:pOLDXLGGID and XLXSBJDYZZM_DYDJID=:pOLDDYDJID ");
                    sql.Add("        and XLXSBJDYZZM_BJSLXX=:pOLDBJSLXX and XLXSBJDYZZM_BJSLSX=:pOLDBJSLSX) ");
                    sql.Add(" and XLXSBJDYZZM_XLXHID=:pXLXHID and XLXSBJDYZZM_XLGGID=:pXLGGID and XLXSBJDYZZM_DYDJID=:pDYDJID ");
                    sql.Add(" and ((:pBJSLSX = 0) or XLXSBJDYZZM_BJSLXX < :pBJSLSX) ");
                    sql.Add(" and ((XLXSBJDYZZM_BJSLSX = 0) or :pBJSLXX < XLXSBJDYZZM_BJSLSX) ");
                    sql.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    sql.ParamByName("pYZID").Value = yz[i].Split('|')[0];
                    sql.ParamByName("pOLDXLXHID").Value = txtOLD_XLXHID.Value.Trim().Equals("") ? " " : txtOLD_XLXHID.Value.Trim();
                    sql.ParamByName("pOLDXLGGID").Value = txtOLD_XLGGID.Value.Trim().Equals("") ? " " : txtOLD_XLGGID.Value.Trim();
                    sql.ParamByName("pOLDDYDJID").Value = txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim();
                    sql.ParamByName("pOLDBJSLXX").Value = txtOLD_BJSLXX.Value;
                    sql.ParamByName("pOLDBJSLSX").Value = txtOLD_BJSLSX.Value;
                    sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
                    sql.ParamByName("pXLGGID").Value = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
                    sql.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
                    sql.ParamByName("pBJSLXX").Value = txtBJSLXX.Value;
                    sql.ParamByName("pBJSLSX").Value = txtBJSLSX.Value;
                    DataSet Test = database.OpenDataSet(sql);
                    if (Test.Tables[0].Rows.Count > 0)
                    {
                        string yzInfo = "";
                        if (CMISproConvert.StrToFloat(Test.Tables[0].Rows[0]["XLXSBJDYZZM_BJSLSX"].ToString()) != 0)
                            yzInfo = Test.Tables[0].Rows[0]["XLXSBJDYZZM_BJSLXX"].ToString().Trim() + "～" + Test.Tables[0].Rows[0]["XLXSBJDYZZM_BJSLSX"].ToString().Trim() + lblBJSLDW.Text.Trim();
                        else
                            yzInfo = Test.Tables[0].Rows[0]["XLXSBJDYZZM_BJSLXX"].ToString().Trim() + "～--" + lblBJSLDW.Text.Trim();

                        string ggInfo = "（型号：" + Test.Tables[0].Rows[0]["XLXSBJDYZZM_XLXHID"].ToString().Trim()
                            + "，规格：" + Test.Tables[0].Rows[0]["XLXSBJDYZZM_XLGGID"].ToString().Trim()
                            + "，电压等级：" + Test.Tables[0].Rows[0]["XLXSBJDYZZM_DYDJID"].ToString().Trim() + "）";
                        ShowMessage(String.Format("因子{1}与已有报价数量区间【{0}】{2}的记录有交集，不允许保存！", yzInfo, yz[i].Replace("(X)", ""), ggInfo));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The delete statement removes the rows of every factor id derived from TJYZList for the
        /// loaded key, not just the one loaded factor row. isnull turns a null spec or voltage
        /// parameter into a single space, the stored blank value.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            string yzidList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZM where XLXSBJDYZZM_JGBID =:XLXSBJDYZZM_JGBID  and XLXSBJDYZZM_XLXHID=:XLXSBJDYZZM_XLXHID and XLXSBJDYZZM_XLGGID=isnull(:XLXSBJDYZZM_XLGGID,' ') and XLXSBJDYZZM_DYDJID=isnull(:XLXSBJDYZZM_DYDJID,' ') and XLXSBJDYZZM_BJSLSX=:XLXSBJDYZZM_BJSLSX and XLXSBJDYZZM_BJSLXX=:XLXSBJDYZZM_BJSLXX and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZM_YZID",yzidList);
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// Returns false without further steps when the base refuses. Otherwise the update targets
        /// rows by the OLD_ key parameters and the listed factor ids, and rewrites the key, the
        /// value and the maintainer columns.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (base.Master_BeforeSaveAction(sender, e) == false) return false;
            string yzidList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            entity.EntityTable.UpdateSql = " update XLXSBJDYZZM  set XLXSBJDYZZM_JGBID = :XLXSBJDYZZM_JGBID,  XLXSBJDYZZM_XLXHID=:XLXSBJDYZZM_XLXHID, XLXSBJDYZZM_XLGGID=isnull(:XLXSBJDYZZM_XLGGID,' '), XLXSBJDYZZM_DYDJID=isnull(:XLXSBJDYZZM_DYDJID,' '),   XLXSBJDYZZM_BJSLSX=isnull(:XLXSBJDYZZM_BJSLSX,0), XLXSBJDYZZM_BJSLXX=isnull(:XLXSBJDYZZM_BJSLXX,0),XLXSBJDYZZM_YZZ=isnull(:XLXSBJDYZZM_YZZ,0),  XLXSBJDYZZM_WHR=:XLXSBJDYZZM_WHR, XLXSBJDYZZM_WHRID=:XLXSBJDYZZM_WHRID, XLXSBJDYZZM_WHSJ=:XLXSBJDYZZM_WHSJ  where XLXSBJDYZZM_JGBID =:XLXSBJDYZZM_JGBID  and XLXSBJDYZZM_XLXHID =:OLD_XLXSBJDYZZM_XLXHID and XLXSBJDYZZM_XLGGID=:OLD_XLXSBJDYZZM_XLGGID and XLXSBJDYZZM_DYDJID=:OLD_XLXSBJDYZZM_DYDJID and XLXSBJDYZZM_BJSLSX=:OLD_XLXSBJDYZZM_BJSLSX and XLXSBJDYZZM_BJSLXX=:OLD_XLXSBJDYZZM_BJSLXX and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZM_YZID", yzidList);

            // Refreshes the maintainer, id and time shown on the form to the saving user and the
            // current time.
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

        /// <summary>
        /// Refreshes the OLD_ fields to the key just saved and resets txtYZID to FirstYZID. It then
        /// deletes the rows for this key and the listed ids and inserts one row per listed factor
        /// from its box. The stored factor values therefore end up taken from the twenty boxes. The
        /// base hook runs last.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //用来记录缓存旧值
            txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            txtOLD_XLGGID.Value = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            txtOLD_BJSLXX.Value = txtBJSLXX.Value.ToString().Trim();
            txtOLD_BJSLSX.Value = txtBJSLSX.Value.ToString().Trim();
            // Points later postback reloads at the first factor again.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
            string jgbid = txtJGBID.Value.Trim();
            string xlxhid = cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim();
            string xlggid = txtXLGGID.Text.Trim().Equals("") ? " " : txtXLGGID.Text.Trim();
            string dydjid = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(database);
            sql.Clear();
            string yzidList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            sql.Add("delete from XLXSBJDYZZM");
            sql.Add(" where XLXSBJDYZZM_JGBID=:pJGBID and XLXSBJDYZZM_XLXHID=:pXLXHID and XLXSBJDYZZM_XLGGID=:pXLGGID ");
            sql.Add("   and XLXSBJDYZZM_DYDJID=:pDYDJID and XLXSBJDYZZM_BJSLSX=:pBJSLSX and XLXSBJDYZZM_BJSLXX=:pBJSLXX ");
            sql.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZM_YZID", yzidList));
            sql.ParamByName("pJGBID").Value = jgbid;
            sql.ParamByName("pXLXHID").Value = xlxhid;
            sql.ParamByName("pXLGGID").Value = xlggid;
            sql.ParamByName("pDYDJID").Value = dydjid;
            sql.ParamByName("pBJSLSX").Value = txtBJSLSX.Value.ToString().Trim();
            sql.ParamByName("pBJSLXX").Value = txtBJSLXX.Value.ToString().Trim();
            // The delete must run before the inserts, or each listed factor would end up with two
            // rows for the same key.
            database.ExecSQL(sql);

            string TJYZList = PageParam.GetRTrimString("TJYZList");
            string[] yz = TJYZList.Split(',');
            // One timestamp is taken so every inserted row of this save carries the same
            // maintenance time.
            DateTime time = DateTime.Now;
            for (int i = 0; i < yz.Length; i++)
            {
                sql.Clear();
                sql.Add("insert into XLXSBJDYZZM(XLXSBJDYZZM_JGBID, XLXSBJDYZZM_XLXHID, XLXSBJDYZZM_XLGGID, XLXSBJDYZZM_DYDJID, XLXSBJDYZZM_BJSLSX, XLXSBJDYZZM_BJSLXX, ");
                sql.Add("                         XLXSBJDYZZM_YZID, XLXSBJDYZZM_YZZ, XLXSBJDYZZM_WHR, XLXSBJDYZZM_WHRID, XLXSBJDYZZM_WHSJ)");
                sql.Add(" values(:pJGBID, :pXLXHID, :pXLGGID, :pDYDJID, :pBJSLSX, :pBJSLXX, :pYZID, :pYZZ, :pWHR, :pWHRID, :pWHSJ)");
                sql.ParamByName("pJGBID").Value = jgbid;
                sql.ParamByName("pXLXHID").Value = xlxhid;
                sql.ParamByName("pXLGGID").Value = xlggid;
                sql.ParamByName("pDYDJID").Value = dydjid;
                sql.ParamByName("pBJSLSX").Value = txtBJSLSX.Value.ToString().Trim();
                sql.ParamByName("pBJSLXX").Value = txtBJSLXX.Value.ToString().Trim();
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = time;
                // At most one j matches an entry, since the "BJnn|" prefix is exact, so each entry
                // inserts at most one row. An entry matching no BJ01 to BJ20 inserts nothing.
                for (int j = 1; j <= 20; j++)
                {
                    string yzID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    if (yz[i].StartsWith(yzID))
                    {
                        // Stores the id without the bar, such as BJ05, which is the form
                        // LoadRecord compares against.
                        sql.ParamByName("pYZID").Value = yzID.TrimEnd('|');
                        sql.ParamByName("pYZZ").Value = txt.Value;
                        database.ExecSQL(sql);
                    }
                }
            }
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Both lists skip rows whose TYBZ is 'Y', and a null TYBZ counts as 'N'. Models are
        /// ordered by id and voltage grades by XH.
        /// </summary>
        protected override void SetComboxItems()
        {
            TComboBox.SetComboBox("DBERP", this.cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);
            base.SetComboxItems();
        }


        /// <summary>
        /// Runs only on the first request; Master_AfterSaveAction sets the same value after each
        /// save.
        /// </summary>
        private void InitControls()
        {
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// For each listed factor, the label becomes the entry text without its "BJnn|" prefix and
        /// any "(X)", followed by "：", and is HTML-encoded. The box precision depends on the
        /// entry's suffix. "BJ03|Rate(%)" gives the label "Rate(%)：" with 2 decimals, and
        /// "BJ04|Coef(X)" gives "Coef：" with 4 decimals. Boxes of unlisted factors are left
        /// untouched.
        /// </summary>
        private void SetTJYZLable()
        {
            string YZList = PageParam.GetRTrimString("TJYZList");
            string[] yz = YZList.Split(',');
            for (int i = 0; i < yz.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    string ID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txt = (gtNumTextBox)Master.ContentFormControl.FindControl("txtTJYZ" + j.ToString().Trim());
                    gtLabel lbl = (gtLabel)Master.ContentFormControl.FindControl("lblTJYZ" + j.ToString().Trim());
                    if (yz[i].StartsWith(ID))
                    {
                        string show = yz[i].Replace(ID, "").Replace("(X)", "") + "：";
                        lbl.Text = HttpUtility.HtmlEncode(show);
                        if (yz[i].EndsWith("(%)") || yz[i].EndsWith("(元)"))
                        {
                            txt.DecimalPlaces = 2;
                        }
                        else if (yz[i].EndsWith("(X)"))
                        {
                            txt.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives the base Master as MasterSingleCard so the page can reach ContentFormControl; the
        /// cast fails if the page uses another master type.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
    }
}
