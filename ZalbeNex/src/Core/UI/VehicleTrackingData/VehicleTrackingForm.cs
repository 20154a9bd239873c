using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Core.CurrentData;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.UI.VehicleTrackingData
{
    /// <summary>
    /// A vehicle's route for whole days: the first and last day and how the route is drawn; OK
    /// builds the route through the main window and keeps the drawing mode for the next time.
    /// </summary>
    public class VehicleTrackingForm : DialogBaseForm
    {
        private readonly BuildRouteDelegate _buildRoute;
        private readonly ComboBox _drawModeComboBox;
        private Vehicle _vehicle;

        public VehicleTrackingForm(BuildRouteDelegate buildRoute)
        {
            _buildRoute = buildRoute;
            Text = "Маршрут за день";
            DateFrom = new DateTimePicker { Name = "DateFrom", Format = DateTimePickerFormat.Short, Location = new Point(90, 12) };
            DateTo = new DateTimePicker { Name = "DateTo", Format = DateTimePickerFormat.Short, Location = new Point(90, 42) };
            _drawModeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 72), Width = 200 };
            _drawModeComboBox.Items.AddRange(Enum.GetValues(typeof(RouteDrawMode)).Cast<object>().ToArray());
            var okButton = new Button { Name = "okButton", Text = "Построить", Location = new Point(90, 110) };
            var cancelButton = new Button { Name = "cancelButton", Text = "Отмена", Location = new Point(190, 110) };
            okButton.Click += OkButtonClick;
            cancelButton.Click += CancelButtonClick;
            Controls.AddRange(new Control[]
                {
                    new Label { Text = "С", Location = new Point(12, 15), AutoSize = true }, DateFrom,
                    new Label { Text = "По", Location = new Point(12, 45), AutoSize = true }, DateTo,
                    new Label { Text = "Показать", Location = new Point(12, 75), AutoSize = true }, _drawModeComboBox,
                    okButton, cancelButton
                });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(310, 150);
        }

        public DateTimePicker DateFrom { get; private set; }

        public DateTimePicker DateTo { get; private set; }

        public void SetVehicle(Vehicle vehicle)
        {
            _vehicle = vehicle;
            Text = "Маршрут за день: " + vehicle.GosNumber;
        }

        /// <summary>
        /// How the route is drawn (a RouteDrawMode).
        /// </summary>
        public void DisplayTypes(int types)
        {
            _drawModeComboBox.SelectedItem = (RouteDrawMode)types;
        }

        /// <summary>
        /// The route from the first day's start to the last day's end; the window stays open when
        /// none was built.
        /// </summary>
        protected override void OkButtonClick(object sender, EventArgs e)
        {
            var drawMode = _drawModeComboBox.SelectedItem == null ? RouteDrawMode.Normal : (RouteDrawMode)_drawModeComboBox.SelectedItem;
            RouteRenderer.Settings.DrawMode = drawMode;
            Settings.Default.TrackingActiveFormLastTypes = (int)drawMode;
            if (_buildRoute(_vehicle, DateFrom.Value.Date, DateTo.Value.Date.AddDays(1), true, true, true))
                base.OkButtonClick(sender, e);
        }
    }
}
