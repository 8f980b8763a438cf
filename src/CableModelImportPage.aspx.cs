/*
 * Imports an uploaded Excel sheet of cable-model attribute marks into table XLXSBJCPYS of database
 * "DBERP". Page_Load sets up the dialog and limits the upload filter according to the host's
 * bitness. btnUnDis_Click then runs the import inside one transaction: it reads the file, checks
 * the headers with ExcelColumnValid and replaces each row's records with InsertDRJL. On success it
 * commits and asks the opener to refresh. Any exception rolls everything back and shows its
 * message, and the uploaded file is deleted in every case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.Entities
{
    public class CableModelImportPage : N_MODEL.Page.SingleCardBase
    {
        protected global::System.Web.UI.WebControls.Table ImportTable;
        protected global::BraraRia.N_CONTROL.gtToolButton SaveButton;
        protected global::BraraRia.N_CONTROL.gtToolButton CancelButton;

        protected global::BraraRia.N_CONTROL.gtToolButton btnUn;
        protected global::BraraRia.N_CONTROL.gtLabel FileLabel;
        protected global::BraraRia.N_CONTROL.gtAsyncFileUpload fupdPost;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load.
        /// </summary>
        private CableModelImportEntity entity = new CableModelImportEntity();
        public CableModelImportPage()
        {
        }
        public N_MODEL.Page.MasterSingleCard Master
        {
            get { return (N_MODEL.Page.MasterSingleCard)this.Page.Master; }
        }
        protected void Page_Load( object sender, EventArgs e )
        {
            UMID = 100860166;
            UMName = "线缆型号附加属性维护";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 180;
            PageWidth = 420;

            // Every standard toolbar button of the master card is switched off for this dialog.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // The limit is in seconds, so the request may run for up to one hour during a long
            // import.
            Server.ScriptTimeout = 3600;

            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.FileSave_Server;
            // The same BitType test in btnUnDis_Click chooses the reader, so 32-bit hosts accept
            // only XLS, while other hosts accept XLS and XLSX through ReadWJ.
            if( N_MISPROAS.AppRuntime.BitType == N_MISPROAS.AppBitType.X32 ) //宿主类型
                fupdPost.Filter = "XLS";
            else
                fupdPost.Filter = "XLS,XLSX";


            InitPage();

            Server.ScriptTimeout = 3600;

            //临时隐藏函数调用功能码。
            btnUn.Style["display"] = "none";
        }
        protected void btnQX_Click( object sender, EventArgs e )
        {
            CloseWindowNoQuery();
        }
        protected void btnUnDis_Click( object sender, EventArgs e )
        {
            // The command builder is bound to DBERP and is reused by InsertDRJL for every delete,
            // select and insert.
            N_MISPRO.Data.TDatabase dberp = N_MISPRO.Data.TContextDatabases.GetDatabase( "DBERP" );
            N_MISPRO.Data.SqlCommandBuilder SQL = new N_MISPRO.Data.SqlCommandBuilder( dberp );

            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";

                // The transaction starts before the file is read, so the rollback in the catch
                // block undoes every delete and insert from the whole sheet, not just the failing
                // row.
                dberp.BeginTrans();

                DataSet ds = new DataSet();

                if( N_MISPROAS.AppRuntime.BitType == N_MISPROAS.AppBitType.X32 ) //宿主类型
                {
                    ds = XLBJDUtils.ReadFromExcelFile( fupdPost.FilePath, 0, "" );
                }
                else
                {
                    ReadWJ( fupdPost.FilePath, ref ds );
                }

                // The trace markers 1-DR to 3-DR show in the log how far an import got.
                Mac.MacLog.TraceFormat( "1-DR" );

                // Headers are checked before any database write happens.
                this.ExcelColumnValid( ds );

                Mac.MacLog.TraceFormat( "2-DR" );

                this.InsertDRJL( dberp, SQL, ds );

                Mac.MacLog.TraceFormat( "3-DR" );

                dberp.CommitTrans();

                this.ShowMessage( "导入成功！" );
                // After the commit, the opener's button whose client id arrives in the
                // btnRefreshCID parameter is clicked, and then this dialog closes itself.
                N_MODEL.Page.DialogOperationScript Script = new N_MODEL.Page.DialogOperationScript( this.Page );
                Script.ClickOwnerButton( PageParam.GetRTrimString( "btnRefreshCID" ) );
                Script.CloseSelf();
                Script.Execute();

            }
            catch( Exception eb )
            {
                // Row-specific messages thrown by InsertDRJL reach the user here, after the
                // rollback.
                lblTitle.Text = "";
                dberp.RollbackTrans();
                this.ShowMessage( eb.Message );
            }
            finally
            {
                //删除目标文件。
                System.IO.File.Delete( fupdPost.FilePath.Trim() );
            }

            // This runs after a success and after a handled failure alike.
            CloseWindowNoQuery();
        }
        /// <summary>
        /// 导入 Excel 中的型号属性标记记录，无有效记录时抛出异常。
        /// </summary>
        private void InsertDRJL( N_MISPRO.Data.TDatabase dberp, N_MISPRO.Data.SqlCommandBuilder SQL, DataSet ds )
        {
            // Counts inserts across the whole sheet; if it is still zero at the end, the method
            // throws and the deletes are rolled back with everything else.
            int SLJL = 0;

            for( int i = 0; i < ds.Tables[0].Rows.Count; i++ )
            {

                // Column 0 holds the model and column 1 the voltage level, as ExcelColumnValid
                // requires.
                string XLXH = ds.Tables[0].Rows[i][0].ToString().Trim();
                string DYDJ = ds.Tables[0].Rows[i][1].ToString().Trim();
                if( XLXH.Equals( "" ) )
                {
                    // The header takes sheet row 1, so data row i sits on sheet row i + 2; for
                    // example, i = 0 is reported as row 2.
                    string ErrInfo = "导入失败！第" + (i + 2).ToString() + "行型号不能为空！";
                    throw new Exception( ErrInfo );
                }
                // A blank voltage level is stored as a single space, so the delete and the inserts
                // use the same key.
                if( DYDJ.Equals( "" ) )
                    DYDJ = " ";

                //先删除原来的记录。
                string DelSql = "delete from XLXSBJCPYS where XLXSBJCPYS_XLJBXHID=:pXLXHID and  XLXSBJCPYS_DYDJID=:pDYDJID ";

                // Deleting happens per sheet row, so a later row with the same model and voltage
                // level removes the records an earlier row inserted.
                SQL.Clear();
                SQL.Add( DelSql );
                SQL.ParamByName( "pXLXHID" ).Value = XLXH;
                SQL.ParamByName( "pDYDJID" ).Value = DYDJ;

                dberp.ExecSQL( SQL );

                //重新添加记录。
                int FXH = 1;
                // Numbering continues after the highest number still stored for the model under any
                // voltage level. Example: a highest remaining number of 4 makes the first new one 5.
                SQL.Clear();
                // coalesce turns "no rows" into 0, so a model with no records starts at 1.
                SQL.Add( "select coalesce(max(XLXSBJCPYS_CPYT),0) as SL from XLXSBJCPYS where XLXSBJCPYS_XLJBXHID=:pXLXHID" );

                SQL.ParamByName( "pXLXHID" ).Value = XLXH;
                DataSet dsSL = dberp.OpenDataSet( SQL );
                if( dsSL.Tables[0].Rows.Count > 0 )
                {
                    FXH = N_MISPRO.Utility.CMISproConvert.StrToInt( dsSL.Tables[0].Rows[0][0].ToString().Trim() ) + 1;

                }

                // Every column from index 2 on is an attribute column. Its header text becomes
                // XLXSBJCPYS_XXJGID, and the cell content is only tested for blankness, never
                // stored. For example, a header "A1" with any non-blank cell inserts one record
                // with attribute "A1".
                for( int j = 2; j < ds.Tables[0].Columns.Count; j++ )
                {
                    object XXJGToERP = ds.Tables[0].Rows[i][j];
                    // Empty cells and cells whose header is blank do not create a record.
                    if( XXJGToERP == null || XXJGToERP == DBNull.Value )
                        continue;
                    string XXJGID = ds.Tables[0].Columns[j].ColumnName.Trim();
                    string PPFS = XXJGToERP.ToString().Trim();
                    if( XXJGID.Equals( "" ) || PPFS.Equals( "" ) )
                        continue;

                    SQL.Clear();
                    SQL.Add( @" insert into XLXSBJCPYS(XLXSBJCPYS_CPYT, XLXSBJCPYS_XLJBXHID, XLXSBJCPYS_DYDJID,XLXSBJCPYS_XXJGID,XLXSBJCPYS_WHR,XLXSBJCPYS_WHRID,XLXSBJCPYS_WHSJ)
                                                values(:XLXSBJCPYS_CPYT,:XLXSBJCPYS_XLJBXHID,:XLXSBJCPYS_DYDJID,:XLXSBJCPYS_XXJGID,:XLXSBJCPYS_WHR,:XLXSBJCPYS_WHRID,:XLXSBJCPYS_WHSJ)" );

                    SQL.ParamByName( "XLXSBJCPYS_XLJBXHID" ).Value = XLXH;
                    SQL.ParamByName( "XLXSBJCPYS_DYDJID" ).Value = DYDJ;
                    SQL.ParamByName( "XLXSBJCPYS_XXJGID" ).Value = XXJGID;

                    // Post-increment gives each insert in this row the next number.
                    SQL.ParamByName( "XLXSBJCPYS_CPYT" ).Value = FXH++;
                    SQL.ParamByName( "XLXSBJCPYS_WHR" ).Value = tSession.UserName;
                    SQL.ParamByName( "XLXSBJCPYS_WHRID" ).Value = tSession.UserId;
                    // Uses the web server's local clock, not the database's.
                    SQL.ParamByName( "XLXSBJCPYS_WHSJ" ).Value = DateTime.Now;
                    dberp.ExecSQL( SQL );
                    SLJL++;
                }
            }

            if( SLJL == 0 )
            {
                throw new Exception( "导入失败！Excel 中未找到有效的属性标记记录！" );
            }
        }
        /// <summary>
        /// Requires at least three columns, and the trimmed headers of the first two must be
        /// exactly "型号" and "电压等级"; only the first table is checked.
        /// </summary>
        private void ExcelColumnValid( DataSet ds )
        {
            if( ds.Tables[0].Columns.Count < 3 )
            {
                throw new Exception( "Excel 列数不正确，至少需要包含“型号”、“电压等级”列和一列属性列！" );
            }
            if( !ds.Tables[0].Columns[0].ColumnName.Trim().Equals( "型号" ) )
            {
                throw new Exception( string.Format( "第 1 列标题错误，当前为({0})，应为(型号)", ds.Tables[0].Columns[0].ColumnName.Trim() ) );
            }
            if( !ds.Tables[0].Columns[1].ColumnName.Trim().Equals( "电压等级" ) )
            {
                throw new Exception( string.Format( "第 2 列标题错误，当前为({0})，应为(电压等级)", ds.Tables[0].Columns[1].ColumnName.Trim() ) );
            }
        }
        /// <summary>
        /// The ref parameter replaces the caller's DataSet. Any non-blank error text becomes one
        /// generic message, and the reader's detail is dropped.
        /// </summary>
        private void ReadWJ( string sPath, ref DataSet aDataExcel )
        {
            string err = "";
            aDataExcel = N_MISPRO.Data.TExcelData.ReadExcel( sPath.Trim(), "", "", false, ref err );
            if( !err.Trim().Equals( "" ) ) //读取失败。。
            {
                throw new Exception( "文件读取失败！" );
            }
        }
        public static Dictionary<string, string> dict = new Dictionary<string, string>();
    }
}
