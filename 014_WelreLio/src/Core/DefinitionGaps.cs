// Gap: the tag and property definitions that BuiltInTags (WelreLio.Core) and StandardWaves create, from the
// namespaces they import (WelreLio.Core.PersistableObjects, WelreLio.Core.Models), and the name-based Guids they call
// (GuidExtensions in WelreLio.Common, GuidGenerator in WelreLio.Utilities); declared nowhere. The Guids hand on to
// WelreLio.Sys.GuidUtility, which makes the same Guid from the same brain and name.
using System;

namespace WelreLio.Core.PersistableObjects
{
    public enum TagDataType
    {
        Integer,
    }

    public class Tag
    {
        public Guid Id { get; set; }
        public Guid BrainId { get; set; }
        public DateTime CreationDateTime { get; set; }
        public DateTime ModificationDateTime { get; set; }
        public TagDataType DataType { get; set; }
        public string Name { get; set; }
    }
}

namespace WelreLio.Core.Models
{
    public enum PropertyDataType
    {
        Integer,
    }

    public class PropertyDefinition
    {
        public Guid Id { get; set; }
        public Guid BrainId { get; set; }
        public DateTime CreationDateTime { get; set; }
        public DateTime ModificationDateTime { get; set; }
        public PropertyDataType DataType { get; set; }
        public string Name { get; set; }
    }
}

namespace WelreLio.Common
{
    public static class GuidExtensions
    {
        public static Guid ConvertToGuidWithProperCharsOrFail(Guid namespaceId, string name) => WelreLio.Sys.GuidUtility.Create(namespaceId, name);
    }
}

namespace WelreLio.Utilities
{
    public static class GuidGenerator
    {
        public static Guid FromName(Guid namespaceId, string name) => WelreLio.Sys.GuidUtility.Create(namespaceId, name);
    }
}
