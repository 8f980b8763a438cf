/*
 * Declares an empty calculation utility class and a cable-model query whose constructor passes
 * five field keys, each with a Chinese label, to the inherited AddFieldDefs.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class XLBJDCalcUtils
    {
        public XLBJDCalcUtils()
        {

        }
    }
    //结构型号定制
    public class CableModelQuery : TBaseNamedQuery
    {
        public CableModelQuery()
        {
            //价格表本次型号rid
            this.AddFieldDefs("JGBXLXHID", "价格表线缆型号");
            //价格表精确：
            this.AddFieldDefs("JGBXHJQPP", "价格表型号精确匹配");
            //报价单本次型号rid
            this.AddFieldDefs("BJDXLXHID", "报价单线缆型号");
            //报价单型号精确
            this.AddFieldDefs("BJDXHJQPP", "报价单型号精确匹配");
            // Sort-order field, the only one of the five not tied to the price table or the quote
            // sheet.
            this.AddFieldDefs("PXFS", "排序方式");
        }
       
    }
}
