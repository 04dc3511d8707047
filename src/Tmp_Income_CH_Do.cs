/*
 * Builds Oracle SQL text over the summary table TMP_INC_SUM and the detail table TMP_INCOME, runs
 * it through Share.dbAccess, and returns a DataTable, an Inc_Sum or a list of distinct codes.
 * Every query filters FEE_DATE between two YYYYMMDD strings, then adds optional division,
 * department, MT_GROUP, staff and ACNT_DIV conditions. Most public overloads only fill defaults
 * and forward to one full builder per query family. A second group of methods runs stored
 * procedures on Share.Global.conn and reports through Error. The opr_code and ant_fee properties
 * are instance state shared between calls.
 */
using System;
using System.Collections.Generic;
using Oracle.DataAccess.Client;
using System.Data;


namespace Pas_Stat
{
    /// <summary>
    /// Each instance carries state between calls: Error is set by each stored-procedure method,
    /// opr_code is read by several query builders, and ant_fee is reset by the detail-income
    /// queries.
    /// </summary>
    public class Tmp_Income_CH_Do
    {
        /// <summary>
        /// Holds the pOut text from the most recent stored-procedure call. It starts empty, and
        /// only the three Insert methods assign it.
        /// </summary>
        private string _Error = "";
        public string Error
        {
            get { return _Error; }
        }

        /// <summary>
        /// getIncome and getWard_Nurse_Income reset this to 0 at the start of each call, and
        /// nothing else in this class assigns it.
        /// </summary>
        private decimal _ant_fee;
        public decimal ant_fee
        {
            get { return _ant_fee; }
            set { _ant_fee = value; }
        }

