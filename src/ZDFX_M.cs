using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// Query fields of the collision analysis (ZDFXList, query page ZDFXQuery). ZDLX, ZDYY and PXYXJ hold
    /// comma-separated collision-reason codes (1..16); BJY the comparisons left out (1 customer +
    /// salesman, 2 salesman); YFK, PCXTBJD and BJRQDX are "True" when chosen.
    /// </summary>
    public class ZDFX_M : TBaseNamedQuery
    {
        public ZDFX_M()
        {
            AddFieldDefs("ND", "近几年");
            AddFieldDefs("BZBJDH", "被撞报备单号");
            AddFieldDefs("SFYXXG", "是否允许修改");
            AddFieldDefs("ZDLX", "撞单类型");
            AddFieldDefs("ZDYY", "撞单原因");
            AddFieldDefs("PXYXJ", "排序优先级");
            AddFieldDefs("BJY", "不比较");
            AddFieldDefs("BJRQS", "报备日期起");
            AddFieldDefs("BJRQZ", "报备日期止");
            AddFieldDefs("STATE", "状态");
            AddFieldDefs("TXY", "销售员");
            AddFieldDefs("YFK", "已付款");
            AddFieldDefs("PCXTBJD", "排除同系统库报备单");
            AddFieldDefs("ZCBJDH", "撞单报备单号");
            AddFieldDefs("KH", "客户");
            AddFieldDefs("KHLXR", "客户联系人");
            AddFieldDefs("KHDH", "客户电话");
            AddFieldDefs("XM", "项目");
            AddFieldDefs("BJFL", "报价分类");
            AddFieldDefs("BAXMKH", "备案项目客户");
            AddFieldDefs("BAXMTXY", "备案项目销售员");
            AddFieldDefs("BACKRQ", "备案日期");
            AddFieldDefs("BJRQDX", "报备日期倒序");
        }
    }
}
