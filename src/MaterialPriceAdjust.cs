using System.Text;

namespace BraraRia.Entities
{
    /// <summary>
    /// 材料行情: the material price subqueries of the material cost trace (MaterialCostListPage), joined
    /// there as curbjdhq on XLXSBJCL_BJCLID. Each gives at most one row per material with
    /// XLXSBJCL_BJCLID, CLJG (untaxed) and HSJG (taxed), and uses only the page's parameters
    /// (:pBJDID, :pBJRQ, :pBJFLID, :pJGBID and the four product ids).
    /// </summary>
    public class MaterialPriceAdjust
    {
        /// <summary>
        /// 报价单行情: the market prices (XLXSCLHQ) of the quotation's material price table
        /// (XLXSBJD_CLHQJGBID), read as UpdateCLSH reads a price table's prices: one row per material.
        /// </summary>
        public static StringBuilder GetBJDHQSql()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" select XLXSCLHQ_BJCLID as XLXSBJCL_BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
            sb.Append("   from XLXSCLHQ,XLXSBJD");
            sb.Append("  where XLXSBJD_BJDID=:pBJDID and XLXSCLHQ_JGBID=XLXSBJD_CLHQJGBID ");
            return sb;
        }

        /// <summary>
        /// 报价日行情: the market prices of the price table valid on the quotation date, the row with the
        /// latest start (YXQS) on or before it whose end (YXQZ) is on or after it or open, as the page's
        /// own XLXSWLHQ lookups pick them. An end of 1900-01-01 is open too: the price table's own rows are
        /// written so (PriceAdjustFactorList.InsertHQB).
        /// </summary>
        public static StringBuilder GetBJRHQSql()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" select XLXSCLHQ_BJCLID as XLXSBJCL_BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
            sb.Append("   from XLXSCLHQ,");
            sb.Append("   (");
            sb.Append("    select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS");
            sb.Append("      from XLXSCLHQ");
            sb.Append("     where XLXSCLHQ_JGBID=:pJGBID");
            sb.Append("       and XLXSCLHQ_YXQS<=:pBJRQ and (XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ='1900-01-01')");
            sb.Append("     group by XLXSCLHQ_BJCLID");
            sb.Append("   ) hq");
            sb.Append("  where XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=BJCLID and XLXSCLHQ_YXQS=maxYXQS ");
            return sb;
        }

        /// <summary>
        /// 铜铝价行情 of a JGE price table: the copper material gets the quotation's copper price and the
        /// aluminium material its aluminium price, in both columns. The arguments are what the opener passes
        /// from the settings (XLXSBJPZ_TBJCLID, XLXSBJPZ_LBJCLID) and the quotation (XLXSBJD_TJ, XLXSBJD_LJ);
        /// the SQL reads them there by :pBJDID instead of taking the values into its text.
        /// </summary>
        public static StringBuilder GetJGEHQSql(bool bHSBZ, string sTBJCLID, string sLBJCLID, string sTJ, string sLJ)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" select XLXSBJPZ_TBJCLID as XLXSBJCL_BJCLID,XLXSBJD_TJ as CLJG,XLXSBJD_TJ as HSJG");
            sb.Append("   from XLXSBJPZ,XLXSBJD");
            sb.Append("  where XLXSBJPZ_MDID=100860000 and XLXSBJD_BJDID=:pBJDID");
            sb.Append(" union all");
            sb.Append(" select XLXSBJPZ_LBJCLID as XLXSBJCL_BJCLID,XLXSBJD_LJ as CLJG,XLXSBJD_LJ as HSJG");
            sb.Append("   from XLXSBJPZ,XLXSBJD");
            sb.Append("  where XLXSBJPZ_MDID=100860000 and XLXSBJD_BJDID=:pBJDID ");
            return sb;
        }
    }
}
