using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// Named query of the quantity-range quote factors (TZYZBJMList): the price table of
    /// PriceTableFactorQuery, plus model, spec, voltage, product catalogue and the bounds of the
    /// quantity range's start (BJSLXX) and end (BJSLSX).
    /// </summary>
    public class VoltageQuoteQueryEntity : PriceTableFactorQuery
    {
        public VoltageQuoteQueryEntity()
        {
            this.AddFieldDefs("XLXHID", "型号");
            this.AddFieldDefs("XLGGID", "规格");
            this.AddFieldDefs("DYDJID", "电压等级");
            this.AddFieldDefs("CPMLID", "产品目录");
            this.AddFieldDefs("BJSLSDY", "报价数量始>=");
            this.AddFieldDefs("BJSLSXY", "报价数量始<=");
            this.AddFieldDefs("BJSLZDY", "报价数量止>=");
            this.AddFieldDefs("BJSLZXY", "报价数量止<=");
        }
    }
}
