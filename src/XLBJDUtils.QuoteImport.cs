using System;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.Entities
{
    /// <summary>
    /// The recalculation the quotation sheet import (CableQuoteImportPage, DRWLB.aspx) runs after it has
    /// written the lines' list prices.
    /// </summary>
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 更新表价：each imported line's finished price and amount from its new list price, by the rule the
        /// quotation card's save check holds every line to (XLBJDInfo.Master_BeforeSaveAction). Lines whose
        /// 调价操作 is SSBJ and lines with a zero list price keep their price, as the check skips them.
        /// The material-source types and the trailing arguments have no role told by any file here; unused.
        /// </summary>
        /// <param name="iXLXSJGMS">价格小数位数 (BJU002)</param>
        /// <param name="sCPBJMRXSWS">成品报价默认小数位数 of the category</param>
        /// <param name="sXHList">the imported lines' 序号, comma separated</param>
        /// <param name="tDT">the import's maintenance time</param>
        public static void UpdateBJDMX(TDatabase db, SqlCommandBuilder SQL, string sBJFLID, string sBJDID, int iXLXSJGMS, string sBJJCLLX, string sLJJCLLX,
            string sCPBJMRXSWS, string sXHList, int iOption, bool bOption1, bool bOption2, bool bOption3, string sOption, DateTime tDT)
        {
            int iXSWS = CMISproConvert.StrToInt(sCPBJMRXSWS) < iXLXSJGMS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : iXLXSJGMS;
            foreach (string sXH in sXHList.Split(','))
            {
                SQL.Clear();
                SQL.Add("select XLXSBJDMX_JGBBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_BJSL from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH ");
                SQL.Add(" and isnull(XLXSBJDMX_BJTJCZ,' ')<>'SSBJ' and isnull(XLXSBJDMX_JGBBJ,0)<>0");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pXH").Value = CMISproConvert.StrToFloat(sXH.Trim(), 0);
                DataSet ds = db.OpenDataSet(SQL);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    double dCPBJ = RoundSZ(RoundSZ(CMISproConvert.StrToFloat(row["XLXSBJDMX_JGBBJ"].ToString(), 0), iXSWS)
                        * (1 + CMISproConvert.StrToFloat(row["XLXSBJDMX_TZCPBJ"].ToString(), 0) / 100), 2);
                    double dBJJE = RoundSZ(dCPBJ * CMISproConvert.StrToFloat(row["XLXSBJDMX_BJSL"].ToString(), 0), 2);
                    SQL.Clear();
                    SQL.Add("update XLXSBJDMX set XLXSBJDMX_CPBJ=:pCPBJ,XLXSBJDMX_BJJE=:pBJJE,XLXSBJDMX_WHSJ=:pWHSJ where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH");
                    SQL.ParamByName("pCPBJ").Value = dCPBJ;
                    SQL.ParamByName("pBJJE").Value = dBJJE;
                    SQL.ParamByName("pWHSJ").Value = tDT;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pXH").Value = CMISproConvert.StrToFloat(sXH.Trim(), 0);
                    db.ExecSQL(SQL);
                }
            }
        }

        /// <summary>更新最低销价：every line's lowest selling price = its list price, at the BJU002 decimals.</summary>
        public static void UpdateZDXJGS(string sBJDID, string sBJFLID, string sBJU002)
        {
            UpdateMXByJGBBJ("XLXSBJDMX_ZDXJ", sBJDID, sBJU002);
        }

        /// <summary>更新结算价格：every line's settlement price = its list price, at the BJU002 decimals.</summary>
        public static void UpdateJSJGS(string sBJDID, string sBJFLID, string sBJU002)
        {
            UpdateMXByJGBBJ("XLXSBJDMX_JSJ", sBJDID, sBJU002);
        }

        /// <summary>
        /// Sets a price column of the quotation's lines to the list price rounded to the BJU002 decimals
        /// (5 when empty, held to 0..8), on the request's DBERP so that it runs in the caller's transaction.
        /// </summary>
        private static void UpdateMXByJGBBJ(string sColumn, string sBJDID, string sBJU002)
        {
            int iXSWS = String.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
            if (iXSWS < 0) iXSWS = 0;
            else if (iXSWS > 8) iXSWS = 8;
            TDatabase pDataServer = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder pSQL = new SqlCommandBuilder(pDataServer);
            pSQL.Add("update XLXSBJDMX set " + sColumn + "=round(XLXSBJDMX_JGBBJ,:pXSWS) where XLXSBJDMX_BJDID=:pBJDID");
            pSQL.ParamByName("pXSWS").Value = iXSWS;
            pSQL.ParamByName("pBJDID").Value = sBJDID;
            pDataServer.ExecSQL(pSQL);
        }

        /// <summary>
        /// 更新报价单：the quotation's total (XLXSBJD_ZJE) = the sum of its lines' amounts. The markup-rate types
        /// and the freight arguments have no rule in any file here; unused.
        /// </summary>
        public static void UpdateXLXSBJD(TDatabase db, SqlCommandBuilder SQL, string sBJDID, string sBJJCLLX, string sLJJCLLX, string sZDXJJCLLX,
            string sJYF, string sYSJDID, string sGYSID, string sYFWLID, string sBJHYF)
        {
            SQL.Clear();
            SQL.Add("update XLXSBJD set XLXSBJD_ZJE=(select isnull(sum(XLXSBJDMX_BJJE),0) from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID) where XLXSBJD_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            db.ExecSQL(SQL);
        }
    }
}
