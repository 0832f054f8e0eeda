/*
 * Holds the logged-in user's identity and per-menu permissions as process-wide static state.
 * CheckRightOfUserForMenuItem looks up one menu ID in dtRightsOfUser and copies that row's four
 * flags into the protected fields. The RightsView, RightsAdd, RightsEdit and RightsDelete
 * properties expose those fields, so callers must run the check for the current menu before
 * reading them.
 */
using System;
using System.Data;

namespace SysToolSYRERIX
{
    public class GlobalUser
    {
        // Quyền trên món hàng tương ứng của người dùng đang sử dụng chương trình
        protected static bool b_RightsView = false;
        protected static bool b_RightsAdd = false;
        protected static bool b_RightsEdit = false;
        protected static bool b_RightsDelete = false;
        // Gets User Rights để đổ sang đây khi Login vào hệ thống, để chọn hệ thống
        public static DataTable dtRightsOfUser = new DataTable();
         
         /// <summary>
         /// All identity strings start empty and stay empty until set.
         /// </summary>
         public static string gs_UserName= "";
         public static string gs_FullName = "";
         public static string gs_UsersID = "";
         public static string gs_UserGroup = "";
         public static string gs_ModuleName = "";
         public static string gs_MaDonVi_Of_User = "";
         public static string gs_MaNhanVien_Of_User = "";


         public static void CheckRightOfUserForMenuItem(string NameMenuClick)
         {
             DataRow[] dr;
             // With a null table, every right is denied.
             if (dtRightsOfUser == null)
             {
                 GlobalUser.b_RightsView = false ;
                 GlobalUser.b_RightsEdit = false ;
                 GlobalUser.b_RightsAdd = false;
                 GlobalUser.b_RightsDelete = false;
                 return;
             }
             // Builds a DataTable filter expression; for example, "mnuA" gives (Menu_ID ='mnuA').
             // The table must have a Menu_ID column, or Select throws.
             dr = dtRightsOfUser.Select("(Menu_ID ='" + NameMenuClick + "')");
             if (dr.Length > 0)
             {
                 // If several rows match, only the first is used. Each flag column must hold a
                 // value that Convert.ToBoolean accepts; DBNull throws.
                 GlobalUser.b_RightsView = Convert.ToBoolean(dr[0]["is_view"]);
                 GlobalUser.b_RightsEdit = Convert.ToBoolean(dr[0]["is_edit"]);
                 GlobalUser.b_RightsAdd = Convert.ToBoolean(dr[0]["is_add"]);
                 GlobalUser.b_RightsDelete = Convert.ToBoolean(dr[0]["is_delete"]);
             }
             else
             {
                 // A menu with no row in the table gets no rights.
                 GlobalUser.b_RightsView = false;
                 GlobalUser.b_RightsEdit = false;
                 GlobalUser.b_RightsAdd = false;
                 GlobalUser.b_RightsDelete = false;
             }
         }
         
        /// <summary>
        /// The setters let callers override a flag directly, but the next
        /// CheckRightOfUserForMenuItem call overwrites it.
        /// </summary>
        public static bool RightsView
        {
            get { return GlobalUser.b_RightsView; }
            set { GlobalUser.b_RightsView = value; }
        }
        public static bool RightsAdd
        {
            get { return GlobalUser.b_RightsAdd; }
            set { GlobalUser.b_RightsAdd = value; }
        }
        public static bool RightsEdit
        {
            get { return GlobalUser.b_RightsEdit; }
            set { GlobalUser.b_RightsEdit = value; }
        }
        public static bool RightsDelete
        {
            get { return GlobalUser.b_RightsDelete; }
            set { GlobalUser.b_RightsDelete = value; }
        }
    }
}
