/*
 * Converts between three views of a stored table: the Table value, a name string or object type
 * name, and the classes that hold its rows. Strings and object types come in through
 * GetTableByName and GetTableByObjectType. From a Table, GetTableBuisnessObjectType gives the
 * business class and GetTableDaoObjectType gives the storage class. Unmatched input falls back to
 * Table.Unknown, BusinessObject or EntityObject.
 */
namespace Scout.SystemTables
{
    using System;
    using BusinessObjects;
	using System.Linq;
	public static class TableExtension
	{
		/// <summary>
		/// Compares the string with each member's name, case-sensitively, and takes the first
		/// match. With no match, or a null string, FirstOrDefault yields default(Table), which is
		/// Unknown; "Drivers" gives Drivers but "drivers" gives Unknown.
		/// </summary>
		public static Table GetTableByName(this string tableName)
		{
			return Enum.GetValues(typeof(Table)).Cast<Table>().Where(item => item.ToString() == tableName).FirstOrDefault();
		}
		
		/// <summary>
		/// Matches only the short Type.Name, so the namespace is ignored and singular class names
		/// map to plural tables. It is not an extension method, and a null type throws on
		/// type.Name.
		/// </summary>
		public static Table GetTableByObjectType(Type type)
		{
			Table result;
			
			switch (type.Name)
			{
				case "Driver":
					result = Table.Drivers;
					break;
				case "Functionality":
					result = Table.Functionalities;
					break;
				case "Message":
					result = Table.Messages;
					break;
				case "Task":
					result = Table.Tasks;
					break;
				case "TaskCheckPoint":
					result = Table.TaskCheckPoints;
					break;
				case "TaskControlArea":
					result = Table.TaskControlAreas;
					break;
				case "Vehicle":
					result = Table.Vehicles;
					break;
				case "WayBill":
					result = Table.WayBills;
					break;
				case "WayBillFactPoint":
					result = Table.WayBillFactPoints;
					break;
				case "GeoZone":
					result = Table.GeoZones;
					break;
				case "GeoZoneGroup":
					result = Table.GeoZoneGroups;
					break;
				case "WayBillTask":
					result = Table.WayBillTasks;
					break;
				case "GeoPoint":
					result = Table.GeoPoints;
					break;
				// DbVersion has no case here, so its type, like any unlisted type, maps to
				// Unknown.
				default:
					result = Table.Unknown;
					break;
			}

			return result;
		}

		/// <summary>
		/// Unknown, and any value outside the enum such as (Table)99, fall back to the
		/// BusinessObject base type.
		/// </summary>
		public static Type GetTableBuisnessObjectType(this Table table)
		{

			switch (table)
			{
				case Table.DbVersion:
					// Qualified to pick the business class rather than the storage class of the
					// same name.
					return typeof (BusinessObjects.DbVersion);
				case Table.Drivers:
					return typeof (Driver);
				case Table.Functionalities:
					return typeof (Functionality);
				case Table.GeoZoneGroups:
					return typeof (GeoZoneGroup);
				case Table.GeoZones:
					return typeof (GeoZone);
				case Table.Messages:
					return typeof (Message);
				case Table.TaskCheckPoints:
					return typeof (TaskCheckPoint);
				case Table.TaskControlAreas:
					return typeof (TaskControlArea);
				case Table.Tasks:
					return typeof (Task);
				case Table.Unknown:
					return typeof (BusinessObject);
				case Table.Vehicles:
					return typeof (Vehicle);
				case Table.WayBills:
					return typeof (WayBill);
				case Table.WayBillFactPoints:
					return typeof (WayBillFactPoint);
				case Table.WayBillTasks:
					return typeof (WayBillTask);
				case Table.GeoPoints:
					return typeof (GeoPoint);
				default:
					return typeof (BusinessObject);
			}
		}
        
		/// <summary>
		/// The full name picks the storage class DbVersion rather than the business class of the same
		/// name; anything unlisted, Unknown included, falls back to EntityObject.
		/// </summary>
		public static Type GetTableDaoObjectType(this Table table)
		{
			switch (table)
			{
				case Table.DbVersion:
					return typeof (Scout.SystemTables.DbVersion);
				case Table.Drivers:
					// Storage classes bear the plural table names, unlike the singular business
					// classes.
					return typeof (Drivers);
				case Table.Functionalities:
					return typeof (Functionalities);
				case Table.GeoZoneGroups:
					return typeof (GeoZoneGroups);
				case Table.GeoZones:
					return typeof (GeoZones);
				case Table.Messages:
					return typeof (Messages);
				case Table.TaskCheckPoints:
					return typeof (TaskCheckPoints);
				case Table.TaskControlAreas:
					return typeof (TaskControlAreas);
				case Table.Tasks:
					return typeof (Tasks);
				case Table.Vehicles:
					return typeof (Vehicles);
				case Table.WayBills:
					return typeof (WayBills);
				case Table.WayBillFactPoints:
					return typeof (WayBillFactPoints);
				case Table.WayBillTasks:
					return typeof (WayBillTasks);
				case Table.GeoPoints:
					return typeof (GeoPoints);
				default:
					return typeof (System.Data.Objects.DataClasses.EntityObject);
			}
		}
	}
}
