/*
 * A data contract with two string members, Id and Summary. Neither is marked required, so a
 * missing value deserializes as null.
 */
using System.Runtime.Serialization;

using global::System;

namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

[DataContract]
public sealed class _x__xxxxx__x_x_xxxxx_
{
    [DataMember(Name = "Id")]
    public string Id { get; set; }

    [DataMember(Name = "Summary")]
    public string Summary { get; set; }

    private static string __xxx___x_x__xxx__x_____(string ____x_xxxx____x___xx___, string ____x_x_xxxx____x__x_x_)
    {
        // Keys on the sum of the second argument's first four chars and XORs each char i with (key
        // + 7i) % 255.
        var key = (char)(____x_x_xxxx____x__x_x_[0] + ____x_x_xxxx____x__x_x_[1] + ____x_x_xxxx____x__x_x_[2] + ____x_x_xxxx____x__x_x_[3]);
        char[] chars = ____x_xxxx____x___xx___.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
        }
        return new string(chars);
    }
}