        /// <summary>
        /// Spliced unescaped into ACNT_DIV In (...) and Not In (...), so it must already be a
        /// comma-separated list of SQL literals. getDeptList always uses it, so it must be set and
        /// non-empty before that call.
        /// </summary>
        private string _opr_code;
        public string opr_code
        {
            get { return _opr_code; }
            set { _opr_code = value; }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside '...' in the SQL text, for example
        /// O'K becomes O''K. Null comes back as null and then formats as an empty string.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// No division or MT_GROUP filter and pGroup false, so the result is a single row holding
        /// the totals for the whole date range.
        /// </summary>
        public DataTable getInc_Sum(string pBegin_Date, string pEnd_Date)
        {
            return getInc_Sum(pBegin_Date, pEnd_Date, "", false);
        }

        /// <summary>
        /// Passes an empty MT_GROUP, so when pGroup is true the rows are grouped and ordered by
        /// MT_GROUP, not by STAFF_CODE.
        /// </summary>
        public DataTable getInc_Sum(string pBegin_Date, string pEnd_Date, string pDiv_Code, bool pGroup)
        {
            return getInc_Sum(pBegin_Date, pEnd_Date, pDiv_Code, "", pGroup);
        }

        /// <summary>
        /// Grouping is switched on here. With no MT_GROUP filter, this gives one row per MT_GROUP.
        /// </summary>
        public DataTable getInc_Sum(string pBegin_Date, string pEnd_Date, string pDiv_Code)
        {
            return getInc_Sum(pBegin_Date, pEnd_Date, pDiv_Code, "", true);
        }

        public DataTable getInc_Sum(string pBegin_Date, string pEnd_Date, string pDiv_Code, string pMt_Group)
        {
            return getInc_Sum(pBegin_Date, pEnd_Date, pDiv_Code, pMt_Group, true);
        }

        public DataTable getInc_Sum(string pBegin_Date, string pEnd_Date, string pDiv_Code, string pMt_Group, bool pGroup)
        {
            return getInc_Sum(pBegin_Date, pEnd_Date, pDiv_Code, pMt_Group, pGroup, "");
        }

        /// <summary>
        /// Full builder for TMP_INC_SUM totals. Without grouping it returns one row of four sums.
        /// With grouping, the group column is chosen by whether an MT_GROUP filter is present.
        /// </summary>
        public DataTable getInc_Sum(string pBegin_Date, string pEnd_Date, string pDiv_Code, string pMt_Group, bool pGroup, string pWhere)
        {
            string sSql = "Select SUM(INC_SUM) INC_SUM, SUM(MED_INCOME)       MED_INCOME, SUM(MTR_INCOME) MTR_INCOME, SUM(MT_INCOME1) MT_INCOME1";
            string fromT = "TMP_INC_SUM";
            // BETWEEN includes both ends. Both strings must be eight-digit year-month-day text, or
            // TO_DATE fails on the server.
            string where = string.Format("FEE_DATE Between TO_DATE('{0}', 'YYYYMMDD') And TO_DATE('{1}', 'YYYYMMDD')", SqlLiteral(pBegin_Date), SqlLiteral(pEnd_Date));
            string group = "";
            string order = "";
            bool bOrder = false;

            // Empty means no division filter. A null pDiv_Code is not treated as empty: the
            // IndexOf below would throw.
            if (pDiv_Code != "")
            {
                string div_code = "";
                // A comma list becomes an IN list, for example "A,B" gives DIV_CODE In ('A','B').
                // Spaces are not trimmed, so "A, B" gives 'A',' B'.
                if (pDiv_Code.IndexOf(",") > -1)
                {
                    div_code = SqlLiteral(pDiv_Code).Replace(",", "','");
                    div_code = string.Format("In ('{0}')", div_code);
                }
                else
                {
                    div_code = string.Format("= '{0}'", SqlLiteral(pDiv_Code));
                }
                where += string.Format(" And DIV_CODE {0}", div_code);
            }

            if (pMt_Group != "")
            {
                where += string.Format(" And MT_GROUP = '{0}'", SqlLiteral(pMt_Group));
            }

            // With grouping, bOrder is always set too, so Order By always uses the same column as
            // Group By.
            if (pGroup)
            {
                bOrder = true;
                // If an MT_GROUP is fixed, grouping by it would give one row, so rows are split by
                // STAFF_CODE instead. Otherwise they are split by MT_GROUP.
                if (pMt_Group != "")
                {
                    sSql += ", STAFF_CODE";
                    group += " STAFF_CODE";
                    order += " STAFF_CODE";
                }
                else
                {
                    sSql += ", MT_GROUP";
                    group += " MT_GROUP";
                    order += " MT_GROUP";
                }
            }

            // pWhere is appended verbatim right after the built conditions and before Group By. It
            // must be empty or a fragment that continues the Where clause, such as " And ...".
            sSql += " From " + fromT + " Where " + where + pWhere;

            if (pGroup) sSql += " Group By " + group;
            if (bOrder) sSql += " Order By " + order;          

            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
            return dt;
        }

        /// <summary>
        /// Variant where the caller supplies raw SQL for the extra select and group column list
        /// (pGroup) and the sort list (pOrder). Both are inserted unescaped. Here the division
        /// filter is always an equality and never an IN list.
        /// </summary>
        public DataTable getInc_Sum(string pBegin_Date, string pEnd_Date, string pDiv_Code, string pDept_Code, string pMt_Group, string pGroup, string pOrder, string pWhere)
        {
            string sSql = "Select SUM(INC_SUM) INC_SUM, SUM(MED_INCOME)       MED_INCOME, SUM(MTR_INCOME) MTR_INCOME, SUM(MT_INCOME1) MT_INCOME1";
            string fromT = "TMP_INC_SUM";
            string where = string.Format("FEE_DATE Between TO_DATE('{0}', 'YYYYMMDD') And TO_DATE('{1}', 'YYYYMMDD')", SqlLiteral(pBegin_Date), SqlLiteral(pEnd_Date));

            if (pDiv_Code != "") where += string.Format(" And DIV_CODE = '{0}'", SqlLiteral(pDiv_Code));
            if (pDept_Code != "") where += string.Format(" And DEPT_CODE = '{0}'", SqlLiteral(pDept_Code));
            if (pMt_Group != "") where += string.Format(" And MT_GROUP = '{0}'", SqlLiteral(pMt_Group));

            // The same column text goes into both the select list and Group By, so every
            // non-aggregated selected column is grouped.
            if (pGroup != "")
            {
                sSql += ", " + pGroup;
                // Group By and Order By are appended onto pWhere. Any caller filter text in pWhere
                // therefore lands before them, after the built conditions.
                pWhere += " Group By " + pGroup;
            }
            if (pOrder != "") pWhere += " Order By " + pOrder;

            sSql += " From " + fromT + " Where " + where + pWhere;
            
            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
            return dt;
        }
        public DataTable getIncome(string pBegin_Date, string pEnd_Date)
        {
            return getIncome(pBegin_Date, pEnd_Date, "");
        }

        public DataTable getIncome(string pBegin_Date, string pEnd_Date, string pDiv_Code)
        {
            return getIncome(pBegin_Date, pEnd_Date, pDiv_Code, "");
        }

        public DataTable getIncome(string pBegin_Date, string pEnd_Date, string pDiv_Code, string pMt_Group)
        {
            return getIncome(pBegin_Date, pEnd_Date, pDiv_Code, pMt_Group, "");
        }

        public DataTable getIncome(string pBegin_Date, string pEnd_Date, string pDiv_Code, string pMt_Group, string pDoc)
        {
            return getIncome(pBegin_Date, pEnd_Date, pDiv_Code, "", pMt_Group, pDoc, "");
        }

        /// <summary>
        /// Full builder for detail income. It returns one row per ACC_CLASS with the summed FEE,
        /// restricted by the optional division, department, MT_GROUP and staff filters plus raw
        /// pWhere text.
        /// </summary>
        public DataTable getIncome(string pBegin_Date, string pEnd_Date, string pDiv_Code, string pDept_Code, string pMt_Group, string pDoc, string pWhere)
        {
            // Reset only. This method does not compute ant_fee.
            ant_fee = 0;

            string sSql = "Select ACC_CLASS, SUM(FEE) FEE";
            string fromT = "TMP_INCOME";
            string where = string.Format("FEE_DATE Between TO_DATE('{0}', 'YYYYMMDD') And TO_DATE('{1}', 'YYYYMMDD')", SqlLiteral(pBegin_Date), SqlLiteral(pEnd_Date));
            string group = "ACC_CLASS";

            if (pDiv_Code != "")
            {
                // The comma check runs on the already-formatted text. SqlLiteral leaves commas
                // untouched, so the result matches checking pDiv_Code directly: "A,B" still gives
                // In ('A','B').
                string div_code = string.Format("= '{0}'", SqlLiteral(pDiv_Code));
                if (div_code.IndexOf(",") > -1)
                {
                    div_code = SqlLiteral(pDiv_Code).Replace(",", "','");
                    div_code = string.Format("In ('{0}')", div_code);
                }
                where += string.Format(" And DIV_CODE {0}", div_code);
            }

            if (pDept_Code != "")
            {
                where += string.Format(" And DEPT_CODE = '{0}'", SqlLiteral(pDept_Code));
            }

            if (pMt_Group != "")
            {
                where += string.Format(" And MT_GROUP = '{0}'", SqlLiteral(pMt_Group));
            }

            // pDoc is matched against STAFF_CODE.
            if (pDoc != "")
            {
                where += string.Format(" And STAFF_CODE = '{0}'", SqlLiteral(pDoc));
            }

            // pWhere sits before Group By, so it must be a Where continuation and cannot hold
            // grouping or ordering.
            sSql += " From " + fromT + " Where " + where + pWhere + " Group By " + group;

            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
            return dt;
        }

        #region ------- 간호인원-간병비 내역 --------
        /// <summary>
        /// Ungrouped: a single row of totals for the whole period.
        /// </summary>
        public DataTable getWard_Nurse_Inc_Sum(string pBegin_Date, string pEnd_Date)
        {
            return getWard_Nurse_Inc_Sum(pBegin_Date, pEnd_Date, false);
        }

        public DataTable getWard_Nurse_Inc_Sum(string pBegin_Date, string pEnd_Date, bool bStaff)
        {
            return getWard_Nurse_Inc_Sum(pBegin_Date, pEnd_Date, bStaff, "");
        }

        public DataTable getWard_Nurse_Inc_Sum(string pBegin_Date, string pEnd_Date, bool bStaff, string pDept_Code)
        {
            return getWard_Nurse_Inc_Sum(pBegin_Date, pEnd_Date, bStaff, pDept_Code, "");
        }

        public DataTable getWard_Nurse_Inc_Sum(string pBegin_Date, string pEnd_Date, bool bStaff, string pDept_Code, string pMt_Group)
        {
            return getWard_Nurse_Inc_Sum(pBegin_Date, pEnd_Date, bStaff, pDept_Code, pMt_Group, false);
        }

        /// <summary>
        /// No division parameter exists in this family. Only department, MT_GROUP and raw pWhere
        /// narrow the rows.
        /// </summary>
        public DataTable getWard_Nurse_Inc_Sum(string pBegin_Date, string pEnd_Date, bool bStaff, string pDept_Code, string pMt_Group, bool pGroup)
        {
            return getWard_Nurse_Inc_Sum(pBegin_Date, pEnd_Date, bStaff, pDept_Code, pMt_Group, pGroup, "");
        }

        /// <summary>
        /// Full builder for the ward totals. With pGroup, rows are split by DEPT_CODE and, if
        /// bStaff, also by STAFF_CODE. Without pGroup the result is one total row, and bStaff has
        /// no effect.
        /// </summary>
        public DataTable getWard_Nurse_Inc_Sum(string pBegin_Date, string pEnd_Date, bool bStaff, string pDept_Code, string pMt_Group, bool pGroup, string pWhere)
        {
            string sSql = "Select SUM(INC_SUM) INC_SUM, SUM(MED_INCOME)       MED_INCOME, SUM(MTR_INCOME) MTR_INCOME, SUM(MT_INCOME1) MT_INCOME1";
            string fromT = "TMP_INC_SUM";
            string where = string.Format("FEE_DATE Between TO_DATE('{0}', 'YYYYMMDD') And TO_DATE('{1}', 'YYYYMMDD')", SqlLiteral(pBegin_Date), SqlLiteral(pEnd_Date));
            string group = "";

            if (pGroup)  group = "DEPT_CODE";

            if (pDept_Code != "")
            {
                where += string.Format(" And DEPT_CODE = '{0}'", SqlLiteral(pDept_Code));

                // DEPT_CODE is added to the selected columns only when a department filter is also
                // given. Without one, rows are still split by department, but the column is not
                // returned.
                if (pGroup)
                {
                    sSql += ", DEPT_CODE";
                }
            }

            if (pGroup)
            {
                // STAFF_CODE goes into both the select list and Group By, so each row is one
                // department and staff pair.
                if (bStaff)
                {
                    sSql += ", STAFF_CODE";
                    group += ", STAFF_CODE";
                }
            }

            if (pMt_Group != "")
            {
                where += string.Format(" And MT_GROUP = '{0}'", SqlLiteral(pMt_Group));
            }
            
            sSql += " From " + fromT + " Where " + where + pWhere;
            
            // No Order By is added, so row order is whatever the database returns.
            if (pGroup) sSql += " Group By " + group;
            

            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
            return dt;
        }

        public DataTable getWard_Nurse_Income(string pBegin_Date, string pEnd_Date)
        {
            return getWard_Nurse_Income(pBegin_Date, pEnd_Date, "");
        }

        public DataTable getWard_Nurse_Income(string pBegin_Date, string pEnd_Date, string pDiv_Code)
        {
            return getWard_Nurse_Income(pBegin_Date, pEnd_Date, pDiv_Code, "");
        }

        public DataTable getWard_Nurse_Income(string pBegin_Date, string pEnd_Date, string pDiv_Code, string pDept_Code)
        {
            return getWard_Nurse_Income(pBegin_Date, pEnd_Date, pDiv_Code, pDept_Code, "");
        }

        /// <summary>
        /// Turns the MT_GROUP argument into a ready " And MT_GROUP = '...'" fragment and passes it
        /// in the pWhere slot with an empty pDoc. The five- and six-argument overloads differ only
        /// in argument count.
        /// </summary>
        public DataTable getWard_Nurse_Income(string pBegin_Date, string pEnd_Date, string pDiv_Code, string pDept_Code, string pMt_Group)
        {
            string where = pMt_Group == "" ? "" : string.Format(" And MT_GROUP = '{0}'", SqlLiteral(pMt_Group));
            return getWard_Nurse_Income(pBegin_Date, pEnd_Date, pDiv_Code, pDept_Code, where, "");
        }

        /// <summary>
        /// Same query shape as getIncome: ACC_CLASS with summed FEE from TMP_INCOME. MT_GROUP
        /// filtering is possible only through pWhere.
        /// </summary>
        public DataTable getWard_Nurse_Income(string pBegin_Date, string pEnd_Date, string pDiv_Code, string pDept_Code, string pWhere, string pDoc)
        {
            ant_fee = 0;

            string sSql = "Select ACC_CLASS, SUM(FEE) FEE";
            string fromT = "TMP_INCOME";
            string where = string.Format("FEE_DATE Between TO_DATE('{0}', 'YYYYMMDD') And TO_DATE('{1}', 'YYYYMMDD')", SqlLiteral(pBegin_Date), SqlLiteral(pEnd_Date));
            string group = "ACC_CLASS";

            if (pDiv_Code != "")
            {
                string div_code = string.Format("= '{0}'", SqlLiteral(pDiv_Code));
                if (div_code.IndexOf(",") > -1)
                {
                    div_code = SqlLiteral(pDiv_Code).Replace(",", "','");
                    div_code = string.Format("In ('{0}')", div_code);
                }
                where += string.Format(" And DIV_CODE {0}", div_code);
            }

            if (pDept_Code != "") where += string.Format(" And DEPT_CODE = '{0}'", SqlLiteral(pDept_Code));
            if (pDoc != "")
            {
                where += string.Format(" And STAFF_CODE = '{0}'", SqlLiteral(pDoc));
            }

            sSql += " From " + fromT + " Where " + where + pWhere + " Group By " + group;

            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
            return dt;            
        }
        #endregion 

        #region ------- 통계 데이터 1건 이상시 그룹 데이터 -----
        /// <summary>
        /// Returns the TMP_INC_SUM totals as an Inc_Sum object, not a table. pOpr 1 keeps only rows
        /// whose ACNT_DIV is in opr_code, 2 excludes them, and any other value applies no ACNT_DIV
        /// filter.
        /// </summary>
        public Inc_Sum getInc_Sum0(string pBegin_Date, string pEnd_Date, string pDiv_Code,
            string pDept_Code, string pMt_Group, string pDoc, int pOpr)
        {
            string sSql = "Select SUM(INC_SUM) INC_SUM, SUM(MED_INCOME)       MED_INCOME, SUM(MTR_INCOME) MTR_INCOME, SUM(MT_INCOME1) MT_INCOME1";
            sSql += "  From TMP_INC_SUM";
            sSql += " Where FEE_DATE Between TO_DATE('{0}', 'YYYYMMDD') And TO_DATE('{1}', 'YYYYMMDD')";
            // The date placeholders are filled here, before the optional conditions are appended.
            // Those conditions carry no {0} or {1} markers of their own.
            sSql = string.Format(sSql, SqlLiteral(pBegin_Date), SqlLiteral(pEnd_Date));

            string where = "";

            if (pDept_Code != "")
                where += string.Format(" And DEPT_CODE = '{0}'", SqlLiteral(pDept_Code));

            if (pDiv_Code != "")
            {
                string div_code = string.Format("= '{0}'", SqlLiteral(pDiv_Code));
                if (div_code.IndexOf(",") > -1)
                {
                    div_code = SqlLiteral(pDiv_Code).Replace(",", "','");
                    div_code = string.Format("In ('{0}')", div_code);
                }
                where += string.Format(" And DIV_CODE {0}", div_code);
            }

            if (pMt_Group != "")
                where += string.Format(" And MT_GROUP = '{0}'", SqlLiteral(pMt_Group));

            if (pDoc != "")
                where += string.Format(" And STAFF_CODE = '{0}'", SqlLiteral(pDoc));

            // opr_code is used as-is inside the parentheses, for both the In and the Not In form.
            if (pOpr == 1)       //수술자
                where += string.Format(" And ACNT_DIV In ({0})", opr_code);
            else if (pOpr == 2)
                where += string.Format(" And ACNT_DIV Not In ({0})", opr_code);

            sSql += where;

            Inc_Sum incSum = new Inc_Sum();
            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
            // 没有符合的行时 SUM 为空，各项保持 0
            if (dt != null && dt.Rows.Count > 0 && dt.Rows[0]["INC_SUM"] != DBNull.Value)
            {
                incSum.inc_sum = decimal.Parse(dt.Rows[0]["INC_SUM"].ToString());
                incSum.med_income = decimal.Parse(dt.Rows[0]["MED_INCOME"].ToString());
                incSum.mtr_income = decimal.Parse(dt.Rows[0]["MTR_INCOME"].ToString());
            }

            return incSum;
        }

        /// <summary>
        /// Same filters and pOpr handling as getInc_Sum0, but over TMP_INCOME. It returns one row
        /// per ACC_CLASS with the summed FEE.
        /// </summary>
        public DataTable getIncome0(string pBegin_Date, string pEnd_Date,
            string pDiv_Code, string pDept_Code, string pMt_Group, string pDoc, int pOpr)
        {
            string sSql = "Select ACC_CLASS, SUM(FEE) FEE";
            sSql += "  From TMP_INCOME";
            sSql += " Where FEE_DATE Between TO_DATE('{0}', 'YYYYMMDD') And TO_DATE('{1}', 'YYYYMMDD')";
            sSql = string.Format(sSql, SqlLiteral(pBegin_Date), SqlLiteral(pEnd_Date));

            string where = "";

            if (pDept_Code != "")
                where += string.Format(" And DEPT_CODE = '{0}'", SqlLiteral(pDept_Code));

            if (pDiv_Code != "")
            {
                string div_code = string.Format("= '{0}'", SqlLiteral(pDiv_Code));
                if (div_code.IndexOf(",") > -1)
                {
                    div_code = SqlLiteral(pDiv_Code).Replace(",", "','");
                    div_code = string.Format("In ('{0}')", div_code);
                }
                
                where += string.Format(" And DIV_CODE {0}", div_code);
            }

            if (pMt_Group != "")
                where += string.Format(" And MT_GROUP = '{0}'", SqlLiteral(pMt_Group));

            if (pDoc != "")
                where += string.Format(" And STAFF_CODE = '{0}'", SqlLiteral(pDoc));

            if (pOpr == 1)       //수술자
                where += string.Format(" And ACNT_DIV In ({0})", opr_code);
            else if (pOpr == 2)
                where += string.Format(" And ACNT_DIV Not In ({0})", opr_code);


            // Every optional condition is joined with " And " because the base Where clause
            // already holds the date range.
            sSql += where + " Group By ACC_CLASS";

            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);            
            return dt;
        }

