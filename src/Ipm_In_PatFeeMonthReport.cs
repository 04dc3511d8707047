/*
 * Shows, for a month picked from the PAY_END_DATE values of IPM_INPAT_MONTHFEE, the fee totals per
 * accounting class with a grand total and a deposit total, and prints them as a summary report, or
 * prints a per-patient detail report. Load fills the month list. The retrieve button clears the
 * list and totals, then calls RetrieveData, which sets sDt, sDateScope, ds1, dSum and dPre_Amt.
 * Both print handlers read that state, so they work only after a retrieval, which they check
 * through the list's item count. The detail print also runs its own query keyed by sDt.
 */
namespace Pas_Stat
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class Ipm_In_PatFeeMonthReport : Form
    {
        private Button btn_exit;
        private Button btn_hz;
        private Button btn_mx;
        private Button btn_retireve;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader9;
        private ComboBox cbb_dt;
        private IContainer components = null;
        /// <summary>
        /// Result of the last retrieval's per-class query; the list is built from it and the
        /// summary print hands the same object to the report.
        /// </summary>
        private DataSet ds1;
        /// <summary>
        /// Deposit total of the retrieved month, from IPM_INPAT_MONTHFEE rows of Type '1'; shown in
        /// tb_pre_amt and passed to the summary report as pre_amt.
        /// </summary>
        private decimal dPre_Amt = 0m;
        /// <summary>
        /// Running sum of the per-class amounts, built up row by row in RetrieveData; shown in the
        /// total row, in tb_tot_amt and as the report's tot_amt.
        /// </summary>
        private decimal dSum = 0m;
        /// <summary>
        /// Scratch table, reused first for the date-scope query and then for the deposit query.
        /// </summary>
        private DataTable dt2;
        private GroupBox gb_list;
        private GroupBox gb_top;
        private ImageList imageList1;
        private Label label1;
        private Label label2;
        private Label label3;
        private ListView lv_list;
        /// <summary>
        /// Text of the form YYYY-MM-01 -- YYYY-MM-DD, ending on the month's last day, passed to the
        /// summary report as datescope; empty if the scope query returns no row.
        /// </summary>
        private string sDateScope;
        /// <summary>
        /// Month of the last retrieval in YYYY-MM form; the detail print uses this value rather
        /// than the current combo selection, so both reports follow the month that is listed.
        /// </summary>
        private string sDt;
        private string sSql = "";
        private TextBox tb_pre_amt;
        private TextBox tb_tot_amt;

        public Ipm_In_PatFeeMonthReport()
        {
            this.InitializeComponent();
        }

        private void btn_exit_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Prints the summary report from ds1 with both totals formatted to two decimals, the user
        /// name and the date scope; the report object is disposed whether the preview works or
        /// fails.
        /// </summary>
        private void btn_hz_Click(object sender, EventArgs e)
        {
            // The list is empty only when no retrieval has got as far as filling it, so ds1 and
            // the totals would not belong to any month.
            if (this.lv_list.Items.Count <= 0)
            {
                MessageBox.Show("无数据,无需打印!", "提示");
            }
            else
            {
                Report_InPatFeeMonthReport.cr_hz document = new Report_InPatFeeMonthReport.cr_hz();
                document.SetDataSource(this.ds1);
                try
                {
                    document.SetParameterValue("pre_amt", this.dPre_Amt.ToString("0.00"));
                    document.SetParameterValue("tot_amt", this.dSum.ToString("0.00"));
                    document.SetParameterValue("staff_name", Share.Global.g_UserName);
                    document.SetParameterValue("datescope", this.sDateScope);
                    Ipm_Print_Main main = new Ipm_Print_Main();
                    main.crv_list.ReportSource = document;
                    // ShowDialog blocks until the preview window closes, so both objects are
                    // disposed only after the user is done with them.
                    main.ShowDialog();
                    main.Dispose();
                    document.Dispose();
                }
                catch (Exception exception)
                {
                    document.Dispose();
                    MessageBox.Show("打印失败:" + exception.Message.ToString(), "提示");
                }
            }
        }

        /// <summary>
        /// Runs on the detail print button (btn_mx): it queries bed history records from the first
        /// day of the month after sDt, with each patient's deposit and fee sums for sDt, and
        /// previews them in the detail report.
        /// </summary>
        private void btn_print_Click(object sender, EventArgs e)
        {
            if (this.lv_list.Items.Count <= 0)
            {
                MessageBox.Show("无数据,无需打印!", "提示");
            }
            else
            {
                this.sSql = "";
                // sDt is YYYY-MM, so characters 5 and 6 are the month, e.g. "05".
                string month = this.sDt.Substring(5, 2).PadLeft(2, '0');
                string nextDayStart = "";
                string nextDayEnd = "";
                // The window covers one whole day, the 1st of the next month from 00:00:00 to
                // 23:59:59. For month "05", "YYYY-" plus 5 + 1 = 6, padded to "06", gives
                // YYYY-06-01.
                if (month != "12")
                {
                    nextDayStart = this.sDt.Substring(0, 5) + (Convert.ToDouble(month) + 1).ToString().PadLeft(2, '0');
                    nextDayStart = nextDayStart + "-01 00:00:00";
                    nextDayEnd = this.sDt.Substring(0, 5) + (Convert.ToDouble(month) + 1).ToString().PadLeft(2, '0');
                    nextDayEnd = nextDayEnd + "-01 23:59:59";
                }
                else
                {
                    // December rolls over to January of the next year: the year + 1 followed by
                    // -01-01.
                    nextDayStart = (Convert.ToDouble(this.sDt.Substring(0, 4)) + 1).ToString() + "-01-01 00:00:00";
                    nextDayEnd = (Convert.ToDouble(this.sDt.Substring(0, 4)) + 1).ToString() + "-01-01 23:59:59";
                }
                // {0} and {1} bound REC_DT; {2} is sDt, matched against PAY_END_DATE in the
                // deposit (Type '1') and fee subqueries, and Nvl turns a patient with no matching
                // rows into 0. Only rows with a dateseq, BED_STAT '2' or '0' and USE_STAT '1' are
                // taken, sorted by department and then by bed.
                this.sSql = "Select   dateseq,(select DEPT_NM From ipm_dept where DEPT_CDE = b.Dept_Cde) dept_nm, b.Cht_Id,       b.CHT_NM Pat_Nm,      b.Dept_Cde ,    (Select DIV_NAME From mst_div Where DIV_CODE = b.Div_Cde)  div_name,      b.BED_CDE ,    b.INSU_TYPE,   Nvl((Select Sum(AMT) From IPM_INPAT_MONTHFEE Where IPM_INPAT_MONTHFEE.Dateseq = b.dateseq And In_No = b.in_no And Type = '1' And PAY_END_DATE='{2}'),0) pre_amt,  Nvl((Select sum(tot_amt) from IPM_FEE_LIST_TEMP Where IPM_FEE_LIST_TEMP.Reg_Seq = b.dateseq and in_No = b.in_no And PAY_END_DATE='{2}'),0) tot_amt  From Ipm_Bed_History  b Where Dateseq Is not null And  REC_DT Between TO_Date('{0}','yyyy-mm-dd hh24:mi:ss') And  TO_Date('{1}','yyyy-mm-dd hh24:mi:ss')   And BED_STAT In ('2','0') And USE_STAT = '1' Order by Dept_Cde,bed_cde ";
                this.sSql = string.Format(this.sSql, nextDayStart, nextDayEnd, this.sDt);
                try
                {
                    DataSet dataset = Share.dbAccess.ExecuteDataset(CommandType.Text, this.sSql, new object[] { "query" });
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                        {
                            // Each INSU_TYPE code is replaced in place by the text GetDicNm
                            // returns for it under the INSU_TYPE dictionary id, so the report
                            // shows that text.
                            dataset.Tables[0].Rows[i]["INSU_TYPE"] = IPM_SHARE.IPM_SHARE.GetDicNm(Share.Global.GetSys_Dict_Id("INSU_TYPE"), dataset.Tables[0].Rows[i]["INSU_TYPE"].ToString());
                        }
                    }
                    else
                    {
                        // An empty detail result stops here, before any report is built.
                        MessageBox.Show("没有明细数据,无需打印!", "提示");
                        return;
                    }
                    Report_InPatFeeMonthReport.cr_mx document = new Report_InPatFeeMonthReport.cr_mx();
                    document.SetDataSource(dataset);
                    // This inner catch covers report and preview failures; the outer one covers
                    // the query and the INSU_TYPE lookups.
                    try
                    {
                        document.SetParameterValue("staff_name", Share.Global.g_UserName);
                        Ipm_Print_Main main = new Ipm_Print_Main();
                        main.crv_list.ReportSource = document;
                        main.ShowDialog();
                        main.Dispose();
                        document.Dispose();
                    }
                    catch (Exception exception)
                    {
                        document.Dispose();
                        MessageBox.Show("打印明细失败:" + exception.Message.ToString(), "提示");
                    }
                }
                catch (Exception exception2)
                {
                    MessageBox.Show("打印明细失败:" + exception2.Message.ToString(), "提示");
                }
            }
        }

        /// <summary>
        /// Totals are zeroed here because RetrieveData adds to dSum, and sets dPre_Amt only when
        /// the month has deposits.
        /// </summary>
        private void btn_retireve_Click(object sender, EventArgs e)
        {
            this.lv_list.Items.Clear();
            this.dSum = 0m;
            this.dPre_Amt = 0m;
            this.RetrieveData();
        }

        /// <summary>
        /// Disposes the designer container, which owns imageList1, along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. btn_mx runs btn_print_Click, btn_hz runs btn_hz_Click, btn_retireve
        /// runs btn_retireve_Click, and Load fills the months. cbb_dt is a drop-down list, so its
        /// text is either one of the loaded months or empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.btn_exit = new Button();
            this.btn_mx = new Button();
            this.imageList1 = new ImageList(this.components);
            this.gb_list = new GroupBox();
            this.lv_list = new ListView();
            this.columnHeader9 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.gb_top = new GroupBox();
            this.tb_pre_amt = new TextBox();
            this.tb_tot_amt = new TextBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.btn_hz = new Button();
            this.label1 = new Label();
            this.cbb_dt = new ComboBox();
            this.btn_retireve = new Button();
            this.gb_list.SuspendLayout();
            this.gb_top.SuspendLayout();
            base.SuspendLayout();
            this.btn_exit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_exit.Location = new Point(0x39d, 0x10);
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new Size(80, 0x21);
            this.btn_exit.TabIndex = 6;
            this.btn_exit.Text = "离开(&E)";
            this.btn_exit.UseVisualStyleBackColor = true;
            this.btn_exit.Click += new EventHandler(this.btn_exit_Click);
            this.btn_mx.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_mx.Location = new Point(0x34a, 0x10);
            this.btn_mx.Name = "btn_mx";
            this.btn_mx.Size = new Size(80, 0x21);
            this.btn_mx.TabIndex = 5;
            this.btn_mx.Text = "明细打印";
            this.btn_mx.UseVisualStyleBackColor = true;
            this.btn_mx.Click += new EventHandler(this.btn_print_Click);
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(1, 20);
            this.imageList1.TransparentColor = Color.Transparent;
            this.gb_list.Controls.Add(this.lv_list);
            this.gb_list.Dock = DockStyle.Fill;
            this.gb_list.Location = new Point(0, 0);
            this.gb_list.Name = "gb_list";
            this.gb_list.Size = new Size(0x3f2, 0x129);
            this.gb_list.TabIndex = 5;
            this.gb_list.TabStop = false;
            this.gb_list.Text = "列表";
            this.lv_list.Columns.AddRange(new ColumnHeader[] { this.columnHeader9, this.columnHeader1 });
            this.lv_list.Dock = DockStyle.Fill;
            this.lv_list.FullRowSelect = true;
            this.lv_list.GridLines = true;
            this.lv_list.Location = new Point(3, 0x11);
            this.lv_list.Name = "lv_list";
            this.lv_list.Size = new Size(0x3ec, 0x115);
            this.lv_list.SmallImageList = this.imageList1;
            this.lv_list.TabIndex = 0;
            this.lv_list.UseCompatibleStateImageBehavior = false;
            this.lv_list.View = View.Details;
            this.columnHeader9.Text = "项目名称";
            this.columnHeader9.Width = 300;
            this.columnHeader1.Text = "项目金额";
            this.columnHeader1.TextAlign = HorizontalAlignment.Right;
            this.columnHeader1.Width = 150;
            this.gb_top.Controls.Add(this.tb_pre_amt);
            this.gb_top.Controls.Add(this.tb_tot_amt);
            this.gb_top.Controls.Add(this.label3);
            this.gb_top.Controls.Add(this.label2);
            this.gb_top.Controls.Add(this.btn_hz);
            this.gb_top.Controls.Add(this.label1);
            this.gb_top.Controls.Add(this.cbb_dt);
            this.gb_top.Controls.Add(this.btn_retireve);
            this.gb_top.Controls.Add(this.btn_exit);
            this.gb_top.Controls.Add(this.btn_mx);
            this.gb_top.Dock = DockStyle.Bottom;
            this.gb_top.Location = new Point(0, 0x129);
            this.gb_top.Name = "gb_top";
            this.gb_top.Size = new Size(0x3f2, 0x3d);
            this.gb_top.TabIndex = 4;
            this.gb_top.TabStop = false;
            this.tb_pre_amt.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.tb_pre_amt.ForeColor = Color.Red;
            this.tb_pre_amt.Location = new Point(0x10f, 0x16);
            this.tb_pre_amt.Name = "tb_pre_amt";
            this.tb_pre_amt.ReadOnly = true;
            this.tb_pre_amt.Size = new Size(0x75, 0x15);
            this.tb_pre_amt.TabIndex = 14;
            this.tb_tot_amt.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.tb_tot_amt.ForeColor = Color.Red;
            this.tb_tot_amt.Location = new Point(0x44, 0x17);
            this.tb_tot_amt.Name = "tb_tot_amt";
            this.tb_tot_amt.ReadOnly = true;
            this.tb_tot_amt.Size = new Size(0x81, 0x15);
            this.tb_tot_amt.TabIndex = 13;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0xcb, 0x1a);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x47, 0x0c);
            this.label3.TabIndex = 12;
            this.label3.Text = "预缴款合计:";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 0x1a);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x3b, 0x0c);
            this.label2.TabIndex = 11;
            this.label2.Text = "费用合计:";
            this.btn_hz.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_hz.Location = new Point(0x2f4, 0x10);
            this.btn_hz.Name = "btn_hz";
            this.btn_hz.Size = new Size(80, 0x21);
            this.btn_hz.TabIndex = 10;
            this.btn_hz.Text = "汇总打印";
            this.btn_hz.UseVisualStyleBackColor = true;
            this.btn_hz.Click += new EventHandler(this.btn_hz_Click);
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label1.Location = new Point(410, 0x17);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x68, 0x10);
            this.label1.TabIndex = 9;
            this.label1.Text = "选择统计月份";
            this.cbb_dt.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cbb_dt.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbb_dt.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.cbb_dt.FormattingEnabled = true;
            this.cbb_dt.Location = new Point(520, 20);
            this.cbb_dt.Name = "cbb_dt";
            this.cbb_dt.Size = new Size(0x8b, 0x18);
            this.cbb_dt.TabIndex = 8;
            this.btn_retireve.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btn_retireve.Location = new Point(0x29e, 0x10);
            this.btn_retireve.Name = "btn_retireve";
            this.btn_retireve.Size = new Size(80, 0x21);
            this.btn_retireve.TabIndex = 7;
            this.btn_retireve.Text = "检索";
            this.btn_retireve.UseVisualStyleBackColor = true;
            this.btn_retireve.Click += new EventHandler(this.btn_retireve_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x3f2, 0x166);
            base.Controls.Add(this.gb_list);
            base.Controls.Add(this.gb_top);
            base.Name = "Ipm_In_PatFeeMonthReport";
            this.Text = "在院病人费用月报表(按核算科目)";
            base.Load += new EventHandler(this.Ipm_In_PatFeeMonthReport_Load);
            this.gb_list.ResumeLayout(false);
            this.gb_top.ResumeLayout(false);
            this.gb_top.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Fills the month list before the user can retrieve anything.
        /// </summary>
        private void Ipm_In_PatFeeMonthReport_Load(object sender, EventArgs e)
        {
            this.SetQueryDt();
            this.cbb_dt.Focus();
        }

        private void RetrieveData()
        {
            this.sDt = "";
            // The month is read from the combo's text and kept in sDt for the print handlers.
            this.sDt = this.cbb_dt.Text.Trim();
            // With no selection the text is empty, which is the starting state because SetQueryDt
            // leaves no item selected.
            if (string.IsNullOrEmpty(this.sDt))
            {
                MessageBox.Show("请先选择一个月份!", "提示");
                this.cbb_dt.Focus();
            }
            else
            {
                // One row per accounting class for the month: IPM_FEE_LIST_TEMP amounts summed by
                // ACC_CLAS_CDE, with the class name from MST_ACC_CLAS. N_TOT_AMT and TOT_AMT carry
                // the same sum and FLAG is always '1'. A class with no row in MST_ACC_CLAS drops
                // out of the inner join.
                this.sSql = "Select a.ACC_CLAS_CDE, b.ACC_CLAS_NM INV_CLAS_NM, SUM(a.TOT_AMT) N_TOT_AMT, SUM(a.TOT_AMT) TOT_AMT, '1' FLAG  From IPM_FEE_LIST_TEMP a, MST_ACC_CLAS b Where a.ACC_CLAS_CDE = b.ACC_CLAS_CDE   And a.PAY_END_DATE = '{0}' Group by a.ACC_CLAS_CDE, b.ACC_CLAS_NM Order By a.ACC_CLAS_CDE";
                this.sSql = string.Format(this.sSql, this.sDt);
                try
                {
                    // The database builds the scope text from the month's first day, ' -- ' and
                    // the LAST_DAY of that month, so a February month ends on the 28th or 29th
                    // depending on the year.
                    string scopeSql = "Select '{0}-01 -- '||to_char(LAST_DAY(to_date('{0}-01', 'YYYY-MM-DD')), 'YYYY-MM-DD') From Dual";
                    scopeSql = string.Format(scopeSql, this.sDt);
                    this.dt2 = Share.dbAccess.ExecuteDataTable(CommandType.Text, scopeSql);
                    if (this.dt2.Rows.Count <= 0)
                    {
                        this.sDateScope = "";
                    }
                    else
                    {
                        this.sDateScope = this.dt2.Rows[0][0].ToString();
                    }
                    this.ds1 = Share.dbAccess.ExecuteDataset(CommandType.Text, this.sSql, new object[] { "InPatFeeMonthReport" });
                    decimal amount = 0m;
                    for (int i = 0; i < this.ds1.Tables[0].Rows.Count; i++)
                    {
                        ListViewItem item = new ListViewItem();
                        item.SubItems.Clear();
                        item.SubItems[0].Text = this.ds1.Tables[0].Rows[i]["INV_CLAS_NM"].ToString();
                        // A DBNull sum would turn into "" and fail the conversion, sending control
                        // to the outer catch with the list only partly filled.
                        amount = Convert.ToDecimal(this.ds1.Tables[0].Rows[i]["N_TOT_AMT"].ToString());
                        this.dSum += amount;
                        item.SubItems.Add(amount.ToString("0.00"));
                        this.lv_list.Items.Add(item);
                    }
                    // The total row is added even when no class row came back, showing 0.00, so
                    // the list is not empty once this line has run.
                    ListViewItem item2 = new ListViewItem();
                    item2.SubItems.Clear();
                    item2.SubItems[0].Text = "合计:";
                    item2.SubItems.Add(this.dSum.ToString("0.00"));
                    this.lv_list.Items.Add(item2);
                    this.sSql = "";
                    // Deposits for the month: the sum of AMT over Type '1' rows with this
                    // PAY_END_DATE.
                    this.sSql = "select sum(AMT) pre_amt From IPM_INPAT_MONTHFEE where PAY_END_DATE = '" + this.sDt + "' And Type = '1'";
                    try
                    {
                        this.dt2 = Share.dbAccess.ExecuteDataTable(CommandType.Text, this.sSql);
                        // SUM returns one row even when nothing matches, with a null value: the
                        // deposit total then stays 0.
                        if (this.dt2.Rows.Count > 0 && this.dt2.Rows[0]["pre_amt"] != DBNull.Value)
                        {
                            this.dPre_Amt = Convert.ToDecimal(this.dt2.Rows[0]["pre_amt"].ToString());
                        }
                    }
                    catch
                    {
                        // A failed deposit query leaves the list filled, while both total boxes
                        // keep the text of the previous retrieval.
                        MessageBox.Show("检索预缴款合计错误!", "错误");
                        return;
                    }
                    // Both boxes are set only after both queries have succeeded.
                    this.tb_tot_amt.Text = this.dSum.ToString("0.00");
                    this.tb_pre_amt.Text = this.dPre_Amt.ToString("0.00");
                }
                catch (Exception exception)
                {
                    MessageBox.Show("检索异常:" + exception.Message.ToString(), "错误");
                }
            }
        }

        /// <summary>
        /// Fills cbb_dt with each distinct PAY_END_DATE, newest first by text order, which is also
        /// time order for YYYY-MM text.
        /// </summary>
        private void SetQueryDt()
        {
            this.cbb_dt.Items.Clear();
            string sql = "Select distinct PAY_END_DATE                  From IPM_INPAT_MONTHFEE    order by PAY_END_DATE desc              ";
            try
            {
                DataTable table = Share.dbAccess.ExecuteDataTable(CommandType.Text, sql);
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    this.cbb_dt.Items.Add(table.Rows[i]["PAY_END_DATE"].ToString());
                }
                table.Dispose();
            }
            catch (Exception exception)
            {
                // On failure the combo stays empty, and every retrieval stops at the empty-month
                // check.
                MessageBox.Show("检索月份异常:" + exception.Message.ToString(), "错误");
            }
            // No month is preselected, so the user has to pick one before retrieving.
            this.cbb_dt.SelectedIndex = -1;
        }
    }
}
