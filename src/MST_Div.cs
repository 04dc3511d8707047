/*
 * Builds Oracle SQL text against the MST_DIV division table and HR_Bus_Struct, runs it through
 * Share.dbAccess.ExecuteDataTable, and returns a DataTable, or a comma-joined code string from
 * getAllSubDiv. The short overloads fill unused filters with empty strings and a false subtree
 * flag, then call the four-argument getDiv, where an empty string means no filter. Single codes
 * are escaped by Quote. A parent argument with a comma after its first character goes raw into an
 * In (...) list, so the caller must pass it already quoted, e.g. 'A','B'.
 */
using System;
using System.Data;

namespace Pas_Stat
{

	public class MST_Div
	{
		public MST_Div()
		{
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a SQL string literal, e.g. a'b
		/// becomes a''b; null is returned unchanged.
		/// </summary>
		private static string Quote(string pValue)
		{
			return pValue == null ? null : pValue.Replace("'", "''");
		}

		public DataTable getDiv(string pUp_Div, string pDiv_Code, string pLowest, bool pSub_All)
		{
			string cmdStr = "Select DIV_CODE, DIV_NAME, UP_DIV_CDE, LOWEST_FLAG " + 
				" From MST_DIV Where 1=1";

			// 层级条件放在筛选条件之后：Start With 须跟在 Where 之后
			string sAll = "";
			// A null pUp_Div passes this test and then throws at IndexOf; pass "" to mean no
			// parent filter.
			if (pUp_Div != "")
			{
				string upFmt = " = '{0}'";
				// IndexOf > 0 treats a comma as a list marker only from the second character on; a
				// value that starts with a comma is quoted as one code.
				if (pUp_Div.IndexOf(",") > 0)
					upFmt = " In ({0})";

				string upDiv = pUp_Div.IndexOf(",") > 0
					? string.Format(upFmt, pUp_Div)
					: string.Format(upFmt, Quote(pUp_Div));

				// With pSub_All the hierarchical clause returns every descendant of the parent or
				// parents at any depth; without it only rows whose UP_DIV_CDE matches directly are
				// returned.
				if (pSub_All)
					sAll = " Start With UP_DIV_CDE {0} Connect By Prior DIV_CODE = UP_DIV_CDE";
				else
					sAll = " And UP_DIV_CDE {0}";
			
				sAll = string.Format(sAll, upDiv);
			}

			if (pDiv_Code != "")
				cmdStr += string.Format(" And DIV_CODE = '{0}'", Quote(pDiv_Code));
			
			if (pLowest != "")
				cmdStr += string.Format(" And LOWEST_FLAG = '{0}'", Quote(pLowest));

			cmdStr += sAll + " Order By DIV_CODE";

			return Share.dbAccess.ExecuteDataTable(CommandType.Text, cmdStr);
		}

		/// <summary>
		/// 取临床直属科室
		/// </summary>
		/// <param name="pSub_All"></param>
		/// <returns></returns>
		public DataTable getClinicDiv(bool pSub_All)
		{
			// Uses the public divClinic field as the parent code, so the result follows that
			// field's current value.
			return getSubDiv(divClinic, pSub_All);
		}

		/// <summary>
		/// 获取指定科室信息
		/// </summary>
		/// <param name="pDiv_Code"></param>
		/// <returns></returns>
		public DataTable getDiv(string pDiv_Code, bool pSub_All)
		{
			return getDiv("", pDiv_Code, "", pSub_All);
		}	
		public DataTable getSubDiv(string pUp_Code, bool pSub_All)
		{
			return getDiv(pUp_Code, "", "", pSub_All);
		}



		public DataTable getDiv(string pUp_Div, string pDiv_Code, string pLowest)
		{
			return getDiv(pUp_Div, pDiv_Code, pLowest, false);
		}
		public DataTable getClinicDiv()
		{
			return getSubDiv(divClinic);
		}
		public DataTable getDiv(string pDiv_Code)
		{
			return getDiv("", pDiv_Code, "");
		}

		public DataTable getSubDiv(string pUp_Code)
		{
			return getDiv(pUp_Code, "", "");
		}


		/// <summary>
		/// Returns pUp_Div followed by each descendant DIV_CODE in DIV_CODE order, comma-separated;
		/// e.g. parent 10 with descendants 101 and 102 yields "10,101,102", and a parent with no
		/// descendants yields just "10". An empty pUp_Div is not treated as "no filter" here.
		/// </summary>
		public string getAllSubDiv(string pUp_Div)
		{
			string cmdStr = "Select DIV_CODE, DIV_NAME, UP_DIV_CDE, LOWEST_FLAG " + 
				" From MST_DIV Start With UP_DIV_CDE {0} Connect By Prior DIV_CODE = UP_DIV_CDE"; 
			string upFmt = " = '{0}'";
			if (pUp_Div.IndexOf(",") > 0)
				upFmt = " In ({0})";

			string upDiv = pUp_Div.IndexOf(",") > 0
				? string.Format(upFmt, pUp_Div)
				: string.Format(upFmt, Quote(pUp_Div));
			cmdStr = string.Format(cmdStr, upDiv);
			cmdStr += " Order By DIV_CODE";

			string res = pUp_Div;
			DataTable dataTable = Share.dbAccess.ExecuteDataTable(CommandType.Text, cmdStr);

			foreach(DataRow dataRow in dataTable.Rows)
			{
				res += "," + dataRow["DIV_CODE"].ToString();
			}

			return res;
		}


		/// <summary>
		/// Walks the hierarchy upward: pStart is a raw SQL condition that picks the start rows, and
		/// Connect By Prior UP_DIV_CDE = DIV_CODE follows each row to its ancestors. Distinct drops
		/// ancestors reached from more than one start row, and Oracle applies the optional
		/// UP_DIV_CDE Where filter after the hierarchy is built.
		/// </summary>
		public DataTable getDivStartWith(string pUp_Div, string pStart)
		{
			string upFmt = " = '{0}'";
			if (pUp_Div == "")
				upFmt = "";
			else
			{
				if (pUp_Div.IndexOf(",") > 0)
					upFmt = " In ({0})";

				upFmt = " And UP_DIV_CDE " + (pUp_Div.IndexOf(",") > 0
					? string.Format(upFmt, pUp_Div)
					: string.Format(upFmt, Quote(pUp_Div)));
			}

			string cmdStr = "Select distinct DIV_CODE, DIV_NAME, UP_DIV_CDE, LOWEST_FLAG " + 
				" From MST_Div Where 1 = 1 {0} Start With {1} Connect By Prior UP_DIV_CDE = DIV_CODE"; 
			
			cmdStr = string.Format(cmdStr, upFmt, pStart);

			cmdStr += " Order By DIV_CODE";
       
			return Share.dbAccess.ExecuteDataTable(CommandType.Text, cmdStr);
		}


		/// <summary>
		/// 获取病区列表
		/// </summary>
		/// <param name="pDep_Id"></param>
		/// <returns></returns>
		public DataTable getHR_Bus_Struct(string pDep_Id, Acc_Type pAcc)
		{
			string cmdStr = "Select DEPT_ID, DEPT_NAME " +
				" From HR_Bus_Struct Where 1=1";

			if (pDep_Id != "")
				cmdStr += string.Format(" And DEPT_ID = '{0}'", Quote(pDep_Id));

			// 只查询病区
            switch (pAcc)
            {
                // Only accI and accO narrow the rows by an FLH_ORGANIZE prefix; any other Acc_Type
                // returns every matching department.
                case Acc_Type.accI:
                    cmdStr += " And FLH_ORGANIZE Like '71%'";
                    break;
                case Acc_Type.accO:
                    cmdStr += " And FLH_ORGANIZE Like '61%'";
                    break;
            }
       
			return Share.dbAccess.ExecuteDataTable(CommandType.Text, cmdStr);		
		}
		
		
		public DataTable getDivList(string pDiv_Code)
		{
			// Aliases DIV_CODE and DIV_NAME to DEPT_ID and DEPT_NAME, the same column names
			// getHR_Bus_Struct returns; no Order By is applied.
			string cmdStr = "Select DIV_CODE DEPT_ID, DIV_NAME DEPT_NAME " +
				" From MST_DIV Where 1=1";

			if (pDiv_Code != "")
				cmdStr += string.Format(" And DIV_CODE = '{0}'", Quote(pDiv_Code));
       
			return Share.dbAccess.ExecuteDataTable(CommandType.Text, cmdStr);
		}

		public string divClinic = "1";	// 临床
		public string dvDiv_Type = "DIV_TYPE";

	}
}
