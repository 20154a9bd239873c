namespace ZalbeNex.Database.Views {
    partial class TrustedPersonsView {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label trustPerson1Label;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrustedPersonsView));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.trustPerson1TextBox = new System.Windows.Forms.TextBox();
            this.cARSBindingSource = new System.Windows.Forms.BindingSource(this.components);
            trustPerson1Label = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cARSBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // trustPerson1Label
            // 
            resources.ApplyResources(trustPerson1Label, "trustPerson1Label");
            trustPerson1Label.Name = "trustPerson1Label";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(trustPerson1Label);
            this.groupBox1.Controls.Add(this.trustPerson1TextBox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // trustPerson1TextBox
            // 
            this.trustPerson1TextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "TrustPerson1", true));
            resources.ApplyResources(this.trustPerson1TextBox, "trustPerson1TextBox");
            this.trustPerson1TextBox.Name = "trustPerson1TextBox";
            // 
            // cARSBindingSource
            // 
            this.cARSBindingSource.DataMember = "CARS";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "TrustedPersonsView";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cARSBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox trustPerson1TextBox;
        private System.Windows.Forms.BindingSource cARSBindingSource;
    }
}
