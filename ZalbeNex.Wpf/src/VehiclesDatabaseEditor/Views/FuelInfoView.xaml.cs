/*
 * Fuel info grid that shows either summer or winter columns; the Telerik theme is initialized
 * before the XAML loads.
 */
using System.Windows;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.Views
{

	public partial class FuelInfoView
	{
		public FuelInfoView(string themeName)
		{
			Base.TelerikInitialize.Instance.Init(themeName);
			InitializeComponent();
		}

		void SummerSeasoneChecked(object sender, RoutedEventArgs e)
		{
			ColumnsVisibility(true);
		}

		void WinterSeasoneChecked(object sender, RoutedEventArgs e)
		{
			ColumnsVisibility(false);
		}

		/// <summary>
		/// Summer shows columns 2–5 and hides 6–9; winter does the reverse. Columns 0 and 1 are
		/// untouched.
		/// </summary>
		void ColumnsVisibility(bool isSummer)
		{
			var bIsSummer = !isSummer;
			for (var i = 2; i < 6; i++)
			{
				grid.Columns[i].IsVisible = isSummer;
			}
			for (var i = 6; i < 10; i++)
			{
				grid.Columns[i].IsVisible = bIsSummer;
			}
			grid.UpdateLayout();
		}
	}
}
