// Stand-in for the Crystal Reports engine, which no package registry serves. It only holds the
// data a caller gives the report, so that the viewer stand-in can show it.
using System.Data;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportClass
    {
        internal DataTable dtSource;

        public void SetDataSource(DataTable dataTable)
        {
            dtSource = dataTable;
        }
    }
}
