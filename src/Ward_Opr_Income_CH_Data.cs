/*
 * Builds the statistics tree of income by account or invoice class, broken down by division, then
 * department, then staff, with 其他 and total rows added along the way. Search runs Search0 inside a
 * database transaction and commits only on success. Search0 calls routines that fill TMP_INCOME
 * and TMP_INC_SUM, sets the class filter, loads the column list, and then recursively builds
 * nodeData. Each node gets per-class amounts from calcAccValue and derived totals from calcTotal.
 * Codes not in the PasBase dictionaries get no node. Separate 其他 rows collect income whose code
 * has no match in MST_DIV, IPM_DEPT or MST_STAF.
 */
using System;
using System.Data;
using Share;

namespace Pas_Stat
{
    public class Ward_Opr_Income_CH_Data : Inc_Sum_Data
    {
        /// <summary>
        /// These two fields filter every query of the temp tables and are kept apart from the
        /// begin_date and end_date held by the base class.
        /// </summary>
        private string sBegin_Date;
        private string sEnd_Date;
        private string date_type;
        private string div_code;
        private int inc_type;
        private string inout_type;
        private string class_type;
        private PasBase pasBase;

        private Tmp_Income_CH_Do tmpDo = new Tmp_Income_CH_Do();
        private SysUnit sysUnit = new SysUnit();

        public Ward_Opr_Income_CH_Data(string pDate_Type, string pDiv_Code, string pInOut_Type, string pClass_Type,
            string pBegin_Date, string pEnd_Date)
            : base(pBegin_Date, pEnd_Date)
        {
            setIncStatAnt();
            setIncStatStatAcct();

            this.date_type = pDate_Type;
            this.acc_type = Acc_Type.accI;
            this.div_code = pDiv_Code;
            this.inc_type = 0;
            this.inout_type = pInOut_Type;
            this.class_type = pClass_Type;
            // Both query dates are set to the current system date in YYYYMMDD form, so every
            // temp-table query below covers that single day.
            this.sBegin_Date = sysUnit.getSysDate("YYYYMMDD");
            this.sEnd_Date = this.sBegin_Date;
            pasBase = PasBase.getInstance();
        }

        /// <summary>
        /// Everything in Search0, including the temp-table fill, shares one transaction: a false
        /// result or an exception rolls it back, and only full success commits.
        /// </summary>
        public bool Search()
        {
            Global.BeginTrans();
            try
            {
                if (Search0())
                {
                    Global.CommitTrans();
                    return true;
                }
                else
                {
                    Global.RollBackTrans();
                    return false;
                }
            }
            catch (Exception e)
            {
                // The exception is reported through HandleDbException before the rollback and is
                // not rethrown, so the caller sees only false.
                Global.HandleDbException("PAS", e, "", "");
                Global.RollBackTrans();
                return false;
            }
        }

