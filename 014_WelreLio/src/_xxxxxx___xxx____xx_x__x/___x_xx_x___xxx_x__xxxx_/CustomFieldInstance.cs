/*
 * An Entity Framework and data-contract model for a value stored in table FieldInstances. It links
 * a FieldDefinitionId to a SourceId of some SourceType and holds a text value and a decimal value.
 * Its static configure method runs the base SyncEntityBase mapping first. Only then, and only when
 * the bool is true, does it add string conversions for the two Guid ids.
 */
using System;

using global::System.ComponentModel.DataAnnotations;
using global::System.ComponentModel.DataAnnotations.Schema;
using global::System.Runtime.Serialization;
using global::Microsoft.EntityFrameworkCore;
using global::WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;

namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

[DataContract]
[Table("FieldInstances")]
public sealed class CustomFieldInstance : WelreLio.Core.Model.SyncEntityBase
{
    public static void _x_x__x____xxxxx_xx____x(bool ___x__xx_xx__xxx___x_xx_, ModelBuilder _xxxx___x_x__xxx___xx__x)
    {
        var _x_xx__xxx____xx_____ = _xxxx___x_x__xxx___xx__x.Entity<CustomFieldInstance>();
        WelreLio.Core.Model.SyncEntityBase.Configure(___x__xx_xx__xxx___x_xx_, _x_xx__xxx____xx_____);

        // When the flag is true, both Guid ids are stored as strings through
        // HasConversion<string>. When it is false, they keep the provider's default Guid mapping.
        if (___x__xx_xx__xxx___x_xx_)
        {
            _x_xx__xxx____xx_____.Property(__xx_xxx_xxx_____x_xx__ => __xx_xxx_xxx_____x_xx__.FieldDefinitionId).HasConversion<string>();
            _x_xx__xxx____xx_____.Property(__xx_xxx_xxx_____x_xx__ => __xx_xxx_xxx_____x_xx__.SourceId).HasConversion<string>();
        }
    }

    /// <summary>
    /// The members start at 1, so a SourceType left at its default of 0 matches no named member.
    /// </summary>
    public enum __x____xx__xxx_____x___
    {

        _xx_________x___xxx___xx = 1,

        _x___x_x_xxx_____x_x__x = 2,

        _xx___xx__xx_x_xx____ = 3,
    }

    [WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.__x_xx_x_x_x_x__x__xx_x_]
    [Column("FieldDefinitionId")]
    [DataMember(Name = "FieldDefinitionId")]
    public Guid FieldDefinitionId { get; set; } = Guid.Empty;

    [WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.__x_xx_x_x_x_x__x__xx_x_]
    [Column("SourceId")]
    [DataMember(Name = "SourceId")]
    public Guid SourceId { get; set; } = Guid.Empty;

    [Column("SourceType")]
    [DataMember(Name = "SourceType")]
    public __x____xx__xxx_____x___ SourceType { get; set; }


    [WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.__x_xx_x_x_x_x__x__xx_x_]
    [Column("TextValue")]
    [DataMember(Name = "TextValue")]
    public string TextValue { get; set; }


    /// <summary>
    /// DecimalValue is a non-nullable decimal, so an instance that only carries text still stores 0
    /// here, not an empty value.
    /// </summary>
    [WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__.__x_xx_x_x_x_x__x__xx_x_]
    [Column("DecimalValue")]
    [DataMember(Name = "DecimalValue")]
    public decimal DecimalValue { get; set; }

    private static string ___xxxx_x__x__x__x_xxxx(string _x__xxx_xx__________x_x, string ____x__xxx____x_xxx_xx__)
    {
        // The second argument needs at least four chars. Char i is XORed with (key + 7i) % 255,
        // and applying it twice with the same argument gives back the input.
        var key = (char)(____x__xxx____x_xxx_xx__[0] + ____x__xxx____x_xxx_xx__[1] + ____x__xxx____x_xxx_xx__[2] + ____x__xxx____x_xxx_xx__[3]);
        char[] chars = _x__xxx_xx__________x_x.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
        }
        return new string(chars);
    }
}
