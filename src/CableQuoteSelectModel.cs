using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 报价单选择查询: the criteria of XLBJD_BDBJSelQuery (quotation category, customer, project).
    /// </summary>
    public class CableQuoteSelectModel : TBaseNamedQuery
    {
        public CableQuoteSelectModel()
        {
            AddFieldDefs("BJFLID", "报价分类");
            FieldByName("BJFLID").CtrlName = "CategoryComboBox";
            AddFieldDefs("KH", "客户");
            AddFieldDefs("XM", "项目");
        }
    }
}
