/*
 * Edits the factor values stored in XLXSJGBYZZ3 for one key made of JGBID, XSQYID, DTCLID, XLXHID
 * and ZXJM, with one row per factor id. The TJYZList page parameter is a comma list of entries
 * like JZ03|caption, and it decides which of the twenty numbered label and box pairs are
 * captioned, enabled, filled on load and written on save. The hidden txtOLD_ fields carry the key
 * as last loaded or saved across postbacks. On postback LoadRecord reads the record by them, and
 * DataLogicValid uses them to tell an edit's own rows from a real duplicate. Both LoadRecord and
 * Master_AfterSaveAction refresh them, and the after-save step deletes and re-inserts the listed
 * factors' rows. The report hooks pivot the same table into one column per factor.
 */
using System;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    public partial class TZYZJJ3Info : SingleCardBase
    {
        /// <summary>
        /// Carries the key parameters that LoadRecord adds before base.LoadRecord reads the record.
        /// </summary>
        TZYZJJ3 entity = new TZYZJJ3();

        /// <summary>
        /// The page's master, cast so the numbered factor controls can be found through its
        /// ContentFormControl.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

        /// <summary>
        /// Labels are captioned on every request, before the first-load check, so TJYZList captions
        /// are present on postbacks too. The material list is filled only on first load, and
        /// base.InitPage runs last, after UMID, master and entity are set.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860026;
            this.UMName = "按销售区域导体材料型号主芯截面调表价";
            base.CurMaster = Master;
            base.CurEntity = entity;
            this.PageHeight = 400;
            this.PageWidth = 500;

            SetTJYZLable();

            if (!IsPostBack)
            {
                InitControls();
            }

            base.InitPage();
        }

        /// <summary>
        /// Adds one numeric report field per XLXSTZYZ row with MXBH JZJ and TJYS 3, ordered by
        /// display order and then id. Each field name is TZYZ_ plus the trimmed factor id, e.g.
        /// JZ01 gives TZYZ_JZ01, which matches the column aliases built in ReportRecordSetAdd.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sqlMaster = new SqlCommandBuilder(database);

            sqlMaster.Add(" select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ ");
            sqlMaster.Add(" where XLXSTZYZ_MXBH = 'JZJ' ");
            sqlMaster.Add("   and XLXSTZYZ_TJYS = '3' ");
            sqlMaster.Add(" order by XLXSTZYZ_XSXH, XLXSTZYZ_YZID ");

            DataSet dataSet = database.OpenDataSet(sqlMaster);
            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
            {
                string sFieldModel = "TZYZ_" + dataSet.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sFieldCaption = dataSet.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                this.AddUserReportField("XLXSJGBYZZ3", sFieldModel, sFieldCaption, "N");
            }

            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds one pivoted row for the current key. Each factor adds a sum over decode that
        /// keeps YZZ only where YZID matches and 0 elsewhere, so a factor with no stored row reads
        /// 0.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sqlMaster = new SqlCommandBuilder(database);
            SqlCommandBuilder sqlColumn = new SqlCommandBuilder(database);

            sqlColumn.Clear();
            sqlColumn.Add(" select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            sqlColumn.Add("  from XLXSTZYZ");
            sqlColumn.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='3' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet columnSet = database.OpenDataSet(sqlColumn);

            for (int i = 0; i < columnSet.Tables[0].Rows.Count; i++)
            {
                sqlMaster.Add(string.Format(",sum(decode(XLXSJGBYZZ3_YZID, '{0}', XLXSJGBYZZ3_YZZ, 0)) as TZYZ_{0}", columnSet.Tables[0].Rows[i][0].ToString().Trim()));
            }

            // The leading select 1 absorbs the comma that each factor fragment starts with; with
            // factors JZ01 and JZ02 the text becomes select 1,sum(...'JZ01'...) as
            // TZYZ_JZ01,sum(...'JZ02'...) as TZYZ_JZ02 from XLXSJGBYZZ3 where .... An empty XSQYID
            // or XLXHID is matched as a single space, the same form that the load and save paths
            // use for those key parts.
            sqlMaster.Text = "select 1" + sqlMaster.Text + " from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID='" + EscapeSql(txtJGBID.Value.Trim()) + "' and XLXSJGBYZZ3_XSQYID='" + EscapeSql(cbxXSQYID.SelectedValue.Trim().Equals("") ? " " : cbxXSQYID.SelectedValue.Trim()) + "' and XLXSJGBYZZ3_DTCLID='" + EscapeSql(cbxDTCLID.SelectedValue.Trim()) + "' and XLXSJGBYZZ3_XLXHID='" + EscapeSql(cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : cbxXLXHID.SelectedValue.Trim()) + "' and XLXSJGBYZZ3_ZXJM=" + txtZXJM.Value.ToString() + " ";

            this.AddUserReportSQL("XLXSJGBYZZ3", sqlMaster);

            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// Maintainer name and time are disabled after the base state is applied, in every state.
        /// In New, Copy and Edit, every numbered box is disabled first so that only boxes named by
        /// TJYZList end up enabled.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;

            if (this.ControlState == TControlState.New || this.ControlState == TControlState.Copy
                || this.ControlState == TControlState.Edit)
            {
                // The range 1 to 20 matches the txtTJYZ1 to txtTJYZ20 boxes; a name that finds no
                // box is skipped.
                for (int i = 1; i <= 20; i++)
                {
                    gtNumTextBox txtTmp = this.Master.ContentFormControl.FindControl("txtTJYZ" + i) as gtNumTextBox;
                    if (txtTmp != null)
                    {
                        txtTmp.Enabled = false;
                    }
                }

                string sJZList = PageParam.GetRTrimString("TJYZList");
                string[] sArrJZ = sJZList.Split(',');
                foreach (string jzItem in sArrJZ)
                {
                    // An entry counts only if it is JZ, two digits and a bar, e.g. JZ07|caption.
                    // Int parsing drops the leading zero, so JZ07 maps to txtTJYZ7, and an index
                    // with no matching box is skipped by the null check.
                    if (jzItem.Length >= 5 && jzItem.StartsWith("JZ") && char.IsDigit(jzItem[2]) && char.IsDigit(jzItem[3]) && jzItem[4] == '|')
                    {
                        string sIdx = jzItem.Substring(2, 2);
                        int idx;
                        if (int.TryParse(sIdx, out idx))
                        {
                            gtNumTextBox txtTmp = this.Master.ContentFormControl.FindControl("txtTJYZ" + idx) as gtNumTextBox;
                            if (txtTmp != null)
                            {
                                txtTmp.Enabled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 加载主表数据
        /// </summary>
        protected override void LoadRecord()
        {
            // On first load the key comes from page parameters. On postback it comes from the
            // hidden OLD_ fields, so the record is re-read by its stored key even if the key
            // controls changed since. Both branches turn an empty XSQYID or XLXHID into a single
            // space.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSJGBYZZ3_JGBID", PageParam.GetRTrimString("XLXSJGBYZZ3_JGBID"));
                entity.Param.Add("XLXSJGBYZZ3_XSQYID", (PageParam.GetRTrimString("XLXSJGBYZZ3_XSQYID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ3_XSQYID")));
                entity.Param.Add("XLXSJGBYZZ3_DTCLID", PageParam.GetRTrimString("XLXSJGBYZZ3_DTCLID"));
                entity.Param.Add("XLXSJGBYZZ3_XLXHID", (PageParam.GetRTrimString("XLXSJGBYZZ3_XLXHID").Equals("") ? " " : PageParam.GetRTrimString("XLXSJGBYZZ3_XLXHID")));
                entity.Param.Add("XLXSJGBYZZ3_ZXJM", PageParam.GetRTrimString("XLXSJGBYZZ3_ZXJM"));
                entity.Param.Add("XLXSJGBYZZ3_YZID", PageParam.GetRTrimString("XLXSJGBYZZ3_YZID"));
            }
            else
            {
                entity.Param.Add("XLXSJGBYZZ3_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ3_XSQYID", (this.txtOLD_XSQYID.Value.Trim().Equals("") ? " " : this.txtOLD_XSQYID.Value.Trim()));
                entity.Param.Add("XLXSJGBYZZ3_DTCLID", this.txtOLD_DTCLID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ3_XLXHID", (this.txtOLD_XLXHID.Value.Trim().Equals("") ? " " : this.txtOLD_XLXHID.Value.Trim()));
                entity.Param.Add("XLXSJGBYZZ3_ZXJM", this.txtOLD_ZXJM.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ3_YZID", this.txtYZID.Value.Trim());
            }

            // The OLD_ fields are refreshed only after base.LoadRecord has set the combos and
            // ZXJM, so they hold the key that was just read.
            base.LoadRecord();

            this.txtOLD_XSQYID.Value = (this.cbxXSQYID.SelectedValue.Trim().Equals("") ? " " : this.cbxXSQYID.SelectedValue.Trim());
            this.txtOLD_DTCLID.Value = this.cbxDTCLID.SelectedValue.Trim();
            this.txtOLD_XLXHID.Value = (this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim());
            this.txtOLD_ZXJM.Value = this.txtZXJM.Value.ToString().Trim();

            // Fills the factor boxes from the stored rows. A row is used only if its id appears in
            // TJYZList followed by a bar and has the four-character JZnn form; e.g. row JZ12 with
            // YZZ 1.5 sets txtTJYZ12 to 1.5. Rows that are not listed leave their boxes unchanged.
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sqlQuery = new SqlCommandBuilder(database);

            sqlQuery.Add("select XLXSJGBYZZ3_YZID, XLXSJGBYZZ3_YZZ from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID=:pJGBID and XLXSJGBYZZ3_XSQYID=:pXSQYID and XLXSJGBYZZ3_DTCLID=:pDTCLID ");
            sqlQuery.Add(" and XLXSJGBYZZ3_XLXHID=:pXLXHID and XLXSJGBYZZ3_ZXJM=:pZXJM ");
            sqlQuery.Add(" order by XLXSJGBYZZ3_YZID");

            sqlQuery.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            sqlQuery.ParamByName("pXSQYID").Value = this.cbxXSQYID.SelectedValue.Trim().Equals("") ? " " : this.cbxXSQYID.SelectedValue.Trim();
            sqlQuery.ParamByName("pDTCLID").Value = this.cbxDTCLID.SelectedValue.Trim();
            sqlQuery.ParamByName("pXLXHID").Value = this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim();
            sqlQuery.ParamByName("pZXJM").Value = this.txtZXJM.Value;

            DataSet dataSet = database.OpenDataSet(sqlQuery);
            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
            {
                string sYZID = dataSet.Tables[0].Rows[i]["XLXSJGBYZZ3_YZID"].ToString().Trim();
                double dValue = CMISproConvert.StrToFloat(dataSet.Tables[0].Rows[i]["XLXSJGBYZZ3_YZZ"].ToString().Trim());
                if (PageParam.GetRTrimString("TJYZList").Contains(sYZID + "|"))
                {
                    if (sYZID.StartsWith("JZ") && sYZID.Length == 4)
                    {
                        string sIdx = sYZID.Substring(2, 2);
                        int idx;
                        if (int.TryParse(sIdx, out idx))
                        {
                            gtNumTextBox txtTmp = this.Master.ContentFormControl.FindControl("txtTJYZ" + idx) as gtNumTextBox;
                            if (txtTmp != null)
                            {
                                txtTmp.Value = dValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 主表增加时数据的预处理
        /// </summary>
        protected override void OnNewRecorder()
        {
            // A new record takes JGBID from the page parameter, because it is held only in a
            // hidden field, and is stamped with the session user and the current time.
            base.OnNewRecorder();

            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ3_JGBID");
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// 主表复制时数据的预处理
        /// </summary>
        protected override void OnCopyRecorder()
        {
            // Applies the same stamping as OnNewRecorder and overwrites whatever
            // base.OnCopyRecorder left in these fields.
            base.OnCopyRecorder();

            this.txtJGBID.Value = PageParam.GetRTrimString("XLXSJGBYZZ3_JGBID");
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// 保存前的数据逻辑校验
        /// </summary>
        protected override bool DataLogicValid()
        {
            // New and Copy reject the save if any row already has the full five-part key.
            if (this.ControlState == TControlState.New || this.ControlState == TControlState.Copy)
            {
                string sDataSource = "DBERP";
                string sSql = "select 1 from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID='{0}' and XLXSJGBYZZ3_XSQYID='{1}' and XLXSJGBYZZ3_DTCLID='{2}' and XLXSJGBYZZ3_XLXHID='{3}' and XLXSJGBYZZ3_ZXJM={4}";
                if (CMISproDataBase.ExistsRecord(sDataSource, string.Format(sSql, EscapeSql(this.txtJGBID.Value.Trim()), EscapeSql(this.cbxXSQYID.SelectedValue.Trim().Equals("") ? " " : this.cbxXSQYID.SelectedValue.Trim()), EscapeSql(this.cbxDTCLID.SelectedValue.Trim()), EscapeSql(this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim()), this.txtZXJM.Value)))
                {
                    ShowMessage("已存在编号相同的记录，不允许保存！");
                    return false;
                }
            }
            else
            {
                // Every other state checks the new key but leaves out rows that also equal the old
                // key, so an edit is not blocked by its own rows. For example, if a key with ZXJM
                // 10 is edited to 16 and rows at 16 exist, their ZXJM differs from 10, so the save
                // is rejected. If the key is unchanged, every match equals the old key and the
                // check passes. JGBID is not part of the inequality.
                string sDataSource = "DBERP";
                string sSql = @"select 1 from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID='{0}' and XLXSJGBYZZ3_XSQYID='{1}' and XLXSJGBYZZ3_DTCLID='{2}' and XLXSJGBYZZ3_XLXHID='{3}' and XLXSJGBYZZ3_ZXJM={4}
                                                                             and (XLXSJGBYZZ3_XSQYID<>'{5}' or XLXSJGBYZZ3_DTCLID<>'{6}' or XLXSJGBYZZ3_XLXHID<>'{7}' or XLXSJGBYZZ3_ZXJM<>{8}) ";
                if (CMISproDataBase.ExistsRecord(sDataSource, string.Format(sSql, EscapeSql(this.txtJGBID.Value.Trim()), EscapeSql(this.cbxXSQYID.SelectedValue.Trim().Equals("") ? " " : this.cbxXSQYID.SelectedValue.Trim()), EscapeSql(this.cbxDTCLID.SelectedValue.Trim()), EscapeSql(this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim()), this.txtZXJM.Value, EscapeSql(this.txtOLD_XSQYID.Value.Trim().Equals("") ? " " : this.txtOLD_XSQYID.Value.Trim()), EscapeSql(this.txtOLD_DTCLID.Value.Trim()), EscapeSql(this.txtOLD_XLXHID.Value.Trim().Equals("") ? " " : this.txtOLD_XLXHID.Value.Trim()), CMISproConvert.StrToFloat(this.txtOLD_ZXJM.Value.Trim()))))
                {
                    ShowMessage("已存在编号相同的记录，不允许保存！");
                    return false;
                }
            }

            return base.DataLogicValid();
        }

        /// <summary>
        /// 保存前置事件
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Stops when the base check fails. Otherwise it restamps maintainer and time, so the
            // saved record shows the user who saved it last.
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);

            return true;
        }

        /// <summary>
        /// 保存成功事件
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Moves the OLD_ fields to the key just saved, so the next postback's LoadRecord and
            // DataLogicValid treat it as the stored key. txtYZID, which supplies the YZID
            // parameter on postback loads, is reset from FirstYZID.
            this.txtOLD_XSQYID.Value = (this.cbxXSQYID.SelectedValue.Trim().Equals("") ? " " : this.cbxXSQYID.SelectedValue.Trim());
            this.txtOLD_DTCLID.Value = this.cbxDTCLID.SelectedValue.Trim();
            this.txtOLD_XLXHID.Value = (this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim());
            this.txtOLD_ZXJM.Value = this.txtZXJM.Value.ToString().Trim();

            this.txtYZID.Value = PageParam.GetRTrimString("FirstYZID");

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sqlOpt = new SqlCommandBuilder(database);

            // Saving replaces the listed factors' rows: each TJYZList factor's row for the current
            // key is deleted and then re-inserted from the boxes. Factors not in TJYZList keep
            // their stored rows.
            sqlOpt.Add("delete from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID=:pJGBID and XLXSJGBYZZ3_XSQYID =:pXSQYID and XLXSJGBYZZ3_DTCLID =:pDTCLID and XLXSJGBYZZ3_XLXHID=:pXLXHID and XLXSJGBYZZ3_ZXJM=:pZXJM and " + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ3_YZID", TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"))));
            sqlOpt.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
            sqlOpt.ParamByName("pXSQYID").Value = (this.cbxXSQYID.SelectedValue.Trim().Equals("")) ? " " : this.cbxXSQYID.SelectedValue.Trim();
            sqlOpt.ParamByName("pDTCLID").Value = this.cbxDTCLID.SelectedValue.Trim();
            sqlOpt.ParamByName("pXLXHID").Value = (this.cbxXLXHID.SelectedValue.Trim().Equals("")) ? " " : this.cbxXLXHID.SelectedValue.Trim();
            sqlOpt.ParamByName("pZXJM").Value = this.txtZXJM.Value;
            // The delete runs through OpenDataSet and matches the key now in the controls, not the
            // OLD_ values.
            database.OpenDataSet(sqlOpt);

            string[] sArrYZ = PageParam.GetRTrimString("TJYZList").Split(',');
            // The time is taken once, before the loop, so every inserted row gets the same WHSJ.
            DateTime curTime = DateTime.Now;
            for (int i = 0; i < sArrYZ.Length; i++)
            {
                // The SQL text and all parameters are set again for each entry.
                sqlOpt.Clear();
                sqlOpt.Add("insert into XLXSJGBYZZ3(XLXSJGBYZZ3_JGBID,XLXSJGBYZZ3_XSQYID,XLXSJGBYZZ3_DTCLID,XLXSJGBYZZ3_XLXHID,XLXSJGBYZZ3_ZXJM,XLXSJGBYZZ3_YZID,XLXSJGBYZZ3_YZZ,XLXSJGBYZZ3_WHR,XLXSJGBYZZ3_WHRID,XLXSJGBYZZ3_WHSJ)");
                sqlOpt.Add(" values(:pJGBID,:pXSQYID,:pDTCLID,:pXLXHID,:pZXJM,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");

                sqlOpt.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                sqlOpt.ParamByName("pXSQYID").Value = (this.cbxXSQYID.SelectedValue.Trim().Equals("")) ? " " : this.cbxXSQYID.SelectedValue.Trim();
                sqlOpt.ParamByName("pDTCLID").Value = this.cbxDTCLID.SelectedValue.Trim();
                sqlOpt.ParamByName("pXLXHID").Value = (this.cbxXLXHID.SelectedValue.Trim().Equals("")) ? " " : this.cbxXLXHID.SelectedValue.Trim();
                sqlOpt.ParamByName("pZXJM").Value = this.txtZXJM.Value;
                sqlOpt.ParamByName("pWHR").Value = tSession.UserName;
                sqlOpt.ParamByName("pWHRID").Value = tSession.UserId;
                sqlOpt.ParamByName("pWHSJ").Value = curTime;

                string item = sArrYZ[i];
                // Only JZnn| entries whose numbered box exists insert a row. The stored id keeps
                // both digits, so entry JZ05|caption writes YZID JZ05 with the value of txtTJYZ5.
                if (item.Length >= 5 && item.StartsWith("JZ") && char.IsDigit(item[2]) && char.IsDigit(item[3]) && item[4] == '|')
                {
                    string sIdx = item.Substring(2, 2);
                    int idx;
                    if (int.TryParse(sIdx, out idx))
                    {
                        gtNumTextBox txtTmp = this.Master.ContentFormControl.FindControl("txtTJYZ" + idx) as gtNumTextBox;
                        if (txtTmp != null)
                        {
                            sqlOpt.ParamByName("pYZID").Value = "JZ" + sIdx;
                            sqlOpt.ParamByName("pYZZ").Value = txtTmp.Value;

                            database.ExecSQL(sqlOpt);
                        }
                    }
                }
            }

            // The base after-save step runs only after this page's own delete and inserts.
            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void SetComboxItems()
        {
            // In Reload, the region list is narrowed to the selected region, and the model list to
            // one item whose text and value are both the selected id. In New, Copy and Edit, the
            // region list holds regions whose TYBZ is not Y, with null counting as not Y, and the
            // model list holds models of the selected material whose TYBZ is not Y.
            if (this.ControlState == TControlState.Reload)
            {
                TComboBox.SetComboBox("DBERP", cbxXSQYID, string.Format("select XSQY_XSQYID,XSQY_XSQYMC from XSQY where XSQY_XSQYID='{0}' order by XSQY_XSQYID ", EscapeSql(this.cbxXSQYID.SelectedValue.Trim())), false);

                // The selected id is read before ClearItems, which would otherwise remove it.
                string sXLXHID = this.cbxXLXHID.SelectedValue.Trim();
                this.cbxXLXHID.ClearItems();
                this.cbxXLXHID.Items.Add(new System.Web.UI.WebControls.ListItem(sXLXHID, sXLXHID));
            }
            else if (this.ControlState == TControlState.New || this.ControlState == TControlState.Copy || this.ControlState == TControlState.Edit)
            {
                TComboBox.SetComboBox("DBERP", cbxXSQYID, "select XSQY_XSQYID,XSQY_XSQYMC from XSQY where isnull(XSQY_TYBZ,' ')<>'Y' order by XSQY_XSQYID ", true);
                TComboBox.SetComboBox("DBERP", cbxXLXHID, string.Format("select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' and XLXHB_DTCLID='{0}' order by ID ", EscapeSql(this.cbxDTCLID.SelectedValue.Trim())), true);
            }

            base.SetComboxItems();
        }

        /// <summary>
        /// 初始化导体材料下拉框
        /// </summary>
        private void InitControls()
        {
            // The material list comes from XLDTCLB rows whose WLID is a single space; Page_Load
            // calls this only on first load.
            TComboBox.SetComboBox("DBERP", cbxDTCLID, "select XLDTCLB_DTCLID,XLDTCLB_WLMC from XLDTCLB where XLDTCLB_WLID =' ' order by XLDTCLB_DTCLID ", false);
        }

        /// <summary>
        /// Captions each listed box's label with the text after the bar and a full-width colon,
        /// e.g. JZ03|abc labels lblTJYZ3 as abc：. Labels that are not listed are left untouched.
        /// </summary>
        private void SetTJYZLable()
        {
            string sJZList = PageParam.GetRTrimString("TJYZList");
            string[] sArrJZ = sJZList.Split(',');
            foreach (string jzItem in sArrJZ)
            {
                if (jzItem.Length >= 5 && jzItem.StartsWith("JZ") && char.IsDigit(jzItem[2]) && char.IsDigit(jzItem[3]) && jzItem[4] == '|')
                {
                    string sIdx = jzItem.Substring(2, 2);
                    int idx;
                    if (int.TryParse(sIdx, out idx))
                    {
                        gtLabel lblTmp = this.Master.ContentFormControl.FindControl("lblTJYZ" + idx) as gtLabel;
                        if (lblTmp != null)
                        {
                            lblTmp.Text = jzItem.Substring(5) + "：";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the model list whenever the material changes, with the same query SetComboxItems
        /// uses, so the model choices belong to the newly selected material.
        /// </summary>
        protected void cbxDTCLID_SelectedIndexChanged(object sender, EventArgs e)
        {
            TComboBox.SetComboBox("DBERP", cbxXLXHID, string.Format("select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' and XLXHB_DTCLID='{0}' order by ID ", EscapeSql(this.cbxDTCLID.SelectedValue.Trim())), true);
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null is returned as null. The numeric ZXJM parts are formatted unquoted
        /// and do not pass through here.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
