/*
 * Gives each test a known database state. Reset opens Global.conn from the app settings, empties
 * the tables and drops the PasBase cache, and the fixture methods then insert rows through Exec.
 * Both charge fixtures call Masters first, so a test calls Reset and then the one fixture it
 * needs. Begin and End bound March, the month the Ui.March helper types into a screen.
 */
using System.Configuration;
using System.Data;
using System.Reflection;
using Oracle.DataAccess.Client;
using Share;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pas_Stat.Tests
{
    /// <summary>
    /// 测试用数据库：按程序的配置连接，清空各表后由每个测试插入自己的数据。
    /// </summary>
    internal static class TestDb
    {
        /// <summary>
        /// Bounds of March, the month most fixture charges fall in; Ui.March types them into a
        /// screen's date boxes.
        /// </summary>
        public const string Begin = "2024-03-01";
        public const string End = "2024-03-31";

        public static void Reset()
        {
            // An open connection is reused across tests; a missing or closed one, such as the null
            // StartTests leaves, is replaced.
            if (Global.conn == null || Global.conn.State != ConnectionState.Open)
            {
                Global.conn = new OracleConnection(ConfigurationManager.AppSettings["ConnectionString"]);
                Global.conn.Open();
            }
            Global.g_UserName = ConfigurationManager.AppSettings["UserName"];
            // Every table the fixtures fill is emptied, so each test starts with only the rows it
            // inserts.
            Exec("Truncate MST_STAF, MST_DIV, IPM_DEPT, MST_ACC_CLAS, MST_INV_CLAS, IPM_FEE_LIST_TEMP, " +
                 "IPM_INPAT_MONTHFEE, IPM_BED_HISTORY, TMP_INCOME, TMP_INC_SUM, SYS_PARM, SYS_DICT, " +
                 "SYS_DICT_ITEM, IPM_FEE_LIST, OPM_FEE_LIST");
            // PasBase 只在第一次使用时读一次字典；每个测试的数据不同，重新读
            typeof(PasBase).GetField("pasBase", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public static void Exec(string pSql)
        {
            // Runs on Global.conn, so Reset must have opened it first.
            OracleCommand cmd = new OracleCommand();
            cmd.Connection = Global.conn;
            cmd.CommandText = pSql;
            cmd.ExecuteNonQuery();
        }

        public static DataTable Query(string pSql)
        {
            // Queries go through dbAccess, while Exec builds its own OracleCommand on Global.conn.
            return dbAccess.ExecuteDataTable(CommandType.Text, pSql);
        }

        /// <summary>
        /// 人员、核算单元、病区、核算科目（A1 药品，A2 材料，A3 治疗，A4 无收入）与发票科目。
        /// </summary>
        public static void Masters()
        {
            Exec("Insert Into MST_STAF Values ('D1', '医生甲'), ('D2', '医生乙'), ('N1', '护士甲'), ('S1', '术者甲')");
            Exec("Insert Into MST_DIV Values ('01', '内科', '', 'Y', 'Y', 'NK', 'MT'), ('02', '外科', '', 'Y', 'Y', 'WK', 'QT')");
            Exec("Insert Into IPM_DEPT Values ('W1', '一病区', 1, 'N', 'YBQ', 'GU'), ('W2', '二病区', 2, 'N', 'EBQ', 'FU')");
            Exec("Insert Into MST_ACC_CLAS Values ('A1', '西药费', '01', 'Y', 'Y', 'Y', '1'), ('A2', '材料费', '02', 'Y', 'Y', 'Y', '2'), " +
                 "('A3', '治疗费', '03', 'Y', 'Y', 'Y', '3'), ('A4', '检查费', '04', 'Y', 'Y', 'Y', '3')");
            Exec("Insert Into MST_INV_CLAS Values ('V1', '药品', '1'), ('V2', '卫生材料', '2'), ('V3', '医疗服务', '3')");
        }

        /// <summary>
        /// 住院费用：3 月的费用分在两个核算单元、两个病区；X9 不在人员表，99 不在核算单元表，WX 不在病区表；
        /// 最后一笔 2 月发生、3 月出院。医生甲在内科一病区的四笔即 database.md 的算例。
        /// </summary>
        public static void InPatientCharges()
        {
            Masters();
            // D1's March rows in division 01, ward W1 add up to 100 + 50 + 30 + 20 = 200, of which
            // 100 has ANT_FLG 'Y'.
            Exec("Insert Into IPM_FEE_LIST (IN_NO, FEE_DT, OUT_DT, DIV_CDE, DEPT_CDE, MT_GROUP, DOC_ID, OPR_DOC_ID, NUR_ID, " +
                 "ACNT_DIV, ACC_CLAS_CDE, INV_CLAS_CDE, ANT_FLG, TOT_AMT) Values " +
                 "('I1', '2024-03-10', '2024-04-05', '01', 'W1', 'G1', 'D1', null, 'N1', 'K1', 'A1', 'V1', 'Y', 100), " +
                 "('I1', '2024-03-10', '2024-04-05', '01', 'W1', 'G1', 'D1', null, 'N1', 'K1', 'A1', 'V1', 'N', 50), " +
                 "('I1', '2024-03-11', '2024-04-05', '01', 'W1', 'G1', 'D1', null, null, 'K1', 'A2', 'V2', 'N', 30), " +
                 "('I1', '2024-03-12', '2024-04-05', '01', 'W1', 'G1', 'D1', 'S1', null, 'K1', 'A3', 'V3', 'N', 20), " +
                 "('I2', '2024-03-12', null, '01', 'W2', 'G1', 'D2', null, 'N1', 'K1', 'A3', 'V3', 'N', 40), " +
                 "('I3', '2024-03-13', null, '02', 'W2', 'G2', 'D2', 'S1', null, 'K2', 'A3', 'V3', 'N', 60), " +
                 "('I4', '2024-03-14', null, '01', 'W1', 'G1', 'X9', 'X9', 'X9', 'K1', 'A3', 'V3', 'N', 5), " +
                 "('I5', '2024-03-15', null, '99', 'W1', 'G9', 'D2', 'S1', 'N1', 'K9', 'A3', 'V3', 'N', 7), " +
                 "('I6', '2024-03-16', null, '01', 'WX', 'G1', 'D1', 'S1', 'N1', 'K1', 'A3', 'V3', 'N', 9), " +
                 "('I7', '2024-02-20', '2024-03-05', '01', 'W1', 'G1', 'D1', 'S1', 'N1', 'K1', 'A2', 'V2', 'N', 11)");
        }

        /// <summary>
        /// 门诊费用：医生甲的四笔同算例，另有不在人员表的 X9 和不在核算单元表的 99。
        /// </summary>
        public static void OutPatientCharges()
        {
            Masters();
            // The last row is dated 2024-04-01, one day after End, so a March range excludes it;
            // D1's four March rows still add up to 200.
            Exec("Insert Into OPM_FEE_LIST (FEE_DT, DIV_CDE, MT_GROUP, DOC_ID, ACNT_DIV, ACC_CLAS_CDE, INV_CLAS_CDE, ANT_FLG, TOT_AMT) Values " +
                 "('2024-03-10', '01', 'G1', 'D1', 'K1', 'A1', 'V1', 'Y', 100), " +
                 "('2024-03-10', '01', 'G1', 'D1', 'K1', 'A1', 'V1', 'N', 50), " +
                 "('2024-03-11', '01', 'G1', 'D1', 'K1', 'A2', 'V2', 'N', 30), " +
                 "('2024-03-12', '01', 'G1', 'D1', 'K1', 'A3', 'V3', 'N', 20), " +
                 "('2024-03-12', '01', 'G1', 'X9', 'K1', 'A3', 'V3', 'N', 5), " +
                 "('2024-03-13', '02', 'G2', 'D2', 'K2', 'A3', 'V3', 'N', 60), " +
                 "('2024-03-14', '99', 'G9', 'D2', 'K9', 'A3', 'V3', 'N', 7), " +
                 "('2024-04-01', '01', 'G1', 'D1', 'K1', 'A3', 'V3', 'N', 1000)");
        }
    }
}
