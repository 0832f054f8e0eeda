/*
 * Makes sure a configuration XML file exists beside the application and reads its values back into
 * the static settings. When the file is missing, CheckFileConfigExit builds a one-table DataSet,
 * fills it with default rows and writes it out. The defaults come from GlobalInforApplication for
 * appconfig.xml and from GlobalSysApplication for any other name. GetVarFromXML loads a file and,
 * for names other than appconfig.xml, copies server, database and connection values into
 * GlobalSysApplication. The private DataSet, table and view are shared state, so AddRowToDataTable
 * needs CheckFileConfigExit to have built the table and GetValueFromXML needs GetVarFromXML to
 * have loaded the view.
 */
using System;
using System.Data;
using System.IO;

namespace SysToolSYRERIX
{
	public class InforConfigAppSys
	{
		/// <summary>
		/// Set by whichever public method ran last. The view is the table's DefaultView, so a
		/// RowFilter set through either one affects both.
		/// </summary>
		private DataSet		dsDataSet;
		private DataTable	dtDataTable;
		private DataView	dvDataView; 
		
		public InforConfigAppSys()
		{
			
		}
		/// <summary>
		/// Does nothing when the file already exists, so an existing file is never rewritten with
		/// new defaults. The name is lowered before both the path and the appconfig.xml check, so
		/// "AppConfig.XML" takes the appconfig branch.
		/// </summary>
		public void CheckFileConfigExit(string file)
		{
			file = file.ToLower();
			string strFilePath = AppDomain.CurrentDomain.BaseDirectory + file;
            bool isFileExists = System.IO.File.Exists(strFilePath);
			if(!isFileExists)
			{   // create file if not exit
				this.dsDataSet	 = new DataSet();
				this.dtDataTable = new DataTable();

				// These columns are the ones AddRowToDataTable writes and GetValueFromXML filters
				// on. The WriteXml output has an Application root element with one Configuration
				// element per row.
				this.dtDataTable.TableName = "Configuration";
                this.dtDataTable.Columns.Add("key", typeof(string));
                this.dtDataTable.Columns.Add("name", typeof(string));
                this.dtDataTable.Columns.Add("value", typeof(string));
                this.dtDataTable.Columns.Add("type", typeof(string));
                this.dtDataTable.Columns.Add("default", typeof(string));
                this.dtDataTable.Columns.Add("visible", typeof(bool));
                this.dtDataTable.Columns.Add("readonly", typeof(bool));
                this.dtDataTable.Columns.Add("category", typeof(string));
                this.dtDataTable.Columns.Add("description", typeof(string));

                this.dsDataSet.Tables.Add(this.dtDataTable);
                this.dsDataSet.DataSetName = "Application";
				this.dvDataView = this.dsDataSet.Tables[0].DefaultView;
				this.dvDataView.AllowEdit	= true;
                this.dvDataView.AllowDelete = true;
                this.dvDataView.AllowNew = true;
				// Only the lowered name appconfig.xml gets the descriptive rows; every other file
				// name gets the three connection rows.
				if(file == "appconfig.xml")
				{			
                    AddRowToDataTable("Tiêu đề ngắn", "g_sTitleShort", "S", GlobalInforApplication.g_sTitleShort, "Thông tin phần mềm", "Tiêu đề rút gọn hiện trên các của sổ ứng dụng");
                    
					AddRowToDataTable	("Tiêu đề ngắn","g_sTitleShort", "S",GlobalInforApplication.g_sTitleShort ,"Thông tin phần mềm", "Tiêu đề rút gọn hiện trên các của sổ ứng dụng");

                    AddRowToDataTable("Tên doanh nghiệp", "g_sDonvi2", "S", GlobalInforApplication.g_sDonvi2, "Thông tin doanh nghiệp", "Tên đơn vị quản lý cấp 1, hiển thị trên các báo cáo");
                    AddRowToDataTable("Địa chỉ", "g_sAddress2", "S", GlobalInforApplication.g_sAddress2, "Thông tin doanh nghiệp", "Địa chỉ doanh nghiệp, hiển thị trên các báo cáo");
                    AddRowToDataTable("Điện thoại", "g_sPhone2", "S", GlobalInforApplication.g_sPhone2, "Thông tin doanh nghiệp", "Số điện thoại liên hệ doanh nghiệp, hiển thị trên các báo cáo");
                    AddRowToDataTable("Fax", "g_sFax2", "S", GlobalInforApplication.g_sFax2, "Thông tin doanh nghiệp", "Số fax liên hệ doanh nghiệp, hiển thị trên các báo cáo");
                    AddRowToDataTable("Tên chức vụ chủ doanh nghiệp", "g_sTenchucvu2", "S", GlobalInforApplication.g_sTenchucvu2, "Thông tin doanh nghiệp", "Chức vụ của người lãnh đạo đơn vị quản lý cấp 1, hiển thị trên các báo cáo");
                    AddRowToDataTable("Tên chức danh chủ doanh nghiệp", "g_sChucvu2", "S", GlobalInforApplication.g_sChucvu2, "Thông tin doanh nghiệp", "Chức danh của người lãnh đạo đơn vị quản lý cấp 1, hiển thị trên các báo cáo");
                    AddRowToDataTable("Họ tên người chủ doanh nghiệp", "g_sThutruong2", "S", GlobalInforApplication.g_sThutruong2, "Thông tin doanh nghiệp", "Họ tên của người lãnh đạo đơn vị quản lý cấp 1, hiển thị trên các báo cáo");
                    AddRowToDataTable("Tên cửa hàng", "g_sDonvi3", "S", GlobalInforApplication.g_sDonvi3, "Thông tin đơn vị sử dụng", "Tên cửa hàng, hiển thị trên các báo cáo");
                    AddRowToDataTable("Địa chỉ cửa hàng", "g_sAddress3", "S", GlobalInforApplication.g_sAddress3, "Thông tin đơn vị sử dụng", "Địa chỉ cửa hàng, hiển thị trên các báo cáo");
                    AddRowToDataTable("Điện thoại cửa hàng", "g_sPhone3", "S", GlobalInforApplication.g_sPhone3, "Thông tin đơn vị sử dụng", "Số điện thoại liên hệ cửa hàng, hiển thị trên các báo cáo");
                    AddRowToDataTable("Fax cửa hàng", "g_sFax3", "S", GlobalInforApplication.g_sFax3, "Thông tin đơn vị sử dụng", "Số fax liên hệ cửa hàng, hiển thị trên các báo cáo");
                    AddRowToDataTable("Tên chức vụ chủ cửa hàng", "g_sTenchucvu3", "S", GlobalInforApplication.g_sTenchucvu3, "Thông tin đơn vị sử dụng", "Chức vụ của người quản lý, hiển thị trên các báo cáo");
                    AddRowToDataTable("Tên chức danh chủ cửa hàng", "g_sChucvu3", "S", GlobalInforApplication.g_sChucvu3, "Thông tin đơn vị sử dụng", "Chức danh của người quản lý, hiển thị trên các báo cáo");
                    AddRowToDataTable("Họ tên người quản lý cửa hàng", "g_sThutruong3", "S", GlobalInforApplication.g_sThutruong3, "Thông tin đơn vị sử dụng", "Họ tên của người quản lý, hiển thị trên các báo cáo");
				}
				else
				{
                    AddRowToDataTable("Server","g_sServerName","S",GlobalSysApplication.g_sServerName,"Tham số kết nối", "Tên server");
					AddRowToDataTable("Database","g_sDatabaseName","S",GlobalSysApplication.g_sDatabaseName,"Tham số kết nối", "Tên cơ sơ dữ liệu");
					AddRowToDataTable("Connection","g_strConnectionMsSql","S",GlobalSysApplication.g_strConnectionMsSql,"Tham số kết nối", "Chuỗi kết nối đến CSDL");
				}

                this.dtDataTable.AcceptChanges();
                this.dsDataSet.WriteXml(strFilePath);
			}
		}
		
