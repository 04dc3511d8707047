/*
 * Checks the statistics screens and one data class against the TestDb fixture. Each test resets
 * the database and loads outpatient or inpatient charges, then works on the UI thread through
 * Ui.Run. It shows a form, calls Ui.March and DoWait, and compares grid captions, the order of the
 * STAFF_NAME column and chosen cells. Ui.Values returns cells in the order of the captions it is
 * given, so Totals and the expected arrays pair by position.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Pas_Stat.Tests
{
    /// <summary>
    /// 四个统计画面：经画面自己的 DoWait 统计 TestDb 的 3 月费用。
    /// </summary>
    public class IncomeScreenTests
    {
        /// <summary>
        /// The eight summary captions that follow the class columns on the screens. Their order
        /// fixes the order of every expected number array compared with them.
        /// </summary>
        private static readonly string[] Totals =
            { "收入合计", "药品收入1", "药品收入2", "材料收入", "医疗收入1", "医疗收入2", "药品比例", "抗生素药占比" };

        [Fact]
        public void Outpatient_doctors_by_division_with_other_and_totals()
        {
            TestDb.Reset();
            TestDb.OutPatientCharges();
            Ui.Run(() =>
            {
                Op_Doc_Income_CH_Form form = Ui.Show(new Op_Doc_Income_CH_Form());
                Ui.March(form);
                form.DoWait();

                GridView view = Ui.Get<GridView>(form, "gridView1");
                // Two grouping columns come first, then one column per charge class, then the
                // summary columns.
                Assert.Equal(new[] { "核算单元", "医生", "抗生素", "西药费", "材料费", "治疗费" }.Concat(Totals), Ui.Captions(view));
                // Within a division, its doctors come first, then 其他, then the division total. The
                // last 其他 belongs to no division and comes just before 总计.
                Assert.Equal(new[] { "医生甲", "其他", "内科总计", "医生乙", "外科总计", "其他", "总计" }, Ui.Column(view, "STAFF_NAME"));
                // 75 is 150 drug income out of a 200 total. 67 fits 100 antibiotics out of 150,
                // shown rounded here, while the ward screen gives 66.67.
                Assert.Equal(new[] { 200m, 150m, 50m, 30m, 50m, 20m, 75m, 67m },
                    Ui.Values(view, Ui.Row(view, "STAFF_NAME", "医生甲"), Totals));
                Assert.Equal(new[] { 5m }, Ui.Values(view, Ui.Row(view, "DIV_NAME", "内科", "STAFF_NAME", "其他"), "收入合计"));
                // 4 月的 1000 不在期内
                Assert.Equal(new[] { 272m }, Ui.Values(view, Ui.Row(view, "STAFF_NAME", "总计"), "收入合计"));

                // 表格拖到最右，只统计外科：重新生成的列和数字照常显示
                Ui.ScrollRight(Ui.Get<GridControl>(form, "gridControl1"));
                // With division code 02 only 外科 is counted, so the trailing 其他 row and the grand
                // total disappear.
                Ui.Get<TextBox>(form, "edtDiv_Code").Text = "02";
                form.DoWait();
                Application.DoEvents();
                Assert.Equal(new[] { "医生乙", "外科总计" }, Ui.Column(view, "STAFF_NAME"));
                Assert.Equal(new[] { 60m }, Ui.Values(view, Ui.Row(view, "STAFF_NAME", "外科总计"), "收入合计"));
            });
        }

        [Fact]
        public void A_date_that_is_no_date_shows_the_error_then_fails_the_statistics()
        {
            TestDb.Reset();
            TestDb.OutPatientCharges();
            Modals modals = null;
            Ui.Run(() =>
            {
                Op_Doc_Income_CH_Form form = Ui.Show(new Op_Doc_Income_CH_Form());
                Ui.March(form);
                // 30 February is no real date. The first message must carry it as 20240230, and
                // the second is the load failure.
                Ui.Get<TextBox>(form, "edtEndDate").Text = "2024-02-30";
                // Modals without a handler only collects the messages shown while DoWait runs.
                using (modals = new Modals())
                    form.DoWait();
            });
            Assert.Equal(2, modals.Messages.Count);
            Assert.Contains("20240230", modals.Messages[0]);
            Assert.Equal("加载数据失败！", modals.Messages[1]);
        }

        [Fact]
        public void Ward_doctors_by_division_ward_and_doctor_on_three_tabs()
        {
            TestDb.Reset();
            TestDb.InPatientCharges();
            Ui.Run(() =>
            {
                Ward_Doc_Income_CH_Form form = Ui.Show(new Ward_Doc_Income_CH_Form());
                Ui.March(form);
                form.DoWait();

                GridView view = Ui.Get<GridView>(form, "gridView1");
                // Ward subtotals sit inside division totals, so 医生乙 appears once under 内科 and once
                // under 外科.
                Assert.Equal(new[] { "医生甲", "其他", "一病区小计", "医生乙", "二病区小计", "其他", "内科总计",
                    "医生乙", "二病区小计", "外科总计", "其他", "总计" }, Ui.Column(view, "STAFF_NAME"));
                Assert.Equal(new[] { 200m, 150m, 50m, 30m, 50m, 20m, 75m, 66.67m },
                    Ui.Values(view, Ui.Row(view, "STAFF_NAME", "医生甲"), Totals));
                // 内科在不属于任何病区（WX）的收入
                Assert.Equal(new[] { 9m, 9m }, Ui.Values(view, Ui.Row(view, "DIV_NAME", "内科", "DEPT_NAME", "其他"), "治疗费", "医疗收入2"));

                TabControl tabs = Ui.Get<TabControl>(form, "tabControl1");
                tabs.SelectedIndex = 1;
                view = Ui.Get<GridView>(form, "gridView2");
                Assert.Equal(new[] { "医生", "抗生素", "西药费", "材料费", "治疗费", "收入合计" }, Ui.Captions(view));
                // The doctor tab has no division or ward columns, only one row per doctor or 其他 in
                // each group, plus one grand total.
                Assert.Equal(new[] { "医生甲", "其他", "医生乙", "其他", "医生乙", "其他", "总计" }, Ui.Column(view, "STAFF_NAME"));
                Assert.Equal(new[] { 321m }, Ui.Values(view, Ui.Row(view, "STAFF_NAME", "总计"), "收入合计"));

                tabs.SelectedIndex = 2;
                DataTable classes = Ui.Table(Ui.Get<GridView>(form, "gridView3"));
                // The class tab is turned around: one row per charge class plus 合计, and one column
                // per division plus 其他.
                Assert.Equal(new[] { "核算科目", "内科", "外科", "其他" }, classes.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[] { "抗生素", "西药费", "材料费", "治疗费", "合计" }, classes.Rows.Cast<DataRow>().Select(r => r["核算科目"]));
                // Row 3 is 治疗费 and row 4 is 合计, with the amounts as text with two decimals.
                Assert.Equal(new object[] { "74.00", "60.00" }, new[] { classes.Rows[3]["内科"], classes.Rows[3]["外科"] });
                Assert.Equal(new object[] { "254.00", "60.00" }, new[] { classes.Rows[4]["内科"], classes.Rows[4]["外科"] });
            });
        }

        [Fact]
        public void Ward_doctors_class_tab_for_one_chosen_division()
        {
            TestDb.Reset();
            TestDb.InPatientCharges();
            Ui.Run(() =>
            {
                Ward_Doc_Income_CH_Form form = Ui.Show(new Ward_Doc_Income_CH_Form());
                Ui.March(form);
                // No DoWait is called: choosing the class tab alone must fill gridView3 for
                // division 02.
                Ui.Get<TextBox>(form, "edtDiv_Code").Text = "02";
                Ui.Get<TabControl>(form, "tabControl1").SelectedIndex = 2;

                DataTable classes = Ui.Table(Ui.Get<GridView>(form, "gridView3"));
                Assert.Equal(new[] { "核算科目", "外科" }, classes.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                // 外科 has no antibiotics, so the cell is empty rather than 0.00. The 西药费 and 材料费
                // rows are missing for this division.
                Assert.Equal(new object[] { "抗生素", "" }, classes.Rows[0].ItemArray);
                Assert.Equal(new object[] { "治疗费", "60.00" }, classes.Rows[1].ItemArray);
                Assert.Equal(new object[] { "合计", "60.00" }, classes.Rows[2].ItemArray);
            });
        }

        [Fact]
        public void Ward_doctors_counted_by_discharge_date_and_by_invoice_class()
        {
            TestDb.Reset();
            TestDb.InPatientCharges();
            Ui.Run(() =>
            {
                Ward_Doc_Income_CH_Form form = Ui.Show(new Ward_Doc_Income_CH_Form());
                Ui.March(form);
                ComboBox countType = Ui.Get<ComboBox>(form, "cbxCount_Type");
                GridView view = Ui.Get<GridView>(form, "gridView1");

                // 核算科目 + 按出院：只有 2 月发生、3 月出院的那笔
                countType.SelectedIndex = 1;
                form.DoWait();
                Assert.Equal(new[] { "医生甲", "一病区小计", "内科总计", "总计" }, Ui.Column(view, "STAFF_NAME"));
                Assert.Contains("材料费", Ui.Captions(view));
                Assert.Equal(new[] { 11m, 11m }, Ui.Values(view, Ui.Row(view, "STAFF_NAME", "总计"), "收入合计", "材料收入"));

                // 发票科目 + 按出院：列为发票科目，材料收入按发票科目的类别
                countType.SelectedIndex = 2;
                form.DoWait();
                // Skip(3) passes over the three columns before the first class column.
                Assert.Equal(new[] { "抗生素", "卫生材料", "收入合计" }, Ui.Captions(view).Skip(3).Take(3));
                Assert.Equal(new[] { 11m, 11m }, Ui.Values(view, Ui.Row(view, "STAFF_NAME", "总计"), "收入合计", "材料收入"));
            });
        }

        [Fact]
        public void Antibiotics_are_left_out_when_IncStatAnt_is_N()
        {
            TestDb.Reset();
            TestDb.OutPatientCharges();
            // With IncStatAnt set to N, the 抗生素 column and 抗生素药占比 vanish. 药品收入2 for 医生甲 becomes
            // 150 instead of 50, the antibiotic 100 no longer being split out.
            TestDb.Exec("Insert Into SYS_PARM Values ('IncStatAnt', 'N')");
            Ui.Run(() =>
            {
                Op_Doc_Income_CH_Form form = Ui.Show(new Op_Doc_Income_CH_Form());
                Ui.March(form);
                form.DoWait();

                GridView view = Ui.Get<GridView>(form, "gridView1");
                Assert.Equal(new[] { "核算单元", "医生", "西药费", "材料费", "治疗费" }.Concat(Totals.Take(7)), Ui.Captions(view));
                Assert.Equal(new[] { 200m, 150m, 150m, 30m, 50m, 20m, 75m },
                    Ui.Values(view, Ui.Row(view, "STAFF_NAME", "医生甲"), Totals.Take(7).ToArray()));
            });
        }

        [Fact]
        public void Temporary_income_sums_over_no_rows_and_nursing_income_of_one_group()
        {
            TestDb.Reset();
            // Two rows dated today for ward W1, in groups G1 with 10 and G2 with 5.
            TestDb.Exec("Insert Into TMP_INCOME Values (Current_Date, '01', 'W1', 'G1', 'N1', '01', 'A1', 10), " +
                        "(Current_Date, '01', 'W1', 'G2', 'N1', '01', 'A1', 5)");
            // The period runs from today to today, as the system date in YYYYMMDD form.
            string today = new SysUnit().getSysDate("YYYYMMDD");
            Tmp_Income_CH_Do tmpDo = new Tmp_Income_CH_Do();

            // TMP_INC_SUM 为空：合计为 0
            Assert.Equal(0m, tmpDo.getInc_Sum0(today, today, "01", "", "", "", 0).inc_sum);
            DataTable income = tmpDo.getWard_Nurse_Income(today, today, "", "W1", "G1");
            // Only group G1 is asked for, so the single row is A1 with 10, and G2's 5 is left out.
            Assert.Equal(new object[] { "A1", 10m }, income.Rows.Cast<DataRow>().Single().ItemArray);
        }

        [Fact]
        public void Ward_nursing_by_ward_division_and_nurse()
        {
            TestDb.Reset();
            TestDb.InPatientCharges();
            Ui.Run(() =>
            {
                Ward_Nurse_Income_CH_Form form = Ui.Show(new Ward_Nurse_Income_CH_Form());
                Ui.March(form);
                form.DoWait();

                GridView view = Ui.Get<GridView>(form, "gridView1");
                // The nursing screen groups by ward first and by division inside each ward, the
                // reverse of the ward doctor screen.
                Assert.Equal(new[] { "护士甲", "其他", "内科小计", "其他", "一病区总计", "护士甲", "内科小计", "二病区总计", "其他", "总计" },
                    Ui.Column(view, "STAFF_NAME"));
                // 护士甲's 150 is all drug income, so the medical columns are 0 and the drug share is
                // 100. Antibiotics give 67 of 150.
                Assert.Equal(new[] { 150m, 150m, 50m, 0m, 0m, 0m, 100m, 67m },
                    Ui.Values(view, Ui.Row(view, "DEPT_NAME", "一病区", "STAFF_NAME", "护士甲"), Totals));
                Assert.Equal(new[] { 7m }, Ui.Values(view, Ui.Row(view, "DEPT_NAME", "一病区", "DIV_NAME", "其他"), "收入合计"));
                Assert.Equal(new[] { 211m }, Ui.Values(view, Ui.Row(view, "STAFF_NAME", "总计"), "收入合计"));
            });
        }

        [Fact]
        public void Ward_operations_by_division_ward_and_surgeon()
        {
            TestDb.Reset();
            TestDb.InPatientCharges();
            Ui.Run(() =>
            {
                Ward_Opr_Income_CH_Form form = Ui.Show(new Ward_Opr_Income_CH_Form());
                Ui.March(form);
                form.DoWait();

                GridView view = Ui.Get<GridView>(form, "gridView1");
                // The surgeon screen nests wards inside divisions like the ward doctor screen,
                // with 其他 rows for charges outside a named surgeon or ward.
                Assert.Equal(new[] { "术者甲", "其他", "一病区小计", "其他", "内科总计", "术者甲", "二病区小计", "外科总计", "其他", "总计" },
                    Ui.Column(view, "STAFF_NAME"));
                // 9 is the 内科 income in no ward, the same amount the ward doctor screen shows.
                Assert.Equal(new[] { 9m }, Ui.Values(view, Ui.Row(view, "DIV_NAME", "内科", "DEPT_NAME", "其他"), "收入合计"));
                // 只计写了手术医生的费用
                Assert.Equal(new[] { 101m }, Ui.Values(view, Ui.Row(view, "STAFF_NAME", "总计"), "收入合计"));
            });
        }
    }
}
