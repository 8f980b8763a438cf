using System.Web.UI.WebControls;

namespace BraraRia.Entities
{
    public partial class PriceAdjustFactorList
    {
        /// <summary>
        /// 调价人员行情暂存编号（InsertVHQB 写入）
        /// </summary>
        protected HiddenField txtVCLHQID;

        /// <summary>
        /// 价格表均价分批：报价单模块（100860000）的报价参数设置 XLXSBJPZ_JGBJJFP 为 Y 时，半卡物料行情取价格表自己的行情
        /// </summary>
        private static bool NeedJGBJJFP()
        {
            return XLBJDUtils.GetXLXSBJPZXX(100860000).NeedJGBJJFP();
        }
    }
}
