/*
 * Maps table XLXSBJD in database DBERP onto a TreeEntityManager subclass that adds only an empty
 * constructor.
 */
using System.Web;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;

namespace BraraRia.Entities
{
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, UseWhr = false)]
    public class WJGLEntity : TreeEntityManager
    {
        public WJGLEntity()
        { }
    }
}
