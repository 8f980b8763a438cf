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

            Assert.Equal(3, XLBJDUtils.GetRatesByDegreeRange(jgb, xh, "D9", "", "100")["JZ02"]);
            // within both ranges the channel rule (rank 2) wins over the plain one (rank 4)
            Assert.Equal(7, XLBJDUtils.GetRatesByDegreeRange(jgb, xh, "D1", "", "3")["JZ02"]);
            Assert.Empty(XLBJDUtils.GetRatesByDegreeRange(jgb, xh, "D1", "", "0.5"));
        }
    }
}
