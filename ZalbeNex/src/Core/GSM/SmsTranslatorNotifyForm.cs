/*
 * Shows a small borderless banner with an SMS icon and label, centred 30 pixels below the top edge
 * of an owner form, for three minutes after the translator's StatDateTime, then fades it out and
 * closes it. A 10 ms timer drives all of this, and _changeWay carries the fade direction between
 * the tick handler and ProcessOpacity. The timer starts disabled, so nothing appears until
 * EnableControlTimer is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NLog;

namespace ZalbeNex.Core.GSM
{
    public class SmsTranslatorNotifyForm : Form
    {
        /// <summary>
        /// Fade-out floor: once opacity drops to this, the next tick closes the form.
        /// </summary>
        private const double MinOpacity = 0.2f;
        private const double OpacityStep = 0.1f;
        private readonly Form _ownerForm;
        private readonly SmsTranslator _smsTranslator;
        private readonly Logger _logger;
        /// <summary>
        /// True while the banner is fully shown or rising; false means snap to full opacity inside
        /// the window, or close after it.
        /// </summary>
        private bool _changeWay;
        private IContainer components;
        private Timer tmrOpacityControl;
        private Panel pnlSms;
        private PictureBox pbSms;
        private Label lblSms;

        public SmsTranslatorNotifyForm(Form form, SmsTranslator smsTranslator)
        {
         
            _ownerForm = form;
            _smsTranslator = smsTranslator;
            _logger = LoggerFactory.GetExceptionLogger();
            // Equal minimum and maximum sizes keep the form at 160 by 20.
            MaximumSize = new Size(160, 20);
            MinimumSize = new Size(160, 20);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            WindowState = FormWindowState.Normal;
            FormBorderStyle = FormBorderStyle.None;
            InitializeComponent();
            // Without an owner the Move handler is not attached and every tick returns early, so
            // the banner never appears.
            if (_ownerForm != null)
            {
                Owner = _ownerForm;
                _ownerForm.Move += OwnerFormMove; 
            }
            DisableOpacityTimer();
        }

        public void EnableControlTimer()
        {
            tmrOpacityControl.Enabled = true;
        }

        public void DisableOpacityTimer()
        {
            tmrOpacityControl.Enabled = false;
        }

        /// <summary>
        /// Keeps the banner centred near the top of its owner as the owner moves.
        /// </summary>
        private void OwnerFormMove(object sender, EventArgs e)
        {
            // Example: an owner at X=100 with width 800 and a banner 160 wide gives X = 100 + 400
            // - 80 = 420.
            Location = new Point(_ownerForm.Location.X + _ownerForm.Width/2 - Width/2, _ownerForm.Location.Y + 30);
        }

        private void OpacityControlTimerTick(object sender, EventArgs e)
        {
            try
            {
                if (_ownerForm == null)
                    return;
                if (_smsTranslator.NotifyForm == null)
                    return;

                int visibleMinutes = 3;
                var dtNow = DateTime.Now;
                var dtStart = _smsTranslator.StatDateTime;
                // The banner stays up from StatDateTime until three minutes later.
                var dtEnd = dtStart.AddMinutes(visibleMinutes);

                Location = new Point(_ownerForm.Location.X + _ownerForm.Width/2 - Width/2,
                                     _ownerForm.Location.Y + 30);


                if (dtNow <= dtEnd)
                {
                    if (!Visible)
                        Show(_ownerForm);

                    // From the default opacity of 1 with _changeWay false, the first tick sets
                    // _changeWay true and opacity then holds at 1.
                    if (Opacity < 1)
                        if (_changeWay)
                            Opacity += OpacityStep;
                        else
                            Opacity = 1;
                    else
                        _changeWay = true;

                    if (Form.ActiveForm != _ownerForm) 
                        TopLevel = true;
                    ProcessOpacity();
                }
                else
                {
                    // Past the window with _changeWay true, opacity falls 0.1 per tick, from 1.0
                    // to about 0.2 in eight ticks; reaching MinOpacity clears _changeWay, and the
                    // following tick closes the form.
                    if (!_changeWay)
                        Close();
                    else
                    {
                        Opacity -= OpacityStep;
                        if (Opacity <= MinOpacity)
                        {
                            if (_changeWay)
                                _changeWay = false;
                            else
                                Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the timer keeps ticking.
                _logger.ErrorException("Error in SmsTranslatorNotifyForm.OpacityControlTimerTick", ex);
            }
        }

        /// <summary>
        /// At or below 0.2 the flag clears, above 0.99 it sets, and in between it keeps its value.
        /// </summary>
        private void ProcessOpacity()
        {
            if (Opacity <= 0.2f)
            {
                _changeWay = false;
            }
            if (Opacity > 0.99f)
            {
                _changeWay = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrOpacityControl = new System.Windows.Forms.Timer(this.components);
            this.pnlSms = new System.Windows.Forms.Panel();
            this.pbSms = new System.Windows.Forms.PictureBox();
            this.lblSms = new System.Windows.Forms.Label();
            this.pnlSms.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmrOpacityControl
            // 
            this.tmrOpacityControl.Interval = 10;
            this.tmrOpacityControl.Tick += new System.EventHandler(this.OpacityControlTimerTick);
            // 
            // pnlSms
            // 
            this.pnlSms.AutoSize = true;
            this.pnlSms.BackColor = System.Drawing.Color.NavajoWhite;
            this.pnlSms.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSms.Controls.Add(this.pbSms);
            this.pnlSms.Controls.Add(this.lblSms);
            this.pnlSms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSms.Location = new System.Drawing.Point(0, 0);
            this.pnlSms.Name = "pnlSms";
            this.pnlSms.Size = new System.Drawing.Size(181, 29);
            this.pnlSms.TabIndex = 1;
            // 
            // pbSms
            // 
            this.pbSms.AutoSize = true;
            this.pbSms.Image = ZalbeNex.Core.Properties.Resources.sms_send_16x16_32;
            this.pbSms.Location = new System.Drawing.Point(3, 3);
            this.pbSms.Name = "pbSms";
            this.pbSms.Size = new System.Drawing.Size(16, 16);
            this.pbSms.TabIndex = 2;
            this.pbSms.TabStop = false;
            // 
            // lblSms
            // 
            this.lblSms.AutoSize = true;
            this.lblSms.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSms.Location = new System.Drawing.Point(22, 4);
            this.lblSms.Name = "lblSms";
            this.lblSms.Size = new System.Drawing.Size(153, 16);
            this.lblSms.TabIndex = 1;
            this.lblSms.Text = "СМС-Трансляция";
            // 
            // SmsTranslatorNotifyForm
            // 
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(181, 29);
            this.Controls.Add(this.pnlSms);
            this.Name = "SmsTranslatorNotifyForm";
            this.Text = "SmsTranslatorForm";
            this.pnlSms.ResumeLayout(false);
            this.pnlSms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSms)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
