/*
 * Opens one SqlConnection in the constructor and shares it with every command the instance builds.
 * Execute turns SQL text or a procedure name, plus any parameters, into a command on that
 * connection. It then fills a new DataTable through SqlDataAdapter. Dispose closes the connection,
 * so derived query classes should be disposed after use.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace PelbeRo.Repository
{
    public class FensalixDb : IDisposable
    {
        /// <summary>
        /// Reads the "FENSALIXConn" entry from the application config; a missing entry throws a
        /// NullReferenceException.
        /// </summary>
        public FensalixDb()
            : this(ConfigurationManager.ConnectionStrings["FENSALIXConn"].ConnectionString)
        { }

        /// <summary>
        /// Initialised before either constructor body runs. Both constructors reach the string one,
        /// so the connection is already open when construction returns. A bad string or an
        /// unreachable server throws there.
        /// </summary>
        private SqlConnection _sqlConnection = new SqlConnection();
        public FensalixDb(string sqlConnection)
        {
            _sqlConnection.ConnectionString = sqlConnection;
            _sqlConnection.Open();
        }

        public SqlConnection Connection
        {
            get { return _sqlConnection; }
        }

        public DataTable Execute(string sql, CommandType type)
        {
            return FillDataTable(BuildCommand(sql, type));
        }

        public DataTable Execute(string sql, CommandType type, params SqlParameter[] parameters)
        {
            return FillDataTable(BuildCommand(sql, type, parameters));
        }

        private SqlCommand BuildCommand(string sql, CommandType type, params SqlParameter[] parameters)
        {
            SqlCommand cmd = new SqlCommand(sql, _sqlConnection);
            cmd.CommandType = type;

            // Execute without parameters passes an empty params array, so this skips AddRange.
            if (parameters.Length != 0)
                cmd.Parameters.AddRange(parameters);
            
            return cmd;
        }

        public DataTable FillDataTable(SqlCommand sql)
        {
            DataTable dtResult = new DataTable();
            // The connection is already open, so Fill reads the rows and leaves it open for the
            // next command.
            new SqlDataAdapter(sql).Fill(dtResult);
            return dtResult;
        }

        public void Dispose()
        {
            this.Connection.Close();
        }
    }
}
