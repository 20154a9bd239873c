namespace ZalbeNex.Core.Login
{
    partial class ChangeUserPasswordForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeUserPasswordForm));
            this.txtPassword = new ZalbeNex.Controls.Common.EditControl();
            this.txtPasswordConfirm = new ZalbeNex.Controls.Common.EditControl();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSetNewPassword = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblUserProfileName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // txtPasswordConfirm
            // 
            this.txtPasswordConfirm.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            resources.ApplyResources(this.txtPasswordConfirm, "txtPasswordConfirm");
            this.txtPasswordConfirm.Name = "txtPasswordConfirm";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSetNewPassword
            // 
            this.btnSetNewPassword.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnSetNewPassword, "btnSetNewPassword");
            this.btnSetNewPassword.Name = "btnSetNewPassword";
            this.btnSetNewPassword.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblUserProfileName
            // 
            this.lblUserProfileName.BackColor = System.Drawing.Color.White;
            this.lblUserProfileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblUserProfileName.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.lblUserProfileName, "lblUserProfileName");
            this.lblUserProfileName.Name = "lblUserProfileName";
            // 
            // ChangeUserPasswordForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblUserProfileName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSetNewPassword);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtPasswordConfirm);
            this.Controls.Add(this.txtPassword);
            this.Name = "ChangeUserPasswordForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblUserProfileName;
        private ZalbeNex.Controls.Common.EditControl txtPassword;
        private ZalbeNex.Controls.Common.EditControl txtPasswordConfirm;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSetNewPassword;
    }
}
