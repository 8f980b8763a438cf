/*
 * Declares the five named query fields, with their captions, that TZYZBJ4Query uses as its query
 * entity; JGBID carries an extra false flag.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class PriceAdjustQueryFields : TBaseNamedQuery
    {
        public PriceAdjustQueryFields()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("CLYLZDDH", "材料用量制定单号");
            AddFieldDefs("XLXH", "线缆型号");
            AddFieldDefs("YZZYSZ", "因子值已设置");
            AddFieldDefs("YZZWSZ", "因子值未设置");
        }
    }
}
