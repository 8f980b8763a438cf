/*
 * Binds the quotation header row of XLXSBJD to the card's controls and names the four statements
 * the entity base runs, all keyed by the quotation number alone. The insert writes all nineteen
 * mapped columns. The update rewrites thirteen of them and leaves the material-market price table
 * and the four applicant fields as inserted. The header total XLXSBJD_ZJE is mapped nowhere here,
 * so saving the card never overwrites the sum that UpdateXLXSBJD writes.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 线缆销售报价单：the quotation header (XLXSBJD) of the card XLBJDInfo, keyed by its number.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, IsAttach = false, UseWhr = false,
        EntitySelSql = @"select XLXSBJD_BJDID,XLXSBJD_BJFLID,XLXSBJD_JGBID,XLXSBJD_CLHQJGBID,XLXSBJD_XZQHID,XLXSBJD_KHID,XLXSBJD_KH,XLXSBJD_XM,XLXSBJD_TJ,XLXSBJD_LJ,XLXSBJD_FKQXNR,XLXSBJD_BZ,XLXSBJD_SQR,XLXSBJD_SQRGH,XLXSBJD_SQRID,XLXSBJD_SQRQ,XLXSBJD_WHR,XLXSBJD_WHRID,XLXSBJD_WHSJ
 from XLXSBJD where XLXSBJD_BJDID=:XLXSBJD_BJDID",
        InsertSql = @"insert into XLXSBJD (XLXSBJD_BJDID,XLXSBJD_BJFLID,XLXSBJD_JGBID,XLXSBJD_CLHQJGBID,XLXSBJD_XZQHID,XLXSBJD_KHID,XLXSBJD_KH,XLXSBJD_XM,XLXSBJD_TJ,XLXSBJD_LJ,XLXSBJD_FKQXNR,XLXSBJD_BZ,XLXSBJD_SQR,XLXSBJD_SQRGH,XLXSBJD_SQRID,XLXSBJD_SQRQ,XLXSBJD_WHR,XLXSBJD_WHRID,XLXSBJD_WHSJ)
 values (:XLXSBJD_BJDID,:XLXSBJD_BJFLID,:XLXSBJD_JGBID,:XLXSBJD_CLHQJGBID,:XLXSBJD_XZQHID,:XLXSBJD_KHID,:XLXSBJD_KH,:XLXSBJD_XM,:XLXSBJD_TJ,:XLXSBJD_LJ,:XLXSBJD_FKQXNR,:XLXSBJD_BZ,:XLXSBJD_SQR,:XLXSBJD_SQRGH,:XLXSBJD_SQRID,:XLXSBJD_SQRQ,:XLXSBJD_WHR,:XLXSBJD_WHRID,:XLXSBJD_WHSJ)",
        UpdateSql = @"update XLXSBJD set XLXSBJD_BJFLID=:XLXSBJD_BJFLID, XLXSBJD_JGBID=:XLXSBJD_JGBID, XLXSBJD_XZQHID=:XLXSBJD_XZQHID, XLXSBJD_KHID=:XLXSBJD_KHID, XLXSBJD_KH=:XLXSBJD_KH, XLXSBJD_XM=:XLXSBJD_XM, XLXSBJD_TJ=:XLXSBJD_TJ, XLXSBJD_LJ=:XLXSBJD_LJ, XLXSBJD_FKQXNR=:XLXSBJD_FKQXNR, XLXSBJD_BZ=:XLXSBJD_BZ, XLXSBJD_WHR=:XLXSBJD_WHR, XLXSBJD_WHRID=:XLXSBJD_WHRID, XLXSBJD_WHSJ=:XLXSBJD_WHSJ
 where XLXSBJD_BJDID=:XLXSBJD_BJDID",
        DeleteSql = @"delete from XLXSBJD where XLXSBJD_BJDID=:XLXSBJD_BJDID")]
    public class XLBJDEntity : EntityManager
    {
        // The number is the only condition of the update and the delete, and it is not in the set
        // list. Editing it on a saved record therefore makes the update target the row with the
        // new number instead.
        [ColumnMap(DbField = "XLXSBJD_BJDID", CtrlName = "txtBJDID", DbTitle = "报价单号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 30)]
        public string BJDID { get; set; }
        [ColumnMap(DbField = "XLXSBJD_BJFLID", CtrlName = "cbxBJFLID", DbTitle = "报价分类", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 20)]
        public string BJFLID { get; set; }
        [ColumnMap(DbField = "XLXSBJD_JGBID", CtrlName = "cbxJGBID", DbTitle = "价格表", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 20)]
        public string JGBID { get; set; }
        // Not in the update's set list, so the value entered at insert stays, whatever the control
        // shows on later saves.
        [ColumnMap(DbField = "XLXSBJD_CLHQJGBID", CtrlName = "txtCLHQJGBID", DbTitle = "材料行情价格表", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 20)]
        public string CLHQJGBID { get; set; }
        [ColumnMap(DbField = "XLXSBJD_XZQHID", CtrlName = "txtXZQHID", DbTitle = "行政区划", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 20)]
        public string XZQHID { get; set; }
        // Bound to the hidden field txtHidKHID. LoadRecord copies it into txtKHID when that box is
        // visible, otherwise into cbxKHID; the customer name KH has its own text box.
        [ColumnMap(DbField = "XLXSBJD_KHID", CtrlName = "txtHidKHID", DbTitle = "客户编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 20)]
        public string KHID { get; set; }
        [ColumnMap(DbField = "XLXSBJD_KH", CtrlName = "txtKH", DbTitle = "客户", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 100)]
        public string KH { get; set; }
        [ColumnMap(DbField = "XLXSBJD_XM", CtrlName = "txtXM", DbTitle = "项目", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 100)]
        public string XM { get; set; }
        // The copper and aluminium prices are typed Float with default "0" and no Length, yet are
        // held as strings like every property here.
        [ColumnMap(DbField = "XLXSBJD_TJ", CtrlName = "txtTJ", DbTitle = "铜价", Type = FieldType.Float, DefaultValue = "0", IsAllowNull = true)]
        public string TJ { get; set; }
        [ColumnMap(DbField = "XLXSBJD_LJ", CtrlName = "txtLJ", DbTitle = "铝价", Type = FieldType.Float, DefaultValue = "0", IsAllowNull = true)]
        public string LJ { get; set; }
        [ColumnMap(DbField = "XLXSBJD_FKQXNR", CtrlName = "txtFKQXNR", DbTitle = "付款期限", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 200)]
        public string FKQXNR { get; set; }
        [ColumnMap(DbField = "XLXSBJD_BZ", CtrlName = "txtBZ", DbTitle = "备注", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 500)]
        public string BZ { get; set; }
        // SQR, SQRGH, SQRID and SQRQ are set only by the insert. SQRQ is typed String of length
        // 30, not DateTime like WHSJ.
        [ColumnMap(DbField = "XLXSBJD_SQR", CtrlName = "txtSQR", DbTitle = "申请人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 30)]
        public string SQR { get; set; }
        [ColumnMap(DbField = "XLXSBJD_SQRGH", CtrlName = "txtSQRGH", DbTitle = "申请人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 30)]
        public string SQRGH { get; set; }
        [ColumnMap(DbField = "XLXSBJD_SQRID", CtrlName = "txtSQRID", DbTitle = "申请人编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 30)]
        public string SQRID { get; set; }
        [ColumnMap(DbField = "XLXSBJD_SQRQ", CtrlName = "txtSQRQ", DbTitle = "申请日期", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 30)]
        public string SQRQ { get; set; }
        [ColumnMap(DbField = "XLXSBJD_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 30)]
        public string WHR { get; set; }
        [ColumnMap(DbField = "XLXSBJD_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 30)]
        public string WHRID { get; set; }
        // The maintenance time is the only DateTime field, and together with WHR and WHRID it is
        // rewritten on every update.
        [ColumnMap(DbField = "XLXSBJD_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true)]
        public string WHSJ { get; set; }
    }
}
