/*
 * Maps the XLXSBJCL table in DBERP to a page entity with no declared columns.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJCL", Umid = 100860003, IsWorkFlow = false)]
    public class MaterialImportEntity : N_MODEL.Page.EntityManager
    {
    }
}
