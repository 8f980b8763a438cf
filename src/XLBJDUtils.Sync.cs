using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.Entities
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 同步规格替换表：报价单因子调价表（XLXSBJDYZZA）中的规格在规格替换表（XLXSBJXLGGTHB）中没有记录的，
        /// 补一条记录，替换后规格为把 '*' 换成 '×' 的规格
        /// </summary>
        /// <param name="db">数据库</param>
        /// <param name="tSession">当前会话</param>
        public static void SyncXLXSBJXLGGTHB_Batch(TDatabase db, CMISproSession tSession)
        {
            SqlCommandBuilder pSQL = new SqlCommandBuilder(db);
            pSQL.Add("insert into XLXSBJXLGGTHB(XLXSBJXLGGTHB_XLGGID,XLXSBJXLGGTHB_XLGGIDCH)");
            pSQL.Add(" select distinct XLXSBJDYZZA_XLGGID,REPLACE(XLXSBJDYZZA_XLGGID,'*','×') from XLXSBJDYZZA");
            pSQL.Add("  where isnull(XLXSBJDYZZA_XLGGID,' ')<>' '");
            pSQL.Add("    and not exists(select 1 from XLXSBJXLGGTHB where XLXSBJXLGGTHB_XLGGID=XLXSBJDYZZA_XLGGID)");
            db.ExecSQL(pSQL);
        }
    }
}
