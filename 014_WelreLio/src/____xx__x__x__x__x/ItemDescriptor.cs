using System;

namespace WelreLio.____xx__x__x__x__x
{
    public class ItemDescriptor
    {
        public ItemDescriptor(WelreLio.Common.EntryType parent, Guid id, string name, string label, __x_xxxxxx_xxxx___x___.____x_x__x__x__xxxx_ category)
        {
            Parent = parent;
            Id = id;
            Name = name;
            Label = label;
            Category = category;
        }

        public WelreLio.Common.EntryType Parent { get; set; }

        public __x_xxxxxx_xxxx___x___.____x_x__x__x__xxxx_ Category { get; set; }

        public string Name { get; set; }

        public string Label { get; set; }

        public Guid Id { get; set; }
    }
}
