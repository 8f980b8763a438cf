/*
 * Tests of the XLBJDUtils rate lookups: each test makes a price table with PriceTableWithFactor
 * and seeds one of the XLXSJGBYZZ-series tables. It then checks the dictionary the lookup returns,
 * keyed by factor id. Together they fix the matching rules: which row wins when several apply, how
 * zero, inclusive and mapped values match, and that an input matching nothing gives an empty
 * dictionary.
 */
using System.Collections.Generic;
using BraraRia.Entities;
using Xunit;

namespace Program.Tests
{
    public class XLBJDUtilsTests
    {
        /// <summary>A price table with one factor listed for it and tagged JZJ.</summary>
        private static string PriceTableWithFactor(string yzid)
        {
            string jgb = Db.NewKey("JGB");
            Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH) values(:p0,:p1,'因子','JZJ')", jgb, yzid);
            // A fresh table key per call keeps each test's factor rows apart from the others.
            Db.Exec("insert into XLXSJGBYZ(XLXSJGBYZ_JGBID,XLXSJGBYZ_YZID) values(:p0,:p1)", jgb, yzid);
            return jgb;
        }

        [Fact]
        public void GetBaseRates_ReturnsListedJzjFactor_AndNothingForUnknownTable()
        {
            string jgb = PriceTableWithFactor("JZ01");
            Db.Exec("insert into XLXSJGBYZZ values(:p0,'JZ01',1.25)", jgb);

            Dictionary<string, double> rates = XLBJDUtils.GetBaseRates(jgb);
            Assert.Equal(1.25, rates["JZ01"]);
            // A table with no rows yields an empty dictionary.
            Assert.Empty(XLBJDUtils.GetBaseRates(Db.NewKey("NONE")));
        }

        [Fact]
        public void GetRatesByDegreeRange_ZeroUpperBoundIsOpenEnded()
        {
            string jgb = PriceTableWithFactor("JZ02");
            string xh = Db.NewKey("XH");
            // JZ02 from 2 upwards (upper 0), JZ02 again from 1 to 5 but ranked lower (channel set)
            Db.Exec("insert into XLXSJGBYZZ4 values(:p0,'JZ02',3,:p1,' ',' ',2,0)", jgb, xh);
            Db.Exec("insert into XLXSJGBYZZ4 values(:p0,'JZ02',7,:p1,'D1',' ',1,5)", jgb, xh);

            // Channel D9 matches only the blank-channel row; 100 is above its lower bound of 2,
            // and the upper bound of 0 sets no limit, so the rate is 3.
            Assert.Equal(3, XLBJDUtils.GetRatesByDegreeRange(jgb, xh, "D9", "", "100")["JZ02"]);
            // within both ranges the channel rule (rank 2) wins over the plain one (rank 4)
            Assert.Equal(7, XLBJDUtils.GetRatesByDegreeRange(jgb, xh, "D1", "", "3")["JZ02"]);
            // 0.5 is below the lower bound of both rows, so nothing matches.
            Assert.Empty(XLBJDUtils.GetRatesByDegreeRange(jgb, xh, "D1", "", "0.5"));
        }

        [Fact]
        public void GetRatesByGoodsAndGrade_MatchesTheSpecThroughItsMapping()
        {
            string yz = Db.NewKey("YZ"), jgb = PriceTableWithFactor(yz), xh = Db.NewKey("XH"), gg = Db.NewKey("GG");
            Db.Exec("insert into XLXSJGBYZZ1 values(:p0,:p1,2.5,:p2,:p3,'B1','D1')", jgb, yz, xh, gg);
            Db.Exec("insert into XLXSBJXLGGTHB values(:p0,:p1)", gg, gg + "×1");

            // The caller passes gg+"*1" while the rate row stores gg; the match comes through the
            // mapping row gg → gg+"×1" inserted above.
            Assert.Equal(2.5, XLBJDUtils.GetRatesByGoodsAndGrade(jgb, xh, gg + "*1", "B1", "D1")[yz]);
            // Grade D2 differs from the stored D1, so nothing matches.
            Assert.Empty(XLBJDUtils.GetRatesByGoodsAndGrade(jgb, xh, gg + "*1", "B1", "D2"));
        }

        [Fact]
        public void GetRatesByTypeAndReduction_SeriesAndThicknessRuleWinsOverTheGeneralOne()
        {
            string yz = Db.NewKey("YZ"), jgb = PriceTableWithFactor(yz), xh = Db.NewKey("XH"), cl = Db.NewKey("CL");
            Db.Exec("insert into XLXHB(XLXHB_XLXHID,XLXHB_DTCLID) values(:p0,:p1)", xh, cl);
            // The first row is tied to series xh with value 240 (rate 1); the second has a blank
            // series and 0 (rate 4).
            Db.Exec("insert into XLXSJGBYZZ3 values(:p0,:p1,1,:p2,240,:p3,'Q1'),(:p0,:p1,4,' ',0,:p3,'Q1')", jgb, yz, xh, cl);

            // 240 matches the series-specific row, which wins over the general one.
            Assert.Equal(1, XLBJDUtils.GetRatesByTypeAndReduction(jgb, "Q1", xh, "240")[yz]);
            // 120 matches only the general row, so its rate of 4 applies.
            Assert.Equal(4, XLBJDUtils.GetRatesByTypeAndReduction(jgb, "Q1", xh, "120")[yz]);
            Assert.Empty(XLBJDUtils.GetRatesByTypeAndReduction(jgb, "Q2", xh, "240"));
        }

