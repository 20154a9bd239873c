/*
 * Keeps a static table pairing business types with entity types and looks up the entity type for a
 * given business type. Only the Driver to Drivers pair is registered.
 */
using System;
using System.Collections.Generic;
using Scout.SystemTables.BusinessObjects;

namespace Scout.SystemTables.Mapper
{
    public class TypeMapper
    {
        private static List<TypeMapper> TypesMapperList = new List<TypeMapper>
            { 
                new TypeMapper(typeof(Driver), typeof(Drivers))
            };
        
        public TypeMapper(Type businessType, Type daoType)
        {
            this.BusinessType = businessType;
            this.DaoType = daoType;
        }
        public Type BusinessType { get; set; }
        public Type DaoType { get; set; }

        public static Type GetDaoType(Type businessObjectType)
        {
            foreach (TypeMapper t in TypesMapperList)
            {
                // Type equality is exact, so a subclass of Driver does not match the Driver entry.
                if (t.BusinessType == businessObjectType) return t.DaoType;
            }

            // Returned for every unregistered type and for a null argument.
            return typeof(BusinessObject);
        }
    }
}
