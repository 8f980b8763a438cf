/*
 * Two plain data holders for quote line items, both deriving from ModelBase. Each keeps its values
 * in string fields that start as empty strings and exposes them through pass-through properties
 * with no validation or computation. The second class repeats the quote id, sequence, product,
 * quantity, unit price and remark values and adds a cooperation mode, an amount and a material
 * value. Nothing here links the two classes or calculates totals, so the caller must set every
 * value.
 */
using System.Data.SqlClient;
using BraraRia.N_MODEL.ModelBase;

namespace BraraRia.Entities
{
    /// <summary>
    /// Holds one detail row of a quote; an unset property reads as an empty string, not null,
    /// unless null was assigned.
    /// </summary>
    public class QuoteProductDetail : ModelBase
    {
        #region 报价单标的物明细
        private string _XLXSBJDMX_BJDID = string.Empty; //报价单标的物明细次数据流水号
        private string _XLXSBJDMX_XH = string.Empty; //序号
        private string _XLXSBJDMX_BJCP = string.Empty; //报价产品
        private string _XLXSBJDMX_BJSL = string.Empty; //报价数量
        private string _XLXSBJDMX_CPBJ = string.Empty; //产品报价
        private string _XLXSBJDMX_TZQBJJE = string.Empty; //调整前报价金额
        private string _XLXSBJDMX_BZ = string.Empty; //备注

        public string QuoteId
        {
            get { return this._XLXSBJDMX_BJDID; }
            set { this._XLXSBJDMX_BJDID = value; }
        }
        public string SequenceNo
        {
            get { return this._XLXSBJDMX_XH; }
            set { this._XLXSBJDMX_XH = value; }
        }
        public string ProductName
        {
            get { return this._XLXSBJDMX_BJCP; }
            set { this._XLXSBJDMX_BJCP = value; }
        }
        /// <summary>
        /// Quantity is kept as text and never parsed here, so values like "" or "abc" are accepted;
        /// any arithmetic must parse it first.
        /// </summary>
        public string Quantity
        {
            get { return this._XLXSBJDMX_BJSL; }
            set { this._XLXSBJDMX_BJSL = value; }
        }
        public string UnitPrice
        {
            get { return this._XLXSBJDMX_CPBJ; }
            set { this._XLXSBJDMX_CPBJ = value; }
        }
        /// <summary>
        /// Backed by _XLXSBJDMX_TZQBJJE and stored exactly as given, never computed from Quantity
        /// and UnitPrice.
        /// </summary>
        public string AdjustedAmount
        {
            get { return this._XLXSBJDMX_TZQBJJE; }
            set { this._XLXSBJDMX_TZQBJJE = value; }
        }
        public string Remark
        {
            get { return this._XLXSBJDMX_BZ; }
            set { this._XLXSBJDMX_BZ = value; }
        }
        #endregion
    }

    /// <summary>
    /// A separate type with its own fields; copying between it and QuoteProductDetail has to be
    /// done property by property.
    /// </summary>
    public class XSYBJSPJCLInfo : ModelBase
    {
        #region 报价单标的物材料
        private string _XLXSBJDMX_BJDID = string.Empty; //报价单标的物明细次数据流水号
        private string _XLXSBJDMX_XH = string.Empty; //序号
        private string _HZFS = string.Empty; //合作方式
        private string _XLXSBJDMX_BJCP = string.Empty; //报价产品
        private string _XLXSBJDMX_BJSL = string.Empty; //报价数量
        private string _XLXSBJDMX_CPBJ = string.Empty; //产品报价
        private string _XLXSBJDMX_BJJE = string.Empty; //报价金额
        private string _XLXSBJDMX_BZ = string.Empty; //备注
        private string _XLXSBJDMX_JCL = string.Empty; //金材料

        public string QuoteId
        {
            get { return this._XLXSBJDMX_BJDID; }
            set { this._XLXSBJDMX_BJDID = value; }
        }
        public string SequenceNo
        {
            get { return this._XLXSBJDMX_XH; }
            set { this._XLXSBJDMX_XH = value; }
        }
        /// <summary>
        /// Reads and writes _HZFS, the only field here without the _XLXSBJDMX_ prefix.
        /// </summary>
        public string SettlementMode
        {
            get { return this._HZFS; }
            set { this._HZFS = value; }
        }
        public string ProductName
        {
            get { return this._XLXSBJDMX_BJCP; }
            set { this._XLXSBJDMX_BJCP = value; }
        }
        public string Quantity
        {
            get { return this._XLXSBJDMX_BJSL; }
            set { this._XLXSBJDMX_BJSL = value; }
        }
        public string UnitPrice
        {
            get { return this._XLXSBJDMX_CPBJ; }
            set { this._XLXSBJDMX_CPBJ = value; }
        }
        /// <summary>
        /// Setting Quantity "2" and UnitPrice "5" leaves Amount at its previous value; nothing
        /// updates it.
        /// </summary>
        public string Amount
        {
            get { return this._XLXSBJDMX_BJJE; }
            set { this._XLXSBJDMX_BJJE = value; }
        }
        public string Remark
        {
            get { return this._XLXSBJDMX_BZ; }
            set { this._XLXSBJDMX_BZ = value; }
        }
        /// <summary>
        /// Backed by _XLXSBJDMX_JCL, with no format check.
        /// </summary>
        public string MaterialSpec
        {
            get { return this._XLXSBJDMX_JCL; }
            set { this._XLXSBJDMX_JCL = value; }
        }
        #endregion
    }
}
