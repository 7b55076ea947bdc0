using System;
using System.Runtime.Serialization;

namespace WelreLio.Client;

/// <summary>
/// Represents login information.
/// </summary>
[DataContract]
public sealed class LoginInfo
{
    /// <summary>
    /// Gets or sets the ID of the user.
    /// </summary>
    [DataMember(Name = "UserId")]
    public Guid UserId { get; set; }

    /// <summary>
    /// Gets or sets the name of the user.
    /// </summary>
    [DataMember(Name = "Username")]
    public string Username { get; set; }

    /// <summary>
    /// Gets or sets the first name.
    /// </summary>
    [DataMember(Name = "FirstName")]
    public string FirstName { get; set; }

    /// <summary>
    /// Gets or sets the last name.
    /// </summary>
    [DataMember(Name = "LastName")]
    public string LastName { get; set; }

    /// <summary>
    /// Gets or sets the email address.
    /// </summary>
    [DataMember(Name = "EmailAddress")]
    public string EmailAddress { get; set; }

    static string Decode(string value, string key)
    {
        // Requires a key of at least four characters, or this throws IndexOutOfRangeException. The
        // sum wraps at 65535 when cast to char.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        // The mask is (seed + index * 7) % 255, because % binds tighter than ^, so it stays within
        // 0–254. Applying Decode again with the same key restores the input.
        for (int index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        return new string(chars);
    }

    /// <summary>
    /// Gets or sets the ID of the session.
    /// </summary>
    [IgnoreDataMember]
    public int SessionId { get; private set; }

    /// <summary>
    /// Sets the ID of the session.
    /// </summary>
    /// <param name="sessionId">The ID of the session.</param>
    public void SetSessionId(int sessionId)
    {
        // SessionId is excluded from serialization, so a deserialized instance holds 0 until this
        // is called again.
        SessionId = sessionId;
    }

    /// <summary>
    /// A text decoded when the type is initialized.
    /// </summary>
    public static readonly string DecodedText = Decode("\v\u0016\t\u0001Tìíû÷", "\u0010g\vÛ¹à¯\tNåX");
}
