/*
 * Builds the query that lists the photo rows of one part line from XLXSBJDMXZP, matched by sBJDID
 * and PartSerial and ordered by photo number. DistrictId, FileFlag and FinishedFlag are not
 * filtered on; they are written into every returned row as constant columns, so they must be set
 * before SetQuerySql is called.
 */
using System;
using System.Collections.Generic;//声明命名空间
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using System.Net.Sockets;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NPOI.XSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.Util;

namespace BraraRia.Entities
{
     #region 预件指配
    [EntityType(Db = "DBERP", Table = "XLWBBJDMX", IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach = false, DocGrpId = "", DocFjs = "")]
    public class PartPhotoEntity : EntityObject
    {
        /// <summary>
        /// Bound to XLXSBJDMXZP_BJDID; together with PartSerial it picks the rows.
        /// </summary>
        public string sBJDID = "";
        public string PartSerial = "";

        /// <summary>
        /// Parsed by ToSqlNumber, so any text that is not a number comes back as 0 in the result.
        /// </summary>
        public string FileFlag = "0";
        public string FinishedFlag = "0";
        public string DistrictId = "";
        public PartPhotoEntity()
        {

        }
        public override SqlCommandBuilder SetQuerySql()
        {
            SqlCommandBuilder result = base.SetQuerySql();
            // DistrictId and the two flags go into the SQL text as literals, not as parameters, so
            // they are passed through the two helpers first.
            result.Add("   select XLXSBJDMXZP_BJDID,XLXSBJDMXZP_BJDXH,'"+ EscapeSqlText(DistrictId) + "' as XZQHID," + ToSqlNumber(FileFlag)+" as XLWJ," + ToSqlNumber(FinishedFlag)+" as ZXWQBS, XLXSBJDMXZP_ZPXH, XLXSBJDMXZP_DC,XLXSBJDMXZP_DS,  ");
            // Each material code becomes "code|label", for example 'QMP' becomes 'QMP|全木盘'; an
            // unknown code becomes an empty string.
            result.Add("   case XLXSBJDMXZP_PJCZ  when 'TMP' then 'TMP|铁木盘'  when 'QTP' then 'QTP|全铁盘' when 'QMP' then 'QMP|全木盘'  when 'CKTMP' then 'CKTMP|出口铁木盘' ");
            result.Add("   when 'JGTMP' then 'JGTMP|加固铁木盘' when 'JGCKTMP' then 'JGCKTMP|加固出口铁木盘' else '' end as XLXSBJDMXZP_PJCZ,");
            result.Add("   XLXSBJDMXZP_PJWJ,XLXSBJDMXZP_PJNJ,XLXSBJDMXZP_PJKD,");
            // Joins the three dimensions with ×, for example 500, 300 and 80 give 500×300×80; a
            // zero first dimension gives one space instead.
            result.Add("   case when XLXSBJDMXZP_PJWJ = 0 then ' ' else rtrim(convert(char,XLXSBJDMXZP_PJWJ))||'×'||rtrim(convert(char,XLXSBJDMXZP_PJNJ))||'×'||rtrim(convert(char,XLXSBJDMXZP_PJKD)) end as PJCC, ");
            result.Add("   XLXSBJDMXZP_YSFL,XLXSBJDMXZP_WHR,XLXSBJDMXZP_WHSJ ");
            result.Add("   from XLXSBJDMXZP ");
            result.Add("   where 1 = 1 ");
            result.Add("   and XLXSBJDMXZP_BJDID =:XLXSBJDMXZP_BJDID and XLXSBJDMXZP_BJDXH=:XLXSBJDMXZP_BJDXH ");
            result.ParamByName("XLXSBJDMXZP_BJDID").Value = sBJDID;
            // PartSerial is bound to the XLXSBJDMXZP_BJDXH column.
            result.ParamByName("XLXSBJDMXZP_BJDXH").Value = PartSerial;
            result.Add("order by XLXSBJDMXZP_ZPXH ");

            return result;
        }

        private static string EscapeSqlText(string value)
        {
            // Doubles each quote so it stays inside the quoted literal, for example a'b becomes
            // a''b; null becomes empty.
            return (value ?? "").Replace("'", "''");
        }

        private static string ToSqlNumber(string value)
        {
            decimal number;
            // NumberStyles.Number allows a sign, a decimal point and thousands separators, so
            // "1,000" gives "1000".
            if (decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            // Null or unparsable text, such as "abc", gives "0".
            return "0";
        }
    }
    #endregion

   
}
