/*
 * Declares an entity class with no members of its own; all its table settings come from the
 * attribute.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860069, IsWorkFlow = false, UseWhr = false, QuerySelSql = "")]
    public class DetailQuery : EntityManager
    {
        public DetailQuery()
        {
        }
    }
}
