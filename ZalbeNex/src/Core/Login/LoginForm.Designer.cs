namespace ZalbeNex.Core.Login
{
    partial class LoginForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPassword = new ZalbeNex.Controls.Common.EditControl();
            this.usersImageList = new System.Windows.Forms.ImageList(this.components);
            this.tcUsers = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.SuspendLayout();
            // 
            // btnLogin
            // 
            this.btnLogin.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnLogin, "btnLogin");
            this.btnLogin.Name = "btnLogin";
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
            // 
            // usersImageList
            // 
            this.usersImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("usersImageList.ImageStream")));
            this.usersImageList.TransparentColor = System.Drawing.Color.Empty;
            this.usersImageList.Images.SetKeyName(0, "windows_username.png");
            // 
            // tcUsers
            // 
            this.tcUsers.ImageList = this.usersImageList;
            resources.ApplyResources(this.tcUsers, "tcUsers");
            this.tcUsers.Name = "tcUsers";
            this.tcUsers.Nodes.AddRange(new Crownwood.DotNetMagic.Controls.Node[] {
            ((Crownwood.DotNetMagic.Controls.Node)(resources.GetObject("tcUsers.Nodes"))),
            ((Crownwood.DotNetMagic.Controls.Node)(resources.GetObject("tcUsers.Nodes1")))});
            this.tcUsers.ShowLines = false;
            this.tcUsers.ShowPlusMinus = false;
            this.tcUsers.ShowRootLines = false;
            // 
            // LoginForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnExit;
            this.Controls.Add(this.tcUsers);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Name = "LoginForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private ZalbeNex.Controls.Common.EditControl txtPassword;
        private System.Windows.Forms.ImageList usersImageList;
        private Crownwood.DotNetMagic.Controls.TreeControl tcUsers;
    }
}
