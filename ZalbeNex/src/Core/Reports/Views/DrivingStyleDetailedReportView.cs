/*
 * Parameter panel for the detailed driving style report: it keeps the inherited interval selector
 * and vehicle tree and adds two speed spin editors above them. The caller assigns Options, and
 * FillParams then copies the editors' values into it. ValidateOptions passes only when the
 * selected tree node holds a Vehicle. The interval and the vehicle are not copied into Options
 * here; callers read them through the inherited BeginDateTime, EndDateTime and SelectedVehicle
 * properties.
 */
#region Using Directives

using System.ComponentModel;
using ZalbeNex.Core.Properties;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Params;
using Telerik.WinControls.UI;

#endregion

namespace ZalbeNex.Core.Reports.Views
{
    /// <summary>
    /// Adds critical and allowed speed spin editors on top of the base panel's interval selector
    /// and vehicle tree.
    /// </summary>
    public class DrivingStyleDetailedReportView : BaseReportView
    {
        #region Methods

        public DrivingStyleDetailedReportView()
        {
            InitializeComponent();                     
        }

        /// <summary>
        /// The report's parameters, which FillParams writes.
        /// </summary>
        public DrivingStyleDetailedReportParams Options { get; set; }

        /// <summary>
        /// The allowed and critical speeds of the editors.
        /// </summary>
        public override void FillParams()
        {
            // Options must be assigned before this runs, or these lines throw. The editors hold
            // decimals, which are converted to double for the parameters.
            Options.AllowedSpeed = (double)allowedSpeedEditor.Value;
            Options.CriticalSpeed = (double)criticalSpeedEditor.Value;
        }

        /// <summary>
        /// A vehicle must be selected.
        /// </summary>
        public override ValidationResult ValidateOptions()
        {
            // Only the tree selection decides the result; the interval is not checked here.
            return SelectedVehicle == null
                ? new ValidationResult(false, Resources.BaseReportView_NoVehicleSelected)
                : new ValidationResult(true, "");
        }

        #region Private Methods

        #region Data

        private IContainer components;

        private RadLabel radLabel1;
        private RadLabel radLabel2;
        private RadSpinEditor allowedSpeedEditor;
        private RadSpinEditor criticalSpeedEditor;

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes this class's own container, then base.Dispose continues with the base
            // panel's controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resizes the inherited treeViewVehicles, so it relies on the base constructor having
        /// already created it.
        /// </summary>
        private void InitializeComponent()
        {
            this.allowedSpeedEditor = new Telerik.WinControls.UI.RadSpinEditor();
            this.criticalSpeedEditor = new Telerik.WinControls.UI.RadSpinEditor();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.allowedSpeedEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criticalSpeedEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            this.SuspendLayout();
            // 
            // treeViewVehicles
            // 
            this.treeViewVehicles.Size = new System.Drawing.Size(220, 464);
            // 
            // allowedSpeedEditor
            // 
            this.allowedSpeedEditor.Location = new System.Drawing.Point(3, 75);
            this.allowedSpeedEditor.Name = "allowedSpeedEditor";
            this.allowedSpeedEditor.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.allowedSpeedEditor.ShowBorder = true;
            this.allowedSpeedEditor.ShowValueLabel = true;
            this.allowedSpeedEditor.Size = new System.Drawing.Size(211, 25);
            this.allowedSpeedEditor.TabIndex = 5;
            this.allowedSpeedEditor.TabStop = false;
            // 
            // criticalSpeedEditor
            // 
            this.criticalSpeedEditor.Location = new System.Drawing.Point(3, 33);
            this.criticalSpeedEditor.Name = "criticalSpeedEditor";
            this.criticalSpeedEditor.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.criticalSpeedEditor.ShowBorder = true;
            this.criticalSpeedEditor.ShowValueLabel = true;
            this.criticalSpeedEditor.Size = new System.Drawing.Size(211, 25);
            this.criticalSpeedEditor.TabIndex = 3;
            this.criticalSpeedEditor.TabStop = false;
            // 
            // radLabel1
            // 
            this.radLabel1.AutoSize = false;
            this.radLabel1.Location = new System.Drawing.Point(3, 106);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(211, 18);
            this.radLabel1.TabIndex = 4;
            this.radLabel1.Text = "Разрешено до, км/ч";
            this.radLabel1.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // radLabel2
            // 
            this.radLabel2.AutoSize = false;
            this.radLabel2.Location = new System.Drawing.Point(3, 3);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(211, 18);
            this.radLabel2.TabIndex = 2;
            this.radLabel2.Text = "Критическая скорость, км/ч";
            this.radLabel2.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // DrivingStyleDetailedReportView
            // 
            this.Controls.Add(this.criticalSpeedEditor);
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.allowedSpeedEditor);
            this.Controls.Add(this.radLabel1);
            this.Size = new System.Drawing.Size(220, 623);
            ((System.ComponentModel.ISupportInitialize)(this.allowedSpeedEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criticalSpeedEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion       

        #endregion

    }
}
