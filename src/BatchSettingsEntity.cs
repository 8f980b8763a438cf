/*
 * Maps an entity class with no members of its own onto table XLXSWLHQ in database DBERP, with
 * workflow switched off.
 */
using System.Web;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.Entities;
using BraraRia.N_MISPRO;

namespace BraraRia.Entities
{
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSWLHQ", Umid = 100860032, IsWorkFlow = false)]
    public class BatchSettingsEntity : EntityManager//物料后期-批量设置
    {
        public BatchSettingsEntity()
        {

        }
    }
}
