// Stand-in for the Crystal Reports viewer control, which no package registry serves. It renders
// no layout: RefreshReport shows the bound report's rows as plain text, one line a row.
using System.Data;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : TextBox
    {
        public int ActiveViewIndex { get; set; }
        public bool DisplayGroupTree { get; set; }
        public string SelectionFormula { get; set; }
        public string ViewTimeSelectionFormula { get; set; }
        public object ReportSource { get; set; }

        public CrystalReportViewer()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Both;
        }

        public void RefreshReport()
        {
            StringBuilder text = new StringBuilder();
            ReportClass report = ReportSource as ReportClass;
            if (report != null && report.dtSource != null)
            {
                foreach (DataColumn column in report.dtSource.Columns) text.Append(column.ColumnName).Append('\t');
                foreach (DataRow row in report.dtSource.Rows) text.AppendLine().Append(string.Join("\t", row.ItemArray));
            }
            Text = text.ToString();
        }
    }
}
