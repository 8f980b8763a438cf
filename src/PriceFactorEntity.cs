/*
 * Maps rows of table XLXSJGBYZZB in DBERP to an EntityManager through attributes. TableMap
 * supplies the SQL for list queries, single-row load, update, insert and delete. Each property's
 * ColumnMap ties it to a column, an input control name, a caption and a type. The OLD_ properties
 * carry a row's previous section range so that an update can still find the row after the range
 * changes.
 */
using System;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO; 

namespace BraraRia.Entities
{
    /// <summary>
    /// QuerySelSql ends in where 1=1, which matches every row, and it is the only statement that
    /// reads XLXSJGBYZZB_YZZ; no property maps that column. InsertSql selects no rows because 1
    /// &lt;&gt; 1 is never true. UpdateSql finds the row by table id plus the old start and end
    /// values and writes 0 for a null start or end; it neither sets nor filters on
    /// XLXSJGBYZZB_YZID.
    /// </summary>
    [TableMap( DB = "DBERP", DbTableName = "XLXSJGBYZZB", Umid = 100860165, IsWorkFlow = false, IsAttach = false,UseWhr=false,
        QuerySelSql = @"select XLXSJGBYZZB_JGBID, XLXSJGBYZZB_ZXJMS, XLXSJGBYZZB_ZXJMZ, 
 XLXSJGBYZZB_YZID, XLXSJGBYZZB_YZZ, XLXSJGBYZZB_WHR, XLXSJGBYZZB_WHRID, XLXSJGBYZZB_WHSJ 
 from XLXSJGBYZZB 
 where 1=1 ",
        EntitySelSql = @" select XLXSJGBYZZB_JGBID,XLXSJGBYZZB_ZXJMS,XLXSJGBYZZB_ZXJMZ,XLXSJGBYZZB_YZID, 
 XLXSJGBYZZB_WHR,XLXSJGBYZZB_WHRID,XLXSJGBYZZB_WHSJ 
 from XLXSJGBYZZB 
 where XLXSJGBYZZB_JGBID=:XLXSJGBYZZB_JGBID and XLXSJGBYZZB_ZXJMS =:XLXSJGBYZZB_ZXJMS and XLXSJGBYZZB_ZXJMZ =:XLXSJGBYZZB_ZXJMZ    and XLXSJGBYZZB_YZID=:XLXSJGBYZZB_YZID",
        UpdateSql = @" update XLXSJGBYZZB  set XLXSJGBYZZB_JGBID = :XLXSJGBYZZB_JGBID,  XLXSJGBYZZB_ZXJMS=isnull(:XLXSJGBYZZB_ZXJMS,0), XLXSJGBYZZB_ZXJMZ=isnull(:XLXSJGBYZZB_ZXJMZ,0),   XLXSJGBYZZB_WHR=:XLXSJGBYZZB_WHR, XLXSJGBYZZB_WHRID=:XLXSJGBYZZB_WHRID, XLXSJGBYZZB_WHSJ=:XLXSJGBYZZB_WHSJ  where XLXSJGBYZZB_JGBID =:XLXSJGBYZZB_JGBID  and XLXSJGBYZZB_ZXJMS =:OLD_XLXSJGBYZZB_ZXJMS and XLXSJGBYZZB_ZXJMZ=:OLD_XLXSJGBYZZB_ZXJMZ  ",
        InsertSql = @" select XLXSJGBYZZB_JGBID from XLXSJGBYZZB where 1 <> 1 ",
        DeleteSql = @" delete from XLXSJGBYZZB where XLXSJGBYZZB_JGBID =:XLXSJGBYZZB_JGBID  and XLXSJGBYZZB_ZXJMS=:XLXSJGBYZZB_ZXJMS and XLXSJGBYZZB_ZXJMZ=:XLXSJGBYZZB_ZXJMZ and XLXSJGBYZZB_YZID=:XLXSJGBYZZB_YZID " )]
    public class PriceFactorEntity : EntityManager
    {
        //调价表
        private string _XLXSJGBYZZB_JGBID;
        /// <summary>
        /// Not marked as a key, yet EntitySelSql, UpdateSql and DeleteSql all filter on it.
        /// </summary>
        [ColumnMap( DbField = "XLXSJGBYZZB_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 8 )]
        public string XLXSJGBYZZB_JGBID
        {
            get { return _XLXSJGBYZZB_JGBID; }
            set { _XLXSJGBYZZB_JGBID = value; }
        }

        private string _XLXSJGBYZZB_ZXJMS;
        /// <summary>
        /// The column is declared Integer but is held as a string, with a default of "0".
        /// </summary>
        [ColumnMap( DbField = "XLXSJGBYZZB_ZXJMS", CtrlName = "txtZXJMS", DbTitle = "主芯截面始", Type = FieldType.Integer, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0 )]
        public string XLXSJGBYZZB_ZXJMS
        {
            get { return _XLXSJGBYZZB_ZXJMS; }
            set { _XLXSJGBYZZB_ZXJMS = value; }
        }

        private string _OLD_XLXSJGBYZZB_ZXJMS;
        /// <summary>
        /// Supplies :OLD_XLXSJGBYZZB_ZXJMS in UpdateSql. It may be null and is hidden from
        /// printing.
        /// </summary>
        [ColumnMap( DbField = "OLD_XLXSJGBYZZB_ZXJMS", CtrlName = "txtOLD_ZXJMS", DbTitle = "原主芯截面始", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0, PrintVisible = false )]
        public string OLD_XLXSJGBYZZB_ZXJMS
        {
            get { return _OLD_XLXSJGBYZZB_ZXJMS; }
            set { _OLD_XLXSJGBYZZB_ZXJMS = value; }
        }


        private string _XLXSJGBYZZB_ZXJMZ;
        [ColumnMap( DbField = "XLXSJGBYZZB_ZXJMZ", CtrlName = "txtZXJMZ", DbTitle = "主芯截面止", Type = FieldType.Integer, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0 )]
        public string XLXSJGBYZZB_ZXJMZ
        {
            get { return _XLXSJGBYZZB_ZXJMZ; }
            set { _XLXSJGBYZZB_ZXJMZ = value; }
        }

        private string _OLD_XLXSJGBYZZB_ZXJMZ;
        /// <summary>
        /// Supplies :OLD_XLXSJGBYZZB_ZXJMZ in UpdateSql, alongside the start value above.
        /// </summary>
        [ColumnMap( DbField = "OLD_XLXSJGBYZZB_ZXJMZ", CtrlName = "txtOLD_ZXJMZ", DbTitle = "原主芯截面止", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0, PrintVisible = false )]
        public string OLD_XLXSJGBYZZB_ZXJMZ
        {
            get { return _OLD_XLXSJGBYZZB_ZXJMZ; }
            set { _OLD_XLXSJGBYZZB_ZXJMZ = value; }
        }

        private string _XLXSJGBYZZB_YZID;
        /// <summary>
        /// It is a key and may still be null. EntitySelSql and DeleteSql match on it, but UpdateSql
        /// does not touch it.
        /// </summary>
        [ColumnMap( DbField = "XLXSJGBYZZB_YZID", CtrlName = "txtYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10 )]
        public string XLXSJGBYZZB_YZID
        {
            get { return _XLXSJGBYZZB_YZID; }
            set { _XLXSJGBYZZB_YZID = value; }
        }


        private string _XLXSJGBYZZB_WHR;
        [ColumnMap( DbField = "XLXSJGBYZZB_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.AnsiString, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30 )]
        public string XLXSJGBYZZB_WHR
        {
            get { return _XLXSJGBYZZB_WHR; }
            set { _XLXSJGBYZZB_WHR = value; }
        }

        private string _XLXSJGBYZZB_WHRID;
        [ColumnMap( DbField = "XLXSJGBYZZB_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10 )]
        public string XLXSJGBYZZB_WHRID
        {
            get { return _XLXSJGBYZZB_WHRID; }
            set { _XLXSJGBYZZB_WHRID = value; }
        }

        private string _XLXSJGBYZZB_WHSJ;
        /// <summary>
        /// The column is declared DateTime but is carried as a string.
        /// </summary>
        [ColumnMap( DbField = "XLXSJGBYZZB_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10 )]
        public string XLXSJGBYZZB_WHSJ
        {
            get { return _XLXSJGBYZZB_WHSJ; }
            set { _XLXSJGBYZZB_WHSJ = value; }
        }

    }
}
