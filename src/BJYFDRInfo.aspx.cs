/*
 * Imports a freight rate sheet from an uploaded Excel file into the weight-band and regional
 * freight tables, all inside one transaction. btnUnDis_Click reads the workbook and
 * ExcelColumnValid normalises the header. ProcessAndImportData then deletes the bands of the
 * current calculation mode and turns each column from the third onward into a numbered weight
 * band. It also writes one header row plus one freight row per band for each province and city
 * row. Page parameter YFJSFS equal to "6" changes the header parsing, the stored mode value and
 * the freight column that is written. Any exception rolls the whole import back, and the uploaded
 * file is deleted whether or not the import succeeds.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OleDb;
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
using BraraRia.N_MISPROAS;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    public class BJYFDRInfo : SingleCardBase
    {
        protected Table QuoteTable;
        protected gtToolButton ImportButton;
        protected gtToolButton CancelButton;
        protected gtToolButton btnUn;
        protected gtLabel FileLabel;
        protected gtAsyncFileUpload fupdPost;
        protected Label lblTitle;

        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; the import code in this class does
        /// not read it directly.
        /// </summary>
        private QuoteFreightWeightBand entity = new QuoteFreightWeightBand();
        /// <summary>
        /// Typed view of the page's master, cast on every access; Page_Load uses it to switch off
        /// the standard card toolbar buttons.
        /// </summary>
        public N_MODEL.Page.MasterSingleCard Master
        {
            get { return (N_MODEL.Page.MasterSingleCard)this.Page.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // These base-class settings are assigned before InitPage is called at the end of this
            // method.
            UMID = 100860071;
            UMName = "线缆销售报价单运费";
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
            // The script timeout is 3600 seconds, because every band and every freight cell
            // becomes its own SQL statement during the import.
            this.Server.ScriptTimeout = 3600;
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Model;
            // On the 32-bit runtime the workbook is read through XLBJDUtils.ReadFromExcelFile and
            // only .xls is accepted. Other runtimes read through TExcelData and also accept .xlsx,
            // matching the branch in btnUnDis_Click.
            if (AppRuntime.BitType == AppBitType.BIT32)
                fupdPost.Filter = "XLS";
            else
                fupdPost.Filter = "XLS,XLSX";

            InitPage();
            Server.ScriptTimeout = 3600;
            // btnUn is hidden on every load, postbacks included.
            btnUn.Style["display"] = "none";
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindowNoQuery();
        }
        /// <summary>
        /// Runs the whole import in one DBERP transaction: read, validate, import, commit, then
        /// close the dialog by script. On any exception the label is cleared, the transaction is
        /// rolled back and the exception text is shown. The finally block deletes the uploaded file
        /// in both cases, and CloseWindowNoQuery runs after either outcome.
        /// </summary>
        protected void btnUnDis_Click(object sender, EventArgs e)
        {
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
                // Must run before the import. Outside mode 6 it renames the weight columns from
                // the two header rows and removes those rows, which ParseWeightIntervalColumns and
                // the per-row loop depend on.
                ExcelColumnValid(ds);  // 根据实际模板结构进行验证

                // 数据解析和导入
                ProcessAndImportData(ds, DBERP, _SQL);

                DBERP.CommitTrans();
                ShowMessage("导入成功！");
                DialogOperationScript _Dialog_OperationScript = new DialogOperationScript(this);
                _Dialog_OperationScript.CloseSelf();
                _Dialog_OperationScript.Execute();
            }
            catch (Exception ex)
            {
                lblTitle.Text = "";
                DBERP.RollbackTrans();
                ShowMessage(ex.Message);
            }
            finally
            {
                // The trimmed path is used both for the empty check and for the delete, so a blank
                // path skips deletion.
                if (!fupdPost.FilePath.Trim().Equals("")) File.Delete(fupdPost.FilePath.Trim());
            }
            CloseWindowNoQuery();
        }
        /// <summary>
        /// Order matters: the old bands are deleted before the new ones are numbered from 1, and
        /// the zone numbers returned by the band insert are what the freight rows reference.
        /// </summary>
        private void ProcessAndImportData(DataSet dataSet, TDatabase database, SqlCommandBuilder sql)
        {
            // 数据在第一个表中
            DataTable dataTable = dataSet.Tables[0];

            // 1. 首先清空原有数据
            ClearExistingData(database, sql);

            // 2. 处理表头，解析重量区间
            List<WeightIntervalColumn> weightColumns = ParseWeightIntervalColumns(dataTable);

            // 3. 插入重量区间数据到 XLXSBJYFJZQJ 表
            Dictionary<string, int> intervalIdMap = InsertWeightIntervalData(database, sql, weightColumns);

            // 4. 插入省区运费数据到 XLXSBJDQYFB 表
            InsertRegionFreightData(dataTable, database, sql, intervalIdMap, weightColumns);
        }
        /// <summary>
        /// Only bands tagged with the current mode's YFJSGS value ('6' or '运价*运重') are deleted, the
        /// same values InsertWeightIntervalData writes, so bands of the other mode survive.
        /// Regional freight rows are not touched here; they are replaced region by region in
        /// InsertRegionFreightData.
        /// </summary>
        private void ClearExistingData(TDatabase database, SqlCommandBuilder sql)
        {
            // 清空重量区间表
            sql.Clear();
            if (PageParam.ContainsKey("YFJSFS") && PageParam.GetRTrimString("YFJSFS") == "6")
                sql.Add(" DELETE FROM XLXSBJYFJZQJ where  XLXSBJYFJZQJ_YFJSGS='6' ");
            else
                sql.Add(" DELETE FROM XLXSBJYFJZQJ where  XLXSBJYFJZQJ_YFJSGS='运价*运重' ");
            database.ExecSQL(sql);
        }
        /// <summary>
        /// Looks up a region id by province prefix and exact city name; sPro gets a trailing %, so
        /// a cell of 江苏 also matches 江苏省. Returns the trimmed first column of the first matching
        /// row, or an empty string when nothing matches, which the caller treats as an error. The
        /// query runs on a database handle and command obtained here, not on the ones passed
        /// through the import.
        /// </summary>
        string GetXZQHID(string sPro, string sCity)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder _SQL = new SqlCommandBuilder(DBERP);
            _SQL.Clear();

            _SQL.Add(" select XZQH_XZQHID from XZQH where XZQH_PROVINCE like :pPRO and  XZQH_CITY=:pCity ");
            _SQL.ParamByName("pPRO").Value = sPro + "%";
            _SQL.ParamByName("pCity").Value = sCity;

            DataSet DS = DBERP.OpenDataSet(_SQL);
            if (DS.Tables[0].Rows.Count > 0)
            { 
                return DS.Tables[0].Rows[0][0].ToString().Trim(); 
            }
            return "";

        }
        /// <summary>
        /// Every column from index 2 onward becomes a band, in sheet order; columns 0 and 1 hold
        /// province and city. A column whose name cannot be parsed is still included with the
        /// default 0..9999 range, so the only error raised here is for a sheet with two or fewer
        /// columns.
        /// </summary>
        private List<WeightIntervalColumn> ParseWeightIntervalColumns(DataTable dataTable)
        {
            List<WeightIntervalColumn> weightColumns = new List<WeightIntervalColumn>();

            for (int i = 2; i < dataTable.Columns.Count; i++)  // 从第三列开始是重量区间
            {
                string columnName = dataTable.Columns[i].ColumnName.Trim();

                // 解析重量区间
                WeightIntervalColumn weightInfo = ParseWeightInterval(columnName);
                weightInfo.ColumnIndex = i;

                weightColumns.Add(weightInfo);
            }

            if (weightColumns.Count == 0)
            {
                throw new Exception("Excel文件中未找到重量区间列");
            }

            return weightColumns;
        }
        /// <summary>
        /// Turns a header into a weight range. In mode 6 the name, with 铜价/铝价 removed, is split on
        /// -, ~ or 至, so 铜价10~20 gives 10..20. Otherwise 3吨以下 or 3吨以内 gives 0..3, 10吨以上 gives
        /// 10..9999, and 1-5吨零担报价 gives 1..5. Anything else falls through to 0..9999 with
        /// IsUnparsed set.
        /// </summary>
        private WeightIntervalColumn ParseWeightInterval(string columnName)
        {
            WeightIntervalColumn weightInfo = new WeightIntervalColumn();
            weightInfo.ColumnName = columnName;

            // 解析不同格式的重量区间
            // 首先检查是否是累进批价格式
            try
            {
                if (PageParam.ContainsKey("YFJSFS") && PageParam.GetRTrimString("YFJSFS") == "6")
                {

                    // 如果列名包含"-","至",或者"~"符号，则判断为区间范围
                    string separator = columnName.Contains("-") ? "-" : columnName.Contains("~") ? "~" : "至";
                    string workName = columnName.Replace("铜价", "").Replace("铝价", "");

                    string[] parts = workName.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length >= 2)
                    {
                        double min;
                        double max;
                        // 检查是否可以转换为数字

                        if (double.TryParse(parts[0], out min) && double.TryParse(parts[1], out max))
                        {
                            weightInfo.MinValue = min;
                            weightInfo.MaxValue = max;
                            return weightInfo;
                        }
                    }
                }
                //处理除了6之外的运费计算方式的运费礼拜列标题
                //如果包含"以下"或者"以内"
                else if (columnName.Contains("以下") || columnName.Contains("以内"))
                {
                    //运价化为数字 
                    string numberPart = columnName.Replace("吨以下", "").Replace("吨以内", "").Replace("零担报价", "");
                    double max;
                    if (double.TryParse(numberPart, out max))
                    {
                        weightInfo.MinValue = 0;  // 以下通常表示0到该数值
                        weightInfo.MaxValue = max;
                        return weightInfo;
                    }
                }
                else if (columnName.Contains("以上"))
                {
                    string numberPart = columnName.Replace("吨以上", "").Replace("零担报价", "");//运价化为数字 
                    double min;
                    if (double.TryParse(numberPart, out min))
                    {
                        weightInfo.MinValue = min;
                        weightInfo.MaxValue = 9999;  // 一个较大的数值表示无限大
                        return weightInfo;
                    }
                }
                else if (columnName.Contains("-") || columnName.Contains("~") || columnName.Contains("至"))
                {
                    // 如果列名包含"-","至",或者"~"符号，则判断为区间范围
                    string separator = columnName.Contains("-") ? "-" : columnName.Contains("~") ? "~" : "至";
                    // Only the text before the first 吨 is split, so 1-5吨零担报价 gives 1-5. A name
                    // with a separator but no 吨 makes IndexOf return -1 and Substring throw; the
                    // empty catch below turns that into the default unparsed range.
                    string numberPart = columnName.Substring(0, columnName.IndexOf("吨"))
                                               .Replace("吨", "")
                                               .Replace("零担报价", "");//生成括号里面吨之前的数字
                    string[] parts = numberPart.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length >= 2)
                    {
                        double min;
                        double max;
                        if (double.TryParse(parts[0], out min) && double.TryParse(parts[1], out max))
                        {
                            weightInfo.MinValue = min;
                            weightInfo.MaxValue = max;
                            return weightInfo;
                        }
                    }
                }
            }
            catch
            {
                // 解析失败时使用默认值
            }

            // 默认值
            weightInfo.MinValue = 0;
            // Unparsed columns get the same 9999 upper bound that 以上 headers use.
            weightInfo.MaxValue = 9999;
            weightInfo.IsUnparsed = true;  // 标记为无法解析的列

            return weightInfo;
        }
        /// <summary>
        /// Inserts one band row per column, numbered 1, 2, 3 and so on in column order, and tags
        /// each row with the current mode and the session user and time. The returned map goes from
        /// column name to zone number; a DataTable rejects duplicate column names, so each key is
        /// written once.
        /// </summary>
        private Dictionary<string, int> InsertWeightIntervalData(TDatabase database, SqlCommandBuilder sql, List<WeightIntervalColumn> weightColumns)
        {
            Dictionary<string, int> intervalIdMap = new Dictionary<string, int>();

            int zqhCounter = 1;  // 运费区号计数器

            foreach (var weightCol in weightColumns)
            {
                // 插入到 XLXSBJYFJZQJ 表
                sql.Clear();
                sql.Add(@"INSERT INTO XLXSBJYFJZQJ (XLXSBJYFJZQJ_YFJZQH, XLXSBJYFJZQJ_YFJZQJMC, XLXSBJYFJZQJ_YFJZXX, XLXSBJYFJZQJ_YFJZSX, XLXSBJYFJZQJ_YFJSGS,XLXSBJYFJZQJ_WHR,XLXSBJYFJZQJ_WHRID,XLXSBJYFJZQJ_WHSJ) 
                        VALUES (:XLXSBJYFJZQJ_YFJZQH, :XLXSBJYFJZQJ_YFJZQJMC, :XLXSBJYFJZQJ_YFJZXX, :XLXSBJYFJZQJ_YFJZSX, :XLXSBJYFJZQJ_YFJSGS,:XLXSBJYFJZQJ_WHR,:XLXSBJYFJZQJ_WHRID,:XLXSBJYFJZQJ_WHSJ)  ");
                sql.ParamByName("XLXSBJYFJZQJ_YFJZQH").Value = zqhCounter;
                sql.ParamByName("XLXSBJYFJZQJ_YFJZQJMC").Value = weightCol.ColumnName;
                sql.ParamByName("XLXSBJYFJZQJ_YFJZXX").Value = weightCol.MinValue;
                sql.ParamByName("XLXSBJYFJZQJ_YFJZSX").Value = weightCol.MaxValue;
                // The formula tag defaults to 运价*运重 and is overwritten with 6 in mode 6, matching
                // the filter in ClearExistingData.
                sql.ParamByName("XLXSBJYFJZQJ_YFJSGS").Value = "运价*运重";
                if (PageParam.ContainsKey("YFJSFS") && PageParam.GetRTrimString("YFJSFS") == "6")
                    sql.ParamByName("XLXSBJYFJZQJ_YFJSGS").Value = "6";
                sql.ParamByName("XLXSBJYFJZQJ_WHR").Value = tSession.UserName;
                sql.ParamByName("XLXSBJYFJZQJ_WHRID").Value = tSession.UserId;
                sql.ParamByName("XLXSBJYFJZQJ_WHSJ").Value = DateTime.Now;

                database.ExecSQL(sql);

                // 保存列名和对应的ID映射，用于后续插入省区运费数据
                intervalIdMap[weightCol.ColumnName] = zqhCounter;

                zqhCounter++;
            }

            return intervalIdMap;
        }
        /// <summary>
        /// For each data row: resolve the region id from columns 0 and 1, delete that region's
        /// existing header and freight rows, and insert a new header. Then add one freight row per
        /// band whose cell parses as a number. A region that is not found throws and rolls back the
        /// whole import. A region listed twice keeps only its last row's data, because the second
        /// pass deletes what the first inserted.
        /// </summary>
        private void InsertRegionFreightData(DataTable dataTable, TDatabase database, SqlCommandBuilder sql, Dictionary<string, int> intervalIdMap, List<WeightIntervalColumn> weightColumns)
        {


            // 逐行处理省区运费数据
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow dataRow = dataTable.Rows[i];
                string provinceName = dataRow[0].ToString().Trim();  // 省份名称
                string cityName = dataRow[1].ToString().Trim();     // 城市名称

                // If the province and city are not found, the import stops with an error and the
                // transaction is rolled back.
                string iXZQHID = GetXZQHID(provinceName, cityName);
                if (string.IsNullOrEmpty(iXZQHID))
                    throw new Exception("未找到省份城市：" + provinceName + " " + cityName);

                // Both region tables are cleared for this region only; regions absent from the
                // sheet keep their old data.
                sql.Clear();
                sql.Add(" delete from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID=:pID ");
                sql.ParamByName("pID").Value = iXZQHID;
                database.ExecSQL(sql);
                sql.Clear();
                sql.Add(" delete from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:pID ");
                sql.ParamByName("pID").Value = iXZQHID;
                database.ExecSQL(sql);
                sql.Clear();
                sql.Add(@"INSERT INTO XLXSBJDQYFZB (XLXSBJDQYFZB_XZQHID, XLXSBJDQYFZB_YFJSFS, XLXSBJDQYFZB_WHR, XLXSBJDQYFZB_WHRID, XLXSBJDQYFZB_WHSJ,XLXSBJDQYFZB_GCID) 
                                    VALUES  (:XLXSBJDQYFZB_XZQHID, :XLXSBJDQYFZB_YFJSFS, :XLXSBJDQYFZB_WHR, :XLXSBJDQYFZB_WHRID, :XLXSBJDQYFZB_WHSJ,' ')  ");
                sql.ParamByName("XLXSBJDQYFZB_XZQHID").Value = iXZQHID;
                // The header mode is "1" by default and "6" in mode 6.
                sql.ParamByName("XLXSBJDQYFZB_YFJSFS").Value = "1"; 
                if (PageParam.ContainsKey("YFJSFS") && PageParam.GetRTrimString("YFJSFS") == "6")
                    sql.ParamByName("XLXSBJDQYFZB_YFJSFS").Value = "6";//目前只有这两种值：1 运费*运重；2 运价;后来增加6 累进批价
                sql.ParamByName("XLXSBJDQYFZB_WHR").Value = tSession.UserName;
                sql.ParamByName("XLXSBJDQYFZB_WHRID").Value = tSession.UserId;
                sql.ParamByName("XLXSBJDQYFZB_WHSJ").Value = DateTime.Now;

                database.ExecSQL(sql);

                // 为每个重量区间插入运费数据
                foreach (var weightCol in weightColumns)
                {
                    // 获取对应重量区间的运费单价
                    if (weightCol.ColumnIndex < dataRow.Table.Columns.Count)
                    {
                        object freightValue = dataRow[weightCol.ColumnIndex];

                        // 检查是否是有效的运费数值
                        if (freightValue != DBNull.Value && !string.IsNullOrEmpty(freightValue.ToString()))
                        {
                            double freightPrice;
                            // A % sign is stripped before parsing, so 12.5% is stored as 12.5.
                            // Text that still does not parse is skipped and does not fail the
                            // import.
                            if (double.TryParse(freightValue.ToString().Replace("%", ""), out freightPrice))
                            {
                                // 获取对应的运费区号
                                int xzqhId = intervalIdMap[weightCol.ColumnName];

                                // 插入到 XLXSBJDQYFB 表
                                if (PageParam.ContainsKey("YFJSFS") && PageParam.GetRTrimString("YFJSFS") == "6")
                                {
                                    sql.Clear();
                                    sql.Add(@"INSERT INTO XLXSBJDQYFB (XLXSBJDQYFB_XZQHID, XLXSBJDQYFB_YFJZQH, XLXSBJDQYFB_YSFL, XLXSBJDQYFB_WHR, XLXSBJDQYFB_WHRID, XLXSBJDQYFB_WHSJ,XLXSBJDQYFB_GCID) 
                                    VALUES (:XLXSBJDQYFB_XZQHID, :XLXSBJDQYFB_YFJZQH, :XLXSBJDQYFB_YSFL, :XLXSBJDQYFB_WHR, :XLXSBJDQYFB_WHRID, :XLXSBJDQYFB_WHSJ,' ') ");
                                    sql.ParamByName("XLXSBJDQYFB_XZQHID").Value = iXZQHID;
                                    sql.ParamByName("XLXSBJDQYFB_YFJZQH").Value = xzqhId;
                                    sql.ParamByName("XLXSBJDQYFB_YSFL").Value = freightPrice;
                                    sql.ParamByName("XLXSBJDQYFB_WHR").Value = tSession.UserName;
                                    sql.ParamByName("XLXSBJDQYFB_WHRID").Value = tSession.UserId;
                                    sql.ParamByName("XLXSBJDQYFB_WHSJ").Value = DateTime.Now;
                                }
                                else
                                {
                                    sql.Clear();
                                    sql.Add(@"INSERT INTO XLXSBJDQYFB (XLXSBJDQYFB_XZQHID, XLXSBJDQYFB_YFJZQH, XLXSBJDQYFB_YFDJ, XLXSBJDQYFB_WHR, XLXSBJDQYFB_WHRID, XLXSBJDQYFB_WHSJ,XLXSBJDQYFB_GCID) 
                                    VALUES (:XLXSBJDQYFB_XZQHID, :XLXSBJDQYFB_YFJZQH, :XLXSBJDQYFB_YFDJ, :XLXSBJDQYFB_WHR, :XLXSBJDQYFB_WHRID, :XLXSBJDQYFB_WHSJ,' ') ");
                                    sql.ParamByName("XLXSBJDQYFB_XZQHID").Value = iXZQHID;
                                    sql.ParamByName("XLXSBJDQYFB_YFJZQH").Value = xzqhId;
                                    sql.ParamByName("XLXSBJDQYFB_YFDJ").Value = freightPrice;
                                    sql.ParamByName("XLXSBJDQYFB_WHR").Value = tSession.UserName;
                                    sql.ParamByName("XLXSBJDQYFB_WHRID").Value = tSession.UserId;
                                    sql.ParamByName("XLXSBJDQYFB_WHSJ").Value = DateTime.Now;
                                }
                                database.ExecSQL(sql);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// In mode 6 only a non-empty sheet is required, and the column names produced by the
        /// reader serve as headers. Otherwise the first two data rows are header rows. For each
        /// column from index 2 their trimmed texts are joined into the column name, so 1-5吨 over
        /// 零担报价 gives 1-5吨零担报价. Renaming two columns to the same text throws, because a DataTable
        /// rejects duplicate names.
        /// </summary>
        private void ExcelColumnValid(DataSet dataSet)
        {
            DataTable table = dataSet.Tables[0];

            if (PageParam.ContainsKey("YFJSFS") && PageParam.GetRTrimString("YFJSFS") == "6")
            {
                //累进批价格式可以没有表头，造成验证方式不一样
                if (table.Rows.Count < 1)
                {
                    throw new Exception("Excel文件行数不足，至少需要1行表头");
                }
            }
            else
            {

                if (table.Rows.Count < 2)
                {
                    throw new Exception("Excel文件行数不足，至少需要2行表头");
                }

                // 获取主表头行和副表头行
                DataRow mainHeader = table.Rows[0];
                DataRow subHeader = table.Rows[1];

                // 合并表头信息
                for (int i = 2; i < table.Columns.Count; i++)
                {
                    string mainCol = mainHeader[i].ToString().Trim();
                    string subCol = subHeader[i].ToString().Trim();

                    string combinedName = mainCol.Trim();

                    if (!string.IsNullOrEmpty(subCol))
                    {
                        combinedName = combinedName + subCol.Trim();
                    }

                    // 更新列名为合并后的格式
                    table.Columns[i].ColumnName = combinedName;
                }
                // Removing index 0 twice drops the original rows 0 and 1, because the second
                // header row moves up after the first removal.
                table.Rows.RemoveAt(0); //移除第一行表头 影响读取数据
                table.Rows.RemoveAt(0);//移除第二行表头 影响读取数据
            }
        }
      
        /// <summary>
        /// Reads the workbook through TExcelData on non-32-bit runtimes. Any reported error becomes
        /// a generic read-failure exception, which the caller's catch rolls back and shows.
        /// </summary>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sErrorMessage = "";
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sErrorMessage);
            if (!sErrorMessage.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！");
            }
        }

    }
}
