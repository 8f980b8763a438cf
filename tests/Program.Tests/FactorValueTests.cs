/*
 * Drives the factor-value list, card, query page and related dialogs through Web, and checks the
 * XLXSJGBYZZ1 rows they leave behind. NewTable gives each test a price table with factors JZ01,
 * JZ03 and JZ05 and a model of its own. Value, Clqd and direct inserts set up keys, and Get reads
 * one value back. A list is opened by JGBID, with TJYZID, XLXHID or SQDH added to pick a mode, and
 * each button is pressed by posting its name together with the fields a dialog would send back.
 */
using System;
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>Factor values by model, spec, voltage grade and standard: list CLQDYZList.aspx and card
    /// CLQDYZInfo.aspx. Each test has a price table (JGBID) and models of its own.</summary>
    public class FactorValueTests
    {
        /// <summary>
        /// The grid's posted name, sent as __EVENTTARGET to page the grid or to double-click a row.
        /// </summary>
        private const string Grid = "ctl00$Content$ContentGrid";
        /// <summary>
        /// Passed to the card as TJYZList: id|caption pairs separated by commas. JZ05 is left out,
        /// so the card handles only JZ01 and JZ03.
        /// </summary>
        private const string Factors = "JZ01|工价(元),JZ03|损耗(%)";

        /// <summary>A price table with the factors JZ01 and JZ03 (and an unlisted JZ05), and a model.</summary>
        internal static string[] NewTable()
        {
            string jgb = Db.NewKey("T"), model = Db.NewKey("M");
            // JZ05 alone gets TJYS 2, and the list tests expect only JZ01 and JZ03 as columns.
            foreach (string yz in new[] { "JZ01", "JZ03", "JZ05" })
                Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH,XLXSTZYZ_TJYS,XLXSTZYZ_JJFS) values(:p0,:p1,:p2,'JZJ',:p3,:p4)",
                    jgb, yz, yz == "JZ01" ? "工价" : "损耗", yz == "JZ05" ? "2" : "1", yz == "JZ01" ? "JJ" : "JD");
            Db.Exec("insert into XLXHB(XLXHB_XLXHID) values(:p0)", model);
            return new[] { jgb, model };
        }

        internal static void Value(string jgb, string model, string spec, string yz, double v)
        {
            Db.Exec("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH) values(:p0,:p1,:p2,' ',' ',:p3,:p4,' ')",
                jgb, model, spec, yz, v);
        }

        /// <summary>A material-list line (XLXSCLQD, WPID ZZZZ) of the model's own structure table.</summary>
        private static void Clqd(string model, string spec, int xh)
        {
            // The model id doubles as the structure table id, and xh fills both the import line
            // number and the sequence.
            Db.Exec("insert into XLXSCLQD(XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WPID,XLXSCLQD_XH) values(:p0,'1',1,:p1,:p0,:p2,' ',' ','ZZZZ',:p1)",
                model, xh, spec);
        }

        /// <summary>
        /// Gives null when the key has no row for the factor; otherwise the first row's value,
        /// unboxed as decimal, so the column must come back as decimal or the cast throws.
        /// </summary>
        internal static decimal? Get(string jgb, string model, string spec, string yz)
        {
            var t = Db.Query("select XLXSJGBYZZ1_YZZ from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:p0 and XLXSJGBYZZ1_XLXHID=:p1 and XLXSJGBYZZ1_XLGGID=:p2 and XLXSJGBYZZ1_YZID=:p3", jgb, model, spec, yz);
            return t.Rows.Count == 0 ? (decimal?)null : (decimal)t.Rows[0][0];
        }

        [Fact]
        public void List_PivotsFactorsPerKey_AndPages()
        {
            string[] t = NewTable();
            // Specs 1*10 to 1*31 get JZ01 equal to their index, which makes 22 keys: 20 on page 1
            // and 2 on page 2, reached by posting Page$2.
            for (int i = 0; i < 22; i++) Value(t[0], t[1], "1*" + (10 + i), "JZ01", i);
            Value(t[0], t[1], "1*10", "JZ03", 2.5);

            Web list = new Web().Get("CLQDYZList.aspx?JGBID=" + t[0]);
            Assert.Equal(new[] { "型号", "规格", "标准", "电压等级", "调价单号", "产品目录", "工价(元)", "损耗(%)" }, list.Headers("ContentGrid"));
            Assert.Equal(20, list.Rows("ContentGrid").Count);
            foreach (var r in list.Rows("ContentGrid"))
            {
                // For spec 1*15, Substring(2) gives 15, so its JZ01 must be 5. A key without a
                // JZ03 row shows 0, not a blank.
                Assert.Equal(int.Parse(r[1].Substring(2)) - 10, decimal.Parse(r[6]));
                Assert.Equal(r[1] == "1*10" ? 2.5m : 0m, decimal.Parse(r[7]));
            }

            list.Post(null, "__EVENTTARGET", Grid, "__EVENTARGUMENT", "Page$2");
            Assert.Equal(2, list.Rows("ContentGrid").Count);
            Assert.Equal(8, list.Headers("ContentGrid").Count);
        }

        [Fact]
        public void List_MaterialListAndRequestModes_ShowKeysWithoutValues()
        {
            string[] t = NewTable();
            string sqdh = Db.NewKey("Q");
            // 2*1 has no values and 2*2 has both, while the request lists 2*2 and 2*3;
            // material-list mode shows only 2*1, the key without values.
            Clqd(t[1], "2*1", 1);
            Clqd(t[1], "2*2", 2);
            Value(t[0], t[1], "2*2", "JZ01", 4);
            Value(t[0], t[1], "2*2", "JZ03", 4);
            Db.Exec("insert into XLXSBJYLZDMX(XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID) values(:p0,:p1,'2*2',' ',' '),(:p0,:p1,'2*3',' ',' ')", sqdh, t[1]);

            Web qd = new Web().Get("CLQDYZList.aspx?YCLQDCXWSZ=True&XLXHID=" + t[1] + "&JGBID=" + t[0]);
            Assert.Equal(new[] { "2*1" }, qd.Rows("ContentGrid").Select(r => r[1]));

            Web sq = new Web().Get("CLQDYZList.aspx?SQDH=" + sqdh + "&JGBID=" + t[0]);
            // Request mode lists every request line, showing 0 for 2*3, which has no value row.
            // The rows are sorted because the test does not check their order.
            Assert.Equal(new[] { "2*2|4", "2*3|0" }, sq.Rows("ContentGrid").Select(r => r[1] + "|" + decimal.Parse(r[6]).ToString("0")).OrderBy(s => s));
        }

        [Fact]
        public void List_DoubleClick_OpensTheCard()
        {
            string[] t = NewTable();
            Value(t[0], t[1], "3*1", "JZ03", 1);
            Web list = new Web().Get("CLQDYZList.aspx?JGBID=" + t[0]);
            // dbl$0 double-clicks row 0. The dialog URL carries the key escaped, so it is
            // unescaped before looking for 3*1.
            list.Post(null, "__EVENTTARGET", Grid, "__EVENTARGUMENT", "dbl$0");
            string url = list.Dialogs().Single();
            Assert.Contains("CLQDYZInfo.aspx?CallAction=ShowPageDialogView", url);
            Assert.Contains("XLXSJGBYZZ1_XLGGID=3*1", Uri.UnescapeDataString(url));
        }

        [Fact]
        public void List_DeletesCheckedKeys_ListedFactorsOnly()
        {
            string[] t = NewTable();
            foreach (string g in new[] { "4*1", "4*2", "4*3" }) { Value(t[0], t[1], g, "JZ01", 1); Value(t[0], t[1], g, "JZ03", 1); }
            Web list = new Web().Get("CLQDYZList.aspx?TJYZID=JZ01&JGBID=" + t[0]);
            var specs = list.Rows("ContentGrid").Select(r => r[1]).ToList();
            // Rows are found by spec because the grid order is not fixed. With TJYZID=JZ01 the
            // delete removes JZ01 from 4*1 and 4*3, and the test expects their JZ03 values to
            // stay.
            list.Tick(specs.IndexOf("4*1"), specs.IndexOf("4*3")).Post("btnDelete");
            Assert.Equal(new[] { "4*2" }, list.Rows("ContentGrid").Select(r => r[1]));
            Assert.Null(Get(t[0], t[1], "4*3", "JZ01"));
            Assert.Equal(1m, Get(t[0], t[1], "4*3", "JZ03"));
        }

        [Fact]
        public void BulkSet_CheckedRows_ReplacesOrAdds()
        {
            string[] t = NewTable();
            Value(t[0], t[1], "5*1", "JZ01", 1);
            Value(t[0], t[1], "5*1", "JZ03", 1);
            Web list = new Web().Get("CLQDYZList.aspx?JGBID=" + t[0]);
            list.Post("btnPLSZ");
            Assert.Contains("CLQDYZ_PLSZList.aspx", list.Dialogs().Single());
            // btnPLSZ only opens the dialog; its answer comes back as txtTJYZValue, in
            // id|value|flag entries. Here JZ01|5|N replaces 1 with 5, and JZ03|2|Y adds 2 to 1,
            // giving 3. Only row 0 is ticked.
            list.Tick(0).Post("btnRefresh1", "txtTJYZValue", "JZ01|5|N,JZ03|2|Y");
            Assert.Contains("设置完成！", list.Messages());
            Assert.Equal(5m, Get(t[0], t[1], "5*1", "JZ01"));
            Assert.Equal(3m, Get(t[0], t[1], "5*1", "JZ03"));
        }

        [Fact]
        public void BulkSet_AllRows_CreatesTheFactorRowAKeyLacks()
        {
            string[] t = NewTable();
            Value(t[0], t[1], "6*1", "JZ01", 1);
            Web list = new Web().Get("CLQDYZList.aspx?JGBID=" + t[0]);
            // No row is ticked, so every row is set; 6*1 had no JZ03 row and gets one holding 4.
            list.Post("btnRefresh1", "txtTJYZValue", "JZ03|4|N");
            Assert.Contains("设置完成！", list.Messages());
            Assert.Equal(4m, Get(t[0], t[1], "6*1", "JZ03"));
            Assert.Equal(4m, decimal.Parse(list.Rows("ContentGrid").Single()[7]));
        }

        [Fact]
        public void BulkSet_RequestMode_AddsToValuesAndCreatesMissingRows()
        {
            string[] t = NewTable();
            string sqdh = Db.NewKey("Q");
            Value(t[0], t[1], "16*1", "JZ01", 4);
            Db.Exec("insert into XLXSBJYLZDMX(XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID) values(:p0,:p1,'16*1',' ',' '),(:p0,:p1,'16*2',' ',' ')", sqdh, t[1]);
            Web list = new Web().Get("CLQDYZList.aspx?SQDH=" + sqdh + "&JGBID=" + t[0]);
            // Adding 3 takes 16*1 from 4 to 7. 16*2, a request line without a value row, is
            // created with 3, and only one message appears.
            list.Post("btnRefresh1", "txtTJYZValue", "JZ01|3|Y");
            Assert.Equal(new[] { "设置完成！" }, list.Messages());
            Assert.Equal(7m, Get(t[0], t[1], "16*1", "JZ01"));
            Assert.Equal(3m, Get(t[0], t[1], "16*2", "JZ01"));
        }

        [Fact]
        public void MaterialList_CreatesZeroRows_AfterConfirm()
        {
            string[] t = NewTable();
            Clqd(t[1], "7*1", 1);
            Web list = new Web().Get("CLQDYZList.aspx?JGBID=" + t[0]);
            // The import is the DRCLQD menu item of btnDRWJ. The first post only emits the
            // gtConfirm script; the answered post writes 0 for each listed factor of the
            // material-list key.
            string btn = list.Name("btnDRWJ");
            list.Post(null, "__EVENTTARGET", btn, "__EVENTARGUMENT", "menu$DRCLQD");
            Assert.Contains("gtConfirm(\"IsQD\"", list.Html);
            list.Post(null, "__EVENTTARGET", btn, "__EVENTARGUMENT", "menu$DRCLQD", "TConfirm_IsQD", "Y");
            Assert.Contains("导入材料清单数据完成！", list.Messages());
            Assert.Equal(0m, Get(t[0], t[1], "7*1", "JZ01"));
            Assert.Equal(0m, Get(t[0], t[1], "7*1", "JZ03"));
        }

        /// <summary>
        /// Opens the card with a blank standard and voltage grade, JZ01 as the current and first
        /// factor, and Factors as the factor list. The spec is escaped because it contains *.
        /// </summary>
        private static Web Card(string action, string jgb, string model, string spec)
        {
            return new Web().Get("CLQDYZInfo.aspx?CallAction=" + action + "&XLXSJGBYZZ1_JGBID=" + jgb + "&XLXSJGBYZZ1_XLXHID=" + model
                + "&XLXSJGBYZZ1_XLGGID=" + Uri.EscapeDataString(spec) + "&XLXSJGBYZZ1_XLBZID=&XLXSJGBYZZ1_DYDJID=&XLXSJGBYZZ1_YZID=JZ01&FirstYZID=JZ01&TJYZList=" + Uri.EscapeDataString(Factors));
        }

        [Fact]
        public void Card_LoadsAndSaves_MovingTheKey()
        {
            string[] t = NewTable();
            Value(t[0], t[1], "8*1", "JZ01", 1.5);
            Value(t[0], t[1], "8*1", "JZ03", 3);
            Value(t[0], t[1], "8*1", "JZ05", 7);
            Assert.Equal(1.5, double.Parse(Card("ShowPageDialogView", t[0], t[1], "8*1").Value("txtTJYZ1")));

            Web card = Card("ShowPageDialogEdit", t[0], t[1], "8*1");
            Assert.Equal(3, double.Parse(card.Value("txtTJYZ3")));
            // Saving as 8*2 moves the key. JZ01 is saved as 9, JZ03 keeps 3 under the new key, and
            // the old key loses JZ01, while JZ05, which is not in Factors, stays on 8*1 with 7.
            card.Post("btnSave", "txtXLGGID", "8*2", "txtTJYZ1", "9");
            Assert.Empty(card.Messages());
            Assert.Equal(9m, Get(t[0], t[1], "8*2", "JZ01"));
            Assert.Equal(3m, Get(t[0], t[1], "8*2", "JZ03"));
            Assert.Null(Get(t[0], t[1], "8*1", "JZ01"));
            Assert.Equal(7m, Get(t[0], t[1], "8*1", "JZ05"));
        }

        [Fact]
        public void Card_ShowsAPercentFactorWithTwoDecimals()
        {
            string[] t = NewTable();
            Value(t[0], t[1], "8*1", "JZ01", 1);
            Value(t[0], t[1], "8*1", "JZ03", 3);
            // JZ03, captioned 损耗(%), comes back as 3.00 after btnRefresh, where 3 was stored.
            Assert.Equal("3.00", Card("ShowPageDialogEdit", t[0], t[1], "8*1").Post("btnRefresh").Value("txtTJYZ3"));
        }

        [Fact]
        public void Card_CreatesAndCopies_AndRefusesADuplicateKey()
        {
            string[] t = NewTable();
            Web card = Card("ShowPageDialogInsert", t[0], "", "");
            // A new key gets one row per listed factor: JZ01 as typed (2) and JZ03 as 0, which
            // makes two rows.
            card.Post("btnSave", "cbxXLXHID", t[1], "txtXLGGID", "9*1", "txtTJYZ1", "2");
            Assert.Empty(card.Messages());
            Assert.Equal(2m, Get(t[0], t[1], "9*1", "JZ01"));
            Assert.Equal(0m, Get(t[0], t[1], "9*1", "JZ03"));
            Assert.Equal(2, Db.Query("select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:p0", t[0]).Rows.Count);

            Web list = new Web().Get("CLQDYZList.aspx?JGBID=" + t[0]);
            // The copy card of row 0, saved as 9*2, duplicates both rows, giving four. A second
            // insert of 9*1 is refused, and the stored 2 stays.
            Web copy = new Web().Get(list.CopyCardUrl(0));
            copy.Post("btnSave", "txtXLGGID", "9*2");
            Assert.Equal(2m, Get(t[0], t[1], "9*2", "JZ01"));
            Assert.Equal(4, Db.Query("select 1 from XLXSJGBYZZ1 where XLXSJGBYZZ1_JGBID=:p0", t[0]).Rows.Count);

            Web dup = Card("ShowPageDialogInsert", t[0], "", "");
            dup.Post("btnSave", "cbxXLXHID", t[1], "txtXLGGID", "9*1", "txtTJYZ1", "5");
            Assert.Contains("已存在编号相同的记录，不允许保存！", dup.Messages());
            Assert.Equal(2m, Get(t[0], t[1], "9*1", "JZ01"));
        }

        [Fact]
        public void Card_Delete_RemovesListedFactorsOnly()
        {
            string[] t = NewTable();
            Value(t[0], t[1], "10*1", "JZ01", 1);
            Value(t[0], t[1], "10*1", "JZ05", 1);
            // Deleting from the view card removes JZ01, which is in Factors, and leaves JZ05.
            Card("ShowPageDialogView", t[0], t[1], "10*1").Post("btnDelete");
            Assert.Null(Get(t[0], t[1], "10*1", "JZ01"));
            Assert.Equal(1m, Get(t[0], t[1], "10*1", "JZ05"));
        }

        [Fact]
        public void Query_HandsItsCriteriaToTheList()
        {
            string[] t = NewTable();
            Value(t[0], t[1], "11*1", "JZ01", 1);
            Value(t[0], t[1], "11*2", "JZ01", 1);
            Web list = new Web().Get("CLQDYZQuery.aspx?QueryKey=" + Uri.EscapeDataString("/src/CLQDYZList.aspx"));
            // The query page and the list share this Web, so the criteria posted with btnOK reach
            // the list, which applies them on btnQueryDone.
            list.Post("btnOK", "txtJGBID", t[0], "txtXLGG", "11*2");
            list.Get("CLQDYZList.aspx?JGBID=" + t[0]);
            list.Post("btnQueryDone");
            Assert.Equal(new[] { "11*2" }, list.Rows("ContentGrid").Select(r => r[1]));
        }

        [Fact]
        public void CopyToQuotationTable_AfterConfirm_AddsSpecReplacements()
        {
            string[] t = NewTable();
            string bjd = Db.NewKey("B"), spec = Db.NewKey("12*");
            // A quotation-table factor whose table id and factor id are both bjd; the finally
            // block removes it even when an assert fails.
            Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH,XLXSTZYZ_TJYS) values(:p0,:p1,'报价单因子','BJD','A')", bjd, bjd);
            try
            {
                Value(t[0], t[1], spec, "JZ01", 6);
                Web list = new Web().Get("CLQDYZList.aspx?TJYZID=JZ01&JGBID=" + t[0]);
                list.Post("btnTBSJ");
                list.Post("btnTBSJ", "TConfirm_IsQD", "Y");
                Assert.Contains("同步成功！", list.Messages());
                // After the confirmed btnTBSJ, the value 6 sits under the bjd table and factor,
                // and a replacement row maps the spec with * turned into ×, such as 12*AB to
                // 12×AB.
                var row = Db.Query("select XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_YZZ from XLXSBJDYZZA where XLXSBJDYZZA_JGBID=:p0 and XLXSBJDYZZA_YZID=:p0", bjd).Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal(t[1], row[0].ToString().Trim());
                Assert.Equal(6m, row[1]);
                Assert.Equal(spec.Replace("*", "×"), Db.Query("select XLXSBJXLGGTHB_XLGGIDCH from XLXSBJXLGGTHB where XLXSBJXLGGTHB_XLGGID=:p0", spec).Rows[0][0].ToString().Trim());
            }
            finally { Db.Exec("delete from XLXSTZYZ where XLXSTZYZ_JGBID=:p0", bjd); }
        }

        [Fact]
        public void Expand_ThroughAddPointTable_ExportsTheRowsNotExpanded()
        {
            string[] t = NewTable();
            string yz = Db.NewKey("K"), target = Db.NewKey("N");
            // M is the expansion mode of the new factor, and the add-point row carries JDZ 1.1
            // from the model to target. The test expects 10 × 1.1 = 11 on target with XHKCBZ set
            // to Y, while 13*2, at 0, is left out and exported.
            Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH,XLXSTZYZ_TJYS,XLXSTZYZ_YZZJDKCJSFS) values(:p0,:p1,'加点','JZJ','1','M')", t[0], yz);
            Db.Exec("insert into XLXSJGBYZZ1(XLXSJGBYZZ1_JGBID,XLXSJGBYZZ1_XLXHID,XLXSJGBYZZ1_XLGGID,XLXSJGBYZZ1_XLBZID,XLXSJGBYZZ1_DYDJID,XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ,XLXSJGBYZZ1_TJDH) values(:p0,:p1,'13*1',' ','1kV',:p2,10,' '),(:p0,:p1,'13*2',' ','1kV',:p2,0,' ')", t[0], t[1], yz);
            Db.Exec("insert into TJYZJDKCB(TJYZJDKCB_YZID,TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,TJYZJDKCB_DYDJID,TJYZJDKCB_KCHDYDJID,TJYZJDKCB_JDZ,TJYZJDKCB_ZXJMXX,TJYZJDKCB_ZXJMSX,TJYZJDKCB_XXJGID) values(:p0,:p1,:p2,' ',' ',1.1,0,0,' ')", yz, t[1], target);
            Web list = new Web().Get("CLQDYZList.aspx?TJYZID=" + yz + "&JGBID=" + t[0]);
            list.Post("btnXHJDDZKC");
            Assert.Contains("按调价因子加点扩充表扩充成功，其中1条记录因扩充后因子值小于等于0未扩充，已导出未扩充记录！", list.Messages());
            Assert.Equal(11m, Get(t[0], target, "13*1", yz));
            Assert.Equal("Y", Db.Query("select XLXSJGBYZZ1_XHKCBZ from XLXSJGBYZZ1 where XLXSJGBYZZ1_XLXHID=:p0", target).Rows[0][0].ToString());
            // The export link is taken from the page and joined to Web.Root with /src/ removed.
            // Row 1, column 1 of the first sheet holds the unexpanded spec.
            string url = System.Text.RegularExpressions.Regex.Match(list.Html, "N_MODEL/Dialog/TempFileDownload.ashx[^']*").Value;
            var xls = new System.IO.MemoryStream(new System.Net.Http.HttpClient().GetByteArrayAsync(Web.Root.Replace("/src/", "/") + url).Result);
            var sheet = NPOI.SS.UserModel.WorkbookFactory.Create(xls).GetSheetAt(0);
            Assert.Equal("13*2", sheet.GetRow(1).GetCell(1).StringCellValue);
        }

        [Fact]
        public void DeriveModel_CopiesValuesScaled_FromTheDialog()
        {
            string[] t = NewTable();
            string target = Db.NewKey("D");
            Value(t[0], t[1], "14*1", "JZ01", 2.5);
            Web list = new Web().Get("CLQDYZList.aspx?TJYZID=JZ01&JGBID=" + t[0]);
            list.Post("btnAYSXHKC");
            Web dlg = new Web().Get(list.Dialogs().Single().Substring("/src/".Length));
            // A coefficient of 1.2 on the source value 2.5 gives 3 on the target model.
            dlg.Post("btnQR", "txtDZQXH", t[1], "txtDZHXH", target, "txtJDXS", "1.2");
            Assert.Contains("扩充成功！", dlg.Messages());
            Assert.Equal(3m, Get(t[0], target, "14*1", "JZ01"));
        }
    }
}
