/*
 * Callback that receives the result value when a background task completes.
 */
namespace MyLib.Prototypes.Background
{
    public delegate void CompletedHandler<ReturnValueT>(ReturnValueT returnValue);
}
