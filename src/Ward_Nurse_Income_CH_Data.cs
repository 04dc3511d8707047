/*
 * Builds a multi-level income tree under the root nodeData: departments, divisions within each
 * department, and staff within each division, each node carrying per-class fees and derived
 * totals. Search wraps the work in a database transaction. Search0 first fills the temporary
 * tables and limits the class list to classes with income in the period, then calls the recursive
 * Search, which adds child nodes level by level. Department and division levels add an Other node
 * for codes missing from the master table plus a total node. A run without a department code also
 * adds root-level Other and grand-total nodes. calcAccValue and calcTotal turn query rows into
 * each node's valueList and totalValue arrays.
 */
using System;
using System.Data;


namespace Pas_Stat
{
	/// <summary>
	/// Ward_Nurse_Income_CH_Data 的摘要说明。
	/// </summary>
	public class Ward_Nurse_Income_CH_Data : Inc_Sum_Data
	{
		string sBegin_Date;		// 开始日期（当天系统日期）
		string sEnd_Date;		// 结束日期（当天系统日期）
		string date_type;
		string dept_code;
		int inc_type;
		
		string inout_type;
		string class_type;
		
		PasBase pasBase;
		Tmp_Income_CH_Do tmpDo = new Tmp_Income_CH_Do();
		SysUnit sysUnit = new SysUnit();


		/// <summary>
		/// Fixes acc_type to accI and inc_type to 0. The base constructor receives the caller's
		/// dates, which Search0 passes on as begin_date and end_date when filling the temporary
		/// tables. sBegin_Date and sEnd_Date, used by every later read, are both set here to the
		/// same system date whatever the arguments.
		/// </summary>
		public Ward_Nurse_Income_CH_Data(string pDate_Type, string pDept_Code, string pInOut_Type, string pClass_Type, string pBegin_Date, string pEnd_Date) : 
			base(pBegin_Date, pEnd_Date)
		{
			setIncStatAnt();
			setIncStatStatAcct();			

			date_type = pDate_Type;
			acc_type = Acc_Type.accI;			
			dept_code = pDept_Code;
			inc_type = 0;
			inout_type = pInOut_Type;
			class_type = pClass_Type;
			
			sBegin_Date = sysUnit.getSysDate("YYYYMMDD");			
			sEnd_Date = sBegin_Date;	
	
			pasBase = PasBase.getInstance();
		}

		public bool Search()
		{
			// Commits only when Search0 returns true; a false result or any exception rolls back.
			// Exceptions are first reported to HandleDbException under "PAS", then false is
			// returned.
			Share.Global.BeginTrans();
            try
            {
                if (Search0()) {
                    Share.Global.CommitTrans();
                    return true;
                } else {
                    Share.Global.RollBackTrans();
                    return false;
                }
            }
			catch(Exception error)
			{
                Share.Global.HandleDbException("PAS", error, "", "");
				Share.Global.RollBackTrans();
				return false;
			}
		}

