/*
 * Checks the price adjustment pages against the tables behind them. Those are feature factors in
 * XLXSJGBYZZC (list, query, card and spreadsheet import), region and cross-section factors in
 * XLXSJGBYZZ3, model attributes in XLXSBJCPYS, the query pages' checks, and material loss factors
 * in XLXSJGBYZZ2. Tests seed rows by insert under keys from Db.NewKey, get and post the pages,
 * then check grids, messages and rows. NewTable, InsertFactor and Factor give the feature tests a
 * price table with factors JZ01 and JZ02 and direct access to single factor rows. Workbook builds
 * the .xls files the import tests upload.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Program.Tests
{
    /// <summary>Price adjustments by product feature (TZYZJJCList, TZYZJJCInfo, TZYZJJC_DRInfo), by region and
    /// cross-section (TZYZJJ3Info), the cable model attributes (XLXHCPTXWHList, DRXLXHCPTXWH) and the query pages.</summary>
    public class PriceAdjustTests
    {
        /// <summary>
        /// Pairs of id|header split by commas, passed escaped as TJYZList. The card's adjust factor
        /// fields follow this order, so txtAdjustFactor1 feeds JZ01 and txtAdjustFactor2 feeds
        /// JZ02.
        /// </summary>
        private const string List2 = "JZ01|加价(元),JZ02|加点(%)";

        /// <summary>A JZJ/C price table with factors JZ01 (JJ) and JZ02 (JD), and a product feature of a model.</summary>
        private static string NewTable(out string feature)
        {
            string jgb = Db.NewKey("C");
            feature = Db.NewKey("T");
            // Both factor rows below repeat this table's MXBH 'JZJ' and TJYS 'C'; JZ01 gets JJFS
            // 'JJ' and JZ02 gets 'JD'.
            Db.Exec("insert into XLXSJGB(XLXSJGB_JGBID,XLXSJGB_MXBH,XLXSJGB_TJYS) values(:p0,'JZJ','C')", jgb);
            Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH,XLXSTZYZ_TJYS,XLXSTZYZ_JJFS,XLXSTZYZ_XSXH) values"
                + "(:p0,'JZ01','加价','JZJ','C','JJ',1),(:p0,'JZ02','加点','JZJ','C','JD',2)", jgb);
            // The import test relies on a row like this: feature + "Z", which has none, is refused
            // there.
            Db.Exec("insert into XLXHB(XLXHB_XLXHID,XLXHB_XLTXID) values(:p0,:p0)", feature);
            return jgb;
        }

        private static void InsertFactor(string jgb, string feature, double zxjm, string yzid, double yzz)
        {
            Db.Exec("insert into XLXSJGBYZZC(XLXSJGBYZZC_JGBID,XLXSJGBYZZC_CPTX,XLXSJGBYZZC_ZXJM,XLXSJGBYZZC_YZID,XLXSJGBYZZC_YZZ) values(:p0,:p1,:p2,:p3,:p4)",
                jgb, feature, zxjm, yzid, yzz);
        }

        private static decimal? Factor(string jgb, string feature, double zxjm, string yzid)
        {
            var t = Db.Query("select XLXSJGBYZZC_YZZ from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:p0 and XLXSJGBYZZC_CPTX=:p1 and XLXSJGBYZZC_ZXJM=:p2 and XLXSJGBYZZC_YZID=:p3",
                jgb, feature, zxjm, yzid);
            // null means no row, which lets tests assert that a factor was removed or never
            // written; the cast expects the column as decimal.
            return t.Rows.Count == 0 ? (decimal?)null : (decimal)t.Rows[0][0];
        }

        private static byte[] Workbook(params object[][] rows)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    // A double becomes a numeric cell and null leaves the cell out. Anything else
                    // is cast to string, so an int would throw InvalidCastException, which is why
                    // sheets write 10.0, not 10.
                    if (rows[r][c] is double) row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    else if (rows[r][c] != null) row.CreateCell(c).SetCellValue((string)rows[r][c]);
                }
            }
            // HSSFWorkbook writes the older binary .xls format, and these bytes are what the tests
            // upload.
            using (MemoryStream ms = new MemoryStream()) { book.Write(ms); return ms.ToArray(); }
        }

        [Fact]
        public void FeatureList_ShowsPivot_AndOpensImportAndModelAttributes()
        {
            string feature, jgb = NewTable(out feature);
            // Two factors on one feature and cross-section must show as a single grid row with a
            // column per factor.
            InsertFactor(jgb, feature, 2.5, "JZ01", 1.5);
            InsertFactor(jgb, feature, 2.5, "JZ02", 3);

            Web list = new Web().Get("TZYZJJCList.aspx?JGBID=" + jgb);
            Assert.Equal(new[] { "产品特性", "主芯截面", "加价(元)", "加点(%)" }, list.Headers("ContentGrid"));
            Assert.Equal(new[] { feature, "2.5", "1.5", "3" }, list.Rows("ContentGrid").Single());

            list.Post("btnDR");
            Assert.Contains(list.Dialogs(), d => d.Contains("TZYZJJC_DRInfo.aspx?JGBID=" + jgb + "&btnRefreshCID="));
            // After the refresh postback the grid still has the one pivoted row and its four
            // columns.
            list.Post("ctl00$Content$btnRefresh");
            Assert.Equal(new[] { feature, "2.5", "1.5", "3" }, list.Rows("ContentGrid").Single());
            Assert.Equal(4, list.Headers("ContentGrid").Count);
            list.Post("FeatureMaintainButton");
            Assert.Contains(list.Dialogs(), d => d.EndsWith("XLXHCPTXWHList.aspx"));
        }

        [Fact]
        public void FeatureList_QueryPage_FiltersByFeature_AndDeletesCheckedRows()
        {
            string feature, jgb = NewTable(out feature);
            InsertFactor(jgb, feature, 1, "JZ01", 1);
            InsertFactor(jgb, feature, 2, "JZ01", 2);
            InsertFactor(jgb, feature, 3, "JZ02", 3);
            // feature + "X" begins with the filter text yet stays out of the result, so the
            // feature filter is not a prefix match.
            InsertFactor(jgb, feature + "X", 1, "JZ01", 4);

            Web web = new Web();
            // The query page only takes the criteria; the list applies them on its btnQueryDone
            // postback, and both go through the same Web instance.
            web.Get("TZYZJJCQuery.aspx?QueryKey=/src/TZYZJJCList.aspx").Post("btnOK", "txtJGBID", jgb, "txtCPTX", feature);
            web.Get("TZYZJJCList.aspx?JGBID=" + jgb).Post("btnQueryDone");
            Assert.Equal(new[] { "1", "2", "3" }, web.Rows("ContentGrid").Select(r => r[1]));

            // Rows 0 and 2 hold cross-sections 1 and 3. After the delete the grid keeps the
            // cross-section 2 row, and the table keeps two rows: that one and the feature + "X"
            // row.
            web.Tick(0, 2).Post("btnDelete");
            Assert.Equal(new[] { "2" }, web.Rows("ContentGrid").Select(r => r[1]));
            Assert.Equal(2, Db.Query("select 1 from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:p0", jgb).Rows.Count);
        }

        [Fact]
        public void FeatureList_QueryPage_FiltersBySeveralFeatures()
        {
            string feature, jgb = NewTable(out feature);
            InsertFactor(jgb, feature, 1, "JZ01", 1);
            InsertFactor(jgb, feature + "B", 1, "JZ01", 2);
            InsertFactor(jgb, feature + "C", 1, "JZ01", 3);

            Web web = new Web();
            web.Get("TZYZJJCQuery.aspx?QueryKey=/src/TZYZJJCList.aspx").Post("btnOK", "txtJGBID", jgb, "txtCPTX", feature + "," + feature + "B");
            web.Get("TZYZJJCList.aspx?JGBID=" + jgb).Post("btnQueryDone");
            Assert.Equal(new[] { feature, feature + "B" }, web.Rows("ContentGrid").Select(r => r[0]));
        }

        [Fact]
        public void FeatureCard_CreatesEditsAndDeletes_RefusingADuplicate()
        {
            string feature, jgb = NewTable(out feature);
            string card = "TZYZJJCInfo.aspx?XLXSJGBYZZC_JGBID=" + jgb + "&TJYZList=" + Uri.EscapeDataString(List2) + "&FirstYZID=JZ01";

            Web web = new Web().Get(card + "&CallAction=ShowPageDialogInsert");
            // The value posted as txtDiscountRate lands in XLXSJGBYZZC_ZXJM (4 here), and this
            // save writes one row for each of the two factor fields.
            web.Post("btnSave", "cbxProductFeature", feature, "txtDiscountRate", "4", "txtAdjustFactor1", "1.25", "txtAdjustFactor2", "7");
            Assert.Empty(web.Messages());
            Assert.Equal(1.25m, Factor(jgb, feature, 4, "JZ01"));
            Assert.Equal(7m, Factor(jgb, feature, 4, "JZ02"));
            Assert.Equal("0001", Db.Query("select XLXSJGBYZZC_WHRID from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:p0", jgb).Rows[0][0].ToString().Trim());

            Web dup = new Web().Get(card + "&CallAction=ShowPageDialogInsert");
            // Same feature and cross-section as the saved record counts as a duplicate, even with
            // only JZ01 filled in.
            dup.Post("btnSave", "cbxProductFeature", feature, "txtDiscountRate", "4", "txtAdjustFactor1", "9");
            Assert.Contains("已存在编号相同的记录，不允许保存！", dup.Messages());

            Web edit = new Web().Get(card + "&CallAction=ShowPageDialogEdit&XLXSJGBYZZC_CPTX=" + feature + "&XLXSJGBYZZC_ZXJM=4&XLXSJGBYZZC_YZID=JZ01");
            Assert.Equal("1.25000", edit.Value("txtAdjustFactor1"));
            // Moving the cross-section from 4 to 6 leaves no JZ01 row at 4 and writes JZ02 at 6
            // with the new value.
            edit.Post("btnSave", "txtDiscountRate", "6", "txtAdjustFactor2", "8");
            Assert.Null(Factor(jgb, feature, 4, "JZ01"));
            Assert.Equal(8m, Factor(jgb, feature, 6, "JZ02"));

            // The page is keyed on JZ01 at 6, yet no row of the price table is left afterwards, so
            // the JZ02 row at 6 goes too.
            new Web().Get(card + "&XLXSJGBYZZC_CPTX=" + feature + "&XLXSJGBYZZC_ZXJM=6&XLXSJGBYZZC_YZID=JZ01").Post("btnDelete");
            Assert.Equal(0, Db.Query("select 1 from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:p0", jgb).Rows.Count);

            // an edit that changes only the rate onto an existing record is refused too
            InsertFactor(jgb, feature, 4, "JZ01", 1);
            InsertFactor(jgb, feature, 6, "JZ01", 2);
            edit = new Web().Get(card + "&CallAction=ShowPageDialogEdit&XLXSJGBYZZC_CPTX=" + feature + "&XLXSJGBYZZC_ZXJM=6&XLXSJGBYZZC_YZID=JZ01");
            // Editing the record at 6 onto cross-section 4, where a JZ01 row already exists, is
            // refused, and the row at 6 keeps its value of 2.
            Assert.Contains("已存在编号相同的记录，不允许保存！", edit.Post("btnSave", "txtDiscountRate", "4").Messages());
            Assert.Equal(2m, Factor(jgb, feature, 6, "JZ01"));
        }

        [Fact]
        public void FeatureImport_UpdatesAndInsertsWhenTicked_AndRefusesAnUnknownFeature()
        {
            string feature, jgb = NewTable(out feature);
            InsertFactor(jgb, feature, 2.5, "JZ01", 1);
            string page = "TZYZJJC_DRInfo.aspx?JGBID=" + jgb + "&btnRefreshCID=x";

            byte[] good = Workbook(new object[] { "产品特性", "主芯截面", "加价(元)" },
                new object[] { feature, 2.5, 1.75 }, new object[] { feature, 10.0, 2.0 });
            Web web = new Web().Get(page);
            // FactorComboBox picks the factor that the sheet's third column feeds. The existing
            // 2.5 row goes from 1 to 1.75, and the 10 row is inserted.
            web.Upload("fupdPost", "a.xls", good, "ConfirmButton", "FactorComboBox", "JZ01");
            Assert.Contains("导入成功！", web.Messages());
            Assert.Equal(1.75m, Factor(jgb, feature, 2.5, "JZ01"));
            Assert.Equal(2m, Factor(jgb, feature, 10, "JZ01"));

            byte[] unticked = Workbook(new object[] { "产品特性", "主芯截面", "加点(%)" }, new object[] { feature, 16.0, 5.0 });
            // With InsertCheckBox posted as null, a row not yet in the table is not added: no JZ02
            // row appears at 16.
            new Web().Get(page).Upload("fupdPost", "b.xls", unticked, "ConfirmButton", "FactorComboBox", "JZ02", "InsertCheckBox", null);
            Assert.Null(Factor(jgb, feature, 16, "JZ02"));

            byte[] unknown = Workbook(new object[] { "产品特性", "主芯截面", "加价(元)" },
                new object[] { feature, 25.0, 3.0 }, new object[] { feature + "Z", 35.0, 3.0 });
            Web bad = new Web().Get(page).Upload("fupdPost", "c.xls", unknown, "ConfirmButton", "FactorComboBox", "JZ01");
            // The row number counts the header as sheet row 1, so the second data row is reported
            // as row 3.
            Assert.Contains("第3行产品特性[" + feature + "Z]不存在或已停用！", bad.Messages());
            // The valid first data row is not stored either, so one bad row stops the whole
            // import.
            Assert.Null(Factor(jgb, feature, 25, "JZ01"));
        }
        [Fact]
        public void RegionCard_SaveWritesFactorRows_RefusesADuplicate_AndDeletes()
        {
            string jgb = Db.NewKey("R"), region = Db.NewKey("Q"), material = Db.NewKey("M"), model = Db.NewKey("X");
            Db.Exec("insert into XSQY(XSQY_XSQYID,XSQY_XSQYMC) values(:p0,'区域')", region);
            Db.Exec("insert into XLDTCLB(XLDTCLB_DTCLID,XLDTCLB_WLMC,XLDTCLB_WLID) values(:p0,'铜',' ')", material);
            Db.Exec("insert into XLXHB(XLXHB_XLXHID,XLXHB_DTCLID) values(:p0,:p1)", model, material);
            string card = "TZYZJJ3Info.aspx?XLXSJGBYZZ3_JGBID=" + jgb + "&TJYZList=" + Uri.EscapeDataString("JZ01|系数,JZ03|加价(元)") + "&FirstYZID=JZ01";
            // The first post sends only the material choice, with no button. txtTJYZ1 and txtTJYZ3
            // follow the numbers in the factor ids JZ01 and JZ03, not their places in TJYZList.
            Func<Web> create = () => new Web().Get(card + "&CallAction=ShowPageDialogInsert").Post(null, "cbxDTCLID", material)
                .Post("btnSave", "cbxXSQYID", region, "cbxXLXHID", model, "txtZXJM", "16", "txtTJYZ1", "1.1", "txtTJYZ3", "30");

            Assert.Empty(create().Messages());
            var rows = Db.Query("select XLXSJGBYZZ3_YZID,XLXSJGBYZZ3_YZZ,XLXSJGBYZZ3_WHRID from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID=:p0 and XLXSJGBYZZ3_XSQYID=:p1"
                + " and XLXSJGBYZZ3_DTCLID=:p2 and XLXSJGBYZZ3_XLXHID=:p3 and XLXSJGBYZZ3_ZXJM=16 order by 1", jgb, region, material, model).Rows;
            // Each factor gets its own row stamped with maintainer 0001; the "0.##" format drops
            // trailing zeros, so 1.1000 reads 1.1.
            Assert.Equal(new[] { "JZ01|1.1|0001", "JZ03|30|0001" }, rows.Cast<System.Data.DataRow>()
                .Select(r => r[0].ToString().Trim() + "|" + ((decimal)r[1]).ToString("0.##") + "|" + r[2].ToString().Trim()));
            Assert.Contains("已存在编号相同的记录，不允许保存！", create().Messages());

            Web view = new Web().Get(card + "&XLXSJGBYZZ3_XSQYID=" + region + "&XLXSJGBYZZ3_DTCLID=" + material + "&XLXSJGBYZZ3_XLXHID=" + model
                + "&XLXSJGBYZZ3_ZXJM=16&XLXSJGBYZZ3_YZID=JZ01");
            Assert.Equal("30", view.Value("txtTJYZ3"));
            // The page is keyed on JZ01, yet no row of the price table remains afterwards, so the
            // JZ03 row is deleted as well.
            view.Post("btnDelete");
            Assert.Equal(0, Db.Query("select 1 from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID=:p0", jgb).Rows.Count);
        }

        [Fact]
        public void RegionCard_SaveKeepsTheFactorsNotListed()
        {
            string jgb = Db.NewKey("R"), region = Db.NewKey("Q"), material = Db.NewKey("M"), model = Db.NewKey("X");
            Db.Exec("insert into XSQY(XSQY_XSQYID,XSQY_XSQYMC) values(:p0,'区域')", region);
            Db.Exec("insert into XLDTCLB(XLDTCLB_DTCLID,XLDTCLB_WLMC,XLDTCLB_WLID) values(:p0,'铜',' ')", material);
            Db.Exec("insert into XLXHB(XLXHB_XLXHID,XLXHB_DTCLID) values(:p0,:p1)", model, material);
            Db.Exec("insert into XLXSJGBYZZ3(XLXSJGBYZZ3_JGBID,XLXSJGBYZZ3_XSQYID,XLXSJGBYZZ3_DTCLID,XLXSJGBYZZ3_XLXHID,XLXSJGBYZZ3_ZXJM,XLXSJGBYZZ3_YZID,XLXSJGBYZZ3_YZZ)"
                + " values(:p0,:p1,:p2,:p3,16,'JZ01',1.1),(:p0,:p1,:p2,:p3,16,'JZ03',30)", jgb, region, material, model);

            new Web().Get("TZYZJJ3Info.aspx?CallAction=ShowPageDialogEdit&XLXSJGBYZZ3_JGBID=" + jgb + "&TJYZList=" + Uri.EscapeDataString("JZ01|系数") + "&FirstYZID=JZ01"
                + "&XLXSJGBYZZ3_XSQYID=" + region + "&XLXSJGBYZZ3_DTCLID=" + material + "&XLXSJGBYZZ3_XLXHID=" + model + "&XLXSJGBYZZ3_ZXJM=16&XLXSJGBYZZ3_YZID=JZ01")
                .Post("btnSave", "txtTJYZ1", "1.2");
            var rows = Db.Query("select XLXSJGBYZZ3_YZID,XLXSJGBYZZ3_YZZ from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID=:p0 order by 1", jgb).Rows;
            // JZ03, which is left out of this card's TJYZList, keeps its 30 while JZ01 moves to
            // 1.2.
            Assert.Equal(new[] { "JZ01|1.2", "JZ03|30" }, rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString().Trim() + "|" + ((decimal)r[1]).ToString("0.##")));
        }

        [Fact]
        public void ModelAttributes_ImportStoresEachCell_FilterAndDelete()
        {
            string model = Db.NewKey("X");
            Db.Exec("insert into XLXSBJCPYS(XLXSBJCPYS_XLJBXHID,XLXSBJCPYS_DYDJID,XLXSBJCPYS_XXJGID) values(:p0,'0.6/1kV','旧')", model);
            byte[] book = Workbook(new object[] { "型号", "电压等级", "阻燃", "耐火", "铠装" },
                new object[] { model, "0.6/1kV", "Y", null, "Y" }, new object[] { model, null, "Y" });
            Web import = new Web().Get("DRXLXHCPTXWH.aspx?btnRefreshCID=x").Upload("fupdPost", "m.xls", book, "btnUn");
            Assert.Contains("导入成功！", import.Messages());
            var rows = Db.Query("select XLXSBJCPYS_DYDJID,XLXSBJCPYS_XXJGID from XLXSBJCPYS where XLXSBJCPYS_XLJBXHID=:p0 order by XLXSBJCPYS_CPYT", model).Rows;
            // The seeded row with XXJGID '旧' is not among the three, so the import replaced the
            // model's earlier rows. The second row's blank voltage trims to an empty string.
            Assert.Equal(new[] { "0.6/1kV 阻燃", "0.6/1kV 铠装", " 阻燃" }, rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString().Trim() + " " + r[1].ToString().Trim()));

            Web web = new Web();
            // The txtXLXHFJSX text occurs in only one of the three attribute values, and that row
            // alone comes back.
            web.Get("XLXHCPTXWHQuery.aspx?QueryKey=/src/XLXHCPTXWHList.aspx").Post("btnOK", "txtXLXHID", model, "txtXLXHFJSX", "装");
            web.Get("XLXHCPTXWHList.aspx").Post("btnQueryDone");
            Assert.Equal(new[] { model, "0.6/1kV", "铠装" }, web.Rows("ContentGrid").Single());
            web.Post("btnDelete", "ContentGrid$sel", "0");
            Assert.Equal(2, Db.Query("select 1 from XLXSBJCPYS where XLXSBJCPYS_XLJBXHID=:p0", model).Rows.Count);
        }

        [Fact]
        public void ModelAttributes_ListShowsTheRemainingRowsAfterADelete()
        {
            string model = Db.NewKey("X");
            Db.Exec("insert into XLXSBJCPYS(XLXSBJCPYS_XLJBXHID,XLXSBJCPYS_DYDJID,XLXSBJCPYS_XXJGID) values(:p0,' ','A'),(:p0,' ','B')", model);
            Web web = new Web();
            web.Get("XLXHCPTXWHQuery.aspx?QueryKey=/src/XLXHCPTXWHList.aspx").Post("btnOK", "txtXLXHID", model);
            web.Get("XLXHCPTXWHList.aspx").Post("btnQueryDone").Post("btnDelete", "ContentGrid$sel", "0");
            // The grid is read again after deleting row 0 and shows only B.
            Assert.Equal(new[] { "B" }, web.Rows("ContentGrid").Select(r => r[2]));
        }

        [Fact]
        public void QueryPages_CheckTheirCriteria_AndHandThemOver()
        {
            string jgb = Db.NewKey("Q"), jgbA = Db.NewKey("A");
            Db.Exec("insert into XLXSJGB(XLXSJGB_JGBID,XLXSJGB_MXBH,XLXSJGB_TJYS,XLXSJGB_JGBMC) values(:p0,'JZJ','4','四'),(:p1,'JZJ','A','甲')", jgb, jgbA);

            Web q4 = new Web().Get("TZYZJJ4Query.aspx?QueryKey=/src/x.aspx");
            // A comma list of models is refused while exact match is not ticked.
            Assert.Contains("多型号查询时，型号精确匹配必须勾选！", q4.Post("btnOK", "cbxJGBID", jgb, "txtXLXHID", "YJV,VV").Messages());
            Assert.Contains("主芯截面查询不允许小于0！", q4.Post("btnOK", "cbxJGBID", jgb, "txtXLXHID", "YJV", "txtZXJMSDY", "-1").Messages());
            Assert.Contains("gtQueryDone()", q4.Post("btnOK", "cbxJGBID", jgb, "txtZXJMSDY", "1").Html);

            Web qa = new Web().Get("TZYZJJAQuery.aspx?QueryKey=/src/x.aspx");
            Assert.Contains(jgbA + "|--至--|甲", qa.Html);
            Assert.Contains("gtQueryDone()", qa.Post("btnOK", "cbxJGBID", jgbA, "txtCPMLID", "ML1").Html);

            Web web = new Web();
            web.Get("ReelMaterialMatchQuery.aspx?QueryKey=/src/TZYZJJCList.aspx").Post("btnOK", "txtCPWJXX", "1", "txtPJWLID", "P1");
            Assert.Contains("gtQueryDone()", web.Html);
        }
        [Fact]
        public void MaterialLoss_SavesTheGridValues_RefusesAMixedScope_AndDeletes()
        {
            string jgb = Db.NewKey("L"), cpyt = Db.NewKey("P"), material = Db.NewKey("B"), conductor = Db.NewKey("D");
            Db.Exec("insert into XLCPYT(XLCPYT_CPYT,XLCPYT_CPYTMC) values(:p0,'用途')", cpyt);
            Db.Exec("insert into XLXSBJCL(XLXSBJCL_BJCLID) values(:p0)", material);
            Db.Exec("insert into XLDTCLB(XLDTCLB_DTCLID,XLDTCLB_WLMC,XLDTCLB_WLID) values(:p0,'铜',' ')", conductor);
            // Blank voltage class and conductor fields make this a record for the product use that
            // is not split by conductor, which the mixed-scope check below runs into.
            Db.Exec("insert into XLXSJGBYZZ2(XLXSJGBYZZ2_JGBID,XLXSJGBYZZ2_CPYT,XLXSJGBYZZ2_DYDJFL,XLXSJGBYZZ2_DTCLID,XLXSJGBYZZ2_BJCLID,XLXSJGBYZZ2_YZID,XLXSJGBYZZ2_YZZ)"
                + " values(:p0,:p1,' ',' ',:p2,'JZ01',1.5)", jgb, cpyt, material);
            string page = "XLXSJGBYZZ2Info.aspx?XLXSJGBYZZ2_JGBID=" + jgb + "&TJYZList=" + Uri.EscapeDataString("JZ01|损耗(%),JZ02|加价(元)");

            Web web = new Web().Get(page + "&XLXSJGBYZZ2_CPYT=" + cpyt);
            // Edit cells are named grdSHD$e{row}_{column}, and columns 1 and 2 follow TJYZList, so
            // they are JZ01 and JZ02.
            int row = web.Rows("grdSHD").FindIndex(r => r[0] == material);
            Assert.Equal("1.5", web.Value("grdSHD$e" + row + "_1"));
            // Saving both cells moves JZ01 from 1.5 to 2.5 and adds a JZ02 row of 0.3.
            web.Post("btnOK", "grdSHD$e" + row + "_1", "2.5", "grdSHD$e" + row + "_2", "0.3");
            Assert.Contains("设置成功！", web.Messages());
            var rows = Db.Query("select XLXSJGBYZZ2_YZID,XLXSJGBYZZ2_YZZ from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:p0 and XLXSJGBYZZ2_CPYT=:p1 and XLXSJGBYZZ2_BJCLID=:p2 order by 1",
                jgb, cpyt, material).Rows;
            Assert.Equal(new[] { "JZ01 2.5", "JZ02 0.3" }, rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString().Trim() + " " + ((decimal)r[1]).ToString("0.##")));

            Web mixed = new Web().Get(page);
            // The product use is posted first on its own. Choosing a conductor is refused because
            // that use already has a record without one.
            mixed.Post(null, "cbxCPYT", cpyt).Post("btnOK", "cbxDTCLID", conductor);
            Assert.Contains("当前产品用途下，已存在不按导体材料设置的记录，如再按导体材料细分将出现两种标准！", mixed.Messages());

            Web del = new Web().Get(page + "&XLXSJGBYZZ2_CPYT=" + cpyt);
            // btnDel is posted twice, the second time with TConfirm_IsQD=Y as the confirmation,
            // before the success message.
            del.Post("btnDel").Post("btnDel", "TConfirm_IsQD", "Y");
            Assert.Contains("删除成功！", del.Messages());
            // No row of this price table remains, not only the one material's rows.
            Assert.Equal(0, Db.Query("select 1 from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID=:p0", jgb).Rows.Count);
        }
    }
}
