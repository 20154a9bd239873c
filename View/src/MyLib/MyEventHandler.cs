/*
 * Generic void delegates with zero to three typed arguments, used as event types.
 */
namespace MyLib
{
    public delegate void MyEventHandler();

    public delegate void MyEventHandler<T>(T e);

    public delegate void MyEventHandler<T1, T2>(T1 e1, T2 e2);

    public delegate void MyEventHandler<T1, T2, T3>(T1 e1, T2 e2, T3 e3);
}
