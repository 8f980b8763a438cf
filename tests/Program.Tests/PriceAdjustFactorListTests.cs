/*
 * xUnit tests that call the static pricing routines of PriceAdjustFactorList directly, on the
 * database they write to, with fresh keys per test. The AddPriceFactors tests show how values from
 * the category tables 1, 8, 9, A, B and C land in the matching XLXSJGBYZZ0 columns for lines after
 * maxXH. The UpdateCLSH tests check the material cost written to XLXSCLQD, and the UpdateCJGS and
 * ReCalcWSJG tests check the difference formula and the tax-exclusive prices with worked numbers.
 */
using System;
using System.Data;
using BraraRia.Entities;
using BraraRia.N_MISPRO.Data;
using Xunit;

namespace Program.Tests
{
    /// <summary>The static pricing routines, called as the program calls them, on the database.</summary>
    public class PriceAdjustFactorListTests
    {
        /// <summary>
        /// A database object is fetched on each use, so each routine gets DBERP as the program
        /// would pass it.
        /// </summary>
        private static TDatabase Erp { get { return TContextDatabases.GetDatabase("DBERP"); } }

        private static object Cell(string sql, params object[] values)
        {
            // Returns the first column of the first row; an empty result makes Rows[0] throw.
            return Db.Query(sql, values).Rows[0][0];
        }

        private static void Line(string jgb, int xh, string xlxh, string xlgg, string xlbz, string dydj)
        {
            // Each line uses unit M and SYXH 0; only model, spec, standard and voltage vary.
            Db.Exec("insert into XLXSJGBMX(XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_JLDW,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_SYXH)"
                + " values(:p0,:p1,'M',:p2,:p3,:p4,:p5,0)", jgb, xh, xlxh, xlgg, xlbz, dydj);
        }

        [Fact]
        public void AddPriceFactors_FillsCategory1AndB_FromTheLowestOwnerTable_AfterMaxXH()
        {
            // the factor owner with the lowest price-table id holds the rules that apply
            string jgb = Db.NewKey("0A"), other = Db.NewKey("0B");
            string xh = Db.NewKey("XH"), gg = Db.NewKey("GG"), gg2 = Db.NewKey("GG"), bz = Db.NewKey("BZ"), dy = Db.NewKey("DY");
            string zh = Db.NewKey("ZH"), zh2 = Db.NewKey("ZH");
            // JZ16 has a blank TJYS and takes the fixed value 1.5, JZ13 is category 1 in both
            // tables, and JZ14 is category B with FGQCP Y.
            const string tzyz = "insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH,XLXSTZYZ_TJYS,XLXSTZYZ_FGQCP) values(:p0,:p1,'因子','JZJ',:p2,:p3)";
            Db.Exec(tzyz, jgb, "JZ16", " ", "N");
            Db.Exec(tzyz, jgb, "JZ13", "1", "N");
            Db.Exec(tzyz, other, "JZ13", "1", "N");
            Db.Exec(tzyz, jgb, "JZ14", "B", "Y");
            Db.Exec("insert into XLXSJGBYZ values(:p0,'JZ14')", jgb);
            Db.Exec("insert into XLXSJGBYZZ values(:p0,'JZ16',1.5)", jgb);
            Line(jgb, 1, xh, gg, bz, dy);
            Line(jgb, 2, xh, gg, bz, dy);
            Line(jgb, 3, xh, gg2, bz, dy);
            Db.Exec("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH,XLXSJGBYZZ0_YZZ13) values(:p0,1,7)", jgb);
            // category 1: the general rule (blank standard), then the exact one over it
            const string zz1 = "insert into XLXSJGBYZZ1 values(:p0,'JZ13',:p1,:p2,:p3,:p4,:p5)";
            Db.Exec(zz1, jgb, 2, xh, gg, " ", dy);
            Db.Exec(zz1, jgb, 3, xh, gg, bz, dy);
            Db.Exec(zz1, jgb, 5, xh, gg2, " ", dy);
            // This rule for gg2 is exact but belongs to the other table, whose id sorts after
            // jgb's, so it must not apply.
            Db.Exec(zz1, other, 99, xh, gg2, bz, dy);
            // category B: section 100 and up (upper bound 0 = open); the spec's section through its mapping
            Db.Exec("insert into XLXSJGBYZZB values(:p0,'JZ14',4,100,0)", jgb);
            Db.Exec("insert into XLXSBJXLGGTHB values(:p0,:p0),(:p1,:p1)", gg, gg2);
            Db.Exec("insert into XLGGB(XLGGB_XLGGID,XLGGB_XLGGJDGZ,XLGGB_DTJMZHID) values(:p0,'0',:p1),(:p2,'0',:p3)", gg, zh, gg2, zh2);
            Db.Exec("insert into XLDTJMZHB values(:p0,240),(:p1,50)", zh, zh2);

            PriceAdjustFactorList.AddPriceFactors(Erp, "JZJ", jgb, "JZ16", "JZ13", "", "", "", "", "", "", "JZ14", "", true, "", "", 1);

            DataTable t = Db.Query("select XLXSJGBYZZ0_YZZ16,XLXSJGBYZZ0_YZZ13,XLXSJGBYZZ0_YZZ14 from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID=:p0 order by XLXSJGBYZZ0_XH", jgb);
            Assert.Equal(3, t.Rows.Count);
            // line 1 is not after maxXH: untouched
            Assert.Equal(DBNull.Value, t.Rows[0][0]);
            Assert.Equal(7m, t.Rows[0][1]);
            Assert.Equal(DBNull.Value, t.Rows[0][2]);
            Assert.Equal(new object[] { 1.5m, 3m, 4m }, t.Rows[1].ItemArray);
            // no category B rule for section 50: the FGQCP factor keeps its reset value -9999
            Assert.Equal(new object[] { 1.5m, 5m, -9999m }, t.Rows[2].ItemArray);
            // No V_XLXSBJTJ rows remain for the table after the call.
            Assert.Empty(Db.Query("select 1 from V_XLXSBJTJ where V_XLXSBJTJ_JGBID=:p0", jgb).Rows);
        }

