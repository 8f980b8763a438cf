namespace BraraRia.Entities
{
    /// <summary>
    /// 按产品特性调表价导入的实体：与 ProductPriceAdjustment 同表（XLXSJGBYZZC）同模块
    /// </summary>
    public class FactorCostEntity : ProductPriceAdjustment
    {
    }
}
