using Telerik.WinControls;
using Telerik.WinControls.Themes;
using ZalbeNex.Core.Properties;


namespace ZalbeNex.Core.Views
{
    partial class MailOptionsView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.Primitives.FillPrimitive fillPrimitive1 = new Telerik.WinControls.Primitives.FillPrimitive();
            this.groupBox2 = new Telerik.WinControls.UI.RadGroupBox();
            this.SendTestButton = new Telerik.WinControls.UI.RadButton();
            this.UseSslTextBox = new Telerik.WinControls.UI.RadCheckBox();
            this.label15 = new Telerik.WinControls.UI.RadLabel();
            this.NameTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.label14 = new Telerik.WinControls.UI.RadLabel();
            this.SmtpServerPortTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.label10 = new Telerik.WinControls.UI.RadLabel();
            this.LoginTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.label9 = new Telerik.WinControls.UI.RadLabel();
            this.PasswordTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.label11 = new Telerik.WinControls.UI.RadLabel();
            this.label8 = new Telerik.WinControls.UI.RadLabel();
            this.MailTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.SmtpServerTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.groupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.groupBox3 = new Telerik.WinControls.UI.RadGroupBox();
            this.mailSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SendTestButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UseSslTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmtpServerPortTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoginTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MailTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmtpServerTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mailSettingsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.SendTestButton);
            this.groupBox2.Controls.Add(this.UseSslTextBox);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.NameTextBox);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.SmtpServerPortTextBox);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.FooterImageIndex = -1;
            this.groupBox2.FooterTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.groupBox2.HeaderAlignment = Telerik.WinControls.UI.HeaderAlignment.Center;
            this.groupBox2.HeaderImageIndex = -1;
            this.groupBox2.HeaderText = "Server details";
            this.groupBox2.HeaderTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            // 
            // 
            // 
            this.groupBox2.RootElement.StringKeys.AddRange(new string[] {
            "HeaderText",
            "FooterText"});
            this.groupBox2.Size = new System.Drawing.Size(388, 155);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.Text = "Server details";
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox2.GetChildAt(0))).GroupBoxStyle = Telerik.WinControls.UI.GroupBoxStyle.ThemeAware;
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox2.GetChildAt(0))).Text = "Server details";
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox2.GetChildAt(0))).FooterTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox2.GetChildAt(0))).HeaderAlignment = Telerik.WinControls.UI.HeaderAlignment.Center;
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox2.GetChildAt(0))).HeaderTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            ((Telerik.WinControls.UI.GroupBoxItemContainer)(this.groupBox2.GetChildAt(0).GetChildAt(2))).Alignment = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SendTestButton
            // 
            this.SendTestButton.ButtonElement.ShowBorder = false;
            this.SendTestButton.ButtonElement.StringKeys.AddRange(new string[] {
            "Text"});
            this.SendTestButton.Location = new System.Drawing.Point(284, 97);
            this.SendTestButton.Name = "SendTestButton";
            // 
            // 
            // 
            // 
            // 
            // 
            this.SendTestButton.RootElement.StringKeys.AddRange(new string[] {
            "Text"});
            this.SendTestButton.Size = new System.Drawing.Size(75, 24);
            this.SendTestButton.TabIndex = 4;
            this.SendTestButton.Text = "Send test";
            this.SendTestButton.Click += new System.EventHandler(this.SendTestButtonClick);
            // 
            // UseSslTextBox
            // 
            this.UseSslTextBox.Checked = true;
            this.UseSslTextBox.Location = new System.Drawing.Point(61, 97);
            this.UseSslTextBox.Name = "UseSslTextBox";
            // 
            // 
            // 
            this.UseSslTextBox.RootElement.StringKeys.AddRange(new string[] {
            "Text"});
            this.UseSslTextBox.Size = new System.Drawing.Size(116, 24);
            this.UseSslTextBox.TabIndex = 3;
            this.UseSslTextBox.Text = "Use SSL / secur. connection";
            ((Telerik.WinControls.UI.RadCheckBoxElement)(this.UseSslTextBox.GetChildAt(0))).Text = "Use SSL / secur. connection";
            // 
            // label15
            // 
            this.label15.AutoSize = false;
            this.label15.Location = new System.Drawing.Point(222, 38);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(38, 24);
            this.label15.TabIndex = 26;
            this.label15.Text = "Port:";
            // 
            // NameTextBox
            // 
            this.NameTextBox.Location = new System.Drawing.Point(61, 67);
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.Size = new System.Drawing.Size(298, 20);
            this.NameTextBox.TabIndex = 2;
            // 
            // label14
            // 
            this.label14.AutoSize = false;
            this.label14.Location = new System.Drawing.Point(15, 67);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(38, 24);
            this.label14.TabIndex = 25;
            this.label14.Text = "Name:";
            // 
            // SmtpServerPortTextBox
            // 
            this.SmtpServerPortTextBox.Location = new System.Drawing.Point(259, 37);
            this.SmtpServerPortTextBox.Name = "SmtpServerPortTextBox";
            this.SmtpServerPortTextBox.Size = new System.Drawing.Size(100, 20);
            this.SmtpServerPortTextBox.TabIndex = 1;
            this.SmtpServerPortTextBox.Text = "0";
            // 
            // label10
            // 
            this.label10.AutoSize = false;
            this.label10.Location = new System.Drawing.Point(30, 38);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(22, 24);
            this.label10.TabIndex = 23;
            this.label10.Text = "IP:";
            // 
            // LoginTextBox
            // 
            this.LoginTextBox.Location = new System.Drawing.Point(104, 35);
            this.LoginTextBox.Name = "LoginTextBox";
            this.LoginTextBox.Size = new System.Drawing.Size(255, 20);
            this.LoginTextBox.TabIndex = 0;
            // 
            // label9
            // 
            this.label9.AutoSize = false;
            this.label9.Location = new System.Drawing.Point(15, 35);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(83, 24);
            this.label9.TabIndex = 16;
            this.label9.Text = "Username:";
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(104, 66);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.PasswordChar = '*';
            this.PasswordTextBox.Size = new System.Drawing.Size(255, 20);
            this.PasswordTextBox.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = false;
            this.label11.Location = new System.Drawing.Point(15, 66);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 24);
            this.label11.TabIndex = 17;
            this.label11.Text = "Password:";
            // 
            // label8
            // 
            this.label8.AutoSize = false;
            this.label8.Location = new System.Drawing.Point(15, 35);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(83, 24);
            this.label8.TabIndex = 15;
            this.label8.Text = "From:";
            // 
            // MailTextBox
            // 
            this.MailTextBox.Location = new System.Drawing.Point(104, 35);
            this.MailTextBox.Name = "MailTextBox";
            this.MailTextBox.Size = new System.Drawing.Size(255, 20);
            this.MailTextBox.TabIndex = 0;
            // 
            // SmtpServerTextBox
            // 
            this.SmtpServerTextBox.Location = new System.Drawing.Point(59, 37);
            this.SmtpServerTextBox.Name = "SmtpServerTextBox";
            this.SmtpServerTextBox.Size = new System.Drawing.Size(139, 20);
            this.SmtpServerTextBox.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.MailTextBox);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.PasswordTextBox);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.FooterImageIndex = -1;
            this.groupBox1.FooterTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.groupBox1.HeaderAlignment = Telerik.WinControls.UI.HeaderAlignment.Center;
            this.groupBox1.HeaderImageIndex = -1;
            this.groupBox1.HeaderText = "Sender details";
            this.groupBox1.HeaderTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.groupBox1.Location = new System.Drawing.Point(0, 155);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            // 
            // 
            // 
            this.groupBox1.RootElement.StringKeys.AddRange(new string[] {
            "HeaderText",
            "FooterText"});
            this.groupBox1.Size = new System.Drawing.Size(388, 100);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.Text = "Sender details";
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox1.GetChildAt(0))).GroupBoxStyle = Telerik.WinControls.UI.GroupBoxStyle.ThemeAware;
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox1.GetChildAt(0))).Text = "Sender details";
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox1.GetChildAt(0))).FooterTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox1.GetChildAt(0))).HeaderAlignment = Telerik.WinControls.UI.HeaderAlignment.Center;
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox1.GetChildAt(0))).HeaderTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            ((Telerik.WinControls.UI.GroupBoxItemContainer)(this.groupBox1.GetChildAt(0).GetChildAt(2))).Alignment = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.LoginTextBox);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.FooterImageIndex = -1;
            this.groupBox3.FooterTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.groupBox3.HeaderAlignment = Telerik.WinControls.UI.HeaderAlignment.Center;
            this.groupBox3.HeaderImageIndex = -1;
            this.groupBox3.HeaderText = "";
            this.groupBox3.HeaderTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.groupBox3.Location = new System.Drawing.Point(0, 98);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            // 
            // 
            // 
            this.groupBox3.RootElement.StringKeys.AddRange(new string[] {
            "HeaderText",
            "FooterText"});
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox3.GetChildAt(0))).Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            // 
            // 
            // 
            fillPrimitive1.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            ((Telerik.WinControls.UI.GroupBoxItemContainer)(this.groupBox3.GetChildAt(0).GetChildAt(1).GetChildAt(0))).Children.Add(fillPrimitive1);
            this.groupBox3.Size = new System.Drawing.Size(388, 65);
            this.groupBox3.TabIndex = 0;
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox3.GetChildAt(0))).GroupBoxStyle = Telerik.WinControls.UI.GroupBoxStyle.ThemeAware;
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox3.GetChildAt(0))).FooterTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox3.GetChildAt(0))).HeaderAlignment = Telerik.WinControls.UI.HeaderAlignment.Center;
            ((Telerik.WinControls.UI.RadGroupBoxElement)(this.groupBox3.GetChildAt(0))).HeaderTextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            ((Telerik.WinControls.UI.GroupBoxItemContainer)(this.groupBox3.GetChildAt(0).GetChildAt(2))).Alignment = System.Drawing.ContentAlignment.TopCenter;
            ((Telerik.WinControls.UI.GroupBoxItemContainer)(this.groupBox3.GetChildAt(0).GetChildAt(1).GetChildAt(0))).Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            // 
            // MailOptionsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SmtpServerPortTextBox);
            this.Controls.Add(this.SmtpServerTextBox);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.SendTestButton);
            this.Controls.Add(this.UseSslTextBox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MailOptionsView";
            this.Size = new System.Drawing.Size(388, 389);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SendTestButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UseSslTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmtpServerPortTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoginTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MailTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmtpServerTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mailSettingsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadGroupBox groupBox2;
        private Telerik.WinControls.UI.RadTextBox NameTextBox;
        private Telerik.WinControls.UI.RadLabel label15;
        private Telerik.WinControls.UI.RadLabel label14;
        private Telerik.WinControls.UI.RadTextBox SmtpServerPortTextBox;
        private Telerik.WinControls.UI.RadLabel label10;
        private Telerik.WinControls.UI.RadTextBox LoginTextBox;
        private Telerik.WinControls.UI.RadLabel label9;
        private Telerik.WinControls.UI.RadTextBox PasswordTextBox;
        private Telerik.WinControls.UI.RadLabel label11;
        private Telerik.WinControls.UI.RadLabel label8;
        private Telerik.WinControls.UI.RadTextBox MailTextBox;
        private Telerik.WinControls.UI.RadTextBox SmtpServerTextBox;
        private Telerik.WinControls.UI.RadGroupBox groupBox1;
        private Telerik.WinControls.UI.RadButton SendTestButton;
        private Telerik.WinControls.UI.RadCheckBox UseSslTextBox;
        private Telerik.WinControls.UI.RadGroupBox groupBox3;
        private System.Windows.Forms.BindingSource mailSettingsBindingSource;

    }
}
