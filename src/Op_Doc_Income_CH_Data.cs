/*
 * Builds a division-then-staff income tree for a statistics report. Search runs everything in one
 * transaction: it fills the temporary tables TMP_INCOME and TMP_INC_SUM, limits the class columns
 * to classes with income in the window, then walks divisions and their staff. Along the way it
 * adds "其他" catch-all nodes for codes missing from the master tables, plus total nodes. Each node
 * gets valueList, one fee per class column from calcAccValue, and totalValue from calcTotal, which
 * also takes the antibiotic fee that calcAccValue returns.
 */
using System;
using System.Data;
using Share;

namespace Pas_Stat
{
    public class Op_Doc_Income_CH_Data : Inc_Sum_Data
    {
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

        public Op_Doc_Income_CH_Data(string pDate_Type, string pDiv_Code, string pInOut_Type, string pClass_Type,
            string pBegin_Date, string pEnd_Date)
            : base(pBegin_Date, pEnd_Date)
        {
            setIncStatAnt();

            setIncStatStatAcct();

            date_type = pDate_Type;
            acc_type = Acc_Type.accI;
            div_code = pDiv_Code;
            inc_type = 0;
            inout_type = pInOut_Type;
            class_type = pClass_Type;

            // Both window fields are set to the current system date, not to pBegin_Date/pEnd_Date
            // (those go to the base class). They bound listWhere and every getIncome/getInc_Sum
            // read, while the temp-table fill uses the base begin_date/end_date.
            sBegin_Date = sysUnit.getSysDate("YYYYMMDD");
            sEnd_Date = sBegin_Date;

            pasBase = PasBase.getInstance();
        }

        /// <summary>
        /// Commits only when Search0 returns true; a false result or any exception rolls back, and
        /// an exception is first passed to Global.HandleDbException with the "PAS" tag, so callers
        /// only ever see false.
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
            catch (Exception error)
            {
                Global.HandleDbException("PAS", error, "", "");
                Global.RollBackTrans();
                return false;
            }
        }

