/*
 * Adds a check to the partial bill class that queries the DBERP database to see whether a category
 * ID has any of ten fixed label IDs flagged 'Y' in XLXSBJFLJSLM.
 */
using System;
using System.Linq;
using System.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.Entities
{
    public partial class XLBJDInfo : BDOBillBase
    {
        private Boolean HasHiddenAmountFields(String sBJFLID)
        {
            Boolean bRet = false;

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlCommandBuilder sqlData = new SqlCommandBuilder(dbERP);

            sqlData.Clear();
            // isnull turns a null flag into 'N', so only rows explicitly marked 'Y' match. The
            // category ID is bound as the pBJFLID parameter.
            sqlData.Add(" select 1 from XLXSBJFLJSLM where XLXSBJFLJSLM_BJFLID = :pBJFLID and isnull(XLXSBJFLJSLM_YCBZ,'N') = 'Y' ");
            sqlData.Add(" and (XLXSBJFLJSLM_LMID = 'lblZDXJZJE' or  XLXSBJFLJSLM_LMID = 'lblZDXJJCL' or XLXSBJFLJSLM_LMID = 'lblLJZJE' ");
            sqlData.Add(" or XLXSBJFLJSLM_LMID = 'lblLJJCL' or XLXSBJFLJSLM_LMID = 'lblJJZJE' or XLXSBJFLJSLM_LMID = 'lblBJJCL' ");
            sqlData.Add(" or XLXSBJFLJSLM_LMID = 'lblBJZJE' or XLXSBJFLJSLM_LMID = 'lblBJLJJCL' or XLXSBJFLJSLM_LMID = 'lblJSJZJE' or XLXSBJFLJSLM_LMID = 'lblJSJJCL')");
            sqlData.ParamByName("pBJFLID").Value = sBJFLID;

            DataSet dset = dbERP.OpenDataSet(sqlData);
            // One matching row is enough for true. An unknown ID, or none of the ten labels
            // flagged, gives false.
            if (dset.Tables[0].Rows.Count > 0)
            {
                bRet = true;
            }

            return bRet;
        }
    }
}
