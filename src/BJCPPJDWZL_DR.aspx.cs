/*
 * Imports spreadsheet rows of cable model, voltage grade, specification, standard, reel unit
 * weight and quoted unit into the XLBJPJDWZL table. Page_Load sets up the dialog and the upload
 * control, and btnQD_Click does the import. The import reads sheet1, checks every row, and inserts
 * or updates each clean row inside one DBERP transaction. If any row fails, everything is rolled
 * back. The sheet is then written to a temporary Excel file with an added error-message column,
 * and its path is handed to the owner control. A fully clean import is committed, the uploaded
 * file is deleted and the window closes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.MISPROAS;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class CableUnitWeightImport : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel lblWJ;
        protected gtAsyncFileUpload fupdPost;

        MXXX entity = new MXXX();
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the module id, caption, size and
            // disabled toolbar buttons are set again before InitPage.
            UMID = 100860132;
            UMName = "导入数据";

            CurMaster = this.Master;
            CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            // The upload saves to a custom path with an XLS filter; btnQD_Click reads and later
            // deletes the file at FilePath.
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.StrSaveCusPath;
            fupdPost.Filter = "XLS";

            InitPage();
        }


        protected void btnQD_Click(object sender, EventArgs e)
        {

            if (string.IsNullOrEmpty(fupdPost.FilePath.Trim()))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }
            try
            {
                StringBuilder sbCheckMessage = new StringBuilder();
                try
                {
                    string filepath = fupdPost.FilePath;
                    // These are the six headers expected in sheet1; the loop below reads the cells
                    // by position 0 to 5 in this same order.
                    string columns = "型号,电压等级,规格,标准,盘具单位重量,报价产品计量单位";
                    string rError = "";
                    DataSet ds = TExcelData.ReadExcel(filepath.Trim(), "sheet1", columns, false, ref rError);
                    // A non-empty read error stops the import before any database work, and the
                    // inner catch shows this format message.
                    if (!rError.Trim().Equals(""))
                    {
                        throw new Exception("导入文件的内容格式不正确，请按帮助文档中要求的内容格式调整导入文件！");
                    }
                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlCommandBuilder q = new SqlCommandBuilder(db);
                    // One transaction covers all rows, so nothing is committed unless the whole
                    // sheet passes.
                    db.BeginTrans();
                    try
                    {
                        // The error column is added to the same table that is exported on failure,
                        // so each message sits beside its row's data.
                        ds.Tables[0].Columns.Add("错误信息",typeof(string));
                        for (var i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string rowMessage = ""; //记录一整行错误信息
                            // Cells are read by position and trimmed; an empty or DBNull cell
                            // becomes "", which the checks below treat as missing.
                            string xhid = ds.Tables[0].Rows[i][0].ToString().Trim();
                            string ddjid = ds.Tables[0].Rows[i][1].ToString().Trim();
                            string ggid = ds.Tables[0].Rows[i][2].ToString().Trim();
                            string bzid = ds.Tables[0].Rows[i][3].ToString().Trim();
                            string pjdwzl = ds.Tables[0].Rows[i][4].ToString().Trim();
                            string jlmc = ds.Tables[0].Rows[i][5].ToString().Trim();

                            //检查数据
                            if (xhid.Equals(""))
                            {
                                // Checks accumulate rather than stop, so one row can collect
                                // several messages. An empty model, for example, gets both "型号为空"
                                // and "型号不存在", because the lookup below still runs with ''.
                                string rowResult = "型号为空；";
                                rowMessage += rowResult;
                                sbCheckMessage.AppendLine(rowResult);
                            }
                            if (ddjid.Equals(""))
                            {
                                string rowResult = "电压等级为空；";
                                rowMessage += rowResult;
                                sbCheckMessage.AppendLine(rowResult);
                            }
                            else if (ddjid.ToUpper().Contains("KV") && !ddjid.Contains("kV"))
                            {
                                // For example, "10KV" or "10kv" contains KV once upper-cased but
                                // not "kV", so it is flagged; "10kV" passes this check.
                                string rowResult = "电压等级单位大小写错误，应为kV；";
                                rowMessage += rowResult;
                                sbCheckMessage.AppendLine(rowResult);
                            }
                            if (ggid.Equals(""))
                            {
                                string rowResult = "规格为空；";
                                rowMessage += rowResult;
                                sbCheckMessage.AppendLine(rowResult);
                            }
                            if (bzid.Equals(""))
                            {
                                string rowResult = "标准为空；";
                                rowMessage += rowResult;
                                sbCheckMessage.AppendLine(rowResult);
                            }
                            // The lookups run through CMISproDataBase against DBERP with values
                            // escaped by SqlQuote. The specification gets only the empty check,
                            // not a lookup.
                            if (!CMISproDataBase.ExistsRecord("DBERP", "select top 1  XLXHB_XLXHID from XLXHB where XLXHB_XLXHID='" + SqlQuote(xhid) + "'"))
                            {
                                string rowResult = "型号不存在,请检查；";
                                rowMessage += rowResult;
                                sbCheckMessage.AppendLine(rowResult);
                            }
                            if (!CMISproDataBase.ExistsRecord("DBERP", "select top 1  XLDYDJB_DYDJID from XLDYDJB where XLDYDJB_DYDJID='" + SqlQuote(ddjid) + "'"))
                            {
                                string rowResult = "电压等级不存在,请检查；";
                                rowMessage += rowResult;
                                sbCheckMessage.AppendLine(rowResult);
                            }
                            if (!CMISproDataBase.ExistsRecord("DBERP", "select top 1  XLBZ_XLBZID from XLBZ where XLBZ_XLBZID='" + SqlQuote(bzid) + "'"))
                            {
                                string rowResult = "标准不存在,请检查；";
                                rowMessage += rowResult;
                                sbCheckMessage.AppendLine(rowResult);
                            }
                            var sql = @"select top 1 XLBJPJDWZL_XLXHID from XLBJPJDWZL 
                                        where XLBJPJDWZL_XLXHID='{0}' and XLBJPJDWZL_DYDJID='{1}' and XLBJPJDWZL_XLGGID='{2}' and 
                                        XLBJPJDWZL_XLBZID='{3}' ";

                            // The four key columns decide the statement. With no matching row, all
                            // nine columns are inserted; otherwise only the weight, unit and
                            // maintainer fields are updated.
                            var selectsql = string.Format(sql, SqlQuote(xhid), SqlQuote(ddjid), SqlQuote(ggid), SqlQuote(bzid));
                            if (!CMISproDataBase.ExistsRecord("DBERP", selectsql))
                            {
                                // The builder is reused for every row, so it is cleared first.
                                // Both statements use the same named parameters, so one binding
                                // block serves either.
                                q.Clear();
                                q.Add("insert into XLBJPJDWZL(XLBJPJDWZL_XLXHID, XLBJPJDWZL_DYDJID, XLBJPJDWZL_XLGGID, " +
                                          "XLBJPJDWZL_XLBZID, XLBJPJDWZL_PJDWZL,XLBJPJDWZL_BJCPJLDW " +
                                          ",XLBJPJDWZL_WHR, XLBJPJDWZL_WHRID, XLBJPJDWZL_WHSJ)");
                                q.Add(" values(:XLBJPJDWZL_XLXHID, :XLBJPJDWZL_DYDJID, :XLBJPJDWZL_XLGGID, :XLBJPJDWZL_XLBZID, :XLBJPJDWZL_PJDWZL,:XLBJPJDWZL_BJCPJLDW, " +
                                         ":XLBJPJDWZL_WHR, :XLBJPJDWZL_WHRID, :XLBJPJDWZL_WHSJ)");
                            }
                            else
                            {
                                q.Clear();
                                q.Add("update XLBJPJDWZL set ");
                                q.Add("XLBJPJDWZL_PJDWZL =:XLBJPJDWZL_PJDWZL,");
                                q.Add("XLBJPJDWZL_BJCPJLDW =:XLBJPJDWZL_BJCPJLDW,");
                                q.Add("XLBJPJDWZL_WHR =:XLBJPJDWZL_WHR,");
                                q.Add("XLBJPJDWZL_WHRID =:XLBJPJDWZL_WHRID,");
                                q.Add("XLBJPJDWZL_WHSJ=:XLBJPJDWZL_WHSJ ");
                                q.Add(" where XLBJPJDWZL_XLXHID =:XLBJPJDWZL_XLXHID and XLBJPJDWZL_DYDJID =:XLBJPJDWZL_DYDJID and XLBJPJDWZL_XLGGID =:XLBJPJDWZL_XLGGID and XLBJPJDWZL_XLBZID =:XLBJPJDWZL_XLBZID");
                            }

                            q.ParamByName("XLBJPJDWZL_XLXHID").Value = xhid;
                            q.ParamByName("XLBJPJDWZL_DYDJID").Value = ddjid;
                            q.ParamByName("XLBJPJDWZL_XLGGID").Value = ggid;
                            q.ParamByName("XLBJPJDWZL_XLBZID").Value = bzid;
                            q.ParamByName("XLBJPJDWZL_PJDWZL").Value = pjdwzl;
                            q.ParamByName("XLBJPJDWZL_BJCPJLDW").Value = jlmc;
                            // The maintainer id and name come from the session, and the time from
                            // CMISproConvert.ConvertTime of the current time.
                            q.ParamByName("XLBJPJDWZL_WHRID").Value = tSession.UserId;
                            q.ParamByName("XLBJPJDWZL_WHR").Value = tSession.UserName;
                            q.ParamByName("XLBJPJDWZL_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                            // Only rows without messages are executed. Even these are undone by
                            // the rollback if any other row fails, because the throw below comes
                            // before the commit.
                            if(string.IsNullOrEmpty(rowMessage))
                                db.ExecSQL(q);
                            // The message is stored even when empty, so clean rows show a blank
                            // error cell in the exported sheet.
                            ds.Tables[0].Rows[i]["错误信息"] = rowMessage;
                        }
                        string errorMsg = sbCheckMessage.ToString();
                        // The joined messages list each failure on its own line without row
                        // numbers. The throw only routes control to the rollback branch below.
                        if (errorMsg != "") {
                            throw new Exception(errorMsg);
                        }
                        db.CommitTrans();
                        ShowMessage("导入成功！");
                    }
                    catch
                    {
                        // This branch handles both validation failures and database errors. It
                        // rolls back and writes the whole dataset to a temp file whose name is
                        // prefixed with a new Guid. If the write reports no error, it passes the
                        // slash-converted path to the owner control named by ClientExportFileURL
                        // and closes the dialog. It always returns, so the uploaded file is not
                        // deleted, and nothing is shown if the write fails.
                        db.RollbackTrans();
                        string excelName = "线缆报价盘具单位重量导入.xls";
                        string sfilename = FileService.CombineTempPath(Guid.NewGuid().ToString() + excelName);
                        string outEr = "";
                        TExcelData.CreateExcel_NPOI(sfilename, ds,ref outEr);
                        if (string.IsNullOrEmpty(outEr)) {
                            DialogOperationScript dos = new DialogOperationScript(this);
                            dos.SetOwnerControlValue(PageParam.GetRTrimString("ClientExportFileURL"), sfilename.Replace("\\", "/"));
                            dos.CloseSelf();
                            dos.Execute();
                        }
                        return;
                    }
                    finally
                    {
                        // Runs after both commit and rollback, releasing the builder.
                        q.Free();
                        q = null;
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures from reading the sheet, the format check or opening the
                    // database before the transaction starts.
                    ShowMessage("导入失败，错误信息：" + ex.Message);
                    return;
                }
                // Reached only after a commit.
                File.Delete(fupdPost.FilePath.Trim());
            }

            catch (Exception ex)
            {

                // Catches anything thrown outside the inner handler, such as a failed delete of
                // the uploaded file.
                ShowMessage("导入失败，错误信息：" + ex.Message);

                return;

            }
            // The window closes only on the success path; every failure path returns before this.
            CloseWindowNoQuery();
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindowNoQuery();
        }

        /// <summary>
        /// Doubles single quotes for literals built by string concatenation: O'Neil becomes
        /// O''Neil, and null gives an empty string.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

    }
}
