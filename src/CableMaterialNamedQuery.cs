/*
 * Passes seven field codes, each with a Chinese caption (model, exact model match, specification,
 * standard, voltage level, colour, material code), to AddFieldDefs, which is inherited from
 * TBaseNamedQuery.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class CableMaterialNamedQuery : TBaseNamedQuery
    {
        public CableMaterialNamedQuery()
        {
            AddFieldDefs( "XLXHID", "型号" );
            AddFieldDefs( "XLXHIDJQPP", "型号精确匹配" );
            AddFieldDefs( "XLGGID", "规格" );
            AddFieldDefs( "XLBZ", "标准" );
            AddFieldDefs( "DYDJ", "电压等级" );
            AddFieldDefs( "YS", "颜色" );
            AddFieldDefs( "WLID", "物料编码" );
        }
    }
}
