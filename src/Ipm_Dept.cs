/*
 * Plain data holder for one ward: code and name as strings and the sort number as an int, so wards
 * ordered by it sort numerically; no property validates its value.
 */
namespace Pas_Stat
{
    /// <summary>
    /// 病区（IPM_DEPT 一行）；ord_seq 为排序号 SEQ。
    /// </summary>
    public class Ipm_Dept
    {
        private string _dept_code;
        private string _dept_name;
        private int _ord_seq;

        public string dept_code
        {
            set { _dept_code = value; }
            get { return _dept_code; }
        }

        public string dept_name
        {
            set { _dept_name = value; }
            get { return _dept_name; }
        }

        public int ord_seq
        {
            set { _ord_seq = value; }
            get { return _ord_seq; }
        }
    }
}
