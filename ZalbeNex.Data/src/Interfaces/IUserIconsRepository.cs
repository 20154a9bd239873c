namespace ZalbeNex.Data.Interfaces
{
	/// <summary>
	/// Maps vehicle ids to icon names for the moving and stopped states.
	/// </summary>
	public interface IUserIconsRepository
	{
		/// <summary>
		/// Возвращает имя иконки машины в движении
		/// </summary>
		/// <param name="vehicleId"> номер машины </param>
		string GetVehicleMoveIconName(int vehicleId);

		/// <summary>
		/// Возвращает имя иконки машины в стоянии
		/// </summary>
		/// <param name="vehicleId"> номер машины </param>
		string GetVehicleStopIconName(int vehicleId);

		/// <summary>
		/// Names of the default icons for moving and stopped vehicles.
		/// </summary>
		string DefaultMoveImageName { get; }
		string DefaultStopImageName { get; }

		/// <summary>
		/// isMoveIcon picks the icon to replace: true for moving, false for stopped.
		/// </summary>
		void UpdateVehicleIcon(int vehicleId, string iconName, bool isMoveIcon);
	}
}
