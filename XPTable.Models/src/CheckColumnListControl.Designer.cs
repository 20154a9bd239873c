namespace XPTable.Models
{
	partial class CheckColumnListControl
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
		private void InitializeComponent()
		{
			this.columnsCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// columnsCheckedListBox
			// 
			this.columnsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.columnsCheckedListBox.FormattingEnabled = true;
			this.columnsCheckedListBox.Location = new System.Drawing.Point(0, 0);
			this.columnsCheckedListBox.Name = "columnsCheckedListBox";
			this.columnsCheckedListBox.Size = new System.Drawing.Size(295, 406);
			this.columnsCheckedListBox.TabIndex = 14;
			// 
			// CheckColumnListControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.columnsCheckedListBox);
			this.Name = "CheckColumnListControl";
			this.Size = new System.Drawing.Size(295, 406);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.CheckedListBox columnsCheckedListBox;
	}
}
