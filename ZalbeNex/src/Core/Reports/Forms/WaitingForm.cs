/*
 * Shows a borderless 128 by 128 busy indicator centred on the screen. Magenta is both the
 * background colour and the transparency key, so only the waiting bar is visible. The bar starts
 * animating when the form loads and is stopped when the form is disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.Reports.Forms
{
    public class WaitingForm : RadForm
    {
        #region Constructor

        public WaitingForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Properties and Variables

        private IContainer components;
        private RadWaitingBar radWaitingBar;


        #endregion

        #region Private Methods

        /// <summary>
        /// Starts the animation on Load rather than in the constructor, so it runs only once the
        /// form is being shown.
        /// </summary>
        private void WaitingFormLoad(object sender, EventArgs e)
        {
            this.radWaitingBar.StartWaiting();
        }

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
              if (components != null)
                {
                    components.Dispose();
                }
                if (radWaitingBar != null)
                {
                    radWaitingBar.StopWaiting();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            this.radWaitingBar = new Telerik.WinControls.UI.RadWaitingBar();
            ((System.ComponentModel.ISupportInitialize)(this.radWaitingBar)).BeginInit();
            this.SuspendLayout(); 
            // 
            // radWaitingBar
            // 
            this.radWaitingBar.Location = new System.Drawing.Point(0, 0);
            this.radWaitingBar.WaitingSpeed = 8;
            this.radWaitingBar.Name = "radWaitingBar";
            // 
            // WaitingForm
            // 
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(178)));
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Text = "";
            this.BackColor = System.Drawing.Color.Magenta;
            this.TransparencyKey = System.Drawing.Color.Magenta;
            this.Controls.Add(this.radWaitingBar);
            this.ClientSize = new System.Drawing.Size(128, 128);
            this.Name = "WaitingForm";
            this.Size = new System.Drawing.Size(128, 128);
            this.Load += new System.EventHandler(this.WaitingFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.radWaitingBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


    }
}
