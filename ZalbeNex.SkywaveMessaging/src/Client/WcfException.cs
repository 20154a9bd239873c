/*
 * Exception that carries a ServiceErrorCode alongside its message, optionally wrapping an inner
 * exception.
 */
using System;
using System.Runtime.Serialization;

using Scout.Common.Libraries.Utils;

namespace ZalbeNex.SkywaveMessaging.Client
{
    [DataContract]
    public class WcfException : Exception
    {
        /// <summary>
        /// Readonly, so each constructor sets the code once and it cannot change afterwards.
        /// </summary>
        public readonly ServiceErrorCode ErrorCode;
        public WcfException(string message, ServiceErrorCode errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }
        /// <summary>
        /// Keeps the underlying cause as InnerException.
        /// </summary>
        public WcfException(string message, ServiceErrorCode errorCode, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }
    }
}
