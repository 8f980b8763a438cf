/*
 * Defines a named query with one field definition, JGBID, titled 调价表, added in its constructor.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    public class PriceTableFactorQuery : TBaseNamedQuery
    {
        public PriceTableFactorQuery()
        {
            this.AddFieldDefs("JGBID", "调价表", false);
        }
    }
}
