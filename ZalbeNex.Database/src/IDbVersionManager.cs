/*
 * Declares install and upgrade operations, plus the version they report, for a database.
 */
using System;

namespace ZalbeNex.Database
{
    public interface IDbVersionManager
    {
        void Install();
        void Upgrade();
        Version Version { get; }
    }
}
