/*
 * Defines the query fields for price-adjustment lookups: a price table ID plus lower and upper
 * bounds on the main-core section start and end.
 */
using System.Web;

namespace BraraRia.Entities //调价
{
    /// <summary>
    ///调价公式比较表，包含查询条件
    /// </summary>
    public class ProductFeatureQuery : BraraRia.N_MODEL.Page.TBaseNamedQuery
    {
        /// <summary>
        /// 初始化一个<see cref="ProductFeatureQuery" />实例
        /// </summary>
        public ProductFeatureQuery()
        {
            // Each field is registered with its display label, and only JGBID passes a third
            // argument, false.
            this.AddFieldDefs("JGBID", "调价表",false);
            this.AddFieldDefs("ZXJMSDY", "主芯截面始>=");
            this.AddFieldDefs("ZXJMSXY", "主芯截面始<=");
            this.AddFieldDefs("ZXJMZDY", "主芯截面止>=");
            this.AddFieldDefs("ZXJMZXY", "主芯截面止<=");
        }
    }
}
