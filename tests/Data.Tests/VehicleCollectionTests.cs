/*
 * Checks that LoadVehicles takes groups and vehicles from a mocked database manager and names each
 * vehicle's group. Vehicle 2 has no group id, and vehicle 3 points at group 9, which the database
 * lacks. Both are expected to get the fallback group name, and the vehicles keep the database
 * order.
 */
using System.Collections.Generic;
using Moq;
using Xunit;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Vehicles;
using Dao = ZalbeNex.Database.DAO.Entities;

namespace Data.Tests
{
    public class VehicleCollectionTests
    {
        [Fact]
        public void VehiclesWithoutAGroupGetTheUndefinedGroup()
        {
            var database = new Mock<IDatabaseManager>();
            database.Setup(d => d.Groups).Returns(new List<Dao.Group> { new Dao.Group { Id = 7, Name = "Карьер" } });
            database.Setup(d => d.Vehicles).Returns(new List<Dao.Vehicle>
                {
                    new Dao.Vehicle { Id = 1, GosNumber = "А001АА", GroupId = 7 },
                    new Dao.Vehicle { Id = 2, GosNumber = "В002ВВ" },
                    new Dao.Vehicle { Id = 3, GosNumber = "С003СС", GroupId = 9 }
                });
            var vehicles = new VehicleCollection();

            vehicles.LoadVehicles(database.Object);

            Assert.Equal(3, vehicles.Count);
            Assert.Equal("Карьер", vehicles[0].GroupName);
            Assert.Equal("Без группы", vehicles[1].GroupName);
            Assert.Equal("Без группы", vehicles[2].GroupName);
        }
    }
}
