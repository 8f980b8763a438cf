using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// Entity of the factor selection dialog (FactorSelectPage): it declares no SQL, the dialog
    /// copies the factor rows itself.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSTZYZ", Umid = 100860031, IsWorkFlow = false, UseWhr = false)]
    public class TZYZBJ_YZXZEntity : EntityManager
    { }
}
