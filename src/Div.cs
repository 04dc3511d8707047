/*
 * Plain data holder for one accounting unit: three string properties over private fields, none
 * validated. Because ord_seq is text, ordering by it compares characters, so "10" comes before
 * "9".
 */
namespace Pas_Stat
{
    /// <summary>
    /// 核算单元（MST_DIV 一行）；ord_seq 为排序用的字符串。
    /// </summary>
    public class Div
    {
        private string _div_code;
        private string _div_name;
        private string _ord_seq;

        public string div_code
        {
            set { _div_code = value; }
            get { return _div_code; }
        }

        public string div_name
        {
            set { _div_name = value; }
            get { return _div_name; }
        }

        public string ord_seq
        {
            set { _ord_seq = value; }
            get { return _ord_seq; }
        }
    }
}
