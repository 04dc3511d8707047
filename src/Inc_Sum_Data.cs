/*
 * Builds a hierarchical income report for a date range: division, then department, then staff,
 * with one value per account or inventory class and a row of derived totals for each node.
 * Inc_Sum_Data holds the report parameters, the total-column labels and the class and division
 * lookup lists loaded from master tables. Ward_Doc_Income_CH_Data fills temporary income tables
 * through tmpDo, then walks their grouped rows recursively into the report's nodeData tree. Order
 * matters: setIncStatAnt must run before calcTotal, because it decides whether there are 7 or 8
 * total columns, and a Fill method must run before calcAccValue, because accNum sizes the
 * per-class arrays. Search runs all of this inside one database transaction.
 */
using System;
using System.Data;
using Share;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Pas_Stat
{
    public class Inc_Sum_Data: BaseReport
    {
        private string _begin_date;
        private string _end_date;
        /// <summary>
        /// Kept in step with _incStatAnt only when it is set through the IsIncStatAnt setter;
        /// assigning the field directly leaves the int copy stale.
        /// </summary>
        private bool _isIncStatAnt;
        /// <summary>
        /// SQL fragment beginning with " And", appended by the class queries in FillAccList and
        /// FillInvList; it must be set before either is called.
        /// </summary>
        private string _listWhere;
        private Acc_Type _acc_type;
        private Pas_Parmeters pas_para = new Pas_Parmeters();
        private string _div_code = "";
        private string _incStatStatAcct = "0";
        private int _incStatAnt = 0;
        /// <summary>
        /// Must equal the length of _totalText, because calcTotal sizes its array by totalSize and
        /// writes index 7 only when the size exceeds 7.
        /// </summary>
        private int _totalSize = 7;
        private List<decimal[]> _totalValue = new List<decimal[]>();
        private string[] _totalText = new string[] { "收入合计", "药品收入1", "药品收入2", "材料收入", "医疗收入1", "医疗收入2", "药品比例" };
        /// <summary>
        /// _accList and _accNameList are parallel: index i in each describes the same class, and
        /// calcAccValue uses that index as the value column.
        /// </summary>
        private List<string> _accList = new List<string>();
        private List<string> _accNameList = new List<string>();
        /// <summary>
        /// Overwritten with the latest row count on each Fill call, while the lists are appended to
        /// without clearing, so each Fill method is meant to run once per instance.
        /// </summary>
        private int _accNum = 0;
        private List<string> _divList = new List<string>();
        private List<string> _divNameList = new List<string>();
        private int _divNum = 0;
        private List<decimal[]> _valueList = new List<decimal[]>();

        public Inc_Sum_Data(string pBegin_Date, string pEnd_Date)
        {
            _begin_date = pBegin_Date;
            _end_date = pEnd_Date;
        }

        public string begin_date
        {
            get { return _begin_date; }
            set { _begin_date = value; }
        }

        public string div_code
        {
            get { return _div_code; }
            set { _div_code = value; }
        }

        public string end_date
        {
            get { return _end_date; }
            set { _end_date = value; }
        }

        /// <summary>
        /// The setter also derives the 0/1 integer form that IncStatAnt exposes for the temp-table
        /// insert.
        /// </summary>
        public bool IsIncStatAnt
        {
            get
            {
                return _isIncStatAnt;
            }
            set
            {
                _isIncStatAnt = value;
                if (_isIncStatAnt)
                    _incStatAnt = 1;
                else
                    _incStatAnt = 0;
            }

        }

        public string IncStatStatAcct
        {
            get
            {
                return _incStatStatAcct;
            }
            set
            {
                _incStatStatAcct = value;
            }
        }

        public int IncStatAnt
        {
            get { return _incStatAnt; }
        }

        public int totalSize
        {
            get { return _totalSize; }
            set { _totalSize = value; }
        }

        public List<decimal[]> totalValue
        {
            get { return _totalValue; }
            set { _totalValue = value; }
        }

        public string[] totalText
        {
            get { return _totalText; }
            set { _totalText = value; }
        }

        public string listWhere
        {
            get { return _listWhere; }
            set { _listWhere = value; }
        }

        public List<string> accList
        {
            get { return _accList; }
        }

        public List<string> accNameList
        {
            get { return _accNameList; }
        }

        public int accNum
        {
            get { return _accNum; }
            set { _accNum = value; }
        }

        public List<string> divList
        {
            get { return _divList; }
        }

        public List<string> divNameList
        {
            get { return _divNameList; }
        }

        public int divNum
        {
            get { return _divNum; }
            set { _divNum = value; }
        }

        public List<decimal[]> valueList
        {
            get { return _valueList; }
            set { _valueList = value; }
        }

        public Acc_Type acc_type
        {
            get { return _acc_type; }
            set { _acc_type = value; }
        }


        /// <summary>
        /// 取得药品比例统计是否统计此科室的低值，设置药品比例时的总计数
        /// </summary>
        protected void setIncStatAnt()
        {
            // Goes through the property rather than the field so that _incStatAnt is updated too.
            // When the setting is true, an eighth label for the antibiotic share is added,
            // totalSize becomes 8, and calcTotal fills dValue[7].
            IsIncStatAnt = pas_para.incStatAnt();
            if (_isIncStatAnt)
                _totalText = new string[] { "收入合计", "药品收入1", "药品收入2", "材料收入",
                                        "医疗收入1", "医疗收入2", "药品比例", "抗生素药占比"};
            else
                _totalText = new string[] { "收入合计", "药品收入1", "药品收入2", "材料收入",
                                        "医疗收入1", "医疗收入2", "药品比例"};
            _totalSize = totalText.Length;
        }

        /// <summary>
        /// 取得调用收入核算几列的参数设置
        /// </summary>
        protected void setIncStatStatAcct()
        {
            _incStatStatAcct = pas_para.incStatStatAcct();
        }

        /// <summary>
        /// Loads account classes filtered by _acc_type, _listWhere and the antibiotic flag,
        /// recording each code and name in the parallel lists.
        /// </summary>
        protected void FillAccList()
        {
            Mst_Acc_Class cls = new Mst_Acc_Class();
            DataTable table = cls.getAcc_Class0(_acc_type, _listWhere, _isIncStatAnt);
            _accNum = table.Rows.Count;
            foreach (DataRow row in table.Rows)
            {
                _accList.Add(row["ACC_CLAS_CDE"].ToString());
                _accNameList.Add(row["ACC_CLAS_NM"].ToString());
            }
        }

        /// <summary>
        /// Same as FillAccList but reads inventory classes into the same lists, so calcAccValue and
        /// the consumers of accList work unchanged for either kind.
        /// </summary>
        protected void FillInvList()
        {
            Mst_Inv_Class mic = new Mst_Inv_Class();
            DataTable table = mic.getInv_Class0(_listWhere, _isIncStatAnt);
            _accNum = table.Rows.Count;
            foreach (DataRow row in table.Rows)
            {
                _accList.Add(row["INV_CLAS_CDE"].ToString());
                _accNameList.Add(row["INV_CLAS_NM"].ToString());
            }
        }

        /// <summary>
        /// Filters by _div_code, which stays "" unless the base property is set from outside,
        /// because the derived class declares its own div_code field.
        /// </summary>
        protected void FillDivList()
        {
            MST_Div mDiv = new MST_Div();
            DataTable table = mDiv.getDivList(_div_code);
            _divNum = table.Rows.Count;
            foreach (DataRow row in table.Rows)
            {
                _divList.Add(row["DEPT_ID"].ToString());
                _divNameList.Add(row["DEPT_NAME"].ToString());
            }
        }
    }

    /// <summary>
    /// Division/department/staff income query: the constructor records the filters, and Search
    /// fills temp tables and builds the node tree with per-class values and totals.
    /// </summary>
    public class Ward_Doc_Income_CH_Data : Inc_Sum_Data
    {
        private string sBegin_Date;//开始日期（格式：YYYYMMDD）
        private string sEnd_Date;//结束日期（格式：YYYYMMDD）

        private string date_type;//日期类型（0记帐日期，1收费日期）
        /// <summary>
        /// Hides the inherited div_code property, so inside this class div_code always means this
        /// field and the base _div_code used by FillDivList is not changed.
        /// </summary>
        private string div_code;//科室代码
        private int inc_type;	//收入类型（0全库，1药库，2材料）
        private string inout_type;	//住院类型（0全部，1住院，2门诊）
        private string class_type;	//收入类别（1药品，2材料）

        private PasBase pasBase;

        private Tmp_Income_CH_Do tmpDo = new Tmp_Income_CH_Do();
        private SysUnit sysUnit = new SysUnit();

        //科室收入核算查询

        public Ward_Doc_Income_CH_Data(string pDate_Type, string pDiv_Code, string pInOut_Type, string pClass_Type,
            string pBegin_Date, string pEnd_Date)
            : base(pBegin_Date, pEnd_Date)
        {
            // Runs first so that totalSize and the total labels match the antibiotic setting
            // before any totals are computed.
            setIncStatAnt();
            setIncStatStatAcct();
            date_type = pDate_Type;
            acc_type = Acc_Type.accI;
            div_code = pDiv_Code;
            inc_type = 0;
            inout_type = pInOut_Type;
            class_type = pClass_Type;

            // Both tree-query dates are set to today's system date, while the temp-table insert in
            // Search0 uses begin_date and end_date from the constructor.
            sBegin_Date = sysUnit.getSysDate("YYYYMMDD");
            sEnd_Date = sBegin_Date;
            pasBase = PasBase.getInstance();
        }

        /// <summary>
        /// 查找数据，数据填充到Data中
        /// </summary>
        /// <returns></returns>
        public bool Search()
        {
            // Commits only when Search0 returns true; a false result or an exception rolls back.
            // An exception is reported through HandleDbException and turned into false, so callers
            // see only the boolean.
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
                Global.HandleDbException("PAS", e, "", "");
                Global.RollBackTrans();
                return false;
            }
        }

        private bool Search0()
        {
            // The zero and empty arguments leave the optional filters of the insert unset;
            // IncStatAnt passes the 0/1 antibiotic flag.
            bool isSuccess = tmpDo.InsertTmp_I_Income_CH(begin_date, end_date, div_code, 0,
                "", "", "", 0, date_type,
                IncStatAnt, inc_type, inout_type, class_type
                );
            if (!isSuccess)
                return false;
            // Builds the summary rows that getInc_Sum later reads, grouped according to
            // class_type.
            isSuccess = tmpDo.InsertTmp_Inc_Sum_CH(class_type);
            if (!isSuccess)
                return false;
            //设置存在值的会计
            string sCode;
            // class_type "2" selects inventory classes; any other value falls back to account
            // classes.
            bool isInvClass = class_type == "2";
            if (isInvClass)
                sCode = "MST_INV_CLAS.INV_CLAS_CDE";
            else
                sCode = "MST_ACC_CLAS.ACC_CLAS_CDE";

            // The "+ 1" makes the end day inclusive: with begin and end both day D, rows qualify
            // from the start of D to before the start of D+1.
            string where0 = "Select 1 From TMP_INCOME "
                        + "Where ACC_CLASS = {0} "
                        + "  And FEE_DATE >= TO_DATE('{1}', 'YYYYMMDD') "
                        + "  And FEE_DATE < TO_DATE('{2}', 'YYYYMMDD') + 1";
            // {0} becomes a column name, not a quoted literal, so the subquery is correlated with
            // each row of the outer class table and keeps only classes that have income.
            where0 = string.Format(where0, sCode, sBegin_Date, sEnd_Date);

            where0 = string.Format(" And Exists ({0})", where0);
            listWhere = where0;
            if (isInvClass)
                FillInvList();
            else
                FillAccList();
            FillDivList();

            // Fills the root tree starting at division level; a false return from any level aborts
            // and causes a rollback.
            isSuccess = Search(nodeData, 1, div_code);
            if (!isSuccess)
                return false;
            // The "Other" node and the grand total are added only for a whole-hospital query, that
            // is, when no division was given.
            if (div_code == "")
            {
                // Matches income rows whose DIV_CODE has no entry in MST_DIV. {0} is replaced by
                // the table name to correlate the subquery.
                string deptWhere = " And Not Exists (Select 1 From MST_DIV Where DIV_CODE = {0}.DIV_CODE)";
                string where = string.Format(deptWhere, "TMP_INCOME");
                DataTable incData = tmpDo.getIncome(sBegin_Date, sEnd_Date, "", "", "", "", where);
                if (incData != null && incData.Rows.Count > 0)//如果存在其他处方
                {
                    NodeData nodeData0 = new NodeData();
                    nodeData0.Code = "--@";
                    nodeData0.Text = "其他";
                    // MaxNodeString as the order key places "Other" after every real division.
                    nodeData0.OrdStr = SysUnit.MaxNodeString;
                    nodeData.Add(nodeData0);
                    where = string.Format(deptWhere, "TMP_INC_SUM");
                    DataTable sumData = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, "", "", false, where);
                    decimal ant_Fee;
                    calcAccValue(nodeData0, incData, out ant_Fee);
                    if (sumData != null && sumData.Rows.Count > 0)
                        calcTotal(nodeData0, sumData.Rows[0], ant_Fee);
                }
                //处理总计
                NodeData sum = new NodeData();
                sum.goPrev = true;
                // Appending "0" sorts the grand total after the "Other" node, whose key is
                // MaxNodeString alone.
                sum.OrdStr = SysUnit.MaxNodeString + "0";
                sum.Text = "总计";
                nodeData.Add(sum);
                decimal total_ant_fee;
                // The unfiltered call covers all income in the window, so the grand-total class
                // values include unmatched divisions.
                incData = tmpDo.getIncome(sBegin_Date, sEnd_Date);
                calcAccValue(sum, incData, out total_ant_fee);
                DataTable sumTotal = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date);
                if (sumTotal != null && sumTotal.Rows.Count > 0)
                    calcTotal(sum, sumTotal.Rows[0], total_ant_fee);

            }
            return true;
        }

        /// <summary>
        /// Recursive tree builder: level 1 adds divisions to pData, level 2 departments of division
        /// pCode, level 3 staff of department pCode. Levels 1 and 2 also append an "Other" child
        /// for unmatched codes and a subtotal child.
        /// </summary>
        private bool Search(NodeData pData, int pLevel,
            string pCode)
        //科室收入核算项目，分3层，第一层从MST_DIV，第二层从IPM_DEPT，第三层从MST_STAF
        //指定医生或部门下的收入数据，如果未指定，则查询全院数据
        {
            NodeData nodeData;
            DataTable data, data0;
            decimal ant_Fee;//抗生素药
            string code, code0;
            NodeData sum0;
            string deptWhere;
            string where;
            if (pLevel == 1)
            {
                //一级分类为科室
                data = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, "", "", "", "DIV_CODE", "", "");
                // One row per DIV_CODE. Codes missing from pasBase.dctDiv are skipped entirely,
                // subtotal included.
                foreach (DataRow row in data.Rows)
                {
                    code = row["DIV_CODE"].ToString();
                    if (pasBase.dctDiv.ContainsKey(code))
                    {
                        nodeData = new NodeData();
                        nodeData.Code = code;
                        nodeData.Text = pasBase.dctDiv[code].div_name;
                        nodeData.OrdStr = pasBase.dctDiv[code].ord_seq;
                        pData.Add(nodeData);
                        if (!Search(nodeData, 2, nodeData.Code))
                            return false;

                        //处理当前科室其他部门下的收入数据
                        deptWhere = " And Not Exists (Select 1 From IPM_DEPT Where DEPT_CDE = {0}.DEPT_CODE)";
                        where = string.Format(deptWhere, "TMP_INCOME");
                        // The "Other" check counts income for this division whose DEPT_CODE is not
                        // in IPM_DEPT.
                        data0 = tmpDo.getIncome(sBegin_Date, sEnd_Date, code, "", "", "", where);
                        if (data0 != null && data0.Rows.Count > 0)//如果存在其他处方
                        {
                            sum0 = new NodeData();
                            sum0.Code = "--@";
                            sum0.Text = "其他";
                            // MaxNodeInt - 1 orders "Other" just before the subtotal, which uses
                            // MaxNodeInt.
                            sum0.OrdInt = SysUnit.MaxNodeInt - 1;
                            nodeData.Add(sum0);
                            where = string.Format(deptWhere, "TMP_INC_SUM");
                            // Reassigning data does not disturb the loop, because foreach read
                            // data.Rows once. The subtotal check below tests whichever table data
                            // now holds.
                            data = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, code, "", "", "", "", where);
                            calcAccValue(sum0, data0, out ant_Fee);
                            if (data != null && data.Rows.Count > 0)
                                calcTotal(sum0, data.Rows[0], ant_Fee);
                        }

                        //小计处理
                        sum0 = new NodeData();
                        sum0.Text = nodeData.Text + "总计";
                        sum0.OrdInt = SysUnit.MaxNodeInt;
                        nodeData.Add(sum0);
                        // Subtotal class values cover all income for the division; its totals
                        // reuse the grouped summary row for this division.
                        data0 = tmpDo.getIncome(sBegin_Date, sEnd_Date, code, "", "", "", "");
                        calcAccValue(sum0, data0, out ant_Fee);
                        if (data != null && data.Rows.Count > 0)
                            calcTotal(sum0, row, ant_Fee);
                    }
                }
            }
            else if (pLevel == 2)
            {
                //二级分类为部门,pCode为科室代码
                data = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, pCode, "", "", "DEPT_CODE", "", "");
                foreach (DataRow row in data.Rows)
                {
                    code = row["DEPT_CODE"].ToString();
                    if (pasBase.dctIpm_Dept.ContainsKey(code))
                    {
                        nodeData = new NodeData();
                        nodeData.Code = code;
                        nodeData.Text = pasBase.dctIpm_Dept[code].dept_name;
                        nodeData.OrdInt = pasBase.dctIpm_Dept[code].ord_seq;
                        pData.Add(nodeData);

                        if (!Search(nodeData, 3, nodeData.Code))
                            return false;

                        //处理当前部门其他人员下的收入数据
                        deptWhere = " And Not Exists (Select 1 From MST_STAF Where USR_ID = {0}.STAFF_CODE)";
                        where = string.Format(deptWhere, "TMP_INCOME");
                        data0 = tmpDo.getIncome(sBegin_Date, sEnd_Date, pCode, code, "", "", where);
                        if (data0 != null && data0.Rows.Count > 0)//如果存在其他处方
                        {
                            sum0 = new NodeData();
                            sum0.Code = "--@";
                            sum0.Text = "其他";
                            // Unlike level 1, no order key is set here for the "Other" node or the
                            // subtotal.
                            nodeData.Add(sum0);
                            where = string.Format(deptWhere, "TMP_INC_SUM");
                            data = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, pCode, code, "", "", "", where);
                            calcAccValue(sum0, data0, out ant_Fee);
                            if (data != null && data.Rows.Count > 0)
                                calcTotal(sum0, data.Rows[0], ant_Fee);
                        }

                        //小计处理
                        sum0 = new NodeData();
                        sum0.Text = nodeData.Text + "小计";
                        nodeData.Add(sum0);
                        data0 = tmpDo.getIncome(sBegin_Date, sEnd_Date, pCode, code, "", "", "");
                        calcAccValue(sum0, data0, out ant_Fee);
                        if (data != null && data.Rows.Count > 0)
                            calcTotal(sum0, row, ant_Fee);
                    }
                }
            }
            else if (pLevel == 3)
            {
                //三级分类为医生列表,pCode为部门代码
                data = tmpDo.getInc_Sum(sBegin_Date, sEnd_Date, pData.parentData.Code, pCode, "", "STAFF_CODE", "", "");
                foreach (DataRow row in data.Rows)
                {
                    code0 = row["STAFF_CODE"].ToString();
                    if (pasBase.dctStaff.ContainsKey(code0))
                    {
                        nodeData = new NodeData();
                        nodeData.Code = code0;
                        nodeData.Text = pasBase.dctStaff[nodeData.Code].staff_name;
                        pData.Add(nodeData);

                        // Staff nodes are leaves: no "Other" node or subtotal, just their own
                        // class values and totals.
                        data0 = tmpDo.getIncome(sBegin_Date, sEnd_Date, pData.parentData.Code, pCode, "", nodeData.Code, "");
                        calcAccValue(nodeData, data0, out ant_Fee);
                        if (data != null && data.Rows.Count > 0)
                            calcTotal(nodeData, row, ant_Fee);
                    }
                }
            }
            return true;
        }

        private void calcTotal(NodeData pData, DataRow pRow, decimal pAnt_Fee)
        {
            // Worked example: INC_SUM 1000, MED_INCOME 400, MT_INCOME1 100, MTR_INCOME 150 gives
            // [1000, 400, 300, 150, 600, 450, 40.00]. With 8 columns and an antibiotic fee of 80,
            // index 7 is 20.00.
            decimal[] dValue = new decimal[totalSize];
            decimal sum_t;
            decimal med_income_t;
            decimal mtr_income_t;
            decimal mt_income1_t;

            // TryParse leaves 0 when a value does not parse, for example a DBNull read as an empty
            // string, so missing columns count as zero.
            decimal.TryParse(pRow["INC_SUM"].ToString(), out sum_t);
            decimal.TryParse(pRow["MED_INCOME"].ToString(), out med_income_t);
            decimal.TryParse(pRow["MTR_INCOME"].ToString(), out mtr_income_t);
            decimal.TryParse(pRow["MT_INCOME1"].ToString(), out mt_income1_t);

            dValue[0] = sum_t;
            dValue[1] = med_income_t;
            dValue[2] = med_income_t - mt_income1_t;

            dValue[3] = mtr_income_t;
            dValue[4] = sum_t - med_income_t;
            dValue[5] = dValue[4] - mtr_income_t;
            //此时不能使用(sum_t-sum0)/sum_t*100得到所需值，因为分母是收入合计，所以只能使用下面的方法计算
            if (sum_t == 0)
                dValue[6] = 0;
            else
                dValue[6] = Math.Round(med_income_t * 100 / sum_t, 2);
            //IncStatAnt==1为特殊的医院特殊对待，其它医院请保持IncStatAnt==0
            if (totalSize > 7)
            {
                if (med_income_t == 0)
                    dValue[7] = 0;
                else
                    dValue[7] = Math.Round(pAnt_Fee * 100 / med_income_t, 2);
            }

            pData.totalValue = dValue;
        }

        /// <summary>
        /// 添加统计数据值，
        /// </summary>
        /// <param name="pData">节点</param>
        /// <param name="table">该节点对应的统计数据</param>
        /// <param name="pAnt_Fee">抗生素药金额</param>
        private void calcAccValue(NodeData pData, DataTable table, out decimal pAnt_Fee)
        {
            // Array positions follow accList; rows whose class code is not in accList are dropped.
            // A repeated code overwrites, not adds, so the last row wins.
            decimal[] values = new decimal[accNum];
            pAnt_Fee = 0;
            foreach (DataRow row in table.Rows)
            {
                string code = row["ACC_CLASS"].ToString();
                int pos = accList.IndexOf(code);
                // Unlike calcTotal, this parses strictly: a non-numeric FEE throws, and Search
                // catches it and rolls back.
                decimal fee = decimal.Parse(row["FEE"].ToString());
                if (pos >= 0)
                {
                    values[pos] = fee;
                }
                // The antibiotic amount comes from the "@@@" row. It is also stored in values if
                // that code appears in accList.
                if (code == "@@@")//抗生素药代码
                    pAnt_Fee = fee;
            }
            pData.valueList = values;
        }
    }
}
