/*
 * Double-clicks three points of the ward doctor grid and records what each detail dialog shows.
 * The first doctor row must open a dialog, while the grand total row and empty space below the
 * grid must open nothing, so Opened holds exactly one dialog. The helper at builds a left double
 * click five pixels into column 0, halfway down the given row.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Pas_Stat.Tests
{
    public class IncDtlTests
    {
        [Fact]
        public void Double_click_on_a_doctor_lists_the_rows_of_the_doctors_ward()
        {
            TestDb.Reset();
            TestDb.InPatientCharges();
            List<string> shown = new List<string>();
            Modals modals = null;
            Ui.Run(() =>
            {
                Ward_Doc_Income_CH_Form form = Ui.Show(new Ward_Doc_Income_CH_Form());
                Ui.March(form);
                form.DoWait();
                GridControl grid = Ui.Get<GridControl>(form, "gridControl1");
                GridView view = Ui.Get<GridView>(form, "gridView1");
                // Processes pending messages before any cell rectangle is read from the grid.
                Application.DoEvents();
                System.Func<int, MouseEventArgs> at = row =>
                {
                    Rectangle cell = grid.GetCellDisplayRectangle(0, row, false);
                    return new MouseEventArgs(MouseButtons.Left, 2, cell.X + 5, cell.Y + cell.Height / 2, 0);
                };

                // The handler runs for each dialog opened inside the using block and records its
                // title, its rows and three values from its first row.
                using (modals = new Modals(dialog =>
                {
                    GridView detail = Ui.Get<GridView>(dialog, "gridView1");
                    shown.Add(dialog.Text);
                    shown.AddRange(Ui.Table(detail).Rows.Cast<DataRow>().Select(r => r["STAFF_CODE"] + " " + r["TOTAL0"]));
                    shown.Add(string.Join(" ", Ui.Values(detail, Ui.Table(detail).Rows[0], "西药费", "药品比例", "抗生素药占比")));
                }))
                {
                    Ui.Call(form, "gridView1_DoubleClick", view, at(0));
                    // 总计行的上级是整张表，其下不是明细行；表下方的空白处不是行
                    Ui.Call(form, "gridView1_DoubleClick", view, at(Ui.Table(view).Rows.Count - 1));
                    // Five pixels from the left and three above the grid's bottom edge, below the
                    // last row.
                    Ui.Call(form, "gridView1_DoubleClick", view, new MouseEventArgs(MouseButtons.Left, 2, 5, grid.Height - 3, 0));
                }
            });
            // The subtotal 205 is 200 for 医生甲 plus 5 for 其他. The last entry fits 150 of 200 giving
            // 75, and an antibiotic 100 of 150 giving 66.67.
            Assert.Equal(new[] { "内科-一病区", "医生甲 200.00", "其他 5.00", "一病区小计 205.00", "150.00 75 66.67" }, shown);
            Assert.Single(modals.Opened);
        }
    }
}
