// Stand-in for the framework members that the quotation collision analysis (ZDFXList) calls and the
// other stand-in files do not hold: named values set by name on an entity's parameters, the date-range condition (GetTimeConditionSQL) and module rights and active
// modules (OpRightUtils, DSActiveModule: all granted, rights are not rebuilt).
using System;
using System.Globalization;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.N_MODEL.Page
{
    public partial class TParamList
    {
        public object this[string name]
        {
            get { object v; return values.TryGetValue(name, out v) ? v : null; }
            set { values[name] = value; }
        }
    }
}

namespace BraraRia.N_MISPRO.TableCache
{
    public partial class UserRight
    {
        public bool Open { get { return true; } }
    }

    public static partial class OpRightUtils
    {
        /// <summary>The user's rights on the module: all granted (rights are not rebuilt).</summary>
        public static UserRight GetUserRight(string userId, int umid) { return new UserRight(); }
    }

    public static partial class DSActiveModule
    {
        /// <summary>Every module is active (module licensing is not rebuilt).</summary>
        public static bool IsActiveModule(int umid) { return true; }
    }
}

namespace BraraRia.N_MISPRO.Data
{
    public enum DateTimeType { Date, DateTime }

    public static partial class CMISproDataBase
    {
        /// <summary>" and field&gt;='from' and field&lt;'to'" for the dates given (either may be blank); with
        /// Date the day of "to" is included.</summary>
        public static string GetTimeConditionSQL(string field, string from, string to, DateTimeType fromType, DateTimeType toType)
        {
            string sql = "";
            if (!string.IsNullOrEmpty(from) && from.Trim() != "")
            {
                DateTime d = CMISproConvert.StrToDateTime(from);
                if (fromType == DateTimeType.Date) d = d.Date;
                sql += " and " + field + ">='" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            }
            if (!string.IsNullOrEmpty(to) && to.Trim() != "")
            {
                DateTime d = CMISproConvert.StrToDateTime(to);
                if (toType == DateTimeType.Date) sql += " and " + field + "<'" + d.Date.AddDays(1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'";
                else sql += " and " + field + "<='" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            }
            return sql + " ";
        }
    }
}
