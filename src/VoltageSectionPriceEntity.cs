/*
 * Adds seven query fields, each given as a code and a title, to the ones ProductFeatureQuery
 * defines.
 */
namespace BraraRia.Entities
{
    /// <summary>
    /// 按型号电压芯线结构主芯截面范围调表价的查询条件：调价表与主芯截面范围（ProductFeatureQuery），
    /// 加产品目录、型号（精确匹配）、电压等级、芯线结构等
    /// </summary>
    public class VoltageSectionPriceEntity : ProductFeatureQuery
    {
        public VoltageSectionPriceEntity()
        {
            // The base constructor runs first, so these definitions follow the inherited ones; the
            // last two but one use their own code as the title.
            this.AddFieldDefs("CPMLID", "产品目录");
            this.AddFieldDefs("XLXHID", "型号");
            this.AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            this.AddFieldDefs("DYDJID", "电压等级");
            this.AddFieldDefs("YCLQDCXWSZ", "YCLQDCXWSZ");
            this.AddFieldDefs("CLYLZDDH", "CLYLZDDH");
            this.AddFieldDefs("XLJGID", "芯线结构");
        }
    }
}
