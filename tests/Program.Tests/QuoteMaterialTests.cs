/*
 * End-to-end tests for the quote material pages: each test seeds rows through Db under a fresh
 * Db.NewKey prefix, drives a page of the running host with a Web session and checks both what the
 * page shows and the rows left in the database. Fixture helpers run first: Materials for the
 * material import, Usages for the usage list, and Catalogue with a Sheet-built .xls for the reel
 * weight import. A test then Gets the page and Posts or Uploads its form with the changed fields
 * and the pressed button. It asserts on Messages, grid Rows, field Values, script calls in the
 * Html or query results.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Program.Tests
{
    /// <summary>Quote materials (CLWL_DRInfo, CLWL_NEWInfo), product material usage (CPWLMLList), reel unit
    /// weights (BJCPPJDWZL_DR), the quotation's help pages and the daily workflow query (CX_RBJLCCZ).</summary>
    public class QuoteMaterialTests
    {
        /// <summary>A factory k, product category k+"P" and material category k+"M" with product k+"P1" that
        /// uses materials k+"M1", k+"M2" (already mapped) and k+"X1" (another category).</summary>
        private static void Materials(string k)
        {
            Db.Exec("insert into GC(GC_GCID,GC_GCMC) values(:p0,'厂')", k);
            // Three categories: k+"P" holds the product, k+"M" the materials to import, and k+"X"
            // a category that the import must not touch.
            Db.Exec("insert into PL(PL_PIID,PL_MC) values(:p0,'产品'),(:p1,'材料'),(:p2,'其他')", k + "P", k + "M", k + "X");
            // Placeholders are reused: :p3 is the category of both M1 and M2, and :p5/:p6 put X1
            // in category X.
            Db.Exec("insert into WL(WL_WLID,WL_PIID) values(:p0,:p1),(:p2,:p3),(:p4,:p3),(:p5,:p6)", k + "P1", k + "P", k + "M1", k + "M", k + "M2", k + "X1", k + "X");
            // Each usage row pairs k and the product k+"P1" with one of the three materials, so X1
            // is a candidate that only the category filter keeps out.
            Db.Exec("insert into CLYLJSJG values(:p0,:p1,:p2),(:p0,:p1,:p3),(:p0,:p1,:p4)", k, k + "P1", k + "M1", k + "M2", k + "X1");
            // M2 is already mapped to 'B', so the import has to leave that row as it is.
            Db.Exec("insert into XLXSBJCLWL(XLXSBJCLWL_WLID,XLXSBJCLWL_BJCLID) values(:p0,'B')", k + "M2");
        }

        [Fact]
        public void MaterialImport_AddsTheChosenCategoriesMaterials_SkippingMappedOnes()
        {
            string k = Db.NewKey("W");
            Materials(k);
            Web page = new Web().Get("CLWL_DRInfo.aspx").Post("ConfirmButton",
                "FactoryComboBox", k, "ProductCategoryList", k + "P", "MaterialCategoryList", k + "M");

            Assert.Equal(new[] { "导入完成！" }, page.Messages());
            var rows = Db.Query("select XLXSBJCLWL_WLID,XLXSBJCLWL_BJCLID,XLXSBJCLWL_WHRID from XLXSBJCLWL where XLXSBJCLWL_WLID like :p0 order by 1", k + "%");
            // M1 is added with an empty second column and "0001" in the third. M2 keeps 'B' and an
            // empty third column, which shows it was not rewritten. X1 is absent because category
            // X was not chosen. Trim and ToString turn null and padded values into comparable
            // text.
            Assert.Equal(new[] { k + "M1|" + "|0001", k + "M2|B|" },
                rows.Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => v.ToString().Trim()))));
        }

        [Fact]
        public void MaterialImport_RefusesAnEmptyCategoryChoice()
        {
            string k = Db.NewKey("E");
            Materials(k);
            Web page = new Web().Get("CLWL_DRInfo.aspx").Post("ConfirmButton",
                "FactoryComboBox", k, "ProductCategoryList", "", "MaterialCategoryList", k + "M");

            Assert.Equal(new[] { "产品物料类别不允许为空！" }, page.Messages());
            // The refusal writes nothing: M1, which the full choice would import, has no row.
            Assert.Equal(0, Db.Query("select 1 from XLXSBJCLWL where XLXSBJCLWL_WLID=:p0", k + "M1").Rows.Count);
        }

        [Fact]
        public void NewMaterialName_ShowsTheQuoteMaterial()
        {
            Assert.Contains(">铜材料名称：<", new Web().Get("CLWL_NEWInfo.aspx?BJCL=铜").Html);
        }

        private static string[] Usages(string k, int n)
        {
            // Ids are k plus a two-digit index, so n = 21 gives k+"00" through k+"20", and the
            // cleanup "like k%" matches all of them.
            string[] ids = Enumerable.Range(0, n).Select(i => k + i.ToString("00")).ToArray();
            foreach (string id in ids)
            {
                Db.Exec("insert into XLXSCPWLML(XLXSCPWLML_CPWLMLID,XLXSCPWLML_CPWLMLMC) values(:p0,'汇总')", id);
                // :p0 is repeated, so each summary gets two detail rows; the delete test counts
                // these to show only the chosen summary's details go.
                Db.Exec("insert into XLXSCPWLMX(XLXSCPWLMX_CPWLMLID) values(:p0),(:p0)", id);
            }
            return ids;
        }

        [Fact]
        public void UsageList_ListsAndPages()
        {
            string k = Db.NewKey("U");
            // 21 rows, one more than the 20 asserted for the first page, so a second page must
            // exist.
            Usages(k, 21);
            try
            {
                Web list = new Web().Get("CPWLMLList.aspx");
                var page1 = list.Rows("grdGrid").Select(r => r[0]).ToList();
                Assert.Equal(20, page1.Count);

                // Paging is a postback with the grid as event target and "Page$2" as argument; the
                // button is null, so no button field is sent.
                list.Post(null, "__EVENTTARGET", "ctl00$Content$grdGrid", "__EVENTARGUMENT", "Page$2");
                var page2 = list.Rows("grdGrid").Select(r => r[0]).ToList();
                Assert.NotEmpty(page2);
                // No id may appear on both pages, which shows page 2 is not a repeat of page 1.
                Assert.Empty(page1.Intersect(page2));
            }
            finally
            {
                // the list has no order: these rows would push another test's row off the first page
                Db.Exec("delete from XLXSCPWLML where XLXSCPWLML_CPWLMLID like :p0", k + "%");
                Db.Exec("delete from XLXSCPWLMX where XLXSCPWLMX_CPWLMLID like :p0", k + "%");
            }
        }

        [Fact]
        public void UsageList_DeletesASummaryWithItsDetail()
        {
            // Two summaries: the first is deleted, and the second shows that its own detail rows
            // survive.
            string[] ids = Usages(Db.NewKey("D"), 2);
            Web list = new Web().Get("CPWLMLList.aspx");
            // The index is the row's position in the grid as rendered; it is -1 when the row is
            // not on the first page.
            int row = list.Rows("grdGrid").FindIndex(r => r[0] == ids[0]);
            Assert.True(row >= 0, "row listed on the first page");
            // The selection is posted as the grid's "sel" field holding that row index.
            list.Post("btnDelete", "grdGrid$sel", row.ToString());

            Assert.DoesNotContain(list.Rows("grdGrid"), r => r[0] == ids[0]);
            Assert.Equal(0, Db.Query("select 1 from XLXSCPWLML where XLXSCPWLML_CPWLMLID=:p0", ids[0]).Rows.Count);
            Assert.Equal(0, Db.Query("select 1 from XLXSCPWLMX where XLXSCPWLMX_CPWLMLID=:p0", ids[0]).Rows.Count);
            Assert.Equal(2, Db.Query("select 1 from XLXSCPWLMX where XLXSCPWLMX_CPWLMLID=:p0", ids[1]).Rows.Count);
        }

        /// <summary>An .xls with the import's six headers and the rows given.</summary>
        private static byte[] Sheet(params string[][] rows)
        {
            // HSSF writes the legacy .xls format, whereas Web.Sheet builds .xlsx.
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("sheet1");
            string[] head = { "型号", "电压等级", "规格", "标准", "盘具单位重量", "报价产品计量单位" };
            // The loop runs rows.Length + 1 times: row 0 gets the headers and row i gets rows[i -
            // 1]. For two data rows, sheet rows 0 to 2 are written.
            for (int i = 0; i <= rows.Length; i++)
            {
                IRow row = sheet.CreateRow(i);
                string[] cells = i == 0 ? head : rows[i - 1];
                // Every cell is written as text, weights like "2.5" included.
                for (int c = 0; c < cells.Length; c++) row.CreateCell(c).SetCellValue(cells[c]);
            }
            MemoryStream ms = new MemoryStream();
            book.Write(ms);
            return ms.ToArray();
        }

        private static string Catalogue(string k)
        {
            Db.Exec("insert into XLXHB(XLXHB_XLXHID) values(:p0)", k);
            Db.Exec("insert into XLDYDJB(XLDYDJB_DYDJID) values(:p0)", k + "kV");
            Db.Exec("insert into XLBZ(XLBZ_XLBZID) values(:p0)", k + "B");
            // An existing weight of 1 for spec '3*4' lets one import both update it and insert a
            // new spec beside it.
            Db.Exec("insert into XLBJPJDWZL(XLBJPJDWZL_XLXHID,XLBJPJDWZL_DYDJID,XLBJPJDWZL_XLGGID,XLBJPJDWZL_XLBZID,XLBJPJDWZL_PJDWZL) values(:p0,:p1,'3*4',:p2,1)",
                k, k + "kV", k + "B");
            return k;
        }

        [Fact]
        public void ReelWeightImport_InsertsAndUpdatesByKey()
        {
            string k = Catalogue(Db.NewKey("R"));
            // The '3*4' row hits the existing key and changes its weight to 2.5; '3*6' is a new
            // key and is inserted.
            byte[] xls = Sheet(new[] { k, k + "kV", "3*4", k + "B", "2.5", "米" }, new[] { k, k + "kV", "3*6", k + "B", "4", "米" });
            Web page = new Web().Get("BJCPPJDWZL_DR.aspx").Upload("fupdPost", "w.xls", xls, "btnQD");

            Assert.Equal(new[] { "导入成功！" }, page.Messages());
            var rows = Db.Query("select XLBJPJDWZL_XLGGID,XLBJPJDWZL_PJDWZL,XLBJPJDWZL_BJCPJLDW,XLBJPJDWZL_WHRID from XLBJPJDWZL where XLBJPJDWZL_XLXHID=:p0 order by 1", k);
            Assert.Equal(new[] { "3*4|2.5|米|0001", "3*6|4|米|0001" },
                rows.Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => v.ToString().Trim()))));
        }

        [Fact]
        public void ReelWeightImport_UnknownModel_RollsBackAndHandsTheErrorWorkbookToTheOpener()
        {
            string k = Catalogue(Db.NewKey("N"));
            byte[] xls = Sheet(new[] { k, k + "kV", "3*6", k + "B", "4", "米" }, new[] { k + "Z", k + "kV", "3*6", k + "B", "4", "米" });
            // ClientExportFileURL names the opener field, txtFile, that is to receive the error
            // workbook's path.
            Web page = new Web().Get("BJCPPJDWZL_DR.aspx?ClientExportFileURL=txtFile").Upload("fupdPost", "w.xls", xls, "btnQD");

            Assert.Empty(page.Messages());
            // The first row alone is valid, yet '3*6' is not stored: one bad row undoes the whole
            // import.
            Assert.Equal(0, Db.Query("select 1 from XLBJPJDWZL where XLBJPJDWZL_XLXHID=:p0 and XLBJPJDWZL_XLGGID='3*6'", k).Rows.Count);
            // Reads the path argument of gtSetOwnerValue("txtFile", …) as a script string,
            // allowing escaped characters, then unescapes it into a file path.
            string path = Regex.Unescape(Regex.Match(page.Html, "gtSetOwnerValue\\(\"txtFile\",\"((?:[^\"\\\\]|\\\\.)*)\"\\)").Groups[1].Value);
            Assert.Contains("gtCloseSelf()", page.Html);
            ISheet sheet = new HSSFWorkbook(File.OpenRead(path)).GetSheetAt(0);
            // The error column is index 6, just after the six input headers. Row 1 (the valid data
            // row) is left blank, and row 2 names the unknown model.
            Assert.Equal("错误信息", sheet.GetRow(0).GetCell(6).StringCellValue);
            Assert.Equal("", sheet.GetRow(1).GetCell(6).StringCellValue);
            Assert.Equal("型号不存在,请检查；", sheet.GetRow(2).GetCell(6).StringCellValue);
        }

        [Fact]
        public void ColumnOrderHelp_FillsTheQuoteAndTheConfiguredOrder()
        {
            // Clears any earlier configuration for this MDID so that the insert leaves exactly one
            // row.
            Db.Exec("delete from XLXSBJPZ where XLXSBJPZ_MDID=100860140");
            Db.Exec("insert into XLXSBJPZ(XLXSBJPZ_MDID,XLXSBJPZ_FZNRDRLM) values(100860140,'K,1,X,1')");
            Web page = new Web().Get("BJCPJXDR.aspx?BJDID=Q001");
            // Removed right after the Get and before the asserts, so a failing assert does not
            // leave the configuration behind.
            Db.Exec("delete from XLXSBJPZ where XLXSBJPZ_MDID=100860140");

            Assert.Equal("Q001", page.Value("txtBJDID"));
            Assert.Equal("技术规范书ID,报价产品,不导入,不导入,不导入", page.Value("txtBJU059"));
        }

        [Theory]
        [InlineData("TenderQuickEntry.aspx")]
        [InlineData("BatchPriceAdjust.aspx")]
        public void QuoteHelpPages_FillTheQuoteId(string url)
        {
            // Each page must copy the BJDID query value into txtBJDID.
            Assert.Equal("Q002", new Web().Get(url + "?BJDID=Q002").Value("txtBJDID"));
        }

        [Fact]
        public void WorkflowQuery_FillsItsListsAndHandsTheCriteriaOver()
        {
            string k = Db.NewKey("F");
            Db.Exec("insert into WF values('XLXSBJ_BJD',:p0,'报价流程')", k);
            Db.Exec("insert into RYXX values(:p0,'张三')", k);
            // k+"1" has a null TYBZ and k+"2" has 'Y'; the page must mark the 'Y' one with the
            // (停用) suffix.
            Db.Exec("insert into XLXSBJFL(XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC,XLXSBJFL_TYBZ) values(:p0,'甲',null),(:p1,'乙','Y')", k + "1", k + "2");

            Web page = new Web().Get("CX_RBJLCCZ.aspx?QueryKey=/src/List.aspx");
            Assert.Contains("<option value=\"" + k + "\">报价流程</option>", page.Html);
            Assert.Contains("<option value=\"" + k + "\">张三</option>", page.Html);
            Assert.Contains("<option value=\"" + k + "2\">乙(停用)</option>", page.Html);
            Assert.Contains("<option value=\"" + k + "1\">甲</option>", page.Html);

            // The chosen workflow, person and category are posted by value; success is a call to
            // gtQueryDone with no message shown.
            page.Post("btnOK", "cbxWFID", k, "cbxSQR", k, "cbxBJFLID", k + "2");
            Assert.Empty(page.Messages());
            Assert.Contains("gtQueryDone();", page.Html);
        }
    }
}
