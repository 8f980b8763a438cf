namespace BraraRia.Entities
{
    /// <summary>
    /// 调价因子记录：XLXSTZYZ 的一行
    /// </summary>
    public class TRecord_XLXSTZYZ
    {
        private string _XLXSTZYZ_JGBID = string.Empty;
        private string _XLXSTZYZ_YZID = string.Empty;
        private string _XLXSTZYZ_YZMC = string.Empty;

        public string XLXSTZYZ_JGBID
        {
            get { return _XLXSTZYZ_JGBID; }
            set { _XLXSTZYZ_JGBID = value; }
        }
        public string XLXSTZYZ_YZID
        {
            get { return _XLXSTZYZ_YZID; }
            set { _XLXSTZYZ_YZID = value; }
        }
        public string XLXSTZYZ_YZMC
        {
            get { return _XLXSTZYZ_YZMC; }
            set { _XLXSTZYZ_YZMC = value; }
        }
    }

    /// <summary>
    /// The factor record under the name the price-adjust pages use: the same XLXSTZYZ row.
    /// </summary>
    public class PriceFactorRecord : TRecord_XLXSTZYZ
    {
    }
}
