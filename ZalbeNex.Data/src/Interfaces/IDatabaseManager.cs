/*
 * Contract of the data store the program works through. It has events for map zones that are
 * added, removed or changed, and in-memory lists of zone groups, event rules, notification
 * clients, vehicles, terminals, owners, trusted persons, stop places, groups and last track
 * points. Load methods return each kind as a list. Save, Update and Delete overloads take single
 * entities or lists. It also exposes the terminal database path, a changed flag, a way to switch
 * the data source, and a way to create vehicles for terminals.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Demo.Abstract;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Data.Interfaces
{
    public interface IDatabaseManager
    {
        event MapZoneEventHandler ZoneAdded;
        event MapZoneEventHandler ZoneRemoved;
        event MapZoneChangedEventHandler ZoneChanged;


        List<GeoZoneGroup> GeoZoneGroups { get; set; }
        List<GeoZoneEventRule> GeoZoneEventRules { get; set; }
        List<NotificationClient> NotificationClients { get; set; }

        List<Vehicle> Vehicles { get; set; }
        /// <summary>
        /// TerminalCollection reads Terminals in index order, and its Count caps how many terminals
        /// LoadTerminals takes.
        /// </summary>
        List<Terminal> Terminals { get; set; }
        List<VehicleInfo> VehicleInfos { get; set; }
        List<Owner> Owners { get; set; }
        List<TrustedPerson> TrustedPersons { get; set; }
        List<StopPlace> StopPlaces { get; set; }
        List<Group> Groups { get; set; }
        /// <summary>
        /// TerminalCollection.LoadTerminals gives each terminal its last point from this list. It
        /// finds the vehicle whose TerminalId equals the terminal's Id, then the track point whose
        /// VehicleId is that vehicle's Id.
        /// </summary>
        List<TrackPoint> LastData { get; set; }
 
        string TerminalDbPath { get; set; }

        bool IsDatabaseChanged { get; }

        List<GeoZone> LoadGeoZones();
        List<GeoPoint> LoadGeoPoints();
        List<GeoZoneGroup> LoadGeoZoneGroups();
        List<GeoZoneEventRule> LoadGeoZoneEventRules();
        List<Vehicle> LoadVehicles();
        List<VehicleInfo> LoadVehicleInfos();
        List<Terminal> LoadTerminals();
        List<Owner> LoadOwners();
        List<TrustedPerson> LoadTrustedPersons();
        List<StopPlace> LoadStopPlaces();
        List<Group> LoadGroups();
        List<TrackPoint> LoadLastData();

        GeoZoneGroup Save(GeoZoneGroup geoZoneGroup);
        Vehicle LoadVehicle(int id);
        Terminal LoadTerminal(int id);
        GeoZone Save(GeoZone geoZone);
        MonitoringObjectDao Save(MonitoringObjectDao mo);
        void Update(MonitoringObjectDao mo);

        void Update(List<Vehicle> vehicles);
        Group Save(Group g);
        void Update(Group g);
        void Update(GeoZone geoZone, bool isPloygone);
        void Update(object entity);
        void Delete(GeoZone geoZone);
        void Delete(GeoZoneGroup geoZoneGroup);
        void Delete(Group g);
        void Delete(MonitoringObjectDao mo);
        void UpdateLastData();
        void AddGeoZoneEventRule(GeoZoneEventRule geoZoneEventRule);

        void Delete(GeoPoint p);

        void Delete(GeoZoneEventRule geoZoneEventRule);
        /// <summary>
        /// For an argument whose static type is a specific entity, C# picks the more specific
        /// overload at compile time. Only arguments typed as object reach this one.
        /// </summary>
        void Save(object item);
        void Save(EventRuleVehicle item);
        void Delete(EventRuleVehicle item);
        void Delete(object item);

        void UpdateGeoZoneEventRules();
        
        void ChangeConfiguration(string dataSource);

        void CreateVehiclesForTerminals();

        string GetDbName();
    }
}
