using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 报价单调价因子批量设置: the entity of the set-factor dialog XLBJD_JGBYZInfo. The dialog saves nothing;
    /// it hands the factor value to the quotation's lines (XLXSBJDMX) through its opener.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class CablePriceFactorEntity : EntityManager
    {
        public CablePriceFactorEntity()
        {
        }
    }
}
