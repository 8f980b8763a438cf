/*
 * Keeps cable spec data in step and resolves standard codes for imports. One method fills missing
 * spec-replacement rows with a single insert-select. One reads the default standard from the
 * quotation settings. One maps an imported standard code or type name to a standard code and falls
 * back on that default when the input is blank.
 */
using System;
using System.Collections.Generic;
using System.Data;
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
            // distinct reduces a spec that appears in many factor rows to one inserted row, and
            // its replacement swaps every '*', so 3*2.5 gets 3×2.5.
            pSQL.Add(" select distinct XLXSBJDYZZA_XLGGID,REPLACE(XLXSBJDYZZA_XLGGID,'*','×') from XLXSBJDYZZA");
            // Comparing isnull(..., ' ') with ' ' leaves out null and blank specs alike.
            pSQL.Add("  where isnull(XLXSBJDYZZA_XLGGID,' ')<>' '");
            // not exists lets repeated runs add only specs that are still missing, and rows
            // already in the table are left unchanged.
            pSQL.Add("    and not exists(select 1 from XLXSBJXLGGTHB where XLXSBJXLGGTHB_XLGGID=XLXSBJDYZZA_XLGGID)");
            db.ExecSQL(pSQL);
        }

        /// <summary>
        /// 默认标准：报价参数设置（XLXSBJPZ，按模块编号取第一条）中的默认线缆标准
        /// </summary>
        /// <returns>默认标准编码，未设置时为空串</returns>
        public static string GetDefaultXLBZID()
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            // Ordering by the module id makes the row with the lowest XLXSBJPZ_MDID the one read;
            // with no rows the method returns an empty string.
            pSQL.Add("select XLXSBJPZ_MRXLBZID from XLXSBJPZ order by XLXSBJPZ_MDID");
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            return ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString().Trim() : "";
        }

        /// <summary>
        /// 标准编码：导入的标准为空时取默认标准；是标准编码时即该编码；是标准类型名称时取该类型的标准编码
        /// </summary>
        /// <param name="sBZ">导入的标准（编码或类型名称）</param>
        /// <param name="sDefaultXLBZID">默认标准编码</param>
        /// <param name="dicBZ">标准编码 → 标准类型名称</param>
        /// <returns>标准编码，无法确定时为空串</returns>
        public static string GetBZXLZBZID(string sBZ, string sDefaultXLBZID, Dictionary<string, string> dicBZ)
        {
            string sKey = (sBZ ?? "").Trim();
            // A blank or null input gives the default, and a null default gives an empty string.
            if (sKey.Equals("")) return sDefaultXLBZID ?? "";
            // Codes are tried before type names, so a text that equals one standard's code and
            // another's type name resolves to the code; both comparisons ignore case.
            foreach (KeyValuePair<string, string> kv in dicBZ)
                if (kv.Key.Equals(sKey, StringComparison.OrdinalIgnoreCase)) return kv.Key;
            foreach (KeyValuePair<string, string> kv in dicBZ)
                if (kv.Value.Equals(sKey, StringComparison.OrdinalIgnoreCase)) return kv.Key;
            return "";
        }
    }
}
