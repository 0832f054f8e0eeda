/*
 * Checks the code lookup, its pick-from-list dialog, the report preview form and the yes/no
 * message without a database, each test on a fresh copy of the four-row list from Forms.Units. A
 * dialog that a call opens modally is handled by a hook set with Forms.OnModal before that call.
 */
using System.Data;
using System.Windows.Forms;
using BaseControlLib;
using ConfigApplication;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using SysToolSYRERIX;
using Xunit;

namespace Tests
{
    public class CodeLookupTests
    {
        readonly CheckValidCodeInput check = new CheckValidCodeInput();
        readonly DataTable units = Forms.Units();

        public CodeLookupTests()
        {
            GlobalSysApplication.g_strConnectionMsSql = "";
        }

        [Fact]
        public void SelectedCodeFromDataTable_FindsByCodeBySymbolPrefixAndWithADefaultFilter()
        {
            check.SelectedCodeFromDataTable(units, "dm_don_vi", "DV02", "ma", "ten");
            Assert.Equal(new[] { "DV02", "Phòng Đào tạo" }, new[] { check.Get_Value_Ma(), check.Get_Value_Ten() });

            // With a column name first, the lookup searches that column by prefix: "PH" matches
            // only PHC, so the code expected is DV01.
            check.SelectedCodeFromDataTable("ky_hieu", units, "dm_don_vi", "PH", "ma", "ten");
            Assert.Equal(new[] { "DV01", "PHC" }, new[] { check.Get_Value_Ma(), check.Get_Value_KyHieu() });

            check.SelectedCodeFromDataTable("ky_hieu", units, "dm_don_vi", "PT", "(active = 1)", "ma", "ten");
            Assert.Equal(new[] { "DV03", "PTC" }, new[] { check.Get_Value_Ma(), check.Get_Value_KyHieu() });

            check.SelectedCodeFromDataTable(units, "dm_don_vi", "DV03", "(active = 1)", "ma", "ten");
            Assert.Equal("Phòng Tài chính", check.Get_Value_Ten());

            // An empty code is expected to clear the code, the name and the symbol left by the
            // lookup before it.
            check.SelectedCodeFromDataTable("ky_hieu", units, "dm_don_vi", "", "ma", "ten");
            Assert.Equal("", check.Get_Value_Ma() + check.Get_Value_Ten() + check.Get_Value_KyHieu());

            units.Rows.Add("D'05", "Phòng Kế hoạch", "PKH", 1, 0);
            check.SelectedCodeFromDataTable(units, "dm_don_vi", "D'05", "ma", "ten");
            Assert.Equal("Phòng Kế hoạch", check.Get_Value_Ten());
        }

        [Fact]
        public void SelectedCodeFromDataTable_OpensTheDialogWhenTheFilteredCodeIsMissingAndClearsOnCancel()
        {
            // This first lookup fills the values, so the assertion below shows that cancelling
            // clears them rather than their being empty from the start.
            check.SelectedCodeFromDataTable(units, "dm_don_vi", "DV02", "ma", "ten");
            frmSelectCode shown = null;
            Forms.OnModal(form => { shown = form as frmSelectCode; form.Close(); });

            // DV01 exists but has active 0, so the filter hides it and the dialog opens; the hook
            // closes it at once, as a user cancelling would.
            check.SelectedCodeFromDataTable(units, "dm_don_vi", "DV01", "(active = 1)", "ma", "ten");

            Assert.NotNull(shown);
            Assert.Equal("", check.Get_Value_Ma() + check.Get_Value_Ten());
        }

        [Fact]
        public void SelectedCodeToDataRow_ReturnsTheSourceRowOrNull()
        {
            // Assert.Same requires the source table's own row, not a copy: "DV03" gives Rows[2],
            // and on "ky_hieu" the prefix "K" matches only KCN in Rows[3].
            Assert.Same(units.Rows[2], check.SelectedCodeToDataRow("", units, "dm_don_vi", "DV03", "ma", "ten"));
            Assert.Same(units.Rows[3], check.SelectedCodeToDataRow("ky_hieu", units, "dm_don_vi", "K", "ma", "ten"));
            Assert.Null(check.SelectedCodeToDataRow("ky_hieu", units, "dm_don_vi", "", "ma", "ten"));
        }

