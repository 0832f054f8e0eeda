/*
 * Keeps process-wide static connection settings (server, database and connection string), which
 * InforConfigAppSys.GetVarFromXML overwrites from a configuration file, plus a grid configuration
 * table loaded from XML.
 */
using System;
using System.Data;

namespace SysToolSYRERIX
{
	public class GlobalSysApplication
	{
        public static string g_strConnectionMsSql = "";
        public static string g_sSubSystemName = "";
        public static string g_sNameMenuUsing = "";
        public static string g_sIPAddress = "10.1.1.2";
        public static string g_sHostName = "My computer";

        public static string g_sDatabaseName = "CEMS";
        public static string g_sServerName = "Localhost";

        public static DataTable dtConfigGrid = new DataTable();

        /// <summary>
        /// Reads the XML file under the application base directory and keeps its first table. If
        /// ReadXml fails, the previous table stays; if the file yields no table, dtConfigGrid is
        /// left as a new empty table. Neither failure is reported.
        /// </summary>
        public static void InitConfigGridDataTable(string file)
        {
            string strFilePath = AppDomain.CurrentDomain.BaseDirectory + file;
            
            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(strFilePath);
                dtConfigGrid = new DataTable();
                dtConfigGrid = ds.Tables[0];
            }
            catch
            {
            }
        }
        //language setting for french
        public System.Globalization.CultureInfo cultureFrench = new System.Globalization.CultureInfo("fr-FR");
	}
}
