/* The address database (SQLite): settlements with their bounds and centre, their streets, the streets' buildings,
   and the database's description (its bounds and whether it holds buildings, SettlementsFlag 0, or settlements only).
   GeocodingManager and AddressDbForm read the columns by position, in the order given here. */
CREATE TABLE Settlements (SettlementId INTEGER PRIMARY KEY AUTOINCREMENT, Text VARCHAR(100), Lat1 REAL, Lon1 REAL, Lat2 REAL, Lon2 REAL, LatCx REAL, LonCx REAL);
CREATE TABLE Streets (StreetId INTEGER PRIMARY KEY AUTOINCREMENT, Text VARCHAR(100), SettlmentId INTEGER REFERENCES Settlements (SettlementId));
CREATE TABLE Buildings (BuildingId INTEGER PRIMARY KEY AUTOINCREMENT, Text VARCHAR(100), StreetId INTEGER REFERENCES Streets (StreetId), Lat REAL, Lon REAL);
CREATE TABLE Description (DescId INTEGER PRIMARY KEY AUTOINCREMENT, MapName VARCHAR(100), Lat1 REAL, Lon1 REAL, Lat2 REAL, Lon2 REAL, SettlementsFlag INTEGER);
CREATE INDEX IX_Settlements_Text ON Settlements (Text);
CREATE INDEX IX_Settlements_Centre ON Settlements (LatCx, LonCx);
CREATE INDEX IX_Streets_Text ON Streets (Text, SettlmentId);
CREATE INDEX IX_Buildings_Place ON Buildings (Lat, Lon);