		bool Search0()
		{
			// If either insert fails the search ends with false, which Search turns into a
			// rollback.
			if (!tmpDo.InsertTmp_I_Income_CH(begin_date, end_date, "", 2, dept_code, "", "", 0, date_type, IncStatAnt, inc_type, inout_type, class_type))
				return false;

            if (!tmpDo.InsertTmp_Inc_Sum_CH(class_type))
				return false;

			string sAcc;
			// class_type "2" makes the class list use invoice class codes; any other value uses
			// accounting class codes, and the Exists test below correlates on the matching column.
			if (class_type == "2")
				sAcc = "MST_INV_CLAS.INV_CLAS_CDE";
			else
				sAcc = "MST_ACC_CLAS.ACC_CLAS_CDE";

			string subSql = 
				"Select 1 " +
				"From TMP_INCOME " +
				"Where ACC_CLASS = {0} " + 
				"  And FEE_DATE >= TO_DATE('{1}', 'YYYYMMDD') " +
				"  And FEE_DATE < TO_DATE('{2}', 'YYYYMMDD') + 1";			
			// The window covers the whole end day: FEE_DATE >= begin at midnight and < end + 1
			// day. With begin and end on the same day D, it runs from the start of D up to, but
			// not including, the next midnight.
			subSql = string.Format(subSql, sAcc, sBegin_Date, sEnd_Date);

			subSql = string.Format(" And Exists ({0})", subSql);
			// listWhere is assigned before FillInvList or FillAccList runs, so the filter is in
			// place when the class and division lists are filled.
			listWhere = subSql;

            if (class_type == "2")
                FillInvList();
            else
                FillAccList();

			FillDivList();

			// Starts the recursion at level 1 under the root; dept_code is passed as pCode, but
			// level 1 itself does not filter by it.
			if (!Search(nodeData, 1, dept_code))
				return false;

			if (dept_code == "")
			{	
			    // 以下计算其他
				string subField = " And Not Exists (Select 1 From IPM_DEPT Where DEPT_CDE = {0}.DEPT_CODE)";
				// Other gathers TMP_INCOME rows whose DEPT_CODE has no IPM_DEPT entry; the same
				// condition is re-formatted for TMP_INC_SUM below, so fees and totals cover the
				// same rows.
				string field = string.Format(subField, "TMP_INCOME");
			
				DataTable rOther = tmpDo.getIncome(sBegin_Date, sEnd_Date, "", "", "", "", field);
			
				if (rOther != null && rOther.Rows.Count > 0)
				{
					NodeData node = new NodeData();
					node.Code = "--@";
					node.Text = "其他";
					// MaxNodeInt - 1 and MaxNodeInt give Other and the grand total the two highest
					// OrdInt values, with Other one below the total.
					node.OrdInt = SysUnit.MaxNodeInt - 1;
					nodeData.Add(node);

					field = string.Format(subField, "TMP_INC_SUM");
					
					DataTable dtOther = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, "", "", false, field);
					
					decimal anti_fee;
					calcAccValue(node, rOther, out anti_fee);
					if (dtOther != null && dtOther.Rows.Count > 0)
						calcTotal(node, dtOther.Rows[0], anti_fee);
				}

				// 以下计算总计
				NodeData t_node = new NodeData();
				t_node.OrdInt = SysUnit.MaxNodeInt;
				t_node.goPrev = true;
				t_node.Text = "总计";
				nodeData.Add(t_node);
			
				// The grand total reads the temporary tables for the period with no extra filter,
				// so it includes rows that no department node shows.
				DataTable rTot = tmpDo.getIncome(sBegin_Date, sEnd_Date);
				decimal t_anti_fee;
				calcAccValue(t_node, rTot, out t_anti_fee);
				DataTable dtTot = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date);

				if (dtTot != null && dtTot.Rows.Count > 0)
					calcTotal(t_node, dtTot.Rows[0], t_anti_fee);
			}


