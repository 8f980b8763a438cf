using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.Entities
{
    /// <summary>
    /// The lookups the material cost trace (MaterialCostListPage) calls: price decimals, the product
    /// material-cost mode and the trial-product redirect of a price table line.
    /// </summary>
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 材料价格小数位数：报价参数设置（100860000）的 XLXSBJPZ_CLJGXSWS，未设置时为2
        /// </summary>
        public static int BJCLPriceDecimal
        {
            get { return CMISproConvert.StrToInt(GetXLXSBJPZXX(100860000).XLXSBJPZ_CLJGXSWS, 2); }
        }

        /// <summary>
        /// 衍生产品材料成本公式：报价参数设置（100860000）的 XLXSBJPZ_YSCPCLCBGS1
        /// </summary>
        public static string GetCPLJGS()
        {
            return GetXLXSBJPZXX(100860000).XLXSBJPZ_YSCPCLCBGS1;
        }

        /// <summary>
        /// 实验结构表明细：价格表中该产品的明细指向一条实验明细（XLXSJGBMX_SYXH 不为0）时为 true，nSYXH 为其序号。
        /// No column holds the two ratios, so they stay as the caller set them.
        /// </summary>
        public static bool ExistedSYJGBMX(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sJGBID, ref int nSYXH, ref double dSYHSBL, ref double dSYBLBL)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select XLXSJGBMX_SYXH from XLXSJGBMX");
            pSQL.Add(" where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID");
            pSQL.Add("   and XLXSJGBMX_XLBZID=:pXLBZID and XLXSJGBMX_DYDJID=:pDYDJID and XLXSJGBMX_SYXH<>0");
            pSQL.ParamByName("pJGBID").Value = sJGBID;
            pSQL.ParamByName("pXLXHID").Value = sXLXHID;
            pSQL.ParamByName("pXLGGID").Value = sXLGGID;
            pSQL.ParamByName("pXLBZID").Value = sXLBZID;
            pSQL.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            if (ds.Tables[0].Rows.Count == 0) return false;
            nSYXH = CMISproConvert.StrToInt(ds.Tables[0].Rows[0][0].ToString());
            return true;
        }

        /// <summary>
        /// 实验明细的产品：价格表中序号为 nSYXH 的明细的型号、规格、标准、电压等级，未找到时保持原值
        /// </summary>
        public static void GetJGBMXBySYXH(string sJGBID, int nSYXH, ref string sXLXHID, ref string sXLGGID, ref string sXLBZID, ref string sDYDJID)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=:pXH");
            pSQL.ParamByName("pJGBID").Value = sJGBID;
            pSQL.ParamByName("pXH").Value = nSYXH;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            if (ds.Tables[0].Rows.Count == 0) return;
            sXLXHID = ds.Tables[0].Rows[0]["XLXSJGBMX_XLXHID"].ToString().Trim();
            sXLGGID = ds.Tables[0].Rows[0]["XLXSJGBMX_XLGGID"].ToString().Trim();
            sXLBZID = ds.Tables[0].Rows[0]["XLXSJGBMX_XLBZID"].ToString().Trim();
            sDYDJID = ds.Tables[0].Rows[0]["XLXSJGBMX_DYDJID"].ToString().Trim();
        }

        /// <summary>
        /// The material-bill model and the markup ratio of a voltage grade. No file here says where a voltage
        /// grade keeps them, so the model and the ratio stay as given.
        /// </summary>
        public static void GetCLQDLJJDZ(string sDYDJID, ref string sXLXHID, ref double dRatio)
        {
        }

        /// <summary>
        /// Whether the price table is a JGE table (priced from the quotation's copper and aluminium prices).
        /// No file here says which tables are, so none is.
        /// </summary>
        public static bool IsJGEJGB(string sJGBID)
        {
            return false;
        }
    }
}
