/*
 * Builds and runs one SQL query against MST_ACC_CLAS that returns class code, class name and
 * statistic class code. Acc_Type picks which of three flag columns must be 'Y', and the caller
 * adds a further filter fragment. An optional UNION appends one extra antibiotic row. Every public
 * getter funnels into getAcc_Class0, fixing the type and the antibiotic switch; the four string
 * properties are plain storage that the query methods never read or write.
 */
using System.Data;

namespace Pas_Stat
{
    public class Mst_Acc_Class
    {
        private string _class_code;

        public string class_code
        {
            get { return _class_code; }
            set { _class_code = value; }
        }
        private string _class_name;

        public string class_name
        {
            get { return _class_name; }
            set { _class_name = value; }
        }
        private string _inv_class;

        public string inv_class
        {
            get { return _inv_class; }
            set { _inv_class = value; }
        }
        private string _stat_class;

        public string stat_class
        {
            get { return _stat_class; }
            set { _stat_class = value; }
        }

        public DataTable getAcc_Class(Acc_Type pType, string pWhere)
        {
            return getAcc_Class0(pType, pWhere, false);
        }

        public DataTable getAcc_Class_Ant(Acc_Type pType, string pWhere)
        {
            return getAcc_Class0(pType, pWhere, true);
        }

        /// <summary>
        /// Starting from "Where 1 = 1" lets every later filter, including the caller's, begin with
        /// " And".
        /// </summary>
        public DataTable getAcc_Class0(Acc_Type pType, string pWhere, bool pAnt)
        {
            string sSql = "Select ACC_CLAS_CDE, ACC_CLAS_NM, STA_CLAS_CDE " +
                " From MST_ACC_CLAS Where 1 = 1";

            // An Acc_Type other than the three listed cases adds no flag filter, so every class
            // row is returned.
            switch (pType)
            {
                case Acc_Type.accO:
                    sSql += " And O_FLG = 'Y'";
                    break;

                case Acc_Type.accI:
                    sSql += " And I_FLG = 'Y'";
                    break;

                case Acc_Type.accC:
                    sSql += " And C_FLG = 'Y'";
                    break;
            }
            // pWhere is pasted in as written, so it must be a complete fragment starting with a
            // space and And; null also passes this test and appends nothing.
            if (pWhere != "") sSql += pWhere;

            //添加抗菌药内容
            if (pAnt) sSql += " Union Select '@@@', '抗生素', '' From Dual ";

            // Order By applies to the whole union, and Union also drops duplicate rows; in Oracle
            // '' is NULL, so the '@@@' row sorts last.
            sSql += " Order By STA_CLAS_CDE";

            return Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
        }

        public DataTable getOAcc_Class(string pWhere)
        {
            return getAcc_Class(Acc_Type.accO, pWhere);
        }

        public DataTable getIAcc_Class(string pWhere)
        {
            return getAcc_Class(Acc_Type.accI, pWhere);
        }

        public DataTable getCAcc_Class(string pWhere)
        {
            return getAcc_Class(Acc_Type.accC, pWhere);
        }

        public DataTable getOAcc_Class_Ant(string pWhere)
        {
            return getAcc_Class_Ant(Acc_Type.accO, pWhere);
        }

        public DataTable getIAcc_Class_Ant(string pWhere)
        {
            return getAcc_Class_Ant(Acc_Type.accI, pWhere);
        }


        public DataTable getCAcc_Class_Ant(string pWhere)
        {
            return getAcc_Class_Ant(Acc_Type.accC, pWhere);
        }
    }
}
