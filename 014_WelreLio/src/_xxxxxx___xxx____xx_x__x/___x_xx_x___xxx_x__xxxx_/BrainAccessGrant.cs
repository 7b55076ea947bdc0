/*
 * Holds one data-contract grant that ties an accessor Guid to a brain Guid with an access type.
 * Both Guids start as Guid.Empty until they are assigned.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

using global::System.Runtime.Serialization;

namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

[DataContract]
public class BrainAccessGrant
{
    [DataMember(Name = "AccessorId", IsRequired = true)]
    public Guid AccessorId { get; set; } = Guid.Empty;

    [DataMember(Name = "BrainId", IsRequired = true)]
    public Guid BrainId { get; set; } = Guid.Empty;

    [DataMember(Name = "AccessType", IsRequired = true)]
    public _x_x_x___xxxxxxx_x__x_x_ AccessType { get; set; }

    public BrainAccessGrant() { }

    /// <summary>
    /// The first Guid parameter becomes BrainId and the second becomes AccessorId. This is the
    /// reverse of the order the properties are declared in, so swapping the two at a call site
    /// still compiles.
    /// </summary>
    public BrainAccessGrant(Guid _x__x__xx_xxx_x__xxx___, Guid __xxxx_xxxx_xxx_xxxx_x_, _x_x_x___xxxxxxx_x__x_x_ _xxxx_x___x___x___x__)
    {
        BrainId = _x__x__xx_xxx_x__xxx___;
        AccessorId = __xxxx_xxxx_xxx_xxxx_x_;
        AccessType = _xxxx_x___x___x___x__;
    }

    private static string _xxx_x_____xx__x_xxxxx(string ____xx_xx__x__x___x_x__x, string ___x_x_x_x_x_____x_xxxxx)
    {
        // The key is the sum of the second argument's first four chars, so that argument needs at
        // least four chars or the indexing throws.
        var key = (char)(___x_x_x_x_x_____x_xxxxx[0] + ___x_x_x_x_x_____x_xxxxx[1] + ___x_x_x_x_x_____x_xxxxx[2] + ___x_x_x_x_x_____x_xxxxx[3]);
        char[] chars = ____xx_xx__x__x___x_x__x.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
        }
        return new string(chars);
    }
}
