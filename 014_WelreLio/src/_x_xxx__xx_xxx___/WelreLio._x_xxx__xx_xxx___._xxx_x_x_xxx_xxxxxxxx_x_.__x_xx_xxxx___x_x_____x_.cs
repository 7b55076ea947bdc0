/*
 * Declares a three-value kind enum and an interface that exposes an optional type id.
 */
using System;

namespace WelreLio._x_xxx__xx_xxx___
{
    public enum EntityKind
    {
        None = 0,
        Primary = 1,
        Secondary = 2
    }

    public interface ITypedEntity
    {
        Guid? TypeId { get; }
    }
}
