/*
 * The constructor calls the inherited AddFieldDefs five times, passing each field key with its
 * display label.
 */
using BraraRia.N_MODEL.Page;
namespace BraraRia.Entities
{
    public class CableModelQuery2 : TBaseNamedQuery
    {
        public CableModelQuery2()
        {
            // Labelled as the exact-match form of the XLXHID model field.
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("XLGG", "线缆规格");
            AddFieldDefs("XLBZID", "线缆标准");
            
        }
    }
}
