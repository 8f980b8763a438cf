/*
 * Exercises the freight-ratio list, its query page, the region page and the rate import, checking
 * XLXSBJDQYFB and the band table XLXSBJYFJZQJ directly. Region, Range and Ratio set up a province
 * with one city, a mode-6 band and a ratio under fresh keys, and RatioOf reads a ratio back. Band
 * columns in the grid are found by their header, which is the band name.
 */
using System;
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>Freight ratios per price range: list BJYF_TLJQJList.aspx (query BJYF_TLJQJQuery.aspx), region page
    /// BJYF_TLJQJInfo.aspx, import BJYFDRInfo.aspx. The import renumbers all bands of its mode, so these tests share
    /// a collection with the band tests and run one after another.</summary>
    [Collection("Freight bands")]
    public class FreightRatioTests
    {
        private const string List = "BJYF_TLJQJList.aspx", Info = "BJYF_TLJQJInfo.aspx";

        /// <summary>A province (id ending 0000, as the region page expects) with one city; returns {province, city}
        /// ids, which are also their names.</summary>
        private static string[] Region()
        {
            // The province hangs under parent 86; the city's parent is the province, and both use
            // their ids as names.
            string p = Db.NewKey("P") + "0000", c = Db.NewKey("C");
            Db.Exec("insert into XZQH(XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE) values(:p0,'86',:p0)", p);
            Db.Exec("insert into XZQH(XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY) values(:p0,:p1,:p1,:p0)", c, p);
            return new[] { p, c };
        }

        private static string Range()
        {
            string r = Db.NewKey("G");
            Db.Exec("insert into XLXSBJYFJZQJ(XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,XLXSBJYFJZQJ_YFJSGS) values(:p0,:p0,'6')", r);
            return r;
        }

        private static void Ratio(string region, string range, double ratio)
        {
            Db.Exec("insert into XLXSBJDQYFB(XLXSBJDQYFB_XZQHID,XLXSBJDQYFB_YFJZQH,XLXSBJDQYFB_YSFL) values(:p0,:p1,:p2)", region, range, ratio);
        }

        private static double? RatioOf(string region, string range)
        {
            var t = Db.Query("select XLXSBJDQYFB_YSFL from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:p0 and XLXSBJDQYFB_YFJZQH=:p1", region, range);
            // Gives null when the city has no ratio for the band.
            return t.Rows.Count == 0 ? (double?)null : Convert.ToDouble(t.Rows[0][0]);
        }

        [Fact]
        public void List_ShowsRatioColumnPerRange_FiltersByProvince_AndDeletesARegionsRatios()
        {
            string[] a = Region(), b = Region();
            string r = Range();
            Ratio(a[1], r, 3);
            Ratio(b[1], r, 4);

            // The query posts province a. Until btnQueryDone the list still shows every region,
            // including b's city with 4; after it, only a's city with 3 remains.
            Web w = new Web().Get("BJYF_TLJQJQuery.aspx?QueryKey=/src/" + List).Post("btnOK", "txtSF", a[0]);
            w.Get(List);
            int col = w.Headers("grdContentGrid").IndexOf(r);
            Assert.Contains(w.Rows("grdContentGrid"), row => row[1] == b[1] && row[col] == "4");
            w.Post("btnQueryDone");
            var rows = w.Rows("grdContentGrid");
            Assert.Equal(new[] { a[1] }, rows.Select(row => row[1]).ToArray());
            Assert.Equal("3", rows[0][col]);

            // Ticking row 0 and deleting removes the ratios of a's city, and b's ratio stays.
            w.Post("btnDelete", "grdContentGrid$sel", "0");
            Assert.Empty(w.Rows("grdContentGrid"));
            Assert.Null(RatioOf(a[1], r));
            Assert.Equal(4, RatioOf(b[1], r));
        }

        [Fact]
        public void List_OpensRangeMaintenanceAndImport_AndRefreshesWithNewRanges()
        {
            string[] a = Region();
            Web w = new Web().Get(List);
            // Both dialogs are opened for mode 6. A band and ratio added afterward appear after
            // btnRefresh.
            Assert.Contains(w.Post("btnYFJZQJ").Dialogs(), d => d.Contains("BJYFJZQJList.aspx?YFJSFS=6&btnRefreshCID="));
            Assert.Contains(w.Post("btnDR").Dialogs(), d => d.EndsWith("BJYFDRInfo.aspx?YFJSFS=6"));

            string r = Range();
            Ratio(a[1], r, 7);
            w.Post("btnRefresh");
            int col = w.Headers("grdContentGrid").IndexOf(r);
            Assert.Contains(w.Rows("grdContentGrid"), row => row[1] == a[1] && row[col] == "7");
        }

        /// <summary>A new region page with the province picked (its one city follows). The province list has no
        /// blank item, so its first province shows as picked; 110000 sorts before the tests' own.</summary>
        private static Web PickProvince(string province)
        {
            // on conflict do nothing keeps the insert from failing once the row exists.
            Db.Exec("insert into XZQH(XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE) values('110000','86','北京市') on conflict do nothing");
            Web w = new Web().Get(Info);
            // The province change is posted as its own event, so the city list follows it.
            return w.Post(null, "__EVENTTARGET", w.Name("cbxKHSZDPRO"), "cbxKHSZDPRO", province);
        }

        [Fact]
        public void Info_PicksRegionThroughCascade_SavesRatios_AndRefusesARegionThatHasThem()
        {
            string[] a = Region();
            string r = Range();
            Web w = PickProvince(a[0]);
            Assert.Equal(a[1], w.Fields()[w.Name("cbxKHSZDCITY")]);
            int row = w.Rows("grdSHD").FindIndex(x => x[0] == r);
            // The ratio cell of band r is posted as grdSHD$e<row>_2. A second save for the same
            // region is refused, and 2.5 stays.
            w.Post("btnOK", "grdSHD$e" + row + "_2", "2.5");
            Assert.Contains("设置成功！", w.Messages());
            Assert.Equal(2.5, RatioOf(a[1], r));

            w = PickProvince(a[0]).Post("btnOK");
            Assert.Contains("所选地区已设置运费！", w.Messages());
            Assert.Equal(2.5, RatioOf(a[1], r));
        }

        [Fact]
        public void Info_OpensARegion_SavesItsEditedRatios_AndDeletesThemAfterConfirm()
        {
            string[] a = Region();
            string r = Range();
            Ratio(a[1], r, 5);
            Web w = new Web().Get(Info + "?XLXSBJDQYFB_XZQHID=" + a[1]);
            Assert.Equal(a[1], w.Fields()[w.Name("cbxKHSZDCITY")]);
            // Opened by city id, the page loads that city, and the edited cell replaces 5 with 8.
            w.Post("btnOK", "grdSHD$e" + w.Rows("grdSHD").FindIndex(x => x[0] == r) + "_2", "8");
            Assert.Equal(8, RatioOf(a[1], r));
            // btnDel alone only asks for confirmation and deletes nothing; the ratios go only once
            // TConfirm_IsQD is Y.
            w.Post("btnDel");
            Assert.Contains("gtConfirm(\"IsQD\"", w.Html);
            Assert.Equal(8, RatioOf(a[1], r));
            w.Post("btnDel", "TConfirm_IsQD", "Y");
            Assert.Contains("删除成功！", w.Messages());
            Assert.Null(RatioOf(a[1], r));
        }

        private static Web Import(string mode, byte[] xlsx)
        {
            // bands numbered by an earlier import of the other mode would collide with this one's numbers
            Db.Exec("delete from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH in ('1','2','3')");
            return new Web().Get("BJYFDRInfo.aspx?YFJSFS=" + mode).Upload("fupdPost", "rates.xlsx", xlsx, "btnUn");
        }

        [Fact]
        public void Import_Mode6_WritesPriceRangesAndRatios()
        {
            string[] a = Region();
            // Each column after 省份 and 城市 becomes a band numbered from 1 and named by its header,
            // so 铜价50000-60000 gives the bounds 50000 and 60000. The text 3% is stored as 3, and
            // the city's XLXSBJDQYFZB row records mode 6.
            Web w = Import("6", Web.Sheet(new object[] { "省份", "城市", "铜价50000-60000", "铜价60000-70000" },
                new object[] { a[0], a[1], "3%", 2.5 }));
            Assert.Contains("导入成功！", w.Messages());
            var bands = Db.Query("select * from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJSGS='6' order by XLXSBJYFJZQJ_YFJZQH");
            Assert.Equal(new[] { "1|铜价50000-60000|50000|60000", "2|铜价60000-70000|60000|70000" },
                bands.Rows.Cast<System.Data.DataRow>().Select(x => string.Join("|", x["XLXSBJYFJZQJ_YFJZQH"].ToString().Trim(),
                    x["XLXSBJYFJZQJ_YFJZQJMC"].ToString().Trim(), Convert.ToDouble(x["XLXSBJYFJZQJ_YFJZXX"]), Convert.ToDouble(x["XLXSBJYFJZQJ_YFJZSX"]))).ToArray());
            Assert.Equal(3, RatioOf(a[1], "1"));
            Assert.Equal(2.5, RatioOf(a[1], "2"));
            Assert.Equal("6", Db.Query("select XLXSBJDQYFZB_YFJSFS from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID=:p0", a[1]).Rows[0][0].ToString().Trim());
        }

        [Fact]
        public void Import_Mode1_ReadsBracketsFromTheTwoHeaderRows_AndWritesRates()
        {
            string[] a = Region();
            // Mode 1 reads three header rows, and band names join rows 2 and 3, as in 零担报价5吨以下.
            // 5吨以下 gives 0–5, 5-10吨 gives 5–10 and 10吨以上 gives 10–9999, each with the formula
            // 运价*运重. The fourth row's values go to XLXSBJDQYFB_YFDJ, one per band.
            Web w = Import("1", Web.Sheet(new object[] { "省份", "城市", "运价", "运价", "运价" }, new object[] { "", "", "零担报价", "零担报价", "零担报价" },
                new object[] { "", "", "5吨以下", "5-10吨", "10吨以上" }, new object[] { a[0], a[1], 100.0, 90.0, 80.0 }));
            Assert.Contains("导入成功！", w.Messages());
            var bands = Db.Query("select * from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH in ('1','2','3') order by XLXSBJYFJZQJ_YFJZQH");
            Assert.Equal(new[] { "零担报价5吨以下|0|5|运价*运重", "零担报价5-10吨|5|10|运价*运重", "零担报价10吨以上|10|9999|运价*运重" },
                bands.Rows.Cast<System.Data.DataRow>().Select(x => string.Join("|", x["XLXSBJYFJZQJ_YFJZQJMC"].ToString().Trim(),
                    Convert.ToDouble(x["XLXSBJYFJZQJ_YFJZXX"]), Convert.ToDouble(x["XLXSBJYFJZQJ_YFJZSX"]), x["XLXSBJYFJZQJ_YFJSGS"].ToString().Trim())).ToArray());
            var rates = Db.Query("select XLXSBJDQYFB_YFDJ from XLXSBJDQYFB where XLXSBJDQYFB_XZQHID=:p0 order by XLXSBJDQYFB_YFJZQH", a[1]);
            Assert.Equal(new[] { 100.0, 90.0, 80.0 }, rates.Rows.Cast<System.Data.DataRow>().Select(x => Convert.ToDouble(x[0])).ToArray());
        }

        [Fact]
        public void Import_SheetWithoutRangeColumnsOrWithAnUnknownCity_IsRefused_AndLeavesTheTablesAsTheyWere()
        {
            string[] a = Region();
            string r = Range();
            Ratio(a[1], r, 6);
            // Without band columns nothing changes: band r and its ratio 6 are still there.
            Web w = Import("6", Web.Sheet(new object[] { "省份", "城市" }, new object[] { a[0], a[1] }));
            Assert.Contains("Excel文件中未找到重量区间列", w.Messages());
            Assert.Equal(1, Db.Query("select 1 from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH=:p0 and XLXSBJYFJZQJ_YFJSGS='6'", r).Rows.Count);
            Assert.Equal(6, RatioOf(a[1], r));

            // a row whose city is not in the region table stops the import, and the rows before it are not kept
            string[] b = Region();
            w = Import("6", Web.Sheet(new object[] { "省份", "城市", "铜价1-2" }, new object[] { b[0], b[1], 3.0 }, new object[] { b[0], "无此城市", 4.0 }));
            Assert.Contains("未找到省份城市：" + b[0] + " 无此城市", w.Messages());
            Assert.Null(RatioOf(b[1], "1"));
            Assert.Equal(6, RatioOf(a[1], r));
        }
    }
}
