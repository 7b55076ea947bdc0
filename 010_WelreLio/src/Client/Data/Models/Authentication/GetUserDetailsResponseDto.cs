/*
 * Holds a user's identity and profile fields for data-contract serialization, plus a static marker
 * built by an XOR routine at type initialization and a local integer that serialization skips.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.Client.Data.Models.Authentication;

[DataContract]
public sealed class GetUserDetailsResponseDto
{
    public static readonly string EncodedMarker = Decode("Õôëç²ÎÏÅÙ", "\u0015WEÎ");

    private static string Decode(string text, string key)
    {
        // The key's first four characters are summed into one base value, so a shorter key throws.
        var char0 = (char)(key[0] + key[1] + key[2] + key[3]);
        var charArray = text.ToCharArray();
        for (var index = 0; index < charArray.Length; ++index)
            charArray[index] = (char)(charArray[index] ^ (char0 + index * 7) % byte.MaxValue);
        return new string(charArray);
    }

    [DataMember(Name = "UserId")]
    public Guid UserId { get; set; }

    [DataMember(Name = "Username")]
    public string Username { get; set; }

    [DataMember(Name = "FirstName")]
    public string FirstName { get; set; }

    [DataMember(Name = "LastName")]
    public string LastName { get; set; }

    [DataMember(Name = "EmailAddress")]
    public string EmailAddress { get; set; }

    [IgnoreDataMember]
    public int LocalValue { get; private set; }

    /// <summary>
    /// This is the only way to set LocalValue from outside the class.
    /// </summary>
    public void SetLocalValue(int value) => this.LocalValue = value;
}
