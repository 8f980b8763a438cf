/*
 * Tests the range-keyed quote factor pages. Each XLXSBJDYZZM row holds one factor value for a
 * model, spec, voltage and quantity range. PriceTable seeds a BJD/M price table with factors BJ01
 * and BJ02 plus two models, Row inserts one factor row, and Value reads one back or returns null.
 * The list shows one row per key with a column per factor. The card edits every listed factor of a
 * key at once, getting the factor list through TJYZList as CardUrl builds it. Xlsx turns string
 * rows into an .xlsx for the import dialog and is shared with QuoteFactorPagesTests.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Program.Tests
{
    /// <summary>The quote factors by model, spec, voltage and quantity range (TZYZBJMList, TZYZBJMInfo,
    /// TZYZBJMDRInfo, TZYZBJMQuery) and the other quote-factor pages.</summary>
    public class QuoteFactorTests
    {
        /// <summary>
        /// Factors is the id|caption list passed to the card as TJYZList; Grid is the grid's
        /// postback name used for paging and row events.
        /// </summary>
        private const string Grid = "ctl00$Content$grdContentGrid", List = "TZYZBJMList.aspx", Card = "TZYZBJMInfo.aspx", Factors = "BJ01|加价(元),BJ02|倍数(X)";

        /// <summary>A BJD/M price table with factors BJ01 (amount) and BJ02 (multiple), and a model.</summary>
        private static string PriceTable(out string model)
        {
            string jgb = Db.NewKey("M");
            model = Db.NewKey("X");
            Db.Exec("insert into XLXSJGB(XLXSJGB_JGBID,XLXSJGB_MXBH,XLXSJGB_TJYS) values(:p0,'BJD','M')", jgb);
            // BJ01 uses JJ and BJ02 uses MX, with display order 1 and 2; in the list their values
            // sit at columns 6 and 7 in that order.
            Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH,XLXSTZYZ_TJYS,XLXSTZYZ_JJFS,XLXSTZYZ_XSXH)"
                + " values(:p0,'BJ01','加价','BJD','M','JJ',1),(:p0,'BJ02','倍数','BJD','M','MX',2)", jgb);
            // The second model is the first with "B" appended, which the tests use to filter or
            // split rows between models.
            Db.Exec("insert into XLXHB(XLXHB_XLXHID) values(:p0),(:p1)", model, model + "B");
            return jgb;
        }

        private static void Row(string jgb, string model, double lower, double upper, string yzid, double value)
        {
            // Spec is always 3*2.5 and voltage a single space, so rows differ only by model,
            // range, factor and value.
            Db.Exec("insert into XLXSBJDYZZM(XLXSBJDYZZM_JGBID,XLXSBJDYZZM_XLXHID,XLXSBJDYZZM_XLGGID,XLXSBJDYZZM_DYDJID,XLXSBJDYZZM_BJSLXX,"
                + "XLXSBJDYZZM_BJSLSX,XLXSBJDYZZM_YZID,XLXSBJDYZZM_YZZ) values(:p0,:p1,'3*2.5',' ',:p2,:p3,:p4,:p5)", jgb, model, lower, upper, yzid, value);
        }

        private static decimal? Value(string jgb, string model, double upper, string yzid)
        {
            // Matches on table, model, upper bound and factor only, ignoring the lower bound, and
            // returns the first row's value.
            var t = Db.Query("select XLXSBJDYZZM_YZZ from XLXSBJDYZZM where XLXSBJDYZZM_JGBID=:p0 and XLXSBJDYZZM_XLXHID=:p1 and XLXSBJDYZZM_BJSLSX=:p2 and XLXSBJDYZZM_YZID=:p3",
                jgb, model, upper, yzid);
            return t.Rows.Count == 0 ? (decimal?)null : (decimal)t.Rows[0][0];
        }

        private static string CardUrl(string action, string jgb, string model, double lower, double upper)
        {
            // Key fields mirror Row's spec and leave voltage empty; the factor list is escaped
            // because it holds | and , characters.
            return Card + "?CallAction=" + action + "&XLXSBJDYZZM_JGBID=" + jgb + "&XLXSBJDYZZM_XLXHID=" + model + "&XLXSBJDYZZM_XLGGID=3*2.5"
                + "&XLXSBJDYZZM_DYDJID=&XLXSBJDYZZM_BJSLXX=" + lower + "&XLXSBJDYZZM_BJSLSX=" + upper + "&XLXSBJDYZZM_YZID=BJ01&FirstYZID=BJ01&TJYZList=" + Uri.EscapeDataString(Factors);
        }

        internal static byte[] Xlsx(params string[][] rows)
        {
            XSSFWorkbook book = new XSSFWorkbook();
            var sheet = book.CreateSheet("S");
            // Rows are created in a first pass, then the second pass fetches each with GetRow and
            // writes every cell as a string value.
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++) sheet.CreateRow(r).CreateCell(c);
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++) sheet.GetRow(r).CreateCell(c).SetCellValue(rows[r][c]);
            // Writes the workbook to memory and returns the bytes for upload.
            using (MemoryStream ms = new MemoryStream()) { book.Write(ms); return ms.ToArray(); }
        }

        [Fact]
        public void List_PivotsFactors_PagesAndFilters_WithOneColumnPerFactor()
        {
            string jgb = PriceTable(out string model);
            // 21 rows for one model, ranges 0–10 up to 200–210 with values 0 to 20, fill a 20-row
            // first page and spill one row onto page 2.
            for (int i = 0; i < 21; i++) Row(jgb, model, i * 10, i * 10 + 10, "BJ01", i);
            Row(jgb, model + "B", 0, 100, "BJ01", 5);
            Row(jgb, model + "B", 0, 100, "BJ02", 1.1);

            Web list = new Web().Get(List + "?JGBID=" + jgb);
            Assert.Equal(20, list.Rows("grdContentGrid").Count);
            // Columns read as model, spec, voltage, lower, upper, a blank, then BJ01 and BJ02; the
            // missing BJ02 shows 0.
            Assert.Equal(new[] { model, "3*2.5", "", "0", "10", "", "0", "0" }, list.Rows("grdContentGrid")[0]);
            list.Post(null, "__EVENTTARGET", Grid, "__EVENTARGUMENT", "Page$2");
            var page2 = list.Rows("grdContentGrid");
            Assert.Equal(new[] { "200", model + "B", "5", "1.1" }, new[] { page2[0][3], page2[1][0], page2[1][6], page2[1][7] });

            // The query page keeps the filter under the list's path; btnQueryDone on the list
            // applies it, leaving the one row of model+B.
            list.Get("TZYZBJMQuery.aspx?QueryKey=/src/" + List).Post("btnOK", "cbxJGBID", jgb, "txtXLXHID", model + "B");
            Assert.Contains("gtQueryDone();", list.Html);
            list.Get(List + "?JGBID=" + jgb).Post("btnQueryDone");
            Assert.Single(list.Rows("grdContentGrid"));
            // Each factor gets exactly one column; BJ02's header is 倍数, without the suffix it has
            // in Factors.
            Assert.Equal(1, list.Headers("grdContentGrid").Count(h => h == "加价(元)"));
            Assert.Equal(1, list.Headers("grdContentGrid").Count(h => h == "倍数"));
        }

        [Fact]
        public void List_OpensRow_AndCardSavesEditedKeyAndFactors()
        {
            string jgb = PriceTable(out string model);
            Row(jgb, model, 0, 100, "BJ01", 5);
            Row(jgb, model, 0, 100, "BJ02", 1.1);

            // The dbl$0 event argument double-clicks row 0, which opens the Modify card as a
            // dialog.
            Web list = new Web().Get(List + "?JGBID=" + jgb).Post(null, "__EVENTTARGET", Grid, "__EVENTARGUMENT", "dbl$0");
            string url = list.Dialogs().Single();
            Assert.Contains("TZYZBJMInfo.aspx?CallAction=Modify&XLXSBJDYZZM_JGBID=" + jgb, url);
            Web card = list.Get(url.Substring(url.IndexOf(Card)));
            // BJ01 shows with two decimals and BJ02 with four.
            Assert.Equal("5.00", card.Value("txtTJYZ1"));
            Assert.Equal("1.1000", card.Value("txtTJYZ2"));

            // Raising the upper bound from 100 to 150 moves the key: both factors are rewritten
            // under 150 and the rows at 100 disappear.
            card.Post("btnSave", "txtBJSLSX", "150", "txtTJYZ1", "7");
            Assert.Empty(card.Messages());
            Assert.Null(Value(jgb, model, 100, "BJ01"));
            Assert.Equal(7m, Value(jgb, model, 150, "BJ01"));
            Assert.Equal(1.1m, Value(jgb, model, 150, "BJ02"));
        }

        [Fact]
        public void Card_NewSavesEachFactor_AndRefusesReversedOrOverlappingRanges()
        {
            string jgb = PriceTable(out string model);
            string url = Card + "?CallAction=ShowPageDialogInsert&XLXSBJDYZZM_JGBID=" + jgb + "&FirstYZID=BJ01&TJYZList=" + Uri.EscapeDataString(Factors);
            // A new key 0 to 100 with BJ01 3 and BJ02 1.5 stores one row per factor.
            Web card = new Web().Get(url).Post("btnSave", "cbxXLXHID", model, "txtXLGGID", "3*2.5", "txtBJSLXX", "0", "txtBJSLSX", "100",
                "txtTJYZ1", "3", "txtTJYZ2", "1.5");
            Assert.Empty(card.Messages());
            Assert.Equal(3m, Value(jgb, model, 100, "BJ01"));
            Assert.Equal(1.5m, Value(jgb, model, 100, "BJ02"));

            // A lower bound of 300 above an upper bound of 200 is refused.
            card = new Web().Get(url).Post("btnSave", "cbxXLXHID", model, "txtXLGGID", "3*2.5", "txtBJSLXX", "300", "txtBJSLSX", "200");
            Assert.Contains("报价数量下限不允许超过报价数量上限！", card.Messages());
            // Upper 0 is not refused as reversed, yet 50 to 0 counts as overlapping the saved 0 to
            // 100; the message names the factor, the range in M and the key fields.
            card = new Web().Get(url).Post("btnSave", "cbxXLXHID", model, "txtXLGGID", "3*2.5", "txtBJSLXX", "50", "txtBJSLSX", "0", "txtTJYZ1", "9");
            Assert.Contains("因子BJ01|加价(元)与已有报价数量区间【0～100M】（型号：" + model + "，规格：3*2.5，电压等级：）的记录有交集，不允许保存！", card.Messages());
            Assert.Null(Value(jgb, model, 0, "BJ01"));
        }

        [Fact]
        public void Card_CopiesToNewKey_AndDeletesListedFactors()
        {
            string jgb = PriceTable(out string model);
            Row(jgb, model, 0, 100, "BJ01", 5);
            Row(jgb, model, 0, 100, "BJ03", 8);

            Web list = new Web().Get(List + "?JGBID=" + jgb);
            // CopyCardUrl(0) opens a copy of row 0; saving it at 100 to 200 adds BJ01 5 under the
            // new key and leaves the source row in place.
            Web card = new Web().Get(list.CopyCardUrl(0)).Post("btnSave", "txtBJSLXX", "100", "txtBJSLSX", "200");
            Assert.Empty(card.Messages());
            Assert.Equal(5m, Value(jgb, model, 200, "BJ01"));
            Assert.Equal(5m, Value(jgb, model, 100, "BJ01"));

            // Deleting the 0 to 100 key removes BJ01 but keeps BJ03, which is not in the card's
            // factor list.
            new Web().Get(CardUrl("ShowPageDialogView", jgb, model, 0, 100)).Post("btnDelete");
            Assert.Null(Value(jgb, model, 100, "BJ01"));
            Assert.Equal(8m, Value(jgb, model, 100, "BJ03"));
        }

        [Fact]
        public void Card_CopyOpensTheFactorBoxes_AndRefusesARangeOverlappingItsSource()
        {
            string jgb = PriceTable(out string model);
            Row(jgb, model, 0, 100, "BJ01", 5);
            Web card = new Web().Get(new Web().Get(List + "?JGBID=" + jgb).CopyCardUrl(0));
            // The copy card posts the BJ01 input box among its fields.
            Assert.True(card.Fields().ContainsKey(card.Name("txtTJYZ1")));
            // Range 50 to 150 overlaps the source's 0 to 100, so the save is refused and nothing
            // is written at 150.
            card.Post("btnSave", "txtBJSLXX", "50", "txtBJSLSX", "150");
            Assert.Contains(card.Messages(), m => m.EndsWith("有交集，不允许保存！"));
            Assert.Null(Value(jgb, model, 150, "BJ01"));
        }

        [Fact]
        public void List_DeletesSelectedRow_AndAllQueriedRowsAfterConfirm()
        {
            string jgb = PriceTable(out string model);
            Row(jgb, model, 0, 100, "BJ01", 5);
            Row(jgb, model, 0, 100, "BJ03", 8);
            Row(jgb, model, 100, 200, "BJ01", 6);
            Row(jgb, model + "B", 0, 100, "BJ02", 2);

            // Deleting selected row 0 removes the model's 0 to 100 BJ01 row but keeps BJ03; two
            // key rows stay listed.
            Web list = new Web().Get(List + "?JGBID=" + jgb).Post("btnDelete", "grdContentGrid$sel", "0");
            Assert.Null(Value(jgb, model, 100, "BJ01"));
            Assert.Equal(8m, Value(jgb, model, 100, "BJ03"));
            Assert.Equal(2, list.Rows("grdContentGrid").Count);

            list.Post("GtToolButton1");
            Assert.Contains("gtConfirm(\"IsQD\",\"将删除所有当前查询结果记录，是否继续？\"", list.Html);
            // With confirm Y, GtToolButton1 deletes the listed factors of every queried row, while
            // BJ03 still survives.
            list.Post("GtToolButton1", "TConfirm_IsQD", "Y");
            Assert.Empty(list.Rows("grdContentGrid"));
            Assert.Null(Value(jgb, model + "B", 100, "BJ02"));
            Assert.Equal(8m, Value(jgb, model, 100, "BJ03"));

            // queried by product category: only the rows of that category's models go
            string category = Db.NewKey("ML");
            Db.Exec("insert into XLXSCPML(XLXSCPML_CPMLID) values(:p0)", category);
            // Inserts by column position: the model, a blank, then the category, linking only this
            // model to the category.
            Db.Exec("insert into XLXSBJTJXHML values(:p0,' ',:p1)", model, category);
            Row(jgb, model, 0, 100, "BJ01", 5);
            Row(jgb, model + "B", 0, 100, "BJ01", 2);
            list.Get("TZYZBJMQuery.aspx?QueryKey=/src/" + List).Post("btnOK", "cbxJGBID", jgb, "cbxCPMLID", category);
            // Deletes everything the category query returned; model+B is outside the category, so
            // its row stays.
            list.Get(List + "?JGBID=" + jgb).Post("btnQueryDone").Post("GtToolButton1", "TConfirm_IsQD", "Y");
            Assert.Null(Value(jgb, model, 100, "BJ01"));
            Assert.Equal(2m, Value(jgb, model + "B", 100, "BJ01"));
        }

        [Fact]
        public void List_ImportDialog_ImportsRangeRows_AndListRequeries()
        {
            string jgb = PriceTable(out string model);
            Web list = new Web().Get(List + "?JGBID=" + jgb).Post("btnDR");
            // btnDR opens the import dialog with the table id and the list's refresh button id.
            Assert.Equal("TZYZBJMDRInfo.aspx?JGBID=" + jgb + "&btnRefreshCID=ctl00_Content_btnRefresh1", list.Dialogs().Single().Substring(list.Dialogs().Single().IndexOf("TZYZBJMDRInfo")));

            Web dialog = new Web().Get("TZYZBJMDRInfo.aspx?JGBID=" + jgb + "&btnRefreshCID=ctl00_Content_btnRefresh1");
            // The last header must match the chosen factor's caption, here 倍数(X) for BJ02, picked
            // through cbxYZID.
            dialog.Upload("fupdPost", "m.xlsx", Xlsx(new[] { "型号", "规格", "电压等级", "报价数量下限", "报价数量上限", "倍数(X)" },
                new[] { model, "3*2.5", "", "0", "500", "1.25" }), "BtnConfirm", "cbxYZID", "BJ02");
            Assert.Contains("导入成功！", dialog.Messages());
            Assert.Contains("gtClickOwner(\"ctl00_Content_btnRefresh1\")", dialog.Html);
            Assert.Equal(1.25m, Value(jgb, model, 500, "BJ02"));

            list.Post("btnRefresh1");
            // After the refresh, column 7 (BJ02) shows the imported 1.25.
            Assert.Equal("1.25", list.Rows("grdContentGrid").Single()[7]);
        }

        [Fact]
        public void Import_RefusesBadSheet()
        {
            string jgb = PriceTable(out string model);
            Web dialog = new Web().Get("TZYZBJMDRInfo.aspx?JGBID=" + jgb);
            // The third header 电压 differs from 电压等级, so the whole file is refused and no row is
            // stored.
            dialog.Upload("fupdPost", "m.xlsx", Xlsx(new[] { "型号", "规格", "电压", "报价数量下限", "报价数量上限", "加价(元)" },
                new[] { model, "3*2.5", "", "0", "500", "3" }), "BtnConfirm", "cbxYZID", "BJ01");
            Assert.Contains("导入文件的内容格式不正确，Excel栏目依次为：型号、规格、电压等级、报价数量下限、报价数量上限、加价(元)！", dialog.Messages());
            Assert.Null(Value(jgb, model, 500, "BJ01"));
        }
    }
}
