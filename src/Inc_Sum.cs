/*
 * Plain data holder with three string keys (division, group and staff code) and three decimal
 * amounts, each exposed through a public get/set property with no checks or logic.
 */
namespace Pas_Stat
{
    public class Inc_Sum
    {
        private string _div_code;
        private string _mt_group;
        private string _staff_code;
        /// <summary>
        /// The decimal fields start at 0 until set, while the string fields start as null rather
        /// than an empty string.
        /// </summary>
        private decimal _inc_sum;
        private decimal _med_income;
        private decimal _mtr_income;

        public string div_code
        {
            set { _div_code = value; }
            get { return _div_code; }
        }

        public string mt_group
        {
            set { _mt_group = value; }
            get { return _mt_group; }
        }

        public string staff_code
        {
            set { _staff_code = value; }
            get { return _staff_code; }
        }

        public decimal inc_sum
        {
            set { _inc_sum = value; }
            get { return _inc_sum; }
        }
        
        public decimal med_income
        {
            set { _med_income = value; }
            get { return _med_income; }
        }
        public decimal mtr_income
        {
            set { _mtr_income = value; }
            get { return _mtr_income; }
        }

    }
}
