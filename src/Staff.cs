/*
 * Plain data holder for one staff member: code and name as strings over private fields,
 * unvalidated, both null until set.
 */
namespace Pas_Stat
{
    /// <summary>
    /// 人员（MST_STAF 一行）。
    /// </summary>
    public class Staff
    {
        private string _staff_code;
        private string _staff_name;

        public string staff_code
        {
            set { _staff_code = value; }
            get { return _staff_code; }
        }

        public string staff_name
        {
            set { _staff_name = value; }
            get { return _staff_name; }
        }
    }
}
