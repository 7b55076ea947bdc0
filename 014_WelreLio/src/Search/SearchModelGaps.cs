// Gap: the search model names that BuiltInAttributes and IndexEntryException (WelreLio.Search) use from
// WelreLio.Search.Model, and the name-based Guid that the GuidMapper and GuidDerivation files of WelreLio.Common and
// WelreLio.Core call as GuidUtility.Create; declared nowhere. It hands on to WelreLio.Sys.GuidUtility, which makes the
// same Guid from the same brain and name.
using System;

namespace WelreLio.Search.Model
{
    public class IndexEntry
    {
    }

    public enum AttributeDataType
    {
        Integer,
    }

    public class AttributeDefinition
    {
        public Guid Id { get; set; }
        public Guid BrainId { get; set; }
        public DateTime CreationDateTime { get; set; }
        public DateTime ModificationDateTime { get; set; }
        public AttributeDataType DataType { get; set; }
        public string Name { get; set; }
    }
}

namespace WelreLio.Common
{
    public static class GuidUtility
    {
        public static Guid Create(Guid namespaceId, string name) => WelreLio.Sys.GuidUtility.Create(namespaceId, name);
    }
}
