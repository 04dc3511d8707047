/*
 * Checks that the export button on the ward doctor income form writes the selected tab to an .xls
 * workbook. The test seeds in-patient charges, opens the form and selects the second tab. Modals
 * then answers the save dialog by typing a temporary path. NPOI reads the file back so the header,
 * the first doctor row and the total row can be compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Pas_Stat.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Walks the control tree depth first, yielding each child before its own descendants, so
        /// controls nested in panels are found too.
        /// </summary>
        private static IEnumerable<Control> All(Control pParent)
        {
            foreach (Control child in pParent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// Mono 的"另存为"对话框：在文件名框里填路径，按 Save。
        /// </summary>
        private static void SaveAs(Form pDialog, string pFile)
        {
            // The exact type check skips ComboBox subclasses, and First throws if no editable box
            // matches, which fails the test.
            All(pDialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = pFile;
            All(pDialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
        }

        [Fact]
        public void Export_writes_the_current_tab_to_an_Excel_97_workbook()
        {
            TestDb.Reset();
            TestDb.InPatientCharges();
            string file = Path.Combine(Path.GetTempPath(), "pas_stat_export.xls");
            // Deleting first keeps a workbook left from an earlier run from satisfying the reads
            // below.
            File.Delete(file);
            Ui.Run(() =>
            {
                Ward_Doc_Income_CH_Form form = Ui.Show(new Ward_Doc_Income_CH_Form());
                Ui.March(form);
                Ui.Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
                using (new Modals(dialog => SaveAs(dialog, file)))
                    Ui.Call(form, "btnExport_Click", null, EventArgs.Empty);
            });

            ISheet sheet;
            using (FileStream stream = File.OpenRead(file))
                sheet = new HSSFWorkbook(stream).GetSheetAt(0);
            // Reads cells 0 to 5 of row r and turns missing cells into "", so blank cells compare
            // as empty strings.
            Func<int, string[]> row = r => Enumerable.Range(0, 6)
                .Select(c => sheet.GetRow(r).GetCell(c) == null ? "" : sheet.GetRow(r).GetCell(c).ToString()).ToArray();
            Assert.Equal(new[] { "医生", "抗生素", "西药费", "材料费", "治疗费", "收入合计" }, row(0));
            Assert.Equal(new[] { "医生甲", "100.00", "150.00", "30.00", "20.00", "200.00" }, row(1));
            Assert.Equal(new[] { "总计", "100.00", "150.00", "30.00", "141.00", "321.00" }, row(7));
            // LastRowNum is zero-based, so 7 means eight rows: the header, six body rows and the
            // total.
            Assert.Equal(7, sheet.LastRowNum);
            // The total income cell must be stored as a number, not only show the right text.
            Assert.Equal(CellType.Numeric, sheet.GetRow(7).GetCell(5).CellType);
        }
    }
}