        /// <summary>
        /// Returns the distinct DEPT_CODE values in the period, always excluding ACNT_DIV codes
        /// listed in opr_code. The count column is computed but ignored.
        /// </summary>
        public List<string> getDeptList(string pBegin_Date, string pEnd_Date, 
            string pDiv_Code, string pMt_Group, string pDoc)
        {
            string sSql = "Select DEPT_CODE, Count(1)  From TMP_INC_SUM";
            sSql += " Where FEE_DATE Between TO_DATE('{0}', 'YYYYMMDD')";
            sSql += "   And TO_DATE('{1}', 'YYYYMMDD')";
            // Unlike getInc_Sum0, this exclusion is unconditional and has no pOpr switch.
            sSql += "   And ACNT_DIV Not In ({2})";
            sSql = string.Format(sSql, SqlLiteral(pBegin_Date), SqlLiteral(pEnd_Date), opr_code);
            
            string where = "";
            if (pDiv_Code != "")
            {
                string div_code = string.Format("= '{0}'", SqlLiteral(pDiv_Code));
                if (div_code.IndexOf(",") > -1)
                {
                    div_code = SqlLiteral(pDiv_Code).Replace(",", "','");
                    div_code = string.Format("In ('{0}')", div_code);
                }
                where += string.Format(" And DIV_CODE {0}", div_code);
            }

            if (pMt_Group != "")
                where += string.Format(" And MT_GROUP = '{0}'", SqlLiteral(pMt_Group));

            if (pDoc != "")
                where += string.Format(" And STAFF_CODE = '{0}'", SqlLiteral(pDoc));

            // Grouping by DEPT_CODE makes each code appear once. With no Order By, the list order
            // is not fixed.
            sSql += where + " Group By DEPT_CODE";

            List<string> li = new List<string>();
            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
            // A null value becomes an empty string in the list, because DBNull.ToString() returns
            // "".
            foreach (DataRow dr in dt.Rows)
            {
                li.Add(dr["DEPT_CODE"].ToString());
            }
            return li;
        }

