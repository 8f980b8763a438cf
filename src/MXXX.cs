using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 线缆报价盘具单位重量 XLBJPJDWZL (UMID 100860132): the entity of the reel unit weight import page,
    /// which writes the rows itself.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLBJPJDWZL", Umid = 100860132, IsWorkFlow = false)]
    public class MXXX : N_MODEL.Page.EntityManager
    {
    }
}
