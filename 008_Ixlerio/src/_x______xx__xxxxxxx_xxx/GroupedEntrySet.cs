/*
 * Bundles an id, parent id, tag, name and entry list into one object whose fields are set once, in
 * the constructor.
 */
namespace Ixlerio._x______xx__xxxxxxx_xxx
{
    using System;
    using System.Collections.Generic;

    public class GroupedEntrySet
    {
        public readonly int Id;
        public readonly int ParentId;
        public readonly object Tag;
        public readonly string Name;
        public readonly List<Tuple<int, ___xxx____x____xx___x__>> Entries;

        public GroupedEntrySet(int id, int parentId, object tag, string name, List<Tuple<int, ___xxx____x____xx___x__>> entries)
        {
            Id = id;
            ParentId = parentId;
            Tag = tag;
            Name = name;
            // The caller's list is kept, not copied, so later changes to it show here.
            Entries = entries;
        }
    }
}
