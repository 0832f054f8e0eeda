/*
 * Resolves a code value against a lookup DataTable and keeps the matched code, its name and,
 * optionally, a third column's value in three string fields, which callers read back through the
 * Get_Value_ getters after each call. Each lookup builds a DataTable.Select filter and takes the
 * first matching row. The filter is either an exact match on the code column or a prefix LIKE on
 * another column, optionally joined with a caller filter. With no match, a modal frmSelectCode
 * dialog is shown over the table and the row picked there is used instead; if nothing is picked,
 * the fields are cleared. Two helpers test whether a column name exists, and two methods fill the
 * name from a code without any dialog.
 */
using System;
using System.Data;

using System.Windows.Forms;

namespace SysToolSYRERIX
{
    public class CheckValidCodeInput
    {
        /// <summary>
        /// Result fields shared by the lookup methods. Each lookup call overwrites some or all of
        /// them, so read them through the getters right after the call that set them.
        /// </summary>
        string strValue_Ten = "";
        string strValue_Ma = "";
        string strValue_KyHieu = "";

        public CheckValidCodeInput()
        {
        }
        public string Get_Value_Ten()
        {
            return strValue_Ten;
        }
        public string Get_Value_Ma()
        {
            return strValue_Ma;
        }
        public string Get_Value_KyHieu()
        {
            return strValue_KyHieu;
        }

        /// <summary>
        /// Exact match on column sNameMa. An empty sValue clears all three fields and returns. On a
        /// match or a dialog pick, only the code and name fields are set, so the third field keeps
        /// whatever an earlier call left in it.
        /// </summary>
        public void SelectedCodeFromDataTable(DataTable dtSource, string sNameView,
								  string sValue, string sNameMa, string sNameTen)
        {
            // c1: Tu a tabl se get nhung ban ghi ma sNameMa = sValue => sau do gan cho
            // string Ten_Value = kq tra ve voi sNameTen cua dataow tra ve
            // c2: Tu a tabl se hien ra form select
            if (sValue == "")
            {
                strValue_Ten = "";
                strValue_KyHieu = "";
                strValue_Ma = "";
                return;
            }

            // sValue is put into the filter between single quotes, its own quotes doubled so they
            // match literally. Example: with sNameMa "Ma" and sValue "A1", the filter is
            // "(Ma = 'A1')".
            string filterExpress = "(" + sNameMa + " = '" + sValue.Replace("'", "''") + "')";
            // Select returns every matching row but only the first is used, so duplicate codes
            // resolve to whichever row Select returns first.
            DataRow[] dRow = dtSource.Select(filterExpress);
            if (dRow.Length > 0)
            {
                strValue_Ma = dRow[0][sNameMa].ToString();
                strValue_Ten = dRow[0][sNameTen].ToString();
                return;
            }
            // No row matched, so the dialog is built over the whole table rather than the filtered
            // rows. ShowDialog blocks until the dialog closes, so GetDataRowSelect is read only
            // after the user is done.
            frmSelectCode frmselect = new frmSelectCode(sNameView, ref dtSource, false,false);
            frmselect.ShowDialog();
            DataGridViewRow dgRow = frmselect.GetDataRowSelect();
            // A null row means nothing was picked, and the code and name are then cleared rather
            // than left over from an earlier call. The form is disposed by hand because a form
            // shown with ShowDialog is not disposed when it closes.
            if (dgRow != null)
            {
                // The grid cells are read by the same column names as the table, so the dialog's
                // grid must expose columns named sNameMa and sNameTen or the indexer throws.
                strValue_Ma = dgRow.Cells[sNameMa].Value.ToString();
                strValue_Ten = dgRow.Cells[sNameTen].Value.ToString();
            }
            else
            {
                strValue_Ma = ""; strValue_Ten = "";
            }
            frmselect.Dispose();
        }


