using System;
using System.Data;
using System.Data.SqlClient;
using SysToolSYRERIX;

namespace TuDien.DAL
{
    /// <summary>
    /// Data access for lookup lists. Every query goes through the stored procedure
    /// sp_Danh_Muc_Selected, with the connection string held by BaseDAO.
    /// </summary>
    public class Danh_Muc_SelectedDAO : BaseDAO
    {
        /// <summary>
        /// Hàm khởi tạo không tham số
        /// Gọi đến lớp cha BaseDAO có hàm khởi tạo không tham số
        /// </summary>
        public Danh_Muc_SelectedDAO()
        {

        }

        /// <summary>
        /// Hàm khởi tạo có tham số
        /// Gọi tới lớp cha BaseDAO có hàm khời tạo có 1 tham số
        /// </summary>
        /// <param name="strConnect">Chuỗi kết nối</param>
        public Danh_Muc_SelectedDAO(string strConnect)
            : base(strConnect)
        {

        }
        /// <summary>
        /// Hàm nạp danh mục đã được lựa chọn trong CSDL
        /// </summary>
        /// <param name="srNameTable">Tên bảng danh mục</param>
        /// <param name="strFilterExp">Biểu thức lọc</param>
        /// <returns>Trả về một DataTable</returns>
        public DataTable Load_Danh_Muc(string srNameTable, string strFilterExp)
        {
            try
            {

                // The using block disposes the connection on return and on throw, so no connection
                // is left open after the table is filled.
                using (SqlConnection connection = new SqlConnection(ConnectionString))
                {
                    SqlCommand command = new SqlCommand("sp_Danh_Muc_Selected", connection);
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@table_name", SqlDbType.NVarChar).Value = srNameTable;
                    command.Parameters.Add("@filter", SqlDbType.NVarChar).Value = strFilterExp;

                    // The table is always named LOADDATA whichever table was asked for. An empty
                    // result gives an empty table, not null.
                    DataTable dataTable = new DataTable("LOADDATA");

                    SqlDataAdapter sqlData = new SqlDataAdapter();
                    sqlData.SelectCommand = command;

                    connection.Open();
                    sqlData.Fill(dataTable);

                    return dataTable;
                }
            }
            catch (SqlException excep)
            {
                // Only SqlException is rewrapped. The new Exception keeps the message and the
                // inner exception of the SqlException, not the SqlException itself, so callers
                // lose its error number and type.
                throw new Exception(excep.Message, excep.InnerException);
            }
        }
        /// <summary>
        /// Same query as the two-argument overload, but with the filter fixed.
        /// </summary>
        public DataTable Load_Danh_Muc(string strNameTable)
        {
            try
            {

                using (SqlConnection connection = new SqlConnection(ConnectionString))
                {
                    SqlCommand command = new SqlCommand("sp_Danh_Muc_Selected", connection);
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@table_name", SqlDbType.NVarChar).Value = strNameTable;
                    // This overload always filters on active=1, so only active rows of the named
                    // table come back.
                    command.Parameters.Add("@filter", SqlDbType.NVarChar).Value = "(active=1)";

                    DataTable dataTable = new DataTable("LOADDATA");

                    SqlDataAdapter sqlData = new SqlDataAdapter();
                    sqlData.SelectCommand = command;

                    connection.Open();
                    sqlData.Fill(dataTable);

                    return dataTable;
                }
            }
            catch (SqlException excep)
            {
                throw new Exception(excep.Message, excep.InnerException);
            }
        }
    }
}
