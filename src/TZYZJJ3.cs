/*
 * Maps one factor row of XLXSJGBYZZ3 onto the card's controls through its TableMap statements. The
 * select finds a single row by all six key columns. Update and delete match only on the table id
 * and the four grouping columns, leaving out the factor id, so each call acts on every factor row
 * of that group together. The OLD_ properties carry the group's stored key into the update's where
 * clause.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 按销售区域导体材料型号主芯截面调表价（XLXSJGBYZZ3）的实体类。
    /// 一个键（调价表、销售区域、导体材料、型号、主芯截面）下每个调价因子一行；
    /// 因子值由页面保存后逐行写入，故 InsertSql 不写数据，UpdateSql 把原键下的行移到新键
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ3", Umid = 100860026, IsAttach = false, IsWorkFlow = false, UseWhr = false,
        EntitySelSql =
        " select XLXSJGBYZZ3_JGBID, XLXSJGBYZZ3_XSQYID, XLXSJGBYZZ3_DTCLID, XLXSJGBYZZ3_XLXHID, XLXSJGBYZZ3_ZXJM, XLXSJGBYZZ3_YZID, " +
        " XLXSJGBYZZ3_WHR, XLXSJGBYZZ3_WHRID, XLXSJGBYZZ3_WHSJ " +
        " from XLXSJGBYZZ3 " +
        " where XLXSJGBYZZ3_JGBID =:XLXSJGBYZZ3_JGBID and XLXSJGBYZZ3_XSQYID =:XLXSJGBYZZ3_XSQYID " +
        " and XLXSJGBYZZ3_DTCLID =:XLXSJGBYZZ3_DTCLID and XLXSJGBYZZ3_XLXHID =:XLXSJGBYZZ3_XLXHID " +
        " and XLXSJGBYZZ3_ZXJM =:XLXSJGBYZZ3_ZXJM and XLXSJGBYZZ3_YZID =:XLXSJGBYZZ3_YZID",
        UpdateSql =
        " update XLXSJGBYZZ3 " +
        " set XLXSJGBYZZ3_XSQYID=:XLXSJGBYZZ3_XSQYID, XLXSJGBYZZ3_DTCLID=:XLXSJGBYZZ3_DTCLID, " +
        " XLXSJGBYZZ3_XLXHID=:XLXSJGBYZZ3_XLXHID, XLXSJGBYZZ3_ZXJM=:XLXSJGBYZZ3_ZXJM, " +
        " XLXSJGBYZZ3_WHR=:XLXSJGBYZZ3_WHR, XLXSJGBYZZ3_WHRID=:XLXSJGBYZZ3_WHRID, XLXSJGBYZZ3_WHSJ=:XLXSJGBYZZ3_WHSJ " +
        " where XLXSJGBYZZ3_JGBID =:XLXSJGBYZZ3_JGBID " +
        " and XLXSJGBYZZ3_XSQYID =:OLD_XLXSJGBYZZ3_XSQYID and XLXSJGBYZZ3_DTCLID =:OLD_XLXSJGBYZZ3_DTCLID " +
        " and XLXSJGBYZZ3_XLXHID =:OLD_XLXSJGBYZZ3_XLXHID and XLXSJGBYZZ3_ZXJM =:OLD_XLXSJGBYZZ3_ZXJM",
        InsertSql =
        " select XLXSJGBYZZ3_JGBID from XLXSJGBYZZ3 where 1 <> 1 ",
        DeleteSql =
        " delete from XLXSJGBYZZ3 " +
        " where XLXSJGBYZZ3_JGBID =:XLXSJGBYZZ3_JGBID " +
        " and XLXSJGBYZZ3_XSQYID =:XLXSJGBYZZ3_XSQYID and XLXSJGBYZZ3_DTCLID =:XLXSJGBYZZ3_DTCLID " +
        " and XLXSJGBYZZ3_XLXHID =:XLXSJGBYZZ3_XLXHID and XLXSJGBYZZ3_ZXJM =:XLXSJGBYZZ3_ZXJM")]
    public class TZYZJJ3 : EntityManager
    {
        // The table id is in every where clause but never in the update's set list, so an edit can
        // move a group to another area, material, model or section, but never to another price
        // table.
        [ColumnMap(CtrlName = "txtJGBID", DbTitle = "调价表编号", IsAllowNull = false, Type = FieldType.ftString, DbField = "XLXSJGBYZZ3_JGBID", Length = 8, DefaultValue = "", IsKey = true)]
        public string XLXSJGBYZZ3_JGBID { get; set; }

        [ColumnMap(CtrlName = "cbxXSQYID", DbTitle = "销售区域", IsAllowNull = true, Type = FieldType.ftDropDownList, DbField = "XLXSJGBYZZ3_XSQYID", Length = 20, DefaultValue = "", IsKey = true)]
        public string XLXSJGBYZZ3_XSQYID { get; set; }

        // Each OLD_ property maps to a name that exists only as an update parameter (:OLD_...),
        // not as a column the select reads. The update matches rows solely through these values,
        // so they must hold the group's stored key before saving, or no row matches.
        [ColumnMap(CtrlName = "txtOLD_XSQYID", DbTitle = "原销售区域", IsAllowNull = true, Type = FieldType.ftString, DbField = "OLD_XLXSJGBYZZ3_XSQYID", Length = 20, DefaultValue = "", PrintVisible = false)]
        public string OLD_XLXSJGBYZZ3_XSQYID { get; set; }

        [ColumnMap(CtrlName = "cbxDTCLID", DbTitle = "导体材料", IsAllowNull = false, Type = FieldType.ftDropDownList, DbField = "XLXSJGBYZZ3_DTCLID", Length = 20, DefaultValue = "", IsKey = true)]
        public string XLXSJGBYZZ3_DTCLID { get; set; }

        [ColumnMap(CtrlName = "txtOLD_DTCLID", DbTitle = "原导体材料", IsAllowNull = true, Type = FieldType.ftString, DbField = "OLD_XLXSJGBYZZ3_DTCLID", Length = 20, DefaultValue = "", PrintVisible = false)]
        public string OLD_XLXSJGBYZZ3_DTCLID { get; set; }

        [ColumnMap(CtrlName = "cbxXLXHID", DbTitle = "型号", IsAllowNull = true, Type = FieldType.ftDropDownList, DbField = "XLXSJGBYZZ3_XLXHID", Length = 40, DefaultValue = "", IsKey = true)]
        public string XLXSJGBYZZ3_XLXHID { get; set; }

        [ColumnMap(CtrlName = "txtOLD_XLXHID", DbTitle = "原型号", IsAllowNull = true, Type = FieldType.ftString, DbField = "OLD_XLXSJGBYZZ3_XLXHID", Length = 40, DefaultValue = "", PrintVisible = false)]
        public string OLD_XLXSJGBYZZ3_XLXHID { get; set; }

        // Worked example: with OLD_ZXJM 25 and ZXJM 35, the update rewrites to section 35 every
        // factor row of that table, area, material and model whose section is 25, and each row
        // keeps its factor id. The value is held as a string although it is typed ftFloat with
        // default "0".
        [ColumnMap(CtrlName = "txtZXJM", DbTitle = "主芯截面", IsAllowNull = false, Type = FieldType.ftFloat, DbField = "XLXSJGBYZZ3_ZXJM", Length = 8, DefaultValue = "0", IsKey = true)]
        public string XLXSJGBYZZ3_ZXJM { get; set; }

        [ColumnMap(CtrlName = "txtOLD_ZXJM", DbTitle = "原主芯截面", IsAllowNull = true, Type = FieldType.ftFloat, DbField = "OLD_XLXSJGBYZZ3_ZXJM", Length = 8, DefaultValue = "0", PrintVisible = false)]
        public string OLD_XLXSJGBYZZ3_ZXJM { get; set; }

        // The factor id is a key only for the select; update and delete omit it, and the update
        // never sets it, so each row keeps its factor across a key change.
        [ColumnMap(CtrlName = "txtYZID", DbTitle = "调价因子编码", IsAllowNull = true, Type = FieldType.ftString, DbField = "XLXSJGBYZZ3_YZID", Length = 10, DefaultValue = "", IsKey = true)]
        public string XLXSJGBYZZ3_YZID { get; set; }

        // The update writes the three maintenance fields along with the moved key, so every moved
        // row gets the same maintainer and time.
        [ColumnMap(CtrlName = "txtWHR", DbTitle = "维护人", IsAllowNull = true, Type = FieldType.ftString, DbField = "XLXSJGBYZZ3_WHR", Length = 30, DefaultValue = "")]
        public string XLXSJGBYZZ3_WHR { get; set; }

        [ColumnMap(CtrlName = "txtWHRID", DbTitle = "维护人工号", IsAllowNull = true, Type = FieldType.ftString, DbField = "XLXSJGBYZZ3_WHRID", Length = 10, DefaultValue = "")]
        public string XLXSJGBYZZ3_WHRID { get; set; }

        [ColumnMap(CtrlName = "datWHSJ", DbTitle = "维护时间", IsAllowNull = true, Type = FieldType.ftDateTime, DbField = "XLXSJGBYZZ3_WHSJ", Length = 10, DefaultValue = "")]
        public string XLXSJGBYZZ3_WHSJ { get; set; }
    }
}
