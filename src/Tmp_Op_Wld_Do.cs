/*
 * Builds Oracle SQL against two workload tables and runs two stored procedures that fill them.
 * getWorkLoad and getWld_Sum each build a SUM query. Each starts from a date range in YYYYMMDD
 * form, adds optional division, staff, raw extra condition, grouping and ordering, and runs the
 * query through Share.dbAccess. InsertOpWorkLoad and InsertOp_Wld_Sum call procedures of the same
 * names on the shared Global.conn. They report failure through the procedure's pOut text, which is
 * kept in Error. Only the insert methods set Error; the query methods leave it unchanged.
 */
using System;
using System.Data;
using Share;

namespace Pas_Stat
{
    public class Tmp_Op_Wld_Do
    {
        public Tmp_Op_Wld_Do()
        {
        }

   
        /// <summary>
        /// Holds the pOut text of the last procedure call; it is empty after a call that succeeded.
        /// </summary>
        private string _Error = "";
        public string Error
        {
            get { return _Error; }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, so ab'c becomes
        /// ab''c. A null passes through, and string.Format renders it as empty.
        /// </summary>
        private static string Quote(string pValue)
        {
            return pValue == null ? null : pValue.Replace("'", "''");
        }

        /// <summary>
        /// Empty strings switch off every optional filter, grouping and ordering in the full
        /// overload.
        /// </summary>
        public DataTable getWorkLoad(string pBegin_Date, string pEnd_Date)
        {
            return getWorkLoad(pBegin_Date, pEnd_Date, "", "", "", "", "");
        }

        public DataTable getWorkLoad(string pBegin_Date, string pEnd_Date,
            string pDiv_Code, string pDoc, string pGroup, string pOrder, string pWhere)
        {
            string szSql = "Select SUM(CLN_NUM) CLN_NUM, "
                + "SUM(CLN_FEE)       CLN_FEE, "
                + "SUM(REG_FEE) REG_FEE, "
                + "SUM(SAVE_TIMES)       SAVE_TIMES, SUM(CHB_FEE) CHB_FEE";

            string szTables = "TMP_OP_WLD";
            // BETWEEN includes both end days, and both dates must be text that the YYYYMMDD mask
            // of TO_DATE accepts.
            string szCondition = string.Format(
                "ACC_DATE Between TO_DATE('{0}', 'YYYYMMDD') And TO_DATE('{1}', 'YYYYMMDD')"
                , Quote(pBegin_Date), Quote(pEnd_Date));

            // Only the empty string skips this filter. A null code passes the test, is rendered as
            // empty by Quote and string.Format, and yields DIV_CODE = ''.
            if (pDiv_Code != "")
                szCondition += string.Format(" And DIV_CODE = '{0}'", Quote(pDiv_Code));

            if (pDoc != "")
                szCondition += string.Format(" And STAFF_CODE = '{0}'", Quote(pDoc));

            // Appended verbatim with no separator, so the caller's text must start with its own "
            // And ..." and must already have its quotes doubled.
            if (pWhere != "")
                szCondition += pWhere;
            // The grouping is set to FEE_TYPE here whatever the caller passed. The result
            // therefore always has one row per FEE_TYPE, with FEE_TYPE as the last column, and the
            // branch below always runs.
            pGroup = "FEE_TYPE";
            if (pGroup != "")
            {
                szSql += ", " + pGroup;
                // Group By and Order By are appended to the condition string, so the final text
                // reads Where ... Group By FEE_TYPE Order By ...; any pOrder must name a grouped
                // or aggregated column.
                szCondition += " Group By " + pGroup;
            }

            if (pOrder != "")
                szCondition += " Order By " + pOrder;

            szSql = szSql + " From " + szTables + " Where " + szCondition;

            DataTable table = Share.dbAccess.ExecuteDataTable(CommandType.Text, szSql);

            return table;
        }

        public DataTable getWld_Sum(string pBegin_Date, string pEnd_Date)
        {
            return getWld_Sum(pBegin_Date, pEnd_Date, "", "", "", "", "");
        }

        public DataTable getWld_Sum(string pBegin_Date, string pEnd_Date,
            string pDiv_Code, string pDoc, string pGroup, string pOrder, string pWhere)
        {
            // OP_NUM is summed under the alias OP_SUM, so readers of this result must use that
            // name.
            string szSql = "Select SUM(OP_NUM) OP_SUM, SUM(EMER_NUM) EMER_NUM, "
                + "      SUM(CLN_NUM) CLN_NUM, SUM(RC_NUM) RC_NUM, "
                + "      SUM(SAVE_TIMES) SAVE_TIMES, SUM(CLN_FEE) CLN_FEE, "
                + "      SUM(REG_FEE) REG_FEE, SUM(CHB_FEE) CHB_FEE";

            string szTables = "TMP_OP_WLD_SUM";
            string szCondition = string.Format(
                "ACC_DATE Between TO_DATE('{0}', 'YYYYMMDD') And TO_DATE('{1}', 'YYYYMMDD')"
                , Quote(pBegin_Date), Quote(pEnd_Date));

            if (pDiv_Code != "")
                szCondition += string.Format(" And DIV_CODE = '{0}'", Quote(pDiv_Code));

            if (pDoc != "")
                szCondition += string.Format(" And STAFF_CODE = '{0}'", Quote(pDoc));

            if (pWhere != "")
                szCondition += pWhere;

            // Here the caller's pGroup is used. For example, "STAFF_CODE" adds STAFF_CODE to the
            // select list and Group By STAFF_CODE, giving one row per staff member; an empty value
            // gives a single row of totals.
            if (pGroup != "")
            {
                szSql += ", " + pGroup;
                szCondition += " Group By " + pGroup;
            }

            if (pOrder != "")
                szCondition += " Order By " + pOrder;

            szSql = szSql + " From " + szTables + " Where " + szCondition;

            DataTable table = Share.dbAccess.ExecuteDataTable(CommandType.Text, szSql);

            return table;
        }

        /// <summary>
        /// Runs the InsertOpWorkLoad procedure on the shared connection. Any exception from
        /// ExecuteNonQuery propagates to the caller, so Error is updated only when the call
        /// completes.
        /// </summary>
        public bool InsertOpWorkLoad(string pBegin_Date, string pEnd_Date, string pDiv_Code, int pDate, int pCountFee)
        {
            string sResult = "";

            string szProcName = "InsertOpWorkLoad";
            Oracle.DataAccess.Client.OracleCommand cmd = new Oracle.DataAccess.Client.OracleCommand();
            cmd.Connection = Share.Global.conn;
            cmd.CommandText = szProcName;
            cmd.CommandType = CommandType.StoredProcedure;

            // ODP.NET binds parameters by position unless BindByName is set, so these must be
            // added in the order the procedure declares them.
            Oracle.DataAccess.Client.OracleParameter pBegin_Date0 =
                new Oracle.DataAccess.Client.OracleParameter("pBegin_Date", Oracle.DataAccess.Client.OracleDbType.Varchar2, 10);
            pBegin_Date0.Value = pBegin_Date;
            pBegin_Date0.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(pBegin_Date0);

            Oracle.DataAccess.Client.OracleParameter pEnd_Date0 =
                new Oracle.DataAccess.Client.OracleParameter("pEnd_Date", Oracle.DataAccess.Client.OracleDbType.Varchar2, 10);
            pEnd_Date0.Value = pEnd_Date;
            pEnd_Date0.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(pEnd_Date0);

            Oracle.DataAccess.Client.OracleParameter pDiv_Code0 =
                new Oracle.DataAccess.Client.OracleParameter("pDiv_Code", Oracle.DataAccess.Client.OracleDbType.Varchar2, 10);
            pDiv_Code0.Value = pDiv_Code;
            pDiv_Code0.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(pDiv_Code0);

            Oracle.DataAccess.Client.OracleParameter pDate0 =
                new Oracle.DataAccess.Client.OracleParameter("pDate", Oracle.DataAccess.Client.OracleDbType.Int32, 10);
            pDate0.Value = pDate;
            pDate0.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(pDate0);
            
            Oracle.DataAccess.Client.OracleParameter pCountFee0 =
                new Oracle.DataAccess.Client.OracleParameter("pCountFee", Oracle.DataAccess.Client.OracleDbType.Int32, 10);
            pCountFee0.Value = pCountFee;
            pCountFee0.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(pCountFee0);

            // pOut is an output buffer of up to 500 characters that the procedure writes; the
            // empty starting value is overwritten.
            Oracle.DataAccess.Client.OracleParameter pOut =
                new Oracle.DataAccess.Client.OracleParameter("pOut", Oracle.DataAccess.Client.OracleDbType.Varchar2, 500);
            pOut.Value = sResult;
            pOut.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(pOut);

            cmd.ExecuteNonQuery();
            _Error = pOut.Value.ToString();

            // Any non-empty text from the procedure counts as failure, and the caller reads it
            // from Error.
            if (_Error != "") return false;

            return true;
        }

        /// <summary>
        /// Follows the same pattern as InsertOpWorkLoad but passes only the date range, so a caller
        /// that needs both tables must call each procedure.
        /// </summary>
        public bool InsertOp_Wld_Sum(string pBegin_Date, string pEnd_Date)
        {
            string sResult = "";

            string szProcName = "InsertOp_Wld_Sum";
            Oracle.DataAccess.Client.OracleCommand cmd = new Oracle.DataAccess.Client.OracleCommand();
            cmd.Connection = Share.Global.conn;
            cmd.CommandText = szProcName;
            cmd.CommandType = CommandType.StoredProcedure;

            Oracle.DataAccess.Client.OracleParameter pBegin_Date0 =
                new Oracle.DataAccess.Client.OracleParameter("pBegin_Date", Oracle.DataAccess.Client.OracleDbType.Varchar2, 10);
            pBegin_Date0.Value = pBegin_Date;
            pBegin_Date0.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(pBegin_Date0);

            Oracle.DataAccess.Client.OracleParameter pEnd_Date0 =
                new Oracle.DataAccess.Client.OracleParameter("pEnd_Date", Oracle.DataAccess.Client.OracleDbType.Varchar2, 10);
            pEnd_Date0.Value = pEnd_Date;
            pEnd_Date0.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(pEnd_Date0);

            Oracle.DataAccess.Client.OracleParameter pOut =
                new Oracle.DataAccess.Client.OracleParameter("pOut", Oracle.DataAccess.Client.OracleDbType.Varchar2, 500);
            pOut.Value = sResult;
            pOut.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(pOut);

            cmd.ExecuteNonQuery();
            _Error = pOut.Value.ToString();

            if (_Error != "") return false;

            return true;
        }
    }
}
