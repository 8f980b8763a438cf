/*
 * Maps table XLXSJGBYZZC in database DBERP onto an EntityManager subclass. The TableMapAttribute
 * holds the select, update, insert and delete SQL. Each property's ColumnMap ties it to a column,
 * an input control and a display title. The SQL :parameters are named after the DbField values,
 * including the OLD_ properties. Those hold a row's key values from before an edit, so UpdateSql
 * can still find a row whose keys were changed. A second class declares the fields of a named
 * query on outer-diameter and quantity ranges.
 */
using System;
using System.Linq;
using System.Web;
using BraraRia.N_MODEL.Page;


namespace BraraRia.Entities
{
    /// <summary>
    /// QuerySelSql ends in where 1=1 so any filter can be appended as an and-clause, and
    /// InsertSql's where 1 &lt;&gt; 1 returns no rows. UpdateSql finds the row by JGBID plus the
    /// OLD_ values of CPTX and ZXJM and then writes the new ones. For example, to change a feature
    /// from A to B, OLD_XLXSJGBYZZC_CPTX must hold A and XLXSJGBYZZC_CPTX must hold B.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSJGBYZZC", Umid = 100860166, IsWorkFlow = false, IsAttach = false, UseWhr = false,
      QuerySelSql = @"select XLXSJGBYZZC_JGBID, XLXSJGBYZZC_CPTX,XLXSJGBYZZC_ZXJM, 
 XLXSJGBYZZC_YZID, XLXSJGBYZZC_YZZ, XLXSJGBYZZC_WHR, XLXSJGBYZZC_WHRID, XLXSJGBYZZC_WHSJ 
 from XLXSJGBYZZC 
 where 1=1 ",
      EntitySelSql = @" select XLXSJGBYZZC_JGBID,XLXSJGBYZZC_CPTX,XLXSJGBYZZC_ZXJM,XLXSJGBYZZC_YZID, 
 XLXSJGBYZZC_WHR,XLXSJGBYZZC_WHRID,XLXSJGBYZZC_WHSJ 
 from XLXSJGBYZZC 
 where XLXSJGBYZZC_JGBID=:XLXSJGBYZZC_JGBID and XLXSJGBYZZC_CPTX =:XLXSJGBYZZC_CPTX and XLXSJGBYZZC_ZXJM=:XLXSJGBYZZC_ZXJM   
 and XLXSJGBYZZC_YZID=:XLXSJGBYZZC_YZID",
      UpdateSql = @" update XLXSJGBYZZC  set XLXSJGBYZZC_JGBID = :XLXSJGBYZZC_JGBID,
 XLXSJGBYZZC_CPTX=:XLXSJGBYZZC_CPTX,
XLXSJGBYZZC_ZXJM=:XLXSJGBYZZC_ZXJM,
 XLXSJGBYZZC_WHR=:XLXSJGBYZZC_WHR,
XLXSJGBYZZC_WHRID=:XLXSJGBYZZC_WHRID,
XLXSJGBYZZC_WHSJ=:XLXSJGBYZZC_WHSJ
 where XLXSJGBYZZC_JGBID =:XLXSJGBYZZC_JGBID
 and XLXSJGBYZZC_CPTX =:OLD_XLXSJGBYZZC_CPTX and XLXSJGBYZZC_ZXJM=:OLD_XLXSJGBYZZC_ZXJM 
",
      InsertSql = " select XLXSJGBYZZC_JGBID from XLXSJGBYZZC where 1 <> 1 ",
      DeleteSql = " delete from XLXSJGBYZZC where XLXSJGBYZZC_JGBID =:XLXSJGBYZZC_JGBID " +
                   " and XLXSJGBYZZC_CPTX=:XLXSJGBYZZC_CPTX and XLXSJGBYZZC_ZXJM=:XLXSJGBYZZC_ZXJM " +
                   " and XLXSJGBYZZC_YZID=:XLXSJGBYZZC_YZID "
      )]
    public class ProductPriceAdjustment : EntityManager
    {
        private String _XLXSJGBYZZC_JGBID;
        /// <summary>
        /// Price-table code, required (IsAllowNull false); it appears in the WHERE of EntitySelSql,
        /// UpdateSql and DeleteSql.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZC_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表", Type = FieldType.LFVCHAR, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 8)]
        public String XLXSJGBYZZC_JGBID
        {
            set { this._XLXSJGBYZZC_JGBID = value; }
            get { return this._XLXSJGBYZZC_JGBID; }
        }
        private String _XLXSJGBYZZC_CPTX;
        /// <summary>
        /// Product feature picked from a combo box; as a key, its current value selects the row in
        /// EntitySelSql and DeleteSql, but UpdateSql uses it only as the new value.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZC_CPTX", CtrlName = "cbxProductFeature", DbTitle = "产品特性", Type = FieldType.LCBXVCHAR, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 50)]
        public String XLXSJGBYZZC_CPTX
        {
            set { this._XLXSJGBYZZC_CPTX = value; }
            get { return this._XLXSJGBYZZC_CPTX; }
        }
        private String _OLD_XLXSJGBYZZC_CPTX;
        /// <summary>
        /// Must equal the product feature the stored row has before the edit; of the shown SQL only
        /// UpdateSql's WHERE reads it.
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSJGBYZZC_CPTX", CtrlName = "txtOLD_CPTX", DbTitle = "原产品特性", Type = FieldType.LFVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 50, PrintVisible = false)]
        public String OLD_XLXSJGBYZZC_CPTX
        {
            set { this._OLD_XLXSJGBYZZC_CPTX = value; }
            get { return this._OLD_XLXSJGBYZZC_CPTX; }
        }
        private String _XLXSJGBYZZC_ZXJM;
        /// <summary>
        /// Main core cross-section, held as a string although typed LNOT with default "0"; changing
        /// it on update needs OLD_XLXSJGBYZZC_ZXJM set to the previous value.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZC_ZXJM", CtrlName = "txtDiscountRate", Type = FieldType.LNOT, DbTitle = "主芯截面", DefaultValue = "0", IsAllowNull = true, IsKey = true, Length = 8)]
        public String XLXSJGBYZZC_ZXJM
        {
            set { this._XLXSJGBYZZC_ZXJM = value; }
            get { return this._XLXSJGBYZZC_ZXJM; }
        }
        private String _OLD_XLXSJGBYZZC_ZXJM;
        /// <summary>
        /// Read only by UpdateSql's WHERE; if it does not equal the stored cross-section, the
        /// update matches no row and nothing changes.
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSJGBYZZC_ZXJM", CtrlName = "txtOLD_ZXJM", DbTitle = "原主芯截面", Type = FieldType.LFVCHAR, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public String OLD_XLXSJGBYZZC_ZXJM
        {
            set { this._OLD_XLXSJGBYZZC_ZXJM = value; }
            get { return this._OLD_XLXSJGBYZZC_ZXJM; }
        }
        private String _XLXSJGBYZZC_YZID;
        /// <summary>
        /// YZID is a key field and a parameter of EntitySelSql and DeleteSql, so the delete
        /// matches on JGBID, CPTX, ZXJM and YZID and removes only that one factor row.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZC_YZID", CtrlName = "txtYZID", DbTitle = "调价因子编码", Type = FieldType.LFVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public String XLXSJGBYZZC_YZID
        {
            set { this._XLXSJGBYZZC_YZID = value; }
            get { return this._XLXSJGBYZZC_YZID; }
        }
        private String _XLXSJGBYZZC_WHR;
        /// <summary>
        /// UpdateSql overwrites WHR, WHRID and WHSJ on each update with whatever these properties
        /// hold.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZC_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.LVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public String XLXSJGBYZZC_WHR
        {
            set { this._XLXSJGBYZZC_WHR = value; }
            get { return this._XLXSJGBYZZC_WHR; }
        }
        private String _XLXSJGBYZZC_WHRID;
        [ColumnMap(DbField = "XLXSJGBYZZC_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.LFVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String XLXSJGBYZZC_WHRID
        {
            set { this._XLXSJGBYZZC_WHRID = value; }
            get { return this._XLXSJGBYZZC_WHRID; }
        }

        private String _XLXSJGBYZZC_WHSJ;
        /// <summary>
        /// Maintenance time, typed LDATETIME in its ColumnMap but held here as a string.
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZC_WHSJ", CtrlName = "datOperateTime", DbTitle = "维护时间", Type = FieldType.LDATETIME, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String XLXSJGBYZZC_WHSJ
        {
            set { this._XLXSJGBYZZC_WHSJ = value; }
            get { return this._XLXSJGBYZZC_WHSJ; }
        }


    }
    /// <summary>
    /// Named query that declares its field codes and titles in the constructor and maps no table
    /// through a TableMapAttribute.
    /// </summary>
    public class OuterDiameterQuantityRangeQuery : TBaseNamedQuery
    {
        public OuterDiameterQuantityRangeQuery()
        {
            // Each AddFieldDefs call pairs a field code with its display title; the first four
            // form lower and upper bounds for outer diameter and quote quantity, the last is a
            // reel material ID.
            this.AddFieldDefs("CPWJXX", "产品外径下限");
            this.AddFieldDefs("CPWJSX", "产品外径上限");
            this.AddFieldDefs("BJSLXX", "报价数量下限");
            this.AddFieldDefs("BJSLSX", "报价数量上限");
            this.AddFieldDefs("PJWLID", "盘具物料ID");
        }
    }

}
