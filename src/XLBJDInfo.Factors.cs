/*
 * Reads which factors of a price table carry the FGQCP flag, returned as id-to-name pairs ordered
 * by id.
 */
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 价格表的 FGQCP 因子：该价格表所列（XLXSJGBYZ）且调价因子标记 XLXSTZYZ_FGQCP='Y' 的因子
        /// </summary>
        /// <param name="sJGBID">价格表</param>
        /// <returns>因子编码 -> 因子名称</returns>
        public static Dictionary<string, string> GetJGBFGQCPYZ(string sJGBID)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select XLXSTZYZ_YZID,XLXSTZYZ_YZMC from XLXSTZYZ ");
            // isnull turns a missing flag into 'N', so only rows flagged 'Y' explicitly pass; a
            // table with no match gives an empty dictionary.
            pSQL.Add(" where isnull(XLXSTZYZ_FGQCP,'N')='Y' ");
            pSQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pJGBID and XLXSJGBYZ_YZID=XLXSTZYZ_YZID) ");
            pSQL.Add(" order by XLXSTZYZ_YZID");
            pSQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string sYZID = dr["XLXSTZYZ_YZID"].ToString().Trim();
                // Keeps the first name when an id comes back more than once, which trimming makes
                // possible for ids that differ only in trailing spaces.
                if (!dic.ContainsKey(sYZID))
                    dic.Add(sYZID, dr["XLXSTZYZ_YZMC"].ToString().Trim());
            }
            return dic;
        }
    }
}
