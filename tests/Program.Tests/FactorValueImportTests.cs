/*
 * Checks the import that turns an uploaded workbook into factor values by outer diameter, and the
 * pages that read the second sheet it saves. Each test makes its own price table and model with
 * FactorValueTests.NewTable, uploads a workbook built by Workbook through Import, and checks the
 * results with FactorValueTests.Get and Db.Query. Sheet is a single file for all tests, so each
 * test reads whatever the latest import saved.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Program.Tests
{
    /// <summary>The reel amounts by outer diameter: import DRJGBYZZ1_AXJGZDR.aspx keeps its second sheet as
    /// one file of the application, which the view CLQDYZ_XJFYView.aspx and the list's material-list
    /// import read; the tests that touch that file are in this class (run one after another).</summary>
    public class FactorValueImportTests
    {
        /// <summary>
        /// FindRoot climbs from the test binary folder to the first folder holding Program.csproj;
        /// if there is none, d.Parent turns null and the loop throws.
        /// </summary>
        public static readonly string Root = FindRoot();
        private static string Sheet { get { return Path.Combine(Root, "work", "temp", "外径盘具金额", "外径盘具金额.xlsx"); } }

        private static string FindRoot()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "Program.csproj"))) d = d.Parent;
            return d.FullName;
        }

        /// <summary>
        /// Cells come from flat string arrays, row by row: cell i goes to row i / width, column i %
        /// width. Sheet 0 (width 7) gives a header row, then model, spec, a blank standard, 1kV and
        /// wj under 外径. Sheet 1 (width 3) gives 外径, 普通线盘金额, 大芯线盘金额, then wj, 100, 200, all as
        /// strings.
        /// </summary>
        private static byte[] Workbook(string model, string spec, string wj)
        {
            IWorkbook book = new XSSFWorkbook();
            string[][] sheets = { new[] { "型号", "规格", "标准", "电压等级", "外径", "类别", "单位", model, spec, "", "1kV", wj, "", "" },
                new[] { "外径", "普通线盘金额", "大芯线盘金额", wj, "100", "200" } };
            int[] widths = { 7, 3 };
            for (int s = 0; s < 2; s++)
            {
                ISheet sheet = book.CreateSheet("S" + s);
                for (int i = 0; i < sheets[s].Length; i++)
                    (sheet.GetRow(i / widths[s]) ?? sheet.CreateRow(i / widths[s])).CreateCell(i % widths[s]).SetCellValue(sheets[s][i]);
            }
            MemoryStream ms = new MemoryStream();
            book.Write(ms);
            return ms.ToArray();
        }

        private static Web Import(string jgb, string yz, string model, string spec, string wj)
        {
            return new Web().Get("DRJGBYZZ1_AXJGZDR.aspx?JGBID=" + jgb + "&sYZID=" + yz + "&btnRefresh1CID=x")
                .Upload("fupdPost", "wj.xlsx", Workbook(model, spec, wj), "btnQD");
        }

        /// <summary>
        /// For diameter 12.5 the JZ01 value becomes 100, the 普通线盘金额 of the matching second-sheet
        /// row, and BJCPXX_WJ keeps 12.5.
        /// </summary>
        [Fact]
        public void ImportByWireDiameter_WritesValues_AndTheViewShowsTheSecondSheet()
        {
            string[] t = FactorValueTests.NewTable();
            Web list = new Web().Get("CLQDYZList.aspx?TJYZID=JZ01&JGBID=" + t[0]);
            list.Post("btnAXJGZDR");
            Assert.Contains("DRJGBYZZ1_AXJGZDR.aspx?JGBID=" + t[0] + "&sYZID=JZ01", list.Dialogs().Single());

            Web dlg = Import(t[0], "JZ01", t[1], "3x2.5", "12.5");
            Assert.Contains("成功导入 1 条数据！", dlg.Messages());
            Assert.Equal(100m, FactorValueTests.Get(t[0], t[1], "3x2.5", "JZ01"));
            Assert.Equal(12.5m, Db.Query("select BJCPXX_WJ from BJCPXX where BJCPXX_XLXHID=:p0", t[1]).Rows[0][0]);

            Web view = new Web().Get("CLQDYZ_XJFYView.aspx");
            Assert.Equal(new[] { "12.5", "100", "200" }, view.Rows("ContentGrid").Single());
        }

        /// <summary>
        /// The JZ05 import only saves a sheet that maps 21.5 to 100 and 200. Of the two
        /// material-list lines with diameter 21.5, the test expects the plain model to get 100 and
        /// the model ending in BTTZ to get 200, the 大芯线盘金额 column.
        /// </summary>
        [Fact]
        public void MaterialListImport_WritesReelAmountsByOuterDiameter()
        {
            string[] t = FactorValueTests.NewTable();
            string big = t[1] + "BTTZ";
            Import(t[0], "JZ05", t[1], "1", "21.5");
            Db.Exec("insert into XLXSCLQD(XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_WPID,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH) values(:p0,'15*1',' ',' ','ZZZZ',:p2,'1',1,1),(:p1,'15*1',' ',' ','ZZZZ',:p2,'1',1,2)", t[1], big, t[0]);
            Db.Exec("insert into XLXHGGJSJGB values(:p0,'1',1,1,888,21.5),(:p0,'1',1,2,888,21.5)", t[0]);
            Web list = new Web().Get("CLQDYZList.aspx?TJYZID=JZ01&JGBID=" + t[0]);
            list.Post("btnACLQDDR");
            // The first post stops at a confirmation; this post answers it with Y.
            list.Post("btnACLQDDR", "TConfirm_IsQD", "Y");
            Assert.Contains("导入数据完成！", list.Messages());
            Assert.Equal(100m, FactorValueTests.Get(t[0], t[1], "15*1", "JZ01"));
            Assert.Equal(200m, FactorValueTests.Get(t[0], big, "15*1", "JZ01"));
        }

        [Fact]
        public void View_WithoutTheSheet_SaysSo()
        {
            if (File.Exists(Sheet)) File.Delete(Sheet);
            Assert.Contains("外径盘具金额Excel文件不存在，请先通过“按线径规则计算导入”功能导入！", new Web().Get("CLQDYZ_XJFYView.aspx").Messages());
        }
    }
}
