using System.Windows.Input;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor
{
    /// <summary>
    /// Набор команд, которые передаются в один из дочерних элементов коллекции Vehicles
    /// дочернему элементу следует для инициации команд использовать ссылку, 
    /// что бы избежать копирования объектов типа этого класса множество раз при создании objects
    /// </summary>
    public class VehicleCommands
    {
        /// <summary>
        /// Every row the wizard creates holds this same instance. Reassigning a command here
        /// changes it for all of those rows.
        /// </summary>
        public ICommand ViewCommand { get; set; }
        
        public ICommand SaveCommand { get; set; }
        
        public ICommand UndoCommand { get; set; }
    }
}
