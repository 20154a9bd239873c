/*
 * Pairs of static Map overloads translate each entity row into its business object and back, and
 * C# overload resolution on the argument types picks the direction. Reading copies each column
 * into a fresh object, turning numeric type and status columns into enums, nullable columns into
 * defaults and differently named link columns into business names, and it starts child lists empty
 * for the caller to fill. Writing assigns business values onto an entity the caller already holds,
 * and except for WayBillTasks it leaves the entity's Id as loaded. DbVersion alone is written by
 * building a new entity.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using Scout.SystemTables.BusinessObjects;

namespace Scout.SystemTables.Mapper
{
    using DbVersion = Scout.SystemTables.BusinessObjects.DbVersion;
    using History = Scout.SystemTables.BusinessObjects.History;
    using Task = Scout.SystemTables.BusinessObjects.Task;

    /// <summary>
    /// Static two-way mapper between the Entity Framework entities (plural names, namespace
    /// Scout.SystemTables) and the business objects. Each Map(entity) builds a new business object; each Map(entity,
    /// businessObject) copies values into an existing entity so the ObjectContext keeps tracking
    /// it.
    /// </summary>
    public static class Mapper
    {
        /// <summary>
        /// Builds a GeoPoint; the key comes from the entity's lowercase id property, and the zone
        /// link comes from GeoZoneId, which the business object calls ZoneId.
        /// </summary>
        public static GeoPoint Map(GeoPoints daoGeoPoint)
        {
            var geoPoint = new GeoPoint
            {
                Id = daoGeoPoint.id,
                IsDeleted = daoGeoPoint.IsDeleted,
                Lat = daoGeoPoint.Lat,
                Lon = daoGeoPoint.Lon,
                IsChanged = daoGeoPoint.IsChanged,
                ZoneId = daoGeoPoint.GeoZoneId,
                UniqueId = daoGeoPoint.UniqueId,
                Position = daoGeoPoint.Position
            };
            return geoPoint;
        }

        /// <summary>
        /// Copies back every mapped field except the key, so the tracked row keeps its identity;
        /// ZoneId returns to the GeoZoneId column.
        /// </summary>
        public static void Map(GeoPoints daoGeoPoint, GeoPoint geoPoint)
        {
            daoGeoPoint.IsDeleted = geoPoint.IsDeleted;
            daoGeoPoint.Lat = geoPoint.Lat;
            daoGeoPoint.Lon = geoPoint.Lon;
            daoGeoPoint.IsChanged = geoPoint.IsChanged; 
            daoGeoPoint.GeoZoneId = geoPoint.ZoneId;
            daoGeoPoint.UniqueId = geoPoint.UniqueId;
            daoGeoPoint.Position = geoPoint.Position;
        }

        /// <summary>
        /// ArgbColor and ZoomLevel pass through explicit int casts on the way in; the write
        /// overload below assigns them back without a cast.
        /// </summary>
        public static GeoZoneGroup Map(GeoZoneGroups geoZoneGroup)
        {
            var result = new GeoZoneGroup
            {
                Id = geoZoneGroup.Id,
                AddressSearch = geoZoneGroup.AddressSearch,
                ArgbColor = (int)geoZoneGroup.ArgbColor,
                GroupId = geoZoneGroup.GroupId,
                IsVisible= geoZoneGroup.IsVisible,
                Name = geoZoneGroup.Name,
                ZoomLevel = (int)geoZoneGroup.ZoomLevel,
                UniqueId = geoZoneGroup.UniqueId,
                IsDeleted = geoZoneGroup.IsDeleted,
            };
            return result;
        }
        /// <summary>
        /// Writes the same fields the read overload fills, except Id.
        /// </summary>
        public static void Map(GeoZoneGroups daogeoZoneGroup, GeoZoneGroup geoZoneGroup)
        {
            daogeoZoneGroup.AddressSearch = geoZoneGroup.AddressSearch;
            daogeoZoneGroup.ArgbColor = geoZoneGroup.ArgbColor;
            daogeoZoneGroup.GroupId = geoZoneGroup.GroupId;
            daogeoZoneGroup.IsVisible = geoZoneGroup.IsVisible;
            daogeoZoneGroup.Name = geoZoneGroup.Name;
            daogeoZoneGroup.ZoomLevel = geoZoneGroup.ZoomLevel;
            daogeoZoneGroup.UniqueId = geoZoneGroup.UniqueId;
            daogeoZoneGroup.IsDeleted = geoZoneGroup.IsDeleted;           
        }

        /// <summary>
        /// The group link is stored as IdZoneGroup and exposed as GeoZoneGroupId. The bounding box
        /// (NorthLat, SouthLat, EastLon, WestLon) and Width travel with the zone, Width through an
        /// int cast.
        /// </summary>
        public static GeoZone Map(GeoZones geoZone)
        {
            var result = new GeoZone
            {
                Id = geoZone.Id,
                AddressSearch = geoZone.AddressSearch,
                ArgbColor = (int)geoZone.ArgbColor,
                Comments = geoZone.Comments,
                GroupId = geoZone.GroupId,
                GeoZoneGroupId = geoZone.IdZoneGroup,
                IsDeleted = geoZone.IsDeleted,
                IsVisible = geoZone.IsVisible,
                Name = geoZone.Name,
                ShapeType = geoZone.ShapeType,
                SignatureZoomLevel = geoZone.SignatureZoomLevel,
                ZoomLevel = geoZone.ZoomLevel,
                EastLon = geoZone.EastLon,
                NorthLat = geoZone.NorthLat,
                SouthLat = geoZone.SouthLat,
                WestLon = geoZone.WestLon,
                UniqueId = geoZone.UniqueId,
                Width = (int)geoZone.Width
            };
            return result;
        }

        /// <summary>
        /// Mirrors the read overload field for field except Id; GroupId is set last.
        /// </summary>
        public static void Map(GeoZones daogeoZone, GeoZone geoZone)
        {
            daogeoZone.AddressSearch = geoZone.AddressSearch;
            daogeoZone.ArgbColor = geoZone.ArgbColor;
            daogeoZone.Comments = geoZone.Comments;
            daogeoZone.IdZoneGroup = geoZone.GeoZoneGroupId;
            daogeoZone.IsDeleted = geoZone.IsDeleted;
            daogeoZone.IsVisible = geoZone.IsVisible;
            daogeoZone.Name = geoZone.Name;
            daogeoZone.ShapeType = geoZone.ShapeType;
            daogeoZone.SignatureZoomLevel = geoZone.SignatureZoomLevel;
            daogeoZone.ZoomLevel = geoZone.ZoomLevel;
            daogeoZone.EastLon = geoZone.EastLon;
            daogeoZone.NorthLat = geoZone.NorthLat;
            daogeoZone.SouthLat = geoZone.SouthLat;
            daogeoZone.WestLon = geoZone.WestLon;
            daogeoZone.UniqueId = geoZone.UniqueId;
            daogeoZone.Width = geoZone.Width;
            daogeoZone.GroupId = geoZone.GroupId;
        }

        /// <summary>
        /// Each nullable version part falls back to 0 when its column is null. Example: Major 2,
        /// Minor null, Build 7 and Revision null become 2, 0, 7 and 0.
        /// </summary>
        public static DbVersion Map(Scout.SystemTables.DbVersion daoVersion)
        {
            var version = new DbVersion()
            {
                Build = daoVersion.Build.HasValue ? daoVersion.Build.Value : 0,
                Id = daoVersion.Id,
                Description = daoVersion.Description,
                Major = daoVersion.Major.HasValue ? daoVersion.Major.Value : 0,
                Minor = daoVersion.Minor.HasValue ? daoVersion.Minor.Value : 0,
                Revision = daoVersion.Revision.HasValue ? daoVersion.Revision.Value : 0,
            };
            return version;
        }

        /// <summary>
        /// Unlike the other write overloads this one creates a new entity and copies Id as well. An
        /// object made with new is not tracked by any ObjectContext until the caller adds or
        /// attaches it.
        /// </summary>
        public static Scout.SystemTables.DbVersion Map(DbVersion version)
        {
            var daoVersion = new Scout.SystemTables.DbVersion()
            {
                Build = version.Build,
                Id = version.Id,
                Description = version.Description,
                Major = version.Major,
                Minor = version.Minor,
                Revision = version.Revision
            };
            return daoVersion;
        }

        /// <summary>
        /// Follows two navigation properties, HistoryChangeTypes and Tables, so both must be loaded
        /// or loadable; a null in either throws NullReferenceException. The table is resolved from
        /// the related row's Name through GetTableByName.
        /// </summary>
        public static History Map(Scout.SystemTables.History daoHistory)
        {
            var result = new History()
            {
                ChangeClientId = daoHistory.ChangeClientId,
                ChangeLog = daoHistory.ChangeLog,
                Date = daoHistory.Date,
                HistoryChangeType = Map(daoHistory.HistoryChangeTypes),
                Id = daoHistory.Id,
                ObjectId = daoHistory.ObjectId,
                Table = daoHistory.Tables.Name.GetTableByName(),
            };
            return result;
        }

        /// <summary>
        /// The change type is the related row's Id cast to the enum. An Id with no matching member
        /// still converts and gives an unnamed enum value instead of an error.
        /// </summary>
        public static HistoryChangeType Map(Scout.SystemTables.HistoryChangeTypes daoHistoryChangeType)
        {
            return (HistoryChangeType)daoHistoryChangeType.Id;
        }

        /// <summary>
        /// Key, times and links come straight from the columns, with WaybillId exposed as
        /// WayBillId.
        /// </summary>
        public static WayBillFactPoint Map(WayBillFactPoints wayBillFactPoints)
        {
            var result = new WayBillFactPoint
            {
                Id = wayBillFactPoints.Id,
                ActualTimeIn = wayBillFactPoints.ActualTimeIn,
                ActualTimeOut = wayBillFactPoints.ActualTimeOut,
                ParkingTime = wayBillFactPoints.ParkingTime,
                WayBillId = wayBillFactPoints.WaybillId,
                UniqueId = wayBillFactPoints.UniqueId,
                TaskId = wayBillFactPoints.TaskId,
                TaskCheckPointId = wayBillFactPoints.TaskCheckPointId
            };
            // Status is applied through SetStatusValue after construction rather than in the
            // initializer; the write overload reads it back from the Status property.
            result.SetStatusValue(wayBillFactPoints.WayBillFactPointStatus);
            return result;
        }

        /// <summary>
        /// Writes times, status and links back onto the tracked row; the entity's key is left as
        /// loaded.
        /// </summary>
        public static void Map(WayBillFactPoints daowayBillFactPoints, WayBillFactPoint wayBillFactPoints)
        {
            daowayBillFactPoints.ActualTimeIn = wayBillFactPoints.ActualTimeIn;
            daowayBillFactPoints.ActualTimeOut = wayBillFactPoints.ActualTimeOut;
            daowayBillFactPoints.ParkingTime = wayBillFactPoints.ParkingTime;
            daowayBillFactPoints.WayBillFactPointStatus = wayBillFactPoints.Status;
            daowayBillFactPoints.TaskCheckPointId = wayBillFactPoints.TaskCheckPointId;
            daowayBillFactPoints.UniqueId = wayBillFactPoints.UniqueId;
            daowayBillFactPoints.WaybillId = wayBillFactPoints.WayBillId;
            daowayBillFactPoints.TaskId = wayBillFactPoints.TaskId;
            daowayBillFactPoints.TaskCheckPointId = wayBillFactPoints.TaskCheckPointId;
        }

        /// <summary>
        /// ClosureConditions, ClosureType and StatusId are numeric columns cast straight to their
        /// enums. Messages and Tasks start as empty lists and are not read from related rows here,
        /// so the caller fills them. The vehicle link comes from the VechicleId column.
        /// </summary>
        public static WayBill Map(WayBills wayBill)
        {
            var result = new WayBill
            {
                Id = wayBill.Id,
                ClosureCondition = (WayBillClosureCondition) wayBill.ClosureConditions,
                ClosureType = (WayBillClosureType) wayBill.ClosureType,
                Comments = wayBill.Comments,
                FinishTime = wayBill.FinishTime,
                IsDeleted = wayBill.IsDeleted,
                Name = wayBill.Name,
                ShiftNumber = wayBill.ShiftNumber,
                StartTime = wayBill.StartTime,
                Status = (WayBillStatus) wayBill.StatusId,
                WayBillDate = wayBill.WayBillDate,
                Messages = new List<Message>(),
                Tasks = new List<WayBillTask>(),
                UniqueId = wayBill.UniqueId,
                DriverId = wayBill.DriverId,
                VehicleId = wayBill.VechicleId
            };
            return result;
        }

        /// <summary>
        /// Enums go back through byte casts, the inverse of the read casts, so each stored number
        /// is the enum value's underlying number. Id is not written.
        /// </summary>
        public static void Map(WayBills daowayBill, WayBill wayBill)
        {
            daowayBill.ClosureConditions = (byte)wayBill.ClosureCondition;
            daowayBill.ClosureType = (byte)wayBill.ClosureType;
            daowayBill.Comments = wayBill.Comments;
            daowayBill.DriverId = wayBill.DriverId;
            daowayBill.FinishTime = wayBill.FinishTime;
            daowayBill.IsDeleted = wayBill.IsDeleted;
            daowayBill.Name = wayBill.Name;
            daowayBill.ShiftNumber = wayBill.ShiftNumber;
            daowayBill.StartTime = wayBill.StartTime;
            daowayBill.StatusId = (byte)wayBill.Status;
            daowayBill.WayBillDate = wayBill.WayBillDate;
            daowayBill.UniqueId = wayBill.UniqueId;
            daowayBill.VechicleId = wayBill.VehicleId;
            daowayBill.DriverId = wayBill.DriverId;
        }

        /// <summary>
        /// Reads the zone link from the GeozoneId column into GeoZoneId, along with the task link
        /// and both keys.
        /// </summary>
        public static TaskControlArea Map(TaskControlAreas taskControlArea)
        {
            var result = new TaskControlArea
            {
                Id = taskControlArea.Id,
                GeoZoneId = taskControlArea.GeozoneId,
                UniqueId = taskControlArea.UniqueId,
                TaskId = taskControlArea.TaskId
            };
            return result;
        }

        /// <summary>
        /// Writes the zone and task links and UniqueId; Id stays as loaded.
        /// </summary>
        public static void Map(TaskControlAreas daoTaskControlArea, TaskControlArea taskControlArea)
        {
            daoTaskControlArea.GeozoneId = taskControlArea.GeoZoneId;
            daoTaskControlArea.UniqueId = taskControlArea.UniqueId;
            daoTaskControlArea.TaskId = taskControlArea.TaskId;
        }

        /// <summary>
        /// Vehicles starts as an empty list; the driver's vehicles are not loaded by this method.
        /// </summary>
        public static Driver Map(Drivers daoDriver)
        {
            var result = new Driver
            {
                AddPhone = daoDriver.AddPhone,
                BirthDate = daoDriver.BirthDate,
                DriverClass = daoDriver.DriverClass,
                DriverLicenseNumber = daoDriver.DriverLicenseNumber,
                Name = daoDriver.Name,
                Sirname = daoDriver.Sirname,
                FamilyName = daoDriver.FamilyName,
                HomeAddress = daoDriver.HomeAddress,
                Id = daoDriver.Id,
                IsDeleted = daoDriver.IsDeleted,
                Number = daoDriver.Number,
                PassportData = daoDriver.PassportData,
                Phone = daoDriver.Phone,
                Photo = daoDriver.Photo,
                Position = daoDriver.Position,
                TeamName = daoDriver.TeamName,
                Vehicles = new List<Vehicle>(),
                CategoryType = daoDriver.CategoryType,
                UniqueId = daoDriver.UniqueId
            };

            result.CategoryType = daoDriver.CategoryType;
         
            return result;
        }

        /// <summary>
        /// Every personal field, Photo included, goes back to the row; Id is not written.
        /// </summary>
        public static void Map(Drivers daoDriver, Driver driver)
        {
            daoDriver.AddPhone = driver.AddPhone;
            daoDriver.BirthDate = driver.BirthDate;
            daoDriver.DriverClass = driver.DriverClass;
            daoDriver.DriverLicenseNumber = driver.DriverLicenseNumber;
            daoDriver.Name = driver.Name;
            daoDriver.Sirname = driver.Sirname;
            daoDriver.FamilyName = driver.FamilyName;
            daoDriver.HomeAddress = driver.HomeAddress;
            daoDriver.IsDeleted = driver.IsDeleted;
            daoDriver.Number = driver.Number;
            daoDriver.PassportData = driver.PassportData;
            daoDriver.Phone = driver.Phone;
            daoDriver.Position = driver.Position;
            daoDriver.TeamName = driver.TeamName;
            daoDriver.CategoryType = driver.CategoryType;
            daoDriver.Photo = driver.Photo;
            daoDriver.UniqueId = driver.UniqueId;
        }

        /// <summary>
        /// The only overload here that accepts null: a null entity maps to null instead of throwing
        /// NullReferenceException.
        /// </summary>
        public static Functionality Map(Functionalities functionality)
        {
            if (functionality == null)
                return null;
            var result = new Functionality
            {
                Id = functionality.Id,
                Name = functionality.Name,
                UniqueId = functionality.UniqueId,
                IsDeleted = functionality.IsDeleted
            };
            return result;
        }

        /// <summary>
        /// Copies Name, UniqueId and IsDeleted; Id stays as loaded.
        /// </summary>
        public static void Map(Functionalities daoFunctionalities, Functionality functionality)
        {
            daoFunctionalities.Name = functionality.Name;
            daoFunctionalities.UniqueId = functionality.UniqueId;
            daoFunctionalities.IsDeleted = functionality.IsDeleted;
        }

        /// <summary>
        /// TypeId is cast to MessageType; Date, texts and ObjectId are copied unchanged.
        /// </summary>
        public static Message Map(Messages message)
        {
            var result = new Message()
            {
                Id = message.Id,
                Date = message.Date,
                MessageType = (MessageType)message.TypeId,
                Note = message.Note,
                Text = message.Text,
                UniqueId = message.UniqueId,
                ObjectId = message.ObjectId
            };
            return result;
        }

        /// <summary>
        /// MessageType returns to TypeId through a byte cast that matches the read cast.
        /// </summary>
        public static void Map(Messages daomessage, Message message)
        {
            daomessage.Date = message.Date;
            daomessage.TypeId = (byte)message.MessageType;
            daomessage.Note = message.Note;
            daomessage.Text = message.Text;
            daomessage.UniqueId = message.UniqueId;
            daomessage.ObjectId = message.ObjectId;
        }

        /// <summary>
        /// TimeTypeId becomes TaskTimeType through a direct enum cast.
        /// </summary>
        public static Task Map(Tasks task)
        {
            var result = new Task()
            {
                Id = task.Id,
                Description = task.Description,
                IsDeleted = task.IsDeleted,
                IsOrder = task.IsOrder,
                TimeType = (TaskTimeType)task.TimeTypeId,
                UniqueId = task.UniqueId
            };
            // The list is empty, not the task's stored check points; the caller fills it.
            result.TaskCheckPoints = new List<TaskCheckPoint>();
            return result;
        }

        public static void Map(Tasks daotask, Task task)
        {
            daotask.Description = task.Description;
            daotask.IsDeleted = task.IsDeleted;
            daotask.IsOrder = task.IsOrder;
            daotask.TimeTypeId = (byte)task.TimeType;
            daotask.UniqueId = task.UniqueId;
        }

        /// <summary>
        /// Stop times are stored as raw tick counts and copied as numbers, while the four delay and
        /// earlier tolerances are DateTime columns whose Ticks serve as the duration. Example: a
        /// NormalDelay five minutes after DateTime.MinValue has 3,000,000,000 ticks, which is five
        /// minutes. A null GeoZoneId becomes Guid.Empty.
        /// </summary>
        public static TaskCheckPoint Map(TaskCheckPoints taskCheckPoint)
        {
            var result = new TaskCheckPoint()
            {
                Id = taskCheckPoint.Id,
                MaxStopTimeTicks = taskCheckPoint.MaxStopTime,
                MinStopTimeTicks = taskCheckPoint.MinStopTime,
                NormalDelayTicks = taskCheckPoint.NormalDelay.Ticks,
                MaxDelayTicks = taskCheckPoint.MaxDelay.Ticks,
                NormalEarlierTicks = taskCheckPoint.NormalEarlier.Ticks,
                MaxEarlierTicks = taskCheckPoint.MaxEarlier.Ticks,
                PlanTime = taskCheckPoint.PlanTime,
                Position = taskCheckPoint.Position,
                TaskId = taskCheckPoint.TaskId,
                UniqueId = taskCheckPoint.UniqueId,
                GeoZoneId = taskCheckPoint.GeoZoneId.HasValue ? taskCheckPoint.GeoZoneId.Value : Guid.Empty,
            };
            return result;
        }

        /// <summary>
        /// Reverses the encoding: durations go back as tick counts or as new DateTime(ticks). A
        /// negative tick count makes the DateTime constructor throw ArgumentOutOfRangeException
        /// after the stop times and GeoZoneId have already been written, leaving the entity partly
        /// updated.
        /// </summary>
        public static void Map(TaskCheckPoints daoTaskCheckPoint, TaskCheckPoint taskCheckPoint)
        {
            daoTaskCheckPoint.MaxStopTime = taskCheckPoint.MaxStopTime.Ticks;
            daoTaskCheckPoint.MinStopTime = taskCheckPoint.MinStopTime.Ticks;
            daoTaskCheckPoint.GeoZoneId = taskCheckPoint.GeoZoneId;
            daoTaskCheckPoint.NormalDelay = new DateTime(taskCheckPoint.NormalDelay.Ticks);
            daoTaskCheckPoint.MaxDelay = new DateTime(taskCheckPoint.MaxDelay.Ticks);
            daoTaskCheckPoint.NormalEarlier = new DateTime(taskCheckPoint.NormalEarlier.Ticks);
            daoTaskCheckPoint.MaxEarlier = new DateTime(taskCheckPoint.MaxEarlier.Ticks);
            daoTaskCheckPoint.PlanTime = taskCheckPoint.PlanTime;
            daoTaskCheckPoint.Position = taskCheckPoint.Position;
            daoTaskCheckPoint.TaskId = taskCheckPoint.TaskId;
            daoTaskCheckPoint.UniqueId = taskCheckPoint.UniqueId;
            daoTaskCheckPoint.GeoZoneId = taskCheckPoint.GeoZoneId;
        }

        /// <summary>
        /// The Functionality reference is not filled here; only the write overload touches it,
        /// through FunctionalityId.
        /// </summary>
        public static Vehicle Map(Vehicles vehicle)
        {
            var result = new Vehicle()
            {
                Id = vehicle.Id,
                BodyNumber = vehicle.BodyNumber,
                CarriageNumber = vehicle.CarriageNumber,
                CarYear = vehicle.CarYear,
                CurrentRun = vehicle.CurrentRun,
                GarageNumber = vehicle.GarageNumber,
                GosNumber = vehicle.GosNumber,
                IsDeleted = vehicle.IsDeleted,
                Model = vehicle.Model,
                MotorNumber = vehicle.MotorNumber,
                TerminalId = vehicle.TerminalId,
                TrailerGarageNumber = vehicle.TrailerGarageNumber,
                TrailerGosNumber = vehicle.TrailerGosNumber,
                VIN = vehicle.VIN,
                UniqueId = vehicle.UniqueId,
                SerialId = vehicle.SerialId
            };
            return result;
        }

        public static void Map(Vehicles daovehicle, Vehicle vehicle)
        {
            daovehicle.BodyNumber = vehicle.BodyNumber;
            daovehicle.CarriageNumber = vehicle.CarriageNumber;
            daovehicle.CarYear = vehicle.CarYear;
            daovehicle.CurrentRun = vehicle.CurrentRun;
            // A vehicle with no Functionality stores Guid.Empty; otherwise the link is the
            // Functionality's UniqueId, not its numeric Id.
            daovehicle.FunctionalityId = vehicle.Functionality == null ? Guid.Empty : vehicle.Functionality.UniqueId;
            daovehicle.GarageNumber = vehicle.GarageNumber;
            daovehicle.GosNumber = vehicle.GosNumber;
            daovehicle.IsDeleted = vehicle.IsDeleted;
            daovehicle.Model = vehicle.Model;
            daovehicle.MotorNumber = vehicle.MotorNumber;
            daovehicle.TerminalId = vehicle.TerminalId;
            daovehicle.TrailerGarageNumber = vehicle.TrailerGarageNumber;
            daovehicle.TrailerGosNumber = vehicle.TrailerGosNumber;
            daovehicle.VIN = vehicle.VIN;
            daovehicle.UniqueId = vehicle.UniqueId;
            daovehicle.SerialId = vehicle.SerialId;
        }


        /// <summary>
        /// Unlike the other write overloads this one also copies Id onto the entity.
        /// AssociatedTaskId goes to TaskId and WayBillId to WaybillId, and TaskState goes back as a
        /// byte.
        /// </summary>
        public static void Map(Scout.SystemTables.WayBillTasks daotask, WayBillTask task)
        {
            daotask.Id = task.Id;
            daotask.TaskState = (byte)task.TaskState;
            daotask.UniqueId = task.UniqueId;

            daotask.TaskId = task.AssociatedTaskId;
            daotask.WaybillId = task.WayBillId;
            daotask.Position = task.Position;
        }

        /// <summary>
        /// AssociatedTaskId is read from the TaskId column, the inverse of the write overload
        /// above.
        /// </summary>
        public static WayBillTask Map(Scout.SystemTables.WayBillTasks daotask)
        {
            // A stored TaskState of 0 is read as TaskState.Planned, so a row saved with no state
            // comes back as Planned rather than as the enum's zero value. Saving writes the actual
            // enum byte back, so a round trip can turn 0 into Planned's value.
            var result = new WayBillTask
            {
                AssociatedTaskId = daotask.TaskId,
                TaskState = (TaskState)(daotask.TaskState == 0 ? (byte)TaskState.Planned : daotask.TaskState),
                Id = daotask.Id,
                UniqueId = daotask.UniqueId,
                WayBillId = daotask.WaybillId,
                Position = daotask.Position
            };
            return result;
        }

    }
}
