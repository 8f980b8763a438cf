/*
 * Maps one detail row of the XLXSBJYLZDMX table in the DBERP database onto an EntityObject, whose
 * column values are kept behind GetField and SetField, and supplies the SQL text the base class
 * runs to read, insert, update and delete such rows. Reading is the complex path. SetQuerySql
 * builds its column list and its joins from FactorDictionary, adds list prices only when GetJGBIDS
 * returns price-table IDs for the header row, and narrows the rows by a workflow step code.
 * Callers set KEY, the workflow fields and FactorDictionary before the query is built. Insert,
 * update and delete bind the key from _KEY and the row number from XLXSBJYLZDMX_XH.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW.TWorkflow;

namespace BraraRia.Entities
{
    /// <summary>
    /// Binds the entity to the XLXSBJYLZDMX table of DBERP, with workflow, WHR and attachment
    /// handling switched off. The composite key is the pair of fields flagged IsKey below: the SQDH
    /// application number and the XH row number.
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSBJYLZDMX", IsWf = false, IsWhr = false, WhrPrefix = "XLXSBJYLZDMX", IsAttach = false)]
    public class XLXSBJYLZDMX : EntityObject
    {
        #region ConstructorIni

        /// <summary>
        /// Application number of the header row that these details belong to. SetQuerySql binds it
        /// as the where parameter and passes it to GetJGBIDS, Inserting copies it into
        /// XLXSBJYLZDMX_SQDH, and SetUpdateSql and SetDeleteSql bind it as the first key part. It
        /// stays null until set, and GetNewXH treats null as an empty string.
        /// </summary>
        private string _KEY;
        /// <summary>
        /// Leaves the key out of JSON produced by JavaScriptSerializer, so a client round trip does
        /// not carry it and the server side has to set it again.
        /// </summary>
        [ScriptIgnore]
        public string KEY
        {
            get { return _KEY; }
            set { _KEY = value; }
        }
        /// <summary>
        /// Workflow id. SetQuerySql passes it with _WPID to WFGetBZSWID to get the step code that
        /// picks the row filters. The empty default also counts as "no workflow" in the 0030 filter
        /// check.
        /// </summary>
        private string _WFID = "";
        public string sWFID
        {
            get { return _WFID; }
            set { _WFID = value; }
        }

        /// <summary>
        /// Workflow position id, used as the pair to _WFID. Both must be non-empty before
        /// SetQuerySql adds the per-user filter at step 0030.
        /// </summary>
        private string _WPID = "";

        public string sWPID
        {
            get { return _WPID; }
            set { _WPID = value; }
        }
        /// <summary>
        /// Read only by SetQuerySql. When it is true at step 0030, the result is limited to the
        /// rows of the current user, provided CurUserId and both workflow ids are set.
        /// </summary>
        private bool _IsAwaiter = false;
        public bool IsAwaiter
        {
            get { return _IsAwaiter; }
            set { _IsAwaiter = value; }
        }
        /// <summary>
        /// User code compared with XLXSBJYLZDMX_ZDRGH in the step 0030 filter. The empty default
        /// switches that filter off, so all rows of the application are returned.
        /// </summary>
        private string _CurUserId = "";
        public string CurUserId
        {
            get { return _CurUserId; }
            set { _CurUserId = value; }
        }


        /// <summary>
        /// 申请单号
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_SQDH", DbTitle = "申请单号", IsKey = true, DbType = TGtdbType.ftString, Len = 10, IsNullable = false, DefValue = "", CtlName = "txtXLXSBJYLZDMX_SQDH", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_SQDH { get { return GetField("XLXSBJYLZDMX_SQDH").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_SQDH", value); } }
        /// <summary>
        /// 序号
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_XH", DbTitle = "序号", IsKey = true, DbType = TGtdbType.ftInt, Len = 0, IsNullable = false, DefValue = "0", CtlName = "txtXLXSBJYLZDMX_XH", CtlType = FieldType.NumberBox)]
        public string XLXSBJYLZDMX_XH { get { return GetField("XLXSBJYLZDMX_XH").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_XH", value); } }
        
        /// <summary>
        /// 报价单序号
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BJDXH", DbTitle = "报价单序号", IsKey = false, DbType = TGtdbType.ftInt, Len = 0, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_BJDXH", CtlType = FieldType.NumberBox)]
        public string XLXSBJYLZDMX_BJDXH { get { return GetField("XLXSBJYLZDMX_BJDXH").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_BJDXH", value); } }
        /// <summary>
        /// 线缆型号
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BJDXLXHID", DbTitle = "线缆型号", IsKey = false, DbType = TGtdbType.ftString, Len = 40, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_BJDXLXHID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_BJDXLXHID { get { return GetField("XLXSBJYLZDMX_BJDXLXHID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_BJDXLXHID", value); } }
        /// <summary>
        /// 线缆规格
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BJDXLGGID", DbTitle = "线缆规格", IsKey = false, DbType = TGtdbType.ftString, Len = 60, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_BJDXLGGID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_BJDXLGGID { get { return GetField("XLXSBJYLZDMX_BJDXLGGID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_BJDXLGGID", value); } }
        /// <summary>
        /// 线缆标准
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BJDXLBZID", DbTitle = "线缆标准", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_BJDXLBZID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_BJDXLBZID { get { return GetField("XLXSBJYLZDMX_BJDXLBZID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_BJDXLBZID", value); } }
        /// <summary>
        /// 电压等级
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BJDDYDJID", DbTitle = "电压等级", IsKey = false, DbType = TGtdbType.ftString, Len = 20, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_BJDDYDJID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_BJDDYDJID { get { return GetField("XLXSBJYLZDMX_BJDDYDJID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_BJDDYDJID", value); } }
        /// <summary>
        /// 下单线缆标准
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BJDXDXLBZID", DbTitle = "下单线缆标准", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_BJDXDXLBZID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_BJDXDXLBZID { get { return GetField("XLXSBJYLZDMX_BJDXDXLBZID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_BJDXDXLBZID", value); } }
        /// <summary>
        /// 制定人
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_ZDRGH", DbTitle = "制定人", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_ZDRGH", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_ZDRGH { get { return GetField("XLXSBJYLZDMX_ZDRGH").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_ZDRGH", value); } }
        /// <summary>
        /// 不生产
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BZDBZ", DbTitle = "不生产", IsKey = false, DbType = TGtdbType.ftString, Len = 1, IsNullable = true, DefValue = "N", CtlName = "chkXLXSBJYLZDMX_BZDBZ", CtlType = FieldType.CheckBox)]
        public string XLXSBJYLZDMX_BZDBZ { get { return GetField("XLXSBJYLZDMX_BZDBZ").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_BZDBZ", value); } }
        /// <summary>
        /// 定制生产
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_DZSC", DbTitle = "定制生产", IsKey = false, DbType = TGtdbType.ftString, Len = 1, IsNullable = true, DefValue = "N", CtlName = "chkXLXSBJYLZDMX_BZDBZ", CtlType = FieldType.CheckBox)]
        public string XLXSBJYLZDMX_DZSC { get { return GetField("XLXSBJYLZDMX_DZSC").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_DZSC", value); } }
        /// <summary>
        /// 线缆型号
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_XLXHID", DbTitle = "线缆型号", IsKey = false, DbType = TGtdbType.ftString, Len = 40, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_XLXHID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_XLXHID { get { return GetField("XLXSBJYLZDMX_XLXHID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_XLXHID", value); } }
        /// <summary>
        /// 线缆规格
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_XLGGID", DbTitle = "线缆规格", IsKey = false, DbType = TGtdbType.ftString, Len = 60, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_XLGGID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_XLGGID { get { return GetField("XLXSBJYLZDMX_XLGGID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_XLGGID", value); } }
        /// <summary>
        /// 线缆标准
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_XLBZID", DbTitle = "线缆标准", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_XLBZID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_XLBZID { get { return GetField("XLXSBJYLZDMX_XLBZID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_XLBZID", value); } }
        /// <summary>
        /// 电压等级
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_DYDJID", DbTitle = "电压等级", IsKey = false, DbType = TGtdbType.ftString, Len = 20, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_DYDJID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_DYDJID { get { return GetField("XLXSBJYLZDMX_DYDJID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_DYDJID", value); } }
        /// <summary>
        /// 下单线缆标准
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_XDXLBZID", DbTitle = "下单线缆标准", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_XDXLBZID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_XDXLBZID { get { return GetField("XLXSBJYLZDMX_XDXLBZID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_XDXLBZID", value); } }

        /// <summary>
        /// 含税材料成本
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_HSCLCB", DbTitle = "含税材料成本", IsKey = false, DbType = TGtdbType.ftInt, Len = 22, IsNullable = true, DefValue = "0", CtlName = "txtXLXSBJYLZDMX_HSCLCB", CtlType = FieldType.NumberBox)]
        public string XLXSBJYLZDMX_HSCLCB { get { return GetField("XLXSBJYLZDMX_HSCLCB").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_HSCLCB", value); } }
        #region 冗余字段
        /// <summary>
        /// The BJ01 to BJ20 values are filled only by SetQuerySql, either from a factor join
        /// aliased to the column name or from a literal 0. SetInsertSql and SetUpdateSql list none
        /// of them, so a value set here is not written back to XLXSBJYLZDMX.
        /// </summary>
        [DataMember(DbField = "BJ01", DbTitle = "BJ01", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ01", CtlType = FieldType.NumberBox)]
        public string BJ01 { get { return GetField("BJ01").ToString().Trim(); } set { SetField("BJ01", value); } }

        /// <summary>
        /// Like BJ01, this reads alias BJ02 of the query: the XLXSBJDYZZA_YZZ value when
        /// FactorDictionary holds "BJ02", and 0 otherwise.
        /// </summary>
        [DataMember(DbField = "BJ02", DbTitle = "BJ02", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ02", CtlType = FieldType.NumberBox)]
        public string BJ02 { get { return GetField("BJ02").ToString().Trim(); } set { SetField("BJ02", value); } }
        [DataMember(DbField = "BJ03", DbTitle = "BJ03", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ03", CtlType = FieldType.NumberBox)]
        public string BJ03 { get { return GetField("BJ03").ToString().Trim(); } set { SetField("BJ03", value); } }
        [DataMember(DbField = "BJ04", DbTitle = "BJ04", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ04", CtlType = FieldType.NumberBox)]
        public string BJ04 { get { return GetField("BJ04").ToString().Trim(); } set { SetField("BJ04", value); } }
        [DataMember(DbField = "BJ05", DbTitle = "BJ05", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ05", CtlType = FieldType.NumberBox)]
        public string BJ05 { get { return GetField("BJ05").ToString().Trim(); } set { SetField("BJ05", value); } }
        [DataMember(DbField = "BJ06", DbTitle = "BJ06", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ06", CtlType = FieldType.NumberBox)]
        public string BJ06 { get { return GetField("BJ06").ToString().Trim(); } set { SetField("BJ06", value); } }
        [DataMember(DbField = "BJ07", DbTitle = "BJ07", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ07", CtlType = FieldType.NumberBox)]
        public string BJ07 { get { return GetField("BJ07").ToString().Trim(); } set { SetField("BJ07", value); } }
        [DataMember(DbField = "BJ08", DbTitle = "BJ08", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ08", CtlType = FieldType.NumberBox)]
        public string BJ08 { get { return GetField("BJ08").ToString().Trim(); } set { SetField("BJ08", value); } }
        [DataMember(DbField = "BJ09", DbTitle = "BJ09", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ09", CtlType = FieldType.NumberBox)]
        public string BJ09 { get { return GetField("BJ09").ToString().Trim(); } set { SetField("BJ09", value); } }
        /// <summary>
        /// Reaching BJ10 depends on zero padding. The query loop builds "BJ" + "10", while single
        /// digits are padded, for example 7 becomes "BJ07", which matches these property names.
        /// </summary>
        [DataMember(DbField = "BJ10", DbTitle = "BJ10", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ10", CtlType = FieldType.NumberBox)]
        public string BJ10 { get { return GetField("BJ10").ToString().Trim(); } set { SetField("BJ10", value); } }
        [DataMember(DbField = "BJ11", DbTitle = "BJ11", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ11", CtlType = FieldType.NumberBox)]
        public string BJ11 { get { return GetField("BJ11").ToString().Trim(); } set { SetField("BJ11", value); } }
        [DataMember(DbField = "BJ12", DbTitle = "BJ12", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ12", CtlType = FieldType.NumberBox)]
        public string BJ12 { get { return GetField("BJ12").ToString().Trim(); } set { SetField("BJ12", value); } }
        [DataMember(DbField = "BJ13", DbTitle = "BJ13", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ13", CtlType = FieldType.NumberBox)]
        public string BJ13 { get { return GetField("BJ13").ToString().Trim(); } set { SetField("BJ13", value); } }
        [DataMember(DbField = "BJ14", DbTitle = "BJ14", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ14", CtlType = FieldType.NumberBox)]
        public string BJ14 { get { return GetField("BJ14").ToString().Trim(); } set { SetField("BJ14", value); } }
        [DataMember(DbField = "BJ15", DbTitle = "BJ15", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ15", CtlType = FieldType.NumberBox)]
        public string BJ15 { get { return GetField("BJ15").ToString().Trim(); } set { SetField("BJ15", value); } }
        [DataMember(DbField = "BJ16", DbTitle = "BJ16", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ16", CtlType = FieldType.NumberBox)]
        public string BJ16 { get { return GetField("BJ16").ToString().Trim(); } set { SetField("BJ16", value); } }
        [DataMember(DbField = "BJ17", DbTitle = "BJ17", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ17", CtlType = FieldType.NumberBox)]
        public string BJ17 { get { return GetField("BJ17").ToString().Trim(); } set { SetField("BJ17", value); } }
        [DataMember(DbField = "BJ18", DbTitle = "BJ18", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ18", CtlType = FieldType.NumberBox)]
        public string BJ18 { get { return GetField("BJ18").ToString().Trim(); } set { SetField("BJ18", value); } }
        [DataMember(DbField = "BJ19", DbTitle = "BJ19", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ19", CtlType = FieldType.NumberBox)]
        public string BJ19 { get { return GetField("BJ19").ToString().Trim(); } set { SetField("BJ19", value); } }
        /// <summary>
        /// BJ20 is the last name the placeholder loop in SetQuerySql covers, because that loop runs
        /// from 1 to 20. A FactorDictionary key beyond it would get a column and a join but no
        /// mapped property here.
        /// </summary>
        [DataMember(DbField = "BJ20", DbTitle = "BJ20", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtBJ20", CtlType = FieldType.NumberBox)]
        public string BJ20 { get { return GetField("BJ20").ToString().Trim(); } set { SetField("BJ20", value); } }
        

        /// <summary>
        /// 结构20个
        /// </summary>
        [DataMember(DbField = "JZ01", DbTitle = "JZ01", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ01", CtlType = FieldType.NumberBox)]
        public string JZ01 { get { return GetField("JZ01").ToString().Trim(); } set { SetField("JZ01", value); } }
        /// <summary>
        /// The JZ values come from the else branch of the factor loop. The value is read from
        /// XLXSJGBYZZ1 when the dictionary value ends in "1" and from XLXSJGBYZZ8 otherwise, and it
        /// is 0 when the key is missing.
        /// </summary>
        [DataMember(DbField = "JZ02", DbTitle = "JZ02", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ02", CtlType = FieldType.NumberBox)]
        public string JZ02 { get { return GetField("JZ02").ToString().Trim(); } set { SetField("JZ02", value); } }
        [DataMember(DbField = "JZ03", DbTitle = "JZ03", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ03", CtlType = FieldType.NumberBox)]
        public string JZ03 { get { return GetField("JZ03").ToString().Trim(); } set { SetField("JZ03", value); } }
        [DataMember(DbField = "JZ04", DbTitle = "JZ04", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ04", CtlType = FieldType.NumberBox)]
        public string JZ04 { get { return GetField("JZ04").ToString().Trim(); } set { SetField("JZ04", value); } }
        [DataMember(DbField = "JZ05", DbTitle = "JZ05", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ05", CtlType = FieldType.NumberBox)]
        public string JZ05 { get { return GetField("JZ05").ToString().Trim(); } set { SetField("JZ05", value); } }
        [DataMember(DbField = "JZ06", DbTitle = "JZ06", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ06", CtlType = FieldType.NumberBox)]
        public string JZ06 { get { return GetField("JZ06").ToString().Trim(); } set { SetField("JZ06", value); } }
        [DataMember(DbField = "JZ07", DbTitle = "JZ07", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ07", CtlType = FieldType.NumberBox)]
        public string JZ07 { get { return GetField("JZ07").ToString().Trim(); } set { SetField("JZ07", value); } }
        [DataMember(DbField = "JZ08", DbTitle = "JZ08", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ08", CtlType = FieldType.NumberBox)]
        public string JZ08 { get { return GetField("JZ08").ToString().Trim(); } set { SetField("JZ08", value); } }
        [DataMember(DbField = "JZ09", DbTitle = "JZ09", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ09", CtlType = FieldType.NumberBox)]
        public string JZ09 { get { return GetField("JZ09").ToString().Trim(); } set { SetField("JZ09", value); } }
        /// <summary>
        /// JZ10 follows the same rule as the other JZ columns: alias JZ10 of the query, joined
        /// through the table alias JJ_YZ10.
        /// </summary>
        [DataMember(DbField = "JZ10", DbTitle = "JZ10", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ10", CtlType = FieldType.NumberBox)]
        public string JZ10 { get { return GetField("JZ10").ToString().Trim(); } set { SetField("JZ10", value); } }
        [DataMember(DbField = "JZ11", DbTitle = "JZ11", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ11", CtlType = FieldType.NumberBox)]
        public string JZ11 { get { return GetField("JZ11").ToString().Trim(); } set { SetField("JZ11", value); } }
        [DataMember(DbField = "JZ12", DbTitle = "JZ12", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ12", CtlType = FieldType.NumberBox)]
        public string JZ12 { get { return GetField("JZ12").ToString().Trim(); } set { SetField("JZ12", value); } }
        [DataMember(DbField = "JZ13", DbTitle = "JZ13", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ13", CtlType = FieldType.NumberBox)]
        public string JZ13 { get { return GetField("JZ13").ToString().Trim(); } set { SetField("JZ13", value); } }
        [DataMember(DbField = "JZ14", DbTitle = "JZ14", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ14", CtlType = FieldType.NumberBox)]
        public string JZ14 { get { return GetField("JZ14").ToString().Trim(); } set { SetField("JZ14", value); } }
        [DataMember(DbField = "JZ15", DbTitle = "JZ15", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ15", CtlType = FieldType.NumberBox)]
        public string JZ15 { get { return GetField("JZ15").ToString().Trim(); } set { SetField("JZ15", value); } }
        [DataMember(DbField = "JZ16", DbTitle = "JZ16", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ16", CtlType = FieldType.NumberBox)]
        public string JZ16 { get { return GetField("JZ16").ToString().Trim(); } set { SetField("JZ16", value); } }
        [DataMember(DbField = "JZ17", DbTitle = "JZ17", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ17", CtlType = FieldType.NumberBox)]
        public string JZ17 { get { return GetField("JZ17").ToString().Trim(); } set { SetField("JZ17", value); } }
        [DataMember(DbField = "JZ18", DbTitle = "JZ18", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ18", CtlType = FieldType.NumberBox)]
        public string JZ18 { get { return GetField("JZ18").ToString().Trim(); } set { SetField("JZ18", value); } }
        [DataMember(DbField = "JZ19", DbTitle = "JZ19", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ19", CtlType = FieldType.NumberBox)]
        public string JZ19 { get { return GetField("JZ19").ToString().Trim(); } set { SetField("JZ19", value); } }
        /// <summary>
        /// JZ20 is the upper bound of the second placeholder loop in SetQuerySql, matching the 20
        /// JZ properties mapped here.
        /// </summary>
        [DataMember(DbField = "JZ20", DbTitle = "JZ20", IsKey = false, DbType = TGtdbType.ftInt, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtJZ20", CtlType = FieldType.NumberBox)]
        public string JZ20 { get { return GetField("JZ20").ToString().Trim(); } set { SetField("JZ20", value); } }
        
        
        /// <summary>
        /// 调价代号BJ01
        /// </summary>
        [DataMember(DbField = "BJ01_TJDH", DbTitle = "调价代号BJ01", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ01_TJDH", CtlType = FieldType.TextBox)]
        public string BJ01_TJDH { get { return GetField("BJ01_TJDH").ToString().Trim(); } set { SetField("BJ01_TJDH", value); } }
        /// <summary>
        /// Each BJnn_TJDH column carries XLXSBJDYZZA_TJDH from the factor join. When the key is
        /// absent, the query returns a single space, which the Trim in the getter turns into an
        /// empty string.
        /// </summary>
        [DataMember(DbField = "BJ02_TJDH", DbTitle = "调价代号BJ02", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ02_TJDH", CtlType = FieldType.TextBox)]
        public string BJ02_TJDH { get { return GetField("BJ02_TJDH").ToString().Trim(); } set { SetField("BJ02_TJDH", value); } }
        [DataMember(DbField = "BJ03_TJDH", DbTitle = "调价代号BJ03", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ03_TJDH", CtlType = FieldType.TextBox)]
        public string BJ03_TJDH { get { return GetField("BJ03_TJDH").ToString().Trim(); } set { SetField("BJ03_TJDH", value); } }
        [DataMember(DbField = "BJ04_TJDH", DbTitle = "调价代号BJ04", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ04_TJDH", CtlType = FieldType.TextBox)]
        public string BJ04_TJDH { get { return GetField("BJ04_TJDH").ToString().Trim(); } set { SetField("BJ04_TJDH", value); } }
        [DataMember(DbField = "BJ05_TJDH", DbTitle = "调价代号BJ05", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ05_TJDH", CtlType = FieldType.TextBox)]
        public string BJ05_TJDH { get { return GetField("BJ05_TJDH").ToString().Trim(); } set { SetField("BJ05_TJDH", value); } }
        [DataMember(DbField = "BJ06_TJDH", DbTitle = "调价代号BJ06", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ06_TJDH", CtlType = FieldType.TextBox)]
        public string BJ06_TJDH { get { return GetField("BJ06_TJDH").ToString().Trim(); } set { SetField("BJ06_TJDH", value); } }
        [DataMember(DbField = "BJ07_TJDH", DbTitle = "调价代号BJ07", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ07_TJDH", CtlType = FieldType.TextBox)]
        public string BJ07_TJDH { get { return GetField("BJ07_TJDH").ToString().Trim(); } set { SetField("BJ07_TJDH", value); } }
        [DataMember(DbField = "BJ08_TJDH", DbTitle = "调价代号BJ08", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ08_TJDH", CtlType = FieldType.TextBox)]
        public string BJ08_TJDH { get { return GetField("BJ08_TJDH").ToString().Trim(); } set { SetField("BJ08_TJDH", value); } }
        [DataMember(DbField = "BJ09_TJDH", DbTitle = "调价代号BJ09", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ09_TJDH", CtlType = FieldType.TextBox)]
        public string BJ09_TJDH { get { return GetField("BJ09_TJDH").ToString().Trim(); } set { SetField("BJ09_TJDH", value); } }
        /// <summary>
        /// Like the other BJnn_TJDH columns, this is read-only in practice, because no insert or
        /// update statement here names it.
        /// </summary>
        [DataMember(DbField = "BJ10_TJDH", DbTitle = "调价代号BJ10", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ10_TJDH", CtlType = FieldType.TextBox)]
        public string BJ10_TJDH { get { return GetField("BJ10_TJDH").ToString().Trim(); } set { SetField("BJ10_TJDH", value); } }
        [DataMember(DbField = "BJ11_TJDH", DbTitle = "调价代号BJ11", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ11_TJDH", CtlType = FieldType.TextBox)]
        public string BJ11_TJDH { get { return GetField("BJ11_TJDH").ToString().Trim(); } set { SetField("BJ11_TJDH", value); } }
        [DataMember(DbField = "BJ12_TJDH", DbTitle = "调价代号BJ12", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ12_TJDH", CtlType = FieldType.TextBox)]
        public string BJ12_TJDH { get { return GetField("BJ12_TJDH").ToString().Trim(); } set { SetField("BJ12_TJDH", value); } }
        [DataMember(DbField = "BJ13_TJDH", DbTitle = "调价代号BJ13", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ13_TJDH", CtlType = FieldType.TextBox)]
        public string BJ13_TJDH { get { return GetField("BJ13_TJDH").ToString().Trim(); } set { SetField("BJ13_TJDH", value); } }
        [DataMember(DbField = "BJ14_TJDH", DbTitle = "调价代号BJ14", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ14_TJDH", CtlType = FieldType.TextBox)]
        public string BJ14_TJDH { get { return GetField("BJ14_TJDH").ToString().Trim(); } set { SetField("BJ14_TJDH", value); } }
        [DataMember(DbField = "BJ15_TJDH", DbTitle = "调价代号BJ15", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ15_TJDH", CtlType = FieldType.TextBox)]
        public string BJ15_TJDH { get { return GetField("BJ15_TJDH").ToString().Trim(); } set { SetField("BJ15_TJDH", value); } }
        [DataMember(DbField = "BJ16_TJDH", DbTitle = "调价代号BJ16", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ16_TJDH", CtlType = FieldType.TextBox)]
        public string BJ16_TJDH { get { return GetField("BJ16_TJDH").ToString().Trim(); } set { SetField("BJ16_TJDH", value); } }
        [DataMember(DbField = "BJ17_TJDH", DbTitle = "调价代号BJ17", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ17_TJDH", CtlType = FieldType.TextBox)]
        public string BJ17_TJDH { get { return GetField("BJ17_TJDH").ToString().Trim(); } set { SetField("BJ17_TJDH", value); } }
        [DataMember(DbField = "BJ18_TJDH", DbTitle = "调价代号BJ18", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ18_TJDH", CtlType = FieldType.TextBox)]
        public string BJ18_TJDH { get { return GetField("BJ18_TJDH").ToString().Trim(); } set { SetField("BJ18_TJDH", value); } }
        [DataMember(DbField = "BJ19_TJDH", DbTitle = "调价代号BJ19", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ19_TJDH", CtlType = FieldType.TextBox)]
        public string BJ19_TJDH { get { return GetField("BJ19_TJDH").ToString().Trim(); } set { SetField("BJ19_TJDH", value); } }
        [DataMember(DbField = "BJ20_TJDH", DbTitle = "调价代号BJ20", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtBJ20_TJDH", CtlType = FieldType.TextBox)]
        public string BJ20_TJDH { get { return GetField("BJ20_TJDH").ToString().Trim(); } set { SetField("BJ20_TJDH", value); } }
        /// <summary>
        /// 结构20个
        /// </summary>
        [DataMember(DbField = "JZ01_TJDH", DbTitle = "调价代号JZ01", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ01_TJDH", CtlType = FieldType.TextBox)]
        public string JZ01_TJDH { get { return GetField("JZ01_TJDH").ToString().Trim(); } set { SetField("JZ01_TJDH", value); } }
        /// <summary>
        /// For JZ keys whose dictionary value does not end in "1", the query selects a single space
        /// as the code even though the key is present. This getter then returns "" although JZnn
        /// may hold a real value from XLXSJGBYZZ8.
        /// </summary>
        [DataMember(DbField = "JZ02_TJDH", DbTitle = "调价代号JZ02", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ02_TJDH", CtlType = FieldType.TextBox)]
        public string JZ02_TJDH { get { return GetField("JZ02_TJDH").ToString().Trim(); } set { SetField("JZ02_TJDH", value); } }
        [DataMember(DbField = "JZ03_TJDH", DbTitle = "调价代号JZ03", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ03_TJDH", CtlType = FieldType.TextBox)]
        public string JZ03_TJDH { get { return GetField("JZ03_TJDH").ToString().Trim(); } set { SetField("JZ03_TJDH", value); } }
        [DataMember(DbField = "JZ04_TJDH", DbTitle = "调价代号JZ04", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ04_TJDH", CtlType = FieldType.TextBox)]
        public string JZ04_TJDH { get { return GetField("JZ04_TJDH").ToString().Trim(); } set { SetField("JZ04_TJDH", value); } }
        [DataMember(DbField = "JZ05_TJDH", DbTitle = "调价代号JZ05", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ05_TJDH", CtlType = FieldType.TextBox)]
        public string JZ05_TJDH { get { return GetField("JZ05_TJDH").ToString().Trim(); } set { SetField("JZ05_TJDH", value); } }
        [DataMember(DbField = "JZ06_TJDH", DbTitle = "调价代号JZ06", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ06_TJDH", CtlType = FieldType.TextBox)]
        public string JZ06_TJDH { get { return GetField("JZ06_TJDH").ToString().Trim(); } set { SetField("JZ06_TJDH", value); } }
        [DataMember(DbField = "JZ07_TJDH", DbTitle = "调价代号JZ07", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ07_TJDH", CtlType = FieldType.TextBox)]
        public string JZ07_TJDH { get { return GetField("JZ07_TJDH").ToString().Trim(); } set { SetField("JZ07_TJDH", value); } }
        [DataMember(DbField = "JZ08_TJDH", DbTitle = "调价代号JZ08", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ08_TJDH", CtlType = FieldType.TextBox)]
        public string JZ08_TJDH { get { return GetField("JZ08_TJDH").ToString().Trim(); } set { SetField("JZ08_TJDH", value); } }
        [DataMember(DbField = "JZ09_TJDH", DbTitle = "调价代号JZ09", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ09_TJDH", CtlType = FieldType.TextBox)]
        public string JZ09_TJDH { get { return GetField("JZ09_TJDH").ToString().Trim(); } set { SetField("JZ09_TJDH", value); } }
        [DataMember(DbField = "JZ10_TJDH", DbTitle = "调价代号JZ10", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ10_TJDH", CtlType = FieldType.TextBox)]
        public string JZ10_TJDH { get { return GetField("JZ10_TJDH").ToString().Trim(); } set { SetField("JZ10_TJDH", value); } }
        /// <summary>
        /// From JZ11 on, the DbTitle text differs from the JZ01 to JZ10 titles. The DbField naming
        /// and the way the query fills the column stay the same.
        /// </summary>
        [DataMember(DbField = "JZ11_TJDH", DbTitle = "调价单号JZ11", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ11_TJDH", CtlType = FieldType.TextBox)]
        public string JZ11_TJDH { get { return GetField("JZ11_TJDH").ToString().Trim(); } set { SetField("JZ11_TJDH", value); } }
        [DataMember(DbField = "JZ12_TJDH", DbTitle = "调价单号JZ12", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ12_TJDH", CtlType = FieldType.TextBox)]
        public string JZ12_TJDH { get { return GetField("JZ12_TJDH").ToString().Trim(); } set { SetField("JZ12_TJDH", value); } }
        [DataMember(DbField = "JZ13_TJDH", DbTitle = "调价单号JZ13", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ13_TJDH", CtlType = FieldType.TextBox)]
        public string JZ13_TJDH { get { return GetField("JZ13_TJDH").ToString().Trim(); } set { SetField("JZ13_TJDH", value); } }
        [DataMember(DbField = "JZ14_TJDH", DbTitle = "调价单号JZ14", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ14_TJDH", CtlType = FieldType.TextBox)]
        public string JZ14_TJDH { get { return GetField("JZ14_TJDH").ToString().Trim(); } set { SetField("JZ14_TJDH", value); } }
        [DataMember(DbField = "JZ15_TJDH", DbTitle = "调价单号JZ15", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ15_TJDH", CtlType = FieldType.TextBox)]
        public string JZ15_TJDH { get { return GetField("JZ15_TJDH").ToString().Trim(); } set { SetField("JZ15_TJDH", value); } }
        [DataMember(DbField = "JZ16_TJDH", DbTitle = "调价单号JZ16", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ16_TJDH", CtlType = FieldType.TextBox)]
        public string JZ16_TJDH { get { return GetField("JZ16_TJDH").ToString().Trim(); } set { SetField("JZ16_TJDH", value); } }
        [DataMember(DbField = "JZ17_TJDH", DbTitle = "调价单号JZ17", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ17_TJDH", CtlType = FieldType.TextBox)]
        public string JZ17_TJDH { get { return GetField("JZ17_TJDH").ToString().Trim(); } set { SetField("JZ17_TJDH", value); } }
        [DataMember(DbField = "JZ18_TJDH", DbTitle = "调价单号JZ18", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ18_TJDH", CtlType = FieldType.TextBox)]
        public string JZ18_TJDH { get { return GetField("JZ18_TJDH").ToString().Trim(); } set { SetField("JZ18_TJDH", value); } }
        [DataMember(DbField = "JZ19_TJDH", DbTitle = "调价单号JZ19", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ19_TJDH", CtlType = FieldType.TextBox)]
        public string JZ19_TJDH { get { return GetField("JZ19_TJDH").ToString().Trim(); } set { SetField("JZ19_TJDH", value); } }
        /// <summary>
        /// JZ20_TJDH closes the forty code columns that pair one to one with the BJ and JZ value
        /// columns above.
        /// </summary>
        [DataMember(DbField = "JZ20_TJDH", DbTitle = "调价单号JZ20", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtJZ20_TJDH", CtlType = FieldType.TextBox)]
        public string JZ20_TJDH { get { return GetField("JZ20_TJDH").ToString().Trim(); } set { SetField("JZ20_TJDH", value); } }
       

        /// <summary>
        /// 因子值未设置
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_YZZWSZ", DbTitle = "因子值未设置", IsKey = false, DbType = TGtdbType.ftString, Len = 250, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_YZZWSZ", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_YZZWSZ { get { return GetField("XLXSBJYLZDMX_YZZWSZ").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_YZZWSZ", value); } }
        #endregion

        /// <summary>
        /// 含税表价
        /// </summary>
        [DataMember(DbField = "HSBJ", DbTitle = "含税表价", IsKey = false, DbType = TGtdbType.ftInt, Len = 22, IsNullable = true, DefValue = "0", CtlName = "txtHSBJ", CtlType = FieldType.NumberBox)]
        public string HSBJ { get { return GetField("HSBJ").ToString().Trim(); } set { SetField("HSBJ", value); } }
        /// <summary>
        /// 无税表价
        /// </summary>
        [DataMember(DbField = "WSBJ", DbTitle = "无税表价", IsKey = false, DbType = TGtdbType.ftInt, Len = 22, IsNullable = true, DefValue = "0", CtlName = "txtWSBJ", CtlType = FieldType.NumberBox)]
        public string WSBJ { get { return GetField("WSBJ").ToString().Trim(); } set { SetField("WSBJ", value); } }
      
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BZ", DbTitle = "备注", IsKey = false, DbType = TGtdbType.ftString, Len = 250, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_BZ", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_BZ { get { return GetField("XLXSBJYLZDMX_BZ").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_BZ", value); } }

        /// <summary>
        /// 维护人
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_WHR", DbTitle = "维护人", IsKey = false, DbType = TGtdbType.ftString, Len = 30, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_WHR", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_WHR { get { return GetField("XLXSBJYLZDMX_WHR").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_WHR", value); } }

        /// <summary>
        /// 维护人ID
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_WHRID", DbTitle = "维护人ID", IsKey = false, DbType = TGtdbType.ftString, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_WHRID", CtlType = FieldType.TextBox)]
        public string XLXSBJYLZDMX_WHRID { get { return GetField("XLXSBJYLZDMX_WHRID").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_WHRID", value); } }

        /// <summary>
        /// 维护时间
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_WHSJ", DbTitle = "维护时间", IsKey = false, DbType = TGtdbType.ftDateTime, Len = 20, IsNullable = true, DefValue = "", CtlName = "txtXLXSBJYLZDMX_WHSJ", CtlType = FieldType.DateBox)]
        public string XLXSBJYLZDMX_WHSJ { get { return GetField("XLXSBJYLZDMX_WHSJ").ToString().Trim(); } set { SetField("XLXSBJYLZDMX_WHSJ", value); } }

        /// <summary>
        /// 有无清单
        /// </summary>
        [DataMember(DbField = "HasCLQD", DbTitle = "有无清单", IsKey = false, DbType = TGtdbType.ftString, Len = 1, IsNullable = true, DefValue = "", CtlName = "txtHasCLQD", CtlType = FieldType.TextBox)]
        public string HasCLQD { get { return GetField("HasCLQD").ToString().Trim(); } set { SetField("HasCLQD", value); } }
        #region 因子字典
         /// <summary>
         /// Drives the dynamic part of SetQuerySql. A key names a factor column such as "BJ03" or
         /// "JZ12", and any key not starting with "BJ" takes the JZ branch. The value is split on
         /// '|' and its first segment is the price-table id used in the join. When the whole value
         /// ends in "1", XLXSJGBYZZ1 is used. For example, "G01" with no '|' is both the id and a
         /// YZZ1 selector. An empty dictionary gives all forty columns as 0 with blank codes.
         /// </summary>
         public Dictionary<string, string> FactorDictionary = new Dictionary<string, string>();

        #endregion
        #endregion



        #region DLookupListSql
        /// <summary>
        /// Builds the select for all detail rows of _KEY. The fixed columns come first, then one
        /// aliased value and code per FactorDictionary key, then 0 and blank placeholders for the
        /// missing BJ and JZ names, then the price and list columns. The joins follow, then the
        /// workflow-dependent filters and the ordering. The factor aliases in the column list and
        /// in the joins both come from the same key's suffix, so they must stay in step.
        /// </summary>
        public override SqlCommandBuilder SetQuerySql()
        {
            // The text below is appended to whatever builder the base class returns.
            SqlCommandBuilder SQL = base.SetQuerySql();

            SQL.Add("select ");
            // XLXSBJDMX_XSSX comes from the XLXSBJDMX join added at 431, so that join has to stay
            // while this column is selected.
            SQL.Add("   XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH,XLXSBJDMX_XSSX, ");
            SQL.Add("   XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_BJDXDXLBZID, ");
            SQL.Add("   XLXSBJYLZDMX_ZDRGH,XLXSBJYLZDMX_BZDBZ, XLXSBJYLZDMX_DZSC, ");
            SQL.Add("   XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSBJYLZDMX_XDXLBZID,XLXSBJYLZDMX_HSCLCB, ");
             // ki holds the current factor key. It is reused by both dictionary loops and both
             // placeholder loops.
             string ki;
          
            // Loop counter shared by the two 1-to-20 placeholder loops.
            int i;
            // ID1 is filled once at 423 and read again at 462 to decide the price join. ID2 and
            // ID3 are reset for each key in the join loop.
            string ID1, ID2, ID3;
            #region 因子值
            foreach (string key in FactorDictionary.Keys)
            {
                ki = key;
                // BJ keys always read the XLXSBJDYZZA table. They do not depend on the dictionary
                // value, apart from its id segment used in the join.
                if (ki.StartsWith("BJ"))
                {
                    // Example: key "BJ03" adds "BJ_YZ03.XLXSBJDYZZA_TJDH as
                    // BJ03_TJDH,BJ_YZ03.XLXSBJDYZZA_YZZ as BJ03,". Substring(2) keeps the "03"
                    // that the join loop also uses for its alias.
                    SQL.Add(string.Format("BJ_YZ{0}.XLXSBJDYZZA_TJDH as {1}_TJDH,BJ_YZ{0}.XLXSBJDYZZA_YZZ as {1},", ki.Substring(2), ki));
                }

                else
                {
                    // The choice rests on the last character of the whole value. Key "JZ05" with a
                    // value ending in "1" reads both the code and the value from JJ_YZ05 over
                    // XLXSJGBYZZ1. Any other ending reads the value from XLXSJGBYZZ8 and selects a
                    // blank code.
                    if (FactorDictionary[ki].EndsWith("1"))
                        SQL.Add(string.Format("JJ_YZ{0}.XLXSJGBYZZ1_TJDH as {1}_TJDH,JJ_YZ{0}.XLXSJGBYZZ1_YZZ as {1},", ki.Substring(2), ki));
                    else
                        SQL.Add(string.Format("' ' as {1}_TJDH,JJ_YZ{0}.XLXSJGBYZZ8_YZZ as {1},", ki.Substring(2), ki));
                }

            }
            // Only names missing from the dictionary get placeholders. Together with the loop
            // above, each of BJ01 to BJ20 therefore appears as a column exactly once, as long as
            // the keys use these exact two-digit forms.
            for (i = 1; i <= 20; i++)
            {
                // PadLeft turns 7 into "07", giving "BJ07", so the lookup matches keys and
                // property names written with two digits.
                ki = "BJ" + i.ToString().PadLeft(2, '0');
                if (!FactorDictionary.ContainsKey(ki))
                {
                    // The literal ' ' and 0 give the missing factors a blank code and a zero
                    // value, so the reader always finds all forty columns.
                    SQL.Add(string.Format("' ' as {0}_TJDH,0 as {0},", ki));
                }
            }
            // Same placeholder pass for JZ01 to JZ20.
            for (i = 1; i <= 20; i++)
            {
                ki = "JZ" + i.ToString().PadLeft(2, '0');
                if (!FactorDictionary.ContainsKey(ki))
                {
                    SQL.Add(string.Format("' ' as {0}_TJDH,0 as {0},", ki));
                }
            }
            #endregion
            // Written as a fixed column, so it also ends the comma chain left by the factor
            // fragments.
            SQL.Add("   XLXSBJYLZDMX_YZZWSZ,");
            // Runs a separate query against the header row on every call. The result is empty
            // unless the header is at one of the workflow steps tested in GetJGBIDS.
            ID1 = GetJGBIDS(KEY);
            // A non-empty id list means the XLXSJGBMX prices join is added at 462. Otherwise the
            // prices come back as literal zeros and no join is needed.
            if (!string.IsNullOrEmpty(ID1))
                SQL.Add("   XLXSJGBMX_HSBJ as HSBJ,XLXSJGBMX_WSBJ as WSBJ,");
            else
                SQL.Add("   0 as HSBJ,0 as WSBJ,");
            // HasCLQD is 'Y' when the XLXSCLQD join found a row with a non-blank BJDID. isnull
            // turns the null of a missing match into ' ', which yields 'N'. The trailing space
            // before the from clause keeps the tokens apart.
            SQL.Add("   XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ,case when isnull(XLXSCLQD_BJDID,' ')<>' ' then 'Y' else 'N' end as HasCLQD ");
            SQL.Add("	from XLXSBJYLZDMX ");
            // Reaches the header row by application number. Its BJDID links the detail to the
            // quotation tables joined next.
            SQL.Add("	left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH ");
            // Matches the quotation line through the header's BJDID and this row's BJDXH, not
            // through XLXSBJYLZDMX_XH.
            SQL.Add("	left join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSBJYLZD_BJDID and XLXSBJDMX_XH = XLXSBJYLZDMX_BJDXH  ");
              // Uses the same BJDID and BJDXH pair as the line above, so the list match is per
              // quotation line.
              SQL.Add("   left join XLXSCLQD on XLXSCLQD_BJDID=XLXSBJYLZD_BJDID and XLXSCLQD_BJDXH=XLXSBJYLZDMX_BJDXH ");
             // Adds one join per key, in the same dictionary order and with the same alias rule as
             // the column loop, so every alias referenced at 393 to 401 exists.
             foreach (string key in FactorDictionary.Keys)
            {
                ki = key;
                ID2 = "";
                ID3 = "";
             // Placeholders: {0} is the factor table, {1} its alias, {2} the price-table id and
             // {3} the factor id (the key itself). The join also matches the row's XLXHID, XLGGID,
             // XLBZID and DYDJID columns, not the BJD-prefixed copies.
             string TABLENAME = "left join {0} {1} on {1}.{0}_JGBID ='{2}' and {1}.{0}_YZID='{3}' and {1}.{0}_XLXHID=XLXSBJYLZDMX_XLXHID and {1}.{0}_XLGGID=XLXSBJYLZDMX_XLGGID and {1}.{0}_XLBZID=XLXSBJYLZDMX_XLBZID and {1}.{0}_DYDJID=XLXSBJYLZDMX_DYDJID ";
                if (ki.StartsWith("BJ"))
                {
                    // BJ factors join XLXSBJDYZZA under the alias BJ_YZ plus the key suffix,
                    // matching the names used in the column list.
                    ID3 = "XLXSBJDYZZA";
                    ID2 = "BJ_YZ" + ki.Substring(2);
                }             
                else
                {
                    if (FactorDictionary[ki].EndsWith("1"))
                    {
                        ID3 = "XLXSJGBYZZ1";
                        ID2 = "JJ_YZ" + ki.Substring(2);
                    }
                           
                    else
                    {
                        // Values that do not end in "1" join XLXSJGBYZZ8, the only JZ table whose
                        // code column is not selected.
                        ID3 = "XLXSJGBYZZ8";
                        ID2 = "JJ_YZ" + ki.Substring(2);
                    }         
                }
                // Example: key "JZ05" with value "G01|x1" gives "left join XLXSJGBYZZ1 JJ_YZ05 on
                // JJ_YZ05.XLXSJGBYZZ1_JGBID ='G01' and JJ_YZ05.XLXSJGBYZZ1_YZID='JZ05' and ...".
                // Quote doubling keeps an embedded ' inside the SQL literal.
                SQL.Add(string.Format(TABLENAME, ID3, ID2, FactorDictionary[ki].Split('|')[0].Replace("'", "''"), ki.Replace("'", "''")));
            }


            // Reuses the lookup from 423, so the select list and the join agree on whether
            // XLXSJGBMX columns exist.
            if (!string.IsNullOrEmpty(ID1))
            {
                // A comma marks a list of several price tables. Without one, ID1 is a single id
                // and can be compared directly.
                if (!ID1.Contains(","))
                {
                    // Joins the price row that has the same four cable attributes as the detail
                    // row.
                    SQL.Add("	left join XLXSJGBMX on XLXSJGBMX_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBMX_XLGGID = XLXSBJYLZDMX_XLGGID ");
                    // The id is embedded as a literal with its quotes doubled, not as a parameter.
                    // The closing quote follows a space inside the literal.
                    SQL.Add("   and XLXSJGBMX_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBMX_DYDJID = XLXSBJYLZDMX_DYDJID  and XLXSJGBMX_JGBID = '" + ID1.Replace("'", "''") + " '");
                }
                else
                {
                    // For several price tables the prices come from a derived table B that yields
                    // at most one row for each combination of the four attributes.
                    SQL.Add(" left join ");
                    SQL.Add(" (select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ ");
                    // For each attribute group, A takes MIN(JGBID) and MIN(XH) separately. The
                    // outer join then fetches the XLXSJGBMX row that has that table id and that
                    // row number.
                    SQL.Add(" from (select min(XLXSJGBMX_JGBID) as JGBID,MIN(XLXSJGBMX_XH) as XH ");
                    // The filter on XLXSJGBMX_JGBID is built from the comma list by GetWhereEqual
                    // of CMISproDataBase.
                    SQL.Add(" from XLXSJGBMX where " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", ID1));
                    SQL.Add(" group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID) A ");
                    SQL.Add(" left join XLXSJGBMX on A.JGBID = XLXSJGBMX_JGBID and A.XH = XLXSJGBMX_XH) B ");
                    // B is matched to the detail row on the same four attributes as the
                    // single-table join above.
                    SQL.Add(" on XLXSJGBMX_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBMX_XLGGID = XLXSBJYLZDMX_XLGGID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBMX_DYDJID = XLXSBJYLZDMX_DYDJID ");
                }
            }
            
            // The application number is a parameter, bound at 505 once the rest of the text is
            // assembled.
            SQL.Add(" where XLXSBJYLZDMX_SQDH = :XLXSBJYLZDMX_SQDH");

            // The step code is derived from this entity's sWFID and sWPID, unlike GetJGBIDS, which
            // reads the ids stored on the header row.
            string bzswid = BraraRia.N_WORKFLOW.TWorkflow.Utils.WFGetBZSWID(sWFID, sWPID);
            // At step "0030" the rows may be narrowed to the current user. Each nested check must
            // pass; if any fails, all rows of the application are returned.
            if (bzswid.Equals("0030"))
            {
                if (IsAwaiter)
                {
                    if (!CurUserId.Equals(""))
                    {
                        if (!sWPID.Equals("") && !sWFID.Equals(""))
                        {
                            // Limits the result to the detail rows whose ZDRGH equals CurUserId.
                            // The parameter is bound right after its placeholder is added.
                            SQL.Add(" and XLXSBJYLZDMX_ZDRGH = :XLXSBJYLZDMX_ZDRGH");
                            SQL.ParamByName("XLXSBJYLZDMX_ZDRGH").Value = CurUserId;
                        }
                    }
                }
            }
            // At step "0055" only rows whose HJBZ is 'Y' are listed. isnull counts a null HJBZ as
            // 'N', so unflagged rows drop out.
            if (bzswid.Equals("0055"))
            {
                SQL.Add(" and isnull(XLXSBJYLZDMX_HJBZ,'N') = 'Y' ");
            }

            // Groups the rows by ZDRGH and then by row number within each group.
            SQL.Add(" order by XLXSBJYLZDMX_ZDRGH,XLXSBJYLZDMX_XH " );
            SQL.ParamByName("XLXSBJYLZDMX_SQDH").Value = _KEY;
           
            return SQL;
        }

        /// <summary>
        /// Adds nothing to the builder from the base class, so the key query is whatever the base
        /// class produces.
        /// </summary>
        public override SqlCommandBuilder SetQuerySqlByKey()
        {
            SqlCommandBuilder SQL = base.SetQuerySqlByKey();
            
            return SQL;
        }
        #endregion

        #region SInsertSql
        /// <summary>
        /// Writes the 21 stored columns only. The factor values and codes, prices, YZZWSZ and
        /// HasCLQD are query outputs and are not inserted. The parameters are named after the
        /// columns, and no values are assigned here.
        /// </summary>
        public override SqlCommandBuilder SetInsertSql()
        {
            SqlCommandBuilder SQL = base.SetInsertSql();

            SQL.Add("insert into XLXSBJYLZDMX(");
            SQL.Add("   XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH, ");
            SQL.Add("   XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_BJDXDXLBZID, ");
            SQL.Add("   XLXSBJYLZDMX_ZDRGH,XLXSBJYLZDMX_BZDBZ,XLXSBJYLZDMX_DZSC, ");
            SQL.Add("   XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSBJYLZDMX_XDXLBZID,XLXSBJYLZDMX_HSCLCB, ");
            SQL.Add("   XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ ");
            SQL.Add(" ) ");
            SQL.Add(" values( ");
            // The placeholders follow the same order and count as the column list above. Any
            // change to one list needs the matching change in the other.
            SQL.Add("   :XLXSBJYLZDMX_SQDH,:XLXSBJYLZDMX_XH,:XLXSBJYLZDMX_BJDXH, ");
            SQL.Add("   :XLXSBJYLZDMX_BJDXLXHID,:XLXSBJYLZDMX_BJDXLGGID,:XLXSBJYLZDMX_BJDXLBZID,:XLXSBJYLZDMX_BJDDYDJID,:XLXSBJYLZDMX_BJDXDXLBZID, ");
            SQL.Add("   :XLXSBJYLZDMX_ZDRGH,:XLXSBJYLZDMX_BZDBZ, :XLXSBJYLZDMX_DZSC, ");
            SQL.Add("   :XLXSBJYLZDMX_XLXHID,:XLXSBJYLZDMX_XLGGID,:XLXSBJYLZDMX_XLBZID,:XLXSBJYLZDMX_DYDJID,:XLXSBJYLZDMX_XDXLBZID,:XLXSBJYLZDMX_HSCLCB, ");
            SQL.Add("   :XLXSBJYLZDMX_BZ,:XLXSBJYLZDMX_WHR,:XLXSBJYLZDMX_WHRID,:XLXSBJYLZDMX_WHSJ ");
            SQL.Add(" ) ");
            return SQL;
        }

        /// <summary>
        /// Fills both key parts before the base insert runs: SQDH from _KEY and XH as the next free
        /// number.
        /// </summary>
        public override bool Inserting(SqlCommandBuilder SQL)
        {
            XLXSBJYLZDMX_SQDH = _KEY;
            //新增时计算序号
            XLXSBJYLZDMX_XH = GetNewXH(KEY).ToString();
            // The base call performs the insert, and its result decides whether the insert goes
            // ahead.
            return base.Inserting(SQL);
        }
        #endregion

        #region SUpdateSql
        /// <summary>
        /// Rewrites the same 21 columns as the insert, located by the SQDH and XH pair. The key
        /// columns are also assigned to themselves, because they use the same parameters as the
        /// where clause.
        /// </summary>
        public override SqlCommandBuilder SetUpdateSql()
        {
            SqlCommandBuilder SQL = base.SetUpdateSql();

            SQL.Add("update XLXSBJYLZDMX");
            SQL.Add("   set ");
            SQL.Add("   XLXSBJYLZDMX_SQDH=:XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH=:XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH=:XLXSBJYLZDMX_BJDXH, ");
            SQL.Add("   XLXSBJYLZDMX_BJDXLXHID=:XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID=:XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID=:XLXSBJYLZDMX_BJDXLBZID,XLXSBJYLZDMX_BJDDYDJID=:XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_BJDXDXLBZID=:XLXSBJYLZDMX_BJDXDXLBZID, ");
            SQL.Add("   XLXSBJYLZDMX_ZDRGH=:XLXSBJYLZDMX_ZDRGH,XLXSBJYLZDMX_BZDBZ=:XLXSBJYLZDMX_BZDBZ,XLXSBJYLZDMX_DZSC=:XLXSBJYLZDMX_DZSC, ");
            SQL.Add("   XLXSBJYLZDMX_XLXHID=:XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID=:XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID=:XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID=:XLXSBJYLZDMX_DYDJID,XLXSBJYLZDMX_XDXLBZID=:XLXSBJYLZDMX_XDXLBZID,XLXSBJYLZDMX_HSCLCB=:XLXSBJYLZDMX_HSCLCB, ");
            SQL.Add("   XLXSBJYLZDMX_BZ=:XLXSBJYLZDMX_BZ, ");
            SQL.Add("   XLXSBJYLZDMX_WHR=:XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID=:XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ=:XLXSBJYLZDMX_WHSJ ");
            SQL.Add(" where XLXSBJYLZDMX_SQDH = :XLXSBJYLZDMX_SQDH");
            SQL.Add("           and XLXSBJYLZDMX_XH = :XLXSBJYLZDMX_XH ");

            // Binds the key from _KEY rather than from the XLXSBJYLZDMX_SQDH property, so _KEY
            // must be set before an update.
            SQL.ParamByName("XLXSBJYLZDMX_SQDH").Value = _KEY;
            // The row number comes from the property, which returns the trimmed text of the XH
            // field.
            SQL.ParamByName("XLXSBJYLZDMX_XH").Value = XLXSBJYLZDMX_XH;

            return SQL;
        }
        #endregion

        #region SDeleteSql
        /// <summary>
        /// Deletes one detail row, selected by the application number and the row number.
        /// </summary>
        public override SqlCommandBuilder SetDeleteSql()
        {
            SqlCommandBuilder SQL = base.SetDeleteSql();

            SQL.Add("delete from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :XLXSBJYLZDMX_SQDH and XLXSBJYLZDMX_XH = :XLXSBJYLZDMX_XH  ");

             // Both key parts are bound here, from _KEY and from the XH property, in the same way
             // as in the update.
             SQL.ParamByName("XLXSBJYLZDMX_SQDH").Value = _KEY;
             SQL.ParamByName("XLXSBJYLZDMX_XH").Value = XLXSBJYLZDMX_XH;

            return SQL;
        }
        #endregion

        #region 自定义函数
        /// <summary>
        /// 获取制定制定的，明细Tab 最大的序号，用于新增时
        /// </summary>
        private int GetNewXH(string sSQID)
        {
            // Asks GetMaxXH for the largest XH among the rows whose SQDH equals _KEY and adds 1.
            // For example, a maximum of 4 gives 5. Quote doubling keeps _KEY inside the literal,
            // and null becomes ''.
            return CMISproDataBase.GetMaxXH("DBERP", "XLXSBJYLZDMX", "XLXSBJYLZDMX_XH", "XLXSBJYLZDMX_SQDH ='" + (_KEY ?? "").Replace("'", "''") + "'") + 1;
        }

        /// <summary>
        /// Returns the price-table ids used by SetQuerySql: the comma list in XLXSJGB_JGCIDS, or
        /// XLXSJGB_JGBID when that list is blank. It returns "" when no header row is found or when
        /// the header's workflow step is not 0055, 0060 or ZZZZ.
        /// </summary>
        private string GetJGBIDS(string sSQDH)
        {
            // The empty default is what SetQuerySql treats as "no prices".
            string s_Return = "";
            // Gets its own DBERP handle and command, separate from the builder that SetQuerySql
            // fills.
            TDatabase oDB = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sql = new SqlCommandBuilder(oDB);
            sql.Clear();
            // Walks from the application header to its quotation and on to that quotation's price
            // table, reading the ids and the header's own workflow ids.
            sql.Add(" select XLXSJGB_JGBID,XLXSJGB_JGCIDS,XLXSBJYLZD_WFID,XLXSBJYLZD_WPID from XLXSBJYLZD ");
            sql.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID ");
            sql.Add(" left join XLXSJGB on XLXSJGB_JGBID = XLXSBJD_JGBID ");
            sql.Add(" where XLXSBJYLZD_SQDH = :pSQDH ");
            // Keeps only rows whose joined XLXSJGB has MXBH 'JGB'. A quotation without such a
            // price table yields no row, and so an empty result.
            sql.Add(" and XLXSJGB_MXBH = 'JGB' ");
            // Binds the argument, so the number passed in, not _KEY, selects the header row.
            sql.ParamByName("pSQDH").Value = sSQDH;
            System.Data.DataSet dsJGB = oDB.OpenDataSet(sql);
            // Only the first returned row is used. Further rows are ignored.
            if (dsJGB.Tables[0].Rows.Count > 0)
            {
                // The step code is computed from the workflow ids stored on the header row,
                // trimmed, not from the entity's sWFID and sWPID.
                string szgcs_bzswid = BraraRia.N_WORKFLOW.TWorkflow.Utils.WFGetBZSWID(dsJGB.Tables[0].Rows[0]["XLXSBJYLZD_WFID"].ToString().Trim(),
                                                                  dsJGB.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim());

                // Prices are read only at these three steps. At any other step the method returns
                // "" and the query selects zero prices.
                if (szgcs_bzswid.Equals("0055") ||
                    szgcs_bzswid.Equals("0060") ||
                    szgcs_bzswid.Equals("ZZZZ"))
                {
                    // Example: JGCIDS "A1,A2" is returned as is and takes the comma branch in
                    // SetQuerySql. A blank JGCIDS falls back to the single JGBID, such as "A1",
                    // which takes the direct join.
                    s_Return = dsJGB.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                    if (s_Return.Equals(""))
                        s_Return = dsJGB.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
                }
            }
            // Returns either a trimmed id, a trimmed list, or "".
            return s_Return;
        }
       

        #endregion

        /// <summary>
        /// Adds nothing to the base constructor. KEY, the workflow fields and FactorDictionary keep
        /// their defaults until the caller sets them.
        /// </summary>
        public XLXSBJYLZDMX()
            : base()
        {
            
        }


    }
}
