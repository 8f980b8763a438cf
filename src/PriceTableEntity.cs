/*
 * Registers three criteria in order, JGBID with the extra false argument, then CPMLID and XLGGID,
 * without control names or SQL.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 按产品目录规格调表价的查询条件：调价表、产品目录、规格
    /// </summary>
    public class PriceTableEntity : TBaseNamedQuery
    {
        public PriceTableEntity()
        {
            this.AddFieldDefs("JGBID", "调价表", false);
            this.AddFieldDefs("CPMLID", "产品目录");
            this.AddFieldDefs("XLGGID", "规格");
        }
    }
}