        [Fact]
        public void Get_Ten_From_CodeValue_FillsTheNameAndTheSymbolOnlyWhenAsked()
        {
            // Column names with other case and spaces still find the name; the code and the symbol
            // stay empty when no symbol column is asked for.
            check.Get_Ten_From_CodeValue(units, "DV04", " MA ", "Ten");
            Assert.Equal(new[] { "", "Khoa Công nghệ", "" }, new[] { check.Get_Value_Ma(), check.Get_Value_Ten(), check.Get_Value_KyHieu() });

            check.Get_Ten_From_CodeValue(units, "DV04", "ma", "ten", "ky_hieu");
            Assert.Equal(new[] { "Khoa Công nghệ", "KCN" }, new[] { check.Get_Value_Ten(), check.Get_Value_KyHieu() });

            check.Get_Ten_From_CodeValue(units, "DV04", "ma", "no_column", "ky_hieu");
            Assert.Equal("", check.Get_Value_Ten() + check.Get_Value_KyHieu());
        }

        [Fact]
        public void ColumnExists_IsExactOnTheTableAndIgnoresCaseAndSpacesOnTheRow()
        {
            // The table check is case-sensitive; the row check trims and ignores case but does not
            // drop the underscore.
            Assert.True(check.ColumnExistsInDataTable(units, "ky_hieu"));
            Assert.False(check.ColumnExistsInDataTable(units, "KY_HIEU"));
            Assert.True(check.ColumnExistsInDataRow(units.Rows[0], " KY_HIEU "));
            Assert.False(check.ColumnExistsInDataRow(units.Rows[0], "kyhieu"));
        }

        [Fact]
        public void frmSelectCode_WithoutADatabaseShowsTheTableWithSearchingOff()
        {
            DataTable source = units;
            using (frmSelectCode form = new frmSelectCode("dm_don_vi", ref source, false, false))
            {
                form.Show();
                // With an empty connection string the grid shows the caller's table itself, and
                // the search box and field list are disabled.
                Assert.Same(units, Forms.Get<gdvGridView>(form, "gdvSelect").DataSource);
                Assert.False(Forms.Get<TextBox_AlphaNumeric>(form, "txtFind").Enabled);
                Assert.False(Forms.Get<ComboBox_Normal>(form, "cboListFields").Enabled);
            }
        }

        [Fact]
        public void frmSelectCode_MultipleSelectionResetsChecksAllAndUnchecksAllVisibleRows()
        {
            DataTable source = units;
            using (frmSelectCode form = new frmSelectCode("dm_don_vi", ref source, true, true, "(active = 1)"))
            {
                // Opening the form this way clears the chon marks that DV01 and DV03 had, yet
                // leaves the rows Unchanged.
                Assert.Empty(units.Select("chon = 1"));
                Assert.Equal(DataRowState.Unchanged, units.Rows[0].RowState);
                form.Show();

                Forms.Click(form, "checkAll");
                // Check all marks only the rows the (active = 1) filter shows: ordered by ma, DV01
                // keeps 0 and DV02 to DV04 get 1.
                Assert.Equal(new object[] { 0, 1, 1, 1 }, System.Array.ConvertAll(units.Select("", "ma"), r => r["chon"]));

                Forms.Click(form, "UncheckAll");
                Assert.Empty(units.Select("chon = 1"));

                Forms.Get<TextBox_AlphaNumeric>(form, "txtFind").Text = "P";
                Forms.Click(form, "checkAll");
                Assert.Equal(0, units.Rows[0]["chon"]);
            }
        }

        [Fact]
        public void frmPrints_LoadDataPrintPutsTheReportInTheViewer()
        {
            ReportClass report = new ReportClass();
            report.SetDataSource(units);
            using (frmPrints form = new frmPrints())
            {
                form.Show();
                // The text holds a row's name only if LoadDataPrint also refreshed the viewer,
                // since the stub viewer writes its rows in RefreshReport, not when ReportSource is
                // set.
                form.LoadDataPrint(report);
                CrystalReportViewer viewer = (CrystalReportViewer)form.Controls[0];
                Assert.Same(report, viewer.ReportSource);
                Assert.Contains("Khoa Công nghệ", viewer.Text);
            }
        }

        [Fact]
        public void ShowYesNo_IsTrueWhenConfirmedWithEnter()
        {
            // Enter reaches the message box through its dialog keys, and the expected true means
            // Enter confirms.
            Forms.OnModal(Forms.PressEnter);
            Assert.True(LibMessage.ShowYesNo("Xoá?"));
        }
    }
}
