using System.Collections.Generic;
using System.Linq;
using Program.Tests;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using ZalbeNex.ClientAccessService;
using ZalbeNex.Data;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using Xunit;

namespace Replication.Tests
{
    public class CalibrationTableTests
    {
        [Fact]
        public void TheServerGivesADevicesCalibrationTableFromTheProfileItKeeps()
        {
            // When `OwnProcess.Ran` returns true, this call of the test does nothing more.
            if (OwnProcess.Ran(this, nameof(TheServerGivesADevicesCalibrationTableFromTheProfileItKeeps)))
            {
                return;
            }
            using (var server = new StandInServer())
            {
                // The access services' factory asks for the program's database manager, which only Scout 4's needs.
                IoC.Container.RegisterFactory<IDatabaseManager>(container => null);
                var profile = new CurrentDataSettings { Host = "localhost", Login = "dispatcher", Password = "secret" };
                using (var service = AccessServiceFactory.CreateService(profile, new NetworkSettings(), new ServiceSettings { MainTcpPort = server.Port }))
                {
                    // terminal 1001's profile, its second analog input calibrated, kept by the server
                    var terminal = new Terminal { SerialNo = "1001", Profile = new DeviceProfile("1001", 8, 8, 1023) };
                    // Index 1 is the second analog input. Its three points map raw 0, 512 and 1023
                    // to 0, 40 and 80.
                    terminal.Profile.AnalogSensors[1].CalibrationPoints = new CalibrationPointCollection
                        {
                            new CalibrationPoint(0, 0), new CalibrationPoint(512, 40), new CalibrationPoint(1023, 80)
                        };
                    service.SaveDeviceProfiles(new List<Terminal> { terminal });

                    // The input is named by the sensor's `AIN`, not by its index in the
                    // collection.
                    var table = service.LoadDeviceCalibrationTable("1001", terminal.Profile.AnalogSensors[1].AIN);
                    // Keys are the raw readings and values the calibrated ones. Both are compared
                    // after sorting, so the result does not depend on enumeration order.
                    Assert.Equal(new[] { 0, 512, 1023 }, table.Keys.OrderBy(k => k));
                    Assert.Equal(new[] { 0, 40, 80 }, table.OrderBy(p => p.Key).Select(p => p.Value));
                    // none for a terminal whose profile the server does not keep
                    Assert.Empty(service.LoadDeviceCalibrationTable("1002", 1));
                }
            }
        }
    }
}
