/*
 * Three change kinds, Add, Edit and Remove, valued zero to two.
 */
namespace Scout.SystemTables.BusinessObjects
{
	public enum HistoryChangeType
	{
		Add,
		Edit,
		Remove
	}
}
