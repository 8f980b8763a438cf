using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 数据模型管理类
    /// </summary>
    [TableMap(DbTableName = "XLWBBJDML", Umid = 100860073, IsWorkFlow = false, DB = "DBERP", UseWhr = false)]
    public class XLBJD_WBXLWLDREntity : EntityManager
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public XLBJD_WBXLWLDREntity()
        {
        }
    }
}
