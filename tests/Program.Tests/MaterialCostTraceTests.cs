using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
    /// <summary>The material cost trace (XLBJD_CBZSList.aspx, MaterialCostListPage): the materials of one quoted
    /// product's material bill with price, usage and cost, and their total.</summary>
    public class MaterialCostTraceTests
    {
        private const string Grid = "grdContentGrid";

        /// <summary>The current material bill czb of the product (model, spec G, standard B, voltage V): column n is
        /// material czb+"M"+n (BJHQ as given) with usage[n-1], no loss and price ratio 1.</summary>
        private static void Bill(string model, string czb, string bjhq, params double[] usage)
        {
            Db.Exec("insert into XLXSCLQD(XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WPID)"
                + " values(:p0,'01',1,1,:p1,'G','B','V','ZZZZ')", czb, model);
            for (int n = 1; n <= usage.Length; n++)
            {
                Db.Exec("insert into XLXSBJCL(XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,XLXSBJCL_BJHQ) values(:p0,:p1,:p2)", czb + "M" + n, "材料" + n, bjhq);
                Db.Exec("insert into XLJGCZBLM(XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID) values(:p0,'01',:p1,:p2)", czb, "第" + n + "列", czb + "M" + n);
                Db.Exec(string.Format("update XLXSCLQD set XLXSCLQD_SL{0}=:p1,XLXSCLQD_SHL{0}=0,XLXSCLQD_CLJGBL{0}=1 where XLXSCLQD_JGCZBID=:p0 and XLXSCLQD_JGCZBBBID='01'", n), czb, usage[n - 1]);
            }
        }

        /// <summary>A material price of price table jgb, valid from the date, with the open end the price table's own rows get.</summary>
        private static void Price(string jgb, string bjclid, string from, double wsjg)
        {
            Db.Exec("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG) values(:p0,:p1,cast(:p2 as timestamp),'1900-01-01',:p3,:p3*1.13)", jgb, bjclid, from, wsjg);
        }

        /// <summary>The page for the product of model k (spec G, standard B, voltage V) quoted on 2024-06-01 from price table k.</summary>
        private static Web Open(string k, string more = "")
        {
            return new Web().Get("XLBJD_CBZSList.aspx?BJDID=" + k + "&BJRQ=2024-06-01&BJFLID=F&JGBID=" + k + "&XLXHID=" + k + "&XLGGID=G&XLBZID=B&DYDJID=V&HSBZ=N" + more);
        }

        private static decimal Total(Web page)
        {
            return decimal.Parse(page.Value("MaterialCostBox"));
        }

        private static string Label(Web page, string id)
        {
            return Web.Text(Regex.Match(page.Html, "id=\"ctl00_Content_" + id + "\"[^>]*>(.*?)</").Groups[1].Value);
        }

        [Fact]
        public void Trace_ListsTheBillsMaterialsWithPriceUsageAndCost_AndThePriceOpensItsAdjustment()
        {
            string k = Db.NewKey("CB");
            Bill(k, k, "1", 0.5, 0.2);
            Db.Exec("update XLXSCLQD set XLXSCLQD_SHL1=2 where XLXSCLQD_JGCZBID=:p0", k);
            // the price valid on the quotation date is the latest started by then
            Price(k, k + "M1", "2023-01-01", 50);
            Price(k, k + "M1", "2024-01-01", 60);
            Price(k, k + "M1", "2024-07-01", 70);
            Price(k, k + "M2", "2024-01-01", 10);

            Web page = Open(k, "&TZCLHQ=Y&CANEDIT=Y");
            var rows = page.Rows(Grid);
            Assert.Equal(new[] { k + "M1", k + "M2" }, rows.Select(r => r[0]));
            Assert.Equal(new[] { k + "M1", "材料1", "1|材料行情", "", "60.00", "0.5", "2", "1" }, rows[0].Take(8));
            // 60 × 0.5 × 1.02 and 10 × 0.2
            Assert.Equal(new[] { 30.6m, 2m }, rows.Select(r => decimal.Parse(r[8])));
            Assert.Equal(32.6m, Total(page));

            Assert.Contains("CellClick('" + k + "M1','材料1',", page.Html);
            page.Post("AdjustPriceButton", "txtBJCLID", k + "M1", "MaterialNameField", "材料1", "MaterialInfoField", "");
            string dialog = page.Dialogs().Single();
            Assert.Contains("XLBJD_CLHQTZList.aspx?", dialog);
            Assert.Contains("&BJCLID=" + k + "M1", dialog);
            Assert.Contains("&btnRefreshCID=ctl00_Content_RefreshPriceButton", dialog);
        }

        [Fact]
        public void Trace_OfAProductWithoutABill_ShowsTheTrialProductItsPriceTableLinePointsTo()
        {
            string k = Db.NewKey("CS");
            Bill(k + "T", k + "T", "1", 2);
            Price(k, k + "TM1", "2024-01-01", 10);
            Db.Exec("insert into XLXSJGBMX(XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_SYXH)"
                + " values(:p0,1,:p0,'G','B','V',2),(:p0,2,:p1,'G','B','V',0)", k, k + "T");

            Web page = Open(k);
            Assert.Equal(new[] { k + "TM1" }, page.Rows(Grid).Select(r => r[0]));
            Assert.Equal(20m, Total(page));
            Assert.Equal(k + "  G  V", Label(page, "ResultProductLabel"));
            Assert.Equal(k + "T  G  V", Label(page, "CostPriceLink"));
        }

        [Fact]
        public void Trace_PricesAnItemColumnFromTheCurrentListsItem_NotAnotherVersions()
        {
            string k = Db.NewKey("CW");
            // another version of the product's list (WPID 0002) quotes item B in column 1; the current one item A
            Db.Exec("insert into XLXSCLQD(XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WPID)"
                + " values(:p0,'02',1,1,:p0,'G','B','V','0002')", k);
            Bill(k, k, "2", 2);
            Db.Exec("insert into XLXSCLQDWL(XLXSCLQDWL_JGCZBID,XLXSCLQDWL_JGCZBBBID,XLXSCLQDWL_JGCZBXH,XLXSCLQDWL_DRHH,XLXSCLQDWL_WLID1) values(:p0,'01',1,1,:p1),(:p0,'02',1,1,:p2)", k, k + "A", k + "B");
            Db.Exec("insert into WL(WL_WLID,WL_MC,WL_GG) values(:p0,'物料A','GA'),(:p1,'物料B','GB')", k + "A", k + "B");
            Db.Exec("insert into XLXSWLHQ(XLXSWLHQ_WLID,XLXSWLHQ_JGBID,XLXSWLHQ_YXQS,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG) values(:p0,' ','2024-01-01',10,11.3),(:p1,' ','2024-01-01',20,22.6)", k + "A", k + "B");

            Web page = Open(k);
            Assert.Equal(new[] { k + "A|物料A|GA", "10" }, page.Rows(Grid).Single().Skip(3).Take(2));
            Assert.Equal(20m, Total(page));
        }

        [Fact]
        public void Trace_C1_RoundsUpARoundedTotalNoFurther()
        {
            string k = Db.NewKey("CC");
            Db.Exec("insert into XLXSJGB(XLXSJGB_JGBID,XLXSJGB_MXBH,XLXSJGB_JSBLFS) values(:p0,'JGB','C1')", k);
            Bill(k, k, "1", 1);
            Price(k, k + "M1", "2024-01-01", 1.1);

            // the total is rounded up to BJU002 (Web.config: 5) places: 1.1 stays 1.1
            Assert.Equal(1.1m, Total(Open(k)));
        }

        [Fact]
        public void Trace_AMaterialWithoutAPriceSource_IsPricedFromTheMaterialPrices()
        {
            string k = Db.NewKey("CN");
            Bill(k, k, null, 2);
            Price(k, k + "M1", "2024-01-01", 10);

            Web page = Open(k);
            Assert.Equal(new[] { k + "M1", "材料1", "1|材料行情" }, page.Rows(Grid).Single().Take(3));
            Assert.Equal(20m, Total(page));
        }
    }
}