        private bool Search0()
        {

            // The temp tables are filled for the base class's begin_date and end_date, and the
            // tree built below reads from them.
            if (!tmpDo.InsertTmp_I_Income_CH(begin_date, end_date, div_code, 1, "", "", "",
                    0, date_type, IncStatAnt, inc_type, inout_type, class_type))
                return false;

            if (!tmpDo.InsertTmp_Inc_Sum_CH(class_type))
                return false;

            string accColumn;
            // class_type "2" selects invoice classes and any other value selects accounting
            // classes. The choice sets both the column compared in the subquery and which of
            // FillInvList or FillAccList runs.
            if (class_type == "2")
            {
                accColumn = "MST_INV_CLAS.INV_CLAS_CDE";
            }
            else
            {
                accColumn = "MST_ACC_CLAS.ACC_CLAS_CDE";
            }
            // The correlated subquery keeps only list entries whose class has income between the
            // two dates. The test < end + 1 includes the whole end day, whatever the time of day.
            string where = "Select 1 From TMP_INCOME Where ACC_CLASS = {0}"
                + "   And FEE_DATE >= TO_DATE('{1}', 'YYYYMMDD')"
                + "   And FEE_DATE < TO_DATE('{2}', 'YYYYMMDD') + 1";
            where = string.Format(where, accColumn,
                sBegin_Date, sEnd_Date);

            where = string.Format(" And Exists ({0})", where);
            // listWhere is assigned before FillInvList or FillAccList runs below.
            listWhere = where;

            if (class_type == "2")
            {
                FillInvList();
            }
            else
            {
                FillAccList();
            }

            // Builds levels 1 to 3 under nodeData, and a false return from any deeper level ends
            // the search with false.
            if (!Search(nodeData, 1, div_code))
                return false;

            // The top-level 其他 and 总计 rows are added only when no division was chosen.
            if (div_code == "")
            {
                string strNotDiv = " And Not Exists (Select 1 From MST_DIV Where DIV_CODE = {0}.DIV_CODE)";
                string curNotDiv;

                curNotDiv = string.Format(strNotDiv, "TMP_INCOME");
                DataTable otherIncome = tmpDo.getIncome(sBegin_Date, sEnd_Date, "", "", "", "", curNotDiv);
                if (otherIncome != null && otherIncome.Rows.Count > 0)
                {
                    NodeData data = new NodeData();
                    data.Code = "--@";
                    data.Text = "其他";
                    data.OrdStr = SysUnit.MaxNodeString;
                    nodeData.Add(data);

                    curNotDiv = string.Format(strNotDiv, "TMP_INC_SUM");
                    DataTable otherSum = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, "", "", false, curNotDiv);
                    decimal ant_fee;
                    // ant_fee is taken from the @@@ row of the income query and feeds
                    // totalValue[7] in calcTotal.
                    calcAccValue(data, otherIncome, out ant_fee);
                    if (otherSum != null && otherSum.Rows.Count > 0)
                        calcTotal(data, otherSum.Rows[0], ant_fee);
                }

                NodeData totalData = new NodeData();
                // The grand total's OrdStr is MaxNodeString plus "0", so in string order it
                // follows the 其他 row's MaxNodeString.
                totalData.OrdStr = SysUnit.MaxNodeString + "0";
                totalData.goPrev = true;
                totalData.Text = "总计";
                nodeData.Add(totalData);

                // The two-argument overloads apply no division filter, so the grand total covers
                // every temp-table row in the date range.
                DataTable totalIncome = tmpDo.getIncome(sBegin_Date, sEnd_Date);
                decimal total_ant_fee;
                calcAccValue(totalData, totalIncome, out total_ant_fee);
                DataTable totalSum = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date);
                if (totalSum != null && totalSum.Rows.Count > 0)
                    calcTotal(totalData, totalSum.Rows[0], total_ant_fee);
            }
            return true;
        }


        private bool Search(NodeData pData, int pLevel, string pCode)
        {
            NodeData data;
            DataTable table;
            decimal ant_fee;
            if (pLevel == 1)
            {
                // Level 1 reads TMP_INC_SUM grouped by DIV_CODE, so each row both names a division
                // and carries the sums later used for that division's total node.
                table = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, "", "", "", "DIV_CODE", "", "");
                foreach (DataRow row in table.Rows)
                {
                    string code = row["DIV_CODE"].ToString();
                    if (pasBase.dctDiv.ContainsKey(code))
                    {
                        data = new NodeData();
                        data.Code = code;
                        data.Text = pasBase.dctDiv[code].div_name;
                        data.OrdStr = pasBase.dctDiv[code].ord_seq;
                        pData.Add(data);

                        if (!Search(data, 2, data.Code))
                            return false;

                        string strNotDept = " And Not Exists (Select 1 From IPM_DEPT Where DEPT_CDE = {0}.DEPT_CODE)";
                        string curNotDept = string.Format(strNotDept, "TMP_INCOME");
                        DataTable otherIncome = tmpDo.getIncome(sBegin_Date, sEnd_Date, code, "", "", "", curNotDept);
                        NodeData data1;
                        if (otherIncome != null && otherIncome.Rows.Count > 0)
                        {
                            data1 = new NodeData();
                            data1.Code = "--@";
                            data1.Text = "其他";
                            // 其他 gets MaxNodeInt - 1 and the division total gets MaxNodeInt,
                            // giving them the two highest order numbers, with the total highest.
                            data1.OrdInt = SysUnit.MaxNodeInt - 1;
                            data.Add(data1);

                            curNotDept = string.Format(strNotDept, "TMP_INC_SUM");
                            table = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, code, "", "", "", "", curNotDept);
                            calcAccValue(data1, otherIncome, out ant_fee);

                            if (table != null && table.Rows.Count > 0)
                                calcTotal(data1, table.Rows[0], ant_fee);
                        }

                        // The division total gets its per-class amounts from all of the division's
                        // income and its totals from the grouped row of this loop.
                        data1 = new NodeData();
                        data1.Text = data.Text + "总计";
                        data1.OrdInt = SysUnit.MaxNodeInt;
                        data.Add(data1);

                        DataTable income = tmpDo.getIncome(sBegin_Date, sEnd_Date, code, "", "", "", "");
                        calcAccValue(data1, income, out ant_fee);

                        if (table != null && table.Rows.Count > 0)
                            calcTotal(data1, row, ant_fee);
                    }
                }
            }
            else if (pLevel == 2)
            {
                // Level 2 groups the division's sums by DEPT_CODE; pCode is the division code at
                // this level.
                table = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, pCode, "", "", "DEPT_CODE", "", "");
                foreach (DataRow row in table.Rows)
                {
                    string code = row["DEPT_CODE"].ToString();
                    if (pasBase.dctIpm_Dept.ContainsKey(code))
                    {
                        data = new NodeData();
                        data.Code = code;
                        data.Text = pasBase.dctIpm_Dept[code].dept_name;
                        data.OrdInt = pasBase.dctIpm_Dept[code].ord_seq;
                        pData.Add(data);

                        if (!Search(data, 3, data.Code))
                            return false;

                        // Income whose STAFF_CODE matches no USR_ID in MST_STAF is gathered into
                        // this department's 其他 row.
                        string strNotStaff = " And Not Exists (Select 1 From MST_STAF Where USR_ID = {0}.STAFF_CODE)";
                        string curNotStaff = string.Format(strNotStaff, "TMP_INCOME");
                        DataTable otherIncome = tmpDo.getIncome(sBegin_Date, sEnd_Date, pCode, code, "", "", curNotStaff);
                        if (otherIncome != null && otherIncome.Rows.Count > 0)
                        {
                            NodeData data1 = new NodeData();
                            data1.Code = "--@";
                            data1.Text = "其他";
                            data.Add(data1);

                            curNotStaff = string.Format(strNotStaff, "TMP_INC_SUM");
                            table = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, pCode, code, "", "", "", curNotStaff);
                            calcAccValue(data1, otherIncome, out ant_fee);

                            if (table != null && table.Rows.Count > 0)
                                calcTotal(data1, table.Rows[0], ant_fee);
                        }

                        // The department subtotal uses all of the department's income, including
                        // the part shown under 其他.
                        NodeData data2 = new NodeData();
                        data2.Text = data.Text + "小计";
                        data.Add(data2);

                        DataTable income = tmpDo.getIncome(sBegin_Date, sEnd_Date, pCode, code, "", "", "");
                        calcAccValue(data2, income, out ant_fee);

                        if (table != null && table.Rows.Count > 0)
                            calcTotal(data2, row, ant_fee);
                    }
                }
            }
            else if (pLevel == 3)
            {
                // Level 3 needs both codes: pData.parentData is the division node and pCode is the
                // department, so each staff node is limited to that department.
                table = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, pData.parentData.Code, pCode, "", "STAFF_CODE", "", "");
                foreach (DataRow row in table.Rows)
                {
                    string code = row["STAFF_CODE"].ToString();
                    if (pasBase.dctStaff.ContainsKey(code))
                    {
                        data = new NodeData();
                        data.Code = code;
                        data.Text = pasBase.dctStaff[data.Code].staff_name;
                        pData.Add(data);

                        DataTable income = tmpDo.getIncome(sBegin_Date, sEnd_Date, pData.parentData.Code, pCode, "",
                                data.Code, "");
                        calcAccValue(data, income, out ant_fee);

                        if (table != null && table.Rows.Count > 0)
                            calcTotal(data, row, ant_fee);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Derives the total columns from one TMP_INC_SUM row. For example, INC_SUM 1000,
        /// MED_INCOME 400, MTR_INCOME 100, MT_INCOME1 50 and an ant fee of 60 give 1000, 400, 350,
        /// 100, 600, 500, 40 and 15.
        /// </summary>
        private void calcTotal(NodeData pData, DataRow pRow, decimal pAnt_Fee)
        {
            decimal[] totalValue = new decimal[totalSize];

            decimal inc_sum = 0;
            // TryParse leaves 0 when the column is null or not numeric, so a missing figure counts
            // as zero.
            decimal.TryParse(pRow["INC_SUM"].ToString(), out inc_sum);

            decimal med_sum = 0;
            decimal.TryParse(pRow["MED_INCOME"].ToString(), out med_sum);

            decimal mtr_sum = 0;
            decimal.TryParse(pRow["MTR_INCOME"].ToString(), out mtr_sum);

            decimal mt1_sum = 0;
            decimal.TryParse(pRow["MT_INCOME1"].ToString(), out mt1_sum);


            totalValue[0] = inc_sum;
            totalValue[1] = med_sum;
            totalValue[2] = med_sum - mt1_sum;
            totalValue[3] = mtr_sum;
            totalValue[4] = inc_sum - med_sum;
            totalValue[5] = totalValue[4] - mtr_sum;

            if (inc_sum == 0)
            {
                totalValue[6] = 0;
            }
            else
            {
                // This is a percentage of income, rounded to a whole number by decimal Math.Round,
                // which rounds halves to even, so 12.5 gives 12.
                totalValue[6] = Math.Round(med_sum * 100 / inc_sum);
            }

            // The eighth column is filled only when the base class's totalSize is above 7;
            // otherwise pAnt_Fee is not used.
            if (totalSize > 7)
            {
                // A zero denominator gives 0 here instead of a DivideByZeroException.
                if (med_sum == 0)
                {
                    totalValue[7] = 0;
                }
                else
                {
                    totalValue[7] = Math.Round(pAnt_Fee * 100 / med_sum);
                }
            }

            pData.totalValue = totalValue;
        }

        /// <summary>
        /// Places each TMP_INCOME row at the position of its ACC_CLASS in accList. Classes not in
        /// the list are dropped, and if a class appears twice the later row wins.
        /// </summary>
        private void calcAccValue(NodeData pData, DataTable table, out decimal pAnt_Fee)
        {
            decimal[] vals = new decimal[accNum];
            pAnt_Fee = 0;

            foreach (DataRow row in table.Rows)
            {
                string acc = row["ACC_CLASS"].ToString();
                int index = accList.IndexOf(acc);

                // Unlike TryParse in calcTotal, Parse throws on a null or non-numeric FEE, and the
                // exception ends the search through the catch in Search.
                decimal val = decimal.Parse(row["FEE"].ToString());
                if (index >= 0)
                {
                    vals[index] = val;
                }

                // The @@@ row's fee is returned as pAnt_Fee, and it is also stored in vals if
                // accList contains @@@.
                if (acc == "@@@")
                    pAnt_Fee = val;
            }

            pData.valueList = vals;
        }
    }
}
