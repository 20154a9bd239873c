/*
 * Background task states: None, then InProgress, ending in Completed or Failed.
 */
namespace MyLib.Prototypes.Background
{
    public enum TaskState
    {
        None,
        InProgress,
        Completed,
        Failed
    }
}
