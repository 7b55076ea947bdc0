/*
 * Value types a field may hold, numbered from 1, so zero, the default, matches none of them.
 */
using System;
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum FieldDataType
    {
        [UmbraPreserve]
        Text = 1,
        [UmbraPreserve]
        Integer = 2,
        [UmbraPreserve]
        Decimal = 3,
        [UmbraPreserve]
        Date = 4,
        [UmbraPreserve]
        Boolean = 5,
    }
}
