/*
 * Shows modal Windows Forms message boxes with a fixed caption, and holds shared message texts for
 * callers to pass into them. ShowDialog only informs, while ShowYesNo asks a question and turns
 * the answer into a bool.
 */
using System.Windows.Forms;

namespace ConfigApplication
{
    public class LibMessage
    {
        //Hàm hiển thị thông tin kết quả thực hiện 
        public static void ShowDialog(string _Mess)
        {
            MessageBox.Show(_Mess, "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
     
        //Hàm hiển thị thông tin kết quả thực hiện dang có-không
        public static bool ShowYesNo(string _Mess)
        {
            // Button1 is the default button, so pressing Enter picks Yes.
            DialogResult _Result =
                MessageBox.Show(_Mess, "Thông báo", MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
            // Only Yes returns true, and any other result returns false.
            if (_Result == DialogResult.Yes) return true;
            else return false;
        }
        /// <summary>
        /// These are public static fields that are not readonly, so assigning one changes the text
        /// for every caller.
        /// </summary>
        public static  string Msg_Error_DoAdd = "Chương trình có lỗi khi thêm dữ liệu vào CSDL...";
        public static string Msg_Error_DoEdit = "Chương trình có lỗi khi sửa dữ liệu vào CSDL...";
        public static string Msg_Error_DoDelete = "Chương trình có lỗi khi xoá dữ liệu khỏi CSDL...";
        public static string Msg_Error_DoPrint = "Chương trình có lỗi khi thực hiện in...";
        public static string Msg_Error_DoLoad = "Chương trình không khởi tạo được dữ liệu...";
        public static string Msg_Error_DoView = "Chương trình có lỗi khi hiển thị dữ liệu...";
        public static string Msg_Error_DoMove = "Chương trình có lỗi khi thực hiện di chuyển bản ghi...";
        public static string Msg_Error_DoSave = "Chương trình có lỗi khi ghi dữ liệu vào CSDL...";
        public static string Msg_Error_CheckID = "Giá trị mã đã tồn tại. Nhập giá trị khác thay thế...";
        /// <summary>
        /// Starts with a space, so it reads as a suffix placed after a field name.
        /// </summary>
        public static string Msg_Error_CheckValid = " không được để trống giá trị. Bạn phải xác định đầy đủ thông tin...";
        public static string Msg_Question_Delete = "Bạn có muốn xoá thực thể này ko? Dữ liệu ko thể khôi phục sau khi đã xoá.....";
    }
}
