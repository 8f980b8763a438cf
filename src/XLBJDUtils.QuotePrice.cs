/*
 * Computes quote prices for one line from price-table rows in the DBERP database and returns them
 * through ref parameters. CalculateQuotePrice first reads a summary dictionary that supplies the
 * row number sJGBXH1 and several factors. It then adds a rounded surcharge from GetCLCBC_JGBID3
 * and loads the XLXSJGBMX row for sJGBIDS and that row number. From that row it derives sJGBJJ,
 * turns it into sJGBBJ through GetCPJJbyCLCB with the YSJDZ factor and the rounding mode chosen by
 * sJSBLFS, and computes sBJDHQCLCB and sCLCB according to GetCPLJGS. Finally it reads twenty
 * factor columns from XLXSJGBYZZ0 into dicJJYZList; the row number from the first step drives both
 * later queries, so the steps must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;

namespace BraraRia.Entities
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// Results leave only through the ref strings and dicJJYZList. sJGBJJ, sJGBBJ and
        /// sBJDHQCLCB are assigned on every path, but sCLCB is assigned only when the XLXSJGBMX row
        /// is found, so otherwise it keeps the caller's value. tmpXSWS is the decimal count for
        /// rounding; it may be replaced inside the method without affecting the caller because it
        /// is passed by value.
        /// </summary>
        public static void CalculateQuotePrice(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDID, string sBJRQ, bool bHSBZ, int tmpXSWS, string sJGBID, string sJGBIDS, string sJLDW, string sBJU003, string sBJU018, string sJSBLFS, string sTBJCLID, string sLBJCLID, string sTJ, string sLJ, bool bExistBJDHQ, ref string sJGBBJ, ref string sJGBJJ, ref string sBJDHQCLCB, ref string sCLCB, ref Dictionary<string, double> dicJJYZList)
        {
            // One database handle and one command builder serve every lookup. The builder is
            // handed to GetXLXSJGBMX_YS3 first, and this method clears it before each of its own
            // later queries.
            TDatabase ADB = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sqlTmp = new SqlCommandBuilder(ADB);

            // These defaults stand when the summary lookup returns nothing: the row number "0" is
            // then used in both queries, and the zero factors switch off the YSJDZ and CLCBYSJDZ
            // branches below.
            string sJGBXH1 = "0"; string sJGBXH3 = "0"; string sYSJDZ = "0"; string sCLCBYSJDZ = "0";
            string dHSJJ = "0"; string dWSJJ = "0"; string dHSBJ = "0"; string dWSBJ = "0";
            string dHSJJM = "0"; string dWSJJM = "0"; string dHSBJM = "0"; string dWSBJM = "0";

            double dBJC = 0;

            Dictionary<string, string> dict = new Dictionary<string, string>();
            // GetXLXSJGBMX_YS3 fills dict by reference. The check below only tests that dict is
            // non-empty, so once it holds any entry all twelve keys read here must exist, or the
            // indexer throws KeyNotFoundException.
            GetXLXSJGBMX_YS3(ADB, sqlTmp, sJGBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, ref dict);
            if (dict.Count > 0)
            {
                sJGBXH1 = dict["JGBXH1"];
                sJGBXH3 = dict["JGBXH3"];
                sYSJDZ = dict["YSJDZ"];
                sCLCBYSJDZ = dict["CLCBYSJDZ"];
                dHSJJ = dict["HSJJ"];
                dWSJJ = dict["WSJJ"];
                dHSBJ = dict["HSBJ"];
                dWSBJ = dict["WSBJ"];
                dHSJJM = dict["HSJJM"];
                dWSJJM = dict["WSJJM"];
                dHSBJM = dict["HSBJM"];
                dWSBJM = dict["WSBJM"];
            }

            // This call needs sJGBXH1 from the summary, so it must follow the dictionary read
            // above.
            dBJC = GetCLCBC_JGBID3(sJGBID, sJGBIDS, sJGBXH1, sBJDID, sTBJCLID, sLBJCLID, sTJ, sLJ, bHSBZ, bExistBJDHQ, sJSBLFS, tmpXSWS);
            // Modes C1, C2 and C3 round the surcharge up to tmpXSWS decimals: 1.231 with 2
            // decimals gives Ceiling(123.1) = 124, then 1.24. Any other mode uses
            // NumberUtils.RoundX. Here C3 rounds up to decimals only, unlike the step-of-ten rule
            // applied to the quote further down.
            if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2") || sJSBLFS.Equals("C3"))
            {
                dBJC = Math.Ceiling(dBJC * Math.Pow(10, tmpXSWS)) / Math.Pow(10, tmpXSWS);
            }
            else
            {
                dBJC = NumberUtils.RoundX(dBJC, tmpXSWS);
            }

            sqlTmp.Clear();
            // The price row is keyed on sJGBIDS and the summary's row number, while the factor
            // query at the end uses sJGBID instead.
            sqlTmp.Add("select XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ,XLXSJGBMX_JLDW,XLXSJGBMX_WSJJM,XLXSJGBMX_HSJJM,XLXSJGBMX_WSBJM,XLXSJGBMX_HSBJM, ");
            sqlTmp.Add("       XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID ");
            sqlTmp.Add("from XLXSJGBMX ");
            sqlTmp.Add("where XLXSJGBMX_JGBID=:pJGBID1");
            sqlTmp.Add(" and XLXSJGBMX_XH=:pJGBXH1");
            // Both keys go in as bound parameters rather than being concatenated into the SQL
            // text.
            sqlTmp.ParamByName("pJGBID1").Value = sJGBIDS;
            sqlTmp.ParamByName("pJGBXH1").Value = sJGBXH1;
            DataSet DataSetTmp = ADB.OpenDataSet(sqlTmp);
            // Only the first returned row is used. With no row the else branch zeroes the three
            // price outputs.
            if (DataSetTmp.Tables[0].Rows.Count > 0)
            {
                // The row's own item IDs, not the caller's sXLXHID and related arguments, are
                // passed on to GetCPJJbyCLCB.
                string sRowXLXHID = DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_XLXHID"].ToString().Trim();
                string sRowXLGGID = DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_XLGGID"].ToString().Trim();
                string sRowXLBZID = DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_XLBZID"].ToString().Trim();
                string sRowDYDJID = DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_DYDJID"].ToString().Trim();
                string sTmpJLDW = DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_JLDW"].ToString().Trim();
                bool tmpBool = false;
                // When sBJU018 is "Y" and the row's unit, upper-cased, is in SpecialUnitList, the
                // unit is treated as "M". The M-suffixed price columns then replace the plain
                // ones, and the decimal count switches to SpecialDecimalPlaces for every later
                // rounding and ChangeJLDW_1 call.
                if (sBJU018.Equals("Y") && SpecialUnitList.Contains(sTmpJLDW.ToUpper()))
                {
                    sTmpJLDW = "M";
                    tmpBool = true;
                    tmpXSWS = SpecialDecimalPlaces;
                }
                // tmpHSBL is the ratio GetJLDWHSBL_JG returns for the row's unit and sBJU003.
                // Every price and cost computed below multiplies a price-table value by it.
                double tmpHSBL = GetJLDWHSBL_JG(sTmpJLDW, sBJU003);
                // sJGBJJ is the selected BJ column times the ratio plus the surcharge, left
                // unrounded. bHSBZ picks the HS columns, otherwise the WS columns are used. For
                // example, a column value of 10, ratio 2 and dBJC 1.24 give 21.24.
                if (bHSBZ)
                {
                    if (tmpBool)
                        sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim()) * tmpHSBL + dBJC);
                    else
                        sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim()) * tmpHSBL + dBJC);
                }
                else
                {
                    if (tmpBool)
                        sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim()) * tmpHSBL + dBJC);
                    else
                        sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim()) * tmpHSBL + dBJC);
                }
                // GetCPJJbyCLCB turns the unrounded sJGBJJ into the quote, receiving an empty
                // string as its third argument and the row's IDs.
                double tmpBJ = GetCPJJbyCLCB(CMISproConvert.StrToFloat(sJGBJJ), sJGBID, "", sRowXLXHID, sRowXLGGID, sRowXLBZID, sRowDYDJID);
                // C1 and C2 round up to tmpXSWS decimals. C3 rounds to tmpXSWS decimals and then
                // up to the next multiple of ten: 123.456 with 2 decimals gives 123.46, divided by
                // 10 is 12.346, Ceiling gives 13, so the result is 130. Other modes simply round.
                if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                {
                    tmpBJ = Math.Ceiling(tmpBJ * Math.Pow(10, tmpXSWS)) / Math.Pow(10, tmpXSWS);
                }
                else if (sJSBLFS.Equals("C3"))
                {
                    tmpBJ = Math.Ceiling((NumberUtils.RoundX(tmpBJ, tmpXSWS) / 10)) * 10;
                }
                else
                {
                    tmpBJ = NumberUtils.RoundX(tmpBJ, tmpXSWS);
                }
                sJGBBJ = tmpBJ.ToString();

                // A positive YSJDZ scales the already rounded quote and rounds again with the same
                // mode. Under C3, 130 times 1.05 gives 136.5, then 13.65 rounded up to 14, so 140.
                // A zero or negative factor leaves the quote unchanged.
                if (CMISproConvert.StrToFloat(sYSJDZ) > 0)
                {
                    if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                    {
                        sJGBBJ = Convert.ToString(Math.Ceiling(CMISproConvert.StrToFloat(sJGBBJ, 0) * CMISproConvert.StrToFloat(sYSJDZ) * Math.Pow(10, tmpXSWS)) / Math.Pow(10, tmpXSWS));
                    }
                    else if (sJSBLFS.Equals("C3"))
                    {
                        sJGBBJ = Convert.ToString(Math.Ceiling((NumberUtils.RoundX((CMISproConvert.StrToFloat(sJGBBJ, 0) * CMISproConvert.StrToFloat(sYSJDZ)), tmpXSWS) / 10)) * 10);
                    }
                    else
                    {
                        sJGBBJ = NumberUtils.RoundX((CMISproConvert.StrToFloat(sJGBBJ, 0) * CMISproConvert.StrToFloat(sYSJDZ)), tmpXSWS).ToString();
                    }
                }
                // All three branches share one sCLCB formula: (JJ column + the summary's matching
                // JJ value − BJ column) × ratio. They differ only in sBJDHQCLCB, which is the JJ
                // column times the ratio plus the surcharge. It is multiplied by YSJDZ when
                // GetCPLJGS returns "2" and YSJDZ > 0, by CLCBYSJDZ when it returns "4" and
                // CLCBYSJDZ > 0, and left unscaled in every other case.
                if (GetCPLJGS() == "2" && CMISproConvert.StrToFloat(sYSJDZ) > 0)
                {
                    if (bHSBZ)
                    {
                        if (tmpBool)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sYSJDZ) * (CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) * tmpHSBL + dBJC));
                            // The M columns pair with the summary's M values (dHSJJM here), so the
                            // cost stays within the same column set chosen for the unit.
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJM) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim())) * tmpHSBL);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sYSJDZ) * (CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) * tmpHSBL + dBJC));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJ) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim())) * tmpHSBL);
                        }
                    }
                    else
                    {
                        if (tmpBool)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sYSJDZ) * (CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) * tmpHSBL + dBJC));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJM) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim())) * tmpHSBL);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sYSJDZ) * (CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) * tmpHSBL + dBJC));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJ) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim())) * tmpHSBL);
                        }
                    }
                }
                else if (GetCPLJGS() == "4" && CMISproConvert.StrToFloat(sCLCBYSJDZ) > 0)
                {
                    if (bHSBZ)
                    {
                        if (tmpBool)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCBYSJDZ) * (CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) * tmpHSBL + dBJC));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJM) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim())) * tmpHSBL);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCBYSJDZ) * (CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) * tmpHSBL + dBJC));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJ) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim())) * tmpHSBL);
                        }
                    }
                    else
                    {
                        if (tmpBool)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCBYSJDZ) * (CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) * tmpHSBL + dBJC));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJM) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim())) * tmpHSBL);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCBYSJDZ) * (CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) * tmpHSBL + dBJC));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJ) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim())) * tmpHSBL);
                        }
                    }
                }
                else
                {
                    // This unscaled branch also runs when GetCPLJGS returns "2" or "4" but the
                    // factor for that setting is not positive.
                    if (bHSBZ)
                    {
                        if (tmpBool)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) * tmpHSBL + dBJC);
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJM) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim())) * tmpHSBL);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) * tmpHSBL + dBJC);
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJ) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim())) * tmpHSBL);
                        }
                    }
                    else
                    {
                        if (tmpBool)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) * tmpHSBL + dBJC);
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJM) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim())) * tmpHSBL);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) * tmpHSBL + dBJC);
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJ) - CMISproConvert.StrToFloat(DataSetTmp.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim())) * tmpHSBL);
                        }
                    }
                }

                // Only these three results pass through ChangeJLDW_1, with the caller's unit
                // sJLDW, sBJU003 and the current tmpXSWS. sCLCB is returned exactly as computed
                // above.
                ChangeJLDW_1(sBJU003, sJLDW, tmpXSWS, ref sBJDHQCLCB);
                ChangeJLDW_1(sBJU003, sJLDW, tmpXSWS, ref sJGBJJ);
                ChangeJLDW_1(sBJU003, sJLDW, tmpXSWS, ref sJGBBJ);
            }
            else
            {
                // With no price row the three outputs are forced to "0", while sCLCB keeps
                // whatever the caller passed in.
                sBJDHQCLCB = "0";
                sJGBJJ = "0";
                sJGBBJ = "0";
            }

            // The factor query runs whether or not the price row was found, keyed on sJGBID and
            // the same row number.
            sqlTmp.Clear();
            string tmpYZZ = "";
            // Builds the column list XLXSJGBYZZ0_YZZ01 through YZZ20, with the index zero-padded
            // to two digits and a comma after every name except the last.
            for (int i = 1; i <= 20; i++) { tmpYZZ = tmpYZZ + "XLXSJGBYZZ0_YZZ" + i.ToString().PadLeft(2, '0') + (i < 20 ? "," : ""); }
            sqlTmp.Add("select " + tmpYZZ);
            sqlTmp.Add(" from XLXSJGBYZZ0");
            sqlTmp.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID3 and XLXSJGBYZZ0_XH=:pJGBXH1");
            sqlTmp.ParamByName("pJGBID3").Value = sJGBID;
            sqlTmp.ParamByName("pJGBXH1").Value = sJGBXH1;
            DataSet tmpYZZDS = ADB.OpenDataSet(sqlTmp);

            // Dictionary.Add throws ArgumentException on an existing key. dicJJYZList must
            // therefore not already hold any JZ key or YSJDZ, and the same dictionary cannot be
            // reused for a second call without clearing it first.
            if (tmpYZZDS.Tables[0].Rows.Count > 0)
            {
                // Each YZZnn column is stored under the key JZnn with the same two-digit index.
                dicJJYZList.Add("JZ01", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ01"].ToString(), 0));
                dicJJYZList.Add("JZ02", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ02"].ToString(), 0));
                dicJJYZList.Add("JZ03", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ03"].ToString(), 0));
                dicJJYZList.Add("JZ04", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ04"].ToString(), 0));
                dicJJYZList.Add("JZ05", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ05"].ToString(), 0));
                dicJJYZList.Add("JZ06", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ06"].ToString(), 0));
                dicJJYZList.Add("JZ07", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ07"].ToString(), 0));
                dicJJYZList.Add("JZ08", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ08"].ToString(), 0));
                dicJJYZList.Add("JZ09", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ09"].ToString(), 0));
                dicJJYZList.Add("JZ10", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ10"].ToString(), 0));
                dicJJYZList.Add("JZ11", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ11"].ToString(), 0));
                dicJJYZList.Add("JZ12", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ12"].ToString(), 0));
                dicJJYZList.Add("JZ13", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ13"].ToString(), 0));
                dicJJYZList.Add("JZ14", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ14"].ToString(), 0));
                dicJJYZList.Add("JZ15", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ15"].ToString(), 0));
                dicJJYZList.Add("JZ16", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ16"].ToString(), 0));
                dicJJYZList.Add("JZ17", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ17"].ToString(), 0));
                dicJJYZList.Add("JZ18", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ18"].ToString(), 0));
                dicJJYZList.Add("JZ19", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ19"].ToString(), 0));
                dicJJYZList.Add("JZ20", CMISproConvert.StrToFloat(tmpYZZDS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ20"].ToString(), 0));
                // YSJDZ is added in both branches, so the caller always receives exactly 21 keys.
                dicJJYZList.Add("YSJDZ", CMISproConvert.StrToFloat(sYSJDZ, 0));
            }
            else
            {
                // Without a factor row all twenty JZ entries are zero, keeping the same key set as
                // when the row is found.
                dicJJYZList.Add("JZ01", 0);
                dicJJYZList.Add("JZ02", 0);
                dicJJYZList.Add("JZ03", 0);
                dicJJYZList.Add("JZ04", 0);
                dicJJYZList.Add("JZ05", 0);
                dicJJYZList.Add("JZ06", 0);
                dicJJYZList.Add("JZ07", 0);
                dicJJYZList.Add("JZ08", 0);
                dicJJYZList.Add("JZ09", 0);
                dicJJYZList.Add("JZ10", 0);
                dicJJYZList.Add("JZ11", 0);
                dicJJYZList.Add("JZ12", 0);
                dicJJYZList.Add("JZ13", 0);
                dicJJYZList.Add("JZ14", 0);
                dicJJYZList.Add("JZ15", 0);
                dicJJYZList.Add("JZ16", 0);
                dicJJYZList.Add("JZ17", 0);
                dicJJYZList.Add("JZ18", 0);
                dicJJYZList.Add("JZ19", 0);
                dicJJYZList.Add("JZ20", 0);
                dicJJYZList.Add("YSJDZ", CMISproConvert.StrToFloat(sYSJDZ, 0));
            }
        }
    }
}