        [Fact]
        public void AddPriceFactors_BatchJoinKeepsTheLinesStandard_InCategories9ABC()
        {
            // the batch's material list holds the line's model, spec and voltage under two standards
            string jgb = Db.NewKey("JGB"), czb = Db.NewKey("CZB"), xh = Db.NewKey("XH"), gg = Db.NewKey("GG"), bz = Db.NewKey("BZ"), dy = Db.NewKey("DY");
            string zh = Db.NewKey("ZH"), ml = Db.NewKey("ML"), tx = Db.NewKey("TX");
            Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH,XLXSTZYZ_TJYS)"
                + " values(:p0,'JZ17','因子','JZJ','9'),(:p0,'JZ18','因子','JZJ','A'),(:p0,'JZ19','因子','JZJ','B'),(:p0,'JZ20','因子','JZJ','C')", jgb);
            Line(jgb, 1, xh, gg, bz, dy);
            Db.Exec("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH) values(:p0,1)", jgb);
            // Two V1 rows share the line's model, spec and voltage but differ in standard; one row
            // per factor in the result shows the join kept the line's own standard.
            Db.Exec("insert into XLXSCLQD(XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WPID)"
                + " values(:p0,'V1',1,1,:p1,:p2,:p3,:p4,'ZZZZ'),(:p0,'V1',1,2,:p1,:p2,:p5,:p4,'ZZZZ')", czb, xh, gg, bz, dy, Db.NewKey("BZ"));
            // section 240 (A, B, C), the model's catalogue entry (A) and product feature (C)
            Db.Exec("insert into XLXSBJXLGGTHB values(:p0,:p0)", gg);
            Db.Exec("insert into XLGGB(XLGGB_XLGGID,XLGGB_XLGGJDGZ,XLGGB_DTJMZHID) values(:p0,'0',:p1)", gg, zh);
            Db.Exec("insert into XLDTJMZHB values(:p0,240)", zh);
            Db.Exec("insert into XLXSBJTJXHML values(:p0,:p1,:p2)", xh, dy, ml);
            Db.Exec("insert into XLXSCPML(XLXSCPML_CPMLID,XLXSCPML_CPMLIDS) values(:p0,:p0)", ml);
            Db.Exec("insert into XLXSBJCPYS(XLXSBJCPYS_XLJBXHID,XLXSBJCPYS_DYDJID,XLXSBJCPYS_XXJGID) values(:p0,:p1,:p2)", xh, dy, tx);
            Db.Exec("insert into XLXSJGBYZZ9 values(:p0,'JZ17',0.1,:p1,:p2,:p3)", jgb, xh, gg, dy);
            Db.Exec("insert into XLXSJGBYZZA values(:p0,'JZ18',0.3,:p1,'240')", jgb, ml);
            Db.Exec("insert into XLXSJGBYZZB values(:p0,'JZ19',0.4,100,0)", jgb);
            Db.Exec("insert into XLXSJGBYZZC(XLXSJGBYZZC_JGBID,XLXSJGBYZZC_YZID,XLXSJGBYZZC_YZZ,XLXSJGBYZZC_ZXJM,XLXSJGBYZZC_CPTX) values(:p0,'JZ20',0.2,240,:p1)", jgb, tx);

