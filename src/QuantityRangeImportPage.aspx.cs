/*
 * Imports quantity-range adjustment factor values from an uploaded XLS/XLSX sheet into XLXSBJDYZZM
 * for one price table (JGBID, taken from the page parameter) and one factor chosen in cbxYZID.
 * Page_Load fills the factor list on the first request. The confirm click reads the sheet, checks
 * its header, and sends every row through InsertYZZM inside one DBERP transaction. InsertYZZM
 * validates each row, rejects ranges that overlap stored ones, then updates the exact-key record
 * or inserts a new one. FillKeyParams, GetExistsSQL and ExistsBJSLQJ all build the key the same
 * way, including the blank-to-space substitution.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    /// <summary>
    /// 数量区间导入界面
    /// </summary>
    public class QuantityRangeImportPage : SingleCardBase
    {
        protected Table ParamTable;
        protected gtToolButton BtnConfirm;
        protected gtToolButton BtnCancel;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxYZID;
        protected gtLabel lblWJ;
        protected gtAsyncFileUpload fupdPost;
        protected gtCheckBox ChkInsertMissing;
        protected gtLabel GtLabel1;
        protected Label lblTitle;
        protected HiddenField txtJGBID;

        /// <summary>
        /// Entity handed to the base class as CurEntity; this page never reads or fills it
        /// directly.
        /// </summary>
        private PriceTableFactorDataRow entity = new PriceTableFactorDataRow();

        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)(Page.Master);
            }
        }
        //页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860178;
            UMName = "按型号规格电压等级报价数量区间调报价";

            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 210; //此高度是整个页面的高度（工具条+查询条+卡片+导航条）
            PageWidth = 420;  //此宽度是整个页面的宽度

            #region 设置Master按钮状态
            //设置Master按钮状态
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            #endregion

            // Uploads are saved to a temporary directory, and btnQD_Click deletes that file in its
            // finally block.
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.TempDir;
            fupdPost.Filter = "XLS,XLSX";
            this.Page.Title = "导入Excel文件";
            #region 基本信息初始化
            InitPage();
            if (!IsPostBack)
            {
                GtLabel1.Text = "Excel栏目依次为：型号、规格、电压等级、报价数量下限、报价数量上限、调价因子";
                // The price table id is kept in a hidden field so postbacks still have it;
                // FillKeyParams, GetExistsSQL and ExistsBJSLQJ read it from here.
                txtJGBID.Value = PageParam.GetRTrimString("JGBID");
                ChkInsertMissing.Value = "Y";
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder sSQL = new SqlCommandBuilder(dberp);
                #region 区间调价因子

                // Loads only the factors of this price table whose MXBH is 'BJD' and TJYS is 'M',
                // ordered by factor id and then XSXH.
                sSQL.Clear();
                sSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                sSQL.Add("  from XLXSTZYZ");
                sSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='M' ");
                sSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
                sSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                sSQL.ParamByName("pJGBID").Value = txtJGBID.Value;
                DataSet dsYZ = dberp.OpenDataSet(sSQL);
                cbxYZID.ClearItems();
                for (int i = 0; i < dsYZ.Tables[0].Rows.Count; i++)
                {
                    // The pricing mode picks the unit suffix on the item text: JJ gives "(元)", MX
                    // or DX gives "(X)", and every other value gives "(%)". ExcelColumnValid
                    // requires this full text, suffix included, as the sixth column header.
                    string sJJFS = "";
                    if (dsYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    {
                        sJJFS = "(元)";
                    }
                    else if (dsYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || dsYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                    {
                        sJJFS = "(X)";
                    }
                    else
                    {
                        sJJFS = "(%)";
                    }
                    cbxYZID.Items.Add(new ListItem(dsYZ.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sJJFS, dsYZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
                //如果只有一个价格因子，则默认选中
                if (dsYZ.Tables[0].Rows.Count == 1)
                {
                    cbxYZID.SelectedValue = dsYZ.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                }
                #endregion

            }
            #endregion
        }
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // Both checks run before the transaction opens, so missing input never touches the
            // database.
            if (cbxYZID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择待设置的调价因子！");
                return;
            }
            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sSQL = new SqlCommandBuilder(dberp);
            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                // All rows share one transaction, so the import is all-or-nothing. An exception
                // from any row rolls back every row written before it, and the message shown names
                // that row.
                dberp.BeginTrans();
                #region Excel重新写入DataSet

                DataSet dsExcel = new DataSet();
                // A 32-bit process reads the sheet with XLBJDUtils; any other process uses
                // TExcelData through ReadWJ. Both readers return a DataSet whose first table holds
                // the rows.
                if (AppRuntime.BitType == AppBitType.Bit32)
                {
                    dsExcel = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                }
                else
                {
                    ReadWJ(fupdPost.FilePath, ref dsExcel);
                }
                #endregion

                ExcelColumnValid(dsExcel);

                InsertYZZM(dberp, sSQL, dsExcel);

                dberp.CommitTrans();
                ShowMessage("导入成功！");

                #region 刷新界面

                // After a commit, the owner window's refresh button (its id comes from the
                // btnRefreshCID page parameter) is clicked and this dialog closes.
                DialogOperationScript script = new DialogOperationScript(Page);
                script.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                script.CloseSelf();
                script.Execute();
                #endregion

            }
            catch (Exception ex)
            {
                // Clears the progress text, rolls back the whole import, and shows the exception
                // text, which for validation failures is the row-specific message.
                lblTitle.Text = "";
                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }
            finally
            {
                // Runs on success and on failure, so the temporary upload never outlives the
                // request.
                if (!fupdPost.FilePath.Trim().Equals("") && File.Exists(fupdPost.FilePath.Trim()))
                    File.Delete(fupdPost.FilePath.Trim());
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();//关闭对话框
        }

        /// <summary>
        /// 导入调价因子值
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="sSQL"></param>
        /// <param name="ds"></param>
        private void InsertYZZM(TDatabase dberp, SqlCommandBuilder sSQL, DataSet ds)
        {
            // Starts at 2 because sheet row 1 holds the headers, so error messages name the row
            // the user sees in Excel.
            int iRow = 2; //数据导入的行数
            double dBJSLXX;//报价数量下限
            double dBJSLSX;//报价数量上限
            double dYZZ;//调价因子

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                string sXLXHID = sGetCellTest(row, 0).Trim();
                string sXLGGID = sGetCellTest(row, 1).Trim();
                string sDYDJID = sGetCellTest(row, 2).Trim();
                // Lower bound, upper bound and factor value are parsed with
                // CMISproConvert.StrToFloat, passing 0 as its second argument.
                dBJSLXX = CMISproConvert.StrToFloat(sGetCellTest(row, 3), 0);
                dBJSLSX = CMISproConvert.StrToFloat(sGetCellTest(row, 4), 0);
                dYZZ = CMISproConvert.StrToFloat(sGetCellTest(row, 5), 0);

                if (sXLXHID.Trim().Equals(""))
                {
                    throw new Exception("第" + iRow + "行型号为空！");
                }
                // The model must exist in XLXHB and must not be flagged as disabled (TYBZ = 'Y').
                // The voltage check below follows the same rule but is skipped when the voltage
                // cell is blank.
                if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXHB where XLXHB_XLXHID='{0}' and ISNULL(XLXHB_TYBZ,'N') <> 'Y' ", sXLXHID.Replace("'", "''"))))
                {
                    throw new Exception("第" + iRow + "行型号[" + sXLXHID + "]不存在或已停用！");
                }
                if (sXLGGID.Trim().Equals(""))
                {
                    throw new Exception("第" + iRow + "行规格为空！");
                }
                // Specs longer than 60 characters are rejected before any write.
                if (sXLGGID.Trim().Length>60)
                {
                    throw new Exception("第" + iRow + "行规格[" + sXLGGID + "]长度超过60个字符！");
                }
                if (!sDYDJID.Trim().Equals("") && !CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLDYDJB where XLDYDJB_DYDJID='{0}' and ISNULL(XLDYDJB_TYBZ,'N') <> 'Y' ", sDYDJID.Replace("'", "''"))))
                {
                    throw new Exception("第" + iRow + "行电压等级[" + sDYDJID + "]不存在或已停用！");
                }
                if (dBJSLXX < 0)
                {
                    throw new Exception("第" + iRow + "行报价数量下限[" + dBJSLXX + "]不合法！");
                }
                // An upper bound of 0 means the range is open-ended. Otherwise the upper bound
                // must be at least the lower bound: 100~50 fails, 100~100 passes, and 100~0 means
                // 100 and above.
                if ((dBJSLSX < 0) || ((dBJSLSX!=0) && (dBJSLXX > dBJSLSX)))
                {
                    throw new Exception("第" + iRow + "行报价数量上限[" + dBJSLSX + "]不合法，上限为0表示不限制，否则必须大于等于下限！");
                }

                #region 不允许存在区间交叉的记录
                // Overlap is checked before the update/insert decision, so a row whose range
                // crosses a different stored range aborts the whole import. Re-sending an
                // identical range passes this check and becomes an update.
                if (ExistsBJSLQJ(dBJSLXX, dBJSLSX, sXLXHID, sXLGGID, sDYDJID))
                {
                    throw new Exception("第" + iRow + "行报价数量区间[" + dBJSLXX + "～" + (dBJSLSX == 0 ? "--" : dBJSLSX.ToString()) + "]与已有记录有交集，不允许导入！");
                }
                #endregion

                #region 如果已存在则修改
                // Matches on the full key (table, factor, model, spec, voltage, lower and upper
                // bound). A match only overwrites the factor value and the maintainer name, id and
                // timestamp.
                if (CMISproDataBase.ExistsRecord("DBERP", GetExistsSQL(dBJSLXX, dBJSLSX, sXLXHID, sXLGGID, sDYDJID)))
                {
                    sSQL.Clear();
                    sSQL.Add("update XLXSBJDYZZM set XLXSBJDYZZM_YZZ = :pYZZ,XLXSBJDYZZM_WHR = :pWHR,XLXSBJDYZZM_WHRID =:pWHRID,XLXSBJDYZZM_WHSJ =:pWHSJ ");
                    sSQL.Add(" where XLXSBJDYZZM_JGBID=:pJGBID");
                    sSQL.Add("   and XLXSBJDYZZM_XLXHID=:pXLXHID");
                    sSQL.Add("   and XLXSBJDYZZM_XLGGID=:pXLGGID");
                    sSQL.Add("   and XLXSBJDYZZM_DYDJID=:pDYDJID");
                    sSQL.Add("   and XLXSBJDYZZM_BJSLSX=:pBJSLSX");
                    sSQL.Add("   and XLXSBJDYZZM_BJSLXX=:pBJSLXX");
                    sSQL.Add("   and XLXSBJDYZZM_YZID=:pYZID");
                    FillKeyParams(sSQL, dBJSLXX, dBJSLSX, sXLXHID, sXLGGID, sDYDJID);
                    sSQL.ParamByName("pYZZ").Value = dYZZ;
                    sSQL.ParamByName("pWHR").Value = tSession.UserName;
                    sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                    sSQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                    dberp.ExecSQL(sSQL);
                }
                #endregion
                else
                {
                    #region 勾选新增时直接插入
                    // When the checkbox is cleared, rows with no exact-key match are still
                    // validated but are not written.
                    if (ChkInsertMissing.Checked)
                    {
                        sSQL.Clear();
                        sSQL.Add("insert into XLXSBJDYZZM(XLXSBJDYZZM_JGBID,XLXSBJDYZZM_XLXHID,XLXSBJDYZZM_XLGGID,XLXSBJDYZZM_DYDJID,XLXSBJDYZZM_BJSLSX,XLXSBJDYZZM_BJSLXX,XLXSBJDYZZM_YZID,XLXSBJDYZZM_YZZ,XLXSBJDYZZM_WHR,XLXSBJDYZZM_WHRID,XLXSBJDYZZM_WHSJ)");
                        sSQL.Add(" values(:pJGBID,:pXLXHID,:pXLGGID,:pDYDJID,:pBJSLSX,:pBJSLXX,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)");
                        FillKeyParams(sSQL, dBJSLXX, dBJSLSX, sXLXHID, sXLGGID, sDYDJID);
                        sSQL.ParamByName("pYZZ").Value = dYZZ;
                        sSQL.ParamByName("pWHR").Value = tSession.UserName;
                        sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                        sSQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sSQL);
                    }
                    #endregion
                }

                iRow++;
            }
        }

        private void FillKeyParams(SqlCommandBuilder sSQL, double dBJSLXX, double dBJSLSX, string sXLXHID, string sXLGGID, string sDYDJID)
        {
            sSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            sSQL.ParamByName("pXLXHID").Value = sXLXHID;
            // Blank spec or voltage is stored as a single space. GetExistsSQL and ExistsBJSLQJ
            // apply the same substitution, so their lookups match the rows this writes.
            sSQL.ParamByName("pXLGGID").Value = sXLGGID.Trim().Equals("") ? " " : sXLGGID;
            sSQL.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID;
            sSQL.ParamByName("pBJSLSX").Value = dBJSLSX;
            sSQL.ParamByName("pBJSLXX").Value = dBJSLXX;
            sSQL.ParamByName("pYZID").Value = cbxYZID.SelectedValue.Trim();
        }

        /// <summary>
        /// Builds the exact-key existence query as literal SQL, doubling single quotes in the text
        /// values and formatting the two bounds directly into the statement.
        /// </summary>
        private string GetExistsSQL(double dBJSLXX, double dBJSLSX, string sXLXHID, string sXLGGID, string sDYDJID)
        {
            string sXLGGID_fill = sXLGGID.Trim().Equals("") ? " " : sXLGGID.Replace("'", "''");
            string sDYDJID_fill = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Replace("'", "''");
            string sTempSQL = "select 1 from XLXSBJDYZZM where XLXSBJDYZZM_JGBID='{0}' and XLXSBJDYZZM_YZID='{1}' and XLXSBJDYZZM_XLXHID='{2}' and XLXSBJDYZZM_XLGGID='{3}' and XLXSBJDYZZM_DYDJID='{4}' and XLXSBJDYZZM_BJSLXX={5} and XLXSBJDYZZM_BJSLSX={6}";
            return string.Format(sTempSQL, txtJGBID.Value.Trim().Replace("'", "''"), cbxYZID.SelectedValue.Trim().Replace("'", "''"), sXLXHID.Replace("'", "''"), sXLGGID_fill, sDYDJID_fill, dBJSLXX, dBJSLSX);

        }

        /// <summary>
        /// Two ranges overlap when each one starts strictly below the other's end, with an end of 0
        /// counting as unlimited. The identical range is excluded. Example with stored 0~100: new
        /// 100~200 gives 0&lt;200 but not 100&lt;100, so it is allowed; new 50~150 gives 0&lt;150
        /// and 50&lt;100, so it is rejected; new 200~0 gives 0&lt;unlimited but not 200&lt;100, so
        /// it is allowed.
        /// </summary>
        private bool ExistsBJSLQJ(double dBJSLXX, double dBJSLSX, string sXLXHID, string sXLGGID, string sDYDJID)
        {
            string sXLGGID_fill = sXLGGID.Trim().Equals("") ? " " : sXLGGID.Replace("'", "''");
            string sDYDJID_fill = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Replace("'", "''");
            string sTempSQL = "select 1 from XLXSBJDYZZM where XLXSBJDYZZM_JGBID='{0}' and XLXSBJDYZZM_YZID='{1}' and XLXSBJDYZZM_XLXHID='{2}' and XLXSBJDYZZM_XLGGID='{3}' and XLXSBJDYZZM_DYDJID='{4}' and not (XLXSBJDYZZM_BJSLXX={5} and XLXSBJDYZZM_BJSLSX={6}) and (({7} = 0) or XLXSBJDYZZM_BJSLXX < {8}) and ((XLXSBJDYZZM_BJSLSX = 0) or {9} < XLXSBJDYZZM_BJSLSX)";
            string sSQL;
            sSQL = string.Format(sTempSQL, txtJGBID.Value.Trim().Replace("'", "''"), cbxYZID.SelectedValue.Trim().Replace("'", "''"), sXLXHID.Replace("'", "''"), sXLGGID_fill, sDYDJID_fill, dBJSLXX, dBJSLSX, dBJSLSX, dBJSLSX, dBJSLXX);
            return CMISproDataBase.ExistsRecord("DBERP", sSQL);
        }
        /// <summary>
        /// 检查EXCEL行列是否正确
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            // The expected headers are keyed by column index as strings. The sixth header is the
            // selected factor's combo text, unit suffix included.
            Dictionary<string, string> dc = new Dictionary<string, string>();
            dc.Add("0", "型号");
            dc.Add("1", "规格");
            dc.Add("2", "电压等级");
            dc.Add("3", "报价数量下限");
            dc.Add("4", "报价数量上限");
            dc.Add("5", cbxYZID.SelectedItem.Text.Trim());

            // Only the first six headers are compared, so any extra columns are ignored. A failure
            // throws, and btnQD_Click rolls back and shows the expected layout.
            for (int i = 0; i < 6; i++)
            {
                if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(dc[i.ToString()].Trim()))
                {
                    throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、规格、电压等级、报价数量下限、报价数量上限、" + cbxYZID.SelectedItem.Text.Trim() + "！");
                }
            }
        }

        /// <summary>
        /// 读取文件（服务器端XLSX/XLS）
        /// </summary>
        /// <param name="sPath">路径+文件名</param>
        /// <param name="aDataExcel">返回数据集</param>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sErrMsg = "";
            // The reader reports problems through sErrMsg. Any non-empty message becomes an
            // ArgumentException, which btnQD_Click turns into a rollback and a message.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sErrMsg);

            if (!sErrMsg.Trim().Equals(""))
            {
                throw new ArgumentException(string.Format("文件读取失败！具体原因：{0}", sErrMsg));
            }
        }

        /// <summary>
        /// 取单格中的数据 去除空格
        /// </summary>
        /// <param name="Row"></param>
        /// <param name="ColumnIndex"></param>
        /// <returns></returns>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            // Trims the cell and then removes embedded line breaks, so a wrapped cell "YJV\n22"
            // becomes "YJV22". Spaces that were next to the break remain.
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }

    }
}
