using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 线缆销售报价单明细 XLXSBJDMX (UMID 100860000): the entity of the quotation sheet import page
    /// (CableQuoteImportPage, DRWLB.aspx), used only as its page entity; the page's own code writes the lines.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000, IsWorkFlow = false)]
    public class DRWLJCPEntity : EntityManager
    {
    }
}