        [Fact]
        public void GetRatesByItemAndLevel_RanksProcessAndChannelRules()
        {
            string yz = Db.NewKey("YZ"), jgb = PriceTableWithFactor(yz), xh = Db.NewKey("XH");
            // Three rows: G1 with D1 (rate 1), any item with D1 (rate 3), and any item with any
            // level (rate 4).
            Db.Exec("insert into XLXSJGBYZZ9 values(:p0,:p1,1,:p2,'G1','D1'),(:p0,:p1,3,:p2,' ','D1'),(:p0,:p1,4,:p2,' ',' ')", jgb, yz, xh);

            Assert.Equal(1, XLBJDUtils.GetRatesByItemAndLevel(jgb, xh, "G1", "D1")[yz]);
            // G2 has no exact row, so the D1 row with a blank item gives 3.
            Assert.Equal(3, XLBJDUtils.GetRatesByItemAndLevel(jgb, xh, "G2", "D1")[yz]);
            // D2 leaves only the row that is blank in both, giving 4.
            Assert.Equal(4, XLBJDUtils.GetRatesByItemAndLevel(jgb, xh, "G1", "D2")[yz]);
        }

        [Fact]
        public void GetJGBYZZA_FindsTheCatalogueGroupOfTheSeries_ByMainSection()
        {
            string yz = Db.NewKey("YZ"), jgb = PriceTableWithFactor(yz), xh = Db.NewKey("XH"), gg = Db.NewKey("GG");
            string ml = Db.NewKey("ML"), grp = Db.NewKey("GRP"), zh = Db.NewKey("ZH");
            // the series' catalogue entry for any channel (blank) stands in for the missing channel D9
            Db.Exec("insert into XLXSBJXHML values(:p0,:p1,' ')", ml, xh);
            // The group lists ml between other entries in a comma-separated string, so the lookup
            // must find it inside the list.
            Db.Exec("insert into XLXSCPML values(:p0,:p1)", grp, "A," + ml + ",B");
            Db.Exec("insert into XLGGB(XLGGB_XLGGID,XLGGB_XLGGJDGZ,XLGGB_DTJMZHID) values(:p0,'0',:p1)", gg, zh);
            // Spec gg reaches main section 240 through zh.
            Db.Exec("insert into XLDTJMZHB values(:p0,240)", zh);
            Db.Exec("insert into XLXSJGBYZZA values(:p0,:p1,6,:p2,'240'),(:p0,:p1,9,:p2,'120')", jgb, yz, grp);

            Assert.Equal(ml, XLBJDUtils.GetCPMLID(xh, "D9"));
            Dictionary<string, double> rates = XLBJDUtils.GetJGBYZZA(jgb, xh, gg, "D9");
            Assert.Equal(6, rates[yz]);
            // Only the 240 row applies; the 120 row of the same group is left out.
            Assert.Single(rates);
        }

        [Fact]
        public void GetRatesByZxjmRange_ClosedRangeEndsAtItsUpperBound()
        {
            string yz = Db.NewKey("YZ"), jgb = PriceTableWithFactor(yz);
            Db.Exec("insert into XLXSJGBYZZB values(:p0,:p1,7,10,50)", jgb, yz);

            // The upper bound of 50 is included.
            Assert.Equal(7, XLBJDUtils.GetRatesByZxjmRange(jgb, "50")[yz]);
            Assert.Empty(XLBJDUtils.GetRatesByZxjmRange(jgb, "50.5"));
        }

        [Fact]
        public void GetRatesByCategoryAndZxjm_SumsEveryMatchingRow()
        {
            string yz = Db.NewKey("YZ"), jgb = PriceTableWithFactor(yz), xh = Db.NewKey("XH");
            Db.Exec("insert into XLXSBJCPYS values(:p0,'D1','T1')", xh);
            // The two rows at 240 add up to 0.15; the 120 row does not count.
            Db.Exec("insert into XLXSJGBYZZC values(:p0,:p1,0.1,240,'T1'),(:p0,:p1,0.05,240,'T1'),(:p0,:p1,5,120,'T1')", jgb, yz);

            // Compared to 6 decimal places because 0.1 + 0.05 is not exactly 0.15 as a double.
            Assert.Equal(0.15, XLBJDUtils.GetRatesByCategoryAndZxjm(jgb, xh, "D1", "240")[yz], 6);
        }
    }
}
