using System.Windows.Forms;

namespace ZalbeNex.Sources
{
	partial class DatabaseSettings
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
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.testConnectionButton = new System.Windows.Forms.Button();
			this.label32 = new System.Windows.Forms.Label();
			this.serverTypeComboBox = new System.Windows.Forms.ComboBox();
			this.serverNameTextBox = new System.Windows.Forms.TextBox();
			this.label33 = new System.Windows.Forms.Label();
			this.DriversButton = new System.Windows.Forms.Button();
			this.GroupsButton = new System.Windows.Forms.Button();
			this.TerminalsButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.btnNewDB = new System.Windows.Forms.Button();
			this.databaseTextBox = new System.Windows.Forms.TextBox();
			this.CarsButton = new System.Windows.Forms.Button();
			this.openMapButton = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// testConnectionButton
			// 
			this.testConnectionButton.Location = new System.Drawing.Point(70, 86);
			this.testConnectionButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.testConnectionButton.Name = "testConnectionButton";
			this.testConnectionButton.Size = new System.Drawing.Size(193, 25);
			this.testConnectionButton.TabIndex = 22;
			this.testConnectionButton.Text = "test connection";
			this.testConnectionButton.UseVisualStyleBackColor = true;
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(4, 148);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(95, 17);
			this.label32.TabIndex = 33;
			this.label32.Text = "Maintenance...";
			// 
			// serverTypeComboBox
			// 
			this.serverTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.serverTypeComboBox.Items.AddRange(new object[]
			{
				"MSSql CE",
				"MSSql",
				"MySql",
				"Firebird"
			});
			this.serverTypeComboBox.Location = new System.Drawing.Point(70, 26);
			this.serverTypeComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.serverTypeComboBox.Name = "serverTypeComboBox";
			this.serverTypeComboBox.Size = new System.Drawing.Size(193, 24);
			this.serverTypeComboBox.TabIndex = 24;
			// 
			// serverNameTextBox
			// 
			this.serverNameTextBox.Location = new System.Drawing.Point(70, 57);
			this.serverNameTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.serverNameTextBox.Name = "serverNameTextBox";
			this.serverNameTextBox.Size = new System.Drawing.Size(65, 22);
			this.serverNameTextBox.TabIndex = 30;
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(16, 31);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(41, 17);
			this.label33.TabIndex = 29;
			this.label33.Text = "Type";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DriversButton
			// 
			this.DriversButton.Location = new System.Drawing.Point(162, 143);
			this.DriversButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.DriversButton.Name = "DriversButton";
			this.DriversButton.Size = new System.Drawing.Size(100, 25);
			this.DriversButton.TabIndex = 30;
			this.DriversButton.Text = "Drivers";
			this.DriversButton.UseVisualStyleBackColor = true;
			// 
			// GroupsButton
			// 
			this.GroupsButton.Location = new System.Drawing.Point(56, 203);
			this.GroupsButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.GroupsButton.Name = "GroupsButton";
			this.GroupsButton.Size = new System.Drawing.Size(100, 25);
			this.GroupsButton.TabIndex = 32;
			this.GroupsButton.Text = "Groups";
			this.GroupsButton.UseVisualStyleBackColor = true;
			// 
			// TerminalsButton
			// 
			this.TerminalsButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.TerminalsButton.Location = new System.Drawing.Point(162, 173);
			this.TerminalsButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.TerminalsButton.Name = "TerminalsButton";
			this.TerminalsButton.Size = new System.Drawing.Size(100, 25);
			this.TerminalsButton.TabIndex = 34;
			this.TerminalsButton.Text = "Terminals";
			this.TerminalsButton.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(140, 59);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 17);
			this.label2.TabIndex = 36;
			this.label2.Text = "Database";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnNewDB
			// 
			this.btnNewDB.Location = new System.Drawing.Point(269, 86);
			this.btnNewDB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnNewDB.Name = "btnNewDB";
			this.btnNewDB.Size = new System.Drawing.Size(42, 25);
			this.btnNewDB.TabIndex = 37;
			this.btnNewDB.Text = "New";
			this.btnNewDB.UseVisualStyleBackColor = true;
			// 
			// databaseTextBox
			// 
			this.databaseTextBox.Location = new System.Drawing.Point(212, 57);
			this.databaseTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.databaseTextBox.Name = "databaseTextBox";
			this.databaseTextBox.Size = new System.Drawing.Size(51, 22);
			this.databaseTextBox.TabIndex = 38;
			// 
			// CarsButton
			// 
			this.CarsButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.CarsButton.Location = new System.Drawing.Point(56, 173);
			this.CarsButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.CarsButton.Name = "CarsButton";
			this.CarsButton.Size = new System.Drawing.Size(100, 25);
			this.CarsButton.TabIndex = 39;
			this.CarsButton.Text = "Cars";
			this.CarsButton.UseVisualStyleBackColor = true;
			// 
			// openMapButton
			// 
			this.openMapButton.Location = new System.Drawing.Point(162, 203);
			this.openMapButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.openMapButton.Name = "openMapButton";
			this.openMapButton.Size = new System.Drawing.Size(100, 25);
			this.openMapButton.TabIndex = 40;
			this.openMapButton.Text = "Open Map";
			this.openMapButton.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.serverNameTextBox);
			this.groupBox1.Controls.Add(this.label33);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.btnNewDB);
			this.groupBox1.Controls.Add(this.databaseTextBox);
			this.groupBox1.Controls.Add(this.testConnectionButton);
			this.groupBox1.Controls.Add(this.serverTypeComboBox);
			this.groupBox1.Location = new System.Drawing.Point(8, 7);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 128);
			this.groupBox1.TabIndex = 41;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Database/Server";
			// 
			// DatabaseSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.openMapButton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.CarsButton);
			this.Controls.Add(this.TerminalsButton);
			this.Controls.Add(this.GroupsButton);
			this.Controls.Add(this.DriversButton);
			this.Controls.Add(this.label32);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "DatabaseSettings";
			this.Size = new System.Drawing.Size(359, 250);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.Button testConnectionButton;
		private System.Windows.Forms.Label label32;
		public System.Windows.Forms.ComboBox serverTypeComboBox;
		public System.Windows.Forms.TextBox serverNameTextBox;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Button DriversButton;
		private System.Windows.Forms.Button GroupsButton;
		private System.Windows.Forms.Button TerminalsButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnNewDB;
		public System.Windows.Forms.TextBox databaseTextBox;
		private System.Windows.Forms.Button CarsButton;
		private System.Windows.Forms.Button openMapButton;
		private System.Windows.Forms.GroupBox groupBox1;
	}
}
