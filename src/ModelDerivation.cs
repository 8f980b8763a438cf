using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// The entity of the model derivation dialog (ModelDerivationInfo): the price table's factor values
    /// XLXSJGBYZZ1 (UMID 100860017), which the dialog's own MERGE writes.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ1", Umid = 100860017, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class ModelDerivation : N_MODEL.Page.EntityManager
    {
    }
}
