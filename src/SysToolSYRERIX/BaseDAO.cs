using System.Data;
using System.Data.SqlClient;

namespace SysToolSYRERIX
{
    /// <summary>
    /// Base of the data access objects: holds the connection string to SQL Server and reads
    /// tables through it. Without an argument it takes the program's connection,
    /// GlobalSysApplication.g_strConnectionMsSql, as it stands when the object is made.
    /// </summary>
    public class BaseDAO
    {
        private string strConnectionString;

        public BaseDAO()
            : this(GlobalSysApplication.g_strConnectionMsSql)
        {
        }
        public BaseDAO(string strConnect)
        {
            strConnectionString = strConnect;
        }

        public string ConnectionString
        {
            get { return strConnectionString; }
            set { strConnectionString = value; }
        }

        /// <summary>
        /// Runs the query and returns its first result. A query that cannot run, for example
        /// because the server cannot be reached, gives null.
        /// </summary>
        public DataTable SelectTable(string sql)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(ConnectionString))
                {
                    DataTable dataTable = new DataTable();
                    SqlDataAdapter sqlData = new SqlDataAdapter(sql, connection);
                    sqlData.Fill(dataTable);
                    return dataTable;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
