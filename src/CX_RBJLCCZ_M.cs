using BraraRia.N_MODEL.Page;
namespace BraraRia.Entities
{
    /// <summary>
    /// Criteria of the daily quote workflow handling query (CX_RBJLCCZQuery): workflow, applicant,
    /// quote categories and the quote date range.
    /// </summary>
    public class CX_RBJLCCZ_M : TBaseNamedQuery
    {
        public CX_RBJLCCZ_M()
        {
            AddFieldDefs("WFID", "工作流");
            AddFieldDefs("SQR", "申请人");
            AddFieldDefs("BJFLID", "报价分类");
            AddFieldDefs("BJRQS", "报价日期始");
            AddFieldDefs("BJRQZ", "报价日期止");
        }
    }
}
