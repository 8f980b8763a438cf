/*
 * Drives the quotation pages end to end through the Web helper and checks their effects with
 * direct Db queries. Quotation seeds a category, a quotation header and one line, and tests may
 * add more lines. SaveCard then posts edited grid cells to the card's save button, and Lines or
 * ImportedLines read the stored lines back. The import tests build an .xlsx with QuoteSheet in
 * QuoteHeaders order and upload it into the DRWLB.aspx dialog that QuoteImport opens. The
 * remaining tests post to the set-factor dialog and the query pages and assert on the script their
 * HTML hands back, or run PartPhotoEntity's SQL directly.
 */
using System;
using System.Data;
using System.Linq;
using BraraRia.Entities;
using BraraRia.N_MISPRO.Data;
using Xunit;

namespace Program.Tests
{
    /// <summary>The quotation pages: the card XLBJDInfo.aspx (save check), the sheet import DRWLB.aspx, the
    /// set-factor dialog, the query pages, and PartPhotoEntity.</summary>
    public class QuotationTests
    {
        /// <summary>A quotation of a new category whose one line has the given prices (table price,
        /// adjustment %, price, quantity, amount); the save check is switched on for both checks.</summary>
        private static string Quotation(double jgbbj, double tzcpbj, double cpbj, double bjsl, double bjje)
        {
            // The upsert keeps the configuration row keyed 100860000 at the same value however
            // often tests run, because the conflict clause overwrites it instead of failing on the
            // existing key.
            Db.Exec("insert into XLXSBJPZ(XLXSBJPZ_MDID,XLXSBJPZ_BJCSJYLM) values(100860000,'报价数量,调价因子') on conflict (XLXSBJPZ_MDID) do update set XLXSBJPZ_BJCSJYLM='报价数量,调价因子'");
            string bjfl = Db.NewKey("FL"), bjd = Db.NewKey("BJD");
            // The category's decimal-place column is set to 2, which the import test relies on
            // when 120.456 is rounded to 120.46.
            Db.Exec("insert into XLXSBJFL(XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC,XLXSBJFL_CPBJMRXSWS) values(:p0,'分类','2')", bjfl);
            Db.Exec("insert into XLXSBJD(XLXSBJD_BJDID,XLXSBJD_BJFLID,XLXSBJD_KH) values(:p0,:p1,'客户')", bjd, bjfl);
            // The line gets serial 1 and display order 7, and grid cells address it as row 0; a
            // passing save renumbers its display order to 1. The last column is a single space,
            // unlike the 'SSBJ' line QuoteImport adds.
            Db.Exec("insert into XLXSBJDMX(XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_JGBBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_BJSL,XLXSBJDMX_BJJE,XLXSBJDMX_BJTJCZ) values(:p0,1,7,:p1,:p2,:p3,:p4,:p5,' ')",
                bjd, jgbbj, tzcpbj, cpbj, bjsl, bjje);
            return bjd;
        }

        /// <summary>
        /// Opens the card in edit mode, then posts btnSave with txtXM set to 新项目 ahead of the
        /// caller's name/value pairs, so every save also fills XLXSBJD_XM. Grid cells are named
        /// e{row}_{column}, so e0_8 is row 0, column 8.
        /// </summary>
        private static Web SaveCard(string bjd, params string[] changes)
        {
            return new Web().Get("XLBJDInfo.aspx?CallAction=ShowPageDialogEdit&XLXSBJD_BJDID=" + bjd)
                .Post("btnSave", new[] { "txtXM", "新项目" }.Concat(changes).ToArray());
        }

        [Fact]
        public void SaveCheck_PassingQuotationIsSaved()
        {
            // 100 with +5% is 105; 105 x 3 = 315
            string bjd = Quotation(100, 5, 105, 3, 315);
            // A second line with model VV, priced 200 x 2 = 400 with no adjustment, so it passes
            // both checks until its model cell is edited.
            Db.Exec("insert into XLXSBJDMX(XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_XLXHID,XLXSBJDMX_JGBBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_BJSL,XLXSBJDMX_BJJE,XLXSBJDMX_BJTJCZ) values(:p0,2,8,'VV',200,0,200,2,400,' ')", bjd);
            // line 1 (row 0): quantity 4 (column 7), amount 420 (column 8); line 2: model VV22 (column 2)
            Web card = SaveCard(bjd, "txtKHID", "KH01", "e0_7", "4", "e0_8", "420", "e1_2", "VV22");
            Assert.Empty(card.Messages());
            DataRow row = Db.Query("select * from XLXSBJD where XLXSBJD_BJDID=:p0", bjd).Rows[0];
            Assert.Equal("新项目", row["XLXSBJD_XM"].ToString().Trim());
            // Quotation leaves XLXSBJD_WHSJ null, so a non-null value shows the save wrote it.
            Assert.NotEqual(DBNull.Value, row["XLXSBJD_WHSJ"]);
            Assert.Equal(new[] { "1", "2" }, card.Rows("grdXLBJDMX").Select(r => r[1]));  // display order renumbered from 1 on save
            Assert.Equal(new[] { "1 4 420 ", "2 2 400 VV22" }, Lines(bjd));

            // reopened, the customer id shows and a second save keeps it
            Web again = SaveCard(bjd);
            // SaveCard with no changes only resets the project name; KH01 coming back in txtKHID
            // and in the table shows the stored customer id survives a reopen and resave.
            Assert.Equal("KH01", again.Value("txtKHID"));
            Assert.Equal("KH01", Db.Query("select XLXSBJD_KHID from XLXSBJD where XLXSBJD_BJDID=:p0", bjd).Rows[0][0].ToString().Trim());
        }

