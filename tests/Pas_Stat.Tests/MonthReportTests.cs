/*
 * Tests the in-patient monthly fee report screen. MonthData inserts month fees, fee lists, bed
 * history and an insurance-type dictionary, and the screen's button handlers are then called
 * through Ui.Call. Modals catches the print previews, and its handler keeps each preview's
 * ReportDocument so the report type, parameters and data rows can be checked after Ui.Run. The
 * second test calls the same handlers with no month chosen and expects only messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Xunit;

namespace Pas_Stat.Tests
{
    public class MonthReportTests
    {
        /// <summary>
        /// 2024-03 月末：两位病人的费用和预缴款，4 月 1 日在床的两位（另有不同日、不在用的床位记录），医保类别字典；
        /// 2024-01 只有非预缴款。
        /// </summary>
        private static void MonthData()
        {
            TestDb.Masters();
            // For 2024-03 the advance total expected below is 500 + 300 = 800; the 999 row, which
            // has the other type, is not counted.
            TestDb.Exec("Insert Into IPM_INPAT_MONTHFEE Values ('S1', 'I1', '1', 500, '2024-03'), ('S2', 'I2', '1', 300, '2024-03'), " +
                        "('S1', 'I1', '2', 999, '2024-03'), ('S0', 'I1', '1', 100, '2024-02'), ('S0', 'I1', '2', 40, '2024-01')");
            // March fees by accounting class: A1 is 100 + 20 = 120 and A3 is 50, for a total of
            // 170. The February row must not appear in it.
            TestDb.Exec("Insert Into IPM_FEE_LIST_TEMP Values ('S1', 'I1', 'A1', 100, '2024-03'), ('S1', 'I1', 'A3', 50, '2024-03'), " +
                        "('S2', 'I2', 'A1', 20, '2024-03'), ('S0', 'I1', 'A1', 70, '2024-02')");
            // Only S1 and S2 are expected in the in-bed list. S3 is dated a day earlier, and S4 is
            // the bed record that is not in use.
            TestDb.Exec("Insert Into IPM_BED_HISTORY Values " +
                        "('S1', 'I1', 'C1', '病人甲', 'W1', '01', 'B01', '01', '2024-04-01', '2', '1'), " +
                        "('S2', 'I2', 'C2', '病人乙', 'W2', '02', 'B02', '02', '2024-04-01', '0', '1'), " +
                        "('S3', 'I3', 'C3', '病人丙', 'W1', '01', 'B03', '01', '2024-03-31', '2', '1'), " +
                        "('S4', 'I4', 'C4', '病人丁', 'W1', '01', 'B04', '01', '2024-04-01', '1', '1')");
            TestDb.Exec("Insert Into SYS_DICT Values ('D9', 'INSU_TYPE')");
            TestDb.Exec("Insert Into SYS_DICT_ITEM Values ('D9', '01', '城镇职工'), ('D9', '02', '自费')");
        }

        private static Dictionary<string, object> Parameters(ReportDocument pReport)
        {
            // Maps each parameter name to its current value; ToDictionary throws if two parameters
            // share a name.
            return pReport.DataDefinition.ParameterFields.ToDictionary(p => p.Name, p => p.CurrentValue);
        }

        [Fact]
        public void Retrieves_a_month_and_prints_the_summary_and_the_patients_in_bed()
        {
            TestDb.Reset();
            MonthData();
            List<ReportDocument> printed = new List<ReportDocument>();
            Ui.Run(() =>
            {
                Ipm_In_PatFeeMonthReport form = Ui.Show(new Ipm_In_PatFeeMonthReport());
                ComboBox months = Ui.Get<ComboBox>(form, "cbb_dt");
                // The month list is expected newest first, with each month in IPM_INPAT_MONTHFEE
                // appearing once.
                Assert.Equal(new object[] { "2024-03", "2024-02", "2024-01" }, months.Items.Cast<object>());
                months.SelectedIndex = 0;
                Ui.Call(form, "btn_retireve_Click", null, EventArgs.Empty);

                ListView list = Ui.Get<ListView>(form, "lv_list");
                Assert.Equal(new[] { "西药费 120.00", "治疗费 50.00", "合计: 170.00" },
                    list.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + " " + i.SubItems[1].Text));
                Assert.Equal("170.00", Ui.Get<TextBox>(form, "tb_tot_amt").Text);
                Assert.Equal("800.00", Ui.Get<TextBox>(form, "tb_pre_amt").Text);

                // Every modal opened here is cast to Ipm_Print_Main, so any other dialog would
                // throw. The summary preview is added first and the in-bed list second.
                using (new Modals(f => printed.Add((ReportDocument)((Ipm_Print_Main)f).crv_list.ReportSource)))
                {
                    Ui.Call(form, "btn_hz_Click", null, EventArgs.Empty);
                    Ui.Call(form, "btn_print_Click", null, EventArgs.Empty);
                }

                // 没有预缴款的月份：预缴款合计为 0，费用合计也换成该月的
                months.SelectedIndex = 2;
                // Retrieving 2024-01 must raise no message, even though that month has no fee rows
                // and no advance payments.
                using (Modals modals = new Modals())
                {
                    Ui.Call(form, "btn_retireve_Click", null, EventArgs.Empty);
                    Assert.Empty(modals.Messages);
                }
                Assert.Equal("0.00", Ui.Get<TextBox>(form, "tb_tot_amt").Text);
                Assert.Equal("0.00", Ui.Get<TextBox>(form, "tb_pre_amt").Text);
            });

            Assert.IsType<Report_InPatFeeMonthReport.cr_hz>(printed[0]);
            Assert.Equal(new Dictionary<string, object> { { "pre_amt", "800.00" }, { "tot_amt", "170.00" },
                { "staff_name", "管理员" }, { "datescope", "2024-03-01 -- 2024-03-31" } }, Parameters(printed[0]));
            Assert.Equal(new object[] { "西药费", "治疗费" }, printed[0].DataSource.Tables[0].Rows.Cast<DataRow>().Select(r => r["INV_CLAS_NM"]));

            Assert.IsType<Report_InPatFeeMonthReport.cr_mx>(printed[1]);
            Assert.Equal(new Dictionary<string, object> { { "staff_name", "管理员" } }, Parameters(printed[1]));
            // S1's fees are 100 + 50 = 150, with 500 in advance; S2's are 20, with 300 in advance.
            Assert.Equal(new[] { "病人甲 一病区 内科 城镇职工 500.00 150.00", "病人乙 二病区 外科 自费 300.00 20.00" },
                printed[1].DataSource.Tables[0].Rows.Cast<DataRow>().Select(r => string.Join(" ",
                    r["PAT_NM"], r["DEPT_NM"], r["DIV_NAME"], r["INSU_TYPE"], r["PRE_AMT"], r["TOT_AMT"])));
        }

        [Fact]
        public void Without_a_month_or_a_list_it_asks_for_one_and_prints_nothing()
        {
            TestDb.Reset();
            MonthData();
            Modals modals = null;
            Ui.Run(() =>
            {
                Ipm_In_PatFeeMonthReport form = Ui.Show(new Ipm_In_PatFeeMonthReport());
                using (modals = new Modals())
                {
                    Ui.Call(form, "btn_retireve_Click", null, EventArgs.Empty);
                    Ui.Call(form, "btn_hz_Click", null, EventArgs.Empty);
                    Ui.Call(form, "btn_print_Click", null, EventArgs.Empty);
                }
            });
            // The retrieve check fires first. Each print button then refuses because nothing was
            // retrieved, and no preview opens.
            Assert.Equal(new[] { "请先选择一个月份!", "无数据,无需打印!", "无数据,无需打印!" }, modals.Messages);
            Assert.Empty(modals.Opened);
        }
    }
}
