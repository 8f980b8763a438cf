using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 撞单分析: the entity of the collision-analysis list (ZDFXList) over the quotations XLXSBJD. It has
    /// no SQL of its own: the page builds QuerySelSql for each query and sets its values in Param.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860068, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class ZDFX : EntityManager
    {
        public ZDFX()
        {
        }
    }
}
