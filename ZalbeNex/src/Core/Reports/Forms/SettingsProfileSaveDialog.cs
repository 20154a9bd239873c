/*
 * Shows a small dialog that asks for a profile name, with a label and text box above OK and Cancel
 * buttons. InitializeComponent lays these out and wires each button's Click to its handler. The
 * caller can read the entered name through ProfileName.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.UI.Forms;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.Reports.Forms
{
    public class SettingsProfileSaveDialog : DialogBaseForm
    {
        #region Constructor

        public SettingsProfileSaveDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Properties and Variables

        private IContainer components;
        private RadLabel radLabel1;
        private RadTextBox profileName;
        private RadButton okButton;
        private RadButton cancelButton;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the text box content exactly as typed, with no trimming and no check for an
        /// empty name.
        /// </summary>
        public string ProfileName
        {
            get
            {
                return this.profileName.Text;
            }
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
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.profileName = new Telerik.WinControls.UI.RadTextBox();
            this.okButton = new Telerik.WinControls.UI.RadButton();
            this.cancelButton = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            this.SuspendLayout();
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(4, 23);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(36, 18);
            this.radLabel1.TabIndex = 0;
            this.radLabel1.Text = "Name:";
            // 
            // profileName
            // 
            this.profileName.Location = new System.Drawing.Point(48, 21);
            this.profileName.Name = "profileName";
            this.profileName.Size = new System.Drawing.Size(202, 20);
            this.profileName.TabIndex = 1;
            this.profileName.TabStop = false;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(64, 59);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 26);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "<b>OK</b>";
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(166, 59);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(90, 26);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "<b>Cancel</b>";
            this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
            // 
            // SettingsProfileSaveDialog
            // 
            this.ClientSize = new System.Drawing.Size(257, 95);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.profileName);
            this.Controls.Add(this.radLabel1);
            this.Name = "SettingsProfileSaveDialog";
            this.KeyPreview = true;
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
