using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.Entities
{
    /// <summary>
    /// The spec + quantity collision settings (规格+数量重复) of the collision analysis, kept in its
    /// XLXSBJPZ row (module 100860068) beside the product + quantity ones: enabled (GGSLCF = "Y"), the
    /// count (GGSLCFGS) and the ratio (GGSLCFBL) a collision needs.
    /// </summary>
    public static class ZDFXPZHelper
    {
        private const int UMID = 100860068;

        public static bool IsGGSLCFEnabled()
        {
            return GetValue("XLXSBJPZ_GGSLCF").Equals("Y");
        }

        public static double GetGGSLCFGS()
        {
            return CMISproConvert.StrToFloat(GetValue("XLXSBJPZ_GGSLCFGS"), 0d);
        }

        public static double GetGGSLCFBL()
        {
            return CMISproConvert.StrToFloat(GetValue("XLXSBJPZ_GGSLCFBL"), 0d);
        }

        private static string GetValue(string sColumn)
        {
            TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder oSQL = new SqlCommandBuilder(oDatabase);
            oSQL.Add("select " + sColumn + " from XLXSBJPZ where XLXSBJPZ_MDID=:pMDID");
            oSQL.ParamByName("pMDID").Value = UMID;
            DataSet dset = oDatabase.OpenDataSet(oSQL);
            return dset.Tables[0].Rows.Count > 0 ? dset.Tables[0].Rows[0][0].ToString().Trim() : "";
        }
    }
}
