using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 产品物料材料用量汇总 XLXSCPWLML (UMID 100860045): the summaries listed by CPWLMLList, deleted by
    /// their id (the list deletes the detail rows XLXSCPWLMX first).
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSCPWLML", Umid = 100860045, IsWorkFlow = false, IsAttach = false, UseWhr = false,
        QuerySelSql = " select XLXSCPWLML_CPWLMLID,XLXSCPWLML_CPWLMLMC,XLXSCPWLML_BZ,XLXSCPWLML_WHR,XLXSCPWLML_WHRID,XLXSCPWLML_WHSJ from XLXSCPWLML ",
        DeleteSql = "delete from XLXSCPWLML where XLXSCPWLML_CPWLMLID=:XLXSCPWLML_CPWLMLID")]
    public class ProductMaterialUsage : EntityManager
    {
    }
}
