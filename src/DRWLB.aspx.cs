/*
 * Updates the cost and list price of existing quotation detail lines from an uploaded Excel sheet,
 * then runs the quotation's price recalculations, all inside one transaction. btnQD_Click reads
 * the workbook, and ExcelColumnValid checks the first thirteen headers by position. UpdateJGBBJ
 * matches each sheet row by its 序号 to a detail line of the quotation in page parameter BJDID, and
 * writes 料价, 表价 and 备注. The processed 序号 values are then passed to the XLBJDUtils update routines.
 * On success the opener's refresh button is clicked and the dialog closes; any exception rolls
 * back and shows its message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OleDb;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;


namespace BraraRia.Entities
{
    /// <summary>
    /// 电缆电线导入（电缆模板明细）
    /// </summary>
    public class CableQuoteImportPage : SingleCardBase
    {
        protected Table QuoteTable;
        protected gtToolButton ImportButton;
        protected gtToolButton CancelButton;
        protected gtLabel FileLabel;
        protected gtAsyncFileUpload fupdPost;
        protected Label lblTitle;
        protected HiddenField txtBJDID;

        /// <summary>
        /// Handed to the base class as CurEntity; the import code in this class does not read it
        /// directly.
        /// </summary>
        private DRWLJCPEntity entity = new DRWLJCPEntity();
        public N_MODEL.Page.MasterSingleCard Master
        {
            get { return (N_MODEL.Page.MasterSingleCard)this.Page.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";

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
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Model;
            // The 32-bit runtime reads through XLBJDUtils and accepts only .xls; other runtimes
            // read through TExcelData and also accept .xlsx, matching the branch in btnQD_Click.
            if (AppRuntime.BitType == AppBitType.BIT32)
            {
                fupdPost.Filter = "XLS";
            }
            else
            {
                fupdPost.Filter = "XLS,XLSX";
            }

            InitPage();
        }
        /// <summary>
        /// Returns before any database work when no file has been uploaded. Validation must come
        /// before UpdateJGBBJ, which reads cells by the header names checked there.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder _SQL = new SqlCommandBuilder(DBERP);
            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                DBERP.BeginTrans();
                DataSet ds = new DataSet();

                if (AppRuntime.BitType == AppBitType.BIT32)
                {
                    ds = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                }
                else
                {
                    ReadWJ(fupdPost.FilePath, ref ds);
                }

                ExcelColumnValid(ds);
                UpdateJGBBJ(DBERP, _SQL, ds);
                DBERP.CommitTrans();
                ShowMessage("已完成更新！");

                //更新成功，关闭窗口 刷新父窗体
                DialogOperationScript _Dialog_OperationScript = new DialogOperationScript(this);
                // The id of the opener's button comes from page parameter btnRefreshCID. The
                // script clicks it first and then closes this dialog, all in one Execute.
                _Dialog_OperationScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                _Dialog_OperationScript.CloseSelf();
                _Dialog_OperationScript.Execute();
            }
            catch (Exception ex)
            {
                lblTitle.Text = "";
                DBERP.RollbackTrans();
                ShowMessage(ex.Message);
            }
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
        /// <summary>
        /// 更新基规编报价
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="ds"></param>
        private void UpdateJGBBJ(TDatabase dberp, SqlCommandBuilder SQL, DataSet ds)
        {

            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sBJFLID = PageParam.GetRTrimString("BJFLID");

            string 型号 = "";//"型号
            string 规格 = "";//“规格”
            string 标准 = "";//“标准”
            string 电压等级 = "";//"电压等级"
            string 计量单位 = "";//"计量单位"
            string sYS = "";//"颜色"
            string sBJSL = "";//"报价数量"
            string sLinJia = "";//"料价"
            string sBiaoJia = "";//"表价"
            string sBeiZhu = "";//"备注"

            double sSortXH = 0;

            //已导入序号
            string blloadedXH = "";

            // Option BJU002 defaults to 5 when empty and is clamped to 0..8, so 12 becomes 8 and
            // -1 becomes 0. Only UpdateBJDMX receives this clamped value; the later calls are
            // given the raw option text.
            int iXLXSJGMS = String.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
           
            if (iXLXSJGMS < 0) iXLXSJGMS = 0;
            else if (iXLXSJGMS > 8) iXLXSJGMS = 8;

            BJFLXX tBJFLXX = XLBJDUtils.GetBJFLXX(sBJFLID);

            string sCPZDBJMRXSWS = tBJFLXX.XLXSBJFL_CPBJMRXSWS;

            string sBJFL_BJJCLLX = tBJFLXX.XLXSBJFL_BJJCLLX;//报价货物料来源
            string sBJFL_LJJCLLX = tBJFLXX.XLXSBJFL_LJJCLLX;//料价货物料来源

            // One server time is used as the maintenance time for every row and for UpdateBJDMX,
            // while the price-update time is fetched anew for each row.
            DateTime tDT = MISproUtils.GetServerTime();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {

                型号 = ds.Tables[0].Rows[i]["型号"].ToString().Trim();
                规格 = ds.Tables[0].Rows[i]["规格"].ToString().Trim();
                // Only the text before the first | is kept, so A|B gives A; a value without | is
                // kept whole.
                标准 = ds.Tables[0].Rows[i]["标准"].ToString().Trim().Split('|')[0];

                电压等级 = ds.Tables[0].Rows[i]["电压等级"].ToString().Trim();
                计量单位 = ds.Tables[0].Rows[i]["计量单位"].ToString().Trim();
                sYS = ds.Tables[0].Rows[i]["颜色"].ToString().Trim().Split('|')[0];
      
                sBJSL = ds.Tables[0].Rows[i]["报价数量"].ToString().Trim();
                sLinJia = ds.Tables[0].Rows[i]["料价"].ToString().Trim();
                sBiaoJia = ds.Tables[0].Rows[i]["表价"].ToString().Trim();
                sBeiZhu = ds.Tables[0].Rows[i]["备注"].ToString().Trim();
                // A 序号 that does not parse becomes 0 and so matches detail lines numbered 0.
                sSortXH = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["序号"].ToString().Trim(), 0);

                SQL.Clear();
                // isnull(...)||:pBZ appends the new remark to the stored one instead of replacing
                // it, so importing the same sheet twice writes the remark twice.
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_CLCB =:pCLCB,XLXSBJDMX_BJDHQCLCB =:pCLCB,XLXSBJDMX_JGBBJ =:pJGBBJ, XLXSBJDMX_JGBBJTZ = 'Y', XLXSBJDMX_JGBBJGXSJ = :pJGBBJGXSJ,XLXSBJDMX_BZ = isnull(XLXSBJDMX_BZ,'')||:pBZ,XLXSBJDMX_BJLY='SSJGBBJ' ");
                SQL.Add(",XLXSBJDMX_WHR=:pWHR,XLXSBJDMX_WHRID=:pWHRID,XLXSBJDMX_WHSJ=:tWHSJCondition ");
                SQL.Add("where 1=1 ");
                SQL.Add(" and XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
                SQL.Add(" and XLXSBJDMX_XH=:pXH");
                SQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                SQL.ParamByName("pXH").Value = sSortXH;
                SQL.ParamByName("pCLCB").Value = CMISproConvert.StrToFloat (sLinJia);
                SQL.ParamByName("pJGBBJ").Value =CMISproConvert.StrToFloat (sBiaoJia);
                SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                SQL.ParamByName("pBZ").Value =sBeiZhu ;
                SQL.ParamByName("pWHR").Value = tSession.UserName;
                SQL.ParamByName("pWHRID").Value = tSession.UserId;
                SQL.ParamByName("tWHSJCondition").Value = tDT;            

                dberp.ExecSQL(SQL);

                // The raw 序号 text is collected, not the parsed number. Rows 3, 5 and 7 give
                // ,3,5,7, which trimming turns into 3,5,7.
                blloadedXH = blloadedXH + "," + ds.Tables[0].Rows[i]["序号"].ToString().Trim();
            }
            blloadedXH = blloadedXH.TrimStart(',').TrimEnd(',');


            // The list is empty for a sheet with no rows, and also when every 序号 cell is blank,
            // because trimming removes all the commas. In that case the recalculation steps are
            // skipped.
            if (!blloadedXH.Equals(""))
            {
                //更新表价
                XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID, iXLXSJGMS, sBJFL_BJJCLLX, sBJFL_LJJCLLX, sCPZDBJMRXSWS, blloadedXH, 0, false, false, false, "", tDT);
                XLBJDUtils.UpdateZDXJGS(sBJDID, sBJFLID, GetOption("BJU002"));//更新最低销价 表价
                XLBJDUtils.UpdateJSJGS(sBJDID, sBJFLID, GetOption("BJU002"));//更新结算价格 = 表价
                XLBJDUtils.UpdateXLXSBJD(dberp, SQL, sBJDID, sBJFL_BJJCLLX, sBJFL_LJJCLLX, tBJFLXX.XLXSBJFL_ZDXJJCLLX, tBJFLXX.XLXSBJFL_JYF, PageParam.GetRTrimString("YSJDID"), PageParam.GetRTrimString("GYSID"), tBJFLXX.XLXSBJFL_YFWLID, tBJFLXX.XLXSBJFL_BJHYF);
            }
        }

        /// <summary>
        /// 检测导入的文件模板是否正确
        /// </summary>
        /// <param name="ds"></param>
        private void ExcelColumnValid(DataSet ds)
        {
            // Expected headers by position, keyed by the index as text. Only the first 13 columns
            // are checked, so extra columns after 备注 are accepted. A sheet with fewer columns
            // makes Columns[i] throw, and the catch rethrows it with just the message, as it does
            // for a name mismatch.
            Dictionary<string, string> pairs = new Dictionary<string, string>();
            pairs.Add("0", "显示顺序");
            pairs.Add("1", "序号");
            pairs.Add("2", "型号");
            pairs.Add("3", "规格");
            pairs.Add("4", "标准");
            pairs.Add("5", "电压等级");
            pairs.Add("6", "计量单位");
            pairs.Add("7", "颜色");
            pairs.Add("8", "报价产品");
            pairs.Add("9", "报价数量");
            pairs.Add("10", "料价");
            pairs.Add("11", "表价");
            pairs.Add("12", "备注");

            for (int i = 0; i < pairs.Count; i++)
            {
                try
                {
                    if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(pairs[i.ToString()].Trim()))
                    {
                        throw new Exception("栏目[" + ds.Tables[0].Columns[i].ColumnName + "]与导入文件要求的栏目格式不一致！");
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="aDataExcel"></param>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sErrorMessage = "";
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sErrorMessage);
            if (!sErrorMessage.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + sErrorMessage);
            }
        }
    }
}
