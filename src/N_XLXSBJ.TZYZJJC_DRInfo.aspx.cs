/*
 * Dialog page that imports Excel rows into XLXSJGBYZZC for the JGBID passed in the page parameters
 * and for the factor chosen in FactorComboBox. The first load fills that combo box from XLXSTZYZ.
 * btnQD_Click then reads the uploaded file, checks the header names with ExcelColumnValid, and
 * updates or inserts one record per row through InsertYZZC. All of this runs in one transaction.
 * On success the owner page's refresh button is clicked and the dialog closes; the temporary
 * upload is deleted whether the import succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPROAS;
using System.Collections.Generic;

namespace BraraRia.Entities
{
    public class TZYZJJC_DRInfo : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected Table LayoutTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel GtLabel2;
        protected gtComboBox FactorComboBox;
        protected gtLabel FileLabel;
        protected gtAsyncFileUpload fupdPost;
        protected gtCheckBox InsertCheckBox;
        protected gtLabel GtLabel1;

        protected Label lblTitle;
        protected HiddenField txtJGBID;

		/// <summary>
		/// Handed to the base card page as CurEntity.
		/// </summary>
		FactorCostEntity entity = new FactorCostEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860166;
            UMName = "按产品特性调表价";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 210;
            PageWidth = 420;

            // Every standard master toolbar action is disabled; the page acts only through its own
            // confirm and cancel handlers.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // The upload goes to a temp directory and is limited to XLS/XLSX. btnQD_Click deletes
            // it in its finally block.
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.TEMP_DIR;
            fupdPost.Filter = "XLS,XLSX";


            Title = "导入Excel文件";

            InitPage();
            if (!IsPostBack)
            {

			    GtLabel1.Text = "Excel栏目依次为：产品特性、主芯截面、调价因子";

                // JGBID is kept in a hidden field so it survives postbacks, and later queries read
                // it from there rather than from the page parameters. Inserting new rows defaults
                // to on.
                this.txtJGBID.Value = PageParam.GetRTrimString("JGBID");
                this.InsertCheckBox.Value = "Y";

                TDatabase db1 = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder sSQL1 = new SqlCommandBuilder(db1);
                sSQL1.Clear();
                sSQL1.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                sSQL1.Add("  from XLXSTZYZ");
                sSQL1.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='C' ");
                sSQL1.Add(" and XLXSTZYZ_JGBID = :pJGBID");
                sSQL1.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                sSQL1.ParamByName("pJGBID").Value = this.txtJGBID.Value;
                DataSet ds1 = db1.OpenDataSet(sSQL1);
                FactorComboBox.ClearItems();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    string sSXFHValue = "";
                    // Unit suffix by JJFS: "JJ" gives "(元)", "JD" or "KD" gives "(%)", anything
                    // else gives none. For example, YZMC "F" with JJFS "KD" is shown as "F(%)"
                    // with value YZID.
                    if (ds1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    {
                        sSXFHValue = "(元)";
                    }
                    else if (ds1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || ds1.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                    {
                        sSXFHValue = "(%)";
                    }
                    FactorComboBox.Items.Add(new ListItem(ds1.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sSXFHValue, ds1.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
                // A lone factor is preselected so the user need not choose it.
                if(ds1.Tables[0].Rows.Count == 1)
                {
                    FactorComboBox.SelectedValue = ds1.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                }
		    }

        }

        /// <summary>
        /// The two checks run before any database work. After that, the whole file is read,
        /// validated and written inside one transaction, so any failing row rolls back every
        /// earlier row.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            if(FactorComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择待设置的调价因子！");
                return;
            }

		    if(fupdPost.FilePath.Equals(""))
		    {
		       ShowMessage("请选择需要导入的文件！");
		       return;
		    }

           
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sSQL = new SqlCommandBuilder(db);

            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                db.BeginTrans();

                DataSet ds = new DataSet();

                // The Excel reader depends on process bitness. The non-32-bit path goes through
                // ReadWJ, which turns a reader error message into an exception.
                if (AppRuntime.BitType == AppBitType.Bit32)
                {
                    ds = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                }
                else
                {
                    ReadWJ(fupdPost.FilePath, ref ds);
                }

                // Headers are checked before any row is written.
                ExcelColumnValid(ds);

                InsertYZZC(db,sSQL, ds);


                db.CommitTrans();
                ShowMessage("导入成功！");

                // The owner's button ID comes in as the btnRefreshCID page parameter; clicking it
                // refreshes the owner before this dialog closes.
                DialogOperationScript script = new DialogOperationScript(this);
                script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                script.CloseSelf();

                script.Execute();
               
            }
            catch (Exception except)
            {
                // Row-level exceptions carry the sheet row number, and that message is shown to
                // the user.
                lblTitle.Text = "";
                db.RollbackTrans();
                ShowMessage(except.Message);
            }
            finally
            {
                // Runs on both success and failure, so the temp upload never outlives the request.
                if (!fupdPost.FilePath.Trim().Equals("") && File.Exists(fupdPost.FilePath.Trim())) File.Delete(fupdPost.FilePath.Trim());
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// 插入因子价格
        /// </summary>
        private void InsertYZZC(TDatabase dberp, SqlCommandBuilder sSQL,DataSet ds)
        {
            // Starts at 2 so messages match spreadsheet rows when the first sheet row holds the
            // headers, as ExcelColumnValid expects.
            int iIndex = 2;
            foreach (DataRow Row in ds.Tables[0].Rows)
            {
                string sCPTX = sGetCellTest(Row, 0).Trim();
                string sZXJM = sGetCellTest(Row, 1).Trim();

                double fZXJM;

                double dYZZ;
                
                fZXJM = CMISproConvert.StrToFloat(sZXJM);
                dYZZ = CMISproConvert.StrToFloat(sGetCellTest(Row, 2), 0);


                // A blank CPTX aborts the whole import.
                if (sCPTX.Trim().Equals(""))
                {
                    throw new Exception("第" + iIndex + "行产品特性为空！");
                }

                sSQL.Clear();
                // CPTX must exist in XLXHB with TYBZ not 'Y'; a null TYBZ counts as 'N', so such
                // rows are accepted.
                sSQL.Add("select 1 from XLXHB where XLXHB_XLTXID=:pCPTX and ISNULL(XLXHB_TYBZ,'N') <> 'Y' ");
                sSQL.ParamByName("pCPTX").Value = sCPTX;
                if (dberp.OpenDataSet(sSQL).Tables[0].Rows.Count == 0)
                {
                    throw new Exception("第" + iIndex + "行产品特性[" + sCPTX + "]不存在或已停用！");
                }

                // ZXJM must be positive; "0" or "-1" aborts the import.
                if (fZXJM <= 0)
                {
                    throw new Exception("第" + iIndex + "行主芯截面[" + sZXJM + "]不合法！");
                }
                // A record is keyed by JGBID, CPTX, ZXJM and YZID. An existing key is updated; a
                // missing key is inserted only when InsertCheckBox is checked.
                sSQL.Clear();
                sSQL.Add("select 1 from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:pJGBID and XLXSJGBYZZC_CPTX=:pCPTX and XLXSJGBYZZC_ZXJM=:pZXJM and XLXSJGBYZZC_YZID=:pYZID");
                sSQL.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                sSQL.ParamByName("pCPTX").Value = sCPTX;
                sSQL.ParamByName("pZXJM").Value = fZXJM;
                sSQL.ParamByName("pYZID").Value = FactorComboBox.SelectedValue.Trim();
                if (dberp.OpenDataSet(sSQL).Tables[0].Rows.Count == 0)
                {
                    // When unchecked, rows with no existing record are skipped silently rather
                    // than reported.
                    if(InsertCheckBox.Checked==true)
                    { 
                        sSQL.Clear();
                        sSQL.Add("insert into XLXSJGBYZZC(XLXSJGBYZZC_JGBID,XLXSJGBYZZC_CPTX,XLXSJGBYZZC_ZXJM,XLXSJGBYZZC_YZID,XLXSJGBYZZC_YZZ,XLXSJGBYZZC_WHR,XLXSJGBYZZC_WHRID,XLXSJGBYZZC_WHSJ)");
                        sSQL.Add(" values(:pJGBID,:pCPTX,:pZXJM,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                        sSQL.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                        sSQL.ParamByName("pCPTX").Value = sCPTX;
                        sSQL.ParamByName("pZXJM").Value = fZXJM;
                        sSQL.ParamByName("pYZID").Value = FactorComboBox.SelectedValue.Trim();
                        sSQL.ParamByName("pYZZ").Value = dYZZ;
                        sSQL.ParamByName("pWHR").Value = this.tSession.UserName;
                        sSQL.ParamByName("pWHRID").Value = this.tSession.UserId;
                        // The maintenance time is the web server's clock, not the database's.
                        sSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sSQL);
                    }
                }
                else
                {
                    sSQL.Clear();
                    sSQL.Add("update XLXSJGBYZZC set XLXSJGBYZZC_YZZ = :pYZZ,XLXSJGBYZZC_WHR = :pWHR,XLXSJGBYZZC_WHRID =:pWHRID,XLXSJGBYZZC_WHSJ =:pWHSJ ");
                    sSQL.Add(" where XLXSJGBYZZC_JGBID=:pJGBID");
                    sSQL.Add("   and XLXSJGBYZZC_CPTX=:pCPTX");
                    sSQL.Add("   and XLXSJGBYZZC_ZXJM=:pZXJM");
                    sSQL.Add("   and XLXSJGBYZZC_YZID=:pYZID");
                    sSQL.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    sSQL.ParamByName("pCPTX").Value = sCPTX;
                    sSQL.ParamByName("pZXJM").Value = fZXJM;
                    sSQL.ParamByName("pYZID").Value = FactorComboBox.SelectedValue.Trim();
                    sSQL.ParamByName("pYZZ").Value = dYZZ;
                    sSQL.ParamByName("pWHR").Value = this.tSession.UserName;
                    sSQL.ParamByName("pWHRID").Value = this.tSession.UserId;
                    sSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(sSQL);
                }
                // Advanced only after a row is fully processed, so any error names the row that
                // failed.
                iIndex++;
            }
        }

        /// <summary>
        /// 验证列是否正确
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            // Expected headers by position. The third is the selected factor's display text
            // including its unit suffix, for example "F(%)", so the sheet header must carry the
            // suffix too.
            Dictionary<string, string> ht = new Dictionary<string, string>();
            ht.Add("0", "产品特性");
            ht.Add("1", "主芯截面");
            ht.Add("2", FactorComboBox.SelectedItem.Text.Trim());


            // Only the first three columns are compared, trimmed and exact; extra columns are
            // ignored. A sheet with fewer than three columns throws here, and btnQD_Click catches
            // that and rolls back.
            for (int i = 0; i < 3; i++)
            {
                if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(ht[i.ToString()].Trim()))
                {
                    throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：产品特性、主芯截面、" + FactorComboBox.SelectedItem.Text.Trim() + "！");
                }
            }
        }

        /// <summary>
        /// 读取wj格式的文件
        /// </summary>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sErrorMsg = "";
            // The reader reports failure through sErrorMsg rather than by throwing, so a non-empty
            // message is converted into an exception here.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sErrorMsg);

            if (!sErrorMsg.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + sErrorMsg);
            }
        }

        /// <summary>
        /// 获取cell的数据
        /// </summary>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            // Line breaks inside a cell are removed, so a wrapped "A\r\nB" becomes "AB" before
            // lookup and parsing.
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }
        

        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }
    }
}
