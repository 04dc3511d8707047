/*
 * Tests the division and ward code boxes of two statistics screens, using typed codes with Enter
 * and double-clicks. A Modals instance stands in for the operator on every lookup dialog and
 * message box. Its handlers call the dialog's protected grid handlers through Ui.Call. The titles
 * and messages it records are checked after Ui.Run returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Pas_Stat.Tests
{
    public class LookupTests
    {
        /// <summary>
        /// 在查找窗口的列表里双击第一列为 pCode 的行。
        /// </summary>
        private static Action<Form> Pick(string pCode)
        {
            return dialog =>
            {
                DataGridView list = dialog.Controls.OfType<DataGridView>().First();
                int row = list.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString() == pCode).Index;
                list.CurrentCell = list.Rows[row].Cells[0];
                Ui.Call(list, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, row));
            };
        }

        [Fact]
        public void Division_box_takes_a_typed_code_or_a_pick_from_the_list()
        {
            TestDb.Reset();
            TestDb.Masters();
            // Declared outside the lambda so the assertions after Ui.Run can read it. The handler
            // reads it too, which works because ticks only run inside a dialog's message loop,
            // after the using below has assigned it.
            Modals modals = null;
            List<string> sorted = null;
            Ui.Run(() =>
            {
                Op_Doc_Income_CH_Form form = Ui.Show(new Op_Doc_Income_CH_Form());
                TextBox code = Ui.Get<TextBox>(form, "edtDiv_Code");
                TextBox name = Ui.Get<TextBox>(form, "edtDiv_Name");
                // 第一次点两下代码列的标题（倒序）再双击 02，第二次回车取当前行，第三次不选就关掉
                using (modals = new Modals(dialog =>
                {
                    // Opened already holds this dialog's title when the handler runs, so the count
                    // tells which lookup this is. 1 is the first double-click, 2 is the prefix
                    // "0", and 3 is the second double-click, which is left for Modals to close
                    // without a pick.
                    if (modals.Opened.Count == 1)
                    {
                        DataGridView list = dialog.Controls.OfType<DataGridView>().First();
                        for (int i = 0; i < 2; i++)
                            Ui.Call(list, "OnColumnHeaderMouseClick",
                                new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                        // Captured before picking, so it shows the order produced by the two
                        // header clicks: with divisions 01 and 02, 02 comes first.
                        sorted = list.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToList();
                        Pick("02")(dialog);
                    }
                    else if (modals.Opened.Count == 2)
                        Ui.Call(dialog, "ProcessCmdKey", new Message(), Keys.Enter);
                }))
                {
                    code.Text = "02";
                    Ui.Call(form, "edtDiv_Code_KeyDown", code, new KeyEventArgs(Keys.Enter));
                    Assert.Equal("外科", name.Text);

                    // No division has code 77, so both boxes are expected to keep 77 and the
                    // previous name.
                    code.Text = "77";
                    Ui.Call(form, "edtDiv_Code_KeyDown", code, new KeyEventArgs(Keys.Enter));
                    Assert.Equal(new[] { "77", "外科" }, new[] { code.Text, name.Text });

                    Ui.Call(form, "edtDiv_Code_DoubleClick", code, EventArgs.Empty);
                    Assert.Equal(new[] { "02", "外科" }, new[] { code.Text, name.Text });

                    // 两行以 "0" 开头：列表只列这两行，回车取第一行
                    code.Text = "0";
                    Ui.Call(form, "edtDiv_Code_KeyDown", code, new KeyEventArgs(Keys.Enter));
                    Assert.Equal(new[] { "01", "内科" }, new[] { code.Text, name.Text });

                    Ui.Call(form, "edtDiv_Code_DoubleClick", code, EventArgs.Empty);
                    Assert.Equal(new[] { "01", "内科" }, new[] { code.Text, name.Text });
                }
            });
            Assert.Equal(new[] { "02", "01" }, sorted);
            Assert.Equal(new[] { "查找科室", "查找科室", "查找科室" }, modals.Opened);
            Assert.Equal(new[] { "查找科室失败！", "查找科室失败！" }, modals.Messages);
        }

        [Fact]
        public void Ward_box_on_the_nursing_screen_fills_the_ward_and_limits_the_statistics()
        {
            TestDb.Reset();
            TestDb.InPatientCharges();
            Modals modals = null;
            Ui.Run(() =>
            {
                Ward_Nurse_Income_CH_Form form = Ui.Show(new Ward_Nurse_Income_CH_Form());
                Ui.March(form);
                TextBox code = Ui.Get<TextBox>(form, "edtDept_Code");
                using (modals = new Modals())
                {
                    code.Text = "W2";
                    Ui.Call(form, "edtDept_Code_KeyDown", code, new KeyEventArgs(Keys.Enter));
                    Assert.Equal("二病区", Ui.Get<TextBox>(form, "edtDept_Name").Text);

                    // Uses the March range set by Ui.March. In W2 the only charge with a nurse is
                    // I2's 40, in division 01; I3 has none. This gives one nurse row, the division
                    // subtotal and the ward total, with 40 as the income.
                    form.DoWait();
                    GridView view = Ui.Get<GridView>(form, "gridView1");
                    Assert.Equal(new[] { "护士甲", "内科小计", "二病区总计" }, Ui.Column(view, "STAFF_NAME"));
                    Assert.Equal(new[] { 40m }, Ui.Values(view, Ui.Row(view, "STAFF_NAME", "护士甲"), "收入合计"));

                    // W7 is not in IPM_DEPT; W2 succeeded above, so this lookup is where the
                    // single failure message below comes from.
                    code.Text = "W7";
                    Ui.Call(form, "edtDept_Code_KeyDown", code, new KeyEventArgs(Keys.Enter));
                }
            });
            Assert.Equal(new[] { "查找病区失败！" }, modals.Messages);
        }
    }
}