        private bool Search0()
        {
            // 在临时表插入数据
            if (!tmpDo.InsertTmp_O_Income_CH(begin_date, end_date, div_code, "", "", 0,
                date_type, IncStatAnt, inc_type, inout_type, class_type))
                return false;

            if (!tmpDo.InsertTmp_Inc_Sum_CH(class_type))
                return false;

            string sCode = "";
            // class_type "2" selects the MST_INV_CLAS code column and FillInvList; any other
            // value, including empty, selects account classes.
            if (class_type == "2")
                sCode = "MST_INV_CLAS.INV_CLAS_CDE";
            else
                sCode = "MST_ACC_CLAS.ACC_CLAS_CDE";

            // FEE_DATE runs from the start of sBegin_Date up to, but not including, the day after
            // sEnd_Date, so the whole end day counts even when a time part is stored.
            string strCls = "Select 1 From TMP_INCOME Where ACC_CLASS = {0} " +
                            "  And FEE_DATE >= TO_DATE('{1}', 'YYYYMMDD') " +
                            "  And FEE_DATE < TO_DATE('{2}', 'YYYYMMDD') + 1";
            strCls = string.Format(strCls, sCode, sBegin_Date, sEnd_Date);

            strCls = string.Format(" And Exists ({0})", strCls);
            this.listWhere = strCls;

            if (class_type == "2")
                // 填充列表
                FillInvList();
            else
                FillAccList();

            this.FillDivList();
            // In the code shown, every path of the recursive Search ends in return true, so
            // problems there surface only as exceptions.
            if (!Search(nodeData, 1, div_code))
                return false;

            // The catch-all and grand-total nodes are added only when searching all divisions
            // (empty div_code).
            if (div_code == "")
            {
                // {0} takes a table name: first TMP_INCOME, then TMP_INC_SUM, each time keeping
                // rows whose DIV_CODE has no MST_DIV entry.
                string sqlStr = " And Not Exists (Select 1 From MST_DIV Where DIV_CODE = {0}.DIV_CODE)";
                string tmpWhere = string.Format(sqlStr, "TMP_INCOME");
                DataTable table = tmpDo.getIncome(sBegin_Date, sEnd_Date, "", "", "", "", tmpWhere);
                NodeData tmp;
                if (table != null && table.Rows.Count > 0)
                {
                    tmp = new NodeData();
                    tmp.Code = "--@";
                    tmp.Text = "其他";
                    nodeData.Add(tmp);

                    tmpWhere = string.Format(sqlStr, "TMP_INC_SUM");
                    DataTable tmpTable = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, "", "", false, tmpWhere);
                    decimal tmpAnt_Fee;
                    // 计算药品分类的总额
                    this.calcAccValue(tmp, table, out tmpAnt_Fee);
                    if (tmpTable != null && tmpTable.Rows.Count > 0)
                        calcTotal(tmp, tmpTable.Rows[0], tmpAnt_Fee);
                }

                tmp = new NodeData();
                // goPrev marks the grand total, which is read through the two-argument overloads
                // with no division or extra filter.
                tmp.goPrev = true;
                tmp.Text = "总计";
                nodeData.Add(tmp);
                table = tmpDo.getIncome(sBegin_Date, sEnd_Date);
                decimal tmpAnt_Fee1;
                // 计算药品分类的总额
                this.calcAccValue(tmp, table, out tmpAnt_Fee1);

                DataTable tmpTable1 = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date);
                if (tmpTable1 != null && tmpTable1.Rows.Count > 0)
                    calcTotal(tmp, tmpTable1.Rows[0], tmpAnt_Fee1);
            }
            return true;
        }

        /// <summary>
        /// 递归树搜索
        /// </summary>
        private bool Search(NodeData pData, int pLevel, string pCode)
        {
            NodeData ch;
            // Level 1 adds one node per DIV_CODE grouped in TMP_INC_SUM and ignores pCode in that
            // query; level 2 adds one node per staff code of division pCode; any other level adds
            // nothing.
            if (pLevel == 1)
            {
                DataTable divTable = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, "", "", "", "DIV_CODE", "", "");
                foreach (DataRow row in divTable.Rows)
                {
                    string keyCode = row["DIV_CODE"].ToString();
                    // Division codes missing from the cached MST_DIV dictionary are skipped here;
                    // at the top level their income shows up under Search0's "其他" node.
                    if (pasBase.dctDiv.ContainsKey(keyCode))
                    {
                        ch = new NodeData();
                        ch.Code = keyCode;
                        ch.Text = pasBase.dctDiv[keyCode].div_name;
                        pData.Add(ch);

                        if (!Search(ch, 2, ch.Code))
                            return false;

                        string sqlStr = " And Not Exists (Select 1 From MST_STAF Where USR_ID = {0}.STAFF_CODE)";
                        string tmpWhere = string.Format(sqlStr, "TMP_INCOME");
                        DataTable table = tmpDo.getIncome(sBegin_Date, sEnd_Date, keyCode, "", "", "", tmpWhere);
                        if (table != null && table.Rows.Count > 0)
                        {
                            NodeData tmp = new NodeData();
                            tmp.Code = "--@";
                            tmp.Text = "其他";
                            ch.Add(tmp);

                            tmpWhere = string.Format(sqlStr, "TMP_INC_SUM");
                            // This reassigns divTable. The foreach keeps walking the original
                            // rows, but the check before the division total then tests the table
                            // read here.
                            divTable = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, ch.Code, "", "", "", "", tmpWhere);
                            decimal tmpAnt_Fee;
                            // 计算药品分类的总额
                            this.calcAccValue(tmp, table, out tmpAnt_Fee);
                            if (divTable != null && divTable.Rows.Count > 0)
                                calcTotal(tmp, divTable.Rows[0], tmpAnt_Fee);
                        }

                        NodeData tmp2 = new NodeData();
                        tmp2.Text = ch.Text + "总计";
                        ch.Add(tmp2);
                        table = tmpDo.getIncome(sBegin_Date, sEnd_Date, keyCode, "", "", "", "");
                        decimal tmpAnt_Fee1;
                        // 计算药品分类的总额
                        this.calcAccValue(tmp2, table, out tmpAnt_Fee1);
                        if (divTable != null && divTable.Rows.Count > 0)
                            calcTotal(tmp2, row, tmpAnt_Fee1);
                    }
                }
            }
            else if (pLevel == 2)
            {
                DataTable divTable = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, pCode, "", "", "STAFF_CODE", "", "");
                foreach (DataRow row in divTable.Rows)
                {
                    string keyCode = row["STAFF_CODE"].ToString();
                    if (pasBase.dctStaff.ContainsKey(keyCode))
                    {
                        ch = new NodeData();
                        ch.Code = keyCode;
                        ch.Text = pasBase.dctStaff[ch.Code].staff_name;

                        pData.Add(ch);
                        DataTable table = tmpDo.getIncome(sBegin_Date, sEnd_Date, pCode, "", "", ch.Code, "");
                        decimal tmpAnt_Fee;
                        // 计算药品分类的总额
                        this.calcAccValue(ch, table, out tmpAnt_Fee);
                        if (divTable != null && divTable.Rows.Count > 0)
                            calcTotal(ch, row, tmpAnt_Fee);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fills from one summary row: [0] INC_SUM, [1] MED_INCOME, [2] MED_INCOME minus
        /// MT_INCOME1, [3] MTR_INCOME, [4] INC_SUM minus MED_INCOME, [5] that minus MTR_INCOME, [6]
        /// MED_INCOME as a rounded percent of INC_SUM, and [7] when totalSize exceeds 7, the
        /// antibiotic fee as a percent of MED_INCOME. Example: 200, 50, 30, 10 with fee 12 give
        /// 200, 50, 40, 30, 150, 120, 25, 24. totalSize must be at least 7.
        /// </summary>
        private void calcTotal(NodeData pData, DataRow pRow, decimal pAnt_Fee)
        {
            decimal[] totalValue = new decimal[totalSize];
            decimal inc_sum = 0;
            // TryParse leaves 0 on null or unparsable values.
            decimal.TryParse(pRow["INC_SUM"].ToString(), out inc_sum);

            decimal med_income = 0;
            decimal.TryParse(pRow["MED_INCOME"].ToString(), out med_income);

            decimal mtr_income = 0;
            decimal.TryParse(pRow["MTR_INCOME"].ToString(), out mtr_income);

            decimal mt_income1 = 0;
            decimal.TryParse(pRow["MT_INCOME1"].ToString(), out mt_income1);

            totalValue[0] = inc_sum;
            totalValue[1] = med_income;
            totalValue[2] = med_income - mt_income1;
            totalValue[3] = mtr_income;
            totalValue[4] = inc_sum - med_income;
            totalValue[5] = totalValue[4] - mtr_income;

            // The zero checks avoid dividing by zero; Math.Round on a decimal rounds halves to
            // even, so 12.5 becomes 12.
            if (inc_sum == 0)
                totalValue[6] = 0;
            else
                totalValue[6] = Math.Round((med_income * 100) / inc_sum);

            if (totalSize > 7)
            {
                if (med_income == 0)
                    totalValue[7] = 0;
                else
                    totalValue[7] = Math.Round((pAnt_Fee * 100) / med_income);
            }
            pData.totalValue = totalValue;
        }

        /// <summary>
        /// Each row's fee goes to the position of its ACC_CLASS in accList, and classes with no row
        /// stay 0. Codes not in accList are dropped, and a later row for the same class overwrites
        /// an earlier one.
        /// </summary>
        private void calcAccValue(NodeData pData, DataTable table, out decimal pAnt_Fee)
        {
            decimal[] accValue = new decimal[accNum];
            pAnt_Fee = 0;

            foreach (DataRow row in table.Rows)
            {
                string str = row["ACC_CLASS"].ToString();
                int idx = accList.IndexOf(str);
                // decimal.Parse throws on an empty or non-numeric FEE, which unwinds to Search and
                // rolls back.
                decimal value = decimal.Parse(row["FEE"].ToString());
                if (idx >= 0)
                {
                    accValue[idx] = value;
                }
                // '@@@', the antibiotic row that Mst_Acc_Class can append, is returned as pAnt_Fee
                // for calcTotal; it also fills a column if accList contains it.
                if (str == "@@@")
                    pAnt_Fee = value;
            }
            pData.valueList = accValue;
        }
    }
}
