// Stand-in for the Unity container's interception extension: an interface interceptor, a transparent proxy whose
// calls run through the handlers that the target's methods name with their HandlerAttribute.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Unity;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public static class Intercept
    {
        /// <summary>
        /// A proxy of the interface T over the target: each call goes through the handlers of the target's method
        /// (made by its HandlerAttributes with this container), then to the target.
        /// </summary>
        public static T ThroughProxy<T>(T target, IUnityContainer container) where T : class
        {
            return (T)new InterceptingProxy(typeof(T), target, container).GetTransparentProxy();
        }

        private class InterceptingProxy : RealProxy
        {
            private readonly Type _interface;
            private readonly object _target;
            private readonly IUnityContainer _container;

            public InterceptingProxy(Type interfaceType, object target, IUnityContainer container)
                : base(interfaceType)
            {
                _interface = interfaceType;
                _target = target;
                _container = container;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                var map = _target.GetType().GetInterfaceMap(_interface);
                var targetMethod = map.TargetMethods[Array.IndexOf(map.InterfaceMethods, method)];
                var handlers = targetMethod.GetCustomAttributes(typeof(HandlerAttribute), true)
                    .Cast<HandlerAttribute>().Select(a => a.CreateHandler(_container)).OrderBy(h => h.Order).ToList();
                var args = call.Args;

                InvokeHandlerDelegate target = (input, getNext) =>
                    {
                        try
                        {
                            return new MethodReturn { ReturnValue = targetMethod.Invoke(_target, args) };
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

                var result = (MethodReturn)step(0)(new MethodInvocation(_target), null);
                return result.Exception != null
                    ? new ReturnMessage(result.Exception, call)
                    : new ReturnMessage(result.ReturnValue, args, args.Length, call.LogicalCallContext, call);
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