        /// <summary>
        /// Distinct STAFF_CODE values for the period with optional division, department and
        /// MT_GROUP filters. No ACNT_DIV filter is applied here.
        /// </summary>
        public List<string> getStaffList(string pBegin_Date, string pEnd_Date, 
            string pDiv_Code, string pDept_Code, string pMt_Group)
        {
            string sSql = "Select STAFF_CODE, Count(1)  From TMP_INC_SUM";
            sSql += " Where FEE_DATE Between TO_DATE('{0}', 'YYYYMMDD')";
            sSql += " And TO_DATE('{1}', 'YYYYMMDD')";
            sSql = string.Format(sSql, SqlLiteral(pBegin_Date), SqlLiteral(pEnd_Date));

            string where = "";
            if (pDiv_Code != "")
            {
                string div_code = string.Format("= '{0}'", SqlLiteral(pDiv_Code));
                if (div_code.IndexOf(",") > -1)
                {
                    div_code = SqlLiteral(pDiv_Code).Replace(",", "','");
                    div_code = string.Format("In ('{0}')", div_code);
                }
                
                where += string.Format(" And DIV_CODE {0}", div_code);
            }

            if (pDept_Code != "")
                where += string.Format(" And DEPT_CODE = '{0}'", SqlLiteral(pDept_Code));

            if (pMt_Group != "")
                where += string.Format(" And MT_GROUP = '{0}'", SqlLiteral(pMt_Group));

            sSql += where + " Group By STAFF_CODE";

            List<string> li = new List<string>();
            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
            foreach (DataRow dr in dt.Rows)
            {
                li.Add(dr["STAFF_CODE"].ToString());
            }
            return li;
        }

