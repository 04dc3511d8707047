/*
 * Looks up a dictionary item's name through dbAccess with both codes passed as parameters; a
 * missing row and a null ITEM_NM both come back as "".
 */
using System.Data;
using Share;

namespace IPM_SHARE
{
    /// <summary>
    /// 住院管理的公用函数。
    /// </summary>
    public class IPM_SHARE
    {
        /// <summary>
        /// 字典项名称：按字典号和项目代码取 ITEM_NM，没有时为 ""。
        /// </summary>
        public static string GetDicNm(string pDict_Id, string pItem_Cde)
        {
            return dbAccess.ExecuteString(CommandType.Text,
                "Select ITEM_NM From SYS_DICT_ITEM Where DICT_ID = :pDict_Id And ITEM_CDE = :pItem_Cde",
                dbAccess.NewParameter("pDict_Id", pDict_Id), dbAccess.NewParameter("pItem_Cde", pItem_Cde));
        }
    }
}
