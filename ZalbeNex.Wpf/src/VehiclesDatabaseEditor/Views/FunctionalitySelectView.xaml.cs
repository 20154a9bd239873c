namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.Views
{
    using System.Windows.Controls;

    /// <summary>
    ///    The interaction logic for FunctionalitySelectView.xaml.
    /// </summary>
    public partial class FunctionalitySelectView : UserControl
    {
        public FunctionalitySelectView()
        {
            // InitializeComponent loads the XAML layout; without it the control has no content or
            // bindings.
            this.InitializeComponent();
        }
    }
}
