/*
 * Callers set the public filter fields before binding. GridDataBind then writes its pivot SQL into
 * EntityTable.QuerySelSql, adds the four parameters, and only after that hands over to the base
 * binding.
 */
using System.Text;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 按产品用途电压等级分类导体材料调材料损耗（XLXSJGBYZZ2）：每个报价材料一行，
    /// 列 TZYZ_JZ01..TZYZ_JZ20 为该调价表、产品用途、电压等级分类、导体材料下各调价因子的值（未设置为0）。
    /// 电压等级分类、导体材料为空时按 ' ' 存取
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ2", Umid = 100860025, IsWorkFlow = false, UseWhr = false)]
    public class TZYZJJ2 : EntityManager
    {
        public string sJGBID = "";
        public string sCPYT = "";
        public string sDYDJFL = "";
        public string sDTCLID = "";
        public bool FromJGCZB = false;

        public override void GridDataBind(GridView grid, CMISproSession session)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("select XLXSBJCL_BJCLID");
            // For i = 3 the loop adds "sum(CASE XLXSJGBYZZ2_YZID WHEN 'JZ03' ... ) as TZYZ_JZ03".
            // Factor ids outside JZ01..JZ20 add nothing, and duplicate rows for one factor are
            // summed.
            for (int i = 1; i <= 20; i++)
                sql.AppendLine(string.Format(",sum(CASE XLXSJGBYZZ2_YZID WHEN 'JZ{0:D2}' THEN XLXSJGBYZZ2_YZZ ELSE 0 END) as TZYZ_JZ{0:D2}", i));
            sql.AppendLine(" from XLXSBJCL");
            sql.AppendLine(" left join XLXSJGBYZZ2 on XLXSJGBYZZ2_BJCLID = XLXSBJCL_BJCLID and XLXSJGBYZZ2_JGBID = :pJGBID and XLXSJGBYZZ2_CPYT = :pCPYT");
            sql.AppendLine("  and XLXSJGBYZZ2_DYDJFL = :pDYDJFL and XLXSJGBYZZ2_DTCLID = :pDTCLID");
            sql.AppendLine(" group by XLXSBJCL_BJCLID order by XLXSBJCL_BJCLID");
            EntityTable.QuerySelSql = sql.ToString();
            Param.Add("pJGBID", sJGBID);
            Param.Add("pCPYT", sCPYT);
            // A blank or whitespace-only filter becomes a single space to match the stored ' ',
            // while a non-blank value is passed untrimmed.
            Param.Add("pDYDJFL", sDYDJFL.Trim().Equals("") ? " " : sDYDJFL);
            Param.Add("pDTCLID", sDTCLID.Trim().Equals("") ? " " : sDTCLID);
            base.GridDataBind(grid, session);
        }
    }
}
