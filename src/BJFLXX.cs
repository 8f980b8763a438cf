/*
 * A plain holder for one XLXSBJFL row, with no logic: each column is a get/set property over a
 * private field. Every property is a string that starts as string.Empty, so a column never copied
 * in reads as empty, not null. The setters store whatever they are given, null included.
 */
namespace BraraRia.Entities
{
    /// <summary>
    /// 报价分类信息：XLXSBJFL 的一行 (XLBJDUtils.GetBJFLXX)
    /// </summary>
    public class BJFLXX
    {
        private string _XLXSBJFL_BJFLID = string.Empty;
        public string XLXSBJFL_BJFLID
        {
            get { return _XLXSBJFL_BJFLID; }
            set { _XLXSBJFL_BJFLID = value; }
        }
        /// <summary>
        /// Held as text like every other field here, so a caller that wants the number of decimal
        /// places must parse it and decide what an empty value means.
        /// </summary>
        private string _XLXSBJFL_CPBJMRXSWS = string.Empty;
        /// <summary>成品报价默认小数位数</summary>
        public string XLXSBJFL_CPBJMRXSWS
        {
            get { return _XLXSBJFL_CPBJMRXSWS; }
            set { _XLXSBJFL_CPBJMRXSWS = value; }
        }
        private string _XLXSBJFL_BJJCLLX = string.Empty;
        public string XLXSBJFL_BJJCLLX
        {
            get { return _XLXSBJFL_BJJCLLX; }
            set { _XLXSBJFL_BJJCLLX = value; }
        }
        private string _XLXSBJFL_LJJCLLX = string.Empty;
        public string XLXSBJFL_LJJCLLX
        {
            get { return _XLXSBJFL_LJJCLLX; }
            set { _XLXSBJFL_LJJCLLX = value; }
        }
        private string _XLXSBJFL_ZDXJJCLLX = string.Empty;
        public string XLXSBJFL_ZDXJJCLLX
        {
            get { return _XLXSBJFL_ZDXJJCLLX; }
            set { _XLXSBJFL_ZDXJJCLLX = value; }
        }
        private string _XLXSBJFL_JYF = string.Empty;
        public string XLXSBJFL_JYF
        {
            get { return _XLXSBJFL_JYF; }
            set { _XLXSBJFL_JYF = value; }
        }
        private string _XLXSBJFL_YFWLID = string.Empty;
        public string XLXSBJFL_YFWLID
        {
            get { return _XLXSBJFL_YFWLID; }
            set { _XLXSBJFL_YFWLID = value; }
        }
        private string _XLXSBJFL_BJHYF = string.Empty;
        public string XLXSBJFL_BJHYF
        {
            get { return _XLXSBJFL_BJHYF; }
            set { _XLXSBJFL_BJHYF = value; }
        }
    }
}
