/*
 * Shows the options for the moves-and-stops report: three checkboxes choose which parts to show,
 * and two time pickers set the shortest move and stop to keep. Assigning Options loads the saved
 * minimums into the pickers, and FillParams later writes the boxes and pickers back into that same
 * object, so Options must be set before FillParams runs. Ticking the moves or stops box enables or
 * disables its label and picker together, through control lists built in the constructor.
 * ValidateOptions rejects only the case where no part is chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Core.Properties;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Контрол для параметров отчета о стоянках и переездах.
	/// </summary>
	public class MoviesAndStopsReportView : BaseReportView2
	{
		/// <summary>
		/// Label and picker of the move minimum, toggled together by CheckShowMovesCheckedChanged;
		/// _stopTime does the same for stops.
		/// </summary>
		private readonly List<Control> _moveTime=new List<Control>();
		private readonly List<Control> _stopTime=new List<Control>();  
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox checkShowMoves;
		private System.Windows.Forms.CheckBox checkShowStops;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label minMoveTimeLabel;
		private System.Windows.Forms.Label minStopTimeLabel;
		private System.Windows.Forms.DateTimePicker minMoveTime;
		private System.Windows.Forms.DateTimePicker minStopTime;
		private System.Windows.Forms.CheckBox checkShowNoGps;

		/// <summary>
		/// Создает экземпляр MoviesAndStopsReportControl.
		/// </summary>
		/// <summary>
		/// The report's parameters, which FillParams writes.
		/// </summary>
		public MoviesAndStopsReportParams Options
		{
			get { return _options; }
			set
			{
				_options = value;
				// The pickers show the saved minimums as times of day (none saved: zero).
				minMoveTime.Value = DateTime.Today + value.MinMoveTime.TimeOfDay;
				minStopTime.Value = DateTime.Today + value.MinStopTime.TimeOfDay;
			}
		}

		private MoviesAndStopsReportParams _options;

		public MoviesAndStopsReportView()
		{
			InitializeComponent();
			// Filled after InitializeComponent, because the controls are still null before it
			// runs.
			_moveTime.AddRange(new Control[] { minMoveTimeLabel, minMoveTime });
			_stopTime.AddRange(new Control[] { minStopTimeLabel, minStopTime });
		}

		/// <summary>
		/// Обновляет параметры контрола отображения отчета о стоянках и переездах.
		/// </summary>
		public override void FillParams()
		{
			Options.ShowMoves = checkShowMoves.Checked;
			Options.ShowStops = checkShowStops.Checked;
			Options.ShowNoGps = checkShowNoGps.Checked;
			// The whole DateTime is stored, today's date included; the Options setter reads back
			// only its time of day.
			Options.MinMoveTime = minMoveTime.Value;
			Options.MinStopTime = minStopTime.Value;
			// The report filters its moves and stops by these minimums, in whole minutes.
			Options.MovesFilter = (int)minMoveTime.Value.TimeOfDay.TotalMinutes;
			// For example 00:02:45 is 2.75 minutes and the cast gives 2, so seconds below a full
			// minute are dropped.
			Options.StopsFilter = (int)minStopTime.Value.TimeOfDay.TotalMinutes;
		}
		
		/// <summary>
		/// Проверяет корректность параметров для построения отчета о стоянках и переездах.
		/// </summary>
		/// <returns>Результат проверки.</returns>
		public override ValidationResult ValidateOptions()
		{
			// The minimum times play no part here; at least one of the three boxes must be ticked.
			if( !checkShowMoves.Checked && !checkShowStops.Checked && !checkShowNoGps.Checked )
			{
				return new ValidationResult{ IsSuccess = false, Text = "Отчет нельзя построить. Не выбран ни один параметр" };
			}
			return new ValidationResult{IsSuccess = true};
		}

		private void CheckShowMovesCheckedChanged( object sender, EventArgs e )
		{
			// This runs only when the box changes, so until the box is first toggled the picker
			// stays enabled even while the box is unchecked.
			_moveTime.SetEnabled( checkShowMoves.Checked );
		}

		private void CheckShowStopsCheckedChanged( object sender, EventArgs e )
		{
			_stopTime.SetEnabled( checkShowStops.Checked );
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

		private void InitializeComponent()
		{
			this.checkShowMoves = new System.Windows.Forms.CheckBox();
			this.checkShowStops = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.minMoveTimeLabel = new System.Windows.Forms.Label();
			this.minStopTimeLabel = new System.Windows.Forms.Label();
			this.minMoveTime = new System.Windows.Forms.DateTimePicker();
			this.minStopTime = new System.Windows.Forms.DateTimePicker();
			this.checkShowNoGps = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkShowMoves
			// 
			this.checkShowMoves.Location = new System.Drawing.Point(6, 20);
			this.checkShowMoves.Size = new System.Drawing.Size(276, 20);
			this.checkShowMoves.Text = "Переезды";
			this.checkShowMoves.CheckedChanged += new System.EventHandler(this.CheckShowMovesCheckedChanged);
			// 
			// checkShowStops
			// 
			this.checkShowStops.Location = new System.Drawing.Point(6, 68);
			this.checkShowStops.Size = new System.Drawing.Size(276, 20);
			this.checkShowStops.Text = "Стоянки";
			this.checkShowStops.CheckedChanged += new System.EventHandler(this.CheckShowStopsCheckedChanged);
			// 
			// label1, minMoveTimeLabel, minStopTimeLabel, checkShowNoGps
			// 
			this.label1.AutoSize = true;
			this.minMoveTimeLabel.Location = new System.Drawing.Point(22, 44);
			this.minMoveTimeLabel.Size = new System.Drawing.Size(184, 20);
			this.minMoveTimeLabel.Text = "Не короче, ч:мин:с";
			this.minStopTimeLabel.Location = new System.Drawing.Point(22, 92);
			this.minStopTimeLabel.Size = new System.Drawing.Size(184, 20);
			this.minStopTimeLabel.Text = "Не короче, ч:мин:с";
			this.checkShowNoGps.Location = new System.Drawing.Point(6, 116);
			this.checkShowNoGps.Size = new System.Drawing.Size(276, 20);
			this.checkShowNoGps.Text = "Без GPS";
			// 
			// minMoveTime
			// 
			this.minMoveTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.minMoveTime.ShowUpDown = true;
			this.minMoveTime.Location = new System.Drawing.Point(212, 42);
			this.minMoveTime.Size = new System.Drawing.Size(80, 20);
			// 
			// minStopTime
			// 
			this.minStopTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.minStopTime.ShowUpDown = true;
			this.minStopTime.Location = new System.Drawing.Point(212, 90);
			this.minStopTime.Size = new System.Drawing.Size(80, 20);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.checkShowMoves);
			this.groupBox1.Controls.Add(this.minMoveTimeLabel);
			this.groupBox1.Controls.Add(this.minMoveTime);
			this.groupBox1.Controls.Add(this.checkShowStops);
			this.groupBox1.Controls.Add(this.minStopTimeLabel);
			this.groupBox1.Controls.Add(this.minStopTime);
			this.groupBox1.Controls.Add(this.checkShowNoGps);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Size = new System.Drawing.Size(300, 142);
			// 
			// MoviesAndStopsReportView
			// 
			this.Controls.Add(this.groupBox1);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
