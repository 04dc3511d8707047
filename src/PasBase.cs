/*
 * Loads and caches three lookups: staff keyed by MST_STAF.USR_ID, divisions keyed by
 * MST_DIV.DIV_CODE and departments keyed by IPM_DEPT.DEPT_CDE. getInstance creates one shared
 * instance on the first call and fills all three dictionaries then. Every later call returns that
 * same object, so changes to the master tables after the first load are not seen. The properties
 * return the dictionaries themselves, so a caller that edits one changes it for every user.
 */
using System.Collections.Generic;

namespace Pas_Stat
{
    public class PasBase
    {
        private static PasBase pasBase;
        private Dictionary<string, Staff> _dctStaff;
        private Dictionary<string, Div> _dctDiv;
        private Dictionary<string, Ipm_Dept> _dctIpm_Dept;

        public static PasBase getInstance()
        {
            // The three loads run once, in this order, before the instance is first returned.
            if (pasBase == null)
            {
                pasBase = new PasBase();
                pasBase.setStaff_List();
                pasBase.setDiv_List();
                pasBase.setIpm_DeptList();
            }
            return pasBase;
        }

        public Dictionary<string, Staff> dctStaff
        {
            get { return _dctStaff; }
        }

        public Dictionary<string, Div> dctDiv
        {
            get { return _dctDiv; }
        }

        public Dictionary<string, Ipm_Dept> dctIpm_Dept
        {
            get { return _dctIpm_Dept; }
        }

        private void setStaff_List()
        {
            _dctStaff = getStaff_List();
        }

        private void setDiv_List()
        {
            _dctDiv = getDiv_List();
        }

        private void setIpm_DeptList()
        {
            _dctIpm_Dept = getIpmDept_List();
        }

        private Dictionary<string, Staff> getStaff_List()
        {
            Dictionary<string, Staff> dct = new Dictionary<string, Staff>();

            string strSql = "Select USR_ID, STAFF_NAME " +
                            " From MST_STAF";

            System.Data.DataTable table = Share.dbAccess.ExecuteDataTable(System.Data.CommandType.Text,
                strSql);

            foreach (System.Data.DataRow row in table.Rows)
            {
                string key = row["USR_ID"].ToString();
                // Rows whose USR_ID is empty or null (DBNull prints as "") are skipped; any other
                // repeated USR_ID makes Dictionary.Add throw.
                if (key != "")
                {
                    Staff staff = new Staff();
                    staff.staff_code = row["USR_ID"].ToString();
                    staff.staff_name = row["STAFF_NAME"].ToString();
                    dct.Add(key, staff);
                }
            }
            return dct;
        }

        private Dictionary<string, Div> getDiv_List()
        {
            Dictionary<string, Div> dct = new Dictionary<string, Div>();

            // DIV_CODE is selected twice and the code also becomes ord_seq; unlike staff, empty
            // codes are not skipped here.
            string strSql = "Select DIV_CODE, DIV_NAME, DIV_CODE " +
                            " From MST_DIV";

            System.Data.DataTable table = Share.dbAccess.ExecuteDataTable(System.Data.CommandType.Text,
                strSql);

            foreach (System.Data.DataRow row in table.Rows)
            {
                string key = row["DIV_CODE"].ToString();
                Div div = new Div();
                div.div_code = key;
                div.div_name = row["DIV_NAME"].ToString();
                div.ord_seq = key;
                dct.Add(key, div);
            }
            return dct;
        }

        private Dictionary<string, Ipm_Dept> getIpmDept_List()
        {
            Dictionary<string, Ipm_Dept> dct = new Dictionary<string, Ipm_Dept>();

            string strSql = "Select DEPT_CDE, DEPT_NM, SEQ " +
                            " From IPM_DEPT";

            System.Data.DataTable table = Share.dbAccess.ExecuteDataTable(System.Data.CommandType.Text,
                strSql);

            foreach (System.Data.DataRow row in table.Rows)
            {
                string key = row["DEPT_CDE"].ToString();
                Ipm_Dept dept = new Ipm_Dept();
                dept.dept_code = key;
                dept.dept_name = row["DEPT_NM"].ToString();
                // int.Parse throws on a null or non-integer SEQ, and Add throws on a repeated
                // DEPT_CDE.
                dept.ord_seq = int.Parse(row["SEQ"].ToString());
                dct.Add(key, dept);
            }
            return dct;
        }
    }
}
