// 替身：Oracle.DataAccess.Client（Oracle 的 .NET 客户端）。
// 这里没有 Oracle 服务器，由本机 PostgreSQL 代替；本文件只给出项目用到的成员，
// 每个调用都交给 Npgsql 去做。SQL 原样送出（Oracle 写法由 stubs/oracle_builtins.sql 补齐）。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using NpgsqlTypes;

namespace Oracle.DataAccess.Client
{
    /// <summary>
    /// Lets the project's Oracle client calls run on Npgsql: each class wraps its Npgsql
    /// counterpart, and commands and adapters build a fresh NpgsqlCommand from the stored text and
    /// parameters each time they run, sending stored procedures as a select from a function of the
    /// same name.
    /// </summary>
    public enum OracleDbType
    {
        Int32,
        Varchar2
    }

    public class OracleConnection
    {
        private NpgsqlConnection _connection;

        public OracleConnection(string pConnectionString)
        {
            _connection = new NpgsqlConnection(pConnectionString);
        }

        internal NpgsqlConnection connection
        {
            get { return _connection; }
        }

        public ConnectionState State
        {
            get { return _connection.State; }
        }

        public void Open()
        {
            _connection.Open();
        }

        public OracleTransaction BeginTransaction()
        {
            return new OracleTransaction(_connection.BeginTransaction());
        }
    }

    public class OracleTransaction
    {
        private NpgsqlTransaction _transaction;

        internal OracleTransaction(NpgsqlTransaction pTransaction)
        {
            _transaction = pTransaction;
        }

        public void Commit()
        {
            _transaction.Commit();
        }

        public void Rollback()
        {
            _transaction.Rollback();
        }
    }

    public class OracleParameter
    {
        private string _parameterName;
        private OracleDbType _oracleDbType;
        private object _value;
        private ParameterDirection _direction = ParameterDirection.Input;

        /// <summary>
        /// pSize is dropped here, while in ODP.NET it sets the buffer size for variable-length
        /// output values.
        /// </summary>
        public OracleParameter(string pName, OracleDbType pType, int pSize)
        {
            _parameterName = pName;
            _oracleDbType = pType;
        }

        public string ParameterName
        {
            get { return _parameterName; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public ParameterDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        /// <summary>
        /// 按声明的类型转换取值：声明 Int32 而给的是 "1" 这样的字符串时，转成整数。
        /// </summary>
        internal NpgsqlParameter ToNpgsql(string pName)
        {
            NpgsqlParameter parm;
            if (_oracleDbType == OracleDbType.Int32)
            {
                parm = new NpgsqlParameter(pName, NpgsqlDbType.Integer);
                parm.Value = IsNull(_value) ? (object)DBNull.Value : Convert.ToInt32(_value);
            }
            else
            {
                parm = new NpgsqlParameter(pName, NpgsqlDbType.Varchar);
                parm.Value = IsNull(_value) ? (object)DBNull.Value : Convert.ToString(_value);
            }
            return parm;
        }

        private static bool IsNull(object pValue)
        {
            return pValue == null || pValue == DBNull.Value;
        }
    }

    public class OracleParameterCollection : IEnumerable<OracleParameter>
    {
        private List<OracleParameter> _list = new List<OracleParameter>();

        public OracleParameter Add(OracleParameter pParameter)
        {
            _list.Add(pParameter);
            return pParameter;
        }

        public IEnumerator<OracleParameter> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }

    public class OracleCommand
    {
        private OracleConnection _connection;
        private string _commandText = "";
        private CommandType _commandType = CommandType.Text;
        private OracleParameterCollection _parameters = new OracleParameterCollection();

        public OracleConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        public string CommandText
        {
            get { return _commandText; }
            set { _commandText = value; }
        }

        public CommandType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }

        public OracleParameterCollection Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// 文本命令原样执行，参数按名字（:pName）交给 Npgsql；存储过程按位置调用
        /// Select * From 过程名(...)，返回行里与输出参数同名（不分大小写）的列写回该参数。
        /// </summary>
        public int ExecuteNonQuery()
        {
            if (_commandType != CommandType.StoredProcedure)
            {
                using (NpgsqlCommand cmd = ToNpgsql())
                    return cmd.ExecuteNonQuery();
            }

            using (NpgsqlCommand cmd = ToNpgsql())
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        foreach (OracleParameter parm in _parameters)
                        {
                            if (parm.Direction != ParameterDirection.Input &&
                                string.Equals(parm.ParameterName.ToLowerInvariant(), reader.GetName(i), StringComparison.Ordinal))
                                parm.Value = reader.IsDBNull(i) ? "" : reader.GetValue(i);
                        }
                    }
                }
            }
            return -1;
        }

        internal NpgsqlCommand ToNpgsql()
        {
            NpgsqlCommand cmd = new NpgsqlCommand();
            cmd.Connection = _connection.connection;
            if (_commandType != CommandType.StoredProcedure)
            {
                // Parameters are matched by name here, while ODP.NET binds them by position unless
                // BindByName is set to true.
                cmd.CommandText = _commandText;
                foreach (OracleParameter parm in _parameters)
                    cmd.Parameters.Add(parm.ToNpgsql(parm.ParameterName));
                return cmd;
            }

            List<string> args = new List<string>();
            foreach (OracleParameter parm in _parameters)
            {
                if (parm.Direction == ParameterDirection.Output)
                    continue;
                string name = "p" + args.Count;
                args.Add("@" + name);
                cmd.Parameters.Add(parm.ToNpgsql(name));
            }
            cmd.CommandText = "Select * From " + _commandText + "(" + string.Join(", ", args) + ")";
            return cmd;
        }
    }

    public class OracleDataAdapter
    {
        private OracleCommand _selectCommand;

        public OracleDataAdapter(OracleCommand pSelectCommand)
        {
            _selectCommand = pSelectCommand;
        }

        public int Fill(DataSet pDataSet, string pSrcTable)
        {
            using (NpgsqlCommand cmd = _selectCommand.ToNpgsql())
                return new NpgsqlDataAdapter(cmd).Fill(pDataSet, pSrcTable);
        }

        public int Fill(DataTable pDataTable)
        {
            using (NpgsqlCommand cmd = _selectCommand.ToNpgsql())
                return new NpgsqlDataAdapter(cmd).Fill(pDataTable);
        }
    }
}