		/// <summary>
		/// Adds one row unless a row with the same Key already exists, in which case it returns
		/// false and adds nothing. At the call sites the first argument is the display label, so
		/// uniqueness is by label, while the variable name goes into the name column that
		/// GetValueFromXML searches. Value fills both value and default, and new rows are visible
		/// and not read-only.
		/// </summary>
		private bool AddRowToDataTable(string Key, string Name, string Type, object Value, string Category, string Description)
		{
			try
			{
                // If building the filter or adding the row throws, the catch returns false. The
                // filter is reset only after a successful add.
                dtDataTable.DefaultView.RowFilter = "(key='" + Key + "')";
                if (this.dtDataTable.DefaultView.Count == 0)
				{
                    DataRow newRow = dtDataTable.NewRow();
                    newRow["key"] = Key;
                    newRow["name"] = Name;
                    newRow["type"] = Type;
                    newRow["visible"] = true;
                    newRow["readonly"] = false;
                    newRow["value"] = Value;
                    newRow["default"] = Value;

                    // "Category" and "Description" differ in case from the columns created above.
                    // The DataRow indexer still finds them because column name lookup falls back
                    // to a case-insensitive match.
                    newRow["Category"]		= Category;
                    newRow["Description"]	= Description;

					newRow.EndEdit();
                    dtDataTable.Rows.Add(newRow);
                    dtDataTable.DefaultView.RowFilter = "";
					return true;
				}
				else
				{				
					return false;
				}
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// The path is the base directory plus the file name as given. The appconfig.xml comparison
		/// here is case-sensitive, unlike the one in CheckFileConfigExit. A missing or unreadable
		/// file leaves the globals unchanged. A name absent from a loaded file yields an empty
		/// string, which then replaces that global's current value.
		/// </summary>
		public void GetVarFromXML(string file)
		{	
			string strFilePath = AppDomain.CurrentDomain.BaseDirectory + file;
			try
			{
                this.dsDataSet	 = new DataSet();
                this.dsDataSet.ReadXml(strFilePath);
				this.dtDataTable = this.dsDataSet.Tables[0];
				this.dvDataView  = this.dsDataSet.Tables[0].DefaultView;	
				if(file != "appconfig.xml")
				{
					try{GlobalSysApplication.g_sServerName			= GetValueFromXML("g_sServerName");			}catch{}
					try{GlobalSysApplication.g_sDatabaseName		= GetValueFromXML("g_sDatabaseName");		}catch{}
					try{GlobalSysApplication.g_strConnectionMsSql	= GetValueFromXML("g_strConnectionMsSql");	}catch{}
				}	
			}
			catch
			{}
		}
		/// <summary>
		/// Filters the shared view on the name column ("Name" resolves to "name" regardless of
		/// case) and returns the value of the first match. No match or any exception gives an empty
		/// string, and the filter stays applied afterwards.
		/// </summary>
		private string GetValueFromXML(string Name)
		{
			try
			{
				this.dvDataView.RowFilter = "(Name='"+Name+"')";
				if(this.dvDataView.Count == 0)
				{
					return "";
				}
				else
				{
					return this.dvDataView[0]["value"].ToString();
				}
			}
			catch
			{ 
				return "";
			}
		}
	}
}
