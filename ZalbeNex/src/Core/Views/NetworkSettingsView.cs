namespace ZalbeNex.Core.Views
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZalbeNex.Data;

    /// <summary>
    /// The proxy settings through which a part reaches the network (a web map's tiles): each field of
    /// <see cref="NetworkSettings"/> in a property grid, edited in place.
    /// </summary>
    public class NetworkSettingsView : UserControl
    {
        private readonly PropertyGrid _propertyGrid;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkSettingsView"/> class.
        /// </summary>
        public NetworkSettingsView()
        {
            _propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, Name = "propertyGrid" };
            Controls.Add(_propertyGrid);
        }

        /// <summary>
        /// The settings shown and edited.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NetworkSettings NetworkSettings
        {
            get { return (NetworkSettings)_propertyGrid.SelectedObject; }
            set { _propertyGrid.SelectedObject = value; }
        }
    }
}
