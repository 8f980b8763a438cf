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
        private const string List2 = "JZ01|加价(元),JZ02|加点(%)";

        /// <summary>A JZJ/C price table with factors JZ01 (JJ) and JZ02 (JD), and a product feature of a model.</summary>
        private static string NewTable(out string feature)
        {
            string jgb = Db.NewKey("C");
            feature = Db.NewKey("T");
            Db.Exec("insert into XLXSJGB(XLXSJGB_JGBID,XLXSJGB_MXBH,XLXSJGB_TJYS) values(:p0,'JZJ','C')", jgb);
            Db.Exec("insert into XLXSTZYZ(XLXSTZYZ_JGBID,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MXBH,XLXSTZYZ_TJYS,XLXSTZYZ_JJFS,XLXSTZYZ_XSXH) values"
                + "(:p0,'JZ01','加价','JZJ','C','JJ',1),(:p0,'JZ02','加点','JZJ','C','JD',2)", jgb);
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
                    if (rows[r][c] is double) row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    else if (rows[r][c] != null) row.CreateCell(c).SetCellValue((string)rows[r][c]);
                }
            }
            using (MemoryStream ms = new MemoryStream()) { book.Write(ms); return ms.ToArray(); }
        }

        [Fact]
        public void FeatureList_ShowsPivot_AndOpensImportAndModelAttributes()
        {
            string feature, jgb = NewTable(out feature);
            InsertFactor(jgb, feature, 2.5, "JZ01", 1.5);
            InsertFactor(jgb, feature, 2.5, "JZ02", 3);

            Web list = new Web().Get("TZYZJJCList.aspx?JGBID=" + jgb);
            Assert.Equal(new[] { "产品特性", "主芯截面", "加价(元)", "加点(%)" }, list.Headers("ContentGrid"));
            Assert.Equal(new[] { feature, "2.5", "1.5", "3" }, list.Rows("ContentGrid").Single());

            list.Post("btnDR");
            Assert.Contains(list.Dialogs(), d => d.Contains("TZYZJJC_DRInfo.aspx?JGBID=" + jgb + "&btnRefreshCID="));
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
            InsertFactor(jgb, feature + "X", 1, "JZ01", 4);

            Web web = new Web();
            web.Get("TZYZJJCQuery.aspx?QueryKey=/src/TZYZJJCList.aspx").Post("btnOK", "txtJGBID", jgb, "txtCPTX", feature);
            web.Get("TZYZJJCList.aspx?JGBID=" + jgb).Post("btnQueryDone");
            Assert.Equal(new[] { "1", "2", "3" }, web.Rows("ContentGrid").Select(r => r[1]));

            web.Post("btnDelete", "ContentGrid$chk", "0,2");
            Assert.Equal(new[] { "2" }, web.Rows("ContentGrid").Select(r => r[1]));
            Assert.Equal(2, Db.Query("select 1 from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:p0", jgb).Rows.Count);
        }

        [Fact]
        public void FeatureCard_CreatesEditsAndDeletes_RefusingADuplicate()
        {
            string feature, jgb = NewTable(out feature);
            string card = "TZYZJJCInfo.aspx?XLXSJGBYZZC_JGBID=" + jgb + "&TJYZList=" + Uri.EscapeDataString(List2) + "&FirstYZID=JZ01";

            Web web = new Web().Get(card + "&CallAction=ShowPageDialogInsert");
            web.Post("btnSave", "cbxProductFeature", feature, "txtDiscountRate", "4", "txtAdjustFactor1", "1.25", "txtAdjustFactor2", "7");
            Assert.Empty(web.Messages());
            Assert.Equal(1.25m, Factor(jgb, feature, 4, "JZ01"));
            Assert.Equal(7m, Factor(jgb, feature, 4, "JZ02"));
            Assert.Equal("0001", Db.Query("select XLXSJGBYZZC_WHRID from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:p0", jgb).Rows[0][0].ToString().Trim());

            Web dup = new Web().Get(card + "&CallAction=ShowPageDialogInsert");
            dup.Post("btnSave", "cbxProductFeature", feature, "txtDiscountRate", "4", "txtAdjustFactor1", "9");
            Assert.Contains("已存在编号相同的记录，不允许保存！", dup.Messages());

            Web edit = new Web().Get(card + "&CallAction=ShowPageDialogEdit&XLXSJGBYZZC_CPTX=" + feature + "&XLXSJGBYZZC_ZXJM=4&XLXSJGBYZZC_YZID=JZ01");
            Assert.Equal("1.25000", edit.Value("txtAdjustFactor1"));
            edit.Post("btnSave", "txtDiscountRate", "6", "txtAdjustFactor2", "8");
            Assert.Null(Factor(jgb, feature, 4, "JZ01"));
            Assert.Equal(8m, Factor(jgb, feature, 6, "JZ02"));

            new Web().Get(card + "&XLXSJGBYZZC_CPTX=" + feature + "&XLXSJGBYZZC_ZXJM=6&XLXSJGBYZZC_YZID=JZ01").Post("btnDelete");
            Assert.Equal(0, Db.Query("select 1 from XLXSJGBYZZC where XLXSJGBYZZC_JGBID=:p0", jgb).Rows.Count);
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
            web.Upload("fupdPost", "a.xls", good, "ConfirmButton", "FactorComboBox", "JZ01");
            Assert.Contains("导入成功！", web.Messages());
            Assert.Equal(1.75m, Factor(jgb, feature, 2.5, "JZ01"));
            Assert.Equal(2m, Factor(jgb, feature, 10, "JZ01"));

            byte[] unticked = Workbook(new object[] { "产品特性", "主芯截面", "加点(%)" }, new object[] { feature, 16.0, 5.0 });
            new Web().Get(page).Upload("fupdPost", "b.xls", unticked, "ConfirmButton", "FactorComboBox", "JZ02", "InsertCheckBox", null);
            Assert.Null(Factor(jgb, feature, 16, "JZ02"));

            byte[] unknown = Workbook(new object[] { "产品特性", "主芯截面", "加价(元)" },
                new object[] { feature, 25.0, 3.0 }, new object[] { feature + "Z", 35.0, 3.0 });
            Web bad = new Web().Get(page).Upload("fupdPost", "c.xls", unknown, "ConfirmButton", "FactorComboBox", "JZ01");
            Assert.Contains("第3行产品特性[" + feature + "Z]不存在或已停用！", bad.Messages());
            Assert.Null(Factor(jgb, feature, 25, "JZ01"));
        }
    }
}
