/*
 * Options panel for the objects-over-period report. Assigning Options copies its values into the
 * checkboxes, the satellite count and the break-time picker. FillParams copies them back, together
 * with the column set held in _reportColumns, so Options must be assigned before FillParams runs.
 * Checking "all messages" disables the five filter controls. ValidateOptions always succeeds.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Reporting.Options.Columns;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Properties;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Контрол для параметров отчета "Объекты за период".
	/// </summary>
	public class ObjectReportView : BaseReportView
	{
		private ObjectReportColumns _reportColumns;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox messagesWithReservePower;
		private System.Windows.Forms.CheckBox onlyWithoutSatellites;
		private System.Windows.Forms.CheckBox showAllMessages;
		private System.Windows.Forms.NumericUpDown satellitesCount;
		private System.Windows.Forms.CheckBox showBreaks;
		private System.Windows.Forms.DateTimePicker breakTime;
		private Telerik.WinControls.UI.RadButton btnReportColumns;
		private ObjectReportParams _options;
	
		/// <summary>
		/// Создает новый экземпляр ObjectReportView.
		/// </summary>
		public ObjectReportView()
		{
			InitializeComponent();
			// One column set per view, kept across calls: the column button passes this instance
			// to the selection form, and FillParams hands the same instance to the options.
			_reportColumns = new ObjectReportColumns();
		}

		/// <summary>
		/// The report's parameters: the boxes show them, and FillParams writes them.
		/// </summary>
		public ObjectReportParams Options
		{
			get { return _options; }
			set
			{
				_options = value;
				// Setting Checked raises CheckedChanged when the value differs, so the filter
				// controls' enabled state follows the loaded options.
				showAllMessages.Checked = _options.ShowAllMessages;
				messagesWithReservePower.Checked = _options.ShowMessagesWithReserve;
				// The "fewer satellites than" box is tied to ShowMessagesWithSatellites, both here
				// and in FillParams.
				onlyWithoutSatellites.Checked = _options.ShowMessagesWithSatellites;
				// NumericUpDown throws if the count lies outside its Minimum..Maximum, which is
				// 0..100 unless changed.
				satellitesCount.Value = _options.SatellitesCount;
				showBreaks.Checked = _options.ShowBreaks;
				// The span is shown as a time of day: 00:15:00 becomes today at 0:15:00.
				breakTime.Value = DateTime.Today + _options.BreakTime;
			}
		}

		/// <summary>
		/// Обновляет параметры отчета "Объекты за период".
		/// </summary>
		public override void FillParams()
		{
			Options.ShowAllMessages = showAllMessages.Checked;
			Options.ShowMessagesWithReserve = messagesWithReservePower.Checked;
			Options.ShowMessagesWithSatellites = onlyWithoutSatellites.Checked;
			Options.SatellitesCount = (int)satellitesCount.Value;
			Options.ShowBreaks = showBreaks.Checked;
			// Only the time of day is read back, so a picker at 0:15:00 gives a 15-minute span.
			Options.BreakTime = breakTime.Value.TimeOfDay;
			Options.ReportColumns = _reportColumns;
		}

		/// <summary>
		/// Проверяет корректность параметров для построения отчета "Объекты за период".
		/// </summary>
		public override ValidationResult ValidateOptions()
		{
			return new ValidationResult{IsSuccess = true};
		}

		private void ShowAllMessagesCheckedChanged( object sender, EventArgs e )
		{
			// Showing all messages disables every filter control, and unchecking enables them
			// again. The chained assignment gives all five the same value.
			bool enabled = !showAllMessages.Checked;
			messagesWithReservePower.Enabled = 
			onlyWithoutSatellites.Enabled = 
			showBreaks.Enabled = 
			satellitesCount.Enabled = 
			breakTime.Enabled = enabled;
		}

		private void BtnReportColumnsClick( object sender, EventArgs e )
		{
			ReportColumnsSelectionForm.SelectColumns(_reportColumns);
		}

		/// <summary>
		/// Releases the resources used by the System.Windows.Forms.ContainerControlEx.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release
		/// only unmanaged resources.
		/// </param>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// BeginInit and EndInit bracket the setup of the NumericUpDown and RadButton, so their
		/// values are applied together rather than one by one.
		/// </summary>
		private void InitializeComponent()
		{
			this.messagesWithReservePower = new System.Windows.Forms.CheckBox();
			this.onlyWithoutSatellites = new System.Windows.Forms.CheckBox();
			this.showAllMessages = new System.Windows.Forms.CheckBox();
			this.satellitesCount = new System.Windows.Forms.NumericUpDown();
			this.showBreaks = new System.Windows.Forms.CheckBox();
			this.breakTime = new System.Windows.Forms.DateTimePicker();
			this.btnReportColumns = new Telerik.WinControls.UI.RadButton();
			((System.ComponentModel.ISupportInitialize)(this.satellitesCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnReportColumns)).BeginInit();
			this.SuspendLayout();
			// 
			// showAllMessages
			// 
			this.showAllMessages.Location = new System.Drawing.Point(6, 6);
			this.showAllMessages.Name = "showAllMessages";
			this.showAllMessages.Size = new System.Drawing.Size(276, 20);
			this.showAllMessages.Text = "Все сообщения";
			this.showAllMessages.CheckedChanged += new System.EventHandler(this.ShowAllMessagesCheckedChanged);
			// 
			// messagesWithReservePower
			// 
			this.messagesWithReservePower.Location = new System.Drawing.Point(6, 28);
			this.messagesWithReservePower.Name = "messagesWithReservePower";
			this.messagesWithReservePower.Size = new System.Drawing.Size(276, 20);
			this.messagesWithReservePower.Text = "Сообщения на резервном питании";
			// 
			// onlyWithoutSatellites
			// 
			this.onlyWithoutSatellites.Location = new System.Drawing.Point(6, 50);
			this.onlyWithoutSatellites.Name = "onlyWithoutSatellites";
			this.onlyWithoutSatellites.Size = new System.Drawing.Size(200, 20);
			this.onlyWithoutSatellites.Text = "Спутников меньше, чем";
			// 
			// satellitesCount
			// 
			this.satellitesCount.Location = new System.Drawing.Point(212, 50);
			this.satellitesCount.Name = "satellitesCount";
			this.satellitesCount.Size = new System.Drawing.Size(70, 20);
			// 
			// showBreaks
			// 
			this.showBreaks.Location = new System.Drawing.Point(6, 72);
			this.showBreaks.Name = "showBreaks";
			this.showBreaks.Size = new System.Drawing.Size(200, 20);
			this.showBreaks.Text = "Разрывы дольше, ч:мин:с";
			// 
			// breakTime
			// 
			this.breakTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.breakTime.ShowUpDown = true;
			this.breakTime.Location = new System.Drawing.Point(212, 72);
			this.breakTime.Name = "breakTime";
			this.breakTime.Size = new System.Drawing.Size(80, 20);
			// 
			// btnReportColumns
			// 
			this.btnReportColumns.Location = new System.Drawing.Point(6, 96);
			this.btnReportColumns.Name = "btnReportColumns";
			this.btnReportColumns.Size = new System.Drawing.Size(100, 23);
			this.btnReportColumns.Text = "Колонки...";
			this.btnReportColumns.Click += new System.EventHandler(this.BtnReportColumnsClick);
			// 
			// ObjectReportView
			// 
			this.Controls.Add(this.showAllMessages);
			this.Controls.Add(this.messagesWithReservePower);
			this.Controls.Add(this.onlyWithoutSatellites);
			this.Controls.Add(this.satellitesCount);
			this.Controls.Add(this.showBreaks);
			this.Controls.Add(this.breakTime);
			this.Controls.Add(this.btnReportColumns);
			this.Padding = new System.Windows.Forms.Padding(0, 126, 0, 0);
			((System.ComponentModel.ISupportInitialize)(this.satellitesCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnReportColumns)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
