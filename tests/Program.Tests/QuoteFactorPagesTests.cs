/*
 * Exercises three more quote-factor pages through the Web helper and verifies the stored rows with
 * Db queries. The sync test seeds source rows and a stale target row, then posts the confirm
 * button twice: first for the prompt, then with the confirm flag. Surcharge builds an .xlsx under
 * the Head columns with QuoteFactorTests.Xlsx and uploads it to the surcharge import page. The
 * query test posts to two query pages and inserts a price table that a finally block deletes
 * again.
 */
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>The other quote-factor pages: factor sync dialog, add-point expansion import, query pages.</summary>
    public class QuoteFactorPagesTests
    {
        [Fact]
        public void FactorSelect_CopiesPriceTableRowsToTargetQuoteFactor_AfterConfirm()
        {
            string src = Db.NewKey("S"), srcYz = Db.NewKey("Y"), target = Db.NewKey("T"), targetYz = Db.NewKey("Z");
            Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH,XLXSTZYZ_TJYS) values(:p0,:p1,'目标因子','BJD','7')", target, targetYz);
            Db.Exec("insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ)"
                + " values(:p0,:p1,'YJV','0.6/1kV','3+1',0,35,2.5),(:p0,:p1,'YJV','0.6/1kV','3+1',35,0,3)", src, srcYz);
            // The stale OLD row must be gone after the sync, since the final query expects only
            // the two copied rows.
            Db.Exec("insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_YZZ) values(:p0,:p1,'OLD',9)", target, targetYz);

            Web page = new Web().Get("TZYZBJ_YZXZInfo.aspx?LY=JGB&JGBID=" + src + "&TJYZID=" + srcYz + "&TJYZMC=源因子");
            // This first post has no TConfirm_IsQD, so it only yields the confirmation prompt and
            // copies nothing.
            page.Post("ConfirmButton", "FactorComboBox", targetYz);
            Assert.Contains("将同步【源因子】价格表因子调价表数据至【目标因子】报价单因子调价表，是否确认？", page.Html);
            page.Post("ConfirmButton", "FactorComboBox", targetYz, "TConfirm_IsQD", "Y");
            Assert.Contains("同步成功！", page.Messages());
            // Ordering by value puts 2.5 before 3, and 0001 is the maintainer id the copied rows
            // are expected to carry.
            var rows = Db.Query("select XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHRID from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID=:p0 and XLXSBJDYZZ7_YZID=:p1 order by XLXSBJDYZZ7_YZZ",
                target, targetYz).Rows.Cast<System.Data.DataRow>().ToList();
            Assert.Equal(new[] { "YJV|35|2.5|0001", "YJV|0|3|0001" }, rows.Select(r => string.Join("|", r.ItemArray.Select(v => v.ToString().Trim()))).ToArray());
        }

        /// <summary>
        /// The import's required header row, in order; Surcharge puts it above the data rows.
        /// </summary>
        private static readonly string[] Head = { "扩充前线缆型号", "扩充后线缆型号", "电压等级", "芯线结构", "主芯截面 >=", "主芯截面 <=", "扩充后电压等级", "加点值" };

        private static Web Surcharge(string yzid, params string[][] rows)
        {
            // The file goes through fupdPost and btnUn starts the import; btnRefreshCID names the
            // opener button clicked afterwards.
            Web page = new Web().Get("PriceFactorSurchargeImportPage.aspx?YZID=" + yzid + "&btnRefreshCID=btnRefresh");
            return page.Upload("fupdPost", "j.xlsx", QuoteFactorTests.Xlsx(new[] { Head }.Concat(rows).ToArray()), "btnUn");
        }

        [Fact]
        public void SurchargeImport_InsertsRows_RefusesOverlaps_AndReportsAMissingFile()
        {
            string yz = Db.NewKey("J"), v = Db.NewKey("V");
            Db.Exec("insert into XLDYDJB(XLDYDJB_DYDJID) values(:p0)", v);
            // Rows 1 and 2 cover sections 0 to 30 and 35 upward with values 1.5 and 2. Row 3 has
            // no expanded model, so only it is refused and reported as 第3行.
            Web page = Surcharge(yz, new[] { "YJV", "YJV22", v, "3+1", "0", "30", "", "1.5" }, new[] { "YJV", "YJV22", v, "3+1", "35", "0", "", "2" },
                new[] { "YJV", "", v, "3+1", "0", "0", "", "1" });
            Assert.Contains("导入完成！\r\n存在如下数据未成功导入：\r\n第3行数据未成功导入，原因：扩充后线缆型号不允许为空！。\r\n", page.Messages());
            Assert.Contains("gtClickOwner(\"btnRefresh\")", page.Html);
            // A blank expanded voltage is stored as a single space, and the two accepted rows sum
            // to 1.5 + 2 = 3.5.
            Assert.Equal(3.5m, Db.Query("select sum(TJYZJDKCB_JDZ) from TJYZJDKCB where TJYZJDKCB_YZID=:p0 and TJYZJDKCB_DYDJID=:p1 and TJYZJDKCB_KCHDYDJID=' '", yz, v).Rows[0][0]);

            string yz2 = Db.NewKey("J");
            // Ranges 0 to 50 and 35 to 70 overlap between 35 and 50, so the whole file is refused
            // and nothing is written for yz2.
            page = Surcharge(yz2, new[] { "YJV", "YJV22", v, "3+1", "0", "50", "", "1.5" }, new[] { "YJV", "YJV22", v, "3+1", "35", "70", "", "2" });
            Assert.Contains("导入后存在重叠数据", page.Messages().Single());
            Assert.Equal(0, Db.Query("select 1 from TJYZJDKCB where TJYZJDKCB_YZID=:p0", yz2).Rows.Count);

            // Posting btnUn without an upload gives the read-failure message.
            page = new Web().Get("PriceFactorSurchargeImportPage.aspx?YZID=" + yz2).Post("btnUn");
            Assert.Contains("文件读取失败！", page.Messages());
        }

        [Fact]
        public void QueryPages_RequireAPriceTable_AndHandTheCriteriaOver()
        {
            // TZYZBJQuery accepts an empty post, while TZYZBJ4Query below refuses one without a
            // price table.
            Web query = new Web().Get("TZYZBJQuery.aspx?QueryKey=/src/X.aspx").Post("btnOK");
            Assert.Contains("gtQueryDone();", query.Html);

            query.Get("TZYZBJ4Query.aspx?QueryKey=/src/X.aspx").Post("btnOK");
            Assert.Contains("调价表--不允许为空！", query.Messages());

            string jgb = Db.NewKey("Q");
            // A table with MXBH 'BJD' and TJYS '4' is listed in TZYZBJ4Query's dropdown as
            // id|--至--|name.
            Db.Exec("insert into XLXSJGB(XLXSJGB_JGBID,XLXSJGB_MXBH,XLXSJGB_TJYS,XLXSJGB_JGBMC) values(:p0,'BJD','4','按型号')", jgb);
            try
            {
                query.Get("TZYZBJ4Query.aspx?QueryKey=/src/X.aspx");
                Assert.Contains(jgb + "|--至--|按型号", query.Html);
                query.Post("btnOK", "cbxJGBID", jgb, "txtXLXH", "YJV");
                Assert.Empty(query.Messages());
                Assert.Contains("gtQueryDone();", query.Html);
            }
            finally
            {
                // The table is removed even when an assertion fails, so it cannot appear in other
                // tests' dropdowns.
                Db.Exec("delete from XLXSJGB where XLXSJGB_JGBID=:p0", jgb);
            }
        }
    }
}