        /// <summary>
        /// Distinct MT_GROUP values for the period, optionally limited to one division.
        /// </summary>
        public List<string> getMt_GroupList(string pBegin_Date, string pEnd_Date, string pDiv_Code)
        {
            string sSql = "Select MT_GROUP, Count(1)  From TMP_INC_SUM";
            sSql += " Where FEE_DATE Between TO_DATE('{0}', 'YYYYMMDD')";
            sSql += " And TO_DATE('{1}', 'YYYYMMDD')";
            sSql = string.Format(sSql, SqlLiteral(pBegin_Date), SqlLiteral(pEnd_Date));

            string where = "";
            // Only an equality test: a comma list is not split into an IN list here, so "A,B" is
            // matched as one literal code.
            if (pDiv_Code != "")
                where += string.Format(" And DIV_CODE = '{0}'", SqlLiteral(pDiv_Code));
            
            sSql += where + " Group By MT_GROUP";

            List<string> li = new List<string>();
            DataTable dt = Share.dbAccess.ExecuteDataTable(CommandType.Text, sSql);
            foreach (DataRow dr in dt.Rows)
            {
                li.Add(dr["MT_GROUP"].ToString());
            }
            return li;
        }
        #endregion
        

        //입원수입 통계 데이터 입력
        public bool InsertTmp_I_Income_CH(string pBegin_Date, string pEnd_Date, string pDiv_Code, int pOpr_Type, string pDept_Code, 
            string pMt_Group, string pDoc, int pDate, string pDate_Type, int pStatAnt, int pInc_Type, string pIn_Out, string pClass_Type)
        {
            // Runs one of two stored procedures on the shared connection, which must already be
            // open. The result is read from the pOut output: empty text means success and returns
            // true, and any other text is kept in Error and returns false.
            string sResult  = "";
            string sP_Name = "InsertTmp_I_Income_CH";
            // pInc_Type 1 selects the _A procedure. Every other value uses the default name.
            if (pInc_Type == 1) sP_Name = "InsertTmp_I_Income_CH_A";

            // The command is created per call and uses Share.Global.conn, so it is never opened or
            // closed here.
            OracleCommand cmd = new OracleCommand();
            cmd.Connection = Share.Global.conn;      
            cmd.CommandText = sP_Name;
            cmd.CommandType = CommandType.StoredProcedure; 
            
            // Oracle.DataAccess binds parameters by position unless BindByName is set, so the
            // order of the Add calls below must match the procedure's parameter order. Here
            // pIn_Out and pClass_Type come before pStatAnt.
            OracleParameter parm1 = new OracleParameter("pBegin_Date", OracleDbType.Varchar2, 10);
            parm1.Value = pBegin_Date;
            parm1.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm1);

