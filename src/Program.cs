/*
 * Startup opens the Oracle connection from app settings and stores the operator name before any
 * window exists, because every dbAccess command runs on Global.conn; if Open fails, no window
 * appears.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Oracle.DataAccess.Client;
using Share;

namespace Pas_Stat
{
    static class Program
    {
        /// <summary>
        /// 按配置文件打开数据库连接、设定操作员，然后显示主窗口。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Global.conn = new OracleConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            Global.conn.Open();
            Global.g_UserName = ConfigurationManager.AppSettings["UserName"];

            Application.Run(new Main_Form());
        }
    }
}
