/*
 * Shows wire diameter fees read from an Excel workbook on the server in a grid, using the
 * price-table factor entity CLQDYZ only to drive the grid base class. Each query and each page
 * change sets the entity's query to one that returns no rows and lets the base class run it. It
 * then reads the workbook through GetExcelData and binds its first table to ContentGrid. The new,
 * copy, view, edit, delete, attach and query buttons are turned off. CLQDYZ maps one XLXSJGBYZZ1
 * row with six key columns plus OLD_ copies of four of them.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

namespace BraraRia.Entities
{
    /// <summary>
    /// 按型号规格电压等级标准调表价：XLXSJGBYZZ1 的一行（调价表、型号、规格、标准、电压等级、因子）。
    /// 卡片按载入时的键（OLD_）移动记录，故 EntitySelSql 同时取出 OLD_ 键值。
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ1", Umid = 100860017, IsWorkFlow = false, IsAttach = false, UseWhr = false,
        EntitySelSql = @"select XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_TJDH,
 XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ,XLXSJGBYZZ1_XLXHID as OLD_XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID as OLD_XLXSJGBYZZ1_XLGGID,
 XLXSJGBYZZ1_XLBZID as OLD_XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID as OLD_XLXSJGBYZZ1_DYDJID
 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID=:XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID=:XLXSJGBYZZ1_XLGGID
 and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID and XLXSJGBYZZ1_YZID=:XLXSJGBYZZ1_YZID",
        InsertSql = @"insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ)
 values(:XLXSJGBYZZ1_JGBID,:XLXSJGBYZZ1_XLXHID,:XLXSJGBYZZ1_XLGGID,isnull(:XLXSJGBYZZ1_XLBZID,' '),isnull(:XLXSJGBYZZ1_DYDJID,' '),:XLXSJGBYZZ1_YZID,:XLXSJGBYZZ1_TJDH,:XLXSJGBYZZ1_WHR,:XLXSJGBYZZ1_WHRID,:XLXSJGBYZZ1_WHSJ)",
        DeleteSql = @"delete from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:XLXSJGBYZZ1_JGBID and XLXSJGBYZZ1_XLXHID=:XLXSJGBYZZ1_XLXHID and XLXSJGBYZZ1_XLGGID=:XLXSJGBYZZ1_XLGGID
 and XLXSJGBYZZ1_XLBZID=:XLXSJGBYZZ1_XLBZID and XLXSJGBYZZ1_DYDJID=:XLXSJGBYZZ1_DYDJID and XLXSJGBYZZ1_YZID=:XLXSJGBYZZ1_YZID")]
    public class CLQDYZ : N_MODEL.Page.EntityManager
    {
        // The six properties marked IsKey (price table, model, specification, standard, voltage
        // level and factor) identify a row, and EntitySelSql and DeleteSql match on all six.
        // InsertSql stores a single space when the standard or the voltage level is null.
        private string _XLXSJGBYZZ1_JGBID;
        [ColumnMap(DbField = "XLXSJGBYZZ1_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true)]
        public string XLXSJGBYZZ1_JGBID
        {
            get { return _XLXSJGBYZZ1_JGBID; }
            set { _XLXSJGBYZZ1_JGBID = value; }
        }
        private string _XLXSJGBYZZ1_XLXHID;
        [ColumnMap(DbField = "XLXSJGBYZZ1_XLXHID", CtrlName = "cbxXLXHID", DbTitle = "型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true)]
        public string XLXSJGBYZZ1_XLXHID
        {
            get { return _XLXSJGBYZZ1_XLXHID; }
            set { _XLXSJGBYZZ1_XLXHID = value; }
        }
        private string _XLXSJGBYZZ1_XLGGID;
        [ColumnMap(DbField = "XLXSJGBYZZ1_XLGGID", CtrlName = "txtXLGGID", DbTitle = "规格", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true)]
        public string XLXSJGBYZZ1_XLGGID
        {
            get { return _XLXSJGBYZZ1_XLGGID; }
            set { _XLXSJGBYZZ1_XLGGID = value; }
        }
        private string _XLXSJGBYZZ1_XLBZID;
        [ColumnMap(DbField = "XLXSJGBYZZ1_XLBZID", CtrlName = "cbxST", DbTitle = "标准", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true)]
        public string XLXSJGBYZZ1_XLBZID
        {
            get { return _XLXSJGBYZZ1_XLBZID; }
            set { _XLXSJGBYZZ1_XLBZID = value; }
        }
        private string _XLXSJGBYZZ1_DYDJID;
        [ColumnMap(DbField = "XLXSJGBYZZ1_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true)]
        public string XLXSJGBYZZ1_DYDJID
        {
            get { return _XLXSJGBYZZ1_DYDJID; }
            set { _XLXSJGBYZZ1_DYDJID = value; }
        }
        private string _XLXSJGBYZZ1_YZID;
        [ColumnMap(DbField = "XLXSJGBYZZ1_YZID", CtrlName = "txtYZID", DbTitle = "因子", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true)]
        public string XLXSJGBYZZ1_YZID
        {
            get { return _XLXSJGBYZZ1_YZID; }
            set { _XLXSJGBYZZ1_YZID = value; }
        }
        // Non-key columns hold the adjustment document number and the maintainer name, ID and
        // time, and all of them allow null.
        private string _XLXSJGBYZZ1_TJDH;
        [ColumnMap(DbField = "XLXSJGBYZZ1_TJDH", CtrlName = "txtTJDH", DbTitle = "调价单号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string XLXSJGBYZZ1_TJDH
        {
            get { return _XLXSJGBYZZ1_TJDH; }
            set { _XLXSJGBYZZ1_TJDH = value; }
        }
        private string _XLXSJGBYZZ1_WHR;
        [ColumnMap(DbField = "XLXSJGBYZZ1_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string XLXSJGBYZZ1_WHR
        {
            get { return _XLXSJGBYZZ1_WHR; }
            set { _XLXSJGBYZZ1_WHR = value; }
        }
        private string _XLXSJGBYZZ1_WHRID;
        [ColumnMap(DbField = "XLXSJGBYZZ1_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string XLXSJGBYZZ1_WHRID
        {
            get { return _XLXSJGBYZZ1_WHRID; }
            set { _XLXSJGBYZZ1_WHRID = value; }
        }
        private string _XLXSJGBYZZ1_WHSJ;
        // Mapped with FieldType.DateTime even though the property itself is a string.
        [ColumnMap(DbField = "XLXSJGBYZZ1_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string XLXSJGBYZZ1_WHSJ
        {
            get { return _XLXSJGBYZZ1_WHSJ; }
            set { _XLXSJGBYZZ1_WHSJ = value; }
        }
        // OLD_ properties are filled from the aliased columns in EntitySelSql, so they keep the
        // loaded model, specification, standard and voltage level after the key fields are edited.
        private string _OLD_XLXSJGBYZZ1_XLXHID;
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ1_XLXHID", CtrlName = "txtOLD_XLXHID", DbTitle = "原型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string OLD_XLXSJGBYZZ1_XLXHID
        {
            get { return _OLD_XLXSJGBYZZ1_XLXHID; }
            set { _OLD_XLXSJGBYZZ1_XLXHID = value; }
        }
        private string _OLD_XLXSJGBYZZ1_XLGGID;
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ1_XLGGID", CtrlName = "txtOLD_XLGGID", DbTitle = "原规格", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string OLD_XLXSJGBYZZ1_XLGGID
        {
            get { return _OLD_XLXSJGBYZZ1_XLGGID; }
            set { _OLD_XLXSJGBYZZ1_XLGGID = value; }
        }
        private string _OLD_XLXSJGBYZZ1_XLBZID;
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ1_XLBZID", CtrlName = "txtOLD_XLBZID", DbTitle = "原标准", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string OLD_XLXSJGBYZZ1_XLBZID
        {
            get { return _OLD_XLXSJGBYZZ1_XLBZID; }
            set { _OLD_XLXSJGBYZZ1_XLBZID = value; }
        }
        private string _OLD_XLXSJGBYZZ1_DYDJID;
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ1_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string OLD_XLXSJGBYZZ1_DYDJID
        {
            get { return _OLD_XLXSJGBYZZ1_DYDJID; }
            set { _OLD_XLXSJGBYZZ1_DYDJID = value; }
        }
    }
    public class WireDiameterFeeView : SingleGridBase
    {
        /// <summary>
        /// Entity whose grid settings the base class uses; its table's own rows are never shown
        /// here.
        /// </summary>
        private CLQDYZ entity = new CLQDYZ();
        public N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (N_MODEL.Page.MasterSingleGrid)((System.Web.UI.Page)this).Master; }
        }
        protected gtGridView ContentGrid;
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860017;
            UMName = "查看线径费用";
            CurMaster = Master;

            ModuleGV = ContentGrid;
            CurEntity = entity;
            PageHeight = 500;
            PageWidth = 650;

            // The grid rows come from the workbook, not from XLXSJGBYZZ1, so the toolbar actions
            // on single table rows are disabled.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableQueryBtn = false;

            InitPage();

            if (!IsPostBack)
            {
                // The first request loads the workbook at once by calling the standard query
                // handler directly, with no sender or arguments.
                Master_OnStandardQuery(null, null);
            }

            // Returning false from the client handler cancels row double-clicks in the browser.
            ContentGrid.OnClientDblClick = "return false;";
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The condition 1<>1 is never true, so the base query yields an empty result and the
            // grid's rows come only from the workbook below.
            entity.EntityTable.QuerySelSql = "select 1 from XLXSJGBYZZ1 where 1<>1";
            base.Master_OnStandardQuery(sender, e);

            DataSet ds = GetExcelData();
            if (ds != null)
            {
                // Binds first through the session overload, then with the workbook's first table
                // and its row count as the total.
                entity.GridDataBind(this.ContentGrid, tSession);
                entity.GridDataBind(this.ContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);

                ContentGrid.DataSource = ds;
            }
        }

        /// <summary>
        /// Paging re-reads the workbook, since it is not kept between requests; the selection is
        /// cleared because indices on the new page refer to other rows.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = "select 1 from XLXSJGBYZZ1 where 1<>1";
            base.moduleGV_PageIndexChanging(sender, e);

            DataSet ds = GetExcelData();

            ContentGrid.SelectedIndex = -1;

            if (ds != null)
            {
                entity.GridDataBind(this.ContentGrid, tSession);
                entity.GridDataBind(this.ContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);

                ContentGrid.DataSource = ds;
            }
        }

        /// <summary>
        /// Returns the workbook's data set, or null after showing a message. The path under
        /// ~/work/temp is fixed, so a later import over the same file changes what the next query
        /// or page change shows. A read counts as failed when the result is null, has no table, or
        /// the error text is not blank.
        /// </summary>
        private DataSet GetExcelData()
        {
            string filePath = Path.Combine(HttpContext.Current.Server.MapPath(@"~/work/temp/外径盘具金额/"), "外径盘具金额.xlsx");

            if (!File.Exists(filePath))
            {
                ShowMessage("外径盘具金额Excel文件不存在，请先通过“按线径规则计算导入”功能导入！");
                return null;
            }

            string sErrMsg = "";
            DataSet ds = TExcelData.ReadExcel_NPOI(filePath, 0, true, ref sErrMsg);
            if (ds == null || ds.Tables.Count < 1 || !sErrMsg.Trim().Equals(""))
            {
                ShowMessage("读取外径盘具金额Excel失败：" + sErrMsg);
                return null;
            }

            return ds;
        }
    }
}
