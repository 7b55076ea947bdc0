/*
 * Holds one brain's access data: BrainAccess, a Guid-to-int map, and BrainId are serialized by
 * name, while AccessLevel and UserId are excluded and set only through their setters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelreLio.___xxxx____x___x___xx_x_;
 
[DataContract]
public sealed class BrainAccessSettings {
    [IgnoreDataMember]
    public int AccessLevel { get;private set; }
    [IgnoreDataMember]
    public Guid UserId { get;private set; }
    [DataMember(Name = "BrainAccess")]
    public Dictionary<Guid, int> BrainAccess { get; set; } = new();
    [DataMember(Name = "BrainId")]
    public Guid BrainId { get; set; }
    
    
    public void SetAccessLevel(int accessLevel) {
        AccessLevel=accessLevel;
    }

    public void SetUserId(Guid userId)
    {
        UserId=userId;
    }

    /// <summary>
    /// XORs each char with (seed + index * 7) % 255, seed being the first four key chars summed
    /// into a char, so key needs four or more chars.
    /// </summary>
    private static string Decode(string value, string key) {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int index = 0; index < chars.Length; index++) {
            int mask = (seed + index * 7) % 255;
            chars[index] = (char)(chars[index] ^ mask);
        }
        return new string(chars);
    }

    public static readonly string StorageKey = Decode("", "7µáö0\u0099y¸¬Ï");
}
