namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.Base
{
    /// <summary>
    /// Names a view model within the editor: each one gets its own CurrentId when it is made (a vehicle's, by which its
    /// group's list finds it; a group's list keeps in it the vehicle chosen).
    /// </summary>
    public class ModelIdentity
    {
        private static int _lastId;

        public ModelIdentity()
        {
            CurrentId = ++_lastId;
        }

        public int CurrentId { get; set; }
    }
}
