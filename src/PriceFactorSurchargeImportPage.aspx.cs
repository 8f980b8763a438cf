/*
 * Imports rows from an uploaded Excel sheet into TJYZJDKCB inside one DBERP transaction, tagging
 * each row with the YZID page parameter and the current user. btnUnDis_Click reads the file with a
 * reader chosen by process bitness and checks the header titles with ExcelColumnValid. InsertDRJL
 * then validates and inserts row by row, collecting the reasons for skipped rows instead of
 * failing. After the inserts, an overlap query scoped to the same YZID throws if conflicting
 * ranges exist, which rolls back the whole import. On success, the opener's refresh button is
 * clicked and the dialog closes; the upload file is deleted in the finally block whenever its path
 * is non-empty.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using BraraRia.N_CONTROL;


namespace BraraRia.Entities
{
    /// <summary>
    /// Binds this empty entity to TJYZJDKCB in DBERP for the framework; the import below writes
    /// with its own SQL rather than through the entity.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "TJYZJDKCB", Umid = 100860130, IsWorkFlow = false, UseWhr = false)]
    public class TJYZJDKCB_DREntity : EntityManager
    {

    }

    public partial class PriceFactorSurchargeImportPage : SingleCardBase
    {
        private TJYZJDKCB_DREntity entity = new TJYZJDKCB_DREntity();
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860130;
            UMName = "调价因子加点扩充表";

            this.CurMaster = this.Master as MasterBase;
            this.CurEntity = (EntityManager)entity;
            PageHeight = 180;
            PageWidth = 420;
            //通过设置按钮状态，可以影响框架功能（是否显示按钮）
            Master.EnableAttachBtn = false; //是否允许使用【附件】功能
            Master.EnableCancelBtn = false; //是否允许使用【取消】功能
            Master.EnableCopyBtn = false;  //是否允许使用【复制】功能
            Master.EnableDeleteBtn = false; //是否允许使用【删除】功能
            Master.EnableEditBtn = false; //是否允许使用【编辑】功能
            Master.EnableInsertBtn = false; //是否允许使用【新建】功能
            Master.EnablePrintBtn = false;  //是否允许使用【打印】功能
            Master.EnableRefreshBtn = false; //是否允许使用【刷新】功能
            Master.EnableSaveBtn = false;  //是否允许使用【保存】功能
            // 3600 seconds gives large imports time to finish.
            Server.ScriptTimeout = 3600;
            this.fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.ftRelativePath;
            // A 32-bit process accepts only XLS, while a 64-bit one also accepts XLSX. This
            // matches the reader chosen in btnUnDis_Click.
            if (AppRuntime.BitType == AppBitType.BIT32)
                this.fupdPost.Filter = "XLS";
            else
                this.fupdPost.Filter = "XLS,XLSX";
            InitPage();
            Server.ScriptTimeout = 3600;
            // Hidden with CSS rather than Visible=false, so the button is still rendered into the
            // page.
            this.btnUn.Style["display"] = "none";
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes the dialog without refreshing the opener's list.
            this.CloseWindowNoQuery();
        }

        // 按钮事件
        protected void btnUnDis_Click(object sender, EventArgs e)
        {
            // This one database object and command builder are passed to InsertDRJL, so every
            // insert and the overlap check run inside the transaction started below.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder SQL = new SqlCommandBuilder(db);
            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                db.BeginTrans();

                string errMsg = string.Empty;
                DataSet ds = new DataSet();
                if (AppRuntime.BitType == AppBitType.BIT32)
                {
                    ds = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0,"");
                }
                else
                {
                    ReadWJ(fupdPost.FilePath, ref ds);
                }

                string Jdzfield = string.Empty;
                bool hasZHJD = false;
                int JSFSIndex = -1;
                // Throws before any insert when a header title is out of place, which sends
                // control to the rollback in catch.
                this.ExcelColumnValid(ds, ref Jdzfield, ref hasZHJD, ref JSFSIndex);
                // Bad rows only add text to errMsg; an overlap found after the inserts throws and
                // aborts everything.
                this.InsertDRJL(db, SQL, ds, Jdzfield, ref errMsg, hasZHJD, JSFSIndex);
                // Reached only after every row and the overlap check, so the valid rows are
                // committed even when some rows were skipped.
                db.CommitTrans();

                if (!errMsg.ToString().Trim().Equals(""))
                {
                    ShowMessage("导入完成！\r\n存在如下数据未成功导入：\r\n" + errMsg.ToString());
                }
                else
                {
                    ShowMessage("导入成功！");
                }

                // Queues a click on the opener's refresh button and a close of this dialog; the
                // queued actions run when Execute is called.
                DialogOperationScript dialogObj = new DialogOperationScript(this);
                //调用父窗口的按钮来刷新列表
                dialogObj.ClickOwnerButton(this.PageParam.GetRTrimString("btnRefreshCID"));
                dialogObj.CloseSelf();
                dialogObj.Execute();
            }
            catch (Exception ex)
            {
                // Rollback discards every insert from this upload, not just the failing step.
                lblTitle.Text = "";
                db.RollbackTrans();
                ShowMessage(ex.Message);
            }
            finally
            {
                // Runs on both success and failure, so the uploaded file does not remain on disk.
                if (!fupdPost.FilePath.Trim().Equals("")) System.IO.File.Delete(fupdPost.FilePath.Trim());
            }

            // Reached after both the success path and the catch block.
            this.CloseWindowNoQuery();
        }

        //导入
        private void InsertDRJL(TDatabase dberp, SqlCommandBuilder SQL, DataSet ds, string sJDfields, ref string sDRXXMessage, bool hasZHJD, int JSFSIndex)
        {
            // Columns are read by position 0 to 7 in the order that ExcelColumnValid checks. Row
            // numbers in messages are i+1 and count data rows only, not the header.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string TJYZJDKCB_KCQXLXHID = ds.Tables[0].Rows[i][0].ToString().Trim(); //扩充前线缆型号
                string TJYZJDKCB_KCHXLXHID = ds.Tables[0].Rows[i][1].ToString().Trim(); //扩充后线缆型号
                // An empty voltage level is stored as a single space. Later checks trim it, so " "
                // still counts as empty there.
                string TJYZJDKCB_DYDJID = ds.Tables[0].Rows[i][2].ToString().Trim() == "" ? " " : ds.Tables[0].Rows[i][2].ToString().Trim(); //扩充前线缆电压等级
                string TJYZJDKCB_XXJGID = ds.Tables[0].Rows[i][3].ToString().Trim() == "" ? " " : ds.Tables[0].Rows[i][3].ToString().Trim(); //线芯结构
                double TJYZJDKCB_ZXJMXX = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][4].ToString().Trim(), 0.0);//主芯截面下限
                // An upper bound of 0 means open-ended: both the range check below and the overlap
                // query treat 0 this way.
                double TJYZJDKCB_ZXJMSX = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][5].ToString().Trim(), 0.0);//主芯截面上限
                string TJYZJDKCB_KCHDYDJID = ds.Tables[0].Rows[i][6].ToString().Trim() == "" ? " " : ds.Tables[0].Rows[i][6].ToString().Trim(); //扩充后电压等级
                double TJYZJDKCB_JDZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][7].ToString().Trim(), 0.0); //加点值
                if (string.IsNullOrEmpty(TJYZJDKCB_KCQXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：扩充前线缆型号不允许为空！。" + "\r\n";
                    continue;
                }
                if (string.IsNullOrEmpty(TJYZJDKCB_KCHXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：扩充后线缆型号不允许为空！。" + "\r\n";
                    continue;
                }
              
                // Negative bounds are rejected before the range comparison.
                if (TJYZJDKCB_ZXJMXX<0)
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：主芯截面下限--不允许为负数！。" + "\r\n";
                    continue;
                }
                if (TJYZJDKCB_ZXJMSX < 0)
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：主芯截面上限--不允许为负数！。" + "\r\n";
                    continue;
                }
                // With 10 and 0, the row passes because it is open-ended. With 10 and 6, it is
                // rejected. Equal bounds are allowed.
                if (TJYZJDKCB_ZXJMSX>0&&TJYZJDKCB_ZXJMXX > TJYZJDKCB_ZXJMSX)
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：主芯截面下限不允许超过主芯截面上限！。" + "\r\n";
                    continue;
                }

                // A row may set a post-extension voltage only when it also has a source voltage.
                if (string.IsNullOrEmpty(TJYZJDKCB_DYDJID.Trim())&&!string.IsNullOrEmpty(TJYZJDKCB_KCHDYDJID.Trim()))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：电压等级为空时，扩充后电压等级必须为空！。" + "\r\n";
                    continue;
                }
               
                // Each non-empty voltage must exist among the active levels in XLDYDJB; see
                // ExistedDYDJID.
                if (!string.IsNullOrEmpty(TJYZJDKCB_DYDJID.Trim()) && !ExistedDYDJID(TJYZJDKCB_DYDJID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：电压等级【"+ TJYZJDKCB_DYDJID + "】不存在或已停用！。" + "\r\n";
                    continue;
                }
                if (!string.IsNullOrEmpty(TJYZJDKCB_KCHDYDJID.Trim()) && !ExistedDYDJID(TJYZJDKCB_KCHDYDJID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：扩充后电压等级【" + TJYZJDKCB_KCHDYDJID + "】不存在或已停用！。" + "\r\n";
                    continue;
                }
                // Identical source and target models are rejected only when the voltage does not
                // change. A→A with 10kV→35kV is accepted, but A→A with 10kV→10kV or a blank target
                // voltage is rejected.
                if(string.IsNullOrEmpty(TJYZJDKCB_KCHDYDJID.Trim())|| TJYZJDKCB_KCHDYDJID.Trim().Equals(TJYZJDKCB_DYDJID.Trim()))
                {
                    if (TJYZJDKCB_KCQXLXHID.Equals(TJYZJDKCB_KCHXLXHID))
                    {
                        sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：扩充前线缆型号与扩充后线缆型号不允许一致！。" + "\r\n";
                        continue;
                    }
                }
                // One builder is reused, so its text is cleared before each row's insert.
                SQL.Clear();
                SQL.Add("insert into TJYZJDKCB(TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,TJYZJDKCB_ZXJMXX,TJYZJDKCB_ZXJMSX,TJYZJDKCB_DYDJID,TJYZJDKCB_KCHDYDJID,TJYZJDKCB_XXJGID,TJYZJDKCB_YZID,TJYZJDKCB_JDZ ");
                SQL.Add(",TJYZJDKCB_WHR,TJYZJDKCB_WHRID,TJYZJDKCB_WHSJ) ");
                SQL.Add("   values(:TJYZJDKCB_KCQXLXHID,:TJYZJDKCB_KCHXLXHID,:TJYZJDKCB_ZXJMXX,:TJYZJDKCB_ZXJMSX,:TJYZJDKCB_DYDJID,:TJYZJDKCB_KCHDYDJID,:TJYZJDKCB_XXJGID,:TJYZJDKCB_YZID,:TJYZJDKCB_JDZ");
                SQL.Add(",:TJYZJDKCB_WHR,:TJYZJDKCB_WHRID,:TJYZJDKCB_WHSJ) ");
                SQL.ParamByName("TJYZJDKCB_KCQXLXHID").Value = TJYZJDKCB_KCQXLXHID;
                SQL.ParamByName("TJYZJDKCB_KCHXLXHID").Value = TJYZJDKCB_KCHXLXHID;
                SQL.ParamByName("TJYZJDKCB_ZXJMXX").Value = TJYZJDKCB_ZXJMXX;
                SQL.ParamByName("TJYZJDKCB_ZXJMSX").Value = TJYZJDKCB_ZXJMSX;
                SQL.ParamByName("TJYZJDKCB_DYDJID").Value = TJYZJDKCB_DYDJID;
                SQL.ParamByName("TJYZJDKCB_KCHDYDJID").Value = TJYZJDKCB_KCHDYDJID;
                SQL.ParamByName("TJYZJDKCB_XXJGID").Value = TJYZJDKCB_XXJGID;
                // The same YZID scopes the overlap query below.
                SQL.ParamByName("TJYZJDKCB_YZID").Value = PageParam.GetRTrimString("YZID");
                SQL.ParamByName("TJYZJDKCB_JDZ").Value = TJYZJDKCB_JDZ;
                SQL.ParamByName("TJYZJDKCB_WHR").Value = tSession.UserName;
                SQL.ParamByName("TJYZJDKCB_WHRID").Value = tSession.UserId;
                SQL.ParamByName("TJYZJDKCB_WHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);

            }
            // Looks for any row A in this YZID that has a row B with the same five keys and YZID
            // whose core-section range overlaps it but is not identical. A range overlaps when
            // either start falls inside the other range, or when one range is open-ended (upper 0)
            // and the other starts at or above its start. For example, [10,25] and [16,35]
            // conflict, and [10,0] and [50,70] conflict. Rows already in the table are compared as
            // well as the new ones.
            SQL.Clear();
            SQL.Add("  SELECT TOP 1 TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,TJYZJDKCB_XXJGID,TJYZJDKCB_DYDJID,TJYZJDKCB_ZXJMXX,TJYZJDKCB_ZXJMSX\r\n                        FROM TJYZJDKCB A\r\n                        WHERE EXISTS (\r\n                            SELECT 1\r\n                            FROM TJYZJDKCB B\r\n                            WHERE \r\n                                A.TJYZJDKCB_KCQXLXHID =B.TJYZJDKCB_KCQXLXHID\r\n                                AND A.TJYZJDKCB_KCHXLXHID = B.TJYZJDKCB_KCHXLXHID\r\n                                AND A.TJYZJDKCB_XXJGID = B.TJYZJDKCB_XXJGID\r\n\t                            AND A.TJYZJDKCB_DYDJID=B.TJYZJDKCB_DYDJID\r\n\t                            AND A.TJYZJDKCB_KCHDYDJID=B.TJYZJDKCB_KCHDYDJID  AND A.TJYZJDKCB_YZID = B.TJYZJDKCB_YZID\r\n                                AND (\r\n                                       (A.TJYZJDKCB_ZXJMXX BETWEEN B.TJYZJDKCB_ZXJMXX AND B.TJYZJDKCB_ZXJMSX)\r\n                                       OR (B.TJYZJDKCB_ZXJMXX BETWEEN A.TJYZJDKCB_ZXJMXX AND A.TJYZJDKCB_ZXJMSX)\r\n                                       OR (A.TJYZJDKCB_ZXJMSX = 0 AND B.TJYZJDKCB_ZXJMXX >= A.TJYZJDKCB_ZXJMXX)\r\n                                       OR (B.TJYZJDKCB_ZXJMSX = 0 AND A.TJYZJDKCB_ZXJMXX >= B.TJYZJDKCB_ZXJMXX)\r\n                                )\r\n                                AND (A.TJYZJDKCB_ZXJMXX <> B.TJYZJDKCB_ZXJMXX or A.TJYZJDKCB_ZXJMSX <> B.TJYZJDKCB_ZXJMSX)\r\n                        ) AND TJYZJDKCB_YZID=:pTJYZJDKCB_YZID ");
            SQL.ParamByName("pTJYZJDKCB_YZID").Value = PageParam.GetRTrimString("YZID");
            DataSet dsJdz = dberp.OpenDataSet(SQL);
            // The exception reaches btnUnDis_Click's catch, which rolls back the import. The
            // message names the first conflicting row with its range as 【lower-upper】.
            if (dsJdz.Tables[0].Rows.Count > 0)
            {
                string TJYZJDKCB_KCQXLXHID = dsJdz.Tables[0].Rows[0]["TJYZJDKCB_KCQXLXHID"].ToString().Trim();
                string TJYZJDKCB_KCHXLXHID = dsJdz.Tables[0].Rows[0]["TJYZJDKCB_KCHXLXHID"].ToString().Trim();
                string TJYZJDKCB_XXJGID = dsJdz.Tables[0].Rows[0]["TJYZJDKCB_XXJGID"].ToString().Trim();
                string TJYZJDKCB_DYDJID = dsJdz.Tables[0].Rows[0]["TJYZJDKCB_DYDJID"].ToString().Trim();
                string TJYZJDKCB_ZXJMXX = dsJdz.Tables[0].Rows[0]["TJYZJDKCB_ZXJMXX"].ToString().Trim();
                string TJYZJDKCB_ZXJMSX = dsJdz.Tables[0].Rows[0]["TJYZJDKCB_ZXJMSX"].ToString().Trim();
                string errmsg = string.Format("导入后存在重叠数据{0} {1} {2} {3} {4}，请检查！", TJYZJDKCB_KCQXLXHID, TJYZJDKCB_KCHXLXHID, TJYZJDKCB_XXJGID, TJYZJDKCB_DYDJID, "【" + TJYZJDKCB_ZXJMXX + "-" + TJYZJDKCB_ZXJMSX + "】");
                throw new Exception(errmsg);
            }
        }

        //1. 校验Excel文件标题列及对应的字段
        private void ExcelColumnValid(DataSet ds, ref string sJDfields, ref bool hasZHJD, ref int JSFSIndex)
        {
            // Expected titles by column position. Titles are trimmed before comparison, so spacing
            // around ">=" in the sheet does not matter. A sheet with fewer than eight columns
            // makes the Columns indexer throw, which is handled the same way as a title mismatch.
            Dictionary<string, string> JDFields = new Dictionary<string, string>();
            JDFields.Clear();
            JDFields.Add("0", "扩充前线缆型号");
            JDFields.Add("1", "扩充后线缆型号");
            JDFields.Add("2", "电压等级");
            JDFields.Add("3", "芯线结构");
            JDFields.Add("4", "主芯截面 >= ");
            JDFields.Add("5", "主芯截面 <=");
            JDFields.Add("6", "扩充后电压等级");
            JDFields.Add("7", "加点值");

            foreach (KeyValuePair<string, string> kvp in JDFields)
            {
                if (!ds.Tables[0].Columns[CMISproConvert.StrToInt(kvp.Key.Trim())].ColumnName.Trim().Equals(kvp.Value.Trim()))
                {
                    // The message shows the found title first, then the expected one.
                    throw new Exception(string.Format("({0})列标题错误，该列为({1})", ds.Tables[0].Columns[CMISproConvert.StrToInt(kvp.Key.Trim())].ColumnName.Trim(), kvp.Value.Trim()));
                }
            }
        }

        // 读取文件内容
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sError = "";
            // Any non-empty error text from the reader is reported with one generic message; the
            // reader's own text is not shown.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sError);
            if (!sError.Trim().Equals(""))
                throw new Exception("文件读取失败！");
        }

        //电压等级否存在
        private bool ExistedDYDJID(string sDYDJID)
        {
            // A level counts as active unless XLDYDJB_TYBZ is 'Y', and a null flag is treated as
            // 'N'. Callers pass trimmed values, and the match is exact.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder SQL = new SqlCommandBuilder(db);
            SQL.Add("select top 1 XLDYDJB_DYDJID from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' and XLDYDJB_DYDJID =:pDYDJID");
            SQL.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet ds = db.OpenDataSet(SQL);
            return ds.Tables[0].Rows.Count > 0;
        }
    }
}
