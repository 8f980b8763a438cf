/*
 * Imports a two-sheet Excel workbook from a dialog page and writes its rows into the BJCPXX and
 * XLXSJGBYZZ1 tables for the price table and factor IDs handed over in the page parameters.
 * Page_Load reads those IDs into hidden fields on first load, and btnQD_Click does the import
 * inside one DBERP transaction. The click handler reads every sheet through NPOI into a DataSet,
 * checks the header names, looks up each first-sheet row's amount by outer diameter in the second
 * sheet, and upserts both tables. It then overwrites a server copy of the second sheet and
 * commits. Any exception along this path rolls the whole import back and is shown to the user.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using Mac;

namespace BraraRia.Entities
{
    public partial class DRJGBYZZ1_AXJGZDR : SingleCardBase
    {
        /// <summary>
        /// Casts the page's master to MasterSingleCard so the toolbar switches can be set on it.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860017;
            this.UMName = "按型号规格电压等级标准调表价";

            this.CurMaster = Master;

            this.PageHeight = 200;
            this.PageWidth = 480;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Uploads are kept by name and path, and only XLS and XLSX extensions are accepted;
            // ReadAllSheets later chooses the parser from that extension.
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.NamePath;
            fupdPost.Filter = "XLS,XLSX";

            // InitPage runs on every request, postbacks included, before the first-load block
            // below.
            this.InitPage();

            // The IDs are read from the page parameters only once; the hidden fields carry them
            // through later postbacks, and btnQD_Click and InsertYZZ1 read them back from there.
            if (!this.IsPostBack)
            {
                txtJGBID.Value = this.PageParam.GetRTrimString("JGBID");
                txtYZID.Value = this.PageParam.GetRTrimString("sYZID");
                txtYZMC.Text = GetYZMC(txtYZID.Value.Trim());
            }
        }

        /// <summary>
        /// Import entry point; both checks run before any database work, so a missing file or
        /// factor ID returns with a message and nothing is opened.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            if (fupdPost.FilePath.Equals(""))
            {
                this.ShowMessage("请选择需要导入的文件！");
                return;
            }

            if (txtYZID.Value.Trim().Equals(""))
            {
                this.ShowMessage("调价因子为空，请从正确入口打开！");
                return;
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sSQL = new SqlCommandBuilder(dberp);

            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";

                // The transaction starts before the workbook is read, so a read failure, a header
                // failure, any SQL failure or a failed server save all land in the catch block and
                // roll back together.
                dberp.BeginTrans();

                DataSet aDataExcel = new DataSet();
                Mac.MacLog.TraceFormat("DR0 ReadAllSheets Start");
                string readError = "";
                // ReadAllSheets reports failure through readError and a null result, not by
                // throwing; this check turns that into an exception for the shared rollback path.
                aDataExcel = ReadAllSheets(fupdPost.FilePath, 0, true, ref readError);
                if (!readError.Trim().Equals(""))
                {
                    throw new Exception("文件读取失败！具体原因：" + readError);
                }

                Mac.MacLog.TraceFormat("DR0.1 ReadAllSheets Done TablesCount={0}", aDataExcel.Tables.Count);

                // Header validation must run before InsertYZZ1, which reads sheets 0 and 1 by
                // column position and assumes this layout.
                ExcelColumnValid(aDataExcel);

                int yRow = InsertYZZ1(dberp, sSQL, aDataExcel);

                // The server copy is written before CommitTrans, so a failed save undoes every row
                // already inserted or updated.
                SaveExcelToServer(aDataExcel);

                dberp.CommitTrans();

                string sMessage = "成功导入 " + yRow.ToString() + " 条数据！";
                Mac.MacLog.TraceFormat("DR_SUCCESS: {0}", sMessage);
                lblTitle.Text = sMessage;
                this.ShowMessage(sMessage);

                // On success the owner page's button whose ID came in the btnRefresh1CID parameter
                // is clicked, then this dialog closes; the script only runs after Execute.
                DialogOperationScript sScript = new DialogOperationScript(this);
                sScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
                sScript.CloseSelf();
                sScript.Execute();
            }
            catch (Exception error)
            {
                Mac.MacLog.TraceFormat("DR_ERR: {0}", error.Message);
                lblTitle.Text = "";
                // Rolls back whatever part of the import had already run; the user sees only the
                // exception message.
                dberp.RollbackTrans();

                this.ShowMessage(error.Message);
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }

        #region 私有方法

        /// <summary>
        /// Returns an empty name for an empty ID without a lookup; otherwise it takes the name
        /// field of the record XLBJDUtils returns for the ID.
        /// </summary>
        private string GetYZMC(string sYZID)
        {
            string YZMC = "";
            if (sYZID.Equals("")) return YZMC;

            TRecord_XLXSTZYZ YZXX = XLBJDUtils.GetYZXXByYZID(sYZID);
            YZMC = YZXX.XLXSTZYZ_YZMC;

            return YZMC;
        }

        /// <summary>
        /// Saves only the second sheet (diameter to amounts) to a fixed file name, so each
        /// successful import replaces the previous copy.
        /// </summary>
        private void SaveExcelToServer(DataSet dsExcel)
        {
            // ExcelColumnValid already demands two sheets, so on the normal path this return does
            // not happen.
            if (dsExcel == null || dsExcel.Tables.Count < 2) return;

            string folderPath = System.Web.HttpContext.Current.Server.MapPath("~/work/temp/外径盘具金额/");
            if (!System.IO.Directory.Exists(folderPath))
                System.IO.Directory.CreateDirectory(folderPath);

            string filePath = System.IO.Path.Combine(folderPath, "外径盘具金额.xlsx");
            if (System.IO.File.Exists(filePath))
                System.IO.File.Delete(filePath);

            DataSet dsSheet2 = new DataSet();
            // Copy() is needed because a DataTable that already belongs to one DataSet cannot be
            // added to another.
            dsSheet2.Tables.Add(dsExcel.Tables[1].Copy());

            string errMsg = "";
            // CreateExcel_NPOI reports errors through errMsg; turning that into an exception makes
            // the caller roll back the database work.
            TExcelData.CreateExcel_NPOI(filePath, dsSheet2, ref errMsg);
            if (!errMsg.Equals("")) throw new Exception("保存第二个sheet到服务器失败：" + errMsg);
        }

        /// <summary>
        /// Returns the number of writes per standard ID, not the number of Excel rows. One "GA" row
        /// whose "G" and "Q" IDs are distinct and non-empty counts 3.
        /// </summary>
        private int InsertYZZ1(TDatabase dberp, SqlCommandBuilder sSQL, DataSet ds)
        {
            Mac.MacLog.TraceFormat("DR1.6 InsertYZZ1Entered");

            // Two lookups keyed by the trimmed outer-diameter text from sheet 2: one for the
            // ordinary reel amount and one for the large-core reel amount.
            System.Collections.Generic.Dictionary<string, double> dicPTXP = new System.Collections.Generic.Dictionary<string, double>();
            System.Collections.Generic.Dictionary<string, double> dicDXXP = new System.Collections.Generic.Dictionary<string, double>();

            DataTable dtSheet2 = ds.Tables[1];
            Mac.MacLog.TraceFormat("DR1.7 Sheet2Rows={0}", dtSheet2.Rows.Count);

            for (int i = 0; i < dtSheet2.Rows.Count; i++)
            {
                Mac.MacLog.TraceFormat("DR1.8 Sheet2Row[{0}]", i);
                string sWJ = sGetCellText(dtSheet2.Rows[i], 0);
                // Sheet-2 rows with a blank diameter are ignored; amount cells go through
                // StrToFloat with 0 as the second argument.
                if (sWJ.Equals("")) continue;

                double dPTXP = CMISproConvert.StrToFloat(sGetCellText(dtSheet2.Rows[i], 1), 0);
                double dDXXP = CMISproConvert.StrToFloat(sGetCellText(dtSheet2.Rows[i], 2), 0);

                // When a diameter appears twice, the first row's amounts win. Keys are exact text,
                // so "12.5" and "12.50" are different diameters.
                if (!dicPTXP.ContainsKey(sWJ)) dicPTXP.Add(sWJ, dPTXP);
                if (!dicDXXP.ContainsKey(sWJ)) dicDXXP.Add(sWJ, dDXXP);
            }

            Mac.MacLog.TraceFormat("DR1.9 Sheet2Processed PTXP={0} DXXP={1}", dicPTXP.Count, dicDXXP.Count);

            Mac.MacLog.TraceFormat("DR2");

            // Model substrings that select the large-core reel amount instead of the ordinary one.
            string[] arrDXXPXLLX = { "BTLY", "BTTRZ", "BTTVZ", "BTTYRZ", "BTTYZ", "BTTZ", "RTTVZ", "RTTYZ", "RTTZ", "YTTW", "YTTWG", "YTTWV", "YTTWY", "YTTWZ", "BTTVQ", "BTTYQ" };

            DataTable dt = ds.Tables[0];
            string sJGBID = txtJGBID.Value.Trim();
            string sYZID = txtYZID.Value.Trim();
            int yRow = 0;

            string sDefaultStandard = GetOption(102579000, "XLJGU007");
            string sDefaultStandardID = XLBJDUtils.GetDefaultXLBZID();
            System.Collections.Generic.Dictionary<string, string> dicBZ = new System.Collections.Generic.Dictionary<string, string>();
            dicBZ.Clear();
            sSQL.Clear();
            // Loads every standard ID with its type name into dicBZ, which GetBZXLZBZID uses below
            // to resolve the sheet's standard text. A repeated ID would make Add throw and abort
            // the import.
            sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet dsBZ = dberp.OpenDataSet(sSQL);
            if (dsBZ.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsBZ.Tables[0].Rows.Count; i++)
                {
                    dicBZ.Add(dsBZ.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), dsBZ.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }

            Mac.MacLog.TraceFormat("DR3");

            // Data row i is Excel row i + 2, because ReadAllSheets consumed Excel row 1 as the
            // header. That is why the skip logs print i + 2.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string sXL = sGetCellText(dt.Rows[i], 0);
                string sGG = sGetCellText(dt.Rows[i], 1);
                string sBZ = sGetCellText(dt.Rows[i], 2);
                string sYZDJ = sGetCellText(dt.Rows[i], 3);
                string sWJ = sGetCellText(dt.Rows[i], 4);
                string sLB = sGetCellText(dt.Rows[i], 5);
                string sDW = sGetCellText(dt.Rows[i], 6);

                // Rows missing model, spec, voltage level or diameter are skipped with a log entry
                // and are not counted; category and unit are read but do not affect what is
                // written.
                if (sXL.Equals(""))
                {
                    Mac.MacLog.TraceFormat("DR_SKIP 第{0}行型号为空", i + 2);
                    continue;
                }

                if (sGG.Equals(""))
                {
                    Mac.MacLog.TraceFormat("DR_SKIP 第{0}行规格为空", i + 2);
                    continue;
                }

                if (sYZDJ.Equals(""))
                {
                    Mac.MacLog.TraceFormat("DR_SKIP 第{0}行电压等级为空", i + 2);
                    continue;
                }

                if (sWJ.Equals(""))
                {
                    Mac.MacLog.TraceFormat("DR_SKIP 第{0}行外径为空", i + 2);
                    continue;
                }

                // Normalises the spec separator according to the option value. With "A", "3x95"
                // goes to "3X95", then "3*95", then "3×95". With "B" the same input ends as
                // "3*95", and "3×95" also becomes "3*95". Any other value leaves the spec as
                // typed.
                if (sDefaultStandard.Equals("A"))
                {
                    sGG = sGG.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                }
                else if (sDefaultStandard.Equals("B"))
                {
                    sGG = sGG.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                }

                // Resolves the standard text to an ID, passing the default standard ID and the
                // dicBZ map.
                String sBZID = XLBJDUtils.GetBZXLZBZID(sBZ, sDefaultStandardID, dicBZ);

                System.Collections.Generic.List<string> lstBZLX = new System.Collections.Generic.List<string>();
                lstBZLX.Add(sBZID);
                // A "GA" standard (any case) also writes under the IDs resolved for "G" and "Q";
                // empty or already listed IDs are not added twice.
                if (sBZ.ToUpper().Equals("GA"))
                {
                    string sGBLYBZLXID = XLBJDUtils.GetBZXLZBZID("G", sDefaultStandardID, dicBZ);
                    string sGBLQBZLXID = XLBJDUtils.GetBZXLZBZID("Q", sDefaultStandardID, dicBZ);
                    if (!sGBLYBZLXID.Equals("") && !lstBZLX.Contains(sGBLYBZLXID)) lstBZLX.Add(sGBLYBZLXID);
                    if (!sGBLQBZLXID.Equals("") && !lstBZLX.Contains(sGBLQBZLXID)) lstBZLX.Add(sGBLQBZLXID);
                }

                // Case-insensitive substring test. For example "zr-bttz" becomes "ZR-BTTZ", which
                // contains "BTTZ", so the row takes the large-core amount.
                bool isDXXPXLLX = false;
                string sUperXL = sXL.ToUpper();
                for (int k = 0; k < arrDXXPXLLX.Length; k++)
                {
                    if (sUperXL.Contains(arrDXXPXLLX[k]))
                    {
                        isDXXPXLLX = true;
                        break;
                    }
                }

                double dSJ = 0;
                // A row whose diameter has no entry in the chosen sheet-2 lookup is skipped and
                // not counted, even if the other lookup has that diameter.
                if (isDXXPXLLX)
                {
                    if (!dicDXXP.ContainsKey(sWJ))
                    {
                        Mac.MacLog.TraceFormat("DR_SKIP 第{0}行外径[{1}]在第二个sheet中未找到对应大芯线盘金额", i + 2, sWJ);
                        continue;
                    }
                    dSJ = dicDXXP[sWJ];
                }
                else
                {
                    if (!dicPTXP.ContainsKey(sWJ))
                    {
                        Mac.MacLog.TraceFormat("DR_SKIP 第{0}行外径[{1}]在第二个sheet中未找到对应普通线盘金额", i + 2, sWJ);
                        continue;
                    }
                    dSJ = dicPTXP[sWJ];
                }

                Mac.MacLog.TraceFormat("DR4");
                foreach (string bz in lstBZLX)
                {
                    // An empty standard ID is stored as a single space.
                    string sBZShow = bz.Equals("") ? " " : bz;

                    string _XLBJXH = sXL;

                    // Upsert into BJCPXX keyed by model, spec, standard and voltage level. Here
                    // the spec always has "*" turned into "×", whatever the option value, and the
                    // diameter is stored as a number.
                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from BJCPXX where BJCPXX_XLXHID='{0}' and BJCPXX_XLGGID='{1}' and BJCPXX_XLBZID='{2}' and BJCPXX_DYDJID='{3}'", SqlLiteral(sXL), SqlLiteral(sGG.Replace("*", "×")), SqlLiteral(sBZShow), SqlLiteral(sYZDJ))))
                    {
                        sSQL.Clear();
                        sSQL.Add("insert into BJCPXX(BJCPXX_XLXHID,BJCPXX_XLGGID,BJCPXX_XLBZID,BJCPXX_DYDJID,BJCPXX_WJ,BJCPXX_WHR,BJCPXX_WHRID,BJCPXX_WHSJ)");
                        sSQL.Add(" values(:BJCPXX_XLXHID,:BJCPXX_XLGGID,:BJCPXX_XLBZID,:BJCPXX_DYDJID,:BJCPXX_WJ,:BJCPXX_WHR,:BJCPXX_WHRID,:BJCPXX_WHSJ)");
                        sSQL.ParamByName("BJCPXX_XLXHID").Value = _XLBJXH;
                        sSQL.ParamByName("BJCPXX_XLGGID").Value = sGG.Replace("*", "×");
                        sSQL.ParamByName("BJCPXX_XLBZID").Value = sBZShow;
                        sSQL.ParamByName("BJCPXX_DYDJID").Value = sYZDJ;
                        sSQL.ParamByName("BJCPXX_WJ").Value = CMISproConvert.StrToFloat(sWJ);
                        sSQL.ParamByName("BJCPXX_WHR").Value = tSession.UserName;
                        sSQL.ParamByName("BJCPXX_WHRID").Value = tSession.UserId;
                        sSQL.ParamByName("BJCPXX_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sSQL);
                    }
                    else
                    {
                        sSQL.Clear();
                        sSQL.Add("update BJCPXX set BJCPXX_WJ=:BJCPXX_WJ,BJCPXX_WHR=:BJCPXX_WHR,BJCPXX_WHRID=:BJCPXX_WHRID,BJCPXX_WHSJ=:BJCPXX_WHSJ ");
                        sSQL.Add("  where BJCPXX_XLXHID=:BJCPXX_XLXHID and  BJCPXX_XLGGID=:BJCPXX_XLGGID and BJCPXX_XLBZID=:BJCPXX_XLBZID and BJCPXX_DYDJID=:BJCPXX_DYDJID ");
                        sSQL.ParamByName("BJCPXX_XLXHID").Value = _XLBJXH;
                        sSQL.ParamByName("BJCPXX_XLGGID").Value = sGG.Replace("*", "×");
                        sSQL.ParamByName("BJCPXX_XLBZID").Value = sBZShow;
                        sSQL.ParamByName("BJCPXX_DYDJID").Value = sYZDJ;
                        sSQL.ParamByName("BJCPXX_WJ").Value = CMISproConvert.StrToFloat(sWJ);
                        sSQL.ParamByName("BJCPXX_WHR").Value = tSession.UserName;
                        sSQL.ParamByName("BJCPXX_WHRID").Value = tSession.UserId;
                        sSQL.ParamByName("BJCPXX_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sSQL);
                    }

                    // Upsert into XLXSJGBYZZ1 keyed by price table, model, spec, voltage level,
                    // standard and factor. Unlike BJCPXX, the spec is stored as normalised above,
                    // without the "×" replacement.
                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID='{0}' and XLXSJGBYZZ1_XLXHID='{1}' and XLXSJGBYZZ1_XLGGID='{2}' and XLXSJGBYZZ1_DYDJID='{3}' and XLXSJGBYZZ1_XLBZID='{4}' and XLXSJGBYZZ1_YZID='{5}'", SqlLiteral(sJGBID), SqlLiteral(sXL), SqlLiteral(sGG), SqlLiteral(sYZDJ), SqlLiteral(sBZShow), SqlLiteral(sYZID))))
                    {
                        sSQL.Clear();
                        sSQL.Add("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)");
                        sSQL.Add(" values(:XLXSJGBYZZ1_JGBID,:XLXSJGBYZZ1_XLXHID,:XLXSJGBYZZ1_XLGGID,:XLXSJGBYZZ1_DYDJID,:XLXSJGBYZZ1_XLBZID,:XLXSJGBYZZ1_YZID,:XLXSJGBYZZ1_YZZ,:XLXSJGBYZZ1_TJDH,:XLXSJGBYZZ1_WHR,:XLXSJGBYZZ1_WHRID,:XLXSJGBYZZ1_WHSJ)");
                        sSQL.ParamByName("XLXSJGBYZZ1_JGBID").Value = sJGBID;
                        sSQL.ParamByName("XLXSJGBYZZ1_XLXHID").Value = sXL;
                        sSQL.ParamByName("XLXSJGBYZZ1_XLGGID").Value = sGG;
                        sSQL.ParamByName("XLXSJGBYZZ1_DYDJID").Value = sYZDJ;
                        sSQL.ParamByName("XLXSJGBYZZ1_XLBZID").Value = sBZShow;
                        sSQL.ParamByName("XLXSJGBYZZ1_YZID").Value = sYZID;
                        sSQL.ParamByName("XLXSJGBYZZ1_YZZ").Value = dSJ;
                        // The amount picked from sheet 2 goes into YZZ, and TJDH is written as a
                        // single space on both insert and update.
                        sSQL.ParamByName("XLXSJGBYZZ1_TJDH").Value = " ";
                        sSQL.ParamByName("XLXSJGBYZZ1_WHR").Value = tSession.UserName;
                        sSQL.ParamByName("XLXSJGBYZZ1_WHRID").Value = tSession.UserId;
                        sSQL.ParamByName("XLXSJGBYZZ1_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sSQL);
                    }
                    else
                    {
                        sSQL.Clear();
                        sSQL.Add("update XLXSJGBYZZ1 set XLXSJGBYZZ1_YZZ=:XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH=:XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR=:XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID=:XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ=:XLXSJGBYZZ1_WHSJ");
                        sSQL.Add(" where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID");
                        sSQL.Add("   and XLXSJGBYZZ1_XLXHID=:XLXSJGBYZZ1_XLXHID");
                        sSQL.Add("   and XLXSJGBYZZ1_XLGGID=:XLXSJGBYZZ1_XLGGID");
                        sSQL.Add("   and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID");
                        sSQL.Add("   and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID");
                        sSQL.Add("   and XLXSJGBYZZ1_YZID=:XLXSJGBYZZ1_YZID");
                        sSQL.ParamByName("XLXSJGBYZZ1_JGBID").Value = sJGBID;
                        sSQL.ParamByName("XLXSJGBYZZ1_XLXHID").Value = sXL;
                        sSQL.ParamByName("XLXSJGBYZZ1_XLGGID").Value = sGG;
                        sSQL.ParamByName("XLXSJGBYZZ1_DYDJID").Value = sYZDJ;
                        sSQL.ParamByName("XLXSJGBYZZ1_XLBZID").Value = sBZShow;
                        sSQL.ParamByName("XLXSJGBYZZ1_YZID").Value = sYZID;
                        sSQL.ParamByName("XLXSJGBYZZ1_YZZ").Value = dSJ;
                        sSQL.ParamByName("XLXSJGBYZZ1_TJDH").Value = " ";
                        sSQL.ParamByName("XLXSJGBYZZ1_WHR").Value = tSession.UserName;
                        sSQL.ParamByName("XLXSJGBYZZ1_WHRID").Value = tSession.UserId;
                        sSQL.ParamByName("XLXSJGBYZZ1_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sSQL);
                    }
                    // Counted once per standard ID after both upserts run, whether they inserted
                    // or updated.
                    yRow = yRow + 1;
                }
            }

            if (yRow == 0)
            {
                Mac.MacLog.TraceFormat("DR_WARN 没有符合计算规则的数据可导入");
            }

            return yRow;
        }

        /// <summary>
        /// Doubles single quotes so values can sit inside the quoted literals of the ExistsRecord
        /// queries; null becomes an empty string.
        /// </summary>
        private static string SqlLiteral(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns the largest number in a spec string. For "3×95+1×50" the matches are 3, 95, 1
        /// and 50, so it returns 95; text with no digits gives 0.
        /// </summary>
        private double GetMaxSpecMM(string sXLGGID)
        {
            double dMax = 0;
            System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(sXLGGID, @"\d+(\.\d+)?");
            for (int i = 0; i < matches.Count; i++)
            {
                double dVal = CMISproConvert.StrToFloat(matches[i].Value, 0);
                if (dVal > dMax) dMax = dVal;
            }
            return dMax;
        }

        /// <summary>
        /// 对excel表格的数据进行校验，检查栏目格式是否正确
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            Mac.MacLog.TraceFormat("DR1");

            Mac.MacLog.TraceFormat("DR1.1 TablesCount={0}", ds.Tables.Count);
            // Only the first two sheets are checked; further sheets are read but ignored.
            if (ds.Tables.Count < 2) throw new Exception("导入文件必须包含两个sheet！");

            Mac.MacLog.TraceFormat("DR1.2 Sheet1Columns={0} Sheet2Columns={1}", ds.Tables[0].Columns.Count, ds.Tables[1].Columns.Count);

            string[] arrCol1 = { "型号", "规格", "标准", "电压等级", "外径", "类别", "单位" };
            // Header names are compared after trimming, in fixed order. A sheet with fewer columns
            // than expected throws an index error, and the click handler shows that as the failure
            // message.
            for (int j = 0; j < arrCol1.Length; j++)
            {
                Mac.MacLog.TraceFormat("DR1.3 Sheet1Col[{0}]={1}", j, ds.Tables[0].Columns[j].ColumnName);
                // The fifth column of sheet 1 and the first column of sheet 2 may be headed either
                // 外径 or 线径; every other name must match exactly.
                if (j == 4)
                {
                    string sCol = ds.Tables[0].Columns[j].ColumnName.Trim();
                    if (!sCol.Equals("外径") && !sCol.Equals("线径")) throw new Exception("导入文件第一个sheet栏目格式不正确，第5列应为：外径或线径！");
                }
                else
                {
                    if (!ds.Tables[0].Columns[j].ColumnName.Trim().Equals(arrCol1[j])) throw new Exception("导入文件第一个sheet栏目格式不正确，依次为：型号、规格、标准、电压等级、外径/线径、类别、单位！");
                }
            }

            string[] arrCol2 = { "外径", "普通线盘金额", "大芯线盘金额" };
            for (int j = 0; j < arrCol2.Length; j++)
            {
                Mac.MacLog.TraceFormat("DR1.4 Sheet2Col[{0}]={1}", j, ds.Tables[1].Columns[j].ColumnName);
                if (j == 0)
                {
                    string sCol = ds.Tables[1].Columns[j].ColumnName.Trim();
                    if (!sCol.Equals("外径") && !sCol.Equals("线径")) throw new Exception("导入文件第二个sheet栏目格式不正确，第1列应为：外径或线径！");
                }
                else
                {
                    if (!ds.Tables[1].Columns[j].ColumnName.Trim().Equals(arrCol2[j])) throw new Exception("导入文件第二个sheet栏目格式不正确，依次为：外径/线径、普通线盘金额、大芯线盘金额！");
                }
            }

            Mac.MacLog.TraceFormat("DR1.5 ExcelColumnValidDone");
        }

        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string readError = "";
            aDataExcel = ReadAllSheets(sPath.Trim(), 0, true, ref readError);
            if (!readError.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + readError);
            }
        }

        /// <summary>
        /// Builds one DataTable per sheet, named after the sheet. On any exception it puts the
        /// message in errorMessage and returns null.
        /// </summary>
        private DataSet ReadAllSheets(string filePath, int fromRowIndex, bool hasHeaderRow, ref string errorMessage)
        {
            try
            {
                DataSet ds = new DataSet();
                string extension = System.IO.Path.GetExtension(filePath).ToLowerInvariant();
                IWorkbook workbook = null;

                // 打开文件
                using (var fileStream = System.IO.File.OpenRead(filePath))
                {
                    // Any extension other than .xlsx, .xls included, is opened as an HSSF
                    // workbook.
                    if (extension == ".xlsx")
                        workbook = new XSSFWorkbook(fileStream);
                    else
                        workbook = new HSSFWorkbook(fileStream);
                }

                // 遍历所有sheet
                for (int s = 0; s < workbook.NumberOfSheets; s++)
                {
                    ISheet sheet = workbook.GetSheetAt(s);
                    if (sheet == null) continue;

                    string sheetName = sheet.SheetName;

                    // 检查是否已经添加过此sheet
                    if (!ds.Tables.Contains(sheetName))
                    {
                        ds.Tables.Add(sheetName);

                        // 确定数据范围
                        int minColIndex = -1;
                        int maxColIndex = -1;

                        // 遍历所有行确定数据范围
                        for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                        {
                            IRow row = sheet.GetRow(i);
                            if (row != null && row.Cells.Count > 0)
                            {
                                // 列索引从0开始
                                if (minColIndex == -1)
                                    minColIndex = row.FirstCellNum;
                                else if (row.FirstCellNum < minColIndex)
                                    minColIndex = row.FirstCellNum;

                                if (maxColIndex == -1)
                                    maxColIndex = row.LastCellNum;
                                else if (row.LastCellNum > maxColIndex)
                                    maxColIndex = row.LastCellNum;
                            }
                        }

                        // 获取表头行
                        IRow headerRow = sheet.GetRow(fromRowIndex);

                        // 创建表结构
                        for (int j = minColIndex; j < maxColIndex; j++)
                        {
                            // Cells outside the header row's range get generated names "F" plus
                            // the 1-based index (index 7 becomes "F8"). Inside the range the
                            // header text is used, and a missing header cell is named with a
                            // single space.
                            if (j < headerRow.FirstCellNum || j >= headerRow.LastCellNum)
                            {
                                DataColumn column = new DataColumn("F" + Convert.ToString(j + 1));
                                ds.Tables[sheetName].Columns.Add(column);
                            }
                            else
                            {
                                if (hasHeaderRow)
                                {
                                    DataColumn column = new DataColumn(headerRow.GetCell(j) == null ? " " : headerRow.GetCell(j).StringCellValue);
                                    ds.Tables[sheetName].Columns.Add(column);
                                }
                                else
                                {
                                    DataColumn column = new DataColumn("F" + Convert.ToString(j + 1));
                                    ds.Tables[sheetName].Columns.Add(column);
                                }
                            }
                        }

                        // With a header row, data starts on the row after fromRowIndex; the click
                        // handler passes 0 and true, so data starts on sheet row 1.
                        int rowIndex = fromRowIndex;
                        if (hasHeaderRow)
                            rowIndex = fromRowIndex + 1;

                        // 添加数据行
                        for (int i = rowIndex; i <= sheet.LastRowNum; i++)
                        {
                            IRow row = sheet.GetRow(i);
                            DataRow dataRow = ds.Tables[sheetName].NewRow();

                            if (row != null && row.Cells.Count > 0)
                            {
                                // Each cell is written to the DataTable column whose position
                                // equals the cell's index in the sheet.
                                for (int j = row.FirstCellNum; j < row.LastCellNum; j++)
                                {
                                    if (row.GetCell(j) != null)
                                        dataRow[j] = TExcelData.GetCellValue(row.GetCell(j));
                                }
                            }

                            ds.Tables[sheetName].Rows.Add(dataRow);
                        }
                    }
                }

                return ds;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Cell text trimmed, with line breaks removed: "YJV\r\n22" becomes "YJV22". A DBNull cell
        /// gives an empty string.
        /// </summary>
        private string sGetCellText(DataRow Row, int ColumnIndex)
        {
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }

        #endregion
    }
}
