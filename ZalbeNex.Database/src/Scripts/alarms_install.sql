CREATE TABLE [Messages] (
[Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
[VehicleGosNo] nvarchar,
[VehicleId] integer,
[DateTime] datetime,
[EventType] int,
[MessageText] nvarchar,
[PlaceAddress] nvarchar,
[Priority] int,
[ShowDialog] bit,
[RoutePoint] nvarchar
);
