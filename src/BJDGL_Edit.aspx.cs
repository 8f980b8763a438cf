/*
 * Pricing pages and data maps for an ERP database named DBERP. PriceFactor maps rows of table
 * XLXSTZYZ through the SQL in its TableMap attribute, and each property's ColumnMap ties a column
 * to a page control. TenderQuickEntry and BatchPriceAdjust set a page id and name, copy a BJDID
 * page parameter into a text box, then call InitPage. ModelDerivationInfo is a small dialog that
 * copies factor-value rows from one model to another, scaled by a coefficient, in a single
 * transaction. ProductGroupRelation maps a table with no properties, and PriceFactorQuery declares
 * two fields for a named query.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;



namespace BraraRia.Entities
{
    //自动生成开始
#region 自动生成开始 与程序运行无关
        //##################################################
        //程序:"PriceFactor" 的实体类[数据库表:XLXSTZYZ]
        //##################################################
        [TableMap("DBERP", "XLXSTZYZ", 100860130,
               IsWorkFlow = false,
               IsAttach = false,
               UseWhr = true,
               QuerySelSql = @"select XLXSTZYZ_YZZJDKCJSFS,XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS,XLXSTZYZ_YZZBT,XLXSTZYZ_FGQCP,XLXSTZYZ_TJMDID, 
 XLXSTZYZ_BCYTJ, XLXSTZYZ_XSXH, XLXSTZYZ_ABJCPJYYZZ, XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR, XLXSTZYZ_WHSJ,
 XLXSTZYZ_MINC,XLXSTZYZ_TJYS,XLXSTZYZ_QYGYGXXD,XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID,XLXSTZYZ_TJYZID,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD 
 from XLXSTZYZ 
 where 1=1 ",
                EntitySelSql
                  = @" select XLXSTZYZ_YZZJDKCJSFS,XLXSTZYZ_MXBH, XLXSTZYZ_MXBH as OLD_XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZID as OLD_XLXSTZYZ_YZID,XLXSTZYZ_YZMC, XLXSTZYZ_JJFS,XLXSTZYZ_YZZBT,XLXSTZYZ_FGQCP,XLXSTZYZ_TJMDID, 
 XLXSTZYZ_BCYTJ, XLXSTZYZ_XSXH, XLXSTZYZ_ABJCPJYYZZ, XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR,XLXSTZYZ_XSYZJE, 
 XLXSTZYZ_WHSJ,XLXSTZYZ_MINC,XLXSTZYZ_TJYS,ISNULL(XLXSTZYZ_QYGYGXXD,'N') AS XLXSTZYZ_QYGYGXXD,XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID,XLXSTZYZ_TJYZID,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD, 
 XLXSTZYZ_MRTJFW,XLXSTZYZ_BJSDTZFSYZZ
 from XLXSTZYZ 
 where XLXSTZYZ_MXBH =:XLXSTZYZ_MXBH and XLXSTZYZ_YZID =:XLXSTZYZ_YZID",
                UpdateSql
                  = @" update XLXSTZYZ 
 set XLXSTZYZ_YZZJDKCJSFS=:XLXSTZYZ_YZZJDKCJSFS 
 where XLXSTZYZ_MXBH =:XLXSTZYZ_MXBH and XLXSTZYZ_YZID = :XLXSTZYZ_YZID ",
                InsertSql
                  = @" insert into XLXSTZYZ( 
 XLXSTZYZ_MXBH, XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_BCYTJ, XLXSTZYZ_XSXH, XLXSTZYZ_JJFS,XLXSTZYZ_ABJCPJYYZZ,XLXSTZYZ_YZZBT,XLXSTZYZ_FGQCP,XLXSTZYZ_TJMDID, 
 XLXSTZYZ_BZ, XLXSTZYZ_WHRID, XLXSTZYZ_WHR, XLXSTZYZ_WHSJ,XLXSTZYZ_XSYZJE, XLXSTZYZ_MINC,XLXSTZYZ_TJYS,XLXSTZYZ_QYGYGXXD,XLXSTZYZ_JGBID,XLXSTZYZ_BJCLID,XLXSTZYZ_TJYZID,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD,
 XLXSTZYZ_MRTJFW,XLXSTZYZ_BJSDTZFSYZZ,XLXSTZYZ_YZZJDKCJSFS ) 
 values( 
 :XLXSTZYZ_MXBH, :XLXSTZYZ_YZID, :XLXSTZYZ_YZMC, ISNULL(:XLXSTZYZ_BCYTJ,'N'), :XLXSTZYZ_XSXH, :XLXSTZYZ_JJFS,isnull(:XLXSTZYZ_ABJCPJYYZZ,'N'),isnull(:XLXSTZYZ_YZZBT,'N'),isnull(:XLXSTZYZ_FGQCP,'N'),isnull(:XLXSTZYZ_TJMDID,0), 
 :XLXSTZYZ_BZ, :XLXSTZYZ_WHRID, :XLXSTZYZ_WHR, :XLXSTZYZ_WHSJ,:XLXSTZYZ_XSYZJE, 
 :XLXSTZYZ_MINC,isnull(:XLXSTZYZ_TJYS,' '),:XLXSTZYZ_QYGYGXXD,:XLXSTZYZ_JGBID,:XLXSTZYZ_BJCLID,:XLXSTZYZ_TJYZID,:XLXSTZYZ_WPIDLIST,:XLXSTZYZ_ZDWPIDLIST,ISNULL(:XLXSTZYZ_HCBZ,'N'),:XLXSTZYZ_TJLX,:XLXSTZYZ_TYZZYZID,isnull(:XLXSTZYZ_YZZZD,'N'),
 :XLXSTZYZ_MRTJFW,:XLXSTZYZ_BJSDTZFSYZZ,:XLXSTZYZ_YZZJDKCJSFS ) 
",
                DeleteSql
                  = @" delete from XLXSTZYZ where XLXSTZYZ_MXBH =:XLXSTZYZ_MXBH and XLXSTZYZ_YZID =:XLXSTZYZ_YZID "
             )]//自动生成结束
        public class PriceFactor : EntityManager
        {
            // The map's entity select, update and delete all find a row by XLXSTZYZ_MXBH plus
            // XLXSTZYZ_YZID, so both key properties must be set first; the entity select also
            // returns both keys again as OLD_ columns. This key is declared as FieldType.Int but
            // is held as a string.
            private string _XLXSTZYZ_MXBH;
            [ColumnMap(DbField = "XLXSTZYZ_MXBH", CtrlName = "txtMXBH", DbTitle = "模型编号", Type = FieldType.Int, IsKey = true, IsAllowNull = false, DefaultValue = "", Length = 3)]
            public string XLXSTZYZ_MXBH
            {
                get { return _XLXSTZYZ_MXBH; }
                set { this._XLXSTZYZ_MXBH = value; }
            }

            private string _XLXSTZYZ_YZID;
            [ColumnMap(DbField = "XLXSTZYZ_YZID", CtrlName = "txtYZID", DbTitle = "调价因子编码", Type = FieldType.String, IsKey = true, IsAllowNull = false, DefaultValue = "", Length = 10)]
            public string XLXSTZYZ_YZID
            {
                get { return _XLXSTZYZ_YZID; }
                set { this._XLXSTZYZ_YZID = value; }
            }

            private string _XLXSTZYZ_YZMC;
            [ColumnMap(DbField = "XLXSTZYZ_YZMC", CtrlName = "txtYZMC", DbTitle = "调价因子名称", Type = FieldType.String, IsKey = false, IsAllowNull = false, DefaultValue = "", Length = 30)]
            public string XLXSTZYZ_YZMC
            {
                get { return _XLXSTZYZ_YZMC; }
                set { this._XLXSTZYZ_YZMC = value; }
            }

            private string _XLXSTZYZ_TJYZID;
            [ColumnMap(DbField = "XLXSTZYZ_TJYZID", CtrlName = "cbxTJYZID", DbTitle = "调价因子ID", Type = FieldType.ComboBox, IsKey = false, IsAllowNull = false, DefaultValue = "", Length = 10)]
            public string XLXSTZYZ_TJYZID
            {
                get { return _XLXSTZYZ_TJYZID; }
                set { this._XLXSTZYZ_TJYZID = value; }
            }

            private string _XLXSTZYZ_JJFS;
            [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.ComboBox, IsKey = false, IsAllowNull = false, DefaultValue = "", Length = 2)]
            public string XLXSTZYZ_JJFS
            {
                get { return _XLXSTZYZ_JJFS; }
                set { this._XLXSTZYZ_JJFS = value; }
            }

            // This is the only column the map's update statement sets; the other columns are
            // written by the insert statement, which replaces nulls in several flag columns with
            // 'N'.
            private string _XLXSTZYZ_YZZJDKCJSFS;
            [ColumnMap(DbField = "XLXSTZYZ_YZZJDKCJSFS", CtrlName = "cbxYZZJDKCJSFS", DbTitle = "因子值加点扩充计算方式", Type = FieldType.ComboBox, IsKey = false, IsAllowNull = false, DefaultValue = "", Length = 1)]
            public string XLXSTZYZ_YZZJDKCJSFS
            {
                get { return _XLXSTZYZ_YZZJDKCJSFS; }
                set { this._XLXSTZYZ_YZZJDKCJSFS = value; }
            }

            private string _XLXSTZYZ_WHR;
            [ColumnMap(DbField = "XLXSTZYZ_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, IsKey = false, IsAllowNull = true, DefaultValue = "", Length = 30)]
            public string XLXSTZYZ_WHR
            {
                get { return _XLXSTZYZ_WHR; }
                set { this._XLXSTZYZ_WHR = value; }
            }

            private string _XLXSTZYZ_WHRID;
            [ColumnMap(DbField = "XLXSTZYZ_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.Int, IsKey = false, IsAllowNull = true, DefaultValue = "", Length = 10)]
            public string XLXSTZYZ_WHRID
            {
                get { return _XLXSTZYZ_WHRID; }
                set { this._XLXSTZYZ_WHRID = value; }
            }

            // Declared as FieldType.DateTime but held as a string, so any format conversion
            // happens outside this class.
            private string _XLXSTZYZ_WHSJ;
            [ColumnMap(DbField = "XLXSTZYZ_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, IsKey = false, IsAllowNull = true, DefaultValue = "", Length = 10)]
            public string XLXSTZYZ_WHSJ
            {
                get { return _XLXSTZYZ_WHSJ; }
                set { this._XLXSTZYZ_WHSJ = value; }
            }

        }//结束PriceFactor
    
#endregion 自动生成结束 与程序运行无关

    /// <summary>
    /// A page that only sets its identity and fills a BJDID text box from the page parameters
    /// before InitPage runs.
    /// </summary>
    public class TenderQuickEntry : HelpBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected gtTextBox txtBJDID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID and UMName are set before InitPage so that the base page already has them
            // during that call.
            UMID = 100860154;
            UMName = "投标数据快速录入";

            // The box is filled only when the parameter is present and non-blank after trimming;
            // otherwise it keeps its current text.
            if (PageParam.ContainsKey("BJDID"))
            {
                string BJDID = PageParam.GetRTrimString("BJDID").Trim();
                if (!BJDID.Equals("")) txtBJDID.Text = BJDID;
            }

            // Called after the text box is filled, so InitPage sees the passed BJDID.
            InitPage();
        }
    } //结束TenderQuickEntry

    /// <summary>
    /// Dialog that derives factor values for a target model from a source model's values, with a
    /// multiplier, in the price table passed in the page parameters.
    /// </summary>
    public class ModelDerivationInfo : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQR;
        protected gtToolButton btnQX;
        protected gtLabel lblDZQXH;
        protected gtTextBox txtDZQXH;
        protected gtLabel lblDZHXH;
        protected gtTextBox txtDZHXH;
        protected gtLabel GtLabel1;
        protected gtNumTextBox txtJDXS;

        /// <summary>
        /// Hides the base Master with a typed one; the cast throws InvalidCastException if the page
        /// runs under any other master type.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        /// <summary>
        /// The entity is handed to the base page as CurEntity in Page_Load; the dialog never loads
        /// or saves it through that path.
        /// </summary>
        private CLQDYZ entity = new CLQDYZ();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860017;
            UMName = "按指定型号派生";
            // CurMaster, CurEntity and the 420 by 180 size must be set before InitPage.
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;

            // Every standard card button is turned off, so the only actions left are the confirm
            // and cancel buttons.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            InitPage();
        }

        /// <summary>
        /// Checks both model fields, then runs one MERGE that upserts the target model's rows, and
        /// commits or rolls back.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            // Both model numbers are required; the checks trim first, so whitespace-only input is
            // rejected before any database work.
            if (string.IsNullOrEmpty(txtDZQXH.Text.Trim()))
            {
                ShowMessage("对照前型号不能为空！");
                return;
            }
            if (string.IsNullOrEmpty(txtDZHXH.Text.Trim()))
            {
                ShowMessage("对照后型号不能为空！");
                return;
            }

            // The price table id and factor id come from the page parameters under the keys JGBID
            // and sYZID; they are not checked for blanks here.
            string JGBID = PageParam.GetRTrimString("JGBID");
            string YZID = PageParam.GetRTrimString("sYZID");
            // A zero coefficient becomes 1, so values are copied unchanged: a source value of 12.5
            // stays 12.5, while a coefficient of 1.2 would give 15.
            if (txtJDXS.Value == 0) txtJDXS.Value = 1;

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder SQL = new SqlCommandBuilder(DB);

            // Opens a transaction so the merge is applied as a whole or rolled back as a whole in
            // the catch block.
            DB.BeginTrans();
            try
            {
                SQL.Clear();
                // The source set takes the rows of this price table and factor for the source
                // model, swaps in the target model id, multiplies the value by the coefficient and
                // sets the flag XHKCBZ to 'Y'. Target rows are matched on price table, factor,
                // model, spec, standard and voltage level.
                SQL.Add(" merge into XLXSJGBYZZ1 tar   ");
                SQL.Add(" using( select XLXSJGBYZZ1_JGBID as JGBID,XLXSJGBYZZ1_YZID as YZID,XLXSJGBYZZ1_YZZ*:pJDXS as YZZ,XLXSJGBYZZ1_TJDH as TJDH,'Y' as XHKCBZ,  ");
                SQL.Add("       :pDZHXH as XLXHID,XLXSJGBYZZ1_XLGGID as XLGGID,XLXSJGBYZZ1_XLBZID as XLBZID,XLXSJGBYZZ1_DYDJID as DYDJID  ");
                SQL.Add("  from XLXSJGBYZZ1 ");
                SQL.Add("  where XLXSJGBYZZ1_JGBID=:pJGBID and XLXSJGBYZZ1_YZID=:pYZID and XLXSJGBYZZ1_XLXHID=:pDZQXH ) sor  ");
                SQL.Add(" on( XLXSJGBYZZ1_JGBID=JGBID and XLXSJGBYZZ1_YZID=YZID and  XLXSJGBYZZ1_XLXHID=XLXHID and XLXSJGBYZZ1_XLGGID=XLGGID and XLXSJGBYZZ1_XLBZID=XLBZID and XLXSJGBYZZ1_DYDJID=DYDJID    )  ");
                // An existing target row gets the new value, TJDH and flag, but its maintainer
                // columns stay as they were.
                SQL.Add(" when matched then update set XLXSJGBYZZ1_XHKCBZ= XHKCBZ,XLXSJGBYZZ1_YZZ=YZZ,XLXSJGBYZZ1_TJDH=TJDH ");
                // A new target row gets the same values plus the current user and time as its
                // maintainer fields.
                SQL.Add(" when not matched then insert ");
                SQL.Add("   ( ");
                SQL.Add("       XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH,XLXSJGBYZZ1_XHKCBZ,  ");
                SQL.Add("       XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,  ");
                SQL.Add("       XLXSJGBYZZ1_WHR,XLXSJGBYZZ1_WHRID,XLXSJGBYZZ1_WHSJ  ");
                SQL.Add("    )values ");
                SQL.Add("   ( ");
                SQL.Add("       JGBID,YZID,YZZ,TJDH,XHKCBZ,  ");
                SQL.Add("       XLXHID,XLGGID,XLBZID,DYDJID,  ");
                SQL.Add("       :WHR,:WHRID,:WHSJ  ");
                SQL.Add("    )  ");


                // Every named parameter in the statement is bound here; the model numbers are
                // trimmed the same way as in the checks above.
                SQL.ParamByName("pJGBID").Value = JGBID;
                SQL.ParamByName("pYZID").Value = YZID;
                SQL.ParamByName("pDZQXH").Value = txtDZQXH.Text.Trim();
                SQL.ParamByName("pDZHXH").Value = txtDZHXH.Text.Trim();
                SQL.ParamByName("pJDXS").Value = txtJDXS.Value;
                SQL.ParamByName("WHR").Value = tSession.UserName;
                SQL.ParamByName("WHRID").Value = tSession.UserId;
                SQL.ParamByName("WHSJ").Value = DateTime.Now;

                // The transaction is committed only after the merge succeeds, and the dialog
                // closes only on that path.
                DB.ExecSQL(SQL);
                DB.CommitTrans();
                ShowMessage("扩充成功！");
                CloseWindow();
            }
            catch (Exception E)
            {
                // Any failure rolls back the merge and shows the error text; the dialog stays open
                // so the user can correct the input.
                DB.RollbackTrans();
                ShowMessage("扩充出现异常：" + E.Message);
            }
        }

        /// <summary>
        /// Closes without touching the database.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

    }//结束ModelDerivationInfo

    /// <summary>
    /// Same flow as TenderQuickEntry under its own id and name: a non-blank BJDID parameter fills
    /// the text box before InitPage.
    /// </summary>
    public class BatchPriceAdjust : HelpBase
    {
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected gtTextBox txtBJDID;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860156;
            UMName = "批量调价";

            if (PageParam.ContainsKey("BJDID"))
            {
                string BJDID = PageParam.GetRTrimString("BJDID").Trim();
                if (!BJDID.Equals("")) txtBJDID.Text = BJDID;
            }

            InitPage();
        }
    }//结束BatchPriceAdjust

    //自动生成开始
#region 自动生成开始 与程序运行无关
        //##################################################
        //程序:"ProductGroupRelation" 的实体类[数据库表:XLXSBJYLZDMX]
        //##################################################
        [TableMap("DBERP", "XLXSBJYLZDMX", 100860122,
                IsWorkFlow = false,
                UseWhr = false)]//自动生成结束
        public class ProductGroupRelation : EntityManager
        {
        }  //结束ProductGroupRelation

#endregion 自动生成结束 与程序运行无关
    

    /// <summary>
    /// 产品调价综合信息视图类
    /// </summary>
    public class PriceFactorQuery : TBaseNamedQuery
    {
        /// <summary>
        /// Registers the two query fields in order; JGBID is added with an extra false argument
        /// that CPMLID is not given.
        /// </summary>
        public PriceFactorQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("CPMLID", "产品目录");
        }
    }
}
