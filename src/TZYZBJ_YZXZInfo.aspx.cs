/*
 * Runs a dialog that copies one factor's rows between tables XLXSJGBYZZ4 and XLXSBJDYZZ7, which
 * the page's messages call the price-table and quotation factor tables. The LY parameter fixes the
 * direction: "JGB" copies XLXSJGBYZZ4 into XLXSBJDYZZ7, and any other value copies the other way.
 * On the first request only, Page_Load stores the query parameters in hidden fields, fills the
 * list of target-side factors and preselects a default. btnQD_Click then asks for confirmation
 * across requests and, once the answer is yes, replaces the target rows inside one transaction.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.Entities
{
    public class FactorSelectPage : SingleCardBase
    {
        protected Table LayoutTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel GtLabel3;
        protected gtComboBox FactorComboBox;
        protected gtLabel SyncLabel;
        /// <summary>
        /// These hidden fields carry the first request's parameters through postbacks, where
        /// btnQD_Click reads them.
        /// </summary>
        protected HiddenField txtJGBID;
        protected HiddenField txtYZID;
        protected HiddenField FactorNameField;
        protected HiddenField txtLY;

        /// <summary>
        /// Handed to the base page as CurEntity; the handlers below write through their own SQL,
        /// not through this entity.
        /// </summary>
        private TZYZBJ_YZXZEntity entity = new TZYZBJ_YZXZEntity();

        /// <summary>
        /// Casts the page's master; the cast throws InvalidCastException if the page runs under a
        /// master of another type.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }
        /// <summary>
        /// 初始加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included: sets the page identity and dialog size
            // and turns off all nine master toolbar buttons.
            UMID = 100860031;
            this.UMName = "因子选择";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            PageHeight = 180;
            PageWidth = 420;
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;

            InitPage();
            // Parameters, the label text and the factor list are set on the first request only;
            // later requests rely on the hidden fields.
            if (!this.IsPostBack)
            {
                this.txtJGBID.Value = PageParam.GetRTrimString("JGBID");
                this.txtYZID.Value = PageParam.GetRTrimString("TJYZID");
                this.FactorNameField.Value = PageParam.GetRTrimString("TJYZMC");
                this.txtLY.Value = PageParam.GetRTrimString("LY");
                // Only an LY of exactly "JGB" selects copying into the quotation table; any other
                // value, empty included, selects the reverse.
                if (this.txtLY.Value.Equals("JGB"))
                {
                    this.SyncLabel.Text = "同步调价表数据至报价单因子调价表";
                }
                else
                {
                    this.SyncLabel.Text = "同步调价表数据至价格表因子调价表";
                }

                //// 默认同步因子
                string szMRYZID = "";
                // Looks up the default target factor, XLXSTZYZ_MRTBYZ, recorded for the current
                // factor, skipping null and blank values.
                TDatabase FPMD = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder sql = new SqlCommandBuilder(FPMD);
                sql.Clear();
                sql.Add(" select distinct XLXSTZYZ_MRTBYZ from XLXSTZYZ where isnull(XLXSTZYZ_MRTBYZ,' ') <> ' ' and XLXSTZYZ_YZID = :pYZID ");
                sql.ParamByName("pYZID").Value = this.txtYZID.Value;
                System.Data.DataSet ds = FPMD.OpenDataSet(sql);
                // A default is used only when exactly one distinct value exists; zero or several
                // leave the list with no preselection.
                if (ds.Tables[0].Rows.Count == 1)
                {
                    szMRYZID = ds.Tables[0].Rows[0]["XLXSTZYZ_MRTBYZ"].ToString().Trim();
                }
                sql.Clear();
                sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                sql.Add("  from XLXSTZYZ");
                // Lists the target side's factors: 'BJD' factors with TJYS '7' when LY is "JGB",
                // otherwise 'JZJ' factors with TJYS '4'. These match the tables btnQD_Click writes
                // to.
                if (this.txtLY.Value.Equals("JGB"))
                {
                    sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='7' ");
                }
                else
                    sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='4' ");
                sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                sql.ParamByName("pJGBID").Value = this.txtJGBID.Value;

                ds = FPMD.OpenDataSet(sql);
                this.FactorComboBox.ClearItems();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each item shows the factor name and carries the factor id as its value,
                    // which btnQD_Click reads.
                    this.FactorComboBox.Items.Add(new ListItem(
                        ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim(),
                        ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
                // Preselects the default only when the lookup above found one.
                if (!szMRYZID.Equals("")) this.FactorComboBox.SelectedValue = szMRYZID;
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes the dialog without touching the database.
            CloseWindow();
        }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // A blank selection stops here, before any confirmation is registered.
            if (this.FactorComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择调价因子！");
                return;// 不执行任何操作
            }
            string szMessage = "";
            // The question names the current factor as source and the chosen factor as target, in
            // the direction fixed by LY.
            if (this.txtLY.Value.Equals("JGB"))
            {
                szMessage = "将同步【" + this.FactorNameField.Value.Trim() + "】价格表因子调价表数据至【" + this.FactorComboBox.SelectedItem.Text.Trim() + "】报价单因子调价表，是否确认？";
            }
            else
            {
                szMessage = "将同步【" + this.FactorNameField.Value.Trim() + "】报价单因子调价表数据至【" + this.FactorComboBox.SelectedItem.Text.Trim() + "】价格表因子调价表，是否确认？";
            }
            // Confirmation spans requests. With no stored answer the handler only asks and
            // returns; the copy runs only on a call that reads "Y", and either answer calls
            // Confirm.Clear before anything else.
            Confirm.Register("IsQD", szMessage);
            Confirm.ShowBtnText = TConfirm.cBtnText.btYesNo;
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
                TDatabase FPMD = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder sql = new SqlCommandBuilder(FPMD);
                try
                {
                    // Delete and insert share one transaction, so the target rows are either fully
                    // replaced or left as they were.
                    FPMD.BeginTrans();
                    if (this.txtLY.Value.Equals("JGB"))
                    {
                        // Takes the chosen factor's table id from the first matching XLXSTZYZ row.
                        // If none exists, szBJDID stays empty and the delete and insert run with
                        // an empty table id.
                        string szBJDID = "";
                        sql.Clear();
                        sql.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS = '7' and  XLXSTZYZ_YZID = :pYZID ");
                        sql.ParamByName("pYZID").Value = this.FactorComboBox.SelectedValue.Trim();
                        System.Data.DataSet ds = FPMD.OpenDataSet(sql);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            szBJDID = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        }

                        // Clears the target's existing rows for this table id and factor first, so
                        // a repeated sync replaces the copy instead of adding duplicates.
                        sql.Clear();
                        sql.Add(" delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = :pJGBID and XLXSBJDYZZ7_YZID = :pYZID ");
                        sql.ParamByName("pJGBID").Value = szBJDID;
                        sql.ParamByName("pYZID").Value = this.FactorComboBox.SelectedValue.Trim();
                        FPMD.ExecSQL(sql);
                        sql.Clear();
                        // Copies every source row of the page's table id and current factor,
                        // keeping model, voltage level, XXJGID, ZXJMSX, ZXJMXX and factor value,
                        // and stamps the target table id, chosen factor, user and time. Example:
                        // with page JGBID A, factor F1, chosen F2 whose table id is B, rows (A,
                        // F1) become (B, F2). With no source rows the target is left empty.
                        sql.Add(" insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                        sql.Add(" select :XLXSBJDYZZ7_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,:XLXSBJDYZZ7_YZID,XLXSJGBYZZ4_YZZ,:XLXSBJDYZZ7_WHR,:XLXSBJDYZZ7_WHRID,:XLXSBJDYZZ7_WHSJ from XLXSJGBYZZ4 ");
                        sql.Add(" where XLXSJGBYZZ4_JGBID = :XLXSJGBYZZ4_JGBID and XLXSJGBYZZ4_YZID = :XLXSJGBYZZ4_YZID ");
                        sql.ParamByName("XLXSBJDYZZ7_JGBID").Value = szBJDID;
                        sql.ParamByName("XLXSBJDYZZ7_YZID").Value = this.FactorComboBox.SelectedValue.Trim();
                        sql.ParamByName("XLXSJGBYZZ4_JGBID").Value = this.txtJGBID.Value.Trim();
                        sql.ParamByName("XLXSJGBYZZ4_YZID").Value = this.txtYZID.Value.Trim();
                        sql.ParamByName("XLXSBJDYZZ7_WHR").Value = tSession.UserName;
                        sql.ParamByName("XLXSBJDYZZ7_WHRID").Value = tSession.UserId;
                        sql.ParamByName("XLXSBJDYZZ7_WHSJ").Value = System.DateTime.Now;
                        FPMD.ExecSQL(sql);
                    }
                    else
                    {
                        // Reverse direction: the same lookup, delete and copy, with the target
                        // table id taken from the chosen 'JZJ' factor and rows moving from
                        // XLXSBJDYZZ7 into XLXSJGBYZZ4.
                        string szJGBID = "";
                        sql.Clear();
                        sql.Add(" select XLXSTZYZ_JGBID,XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS = '4' and  XLXSTZYZ_YZID = :pYZID ");
                        sql.ParamByName("pYZID").Value = this.FactorComboBox.SelectedValue.Trim();
                        System.Data.DataSet ds = FPMD.OpenDataSet(sql);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            szJGBID = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                        }

                        sql.Clear();
                        sql.Add(" delete from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = :pJGBID and XLXSJGBYZZ4_YZID = :pYZID ");
                        sql.ParamByName("pJGBID").Value = szJGBID;
                        sql.ParamByName("pYZID").Value = this.FactorComboBox.SelectedValue.Trim();
                        FPMD.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ)");
                        sql.Add(" select :XLXSJGBYZZ4_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,:XLXSJGBYZZ4_YZID,XLXSBJDYZZ7_YZZ,:XLXSJGBYZZ4_WHR,:XLXSJGBYZZ4_WHRID,:XLXSJGBYZZ4_WHSJ from XLXSBJDYZZ7 ");
                        sql.Add(" where XLXSBJDYZZ7_JGBID = :XLXSBJDYZZ7_JGBID and XLXSBJDYZZ7_YZID = :XLXSBJDYZZ7_YZID ");
                        sql.ParamByName("XLXSJGBYZZ4_JGBID").Value = szJGBID;
                        sql.ParamByName("XLXSJGBYZZ4_YZID").Value = this.FactorComboBox.SelectedValue.Trim();
                        sql.ParamByName("XLXSBJDYZZ7_JGBID").Value = this.txtJGBID.Value.Trim();
                        sql.ParamByName("XLXSBJDYZZ7_YZID").Value = this.txtYZID.Value.Trim();
                        sql.ParamByName("XLXSJGBYZZ4_WHR").Value = tSession.UserName;
                        sql.ParamByName("XLXSJGBYZZ4_WHRID").Value = tSession.UserId;
                        sql.ParamByName("XLXSJGBYZZ4_WHSJ").Value = System.DateTime.Now;
                        FPMD.ExecSQL(sql);
                    }
                    // The dialog closes only after the commit succeeds.
                    FPMD.CommitTrans();
                    ShowMessage("同步成功！");
                    CloseWindow();
                }
                catch (Exception e2)
                {
                    // On any failure the error text is shown and the transaction is rolled back;
                    // CloseWindow is not called, so the dialog stays open.
                    ShowMessage(e2.Message);
                    FPMD.RollbackTrans();
                }

            }
        }
    }
}
