// Gap: the property definitions that StandardWaves creates, from the namespace it imports (WelreLio.Core.Models),
// and the name-based Guids it calls (GuidGenerator in WelreLio.Utilities); declared nowhere. The Guids hand on to
// WelreLio.Sys.GuidUtility, which makes the same Guid from the same brain and name.
using System;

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

namespace WelreLio.Utilities
{
    public static class GuidGenerator
    {
        public static Guid FromName(Guid namespaceId, string name) => WelreLio.Sys.GuidUtility.Create(namespaceId, name);
    }
}