        /// <summary>Each saved line: display order, quantity, amount, model.</summary>
        private static string[] Lines(string bjd)
        {
            // Rows come back in serial order, not display order. The first three columns are cast
            // straight to decimal, and the model prints empty when null or blank after trimming.
            return Db.Query("select XLXSBJDMX_XSSX,XLXSBJDMX_BJSL,XLXSBJDMX_BJJE,XLXSBJDMX_XLXHID from XLXSBJDMX where XLXSBJDMX_BJDID=:p0 order by XLXSBJDMX_XH", bjd)
                .Rows.Cast<DataRow>().Select(r => (decimal)r[0] + " " + (decimal)r[1] + " " + (decimal)r[2] + " " + r[3].ToString().Trim()).ToArray();
        }

        [Fact]
        public void SaveCheck_RefusesAmountOrPriceThatDoNotAdd_AndLogsTheLine()
        {
            // the line's amount edited in the grid (column 8) to 300, which is not 105 x 3
            string bjd = Quotation(100, 5, 105, 3, 315);
            // Amount 300 against price 105 x quantity 3 = 315 fails the amount check, and the save
            // is refused with one message.
            Assert.Equal(new[] { "显示顺序【1】的明细报价金额和报价*报价数量计算结果不一致，请重新检查！" }, SaveCard(bjd, "e0_8", "300").Messages());
            // price 110 is not table price 100 with +5%
            string bjd2 = Quotation(100, 5, 110, 3, 330);
            // Price 110 against table price 100 plus 5% = 105 fails the price check, even though
            // 110 x 3 = 330 matches the amount.
            Assert.Equal(new[] { "显示顺序【1】的明细报价和表价*上点系数计算结果不一致，请重新检查！" }, SaveCard(bjd2).Messages());

            Assert.Equal(DBNull.Value, Db.Query("select XLXSBJD_XM from XLXSBJD where XLXSBJD_BJDID=:p0", bjd).Rows[0][0]);
            Assert.Equal(new[] { "7 3 315 " }, Lines(bjd));
            // The refused price check also writes a row to XLXSBJCSYCRZ keyed by quotation and
            // line serial 1, holding the reason text.
            Assert.Equal("报价和表价*上点系数计算结果不一致",
                Db.Query("select XLXSBJCSYCRZ_YCYY from XLXSBJCSYCRZ where XLXSBJCSYCRZ_BJDID=:p0 and XLXSBJCSYCRZ_XH=1", bjd2).Rows[0][0].ToString().Trim());
        }

        /// <summary>An .xlsx of the import's 13 columns: the headers, then each line's 序号, 料价, 表价 and 备注.</summary>
        private static byte[] QuoteSheet(string[] headers, params string[][] lines)
        {
            // Each data row fixes display order 1, model YJV, spec 3x2.5, voltage 1kV, unit 米 and
            // quantity 1, and takes the four varying cells from l[0] to l[3]; the other three
            // columns stay blank.
            return Web.Sheet(new object[][] { headers }.Concat(lines.Select(l => new object[] { "1", l[0], "YJV", "3x2.5", "", "1kV", "米", "", "", "1", l[1], l[2], l[3] })).ToArray());
        }

        /// <summary>
        /// This is the column order the import expects; changing any header, as the wrong-header
        /// test does at index 11, makes the import refuse the file.
        /// </summary>
        private static readonly string[] QuoteHeaders = { "显示顺序", "序号", "型号", "规格", "标准", "电压等级", "计量单位", "颜色", "报价产品", "报价数量", "料价", "表价", "备注" };

