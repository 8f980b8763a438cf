using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 线缆销售报价材料物料: the quote-material mapping XLXSBJCLWL (UMID 100860013). The material pages
    /// CLWL_DRInfo and CLWL_NEWInfo use it only as their page entity; their own code writes the rows.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJCLWL", Umid = 100860013, IsWorkFlow = false)]
    public class CLWL_NEW : N_MODEL.Page.EntityManager
    {
    }

    /// <summary>The entity of the material import page (CLWL_DRInfo): the same module and table.</summary>
    public class CableMaterialImport : CLWL_NEW
    {
    }
}
