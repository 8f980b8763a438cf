/*
 * Provides one static helper that reduces a factor list string to its comma-joined codes.
 */
using System.Collections.Generic;

namespace BraraRia.Entities
{
    /// <summary>
    /// 调价因子设置：因子列表的公用处理
    /// </summary>
    public class TZYZBJAInfo
    {
        /// <summary>
        /// 因子编码列表：取因子列表 "编码|名称(单位),编码|名称,..." 中每项 '|' 之前的编码，以逗号连接
        /// </summary>
        /// <param name="sTJYZList">因子列表</param>
        /// <returns>逗号分隔的因子编码</returns>
        public static string GetYZIDList(string sTJYZList)
        {
            List<string> lstYZID = new List<string>();
            foreach (string sItem in (sTJYZList ?? "").Split(','))
            {
                // Example: "JZ01|甲(kg), JZ02|乙, ," splits into four items that give JZ01, JZ02 and
                // two blanks, which are dropped, so the result is "JZ01,JZ02"; a null input yields
                // an empty string.
                string sYZID = sItem.Split('|')[0].Trim();
                if (!sYZID.Equals("")) lstYZID.Add(sYZID);
            }
            return string.Join(",", lstYZID);
        }
    }
}
