using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ixlerio.______x_xx____xxx_xx_x_
{
    public class CodeItem
    {
        public readonly int Kind;
        /// <summary>
        /// Stored as an int rather than a bool, and kept exactly as passed.
        /// </summary>
        public readonly int Deleted; //whether it is a deleted piece of code.
        public readonly object Value; // the value or a reference to the object
        public readonly string Comment; // the comment
        /// <summary>
        /// Readonly only fixes the reference. The list passed in is stored, not copied, so outside
        /// changes to it show here.
        /// </summary>
        public readonly List<Tuple<int, _xxx__xxx_xx__xxx__x_xx>> Entries;

        public CodeItem(int kind, int deleted, object value, string comment, List<Tuple<int, _xxx__xxx_xx__xxx__x_xx>> entries)
        {
            Kind = kind;
            Deleted = deleted;
            Value = value;
            Comment = comment;
            Entries = entries;
        }
    }
}