        /// <summary>
        /// Same as the overload without sFilterDefa, except that a non-empty sFilterDefa is
        /// appended as an extra condition. The dialog still receives the unfiltered table.
        /// </summary>
        public void SelectedCodeFromDataTable(DataTable dtSource, string sNameView,
                          string sValue, string sFilterDefa, string sNameMa, string sNameTen)
        {
            // c1: Tu a tabl se get nhung ban ghi ma sNameMa = sValue => sau do gan cho
            // string Ten_Value = kq tra ve voi sNameTen cua dataow tra ve
            // c2: Tu a tabl se hien ra form select
            if (sValue == "")
            {
                strValue_Ten = "";
                strValue_KyHieu = "";
                strValue_Ma = "";
                return;
            }

            string filterExpress = "(" + sNameMa + " = '" + sValue.Replace("'", "''") + "')";
            // sFilterDefa is joined as raw filter text, not quoted, so it must itself be a valid
            // DataTable expression. Example: sNameMa "Ma", sValue "A1" and sFilterDefa "Loai = 2"
            // give "(Ma = 'A1') And Loai = 2".
            if(sFilterDefa != "") filterExpress = filterExpress + " And " + sFilterDefa ;

            DataRow[] dRow = dtSource.Select(filterExpress);
            if (dRow.Length > 0)
            {
                strValue_Ma = dRow[0][sNameMa].ToString();
                strValue_Ten = dRow[0][sNameTen].ToString();
                return;
            }
            frmSelectCode frmselect = new frmSelectCode(sNameView, ref dtSource, false, false);
            frmselect.ShowDialog();
            DataGridViewRow dgRow = frmselect.GetDataRowSelect();
            if (dgRow != null)
            {
                strValue_Ma = dgRow.Cells[sNameMa].Value.ToString();
                strValue_Ten = dgRow.Cells[sNameTen].Value.ToString();
            }
            else
            {
                strValue_Ma = ""; strValue_Ten = "";
            }
            frmselect.Dispose();
        }

