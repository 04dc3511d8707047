/*
 * Process-wide static state shared by every screen: the Oracle connection that dbAccess attaches
 * to each command, the operator name (empty until startup sets it) and one pending transaction.
 * BeginTrans must run before CommitTrans, and only one transaction is held at a time. The lookup
 * methods query through dbAccess, so conn must already be open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Oracle.DataAccess.Client;

namespace Share
{
    /// <summary>
    /// 全局：数据库连接、当前操作员、事务，以及系统时间、系统参数和字典的查询。
    /// </summary>
    public class Global
    {
        private static OracleConnection _conn;
        private static string _g_UserName = "";
        private static OracleTransaction _trans;

        public static OracleConnection conn
        {
            get { return _conn; }
            set { _conn = value; }
        }

        public static string g_UserName
        {
            get { return _g_UserName; }
            set { _g_UserName = value; }
        }

        public static void BeginTrans()
        {
            _trans = _conn.BeginTransaction();
        }

        public static void CommitTrans()
        {
            // Without a prior BeginTrans this throws on the null reference, unlike RollBackTrans.
            // Clearing the field lets the next BeginTrans start fresh.
            _trans.Commit();
            _trans = null;
        }

        public static void RollBackTrans()
        {
            // Returning quietly when nothing is pending lets error paths call this whether or not
            // BeginTrans ran.
            if (_trans == null)
                return;
            _trans.Rollback();
            _trans = null;
        }

        /// <summary>
        /// 数据库服务器的当前时间。
        /// </summary>
        public static DateTime GetSysdate()
        {
            // Reads the database server's clock rather than the workstation's; Dual always yields
            // exactly one row, so Rows[0] exists.
            return Convert.ToDateTime(dbAccess.ExecuteDataTable(CommandType.Text, "Select SysDate From Dual").Rows[0][0]);
        }

        /// <summary>
        /// 系统参数值；没有该参数时为 ""。
        /// </summary>
        public static string GetSysParm(string pParm_Nm)
        {
            return dbAccess.ExecuteString(CommandType.Text,
                "Select PARM_VAL From SYS_PARM Where PARM_NM = :pParm_Nm",
                dbAccess.NewParameter("pParm_Nm", pParm_Nm));
        }

        /// <summary>
        /// 按字典名称取字典号；没有时为 ""。
        /// </summary>
        public static string GetSys_Dict_Id(string pDict_Nm)
        {
            return dbAccess.ExecuteString(CommandType.Text,
                "Select DICT_ID From SYS_DICT Where DICT_NM = :pDict_Nm",
                dbAccess.NewParameter("pDict_Nm", pDict_Nm));
        }

        /// <summary>
        /// 把数据库错误提示给操作员。
        /// </summary>
        public static void HandleDbException(string pSystem, Exception pError, string pSql, string pMessage)
        {
            MessageBox.Show(pError.Message, pSystem + " 数据库错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
