/*
 * Holds a user's identity and contact fields for DataContract serialization, plus an unserialized
 * index and a static marker built by Decode.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.Accounts;

[DataContract]
public sealed class UserAccount {

    [DataMember(Name = "UserId")]
    public Guid UserId { get; set; }

    [DataMember(Name = "Username")]
    public string? Username { get; set; }

    [DataMember(Name = "FirstName")]
    public string? FirstName { get; set; }

    [DataMember(Name = "LastName")]
    public string? LastName { get; set; }

    [DataMember(Name = "EmailAddress")]
    public string? EmailAddress { get; set; }

    /// <summary>
    /// Excluded from serialization, so a deserialized account keeps 0 here until SetIndex is
    /// called.
    /// </summary>
    [IgnoreDataMember]
    public int Index { get; private set; }

    // Constants

    public static readonly string Marker = Decode("", "B\u0007öv6¤");

    public void SetIndex(int index) {
        Index = index;
    }


    /// <summary>
    /// XORs each character with the sum of the first four key characters plus seven times its
    /// position, modulo 255; keys shorter than four characters throw.
    /// </summary>
    static string Decode(string text, string key) {
        var s1 = (char) (key[0] + key[1] + key[2] + key[3]);
        var z  = text.ToCharArray();

        for (var i = 0; i < z.Length; i++)
            z[i] = (char) (z[i] ^ (s1 + i * 7)%255);

        return new(z);
    }

}
