using System;
using System.Linq;
using System.Windows.Forms;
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
            Modals modals = null;
            Ui.Run(() =>
            {
                Op_Doc_Income_CH_Form form = Ui.Show(new Op_Doc_Income_CH_Form());
                TextBox code = Ui.Get<TextBox>(form, "edtDiv_Code");
                TextBox name = Ui.Get<TextBox>(form, "edtDiv_Name");
                using (modals = new Modals(Pick("01")))
                {
                    code.Text = "02";
                    Ui.Call(form, "edtDiv_Code_KeyDown", code, new KeyEventArgs(Keys.Enter));
                    Assert.Equal("外科", name.Text);

                    Ui.Call(form, "edtDiv_Code_DoubleClick", code, EventArgs.Empty);
                    Assert.Equal(new[] { "01", "内科" }, new[] { code.Text, name.Text });

                    code.Text = "77";
                    Ui.Call(form, "edtDiv_Code_KeyDown", code, new KeyEventArgs(Keys.Enter));
                    Assert.Equal(new[] { "77", "内科" }, new[] { code.Text, name.Text });
                }
            });
            Assert.Equal(new[] { "查找科室" }, modals.Opened);
            Assert.Equal(new[] { "查找科室失败！" }, modals.Messages);
        }
    }
}
