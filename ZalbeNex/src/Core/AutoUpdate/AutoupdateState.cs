/*
 * Names the six stages of an update cycle, from waiting and checking through downloading to
 * installing.
 */
namespace ZalbeNex.Core.AutoUpdate
{
    public enum AutoupdateState
    {
        Wait,
        Check,
        ReadyToDownload,
        Downloading,
        ReadyToInstall,
        Install
    }
}
