/*
 * Holds one XLXSJGB row as eight string properties over private fields that start as string.Empty.
 * There is no validation or conversion, so numeric or coded columns stay text and a column that is
 * never set reads as empty.
 */
namespace BraraRia.Entities
{
    /// <summary>
    /// 价格表目录信息：XLXSJGB 的一行
    /// </summary>
    public class JGBMLXX
    {
        private string _XLXSJGB_JGBID = string.Empty;
        public string XLXSJGB_JGBID
        {
            get { return _XLXSJGB_JGBID; }
            set { _XLXSJGB_JGBID = value; }
        }
        /// <summary>
        /// TZYZBJMQuery picks price tables by XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='M', the columns
        /// this property and the next one carry, so those two values decide which tables that page
        /// lists.
        /// </summary>
        private string _XLXSJGB_MXBH = string.Empty;
        public string XLXSJGB_MXBH
        {
            get { return _XLXSJGB_MXBH; }
            set { _XLXSJGB_MXBH = value; }
        }
        private string _XLXSJGB_TJYS = string.Empty;
        public string XLXSJGB_TJYS
        {
            get { return _XLXSJGB_TJYS; }
            set { _XLXSJGB_TJYS = value; }
        }
        private string _XLXSJGB_JJLY = string.Empty;
        public string XLXSJGB_JJLY
        {
            get { return _XLXSJGB_JJLY; }
            set { _XLXSJGB_JJLY = value; }
        }
        private string _XLXSJGB_BJLY = string.Empty;
        public string XLXSJGB_BJLY
        {
            get { return _XLXSJGB_BJLY; }
            set { _XLXSJGB_BJLY = value; }
        }
        private string _XLXSJGB_WSJGJSLY = string.Empty;
        public string XLXSJGB_WSJGJSLY
        {
            get { return _XLXSJGB_WSJGJSLY; }
            set { _XLXSJGB_WSJGJSLY = value; }
        }
        private string _XLXSJGB_ZZSL = string.Empty;
        public string XLXSJGB_ZZSL
        {
            get { return _XLXSJGB_ZZSL; }
            set { _XLXSJGB_ZZSL = value; }
        }
        private string _XLXSJGB_JSBLFS = string.Empty;
        public string XLXSJGB_JSBLFS
        {
            get { return _XLXSJGB_JSBLFS; }
            set { _XLXSJGB_JSBLFS = value; }
        }
    }
}
