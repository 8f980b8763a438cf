/*
 * Fills the quote ID box from the page parameter and, on the first request only, fills the
 * column-order box from a configuration row. GetDefaultColumnOrderFromConfigTable reads that row
 * and turns its comma-separated key list into exactly five column captions. Unknown keys and
 * repeated keys are dropped, and any gaps are padded with a placeholder. If the row is missing,
 * empty or unreadable, it falls back to the built-in order.
 */
using System;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class BJCPJXDR : HelpBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected gtTextBox txtBJDID;
        protected gtTextBox txtBJU059;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860140;
            UMName = "线缆报价深度解析导入";

            #region 填充报价单ID
            if (PageParam.ContainsKey("BJDID"))
            {
                String bjdid = PageParam.GetRTrimString("BJDID").Trim();
                // An empty or missing parameter leaves the text box as it is rather than blanking
                // it.
                if (!bjdid.Equals(""))  txtBJDID.Text = bjdid;
            }
            #endregion 填充报价单ID

            InitPage();

            #region 读配置表获取默认列顺序
            // Only the first request loads the default, so on postbacks the box keeps whatever the
            // user typed.
            if (!IsPostBack) txtBJU059.Text = GetDefaultColumnOrderFromConfigTable();
            #endregion 读配置表获取默认列顺序
        }

        /// <summary>
        /// 从配置表(XLXSBJPZ)中读取UMID = 100860140的配置
        /// 如果配置不存在则使用hard code
        /// </summary>
        private string GetDefaultColumnOrderFromConfigTable()
        {
            // Returned unchanged whenever the configuration row is missing, empty or the lookup
            // throws.
            String rltDefStr = "包号,报价产品,技术规范书ID,计量单位,数量";//过滤非法配置默认alter策略

            //将配置表中的值与Excel列名绑定/默认值
            System.Collections.Generic.Dictionary<String, String> columnPreNameBindExcelColumn = new System.Collections.Generic.Dictionary<string, string>();
            // Maps each configuration key to its column caption; only these five keys are
            // accepted.
            columnPreNameBindExcelColumn.Add("E", "包号");
            columnPreNameBindExcelColumn.Add("1", "报价产品");
            columnPreNameBindExcelColumn.Add("K", "技术规范书ID");
            columnPreNameBindExcelColumn.Add("4", "计量单位");
            columnPreNameBindExcelColumn.Add("5", "数量");

            try
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlCommandBuilder sql = new SqlCommandBuilder(dberp);
                sql.Clear();
                // The filter value is the same number this page sets as UMID, and only the first
                // returned row is used.
                sql.Add(" select XLXSBJPZ_FZNRDRLM from XLXSBJPZ where XLXSBJPZ_MDID = 100860140 ");
                System.Data.DataSet ds = dberp.OpenDataSet(sql);
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return rltDefStr;
                String loadConfigStr = ds.Tables[0].Rows[0]["XLXSBJPZ_FZNRDRLM"].ToString().Trim();
                if (loadConfigStr.Equals("")) return rltDefStr;

                System.Collections.Generic.List<String> filteredList = new System.Collections.Generic.List<String>();
                foreach (var columnPreName in loadConfigStr.Split(','))
                {
                    String columnPreNameKey = columnPreName.Trim();
                    // Checking the key before indexing keeps the dictionary from throwing on
                    // unknown keys, and the Contains test drops repeats. Example: "K, E, K, X"
                    // gives 技术规范书ID then 包号; the second K and the X are skipped.
                    if ((columnPreNameKey == "E" || columnPreNameKey == "1" || columnPreNameKey == "K" || columnPreNameKey == "4" || columnPreNameKey == "5") && !filteredList.Contains(columnPreNameBindExcelColumn[columnPreNameKey]))
                    {
                        filteredList.Add(columnPreNameBindExcelColumn[columnPreNameKey]);
                    }
                }

                while (filteredList.Count < 5) filteredList.Add("不导入");//读取的配置不足5个会把不够5个的补齐

                return String.Join(",", filteredList.ToArray());
            }
            catch
            {
                // Any failure, from the database or from parsing, falls back to the built-in order
                // instead of breaking page load.
                return rltDefStr;
            }
        }
    }
}
