/*
 * Holds an entry together with its id, name, description and kind; the constructor copies each
 * argument into a settable property unchanged, so null names or descriptions are kept as given.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Core
{
    public class EntryDescriptor
    {
        public EntryDescriptor(Entry entry, Guid id, string name, string description, EntryKind kind)
        {
            Entry = entry;
            Id = id;
            Name = name;
            Description = description;
            Kind = kind;
        }

        public Entry Entry { get; set; }

        public EntryKind Kind { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Guid Id { get; set; }
    }
}