            OracleParameter parm2 = new OracleParameter("pEnd_Date", OracleDbType.Varchar2, 10);
            parm2.Value = pEnd_Date;
            parm2.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm2);

            OracleParameter parm3 = new OracleParameter("pDiv_Code", OracleDbType.Varchar2, 10);
            parm3.Value = pDiv_Code;
            parm3.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm3);

            OracleParameter parm4 = new OracleParameter("pOpr_Type", OracleDbType.Int32, 10);
            parm4.Value = pOpr_Type;
            parm4.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm4);

            OracleParameter parm5 = new OracleParameter("pDept_Code", OracleDbType.Varchar2, 10);
            parm5.Value = pDept_Code;
            parm5.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm5);

            OracleParameter parm6 = new OracleParameter("pMt_Group", OracleDbType.Varchar2, 10);
            parm6.Value = pMt_Group;
            parm6.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm6);

            OracleParameter parm7 = new OracleParameter("pDoc", OracleDbType.Varchar2, 10);
            parm7.Value = pDoc;
            parm7.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm7);

            OracleParameter parm8 = new OracleParameter("pDate", OracleDbType.Int32, 10);
            parm8.Value = pDate;
            parm8.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm8);

            OracleParameter parm9 = new OracleParameter("pDate_Type", OracleDbType.Varchar2, 10);
            parm9.Value = pDate_Type;
            parm9.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm9);

            OracleParameter parm10 = new OracleParameter("pIn_Out", OracleDbType.Varchar2, 10);
            parm10.Value = pIn_Out;
            parm10.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm10);

            OracleParameter parm11 = new OracleParameter("pClass_Type", OracleDbType.Varchar2, 10);
            parm11.Value = pClass_Type;
            parm11.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm11);

            OracleParameter parm12 = new OracleParameter("pStatAnt", OracleDbType.Int32, 10);
            parm12.Value = pStatAnt;
            parm12.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm12);

            // Output buffer of up to 500 characters that receives the procedure's status text. The
            // empty initial value is only a placeholder.
            OracleParameter parm13 = new OracleParameter("pOut", OracleDbType.Varchar2, 500);
            parm13.Value = sResult;
            parm13.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(parm13);

            // Any Oracle error raised by the call comes out as an exception from ExecuteNonQuery.
            // pOut is read only after a completed call.
            cmd.ExecuteNonQuery();
            this._Error = parm13.Value.ToString();
            if (this._Error != "") return false;
            else return true;
        }


        /// <summary>
        /// Runs InsertTmp_Inc_Sum_CH with only pClass_Type and pOut. Success is judged the same
        /// way: empty pOut means true, and any other text is kept in Error.
        /// </summary>
        public bool InsertTmp_Inc_Sum_CH(string pClass_Type)
        {
            string sResult = "";
            OracleCommand cmd = new OracleCommand();
            cmd.Connection = Share.Global.conn;
            cmd.CommandText = "InsertTmp_Inc_Sum_CH";
            cmd.CommandType = CommandType.StoredProcedure;
            
            OracleParameter parm10 = new OracleParameter("pClass_Type", OracleDbType.Varchar2, 10);
            parm10.Value = pClass_Type;
            parm10.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm10);

            OracleParameter parm13 = new OracleParameter("pOut", OracleDbType.Varchar2, 500);
            parm13.Value = sResult;
            parm13.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(parm13);

            cmd.ExecuteNonQuery();
            this._Error = parm13.Value.ToString();
            if (this._Error != "") return false;
            else return true;
        }

        //외래수입 통계 데이터 입력
        public bool InsertTmp_O_Income_CH(string pBegin_Date, string pEnd_Date, string pDiv_Code, 
           string pMt_Group, string pDoc, int pDate, string pDate_Type, int pStatAnt, int pInc_Type, 
            string pIn_Out, string pClass_Type)
        {
            // Outpatient counterpart of InsertTmp_I_Income_CH. It has no pOpr_Type or pDept_Code,
            // and it reports status through pOut and Error the same way.
            string sResult = "";
            string sP_Name = "InsertTmp_O_Income_CH";
            // The alternate procedure name here has no _CH suffix, unlike the inpatient _A
            // variant.
            if (pInc_Type == 1) sP_Name = "InsertTmp_O_Income_A";
            OracleCommand cmd = new OracleCommand();
            cmd.Connection = Share.Global.conn;
            cmd.CommandText = sP_Name;
            cmd.CommandType = CommandType.StoredProcedure;

            // Positional binding applies here too. The order is dates, division, MT_GROUP, doctor,
            // date settings, pIn_Out, pClass_Type, pStatAnt, then pOut.
            OracleParameter parm1 = new OracleParameter("pBegin_Date", OracleDbType.Varchar2, 10);
            parm1.Value = pBegin_Date;
            parm1.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm1);

            OracleParameter parm2 = new OracleParameter("pEnd_Date", OracleDbType.Varchar2, 10);
            parm2.Value = pEnd_Date;
            parm2.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm2);

            OracleParameter parm3 = new OracleParameter("pDiv_Code", OracleDbType.Varchar2, 10);
            parm3.Value = pDiv_Code;
            parm3.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm3);

            OracleParameter parm6 = new OracleParameter("pMt_Group", OracleDbType.Varchar2, 10);
            parm6.Value = pMt_Group;
            parm6.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm6);

            OracleParameter parm7 = new OracleParameter("pDoc", OracleDbType.Varchar2, 10);
            parm7.Value = pDoc;
            parm7.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm7);

            OracleParameter parm8 = new OracleParameter("pDate", OracleDbType.Int32, 10);
            parm8.Value = pDate;
            parm8.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm8);

            OracleParameter parm9 = new OracleParameter("pDate_Type", OracleDbType.Varchar2, 10);
            parm9.Value = pDate_Type;
            parm9.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm9);

            OracleParameter parm10 = new OracleParameter("pIn_Out", OracleDbType.Int32, 10);
            parm10.Value = pIn_Out;
            parm10.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm10);
                                 
            OracleParameter parm13 = new OracleParameter("pClass_Type", OracleDbType.Int32, 10);
            parm13.Value = pClass_Type;
            parm13.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm13);

            OracleParameter parm14 = new OracleParameter("pStatAnt", OracleDbType.Int32, 10);
            parm14.Value = pStatAnt;
            parm14.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(parm14);

            // Same status contract as the other Insert methods: empty text means true, and any
            // other text goes into Error with a false result.
            OracleParameter parm15 = new OracleParameter("pOut", OracleDbType.Varchar2, 500);
            parm15.Value = sResult;
            parm15.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(parm15);

            cmd.ExecuteNonQuery();
            this._Error = parm15.Value.ToString();
            if (this._Error != "") return false;
            else return true;
        }
    }
}
