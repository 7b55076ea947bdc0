// Gap: the SQLite region mapper reads this attribute from an entity's properties (whether the copied value replaces an
// existing row, and whether it is restricted to existing rows); no file declares it.
using System;

namespace WelreLio.Data.Sqlite
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RegionMappingAttribute : Attribute
    {
        public bool ReplaceExisting { get; set; }

        public bool RestrictToExisting { get; set; }
    }
}
