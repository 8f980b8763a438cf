// Stand-in for the framework's session and settings: sign-in is not rebuilt, so the session user is
// the stand-in user of Web.config (appSettings UserId, UserName, RYID); module options come from
// appSettings "Option:<code>" or "Option:<umid>:<code>".
using System.Configuration;

namespace BraraRia.N_MISPRO
{
    public partial class CMISproSession
    {
        public string UserId { get { return Setting("UserId"); } }
        public string UserName { get { return Setting("UserName"); } }
        public string RYID { get { return Setting("RYID"); } }

        public static CMISproSession Current
        {
            get { return new CMISproSession(); }
        }

        /// <summary>A module option: the module's own value first, then the value shared by all modules.</summary>
        public static string GetOption(int umid, string code)
        {
            string own = ConfigurationManager.AppSettings["Option:" + umid + ":" + code];
            return own ?? Setting("Option:" + code);
        }

        internal static string Setting(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? "";
        }
    }
}
