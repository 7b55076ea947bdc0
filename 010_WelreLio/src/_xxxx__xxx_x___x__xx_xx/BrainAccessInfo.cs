/*
 * Carries a brain's id and a Guid-to-int access map under DataContract names; the access type and
 * owner id are left out of serialization and change only through their setters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
namespace WelreLio._xxxx__xxx_x___x__xx_xx;

[DataContract]
public sealed class BrainAccessInfo
{
    [DataMember(Name = "BrainId")]
    public Guid BrainId { get; set; }

    [IgnoreDataMember]
    public int AccessType { get; private set; }

    public static readonly string HiddenText = XorIntCoordinatesBasedCipher("", "T~@Ñ§z¶IsÜ0u");
    /// <summary>
    /// Adds the first four key chars into a 16-bit shift, so a key shorter than four chars throws,
    /// then XORs char i with (shift + 7i) % 255; key "ABCD" gives shift 266, so char 0 is XORed
    /// with 11 and char 1 with 18.
    /// </summary>
    private static string XorIntCoordinatesBasedCipher(string encryptedString, string keystr)
    {
        char shift = (char)((uint)keystr[0] + keystr[1] + keystr[2] + keystr[3]);
        char[] chars = encryptedString.ToCharArray();
        for (int i = 0; i < chars.Length; ++i)
        {
            chars[i] = (char)(chars[i] ^ (shift + i * 7) % 255);
        }

        return new string(chars);
    }

    public void SetAccessType(int access)
    {
        AccessType = access;
    }

    [IgnoreDataMember]
    public Guid BrainOwnerId { get; private set; } = Guid.Empty;

    public void SetBrainOwnerId(Guid brainOwnerId)
    {
        BrainOwnerId = brainOwnerId;
    }

    [DataMember(Name = "BrainAccess")]
    public Dictionary<Guid, int> BrainAccess { get; set; } = new();
}
