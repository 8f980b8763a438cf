/*
 * Fills XLXSJGBYZZ0 with per-line factor values for one price table (JGBID). Each factor id owns a
 * column named XLXSJGBYZZ0_YZZ followed by the id with "JZ" removed. AddPriceFactors first checks
 * all ten comma-separated id lists with CheckYZIDList. It can then seed rows for lines of
 * XLXSJGBMX that have none, and it resets every column named in lists 1 to C. Each list is then
 * processed id by id: rule values are staged in V_XLXSBJTJ under one id (WHID), merged into
 * XLXSJGBYZZ0 by line number (XH), and the staged rows are deleted. One SqlCommandBuilder carries
 * every statement, and maxXH and the batch pair narrow the lines at each step.
 */
using System;
using System.Collections.Generic;
using System.Data;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

using Mac;

namespace BraraRia.Entities
{
    //类 定额工料机调整列表
    public partial class PriceAdjustFactorList : OperationBase
    {
        /// <summary>
        /// Entry point for one price table. sJGBID selects both the lines (XLXSJGBMX) and the
        /// target rows (XLXSJGBYZZ0). Each sTJYSList argument holds comma-separated factor ids for
        /// one adjustment kind; for lists 1 to C a blank string skips that kind. sMXBH is read only
        /// by list 3's region lookup. bInsertXLXSJGBYZZ0 turns on row seeding. A nonblank sJGCZBID
        /// limits the reset and every factor pass to lines that have an XLXSCLQD entry under that
        /// id and sJGCZBBBID. A maxXH of 0 means all lines; any other value means only lines whose
        /// XH is above it. All results are database writes.
        /// </summary>
        public static void AddPriceFactors(TDatabase dberp, string sMXBH, string sJGBID, string sTJYSList_, string sTJYSList1, string sTJYSList3, string sTJYSList4, string sTJYSList5, string sTJYSList8, string sTJYSList9, string sTJYSListA, string sTJYSListB, string sTJYSListC, bool bInsertXLXSJGBYZZ0, string sJGCZBID, string sJGCZBBBID, double maxXH)
        {
            // Session.UserName is written as both the maintainer name and the maintainer id on
            // every staging row inserted below.
            CMISproSession Session = CMISproApp.GetSession();

            // Each id is later spliced into SQL text as part of a column name, after "JZ" is
            // removed, rather than being bound as a parameter. For that reason all ten lists are
            // checked before any statement runs. A bad id throws ArgumentException before anything
            // is written. Blank pieces between commas pass the check and are skipped later.
            CheckYZIDList(sTJYSList_);
            CheckYZIDList(sTJYSList1);
            CheckYZIDList(sTJYSList3);
            CheckYZIDList(sTJYSList4);
            CheckYZIDList(sTJYSList5);
            CheckYZIDList(sTJYSList8);
            CheckYZIDList(sTJYSList9);
            CheckYZIDList(sTJYSListA);
            CheckYZIDList(sTJYSListB);
            CheckYZIDList(sTJYSListC);

            // A single builder is reused for every statement in this method. Each statement begins
            // with Clear. Text is appended with Add, and values are bound with ParamByName.
            // Statements are run with dberp.ExecSQL, except the region lookup of list 3, which
            // uses dberp.OpenDataSet.
            SqlCommandBuilder sql = new SqlCommandBuilder(dberp);

            // Seeding step. It creates an XLXSJGBYZZ0 row for each selected line of XLXSJGBMX that
            // lacks one. This matters because every later MERGE only updates rows that already
            // exist, so a line without a seeded row can never receive factor values.
            if (bInsertXLXSJGBYZZ0)
            {
                //添加独立方案的定额工料机因子值
                Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-InsXLXSJGBYZZ0-Begin"));
                //遍历调价因素获取相应因数
                if (!sTJYSList_.Trim().Equals(""))
                {
                    // Splitting and then dropping blank pieces keeps stray commas from producing
                    // empty column names. For example, " JZ01,,JZ02" yields two items, " JZ01" and
                    // "JZ02". Each item is trimmed again wherever it is used.
                    string[] arrTJYSList_ = Array.FindAll(sTJYSList_.Split(','), s => s.Trim() != "");


                    sql.Clear();
                    // The insert column list must line up, position by position, with the select
                    // list built below: JGBID, then XH, then one YZZ column per id in list order.
                    // Both loops walk the same array, which keeps the two lists in step.
                    sql.Add("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH");
                    for (int i = 0; i < arrTJYSList_.Length; i++)
                    {
                        // Column names come from the id with every occurrence of "JZ" removed, not
                        // only a leading one. For example, id JZ07 maps to XLXSJGBYZZ0_YZZ07.
                        sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}", arrTJYSList_[i].Trim().Replace("JZ", "")));
                    }
                    sql.Add(") ");

                    sql.Add("select XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                    for (int i = 0; i < arrTJYSList_.Length; i++)
                    {
                        // This builds a pivot. For each line, the CASE keeps the factor value only
                        // from joined rows whose YZID equals the i-th id and adds 0 for all
                        // others. The sum therefore puts each id's value into its own output
                        // column, and several rows for the same id add up. Example: ids JZ01 and
                        // JZ02 with factor rows (JZ01, 1.2) and (JZ02, 0.8) give YZZ01 = 1.2 and
                        // YZZ02 = 0.8. If no listed id has a qualifying row, the inner joins leave
                        // nothing and no row is seeded.
                        sql.Add(string.Format(",sum(CASE XLXSTZYZ_YZID WHEN :pYZID{0} THEN XLXSJGBYZZ_YZZ ELSE 0 END) as YZZ{1}", i, arrTJYSList_[i].Trim().Replace("JZ","")));
                        // Each id gets its own numbered parameter (pYZID0, pYZID1, and so on). The
                        // CASE therefore compares against a bound value, and the id text appears
                        // in the SQL only as the column alias.
                        sql.ParamByName("pYZID" + i).Value = arrTJYSList_[i].Trim();
                    }
                    
                    //add 20140404 增量组价
                    sql.Add(" from XLXSJGBMX,XLXSTZYZ,XLXSJGBYZZ ");
                    sql.Add("where XLXSJGBMX_JGBID=:pJGBID ");
		            // A maxXH of exactly 0 means there is no lower bound. Any other value seeds
		            // only lines numbered above maxXH, so a call can cover lines appended after an
		            // earlier run without touching the older ones. The same test recurs in each
		            // statement below that selects lines.
		            if(!(maxXH==0))
		            {
                        sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                        sql.ParamByName("pmaxXH").Value = maxXH;
		            }		
                    // Factor registrations must carry model code 'JZJ'. The whole list string is
                    // passed to CMISproDataBase.GetWhereEqual to build the condition on
                    // XLXSTZYZ_YZID.
                    sql.Add("and XLXSTZYZ_MXBH='JZJ' and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", sTJYSList_.Trim()));   
                    // Only registrations with a blank TJYS take part here. Factor values are
                    // joined to XLXSTZYZ by JGBID and YZID but not to the line itself. As a
                    // result, every line seeded by this statement gets the same pivoted values.
                    sql.Add("and XLXSTZYZ_TJYS=' ' and XLXSJGBYZZ_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ_YZID=XLXSTZYZ_YZID ");
                    // This skips lines that already have an XLXSJGBYZZ0 row for this JGBID, so a
                    // repeated call does not insert a second row for the same XH.
                    sql.Add("and not exists ");
                    sql.Add("( ");
                    sql.Add("select 1 ");
                    sql.Add("from XLXSJGBYZZ0 ");
                    sql.Add("where XLXSJGBYZZ0_JGBID=:pJGBID ");
                    sql.Add("and XLXSJGBYZZ0_XH=XLXSJGBMX_XH ");
                    sql.Add(") ");

                    // Grouping collapses the joined factor rows into one insert row per line. JLDW
                    // appears in the grouping but is not selected.
                    sql.Add("  group by XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_JLDW");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);
                    //end add

                    Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-InsXLXSJGBYZZ0-调价因素为空1-end"));
                }
                else
                {
                    sql.Clear();
                    // With no blank-TJYS ids, rows are seeded with only JGBID and XH. The factor
                    // columns are left for the reset and for the passes below; until then they
                    // hold whatever the table gives unspecified columns.
                    sql.Add("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH) ");
                    sql.Add("select XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                    
                    //add 20140404 增量组价
                    sql.Add(" from XLXSJGBMX ");
                    sql.Add("where XLXSJGBMX_JGBID=:pJGBID ");
		            if(!(maxXH==0))
		            {
                        sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                        sql.ParamByName("pmaxXH").Value = maxXH;
		            }		
                    sql.Add("and not exists ");
                    sql.Add("( ");
                    sql.Add("select 1 ");
                    sql.Add("from XLXSJGBYZZ0 ");
                    sql.Add("where XLXSJGBYZZ0_JGBID=:pJGBID ");
                    sql.Add("and XLXSJGBYZZ0_XH=XLXSJGBMX_XH ");
                    sql.Add(") ");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);
                    Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-InsXLXSJGBYZZ0-调价因素为空2-end"));
                }
            }       
            //end add


