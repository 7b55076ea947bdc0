/*
 * Names the data types a field value can hold, numbered 1 to 5, so an unassigned value of zero
 * matches none of them.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;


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
