using System;
using System.IO;
using Scout.SystemTables.Repository;

namespace SystemTables.Tests
{
    /// <summary>
    /// A new firm whose system-tables file, which RepositoryFactory creates beside the program, is
    /// deleted at the end of the test.
    /// </summary>
    internal sealed class FirmFile : IDisposable
    {
        public readonly Guid Firm = Guid.NewGuid();

        public string Path
        {
            get { return RepositoryFactory.GetDbNameByFirmGuid(Firm); }
        }

        public void Dispose()
        {
            File.Delete(Path);
        }
    }
}
