/*
 * An Entity Framework and data-contract model for a definition stored in table FieldDefinitions.
 * It adds a Name and a DataType on top of SyncEntityBase. Its static method registers the entity
 * with a ModelBuilder and hands the bool straight to SyncEntityBase.Configure.
 */
using System.ComponentModel.DataAnnotations.Schema;
using global::System.Runtime.Serialization;
using global::Microsoft.EntityFrameworkCore;
using global::WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;

namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

[DataContract]
[Table("FieldDefinitions")]
public sealed class CustomFieldDefinition : WelreLio.Core.Model.SyncEntityBase
{
    /// <summary>
    /// Adds no mapping of its own. By contrast, CustomFieldInstance's method with the same
    /// signature also converts Guid columns when its bool is true.
    /// </summary>
    public static void _x_x__x____xxxxx_xx____x(bool ___x__xx_xx__xxx___x_xx_, ModelBuilder _xxxx___x_x__xxx___xx__x)
    {
        var _x_xx__xxx____xx_____ = _xxxx___x_x__xxx___xx__x.Entity<CustomFieldDefinition>();
        WelreLio.Core.Model.SyncEntityBase.Configure(___x__xx_xx__xxx___x_xx_, _x_xx__xxx____xx_____);
    }


    [Column("Name")]
    [DataMember(Name = "Name")]
    public string Name { get; set; }

    [Column("DataType")]
    [DataMember(Name = "DataType")]
    public WelreLio.Core.Enums.FieldDataType DataType { get; set; }

    private static string _x_xxxx_x__x_________x_(string _xxx_x___xx_xx__x__x__x, string ___xx_x_xxxxxxx_x_x__xxx)
    {
        // Sums the first four chars of the second argument into the key, then XORs char i with
        // (key + 7i) % 255.
        var key = (char)(___xx_x_xxxxxxx_x_x__xxx[0] + ___xx_x_xxxxxxx_x_x__xxx[1] + ___xx_x_xxxxxxx_x_x__xxx[2] + ___xx_x_xxxxxxx_x_x__xxx[3]);
        char[] chars = _xxx_x___xx_xx__x__x__x.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
        }
        return new string(chars);
    }
}
