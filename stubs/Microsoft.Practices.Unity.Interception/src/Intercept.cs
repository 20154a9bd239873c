// Stand-in for the Unity container's interception extension: an interface interceptor, a proxy (Castle DynamicProxy)
// whose calls run through the handlers that the target's methods name with their HandlerAttribute.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Castle.DynamicProxy;
using Unity;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public static class Intercept
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// A proxy of the interface T over the target: each call goes through the handlers of the target's method
        /// (made by its HandlerAttributes with this container), then to the target.
        /// </summary>
        public static T ThroughProxy<T>(T target, IUnityContainer container) where T : class
        {
            return Generator.CreateInterfaceProxyWithTarget(target, new HandlerInterceptor(container));
        }

        private class HandlerInterceptor : IInterceptor
        {
            private readonly IUnityContainer _container;

            public HandlerInterceptor(IUnityContainer container)
            {
                _container = container;
            }

            public void Intercept(IInvocation invocation)
            {
                var method = invocation.MethodInvocationTarget;
                var handlers = method.GetCustomAttributes(typeof(HandlerAttribute), true)
                    .Cast<HandlerAttribute>().Select(a => a.CreateHandler(_container)).OrderBy(h => h.Order).ToList();

                // The target's method, as often as a handler asks for it
                InvokeHandlerDelegate target = (input, getNext) =>
                    {
                        try
                        {
                            return new MethodReturn { ReturnValue = method.Invoke(input.Target, invocation.Arguments) };
                        }
                        catch (TargetInvocationException ex)
                        {
                            return input.CreateExceptionMethodReturn(ex.InnerException);
                        }
                    };
                Func<int, InvokeHandlerDelegate> step = null;
                step = i => i < handlers.Count
                    ? (input, getNext) => handlers[i].Invoke(input, () => step(i + 1))
                    : target;

                var result = (MethodReturn)step(0)(new MethodInvocation(invocation.InvocationTarget), null);
                if (result.Exception != null)
                {
                    ExceptionDispatchInfo.Capture(result.Exception).Throw();
                }
                invocation.ReturnValue = result.ReturnValue;
            }
        }

        private class MethodInvocation : IMethodInvocation
        {
            public MethodInvocation(object target)
            {
                Target = target;
            }

            public object Target { get; private set; }

            public IMethodReturn CreateExceptionMethodReturn(Exception ex)
            {
                return new MethodReturn { Exception = ex };
            }
        }

        private class MethodReturn : IMethodReturn
        {
            public object ReturnValue { get; set; }

            public Exception Exception { get; set; }
        }
    }
}
