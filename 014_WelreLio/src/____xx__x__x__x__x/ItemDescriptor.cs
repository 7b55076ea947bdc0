/*
 * Plain data holder for an entry: the constructor copies its five arguments into matching
 * properties, and each stays publicly settable afterwards, with no validation or null checks.
 */
using System;

namespace WelreLio.____xx__x__x__x__x
{
    public class ItemDescriptor
    {
        public ItemDescriptor(WelreLio.Common.EntryType parent, Guid id, string name, string label, WelreLio.Common.EntryState category)
        {
            Parent = parent;
            Id = id;
            Name = name;
            Label = label;
            Category = category;
        }

        public WelreLio.Common.EntryType Parent { get; set; }

        public WelreLio.Common.EntryState Category { get; set; }

        public string Name { get; set; }

        public string Label { get; set; }

        public Guid Id { get; set; }
    }
}
