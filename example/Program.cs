using System;
using System.Data;
using System.Windows.Forms;
using ConfigApplication;
using CrystalDecisions.CrystalReports.Engine;
using SysToolSYRERIX;
using TuDien.BLL;

namespace Example
{
    /// <summary>
    /// Starts the libraries as a program built on them does: reads its settings, loads a lookup
    /// list, looks up the code given on the command line (a code that is not found opens the
    /// pick-from-list dialog), tells what it found, and previews the list as a report.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            InforConfigAppSys config = new InforConfigAppSys();
            config.CheckFileConfigExit("appconfig.xml");
            config.CheckFileConfigExit("sysconfig.xml");
            config.GetVarFromXML("sysconfig.xml");

            DataTable units = new Danh_Muc_SelectedBLL().Load_Danh_Muc("dm_don_vi");

            CheckValidCodeInput check = new CheckValidCodeInput();
            check.SelectedCodeFromDataTable(units, "dm_don_vi", args.Length > 0 ? args[0] : "", "ma", "ten");
            LibMessage.ShowDialog(check.Get_Value_Ma() + " - " + check.Get_Value_Ten());

            ReportClass report = new ReportClass();
            report.SetDataSource(units);
            frmPrints preview = new frmPrints();
            preview.LoadDataPrint(report);
            Application.Run(preview);
        }
    }
}
