namespace BraraRia.Entities
{
    /// <summary>
    /// 报价产品修订查询: the criteria of QuoteProductRevisionQuery. The model, spec, standard and voltage
    /// fields and the model's exact-match flag are CableModelQuery2's; the spec's exact-match flag is added.
    /// </summary>
    public class BJCPXD_M : CableModelQuery2
    {
        public BJCPXD_M()
        {
            AddFieldDefs("XLGGJQPP", "规格精确匹配");
            FieldByName("XLXHID").CtrlName = "CableModelTextBox";
            FieldByName("XLXHIDJQPP").CtrlName = "CableModelFuzzyCheckBox";
            FieldByName("XLGG").CtrlName = "SpecTextBox";
            FieldByName("XLGGJQPP").CtrlName = "SpecFuzzyCheckBox";
            FieldByName("XLBZID").CtrlName = "StatusComboBox";
            FieldByName("DYDJID").CtrlName = "VoltageLevelComboBox";
        }
    }
}
