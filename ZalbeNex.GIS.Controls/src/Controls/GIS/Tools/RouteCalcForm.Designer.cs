using System.ComponentModel;
using ZalbeNex.Data.Routes;
using ZalbeNex.GIS.Controls;

namespace ZalbeNex.Controls.GIS.Tools
{
    partial class RouteCalcForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private RouteCalcControl routeCalcControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RouteCalcForm));
            RouteTrack routeTrack1 = new RouteTrack();
            this.routeCalcControl = new RouteCalcControl();
            this.SuspendLayout();
            // 
            // routeCalcControl
            // 
            resources.ApplyResources(this.routeCalcControl, "routeCalcControl");
            this.routeCalcControl.EnableImport = false;
            this.routeCalcControl.GisRoute = null;
            this.routeCalcControl.MaxSpeed = 0D;
            this.routeCalcControl.MinStopSpeed = 0D;
            this.routeCalcControl.MinStopTime = System.TimeSpan.Parse("00:00:00");
            this.routeCalcControl.Name = "routeCalcControl";
            this.routeCalcControl.RouteBreakTime = System.TimeSpan.Parse("00:00:00");
            routeTrack1.FileName = "";
            this.routeCalcControl.RouteTrack = routeTrack1;
            this.routeCalcControl.UseEngineFlag = false;
            this.routeCalcControl.Vehicles = null;
            // 
            // RouteCalcForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.routeCalcControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "RouteCalcForm";
            this.Opacity = 0.99D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RouteCalcFormClosing);
            this.Load += new System.EventHandler(this.RouteCalc_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
