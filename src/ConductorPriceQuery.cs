/*
 * Defines a named query whose single field definition, JGBID, is added in its constructor.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.Entities
{
    public class ConductorPriceQuery : TBaseNamedQuery
    {
        public ConductorPriceQuery()
        {
            this.AddFieldDefs("JGBID", "调价表", false);
        }
    }
}
