/*
 * Starts the program through its real entry point on a UI thread. From a timer it clicks every
 * item of the main menu's first drop-down and records each screen's title before closing it.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Share;
using Xunit;

namespace Pas_Stat.Tests
{
    public class StartTests
    {
        [Fact]
        public void Main_connects_from_the_settings_and_its_menu_opens_each_screen()
        {
            TestDb.Reset();
            // Cleared after Reset so the asserts below show that the entry point opens the
            // connection and sets the user name itself.
            Global.conn = null;
            Global.g_UserName = "";
            List<string> opened = new List<string>();
            Ui.Run(() =>
            {
                Timer timer = new Timer();
                timer.Interval = 100;
                // Polls every 100 ms until Main_Form exists, because Invoke below does not return
                // while the program runs. The timer stops before clicking, so the menu is walked
                // only once.
                timer.Tick += (s, e) =>
                {
                    Main_Form main = Application.OpenForms.OfType<Main_Form>().FirstOrDefault();
                    if (main == null)
                        return;
                    timer.Stop();
                    foreach (ToolStripItem item in ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems)
                    {
                        item.PerformClick();
                        // Assumes the clicked item opened its screen as the last entry in
                        // OpenForms.
                        Form screen = Application.OpenForms.Cast<Form>().Last();
                        opened.Add(screen.Text);
                        screen.Close();
                    }
                    main.Close();
                };
                timer.Start();
                typeof(Main_Form).Assembly.EntryPoint.Invoke(null, null);
            });

            Assert.Equal(ConnectionState.Open, Global.conn.State);
            Assert.Equal("管理员", Global.g_UserName);
            Assert.Equal(new[] { "门诊医生医疗业务收入", "病区医生医疗业务收入", "病区护理业务收入", "病区手术业务收入", "在院病人费用月报表(按核算科目)" },
                opened);
        }
    }
}
