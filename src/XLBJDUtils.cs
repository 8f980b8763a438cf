/*
 * Reads pricing factor values and related quotation settings from the DBERP database. Most methods
 * build a parameterised query with SqlCommandBuilder, run it through OpenDataSet and fold the
 * first result table into a dictionary keyed by trimmed factor id, with values converted by
 * CMISproConvert.StrToFloat. Every factor query keeps only XLXSTZYZ factors of model 'JZJ' that
 * XLXSJGBYZ links to the given price table. The tiered lookups sort rows from most to least
 * specific and keep the first value per factor, so a specific row shadows a general one.
 * GetJGBYZZA runs GetCPMLID and GetZXJMByXLGGID before its own query, while the remaining helpers
 * read single records (some through FillRecord), normalise an option value or load an Excel sheet.
 */
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.Entities
{
    /// <summary>
    ///报价单部分函数
    /// </summary>
    public partial class XLBJDUtils
    {
        #region 获取参数设置表
        /// <summary>
        /// 根据毛利系数获取系数比例值
        /// </summary>
        /// <param name="sJGEJGBID">毛利系数</param>
        /// <returns>参数键值对</returns>        
        public static Dictionary<string, double> GetBaseRates(string sJGEJGBID)
        {
            // Each method looks up the DBERP database and builds its own command, so no command or
            // result set is shared between calls.
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);

            // Rows of XLXSJGBYZZ are joined to XLXSTZYZ on both price table and factor id, and
            // only factors of model 'JZJ' pass.
            pSQL.Add("select XLXSJGBYZZ_YZID,XLXSJGBYZZ_YZZ from XLXSJGBYZZ,XLXSTZYZ ");
            pSQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ_YZID and XLXSTZYZ_MXBH='JZJ' ");
            // The price table argument filters only through this exists clause. A row qualifies
            // when its factor id is listed for sJGEJGBID in XLXSJGBYZ, whatever the row's own
            // XLXSJGBYZZ_JGBID is.
            pSQL.Add(" and exists ( select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID) ");
            pSQL.Add(" order by XLXSJGBYZZ_YZID");

            pSQL.ParamByName("pJGEJGBID").Value = sJGEJGBID;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            Dictionary<string, double> YZZDatabase = new Dictionary<string, double>();
            // When several rows share a factor id, the first row returned keeps its value and
            // later ones are skipped. An empty result gives an empty dictionary.
            for (int ii = 0; ii < ds.Tables[0].Rows.Count; ii++)
            {
                if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ_YZID"].ToString().Trim()))
                {
                    YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ_YZZ"].ToString()));
                }
            }


            return YZZDatabase;
        }

        /// <summary>
        /// 查询报价表价格计算值1:价格表因子,毛利系数=？ and 产品系列=？ and 生产工艺=？ and 表面处理=？ and 订单渠道=？
        /// </summary>
        /// <param name="sJGEJGBID">毛利系数</param>
        /// <param name="sXLXHID">产品系列</param>
        /// <param name="sXLGGID">生产工艺</param>
        /// <param name="sXLBZID">表面处理</param>
        /// <param name="sDYDJID">订货渠道</param>
        /// <returns>参数键值对</returns>        
        public static Dictionary<string, double> GetRatesByGoodsAndGrade(string sJGEJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);

            // The left join translates the row's XLGGID through XLXSBJXLGGTHB. Because the where
            // clause then tests XLXSBJXLGGTHB_XLGGIDCH, rows with no translation entry drop out,
            // just as they would with an inner join.
            pSQL.Add("select XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ from XLXSJGBYZZ1");
            pSQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_YZZ1 on XLXSBJXLGGTHB_YZZ1.XLXSBJXLGGTHB_XLGGID=XLXSJGBYZZ1_XLGGID");
            pSQL.Add(" ,XLXSTZYZ");
            pSQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ1_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ1_YZID and XLXSTZYZ_MXBH='JZJ'");
            pSQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            // Series, surface treatment and channel must all match exactly; there is no fallback
            // to blank values in this lookup.
            pSQL.Add("   and XLXSJGBYZZ1_XLXHID =:pXLXHID  ");
            pSQL.Add("   and XLXSBJXLGGTHB_YZZ1.XLXSBJXLGGTHB_XLGGIDCH=:pXLGGID  ");
            pSQL.Add("   and XLXSJGBYZZ1_XLBZID =:pXLBZID  ");
            pSQL.Add("   and XLXSJGBYZZ1_DYDJID =:pDYDJID  ");
            pSQL.Add(" order by XLXSJGBYZZ1_YZID");

            pSQL.ParamByName("pJGEJGBID").Value = sJGEJGBID;
            pSQL.ParamByName("pXLXHID").Value = sXLXHID;
            // Any '*' in the incoming spec becomes '×' before it is matched against XLGGIDCH, so
            // "3*4" is looked up as "3×4". sXLGGID must not be null, because Replace is called on
            // it.
            pSQL.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
            pSQL.ParamByName("pXLBZID").Value = sXLBZID;
            pSQL.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            Dictionary<string, double> YZZDatabase = new Dictionary<string, double>();
            for (int ii = 0; ii < ds.Tables[0].Rows.Count; ii++)
            {
                // Duplicate factor ids keep the first value returned.
                if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ1_YZID"].ToString().Trim()))
                {
                    YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ1_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ1_YZZ"].ToString()));
                }
            }


            return YZZDatabase;
        }

        

        /// <summary>
        /// 查询毛利系数因子2_产品系列相关
        ///  XLXHID 检查顺序，XLXHID若有值先检查XLXHID+厚度+地区 再检查 XLXHID+厚度 再检查 XLXHID+地区 
        ///					XLXHID若没有值先检查 厚度+地区 再检查 厚度
        ///  厚度若没有值（为0）跳过XLXHID+厚度、厚度，先检查(XLXHID+地区)或者(地区)
        /// </summary>
        /// <param name="sJGEJGBID">毛利系数</param>
        /// <param name="sXSQYID">地区ID</param>
        /// <param name="sXLXHID">产品系列</param>
        /// <param name="fZXJM">厚度</param>
        /// <returns>参数键值对</returns>        
        public static Dictionary<string, double> GetRatesByTypeAndReduction(string sJGEJGBID, string sXSQYID, string sXLXHID, string fZXJM)
        {
            Dictionary<string, double> YZZDatabase = new Dictionary<string, double>();
            YZZDatabase.Clear();

            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select XLXSJGBYZZ3_YZZ,XLXSJGBYZZ3_YZID, ");
            // PX ranks each row by specificity: 1 has both a series and a nonzero thickness, 2 has
            // a series only, 3 has a thickness only and 4 has neither. A single space counts as a
            // blank series.
            pSQL.Add(" case  WHEN XLXSJGBYZZ3_XLXHID<>' ' and XLXSJGBYZZ3_ZXJM<>0 then 1 ");
            pSQL.Add("   WHEN XLXSJGBYZZ3_XLXHID<>' ' and XLXSJGBYZZ3_ZXJM=0 then 2 ");
            pSQL.Add("   WHEN XLXSJGBYZZ3_XLXHID=' ' and XLXSJGBYZZ3_ZXJM<>0 then 3 ");
            pSQL.Add("   WHEN XLXSJGBYZZ3_XLXHID=' ' and XLXSJGBYZZ3_ZXJM=0 then 4 ");
            pSQL.Add("   END AS PX,XLXSJGBYZZ3_XLXHID,XLXSJGBYZZ3_ZXJM ");
            pSQL.Add("   from XLXSJGBYZZ3,XLXSTZYZ ");
            pSQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ3_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ3_YZID and XLXSTZYZ_MXBH='JZJ'");
            pSQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            // Rows are tied to the requested series only through its XLXHB_DTCLID, so rows of
            // other series that share that DTCLID also come back. The loop below does the exact
            // series and thickness checks.
            pSQL.Add("   and XLXSJGBYZZ3_DTCLID=(select XLXHB_DTCLID from XLXHB where XLXHB_XLXHID=:pXLXHID) ");
            pSQL.Add("   and XLXSJGBYZZ3_XSQYID=:pXSQYID ");
            // Ordering by PX first means every tier 1 row is read before any tier 2 row, and so
            // on. The first-wins insert below depends on this order.
            pSQL.Add(" order by PX,XLXSJGBYZZ3_YZID");
            pSQL.ParamByName("pJGEJGBID").Value = (sJGEJGBID);
            pSQL.ParamByName("pXLXHID").Value = (sXLXHID);
            pSQL.ParamByName("pXSQYID").Value = (sXSQYID);
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            // Worked case: factor F has a tier 2 row for this series with value 1.2 and a tier 4
            // row with value 1.0. The tier 2 row is read first, so F maps to 1.2, and ContainsKey
            // then skips the tier 4 row.
            for (int ii = 0; ii < ds.Tables[0].Rows.Count; ii++)
            {
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("1"))
                {
                    // A tier 1 row counts only if both the series and the thickness equal the
                    // arguments. Thickness is compared as converted numbers rather than as text. A
                    // tier 1 row that fails this test leaves the factor open for lower tiers.
                    if (ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_XLXHID"].ToString().Trim().Equals(sXLXHID) && BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_ZXJM"].ToString()) == BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(fZXJM))
                    {
                        if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZID"].ToString().Trim()))
                            YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZZ"].ToString()));
                    }
                }
                // Tier 2 rows ignore thickness and need only the series to match.
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("2"))
                {
                    if (ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_XLXHID"].ToString().Trim().Equals(sXLXHID))
                    {
                        if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZID"].ToString().Trim()))
                            YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZZ"].ToString()));
                    }
                }
                // Tier 3 rows have a blank series, so only the thickness has to match.
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("3"))
                {
                    if (BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_ZXJM"].ToString()) == BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(fZXJM))
                    {
                        if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZID"].ToString().Trim()))
                            YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZZ"].ToString()));
                    }
                }
                // Tier 4 rows are the fallback for any factor still missing and are added without
                // further checks.
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("4"))
                {
                    if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZID"].ToString().Trim()))
                        YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ3_YZZ"].ToString()));
                }
            }
            return YZZDatabase;
        }

        /// <summary>
        /// 查询毛利系数因子4_铁基陶瓷产品系列相关
        ///  产品系列相同且厚度在上下限范围内，检查顺序：订货渠道+XXJGID 再检查 订货渠道 再检查 XXJGID 最后检查两者均无值
        /// </summary>
        /// <param name="sJGEJGBID">毛利系数</param>
        /// <param name="sXLXHID">产品系列</param>
        /// <param name="sDYDJID">订货渠道</param>
        /// <param name="sXXJGID">XXJGID</param>
        /// <param name="fZXJM">厚度</param>
        /// <returns>参数键值对</returns>        
        public static Dictionary<string, double> GetRatesByDegreeRange(string sJGEJGBID, string sXLXHID, string sDYDJID, string sXXJGID, string fZXJM)
        {
            Dictionary<string, double> YZZDatabase = new Dictionary<string, double>();
            YZZDatabase.Clear();

            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_YZID, ");
            // PX ranks rows by which of channel and XXJGID are filled in: 1 has both, 2 has the
            // channel only, 3 has XXJGID only and 4 has neither. A single space counts as blank.
            pSQL.Add(" case  WHEN XLXSJGBYZZ4_DYDJID<>' ' and XLXSJGBYZZ4_XXJGID<>' ' then 1 ");
            pSQL.Add("   WHEN XLXSJGBYZZ4_DYDJID<>' ' and XLXSJGBYZZ4_XXJGID=' ' then 2 ");
            pSQL.Add("   WHEN XLXSJGBYZZ4_DYDJID=' ' and XLXSJGBYZZ4_XXJGID<>' ' then 3 ");
            pSQL.Add("   WHEN XLXSJGBYZZ4_DYDJID=' ' and XLXSJGBYZZ4_XXJGID=' ' then 4 ");
            pSQL.Add("   END AS PX,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID ");
            pSQL.Add("   from XLXSJGBYZZ4,XLXSTZYZ ");
            pSQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ4_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ4_YZID and XLXSTZYZ_MXBH='JZJ'");
            pSQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            pSQL.Add("   and XLXSJGBYZZ4_XLXHID=:pXLXHID ");
            // Thickness must be at least the lower bound. An upper bound of 0 means there is no
            // upper limit. Example with thickness "4": lower 1.5 and upper 0 matches, lower 1.5
            // and upper 2.5 does not, and lower 4 and upper 4 matches because both ends are
            // inclusive.
            pSQL.Add("   and XLXSJGBYZZ4_ZXJMXX<=:pZXJM and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJM) or XLXSJGBYZZ4_ZXJMSX=0)");
            pSQL.Add(" order by PX,XLXSJGBYZZ4_YZID");
            pSQL.ParamByName("pJGEJGBID").Value = (sJGEJGBID);
            pSQL.ParamByName("pXLXHID").Value = (sXLXHID);
            // Only the thickness is sent to the database, as a number. sDYDJID and sXXJGID are
            // never bound and are compared in the loop instead.
            pSQL.ParamByName("pZXJM").Value = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(fZXJM);
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            // The loop uses the same first-wins rule as GetRatesByTypeAndReduction, so the most
            // specific matching row sets each factor.
            for (int ii = 0; ii < ds.Tables[0].Rows.Count; ii++)
            {
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("1"))
                {
                    // A tier 1 row needs both its channel and its XXJGID to equal the arguments
                    // exactly after trimming.
                    if (ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_DYDJID"].ToString().Trim().Equals(sDYDJID) && ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_XXJGID"].ToString().Trim().Equals(sXXJGID))
                    {
                        if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZID"].ToString().Trim()))
                            YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZZ"].ToString()));
                    }
                }
                // A tier 2 row needs only the channel to match.
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("2"))
                {
                    if (ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_DYDJID"].ToString().Trim().Equals(sDYDJID))
                    {
                        if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZID"].ToString().Trim()))
                            YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZZ"].ToString()));
                    }
                }
                // A tier 3 row needs only XXJGID to match.
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("3"))
                {
                    if (ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_XXJGID"].ToString().Trim().Equals(sXXJGID))
                    {
                        if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZID"].ToString().Trim()))
                            YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZZ"].ToString()));
                    }
                }
                // Tier 4 rows are added without checks when no more specific row has supplied the
                // factor.
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("4"))
                {
                    if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZID"].ToString().Trim()))
                        YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ4_YZZ"].ToString()));
                }
            }
            return YZZDatabase;
        }

        /// <summary>
        /// 查询毛利系数因子9_产品系列相关
        ///  XLXHID 检查顺序，XLXHID若有值先检查XLXHID+生产工艺+订货渠道 再检查 XLXHID+生产工艺 再检查 XLXHID+订货渠道 
        ///					XLXHID若没有值先检查 生产工艺+订货渠道 再检查 生产工艺
        ///  生产工艺若没有值（为0）跳过XLXHID+生产工艺、生产工艺，先检查(XLXHID+订货渠道)或者(订货渠道)        
        /// </summary>
        /// <param name="sJGEJGBID">毛利系数</param>
        /// <param name="sXLXHID">产品系列</param>
        /// <param name="sXLGGID">生产工艺</param>
        /// <param name="sDYDJID">订货渠道</param>
        /// <returns>参数键值对</returns>        
        public static Dictionary<string, double> GetRatesByItemAndLevel(string sJGEJGBID, string sXLXHID, string sXLGGID, string sDYDJID)
        {
            Dictionary<string, double> YZZDatabase = new Dictionary<string, double>();
            YZZDatabase.Clear();

            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select XLXSJGBYZZ9_YZZ,XLXSJGBYZZ9_YZID, ");
            // PX ranks rows by whether XLGGID and DYDJID are filled in, from both (1) down to
            // neither (4). A single space counts as blank.
            pSQL.Add(" case  WHEN XLXSJGBYZZ9_XLGGID<>' ' and XLXSJGBYZZ9_DYDJID<>' ' then 1 ");
            pSQL.Add("   WHEN XLXSJGBYZZ9_XLGGID<>' ' and XLXSJGBYZZ9_DYDJID=' ' then 2 ");
            pSQL.Add("   WHEN XLXSJGBYZZ9_XLGGID=' ' and XLXSJGBYZZ9_DYDJID<>' ' then 3 ");
            pSQL.Add("   WHEN XLXSJGBYZZ9_XLGGID=' ' and XLXSJGBYZZ9_DYDJID=' ' then 4 ");
            pSQL.Add("   END AS PX,XLXSJGBYZZ9_XLGGID,XLXSJGBYZZ9_DYDJID ");
            pSQL.Add("   from XLXSJGBYZZ9,XLXSTZYZ ");
            pSQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ9_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ9_YZID and XLXSTZYZ_MXBH='JZJ'");
            pSQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            // The SQL narrows rows only by series. sXLGGID and sDYDJID are matched in the loop,
            // and sXLGGID is compared as given, with no '*' to '×' replacement.
            pSQL.Add("   and XLXSJGBYZZ9_XLXHID=:pXLXHID ");
            pSQL.Add(" order by PX,XLXSJGBYZZ9_YZID");
            pSQL.ParamByName("pJGEJGBID").Value = (sJGEJGBID);
            pSQL.ParamByName("pXLXHID").Value = (sXLXHID);
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            // Because rows are sorted by PX, the first-wins insert lets a spec-and-channel row
            // beat a spec-only row, a spec-only row beat a channel-only row, and a channel-only
            // row beat the blank row.
            for (int ii = 0; ii < ds.Tables[0].Rows.Count; ii++)
            {
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("1"))
                {
                    // A tier 1 row needs both its spec and its channel to match.
                    if (ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_XLGGID"].ToString().Trim().Equals(sXLGGID) && ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_DYDJID"].ToString().Trim().Equals(sDYDJID))
                    {
                        if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZID"].ToString().Trim()))
                            YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZZ"].ToString()));
                    }
                }
                // A tier 2 row needs only the spec to match.
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("2"))
                {
                    if (ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_XLGGID"].ToString().Trim().Equals(sXLGGID))
                    {
                        if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZID"].ToString().Trim()))
                            YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZZ"].ToString()));
                    }
                }
                // A tier 3 row needs only the channel to match.
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("3"))
                {
                    if (ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_DYDJID"].ToString().Trim().Equals(sDYDJID))
                    {
                        if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZID"].ToString().Trim()))
                            YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZZ"].ToString()));
                    }
                }
                // Tier 4 rows are taken unconditionally as the last fallback.
                if (ds.Tables[0].Rows[ii]["PX"].ToString().Trim().Equals("4"))
                {
                    if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZID"].ToString().Trim()))
                        YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZ9_YZZ"].ToString()));
                }
            }
            return YZZDatabase;
        }

        #region 查询产品毛利系数因子A
        /// <summary>
        /// 查询订货渠道
        /// </summary>
        /// <param name="sXLXHID">型号</param>
        /// <param name="sDYDJID">订货渠道</param>
        /// <returns>订货渠道</returns>        
        public static string GetCPMLID(string sXLXHID, string sDYDJID)
        {
            // The method returns an empty string when neither lookup finds a row.
            string _GetCPMLID = string.Empty;
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Clear();
            // The first attempt uses the exact series and channel pair.
            pSQL.Add("select XLXSBJXHML_CPMLID from XLXSBJXHML where XLXSBJXHML_XLXHID=:XLXSBJXHML_XLXHID and XLXSBJXHML_DYDJID=:XLXSBJXHML_DYDJID ");
            pSQL.ParamByName("XLXSBJXHML_XLXHID").Value = sXLXHID;
            pSQL.ParamByName("XLXSBJXHML_DYDJID").Value = sDYDJID;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first returned row is used if several match.
                _GetCPMLID = ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
            {
                // As a fallback, the same command is run again with the channel set to a single
                // space, which selects the blank-channel row for this series.
                pSQL.ParamByName("XLXSBJXHML_XLXHID").Value = sXLXHID;
                pSQL.ParamByName("XLXSBJXHML_DYDJID").Value = " ";
                ds = pDataServer.OpenDataSet(pSQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    _GetCPMLID = ds.Tables[0].Rows[0][0].ToString().Trim();
                }
            }

            return _GetCPMLID;

        }

        /// <summary>
        /// 查询毛利系数因子A_生产工艺与订货渠道相关
        /// </summary>
        /// <param name="sJGEJGBID">毛利系数</param>
        /// <param name="sXLXHID">型号</param>
        /// <param name="sXLGGID">生产工艺</param>
        /// <param name="sDYDJID">销售渠道</param>
        /// <returns>参数键值对</returns>        
        public static Dictionary<string, double> GetJGBYZZA(string sJGEJGBID, string sXLXHID, string sXLGGID, string sDYDJID)
        {
            // The category code comes from GetCPMLID, which already falls back to the blank
            // channel.
            string sCPMLID = GetCPMLID(sXLXHID, sDYDJID);
            Dictionary<string, double> YZZDatabase = new Dictionary<string, double>();
            YZZDatabase.Clear();

            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);

            // The value later bound to XLXSJGBYZZA_XLGGID is the string returned by
            // GetZXJMByXLGGID, not sXLGGID itself. It is an empty string when no XLGGB row
            // matches.
            string s_xlgg = GetZXJMByXLGGID(sXLGGID, sXLXHID);

            // With no category code, no factor query runs and the dictionary stays empty.
            if (!string.IsNullOrEmpty(sCPMLID))
            {
                pSQL.Clear();
                // The LIKE pattern wraps the code in '%', so any XLXSCPML_CPMLIDS containing it as
                // a substring matches. Only the first returned row's XLXSCPML_CPMLID replaces
                // sCPMLID.
                pSQL.Add("select XLXSCPML_CPMLID from  XLXSCPML where XLXSCPML_CPMLIDS like :pCPMLID ");
                pSQL.ParamByName("pCPMLID").Value = "%" + sCPMLID + "%";
                DataSet ds = pDataServer.OpenDataSet(pSQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sCPMLID = ds.Tables[0].Rows[0][0].ToString().Trim();

                    pSQL.Clear();
                    pSQL.Add("select XLXSJGBYZZA_YZZ,XLXSJGBYZZA_YZID ");
                    pSQL.Add("   from XLXSJGBYZZA,XLXSTZYZ ");
                    pSQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZA_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZA_YZID and XLXSTZYZ_MXBH='JZJ'");
                    pSQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
                    // Factor rows must match both the category code found above and the value from
                    // GetZXJMByXLGGID exactly.
                    pSQL.Add("   and XLXSJGBYZZA_CPMLID=:XLXSJGBYZZA_CPMLID and XLXSJGBYZZA_XLGGID=:XLXSJGBYZZA_XLGGID ");
                    pSQL.ParamByName("pJGEJGBID").Value = sJGEJGBID;
                    pSQL.ParamByName("XLXSJGBYZZA_CPMLID").Value = sCPMLID;
                    pSQL.ParamByName("XLXSJGBYZZA_XLGGID").Value = s_xlgg;
                    DataSet ds1 = pDataServer.OpenDataSet(pSQL);
                    // Duplicate factor ids keep the first value returned.
                    for (int ii = 0; ii < ds1.Tables[0].Rows.Count; ii++)
                    {
                        if (!YZZDatabase.ContainsKey(ds1.Tables[0].Rows[ii]["XLXSJGBYZZA_YZID"].ToString().Trim()))
                            YZZDatabase.Add(ds1.Tables[0].Rows[ii]["XLXSJGBYZZA_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds1.Tables[0].Rows[ii]["XLXSJGBYZZA_YZZ"].ToString()));
                    }
                }
            }

            return YZZDatabase;
        }
        #endregion

        #region 查询产品毛利系数因子B
        /// <summary>
        /// 查询毛利系数因子B_陶瓷金属化相关
        /// </summary>
        /// <param name="sJGEJGBID">毛利系数</param>
        /// <param name="fZXJM">厚度</param>
        /// <returns>参数键值对</returns>        
        public static Dictionary<string, double> GetRatesByZxjmRange(string sJGEJGBID, string fZXJM)
        {
            Dictionary<string, double> YZZDatabase = new Dictionary<string, double>();
            YZZDatabase.Clear();

            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);

            pSQL.Add("select XLXSJGBYZZB_YZZ,XLXSJGBYZZB_YZID ");
            pSQL.Add("   from XLXSJGBYZZB,XLXSTZYZ ");
            pSQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZB_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZB_YZID and XLXSTZYZ_MXBH='JZJ'");
            pSQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            // This lookup uses the same inclusive range rule as GetRatesByDegreeRange, with
            // XLXSJGBYZZB_ZXJMS as the lower bound and XLXSJGBYZZB_ZXJMZ as the upper bound, where
            // 0 means open. For example, a row from 0.5 to 0 matches a thickness of "10". No
            // series or channel filter applies.
            pSQL.Add("   and XLXSJGBYZZB_ZXJMS<=:pZXJM and ((XLXSJGBYZZB_ZXJMZ<>0 and XLXSJGBYZZB_ZXJMZ>=:pZXJM) or XLXSJGBYZZB_ZXJMZ=0)");
            pSQL.ParamByName("pJGEJGBID").Value = (sJGEJGBID);
            pSQL.ParamByName("pZXJM").Value = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(fZXJM);
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            // Overlapping ranges can return the same factor more than once; the first value
            // returned wins.
            for (int ii = 0; ii < ds.Tables[0].Rows.Count; ii++)
            {
                if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZB_YZID"].ToString().Trim()))
                    YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZB_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZB_YZZ"].ToString()));
            }

            return YZZDatabase;
        }
        #endregion

        #region 查询产品毛利系数因子C
        /// <summary>
        /// 查询毛利系数因子C_电阻相关
        /// </summary>
        /// <param name="sJGEJGBID">毛利系数</param>
        /// <param name="sXLXHID">产品型号</param>
        /// <param name="sDYDJID">订货渠道</param>
        /// <param name="sZXJM">厚度</param>
        /// <returns>参数键值对</returns>        
        public static Dictionary<string, double> GetRatesByCategoryAndZxjm(string sJGEJGBID, string sXLXHID, string sDYDJID, string sZXJM)
        {
            Dictionary<string, double> YZZDatabase = new Dictionary<string, double>();
            YZZDatabase.Clear();

            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);

            pSQL.Add("select XLXSJGBYZZC_YZZ,XLXSJGBYZZC_YZID ");
            pSQL.Add("   from XLXSJGBYZZC,XLXSTZYZ ");
            // Thickness must equal XLXSJGBYZZC_ZXJM exactly, and it is bound as the raw string
            // rather than converted by StrToFloat.
            pSQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZC_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZC_YZID and XLXSTZYZ_MXBH='JZJ' and XLXSJGBYZZC_ZXJM=:pZXJM ");
            pSQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            // A row qualifies only if XLXSBJCPYS has an entry for this series and channel whose
            // XXJGID equals the row's XLXSJGBYZZC_CPTX.
            pSQL.Add("   and exists(select 1 from XLXSBJCPYS where XLXSBJCPYS_XLJBXHID=:pXLXHID and XLXSBJCPYS_DYDJID=:pDYDJID  and XLXSBJCPYS_XXJGID =XLXSJGBYZZC_CPTX  )");
            pSQL.ParamByName("pJGEJGBID").Value = (sJGEJGBID);
            pSQL.ParamByName("pXLXHID").Value = (sXLXHID);
            pSQL.ParamByName("pDYDJID").Value = (sDYDJID);
            pSQL.ParamByName("pZXJM").Value = (sZXJM);
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            for (int ii = 0; ii < ds.Tables[0].Rows.Count; ii++)
            {
                // Unlike the other lookups, duplicates are added together. Two rows for factor F
                // with values 0.1 and 0.2 give F = 0.3, subject to double rounding.
                if (!YZZDatabase.ContainsKey(ds.Tables[0].Rows[ii]["XLXSJGBYZZC_YZID"].ToString().Trim()))
                    YZZDatabase.Add(ds.Tables[0].Rows[ii]["XLXSJGBYZZC_YZID"].ToString().Trim(), BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZC_YZZ"].ToString()));
                else
                    YZZDatabase[ds.Tables[0].Rows[ii]["XLXSJGBYZZC_YZID"].ToString().Trim()] += BraraRia.N_MISPRO.Utility.CMISproConvert.StrToFloat(ds.Tables[0].Rows[ii]["XLXSJGBYZZC_YZZ"].ToString());
            }
            return YZZDatabase;
        }
        #endregion

        #endregion

        /// <summary>
        /// 报价数量单位（选项BJU003）：选项值去空格，未设置时为价格计算的基本单位M
        /// </summary>
        /// <param name="sBJU003">选项BJU003的值</param>
        /// <returns>报价数量单位</returns>
        public static string GetDefaultBJU003(string sBJU003)
        {
            // A null or all-space option becomes "M", and " T " becomes "T".
            string sJLDW = (sBJU003 ?? "").Trim();
            return sJLDW.Equals("") ? "M" : sJLDW;
        }

        /// <summary>
        /// 规格的主芯截面：规格按型号的规格解读规则关联截面组合表，取主芯截面
        /// </summary>
        /// <param name="sXLGGID">规格</param>
        /// <param name="sXLXHID">型号</param>
        /// <returns>主芯截面，未找到时为空串</returns>
        public static string GetZXJMByXLGGID(string sXLGGID, string sXLXHID)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select XLDTJMZHB_DTJM1 from XLGGB ");
            pSQL.Add("  left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
            // The '*' to '×' replacement happens inside the SQL here, so callers may pass either
            // form.
            pSQL.Add(" where XLGGB_XLGGID=REPLACE(:pXLGGID,'*','×') ");
            // When the series has no XLXHB row or its rule is null, the subquery yields null and
            // isnull substitutes '0'.
            pSQL.Add("   and XLGGB_XLGGJDGZ=isnull((select XLXHB_XLGGJDGZ from XLXHB where XLXHB_XLXHID=:pXLXHID),'0') ");
            pSQL.ParamByName("pXLGGID").Value = sXLGGID;
            pSQL.ParamByName("pXLXHID").Value = sXLXHID;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            // An unmatched spec returns an empty string. A spec row with no matching XLDTJMZHB row
            // yields DBNull, which ToString also turns into an empty string.
            if (ds.Tables[0].Rows.Count == 0) return "";
            return ds.Tables[0].Rows[0][0].ToString().Trim();
        }

        /// <summary>
        /// 因子信息：调价因子表中该因子编码的记录（按调价表排序取第一条）
        /// </summary>
        /// <param name="sYZID">因子编码</param>
        /// <returns>因子记录，未找到时各字段为空串</returns>
        public static PriceFactorRecord GetYZXXByYZID(string sYZID)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            // One factor id may appear under several price tables. Ordering by XLXSTZYZ_JGBID
            // makes the first row the one with the lowest price table id.
            pSQL.Add("select XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_YZID=:pYZID order by XLXSTZYZ_JGBID");
            pSQL.ParamByName("pYZID").Value = sYZID;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            PriceFactorRecord record = new PriceFactorRecord();
            // With no row, the record is returned exactly as constructed.
            if (ds.Tables[0].Rows.Count > 0)
            {
                record.XLXSTZYZ_JGBID = ds.Tables[0].Rows[0]["XLXSTZYZ_JGBID"].ToString().Trim();
                record.XLXSTZYZ_YZID = ds.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                record.XLXSTZYZ_YZMC = ds.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim();
            }
            return record;
        }

        /// <summary>
        /// 读取Excel文件：第一行为列名
        /// </summary>
        /// <param name="sPath">文件路径</param>
        /// <param name="iSheet">工作表序号</param>
        /// <param name="sColumns">未使用</param>
        /// <returns>首表为该工作表数据的数据集</returns>
        public static DataSet ReadFromExcelFile(string sPath, int iSheet, string sColumns)
        {
            string sError = "";
            // The true argument makes the first sheet row supply the column names. sColumns is not
            // passed on.
            DataSet ds = TExcelData.ReadExcel_NPOI(sPath, iSheet, true, ref sError);
            // Any error text reported by the reader is raised as a plain Exception instead of
            // returning a partial DataSet.
            if (!sError.Equals("")) throw new System.Exception(sError);
            return ds;
        }

        /// <summary>
        /// 价格表信息：价格表目录中该价格表、该模型编号的记录
        /// </summary>
        /// <param name="sJGBID">价格表</param>
        /// <param name="sMXBH">模型编号</param>
        /// <returns>价格表记录，未找到时各字段为空串</returns>
        public static JGBMLXX GetXLXSJGBXX(string sJGBID, string sMXBH)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select XLXSJGB_JGBID,XLXSJGB_MXBH,XLXSJGB_TJYS,XLXSJGB_JJLY,XLXSJGB_BJLY,XLXSJGB_WSJGJSLY,XLXSJGB_ZZSL,XLXSJGB_JSBLFS from XLXSJGB where XLXSJGB_JGBID=:pJGBID and XLXSJGB_MXBH=:pMXBH");
            pSQL.ParamByName("pJGBID").Value = sJGBID;
            pSQL.ParamByName("pMXBH").Value = sMXBH;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            // Each selected column is copied into the JGBMLXX property of the same name, ignoring
            // case.
            return FillRecord(new JGBMLXX(), ds);
        }

        /// <summary>
        /// 报价参数设置：该模块的 XLXSBJPZ 记录
        /// </summary>
        /// <param name="iMDID">模块编号</param>
        /// <returns>参数设置，未找到时各字段为空串</returns>
        public static XLXSBJPZXX GetXLXSBJPZXX(int iMDID)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            // All columns are selected, so every column that has a same-named property on
            // XLXSBJPZXX is filled, and the others are ignored.
            pSQL.Add("select * from XLXSBJPZ where XLXSBJPZ_MDID=:pMDID");
            pSQL.ParamByName("pMDID").Value = iMDID;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            return FillRecord(new XLXSBJPZXX(), ds);
        }

        /// <summary>
        /// 记录赋值：首行各列的值（去空格）写入记录中同名的属性，无行时记录保持原值
        /// </summary>
        private static T FillRecord<T>(T record, DataSet ds)
        {
            // Only the first row is used. With no rows, the record passed in is returned
            // unchanged.
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataColumn column in ds.Tables[0].Columns)
                {
                    // Properties are found by column name among public instance members, ignoring
                    // case, so XLXSJGB_JGBID maps to a property spelled Xlxsjgb_Jgbid as well.
                    System.Reflection.PropertyInfo property = typeof(T).GetProperty(column.ColumnName,
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                    // Each value is written as a trimmed string, and DBNull becomes an empty
                    // string. Columns with no matching property are skipped silently.
                    if (property != null) property.SetValue(record, ds.Tables[0].Rows[0][column].ToString().Trim(), null);
                }
            }
            return record;
        }
    }
}
