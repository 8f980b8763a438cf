using BraraRia.N_MODEL.Page;

namespace BraraRia.Entities
{
    /// <summary>
    /// 外部线缆产品对象查询: the criteria of XLBJD_WBBJDDXQuery, the external product's model, spec and
    /// voltage before and after the mapping, and its standard.
    /// </summary>
    public class ExternalCableProductEntity : TBaseNamedQuery
    {
        public ExternalCableProductEntity()
        {
            Field("XLXHIDQ", "转换前型号", "BeforeModelBox");
            Field("XLXHIDH", "转换后型号", "AfterModelBox");
            Field("XLGGIDQ", "转换前规格", "BeforeSpecBox");
            Field("XLGGIDH", "转换后规格", "AfterSpecBox");
            Field("DYDJIDQ", "转换前电压等级", "BeforeVoltageBox");
            Field("DYDJIDH", "转换后电压等级", "AfterVoltageBox");
            Field("XLBZID", "标准", "StandardBox");
        }

        private void Field(string name, string title, string ctrlName)
        {
            AddFieldDefs(name, title);
            FieldByName(name).CtrlName = ctrlName;
        }
    }
}
