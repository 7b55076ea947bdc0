// Gap: the entity mapping that UniversalIdMapper (WelreLio.FirstWorkplace.Core) creates, from the namespace it imports,
// and the name-based Guid it calls in WelreLio.Sys; declared nowhere. The Guid hands on to WelreLio.Sys.GuidUtility.
using System;

namespace WelreLio.FirstWorkplace.Core.Models
{
    public enum DataType
    {
        Integer,
    }

    public class EntityMapping
    {
        public Guid Id { get; set; }
        public Guid BrainId { get; set; }
        public DateTime CreationDateTime { get; set; }
        public DateTime ModificationDateTime { get; set; }
        public DataType DataType { get; set; }
        public string Name { get; set; }
    }
}

namespace WelreLio.Sys
{
    public static class DeterministicGuid
    {
        public static Guid Create(Guid namespaceId, string name) => GuidUtility.Create(namespaceId, name);
    }
}
