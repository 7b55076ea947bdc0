/*
 * An abstract base that gives each derived entity a Guid key Id, mapped to column Id and required
 * in the data contract. It also supplies Id-based equality: instances are equal when their Ids
 * match, and the hash code is the Id's.
 */
using System;
using System.ComponentModel.DataAnnotations;
using global::System.ComponentModel.DataAnnotations.Schema;
using global::System.Runtime.Serialization;

namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

[DataContract]
public abstract class _xx___x_xxx_______x_x__ : IEquatable<_xx___x_xxx_______x_x__>
{
    [Key]
    [Column("Id")]
    [DataMember(Name = "Id", IsRequired = true)]
    public Guid Id { get; set; } = Guid.Empty;

    /// <summary>
    /// Routes through the typed overload. The `as` cast turns any other type into null, which
    /// returns false.
    /// </summary>
    public override bool Equals(object ____x_x__xxx__x__x_x_x_x) => Equals(____x_x__xxx__x__x_x_x_x as _xx___x_xxx_______x_x__);

    private static string __x____xx_x____x_x_xx_xx(string __x_xxxx_x_x_x_x____x_x, string _x__xx_xxx__xxxx______xx)
    {
        var key = (char)(_x__xx_xxx__xxxx______xx[0] + _x__xx_xxx__xxxx______xx[1] + _x__xx_xxx__xxxx______xx[2] + _x__xx_xxx__xxxx______xx[3]);
        char[] chars = __x_xxxx_x_x_x_x____x_x.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
        }
        return new string(chars);
    }
    public bool Equals(_xx___x_xxx_______x_x__ ___x_xx_x___x__xx__x_x__)
    {
        if (___x_xx_x___x__xx__x_x__ == null)
        {
            return false;
        }
        // Compares only Id, not the runtime type. Two different derived types with the same Id are
        // therefore equal, and so are two instances still at Guid.Empty.
        return Id == ___x_xx_x___x__xx__x_x__.Id;
    }

    public override int GetHashCode()
    {
        // Id has a public setter, so changing it after adding an instance to a hash-based
        // collection makes the instance unfindable there.
        return Id.GetHashCode();
    }
}
