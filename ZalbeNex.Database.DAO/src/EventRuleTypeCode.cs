namespace ZalbeNex.Database.DAO.Entities
{
    /// <summary>
    /// Stored in EventRuleType as an int, numbered from 0 in the order listed; a new member must go
    /// at the end so stored values keep their meaning.
    /// </summary>
    public enum EventRuleTypeCode : int
    {
        /// <summary>
        /// Правило события --- геозона
        /// </summary>
        GeoZone,     
        /// <summary>
        /// Правило события --- датчики
        /// </summary>
        Sensor,      
        /// <summary>
        /// Правило события --- остановка/стоянка
        /// </summary>
        StopControl, 
        /// <summary>
        /// Правило события --- слив/заправка топлива
        /// </summary>
        FuelControl, 
        /// <summary>
        /// Правило задержки связи со спутниками ГЛОНАСС/GPS 
        /// </summary>
        SatelliteControl
    }
    
    /// <summary>
    /// Stored in ZoneActionRegion as an int starting from 0, so the order of the members must not
    /// change.
    /// </summary>
    public enum ZoneActionRegionCode : int
    {
        /// <summary>
        /// Действие везде
        /// </summary>
        Everywhere,
        /// <summary>
        /// Действие только в выбранных геозонах
        /// </summary>
        OnlyInZones,
        /// <summary>
        /// Действие за пределами геозоны (кроме выбранных)
        /// </summary>
        ExcludeZones
    }
  
}
