/*
 * End-to-end xUnit tests of the quotation collision list and its query page, driven through a Web
 * helper against a test database. Each test creates quotations keyed from Db.NewKey and filters
 * rows by that prefix, so rows left by other tests do not disturb the asserts. Analyse fixes the
 * module settings, posts the chosen reasons on the query page, then opens the list for one
 * quotation and posts the query; later posts on the same Web reuse that list page. Rows are read
 * by their first cell, the quotation id, and columns by header text.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>The quotation collision analysis ZDFXList.aspx (UMID 100860068) with its query page ZDFXQuery.aspx.</summary>
    public class CollisionAnalysisTests
    {
        /// <summary>
        /// Grid is the control id used to read rows and headers; GridName is the postback name sent
        /// as __EVENTTARGET for paging and double-click.
        /// </summary>
        private const string Grid = "grdContentGrid", GridName = "ctl00$Content$grdContentGrid";

        /// <summary>The settings of module 100860068, the same in every test: product checks on, the
        /// model/spec and spec + quantity checks off, collision confirmation on the list.</summary>
        private static void Settings()
        {
            // on conflict do nothing lets every test call this; a settings row already present
            // stays as it is, whatever its values.
            Db.Exec(@"insert into XLXSBJPZ(XLXSBJPZ_MDID,XLXSBJPZ_CPCF,XLXSBJPZ_CPCFGS,XLXSBJPZ_CPCFBL,XLXSBJPZ_CPSLCF,XLXSBJPZ_CPSLCFGS,
                XLXSBJPZ_CPSLCFBL,XLXSBJPZ_XHGGCF,XLXSBJPZ_XHGGCFBL,XLXSBJPZ_XMMCCZCF,XLXSBJPZ_XMMCCZCFGS,XLXSBJPZ_ZDQRWPID,XLXSBJPZ_YCJGXGLM,
                XLXSBJPZ_GGSLCF,XLXSBJPZ_GGSLCFGS,XLXSBJPZ_GGSLCFBL)
                values(100860068,'Y','1','50','Y','1','50','N','50','Y','1',' ','N','N','1','50') on conflict do nothing");
        }

        private static void Quotation(string id, string customer, string project)
        {
            // The date is now() and the project id stays empty; the filed-project test links
            // quotations to a project afterwards.
            Db.Exec("insert into XLXSBJD(XLXSBJD_BJDID,XLXSBJD_BJRQ,XLXSBJD_KH,XLXSBJD_XMMC,XLXSBJD_TXY) values(:p0,now(),:p1,:p2,'张三')", id, customer, project);
        }

        private static void Line(string id, int xh, string model, string spec)
        {
            // Every line uses standard GB, voltage 10 and quantity 100 m, so two lines agree on
            // spec and quantity exactly when their specs agree.
            Db.Exec("insert into XLXSBJDMX(XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_BJSL,XLXSBJDMX_JLDW) values(:p0,:p1,:p2,:p3,'GB','10',100,'m')",
                id, xh, model, spec);
        }

        /// <summary>Quotation k and the ones that collide with it: kB by customer, kC by project, kD by
        /// both products; kE has nothing in common with it.</summary>
        private static string Quotations()
        {
            string k = Db.NewKey("ZD");
            Quotation(k, "客户" + k, "项目" + k);
            Quotation(k + "B", "客户" + k, "项目B" + k);
            Quotation(k + "C", "客户C" + k, "项目" + k);
            Quotation(k + "D", "客户D" + k, "项目D" + k);
            Quotation(k + "E", "客户E" + k, "项目E" + k);
            foreach (string id in new[] { k, k + "D", k + "E" })
            {
                Line(id, 1, id == k + "E" ? "VV" + k : "YJV" + k, "95" + k);
                Line(id, 2, "YJV" + k, id == k + "E" ? "50" + k : "120" + k);
            }
            return k;
        }

        /// <summary>The list for quotation k after the query page chose the collision reasons.</summary>
        private static Web Analyse(string k, string reasons, params string[] fields)
        {
            Settings();
            // Extra fields are passed as name/value pairs after txtZDYY; the query page is told
            // which list it serves through QueryKey.
            Web web = new Web().Get("ZDFXQuery.aspx?QueryKey=/src/ZDFXList.aspx").Post("btnOK", new[] { "txtZDYY", reasons }.Concat(fields).ToArray());
            return web.Get("ZDFXList.aspx?BJDID=" + k).Post("btnQueryDone");
        }

        /// <summary>Quotation id -> collision reasons of the rows listed.</summary>
        private static Dictionary<string, string> Reasons(Web list)
        {
            // The reason column is found by its header text; ToDictionary throws if a quotation id
            // shows twice in the grid.
            int col = list.Headers(Grid).IndexOf("撞单类型");
            return list.Rows(Grid).ToDictionary(r => r[0], r => r[col]);
        }

        [Fact]
        public void Analysis_ListsTheQuotationsThatCollide_ForTheReasonsChosen_WithTheSettingsCells()
        {
            string k = Quotations();
            // Reasons 2, 3 and 5 are the customer, project and product checks, judging by the
            // reason texts asserted below.
            Web list = Analyse(k, "2,3,5");

            // The order is asserted too: kD, then kC, then kB; k itself and kE are absent.
            Assert.Equal(new[] { k + "D", k + "C", k + "B" }, list.Rows(Grid).Select(r => r[0]).Where(id => id.StartsWith(k)));
            Dictionary<string, string> reasons = Reasons(list);
            Assert.Equal("客户名称重复;", reasons[k + "B"]);
            Assert.Equal("项目名称重复;", reasons[k + "C"]);
            Assert.Equal("产品重复;", reasons[k + "D"]);
            // 100.00 because both of k's lines appear in kD.
            Assert.Equal("100.00", list.Rows(Grid)[list.Rows(Grid).FindIndex(r => r[0] == k + "D")][list.Headers(Grid).IndexOf("产品重复比例")]);
            Assert.DoesNotContain("词组相同个数", list.Headers(Grid));
            // The model/spec ratio cell is hidden since that check is off in the settings, while
            // the product ratio cell is shown.
            Assert.Contains("tdtxtXHGGCFBL\" style=\"display:none;\"", list.Html);
            Assert.Contains("tdtxtCPCFBL\">", list.Html);
        }

        [Fact]
        public void Analysis_LeavesOutProjectNamesOnTheExemptList()
        {
            string k = Db.NewKey("ZX");
            Quotation(k, "客户" + k, "项目" + k);
            Quotation(k + "C", "客户C" + k, "项目" + k);
            // Listing k's project name under type XM takes it out of the project check, so kC no
            // longer collides.
            Db.Exec("insert into XLXSBJZDBJYXX(XLXSBJZDBJYXX_XXLX,XLXSBJZDBJYXX_XXNR) values('XM',:p0)", "项目" + k);
            Assert.DoesNotContain(k + "C", Reasons(Analyse(k, "3")).Keys);
        }

        [Fact]
        public void Analysis_FiltersPaidQuotations_AndFiledProjectsCoveringTheDateGiven()
        {
            string k = Db.NewKey("ZF");
            foreach (string id in new[] { k, k + "B", k + "C" }) Quotation(id, "客户" + k, "项目" + id);
            Db.Exec("insert into BJD(BJD_BJDID) values(:p0)", k + "B");
            // With cbxYFK checked only quotations that have a BJD row are kept, here kB.
            Assert.Equal(new[] { k + "B" }, Reasons(Analyse(k, "2", "cbxYFK", "True")).Keys.Where(id => id.StartsWith(k)));

            // The project is filed from nine days before to nine days after now, so today's date
            // in datBACKRQ lies inside it; all three quotations are linked by the like pattern.
            Db.Exec("insert into YXXM(YXXM_XMID,YXXM_BARQS,YXXM_BARQZ,YXXM_WPID) values(:p0,now()-interval '9 day',now()+interval '9 day',' ')", k);
            Db.Exec("update XLXSBJD set XLXSBJD_XMID=:p0 where XLXSBJD_BJDID like :p1", k, k + "%");
            Web list = Analyse(k, "9", "datBACKRQ", System.DateTime.Today.ToString("yyyy-MM-dd"));
            Assert.Equal("备案项目名称重复;", Reasons(list)[k + "C"]);
            // Two rows, kB and kC; the analysed quotation k is not listed against itself.
            Assert.Equal(2, Reasons(list).Keys.Count(id => id.StartsWith(k)));
            // a closed project is no longer a filed one
            Db.Exec("update YXXM set YXXM_WPID='ZZZZ' where YXXM_XMID=:p0", k);
            Assert.DoesNotContain(k + "C", Reasons(Analyse(k, "9")).Keys);
        }

        [Fact]
        public void Requery_UsesTheThresholdsTyped_AndRefusesRatiosAbove100()
        {
            string k = Quotations();
            // With reasons 5 and 16, kD shares both products and both spec/quantity pairs, kE only
            // one spec/quantity pair.
            Web list = Analyse(k, "5,16");
            Assert.Equal("产品重复;规格+数量重复;", Reasons(list)[k + "D"]);
            Assert.Equal("规格+数量重复;", Reasons(list)[k + "E"]);

            // Each post corrects the field the previous one left invalid, so only the newly wrong
            // value raises its message.
            list.Post("btnCXCX", "txtCPCFBL", "150");
            Assert.Contains("产品重复比例不允许大于100", list.Messages());
            list.Post("btnCXCX", "txtCPCFBL", "50", "txtGGSLCFBL", "101");
            Assert.Contains("规格+数量重复比例不允许大于100", list.Messages());
            list.Post("btnCXCX", "txtGGSLCFBL", "50", "txtCPCFBL", "0");
            Assert.Contains("产品重复比例必须大于0", list.Messages());

            // A product count of 3 exceeds kD's two shared lines, and a spec/quantity count of 2
            // excludes kE with one, leaving kD for spec and quantity alone.
            list.Post("btnCXCX", "txtCPCFBL", "50", "txtCPCFGS", "3", "txtGGSLCFGS", "2");
            Assert.Empty(list.Messages());
            Assert.Equal(new[] { k + "D" }, Reasons(list).Keys.Where(id => id.StartsWith(k)));
            Assert.Equal("规格+数量重复;", Reasons(list)[k + "D"]);
        }

        [Fact]
        public void Reason16_IsNotReason6()
        {
            string k = Quotations();
            // txtZDLX 16 makes the grid show the spec/quantity count column, not the
            // product/quantity one.
            Web list = Analyse(k, "16", "txtZDLX", "16");
            Assert.Contains("规格+数量相同数", list.Headers(Grid));
            Assert.DoesNotContain("产品+数量相同数", list.Headers(Grid));
            // A product/quantity count of 0 is accepted because reason 6 was not chosen.
            list.Post("btnCXCX", "txtCPSLCFGS", "0");
            Assert.Empty(list.Messages());
            Assert.Equal("规格+数量重复;", Reasons(list)[k + "E"]);
        }

        [Fact]
        public void Paging_ShowsTheNextCollidingQuotations()
        {
            string k = Db.NewKey("ZP");
            Quotation(k, "客户" + k, "项目" + k);
            // Twenty-one more quotations share k's customer: twenty fill the first page, one is
            // left for the second.
            for (int i = 10; i < 31; i++) Quotation(k + i, "客户" + k, "项目" + i);

            Web list = Analyse(k, "2");
            List<string> first = list.Rows(Grid).Select(r => r[0]).ToList();
            Assert.Equal(20, first.Count(id => id.StartsWith(k)));
            // the box of the spec + quantity check, which is off, left blank
            list.Post(null, "__EVENTTARGET", GridName, "__EVENTARGUMENT", "Page$2", "txtGGSLCFGS", "");
            List<string> second = list.Rows(Grid).Select(r => r[0]).Where(id => id.StartsWith(k)).ToList();
            Assert.Single(second);
            Assert.DoesNotContain(second[0], first);
        }

        [Fact]
        public void ConfirmAndCancel_SetAndClearTheCollisionCheck()
        {
            string k = Db.NewKey("ZQ");
            Quotation(k, "客户" + k, "项目" + k);
            Settings();
            // Confirming closes the page and stamps the quotation with the logged-in user's number
            // and the time.
            Web list = new Web().Get("ZDFXList.aspx?BJDID=" + k).Post("btnQD");
            Assert.Contains("gtCloseSelf()", list.Html);
            var row = Db.Query("select XLXSBJD_ZDQRRGH,XLXSBJD_ZDQRSJ from XLXSBJD where XLXSBJD_BJDID=:p0", k).Rows[0];
            Assert.Equal("0001", row[0].ToString().Trim());
            Assert.IsType<System.DateTime>(row[1]);

            // Cancelling clears both fields and renders the cancel button disabled.
            list.Get("ZDFXList.aspx?BJDID=" + k).Post("btnQX");
            row = Db.Query("select XLXSBJD_ZDQRRGH,XLXSBJD_ZDQRSJ from XLXSBJD where XLXSBJD_BJDID=:p0", k).Rows[0];
            Assert.True(row.IsNull(0) && row.IsNull(1));
            Assert.Contains("btnQX\" value=\"取消\" disabled=\"disabled\"", list.Html);
        }

        [Fact]
        public void DoubleClick_OpensTheQuotationOfTheRow()
        {
            string k = Quotations();
            Web list = Analyse(k, "3");
            int row = list.Rows(Grid).FindIndex(r => r[0] == k + "C");
            // dbl$ with the row index opens a dialog whose URL names the clicked quotation and, as
            // BZBJDID, the analysed one.
            list.Post(null, "__EVENTTARGET", GridName, "__EVENTARGUMENT", "dbl$" + row);
            string url = Assert.Single(list.Dialogs());
            Assert.StartsWith("/src/XLBJDInfo.aspx?", url);
            Assert.Contains("XLXSBJD_BJDID=" + k + "C&", url);
            Assert.Contains("BZBJDID=" + k + "&", url);
        }
    }
}
