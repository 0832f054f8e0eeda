/*
 * Shows a Crystal Reports report in a maximized preview window. The constructor builds a
 * CrystalReportViewer that fills the form, and LoadDataPrint hands it a report and refreshes the
 * display.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace SysToolSYRERIX
{
	public class frmPrints : System.Windows.Forms.Form
	{
		private CrystalDecisions.Windows.Forms.CrystalReportViewer CRV1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        public frmPrints()
		{

            //
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrints));
            this.CRV1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            this.SuspendLayout();
            // 
            // CRV1
            // 
            this.CRV1.ActiveViewIndex = -1;
            this.CRV1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CRV1.DisplayGroupTree = false;
            this.CRV1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CRV1.Location = new System.Drawing.Point(0, 0);
            this.CRV1.Name = "CRV1";
            this.CRV1.SelectionFormula = "";
            this.CRV1.Size = new System.Drawing.Size(623, 445);
            this.CRV1.TabIndex = 0;
            this.CRV1.ViewTimeSelectionFormula = "";
            // 
            // frmPrints
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 445);
            this.Controls.Add(this.CRV1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmPrints";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Xem truoc ban in";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmPrints_Load);
            this.ResumeLayout(false);

		}
		#endregion		

		private void frmPrints_Load(object sender, System.EventArgs e)
		{
			this.WindowState = FormWindowState.Maximized;
		}
        /// <summary>
        /// Can be called any time after construction, since the viewer already exists from
        /// InitializeComponent. The caller still has to show the form for the report to be seen.
        /// </summary>
        public void LoadDataPrint(ReportClass report)
		{
			CRV1.ReportSource = report;
			CRV1.RefreshReport();
			this.Refresh();
		}
	}


}
