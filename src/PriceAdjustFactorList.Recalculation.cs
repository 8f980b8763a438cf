/*
 * Recomputes stored values of price-table lines whose number is above maxXH, all through SQL run
 * on the given database. UpdateCJGS reads the table's difference formula and scales the 其他损耗 and
 * 风险余量 factor columns of XLXSJGBYZZ0 by the material cost in XLXSCLQD, which it refreshes with
 * UpdateCLSH just before. It then rewrites the formula's tokens into column references, stores the
 * result in XLXSJGBMX_CJ, and scales further factor columns by that result. ReCalcWSJG derives
 * tax-exclusive prices from tax-inclusive ones for one combination of table settings. InsertVHQB,
 * GetVID and InsertHQB stage a price table's market-price rows per user in V_XLXSCLHQ and copy
 * them back.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

namespace BraraRia.Entities
{
    public partial class PriceAdjustFactorList : OperationBase
    {
        /// <summary>
        /// 按差价公式计算差价并更新因子值
        /// </summary>
        public static void UpdateCJGS(TDatabase dberp, SqlCommandBuilder SQL, string sJGBID, double maxXH)
        {
            // Decimal places given to RoundFix for the final difference, so XLXSJGBMX_CJ is stored
            // rounded to five places.
            int iLen = 5;
            //取得厘价策略公式
            string sCJGS = "";

            // The SqlCommandBuilder is shared with the caller and with UpdateCLSH, so every
            // statement clears it and rebinds its parameters by name.
            SQL.Clear();
            SQL.Add("select CJGS from dbo.JGBCJGS where JGBID=:JGBID ");
            SQL.ParamByName("JGBID").Value = sJGBID;
            DataSet ds = dberp.OpenDataSet(SQL);
            // Only the first row's first column is used; with no row sCJGS stays empty and the
            // method writes nothing.
            if (ds.Tables[0].Rows.Count > 0)
                sCJGS = ds.Tables[0].Rows[0][0].ToString();

            // An empty formula skips every step below, including the reset of XLXSJGBMX_CJ, so
            // lines keep their old difference.
            if (!string.IsNullOrEmpty(sCJGS))
            {
                // These hold the 1–20 position of the factor carrying each name, with 0 meaning
                // none was found; if two positions share a name, the later one wins because each
                // match overwrites.
                int iXSLY = 0;//销售毛利
                int iFJSX = 0;//附加属性
                int iGJ = 0;//工价
                int iSCDF = 0;//生产电费
                int iZJF = 0;//折旧费
                int iQTSH = 0;//其他损耗
                int iFXYL = 0;//风险余量
                int iPTF = 0;//配套费
                int iZZS = 0;//增值税
                //更新其他损耗
                for (int i = 1; i <= 20; i++)
                {

                    // Position i maps to factor id JZnn and column XLXSJGBYZZ0_YZZnn, e.g. i = 7
                    // gives "JZ07" and YZZ07; each comparison looks the factor up again.
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "其他损耗")
                    {
                        // Runs before the merge so that the cost columns of XLXSCLQD read below
                        // are current for these lines.
                        UpdateCLSH(dberp, SQL, sJGBID, "QTCLSH", maxXH);

                        SQL.Clear();
                        // Each line after maxXH is joined to the product's XLXSCLQD row with WPID
                        // 'ZZZZ' on model, spec, standard and voltage; a line with no such row
                        // gets a null cost, which isnull turns into 0, so its factor becomes 0.
                        SQL.Add("merge into XLXSJGBYZZ0 tar  ");
                        SQL.Add("using ( select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSCLQD_JGBWSCB,XLXSCLQD_JGBHSCB from XLXSJGBMX   ");
                        SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and  XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID and XLXSCLQD_WPID='ZZZZ'  ");
                        SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH>:maxXH   ");
                        SQL.Add(" )sor on(XLXSJGBYZZ0_JGBID=XLXSJGBMX_JGBID and  XLXSJGBMX_XH=XLXSJGBYZZ0_XH)   ");
                        // A formula that mentions WSCB selects the tax-exclusive cost, otherwise
                        // the tax-inclusive one; the factor acts as a percentage, e.g. factor 5
                        // and cost 1000 give 5 × 1000 / 100.0 = 50.
                        if (sCJGS.Contains("WSCB"))
                            SQL.Add(" when matched then update set XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "= XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "*isnull(XLXSCLQD_JGBWSCB,0)/100.0 ");
                        else
                            SQL.Add(" when matched then update set XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "= XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "*isnull(XLXSCLQD_JGBHSCB,0)/100.0 ");

                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("maxXH").Value = maxXH;

                        // The factor is multiplied in place, so the maxXH boundary is what keeps
                        // lines already recalculated from being scaled a second time.
                        dberp.ExecSQL(SQL);
                    }

                    //更新风险余量
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "风险余量")
                    {
                        // Same merge as for 其他损耗, preceded by UpdateCLSH with the tag DTCLSH
                        // instead of QTCLSH.
                        UpdateCLSH(dberp, SQL, sJGBID, "DTCLSH", maxXH);

                        SQL.Clear();
                        SQL.Add("merge into XLXSJGBYZZ0 tar  ");
                        SQL.Add("using ( select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSCLQD_JGBWSCB,XLXSCLQD_JGBHSCB from XLXSJGBMX   ");
                        SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and  XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID and XLXSCLQD_WPID='ZZZZ'  ");
                        SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH>:maxXH   ");
                        SQL.Add(" )sor on(XLXSJGBYZZ0_JGBID=XLXSJGBMX_JGBID and  XLXSJGBMX_XH=XLXSJGBYZZ0_XH)   ");
                        if (sCJGS.Contains("WSCB"))
                            SQL.Add(" when matched then update set XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "= XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "*isnull(XLXSCLQD_JGBWSCB,0)/100.0 ");
                        else
                            SQL.Add(" when matched then update set XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "= XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "*isnull(XLXSCLQD_JGBHSCB,0)/100.0 ");

                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("maxXH").Value = maxXH;

                        dberp.ExecSQL(SQL);
                    }

                    // Only the positions of 销售毛利 and 附加属性 are recorded here; the two columns are
                    // combined after the loop.
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "销售毛利")
                        iXSLY = i;

                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "附加属性")
                        iFJSX = i;
                }

                // Runs only when both names were found: the 附加属性 value is added into the 销售毛利
                // column, e.g. 8 + 2 = 10, and that sum is what the later 销售毛利 scaling multiplies.
                if (iXSLY > 0 && iFJSX > 0)
                {
                    SQL.Clear();
                    SQL.Add(string.Format("update XLXSJGBYZZ0 set  XLXSJGBYZZ0_YZZ{0}=XLXSJGBYZZ0_YZZ{0}+XLXSJGBYZZ0_YZZ{1} where  XLXSJGBYZZ0_JGBID=:pJGBID and XLXSJGBYZZ0_XH>:maxXH    ", iXSLY.ToString().PadLeft(2, '0'), iFJSX.ToString().PadLeft(2, '0')));
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("maxXH").Value = maxXH;
                    dberp.ExecSQL(SQL);
                }

                SQL.Clear();
                // Every line after maxXH starts from a difference of 0.0 before the formula merge
                // writes it.
                SQL.Add(" update XLXSJGBMX set XLXSJGBMX_CJ = 0.0 where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH>:maxXH  ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("maxXH").Value = maxXH;
                dberp.ExecSQL(SQL);

                if (!sCJGS.Equals(""))
                {
                    // Seven price tokens are first swapped for XXX01–XXX07, then JZ is rewritten,
                    // and only then are the placeholders mapped to columns: CLCB, JGBJJ and
                    // BJDHQCB become HSJJ, JGBBJ, CPBJ and ZDXJ become HSBJ, and WSCB becomes
                    // WSJJ.
                    sCJGS = sCJGS.Replace("CLCB", "XXX01").Replace("JGBJJ", "XXX02").Replace("JGBBJ", "XXX03").Replace("CPBJ", "XXX04").Replace("ZDXJ", "XXX05").Replace("BJDHQCB", "XXX06").Replace("WSCB", "XXX07");
                    // JZnn becomes tar.XLXSJGBYZZ0_YZZnn, so a formula factor must be written as
                    // JZ followed by its two-digit position.
                    sCJGS = sCJGS.Replace("JZ", "tar.XLXSJGBYZZ0_YZZ");
                    sCJGS = sCJGS.Replace("XXX01", "sor.XLXSJGBMX_HSJJ");
                    sCJGS = sCJGS.Replace("XXX02", "sor.XLXSJGBMX_HSJJ");
                    sCJGS = sCJGS.Replace("XXX03", "sor.XLXSJGBMX_HSBJ");
                    sCJGS = sCJGS.Replace("XXX04", "sor.XLXSJGBMX_HSBJ");
                    sCJGS = sCJGS.Replace("XXX05", "sor.XLXSJGBMX_HSBJ");
                    sCJGS = sCJGS.Replace("XXX06", "sor.XLXSJGBMX_HSJJ");
                    sCJGS = sCJGS.Replace("XXX07", "sor.XLXSJGBMX_WSJJ");
                    // Spaces are removed, × becomes *, and 100 is written as 100.00; e.g. "WSCB ×
                    // JZ15 / 100" ends as "sor.XLXSJGBMX_WSJJ*tar.XLXSJGBYZZ0_YZZ15/100.00", which
                    // gives 20 for WSJJ 200 and factor 10.
                    sCJGS = sCJGS.Replace(" ", "").Replace("×", "*").Replace("100", "100.00");
                    // Replace is case-sensitive, so only a lowercase round in the formula is
                    // renamed to the rounding function used on the whole result.
                    sCJGS = sCJGS.Replace("round", "roundFix");
                    SQL.Clear();
                    // In this merge the target XLXSJGBMX is aliased sor and the source subquery
                    // tar, the reverse of the merges above, which is why the rewritten formula
                    // prefixes prices with sor. and factors with tar.
                    SQL.Add(" merge into XLXSJGBMX sor ");
                    SQL.Add(" using (");
                    SQL.Add(" select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_HSJJ ");
                    SQL.Add("   ,XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05,     ");
                    SQL.Add("   XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10");
                    SQL.Add("   ,XLXSJGBYZZ0_YZZ11,XLXSJGBYZZ0_YZZ12,XLXSJGBYZZ0_YZZ13,XLXSJGBYZZ0_YZZ14,XLXSJGBYZZ0_YZZ15,     ");
                    SQL.Add("   XLXSJGBYZZ0_YZZ16,XLXSJGBYZZ0_YZZ17,XLXSJGBYZZ0_YZZ18,XLXSJGBYZZ0_YZZ19,XLXSJGBYZZ0_YZZ20");
                    SQL.Add("  from XLXSJGBMX ");
                    // The left join lets a line without a factor row still match; its factor
                    // columns are then null.
                    SQL.Add("   left join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID = XLXSJGBMX_JGBID and XLXSJGBYZZ0_XH = XLXSJGBMX_XH ");
                    SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH>:maxXH   ");
                    SQL.Add("       ) tar ");
                    SQL.Add(" on (  ");
                    SQL.Add("       tar.XLXSJGBMX_JGBID = sor.XLXSJGBMX_JGBID  ");
                    SQL.Add(" and   tar.XLXSJGBMX_XH = sor.XLXSJGBMX_XH  ");
                    SQL.Add("       )  ");
                    // The formula text is placed inside RoundFix(…, 5), so it must be a single SQL
                    // expression once rewritten.
                    SQL.Add(" when matched then update set XLXSJGBMX_CJ= RoundFix( ");
                    SQL.Add(sCJGS);
                    SQL.Add(" ," + iLen.ToString() + " )");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("maxXH").Value = maxXH;

                    dberp.ExecSQL(SQL);
                }
                ///工价语句
                for (int i = 1; i <= 20; i++)
                {
                    // Second pass over the twenty positions; it runs after XLXSJGBMX_CJ is
                    // written, so the scalings below read the new difference.
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "工价") iGJ = i;
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "生产电费") iSCDF = i;
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "其他损耗") iQTSH = i;
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "风险余量") iFXYL = i;
                    // The position stored in iZZS is found by the name 增值税成本.
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "增值税成本") iZZS = i;
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "折旧费")
                    {
                        iZJF = i;

                        SQL.Clear();
                        SQL.Add("merge into XLXSJGBYZZ0 tar  ");
                        SQL.Add("using ( select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_CJ from XLXSJGBMX   ");
                        SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH>:maxXH    ");
                        SQL.Add(" )sor on(XLXSJGBMX_JGBID=XLXSJGBYZZ0_JGBID and  XLXSJGBMX_XH=XLXSJGBYZZ0_XH)   ");
                        // The factor is taken as a percentage of the difference, e.g. factor 4 and
                        // CJ 50 give 4 × 50 / 100.0 = 2.
                        SQL.Add(" when matched then update set XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "= XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "*XLXSJGBMX_CJ/100.0 ");
                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("maxXH").Value = maxXH;
                        dberp.ExecSQL(SQL);
                    }

                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "配套费")
                    {
                        iPTF = i;

                        SQL.Clear();
                        SQL.Add("merge into XLXSJGBYZZ0 tar  ");
                        SQL.Add("using ( select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_CJ from XLXSJGBMX   ");
                        SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH>:maxXH    ");
                        SQL.Add(" )sor on(XLXSJGBMX_JGBID=XLXSJGBYZZ0_JGBID and  XLXSJGBMX_XH=XLXSJGBYZZ0_XH)   ");
                        SQL.Add(" when matched then update set XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "= XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "*XLXSJGBMX_CJ/100.0 ");
                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("maxXH").Value = maxXH;
                        dberp.ExecSQL(SQL);
                    }

                    // The 销售毛利 column already includes the 附加属性 value added before the formula
                    // step.
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "销售毛利")
                    {
                        SQL.Clear();
                        SQL.Add("merge into XLXSJGBYZZ0 tar  ");
                        SQL.Add("using ( select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_CJ from XLXSJGBMX   ");
                        SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH>:maxXH    ");
                        SQL.Add(" )sor on(XLXSJGBMX_JGBID=XLXSJGBYZZ0_JGBID and  XLXSJGBMX_XH=XLXSJGBYZZ0_XH)   ");
                        SQL.Add(" when matched then update set XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "= XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "*XLXSJGBMX_CJ/100.0 ");
                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("maxXH").Value = maxXH;
                        dberp.ExecSQL(SQL);
                    }

                    // 认证费 is scaled the same way, but its position is not recorded and it takes no
                    // part in the combined update below.
                    if (XLBJDUtils.GetYZXXByYZID("JZ" + i.ToString().PadLeft(2, '0')).XLXSTZYZ_YZMC == "认证费")
                    {
                        SQL.Clear();
                        SQL.Add("merge into XLXSJGBYZZ0 tar  ");
                        SQL.Add("using ( select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_CJ from XLXSJGBMX   ");
                        SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH>:maxXH    ");
                        SQL.Add(" )sor on(XLXSJGBMX_JGBID=XLXSJGBYZZ0_JGBID and  XLXSJGBMX_XH=XLXSJGBYZZ0_XH)   ");
                        SQL.Add(" when matched then update set XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "= XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + "*XLXSJGBMX_CJ/100.0 ");
                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("maxXH").Value = maxXH;
                        dberp.ExecSQL(SQL);
                    }
                }


                // Runs only if all seven names were found; otherwise the 增值税成本 column keeps the
                // value the scaling above left.
                if (iZZS > 0 && iPTF > 0 && iZJF > 0 && iFXYL > 0 && iQTSH > 0 && iSCDF > 0 && iGJ > 0)
                {
                    SQL.Clear();
                    // The 增值税成本 column is multiplied by the sum of 生产电费, 工价 × 10000 divided by two
                    // fixed constants, 折旧费, 配套费, 其他损耗 and 风险余量, all as already scaled above.
                    SQL.Add(string.Format("update XLXSJGBYZZ0 set  XLXSJGBYZZ0_YZZ{0}=XLXSJGBYZZ0_YZZ{0}*(XLXSJGBYZZ0_YZZ{1}+(XLXSJGBYZZ0_YZZ{2}* 10000 / 81.2655989526499 / 71.3980341706337)+XLXSJGBYZZ0_YZZ{3}+XLXSJGBYZZ0_YZZ{4}+XLXSJGBYZZ0_YZZ{5}+XLXSJGBYZZ0_YZZ{6}) where  XLXSJGBYZZ0_JGBID=:pJGBID and XLXSJGBYZZ0_XH>:maxXH    ", iZZS.ToString().PadLeft(2, '0'), iSCDF.ToString().PadLeft(2, '0'), iGJ.ToString().PadLeft(2, '0'), iZJF.ToString().PadLeft(2, '0'), iPTF.ToString().PadLeft(2, '0'), iQTSH.ToString().PadLeft(2, '0'), iFXYL.ToString().PadLeft(2, '0')));
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("maxXH").Value = maxXH;
                    dberp.ExecSQL(SQL);
                }
            }
        }

        /// <summary>
        /// 重算外售价格
        /// </summary>
        public static void ReCalcWSJG(TDatabase dberp, SqlCommandBuilder SQL, string sJGBID, string sMXBH, int iXSWS, double maxXH)
        {
            // Reads the price table's header by table id and MXBH; its fields decide whether any
            // price is changed.
            JGBMLXX JGBMLXX = XLBJDUtils.GetXLXSJGBXX(sJGBID, sMXBH);
            // Only the combination TJYS "1", JJLY "A", BJLY "J" and WSJGJSLY "2" triggers the
            // update; any other leaves the prices as they are.
            if (JGBMLXX.XLXSJGB_TJYS == "1" && JGBMLXX.XLXSJGB_JJLY == "A" && JGBMLXX.XLXSJGB_BJLY == "J" && JGBMLXX.XLXSJGB_WSJGJSLY == "2")
            {

                SQL.Clear();
                // Each tax-exclusive price is the inclusive one × (1 − rate / 100); WSJJ and WSBJ
                // round to iXSWS places and the two M columns to 6, e.g. rate 13 and 2 places turn
                // 200.555 into 174.48285, stored as 174.48.
                SQL.Add(string.Format(@"update XLXSJGBMX set XLXSJGBMX_WSJJ = roundfix(XLXSJGBMX_HSJJ*(1-:pZZSL/100),{0}),
                                            XLXSJGBMX_WSJJM = roundfix(XLXSJGBMX_HSJJM*(1- :pZZSL/100),6),
                                            XLXSJGBMX_WSBJ = roundfix(XLXSJGBMX_HSBJ*(1- :pZZSL/100),{0}),
                                            XLXSJGBMX_WSBJM = roundfix(XLXSJGBMX_HSBJM*(1- :pZZSL/100),6)
                            where XLXSJGBMX_JGBID = :pJGBID and XLXSJGBMX_XH > :pMaxXH ", iXSWS));
                // The rate is kept as text on the header and is converted before binding.
                SQL.ParamByName("pZZSL").Value = CMISproConvert.StrToFloat(JGBMLXX.XLXSJGB_ZZSL, 0d);
                SQL.ParamByName("pJGBID").Value = sJGBID;
                // The comparison is strict, so the line numbered maxXH itself keeps its prices.
                SQL.ParamByName("pMaxXH").Value = maxXH;
                dberp.ExecSQL(SQL);
            }
        }

        /// <summary>
        /// 调价人员行情暂存编号（InsertVHQB 写入）
        /// </summary>
        protected HiddenField txtVCLHQID;

        /// <summary>
        /// Stages the table's market prices for the current user: their earlier staged rows are
        /// deleted, so each user holds one staged copy per table, and the copy gets a fresh id.
        /// </summary>
        private void InsertVHQB(string sJGBID)
        {
            // Opens its own DBERP connection rather than taking one from the caller.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder SQL = new SqlCommandBuilder(dberp);

            SQL.Clear();
            SQL.Add(" delete from V_XLXSCLHQ where V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_JGBID = :pJGBID ");
            SQL.ParamByName("pTZRYID").Value = CurSession.RYID;
            SQL.ParamByName("pJGBID").Value = sJGBID;
            dberp.ExecSQL(SQL);

            // The new id is the largest V_XLXSCLHQ_ID in the table plus one, e.g. 41 gives 42,
            // shared by every row copied below.
            int iMaxID = CMISproDataBase.GetMaxXH("DBERP", "V_XLXSCLHQ", "V_XLXSCLHQ_ID", "") + 1;
            // The id is kept in the page's hidden field so a later postback can refer to this
            // staged copy.
            txtVCLHQID.Value = iMaxID.ToString().Trim();

            SQL.Clear();
            // Rows are copied from XLXSCLHQ with the staging id and the user's id, number and name
            // added; the maintenance fields are carried over unchanged.
            SQL.Add(" insert into V_XLXSCLHQ(V_XLXSCLHQ_JGBID,V_XLXSCLHQ_BJCLID,V_XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG,V_XLXSCLHQ_WSJGF,V_XLXSCLHQ_HSJGF,V_XLXSCLHQ_BZ, ");
            SQL.Add(" V_XLXSCLHQ_JGYBJCLID1,V_XLXSCLHQ_HSJG1,V_XLXSCLHQ_WSJG1,V_XLXSCLHQ_JGBL1, ");
            SQL.Add(" V_XLXSCLHQ_ID,V_XLXSCLHQ_YXQS,V_XLXSCLHQ_TZRYID,V_XLXSCLHQ_TZRYGH,V_XLXSCLHQ_TZRYMC,V_XLXSCLHQ_WHR,V_XLXSCLHQ_WHRID,V_XLXSCLHQ_WHSJ)");
            SQL.Add(" select XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,XLXSCLHQ_BZ, ");
            SQL.Add(" XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1, ");
            SQL.Add(" :V_XLXSCLHQ_ID,XLXSCLHQ_YXQS,:V_XLXSCLHQ_TZRYID,:V_XLXSCLHQ_TZRYGH,:V_XLXSCLHQ_TZRYMC,XLXSCLHQ_WHR,XLXSCLHQ_WHRID,XLXSCLHQ_WHSJ ");
            SQL.Add(" from XLXSCLHQ where XLXSCLHQ_JGBID = :pJGBID ");
            SQL.ParamByName("V_XLXSCLHQ_ID").Value = txtVCLHQID.Value;
            SQL.ParamByName("V_XLXSCLHQ_TZRYID").Value = CurSession.RYID;
            SQL.ParamByName("V_XLXSCLHQ_TZRYGH").Value = CurSession.UserId;
            SQL.ParamByName("V_XLXSCLHQ_TZRYMC").Value = CurSession.UserName;
            SQL.ParamByName("pJGBID").Value = sJGBID;
            dberp.ExecSQL(SQL);
        }

        /// <summary>
        /// Copies back the staged rows matching table, user and staged id, then deletes exactly
        /// those rows with the same three keys.
        /// </summary>
        private void InsertHQB(TDatabase dberp, string sJGBID, string sTZRYID, string sCLVID)
        {
            SqlCommandBuilder SQL = new SqlCommandBuilder(dberp);
            SQL.Clear();
            SQL.Add(" insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,XLXSCLHQ_BZ,  ");
            SQL.Add(" XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1, ");
            SQL.Add(" XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_WHR,XLXSCLHQ_WHRID,XLXSCLHQ_WHSJ)");
            SQL.Add(" select V_XLXSCLHQ_JGBID,V_XLXSCLHQ_BJCLID,V_XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG,V_XLXSCLHQ_WSJGF,V_XLXSCLHQ_HSJGF,V_XLXSCLHQ_BZ, ");
            SQL.Add(" V_XLXSCLHQ_JGYBJCLID1,V_XLXSCLHQ_HSJG1,V_XLXSCLHQ_WSJG1,V_XLXSCLHQ_JGBL1, ");
            // The copied rows get YXQZ fixed to 1900-01-01 00:00:00; the staging id and user
            // columns are not copied back.
            SQL.Add(" V_XLXSCLHQ_YXQS,convert(datetime,'1900-01-01 00:00:00') as V_XLXSCLHQ_YXQZ,V_XLXSCLHQ_WHR,V_XLXSCLHQ_WHRID,V_XLXSCLHQ_WHSJ ");
            SQL.Add(" from V_XLXSCLHQ where V_XLXSCLHQ_JGBID = :pJGBID and V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_ID = :pCLVID ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pTZRYID").Value = sTZRYID;
            SQL.ParamByName("pCLVID").Value = sCLVID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add(" delete from V_XLXSCLHQ where V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_JGBID = :pJGBID and V_XLXSCLHQ_ID = :pCLVID ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pTZRYID").Value = sTZRYID;
            SQL.ParamByName("pCLVID").Value = sCLVID;
            dberp.ExecSQL(SQL);
        }

        /// <summary>
        /// Returns the staged id for this user and table, or an empty string when nothing is
        /// staged; since one InsertVHQB call gives all its rows one id, the first row's id stands
        /// for the set.
        /// </summary>
        private string GetVID(string sJGBID, string sTZRYID)
        {
            string sCLVID = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder SQL = new SqlCommandBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select V_XLXSCLHQ_ID from V_XLXSCLHQ where V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_JGBID = :pJGBID ");
            SQL.ParamByName("pTZRYID").Value = sTZRYID;
            SQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sCLVID = ds.Tables[0].Rows[0]["V_XLXSCLHQ_ID"].ToString().Trim();
            }
            return sCLVID;
        }
    }
}