            if (!sTJYSList1.Trim().Equals("") || !sTJYSList3.Trim().Equals("") || !sTJYSList4.Trim().Equals("") ||
                !sTJYSList5.Trim().Equals("") || !sTJYSList8.Trim().Equals("") || !sTJYSList9.Trim().Equals("") ||
                !sTJYSListA.Trim().Equals("") || !sTJYSListB.Trim().Equals("") || !sTJYSListC.Trim().Equals(""))
            {
                // Reset step. Before any list writes values, each named column is set to a
                // starting value on the selected rows. GetJGBFGQCPYZ returns a dictionary for this
                // price table, and an id found among its keys starts at -9999 instead of 0. The
                // later merges update only lines that a rule matched, so lines matched by no rule
                // keep this starting value rather than a value left over from an earlier run.
                Dictionary<string, string> jgbfgqcp = XLBJDInfo.GetJGBFGQCPYZ(sJGBID);

                // Blank pieces are dropped here so they never produce a SET assignment. A list
                // such as ",," still passes the nonblank test below but adds no assignment.
                string[] arrTJYSList1 = Array.FindAll(sTJYSList1.Split(','), s => s.Trim() != "");
                string[] arrTJYSList3 = Array.FindAll(sTJYSList3.Split(','), s => s.Trim() != "");
                string[] arrTJYSList4 = Array.FindAll(sTJYSList4.Split(','), s => s.Trim() != "");
                string[] arrTJYSList5 = Array.FindAll(sTJYSList5.Split(','), s => s.Trim() != "");
                string[] arrTJYSList8 = Array.FindAll(sTJYSList8.Split(','), s => s.Trim() != "");
                string[] arrTJYSList9 = Array.FindAll(sTJYSList9.Split(','), s => s.Trim() != "");
                string[] arrTJYSListA = Array.FindAll(sTJYSListA.Split(','), s => s.Trim() != "");
                string[] arrTJYSListB = Array.FindAll(sTJYSListB.Split(','), s => s.Trim() != "");
                string[] arrTJYSListC = Array.FindAll(sTJYSListC.Split(','), s => s.Trim() != "");

                // bFirst records whether any assignment has been written yet. This ensures that
                // only the first assignment of the whole SET clause goes without a leading comma,
                // whichever list it comes from.
                bool bFirst = false;

                sql.Clear();
                // Example: list 1 is "JZ01,JZ02", list 3 is "JZ05", and JZ05 is a dictionary key.
                // The builder then holds "update XLXSJGBYZZ0 set
                // XLXSJGBYZZ0_YZZ01=0,XLXSJGBYZZ0_YZZ02=0,XLXSJGBYZZ0_YZZ05=-9999" before the
                // WHERE clause is appended.
                sql.Add("update XLXSJGBYZZ0 set ");
                // The columns of list 1 ids are reset here and refilled later from XLXSJGBYZZ1.
                if (!sTJYSList1.Trim().Equals(""))
                {
                    //处理人工调整调价因素
                    for (int i = 0; i < arrTJYSList1.Length; i++)
                    {
                        // iYZZ is written into the SQL text as an integer literal, not as a
                        // parameter. It is 0 unless the trimmed id is a key of the dictionary.
                        int iYZZ = 0;
                        if (jgbfgqcp.ContainsKey(arrTJYSList1[i].Trim()))
                            iYZZ = -9999;

                        // List 1, when present, is always the first to contribute, so only its
                        // element 0 omits the comma.
                        if (i == 0)
                            sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList1[i].Trim().Replace("JZ", ""), iYZZ));
                        else
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList1[i].Trim().Replace("JZ", ""), iYZZ));

                        bFirst = true;
                    }
                }
                // The columns of list 3 ids are reset here and refilled later from XLXSJGBYZZ3.
                // Lists 3 to C follow the same pattern as list 1, except for the bFirst test,
                // which puts a comma even before element 0 once an earlier list has written an
                // assignment.
                if (!sTJYSList3.Trim().Equals(""))
                {
                    //记录甲供材料调整
                    for (int i = 0; i < arrTJYSList3.Length; i++)
                    {
                        int iYZZ = 0;
                        if (jgbfgqcp.ContainsKey(arrTJYSList3[i].Trim()))
                            iYZZ = -9999;

                        if (bFirst)
                        {
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList3[i].Trim().Replace("JZ", ""), iYZZ));
                        }
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList3[i].Trim().Replace("JZ", ""), iYZZ));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList3[i].Trim().Replace("JZ", ""), iYZZ));
                        }

                        bFirst = true;
                    }
                }
                // The columns of list 4 ids are reset here and refilled later from XLXSJGBYZZ4
                // rules in the factor's own price table.
                if (!sTJYSList4.Trim().Equals(""))
                {
                    //取成套验收及以上工作内容调整
                    for (int i = 0; i < arrTJYSList4.Length; i++)
                    {
                        int iYZZ = 0;
                        if (jgbfgqcp.ContainsKey(arrTJYSList4[i].Trim()))
                            iYZZ = -9999;

                        if (bFirst)
                        {
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList4[i].Trim().Replace("JZ", ""), iYZZ));
                        }
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList4[i].Trim().Replace("JZ", ""), iYZZ));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList4[i].Trim().Replace("JZ", ""), iYZZ));
                        }

                        bFirst = true;
                    }

                }
                // The columns of list 5 ids are reset here and refilled later from XLXSJGBYZZ5
                // rules registered with TJYS '5'.
                if (!sTJYSList5.Trim().Equals(""))
                {
                    //取消耗量不调整的输电线路工程金额
                    for (int i = 0; i < arrTJYSList5.Length; i++)
                    {
                        int iYZZ = 0;
                        if (jgbfgqcp.ContainsKey(arrTJYSList5[i].Trim()))
                            iYZZ = -9999;

                        if (bFirst)
                        {
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList5[i].Trim().Replace("JZ", ""), iYZZ));
                        }
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList5[i].Trim().Replace("JZ", ""), iYZZ));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList5[i].Trim().Replace("JZ", ""), iYZZ));
                        }

                        bFirst = true;
                    }
                }
                // The columns of list 8 ids are reset here and refilled later from XLXSJGBYZZ8
                // values scaled by XLXSCLQD_CLZL.
                if (!sTJYSList8.Trim().Equals(""))
                {
                    //取消综合机械费调整
                    for (int i = 0; i < arrTJYSList8.Length; i++)
                    {
                        int iYZZ = 0;
                        if (jgbfgqcp.ContainsKey(arrTJYSList8[i].Trim()))
                            iYZZ = -9999;

                        if (bFirst)
                        {
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList8[i].Trim().Replace("JZ", ""), iYZZ));
                        }
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList8[i].Trim().Replace("JZ", ""), iYZZ));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList8[i].Trim().Replace("JZ", ""), iYZZ));
                        }

                        bFirst = true;
                    }
                }
                // The columns of list 9 ids are reset here and refilled later from XLXSJGBYZZ9 in
                // two passes.
                if (!sTJYSList9.Trim().Equals(""))
                {
                    //取消折价为0的工料机消耗量
                    for (int i = 0; i < arrTJYSList9.Length; i++)
                    {
                        int iYZZ = 0;
                        if (jgbfgqcp.ContainsKey(arrTJYSList9[i].Trim()))
                            iYZZ = -9999;

                        if (bFirst)
                        {
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList9[i].Trim().Replace("JZ", ""), iYZZ));
                        }
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList9[i].Trim().Replace("JZ", ""), iYZZ));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList9[i].Trim().Replace("JZ", ""), iYZZ));
                        }

                        bFirst = true;
                    }
                }
                // The columns of list A ids are reset here and refilled later from XLXSJGBYZZA
                // through catalog-id matching.
                if (!sTJYSListA.Trim().Equals(""))
                {
                    //取消预算定额子目内容建筑安装工程费用计算程序调整
                    for (int i = 0; i < arrTJYSListA.Length; i++)
                    {
                        int iYZZ = 0;
                        if (jgbfgqcp.ContainsKey(arrTJYSListA[i].Trim()))
                            iYZZ = -9999;

                        if (bFirst)
                        {
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSListA[i].Trim().Replace("JZ", ""), iYZZ));
                        }
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSListA[i].Trim().Replace("JZ", ""), iYZZ));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSListA[i].Trim().Replace("JZ", ""), iYZZ));
                        }

                        bFirst = true;
                    }
                }
                // The columns of list B ids are reset here and refilled later from XLXSJGBYZZB
                // range rules.
                if (!sTJYSListB.Trim().Equals(""))
                {
                    //取消工器具金调整
                    for (int i = 0; i < arrTJYSListB.Length; i++)
                    {
                        int iYZZ = 0;
                        if (jgbfgqcp.ContainsKey(arrTJYSListB[i].Trim()))
                            iYZZ = -9999;

                        if (bFirst)
                        {
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSListB[i].Trim().Replace("JZ", ""), iYZZ));
                        }
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSListB[i].Trim().Replace("JZ", ""), iYZZ));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSListB[i].Trim().Replace("JZ", ""), iYZZ));
                        }

                        bFirst = true;
                    }
                }
                // The columns of list C ids are reset here and refilled later from summed
                // XLXSJGBYZZC rules.
                if (!sTJYSListC.Trim().Equals(""))
                {
                    //取消非活价系数物资的调整
                    for (int i = 0; i < arrTJYSListC.Length; i++)
                    {
                        int iYZZ = 0;
                        if (jgbfgqcp.ContainsKey(arrTJYSListC[i].Trim()))
                            iYZZ = -9999;

                        if (bFirst)
                        {
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSListC[i].Trim().Replace("JZ", ""), iYZZ));
                        }
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSListC[i].Trim().Replace("JZ", ""), iYZZ));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSListC[i].Trim().Replace("JZ", ""), iYZZ));
                        }

                        bFirst = true;
                    }
                }
                // The reset covers every row of this price table, or only the rows above maxXH.
                // Rows outside that range keep their earlier values.
                sql.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID ");
                 //add 20140404 增量组价
		        if(!(maxXH==0))
		        {
                    sql.Add(" and XLXSJGBYZZ0_XH > :pmaxXH ");
                    sql.ParamByName("pmaxXH").Value = maxXH;
		        }		
                 //end add
                 //add 20140430 市场询价
		        if (!sJGCZBID.Trim().Equals(""))
		        {
                    // With a batch id, a row is reset only if its line (same JGBID and XH) has an
                    // XLXSCLQD entry under that batch id and version. Every factor pass applies
                    // the same filter, so the reset and the fills work on the same set of lines.
                    sql.Add(" and exists(select 1 from XLXSJGBMX");
                    sql.Add("             left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                    sql.Add("            where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=XLXSJGBYZZ0_XH ");
                    sql.Add("              and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    sql.Add("            )");
                    sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                    sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		        }
                //end add
                sql.ParamByName("pJGBID").Value = sJGBID;
                Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-清空TJYS<>' '的调价因子值-begin"));
                // All reset assignments run here as one UPDATE, after every list has been
                // appended.
                dberp.ExecSQL(sql);
                Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-清空TJYS<>' '的调价因子值-end"));
            }
            // WHID is drawn once and tags every staging batch in this call. Each batch is deleted
            // right after its merge, so the same id is reused for the next batch and no earlier
            // staged rows reach the next MERGE.
            int WHID = CMISproDataBase.NewID("DBERP", "V_XLXSBJTJ");
            // timeTj is read once from the server and stamped on every staging row of the call.
            // WHSJ, by contrast, takes the local DateTime.Now at each statement, so the two values
            // can differ.
            DateTime timeTj = MISproUtils.GetServerTime(); //设置为统一时间
            // List 1. For each id, two passes copy values from XLXSJGBYZZ1 in the factor's own
            // price table. The first pass uses rules with a blank XLBZID; the second uses rules
            // that match the line's XLBZID. The second merge overwrites the first on the lines it
            // matches, so the more specific rule wins.
            if (!sTJYSList1.Trim().Equals(""))
            {
                // Unlike the reset step, this split keeps blank pieces, and the loop skips them
                // one at a time.
                string[] vsArray = sTJYSList1.Split(',');
                for (int i = 0; i < vsArray.Length; i++)
                {
                    if (!vsArray[i].Trim().Equals(""))
                    {
                        // GetYZXXByYZID returns the factor's record. Its XLXSTZYZ_JGBID names the
                        // price table that holds the factor's rules, is bound as pTJJGBID, and
                        // need not equal sJGBID.
                        PriceFactorRecord itemtzxx = XLBJDUtils.GetYZXXByYZID(vsArray[i].Trim());
                        
                        sql.Clear();
                        // Staging pattern used by every pass below. First, rows of (WHID, JGBID,
                        // XH, value, stamps) are inserted into V_XLXSBJTJ from a query over the
                        // lines. Next, they are merged into XLXSJGBYZZ0 by JGBID and XH. Last, the
                        // WHID rows are deleted. The three statements must run in this order,
                        // because the merge reads only rows tagged with WHID.
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        // The value is aliased YZZ plus the column suffix, but the insert places
                        // it by position into V_XLXSBJTJ_YZZ.
                        sql.Add(string.Format(",XLXSJGBYZZ1_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSJGBMX ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
                            // With a batch id, each line is joined to its XLXSCLQD entry on all
                            // four line ids. The batch condition in WHERE then drops lines that
                            // have no entry in that batch, which turns this left join into a
                            // filter.
                            sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
                        sql.Add("  ,XLXSJGBYZZ1 ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }		
                        sql.Add("  and XLXSJGBYZZ1_JGBID=:pTJJGBID and XLXSJGBYZZ1_YZID=:pYZID ");
                        // Pass 1 matches a rule to a line on XLXHID, XLGGID and DYDJID, and takes
                        // only rules stored with a blank XLBZID.
                        sql.Add("  and XLXSJGBYZZ1_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ1_XLBZID=' ' and XLXSJGBYZZ1_DYDJID=XLXSJGBMX_DYDJID ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value =System.DateTime.Now;
                        // A line that matches no pass-1 rule gets no staging row, so the merge
                        // leaves its reset value in place.
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        // The MERGE has only a WHEN MATCHED branch, so it updates existing
                        // XLXSJGBYZZ0 rows and never inserts any. It changes only the one column
                        // named by the current id.
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-TJYS=1-begin"));
                        dberp.ExecSQL(sql);
                        Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-TJYS=1-end"));
                        sql.Clear();
                        // Clearing the WHID batch here keeps the second pass's merge from seeing
                        // the first pass's rows.
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        // Pass 2 repeats pass 1 but requires the rule's XLBZID to equal the line's
                        // XLBZID. Its values replace pass 1's on lines that have such a specific
                        // rule.
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZ1_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ", vsArray[i].Trim().Replace("JZ", "")));
                        // XLXSJGBYZZ1 is listed immediately before the left join so that the ON
                        // clause below can use the rule row's columns. In standard SQL, the left
                        // operand of a comma join is not in scope inside that ON clause.
                        sql.Add("  from XLXSJGBMX,XLXSJGBYZZ1 ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
                            // The batch entry is keyed on the rule row's ids. The WHERE clause
                            // equates those ids with the line's, so the same entries are reached
                            // as in pass 1.
                            sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ1_XLGGID and XLXSCLQD_XLBZID=XLXSJGBYZZ1_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ1_DYDJID ");
		                }
                        //end add
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        sql.Add("  and XLXSJGBYZZ1_JGBID=:pTJJGBID and XLXSJGBYZZ1_YZID=:pYZID ");
                        sql.Add("  and XLXSJGBYZZ1_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ1_XLBZID=XLXSJGBMX_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSJGBMX_DYDJID ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-TJYS=1-begin"));
                        dberp.ExecSQL(sql);
                        Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-TJYS=1-end"));
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);
                    }
                }
            }
            if (!sTJYSList3.Trim().Equals(""))
            {
                // List 3. Rules come from XLXSJGBYZZ3 rows whose factor is registered in XLXSTZYZ
                // under 'JZJ' with TJYS '3', and they are restricted to the first region of this
                // price table. Four passes run per id, each more specific than the last, and each
                // later merge overwrites earlier values on the lines it matches.
                string[] vsArray = sTJYSList3.Split(',');
                
                sql.Clear();
                //先关联XSQY,把第一个内容作为输入的XSQYID,做为初值
                sql.Add("select XLXSJGB_XSQYIDS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                sql.ParamByName("pMXBH").Value = sMXBH;
                sql.ParamByName("pJGBID").Value = sJGBID;
                DataSet dsXSQY = dberp.OpenDataSet(sql);
                string sSQYXSQYIDS = dsXSQY.Tables[0].Rows[0][0].ToString().Trim();
                string[] arrSQYXSQYIDS = sSQYXSQYIDS.Split(',');
                // Only the first region is used. For example, a stored value "R1,R2" yields "R1",
                // which every pass below binds as pXSQYID.
                sSQYXSQYIDS = arrSQYXSQYIDS[0].Trim();
                for (int i = 0; i < vsArray.Length; i++)
                {
                    if (!vsArray[i].Trim().Equals(""))
                    {

                        // Pass a. It uses rules with a blank XLXHID and a ZXJM of 0, which reach
                        // the line only through the DTCLID that XLXHB gives for the line's XLXHID.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        // isnull keeps the staged value at 0 when the matched rule's value is
                        // null.
                        sql.Add(string.Format(",isnull(YZZ,0) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ",vsArray[i].Trim().Replace("JZ","")));
                        sql.Add(" from XLXSJGBMX ");
                        //add 20140430 市场询价
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        //end add
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("left join ");
                        sql.Add("( ");
                        sql.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sql.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sql.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sql.Add(" and XLXSJGBYZZ3_XLXHID=' '");
                        sql.Add(" and XLXSJGBYZZ3_ZXJM=0");
                        sql.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sql.Add(" and XLXSJGBYZZ3_YZID=:pYZID");

                        sql.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                        // The condition isnull(YZID,' ')<>' ' keeps only lines for which the
                        // left-joined rule subquery found a row. Lines without a rule therefore
                        // produce no staging row, rather than a staged 0.
                        sql.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pXSQYID").Value = sSQYXSQYIDS;
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);

                        //执行意见3，处理系数子项
                        sql.Clear();
                        // Pass b. It uses rules with a blank XLXHID and a nonzero ZXJM, matched by
                        // DTCLID and by comparing ZXJM with the DTJMZHID of the line's substitute
                        // spec.
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sql.Add(string.Format(",isnull(YZZ,0) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add(" from XLXSJGBMX ");
                        //add 20140430 市场询价
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        //end add
		                sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB1 on XLXSBJXLGGTHB_JGB1.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
		                sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB1.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join ");
                        sql.Add("( ");
                        sql.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_ZXJM as ZXJM,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sql.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sql.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sql.Add(" and XLXSJGBYZZ3_XLXHID=' ' ");
                        sql.Add(" and XLXSJGBYZZ3_ZXJM<>0 ");
                        sql.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sql.Add(" and XLXSJGBYZZ3_YZID=:pYZID");

                        sql.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
		                // ZXJM matches when DTJMZHID equals ZXJM converted to text, or begins with
		                // that text followed by '/'. For example, ZXJM 240 matches "240/30"
		                // through the LIKE branch but not "2400/30".
		                sql.Add("         and ((convert(char,a.ZXJM)=XLGGB_DTJMZHID) or (XLGGB_DTJMZHID like (rtrim(convert(char,a.ZXJM))||'/%'))) ");
                        sql.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pXSQYID").Value = sSQYXSQYIDS;
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        // Pass c. It uses rules with a ZXJM of 0 that also name the line's model,
                        // because a.XLXHID must equal the line's XLXHID. Rules with a blank XLXHID
                        // can match here only lines whose XLXHID is blank.
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sql.Add(string.Format(",isnull(YZZ,0) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add(" from XLXSJGBMX ");
                        //add 20140430 市场询价
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        //end add
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("left join ");
                        sql.Add("( ");
                        sql.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_XLXHID as XLXHID,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sql.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sql.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sql.Add(" and XLXSJGBYZZ3_ZXJM=0");
                        sql.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sql.Add(" and XLXSJGBYZZ3_YZID=:pYZID");

                        sql.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
		                sql.Add("         and a.XLXHID=XLXSJGBMX_XLXHID");
                        sql.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pXSQYID").Value = sSQYXSQYIDS;
		                sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        // Pass d. It uses the most specific rules, which must match on DTCLID, on
                        // the line's XLXHID and on the ZXJM test together. Because it runs last,
                        // its values override those of passes a to c.
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sql.Add(string.Format(",isnull(YZZ,0) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add(" from XLXSJGBMX ");
                        //add 20140430 市场询价
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        //end add
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
		                sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB2 on XLXSBJXLGGTHB_JGB2.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB2.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join ");
                        sql.Add("( ");
                        sql.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_XLXHID as XLXHID,XLXSJGBYZZ3_ZXJM as ZXJM,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sql.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sql.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sql.Add(" and XLXSJGBYZZ3_ZXJM<>0 ");
                        sql.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sql.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                        sql.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
		                sql.Add("         and a.XLXHID=XLXSJGBMX_XLXHID");
		                sql.Add("         and ((convert(char,a.ZXJM)=XLGGB_DTJMZHID) or (XLGGB_DTJMZHID like (rtrim(convert(char,a.ZXJM))||'/%'))) ");
                        sql.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pXSQYID").Value = sSQYXSQYIDS;
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);
                    }
               }
            }
            // List 4. Rules come from XLXSJGBYZZ4 in the factor's own price table and are matched
            // on the line's XLXHID and on a DTJM1 range. The four passes differ only in how DYDJID
            // and XXJGID are matched: both blank, then a specific XXJGID, then a specific DYDJID,
            // then both specific. Each later pass overwrites earlier ones.
            if (!sTJYSList4.Trim().Equals(""))
            {
                string[] vsArray = sTJYSList4.Split(',');
                for (int i = 0; i < vsArray.Length; i++)
                {
                    if (!vsArray[i].Trim().Equals(""))
                    {
                        PriceFactorRecord itemtzxx = XLBJDUtils.GetYZXXByYZID(vsArray[i].Trim());

                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSJGBMX ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
		                // The line's spec is resolved through its replacement id in XLXSBJXLGGTHB
		                // to an XLGGB row. XLDTJMZHB then supplies the DTJM1 used in the range
		                // test.
		                sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB3 on XLXSBJXLGGTHB_JGB3.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB3.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
	                    sql.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  left join ( ");
                        sql.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sql.Add("  from XLXSJGBYZZ4 ");
                        sql.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        // Pass 1 uses only rules whose DYDJID and XXJGID are both blank.
                        sql.Add("  and XLXSJGBYZZ4_DYDJID=' '");
                        sql.Add("  and XLXSJGBYZZ4_XXJGID=' ' ");
                        sql.Add("  ) a ");
                        sql.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        // Range test: ZXJMXX must be at most DTJM1, and ZXJMSX must be either 0
                        // (no upper bound) or at least DTJM1. A missing DTJM1 counts as 0. For
                        // example, a rule from 35 to 110 matches a DTJM1 of 70, and a rule from 35
                        // to 0 matches any DTJM1 of 35 or more.
                        sql.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        // XLXSJGBYZZ4_XLXHID<>' ' drops lines for which the left join found no
                        // rule. It also excludes rules stored with a blank XLXHID.
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID<>' ' ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
			            dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSJGBMX ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
			            sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB4 on XLXSBJXLGGTHB_JGB4.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB4.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
	                    sql.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  left join ( ");
                        sql.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sql.Add("  from XLXSJGBYZZ4 ");
                        sql.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        // Pass 2 keeps DYDJID blank and requires the rule's XXJGID to equal the
                        // XXJGID of the spec row.
                        sql.Add("  and XLXSJGBYZZ4_DYDJID=' '");
                        sql.Add("  ) a ");
                        sql.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        sql.Add("  and XLXSJGBYZZ4_XXJGID=XLGGB_XXJGID ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID<>' ' ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;       

                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;

			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
			            dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSJGBMX ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
		                sql.Add("  left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
		                sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB7 on XLXSBJXLGGTHB_JGB7.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
			            sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB7.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  left join ( ");
                        sql.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sql.Add("  from XLXSJGBYZZ4 ");
                        sql.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        // Pass 3 keeps XXJGID blank and requires the rule's DYDJID to equal the
                        // line's DYDJID.
                        sql.Add("  and XLXSJGBYZZ4_XXJGID=' '");
                        sql.Add("  ) a ");
                        sql.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        sql.Add("  and XLXSJGBYZZ4_DYDJID=XLXSJGBMX_DYDJID ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID<>' ' ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
			            dberp.ExecSQL(sql);

                        //此处调整 20140123
                        //修改逻辑 调人工系数处理 book XLXSJGBYZZ0_YZZ4 
                        //在多表关联情况下 造成的调价因子不可控情况
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSJGBMX ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
                        sql.Add("     left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
			            sql.Add("   left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB8 on XLXSBJXLGGTHB_JGB8.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
			            sql.Add("   left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB8.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("   left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  left join ( ");
                        sql.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sql.Add("  from XLXSJGBYZZ4 ");
                        // Pass 4 reads rules with any DYDJID and XXJGID, and the ON clause then
                        // requires both to match. Only fully specific rules survive, and because
                        // this pass runs last they take precedence.
                        sql.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        sql.Add("  ) a ");
                        sql.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        sql.Add("  and XLXSJGBYZZ4_DYDJID=XLXSJGBMX_DYDJID ");
                        sql.Add("  and XLXSJGBYZZ4_XXJGID=XLGGB_XXJGID");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID  and XLXSJGBYZZ4_XLXHID<>' ' ");
                        if (!(maxXH==0))
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        //add 20140430 市场询价
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        //end add
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
			            dberp.ExecSQL(sql);
                    }
                }
            }
            // List 5. Rules are found through their XLXSTZYZ registration (model 'JZJ', TJYS '5')
            // rather than through the factor's own record. They are matched on the line's XLXHID
            // and on two ranges. Pass 1 takes rules with a blank DYDJID; pass 2 takes rules
            // matching the line's DYDJID and overrides pass 1.
            if (!sTJYSList5.Trim().Equals(""))
            {
                string[] vsArray = sTJYSList5.Split(',');
                for (int i = 0; i < vsArray.Length; i++)
                {
                    if (!vsArray[i].Trim().Equals(""))
                    {
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZ5_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ",vsArray[i].Trim().Replace("JZ", "")));
                        // The comma join of XLXSTZYZ, XLXSJGBYZZ5 and XLXSJGBMX is an inner join
                        // filtered in WHERE. The left joins that follow attach to XLXSJGBMX.
                        sql.Add("  from XLXSTZYZ,XLXSJGBYZZ5,XLXSJGBMX ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
		                sql.Add("   left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
			            sql.Add("   left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB9 on XLXSBJXLGGTHB_JGB9.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
			            sql.Add("   left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB9.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("   left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                        sql.Add("  and XLXSTZYZ_TJYS='5' and XLXSJGBYZZ5_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ5_YZID=XLXSTZYZ_YZID ");
                        sql.Add("  and XLXSJGBYZZ5_XLXHID=XLXSJGBMX_XLXHID ");
                        // This is the same DTJM1 range test as in list 4, where a ZXJMSX of 0
                        // means no upper bound.
                        sql.Add("  and XLXSJGBYZZ5_ZXJMXX<=ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ5_ZXJMSX<>0 and XLXSJGBYZZ5_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ5_ZXJMSX=0)");
                        // A second range applies to the spec's GGZXS: ZXSXX must be at most GGZXS,
                        // and ZXSSX must be either 0 or at least GGZXS. GGZXS has no null guard,
                        // so a line whose XLGGB row is missing fails this test and gets no staging
                        // row.
                        sql.Add("  and XLXSJGBYZZ5_ZXSXX<=XLGGB_GGZXS and ((XLXSJGBYZZ5_ZXSSX<>0 and XLXSJGBYZZ5_ZXSSX>=XLGGB_GGZXS) or XLXSJGBYZZ5_ZXSSX=0)");
                        sql.Add("  and XLXSJGBYZZ5_DYDJID=' '");
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
			            dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZ5_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSTZYZ,XLXSJGBYZZ5,XLXSJGBMX ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
		                sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
		                sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB10 on XLXSBJXLGGTHB_JGB10.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
			            sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB10.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                        sql.Add("  and XLXSTZYZ_TJYS='5' and XLXSJGBYZZ5_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ5_YZID=XLXSTZYZ_YZID ");
                        sql.Add("  and XLXSJGBYZZ5_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("  and XLXSJGBYZZ5_ZXJMXX<=ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ5_ZXJMSX<>0 and XLXSJGBYZZ5_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ5_ZXJMSX=0)");
                        sql.Add("  and XLXSJGBYZZ5_ZXSXX<=XLGGB_GGZXS and ((XLXSJGBYZZ5_ZXSSX<>0 and XLXSJGBYZZ5_ZXSSX>=XLGGB_GGZXS) or XLXSJGBYZZ5_ZXSSX=0)");
                        // Pass 2 requires the rule's DYDJID to equal the line's DYDJID. Its merge
                        // replaces pass 1's value on those lines.
                        sql.Add("  and XLXSJGBYZZ5_DYDJID=XLXSJGBMX_DYDJID ");
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
			            dberp.ExecSQL(sql);
                    }
                }
            }
            // List 8 runs a single pass per id. XLXSJGBYZZ8 rules must match the line on all four
            // ids, and the staged value is scaled by XLXSCLQD_CLZL.
            if (!sTJYSList8.Trim().Equals(""))
            {
                string[] vsArray = sTJYSList8.Split(',');
                for (int i = 0; i < vsArray.Length; i++)
                {
                    if (!vsArray[i].Trim().Equals(""))
                    {
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        // The staged value is the rule value × CLZL / 1000, or 0 when either
                        // factor is null, for example when no XLXSCLQD row joined. Worked case: 12
                        // × 2500 / 1000 = 30.
                        sql.Add(string.Format(",ISNULL(XLXSJGBYZZ8_YZZ * XLXSCLQD_CLZL/1000,0) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSJGBMX,XLXSTZYZ,XLXSJGBYZZ8 ");
                        // The XLXSCLQD join here is made with or without sJGCZBID, because it also
                        // supplies CLZL; without a batch it takes the product's 'ZZZZ' list. It is
                        // keyed on the rule row's columns, which the WHERE clause ties to the line's
                        // four ids.
                        sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ8_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ8_XLGGID and XLXSCLQD_XLBZID=XLXSJGBYZZ8_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ8_DYDJID ");
                        // The 'ZZZZ' condition is added to the ON clause, not to the WHERE clause.
                        // Without a batch, a line that lacks such a list row still gets a staging
                        // row, with a value of 0. With a batch, the WHERE filter below removes
                        // lines that have no batch row.
                        if (sJGCZBID.Trim().Equals(""))
                            sql.Add("  and XLXSCLQD_WPID='ZZZZ' ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }		
                        sql.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                        // Only factors registered under 'JZJ' with TJYS '8' qualify, and the rule
                        // row must belong to the same price table as that registration.
                        sql.Add("  and XLXSTZYZ_TJYS='8' and XLXSJGBYZZ8_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ8_YZID=XLXSTZYZ_YZID ");
                        sql.Add("  and XLXSJGBYZZ8_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ8_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ8_XLBZID=XLXSJGBMX_XLBZID and XLXSJGBYZZ8_DYDJID=XLXSJGBMX_DYDJID ");
		                //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ",vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
			            dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
			            dberp.ExecSQL(sql);
                    }
                }
            }
            if (!sTJYSList9.Trim().Equals(""))
            {
                // Tool factors run in two passes that share the same rule keys (XLXHID, XLGGID,
                // DYDJID). The second pass binds the batch join to the rule row instead of to the
                // line, so the line's XLBZID is matched in its WHERE clause.
                string[] vsArray = sTJYSList9.Split(',');
                for (int i = 0; i < vsArray.Length; i++)
                {
                    if (!vsArray[i].Trim().Equals(""))
                    {
                        // The factor's record supplies pTJJGBID, so list 9 rules are read from the
                        // factor's own price table with no XLXSTZYZ join.
                        PriceFactorRecord itemtzxx = XLBJDUtils.GetYZXXByYZID(vsArray[i].Trim());

                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZ9_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSJGBMX ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
                        sql.Add("  ,XLXSJGBYZZ9 ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }		
                        sql.Add("  and XLXSJGBYZZ9_JGBID=:pTJJGBID and XLXSJGBYZZ9_YZID=:pYZID ");
                        // Rules are matched on three of the line's ids; XLBZID is not part of the
                        // rule key in this pass.
                        sql.Add("  and XLXSJGBYZZ9_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ9_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ9_DYDJID=XLXSJGBMX_DYDJID ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);


                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZ9_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ", vsArray[i].Trim().Replace("JZ", "")));
                        // Listing XLXSJGBYZZ9 right before the left join is what lets that join's
                        // ON clause refer to the rule row's columns.
                        sql.Add("  from XLXSJGBMX,XLXSJGBYZZ9 ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ9_XLGGID and XLXSCLQD_DYDJID=XLXSJGBYZZ9_DYDJID ");
		                }
                        //end add
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
                        sql.Add("  and XLXSJGBYZZ9_JGBID=:pTJJGBID and XLXSJGBYZZ9_YZID=:pYZID ");
                        sql.Add("  and XLXSJGBYZZ9_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ9_XLGGID=XLXSJGBMX_XLGGID  and XLXSJGBYZZ9_DYDJID=XLXSJGBMX_DYDJID ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);
                    }
                }
            }
            // List A runs a single pass. XLXSJGBYZZA rules from the factor's own price table are
            // matched by CPMLID list and by the spec's DTJM1.
            if (!sTJYSListA.Trim().Equals(""))
            {
                string[] vsArray = sTJYSListA.Split(',');
                for (int i = 0; i < vsArray.Length; i++)
                {
                    if (!vsArray[i].Trim().Equals(""))
                    {
                        PriceFactorRecord itemtzxx = XLBJDUtils.GetYZXXByYZID(vsArray[i].Trim());
                        
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZA_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSJGBMX ");
                        // The line's CPMLID is looked up twice in XLXSBJTJXHML: alias A uses the
                        // line's DYDJID, and alias B uses a blank DYDJID. The CASE in WHERE
                        // prefers A and falls back to B.
                        sql.Add("  left join XLXSBJTJXHML A on A.XLXSBJTJXHML_XLXHID=XLXSJGBMX_XLXHID  and A.XLXSBJTJXHML_DYDJID=XLXSJGBMX_DYDJID ");//两个底层 copy一份数据
                        sql.Add("  left join XLXSBJTJXHML B on B.XLXSBJTJXHML_XLXHID=XLXSJGBMX_XLXHID  and B.XLXSBJTJXHML_DYDJID=' ' ");
                        sql.Add("  left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        // Here XLGGB is found directly from the line's XLGGID with each '*'
                        // replaced by '×', instead of through the replacement table that the other
                        // lists use.
                        sql.Add("  left join XLGGB on XLGGB_XLGGID = REPLACE(XLXSJGBMX_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("  left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
                        sql.Add("  ,XLXSJGBYZZA ");
                        sql.Add("  left join XLXSCPML  on XLXSCPML_CPMLID=XLXSJGBYZZA_CPMLID ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }		
                        sql.Add("  and XLXSJGBYZZA_JGBID=:pTJJGBID and XLXSJGBYZZA_YZID=:pYZID ");
                        // The rule's XLXSCPML_CPMLIDS must contain the chosen CPMLID as a
                        // substring, so an id of 12 is also found inside a string containing 112.
                        // In addition, the rule's XLGGID must equal DTJM1 converted to text.
                        sql.Add("  and XLXSCPML_CPMLIDS like '%'||rtrim(case when A.XLXSBJTJXHML_CPMLID is null then B.XLXSBJTJXHML_CPMLID else A.XLXSBJTJXHML_CPMLID end)||'%' and XLXSJGBYZZA_XLGGID=convert(char,XLDTJMZHB_DTJM1)  ");
		                //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);
                    }
                }
            }
            // List B. XLXSJGBYZZB rules are tied to a line only by the DTJM1 range, with ZXJMS as
            // the lower bound and ZXJMZ as the upper bound, where 0 means open. Any selected line
            // whose DTJM1 falls within a rule's range receives that rule's value.
            if (!sTJYSListB.Trim().Equals(""))
            {
                string[] vsArray = sTJYSListB.Split(',');
                for (int i = 0; i < vsArray.Length; i++)
                {
                    if (!vsArray[i].Trim().Equals(""))
                    {
                        PriceFactorRecord itemtzxx = XLBJDUtils.GetYZXXByYZID(vsArray[i].Trim());
                        
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(string.Format(",XLXSJGBYZZB_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSJGBMX ");
                        //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
		                sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
		                sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB10 on XLXSBJXLGGTHB_JGB10.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
			            sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB10.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  ,XLXSJGBYZZB ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }		
                        sql.Add("  and XLXSJGBYZZB_JGBID=:pTJJGBID and XLXSJGBYZZB_YZID=:pYZID ");
                        // For example, a rule with ZXJMS 0 and ZXJMZ 0 matches every line whose
                        // DTJM1 is 0 or more, including lines with no DTJM1, since a missing value
                        // counts as 0.
                        sql.Add("  and XLXSJGBYZZB_ZXJMS<=ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZB_ZXJMZ<>0 and XLXSJGBYZZB_ZXJMZ>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZB_ZXJMZ=0)");
		                //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);
                    }
                }
            }
            // List C. All matching XLXSJGBYZZC rules for a line are summed, so each line yields at
            // most one staging row.
            if (!sTJYSListC.Trim().Equals(""))
            {
                string[] vsArray = sTJYSListC.Split(',');
                for (int i = 0; i < vsArray.Length; i++)
                {
                    if (!vsArray[i].Trim().Equals(""))
                    {
                        PriceFactorRecord itemtzxx = XLBJDUtils.GetYZXXByYZID(vsArray[i].Trim());
                        
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        // SUM combined with the GROUP BY below adds every matching rule value. For
                        // example, matches of 0.5 and 1.5 stage a single row with 2.0 for that XH.
                        sql.Add(string.Format(",SUM(XLXSJGBYZZC_YZZ) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.Add("  from XLXSJGBMX ");
		                sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
		                sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB10 on XLXSBJXLGGTHB_JGB10.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
			            sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB10.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        // XLXSBJCPYS is joined on the line's XLXHID (as XLJBXHID) and DYDJID. If
                        // several of its rows match a rule, each one adds to the sum.
                        sql.Add("  LEFT JOIN XLXSBJCPYS ON XLXSBJCPYS_XLJBXHID=XLXSJGBMX_XLXHID and XLXSBJCPYS_DYDJID=XLXSJGBMX_DYDJID  ");
		                //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
		                }
                        //end add
                        sql.Add("  ,XLXSJGBYZZC ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
		                if(!(maxXH==0))
		                {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
		                }
		                sql.Add("  and XLXSJGBYZZC_JGBID=:pTJJGBID and XLXSJGBYZZC_YZID=:pYZID ");
		                // The XLXSBJCPYS row's XXJGID must equal the rule's CPTX, and DTJM1 must
		                // equal the rule's ZXJM exactly; there is no range test here.
		                sql.Add(" and XLXSBJCPYS_XXJGID =XLXSJGBYZZC_CPTX and XLDTJMZHB_DTJM1=XLXSJGBYZZC_ZXJM ");
		                //add 20140430 市场询价
		                if (!sJGCZBID.Trim().Equals(""))
		                {
			                sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
		                }
                        //end add
		                sql.Add("  GROUP BY XLXSJGBMX_JGBID,XLXSJGBMX_XH ");
                        sql.ParamByName("pTJJGBID").Value = itemtzxx.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = vsArray[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pTIMESTAMP").Value = timeTj; //统一导入时间
                        sql.ParamByName("pWHR").Value = Session.UserName;
                        sql.ParamByName("pWHRID").Value = Session.UserName;
                        sql.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", vsArray[i].Trim().Replace("JZ", "")));
                        sql.ParamByName("pID").Value = WHID;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = WHID;
                        dberp.ExecSQL(sql);
                    }
                }
            }
        }

        /// <summary>
        /// Rejects an id list that contains any character other than a letter, digit or underscore.
        /// A null list returns at once. Each comma piece is trimmed first, so spaces around ids and
        /// empty pieces pass, while a space inside an id throws. char.IsLetterOrDigit accepts
        /// letters of any script, not only ASCII.
        /// </summary>
        private static void CheckYZIDList(string sList)
        {
            if (sList == null)
                return;
            // This split uses the same comma as the callers, so the check sees exactly the pieces
            // that later become column suffixes.
            foreach (string s in sList.Split(','))
            {
                foreach (char c in s.Trim())
                {
                    // The exception message includes the trimmed piece that failed, and the first
                    // failure stops the check.
                    if (!char.IsLetterOrDigit(c) && c != '_')
                        throw new ArgumentException("调价因子编号无效: " + s.Trim());
                }
            }
        }
    }
}
