using System;
using System.Data;
using System.Data.SqlClient;

namespace IXLENIX.Morfis.Dal
{
    public class SqlServer : IDisposable
    {
        /// <summary>
        /// Each instance has its own connection, opened with its own connection string and closed
        /// by its own Dispose.
        /// </summary>
        private SqlConnection sqlConnection;

        private string connectionString = "";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionString">String that defines the connection to the database</param>
        public SqlServer(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Opens a connection and launches a store procedure with a variable number
        /// of parameters, and fills a table with the resulting data.
        /// </summary>
        /// <param name="table">The data table to write the result into</param>
        /// <param name="storeProcedureName">The name of the store procedure to be called</param>
        /// <param name="parameters">The parameters to pass to the store procedure</param>
        public void FillDataTable(DataTable table, string storeProcedureName, params object[] parameters)
        {
            SqlCommand sqlCommand = GetCommand(storeProcedureName, parameters);
            SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
            try
            {
                // Fill appends rows to whatever the table already holds.
                sqlDataAdapter.Fill(table);
            }
            finally
            {
                sqlDataAdapter.Dispose();
                sqlCommand.Dispose();
            }
        }

        /// <summary>
        /// Opens a connection and launches a store procedure with a variable number
        /// of parameters, and returns the resulting data table.
        /// </summary>
        /// <param name="storeProcedureName">The name of the store procedure to be called</param>
        /// <param name="parameters">The parameters to pass to the store procedure</param>
        /// <returns>Returns a data table with the result of the query</returns>
        public DataTable GetDataTable(string storeProcedureName, params object[] parameters)
        {
            SqlCommand sqlCommand = GetCommand(storeProcedureName, parameters);
            SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCommand);
            DataTable table = new DataTable();

            sqlAdapter.Fill(table);
            sqlAdapter.Dispose();
            sqlCommand.Dispose();

            return table;
        }

        /// <summary>
        /// Opens a connection and launches a store procedure with a variable number 
        /// of parameters, and gets the return value parameter.
        /// </summary>
        /// <typeparam name="T">The type of the parameter to return</typeparam>
        /// <param name="storeProcedureName">The name of the store procedure to be called</param>
        /// <param name="parameters">The parameters to pass to the store procedure</param>
        /// <returns>Returns the return value of the parameter</returns>
        public T GetValue<T>(string storeProcedureName, params object[] parameters)
        {
            SqlCommand sqlCommand = GetCommand(storeProcedureName, parameters);
            sqlCommand.ExecuteNonQuery();

            // This reads the derived parameter at the index equal to the number of supplied
            // values. Index 0 holds the return value, so it is the parameter the last supplied
            // value went into, read after execution so that any output value shows. With no values
            // supplied, it reads the return value.
            T value = (T)sqlCommand.Parameters[parameters.Length].Value;

            sqlCommand.Dispose();

            return value;
        }

        /// <summary>
        /// Gets a command for a given store procedure name and a variable number of parameters.
        /// </summary>
        /// <param name="storeProcedureName">The name of the store procedure</param>
        /// <param name="parameters">The parameters to pass to the store procedure</param>
        /// <returns>Returns a SQL command object</returns>
        private SqlCommand GetCommand(string storeProcedureName, object[] parameters)
        {
            // This is checked before any connection is opened.
            if (string.IsNullOrWhiteSpace(storeProcedureName)) 
                throw new ArgumentException("storeProcedureName");

            SqlCommand sqlCommand = new SqlCommand(storeProcedureName, Open()) { CommandType = CommandType.StoredProcedure };
            // DeriveParameters asks the server for the procedure's parameter list, which costs a
            // round trip on every call. It needs the connection opened by Open(). It puts the
            // return value at index 0, ahead of the declared parameters.
            SqlCommandBuilder.DeriveParameters(sqlCommand);
            LoadParameters(sqlCommand, parameters);
            return sqlCommand;
        }

        /// <summary>
        /// Loads a set of parameters in a SQL command
        /// </summary>
        /// <param name="sqlCommand">The SQL command to load the parameters into</param>
        /// <param name="commandParameters">The parameter set to be loaded</param>
        private void LoadParameters(SqlCommand sqlCommand, object[] commandParameters)
        {
            // Supplied values fill the declared parameters by position, skipping the return value
            // at index 0. There must be at least Count - 1 values, or the indexing throws. Any
            // extra values are ignored.
            for (int parameterIndex = 0; parameterIndex < sqlCommand.Parameters.Count - 1; parameterIndex++)
            {
                sqlCommand.Parameters[parameterIndex + 1].Value = commandParameters[parameterIndex];
            }
        }

        /// <summary>
        /// Creates and opens a new connection.
        /// </summary>
        /// <returns>Returns a SQL connection</returns>
        private SqlConnection Open()
        {
            // The connection is created only once and left open until Dispose, which sets it back
            // to null so the next call reopens it.
            if (sqlConnection == null)
            {
                sqlConnection = new SqlConnection(connectionString);
                sqlConnection.Open();
            }
            return sqlConnection;
        }

        /// <summary>
        /// Closes and disposes the open connection, if it is open.
        /// </summary>
        public void Dispose()
        {
            if (sqlConnection != null)
            {
                sqlConnection.Close();
                sqlConnection.Dispose();
                sqlConnection = null;
            }
        }
    }
}
