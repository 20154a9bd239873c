/*
 * A WinForms control that edits one fuel control rule's parameters. The constructor lays out its
 * labels and inputs at fixed positions. BindModel stores the given GeoZoneEventRuleParam in the
 * FuelControlModel and binds each input to one of that object's members, so the user's edits are
 * written straight into it. Until BindModel is called, the inputs are bound to nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Core.Components.FuelControlComponent
{
    /// <summary>
    /// A fuel control rule's settings, edited in its parameters' row: the fuel sensor, the filling
    /// and the draining to notify of (in litres) and the aperture they are measured over.
    /// </summary>
    public class FuelControlView : UserControl
    {
        private readonly TextBox _sensorTextBox = new TextBox { Name = "sensorTextBox", Location = new Point(110, 3), Width = 150 };
        private readonly CheckBox _fillingCheckBox = new CheckBox { Name = "fillingCheckBox", Text = "Заправка, л", Location = new Point(3, 30), Width = 105 };
        /// <summary>
        /// NumericUpDown's default minimum is zero and it shows no decimals by default, so filling,
        /// draining and aperture are edited as whole numbers from 0 to 100000.
        /// </summary>
        private readonly NumericUpDown _fillingUpDown = new NumericUpDown { Name = "fillingUpDown", Location = new Point(110, 30), Maximum = 100000 };
        private readonly CheckBox _drainingCheckBox = new CheckBox { Name = "drainingCheckBox", Text = "Слив, л", Location = new Point(3, 57), Width = 105 };
        private readonly NumericUpDown _drainingUpDown = new NumericUpDown { Name = "drainingUpDown", Location = new Point(110, 57), Maximum = 100000 };
        private readonly NumericUpDown _apertureUpDown = new NumericUpDown { Name = "apertureUpDown", Location = new Point(110, 84), Maximum = 100000 };

        public FuelControlView()
        {
            Controls.AddRange(new Control[]
                {
                    new Label { Text = "Датчик топлива", Location = new Point(3, 6), AutoSize = true }, _sensorTextBox,
                    _fillingCheckBox, _fillingUpDown, _drainingCheckBox, _drainingUpDown,
                    new Label { Text = "Апертура", Location = new Point(3, 87), AutoSize = true }, _apertureUpDown
                });
            Size = new Size(270, 110);
            // The model exists from construction with a null Param, so FuelSensor returns null
            // before any BindModel call.
            ControlModel = new FuelControlModel();
        }

        public FuelControlModel ControlModel { get; private set; }

        /// <summary>
        /// Edits the rule's parameters.
        /// </summary>
        public void BindModel(GeoZoneEventRuleParam param)
        {
            // Param must be set first, because Bind reads ControlModel.Param as the binding's data
            // source.
            ControlModel.Param = param;
            Bind(_sensorTextBox, "Text", "SensorTypeName");
            Bind(_fillingCheckBox, "Checked", "IsFillingParam");
            Bind(_fillingUpDown, "Value", "Filling");
            Bind(_drainingCheckBox, "Checked", "IsDrainingParam");
            Bind(_drainingUpDown, "Value", "Draining");
            Bind(_apertureUpDown, "Value", "Aperture");
        }

        private void Bind(Control control, string property, string member)
        {
            // Clearing drops the binding left by an earlier BindModel call. Without it, a second
            // binding to the same control property would be rejected.
            control.DataBindings.Clear();
            // OnPropertyChanged writes each change to the parameter as soon as the control's value
            // changes, rather than when the control is validated.
            control.DataBindings.Add(property, ControlModel.Param, member, true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }

    /// <summary>
    /// The fuel control's parameters, and their fuel sensor (none while it has no name).
    /// </summary>
    public class FuelControlModel
    {
        public GeoZoneEventRuleParam Param { get; set; }

        public string FuelSensor
        {
            // An empty sensor name is treated like a missing one, so "" yields null.
            get { return Param == null || string.IsNullOrEmpty(Param.SensorTypeName) ? null : Param.SensorTypeName; }
        }
    }
}
