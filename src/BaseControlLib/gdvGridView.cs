using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BaseControlLib
{
    /// <summary>
    /// Data grid whose columns are added by code or built from a grid configuration table
    /// (sys_grid_config: col_name, title, width, visible). Each column is named after its source
    /// column, so callers read cells as Cells[col_name].
    /// </summary>
    public class gdvGridView : DataGridView
    {
        private int m_iModeColorRow = -1;

        /// <summary>
        /// 1: the rows take the colour given to SetColorRow. Any other value leaves the rows as
        /// they are.
        /// </summary>
        public int ModeColorRow
        {
            get { return m_iModeColorRow; }
            set { m_iModeColorRow = value; }
        }

        public void SetColorRow(Color colorRow)
        {
            if (m_iModeColorRow == 1) this.RowsDefaultCellStyle.BackColor = colorRow;
        }

        public Font FontGrid
        {
            get { return this.DefaultCellStyle.Font; }
            set { this.DefaultCellStyle.Font = value; }
        }

        public int RowHeight
        {
            get { return this.RowTemplate.Height; }
            set { this.RowTemplate.Height = value; }
        }

        /// <summary>
        /// Adds one column bound to the source column of the same name. sType "CheckBox" gives a
        /// check box column, any other a text column. sAlign: "MC" centre, "MR" right, else left.
        /// </summary>
        public void AddColumns(string sType, string sName, string sHeader, int iWidth, bool bVisible,
                               bool bReadOnly, string sAlign, string sFormat)
        {
            DataGridViewColumn column;
            if (sType == "CheckBox") column = new DataGridViewCheckBoxColumn();
            else column = new DataGridViewTextBoxColumn();
            column.Name = sName;
            column.DataPropertyName = sName;
            column.HeaderText = sHeader;
            column.Width = iWidth;
            column.Visible = bVisible;
            column.ReadOnly = bReadOnly;
            if (sAlign == "MC") column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            else if (sAlign == "MR") column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            else column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            column.DefaultCellStyle.Format = sFormat;
            this.Columns.Add(column);
        }

        /// <summary>
        /// Adds one read-only text column per row of the grid configuration, after any columns
        /// already added.
        /// </summary>
        public void CreateGrid(DataTable dtConfig)
        {
            foreach (DataRow row in dtConfig.Rows)
            {
                AddColumns("TextBox", row["col_name"].ToString(), row["title"].ToString(),
                           Convert.ToInt32(row["width"]), Convert.ToBoolean(row["visible"]), true, "", "");
            }
        }

        /// <summary>
        /// A key that a KeyDown handler marked handled does not move the current cell, as on .NET
        /// Framework, where the grid stops there; Mono's grid would go on to process it.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            return e.Handled || base.ProcessDataGridViewKey(e);
        }
    }
}
