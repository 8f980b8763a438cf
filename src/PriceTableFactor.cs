/*
 * Maps one row of table XLXSBJDYZZM onto string properties. Each row holds a factor value for a
 * table id, factor, model, specification, voltage level and quoted quantity range. The TableMap
 * and ColumnMap attributes tie each property to a column, a control and a same-named SQL
 * parameter. EntitySelSql matches all seven of those columns and left-joins XLXSTZYZ, restricted
 * to its 'BJD' rows, to bring in XLXSTZYZ_JJFS; QuerySelSql has no join, and its base condition
 * 1=1 keeps every row. UpdateSql finds the row through the OLD_ properties, so every key column
 * except XLXSBJDYZZM_JGBID can change in place, and it writes a blank or 0 where an optional value
 * is null. DeleteSql applies the same blank substitution, and InsertSql's condition 1 <> 1 selects
 * no rows.
 */
using System;

using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// XLXS_BJD_YZZM的实体类
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZM", EntitySelSql =
        " select XLXSBJDYZZM_JGBID, XLXSBJDYZZM_YZID, XLXSTZYZ_JJFS, "+
		" XLXSBJDYZZM_XLXHID, XLXSBJDYZZM_XLGGID, XLXSBJDYZZM_DYDJID, XLXSBJDYZZM_BJSLSX, XLXSBJDYZZM_BJSLXX, "+
		" XLXSBJDYZZM_YZZ, XLXSBJDYZZM_WHR, XLXSBJDYZZM_WHRID, XLXSBJDYZZM_WHSJ "+
        " from XLXSBJDYZZM left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZM_YZID and XLXSTZYZ_MXBH='BJD' "+
        " where XLXSBJDYZZM_JGBID =:XLXSBJDYZZM_JGBID and XLXSBJDYZZM_YZID =:XLXSBJDYZZM_YZID " +
        "  and XLXSBJDYZZM_XLXHID =:XLXSBJDYZZM_XLXHID and XLXSBJDYZZM_XLGGID=:XLXSBJDYZZM_XLGGID " +
        " and XLXSBJDYZZM_DYDJID=:XLXSBJDYZZM_DYDJID " +
        " and XLXSBJDYZZM_BJSLSX=:XLXSBJDYZZM_BJSLSX and XLXSBJDYZZM_BJSLXX=:XLXSBJDYZZM_BJSLXX",
        UpdateSql =
        " update XLXSBJDYZZM " +
        " set XLXSBJDYZZM_JGBID = :XLXSBJDYZZM_JGBID, " +
        " XLXSBJDYZZM_YZID=:XLXSBJDYZZM_YZID, " +
        " XLXSBJDYZZM_XLXHID=:XLXSBJDYZZM_XLXHID, "+
        " XLXSBJDYZZM_XLGGID=isnull(:XLXSBJDYZZM_XLGGID,' '), "+
        " XLXSBJDYZZM_DYDJID=isnull(:XLXSBJDYZZM_DYDJID,' '), " +
        " XLXSBJDYZZM_BJSLSX=isnull(:XLXSBJDYZZM_BJSLSX,0), " +
        " XLXSBJDYZZM_BJSLXX=isnull(:XLXSBJDYZZM_BJSLXX,0),"+
        " XLXSBJDYZZM_YZZ=isnull(:XLXSBJDYZZM_YZZ,0), " +
        " XLXSBJDYZZM_WHR=:XLXSBJDYZZM_WHR, XLXSBJDYZZM_WHRID=:XLXSBJDYZZM_WHRID, XLXSBJDYZZM_WHSJ=:XLXSBJDYZZM_WHSJ " +
        " where XLXSBJDYZZM_JGBID =:XLXSBJDYZZM_JGBID "+
        " and XLXSBJDYZZM_YZID =:OLD_XLXSBJDYZZM_YZID "+
        " and XLXSBJDYZZM_XLXHID =:OLD_XLXSBJDYZZM_XLXHID and XLXSBJDYZZM_XLGGID=:OLD_XLXSBJDYZZM_XLGGID "+
        " and XLXSBJDYZZM_DYDJID=:OLD_XLXSBJDYZZM_DYDJID "+
        " and XLXSBJDYZZM_BJSLSX=:OLD_XLXSBJDYZZM_BJSLSX and XLXSBJDYZZM_BJSLXX=:OLD_XLXSBJDYZZM_BJSLXX",
        InsertSql =
        " select XLXSBJDYZZM_JGBID from XLXSBJDYZZM where 1 <> 1 ",
        DeleteSql =
        " delete from XLXSBJDYZZM " +
        " where XLXSBJDYZZM_JGBID =:XLXSBJDYZZM_JGBID " +
        " and XLXSBJDYZZM_YZID =:XLXSBJDYZZM_YZID " +
        " and XLXSBJDYZZM_XLXHID=:XLXSBJDYZZM_XLXHID and XLXSBJDYZZM_XLGGID=isnull(:XLXSBJDYZZM_XLGGID,' ') "+
        " and XLXSBJDYZZM_DYDJID=isnull(:XLXSBJDYZZM_DYDJID,' ') "+
        " and XLXSBJDYZZM_BJSLSX=:XLXSBJDYZZM_BJSLSX and XLXSBJDYZZM_BJSLXX=:XLXSBJDYZZM_BJSLXX", 
        UseWhr = false, Umid = 100860178, IsAttach = false, IsWorkFlow = false, QuerySelSql=
        "select XLXSBJDYZZM_JGBID, XLXSBJDYZZM_XLXHID, XLXSBJDYZZM_XLGGID, XLXSBJDYZZM_DYDJID, XLXSBJDYZZM_BJSLSX, XLXSBJDYZZM_BJSLXX, " +
        " XLXSBJDYZZM_YZID, XLXSBJDYZZM_YZZ, XLXSBJDYZZM_WHR, XLXSBJDYZZM_WHRID, XLXSBJDYZZM_WHSJ " +
        " from XLXSBJDYZZM " +
        " where 1=1 ")]
    public class PriceTableFactor : EntityManager
    {
        // Table id: a non-null key column of length 8. UpdateSql uses the same parameter in both
        // its set and where clauses, so an update cannot move a row to another table id.
        private string _XLXSBJDYZZM_JGBID;

        [ColumnMap(CtrlName = "txtJGBID", DbTitle = "调价表编号", IsAllowNull=false, Type = FieldType.ftString, DbField = "XLXSBJDYZZM_JGBID", Length = 8, DefaultValue = "", IsKey = true)]
        public string XLXSBJDYZZM_JGBID
        {
            get { return _XLXSBJDYZZM_JGBID; }
            set { _XLXSBJDYZZM_JGBID = value; }
        }

        // Model, picked from a drop-down and part of the key. UpdateSql writes this value but
        // locates the row by OLD_XLXSBJDYZZM_XLXHID.
        private string _XLXSBJDYZZM_XLXHID;
        [ColumnMap(CtrlName = "cbxXLXHID", DbTitle = "型号", IsAllowNull=true, Type = FieldType.ftDropDownList, DbField = "XLXSBJDYZZM_XLXHID", Length = 40, DefaultValue = "", IsKey = true)]
        public string XLXSBJDYZZM_XLXHID
        {
            get { return _XLXSBJDYZZM_XLXHID; }
            set { _XLXSBJDYZZM_XLXHID = value; }
        }

        // Not a table column: its DbField is the :OLD_XLXSBJDYZZM_XLXHID parameter in UpdateSql's
        // where clause. It must equal the model stored in the row, otherwise the update matches
        // another row or none.
        private string _OLD_XLXSBJDYZZM_XLXHID;
        [ColumnMap(CtrlName = "txtOLD_XLXHID", DbTitle = "原型号", IsAllowNull = true, Type = FieldType.ftString, DbField = "OLD_XLXSBJDYZZM_XLXHID", Length = 40, DefaultValue = "", IsKey = false, PrintVisible=false)]
        public string OLD_XLXSBJDYZZM_XLXHID
        {
            get { return _OLD_XLXSBJDYZZM_XLXHID; }
            set { _OLD_XLXSBJDYZZM_XLXHID = value; }
        }

        // Specification, free text up to 60 characters. UpdateSql stores null as a single blank,
        // and DeleteSql compares a null parameter against that blank.
        private string _XLXSBJDYZZM_XLGGID;
        [ColumnMap(CtrlName = "txtXLGGID", DbTitle = "规格", IsAllowNull = true, Type = FieldType.ftText, DbField = "XLXSBJDYZZM_XLGGID", Length = 60, DefaultValue = "", IsKey = true)]
        public string XLXSBJDYZZM_XLGGID
        {
            get { return _XLXSBJDYZZM_XLGGID; }
            set { _XLXSBJDYZZM_XLGGID = value; }
        }

        // Supplies :OLD_XLXSBJDYZZM_XLGGID, which UpdateSql compares without isnull. When the
        // stored specification is a blank this must be a blank too, since a null compared with '='
        // matches no row.
        private string _OLD_XLXSBJDYZZM_XLGGID;
        [ColumnMap(CtrlName = "txtOLD_XLGGID", DbTitle = "原规格", IsAllowNull = true, Type = FieldType.ftString, DbField = "OLD_XLXSBJDYZZM_XLGGID", Length = 60, DefaultValue = "", IsKey = false, PrintVisible=false)]
        public string OLD_XLXSBJDYZZM_XLGGID
        {
            get { return _OLD_XLXSBJDYZZM_XLGGID; }
            set { _OLD_XLXSBJDYZZM_XLGGID = value; }
        }

        // Voltage level. ColumnMap marks it non-key, yet EntitySelSql, UpdateSql and DeleteSql all
        // match on it, and null is stored and matched as a blank, as with the specification.
        private string _XLXSBJDYZZM_DYDJID;
        [ColumnMap(CtrlName = "cbxDYDJID", DbTitle = "电压等级", IsAllowNull=true, Type = FieldType.ftDropDownList, DbField = "XLXSBJDYZZM_DYDJID", Length = 20, DefaultValue = "", IsKey = false)]
        public string XLXSBJDYZZM_DYDJID
        {
            get { return _XLXSBJDYZZM_DYDJID; }
            set { _XLXSBJDYZZM_DYDJID = value; }
        }

        // Supplies :OLD_XLXSBJDYZZM_DYDJID to UpdateSql's where clause, compared directly like the
        // other OLD_ values.
        private string _OLD_XLXSBJDYZZM_DYDJID;
        [ColumnMap(CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", IsAllowNull = true, Type = FieldType.ftString, DbField = "OLD_XLXSBJDYZZM_DYDJID", Length = 20, DefaultValue = "", IsKey = false, PrintVisible=false)]
        public string OLD_XLXSBJDYZZM_DYDJID
        {
            get { return _OLD_XLXSBJDYZZM_DYDJID; }
            set { _OLD_XLXSBJDYZZM_DYDJID = value; }
        }

        // Upper bound of the quoted quantity range, held as a string though mapped as ftFloat with
        // default "0". It is part of the key, and UpdateSql stores null as 0.
        private string _XLXSBJDYZZM_BJSLSX;
        [ColumnMap(CtrlName = "txtBJSLSX", DbTitle = "报价数量上限", IsAllowNull = false, Type = FieldType.ftFloat, DbField = "XLXSBJDYZZM_BJSLSX", Length = 0, DefaultValue = "0", IsKey = true)]
        public string XLXSBJDYZZM_BJSLSX
        {
            get { return _XLXSBJDYZZM_BJSLSX; }
            set { _XLXSBJDYZZM_BJSLSX = value; }
        }

        // Supplies :OLD_XLXSBJDYZZM_BJSLSX, so an edit can move the range while UpdateSql still
        // finds the row by its earlier bounds. Example: widening 0–100 to 0–200 sends
        // XLXSBJDYZZM_BJSLSX 200 and this property 100.
        private string _OLD_XLXSBJDYZZM_BJSLSX;
        [ColumnMap(CtrlName = "txtOLD_BJSLSX", DbTitle = "原报价数量上限", IsAllowNull = true, Type = FieldType.ftString, DbField = "OLD_XLXSBJDYZZM_BJSLSX", Length = 0, DefaultValue = "0", IsKey = false)]
        public string OLD_XLXSBJDYZZM_BJSLSX
        {
            get { return _OLD_XLXSBJDYZZM_BJSLSX; }
            set { _OLD_XLXSBJDYZZM_BJSLSX = value; }
        }

        // Lower bound of the quoted quantity range, with the same string typing and null-to-0
        // handling as the upper bound.
        private string _XLXSBJDYZZM_BJSLXX;
        [ColumnMap(CtrlName = "txtBJSLXX", DbTitle = "报价数量下限", IsAllowNull = false, Type = FieldType.ftFloat, DbField = "XLXSBJDYZZM_BJSLXX", Length = 0, DefaultValue = "0", IsKey = true)]
        public string XLXSBJDYZZM_BJSLXX
        {
            get { return _XLXSBJDYZZM_BJSLXX; }
            set { _XLXSBJDYZZM_BJSLXX = value; }
        }

        // Supplies :OLD_XLXSBJDYZZM_BJSLXX for UpdateSql's where clause.
        private string _OLD_XLXSBJDYZZM_BJSLXX;
        [ColumnMap(CtrlName = "txtOLD_BJSLXX", DbTitle = "原报价数量下限", IsAllowNull = true, Type = FieldType.ftString, DbField = "OLD_XLXSBJDYZZM_BJSLXX", Length = 0, DefaultValue = "0", IsKey = false)]
        public string OLD_XLXSBJDYZZM_BJSLXX
        {
            get { return _OLD_XLXSBJDYZZM_BJSLXX; }
            set { _OLD_XLXSBJDYZZM_BJSLXX = value; }
        }

        // Factor code, also the join key to XLXSTZYZ that yields XLXSTZYZ_JJFS. ColumnMap marks it
        // non-key, but every where clause matches on it, through OLD_XLXSBJDYZZM_YZID when
        // updating.
        private string _XLXSBJDYZZM_YZID;
        [ColumnMap(CtrlName = "cbxYZID", DbTitle = "调价因子编码", IsAllowNull = true, Type = FieldType.ftDropDownList, DbField = "XLXSBJDYZZM_YZID", Length = 10, DefaultValue = "", IsKey = false)]
        public string XLXSBJDYZZM_YZID
        {
            get { return _XLXSBJDYZZM_YZID; }
            set { _XLXSBJDYZZM_YZID = value; }
        }

        private string _OLD_XLXSBJDYZZM_YZID;
        [ColumnMap(CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", IsAllowNull = true, Type = FieldType.ftString, DbField = "OLD_XLXSBJDYZZM_YZID", Length = 10, DefaultValue = "", IsKey = false)]
        public string OLD_XLXSBJDYZZM_YZID
        {
            get { return _OLD_XLXSBJDYZZM_YZID; }
            set { _OLD_XLXSBJDYZZM_YZID = value; }
        }

        // Adjustment method, taken from the joined XLXSTZYZ row with MXBH 'BJD'. It is null when
        // no such row exists, and neither UpdateSql nor DeleteSql refers to it.
        private string _XLXSTZYZ_JJFS;
        [ColumnMap(CtrlName = "cbxJJFS", DbTitle = "调价方式", IsAllowNull = true, Type = FieldType.ftDropDownList, DbField = "XLXSTZYZ_JJFS", Length = 2, DefaultValue = "", IsKey = false)]
        public string XLXSTZYZ_JJFS
        {
            get { return _XLXSTZYZ_JJFS; }
            set { _XLXSTZYZ_JJFS = value; }
        }

        // Factor value: a float held as a string, which UpdateSql writes as 0 when null.
        private string _XLXSBJDYZZM_YZZ;
        [ColumnMap(CtrlName = "txtYZZ", DbTitle = "因子值", IsAllowNull = true, Type = FieldType.ftFloat, DbField = "XLXSBJDYZZM_YZZ", Length = 0, DefaultValue = "0", IsKey = false)]
        public string XLXSBJDYZZM_YZZ
        {
            get { return _XLXSBJDYZZM_YZZ; }
            set { _XLXSBJDYZZM_YZZ = value; }
        }
        // Maintainer name, id and time are written by UpdateSql exactly as given, with no isnull
        // defaults.
        private string _XLXSBJDYZZM_WHR;
        [ColumnMap(CtrlName = "txtWHR", DbTitle = "维护人", IsAllowNull = true, Type = FieldType.ftText, DbField = "XLXSBJDYZZM_WHR", Length = 30, DefaultValue = "", IsKey = false)]
        public string XLXSBJDYZZM_WHR
        {
            get { return _XLXSBJDYZZM_WHR; }
            set { _XLXSBJDYZZM_WHR = value; }
        }
        private string _XLXSBJDYZZM_WHRID;
        [ColumnMap(CtrlName = "txtWHRID", DbTitle = "维护人工号", IsAllowNull = true, Type = FieldType.ftString, DbField = "XLXSBJDYZZM_WHRID", Length = 10, DefaultValue = "", IsKey = false)]
        public string XLXSBJDYZZM_WHRID
        {
            get { return _XLXSBJDYZZM_WHRID; }
            set { _XLXSBJDYZZM_WHRID = value; }
        }

        // Mapped as ftDateTime but held as a string, like every property here.
        private string _XLXSBJDYZZM_WHSJ;
        [ColumnMap(CtrlName = "datWHSJ", DbTitle = "维护时间", IsAllowNull = true, Type = FieldType.ftDateTime, DbField = "XLXSBJDYZZM_WHSJ", Length = 10, DefaultValue = "", IsKey = false)]
        public string XLXSBJDYZZM_WHSJ
        {
            get { return _XLXSBJDYZZM_WHSJ; }
            set { _XLXSBJDYZZM_WHSJ = value; }
        }
    }
}
