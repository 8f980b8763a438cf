/*
 * Registers JGBID with the extra false argument, then CPTX, and nothing more: no control names and
 * no SQL.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 按产品特性调表价的查询条件：调价表、产品特性
    /// </summary>
    public class PriceAdjustQueryEntity : TBaseNamedQuery
    {
        public PriceAdjustQueryEntity()
        {
            this.AddFieldDefs("JGBID", "调价表", false);
            this.AddFieldDefs("CPTX", "产品特性");
        }
    }
}
