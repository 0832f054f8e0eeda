/*
 * Holds application-wide static strings: a full and a short title, plus three numbered groups of
 * values with suffixes 1, 2 and 3, each group having the same set of fields. When
 * InforConfigAppSys creates a missing appconfig.xml, it copies the short title and groups 2 and 3
 * into it as default values. Being static, these values are shared by every caller without an
 * instance.
 */
namespace SysToolSYRERIX
{
	public class GlobalInforApplication
	{
        public static string g_sTitleFull = "Hệ thống thông tin quản lý đào tạo";
		public static string g_sTitleShort = "CEMS";

		public static string g_sDonvi1		= "Bộ GD&ĐT";
		public static string g_sDonvi1_Full	= "Bộ Giáo dục & Đào tạo";
		public static string g_sTenchucvu1	= "Bộ trưởng";
		public static string g_sChucvu1		= "GS.TS";
		public static string g_sThutruong1	= "";
		public static string g_sAddress1	= "";
		public static string g_sPhone1		= "069 000000";
		public static string g_sFax1		= "";
		
		public static string g_sDonvi2		= "Học viện Ví Dụ";
		public static string g_sDonvi2_Full	= "Học viện Ví Dụ";
		public static string g_sTenchucvu2	= "Giám Đốc";
		public static string g_sChucvu2		= "Gs.TSKH";
		public static string g_sThutruong2	= "Nguyễn Văn A";
		public static string g_sAddress2	= "1 Đường Mẫu - Quận Mẫu - Thành phố Mẫu";
		public static string g_sPhone2		= "04.0.000.000";
		public static string g_sFax2		= "";

		public static string g_sDonvi3		= "Phòng Đào tạo";
		public static string g_sDonvi3_Full	= "Phòng Đào tạo";
		public static string g_sTenchucvu3	= "Trưởng phòng";
		public static string g_sChucvu3		= "PGs.TS";
		public static string g_sThutruong3	= "Trần Thị B";
		public static string g_sAddress3	= "";
		public static string g_sPhone3		= "";
		public static string g_sFax3		= "";
		public GlobalInforApplication()
		{
			
		}
	}
}
