using System.Collections.Generic;

namespace Ixlerio
{
    /// <summary>
    /// The attributes (kind, name, value) that an organizer holds over ranges of its document, as the
    /// table styling classes set them (IIxlerioOrganizer.Attributes). A later value for the same range,
    /// kind and name replaces the earlier one.
    /// </summary>
    public class AttributeStore
    {
        private readonly Dictionary<(object, object, string, string), string> values = new Dictionary<(object, object, string, string), string>();

        public void SetAttribute(Ixlerio.Organizing.AttributeKey from, Ixlerio.Organizing.AttributeKey to, string kind, string name, string value, Ixlerio.Organizing.AttributeScope scope, bool notify)
        {
            values[(from, to, kind, name)] = value;
        }
    }
}

namespace Ixlerio.Organizers
{
}

namespace Ixlerio.Organizing
{
    /// <summary>Where an attribute stands: a table and a row.</summary>
    public struct AttributeKey
    {
        public readonly int Table;
        public readonly int Row;

        public AttributeKey(int table, int row)
        {
            Table = table;
            Row = row;
        }
    }

    /// <summary>The scope an attribute is set in; the table colours hand it on.</summary>
    public class AttributeScope
    {
    }

    /// <summary>Settings in sections of named values (the table colours read and write here).</summary>
    public class SettingsStore
    {
        private readonly Dictionary<(string, string), string> values = new Dictionary<(string, string), string>();

        public string GetValue(string section, string name)
        {
            return values.TryGetValue((section, name), out string value) ? value : null;
        }

        public void SetValue(string section, string name, string value)
        {
            values[(section, name)] = value;
        }
    }
}