        /// <summary>A quotation of two lines (the second 'SSBJ', with a note) and its import dialog.</summary>
        private static Web QuoteImport(out string bjd)
        {
            bjd = Quotation(100, 5, 105, 3, 315);
            Db.Exec("insert into XLXSBJDMX(XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_JGBBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_BJSL,XLXSBJDMX_BJJE,XLXSBJDMX_BJTJCZ,XLXSBJDMX_BZ) values(:p0,2,8,200,0,250,2,500,'SSBJ','旧')", bjd);
            string bjfl = Db.Query("select XLXSBJD_BJFLID from XLXSBJD where XLXSBJD_BJDID=:p0", bjd).Rows[0][0].ToString().Trim();
            // The dialog URL carries the quotation and its category; btnRefreshCID names the
            // opener control the dialog clicks after a successful import.
            return new Web().Get("DRWLB.aspx?BJDID=" + bjd + "&BJFLID=" + bjfl + "&YSJDID=&GYSID=&btnRefreshCID=ownRefresh");
        }

        /// <summary>Each line: CLCB, BJDHQCLCB, JGBBJ, JGBBJTZ, BJLY, BZ, CPBJ, BJJE, ZDXJ, JSJ.</summary>
        private static string[] ImportedLines(string bjd)
        {
            // Decimals use the format 0.##### so trailing zeros drop, for example 126.480 prints
            // as 126.48; other values are trimmed strings.
            return Db.Query("select XLXSBJDMX_CLCB,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_JGBBJ,XLXSBJDMX_JGBBJTZ,XLXSBJDMX_BJLY,XLXSBJDMX_BZ,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,XLXSBJDMX_ZDXJ,XLXSBJDMX_JSJ from XLXSBJDMX where XLXSBJDMX_BJDID=:p0 order by XLXSBJDMX_XH", bjd)
                .Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray.Select(v => v is decimal ? ((decimal)v).ToString("0.#####") : v.ToString().Trim()))).ToArray();
        }

        [Fact]
        public void SheetImport_WritesListPrices_RecalculatesLinesAndTotal_AndTheCardSavesThem()
        {
            string bjd;
            Web dlg = QuoteImport(out bjd).Upload("fupdPost", "bj.xlsx", QuoteSheet(QuoteHeaders, new[] { "1", "50", "120.456", "新" }, new[] { "2", "60", "300", "改" }), "ImportButton");
            Assert.Contains("已完成更新！", dlg.Messages());
            Assert.Contains("gtClickOwner(\"ownRefresh\");gtCloseSelf();", dlg.Html);
            // 120.456 at the category's 2 decimals is 120.46, +5% is 126.48; x 3 = 379.44; the SSBJ line keeps 250 / 500
            Assert.Equal(new[] { "50 50 120.456 Y SSJGBBJ 新 126.48 379.44 120.456 120.456", "60 60 300 Y SSJGBBJ 旧改 250 500 300 300" }, ImportedLines(bjd));
            // The header total is the sum of the line amounts: 379.44 + 500 = 879.44.
            Assert.Equal(879.44m, Db.Query("select XLXSBJD_ZJE from XLXSBJD where XLXSBJD_BJDID=:p0", bjd).Rows[0][0]);
            // The recalculated lines pass both save checks, for example 126.48 x 3 = 379.44.
            Assert.Empty(SaveCard(bjd).Messages());
        }

        [Fact]
        public void SheetImport_WrongHeaderOrNoFile_SaysSo_AndChangesNothing()
        {
            string bjd;
            Web dlg = QuoteImport(out bjd);
            string[] before = ImportedLines(bjd);
            string[] headers = (string[])QuoteHeaders.Clone();
            // Index 11 is 表价; the refusal message quotes the replaced header.
            headers[11] = "价格";
            Assert.Equal(new[] { "栏目[价格]与导入文件要求的栏目格式不一致！" }, dlg.Upload("fupdPost", "bj.xlsx", QuoteSheet(headers, new[] { "1", "50", "120", "新" }), "ImportButton").Messages());
            // A fresh client posting ImportButton with no file gets the no-file message.
            Assert.Equal(new[] { "请选择需要导入的文件！" }, new Web().Get(dlg.Url).Post("ImportButton").Messages());
            // Neither failed attempt changed any of the columns ImportedLines reads.
            Assert.Equal(before, ImportedLines(bjd));
        }

        [Fact]
        public void SaveCheck_LeavesOutTheLinesDeleted()
        {
            // line 2's amount 300 is not 200 x 2: its row (1) is deleted before the save
            string bjd = Quotation(100, 5, 105, 3, 315);
            Db.Exec("insert into XLXSBJDMX(XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XSSX,XLXSBJDMX_JGBBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_BJSL,XLXSBJDMX_BJJE,XLXSBJDMX_BJTJCZ) values(:p0,2,8,200,0,200,2,300,' ')", bjd);
            Assert.Empty(SaveCard(bjd, "grdXLBJDMX$act$1", "D").Messages());
            Assert.Equal(new[] { "1 3 315 " }, Lines(bjd));
        }

        [Fact]
        public void SetFactorDialog_HandsFactorValueAndScopeToOpener()
        {
            // YZMC is shown as the field label, and the three *CID parameters name the opener
            // controls the dialog writes to and clicks.
            Web dialog = new Web().Get("XLBJD_JGBYZInfo.aspx?PLSZAll=N&YZMC=铜价&YZID=JZ01&txtPLSZAllCID=ownAll&txtPLSZYZListCID=ownList&btnRefreshCID=ownRefresh");
            Assert.Contains("铜价：", dialog.Html);
            dialog.Post("SaveButton", "ScopeComboBox", "N", "txtYZZ", "1.5");
            // Scope N goes to ownAll and the factor id and value, joined as JZ01|1.5, go to
            // ownList before the opener refresh is clicked and the dialog closes.
            Assert.Contains("gtSetOwnerValue(\"ownAll\",\"N\");gtSetOwnerValue(\"ownList\",\"JZ01|1.5\");gtClickOwner(\"ownRefresh\");gtCloseSelf();", dialog.Html);
        }

        [Fact]
        public void QueryPages_FillTheirListsAndHandOverTheCriteria()
        {
            string dydj = Db.NewKey("DY"), bz = Db.NewKey("BZ"), bjfl = Db.NewKey("FL");
            Db.Exec("insert into XLDYDJB(XLDYDJB_DYDJID,XLDYDJB_TYBZ) values(:p0,'N')", dydj);
            Db.Exec("insert into XLBZ(XLBZ_XLBZID,XLBZ_XLBZLXMC,XLBZ_PX) values(:p0,'国标',1)", bz);
            // A category with TYBZ 'Y' is expected to appear in the category list with the (停用)
            // suffix.
            Db.Exec("insert into XLXSBJFL(XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC,XLXSBJFL_TYBZ) values(:p0,'旧分类','Y')", bjfl);

            Web q = new Web().Get("XLBJD_BDBJSelQuery.aspx?QueryKey=k");
            Assert.Contains(">旧分类(停用)</option>", q.Html);
            Assert.Contains("gtQueryDone()", q.Post("btnOK", "CategoryComboBox", bjfl, "txtKH", "客户").Html);

            Web r = new Web().Get("QuoteProductRevisionQuery.aspx?QueryKey=k");
            Assert.Contains(">国标</option>", r.Html);
            // The voltage dropdown shows the voltage id itself as its option text.
            Assert.Contains(">" + dydj + "</option>", r.Html);
            Assert.Contains("gtQueryDone()", r.Post("btnOK", "StatusComboBox", bz, "VoltageLevelComboBox", dydj).Html);

            Web v = new Web().Get("XLBJD_WBBJDMX_DYDJTHQuery.aspx?QueryKey=k");
            Assert.Contains(">" + dydj + "</option>", v.Html);
            Assert.Contains("gtQueryDone()", v.Post("btnOK", "OuterVoltageTextBox", "0.6/1kV", "VoltageLevelComboBox", dydj).Html);
            Assert.Contains("gtQueryDone()", new Web().Get("XLBJD_WBBJDDXQuery.aspx?QueryKey=k").Post("btnOK", "BeforeModelBox", "YJV").Html);
        }

        [Fact]
        public void PartPhotoEntity_ListsReelAssignmentsOfOneLine()
        {
            string bjd = Db.NewKey("BJD");
            Db.Exec("insert into XLXSBJDMXZP(XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,XLXSBJDMXZP_PJKD) values(:p0,1,2,'QTP',1600,800,900)", bjd);
            Db.Exec("insert into XLXSBJDMXZP(XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_PJCZ,XLXSBJDMXZP_PJWJ) values(:p0,1,1,'XX',0)", bjd);
            Db.Exec("insert into XLXSBJDMXZP(XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,XLXSBJDMXZP_ZPXH,XLXSBJDMXZP_PJWJ) values(:p0,2,1,0)", bjd);

            PartPhotoEntity entity = new PartPhotoEntity { sBJDID = bjd, PartSerial = "1", DistrictId = "11", FileFlag = "1" };
            SqlCommandBuilder sql = entity.SetQuerySql();
            DataTable t = sql.Database.OpenDataSet(sql).Tables[0];
            Assert.Equal(2, t.Rows.Count);
            // Rows come back with reel 1 first: its material XX yields an empty value, while QTP
            // is returned with a name after a bar.
            Assert.Equal("", t.Rows[0]["XLXSBJDMXZP_PJCZ"].ToString());
            Assert.Equal("QTP|全铁盘", t.Rows[1]["XLXSBJDMXZP_PJCZ"].ToString());
            // PJCC joins the three sizes with ×, and XZQHID echoes the entity's DistrictId.
            Assert.Equal("1600×800×900", t.Rows[1]["PJCC"].ToString());
            Assert.Equal("11", t.Rows[1]["XZQHID"].ToString());
        }
    }
}