        /// <summary>
        /// When sNameKyHieu is empty this behaves like the exact-code overload. Otherwise it
        /// matches rows whose sNameKyHieu column starts with sValue and also stores that column's
        /// value. A dialog cancel clears all three fields, and any exception is rethrown to the
        /// caller.
        /// </summary>
        public void SelectedCodeFromDataTable(string sNameKyHieu, DataTable dtSource, string sNameView,
								  string sValue, string sNameMa, string sNameTen)
        {
            try{
                // c1: Tu a tabl se get nhung ban ghi ma sNameMa = sValue => sau do gan cho
                // string Ten_Value = kq tra ve voi sNameTen cua dataow tra ve
                // c2: Tu a tabl se hien ra form select
                if (sValue == "")
                {
                    strValue_Ten = "";
                    strValue_KyHieu = "";
                    strValue_Ma = "";
                    return;
                }
                string filterExpress = "";
                // Example: sNameKyHieu "KyHieu" and sValue "AB" give "(KyHieu LIKE 'AB%')", which
                // matches "AB" and "ABC" but not "XAB". When several rows start with the prefix,
                // the first one Select returns is taken.
                if (sNameKyHieu == "")
                    filterExpress = "(" + sNameMa + " = '" + sValue.Replace("'", "''") + "')";
                else filterExpress = "(" + sNameKyHieu + " LIKE '" + sValue.Replace("'", "''") + "%')";
                 
                DataRow[] dRow = dtSource.Select(filterExpress);
                if (dRow.Length > 0)
                {
                    strValue_Ma = dRow[0][sNameMa].ToString();
                    strValue_Ten = dRow[0][sNameTen].ToString();
                    // The third field is written only when a column for it was given; otherwise it
                    // keeps its previous value.
                    if (sNameKyHieu != "") strValue_KyHieu = dRow[0][sNameKyHieu].ToString();
                    return;
                }
                
                frmSelectCode frmselect = new frmSelectCode(sNameView, ref dtSource, false, false);
                frmselect.ShowDialog();
                DataGridViewRow dgRow = frmselect.GetDataRowSelect();
                    if (dgRow != null)
                    {
                        strValue_Ma = dgRow.Cells[sNameMa].Value.ToString();
                        strValue_Ten = dgRow.Cells[sNameTen].Value.ToString();

                        if (sNameKyHieu != "")
                        {
                            strValue_KyHieu = dgRow.Cells[sNameKyHieu].Value.ToString();
                        }
                    }
                    else
                    {
                        strValue_Ma = ""; strValue_Ten = ""; strValue_KyHieu = "";
                    }
                    frmselect.Dispose();
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Combines the prefix search of the sNameKyHieu overload with the sFilterDefa condition.
        /// Unlike the other field-filling overloads, it also passes the built filter expression to
        /// frmSelectCode along with the table.
        /// </summary>
        public void SelectedCodeFromDataTable(string sNameKyHieu, DataTable dtSource, string sNameView,
      string sValue, string sFilterDefa, string sNameMa, string sNameTen)
        {
            // c1: Tu a tabl se get nhung ban ghi ma sNameMa = sValue => sau do gan cho
            // string Ten_Value = kq tra ve voi sNameTen cua dataow tra ve
            // c2: Tu a tabl se hien ra form select
            if (sValue == "")
            {
                strValue_Ten = "";
                strValue_KyHieu = "";
                strValue_Ma = "";
                return;
            }
            string filterExpress = "";
            if (sNameKyHieu == "")
                filterExpress = "(" + sNameMa + " = '" + sValue.Replace("'", "''") + "')";
            else filterExpress = "(" + sNameKyHieu + " LIKE '" + sValue.Replace("'", "''") + "%')";

            if (sFilterDefa != "") filterExpress = filterExpress + " And " + sFilterDefa;

            DataRow[] dRow = dtSource.Select(filterExpress);
            if (dRow.Length > 0)
            {
                strValue_Ma = dRow[0][sNameMa].ToString();
                strValue_Ten = dRow[0][sNameTen].ToString();
                if (sNameKyHieu != "") strValue_KyHieu = dRow[0][sNameKyHieu].ToString();
                return;
            }
            // The same filter that just matched no rows is handed to the dialog together with the
            // full table.
            frmSelectCode frmselect = new frmSelectCode(sNameView, ref dtSource, false, false, filterExpress);
            frmselect.ShowDialog();
            DataGridViewRow dgRow = frmselect.GetDataRowSelect();
            if (dgRow != null)
            {
                strValue_Ma = dgRow.Cells[sNameMa].Value.ToString();
                strValue_Ten = dgRow.Cells[sNameTen].Value.ToString();
                if (sNameKyHieu != "")
                {
                    strValue_KyHieu = dgRow.Cells[sNameKyHieu].Value.ToString();
                }
            }
            else
            {
                strValue_Ma = ""; strValue_Ten = ""; strValue_KyHieu = "" ;
            }
            frmselect.Dispose();
        }

        /// <summary>
        /// Returns the matching DataRow itself instead of filling the fields, and leaves all three
        /// fields untouched. An empty sValue, a dialog cancel, or a picked code that no longer
        /// matches a table row all give null.
        /// </summary>
        public DataRow SelectedCodeToDataRow(string sNameKyHieu, DataTable dtSource, string sNameView,
                                      string sValue, string sNameMa, string sNameTen)
        {
            // c1: Tu a tabl se get nhung ban ghi ma sNameMa = sValue => sau do gan cho
            // string Ten_Value = kq tra ve voi sNameTen cua dataow tra ve
            // c2: Tu a tabl se hien ra form select
            if (sValue == "")
            {
                return null;
            }
            string filterExpress = "";
            if (sNameKyHieu == "")
                filterExpress = "(" + sNameMa + " = '" + sValue.Replace("'", "''") + "')";
            else filterExpress = "(" + sNameKyHieu + " LIKE '" + sValue.Replace("'", "''") + "%')";

            DataRow[] dRow = dtSource.Select(filterExpress);
            if (dRow.Length > 0)
            {
                return dRow[0];
            }
            frmSelectCode frmselect = new frmSelectCode(sNameView, ref dtSource, false, false);
            frmselect.ShowDialog();
            DataGridViewRow dgRow = frmselect.GetDataRowSelect();
            // The dialog yields a grid row, not a DataRow. Its code cell is therefore read and
            // looked up again with an exact filter on sNameMa, so that the row returned is the one
            // from dtSource itself. The dialog is disposed before that lookup because only the
            // code string is kept.
            if (dgRow != null)
            {
                sValue = dgRow.Cells[sNameMa].Value.ToString();
                frmselect.Dispose();

                filterExpress = "(" + sNameMa + " = '" + sValue.Replace("'", "''") + "')";
                DataRow[] drow = dtSource.Select(filterExpress);
                if (drow.Length > 0) return drow[0];
                else return null;
            }
            else
            {
                frmselect.Dispose();
                return null;
            }
        }

        /// <summary>
        /// Like the overload above, but sFilterDefa is appended to the first search and reaches the
        /// dialog through the built filter. The lookup after a dialog pick uses the code alone,
        /// without sFilterDefa.
        /// </summary>
        public DataRow SelectedCodeToDataRow(string sNameKyHieu,DataTable dtSource, string sNameView,
                          string sValue, string sFilterDefa, string sNameMa, string sNameTen)
        {
            // c1: Tu a tabl se get nhung ban ghi ma sNameMa = sValue => sau do gan cho
            // string Ten_Value = kq tra ve voi sNameTen cua dataow tra ve
            // c2: Tu a tabl se hien ra form select
            if (sValue == "")
            {
                return null;
            }
            string filterExpress = "";
            if (sNameKyHieu == "")
                filterExpress = "(" + sNameMa + " = '" + sValue.Replace("'", "''") + "')";
            else filterExpress = "(" + sNameKyHieu + " LIKE '" + sValue.Replace("'", "''") + "%')";

            if (sFilterDefa != "") filterExpress = filterExpress + " And " + sFilterDefa;

            DataRow[] dRow = dtSource.Select(filterExpress);
            if (dRow.Length > 0)
            {
                return dRow[0];
            }
            frmSelectCode frmselect = new frmSelectCode(sNameView, ref dtSource, false, false, filterExpress);
            frmselect.ShowDialog();
            DataGridViewRow dgRow = frmselect.GetDataRowSelect();
            if (dgRow != null)
            {
                sValue = dgRow.Cells[sNameMa].Value.ToString();
                frmselect.Dispose();
                filterExpress = "(" + sNameMa + " = '" + sValue.Replace("'", "''") + "')";

                DataRow[] drow = dtSource.Select(filterExpress);
                if (drow.Length > 0) return drow[0];
                else return null;
            }
            else
            {
                frmselect.Dispose();
                return null;
            }
        }

        /// <summary>
        /// Compares names with ==, so the match is exact and case-sensitive: "MaSV" is found but
        /// "masv" is not.
        /// </summary>
        public bool ColumnExistsInDataTable(DataTable Table, string ColumnName)
        {
            try
            {
                bool isColumnExists = false;
                for (int i = 0; i < Table.Columns.Count; i++)
                    if (Table.Columns[i].ColumnName == ColumnName)
                    {
                        isColumnExists = true;
                        break;
                    }

                return isColumnExists;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike ColumnExistsInDataTable, both sides are lowered and trimmed before comparing, so
        /// " MaSV" matches a column named "masv". The row is used only to reach its Table.
        /// </summary>
        public bool ColumnExistsInDataRow(DataRow dtRows, string ColumnName)
        {
            try
            {
                bool isColumnExists = false;
                ColumnName = ColumnName.ToLower().Trim();
                for (int i = 0; i < dtRows.Table.Columns.Count; i++)
                    if (dtRows.Table.Columns[i].ColumnName.ToLower().Trim() == ColumnName)
                    {
                        isColumnExists = true;
                        break;
                    }

                return isColumnExists;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Clears all three fields first, so every early return or swallowed exception leaves them
        /// empty. On a match only the name field is set, trimmed, and the code field stays empty.
        /// </summary>
        public void Get_Ten_From_CodeValue(DataTable dtSource, string strCodeValue, string strNameFieldMa, string strNameFieldTen)
        {
            strValue_KyHieu = "";
            strValue_Ma = "";
            strValue_Ten = "";

            try
            {
                if (dtSource == null || dtSource.Rows.Count == 0)
                    return;
                // Lowering the field names still finds the columns, because DataTable resolves
                // column names case-insensitively when no exact-case column exists.
                strNameFieldMa = strNameFieldMa.Trim().ToLower();
                strNameFieldTen = strNameFieldTen.Trim().ToLower();
                if ((strNameFieldMa == "") || (strNameFieldTen == "")) return;
                // A blank or whitespace-only code stops here. A non-blank code is matched as
                // given, untrimmed, so " A1" does not match "A1".
                if (strCodeValue.Trim() == "") return;

                DataRow[] dr;
                dr = dtSource.Select("(" + strNameFieldMa + " = '" + strCodeValue.Replace("'", "''") + "')");
                if (dr.Length > 0)
                    strValue_Ten = dr[0][strNameFieldTen].ToString().Trim();

            }
            catch
            {
            }
        }
        /// <summary>
        /// Also fills the third field from strNameFieldKyHieu, and returns early unless all three
        /// column names are non-blank. If reading that column throws after the name was set, the
        /// catch keeps the name.
        /// </summary>
        public void Get_Ten_From_CodeValue(DataTable dtSource, string strCodeValue, string strNameFieldMa, string strNameFieldTen, string strNameFieldKyHieu)
        {
            strValue_KyHieu = "";
            strValue_Ma = "";
            strValue_Ten = "";

            try
            {
                if (dtSource == null || dtSource.Rows.Count == 0)
                    return;
                strNameFieldMa = strNameFieldMa.Trim().ToLower();
                strNameFieldTen = strNameFieldTen.Trim().ToLower();
                strNameFieldKyHieu = strNameFieldKyHieu.Trim().ToLower();
                if ((strNameFieldMa == "") || (strNameFieldTen == "") || (strNameFieldKyHieu == "")) return;
                if (strCodeValue.Trim() == "") return;

                DataRow[] dr;
                dr = dtSource.Select("(" + strNameFieldMa + " = '" + strCodeValue.Replace("'", "''") + "')");
                if (dr.Length > 0)
                {
                    strValue_Ten = dr[0][strNameFieldTen].ToString().Trim();
                    strValue_KyHieu = dr[0][strNameFieldKyHieu].ToString().Trim();

                }

            }
            catch
            {
            }
        }
    }
}
