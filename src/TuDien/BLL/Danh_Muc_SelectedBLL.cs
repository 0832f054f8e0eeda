/*
 * Thin business-layer wrapper over Danh_Muc_SelectedDAO. Each call builds a new DAO with the
 * connection string held by the BaseDAO base and returns the DataTable it loads, with or without a
 * filter expression. Exceptions from the DAO are rethrown to the caller.
 */
using System;
using System.Data;

using SysToolSYRERIX;
using TuDien.DAL;

namespace TuDien.BLL
{
    public class Danh_Muc_SelectedBLL : BaseDAO
    {
        public Danh_Muc_SelectedBLL()
        {
        }
        public Danh_Muc_SelectedBLL(string strConnect)
            : base(strConnect)
        {
        }

        public DataTable Load_Danh_Muc(string srNameTable, string strFilterExp)
        {
            try
            {
                Danh_Muc_SelectedDAO daoLoad = new Danh_Muc_SelectedDAO(this.ConnectionString);
                return daoLoad.Load_Danh_Muc(srNameTable, strFilterExp);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataTable Load_Danh_Muc(string strNameTable)
        {
            try
            {
                Danh_Muc_SelectedDAO daoLoad = new Danh_Muc_SelectedDAO(this.ConnectionString);
                return daoLoad.Load_Danh_Muc(strNameTable);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
