namespace ZalbeNex.Wpf.RouteTaskEditor.Views
{
    /// <summary>
    /// The route tasks' monitoring, editor and archive, each tab on its view model's one instance.
    /// </summary>
    public partial class MonitoringView
    {
        public MonitoringView()
        {
            InitializeComponent();
        }
    }
}
