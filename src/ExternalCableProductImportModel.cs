using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 外部报价明细电压等级替换查询: the criteria of ExternalCableProductImportQuery, the external voltage
    /// text and the system voltage grade.
    /// </summary>
    public class ExternalCableProductImportModel : TBaseNamedQuery
    {
        public ExternalCableProductImportModel()
        {
            AddFieldDefs("WBDYDJ", "外部电压等级");
            FieldByName("WBDYDJ").CtrlName = "OuterVoltageTextBox";
            AddFieldDefs("DYDJID", "电压等级");
            FieldByName("DYDJID").CtrlName = "VoltageLevelComboBox";
        }
    }
}
