/*
 * Exercises the settings helpers through their static global fields and through XML files in the
 * application base directory. One test writes a configuration file from those globals and reads it
 * back, another loads a grid table, and a third looks up menu rights from an in-memory table.
 * Because every test changes shared static state and files, parallel runs are disabled, and each
 * test deletes its files in a finally block.
 */
using System;
using System.Data;
using System.IO;
using SysToolSYRERIX;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Plain concatenation with no separator, which works because BaseDirectory normally ends
        /// with a directory separator, e.g. "C:\app\" + "conn_a.xml".
        /// </summary>
        static string InBase(string file)
        {
            return AppDomain.CurrentDomain.BaseDirectory + file;
        }

        /// <summary>
        /// Returns null when the file has no table named Configuration, so a later Select would
        /// throw.
        /// </summary>
        static DataTable ReadConfiguration(string file)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(InBase(file));
            return ds.Tables["Configuration"];
        }

        [Fact]
        public void CheckFileConfigExit_WritesOrganisationOrConnectionRowsAndKeepsAnExistingFile()
        {
            InforConfigAppSys config = new InforConfigAppSys();
            // Both files are removed first so the call below has to create them; File.Delete does
            // nothing when the file is absent.
            File.Delete(InBase("appconfig.xml"));
            File.Delete(InBase("conn_a.xml"));
            try
            {
                GlobalInforApplication.g_sPhone3 = "04.1.111.111";
                config.CheckFileConfigExit("AppConfig.xml");
                DataTable app = ReadConfiguration("appconfig.xml");
                // The written value must match the global at the moment of writing.
                Assert.Equal("04.1.111.111", app.Select("name = 'g_sPhone3'")[0]["value"]);
                Assert.Single(app.Select("key = 'Tiêu đề ngắn'"));
                Assert.Equal(GlobalInforApplication.g_sDonvi2, app.Select("name = 'g_sDonvi2'")[0]["value"]);
                // A non-connection file name is expected to hold no connection rows.
                Assert.Empty(app.Select("name = 'g_sServerName'"));

                config.CheckFileConfigExit("conn_a.xml");
                DataTable conn = ReadConfiguration("conn_a.xml");
                // Exactly these three rows, in this order, are expected for a connection file.
                Assert.Equal(new[] { "g_sServerName", "g_sDatabaseName", "g_strConnectionMsSql" },
                             Array.ConvertAll(conn.Select(), r => r["name"].ToString()));

                // Overwriting with non-XML text shows that the next call leaves an existing file
                // alone.
                File.WriteAllText(InBase("conn_a.xml"), "kept");
                config.CheckFileConfigExit("conn_a.xml");
                Assert.Equal("kept", File.ReadAllText(InBase("conn_a.xml")));
            }
            finally
            {
                File.Delete(InBase("appconfig.xml"));
                File.Delete(InBase("conn_a.xml"));
            }
        }

        [Fact]
        public void GetVarFromXML_ReadsTheConnectionSettingsBack()
        {
            InforConfigAppSys config = new InforConfigAppSys();
            File.Delete(InBase("conn_b.xml"));
            GlobalSysApplication.g_sServerName = "srv";
            GlobalSysApplication.g_sDatabaseName = "db";
            GlobalSysApplication.g_strConnectionMsSql = "Data Source=srv;Initial Catalog=db";
            try
            {
                config.CheckFileConfigExit("conn_b.xml");
                // All three globals are blanked, so the asserts below can pass only if
                // GetVarFromXML reloads them.
                GlobalSysApplication.g_sServerName = GlobalSysApplication.g_sDatabaseName = GlobalSysApplication.g_strConnectionMsSql = "";

                config.GetVarFromXML("conn_b.xml");

                Assert.Equal("srv", GlobalSysApplication.g_sServerName);
                Assert.Equal("db", GlobalSysApplication.g_sDatabaseName);
                Assert.Equal("Data Source=srv;Initial Catalog=db", GlobalSysApplication.g_strConnectionMsSql);
            }
            finally
            {
                // Only the connection string is reset; the server and database fields still hold
                // "srv" and "db" afterwards.
                GlobalSysApplication.g_strConnectionMsSql = "";
                File.Delete(InBase("conn_b.xml"));
            }
        }

        [Fact]
        public void InitConfigGridDataTable_LoadsTheFirstTableAndKeepsItWhenTheFileIsMissing()
        {
            // Two tables are written so the test can check that the first one, "grid", is loaded.
            DataSet ds = new DataSet("grids");
            DataTable first = ds.Tables.Add("grid");
            first.Columns.Add("col_name");
            first.Rows.Add("ma");
            ds.Tables.Add("other").Columns.Add("x");
            ds.WriteXml(InBase("grid_test.xml"));
            try
            {
                GlobalSysApplication.InitConfigGridDataTable("grid_test.xml");
                Assert.Equal("grid", GlobalSysApplication.dtConfigGrid.TableName);
                Assert.Equal("ma", GlobalSysApplication.dtConfigGrid.Rows[0]["col_name"]);

                DataTable loaded = GlobalSysApplication.dtConfigGrid;
                GlobalSysApplication.InitConfigGridDataTable("missing.xml");
                // Assert.Same checks the object reference, so a missing file must leave the
                // existing table in place.
                Assert.Same(loaded, GlobalSysApplication.dtConfigGrid);
            }
            finally
            {
                File.Delete(InBase("grid_test.xml"));
            }
        }

        [Fact]
        public void CheckRightOfUserForMenuItem_TakesTheMatchingRowAndDeniesAllOtherwise()
        {
            DataTable rights = new DataTable();
            rights.Columns.Add("Menu_ID");
            foreach (string right in new[] { "is_view", "is_edit", "is_add", "is_delete" })
                rights.Columns.Add(right, typeof(bool));
            // Row values follow the column order: view true, edit false, add true, delete false.
            rights.Rows.Add("mnuDonVi", true, false, true, false);
            GlobalUser.dtRightsOfUser = rights;

            GlobalUser.CheckRightOfUserForMenuItem("mnuDonVi");
            Assert.Equal(new[] { true, false, true, false },
                         new[] { GlobalUser.RightsView, GlobalUser.RightsEdit, GlobalUser.RightsAdd, GlobalUser.RightsDelete });

            // No row matches this id, so all four flags are expected to be false.
            GlobalUser.CheckRightOfUserForMenuItem("mnuOther");
            Assert.False(GlobalUser.RightsView || GlobalUser.RightsEdit || GlobalUser.RightsAdd || GlobalUser.RightsDelete);

            // Rights are set to true first, so the null-table call must clear them rather than
            // leave them as they were.
            GlobalUser.CheckRightOfUserForMenuItem("mnuDonVi");
            GlobalUser.dtRightsOfUser = null;
            GlobalUser.CheckRightOfUserForMenuItem("mnuDonVi");
            Assert.False(GlobalUser.RightsView || GlobalUser.RightsAdd);
        }
    }
}
