/*
 * Runs a single-record card page that edits a set of adjustment factor values kept in XLXSJGBYZZ1.
 * Each listed factor is stored as its own row under one key made of JGBID, XLXHID, XLGGID, XLBZID
 * and DYDJID. The page parameter TJYZList, a comma-separated list of "JZnn|label" entries, decides
 * which of twenty fixed number boxes get a label, are enabled and are filled. LoadRecord takes the
 * key from page parameters on the first request and from hidden "OLD" fields on postbacks.
 * DataLogicValid checks the XLGGID text and looks for duplicate keys, and saving rewrites the key
 * through the entity's update SQL and then deletes and reinserts one row per listed factor. An
 * empty XLBZID or DYDJID is stored and matched as a single space everywhere.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.Entities
{
    /// <summary>
    /// Hooks into the SingleCardBase card lifecycle through the overrides below. State is shared
    /// between requests only through the form controls, the hidden fields and the entity's
    /// parameters and SQL.
    /// </summary>
    public class CLQDYZInfo : SingleCardBase
    {
        protected gtLabel GtLabel3;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel7;
        protected gtTextBox txtXLGGID;
        protected gtLabel GtLabel8;
        protected gtComboBox cbxST;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel1;
        protected gtTextBox txtTJDH;
        protected gtLabel lblTJYZ1;
        /// <summary>
        /// Twenty fixed slots: box n serves factor code JZnn, so txtTJYZ7 serves JZ07. Only the
        /// JZ01 to JZ20 codes named in TJYZList get a label, an enabled state, decimal places and a
        /// value.
        /// </summary>
        protected gtNumTextBox txtTJYZ1;
        protected gtLabel lblTJYZ2;
        protected gtNumTextBox txtTJYZ2;
        protected gtLabel lblTJYZ3;
        protected gtNumTextBox txtTJYZ3;
        protected gtLabel lblTJYZ4;
        protected gtNumTextBox txtTJYZ4;
        protected gtLabel lblTJYZ5;
        protected gtNumTextBox txtTJYZ5;
        protected gtLabel lblTJYZ6;
        protected gtNumTextBox txtTJYZ6;
        protected gtLabel lblTJYZ7;
        protected gtNumTextBox txtTJYZ7;
        protected gtLabel lblTJYZ8;
        protected gtNumTextBox txtTJYZ8;
        protected gtLabel lblTJYZ9;
        protected gtNumTextBox txtTJYZ9;
        protected gtLabel lblTJYZ10;
        protected gtNumTextBox txtTJYZ10;
        protected gtLabel lblTJYZ11;
        protected gtNumTextBox txtTJYZ11;
        protected gtLabel lblTJYZ12;
        protected gtNumTextBox txtTJYZ12;
        protected gtLabel lblTJYZ13;
        protected gtNumTextBox txtTJYZ13;
        protected gtLabel lblTJYZ14;
        protected gtNumTextBox txtTJYZ14;
        protected gtLabel lblTJYZ15;
        protected gtNumTextBox txtTJYZ15;
        protected gtLabel lblTJYZ16;
        protected gtNumTextBox txtTJYZ16;
        protected gtLabel lblTJYZ17;
        protected gtNumTextBox txtTJYZ17;
        protected gtLabel lblTJYZ18;
        protected gtNumTextBox txtTJYZ18;
        protected gtLabel lblTJYZ19;
        protected gtNumTextBox txtTJYZ19;
        protected gtLabel lblTJYZ20;
        protected gtNumTextBox txtTJYZ20;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// The ID of the maintaining user, filled from the session on new, copy and save.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// The JGBID part of the key; it is set from the page parameter on new and copy and is used
        /// in every key query, delete and insert below.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// The factor ID handed to the entity as XLXSJGBYZZ1_YZID on postbacks. It is taken from
        /// FirstYZID or XLXSJGBYZZ1_YZID on new, and from FirstYZID after a save.
        /// </summary>
        protected HiddenField txtYZID;
        /// <summary>
        /// The OLD hidden fields keep the key as it was last loaded or saved, carried through the
        /// form. Postbacks can then find the record, and the update SQL can match it, even after
        /// the user has edited the key controls.
        /// </summary>
        protected HiddenField txtOLD_XLXHID;
        protected HiddenField txtOLD_XLGGID;
        protected HiddenField txtOLD_XLBZID;
        protected HiddenField txtOLD_DYDJID;

        /// <summary>
        /// Receives the key parameters in LoadRecord and the delete and update SQL set before
        /// delete and save; Page_Load hands it to the base as CurEntity.
        /// </summary>
        private CLQDYZ entity = new CLQDYZ();

        /// <summary>
        /// Hides the base Master with a cast to MasterSingleCard, which gives typed access to
        /// ContentFormControl for looking up the factor boxes by ID.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Registers the module ID, title, master, entity and card size with the base page
            // before InitPage runs.
            this.UMID = 100860017;
            this.UMName = "按型号规格电压等级标准调表价";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 400;
            this.PageWidth = 500;

            // The factor labels are set on every request, postbacks included, and before InitPage.
            SetTJYZLable();
            this.InitPage();

            // The XLBZID combo items are loaded only on the first request.
            if (!IsPostBack)
            {
                this.InitControls();
            }
        }

        protected override void ReportDataSetAdd()
        {
            // Adds one numeric report field per factor whose XLXSTZYZ_MXBH is 'JZJ' and
            // XLXSTZYZ_TJYS is '1', named TZYZ_ followed by the factor ID and captioned with
            // XLXSTZYZ_YZMC. ReportRecordSetAdd produces matching column names.
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder tSql = new SqlCommandBuilder(tDatabase);
            tSql.Add(@"select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='1' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet dsMX = tDatabase.OpenDataSet(tSql);
            // For example, factor rows JZ01 and JZ02 add the fields TZYZ_JZ01 and TZYZ_JZ02 to the
            // XLXSCLQD report, in XLXSTZYZ_XSXH order.
            for (int j = 0; j < dsMX.Tables[0].Rows.Count; j++)
            {
                string piMZD = "TZYZ_" + dsMX.Tables[0].Rows[j]["XLXSTZYZ_YZID"].ToString().Trim();
                string piMZDName = dsMX.Tables[0].Rows[j]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSCLQD", piMZD, piMZDName, "N");
            }

            base.ReportDataSetAdd();
        }

        protected override void ReportRecordSetAdd()
        {

            // Builds a pivot query for the report: one summed column per factor over the rows of
            // the current key, turning the per-factor rows into a single result row.
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder tSql = new SqlCommandBuilder(tDatabase);
            SqlCommandBuilder tSql1 = new SqlCommandBuilder(tDatabase);
            tSql1.Clear();
            tSql1.Add(@"select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            tSql1.Add(
                @"  from XLXSTZYZ");
            tSql1.Add(@" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet dsMZD = tDatabase.OpenDataSet(tSql1);
            for (int j = 0; j < dsMZD.Tables[0].Rows.Count; j++)
            {
                // Each fragment starts with a comma, so the leading "select 1" added below keeps
                // the column list valid. For factors JZ01 and JZ02 the text becomes "select
                // 1,sum(decode(XLXSJGBYZZ1_YZID, 'JZ01', XLXSJGBYZZ1_YZZ, 0)) as TZYZ_JZ01,sum(...
                // 'JZ02' ...) as TZYZ_JZ02 from XLXSJGBYZZ1 where ...".
                tSql.Add(string.Format(",sum(decode(XLXSJGBYZZ1_YZID, '{0}', XLXSJGBYZZ1_YZZ, 0)) as TZYZ_{0}", dsMZD.Tables[0].Rows[j][0].ToString().Trim()));
            }

            // Assigning Text replaces the builder's content with the full statement. The key
            // values are inlined with quotes doubled by EscapeSql, and an empty XLBZID or DYDJID
            // becomes a single space to match the stored form. With no factor rows the query
            // reduces to "select 1 from ...".
            tSql.Text = "select 1" + tSql.Text + " from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID='" + EscapeSql(this.txtJGBID.Value.Trim()) + "' and XLXSJGBYZZ1_XLXHID='" + EscapeSql(this.cbxXLXHID.SelectedValue.Trim()) + "' and XLXSJGBYZZ1_XLGGID='" + EscapeSql(this.txtXLGGID.Text.Trim()) + "' and XLXSJGBYZZ1_XLBZID='" + EscapeSql(this.cbxST.SelectedValue.Trim().Equals("") ? " " : this.cbxST.SelectedValue.Trim()) + "' and XLXSJGBYZZ1_DYDJID='" + EscapeSql(this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim()) + "' ";
            this.AddUserReportSQL("XLXSCLQD", tSql);

            base.ReportRecordSetAdd();
        }
        protected override void SetControlState()
        {
            base.SetControlState();
            // The maintainer and time fields are always read-only; the code fills them from the
            // session and the clock.
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;

            // In Add, Copy and Edit, every factor box is first disabled, and then only the boxes
            // named in TJYZList are re-enabled. A factor not in the list stays locked.
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy|| this.ControlState == TControlState.Edit)
            {
                for (int i = 1; i <= 20; i++)
                {
                    // The box is looked up by its ID inside the master's content form, for example
                    // "txtTJYZ3" for i = 3.
                    gtNumTextBox gtNTB = (gtNumTextBox)this.Master.ContentFormControl.FindControl("txtTJYZ" + i);
                    gtNTB.Enabled = false;
                }

                // TJYZList entries look like "JZ05|label". Only the code before the pipe is
                // matched, and an entry whose code is outside JZ01 to JZ20 enables nothing.
                string sTJYZList = this.PageParam.GetRTrimString("TJYZList");
                string[] aszTJYZ = sTJYZList.Split(',');
                for (int j = 0; j < aszTJYZ.Length; j++)
                {
                    // The decimal places come from GetXSWS, so a factor whose XLXSTZYZ_JJFS is
                    // "JJ" shows five places and the others show two.
                    if (aszTJYZ[j].StartsWith("JZ01|"))
                    {
                        this.txtTJYZ1.DecimalPlaces = GetXSWS("JZ01");
                        this.txtTJYZ1.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ02|"))
                    {
                        this.txtTJYZ2.DecimalPlaces = GetXSWS("JZ02");
                        this.txtTJYZ2.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ03|"))
                    {
                        this.txtTJYZ3.DecimalPlaces = GetXSWS("JZ03");
                        this.txtTJYZ3.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ04|"))
                    {
                        this.txtTJYZ4.DecimalPlaces = GetXSWS("JZ04");
                        this.txtTJYZ4.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ05|"))
                    {
                        this.txtTJYZ5.DecimalPlaces = GetXSWS("JZ05");
                        this.txtTJYZ5.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ06|"))
                    {
                        this.txtTJYZ6.DecimalPlaces = GetXSWS("JZ06");
                        this.txtTJYZ6.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ07|"))
                    {
                        this.txtTJYZ7.DecimalPlaces = GetXSWS("JZ07");
                        this.txtTJYZ7.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ08|"))
                    {
                        this.txtTJYZ8.DecimalPlaces = GetXSWS("JZ08");
                        this.txtTJYZ8.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ09|"))
                    {
                        this.txtTJYZ9.DecimalPlaces = GetXSWS("JZ09");
                        this.txtTJYZ9.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ10|"))
                    {
                        this.txtTJYZ10.DecimalPlaces = GetXSWS("JZ10");
                        this.txtTJYZ10.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ11|"))
                    {
                        this.txtTJYZ11.DecimalPlaces = GetXSWS("JZ11");
                        this.txtTJYZ11.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ12|"))
                    {
                        this.txtTJYZ12.DecimalPlaces = GetXSWS("JZ12");
                        this.txtTJYZ12.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ13|"))
                    {
                        this.txtTJYZ13.DecimalPlaces = GetXSWS("JZ13");
                        this.txtTJYZ13.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ14|"))
                    {
                        this.txtTJYZ14.DecimalPlaces = GetXSWS("JZ14");
                        this.txtTJYZ14.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ15|"))
                    {
                        this.txtTJYZ15.DecimalPlaces = GetXSWS("JZ15");
                        this.txtTJYZ15.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ16|"))
                    {
                        this.txtTJYZ16.DecimalPlaces = GetXSWS("JZ16");
                        this.txtTJYZ16.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ17|"))
                    {
                        this.txtTJYZ17.DecimalPlaces = GetXSWS("JZ17");
                        this.txtTJYZ17.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ18|"))
                    {
                        this.txtTJYZ18.DecimalPlaces = GetXSWS("JZ18");
                        this.txtTJYZ18.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ19|"))
                    {
                        this.txtTJYZ19.DecimalPlaces = GetXSWS("JZ19");
                        this.txtTJYZ19.Enabled = true;
                    }
                    else if (aszTJYZ[j].StartsWith("JZ20|"))
                    {
                        this.txtTJYZ20.DecimalPlaces = GetXSWS("JZ20");
                        this.txtTJYZ20.Enabled = true;
                    }
                }
            }

        }
        protected override void LoadRecord()
        {
            // The key comes from the page parameters on the first request. On postbacks it comes
            // from the hidden fields, because the key controls may already hold edited, unsaved
            // values. An empty XLBZID or DYDJID is passed as a single space in both branches.
            if (!IsPostBack)
            {
                this.entity.Param.Add("XLXSJGBYZZ1_JGBID", PageParam.GetRTrimString("XLXSJGBYZZ1_JGBID"));
                this.entity.Param.Add("XLXSJGBYZZ1_XLXHID", PageParam.GetRTrimString("XLXSJGBYZZ1_XLXHID"));
                this.entity.Param.Add("XLXSJGBYZZ1_XLGGID", PageParam.GetRTrimString("XLXSJGBYZZ1_XLGGID"));
                this.entity.Param.Add("XLXSJGBYZZ1_XLBZID", PageParam.GetRTrimString("XLXSJGBYZZ1_XLBZID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ1_XLBZID"));
                this.entity.Param.Add("XLXSJGBYZZ1_DYDJID", PageParam.GetRTrimString("XLXSJGBYZZ1_DYDJID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ1_DYDJID"));
                this.entity.Param.Add("XLXSJGBYZZ1_YZID", PageParam.GetRTrimString("XLXSJGBYZZ1_YZID"));
            }
            else
            {
                this.entity.Param.Add("XLXSJGBYZZ1_JGBID", txtJGBID.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZ1_XLXHID", txtOLD_XLXHID.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZ1_XLGGID", txtOLD_XLGGID.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZ1_XLBZID", this.txtOLD_XLBZID.Value.Trim().Equals("") ? " " : this.txtOLD_XLBZID.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZ1_DYDJID", this.txtOLD_DYDJID.Value.Trim().Equals("") ? " " : this.txtOLD_DYDJID.Value.Trim());
                this.entity.Param.Add("XLXSJGBYZZ1_YZID", this.txtYZID.Value.Trim());
            }

            // The base load fills the bound controls from the entity; the code below reads those
            // controls back.
            base.LoadRecord();

          

            // The freshly loaded key is copied into the OLD fields. Later postbacks, the duplicate
            // check in edit mode and the update SQL all compare against this copy.
            this.txtOLD_XLXHID.Value = cbxXLXHID.SelectedValue.Trim();
            this.txtOLD_XLGGID.Value = this.txtXLGGID.Text.Trim();
            this.txtOLD_XLBZID.Value = this.cbxST.SelectedValue.Trim().Equals("") ? " " : this.cbxST.SelectedValue.Trim();
            this.txtOLD_DYDJID.Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
            
            // Reads every factor row stored under the loaded key, with the values bound as
            // parameters. Each row whose factor appears in TJYZList fills its matching box.
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder tSql = new SqlCommandBuilder(tDatabase);
            tSql.Add(@"select XLXSJGBYZZ1_YZID, XLXSJGBYZZ1_YZZ, XLXSJGBYZZ1_WHR, XLXSJGBYZZ1_WHRID, XLXSJGBYZZ1_WHSJ from XLXSJGBYZZ1 ");
            tSql.Add(@"where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_XLXHID=:pXLXHID and XLXSJGBYZZ1_XLGGID=:pXLGGID and XLXSJGBYZZ1_XLBZID=:pXLBZID and XLXSJGBYZZ1_DYDJID=:pDYDJID order by XLXSJGBYZZ1_YZID");
            tSql.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            tSql.ParamByName("pXLXHID").Value = this.cbxXLXHID.SelectedValue.Trim();
            tSql.ParamByName("pXLGGID").Value = this.txtXLGGID.Text.Trim();
            tSql.ParamByName("pXLBZID").Value = this.cbxST.SelectedValue.Trim().Equals("") ? " " : this.cbxST.SelectedValue.Trim();            
            tSql.ParamByName("pDYDJID").Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
            DataSet dsMZD = tDatabase.OpenDataSet(tSql);
            for (int j = 0; j < dsMZD.Tables[0].Rows.Count; j++)
            {
                string piMZD = dsMZD.Tables[0].Rows[j]["XLXSJGBYZZ1_YZID"].ToString().Trim();
                // XLXSJGBYZZ1_YZZ is read as text and converted by StrToFloat before it is placed
                // in the box.
                double piMZZ = CMISproConvert.StrToFloat(dsMZD.Tables[0].Rows[j]["XLXSJGBYZZ1_YZZ"].ToString().Trim());
                // The test looks for the factor ID followed by a pipe anywhere in TJYZList. For
                // example, a stored row JZ03 fills txtTJYZ3 only when the list contains "JZ03|".
                // Stored rows for factors outside the list are ignored.
                if (this.PageParam.GetRTrimString("TJYZList").Contains(piMZD + "|"))
                {
                    // The box's decimal places are set again here because SetControlState sets
                    // them only in Add, Copy and Edit.
                    if (piMZD.Equals("JZ01"))
                    {
                        this.txtTJYZ1.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ1.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ02"))
                    {
                        this.txtTJYZ2.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ2.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ03"))
                    {
                        this.txtTJYZ3.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ3.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ04"))
                    {
                        this.txtTJYZ4.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ4.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ05"))
                    {
                        this.txtTJYZ5.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ5.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ06"))
                    {
                        this.txtTJYZ6.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ6.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ07"))
                    {
                        this.txtTJYZ7.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ7.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ08"))
                    {
                        this.txtTJYZ8.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ8.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ09"))
                    {
                        this.txtTJYZ9.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ9.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ10"))
                    {
                        this.txtTJYZ10.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ10.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ11"))
                    {
                        this.txtTJYZ11.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ11.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ12"))
                    {
                        this.txtTJYZ12.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ12.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ13"))
                    {
                        this.txtTJYZ13.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ13.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ14"))
                    {
                        this.txtTJYZ14.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ14.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ15"))
                    {
                        this.txtTJYZ15.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ15.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ16"))
                    {
                        this.txtTJYZ16.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ16.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ17"))
                    {
                        this.txtTJYZ17.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ17.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ18"))
                    {
                        this.txtTJYZ18.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ18.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ19"))
                    {
                        this.txtTJYZ19.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ19.Value = piMZZ;
                    }
                    else if (piMZD.Equals("JZ20"))
                    {
                        this.txtTJYZ20.DecimalPlaces = GetXSWS(piMZD);
                        this.txtTJYZ20.Value = piMZZ;
                    }
                }
            }
        }
        protected override void OnNewRecorder()
        {
            // Runs after the base reset of the new record; it then seeds the hidden key part, the
            // factor ID and the maintainer fields.
            base.OnNewRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ1_JGBID");
            // FirstYZID takes precedence when the parameter is present at all, even if it is
            // empty; otherwise XLXSJGBYZZ1_YZID is used.
            this.txtYZID.Value = PageParam.ContainsKey("FirstYZID") ? PageParam.GetRTrimString("FirstYZID") : PageParam.GetRTrimString("XLXSJGBYZZ1_YZID");
            // The maintainer name, ID and time come from the current session and the server clock;
            // the time is formatted by ConvertTime.
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            // When YCLQDCXWSZ is "Y", the new record starts with the caller's full key already
            // filled in.
            if (PageParam.GetRTrimString("YCLQDCXWSZ") == "Y")
            {
                this.cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ1_XLXHID");
                this.txtXLGGID.Text = PageParam.GetRTrimString("XLXSJGBYZZ1_XLGGID");
                this.cbxST.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ1_XLBZID");
                this.cbxDYDJID.SelectedValue = PageParam.GetRTrimString("XLXSJGBYZZ1_DYDJID");
            }
            //参数带入型号
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("XLXHID")))
            {
                // This runs after the block above, so a non-empty XLXHID parameter overrides any
                // XLXHID preset from XLXSJGBYZZ1_XLXHID.
                this.cbxXLXHID.SelectedValue = PageParam.GetRTrimString("XLXHID");
            }
        }
        protected override void OnCopyRecorder()
        {
            // A copy keeps the key controls of the source record. Only the JGBID and the
            // maintainer fields are reset; the duplicate check in DataLogicValid then applies to
            // the copied key.
            base.OnCopyRecorder();
            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ1_JGBID");
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override bool DataLogicValid()
        {
            //局制参数（XLJGU007）：新建、修改型规XLGGID字段值时,电线编号的验证以×为准还是以*为准（A-是指*；B-是指×）
            string sXLJGU007 = base.GetOption(102579000, "XLJGU007");
            // Option XLJGU007 of module 102579000 chooses which characters XLGGID may not contain.
            // "A" rejects "*", "x" and "X"; "B" rejects "×", "x" and "X"; any other value skips
            // this check.
            if (sXLJGU007.Equals("A"))// *
            {
                if (this.txtXLGGID.Text.Contains("*") || this.txtXLGGID.Text.Contains("x") || this.txtXLGGID.Text.Contains("X"))
                {
                    ShowMessage("规格中出现*、x、X，不允许保存！");
                    return false;
                }
            }
            else if (sXLJGU007.Equals("B"))//×
            {
                if (this.txtXLGGID.Text.Contains("×") || this.txtXLGGID.Text.Contains("x") || this.txtXLGGID.Text.Contains("X"))
                {
                    ShowMessage("规格中出现×、x、X，不允许保存！");
                    return false;
                }
            }

            // Runs one duplicate check per TJYZList entry, using the factor code before the pipe.
            // The first conflict stops the save with a message.
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder tSql = new SqlCommandBuilder(tDatabase);
            string sTJYZList = this.PageParam.GetRTrimString("TJYZList");
            string[] aszTJYZ = sTJYZList.Split(',');
            for (int j = 0; j < aszTJYZ.Length; j++)
            {
                // For Add and Copy, any existing row with the same JGBID, new key and factor is a
                // conflict. An empty XLBZID or DYDJID is compared as a single space.
                if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
                {
                    string sDLTable = "DBERP";//默认是DBERP
                    string sDLSql = "select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID='{0}' and XLXSJGBYZZ1_XLXHID='{1}' and XLXSJGBYZZ1_XLGGID='{2}' and XLXSJGBYZZ1_XLBZID='{3}' and XLXSJGBYZZ1_DYDJID='{4}' and XLXSJGBYZZ1_YZID='{5}'";
                    object[] _objParameters = new object[6];
                    _objParameters[0] = EscapeSql(this.txtJGBID.Value.Trim());
                    _objParameters[1] = EscapeSql(this.cbxXLXHID.SelectedValue.Trim());
                    _objParameters[2] = EscapeSql(this.txtXLGGID.Text.Trim());
                    _objParameters[3] = EscapeSql(this.cbxST.SelectedValue.Trim().Equals("") ? " " : this.cbxST.SelectedValue.Trim());
                    _objParameters[4] = EscapeSql(this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim());
                    _objParameters[5] = EscapeSql(aszTJYZ[j].Split('|')[0]);
                    // The check runs against the "DBERP" database with the key values inlined into
                    // the SQL text, quotes doubled.
                    if (CMISproDataBase.ExistsRecord(sDLTable,string.Format(sDLSql, _objParameters)))
                    {
                        ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }
                else
                {
                    // For Edit, a row with the new key and factor counts as a conflict only if at
                    // least one of its XLXHID, XLGGID, XLBZID and DYDJID differs from the OLD key.
                    // Saving without changing the key finds no conflict. Changing XLGGID from "A"
                    // to "B" fails if a row for "B" and that factor already exists.
                    string sDLTable = "DBERP";//默认是DBERP
                    // The placeholders are out of order on purpose: {9} is the factor code, {5} to
                    // {8} are the OLD key parts, and they line up with the array filled below.
                    string sDLSql = @"select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID='{0}' and XLXSJGBYZZ1_XLXHID='{1}' and XLXSJGBYZZ1_XLGGID='{2}' and XLXSJGBYZZ1_XLBZID='{3}' and XLXSJGBYZZ1_DYDJID='{4}' and XLXSJGBYZZ1_YZID='{9}'
                                                                             and (XLXSJGBYZZ1_XLXHID<>'{5}' or XLXSJGBYZZ1_XLGGID<>'{6}' or XLXSJGBYZZ1_XLBZID<>'{7}' or XLXSJGBYZZ1_DYDJID<>'{8}') ";
                    object[] _objParameters = new object[10];
                    _objParameters[0] = EscapeSql(this.txtJGBID.Value.Trim());
                    _objParameters[1] = EscapeSql(this.cbxXLXHID.SelectedValue.Trim());
                    _objParameters[2] = EscapeSql(this.txtXLGGID.Text.Trim());
                    _objParameters[3] = EscapeSql(this.cbxST.SelectedValue.Trim().Equals("") ? " " : this.cbxST.SelectedValue.Trim());
                    _objParameters[4] = EscapeSql(this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim());
                    _objParameters[5] = EscapeSql(this.txtOLD_XLXHID.Value.Trim());
                    _objParameters[6] = EscapeSql(this.txtOLD_XLGGID.Value.Trim());
                    _objParameters[7] = EscapeSql(this.txtOLD_XLBZID.Value.Trim().Equals("") ? " " : this.txtOLD_XLBZID.Value.Trim());
                    _objParameters[8] = EscapeSql(this.txtOLD_DYDJID.Value.Trim().Equals("") ? " " : this.txtOLD_DYDJID.Value.Trim());
                    _objParameters[9] = EscapeSql(aszTJYZ[j].Split('|')[0]);
                    if (CMISproDataBase.ExistsRecord(sDLTable, string.Format(sDLSql, _objParameters)))
                    {
                        ShowMessage("已存在编号相同的记录，不允许保存！");
                        return false;
                    }
                }               
            }

            // The base validation runs only after the XLGGID text and duplicate checks have
            // passed.
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeEditAction(object sender, EventArgs e)
        {
            // Adds nothing to the base edit check.
            return base.Master_BeforeEditAction(sender, e);
        }
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // The delete statement covers only the factor IDs derived from TJYZList. It is matched
            // on the key parameters of the entity and is set before the base delete handler runs.
            string sSearchWhere = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            this.entity.EntityTable.DeleteSql = @" delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID =:XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID =:XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", sSearchWhere);
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // If the base check fails, the update SQL and maintainer fields are left untouched and
            // the save is cancelled.
            if (!base.Master_BeforeSaveAction(sender, e)) return false;

            string sSearchWhere = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            // The update moves the rows from the OLD key to the new key, limited to the listed
            // factors, and rewrites XLXSJGBYZZ1_TJDH. A null DYDJID is stored as a single space
            // through isnull.
            this.entity.EntityTable.UpdateSql = @" update XLXSJGBYZZ1  set XLXSJGBYZZ1_XLXHID= :XLXSJGBYZZ1_XLXHID, XLXSJGBYZZ1_XLGGID = :XLXSJGBYZZ1_XLGGID,  XLXSJGBYZZ1_XLBZID = :XLXSJGBYZZ1_XLBZID, XLXSJGBYZZ1_DYDJID = isnull(:XLXSJGBYZZ1_DYDJID,' '),XLXSJGBYZZ1_TJDH = :XLXSJGBYZZ1_TJDH " +
                @"  where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID =:OLD_XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID =:OLD_XLXSJGBYZZ1_XLGGID and XLXSJGBYZZ1_XLBZID=:OLD_XLXSJGBYZZ1_XLBZID  and XLXSJGBYZZ1_DYDJID=:OLD_XLXSJGBYZZ1_DYDJID and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", sSearchWhere);
            // The maintainer fields are refreshed before the save proceeds; this handler returns
            // true once the base check has passed.
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //编号规格已变更
            this.txtOLD_XLXHID.Value = this.cbxXLXHID.SelectedValue.Trim();
            // The OLD fields now take the saved key, so the next postback's LoadRecord and the
            // next edit's duplicate check and update match the record under its new key.
            this.txtOLD_XLGGID.Value = this.txtXLGGID.Text.Trim();
            this.txtOLD_XLBZID.Value = this.cbxST.SelectedValue.Trim().Equals("") ? " " : this.cbxST.SelectedValue.Trim();
            this.txtOLD_DYDJID.Value = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
            // After a save, txtYZID is reset to FirstYZID, which is an empty string when that
            // parameter is absent.
            this.txtYZID.Value = this.PageParam.GetRTrimString("FirstYZID");
           
            // These local copies of the key, with an empty XLBZID or DYDJID turned into a single
            // space, feed both the delete and the inserts that follow.
            string sJGBID = this.txtJGBID.Value.Trim();
            string sXLXHID = this.cbxXLXHID.SelectedValue.Trim();
            string sXLGGID = this.txtXLGGID.Text.Trim();
            string sXLBZID = this.cbxST.SelectedValue.Trim().Equals("") ? " " : this.cbxST.SelectedValue.Trim();
            string sDYDJID = this.cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : this.cbxDYDJID.SelectedValue.Trim();
            
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder tSql = new SqlCommandBuilder(tDatabase);
            tSql.Clear();
            string sSearchWhere = TZYZBJAInfo.GetYZIDList(this.PageParam.GetRTrimString("TJYZList"));
            // Clears the rows under the new key for the listed factors, then rebuilds them from
            // the boxes. Each factor that passes the entry check below ends with exactly one row
            // holding the box's value.
            tDatabase.ExecSQL(string.Format("delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID='{0}' and XLXSJGBYZZ1_XLXHID='{1}' and XLXSJGBYZZ1_XLGGID='{2}' and XLXSJGBYZZ1_XLBZID='{3}' and XLXSJGBYZZ1_DYDJID='{4}' and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_YZID", sSearchWhere),
               EscapeSql(sJGBID), EscapeSql(sXLXHID), EscapeSql(sXLGGID), EscapeSql(sXLBZID.Equals("") ? " " : sXLBZID), EscapeSql(sDYDJID.Equals("") ? " " : sDYDJID)));

            string sTJYZList = this.PageParam.GetRTrimString("TJYZList");
            string[] aszTJYZ = sTJYZList.Split(',');
            // One timestamp is taken before the loop, so every row inserted by this save carries
            // the same XLXSJGBYZZ1_WHSJ.
            DateTime dNow = DateTime.Now;
            for (int j = 0; j < aszTJYZ.Length; j++)
            {
                // The same builder is reused: it is cleared and all its parameters are bound again
                // on each pass.
                tSql.Clear();               
                tSql.Add(@"insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                tSql.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pTJDH,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                tSql.ParamByName("pJGBID").Value = sJGBID;
                tSql.ParamByName("pXLXHID").Value = sXLXHID;
                tSql.ParamByName("pXLGGID").Value = sXLGGID;
                tSql.ParamByName("pXLBZID").Value = sXLBZID.Equals("") ? " " : sXLBZID;
                tSql.ParamByName("pDYDJID").Value = sDYDJID.Equals("") ? " " : sDYDJID;
                tSql.ParamByName("pTJDH").Value = this.txtTJDH.Text.Trim();
                tSql.ParamByName("pWHR").Value = this.tSession.UserName;
                tSql.ParamByName("pWHRID").Value = this.tSession.UserId;
                tSql.ParamByName("pWHSJ").Value = dNow;

                string szTJYZ = aszTJYZ[j];
                // Only entries shaped "JZ", two digits and a pipe are inserted. For example,
                // "JZ07|label" gives "07" and then 7, which is within 1 to 20, so YZID "JZ07" is
                // written with the value of txtTJYZ7. "JZ00|..." and "JZ21|..." fail the range
                // test and are skipped.
                if (szTJYZ.Length >= 5 && szTJYZ.StartsWith("JZ") && char.IsDigit(szTJYZ[2]) && char.IsDigit(szTJYZ[3]) && szTJYZ[4] == '|')
                {
                    string diaoSheng = szTJYZ.Substring(2, 2);
                    int revise;
                    if (int.TryParse(diaoSheng, out revise) && revise >= 1 && revise <= 20)
                    {
                        string newYzid = "JZ" + diaoSheng;
                        tSql.ParamByName("pYZID").Value = newYzid;

                        // The int 7, not the string "07", forms the control ID, which matches the
                        // field txtTJYZ7. The insert runs only when a gtNumTextBox with that ID
                        // exists.
                        Control ctrlReviseTextBox = this.Master.ContentFormControl.FindControl("txtTJYZ" + revise);
                        if (ctrlReviseTextBox != null && ctrlReviseTextBox is gtNumTextBox)
                        {
                            double value = ((gtNumTextBox)ctrlReviseTextBox).Value;
                            tSql.ParamByName("pYZZ").Value = value;
                            tDatabase.ExecSQL(tSql);
                        }
                    }
                }
            }
            // The base after-save handler runs only after all inserts have been executed.
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void SetComboxItems()
        {
            // In Delete state each combo is reduced to one item, its current value, used as both
            // text and value, so the record shown keeps its values without loading the full lists.
            if (this.ControlState == TControlState.Delete)
            {
                string sXLXHID = this.cbxXLXHID.SelectedValue.Trim();
                this.cbxXLXHID.ClearItems();
                this.cbxXLXHID.Items.Add(new ListItem(sXLXHID, sXLXHID));

                string sDYDJID = this.cbxDYDJID.SelectedValue.Trim();
                this.cbxDYDJID.ClearItems();
                this.cbxDYDJID.Items.Add(new ListItem(sDYDJID, sDYDJID));
            }
            else if (this.ControlState == TControlState.Copy || this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit)
            {
                // For Add, Copy and Edit, the XLXHID combo lists every XLXHB entry whose
                // XLXHB_TYBZ is not 'Y', and a null XLXHB_TYBZ counts as 'N'. The DYDJID combo
                // lists the distinct XLDYDJB IDs under the same rule.
                TComboBox.SetComboBox("DBERP", this.cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
                TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID ", true);                          
            }
            base.SetComboxItems();
        }

        private void InitControls()
        {
            string sBJDID = "";
         
            // BJDID comes from the calling page; when it is present, XLBZIDs used in that quote's
            // XLXSBJYLZD details are also offered.
            sBJDID = PageParam.GetRTrimString("BJDID");//通过报价页面传过来的编辑单ID以获取对应的绝缘电线备料单里的备料
          
            if (!sBJDID.Equals(""))
            {
                // Combines the XLBZ rows whose ID is shorter than ten characters with the XLBZIDs
                // referenced by detail rows of the quote. The outer DISTINCT removes IDs found in
                // both, and the result is ordered by ID.
                string sql = " SELECT DISTINCT XLBZ_XLBZID, XLBZ_XLBZLXMC FROM ( SELECT XLBZ_XLBZID, XLBZ_XLBZLXMC FROM XLBZ WHERE 1=1 AND LEN(XLBZ_XLBZID) < 10";
                sql += "  UNION ALL SELECT DISTINCT XLXSBJYLZDMX_XLBZID AS XLBZ_XLBZID, XLBZ_XLBZLXMC FROM XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZDMX_SQDH=XLXSBJYLZD_SQDH LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSBJYLZDMX_XLBZID WHERE XLXSBJYLZD_BJDID ='" + EscapeSql(sBJDID) + "')  T ORDER BY  XLBZ_XLBZID";
                TComboBox.SetComboBox("DBERP", cbxST, sql, true);
            }
            else
            {
                // Without a BJDID, only XLBZ rows with IDs shorter than ten characters are
                // offered, ordered by XLBZ_PX and then ID.
                TComboBox.SetComboBox("DBERP", cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 and len(XLBZ_XLBZID)<10 order by XLBZ_PX,XLBZ_XLBZID", true);
            }
        }
        private void SetTJYZLable()
        {
            string sTJYZList = this.PageParam.GetRTrimString("TJYZList");
            string[] aszTJYZ = sTJYZList.Split(',');
            // Each entry's label is the text after its code, HTML-encoded, followed by a
            // full-width colon. "JZ02|abc" labels lblTJYZ2 as "abc：". Replace removes every
            // occurrence of the "JZnn|" text, not only the leading one.
            for (int j = 0; j < aszTJYZ.Length; j++)
            {
                if (aszTJYZ[j].StartsWith("JZ01|"))
                {
                    this.lblTJYZ1.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ01|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ02|"))
                {
                    this.lblTJYZ2.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ02|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ03|"))
                {
                    this.lblTJYZ3.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ03|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ04|"))
                {
                    this.lblTJYZ4.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ04|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ05|"))
                {
                    this.lblTJYZ5.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ05|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ06|"))
                {
                    this.lblTJYZ6.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ06|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ07|"))
                {
                    this.lblTJYZ7.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ07|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ08|"))
                {
                    this.lblTJYZ8.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ08|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ09|"))
                {
                    this.lblTJYZ9.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ09|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ10|"))
                {
                    this.lblTJYZ10.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ10|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ11|"))
                {
                    this.lblTJYZ11.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ11|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ12|"))
                {
                    this.lblTJYZ12.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ12|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ13|"))
                {
                    this.lblTJYZ13.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ13|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ14|"))
                {
                    this.lblTJYZ14.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ14|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ15|"))
                {
                    this.lblTJYZ15.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ15|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ16|"))
                {
                    this.lblTJYZ16.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ16|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ17|"))
                {
                    this.lblTJYZ17.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ17|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ18|"))
                {
                    this.lblTJYZ18.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ18|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ19|"))
                {
                    this.lblTJYZ19.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ19|", "")) + "：";
                }
                else if (aszTJYZ[j].StartsWith("JZ20|"))
                {
                    this.lblTJYZ20.Text = HttpUtility.HtmlEncode(aszTJYZ[j].Replace("JZ20|", "")) + "：";
                }
            }
        }
        /// <summary>
        /// Returns the number of decimal places for a factor's box: 2, or 5 when the factor's JJFS
        /// is "JJ".
        /// </summary>
        private int GetXSWS(string sYZID)
        {
            // Each call queries XLXSTZYZ once. A factor with no row for MXBH 'JZJ' and TJYS '1'
            // keeps the value of 2.
            int nXSWS = 2;
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder tSql = new SqlCommandBuilder(tDatabase);
            tSql.Clear();
            tSql.Add(@"select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            tSql.Add(
                @"  from XLXSTZYZ");
            tSql.Add(@" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='1' ");
            tSql.Add(@" and XLXSTZYZ_YZID = :pYZID ");
            tSql.ParamByName("pYZID").Value = sYZID;
            DataSet dsMZD = tDatabase.OpenDataSet(tSql);
            if (dsMZD.Tables[0].Rows.Count > 0)
            {
                if (dsMZD.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    nXSWS = 5;             
            }
            return nXSWS;
        }
        /// <summary>
        /// Doubles single quotes for values inlined into SQL text, so O'Brien becomes O''Brien;
        /// null gives "". Queries with bound parameters in this class do not use it.
        /// </summary>
        private static string EscapeSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// Builds an input table for the 'JZJ' factors with TJYS '1', two factors per table row, in
        /// XLXSTZYZ_XSXH order. Each factor's box has the ID "txt_" plus its factor ID and carries
        /// the factor ID in its NAME attribute.
        /// </summary>
        public void CreateTZYZMaster(CMISproSession tSession, HtmlGenericControl divTop)
        {
            Table TblJYD = new Table();
            TblJYD.ID = "TblJYD";
            TblJYD.HorizontalAlign = HorizontalAlign.Left;
            TblJYD.CellPadding = 0;
            TblJYD.CellSpacing = 0;

            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder tSql = new SqlCommandBuilder(tDatabase);
            tSql.Add(@"select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS from XLXSTZYZ ");
            tSql.Add(" where XLXSTZYZ_MXBH='JZJ' ");
            tSql.Add("   and XLXSTZYZ_TJYS='1' ");
            tSql.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet dsMZD = tDatabase.OpenDataSet(tSql);
            // With no factor rows, no table is added to divTop.
            if (dsMZD.Tables[0].Rows.Count > 0)
            {
                // The row count is halved with integer division before Math.Floor, so 5 factors
                // give two paired rows (factors 0 and 1, then 2 and 3), and the block after the
                // loop adds factor 4 alone.
                for (int j = 0; j < Math.Floor((double)(dsMZD.Tables[0].Rows.Count / 2)); j++)
                {
                    TableRow TR = new TableRow();
                    TR.Height = Unit.Pixel(35);

                    string yzID1 = dsMZD.Tables[0].Rows[2 * j]["XLXSTZYZ_YZID"].ToString().Trim();
                    string yzName1 = dsMZD.Tables[0].Rows[2 * j]["XLXSTZYZ_YZMC"].ToString().Trim();
                    string diaoShengFangShi = dsMZD.Tables[0].Rows[2 * j]["XLXSTZYZ_JJFS"].ToString().Trim();

                    TableCell TC1 = new TableCell();
                    TC1.Style.Add(HtmlTextWriterStyle.Width, "90px");
                    TC1.HorizontalAlign = HorizontalAlign.Right;
                    TC1.Text = yzName1.Trim() + "：";
                    TR.Cells.Add(TC1);

                    TableCell TC2 = new TableCell();
                    TC2.HorizontalAlign = HorizontalAlign.Center;
                    gtNumTextBox txt1 = new gtNumTextBox();
                    txt1.Width = Unit.Pixel(80);
                    txt1.ID = string.Format("txt_{0}", yzID1);
                    // In the first column, a factor whose XLXSTZYZ_JJFS is "JJ" gets five decimal
                    // places and any other factor gets two.
                    if (diaoShengFangShi.Equals("JJ"))
                    {
                        txt1.DecimalPlaces = 5;
                    }
                    else
                        txt1.DecimalPlaces = 2;
                    txt1.Attributes.Add("NAME", yzID1);
                    TC2.Controls.Add(txt1);
                    TC2.HorizontalAlign = HorizontalAlign.Center;
                    TR.Controls.Add(TC2);

                    //单位
                    TableCell TC3 = new TableCell();
                    TC3.Style.Add(HtmlTextWriterStyle.Width, "84px");
                    TC3.HorizontalAlign = HorizontalAlign.Left;
                    // The unit cell shows "(元)" for "JJ" and "(%)" for "JD" or "KD"; any other
                    // XLXSTZYZ_JJFS value leaves it blank.
                    if (diaoShengFangShi.Equals("JJ"))
                        TC3.Text = "(元)";
                    else if (diaoShengFangShi.Equals("JD") || diaoShengFangShi.Equals("KD"))
                        TC3.Text = "(%)";
                    TR.Cells.Add(TC3);

                    string yzID2 = dsMZD.Tables[0].Rows[2 * j + 1]["XLXSTZYZ_YZID"].ToString().Trim();
                    string yzName2 = dsMZD.Tables[0].Rows[2 * j + 1]["XLXSTZYZ_YZMC"].ToString().Trim();
                    string diaoShengFangShi1 = dsMZD.Tables[0].Rows[2 * j + 1]["XLXSTZYZ_JJFS"].ToString().Trim();

                    TableCell TC4 = new TableCell();
                    TC4.Style.Add(HtmlTextWriterStyle.Width, "98px");
                    TC4.HorizontalAlign = HorizontalAlign.Right;
                    TC4.Text = yzName2.Trim() + "：";
                    TR.Cells.Add(TC4);

                    TableCell TC5 = new TableCell();
                    TC5.HorizontalAlign = HorizontalAlign.Center;
                    gtNumTextBox txt2 = new gtNumTextBox();
                    txt2.Width = Unit.Pixel(80);
                    txt2.ID = string.Format("txt_{0}", yzID2);
                    if (diaoShengFangShi1.Equals("JJ"))
                    {
                        txt2.DecimalPlaces = 5;
                    }
                    else
                        txt2.DecimalPlaces = 5;
                    txt2.Attributes.Add("NAME", yzID2);
                    TC5.Controls.Add(txt2);
                    TC5.HorizontalAlign = HorizontalAlign.Center;
                    TR.Controls.Add(TC5);

                    //单位
                    TableCell TC6 = new TableCell();
                    TC6.Style.Add(HtmlTextWriterStyle.Width, "20px");
                    TC6.HorizontalAlign = HorizontalAlign.Left;
                    if (diaoShengFangShi1.Equals("JJ"))
                        TC6.Text = "(元)";
                    else if (diaoShengFangShi1.Equals("JD") || diaoShengFangShi1.Equals("KD"))
                        TC6.Text = "(%)";
                    TR.Cells.Add(TC6);

                    TblJYD.Rows.Add(TR);
                }
                // An odd count leaves the last factor unpaired; it is placed in a row of its own
                // with the first-column layout.
                if (dsMZD.Tables[0].Rows.Count % 2 != 0)
                {
                    string yzID1 = dsMZD.Tables[0].Rows[dsMZD.Tables[0].Rows.Count - 1]["XLXSTZYZ_YZID"].ToString().Trim();
                    string yzName1 = dsMZD.Tables[0].Rows[dsMZD.Tables[0].Rows.Count - 1]["XLXSTZYZ_YZMC"].ToString().Trim();
                    string diaoShengFangShi1 = dsMZD.Tables[0].Rows[dsMZD.Tables[0].Rows.Count - 1]["XLXSTZYZ_JJFS"].ToString().Trim();

                    TableRow TR = new TableRow();
                    TR.Height = Unit.Pixel(35);
                    TableCell TC1 = new TableCell();
                    TC1.Style.Add(HtmlTextWriterStyle.Width, "90px");
                    TC1.HorizontalAlign = HorizontalAlign.Right;
                    TC1.Text = yzName1.Trim() + "：";
                    TR.Cells.Add(TC1);

                    TableCell TC2 = new TableCell();
                    TC2.HorizontalAlign = HorizontalAlign.Center;
                    gtNumTextBox txt1 = new gtNumTextBox();
                    txt1.Width = Unit.Pixel(80);
                    txt1.ID = string.Format("txt_{0}", yzID1);
                    if (diaoShengFangShi1.Equals("JJ"))
                    {
                        txt1.DecimalPlaces = 5;
                    }
                    else
                        txt1.DecimalPlaces = 5;
                    txt1.Attributes.Add("NAME", yzID1);
                    TC2.Controls.Add(txt1);
                    TC2.HorizontalAlign = HorizontalAlign.Center;
                    TR.Controls.Add(TC2);

                    //单位
                    TableCell TC3 = new TableCell();
                    TC3.Style.Add(HtmlTextWriterStyle.Width, "84px");
                    TC3.HorizontalAlign = HorizontalAlign.Left;
                    if (diaoShengFangShi1.Equals("JJ"))
                        TC3.Text = "(元)";
                    else if (diaoShengFangShi1.Equals("JD") || diaoShengFangShi1.Equals("KD"))
                        TC3.Text = "(%)";
                    TR.Cells.Add(TC3);

                    TblJYD.Rows.Add(TR);
                }
                // The table is attached to divTop only after all its rows are built.
                divTop.Controls.Add(TblJYD);
            }
        }

    }
}
