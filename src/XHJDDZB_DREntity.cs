/*
 * Maps an entity with no members of its own onto table XLXSJGBXHDZB in DBERP, with workflow and
 * UseWhr both off.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSJGBXHDZB", Umid = 100860038, IsWorkFlow = false, UseWhr = false)]
    public class XHJDDZB_DREntity : EntityManager//销项进度单-账本-导入
    {
        public XHJDDZB_DREntity()
        {

        }
    }
}
