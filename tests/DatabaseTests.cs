using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BaseControlLib;
using SysToolSYRERIX;
using TuDien.BLL;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Through the SQL Server stand-in that stubs/with-services.sh starts on this machine.
    /// </summary>
    public class DatabaseTests
    {
        const string Connection = "Data Source=127.0.0.1,1433;Initial Catalog=tudien;User ID=sa;Password=sa";
        readonly DataTable units;

        public DatabaseTests()
        {
            GlobalSysApplication.g_strConnectionMsSql = Connection;
            units = new Danh_Muc_SelectedBLL().Load_Danh_Muc("dm_don_vi");
        }

        [Fact]
        public void Load_Danh_Muc_GivesActiveRowsOrTheFilteredOnesAndRewrapsErrors()
        {
            Danh_Muc_SelectedBLL bll = new Danh_Muc_SelectedBLL(Connection);
            // Only DV02 to DV04 come back, and the table is named LOADDATA, not after the list.
            Assert.Equal(new object[] { "DV02", "DV03", "DV04" }, Array.ConvertAll(units.Select("", "ma"), r => r["ma"]));
            Assert.Equal("LOADDATA", units.TableName);

            DataTable filtered = bll.Load_Danh_Muc("dm_don_vi", "(ky_hieu LIKE 'PH%')");
            Assert.Equal("Phòng Hành chính", Assert.Single(filtered.Select())["ten"]);

            // The MariaDB error reaches the client as a server error and comes out of
            // Load_Danh_Muc as a plain Exception that keeps its text.
            Exception error = Assert.Throws<Exception>(() => bll.Load_Danh_Muc("dm_missing", ""));
            Assert.Contains("dm_missing' doesn't exist", error.Message);
        }

        [Fact]
        public void frmSelectCode_TakesItsColumnsFromSysGridConfigAndSearchesOnTheChosenColumn()
        {
            DataTable source = units;
            // The list name in capitals still finds its rows in sys_grid_config: four columns,
            // active hidden, and three fields to search on.
            using (frmSelectCode form = new frmSelectCode("DM_DON_VI", ref source, false, false))
            {
                form.Show();
                gdvGridView grid = Forms.Get<gdvGridView>(form, "gdvSelect");
                Assert.Equal(new[] { "ma", "ten", "ky_hieu", "active" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.False(grid.Columns["active"].Visible);
                ComboBox_Normal fields = Forms.Get<ComboBox_Normal>(form, "cboListFields");
                Assert.Equal(3, fields.Items.Count);

                fields.SelectedValue = "ten";
                Forms.Get<TextBox_AlphaNumeric>(form, "txtFind").Text = "Tài";
                Assert.Equal("DV03", Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells["ma"].Value);

                // A lone "[" is expected to leave no rows rather than throw.
                Forms.Get<TextBox_AlphaNumeric>(form, "txtFind").Text = "[";
                Assert.Equal(0, grid.RowCount);
            }
        }

        [Fact]
        public void SelectedCodeFromDataTable_TakesTheRowPickedInTheDialog()
        {
            CheckValidCodeInput check = new CheckValidCodeInput();
            Forms.OnModal(form =>
            {
                gdvGridView grid = Forms.Get<gdvGridView>(form, "gdvSelect");
                // "X" matches no symbol, so the dialog opens; the hook makes the third grid row,
                // DV04, current and leaves with cmdExit.
                grid.CurrentCell = grid["ten", 2];
                Forms.Get<btnNormalButton>(form, "cmdExit").PerformClick();
            });

            check.SelectedCodeFromDataTable("ky_hieu", units, "dm_don_vi", "X", "ma", "ten");

            Assert.Equal(new[] { "DV04", "Khoa Công nghệ", "KCN" },
                         new[] { check.Get_Value_Ma(), check.Get_Value_Ten(), check.Get_Value_KyHieu() });

            Forms.OnModal(form =>
            {
                // Return pressed on the grid, with the current cell never moved, is expected to
                // take the first row, DV02.
                Forms.Press(Forms.Get<gdvGridView>(form, "gdvSelect"), Keys.Return);
                form.Close();
            });
            check.SelectedCodeFromDataTable(units, "dm_don_vi", "X", "ma", "ten");
            Assert.Equal("DV02", check.Get_Value_Ma());
        }
    }
}
