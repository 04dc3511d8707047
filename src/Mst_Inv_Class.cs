/*
 * Reads invoice classes (INV_CLAS_CDE, INV_CLAS_NM) from MST_INV_CLAS, with an optional extra
 * fixed row; getInv_Class and getInv_Class_Ant call getInv_Class0 with that row off and on.
 */
namespace Pas_Stat
{
    using System.Data;

    public class Mst_Inv_Class
    {
        private string _class_code;
        private string _class_name;

        public DataTable getInv_Class0(string pWhere, bool pAnt)
        {
            // After "Where 1 = 1" the filter is appended as is, so pWhere must start with a space
            // and And; a null pWhere adds nothing, like an empty one.
            string sSql = "Select INV_CLAS_CDE, INV_CLAS_NM  From MST_INV_CLAS Where 1 = 1";
            if (pWhere != "")
            {
                sSql = sSql + pWhere;
            }
            if (pAnt)
            {
                // Union also drops duplicate rows, and the Order By that follows sorts the
                // combined result, so the '@@@' row takes its place by code.
                sSql = sSql + " Union Select '@@@', '抗生素' From Dual ";
            }
            sSql = sSql + " Order By INV_CLAS_CDE";
            return Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
        }

        public DataTable getInv_Class(string pWhere)
        {
            return this.getInv_Class0(pWhere, false);
        }

        public DataTable getInv_Class_Ant(string pWhere)
        {
            return this.getInv_Class0(pWhere, true);
        }

        public string class_code
        {
            get
            {
                return this._class_code;
            }
            set
            {
                this._class_code = value;
            }
        }

        public string class_name
        {
            get
            {
                return this._class_name;
            }
            set
            {
                this._class_name = value;
            }
        }
    }
}
