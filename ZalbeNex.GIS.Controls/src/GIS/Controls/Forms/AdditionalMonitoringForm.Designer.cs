using System.ComponentModel;

namespace ZalbeNex.GIS.Controls.Forms
{
    public partial class AdditionalMonitoringForm
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Карта";
            ResumeLayout(false);
        }
    }
}
