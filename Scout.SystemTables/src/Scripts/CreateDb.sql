CREATE TABLE [DbVersion] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[Major] int,
[Minor] int,
[Build] int,
[Revision] int,
[Description] nvarchar
);
CREATE TABLE [Tables] (
[Id] tinyint NOT NULL PRIMARY KEY,
[Name] nvarchar NOT NULL
);
CREATE TABLE [HistoryChangeTypes] (
[Id] tinyint NOT NULL PRIMARY KEY,
[Name] nvarchar NOT NULL
);
CREATE TABLE [History] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[HistoryChangeType] tinyint NOT NULL,
[TableId] tinyint NOT NULL,
[ObjectId] uniqueidentifier NOT NULL,
[Date] datetime NOT NULL,
[ChangeLog] nvarchar NOT NULL,
[ChangeClientId] int NOT NULL,
[UniqueId] uniqueidentifier NOT NULL,
[UserHash] integer NOT NULL
);
CREATE TABLE [Functionalities] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[Name] nvarchar NOT NULL,
[IsDeleted] bit NOT NULL,
[UniqueId] uniqueidentifier NOT NULL
);
CREATE TABLE [Vehicles] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[GarageNumber] integer NOT NULL,
[GosNumber] nvarchar NOT NULL,
[Model] nvarchar NOT NULL,
[CarYear] integer NOT NULL,
[VIN] nvarchar NOT NULL,
[MotorNumber] nvarchar NOT NULL,
[BodyNumber] nvarchar NOT NULL,
[CarriageNumber] nvarchar NOT NULL,
[TrailerGosNumber] nvarchar NOT NULL,
[TrailerGarageNumber] integer NOT NULL,
[CurrentRun] integer NOT NULL,
[TerminalId] nvarchar NOT NULL,
[IsDeleted] bit NOT NULL,
[FunctionalityId] uniqueidentifier NOT NULL,
[UniqueId] uniqueidentifier NOT NULL,
[SerialId] nvarchar NOT NULL
);
CREATE TABLE [Drivers] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[Name] nvarchar NOT NULL,
[Sirname] nvarchar NOT NULL,
[FamilyName] nvarchar NOT NULL,
[BirthDate] datetime NOT NULL,
[Phone] nvarchar NOT NULL,
[AddPhone] nvarchar NOT NULL,
[HomeAddress] nvarchar NOT NULL,
[PassportData] nvarchar NOT NULL,
[DriverLicenseNumber] nvarchar NOT NULL,
[DriverClass] tinyint NOT NULL,
[CategoryType] nvarchar NOT NULL,
[Number] integer NOT NULL,
[Photo] nvarchar,
[Position] nvarchar NOT NULL,
[TeamName] nvarchar NOT NULL,
[IsDeleted] bit NOT NULL,
[UniqueId] uniqueidentifier NOT NULL
);
CREATE TABLE [DriverVehicles] (
[DriverId] uniqueidentifier NOT NULL,
[VechicleId] uniqueidentifier NOT NULL,
PRIMARY KEY ([DriverId], [VechicleId])
);
CREATE TABLE [MessageTypes] (
[Id] tinyint NOT NULL PRIMARY KEY
);
CREATE TABLE [Messages] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[Date] datetime NOT NULL,
[TypeId] tinyint NOT NULL,
[Note] nvarchar NOT NULL,
[Text] nvarchar NOT NULL,
[ObjectId] uniqueidentifier NOT NULL,
[UniqueId] uniqueidentifier NOT NULL
);
CREATE TABLE [Tasks] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[Description] nvarchar NOT NULL,
[IsOrder] bit NOT NULL,
[TimeTypeId] tinyint NOT NULL,
[IsDeleted] bit NOT NULL,
[UniqueId] uniqueidentifier NOT NULL
);
CREATE TABLE [TaskCheckPoints] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[TaskId] uniqueidentifier NOT NULL,
[GeoZoneId] uniqueidentifier,
[Position] integer NOT NULL,
[PlanTime] datetime NOT NULL,
[MinStopTime] integer NOT NULL,
[MaxStopTime] integer NOT NULL,
[NormalDelay] datetime NOT NULL,
[MaxDelay] datetime NOT NULL,
[NormalEarlier] datetime NOT NULL,
[MaxEarlier] datetime NOT NULL,
[UniqueId] uniqueidentifier NOT NULL
);
CREATE TABLE [TaskControlAreas] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[TaskId] uniqueidentifier NOT NULL,
[GeozoneId] uniqueidentifier NOT NULL,
[UniqueId] uniqueidentifier NOT NULL
);
CREATE TABLE [WayBillStatuses] (
[Id] tinyint NOT NULL PRIMARY KEY
);
CREATE TABLE [WayBillClosureTypes] (
[Id] tinyint NOT NULL PRIMARY KEY,
[Name] nvarchar NOT NULL
);
CREATE TABLE [WayBills] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[DriverId] uniqueidentifier NOT NULL,
[Name] nvarchar NOT NULL,
[StartTime] datetime NOT NULL,
[FinishTime] datetime NOT NULL,
[ClosureType] tinyint NOT NULL,
[ClosureConditions] tinyint NOT NULL,
[StatusId] tinyint NOT NULL,
[VechicleId] uniqueidentifier NOT NULL,
[ShiftNumber] nvarchar NOT NULL,
[IsDeleted] bit NOT NULL,
[Comments] nvarchar NOT NULL,
[WayBillDate] datetime NOT NULL,
[UniqueId] uniqueidentifier NOT NULL
);
CREATE TABLE [WayBillTasks] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[WaybillId] uniqueidentifier NOT NULL,
[TaskId] uniqueidentifier NOT NULL,
[TaskState] tinyint NOT NULL,
[Position] tinyint NOT NULL,
[UniqueId] uniqueidentifier NOT NULL
);
CREATE TABLE [WayBillFactPointStatuses] (
[Id] tinyint NOT NULL PRIMARY KEY,
[Name] nvarchar NOT NULL
);
CREATE TABLE [WayBillFactPoints] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[WaybillId] uniqueidentifier NOT NULL,
[TaskCheckPointId] uniqueidentifier NOT NULL,
[ActualTimeIn] datetime NOT NULL,
[ActualTimeOut] datetime NOT NULL,
[ParkingTime] integer NOT NULL,
[WayBillFactPointStatus] tinyint NOT NULL,
[UniqueId] uniqueidentifier NOT NULL,
[TaskId] uniqueidentifier NOT NULL
);
CREATE TABLE [GeoZoneGroups] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[Name] nvarchar NOT NULL,
[ZoomLevel] integer NOT NULL,
[IsVisible] smallint NOT NULL,
[AddressSearch] smallint NOT NULL,
[ArgbColor] integer NOT NULL,
[GroupId] integer NOT NULL,
[UniqueId] uniqueidentifier NOT NULL,
[IsDeleted] bit NOT NULL
);
CREATE TABLE [GeoZones] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[IdZoneGroup] uniqueidentifier NOT NULL,
[Name] nvarchar NOT NULL,
[ShapeType] tinyint NOT NULL,
[SouthLat] real NOT NULL,
[WestLon] real NOT NULL,
[NorthLat] real NOT NULL,
[EastLon] real NOT NULL,
[ZoomLevel] integer NOT NULL,
[SignatureZoomLevel] integer NOT NULL,
[IsVisible] smallint NOT NULL,
[AddressSearch] smallint NOT NULL,
[ArgbColor] integer NOT NULL,
[GroupId] integer NOT NULL,
[IsDeleted] bit NOT NULL,
[Comments] nvarchar NOT NULL,
[UniqueId] uniqueidentifier NOT NULL,
[Width] integer NOT NULL
);
CREATE TABLE [GeoPoints] (
[id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[GeoZoneId] uniqueidentifier NOT NULL,
[Lat] real NOT NULL,
[Lon] real NOT NULL,
[IsDeleted] bit NOT NULL,
[IsChanged] bit NOT NULL,
[UniqueId] uniqueidentifier NOT NULL,
[Position] integer NOT NULL
);
INSERT INTO [DbVersion] ([Major], [Minor], [Build], [Revision], [Description]) VALUES (1, 1, 1, 0, 'CreateDb');
INSERT INTO [Tables] ([Id], [Name]) VALUES (1, 'DbVersion');
INSERT INTO [Tables] ([Id], [Name]) VALUES (2, 'Drivers');
INSERT INTO [Tables] ([Id], [Name]) VALUES (3, 'Functionalities');
INSERT INTO [Tables] ([Id], [Name]) VALUES (4, 'Messages');
INSERT INTO [Tables] ([Id], [Name]) VALUES (5, 'Tasks');
INSERT INTO [Tables] ([Id], [Name]) VALUES (6, 'TaskCheckPoints');
INSERT INTO [Tables] ([Id], [Name]) VALUES (7, 'TaskControlAreas');
INSERT INTO [Tables] ([Id], [Name]) VALUES (8, 'Vehicles');
INSERT INTO [Tables] ([Id], [Name]) VALUES (9, 'WayBills');
INSERT INTO [Tables] ([Id], [Name]) VALUES (10, 'WayBillFactPoints');
INSERT INTO [Tables] ([Id], [Name]) VALUES (11, 'GeoZones');
INSERT INTO [Tables] ([Id], [Name]) VALUES (12, 'GeoZoneGroups');
INSERT INTO [Tables] ([Id], [Name]) VALUES (13, 'WayBillTasks');
INSERT INTO [Tables] ([Id], [Name]) VALUES (14, 'GeoPoints');
INSERT INTO [HistoryChangeTypes] ([Id], [Name]) VALUES (0, 'Add');
INSERT INTO [HistoryChangeTypes] ([Id], [Name]) VALUES (1, 'Edit');
INSERT INTO [HistoryChangeTypes] ([Id], [Name]) VALUES (2, 'Remove');
INSERT INTO [MessageTypes] ([Id]) VALUES (0);
INSERT INTO [MessageTypes] ([Id]) VALUES (1);
INSERT INTO [MessageTypes] ([Id]) VALUES (2);
INSERT INTO [MessageTypes] ([Id]) VALUES (3);
INSERT INTO [MessageTypes] ([Id]) VALUES (4);
