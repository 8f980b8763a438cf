// Stand-in for the framework members that the pricing utilities (PriceAdjustFactorList) call: the
// application's session accessor (CMISproApp.GetSession), the database server's clock
// (MISproUtils.GetServerTime) and the external trace log (Mac.MacLog.TraceFormat).
using System;
using System.Data;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MISPRO
{
    public partial class CMISproApp
    {
        /// <summary>The session of the current user.</summary>
        public static CMISproSession GetSession()
        {
            return CMISproSession.Current;
        }
    }
}

namespace BraraRia.N_MISPRO.Utility
{
    public static partial class MISproUtils
    {
        /// <summary>The database server's current time.</summary>
        public static DateTime GetServerTime()
        {
            DataSet ds = TContextDatabases.GetDatabase("DBERP").OpenDataSet("select localtimestamp as NOW");
            return Convert.ToDateTime(ds.Tables[0].Rows[0][0]);
        }
    }
}

namespace Mac
{
    public static partial class MacLog
    {
        /// <summary>Writes the message to the trace log.</summary>
        public static void TraceFormat(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
