namespace ZalbeNex.Login
{
    partial class ChangeUserProfileTypeForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeUserProfileTypeForm));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCreateUser = new System.Windows.Forms.Button();
            this.lblAdmin = new System.Windows.Forms.Label();
            this.lblManager = new System.Windows.Forms.Label();
            this.lblDispetcher = new System.Windows.Forms.Label();
            this.rbtnAdministrator = new System.Windows.Forms.RadioButton();
            this.rbtnBoss = new System.Windows.Forms.RadioButton();
            this.rbtnDispatcher = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.lblUserProfileName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnCreateUser
            // 
            this.btnCreateUser.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnCreateUser, "btnCreateUser");
            this.btnCreateUser.Name = "btnCreateUser";
            this.btnCreateUser.UseVisualStyleBackColor = true;
            // 
            // lblAdmin
            // 
            resources.ApplyResources(this.lblAdmin, "lblAdmin");
            this.lblAdmin.Name = "lblAdmin";
            // 
            // lblManager
            // 
            resources.ApplyResources(this.lblManager, "lblManager");
            this.lblManager.Name = "lblManager";
            // 
            // lblDispetcher
            // 
            resources.ApplyResources(this.lblDispetcher, "lblDispetcher");
            this.lblDispetcher.Name = "lblDispetcher";
            // 
            // rbtnAdministrator
            // 
            resources.ApplyResources(this.rbtnAdministrator, "rbtnAdministrator");
            this.rbtnAdministrator.Name = "rbtnAdministrator";
            this.rbtnAdministrator.UseVisualStyleBackColor = true;
            // 
            // rbtnBoss
            // 
            resources.ApplyResources(this.rbtnBoss, "rbtnBoss");
            this.rbtnBoss.Name = "rbtnBoss";
            this.rbtnBoss.UseVisualStyleBackColor = true;
            // 
            // rbtnDispatcher
            // 
            resources.ApplyResources(this.rbtnDispatcher, "rbtnDispatcher");
            this.rbtnDispatcher.Name = "rbtnDispatcher";
            this.rbtnDispatcher.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblUserProfileName
            // 
            resources.ApplyResources(this.lblUserProfileName, "lblUserProfileName");
            this.lblUserProfileName.Name = "lblUserProfileName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ChangeUserProfileTypeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblUserProfileName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.rbtnDispatcher);
            this.Controls.Add(this.rbtnBoss);
            this.Controls.Add(this.rbtnAdministrator);
            this.Controls.Add(this.lblDispetcher);
            this.Controls.Add(this.lblManager);
            this.Controls.Add(this.lblAdmin);
            this.Controls.Add(this.btnCreateUser);
            this.Controls.Add(this.btnCancel);
            this.Name = "ChangeUserProfileTypeForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnCreateUser;
        private System.Windows.Forms.Label lblAdmin;
        private System.Windows.Forms.Label lblManager;
        private System.Windows.Forms.Label lblDispetcher;
        private System.Windows.Forms.RadioButton rbtnAdministrator;
        private System.Windows.Forms.RadioButton rbtnBoss;
        private System.Windows.Forms.RadioButton rbtnDispatcher;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblUserProfileName;
        private System.Windows.Forms.Label label1;
    }
}
