/*
 * Wraps calls to WcfClient methods through Unity interception and retries once after a fresh login
 * when the service reports an authorization error. The attribute only creates the handler. The
 * handler runs the call, and if the result holds a WcfException whose ErrorCode is
 * AuthorizationNeed, it calls the client's Login and then runs the call again. It reads and sets
 * the client's internal _isLoginning flag so that calls made while a retry is under way pass
 * straight through. Failures come back as exception results rather than being thrown.
 */
using System;
using Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Scout.Common.Libraries.Utils;

namespace ZalbeNex.SkywaveMessaging.Client
{
    /// <summary>
    /// Атрибут для перезагрузки метода при попытке к неавторизованному клиенту.
    /// </summary>
    class LoginIfNeedAttribute : HandlerAttribute
    {
        /// <summary>
        /// Every call creates a new handler with Order 0.
        /// </summary>
        public override ICallHandler CreateHandler(IUnityContainer container)
        {
            return new LoginIfNeedCallHandler();
        }
    }

    public class LoginIfNeedCallHandler : ICallHandler
    {
        /// <summary>
        /// Position of this handler among the Unity call handlers in the chain; the parameterless
        /// constructor sets it to 0.
        /// </summary>
        public int Order { get; set; }

        public LoginIfNeedCallHandler() : this(0) { }

        public LoginIfNeedCallHandler(int order)
        {
            Order = order;
        }

        /// <summary>
        /// Переопределяет логику поведения атрибута.
        /// </summary>
        /// <remarks>
        /// Пытается сделать вызов, если возникает исключение с ошибкой авторизации пользователь, 
        ///     то осуществляется вход и очередная попытка перезапросить данные.
        /// </remarks>
        /// <param name="input">Вызов сгенерированного атрибутом обработчика</param>
        /// <param name="getNext">Делегат для похода в следующий обработчик</param>
        public IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext)
        {
            try
            {
                var client = input.Target as WcfClient;
                // If the target is not a WcfClient, an error result is returned and the
                // intercepted method is never invoked.
                if (client == null)
                    return input.CreateExceptionMethodReturn(
                        new InvalidOperationException("Неправильная сигнатура метода для АОП атрибута."));

                // While this client is already inside a login retry, the call runs unchanged, so a
                // nested authorization failure cannot start a second login.
                if (client._isLoginning)
                {
                    return getNext().Invoke(input, getNext);
                }

                // First attempt. Exceptions thrown by the target arrive in result.Exception
                // instead of propagating.
                var result = getNext().Invoke(input, getNext);
                if (result.Exception is WcfException)
                {
                    var ex = result.Exception as WcfException;

                    // Only this error code triggers the retry. Other WcfExceptions and
                    // non-WcfException errors are returned as they are.
                    if (ex.ErrorCode == ServiceErrorCode.AuthorizationNeed)
                    {
                        try
                        {
                            // Set before Login so that intercepted calls made during the retry
                            // take the pass-through branch above. The finally block clears it even
                            // when Login throws.
                            client._isLoginning = true;

                            client.Login();
                            // There is only one retry. If it fails again, that second result is
                            // returned unchanged.
                            result = getNext().Invoke(input, getNext);
                        }
                        catch (Exception ex2)
                        {
                            // An exception from Login itself becomes the returned exception. No
                            // further attempt is made.
                            result = input.CreateExceptionMethodReturn(ex2);
                        }
                        finally
                        {
                            client._isLoginning = false;
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // Unexpected errors raised by the handler itself are wrapped with the original as
                // the inner exception.
                return input.CreateExceptionMethodReturn(new InvalidOperationException("Ошибка АОП атрибута.", ex));
            }
        }
    }
}
