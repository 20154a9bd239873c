using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.GIS.Controls.Properties;

namespace ZalbeNex.GIS.Controls.Forms
{
    partial class AddressDbForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private ToolStrip toolStrip;
        private Panel panel1;
        private Button Okbutton;
        private ListView AddressDBlistView;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderPath;
        private ToolStripButton AddDBtoolStripButton;
        private ColumnHeader columnHeaderSett;
        private ToolStripButton toolStripButton1;
        private TabControl tabControl1;
        private TabPage tabPage1;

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
            System.Windows.Forms.Button Escbutton;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressDbForm));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.AddDBtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            Escbutton = new System.Windows.Forms.Button();
            this.Okbutton = new System.Windows.Forms.Button();
            this.AddressDBlistView = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPath = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSett = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.toolStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddDBtoolStripButton,
            this.toolStripButton1});
            this.toolStrip.Name = "toolStrip";
            // 
            // AddDBtoolStripButton
            // 
            this.AddDBtoolStripButton.Image = Resources.add1;
            resources.ApplyResources(this.AddDBtoolStripButton, "AddDBtoolStripButton");
            this.AddDBtoolStripButton.Name = "AddDBtoolStripButton";
            this.AddDBtoolStripButton.Click += new System.EventHandler(this.AddDBtoolStripButton_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = Resources.del1;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.ToolStripButton1Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(Escbutton);
            this.panel1.Controls.Add(this.Okbutton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // Escbutton
            // 
            Escbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(Escbutton, "Escbutton");
            Escbutton.Name = "Escbutton";
            Escbutton.UseVisualStyleBackColor = true;
            Escbutton.Click += new System.EventHandler(this.EscbuttonClick);
            // 
            // Okbutton
            // 
            this.Okbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.Okbutton, "Okbutton");
            this.Okbutton.Name = "Okbutton";
            this.Okbutton.UseVisualStyleBackColor = true;
            this.Okbutton.Click += new System.EventHandler(this.Okbutton_Click);
            // 
            // AddressDBlistView
            // 
            this.AddressDBlistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderPath,
            this.columnHeaderSett});
            resources.ApplyResources(this.AddressDBlistView, "AddressDBlistView");
            this.AddressDBlistView.ForeColor = System.Drawing.SystemColors.WindowText;
            this.AddressDBlistView.FullRowSelect = true;
            this.AddressDBlistView.LabelEdit = true;
            this.AddressDBlistView.Name = "AddressDBlistView";
            this.AddressDBlistView.UseCompatibleStateImageBehavior = false;
            this.AddressDBlistView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderName
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            // 
            // columnHeaderPath
            // 
            resources.ApplyResources(this.columnHeaderPath, "columnHeaderPath");
            // 
            // columnHeaderSett
            // 
            resources.ApplyResources(this.columnHeaderSett, "columnHeaderSett");
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.toolStrip);
            this.tabPage1.Controls.Add(this.AddressDBlistView);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // AddressDbForm
            // 
            this.AcceptButton = this.Okbutton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = Escbutton;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Name = "AddressDbForm";
            this.Opacity = 0.99;
            this.RootElement.ApplyShapeToControl = true;
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
