/*
 * A pick-list dialog that shows a caller's DataTable in a grid, either for choosing one row or for
 * ticking rows through a "chon" checkbox column. The constructors read column definitions for the
 * given ModeForm from sys_grid_config, build the grid columns and the search-column combo from
 * them, then bind the caller's own table. Typing in txtFind rebuilds that table's DefaultView
 * RowFilter from m_sFilter plus a Like on the chosen column. In single mode Return or Escape
 * closes the form, and GetDataRowSelect then returns the grid's current row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;

using BaseControlLib;

namespace SysToolSYRERIX
{
    /// <summary>
    /// Summary description for frmSelectCode.
    /// </summary>
    public class frmSelectCode : System.Windows.Forms.Form
    {
        private gdvGridView gdvSelect;
        private btnNormalButton cmdExit;
        private LinkLabel checkAll;
        private LinkLabel UncheckAll;
        private Label label2;
        private TextBox_AlphaNumeric txtFind;
        private Label label1;
        private ComboBox_Normal cboListFields;
        /// <summary>
        /// Chosen once in the constructor; it decides the selection mode, the checkbox column, the
        /// link labels and whether Return or Escape closes the form.
        /// </summary>
        private bool m_fMultiSelection = false;
        /// <summary>
        /// Holds the sys_grid_config rows for ModeForm; its DefaultView is filtered to visible rows
        /// and feeds the combo, so hidden columns cannot be searched.
        /// </summary>
        private DataTable dtListFields = new DataTable();
        private DataTable dtSelectedSource = new DataTable();
        /// <summary>
        /// Base of every search filter; "(1=1)" is always true, so " And (...)" clauses can be
        /// appended without a special case. The filtering constructor replaces it with the caller's
        /// filter in parentheses.
        /// </summary>
        private string m_sFilter = "(1=1)";
        private System.ComponentModel.IContainer components = null;

        public frmSelectCode(string ModeForm, ref DataTable tblSource, bool IsMultiSelection, bool IsResetSelection)
        {
            InitializeComponent();
            m_fMultiSelection = IsMultiSelection;
            
            if (m_fMultiSelection == false)
            {
                gdvSelect.AutoGenerateColumns = false;
                gdvSelect.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                gdvSelect.ModeColorRow = 1;
                gdvSelect.SetColorRow(Color.Ivory);
                gdvSelect.RowTemplate.Height = 28;
                
                checkAll.Visible = false;
                UncheckAll.Visible = false;
            }
            else
            {
                gdvSelect.AutoGenerateColumns = false;
                gdvSelect.SelectionMode = DataGridViewSelectionMode.CellSelect;
                // Multi mode adds a checkbox column bound to "chon", so the caller's table is
                // expected to carry that column.
                gdvSelect.AddColumns("CheckBox","chon","[X]",30,true,false,"MC","");
                gdvSelect.RowTemplate.Height = 28;
                

                if (IsResetSelection == true)
                {
                    // DataTable.Select throws if tblSource has no "chon" column, so a reset needs
                    // that column.
                    DataRow[] arrRows = tblSource.Select("(chon = 1)");
                    if (arrRows.Length > 0)
                    {
                        for (int i = 0; i < arrRows.Length; i++)
                        {
                            arrRows[i]["chon"] = 0;
                        }
                        // Commits the cleared values, so the reset is not left as pending changes
                        // in the row states.
                        tblSource.AcceptChanges();
                    }
                }
            }
            ConfigDAO dao = new ConfigDAO(GlobalSysApplication.g_strConnectionMsSql);
            // The name is upper-cased with its quotes doubled and compared with
            // Upper(name_source), so the lookup ignores case.
            dtListFields = dao.SelectTable("Select * from sys_grid_config Where (Upper(name_source) ='" + ModeForm.ToUpper().Replace("'", "''") + "')");
            if (dtListFields != null && dtListFields.Rows.Count > 0)
            {
                gdvSelect.CreateGrid(dtListFields);
                dtListFields.DefaultView.RowFilter = "(visible = 1)";
                cboListFields.DataSource = dtListFields.DefaultView;
                cboListFields.DisplayMember = "title";
                cboListFields.ValueMember = "col_name";
                // Clearing the text leaves no search column chosen, so typing filters nothing
                // until the user picks one.
                cboListFields.Text = "";
            }
            else
            {
                // Without config rows there is nothing to search by, so both search controls are
                // disabled.
                cboListFields.Enabled = false;
                txtFind.Enabled = false;
            }
            // The form binds the caller's table itself, not a copy, so checkbox edits and
            // RowFilter changes are visible through the ref parameter after the dialog closes.
            dtSelectedSource = tblSource;
            gdvSelect.DataSource = dtSelectedSource;
        }
        /// <summary>
        /// Works like the first constructor but also applies a starting filter; unlike it, it
        /// leaves the row template height unchanged.
        /// </summary>
        public frmSelectCode(string ModeForm, ref DataTable tblSource, bool IsMultiSelection, bool IsResetSelection, string sFilter)
        {
            InitializeComponent();

            m_fMultiSelection = IsMultiSelection;
            
            if (m_fMultiSelection == false)
            {
                gdvSelect.AutoGenerateColumns = false;
                gdvSelect.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                gdvSelect.ModeColorRow = 1;
                gdvSelect.SetColorRow(Color.Ivory);
                
                checkAll.Visible = false;
                UncheckAll.Visible = false;
            }
            else
            {
                gdvSelect.AutoGenerateColumns = false;
                gdvSelect.SelectionMode = DataGridViewSelectionMode.CellSelect;
                // Same checkbox column as in the first constructor.
                gdvSelect.AddColumns("CheckBox", "chon", "[X]", 30, true, false, "MC", "");

                if (IsResetSelection == true)
                {
                    // As in the first constructor, this needs a "chon" column and clears every
                    // ticked row before showing the table.
                    DataRow[] arrRows = tblSource.Select("(chon = 1)");
                    if (arrRows.Length > 0)
                    {
                        for (int i = 0; i < arrRows.Length; i++)
                        {
                            arrRows[i]["chon"] = 0;
                        }
                        tblSource.AcceptChanges();
                    }
                }
            }
            ConfigDAO dao = new ConfigDAO(GlobalSysApplication.g_strConnectionMsSql);
            // Same case-insensitive lookup of the grid columns for ModeForm.
            dtListFields = dao.SelectTable("Select * from sys_grid_config Where (Upper(name_source) ='" + ModeForm.ToUpper().Replace("'", "''") + "')");
            if (dtListFields != null && dtListFields.Rows.Count > 0)
            {
                gdvSelect.CreateGrid(dtListFields);
                dtListFields.DefaultView.RowFilter = "(visible = 1)";
                cboListFields.DataSource = dtListFields.DefaultView;
                cboListFields.DisplayMember = "title";
                cboListFields.ValueMember = "col_name";
                cboListFields.Text = "";
            }
            else
            {
                cboListFields.Enabled = false;
                txtFind.Enabled = false;
            }
            dtSelectedSource = tblSource;
            // An empty filter leaves any RowFilter already on the table's DefaultView in place.
            // Typing in txtFind later adds the search to this filter.
            if (sFilter != "")
            {
                dtSelectedSource.DefaultView.RowFilter = sFilter;
                m_sFilter = "(" + sFilter + ")";
            }
            gdvSelect.DataSource = dtSelectedSource;
        }

        private void cmdExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only rows that pass the current RowFilter are grid rows, so rows hidden by a search keep
        /// their "chon" value.
        /// </summary>
        private void checkAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            for (int i = 0; i < gdvSelect.RowCount; i++)
                gdvSelect.Rows[i].Cells["chon"].Value = 1;
        }

        /// <summary>
        /// Like checkAll, this clears only the rows the filter currently shows.
        /// </summary>
        private void UncheckAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            for (int i = 0; i < gdvSelect.RowCount; i++)
                gdvSelect.Rows[i].Cells["chon"].Value = 0;
        }

        private void gdvSelect_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Any exception here, such as having no current row, is swallowed and the key is
            // ignored.
            try
            {
                if (m_fMultiSelection == false)
                {
                    if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
                    {
                        // Moving the current cell up one row before closing offsets the row that
                        // Return would otherwise advance to, so the caller reads the row the user
                        // was on. This is skipped when there is at most one row. The first row has
                        // no row above, so there the key is marked handled and the grid stays.
                        if (gdvSelect.RowCount > 1)
                        {
                            if (gdvSelect.CurrentRow.Index > 0)
                                gdvSelect.CurrentCell = gdvSelect[0, gdvSelect.CurrentRow.Index - 1];
                            else e.Handled = true;
                        }
                        this.Close();
                    }
                }
                // Ctrl+F works in both modes and moves focus to the search box.
                if (e.KeyCode == Keys.F && e.Control == true)
                {
                    this.ActiveControl = this.txtFind;
                    this.txtFind.Focus();
                }
            }
            catch
            { }
        }

        private void txtFind_TextChanged(object sender, System.EventArgs e)
        {
            String strFilter = m_sFilter;
            // With no column chosen, the filter "(1=1)", or the caller's sFilter, shows every row
            // the caller allows.
            if (cboListFields.Text.Trim() != "" && cboListFields.SelectedIndex >= 0)
            {
                // The selected column name from sys_grid_config is put in brackets into the filter
                // expression. Quotes in the search text are doubled, and brackets and wildcards
                // bracketed, so they match literally.
                // Example: column code and text O'B give "(1=1) And ([code] Like '%O''B%')".
                strFilter = strFilter + " And ([" + cboListFields.SelectedValue.ToString().Trim() + "] Like '%" + Regex.Replace(txtFind.Text.Trim().Replace("'", "''"), @"[\[\]*%]", "[$0]") + "%')";
            }
            // The filter is set on the caller's table view, so it stays in force after the dialog
            // closes.
            dtSelectedSource.DefaultView.RowFilter = strFilter;
            gdvSelect.Refresh();
        }

        /// <summary>
        /// Lay ve dong dc chon
        /// </summary>
        public DataGridViewRow GetDataRowSelect()
        {
            // Null when the grid has no current row, for example when the table is empty or the
            // search matches nothing.
            if (gdvSelect.CurrentRow == null) return null;
            return gdvSelect.CurrentRow;
        }

        /// <summary>
        /// The combo has no items when there are no config rows or none are visible, and then
        /// searching stays disabled.
        /// </summary>
        private void frmSelectCode_Load(object sender, System.EventArgs e)
        {
            if (cboListFields.Items.Count > 0) txtFind.Enabled = true;
            else txtFind.Enabled = false;
        }

        /// <summary>
        /// Leaving the search box while rows still match moves focus to the grid, so Return or
        /// Escape there picks a row; with no match, focus goes where it was headed.
        /// </summary>
        private void txtFind_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (dtSelectedSource.DefaultView.Count > 0)
            {
                this.ActiveControl = this.gdvSelect;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the container's components are disposed here; the base call disposes the form's
            // controls.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Method for designer support - do not modify
        /// the contents of this method with the code editor
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectCode));
            this.gdvSelect = new BaseControlLib.gdvGridView();
            this.cmdExit = new BaseControlLib.btnNormalButton();
            this.checkAll = new System.Windows.Forms.LinkLabel();
            this.UncheckAll = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFind = new BaseControlLib.TextBox_AlphaNumeric();
            this.label1 = new System.Windows.Forms.Label();
            this.cboListFields = new BaseControlLib.ComboBox_Normal();
            ((System.ComponentModel.ISupportInitialize)(this.gdvSelect)).BeginInit();
            this.SuspendLayout();
            // 
            // gdvSelect
            // 
            this.gdvSelect.AllowUserToAddRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gdvSelect.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gdvSelect.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gdvSelect.Font = new System.Drawing.Font("Arial", 9F);
            this.gdvSelect.FontGrid = new System.Drawing.Font("Arial", 9F);
            this.gdvSelect.Location = new System.Drawing.Point(1, 20);
            this.gdvSelect.ModeColorRow = -1;
            this.gdvSelect.Name = "gdvSelect";
            this.gdvSelect.RowHeadersWidth = 15;
            this.gdvSelect.RowHeight = 22;
            this.gdvSelect.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gdvSelect.Size = new System.Drawing.Size(396, 383);
            this.gdvSelect.TabIndex = 0;
            this.gdvSelect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gdvSelect_KeyDown);
            // 
            // cmdExit
            // 
            this.cmdExit.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.cmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdExit.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdExit.Image = ((System.Drawing.Image)(resources.GetObject("cmdExit.Image")));
            this.cmdExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdExit.Location = new System.Drawing.Point(300, 411);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(97, 60);
            this.cmdExit.TabIndex = 3;
            this.cmdExit.Text = "&Quay lại";
            this.cmdExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.cmdExit.UseVisualStyleBackColor = true;
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // checkAll
            // 
            this.checkAll.AutoSize = true;
            this.checkAll.Location = new System.Drawing.Point(2, 3);
            this.checkAll.Name = "checkAll";
            this.checkAll.Size = new System.Drawing.Size(62, 13);
            this.checkAll.TabIndex = 110;
            this.checkAll.TabStop = true;
            this.checkAll.Text = "&Chọn tất cả";
            this.checkAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.checkAll_LinkClicked);
            // 
            // UncheckAll
            // 
            this.UncheckAll.AutoSize = true;
            this.UncheckAll.Location = new System.Drawing.Point(75, 3);
            this.UncheckAll.Name = "UncheckAll";
            this.UncheckAll.Size = new System.Drawing.Size(77, 13);
            this.UncheckAll.TabIndex = 111;
            this.UncheckAll.TabStop = true;
            this.UncheckAll.Text = "&Bỏ chọn tất cả";
            this.UncheckAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.UncheckAll_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(0, 450);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 15);
            this.label2.TabIndex = 112;
            this.label2.Text = "Giá trị";
            // 
            // txtFind
            // 
            this.txtFind.BackColor = System.Drawing.Color.White;
            this.txtFind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFind.CodeID_DataSource = "";
            this.txtFind.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFind.ForeColor = System.Drawing.Color.Red;
            this.txtFind.Location = new System.Drawing.Point(71, 444);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(218, 24);
            this.txtFind.TabIndex = 2;
            this.txtFind.Validating += new System.ComponentModel.CancelEventHandler(this.txtFind_Validating);
            this.txtFind.TextChanged += new System.EventHandler(this.txtFind_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(-2, 418);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 15);
            this.label1.TabIndex = 113;
            this.label1.Text = "Tìm theo cột:";
            // 
            // cboListFields
            // 
            this.cboListFields.BackColor = System.Drawing.Color.White;
            this.cboListFields.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboListFields.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboListFields.FormattingEnabled = true;
            this.cboListFields.Location = new System.Drawing.Point(71, 411);
            this.cboListFields.Name = "cboListFields";
            this.cboListFields.Size = new System.Drawing.Size(217, 25);
            this.cboListFields.TabIndex = 1;
            // 
            // frmSelectCode
            // 
            this.CancelButton = this.cmdExit;
            this.ClientSize = new System.Drawing.Size(401, 475);
            this.ControlBox = false;
            this.Controls.Add(this.gdvSelect);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.checkAll);
            this.Controls.Add(this.UncheckAll);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.cboListFields);
            this.Controls.Add(this.label1);
            this.Name = "frmSelectCode";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Enter - Chon, Esc - Thoat";
            this.Load += new System.EventHandler(this.frmSelectCode_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gdvSelect)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
