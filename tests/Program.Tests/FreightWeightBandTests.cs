/*
 * Drives the freight weight band list and card pages and checks their grids, their messages and
 * the XLXSBJYFJZQJ rows they leave. Each test takes a base from NewBase, seeds bands either
 * straight into the table with InsertBand or through the card's save with NewBand, then reads
 * pages and queries the table. The Collection attribute puts the class in one xUnit collection,
 * and xUnit does not run the tests of one collection in parallel.
 */
using System;
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>The freight weight bands: list BJYFJZQJList.aspx and card QuoteFreightWeightBandInfo.aspx.</summary>
    [Collection("Freight bands")]
    public class FreightWeightBandTests
    {
        private const string Card = "QuoteFreightWeightBandInfo.aspx";

        /// <summary>Bands of one test lie in a range of their own, far from every other test's.</summary>
        private static int NewBase()
        {
            // Next(1, 1000000) gives 1 to 999999, so bases run from 1001000 to 1000999000 in steps
            // of 1000, well inside int range. Tests add at most 30 to a base, so two tests' bands
            // overlap only when both draw the same base.
            return 1000000 + new Random(Guid.NewGuid().GetHashCode()).Next(1, 1000000) * 1000;
        }

        private static void InsertBand(string code, double lower, double upper)
        {
            // Writes the row past every card check, so tests can seed bands the save would refuse;
            // :p0 to :p2 take code, lower and upper in that order.
            Db.Exec("insert into XLXSBJYFJZQJ(XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX) values(:p0,'band',:p1,:p2)",
                code, lower, upper);
        }

        private static Web NewBand(string code, double lower, double upper)
        {
            // The returned page is the one after the save, so callers read that save's messages
            // from it.
            return new Web().Get(Card + "?CallAction=ShowPageDialogInsert&YFJSFS=1")
                .Post("btnSave", "WeightBandCodeTextBox", code, "WeightBandNameTextBox", "区间" + code,
                    "LowerWeightLimitBox", lower.ToString(), "UpperWeightLimitBox", upper.ToString());
        }

        [Fact]
        public void List_ShowsBandsInBandOrder_WithPriceHeadersForMode6()
        {
            int b = NewBase();
            string c1 = Db.NewKey("L"), c2 = c1 + "A";
            // c2 holds the higher band but is inserted first, so getting c1 before c2 shows the
            // list orders by band, not by insertion. Because c2 = c1 + "A", the StartsWith filter
            // keeps just these two rows.
            InsertBand(c2, b + 10, b + 20);
            InsertBand(c1, b, b + 10);

            Web list = new Web().Get("BJYFJZQJList.aspx?YFJSFS=6");
            var codes = list.Rows("grdContentGrid").Select(r => r[0]).Where(c => c.StartsWith(c1)).ToList();
            Assert.Equal(new[] { c1, c2 }, codes);
            Assert.Equal(">(元)", list.Headers("grdContentGrid")[2]);
            Assert.Equal("<=(元)", list.Headers("grdContentGrid")[3]);
        }

        [Fact]
        public void NewBand_IsPrefilledAndSaved_WithMaintainerStamped()
        {
            int b = NewBase();
            string code = Db.NewKey("N");
            Web card = new Web().Get(Card + "?CallAction=ShowPageDialogInsert&YFJSFS=1");
            Assert.Equal("运价*运重", card.Value("FreightFormulaTextBox"));

            card.Post("btnSave", "WeightBandCodeTextBox", code, "WeightBandNameTextBox", "新区间",
                "LowerWeightLimitBox", b.ToString(), "UpperWeightLimitBox", (b + 5).ToString());
            Assert.Empty(card.Messages());
            var row = Db.Query("select * from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH=:p0", code).Rows[0];
            Assert.Equal("新区间", row["XLXSBJYFJZQJ_YFJZQJMC"].ToString().Trim());
            // b + 5m is a decimal and Assert.Equal compares it with the cell as objects, so the
            // column must come back as a decimal to match.
            Assert.Equal(b + 5m, row["XLXSBJYFJZQJ_YFJZSX"]);
            Assert.Equal("运价*运重", row["XLXSBJYFJZQJ_YFJSGS"].ToString().Trim());
            Assert.Equal("0001", row["XLXSBJYFJZQJ_WHRID"].ToString().Trim());
            Assert.IsType<DateTime>(row["XLXSBJYFJZQJ_WHSJ"]);
        }

        [Fact]
        public void NewRange_FromTheMode6List_IsAMode6Range_OnTheRegionPage()
        {
            int b = NewBase();
            string code = Db.NewKey("S");
            new Web().Get(Card + "?CallAction=ShowPageDialogInsert&YFJSFS=6").Post("btnSave", "WeightBandCodeTextBox", code,
                "WeightBandNameTextBox", code, "LowerWeightLimitBox", b.ToString(), "UpperWeightLimitBox", (b + 5).ToString());
            Assert.Contains(new Web().Get("BJYF_TLJQJInfo.aspx").Rows("grdSHD"), r => r[0] == code);
        }

        [Fact]
        public void EditBand_LoadsAndSaves_ThroughItsOldNumber()
        {
            int b = NewBase();
            string code = Db.NewKey("E");
            InsertBand(code, b, b + 10);

            Web card = new Web().Get(Card + "?CallAction=ShowPageDialogEdit&YFJSFS=1&XLXSBJYFJZQJ_YFJZQH=" + code);
            Assert.Equal((b + 10).ToString(), card.Value("UpperWeightLimitBox"));
            // Saving a changed code moves the band: afterwards no row stays under the old code,
            // and the new code holds the new upper bound.
            card.Post("btnSave", "WeightBandCodeTextBox", code + "X", "UpperWeightLimitBox", (b + 8).ToString());

            Assert.Empty(card.Messages());
            Assert.Equal(0, Db.Query("select 1 from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH=:p0", code).Rows.Count);
            Assert.Equal(b + 8m, Db.Query("select XLXSBJYFJZQJ_YFJZSX from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH=:p0", code + "X").Rows[0][0]);
        }

        [Fact]
        public void SaveBand_RefusesNegativeReversedAndOverlappingBounds()
        {
            int b = NewBase();
            string code = Db.NewKey("R");
            InsertBand(code, b + 10, b + 20);

            Assert.Contains("计重区间下限--不允许为负数！", NewBand(code + "1", -1, b).Messages());
            // Equal bounds fail the lower-below-upper check just as reversed ones would.
            Assert.Contains("计重区间下限必须小于计重区间上限！", NewBand(code + "2", b + 5, b + 5).Messages());
            // b + 15 to b + 30 overlaps the seeded b + 10 to b + 20, and the message quotes the
            // seeded bounds, for example 1001010～1001020 for base 1001000.
            Assert.Contains("与已有计重区间【" + (b + 10) + "～" + (b + 20) + "吨】有交集，不允许保存！", NewBand(code + "3", b + 15, b + 30).Messages());
            // In LIKE, _ matches exactly one character, so code + "_" covers code1 to code3 but
            // not the seeded code itself; zero rows means none of the three was saved.
            Assert.Equal(0, Db.Query("select 1 from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH like :p0", code + "_").Rows.Count);
        }

        [Fact]
        public void DeleteBand_FromList_UnlessARegionalRateUsesIt()
        {
            int b = NewBase();
            string used = Db.NewKey("D"), free = used + "F";
            InsertBand(used, b, b + 1);
            InsertBand(free, b + 1, b + 2);
            // This regional rate row is what makes used undeletable; free has no such row.
            Db.Exec("insert into XLXSBJDQYFB(XLXSBJDQYFB_XZQHID,XLXSBJDQYFB_YFJZQH,XLXSBJDQYFB_YFDJ) values('110000',:p0,5)", used);

            Web list = new Web().Get("BJYFJZQJList.aspx?YFJSFS=1");
            int usedRow = list.Rows("grdContentGrid").FindIndex(r => r[0] == used);
            list.Post("btnDelete", "grdContentGrid$sel", usedRow.ToString());
            Assert.Contains("计重区间已维护运费，不允许删除！", list.Messages());

            // The row index is read again from the page after the first post, not reused from the
            // earlier read.
            int freeRow = list.Rows("grdContentGrid").FindIndex(r => r[0] == free);
            list.Post("btnDelete", "grdContentGrid$sel", freeRow.ToString());
            Assert.DoesNotContain(list.Rows("grdContentGrid"), r => r[0] == free);
            Assert.Equal(0, Db.Query("select 1 from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH=:p0", free).Rows.Count);
            Assert.Equal(1, Db.Query("select 1 from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH=:p0", used).Rows.Count);
        }
    }
}
