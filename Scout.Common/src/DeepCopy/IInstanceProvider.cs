/*
 * Contracts for objects that report the type they copy and produce copies, untyped or typed.
 */
using System;

namespace Scout.Common.DeepCopy
{
    public interface IInstanceProvider
    {
        Type Provided { get; }
        object CreateCopy(object toBeCopied);
    }

    public interface IInstanceProvider<T> : IInstanceProvider
    {
        T CreateTypedCopy(T toBeCopied);
    }
}
