using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.Entities
{
    /// <summary>
    /// The lookups the quotation card's save check (XLBJDInfo.Master_BeforeSaveAction) calls.
    /// </summary>
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 报价分类信息：XLXSBJFL 中该分类的一行，未找到时各字段为空串
        /// </summary>
        public static BJFLXX GetBJFLXX(string sBJFLID)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select XLXSBJFL_BJFLID,XLXSBJFL_CPBJMRXSWS,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID");
            pSQL.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = pDataServer.OpenDataSet(pSQL);
            return FillRecord(new BJFLXX(), ds);
        }

        /// <summary>
        /// 报价单号。The numbering rule of quotations is not in these files, so no number is generated:
        /// the message asks for the number, and the caller cancels the save.
        /// </summary>
        public static void GetBJDID(string sXZQHID, string sBJFLID, string sSYDWID, int iMDID, double dTJ, ref string sBJDID, ref string sMsg)
        {
            sBJDID = string.Empty;
            sMsg = "报价单号--不允许为空！";
        }

        /// <summary>
        /// 调整前成品报价公式 of the category. No file here names where a category keeps such a formula,
        /// so there is none, and the save check applies the factor columns instead.
        /// </summary>
        public static string GetTZQCPBJGS(string sBJFLID)
        {
            return string.Empty;
        }

        /// <summary>
        /// Evaluates a category's pre-adjustment price formula. Unreachable while GetTZQCPBJGS has no
        /// formula; the formula language is not in these files.
        /// </summary>
        public static double GetTZQCPBJ(string sBJ, string s01, string s02, string s03, string s04, string s05, string s06, string s07, string s08, string s09, string s10,
            string s11, string s12, string s13, string s14, string s15, string s16, string s17, string s18, string s19, string s20,
            Dictionary<string, string> dicYZID, string sGS, string sTZZDXJ)
        {
            throw new NotSupportedException("调整前成品报价公式: the formula rule is not in this program");
        }

        /// <summary>
        /// 调价因子：the price factors of the model (XLXSTZYZ, MXBH), each factor column id mapped to its
        /// factor id.
        /// </summary>
        public static Dictionary<string, string> GetTJYZIDXX(string sMXBH)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string sYZID in GetMXYZID(sMXBH))
                result[sYZID] = sYZID;
            return result;
        }

        /// <summary>
        /// 体积因子：each factor column id of the model mapped to the volume factor its value is converted
        /// by (XLXSTZYZ_TYZZYZID, GetTYZZ); "" where the factor has no such link.
        /// </summary>
        public static Dictionary<string, string> GetTYZZYZIDXX(string sMXBH)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select XLXSTZYZ_YZID,max(XLXSTZYZ_TYZZYZID) from XLXSTZYZ where XLXSTZYZ_MXBH=:pMXBH group by XLXSTZYZ_YZID");
            pSQL.ParamByName("pMXBH").Value = sMXBH;
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (DataRow row in pDataServer.OpenDataSet(pSQL).Tables[0].Rows)
                result[row[0].ToString().Trim()] = row[1].ToString().Trim();
            return result;
        }

        private static List<string> GetMXYZID(string sMXBH)
        {
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("select distinct XLXSTZYZ_YZID from XLXSTZYZ where XLXSTZYZ_MXBH=:pMXBH");
            pSQL.ParamByName("pMXBH").Value = sMXBH;
            List<string> list = new List<string>();
            foreach (DataRow row in pDataServer.OpenDataSet(pSQL).Tables[0].Rows)
                list.Add(row[0].ToString().Trim());
            return list;
        }

        /// <summary>
        /// Whether the category adds the flat (JJ) factors before the multiplying ones. No file here
        /// names the setting, so they are added last.
        /// </summary>
        public static bool JJFirst_BJDYZ(string sBJFLID)
        {
            return false;
        }

        /// <summary>四舍五入 to the given decimals.</summary>
        public static double RoundSZ(double dValue, int iDecimals)
        {
            return NumberUtils.RoundX(dValue, iDecimals);
        }
    }
}
