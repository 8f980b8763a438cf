/*
 * Declares the criteria of the model/spec/voltage/standard price-table page by name and title
 * only, with no control names and no SQL.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 按型号规格电压等级标准调表价：查询条件（CLQDYZList 读取的 22 个字段）
    /// </summary>
    public class CLQDYZ_M : TBaseNamedQuery
    {
        public CLQDYZ_M()
        {
            // JGBID is the only field here given the extra false argument, the same call shape
            // that PriceAdjustQueryEntity and PriceTableEntity use for their JGBID.
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("RDT", "软导体");
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("YCLQDCXWSZ", "按材料清单查询未设置");
            AddFieldDefs("CLYLZDDH", "材料用量制定单号");
            AddFieldDefs("XLXHID", "线缆型号");
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("TJDH", "调价单号");
            AddFieldDefs("CPYT", "产品用途");
            AddFieldDefs("XLTXID", "线缆特性");
            AddFieldDefs("CZCL", "材质材料");
            AddFieldDefs("DTCLID", "导体材料");
            AddFieldDefs("DYDJFL", "电压等级分类");
            AddFieldDefs("XLJGID", "线芯结构");
            AddFieldDefs("XLGG", "线缆规格");
            AddFieldDefs("XLBZID", "标准");
            // ZJMS and ZJMZ are the start and end of one range, just as YZZWSZ and YZZYSZ below
            // are the not-set/set pair.
            AddFieldDefs("ZJMS", "折算截面始");
            AddFieldDefs("ZJMZ", "折算截面止");
            AddFieldDefs("YZZWSZ", "因子值未设置");
            AddFieldDefs("YZZYSZ", "因子值已设置");
            AddFieldDefs("CPMLID", "产品目录");
            AddFieldDefs("JGCZBID", "结构参照表");
        }
    }
}
