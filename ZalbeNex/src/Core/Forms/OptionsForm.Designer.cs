using ZalbeNex.Database;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using System;
using System.Windows.Forms;

namespace ZalbeNex.Core.Forms
{
    partial class OptionsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
            this.components = new System.ComponentModel.Container();
            this.optionsTabControl = new Telerik.WinControls.UI.RadPageView();
            this.generalTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.filtrationTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.networkTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.databaseTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.dbEditorTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.mapsTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.sensorsTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.fuelControlTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.viewTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.usersTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.smsTranslatorTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.modulesTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.okButton = new Telerik.WinControls.UI.RadButton();
            this.cancelButton = new Telerik.WinControls.UI.RadButton();
            this.mailTabPage = new Telerik.WinControls.UI.RadPageViewPage();
            ((System.ComponentModel.ISupportInitialize)(this.optionsTabControl)).BeginInit();
            this.optionsTabControl.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // optionsTabControl
            // 
            this.optionsTabControl.Controls.Add(this.generalTabPage);
            this.optionsTabControl.Controls.Add(this.filtrationTabPage);
            this.optionsTabControl.Controls.Add(this.networkTabPage);
            this.optionsTabControl.Controls.Add(this.databaseTabPage);
            this.optionsTabControl.Controls.Add(this.dbEditorTabPage);
            this.optionsTabControl.Controls.Add(this.mapsTabPage);
            this.optionsTabControl.Controls.Add(this.sensorsTabPage);
            this.optionsTabControl.Controls.Add(this.fuelControlTabPage);
            this.optionsTabControl.Controls.Add(this.viewTabPage);
            this.optionsTabControl.Controls.Add(this.usersTabPage);
            this.optionsTabControl.Controls.Add(this.smsTranslatorTabPage);
            this.optionsTabControl.Controls.Add(this.modulesTabPage);
            this.optionsTabControl.Controls.Add(this.mailTabPage);
            this.optionsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsTabControl.ItemAlignment = Telerik.WinControls.UI.StripViewItemAlignment.Near;
            this.optionsTabControl.ItemSizingMode = Telerik.WinControls.UI.ViewItemSizingMode.EqualSize;
            this.optionsTabControl.ItemSpacing = 5;
            this.optionsTabControl.Location = new System.Drawing.Point(0, 0);
            this.optionsTabControl.Name = "optionsTabControl";
            // 
            // 
            // 
            this.optionsTabControl.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.optionsTabControl.Size = new System.Drawing.Size(1034, 521);
            this.optionsTabControl.TabIndex = 0;
            this.optionsTabControl.Text = "radPageView1";
            // 
            // generalTabPage
            // 
            this.generalTabPage.ItemSize = new System.Drawing.SizeF(92F, 23F);
            this.generalTabPage.Location = new System.Drawing.Point(10, 32);
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.Size = new System.Drawing.Size(1013, 478);
            this.generalTabPage.Text = "General";
            // 
            // filtrationTabPage
            // 
            this.filtrationTabPage.ItemSize = new System.Drawing.SizeF(88F, 23F);
            this.filtrationTabPage.Location = new System.Drawing.Point(10, 32);
            this.filtrationTabPage.Name = "filtrationTabPage";
            this.filtrationTabPage.Size = new System.Drawing.Size(1013, 478);
            this.filtrationTabPage.Text = "Filtration";
            // 
            // networkTabPage
            // 
            this.networkTabPage.ItemSize = new System.Drawing.SizeF(83F, 23F);
            this.networkTabPage.Location = new System.Drawing.Point(10, 32);
            this.networkTabPage.Name = "networkTabPage";
            this.networkTabPage.Size = new System.Drawing.Size(1013, 478);
            this.networkTabPage.Text = "Network";
            // 
            // databaseTabPage
            // 
            this.databaseTabPage.ItemSize = new System.Drawing.SizeF(89F, 23F);
            this.databaseTabPage.Location = new System.Drawing.Point(10, 32);
            this.databaseTabPage.Name = "databaseTabPage";
            this.databaseTabPage.Size = new System.Drawing.Size(1013, 478);
            this.databaseTabPage.Text = "Database";
            // 
            // dbEditorTabPage
            // 
            this.dbEditorTabPage.ItemSize = new System.Drawing.SizeF(112F, 23F);
            this.dbEditorTabPage.Location = new System.Drawing.Point(10, 32);
            this.dbEditorTabPage.Name = "dbEditorTabPage";
            this.dbEditorTabPage.Size = new System.Drawing.Size(1013, 478);
            this.dbEditorTabPage.Text = "DB Editor";
            // 
            // mapsTabPage
            // 
            this.mapsTabPage.ItemSize = new System.Drawing.SizeF(74F, 23F);
            this.mapsTabPage.Location = new System.Drawing.Point(10, 32);
            this.mapsTabPage.Name = "mapsTabPage";
            this.mapsTabPage.Size = new System.Drawing.Size(1013, 478);
            this.mapsTabPage.Text = "Maps";
            // 
            // sensorsTabPage
            // 
            this.sensorsTabPage.ItemSize = new System.Drawing.SizeF(72F, 23F);
            this.sensorsTabPage.Location = new System.Drawing.Point(10, 32);
            this.sensorsTabPage.Name = "sensorsTabPage";
            this.sensorsTabPage.Size = new System.Drawing.Size(1013, 478);
            this.sensorsTabPage.Text = "Sensors";
            // 
            // fuelControlTabPage
            // 
            this.fuelControlTabPage.ItemSize = new System.Drawing.SizeF(106F, 23F);
            this.fuelControlTabPage.Location = new System.Drawing.Point(10, 32);
            this.fuelControlTabPage.Name = "fuelControlTabPage";
            this.fuelControlTabPage.Size = new System.Drawing.Size(1013, 478);
            this.fuelControlTabPage.Text = "Fuel control";
            // 
            // viewTabPage
            // 
            this.viewTabPage.ItemSize = new System.Drawing.SizeF(64F, 23F);
            this.viewTabPage.Location = new System.Drawing.Point(10, 32);
            this.viewTabPage.Name = "viewTabPage";
            this.viewTabPage.Size = new System.Drawing.Size(1013, 478);
            this.viewTabPage.Text = "View";
            // 
            // usersTabPage
            // 
            this.usersTabPage.ItemSize = new System.Drawing.SizeF(68F, 23F);
            this.usersTabPage.Location = new System.Drawing.Point(10, 32);
            this.usersTabPage.Name = "usersTabPage";
            this.usersTabPage.Size = new System.Drawing.Size(1013, 478);
            this.usersTabPage.Text = "Users";
            // 
            // smsTranslatorTabPage
            // 
            this.smsTranslatorTabPage.ItemSize = new System.Drawing.SizeF(119F, 23F);
            this.smsTranslatorTabPage.Location = new System.Drawing.Point(10, 32);
            this.smsTranslatorTabPage.Name = "smsTranslatorTabPage";
            this.smsTranslatorTabPage.Size = new System.Drawing.Size(1013, 478);
            this.smsTranslatorTabPage.Text = "SMS Translator";
            // 
            // modulesTabPage
            // 
            this.modulesTabPage.ItemSize = new System.Drawing.SizeF(79F, 23F);
            this.modulesTabPage.Location = new System.Drawing.Point(10, 32);
            this.modulesTabPage.Name = "modulesTabPage";
            this.modulesTabPage.Size = new System.Drawing.Size(1013, 478);
            this.modulesTabPage.Text = "Modules";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.okButton);
            this.panel1.Controls.Add(this.cancelButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 480);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1034, 41);
            this.panel1.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(854, 10);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(77, 24);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(946, 10);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(76, 24);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // mailTabPage
            // 
            this.mailTabPage.ItemSize = new System.Drawing.SizeF(48F, 23F);
            this.mailTabPage.Location = new System.Drawing.Point(10, 32);
            this.mailTabPage.Name = "mailTabPage";
            this.mailTabPage.Size = new System.Drawing.Size(1013, 478);
            this.mailTabPage.Text = "WindowsMail";
            // 
            // OptionsForm
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(1034, 521);
            this.Controls.Add(this.optionsTabControl);
            this.Controls.Add(this.panel1);
            this.Name = "OptionsForm";
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionsLoad);
            ((System.ComponentModel.ISupportInitialize)(this.optionsTabControl)).EndInit();
            this.optionsTabControl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private RadPageView optionsTabControl;
        private System.Windows.Forms.Panel panel1;

        private RadPageViewPage generalTabPage;
        private RadPageViewPage filtrationTabPage;
        private RadPageViewPage networkTabPage;
        private RadPageViewPage databaseTabPage;
        private RadPageViewPage dbEditorTabPage;
        private RadPageViewPage mapsTabPage;
        private RadPageViewPage sensorsTabPage;
        private RadPageViewPage fuelControlTabPage;
        private RadPageViewPage viewTabPage;
        private RadPageViewPage usersTabPage;
        private RadPageViewPage smsTranslatorTabPage;
        private RadPageViewPage modulesTabPage;
        private RadPageViewPage mailTabPage;

        private RadButton okButton;
        private RadButton cancelButton;
    }
}
