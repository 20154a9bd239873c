/*
 * Edits the eight summer and winter fuel figures of one Vehicle entity. Each figure is a WPF
 * dependency property whose change callback writes the new value straight into the matching field
 * of the wrapped Vehicle and sets IsChanged. The entity is therefore updated as each value
 * changes, with no separate commit. The constructor copies the entity's values in while IsInit is
 * true, which suppresses the callback, and then clears IsChanged; Refresh clears it again.
 * GosNumber and GroupName are display copies and are never written back.
 */
using System.Windows;

using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Mvvm.Core;


namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels
{
    public class VehicleFuelViewModel : ViewModelBase
    {
        /// <summary>
        /// These names must match the names passed to DependencyProperty.Register below, because
        /// the callback dispatches on e.Property.Name. Renaming one without the other stops the
        /// write-back for that figure without any error.
        /// </summary>
        private const string FuelAddSummerPropertyName = "FuelAddSummer";
        private const string FuelIdleSummerPropertyName = "FuelIdleSummer";
        private const string FuelMoveSummerPropertyName = "FuelMoveSummer";
        private const string FuelWorkSummerPropertyName = "FuelWorkSummer";
        private const string FuelAddWinterPropertyName = "FuelAddWinter";
        private const string FuelIdleWinterPropertyName = "FuelIdleWinter";
        private const string FuelMoveWinterPropertyName = "FuelMoveWinter";
        private const string FuelWorkWinterPropertyName = "FuelWorkWinter";


        /// <summary>
        /// Registered without a change callback, so editing it neither marks the model changed nor
        /// alters the entity.
        /// </summary>
        public static DependencyProperty GosNumberProperty = DependencyProperty.Register("GosNumber",
            typeof (string),
            typeof (VehicleFuelViewModel),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// All eight fuel properties share OnPropertyChangedCallback; the default 0f is replaced in
        /// the constructor by the entity's value.
        /// </summary>
        public static DependencyProperty FuelAddSummerProperty = DependencyProperty.Register("FuelAddSummer", 
            typeof(float), 
            typeof(VehicleFuelViewModel), 
            new PropertyMetadata(0f,
                new PropertyChangedCallback(OnPropertyChangedCallback)));
        
        public static DependencyProperty FuelIdleSummerProperty = DependencyProperty.Register("FuelIdleSummer", 
            typeof(float), 
            typeof(VehicleFuelViewModel), 
            new PropertyMetadata(0f,
                new PropertyChangedCallback(OnPropertyChangedCallback)));
        
        public static DependencyProperty FuelMoveSummerProperty = DependencyProperty.Register("FuelMoveSummer", 
            typeof(float), 
            typeof(VehicleFuelViewModel), 
            new PropertyMetadata(0f,
                new PropertyChangedCallback(OnPropertyChangedCallback)));

        public static DependencyProperty FuelWorkSummerProperty = DependencyProperty.Register("FuelWorkSummer", 
            typeof(float), 
            typeof(VehicleFuelViewModel), 
            new PropertyMetadata(0f,
                new PropertyChangedCallback(OnPropertyChangedCallback)));
        
        public static DependencyProperty FuelAddWinterProperty =
            DependencyProperty.Register("FuelAddWinter", typeof(float), typeof(VehicleFuelViewModel), new PropertyMetadata(0f, new PropertyChangedCallback(OnPropertyChangedCallback)));
        
        public static DependencyProperty FuelIdleWinterProperty =
            DependencyProperty.Register("FuelIdleWinter", typeof(float), typeof(VehicleFuelViewModel), new PropertyMetadata(0f, new PropertyChangedCallback(OnPropertyChangedCallback)));
        
        public static DependencyProperty FuelMoveWinterProperty =
            DependencyProperty.Register("FuelMoveWinter", typeof(float), typeof(VehicleFuelViewModel), new PropertyMetadata(0f, new PropertyChangedCallback(OnPropertyChangedCallback)));
        
        public static DependencyProperty FuelWorkWinterProperty =
            DependencyProperty.Register("FuelWorkWinter", typeof(float), typeof(VehicleFuelViewModel), new PropertyMetadata(0f, new PropertyChangedCallback(OnPropertyChangedCallback)));

        public VehicleFuelViewModel(Vehicle vehicle, string groupName)
        {
            // Must be set before the assignments below. Otherwise each non-zero value would run
            // the callback, write the same value back to the entity and set IsChanged.
            IsInit = true;

            Vehicle = vehicle;

            GosNumber = vehicle.GosNumber;

            FuelAddSummer = vehicle.FuelAddSummer;
            FuelIdleSummer = vehicle.FuelIdleSummer;
            FuelMoveSummer = vehicle.FuelMoveSummer;
            FuelWorkSummer = vehicle.FuelWorkSummer;
            FuelAddWinter = vehicle.FuelAddWinter;
            FuelIdleWinter = vehicle.FuelIdleWinter;
            FuelMoveWinter = vehicle.FuelMoveWinter;
            FuelWorkWinter = vehicle.FuelWorkWinter;

            GroupName = groupName;

            // Cleared here so that a newly built model always starts unchanged.
            IsChanged = false;
            IsInit = false;
        }

        /// <summary>
        /// Only clears the flag; it does not reload any values from Vehicle.
        /// </summary>
        public void Refresh()
        {
            IsChanged = false;
        }

        public string GroupName { get; set; }

        public string GosNumber
        {
            get { return (string)GetValue(GosNumberProperty); }
            set { SetValue(GosNumberProperty, value); }
        }

        public float FuelAddSummer
        {
            get { return (float)GetValue(FuelAddSummerProperty); }
            set { SetValue(FuelAddSummerProperty, value); }
        }
        
        public float FuelIdleSummer
        {
            get { return (float)GetValue(FuelIdleSummerProperty); }
            set { SetValue(FuelIdleSummerProperty, value); }
        }

        public float FuelMoveSummer
        {
            get { return (float)GetValue(FuelMoveSummerProperty); }
            set { SetValue(FuelMoveSummerProperty, value); }
        }

        public float FuelWorkSummer
        {
            get { return (float)GetValue(FuelWorkSummerProperty); }
            set { SetValue(FuelWorkSummerProperty, value); }
        }

        public float FuelAddWinter
        {
            get { return (float)GetValue(FuelAddWinterProperty); }
            set { SetValue(FuelAddWinterProperty, value); }
        }

        public float FuelIdleWinter
        {
            get { return (float)GetValue(FuelIdleWinterProperty); }
            set { SetValue(FuelIdleWinterProperty, value); }
        }

        public float FuelMoveWinter
        {
            get { return (float)GetValue(FuelMoveWinterProperty); }
            set { SetValue(FuelMoveWinterProperty, value); }
        }

        public float FuelWorkWinter
        {
            get { return (float)GetValue(FuelWorkWinterProperty); }
            set { SetValue(FuelWorkWinterProperty, value); }
        }

        /// <summary>
        /// The callback only ever sets this to true; it goes back to false only through the
        /// constructor or Refresh.
        /// </summary>
        public bool IsChanged { get; private set; }

        /// <summary>
        /// True only while the constructor copies values in; the callback returns early while it is
        /// set.
        /// </summary>
        private bool IsInit { get; set; }

        public Vehicle Vehicle { get; private set; }

        /// <summary>
        /// Static because WPF property metadata takes a static callback; the instance is recovered
        /// from d.
        /// </summary>
        private static void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VehicleFuelViewModel vm = d as VehicleFuelViewModel;
            if (vm == null || vm.IsInit)
                return;

             if (e.OldValue != e.NewValue && e.NewValue is float)
             {
                 vm.IsChanged = true;

                 // Only float values get here. For example, changing FuelIdleWinter from 1.5 to 2
                 // stores 2 in vehicle.FuelIdleWinter and sets IsChanged.
                 float value = (float) e.NewValue;

                 // Written directly to the wrapped entity; nothing in this model copies it again
                 // later.
                 Vehicle vehicle = vm.Vehicle;

                 switch (e.Property.Name)
                 {
                     case FuelAddSummerPropertyName:
                         vehicle.FuelAddSummer = value;
                         break;
                     case FuelIdleSummerPropertyName:
                         vehicle.FuelIdleSummer = value;
                         break;
                     case FuelMoveSummerPropertyName:
                         vehicle.FuelMoveSummer = value;
                         break;
                     case FuelWorkSummerPropertyName:
                         vehicle.FuelWorkSummer = value;
                         break;
                     case FuelAddWinterPropertyName:
                         vehicle.FuelAddWinter = value;
                         break;
                     case FuelIdleWinterPropertyName:
                         vehicle.FuelIdleWinter = value;
                         break;
                     case FuelMoveWinterPropertyName:
                         vehicle.FuelMoveWinter = value;
                         break;
                     case FuelWorkWinterPropertyName:
                         vehicle.FuelWorkWinter = value;
                         break;
                 }
             }
        }


    }
}
