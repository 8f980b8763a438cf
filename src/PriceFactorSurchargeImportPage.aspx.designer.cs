
namespace BraraRia.Entities {
    public partial class PriceFactorSurchargeImportPage {
        
        /// <summary>
        /// FormTable 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将该声明的定义从设计器文件移到包含文件中。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Table FormTable;
        
        /// <summary>
        /// ConfirmButton 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将该声明的定义从设计器文件移到包含文件中。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton ConfirmButton;
        
        /// <summary>
        /// CancelButton 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将该声明的定义从设计器文件移到包含文件中。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton CancelButton;
        
        /// <summary>
        /// btnUn 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将该声明的定义从设计器文件移到包含文件中。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtToolButton btnUn;
        
        /// <summary>
        /// FileLabel 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将该声明的定义从设计器文件移到包含文件中。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtLabel FileLabel;
        
        /// <summary>
        /// fupdPost 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将该声明的定义从设计器文件移到包含文件中。
        /// </remarks>
        protected global::BraraRia.N_CONTROL.gtAsyncFileUpload fupdPost;
        
        /// <summary>
        /// lblTitle 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将该声明的定义从设计器文件移到包含文件中。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblTitle;
    }
}