            PriceAdjustFactorList.AddPriceFactors(Erp, "JZJ", jgb, "", "", "", "", "", "", "JZ17", "JZ18", "JZ19", "JZ20", false, czb, "V1", 0);

            DataRow r = Db.Query("select XLXSJGBYZZ0_YZZ17,XLXSJGBYZZ0_YZZ18,XLXSJGBYZZ0_YZZ19,XLXSJGBYZZ0_YZZ20 from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID=:p0", jgb).Rows[0];
            Assert.Equal(new object[] { 0.1m, 0.3m, 0.4m, 0.2m }, r.ItemArray);
        }

        [Fact]
        public void AddPriceFactors_Category8WithoutBatch_ScalesByTheProductsZZZZList()
        {
            string jgb = Db.NewKey("JGB"), czb = Db.NewKey("CZB"), xh = Db.NewKey("XH"), gg = Db.NewKey("GG"), bz = Db.NewKey("BZ"), dy = Db.NewKey("DY");
            Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH,XLXSTZYZ_TJYS) values(:p0,'JZ11','因子','JZJ','8')", jgb);
            Db.Exec("insert into XLXSJGBYZZ8 values(:p0,'JZ11',2.5,:p1,:p2,:p3,:p4)", jgb, xh, gg, bz, dy);
            Line(jgb, 1, xh, gg, bz, dy);
            Db.Exec("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH) values(:p0,1)", jgb);
            // the product's own list and another version of it
            Db.Exec("insert into XLXSCLQD(XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WPID,XLXSCLQD_CLZL)"
                + " values(:p0,'V1',1,1,:p1,:p2,:p3,:p4,'ZZZZ',4000),(:p0,'V2',1,1,:p1,:p2,:p3,:p4,:p5,8000)", czb, xh, gg, bz, dy, Db.NewKey("WP"));

            // No batch is passed, so the cost comes from the product's own list.
            PriceAdjustFactorList.AddPriceFactors(Erp, "JZJ", jgb, "", "", "", "", "", "JZ11", "", "", "", "", false, "", "", 0);

            // 2.5 × 4000 / 1000
            Assert.Equal(10m, Cell("select XLXSJGBYZZ0_YZZ11 from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID=:p0", jgb));
        }

        [Fact]
        public void AddPriceFactors_RefusesAFactorIdThatIsNoColumnName_BeforeWriting()
        {
            string jgb = Db.NewKey("JGB");
            Line(jgb, 1, "X", "G", " ", " ");
            // A factor id carrying "=0 --" is refused with ArgumentException, and the next line
            // shows no XLXSJGBYZZ0 row was written first.
            Assert.Throws<ArgumentException>(() => PriceAdjustFactorList.AddPriceFactors(Erp, "JZJ", jgb, "", "JZ13", "", "", "", "", "", "", "JZ14=0 --", "", true, "", "", 0));
            Assert.Empty(Db.Query("select 1 from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID=:p0", jgb).Rows);
        }

        [Fact]
        public void UpdateCLSH_CostsTheMaterialListBehindThePriceTable()
        {
            string jgb = Db.NewKey("JGB"), czb = Db.NewKey("CZB"), xh = Db.NewKey("XH"), gg = Db.NewKey("GG");
            string cl1 = Db.NewKey("CL"), cl2 = Db.NewKey("CL"), cl3 = Db.NewKey("CL"), wl = Db.NewKey("WL");
            Line(jgb, 1, xh, gg, " ", " ");
            Db.Exec("insert into XLJGCZBML values(:p0,'A')", czb);
            const string lm = "insert into XLJGCZBLM values(:p0,'V1',:p1,:p2,:p3,' ','绝缘')";
            // Column 1 is costed from the price table's material price of 50 and 56.5 per unit,
            // with quantity 2 and loss 5 %.
            Db.Exec(lm, czb, "第1列", cl1, "N");
            Db.Exec(lm, czb, "第2列", cl2, "Y");  // not counted in the cost
            Db.Exec(lm, czb, "第3列", cl3, "N");
            // BJHQ '1' takes the price from XLXSCLHQ for the table, '2' from the item's own market
            // price in XLXSWLHQ.
            Db.Exec("insert into XLXSBJCL(XLXSBJCL_BJCLID,XLXSBJCL_BJHQ) values(:p0,'1'),(:p1,'1'),(:p2,'2')", cl1, cl2, cl3);
            // column 1: the price table's material price; column 3 (quoted per item): the item's market price
            Db.Exec("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG) values(:p0,:p1,50,56.5),(:p0,:p2,1000,1130)", jgb, cl1, cl2);
            Db.Exec("insert into XLXSWLHQ(XLXSWLHQ_WLID,XLXSWLHQ_JGBID,XLXSWLHQ_YXQS,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG) values(:p0,' ','2000-01-01',10,11.3)", wl);
            Db.Exec("insert into XLXSCLQD(XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WPID,"
                + "XLXSCLQD_SL1,XLXSCLQD_SHL1,XLXSCLQD_CLJGBL1,XLXSCLQD_SL2,XLXSCLQD_SHL2,XLXSCLQD_CLJGBL2,XLXSCLQD_SL3,XLXSCLQD_SHL3,XLXSCLQD_CLJGBL3)"
                + " values(:p0,'V1',1,1,:p1,:p2,' ',' ','ZZZZ',2,5,1,1,0,1,3,0,1)", czb, xh, gg);
            // Column 3's item is linked through WLID3, priced 10 and 11.3, with quantity 3 and no
            // loss.
            Db.Exec("insert into XLXSCLQDWL(XLXSCLQDWL_JGCZBID,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_JGCZBXH,XLXSCLQDWL_DRHH,XLXSCLQDWL_WLID3) values(:p0,'V1',1,1,:p1)", czb, wl);

            PriceAdjustFactorList.UpdateCLSH(Erp, new SqlCommandBuilder(Erp), jgb, "", 0);

            DataRow r = Db.Query("select XLXSCLQD_JGBWSCB,XLXSCLQD_JGBHSCB from XLXSCLQD where XLXSCLQD_JGCZBID=:p0", czb).Rows[0];
            // 2 × 50 × 1.05 + 3 × 10 ; 2 × 56.5 × 1.05 + 3 × 11.3
            Assert.Equal(135m, (decimal)r[0]);
            Assert.Equal(152.55m, (decimal)r[1]);
        }

        [Fact]
        public void UpdateCLSH_TakesTheLatestOpenEndedMarketPriceOfAnItem()
        {
            string jgb = Db.NewKey("JGB"), czb = Db.NewKey("CZB"), xh = Db.NewKey("XH"), gg = Db.NewKey("GG"), cl = Db.NewKey("CL"), wl = Db.NewKey("WL");
            Line(jgb, 1, xh, gg, " ", " ");
            Db.Exec("insert into XLJGCZBLM values(:p0,'V1','第1列',:p1,'N',' ','绝缘')", czb, cl);
            Db.Exec("insert into XLXSBJCL(XLXSBJCL_BJCLID,XLXSBJCL_BJHQ) values(:p0,'2')", cl);
            // Two open-ended market prices for the same item; the later start date must win.
            Db.Exec("insert into XLXSWLHQ(XLXSWLHQ_WLID,XLXSWLHQ_JGBID,XLXSWLHQ_YXQS,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG) values(:p0,' ','1999-01-01',8,9.04),(:p0,' ','2000-01-01',10,11.3)", wl);
            Db.Exec("insert into XLXSCLQD(XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WPID,XLXSCLQD_SL1,XLXSCLQD_SHL1,XLXSCLQD_CLJGBL1)"
                + " values(:p0,'V1',1,1,:p1,:p2,' ',' ','ZZZZ',3,0,1)", czb, xh, gg);
            Db.Exec("insert into XLXSCLQDWL(XLXSCLQDWL_JGCZBID,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_JGCZBXH,XLXSCLQDWL_DRHH,XLXSCLQDWL_WLID1) values(:p0,'V1',1,1,:p1)", czb, wl);

            PriceAdjustFactorList.UpdateCLSH(Erp, new SqlCommandBuilder(Erp), jgb, "", 0);

            // 3 × 10 ; 3 × 11.3 (the price from 2000 over the one from 1999)
            DataRow r = Db.Query("select XLXSCLQD_JGBWSCB,XLXSCLQD_JGBHSCB from XLXSCLQD where XLXSCLQD_JGCZBID=:p0", czb).Rows[0];
            Assert.Equal(new object[] { 30m, 33.9m }, r.ItemArray);
        }

        [Fact]
        public void UpdateCJGS_AppliesTheDifferenceFormulaOnWSCB()
        {
            string jgb = Db.NewKey("JGB");
            Line(jgb, 1, Db.NewKey("XH"), Db.NewKey("GG"), " ", " ");
            // CJ starts at 1 so the assert shows it is overwritten.
            Db.Exec("update XLXSJGBMX set XLXSJGBMX_WSJJ=200,XLXSJGBMX_HSJJ=226,XLXSJGBMX_CJ=1 where XLXSJGBMX_JGBID=:p0", jgb);
            Db.Exec("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH,XLXSJGBYZZ0_YZZ15) values(:p0,1,10)", jgb);
            Db.Exec("insert into dbo.JGBCJGS values(:p0,'WSCB × JZ15 / 100')", jgb);

            PriceAdjustFactorList.UpdateCJGS(Erp, new SqlCommandBuilder(Erp), jgb, 0);

            // 200 × 10 / 100 = 20, from WSJJ 200 and factor 10.
            Assert.Equal(20m, Cell("select XLXSJGBMX_CJ from XLXSJGBMX where XLXSJGBMX_JGBID=:p0", jgb));

            // JGBBJ, CPBJ and ZDXJ are the price table's quote price
            Db.Exec("update XLXSJGBMX set XLXSJGBMX_HSBJ=300 where XLXSJGBMX_JGBID=:p0", jgb);
            Db.Exec("update dbo.JGBCJGS set CJGS='(JGBBJ + CPBJ - ZDXJ) × JZ15 / 100' where JGBID=:p0", jgb);
            PriceAdjustFactorList.UpdateCJGS(Erp, new SqlCommandBuilder(Erp), jgb, 0);
            // (300 + 300 − 300) × 10 / 100 = 30.
            Assert.Equal(30m, Cell("select XLXSJGBMX_CJ from XLXSJGBMX where XLXSJGBMX_JGBID=:p0", jgb));
        }

        [Fact]
        public void UpdateCJGS_LeavesTheLineNumberedMaxXH()
        {
            // JZ12 is 其他损耗: a percentage of the material cost, then the difference WSJJ × JZ12 / 100
            string jgb = Db.NewKey("JGB"), czb = Db.NewKey("CZB"), xh = Db.NewKey("XH"), gg = Db.NewKey("GG"), cl = Db.NewKey("CL");
            Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH) values(:p0,'JZ12','其他损耗','JZJ')", jgb);
            Line(jgb, 1, xh, gg, " ", " ");
            Line(jgb, 2, xh, gg, " ", " ");
            Db.Exec("update XLXSJGBMX set XLXSJGBMX_WSJJ=200,XLXSJGBMX_CJ=100 where XLXSJGBMX_JGBID=:p0", jgb);
            // line 1 was recalculated before: 1000 × 5 % ; line 2 is new: 5 %
            Db.Exec("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH,XLXSJGBYZZ0_YZZ12) values(:p0,1,50),(:p0,2,5)", jgb);
            Db.Exec("insert into dbo.JGBCJGS values(:p0,'WSCB × JZ12 / 100')", jgb);
            // the product's material list costs 1000
            Db.Exec("insert into XLJGCZBLM values(:p0,'V1','第1列',:p1,'N',' ','绝缘')", czb, cl);
            Db.Exec("insert into XLXSBJCL(XLXSBJCL_BJCLID,XLXSBJCL_BJHQ) values(:p0,'1')", cl);
            Db.Exec("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG) values(:p0,:p1,1000,1130)", jgb, cl);
            Db.Exec("insert into XLXSCLQD(XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WPID,XLXSCLQD_SL1,XLXSCLQD_SHL1,XLXSCLQD_CLJGBL1)"
                + " values(:p0,'V1',1,1,:p1,:p2,' ',' ','ZZZZ',1,0,1)", czb, xh, gg);

            PriceAdjustFactorList.UpdateCJGS(Erp, new SqlCommandBuilder(Erp), jgb, 1);

            DataTable t = Db.Query("select XLXSJGBYZZ0_YZZ12,XLXSJGBMX_CJ from XLXSJGBYZZ0 join XLXSJGBMX on XLXSJGBMX_JGBID=XLXSJGBYZZ0_JGBID and XLXSJGBMX_XH=XLXSJGBYZZ0_XH"
                + " where XLXSJGBYZZ0_JGBID=:p0 order by XLXSJGBYZZ0_XH", jgb);
            Assert.Equal(new object[] { 50m, 100m }, t.Rows[0].ItemArray);
            Assert.Equal(new object[] { 50m, 100m }, t.Rows[1].ItemArray);
        }

        [Fact]
        public void ReCalcWSJG_TaxExclusivePricesOfLinesAfterMaxXH()
        {
            string jgb = Db.NewKey("JGB");
            // The header carries exactly the settings that enable the update, with a rate of 13.
            Db.Exec("insert into XLXSJGB(XLXSJGB_JGBID,XLXSJGB_MXBH,XLXSJGB_TJYS,XLXSJGB_JJLY,XLXSJGB_BJLY,XLXSJGB_WSJGJSLY,XLXSJGB_ZZSL) values(:p0,'M1','1','A','J','2',13)", jgb);
            for (int xh = 1; xh <= 2; xh++) Line(jgb, xh, "X", "G", " ", " ");
            Db.Exec("update XLXSJGBMX set XLXSJGBMX_HSJJ=100,XLXSJGBMX_HSJJM=1.5,XLXSJGBMX_HSBJ=200.555,XLXSJGBMX_HSBJM=2 where XLXSJGBMX_JGBID=:p0", jgb);

            PriceAdjustFactorList.ReCalcWSJG(Erp, new SqlCommandBuilder(Erp), jgb, "M1", 2, 1);

            DataTable t = Db.Query("select XLXSJGBMX_WSJJ,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJ,XLXSJGBMX_WSBJM from XLXSJGBMX where XLXSJGBMX_JGBID=:p0 order by XLXSJGBMX_XH", jgb);
            Assert.Equal(DBNull.Value, t.Rows[0][0]);
            // 100 × 0.87 = 87, 1.5 × 0.87 = 1.305 at six places, 200.555 × 0.87 = 174.48285
            // rounded to 174.48, and 2 × 0.87 = 1.74.
            Assert.Equal(new object[] { 87m, 1.305m, 174.48m, 1.74m }, t.Rows[1].ItemArray);
        }
    }
}