			return true;
		}

		
		/// <summary>
		/// 递归的生成树
		/// </summary>
		/// <param name="pData">父节点</param>
		/// <param name="pLevel">当前层</param>
		/// <param name="pCode">父节点代码</param>
		/// <returns></returns>
		private bool Search(NodeData pData, int pLevel, string pCode)
		{
			NodeData childData;
			NodeData node;
			DataTable rOther;
			DataTable childTable;
			decimal anti_fee;
            string field;
			
			if (pLevel == 1)
			{
				childTable = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, "", "", "", "DEPT_CODE", "", "");

				// foreach evaluated childTable.Rows once, so reassigning childTable to the Other
				// summary below does not change the loop.
				foreach(DataRow row in childTable.Rows)
				{
                    string childCode = row["DEPT_CODE"].ToString();

                    // Departments missing from dctIpm_Dept get no node, so their amounts appear
                    // under no department but remain in the grand total.
                    if (pasBase.dctIpm_Dept.ContainsKey(childCode)) {
                        childData = new NodeData();
					    childData.Code = childCode;
						
						childData.Text = pasBase.dctIpm_Dept[childCode].dept_name;
					    childData.OrdInt = pasBase.dctIpm_Dept[childCode].ord_seq;
					
					    pData.Add(childData);

					    // Divisions are added before Other and the department total, so they come
					    // first among its children.
					    if (!Search(childData, 2, childData.Code))
						    return false;

					    // 以下计算除科室代码以外的OTHER值				
					    field = " And Not Exists (Select 1 From MST_DIV Where DIV_CODE = {0}.DIV_CODE)";
					    field = string.Format(field, "TMP_INCOME");

					    // Other collects this department's rows whose DIV_CODE is absent from
					    // MST_DIV; the node is added only when such rows exist.
					    rOther = tmpDo.getIncome(sBegin_Date, sEnd_Date, "", childCode, "", "", field);
					    if (rOther != null && rOther.Rows.Count > 0)
					    {
						    node = new NodeData();
						    node.Code = "--@";
						    node.Text = "其他";
						    node.OrdStr = SysUnit.MaxNodeString;
						    childData.Add(node);
						    field = " And Not Exists (Select 1 From MST_DIV Where DIV_CODE = {0}.DIV_CODE)";
						    field = string.Format(field, "TMP_INC_SUM");

						    childTable = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, "", childCode, "", "", "", field);
						    calcAccValue(node, rOther, out anti_fee);
						    if (childTable != null && childTable.Rows.Count > 0)
							    calcTotal(node, childTable.Rows[0], anti_fee);
					    }

					    // 以下计算小计
					    node = new NodeData();
					    node.Text = childData.Text + "总计";
					    // OrdStr MaxNodeString + "0" compares just after Other's MaxNodeString,
					    // keeping the department total last among string-ordered children.
					    node.OrdStr = SysUnit.MaxNodeString + "0";

					    childData.Add(node);
					    DataTable subTotal = tmpDo.getIncome(sBegin_Date, sEnd_Date, "", childCode, "", "", "");

					    calcAccValue(node, subTotal, out anti_fee);
					    // The total's summary figures come from this department's own grouped row,
					    // not from a fresh query.
					    if (childTable != null && childTable.Rows.Count > 0)
						    calcTotal(node, row, anti_fee);
                    }
				}
			}
			else if (pLevel == 2)
			{
				// Level 2 groups this department's summary by DIV_CODE; only divisions found in
				// dctDiv become nodes.
				childTable = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, "", pCode, "", "DIV_CODE", "", "");

				foreach(DataRow row in childTable.Rows)
				{
					string childCode = row["DIV_CODE"].ToString();

                    if (pasBase.dctDiv.ContainsKey(childCode))
                    {
						childData = new NodeData();
						childData.Code = childCode;

						childData.Text = pasBase.dctDiv[childData.Code].div_name;
						childData.OrdStr = pasBase.dctDiv[childData.Code].ord_seq;


						pData.Add(childData);

						if (!Search(childData, 3, childData.Code))
							return false;

						// 以下计算除人员代码以外的OTHER值				
						field = " And Not Exists (Select 1 From MST_STAF Where USR_ID = {0}.STAFF_CODE)";
						field = string.Format(field, "TMP_INCOME");

						// Other here gathers this division's rows whose STAFF_CODE is absent from
						// MST_STAF.
						rOther = tmpDo.getIncome(sBegin_Date, sEnd_Date, childCode, pCode, "", "", field);
						if (rOther != null && rOther.Rows.Count > 0)
						{
							node = new NodeData();
							node.Code = "--@";
							node.Text = "其他";
							childData.Add(node);
							field = " And Not Exists (Select 1 From MST_STAF Where USR_ID = {0}.STAFF_CODE)";
							field = string.Format(field, "TMP_INC_SUM");

							childTable = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, childCode, pCode, "", "", "", field);
							calcAccValue(node, rOther, out anti_fee);
							if (childTable != null && childTable.Rows.Count > 0)
								calcTotal(node, childTable.Rows[0], anti_fee);
						}

						// 以下计算小计
						node = new NodeData();
						// The division subtotal gets no OrdStr, unlike the department total.
						node.Text = childData.Text + "小计";

						childData.Add(node);
						DataTable subTotal = tmpDo.getIncome(sBegin_Date, sEnd_Date, childCode, pCode, "", "", "");

						calcAccValue(node, subTotal, out anti_fee);
						if (childTable != null && childTable.Rows.Count > 0)
							calcTotal(node, row, anti_fee);
                    }
				}
			}
			else if (pLevel == 3)
			{
				// Staff are grouped within both the division (pCode) and its department, read from
				// pData.parentData, so the same division code under two departments is kept apart.
				childTable = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, pCode, pData.parentData.Code, "", "STAFF_CODE", "", "");

				foreach(DataRow row in childTable.Rows)
				{
					string childCode = row["STAFF_CODE"].ToString();

                    if (pasBase.dctStaff.ContainsKey(childCode)) {
						childData = new NodeData();

						childData.Code = childCode;
						childData.Text = pasBase.dctStaff[childData.Code].staff_name;

						pData.Add(childData);

						// Each staff leaf gets its fees from a query narrowed to division,
						// department and staff, and its totals from its own grouped row.
						DataTable subTotal = tmpDo.getIncome(sBegin_Date, sEnd_Date, pCode, pData.parentData.Code, "", childData.Code, "");

						calcAccValue(childData, subTotal, out anti_fee);

						if (childTable != null && childTable.Rows.Count > 0)
							calcTotal(childData, row, anti_fee);
                    }
				}
			}

			// Returns false only when a deeper level does, and level 3 always returns true.
			return true;
		}		


		/// <summary>
		/// Fills totalValue from a summary row; totalSize must be at least 7. Example: INC_SUM 200,
		/// MED_INCOME 50, MTR_INCOME 30, MT_INCOME1 10 and anti fee 20 give 200, 50, 40, 30, 150,
		/// 120, 25, and 40 in an eighth slot.
		/// </summary>
		private void calcTotal(NodeData pData, DataRow pRow, decimal pAnt_Fee)
		{
			decimal[] totValue = new decimal[totalSize];
	
			// 收入合计
			decimal incSum = 0;
			// TryParse leaves 0 for an empty or non-numeric value, such as a database null.
			decimal.TryParse(pRow["INC_SUM"].ToString(), out incSum);

			// 医疗收入
			// 药品 -- 医疗收入(不含门诊挂号诊金)
			decimal medIn = 0;
			decimal.TryParse(pRow["MED_INCOME"].ToString(), out medIn);

			// 医材
			decimal mtrIn = 0;
			decimal.TryParse(pRow["MTR_INCOME"].ToString(), out mtrIn);

			// 其它医疗收入 -- 医院发生的其它医疗费用
			decimal mtIn1 = 0;
			decimal.TryParse(pRow["MT_INCOME1"].ToString(), out mtIn1);

				
			totValue[0] = incSum;				// 收入合计
			totValue[1] = medIn;				// 药品收入
			totValue[2] = medIn - mtIn1;		// 药品其它收入


			totValue[3] = mtrIn;				// 医材收入
			totValue[4] = incSum - medIn;			// 非药品收入

			totValue[5] = totValue[4] - mtrIn;

			// Zero income yields 0 instead of dividing by zero; Math.Round uses banker's rounding,
			// so 12.5 becomes 12.
			if (incSum == 0)
				totValue[6] = 0;
			else
				totValue[6] = Math.Round(medIn * 100 / incSum);		// 药占比

			// The eighth slot is filled only when totalSize allows it: pAnt_Fee as a rounded
			// percent of MED_INCOME, or 0 when MED_INCOME is 0.
			if (totalSize > 7)
			{
				if (medIn == 0)	
					totValue[7] = 0;
				else
					totValue[7] = Math.Round(pAnt_Fee * 100 / medIn);
			}

			pData.totalValue = totValue;
		}

		/// <summary>
		/// Places each row's FEE at the position of its ACC_CLASS in accList, so valueList lines up
		/// with the class list; classes not in accList are dropped.
		/// </summary>
		private void calcAccValue(NodeData pData, DataTable table, out decimal pAnt_Fee)
		{
			decimal[] values = new decimal[accNum];
			pAnt_Fee = 0;

			string acc;
			decimal fee;
			int idx;
			foreach(DataRow row in table.Rows)
			{
				acc = row["ACC_CLASS"].ToString();

				idx = accList.IndexOf(acc);

				// decimal.Parse throws on an empty or non-numeric FEE, unlike the TryParse calls
				// in calcTotal; the exception reaches Search's catch, which rolls back.
				fee = decimal.Parse(row["FEE"].ToString());
				if (idx >= 0)
				{
					// This assigns rather than adds, so a class appearing in two rows keeps the
					// later fee.
					values[idx] = fee;
				}

				// The "@@@" row is returned separately as pAnt_Fee for the eighth total; it is
				// also stored in values if accList contains it.
				if (acc == "@@@")
					pAnt_Fee = fee;
			}

			pData.valueList = values;
		}	
	}
}
