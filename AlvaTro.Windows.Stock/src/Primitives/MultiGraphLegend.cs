/*
 * Lists the stock chart's data sets in a templated ListBox. OnApplyTemplate finds the
 * PART_MultiGraphLegend list box and binds its ItemsSource to the chart's DataSets collection. The
 * binding is made only in that call, so StockChart must already be assigned when the template is
 * applied; setting it later does not rebind.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

using AlvaTro.Windows.Stock.Data;


namespace AlvaTro.Windows.Stock.Primitives
{
    public class MultiGraphLegend : Control
    {
        private ListBox _graphLegend;
        private StockChart _stockChart;

        static MultiGraphLegend()
        {
           DefaultStyleKeyProperty.OverrideMetadata(typeof(MultiGraphLegend),
                new FrameworkPropertyMetadata(typeof(MultiGraphLegend)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _graphLegend = (ListBox)this.Template.FindName("PART_MultiGraphLegend", this);
            this.BindDataSets();
        }


        internal StockChart StockChart
        {
            get { return _stockChart; }
            set { _stockChart = value; }
        }

        private void BindDataSets()
        {
            // If either the chart or the template part is missing, the list box is left without a
            // binding.
            if (this.StockChart != null && _graphLegend != null)
            {
                _graphLegend.DataContext = this;

                // The binding has a Source but no Path, so ItemsSource is the DataSets collection
                // itself.
                Binding b = new Binding();
                b.Source = _stockChart.DataSets;

                _graphLegend.SetBinding(ListBox.ItemsSourceProperty, b);
            }
        }
    }
}
