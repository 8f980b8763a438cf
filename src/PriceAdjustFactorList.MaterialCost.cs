/*
 * Recomputes the cost columns XLXSCLQD_JGBWSCB and XLXSCLQD_JGBHSCB for XLXSCLQD rows reached from
 * the XLXSJGBMX rows of one sJGBID. It does this by generating MERGE statements with one term per
 * column listed in XLJGCZBLM. When SJCSJ is set, UpdateCLSH first checks that paired materials in
 * XLXSBJCLWL carry one price, then caches XLXSCLHQ prices, then walks each distinct
 * JGCZBID/JGCZBBBID pair. Pairs of type 'B' get one plain sum over every column. Other pairs get
 * their BJHQ '1' columns first and, when any BJHQ '2' material exists, a second pass adds BJHQ '2'
 * columns priced from XLXSWLHQ. The passed SqlCommandBuilder is cleared and reused for each
 * statement, and NeedJGBJJFP decides which XLXSWLHQ rows that second pass reads.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;

namespace BraraRia.Entities
{
    public partial class PriceAdjustFactorList : OperationBase
    {
        /// <summary>
        /// Updates the cost columns for every distinct JGCZBID/JGCZBBBID pair found under sJGBID.
        /// sLX narrows which XLJGCZBLM columns are priced: "QTCLSH" and "DTCLSH" add opposite
        /// filters and any other value adds none. A nonzero maxXH limits the work to XLXSJGBMX rows
        /// whose XH is above it. The method returns nothing and reports a price conflict by
        /// throwing before any MERGE is executed. All statements run through dberp, and SQL is
        /// overwritten each time, so callers should not rely on its earlier text.
        /// </summary>
        public static void UpdateCLSH(TDatabase dberp, SqlCommandBuilder SQL, string sJGBID, string sLX, double maxXH)
        {
            // SJCSJ becomes true as soon as any XLXSBJCL row has BJHQ '2'. The test covers the
            // whole table, not just sJGBID. It switches on both the price-consistency check below
            // and, through bJiaGongBJ, the second pricing pass later on.
            bool SJCSJ = false;
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_BJHQ='2'")))
                SJCSJ = true;

            string sczbid = "";
            string sczbbbid = "";
            string sczblx = "";
            string JGBHQ = "JGBHQ";

            // bJiaGongBJ copies SJCSJ and drives three things that must stay in step: the 1.0 seed
            // added to the BJHQ '1' sums, the second pass that strips that seed with abs(...)-1.0,
            // and whether that pass runs at all.
            bool bJiaGongBJ = SJCSJ;
            if (SJCSJ)
            {
                SQL.Clear();
                SQL.Add(" select XLXSBJCLWL_WLID,A.WL_MC as WLMC,XLXSBJCLWL_JGYWLID,B.WL_MC as JGYWLMC ");
                SQL.Add(" from XLXSBJCLWL ");
                SQL.Add(" left join WL A on A.WL_WLID = XLXSBJCLWL_WLID ");
                SQL.Add(" left join WL B on B.WL_WLID = XLXSBJCLWL_JGYWLID ");
                SQL.Add(" where XLXSBJCLWL_JGYWLID <> '-' ");
                // Each returned row pairs a material WLID with its JGYWLID; rows whose JGYWLID is
                // '-' are excluded, and the A and B joins only supply names for the error message.
                System.Data.DataSet ds = dberp.OpenDataSet(SQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //半卡价格都是最新价格，因此获取半卡管理中物料最新价格
                    Dictionary<string, double> wlhqKvp = new Dictionary<string, double>();
                    string bjrmc = "";
                    SQL.Clear();
                    SQL.Add(" select WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG ");
                    SQL.Add(" from XLXSWLHQ, ");
                    // The inner query finds, per WLID, the latest XLXSWLHQ_YXQS among general rows
                    // (JGBID ' ') valid today, meaning YXQS is not after today and YXQZ is not
                    // before today or is null; the outer query then returns the row or rows
                    // carrying that start date.
                    SQL.Add(" (select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS ");
                    SQL.Add(" from XLXSWLHQ where XLXSWLHQ_JGBID=' ' ");
                    SQL.Add(" and XLXSWLHQ_YXQS<=:pBJRQ and (XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null) ");
                    SQL.Add(" group by XLXSWLHQ_WLID ");
                    SQL.Add(" ) wlhq ");
                    SQL.Add(" where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS ");
                    // Today's date is passed as text in the current culture's short date format,
                    // and the same value serves both :pBJRQ references in the query.
                    SQL.ParamByName("pBJRQ").Value = DateTime.Now.ToShortDateString().Trim();
                    System.Data.DataSet wlhqds = dberp.OpenDataSet(SQL);
                    if (wlhqds.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow wlhqdr in wlhqds.Tables[0].Rows)
                        {
                            string wlid = wlhqdr["WLID"].ToString().Trim();
                            // If several rows share the latest start date for one WLID, only the
                            // first one read is kept, so the HSJG used in the comparison then
                            // depends on row order.
                            if (!wlhqKvp.ContainsKey(wlid))
                            {
                                wlhqKvp.Add(wlid, CMISproConvert.StrToFloat(wlhqdr["XLXSWLHQ_HSJG"].ToString().Trim()));
                            }
                        }
                    }

                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        string wlid1 = dr["XLXSBJCLWL_WLID"].ToString().Trim();
                        double wlhqjg1 = 0;
                        if (wlhqKvp.ContainsKey(wlid1))
                            wlhqjg1 = wlhqKvp[wlid1];
                        string wlid2 = dr["XLXSBJCLWL_JGYWLID"].ToString().Trim();
                        double wlhqjg2 = 0;
                        if (wlhqKvp.ContainsKey(wlid2))
                            wlhqjg2 = wlhqKvp[wlid2];

                        // A zero price counts as missing and never triggers the error; only two
                        // nonzero, different prices do. Example: prices 5.2 and 5.3 throw, 5.2 and
                        // 0 pass, 5.2 and 5.2 pass. The comparison is exact double equality on
                        // values parsed by StrToFloat.
                        if (wlhqjg1 != wlhqjg2 && (wlhqjg1 != 0 && wlhqjg2 != 0))
                        {
                            // The message gives the first material's id, name and price and the
                            // paired material's name and price; throwing here ends the method
                            // before any MERGE has been executed.
                            throw new Exception("【" + wlid1 + "|" + dr["WLMC"].ToString().Trim() + "|" + wlhqjg1
                                + "】与【" + dr["JGYWLMC"].ToString().Trim() + "|" + wlhqjg2 + "】存在加工关系，但价格不一致，无法计算，请检查物料行情数据"
                                + bjrmc + "！");
                        }
                    }
                }
            }

            // The pair query built here is only executed further down into ds1; the price cache in
            // between uses its own builder so this text survives.
            SQL.Clear();
            //半卡比价明细
            SQL.Add("select distinct XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLJGCZBML_CZBLX");
            SQL.Add(" from XLXSJGBMX");
            SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID");
            SQL.Add("                    and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID");
            SQL.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID");
            SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID");
            // Only XLXSCLQD rows with a nonblank JGCZBID and WPID 'ZZZZ' qualify, and only
            // XLXSJGBMX rows with SYXH 0; distinct collapses them to one row per
            // JGCZBID/JGCZBBBID/CZBLX combination.
            SQL.Add("   and isnull(XLXSCLQD_JGCZBID,' ')<>' ' and XLXSCLQD_WPID='ZZZZ'");
            SQL.Add("   and XLXSJGBMX_SYXH=0 ");
            // maxXH 0 means no lower bound; any other value restricts to XLXSJGBMX_XH greater than
            // it, so maxXH 12 processes rows numbered 13 and above.
            if (maxXH != 0)
            {
                SQL.Add(" and XLXSJGBMX_XH > :pmaxXH");
                SQL.ParamByName("pmaxXH").Value = maxXH;
            }
            SQL.Add(" order by XLXSCLQD_JGCZBID");
            SQL.ParamByName("pJGBID").Value = sJGBID;

            // Both dictionaries are keyed by BJCLID and filled together, so they always hold the
            // same keys. They stay empty when SJCSJ is false, which makes the generated SQL read
            // XLXSWLHQ prices unchanged.
            Dictionary<string, double> dic_bjclhqZXJG = new Dictionary<string, double>();
            Dictionary<string, double> dic_bjclhqZXJG_WS = new Dictionary<string, double>();
            if (SJCSJ)
            {
                // A separate builder is needed because SQL already holds the pending pair query,
                // which Clear would wipe.
                SqlCommandBuilder wlhqSQL = new SqlCommandBuilder(dberp);
                // Only XLXSCLHQ rows of this sJGBID are kept, and only those whose BJCLID is named
                // as XLXSBJCL_JGYBJCLID by some XLXSBJCL row; the left join plus the nonblank
                // filter acts as an inner join.
                wlhqSQL.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,isnull(JGYBJCLID,' ') as JGYBJCLID ");
                wlhqSQL.Add(" from XLXSCLHQ ");
                wlhqSQL.Add(" left join ( ");
                wlhqSQL.Add(" select distinct XLXSBJCL_JGYBJCLID as JGYBJCLID  ");
                wlhqSQL.Add(" from XLXSBJCL where isnull(XLXSBJCL_JGYBJCLID,' ')<>' '");
                wlhqSQL.Add(" ) a  on JGYBJCLID=XLXSCLHQ_BJCLID");
                wlhqSQL.Add(" where XLXSCLHQ_JGBID=:pJGBID ");
                wlhqSQL.Add(" and isnull(JGYBJCLID,' ') <> ' ' ");
                wlhqSQL.ParamByName("pJGBID").Value = sJGBID;
                System.Data.DataSet wlhqds = dberp.OpenDataSet(wlhqSQL);
                if (wlhqds.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow wlhqdr in wlhqds.Tables[0].Rows)
                    {
                        // The first row read for each BJCLID wins and later duplicates are
                        // skipped, which keeps both Add calls from throwing on a repeated key.
                        if (!dic_bjclhqZXJG.ContainsKey(wlhqdr["XLXSCLHQ_BJCLID"].ToString().Trim()))
                        {
                            dic_bjclhqZXJG.Add(wlhqdr["XLXSCLHQ_BJCLID"].ToString().Trim(), CMISproConvert.StrToFloat(wlhqdr["XLXSCLHQ_HSJG"].ToString().Trim()));
                            dic_bjclhqZXJG_WS.Add(wlhqdr["XLXSCLHQ_BJCLID"].ToString().Trim(), CMISproConvert.StrToFloat(wlhqdr["XLXSCLHQ_WSJG"].ToString().Trim()));
                        }
                    }
                }
            }

            // ds1 holds one row per pair; the loop takes them in JGCZBID order, and each iteration
            // issues its own statements through dberp.
            System.Data.DataSet ds1 = dberp.OpenDataSet(SQL);
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                // sczbid, sczbbbid and sczblx are reassigned for each pair and feed the column
                // query and every :pJGCZBID/:pJGCZBBBID binding that follows.
                sczbid = ds1.Tables[0].Rows[i]["XLXSCLQD_JGCZBID"].ToString().Trim();
                sczbbbid = ds1.Tables[0].Rows[i]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                sczblx = ds1.Tables[0].Rows[i]["XLJGCZBML_CZBLX"].ToString().Trim();
                // iHQ1 and iHQ2 record whether the pair has any BJHQ '1' or any BJHQ '2' column;
                // the scan over ds2 below stops as soon as both are set.
                int iHQ1 = 0;//是否行情一
                int iHQ2 = 0;//是否行情二
                string sCLQDL = "";
                string sCLBJHQ = "";
                string bjrcl = "";
                //获取明细中的所有材料清单并判断明细中是否只包含行情一的类别
                SQL.Clear();
                // ds2 lists the columns (CLQDL) of this pair. BJHQ defaults to '1' when no
                // XLXSBJCL row matches, so unmatched columns are priced in the BJHQ '1' pass.
                // BJRCLCB defaults to 'N'. Every later loop walks these rows in CLQDL order to
                // emit one term per column.
                SQL.Add("select XLJGCZBLM_CLQDL,isnull(XLXSBJCL_BJHQ,'1') as XLXSBJCL_BJHQ,isnull(XLJGCZBLM_BJRCLCB,'N') as XLJGCZBLM_BJRCLCB ");
                SQL.Add(" from XLJGCZBLM");
                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                SQL.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID");
                SQL.Add("   and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                SQL.Add("   and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                // "QTCLSH" keeps columns not classed 'DTCL' whose XLJGCZBLM_CZBLMMC contains
                // neither 铜 nor 铝, or whose BJCLID is one of the three listed ids. "DTCLSH" keeps
                // only the 'DTCL' columns whose name contains either one. Any other sLX keeps
                // every column.
                if (sLX == "QTCLSH")
                {
                    SQL.Add(" and isnull(XLJGCZBLM_XLCLZLID,' ') <> 'DTCL' and (XLXSBJCL_BJCLID in('BJCL420000','HTCL_L-01','HTCL_LW-01') or (XLJGCZBLM_CZBLMMC not like '%铜%' and XLJGCZBLM_CZBLMMC not like '%铝%') )  ");
                }
                if (sLX == "DTCLSH")
                {
                    SQL.Add(" and isnull(XLJGCZBLM_XLCLZLID,' ') = 'DTCL' and  (XLJGCZBLM_CZBLMMC  like '%铜%' or XLJGCZBLM_CZBLMMC  like '%铝%') ");
                }
                SQL.Add(" order by XLJGCZBLM_CLQDL");
                SQL.ParamByName("pJGCZBID").Value = sczbid;
                SQL.ParamByName("pJGCZBBBID").Value = sczbbbid;
                System.Data.DataSet ds2 = dberp.OpenDataSet(SQL);
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (sCLBJHQ.Equals("1"))
                    {
                        iHQ1 = 1;
                    }
                    if (sCLBJHQ.Equals("2"))
                    {
                        iHQ2 = 1;
                    }
                    if (1 == iHQ1 && 1 == iHQ2)
                    {
                        break;
                    }
                }
                // For type 'B' the whole cost comes from one MERGE that prices every column from
                // XLXSCLHQ regardless of BJHQ; continue then skips the two-pass logic below.
                if (sczblx.Equals("B"))
                {
                    //表比表计算均价
                    SQL.Clear();
                    SQL.Add(" merge into XLXSCLQD a ");
                    SQL.Add(" using  ");
                    SQL.Add(" (");
                    SQL.Add("  select XLJGCZBLM_JGCZBID as JGCZBID, XLJGCZBLM_JGCZBBBID as JGCZBBBID,");
                    for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                    {
                        sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                        // Each column contributes two aggregates, CLJGn from WSJG and HSJGn from
                        // HSJG. The suffix n is CLQDL with 第 and 列 removed, so 第3列 gives CLJG3. A
                        // column whose BJRCLCB is 'Y' is multiplied by 0, and a missing XLXSCLHQ
                        // row counts as 0, so both add nothing.
                        SQL.Add(String.Format(" sum(case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end ) as CLJG{1},", sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")));
                        SQL.Add(String.Format(" sum(case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end ) as HSJG{1},", sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")));
                    }
                    // The literal MJBZ column closes the comma-terminated select list built by the
                    // loop, which is why it must come last.
                    SQL.Add("   ' ' as MJBZ ");
                    SQL.Add("  from XLJGCZBLM ");
                    SQL.Add("  left join XLXSCLHQ on XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.Add("  where XLJGCZBLM_JGCZBID=:pJGCZBID");
                    SQL.Add("    and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                    SQL.Add("    and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    // Grouping by the pair collapses all columns into a single source row, so
                    // every XLXSCLQD row of the pair uses the same CLJGn/HSJGn prices and only its
                    // own quantities differ.
                    SQL.Add("  group by XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID");
                    SQL.Add("   ) b ");
                    SQL.Add(" on( ");
                    // The ON clause ties every target row of this pair to that one source row;
                    // since the source has a single row, no target row can match more than once.
                    SQL.Add("  a.XLXSCLQD_JGCZBID=:pJGCZBID and a.XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    SQL.Add(" and a.XLXSCLQD_JGCZBID=b.JGCZBID and a.XLXSCLQD_JGCZBBBID=b.JGCZBBBID ");
                    SQL.Add(" ) ");
                    SQL.Add(" when matched then update set a.XLXSCLQD_JGBWSCB= ");
                    SQL.Add(" ( ");
                    for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                    {
                        sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                        // Each term is quantity × price × (1 + SHLn/100) × CLJGBLn and ends with
                        // +, so the closing "0)" completes the expression. Example: SL3=10,
                        // CLJG3=20, SHL3=5 and CLJGBL3=1 give 10 × 20 × 1.05 × 1 = 210.
                        SQL.Add(String.Format("a.XLXSCLQD_SL{0}*b.CLJG{0}*(1+a.XLXSCLQD_SHL{0}/100)*a.XLXSCLQD_CLJGBL{0}+", sCLQDL.Replace("第", "").Replace("列", "")));
                    }
                    SQL.Add("0), ");
                    SQL.Add("                    a.XLXSCLQD_JGBHSCB=");
                    SQL.Add(" ( ");
                    for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                    {
                        sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                        // The same formula with HSJGn feeds XLXSCLQD_JGBHSCB; these loops must
                        // emit the same suffixes as the source select, or the MERGE would
                        // reference aliases that do not exist.
                        SQL.Add(String.Format("a.XLXSCLQD_SL{0}*b.HSJG{0}*(1+a.XLXSCLQD_SHL{0}/100)*a.XLXSCLQD_CLJGBL{0}+", sCLQDL.Replace("第", "").Replace("列", "")));
                    }
                    SQL.Add("0) ");
                    SQL.ParamByName("pJGCZBID").Value = sczbid;
                    SQL.ParamByName("pJGCZBBBID").Value = sczbbbid;
                    dberp.ExecSQL(SQL);
                    continue;
                }

                //非表比表
                //计算双卡类均价
                SQL.Clear();
                // For other types only columns with BJHQ '1' are priced from XLXSCLHQ here; BJHQ
                // '2' columns are left out of both the source and the sums and are added by the
                // second pass.
                SQL.Add(" merge into XLXSCLQD a ");
                SQL.Add(" using  ");
                SQL.Add(" (");
                SQL.Add("  select XLJGCZBLM_JGCZBID as JGCZBID, XLJGCZBLM_JGCZBBBID as JGCZBBBID,");
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (sCLBJHQ.Equals("1"))
                    {
                        SQL.Add(String.Format(" sum(case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0) else 0.0 end  * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end ) as CLJG{1},", sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")));
                        SQL.Add(String.Format(" sum(case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0) else 0.0 end  * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end ) as HSJG{1},", sCLQDL, sCLQDL.Replace("第", "").Replace("列", "")));
                    }
                }
                SQL.Add("   ' ' as MJBZ ");
                SQL.Add("  from XLJGCZBLM ");
                SQL.Add("  left join XLXSCLHQ on XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.Add("  where XLJGCZBLM_JGCZBID=:pJGCZBID");
                SQL.Add("    and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                SQL.Add("    and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                SQL.Add("  group by XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID");
                SQL.Add("   ) b ");
                SQL.Add(" on( ");
                SQL.Add("  a.XLXSCLQD_JGCZBID=:pJGCZBID and a.XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                SQL.Add(" and a.XLXSCLQD_JGCZBID=b.JGCZBID and a.XLXSCLQD_JGCZBBBID=b.JGCZBBBID ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set a.XLXSCLQD_JGBWSCB= ");
                SQL.Add(" ( ");
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (sCLBJHQ.Equals("1"))
                    {
                        SQL.Add(String.Format("XLXSCLQD_SL{0}*CLJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+", sCLQDL.Replace("第", "").Replace("列", "")));
                    }
                }
                // With bJiaGongBJ the sum ends in 1.0 instead of 0, so the stored value is the
                // base plus 1, and the second pass removes it with abs(...)-1.0. Example: a base
                // of 250 is stored as 251 and later becomes 250 plus the BJHQ '2' terms. Without
                // bJiaGongBJ no second pass runs and the plain sum stays.
                if (bJiaGongBJ)
                {
                    SQL.Add("1.0), ");
                }
                else
                    SQL.Add("0), ");
                SQL.Add(" a.XLXSCLQD_JGBHSCB=");
                SQL.Add(" ( ");
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (sCLBJHQ.Equals("1"))
                    {
                        SQL.Add(String.Format("XLXSCLQD_SL{0}*HSJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+", sCLQDL.Replace("第", "").Replace("列", "")));
                    }
                }
                // The same seed is applied to the tax-inclusive column; each seed is matched by
                // one -1.0 in the second pass.
                if (bJiaGongBJ)
                {
                    SQL.Add("1.0) ");
                }
                else
                    SQL.Add("0) ");
                SQL.ParamByName("pJGCZBID").Value = sczbid;
                SQL.ParamByName("pJGCZBBBID").Value = sczbbbid;
                dberp.ExecSQL(SQL);

                // The second pass adds BJHQ '2' columns whose BJRCLCB is not 'Y'. Every loop in
                // this block repeats that same test, so the column set stays identical across the
                // source select, the joins, the sign checks and the sums. Any change to the test
                // must be made in all of them.
                if (bJiaGongBJ)
                {
                    //半卡物料试算
                    string sCLQD = string.Empty;
                    for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                    {
                        sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                        sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                        bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                        if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            sCLQD += sCLQDL.Replace("第", "").Replace("列", "") + ",";
                    }
                    // sCLQD becomes a comma list of suffixes, such as "4,7". When no column
                    // qualifies it is empty and Split returns one empty string. array.Length is
                    // then 1, so the single-statement path runs with no price terms and produces
                    // sign × (abs(value) − 1.0).
                    sCLQD = sCLQD.TrimEnd(',');
                    string[] array = sCLQD.Split(',');
                    // Up to 20 columns are priced in one MERGE with one joined subquery per
                    // column; more go through the V_XLXSCLQDWLHQ staging rows in batches of 20.
                    if (array.Length <= 20)
                    {
                        SQL.Clear();
                        SQL.Add(" merge into XLXSCLQD a ");
                        SQL.Add(" using  ");
                        SQL.Add(" (");
                        // This source has one row per XLXSCLQD row, keyed by XLXHID, XLGGID,
                        // XLBZID and DYDJID, because BJHQ '2' prices depend on each row's own
                        // XLXSCLQDWL_WLIDn material.
                        SQL.Add("  select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID, XLXSCLQD_DYDJID as DYDJID, ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                // WSJGn and HSJGn come from the joined subquery cn, or 0 when no
                                // price row matched that column's material.
                                SQL.Add(String.Format("  isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0},", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add("  ' ' as MJBZ ");
                        SQL.Add("  from XLXSCLQD");
                        SQL.Add("  left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(" left join");
                                SQL.Add(" (");
                                SQL.Add("  select XLXSWLHQ_WLID,");
                                // When the cache has entries, the subquery replaces a material's
                                // own price wherever XLXSWLHQ_JGYBJCLID1 equals a cached BJCLID.
                                // The new price is the cached price × XLXSWLHQ_JGBL1 +
                                // XLXSWLHQ_WSJGF. Example: cached WSJG 60000, JGBL1 1.02 and WSJGF
                                // 500 give 61700. The cached doubles are written into the SQL text
                                // through string.Format.
                                if (dic_bjclhqZXJG_WS.Count > 0)
                                {
                                    SQL.Add(" case ");
                                    foreach (var kvp in dic_bjclhqZXJG_WS.Keys)
                                    {
                                        SQL.Add(String.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", kvp, dic_bjclhqZXJG_WS[kvp]));
                                    }
                                    SQL.Add(" else XLXSWLHQ_WSJG end as XLXSWLHQ_WSJG, ");
                                }
                                else
                                {
                                    SQL.Add(" XLXSWLHQ_WSJG, ");
                                }

                                // The same substitution for the tax-inclusive price uses the
                                // cached XLXSCLHQ_HSJG and XLXSWLHQ_HSJGF.
                                if (dic_bjclhqZXJG.Count > 0)
                                {
                                    SQL.Add(" case ");
                                    foreach (var kvp in dic_bjclhqZXJG.Keys)
                                    {
                                        SQL.Add(String.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", kvp, dic_bjclhqZXJG[kvp]));
                                    }
                                    SQL.Add(" else XLXSWLHQ_HSJG end as XLXSWLHQ_HSJG ");
                                }
                                else
                                {
                                    SQL.Add(" XLXSWLHQ_HSJG ");
                                }

                                SQL.Add("   from XLXSWLHQ");
                                SQL.Add("    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSWLHQ_WLID");
                                SQL.Add("    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID");
                                SQL.Add("      where 1=1");
                                // Depending on NeedJGBJJFP, market prices come either from this
                                // price table's own rows or from the general row valid today with
                                // the latest start date.
                                if (NeedJGBJJFP())
                                {
                                    SQL.Add("    and XLXSWLHQ_JGBID=:pJGBID_JJFP");
                                    SQL.ParamByName("pJGBID_JJFP").Value = sJGBID;
                                }
                                else
                                {
                                    SQL.Add("    and XLXSWLHQ_JGBID=' '");
                                    SQL.Add("    and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)");
                                    // The correlated subquery keeps, for each WLID, only general
                                    // rows valid on :pRQ that carry the latest start date among
                                    // such rows.
                                    SQL.Add("    and XLXSWLHQ_YXQS=(select max(h.XLXSWLHQ_YXQS) from XLXSWLHQ h where h.XLXSWLHQ_WLID=XLXSWLHQ.XLXSWLHQ_WLID and h.XLXSWLHQ_JGBID=' ' and h.XLXSWLHQ_YXQS<=:pRQ and (h.XLXSWLHQ_YXQZ>=:pRQ or h.XLXSWLHQ_YXQZ is null))");
                                    SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                                }
                                // Each column's subquery is aliased cn and joined on
                                // XLXSCLQDWL_WLIDn, so column 4 reads the price of
                                // XLXSCLQDWL_WLID4.
                                SQL.Add(String.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add("  where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID ");
                        SQL.Add("   ) b ");
                        SQL.Add(" on( ");
                        SQL.Add("  a.XLXSCLQD_JGCZBID=:pJGCZBID and a.XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                        SQL.Add(" and a.XLXSCLQD_XLXHID=b.XLXHID and a.XLXSCLQD_XLGGID=b.XLGGID ");
                        SQL.Add(" and XLBZID=XLXSCLQD_XLBZID and DYDJID=XLXSCLQD_DYDJID ");
                        SQL.Add(" ) ");
                        SQL.Add(" when matched then update set a.XLXSCLQD_JGBWSCB= ");
                        // The sign factor is −1 if the stored value is already negative, or if any
                        // column has a positive quantity but a zero price; otherwise it is 1. A
                        // negative result therefore marks a row with a missing price while keeping
                        // its magnitude.
                        SQL.Add(" (case when XLXSCLQD_JGBWSCB < 0 then (-1)   ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(String.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(WSJG{0},0) = 0) then (-1) ", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add(" else 1 end)*  ");
                        // abs(current) − 1.0 removes the seed from the first pass before the BJHQ
                        // '2' terms are added. Example: stored 251, with one term 10 × 1.02 × 1 ×
                        // 4 = 40.8 and all prices present, gives 251 − 1 + 40.8 = 290.8. If that
                        // column's price were missing, the term is 0 and the result is −250.
                        SQL.Add(" (abs(XLXSCLQD_JGBWSCB)-1.0+ ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(String.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)+", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add("0), ");
                        SQL.Add(" XLXSCLQD_JGBHSCB=");
                        // The tax-inclusive column gets the same sign check and seed removal,
                        // using HSJGn.
                        SQL.Add(" (case when XLXSCLQD_JGBHSCB < 0 then (-1) ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(String.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(HSJG{0},0) = 0) then (-1) ", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add(" else 1 end)*  ");
                        SQL.Add(" (abs(XLXSCLQD_JGBHSCB)-1.0+ ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(String.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)+", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add("0)");
                        SQL.ParamByName("pJGCZBID").Value = sczbid;
                        SQL.ParamByName("pJGCZBBBID").Value = sczbbbid;
                        dberp.ExecSQL(SQL);
                    }
                    else
                    {
                        // The staging path stores, for each XLXSCLQD row and each price kind, the
                        // BJHQ '2' prices in V_XLXSCLQDWLHQ_JGn, then copies them back using the
                        // same formula. t1 and iNewID tag every staging row written for this pair;
                        // iNewID is one above the current maximum ID.
                        DateTime t1 = MISproUtils.GetServerTime();
                        int iNewID = CMISproDataBase.GetMaxXH("DBERP", "V_XLXSCLQDWLHQ", "V_XLXSCLQDWLHQ_ID", "") + 1;
                        SQL.Clear();
                        // Inserts one staging row with HSBZ 'N' for each XLXSCLQD row of the pair
                        // with WPID 'ZZZZ'; these later receive WSJG values. The next insert
                        // creates the 'Y' copies for HSJG values. Both sets share iNewID and
                        // differ only in HSBZ.
                        SQL.Add(@"insert into V_XLXSCLQDWLHQ(V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_TIMESTAMP,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_JGCZBXH,V_XLXSCLQDWLHQ_DRHH,V_XLXSCLQDWLHQ_HSBZ)
                                select :pID,:pTime,XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,:pHSBZ  from XLXSCLQD
                                where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'
                                 ");
                        SQL.ParamByName("pID").Value = iNewID;
                        SQL.ParamByName("pTime").Value = t1;
                        SQL.ParamByName("pHSBZ").Value = "N";
                        SQL.ParamByName("pJGCZBID").Value = sczbid;
                        SQL.ParamByName("pJGCZBBBID").Value = sczbbbid;
                        dberp.ExecSQL(SQL);

                        SQL.Clear();
                        SQL.Add(@"insert into V_XLXSCLQDWLHQ(V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_TIMESTAMP,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_JGCZBXH,V_XLXSCLQDWLHQ_DRHH,V_XLXSCLQDWLHQ_HSBZ)
                                select :pID,:pTime,XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,:pHSBZ  from XLXSCLQD
                                where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'
                                 ");
                        SQL.ParamByName("pID").Value = iNewID;
                        SQL.ParamByName("pTime").Value = t1;
                        SQL.ParamByName("pHSBZ").Value = "Y";
                        SQL.ParamByName("pJGCZBID").Value = sczbid;
                        SQL.ParamByName("pJGCZBBBID").Value = sczbbbid;
                        dberp.ExecSQL(SQL);

                        // The batch MERGE is assembled from fixed parts plus three strings that
                        // grow per column: cursor_begin holds the selected prices, cursor_merge
                        // the joined subqueries and merge_tail the SET assignments.
                        string merge_begin = " merge into V_XLXSCLQDWLHQ a "
                                + " using ( select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH, ";
                        string cursor_begin = string.Empty;
                        string merge_head = " ' ' as MJBZ "
                                + "  from XLXSCLQD "
                                + "  left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH ";
                        string cursor_merge = string.Empty;
                        string merge_end = "  where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'   "
                            + " ) b "
                            + " on( "
                            + " V_XLXSCLQDWLHQ_ID=:pID and XLXSCLQD_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQD_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID "
                            + "and XLXSCLQD_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQD_DRHH=V_XLXSCLQDWLHQ_DRHH and V_XLXSCLQDWLHQ_HSBZ=:pHSBZ  "
                            + " )  when matched then update set  V_XLXSCLQDWLHQ_HSBZ='Y' ";
                        string merge_tail = string.Empty;
                        for (int j = 0; j < array.Length; j++)
                        {
                            cursor_begin += string.Format("  isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0},", array[j]);
                            cursor_merge += " left join";
                            cursor_merge += " (";
                            cursor_merge += "  select XLXSWLHQ_WLID,";
                            if (dic_bjclhqZXJG_WS.Count > 0)
                            {
                                cursor_merge += " case ";
                                foreach (var kvp in dic_bjclhqZXJG_WS.Keys)
                                {
                                    cursor_merge += string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", kvp, dic_bjclhqZXJG_WS[kvp]);
                                }
                                cursor_merge += " else XLXSWLHQ_WSJG end as XLXSWLHQ_WSJG, ";
                            }
                            else
                            {
                                cursor_merge += " XLXSWLHQ_WSJG, ";
                            }

                            if (dic_bjclhqZXJG.Count > 0)
                            {
                                cursor_merge += " case ";
                                foreach (var kvp in dic_bjclhqZXJG.Keys)
                                {
                                    cursor_merge += string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", kvp, dic_bjclhqZXJG[kvp]);
                                }
                                cursor_merge += " else XLXSWLHQ_HSJG end as XLXSWLHQ_HSJG ";
                            }
                            else
                            {
                                cursor_merge += " XLXSWLHQ_HSJG ";
                            }
                            cursor_merge += "   from XLXSWLHQ";
                            cursor_merge += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSWLHQ_WLID";
                            cursor_merge += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                            cursor_merge += "      where 1=1";
                            if (NeedJGBJJFP())
                            {
                                cursor_merge += "    and XLXSWLHQ_JGBID=:pJGBID_JJFP";
                            }
                            else
                            {
                                cursor_merge += "    and XLXSWLHQ_JGBID=' '";
                                cursor_merge += "    and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                                cursor_merge += "    and XLXSWLHQ_YXQS=(select max(h.XLXSWLHQ_YXQS) from XLXSWLHQ h where h.XLXSWLHQ_WLID=XLXSWLHQ.XLXSWLHQ_WLID and h.XLXSWLHQ_JGBID=' ' and h.XLXSWLHQ_YXQS<=:pRQ and (h.XLXSWLHQ_YXQZ>=:pRQ or h.XLXSWLHQ_YXQZ is null))";
                            }
                            cursor_merge += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", array[j]);

                            merge_tail += string.Format(" ,V_XLXSCLQDWLHQ_JG{0} = HSJG{0} ", array[j]);

                            // A batch is flushed every 20 columns and at the last one, so 45
                            // columns give MERGEs after columns 20, 40 and 45. The three growing
                            // strings are reset after each flush so the next batch starts empty.
                            if ((j + 1) % 20 == 0 || j == array.Length - 1)
                            {

                                SQL.Clear();
                                SQL.Add(merge_begin);
                                SQL.Add(cursor_begin);
                                SQL.Add(merge_head);
                                SQL.Add(cursor_merge);
                                SQL.Add(merge_end);
                                SQL.Add(merge_tail);
                                // The parameter bound here must match the branch taken while
                                // building cursor_merge; NeedJGBJJFP is called again on the basis
                                // that it returns the same answer.
                                if (NeedJGBJJFP())
                                    SQL.ParamByName("pJGBID_JJFP").Value = sJGBID;
                                else
                                    SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                                SQL.ParamByName("pID").Value = iNewID;
                                SQL.ParamByName("pHSBZ").Value = "Y";
                                SQL.ParamByName("pJGCZBID").Value = sczbid;
                                SQL.ParamByName("pJGCZBBBID").Value = sczbbbid;
                                dberp.ExecSQL(SQL);

                                cursor_begin = string.Empty;
                                cursor_merge = string.Empty;
                                merge_tail = string.Empty;
                            }
                        }

                        // The second round rebuilds the same parts for the HSBZ 'N' rows, storing
                        // WSJGn instead of HSJGn in V_XLXSCLQDWLHQ_JGn.
                        merge_begin = " merge into V_XLXSCLQDWLHQ a "
                        + " using ( select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH, ";
                        cursor_begin = string.Empty;
                        merge_head = " ' ' as MJBZ "
                                + "  from XLXSCLQD "
                                + "  left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH ";
                        cursor_merge = string.Empty;
                        merge_end = "  where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'   "
                            + " ) b "
                            + " on( "
                            + "  V_XLXSCLQDWLHQ_ID=:pID and XLXSCLQD_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQD_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID "
                            + "and XLXSCLQD_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQD_DRHH=V_XLXSCLQDWLHQ_DRHH and V_XLXSCLQDWLHQ_HSBZ=:pHSBZ  "
                            + " )  when matched then update set  V_XLXSCLQDWLHQ_HSBZ='N' ";
                        merge_tail = string.Empty;
                        for (int j = 0; j < array.Length; j++)
                        {
                            cursor_begin += string.Format("  isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0},", array[j]);
                            cursor_merge += " left join";
                            cursor_merge += " (";
                            cursor_merge += "  select XLXSWLHQ_WLID,";
                            if (dic_bjclhqZXJG_WS.Count > 0)
                            {
                                cursor_merge += " case ";
                                foreach (var kvp in dic_bjclhqZXJG_WS.Keys)
                                {
                                    cursor_merge += string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", kvp, dic_bjclhqZXJG_WS[kvp]);
                                }
                                cursor_merge += " else XLXSWLHQ_WSJG end as XLXSWLHQ_WSJG, ";
                            }
                            else
                            {
                                cursor_merge += " XLXSWLHQ_WSJG, ";
                            }

                            if (dic_bjclhqZXJG.Count > 0)
                            {
                                cursor_merge += " case ";
                                foreach (var kvp in dic_bjclhqZXJG.Keys)
                                {
                                    cursor_merge += string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", kvp, dic_bjclhqZXJG[kvp]);
                                }
                                cursor_merge += " else XLXSWLHQ_HSJG end as XLXSWLHQ_HSJG ";
                            }
                            else
                            {
                                cursor_merge += " XLXSWLHQ_HSJG ";
                            }
                            cursor_merge += "   from XLXSWLHQ";
                            cursor_merge += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSWLHQ_WLID";
                            cursor_merge += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                            cursor_merge += "      where 1=1";
                            if (NeedJGBJJFP())
                            {
                                cursor_merge += "    and XLXSWLHQ_JGBID=:pJGBID_JJFP";
                            }
                            else
                            {
                                cursor_merge += "    and XLXSWLHQ_JGBID=' '";
                                cursor_merge += "    and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                                cursor_merge += "    and XLXSWLHQ_YXQS=(select max(h.XLXSWLHQ_YXQS) from XLXSWLHQ h where h.XLXSWLHQ_WLID=XLXSWLHQ.XLXSWLHQ_WLID and h.XLXSWLHQ_JGBID=' ' and h.XLXSWLHQ_YXQS<=:pRQ and (h.XLXSWLHQ_YXQZ>=:pRQ or h.XLXSWLHQ_YXQZ is null))";
                            }
                            cursor_merge += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", array[j]);

                            merge_tail += string.Format(" ,V_XLXSCLQDWLHQ_JG{0} = WSJG{0} ", array[j]);

                            if ((j + 1) % 20 == 0 || j == array.Length - 1)
                            {

                                SQL.Clear();
                                SQL.Add(merge_begin);
                                SQL.Add(cursor_begin);
                                SQL.Add(merge_head);
                                SQL.Add(cursor_merge);
                                SQL.Add(merge_end);
                                SQL.Add(merge_tail);
                                if (JGBHQ.Equals("BJDHQ"))
                                    SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                                else
                                {
                                    if (NeedJGBJJFP())
                                    {
                                        SQL.ParamByName("pJGBID_JJFP").Value = sJGBID;
                                    }
                                    else
                                        SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                                }
                                SQL.ParamByName("pID").Value = iNewID;
                                SQL.ParamByName("pHSBZ").Value = "N";
                                SQL.ParamByName("pJGCZBID").Value = sczbid;
                                SQL.ParamByName("pJGCZBBBID").Value = sczbbbid;
                                dberp.ExecSQL(SQL);

                                cursor_begin = string.Empty;
                                cursor_merge = string.Empty;
                                merge_tail = string.Empty;
                            }
                        }

                        SQL.Clear();
                        SQL.Add(" merge into XLXSCLQD a ");
                        SQL.Add(" using  ");
                        SQL.Add(" (");
                        // The staged 'N' values are aliased WSJGn so the sign and sum text below
                        // matches the single-statement path; filtering on iNewID keeps other
                        // staging rows out.
                        SQL.Add("  select V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_DRHH, ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(String.Format(" V_XLXSCLQDWLHQ_JG{0} as WSJG{0}, ", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add("  V_XLXSCLQDWLHQ_JGCZBXH  ");
                        SQL.Add("  from V_XLXSCLQDWLHQ");
                        SQL.Add("  where V_XLXSCLQDWLHQ_JGCZBID=:pJGCZBID and V_XLXSCLQDWLHQ_JGCZBBBID=:pJGCZBBBID and V_XLXSCLQDWLHQ_HSBZ<>'Y' and V_XLXSCLQDWLHQ_ID=:pID ");
                        SQL.Add("   ) b ");
                        SQL.Add(" on( ");
                        SQL.Add("  a.XLXSCLQD_JGCZBID=:pJGCZBID and a.XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                        SQL.Add("  and a.XLXSCLQD_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and a.XLXSCLQD_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID ");
                        // Matching on DRHH and JGCZBXH updates each XLXSCLQD row from its own
                        // staging row rather than from a pair-wide value.
                        SQL.Add("  and  a.XLXSCLQD_DRHH=V_XLXSCLQDWLHQ_DRHH and a.XLXSCLQD_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH ");
                        SQL.Add(" ) ");
                        SQL.Add(" when matched then update set a.XLXSCLQD_JGBWSCB= ");
                        SQL.Add(" (case when XLXSCLQD_JGBWSCB < 0 then (-1)   ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(String.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(WSJG{0},0) = 0) then (-1) ", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add(" else 1 end)*  ");
                        SQL.Add(" (abs(XLXSCLQD_JGBWSCB)-1.0+ ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(String.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)+", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add("0) ");
                        SQL.ParamByName("pID").Value = iNewID;
                        SQL.ParamByName("pJGCZBID").Value = sczbid;
                        SQL.ParamByName("pJGCZBBBID").Value = sczbbbid;
                        dberp.ExecSQL(SQL);

                        SQL.Clear();
                        SQL.Add(" merge into XLXSCLQD a ");
                        SQL.Add(" using  ");
                        SQL.Add(" (");
                        // The same copy-back runs for the HSBZ 'Y' rows into XLXSCLQD_JGBHSCB,
                        // with the staged values aliased HSJGn.
                        SQL.Add("  select V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_DRHH, ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(String.Format(" V_XLXSCLQDWLHQ_JG{0} as HSJG{0}, ", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add("  V_XLXSCLQDWLHQ_JGCZBXH  ");
                        SQL.Add("  from V_XLXSCLQDWLHQ");
                        SQL.Add("  where V_XLXSCLQDWLHQ_JGCZBID=:pJGCZBID and V_XLXSCLQDWLHQ_JGCZBBBID=:pJGCZBBBID and V_XLXSCLQDWLHQ_HSBZ='Y' and V_XLXSCLQDWLHQ_ID=:pID ");
                        SQL.Add("   ) b ");
                        SQL.Add(" on( ");
                        SQL.Add("  a.XLXSCLQD_JGCZBID=:pJGCZBID and a.XLXSCLQD_JGCZBBBID=:pJGCZBBBID  ");
                        SQL.Add("  and a.XLXSCLQD_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and a.XLXSCLQD_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID ");
                        SQL.Add("  and  a.XLXSCLQD_DRHH=V_XLXSCLQDWLHQ_DRHH and a.XLXSCLQD_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH  ");
                        SQL.Add(" ) ");
                        SQL.Add(" when matched then update set a.XLXSCLQD_JGBHSCB= ");
                        SQL.Add(" (case when XLXSCLQD_JGBHSCB < 0 then (-1) ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(String.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(HSJG{0},0) = 0) then (-1) ", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add(" else 1 end)*  ");
                        SQL.Add(" (abs(XLXSCLQD_JGBHSCB)-1.0+ ");
                        for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                        {
                            sCLQDL = ds2.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sCLBJHQ = ds2.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            bjrcl = ds2.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (sCLBJHQ.Equals("2") && !bjrcl.Equals("Y"))
                            {
                                SQL.Add(String.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)+", sCLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add("0)");
                        SQL.ParamByName("pID").Value = iNewID;
                        SQL.ParamByName("pJGCZBID").Value = sczbid;
                        SQL.ParamByName("pJGCZBBBID").Value = sczbbbid;
                        dberp.ExecSQL(SQL);

                        SQL.Clear();
                        // Removes every staging row created for this pair under iNewID once both
                        // cost columns have been written.
                        SQL.Add("delete from V_XLXSCLQDWLHQ where V_XLXSCLQDWLHQ_ID=:pID ");
                        SQL.ParamByName("pID").Value = iNewID;
                        dberp.ExecSQL(SQL);
                    }
                }
            }
        }

        /// <summary>
        /// 价格表均价分批：报价单模块（100860000）的报价参数设置 XLXSBJPZ_JGBJJFP 为 Y 时，半卡物料行情取价格表自己的行情
        /// </summary>
        private static bool NeedJGBJJFP()
        {
            // Reads the settings of 100860000 on each call. It is called both while generating SQL
            // text and while binding parameters, so it must give the same answer throughout one
            // run of UpdateCLSH.
            return XLBJDUtils.GetXLXSBJPZXX(100860000).NeedJGBJJFP();
        }
    }
}
