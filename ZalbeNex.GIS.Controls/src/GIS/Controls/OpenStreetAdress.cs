/*
 * Builds a fixed, in-memory catalogue of Russian regional OpenStreetMap extracts, each described
 * by a display name, a download address, an enabled flag and a last-update time.
 * OpenStreetAdressDb is a plain mutable record with no validation or behaviour of its own, and
 * OpenStreetHelper is a stateless factory that fills a list of these records from literals.
 * Nothing here downloads, decompresses or stores data; the catalogue only describes where the
 * .osm.bz2 archives are. Each call to GetDatabaseList builds fresh objects, so callers can flip
 * flags or stamp times on the result without changing what the next call returns.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.GIS.Controls
{
    /// <summary>
    /// Mutable description of one regional extract. All four members are auto-properties with
    /// public setters and no checks, so any value, including null for the strings, is accepted.
    /// Within this file its only source is GetDatabaseList, which sets all four members on every
    /// instance it creates.
    /// </summary>
    public class OpenStreetAdressDb
    {
        /// <summary>
        /// Human-readable region name in Russian, used as display text. The catalogue stores the
        /// full official form, such as "автономный округ", even where the trailing code comment
        /// uses a shorter one. Nothing enforces uniqueness, so two records could share a name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Time the extract was last refreshed. Every catalogue entry starts at DateTime.MinValue,
        /// the earliest representable DateTime, so any real timestamp compares as later; for
        /// example, a time taken at a download would satisfy LastUpdate &lt; thatTime for a fresh
        /// entry.
        /// </summary>
        public DateTime LastUpdate { get; set; }
        /// <summary>
        /// Whether the region is selected for use. The auto-property already defaults to false, and
        /// every catalogue entry also sets false explicitly, so a freshly returned list has nothing
        /// enabled until a caller changes it.
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// Absolute address of the region's bzip2-compressed OSM XML dump, kept as a plain string
        /// rather than a Uri. Catalogue values follow one pattern: a shared directory path plus
        /// "RU-", the region code and ".osm.bz2", so the code in the file name is what tells
        /// regions apart.
        /// </summary>
        public string Url { get; set; }
    }

    /// <summary>
    /// Static-only helper with no fields, so calls to it share no state and need no setup or
    /// ordering. The class itself is not declared static, so it can still be instantiated, though
    /// an instance offers nothing beyond the static method.
    /// </summary>
    public class OpenStreetHelper
    {
        /// <summary>
        /// Returns the complete regional catalogue as a new List on every call, built from literals
        /// with no I/O. Because new objects are created each time, edits a caller makes to the list
        /// or its items never leak into later results. An empty or partial list cannot occur: the
        /// result always holds the same fixed set of entries, in the same order.
        /// </summary>
        public static List<OpenStreetAdressDb> GetDatabaseList()
        {
            // Entries appear in alphabetical order of the region code in their Url (AD, AL, ALT,
            // AMU, … YAR, YEV, ZAB), not in order of their Russian names; for example, Чечня (CE)
            // comes right after Бурятия (BU). Keep that order when inserting a region so that
            // index-based consumers and visual lists stay predictable. Each entry repeats the same
            // four-property initializer, changing only Name, the trailing comment and the code in
            // the Url.
            var ret = new List<OpenStreetAdressDb>
                {
                    new OpenStreetAdressDb //Адыгея
                        {
                            // Every entry repeats Enabled = false and LastUpdate =
                            // DateTime.MinValue, so a caller can treat any entry it has not
                            // touched as not selected and never updated. When adding a region,
                            // copy this block and change only Name and the region code at the end
                            // of Url.
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Адыгея",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-AD.osm.bz2"
                        },
                    new OpenStreetAdressDb //Алтай
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Алтай",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-AL.osm.bz2"
                        },
                    new OpenStreetAdressDb //Алтайский край
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Алтайский край",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-ALT.osm.bz2"
                        },
                    new OpenStreetAdressDb //Амурская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Амурская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-AMU.osm.bz2"
                        },
                    new OpenStreetAdressDb //Архангельская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Архангельская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-ARK.osm.bz2"
                        },
                    new OpenStreetAdressDb //Астраханская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Астраханская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-AST.osm.bz2"
                        },
                    new OpenStreetAdressDb //Башкирия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Башкирия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-BA.osm.bz2"
                        },
                    new OpenStreetAdressDb //Белгородская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Белгородская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-BEL.osm.bz2"
                        },
                    new OpenStreetAdressDb //Брянская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Брянская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-BRY.osm.bz2"
                        },
                    new OpenStreetAdressDb //Бурятия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Бурятия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-BU.osm.bz2"
                        },
                    new OpenStreetAdressDb //Чечня
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Чечня",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-CE.osm.bz2"
                        },
                    new OpenStreetAdressDb //Челябинская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Челябинская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-CHE.osm.bz2"
                        },
                    new OpenStreetAdressDb //Чукотский АО
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Чукотский автономный округ",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-CHU.osm.bz2"
                        },
                    new OpenStreetAdressDb //Чувашия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Чувашия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-CU.osm.bz2"
                        },
                    new OpenStreetAdressDb //Дагестан
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Дагестан",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-DA.osm.bz2"
                        },
                    new OpenStreetAdressDb // Ингушетия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Ингушетия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-IN.osm.bz2"
                        },
                    new OpenStreetAdressDb //Иркутская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Иркутская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-IRK.osm.bz2"
                        },
                    new OpenStreetAdressDb //Ивановская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Ивановская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-IVA.osm.bz2"
                        },
                    new OpenStreetAdressDb //Камчатский край
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Камчатский край",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KAM.osm.bz2"
                        },
                    new OpenStreetAdressDb //Кабардино-Балкария
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Кабардино-Балкария",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KB.osm.bz2"
                        },
                    new OpenStreetAdressDb //Карачаево-Черкессия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Карачаево-Черкессия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KC.osm.bz2"
                        },
                    new OpenStreetAdressDb //Краснодарский край
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Краснодарский край",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KDA.osm.bz2"
                        },
                    new OpenStreetAdressDb //Кемеровская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Кемеровская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KEM.osm.bz2"
                        },
                    new OpenStreetAdressDb //Калининградская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Калининградская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KGD.osm.bz2"
                        },
                    new OpenStreetAdressDb //Курганская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Курганская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KGN.osm.bz2"
                        },
                    new OpenStreetAdressDb //Хабаровский край
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Хабаровский край",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KHA.osm.bz2"
                        },
                    new OpenStreetAdressDb //Ханты-Мансийский АО
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Ханты-Мансийский автономный округ",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KHM.osm.bz2"
                        },
                    new OpenStreetAdressDb //Кировская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Кировская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KIR.osm.bz2"
                        },
                    new OpenStreetAdressDb //Хакасия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Хакасия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KK.osm.bz2"
                        },
                    new OpenStreetAdressDb //Калмыкия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Калмыкия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KL.osm.bz2"
                        },
                    new OpenStreetAdressDb //Калужская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Калужская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KLU.osm.bz2"
                        },
                    new OpenStreetAdressDb //Коми
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Коми",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KO.osm.bz2"
                        },
                    new OpenStreetAdressDb //Костромская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Костромская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KOS.osm.bz2"
                        },
                    new OpenStreetAdressDb //Карелия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Карелия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KR.osm.bz2"
                        },
                    new OpenStreetAdressDb //Курская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Курская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KRS.osm.bz2"
                        },
                    new OpenStreetAdressDb //Красноярский край
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Красноярский край",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-KYA.osm.bz2"
                        },
                    new OpenStreetAdressDb //Ленинградская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Ленинградская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-LEN.osm.bz2"
                        },
                    new OpenStreetAdressDb //Липецкая область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Липецкая область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-LIP.osm.bz2"
                        },
                    new OpenStreetAdressDb //Магаданская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Магаданская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-MAG.osm.bz2"
                        },
                    new OpenStreetAdressDb //Марий Эл
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Марий Эл",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-ME.osm.bz2"
                        },
                    new OpenStreetAdressDb //Мордовия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Мордовия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-MO.osm.bz2"
                        },
                    new OpenStreetAdressDb //Московская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Московская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-MOS.osm.bz2"
                        },
                    new OpenStreetAdressDb //Москва
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Москва",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-MOW.osm.bz2"
                        },
                    new OpenStreetAdressDb //Мурманская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Мурманская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-MUR.osm.bz2"
                        },
                    new OpenStreetAdressDb //Ненецкий АО
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Ненецкий автономный округ",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-NEN.osm.bz2"
                        },
                    new OpenStreetAdressDb //Новгородская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Новгородская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-NGR.osm.bz2"
                        },
                    new OpenStreetAdressDb //Нижегородская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Нижегородская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-NIZ.osm.bz2"
                        },
                    new OpenStreetAdressDb //Новосибирская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Новосибирская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-NVS.osm.bz2"
                        },
                    new OpenStreetAdressDb //Омская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Омская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-OMS.osm.bz2"
                        },
                    new OpenStreetAdressDb //Оренбургская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Оренбургская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-ORE.osm.bz2"
                        },
                    new OpenStreetAdressDb //Орловская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Орловская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-ORL.osm.bz2"
                        },
                    new OpenStreetAdressDb //Пермский край
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Пермский край",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-PER.osm.bz2"
                        },
                    new OpenStreetAdressDb //Пензенская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Пензенская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-PNZ.osm.bz2"
                        },
                    new OpenStreetAdressDb //Приморский край
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Приморский край",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-PRI.osm.bz2"
                        },
                    new OpenStreetAdressDb //Псковская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Псковская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-PSK.osm.bz2"
                        },
                    new OpenStreetAdressDb //Ростовская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Ростовская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-ROS.osm.bz2"
                        },
                    new OpenStreetAdressDb //Рязанская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Рязанская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-RYA.osm.bz2"
                        },
                    new OpenStreetAdressDb //Якутия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Якутия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-SA.osm.bz2"
                        },
                    new OpenStreetAdressDb //Сахалинская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Сахалинская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-SAK.osm.bz2"
                        },
                    new OpenStreetAdressDb //Самарская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Самарская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-SAM.osm.bz2"
                        },
                    new OpenStreetAdressDb //Саратовская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Саратовская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-SAR.osm.bz2"
                        },
                    new OpenStreetAdressDb //Северная Осетия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Северная Осетия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-SE.osm.bz2"
                        },
                    new OpenStreetAdressDb //Смоленская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Смоленская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-SMO.osm.bz2"
                        },
                    new OpenStreetAdressDb //Санкт-Петербург
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Санкт-Петербург",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-SPE.osm.bz2"
                        },
                    new OpenStreetAdressDb //Ставропольский край
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Ставропольский край",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-STA.osm.bz2"
                        },
                    new OpenStreetAdressDb //Свердловская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Свердловская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-SVE.osm.bz2"
                        },
                    new OpenStreetAdressDb //Татарстан
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Татарстан",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-TA.osm.bz2"
                        },
                    new OpenStreetAdressDb //Тамбовская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Тамбовская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-TAM.osm.bz2"
                        },
                    new OpenStreetAdressDb //Томская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Томская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-TOM.osm.bz2"
                        },
                    new OpenStreetAdressDb //Тульская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Тульская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-TUL.osm.bz2"
                        },
                    new OpenStreetAdressDb //Тверская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Тверская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-TVE.osm.bz2"
                        },
                    new OpenStreetAdressDb //Тува
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Тува",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-TY.osm.bz2"
                        },
                    new OpenStreetAdressDb //Тюменская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Тюменская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-TYU.osm.bz2"
                        },
                    new OpenStreetAdressDb //Удмуртия
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Удмуртия",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-UD.osm.bz2"
                        },
                    new OpenStreetAdressDb //Ульяновская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Ульяновская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-ULY.osm.bz2"
                        },
                    new OpenStreetAdressDb //Волгоградская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Волгоградская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-VGG.osm.bz2"
                        },
                    new OpenStreetAdressDb //Владимирская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Владимирская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-VLA.osm.bz2"
                        },
                    new OpenStreetAdressDb //Вологодская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Вологодская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-VLG.osm.bz2"
                        },
                    new OpenStreetAdressDb //Воронежская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Воронежская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-VOR.osm.bz2"
                        },
                    new OpenStreetAdressDb //ЯНАО
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Ямало-Ненецкий автономный округ",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-YAN.osm.bz2"
                        },
                    new OpenStreetAdressDb //Ярославская область
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Ярославская область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-YAR.osm.bz2"
                        },
                    new OpenStreetAdressDb //Еврейская АО
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Еврейская автономная область",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-YEV.osm.bz2"
                        },
                    new OpenStreetAdressDb //Забайкальский край
                        {
                            Enabled = false,
                            LastUpdate = DateTime.MinValue,
                            Name = "Забайкальский край",
                            Url =
                                "http://data.gis-lab.info/osm_dump/dump/latest/RU-ZAB.osm.bz2"
                        }
                };

            // Ownership of the list passes to the caller; no reference is kept here, so sorting,
            // filtering or clearing it has no effect on any other caller or on later calls.
            return ret;
        }
    }
}
