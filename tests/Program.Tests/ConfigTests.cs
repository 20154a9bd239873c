/*
 * Checks three things about Config. Reloading without a file writes one, with DatabasePath null
 * and VehicleIconsScale 1.5. A saved database path, server type and user come back after Reload.
 * The server type, set as TcpIp, is expected back as Remote.
 */
using System.IO;
using ZalbeNex.Common;
using ZalbeNex.Core;
using ZalbeNex.Core.Login;
using ZalbeNex.Database;
using Xunit;

namespace Program.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void SettingsAreSavedAndReadBackWithDefaultsWhenTheFileIsAbsent()
        {
            // The body runs only when OwnProcess.Ran returns false.
            if (OwnProcess.Ran(this, nameof(SettingsAreSavedAndReadBackWithDefaultsWhenTheFileIsAbsent)))
            {
                return;
            }
            File.Delete(Config.FileName);
            Config.Reload();
            Assert.True(File.Exists(Config.FileName));
            Assert.Null(Config.Instance.DatabasePath);
            Assert.Equal(1.5, Config.Instance.VehicleIconsScale);
            Assert.NotNull(Config.CultureInfo);

            Config.Instance.DatabaseServerType = ServerType.TcpIp;
            Config.Instance.DatabasePath = "/var/lib/zalbenex/main.fdb";
            Config.Instance.LoginManagerSettings.Users.Add(new User { Name = "dispatcher", Password = "secret", AccessRule = UserAccessRule.Dispatcher });
            Config.Save();
            // Clearing the path in memory before Reload proves that the value asserted below came
            // from the file.
            Config.Instance.DatabasePath = null;
            Config.Reload();

            Assert.Equal(ServerType.Remote, Config.Instance.DatabaseServerType);
            Assert.Equal("/var/lib/zalbenex/main.fdb", Config.Instance.DatabasePath);
            var user = Assert.Single(Config.Instance.LoginManagerSettings.Users);
            Assert.Equal(new object[] { "dispatcher", "secret", UserAccessRule.Dispatcher }, new object[] { user.Name, user.Password, user.AccessRule });
        }
    }
}
