// Stand-in for the framework member that the reel unit weight import (CableUnitWeightImport) calls
// beyond the common data layer: SqlCommandBuilder.Free (releases the command's text and parameters).
namespace BraraRia.N_MISPRO.Data
{
    public partial class SqlCommandBuilder
    {
        public void Free() { Clear(); }
    }
}
