namespace ZalbeNex.Wpf.CatalogOptions.WayBills
{
    /// <summary>
    /// A waybill's dialog, on its WayBillViewModel.
    /// </summary>
    public partial class WayBillView
    {
        public WayBillView()
        {
            InitializeComponent();
        }
    }
}
