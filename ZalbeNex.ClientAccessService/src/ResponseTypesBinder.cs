using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace ZalbeNex.ClientAccessService
{
    /// <summary>
    /// Binds, for a BinaryFormatter reading a server's answer, only the types that answer is made of: those of the
    /// answer's own assembly, primitives, strings, dates, and arrays, lists and nullables of them. Any other type
    /// named in the stream stops the reading with a SerializationException.
    /// </summary>
    internal class ResponseTypesBinder : SerializationBinder
    {
        readonly Assembly _responseAssembly;

        /// <param name="responseType">A type of the answer; its assembly holds the answer's types.</param>
        public ResponseTypesBinder(Type responseType)
        {
            _responseAssembly = responseType.Assembly;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !IsResponseType(type))
                throw new SerializationException(String.Format("The type {0}, {1} is no part of a server's answer", typeName, assemblyName));
            return type;
        }

        bool IsResponseType(Type type)
        {
            if (type.IsArray)
                return IsResponseType(type.GetElementType());
            if (type.IsGenericType)
            {
                var definition = type.GetGenericTypeDefinition();
                return (definition == typeof(List<>) || definition == typeof(Nullable<>) || definition.Assembly == _responseAssembly)
                       && type.GetGenericArguments().All(IsResponseType);
            }
            return type.Assembly == _responseAssembly || type.IsPrimitive || type == typeof(string) || type == typeof(DateTime)
                   || type == typeof(TimeSpan) || type == typeof(decimal) || type == typeof(Guid);
        }
    }
}
