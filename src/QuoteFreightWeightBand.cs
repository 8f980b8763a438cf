/*
 * Maps one XLXSBJYFJZQJ row for the band card: each column is a string property whose ColumnMap
 * names its control, title, type and length, and the TableMap supplies the four statements. Load
 * and update both filter on OLD_XLXSBJYFJZQJ_YFJZQH, insert writes only the new number, and delete
 * filters on the current number. Rows whose XLXSBJYFJZQJ_YFJSGS is '6' are the price ranges that
 * the BJYF_TLJQJ queries list and join to regional ratios by band number.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 报价运费计重区间: one freight weight band (or, for mode 6, price range) of XLXSBJYFJZQJ, keyed by
    /// its band number. The card finds the row by the number it was loaded with (OLD_), so the number
    /// itself can be changed on save.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJYFJZQJ", Umid = 100860071, IsWorkFlow = false, IsAttach = false, UseWhr = false,
        EntitySelSql = @"select XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX,XLXSBJYFJZQJ_YFJSGS,XLXSBJYFJZQJ_YFJSGS3,XLXSBJYFJZQJ_WHR,XLXSBJYFJZQJ_WHRID,XLXSBJYFJZQJ_WHSJ
 from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH=:OLD_XLXSBJYFJZQJ_YFJZQH",
        InsertSql = @"insert into XLXSBJYFJZQJ (XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX,XLXSBJYFJZQJ_YFJSGS,XLXSBJYFJZQJ_YFJSGS3,XLXSBJYFJZQJ_WHR,XLXSBJYFJZQJ_WHRID,XLXSBJYFJZQJ_WHSJ)
 values (:XLXSBJYFJZQJ_YFJZQH,:XLXSBJYFJZQJ_YFJZQJMC,:XLXSBJYFJZQJ_YFJZXX,:XLXSBJYFJZQJ_YFJZSX,:XLXSBJYFJZQJ_YFJSGS,:XLXSBJYFJZQJ_YFJSGS3,:XLXSBJYFJZQJ_WHR,:XLXSBJYFJZQJ_WHRID,:XLXSBJYFJZQJ_WHSJ)",
        UpdateSql = @"update XLXSBJYFJZQJ set XLXSBJYFJZQJ_YFJZQH=:XLXSBJYFJZQJ_YFJZQH, XLXSBJYFJZQJ_YFJZQJMC=:XLXSBJYFJZQJ_YFJZQJMC, XLXSBJYFJZQJ_YFJZXX=:XLXSBJYFJZQJ_YFJZXX, XLXSBJYFJZQJ_YFJZSX=:XLXSBJYFJZQJ_YFJZSX, XLXSBJYFJZQJ_YFJSGS=:XLXSBJYFJZQJ_YFJSGS, XLXSBJYFJZQJ_YFJSGS3=:XLXSBJYFJZQJ_YFJSGS3, XLXSBJYFJZQJ_WHR=:XLXSBJYFJZQJ_WHR, XLXSBJYFJZQJ_WHRID=:XLXSBJYFJZQJ_WHRID, XLXSBJYFJZQJ_WHSJ=:XLXSBJYFJZQJ_WHSJ
 where XLXSBJYFJZQJ_YFJZQH=:OLD_XLXSBJYFJZQJ_YFJZQH",
        DeleteSql = @"delete from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH=:XLXSBJYFJZQJ_YFJZQH")]
    public class QuoteFreightWeightBand : EntityManager
    {
        /// <summary>
        /// The key is required and holds at most 10 characters. Renaming it through the update
        /// changes only this table, so XLXSBJDQYFB ratios stored under the old number no longer
        /// join to the band in the BJYF_TLJQJ queries.
        /// </summary>
        private string _XLXSBJYFJZQJ_YFJZQH;
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJZQH", CtrlName = "WeightBandCodeTextBox", DbTitle = "计重区间号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 10)]
        public string XLXSBJYFJZQJ_YFJZQH
        {
            get { return _XLXSBJYFJZQJ_YFJZQH; }
            set { _XLXSBJYFJZQJ_YFJZQH = value; }
        }
        /// <summary>
        /// Nullable and not printed. When it is unset, the load and the update compare against that
        /// empty value and so do not find a band saved under a real number.
        /// </summary>
        private string _OLD_XLXSBJYFJZQJ_YFJZQH;
        /// <summary>The band number as it was loaded: the update and the card's reload find the row by it.</summary>
        [ColumnMap(DbField = "OLD_XLXSBJYFJZQJ_YFJZQH", CtrlName = "OldWeightBandCodeField", DbTitle = "原计重区间号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
        public string OLD_XLXSBJYFJZQJ_YFJZQH
        {
            get { return _OLD_XLXSBJYFJZQJ_YFJZQH; }
            set { _OLD_XLXSBJYFJZQJ_YFJZQH = value; }
        }
        private string _XLXSBJYFJZQJ_YFJZQJMC;
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJZQJMC", CtrlName = "WeightBandNameTextBox", DbTitle = "计重区间名称", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 60)]
        public string XLXSBJYFJZQJ_YFJZQJMC
        {
            get { return _XLXSBJYFJZQJ_YFJZQJMC; }
            set { _XLXSBJYFJZQJ_YFJZQJMC = value; }
        }
        /// <summary>
        /// The lower and upper bounds are required NumberBox fields that default to "0" but are
        /// kept as strings, so a new band starts as 0 to 0 until it is edited.
        /// </summary>
        private string _XLXSBJYFJZQJ_YFJZXX;
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJZXX", CtrlName = "LowerWeightLimitBox", DbTitle = "计重下限", Type = FieldType.NumberBox, DefaultValue = "0", IsAllowNull = false, IsKey = false, Length = 0)]
        public string XLXSBJYFJZQJ_YFJZXX
        {
            get { return _XLXSBJYFJZQJ_YFJZXX; }
            set { _XLXSBJYFJZQJ_YFJZXX = value; }
        }
        private string _XLXSBJYFJZQJ_YFJZSX;
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJZSX", CtrlName = "UpperWeightLimitBox", DbTitle = "计重上限", Type = FieldType.NumberBox, DefaultValue = "0", IsAllowNull = false, IsKey = false, Length = 0)]
        public string XLXSBJYFJZQJ_YFJZSX
        {
            get { return _XLXSBJYFJZQJ_YFJZSX; }
            set { _XLXSBJYFJZQJ_YFJZSX = value; }
        }
        /// <summary>
        /// The BJYF_TLJQJ queries select only rows whose value here is exactly '6' as price ranges,
        /// so changing this value moves a band into or out of the regional ratio grid.
        /// </summary>
        private string _XLXSBJYFJZQJ_YFJSGS;
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJSGS", CtrlName = "FreightFormulaTextBox", DbTitle = "运费计算公式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 200)]
        public string XLXSBJYFJZQJ_YFJSGS
        {
            get { return _XLXSBJYFJZQJ_YFJSGS; }
            set { _XLXSBJYFJZQJ_YFJSGS = value; }
        }
        private string _XLXSBJYFJZQJ_YFJSGS3;
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJSGS3", CtrlName = "FreightFormulaDistanceTextBox", DbTitle = "运费计算公式(运距)", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 200)]
        public string XLXSBJYFJZQJ_YFJSGS3
        {
            get { return _XLXSBJYFJZQJ_YFJSGS3; }
            set { _XLXSBJYFJZQJ_YFJSGS3 = value; }
        }
        /// <summary>
        /// The insert and the update write the maintainer name, id and time as given, like any
        /// other column; nothing here fills them in by default.
        /// </summary>
        private string _XLXSBJYFJZQJ_WHR;
        [ColumnMap(DbField = "XLXSBJYFJZQJ_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJYFJZQJ_WHR
        {
            get { return _XLXSBJYFJZQJ_WHR; }
            set { _XLXSBJYFJZQJ_WHR = value; }
        }
        private string _XLXSBJYFJZQJ_WHRID;
        [ColumnMap(DbField = "XLXSBJYFJZQJ_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJYFJZQJ_WHRID
        {
            get { return _XLXSBJYFJZQJ_WHRID; }
            set { _XLXSBJYFJZQJ_WHRID = value; }
        }
        /// <summary>
        /// Typed DateTime for the control and the database but held as a string that is empty by
        /// default.
        /// </summary>
        private string _XLXSBJYFJZQJ_WHSJ;
        [ColumnMap(DbField = "XLXSBJYFJZQJ_WHSJ", CtrlName = "RecordTimeBox", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJYFJZQJ_WHSJ
        {
            get { return _XLXSBJYFJZQJ_WHSJ; }
            set { _XLXSBJYFJZQJ_WHSJ = value; }
        }
    }
}
