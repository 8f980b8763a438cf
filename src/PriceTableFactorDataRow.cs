/*
 * Declares a second entity on table XLXSBJDYZZM with PriceTableFactor's Umid, defining no SQL,
 * columns or members.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    [TableMap(DB="DBERP", DbTableName="XLXSBJDYZZM", Umid=100860178, IsWorkFlow=false,
        UseWhr=false)]
    public class PriceTableFactorDataRow : EntityManager
    { }
}
