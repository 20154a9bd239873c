// Stand-in for the Unity container's interception extension: the call handler contract (ICallHandler and the
// attribute that makes one for a method), as the program's handlers use it.
using System;
using Unity;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    /// <summary>
    /// One step of a call's handler pipeline: it gets the call and the way to the next step
    /// (the next handler, or the target's method after the last one).
    /// </summary>
    public interface ICallHandler
    {
        IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext);

        /// <summary>
        /// The handlers of a call run in ascending order.
        /// </summary>
        int Order { get; set; }
    }

    public delegate IMethodReturn InvokeHandlerDelegate(IMethodInvocation input, GetNextHandlerDelegate getNext);

    public delegate InvokeHandlerDelegate GetNextHandlerDelegate();

    /// <summary>
    /// The intercepted call: its target and the way to answer it with an exception.
    /// </summary>
    public interface IMethodInvocation
    {
        object Target { get; }

        IMethodReturn CreateExceptionMethodReturn(Exception ex);
    }

    /// <summary>
    /// The answer to an intercepted call: the exception it ended with, or null.
    /// </summary>
    public interface IMethodReturn
    {
        Exception Exception { get; set; }
    }

    /// <summary>
    /// Marks a method of an intercepted class with the handler that its calls go through.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public abstract class HandlerAttribute : Attribute
    {
        public abstract ICallHandler CreateHandler(IUnityContainer container);
    }
}
