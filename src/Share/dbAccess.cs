/*
 * Thin Oracle query layer: NewCommand attaches each command to Global.conn, which must already be
 * open, and ExecuteDataTable fills a table through an adapter; ExecuteString and ExecuteDataset
 * build on that.
 */
using System.Data;
using Oracle.DataAccess.Client;

namespace Share
{
    /// <summary>
    /// 在 Global.conn 上执行查询（当前事务中）。
    /// </summary>
    public class dbAccess
    {
        private static OracleCommand NewCommand(CommandType pCmdType, string pCmdText, OracleParameter[] pParms)
        {
            OracleCommand cmd = new OracleCommand();
            cmd.Connection = Global.conn;
            cmd.CommandType = pCmdType;
            cmd.CommandText = pCmdText;
            // Parameters are added in the order given. ODP.NET binds by position unless BindByName
            // is set, so this order must match the placeholders in the SQL.
            foreach (OracleParameter parm in pParms)
                cmd.Parameters.Add(parm);
            return cmd;
        }

        public static DataTable ExecuteDataTable(CommandType pCmdType, string pCmdText, params OracleParameter[] pParms)
        {
            DataTable table = new DataTable();
            new OracleDataAdapter(NewCommand(pCmdType, pCmdText, pParms)).Fill(table);
            return table;
        }

        /// <summary>
        /// 查询结果放入数据集，pTableNames 依次给出各结果表的表名（报表按表名取数）。
        /// </summary>
        public static DataSet ExecuteDataset(CommandType pCmdType, string pCmdText, object[] pTableNames)
        {
            DataSet ds = new DataSet();
            new OracleDataAdapter(NewCommand(pCmdType, pCmdText, new OracleParameter[0])).Fill(ds, pTableNames[0].ToString());
            // Fill names the first result table pTableNames[0]. The loop renames later tables up
            // to the shorter of the two lists, so surplus names are ignored and surplus tables
            // keep the names Fill gave them.
            for (int i = 1; i < pTableNames.Length && i < ds.Tables.Count; i++)
                ds.Tables[i].TableName = pTableNames[i].ToString();
            return ds;
        }

        /// <summary>
        /// 取第一行第一列的文本；没有数据时为 ""。
        /// </summary>
        public static string ExecuteString(CommandType pCmdType, string pCmdText, params OracleParameter[] pParms)
        {
            DataTable table = ExecuteDataTable(pCmdType, pCmdText, pParms);
            // Both an empty result and a null first cell yield "", because DBNull prints as empty.
            if (table.Rows.Count <= 0)
                return "";
            return table.Rows[0][0].ToString();
        }

        public static OracleParameter NewParameter(string pName, string pValue)
        {
            OracleParameter parm = new OracleParameter(pName, OracleDbType.Varchar2, 50);
            parm.Value = pValue;
            return parm;
        }
    }
}
