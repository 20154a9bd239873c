/*
 * Set Profile first: it fills the Telerik boxes from the profile, and both the host check and
 * ApplyChanges work on that same object. The boxes are written back only when ApplyChanges is
 * called, so a dialog that never calls it leaves the profile as it was.
 */
namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZalbeNex.Data.Configuration;
    using ZalbeNex.UI;

    /// <summary>
    /// The network profile that the replicator uses: the tracking server's host, the login and password on it,
    /// the time between replications (none: it replicates once) and whether replication starts with the
    /// program. A host left empty is refused: the box takes the profile's host again.
    /// </summary>
    public class ReplicatorOptionsView : UserControl
    {
        private CurrentDataSettings _profile;

        private Telerik.WinControls.UI.RadGroupBox profileGroupBox;
        private Telerik.WinControls.UI.RadLabel hostLabel;
        private Telerik.WinControls.UI.RadTextBox txtHost;
        private Telerik.WinControls.UI.RadLabel loginLabel;
        private Telerik.WinControls.UI.RadTextBox txtLogin;
        private Telerik.WinControls.UI.RadLabel passwordLabel;
        private Telerik.WinControls.UI.RadTextBox txtPassword;
        private Telerik.WinControls.UI.RadLabel intervalLabel;
        private Telerik.WinControls.UI.RadSpinEditor nudInterval;
        private Telerik.WinControls.UI.RadCheckBox chkAutoStart;

        public ReplicatorOptionsView()
        {
            InitializeComponent();
            txtHost.Validating += TxtHostValidating;
        }

        /// <summary>
        /// The profile shown; the boxes are written into it by <see cref="ApplyChanges"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CurrentDataSettings Profile
        {
            get { return _profile; }
            set
            {
                _profile = value;
                txtHost.Text = value.Host;
                txtLogin.Text = value.Login;
                txtPassword.Text = value.Password;
                // The interval is clamped into the spin editor's range before it is set. So 2880
                // minutes (two days) shows as the 1440 maximum, and saving then stores 1440.
                nudInterval.Value = Math.Max(nudInterval.Minimum, Math.Min(nudInterval.Maximum, (decimal)value.Interval.TotalMinutes));
                chkAutoStart.Checked = value.AutoStart;
            }
        }

        public void ApplyChanges()
        {
            // Values are copied as they stand in the boxes, with no check here.
            _profile.Host = txtHost.Text;
            _profile.Login = txtLogin.Text;
            _profile.Password = txtPassword.Text;
            // 0 minutes gives TimeSpan.Zero, the once-only case that the label names.
            _profile.Interval = TimeSpan.FromMinutes((double)nudInterval.Value);
            _profile.AutoStart = chkAutoStart.Checked;
        }

        private void TxtHostValidating(object sender, CancelEventArgs e)
        {
            // Blank or whitespace-only text is refused. e.Cancel is not set, so focus still moves
            // on, and the box just gets the profile's host back.
            if (txtHost.Text.Trim().Length == 0)
            {
                MessageBoxAdv.Show("Не задан адрес сервера.", Text, MessageBoxButtons.OK);
                txtHost.Text = _profile.Host;
            }
        }

        private void InitializeComponent()
        {
            this.profileGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.hostLabel = new Telerik.WinControls.UI.RadLabel();
            this.txtHost = new Telerik.WinControls.UI.RadTextBox();
            this.loginLabel = new Telerik.WinControls.UI.RadLabel();
            this.txtLogin = new Telerik.WinControls.UI.RadTextBox();
            this.passwordLabel = new Telerik.WinControls.UI.RadLabel();
            this.txtPassword = new Telerik.WinControls.UI.RadTextBox();
            this.intervalLabel = new Telerik.WinControls.UI.RadLabel();
            this.nudInterval = new Telerik.WinControls.UI.RadSpinEditor();
            this.chkAutoStart = new Telerik.WinControls.UI.RadCheckBox();
            this.profileGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // profileGroupBox
            // 
            this.profileGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] { this.hostLabel, this.txtHost, this.loginLabel, this.txtLogin, this.passwordLabel, this.txtPassword, this.intervalLabel, this.nudInterval, this.chkAutoStart });
            this.profileGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileGroupBox.HeaderText = "Сервер";
            this.profileGroupBox.Name = "profileGroupBox";
            // 
            // hostLabel, txtHost
            // 
            this.hostLabel.Location = new System.Drawing.Point(10, 23);
            this.hostLabel.Size = new System.Drawing.Size(120, 18);
            this.hostLabel.Text = "Адрес сервера:";
            this.txtHost.Location = new System.Drawing.Point(140, 22);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(180, 20);
            this.txtHost.TabIndex = 0;
            // 
            // loginLabel, txtLogin
            // 
            this.loginLabel.Location = new System.Drawing.Point(10, 49);
            this.loginLabel.Size = new System.Drawing.Size(120, 18);
            this.loginLabel.Text = "Логин:";
            this.txtLogin.Location = new System.Drawing.Point(140, 48);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(180, 20);
            this.txtLogin.TabIndex = 1;
            // 
            // passwordLabel, txtPassword
            // 
            this.passwordLabel.Location = new System.Drawing.Point(10, 75);
            this.passwordLabel.Size = new System.Drawing.Size(120, 18);
            this.passwordLabel.Text = "Пароль:";
            this.txtPassword.Location = new System.Drawing.Point(140, 74);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(180, 20);
            this.txtPassword.TabIndex = 2;
            // 
            // intervalLabel, nudInterval
            // 
            this.intervalLabel.Location = new System.Drawing.Point(10, 101);
            this.intervalLabel.Size = new System.Drawing.Size(130, 30);
            this.intervalLabel.Text = "Интервал, мин (0 - однократно):";
            this.nudInterval.Location = new System.Drawing.Point(140, 100);
            this.nudInterval.Maximum = new decimal(1440);
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Size = new System.Drawing.Size(80, 20);
            this.nudInterval.TabIndex = 3;
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.Location = new System.Drawing.Point(10, 127);
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.Size = new System.Drawing.Size(310, 18);
            this.chkAutoStart.TabIndex = 4;
            this.chkAutoStart.Text = "Запускать репликацию при старте";
            // 
            // ReplicatorOptionsView
            // 
            this.Controls.Add(this.profileGroupBox);
            this.Name = "ReplicatorOptionsView";
            this.Size = new System.Drawing.Size(330, 155);
            this.Text = "Репликация";
            this.profileGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
