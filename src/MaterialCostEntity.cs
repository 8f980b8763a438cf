using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 成本追溯: the entity of the material cost trace page (MaterialCostListPage, UMID 100860044) on the
    /// material lists XLXSCLQD. It is empty: the page sets its query text itself.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSCLQD", Umid = 100860044, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class MaterialCostEntity : EntityManager
    {
    }
}
