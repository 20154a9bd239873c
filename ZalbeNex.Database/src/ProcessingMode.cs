/*
 * Tells whether database processing is a fresh install or an upgrade.
 */
namespace ZalbeNex.Database
{
    public enum ProcessingMode
    {
        Install,
        Upgrade
    }
}
