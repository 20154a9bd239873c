/*
 * Handler signature taking a sender and DatabaseUpdatedEventArgs, in the usual .NET event form.
 */
namespace Scout.SystemTables.Synchronization
{
	public delegate void DatabaseUpdatedDelegate(object sender, DatabaseUpdatedEventArgs e);
}
