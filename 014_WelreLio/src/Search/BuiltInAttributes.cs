/*
 * Builds attribute definitions for a fixed set of built-in attributes from a flat table that holds
 * three entries per attribute: the enum value, a name and a data type. GetAttributeId derives a
 * name-based Guid from the brain id and a prefixed name, so the same brain and attribute give the
 * same id each time. CreateDefinition reuses that id and sets both timestamps to one fixed UTC
 * instant.
 */
using WelreLio.Search.Model;

namespace WelreLio.Search;

public static class BuiltInAttributes
{
    public enum BuiltInAttribute
    {
        Priority
    }

    private static readonly DateTime BuiltInTimestamp = new(2018, 10, 29, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Rows must follow enum order. Priority is 0, so its name is at index 1 and its type at index
    /// 2; a member with value n needs its three entries at 3n to 3n+2.
    /// </summary>
    private static readonly object[] AttributeTable = new object[]
    {
        BuiltInAttribute.Priority,
        Decode("", ""),
        AttributeDataType.Integer
    };

    public static AttributeDefinition CreateDefinition(Guid brainId,
        BuiltInAttribute attribute)
    {
        var num = (int)attribute;
        var guid = GetAttributeId(brainId, attribute);
        var text = Decode("", "") + (string)AttributeTable[num * 3 + 1];
        var sourceType =
            (AttributeDataType)AttributeTable[num * 3 + 2];
        return new AttributeDefinition
        {
            Id = guid,
            BrainId = brainId,
            CreationDateTime = BuiltInTimestamp,
            ModificationDateTime = BuiltInTimestamp,
            DataType = sourceType,
            Name = text
        };
    }

    public static Guid GetAttributeId(Guid brainId,
        BuiltInAttribute attribute)
    {
        var num = (int)attribute;
        // If the table row does not start with the requested enum value, the method throws before
        // it builds any id, which catches rows that are out of step with the enum.
        if ((BuiltInAttribute)AttributeTable[num * 3] != attribute)
            throw new Exception(
                Decode("ÁÀ³³«¸\u009A\u008A\u008F\u009D\u009CDbh|rJ^XWQ\u0002, :B\0\u0003W\u001DêþáïÑÜ",
                    "\u000F\u0006û¡ÈdàLß»\"I9ç¡!"));
        var str = Decode("03\",:\u000B+\u001D\u001Eîí¾", "ü¨~\u001F\u0083Ýpæâ") + (string)AttributeTable[num * 3 + 1];
        return WelreLio.Common.GuidUtility.CreateNameBased(brainId, str);
    }

    /// <summary>
    /// This uses the same XOR scheme as the other Decode helpers: each character is XORed with (s +
    /// 7i) mod 255, where s is the sum of the first four key characters.
    /// </summary>
    private static string Decode(string encoded, string key)
    {
        var c = (char)(key[0] + key[1] + key[2] +
                       key[3]);
        var array = encoded.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        return new string(array);
    }
}
