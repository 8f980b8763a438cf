/*
 * Maps the cable-model extra-attribute table XLXSBJCPYS in DBERP for module 100860166. The import
 * entity inherits that mapping, so both classes read and delete the same rows, and a row is
 * deleted only by model, voltage level and attribute together. The query class names the three
 * fields, with captions, that the module's query page offers.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 线缆型号附加属性（XLXSBJCPYS）的实体类；列表的查询与删除语句由页面给出
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJCPYS", Umid = 100860166, IsWorkFlow = false, UseWhr = false,
        QuerySelSql = " select XLXSBJCPYS_DYDJID, XLXSBJCPYS_XLJBXHID, XLXSBJCPYS_XXJGID from XLXSBJCPYS where 1=1 ",
        DeleteSql = " delete from XLXSBJCPYS where XLXSBJCPYS_XLJBXHID=:XLXSBJCPYS_XLJBXHID and XLXSBJCPYS_DYDJID =:XLXSBJCPYS_DYDJID and XLXSBJCPYS_XXJGID =:XLXSBJCPYS_XXJGID ")]
    public class XLXHCPTXWH : EntityManager
    {
    }

    /// <summary>
    /// 线缆型号附加属性导入的实体：与 XLXHCPTXWH 同表同模块
    /// </summary>
    public class CableModelImportEntity : XLXHCPTXWH
    {
    }

    /// <summary>
    /// 线缆型号附加属性的查询条件：型号、电压等级、附加属性
    /// </summary>
    public class XLXHCPTXWH_M : TBaseNamedQuery
    {
        public XLXHCPTXWH_M()
        {
            this.AddFieldDefs("XLXHID", "型号");
            this.AddFieldDefs("DYDJ", "电压等级");
            this.AddFieldDefs("XLXHFJSX", "附加属性");
        }
    }
}
