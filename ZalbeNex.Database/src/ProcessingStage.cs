/*
 * Marks the point a processing step has reached: started, finished or failed.
 */
namespace ZalbeNex.Database
{
    public enum ProcessingStage 
    {
        Start,
        Complete,
        Exception
    }
}
