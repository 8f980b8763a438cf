/*
 * Maps rows of table XLXSBJDYZZK onto an EntityManager subclass whose TableMapAttribute supplies
 * all the SQL. Going by the DbTitle values, each row holds a factor value for one price table,
 * conductor type, voltage grade and factor code. Every statement's :parameters are named after a
 * property's DbField. The values these properties hold when a statement runs decide which row is
 * read, changed or removed. Reading one entity also brings in the pricing method from XLXSTZYZ
 * through a join, while UpdateSql and DeleteSql touch only XLXSBJDYZZK.
 */
using System;
using System.Linq;
using System.Web;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;


namespace BraraRia.Entities
{
    // Rows are matched by JGBID and YZID with the OLD_ copies of DTLX and DYDJID in UpdateSql, but by the
    // current values in DeleteSql.
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDYZZK", Umid = 100860152, IsWorkFlow = false, IsAttach = false, UseWhr = false,
      QuerySelSql = @"select XLXSBJDYZZK_JGBID, XLXSBJDYZZK_DTLX,XLXSBJDYZZK_DYDJID,  
 XLXSBJDYZZK_YZID, XLXSBJDYZZK_YZZ, XLXSBJDYZZK_WHR, XLXSBJDYZZK_WHRID, XLXSBJDYZZK_WHSJ 
 from XLXSBJDYZZK 
 where 1=1 ",
      EntitySelSql = @" select XLXSBJDYZZK_JGBID, XLXSBJDYZZK_YZID, XLXSTZYZ_JJFS,  XLXSBJDYZZK_DTLX,XLXSBJDYZZK_DYDJID,   XLXSBJDYZZK_YZZ, XLXSBJDYZZK_WHR, XLXSBJDYZZK_WHRID, XLXSBJDYZZK_WHSJ  from XLXSBJDYZZK left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZK_YZID and XLXSTZYZ_MXBH='BJD'  where XLXSBJDYZZK_JGBID =:XLXSBJDYZZK_JGBID and XLXSBJDYZZK_YZID =:XLXSBJDYZZK_YZID   and XLXSBJDYZZK_DTLX=:XLXSBJDYZZK_DTLX and XLXSBJDYZZK_DYDJID=:XLXSBJDYZZK_DYDJID ",
      UpdateSql = @" update XLXSBJDYZZK  set XLXSBJDYZZK_JGBID = :XLXSBJDYZZK_JGBID,
 XLXSBJDYZZK_DTLX=:XLXSBJDYZZK_DTLX ,
 XLXSBJDYZZK_DYDJID=:XLXSBJDYZZK_DYDJID,
XLXSBJDYZZK_YZZ=isnull(:XLXSBJDYZZK_YZZ,0),
 XLXSBJDYZZK_WHR=:XLXSBJDYZZK_WHR,
XLXSBJDYZZK_WHRID=:XLXSBJDYZZK_WHRID,
XLXSBJDYZZK_WHSJ=:XLXSBJDYZZK_WHSJ
 where XLXSBJDYZZK_JGBID =:XLXSBJDYZZK_JGBID
 and XLXSBJDYZZK_DTLX=:OLD_XLXSBJDYZZK_DTLX and XLXSBJDYZZK_DYDJID=:OLD_XLXSBJDYZZK_DYDJID
 and XLXSBJDYZZK_YZID=:XLXSBJDYZZK_YZID ",
      InsertSql = " select XLXSBJDYZZK_JGBID from XLXSBJDYZZK where 1 <> 1 ",
      DeleteSql = " delete from XLXSBJDYZZK where XLXSBJDYZZK_JGBID =:XLXSBJDYZZK_JGBID " +
                   " and XLXSBJDYZZK_DTLX=:XLXSBJDYZZK_DTLX and XLXSBJDYZZK_DYDJID=:XLXSBJDYZZK_DYDJID and XLXSBJDYZZK_YZID=:XLXSBJDYZZK_YZID " 
      )]
    public class VoltageGradeAdjustmentFactor : EntityManager
    {
        private String _XLXSBJDYZZK_JGBID;
        // Price-table code, the one required key (IsAllowNull false); it appears in the WHERE of
        // EntitySelSql, UpdateSql and DeleteSql.
        [ColumnMap(DbField = "XLXSBJDYZZK_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.LFVCHAR, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public String XLXSBJDYZZK_JGBID
        {
            set { this._XLXSBJDYZZK_JGBID = value; }
            get { return this._XLXSBJDYZZK_JGBID; }
        }
        private String _XLXSBJDYZZK_DTLX;
        // Conductor type from a combo box; as a key, its current value selects the row in
        // EntitySelSql and DeleteSql, while UpdateSql writes it as the new value.
        [ColumnMap(DbField = "XLXSBJDYZZK_DTLX", CtrlName = "cbxDTLX", DbTitle = "导体类型", Type = FieldType.LCBXVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public String XLXSBJDYZZK_DTLX
        {
            set { this._XLXSBJDYZZK_DTLX = value; }
            get { return this._XLXSBJDYZZK_DTLX; }
        }
        private String _OLD_XLXSBJDYZZK_DTLX;
        // Read only by UpdateSql's WHERE; for example, to move a row from conductor type A to B,
        // set this to A and XLXSBJDYZZK_DTLX to B.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZK_DTLX", CtrlName = "txtOLD_DTLX", DbTitle = "原导体类型", Type = FieldType.LFVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
        public String OLD_XLXSBJDYZZK_DTLX
        {
            set { this._OLD_XLXSBJDYZZK_DTLX = value; }
            get { return this._OLD_XLXSBJDYZZK_DTLX; }
        }
        private String _XLXSBJDYZZK_DYDJID;
        // Voltage grade from a combo box, up to 20 characters; it follows the same pattern as
        // DTLX, with OLD_XLXSBJDYZZK_DYDJID locating the row on update.
        [ColumnMap(DbField = "XLXSBJDYZZK_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级", Type = FieldType.LCBXVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 20)]
        public String XLXSBJDYZZK_DYDJID
        {
            set { this._XLXSBJDYZZK_DYDJID = value; }
            get { return this._XLXSBJDYZZK_DYDJID; }
        }
        private String _OLD_XLXSBJDYZZK_DYDJID;
        // Must hold the voltage grade the stored row has before the edit, or the update matches no
        // row.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZK_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", Type = FieldType.LFVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public String OLD_XLXSBJDYZZK_DYDJID
        {
            set { this._OLD_XLXSBJDYZZK_DYDJID = value; }
            get { return this._OLD_XLXSBJDYZZK_DYDJID; }
        }
        private String _XLXSBJDYZZK_YZID;
        // Factor code; IsKey is false, yet every statement's WHERE includes it, and UpdateSql
        // never sets it, so an update cannot move a row to another factor.
        [ColumnMap(DbField = "XLXSBJDYZZK_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.LCBXVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String XLXSBJDYZZK_YZID
        {
            set { this._XLXSBJDYZZK_YZID = value; }
            get { return this._XLXSBJDYZZK_YZID; }
        }
        private String _OLD_XLXSBJDYZZK_YZID;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZK_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.LFVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String OLD_XLXSBJDYZZK_YZID
        {
            set { this._OLD_XLXSBJDYZZK_YZID = value; }
            get { return this._OLD_XLXSBJDYZZK_YZID; }
        }
        private String _XLXSTZYZ_JJFS;
        // Pricing method, not a column of XLXSBJDYZZK: only EntitySelSql selects it. It comes
        // through a left join on XLXSTZYZ matching YZID with MXBH 'BJD', so it is null when no
        // such row exists.
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.LCBXVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public String XLXSTZYZ_JJFS
        {
            set { this._XLXSTZYZ_JJFS = value; }
            get { return this._XLXSTZYZ_JJFS; }
        }
        private String _XLXSBJDYZZK_YZZ;
        // Factor value held as a string with default "0"; UpdateSql writes
        // isnull(:XLXSBJDYZZK_YZZ,0), so a null parameter stores 0 rather than NULL.
        [ColumnMap(DbField = "XLXSBJDYZZK_YZZ", CtrlName = "txtYZZ", Type = FieldType.LNOT, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public String XLXSBJDYZZK_YZZ
        {
            set { this._XLXSBJDYZZK_YZZ = value; }
            get { return this._XLXSBJDYZZK_YZZ; }
        }
        private String _XLXSBJDYZZK_WHR;
        // UpdateSql overwrites WHR, WHRID and WHSJ on each update with the current values of these
        // properties.
        [ColumnMap(DbField = "XLXSBJDYZZK_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.LVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public String XLXSBJDYZZK_WHR
        {
            set { this._XLXSBJDYZZK_WHR = value; }
            get { return this._XLXSBJDYZZK_WHR; }
        }
        private String _XLXSBJDYZZK_WHRID;
        [ColumnMap(DbField = "XLXSBJDYZZK_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.LFVCHAR, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String XLXSBJDYZZK_WHRID
        {
            set { this._XLXSBJDYZZK_WHRID = value; }
            get { return this._XLXSBJDYZZK_WHRID; }
        }

        private String _XLXSBJDYZZK_WHSJ;
        // Maintenance time, typed LDATETIME in its ColumnMap but held here as a string.
        [ColumnMap(DbField = "XLXSBJDYZZK_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.LDATETIME, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public String XLXSBJDYZZK_WHSJ
        {
            set { this._XLXSBJDYZZK_WHSJ = value; }
            get { return this._XLXSBJDYZZK_WHSJ; }
        }


    }
}
