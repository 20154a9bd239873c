using System;
using System.IO;
using System.Linq;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Repository;
using Xunit;

namespace SystemTables.Tests
{
    public class RepositoryTests
    {
        [Fact]
        public void Smoke()
        {
            var firm = Guid.NewGuid();
            var file = RepositoryFactory.GetDbNameByFirmGuid(firm);
            try
            {
                var vehicle = new Vehicle { GosNumber = "A123BC" };
                var driver = new Driver { Name = "Ivan", FamilyName = "Petrov", BirthDate = new DateTime(1980, 5, 1) };
                driver.Vehicles.Add(vehicle);
                driver.FillVehivleGuids();
                using (var factory = new RepositoryFactory(firm))
                {
                    factory.GetVehicleRepository().WriteObject(vehicle, 7);
                    factory.GetDriverRepository().WriteObject(driver, 7);
                }
                using (var factory = new RepositoryFactory(firm))
                {
                    var read = factory.GetDriverRepository().GetObjectById(driver.UniqueId);
                    Assert.NotNull(read);
                    Assert.Equal("Petrov", read.FamilyName);
                    Assert.Equal("A123BC", read.Vehicles.Single().GosNumber);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
