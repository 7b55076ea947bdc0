/*
 * Holds the JSON fields of a machine identification request and the static helpers that sign and
 * encrypt it. The static constructor derives SecretKey from decoded text and builds HmacKey from
 * SecretKey plus generated digits and characters. CreateAuthorizationToken makes a fresh request
 * id, signs the request details with BuildAuthorizationHash, and then serializes and encrypts the
 * filled object with SecretKey, which Decrypt also uses.
 */
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Globalization;
using System.Text;
using Version = System.Version;

namespace WelreLio.Core;
public sealed class MachineIdRequest
{
	#region JSON request container.

	[JsonProperty (Required = Required.Always, PropertyName = "RequestId")]
	public Guid RequestId { get; set; }

	/// <summary>
	/// Uses the same XOR routine as FileExtensions.Decode, with the seed taken from the first four
	/// key characters.
	/// </summary>
	private static string Decode (string  text,
								  string  key)
	{
		char seed;

		seed = (char)(key[0] +
					  key[1] +
					  key[2] +
					  key[3]);

		char[] chars = text.ToCharArray();

		for (int index = 0;
			 index < chars.Length;
			 index++)
		{
			chars[index] =
                (char)(chars[index] ^
						(seed + index * 7) % 255);
		}

		return new string (chars);
	}

	[JsonProperty (Required = Required.Always, PropertyName = "SessionId")]
	public Guid SessionId { get; set; }

	[JsonProperty (Required = Required.Always, PropertyName = "Mac")]
	public string Mac { get; set; }

	[JsonProperty (Required = Required.Always, PropertyName = "MachineId")]
	public Guid MachineId { get; set; }

	/// <summary>
	/// Json.NET treats Required.Always as mandatory, so deserialization fails when this property is
	/// missing; the setter's Version.Parse throws on malformed text.
	/// </summary>
	[JsonProperty (Required = Required.Always, PropertyName = "ApplicationVersion")]
	public string ApplicationVersionString
	{
		// Reading this property requires ApplicationVersion to be set, which
		// CreateAuthorizationToken does.
		get => ApplicationVersion.ToString();
		set => ApplicationVersion = Version.Parse(value);
	}

	[JsonIgnore]
	public Version ApplicationVersion { get; private set; }

	[JsonProperty (Required = Required.Always, PropertyName = "OsType")]
	public Definitions.OsType OsType { get; set; }

	[JsonProperty (Required = Required.Always, PropertyName = "OsVersion")]
	public string OsVersionString
	{
		get => OsVersion.ToString();
		set => OsVersion = Version.Parse(value);
	}

	[JsonIgnore]
	public Version OsVersion { get; private set; }

	[JsonProperty (Required = Required.Always, PropertyName = "OsDescription")]
	public string OsDescription { get; set; }
	#endregion
	#region Signing and calculating cloud authorization header.

	private static readonly string SecretKey;
	private static readonly byte[] HmacKey;

	/// <summary>
	/// Both keys are computed once, before any static member is used, so the signing and encryption
	/// methods rely on this order.
	/// </summary>
	static MachineIdRequest()
	{
		SecretKey =
			Decode (string.Empty,
					"º\"\u000BÇA«KÈ¸½");

		var builder = new StringBuilder (SecretKey);
		var position = 0;

		string suffix =
			Decode ("¨ª¾³\u008E\u009BÖÅÛ2> r\u0013I\u000B",
					"\u008EO¯8AÍ¼}3");

		// The loop runs five times, appending 5425, 5096, 4767, 4438 and 4109, each followed by
		// the next character of suffix, so suffix needs at least five characters.
		for (int number = 5425;
			 number > 4000;
			 number -= 329)
		{
			builder.Append (number.ToString ());
			builder.Append (suffix [position]);

			position++;
		}

		HmacKey = Encoding.UTF8.GetBytes (builder.ToString ());
    }

    /// <summary>
    /// Computes the X-Authorization HMAC of a request as a lowercase hex string.
    /// </summary>
    public static string BuildAuthorizationHash (Guid           requestId,
												 string         requestMethod,
												 Uri            requestUri,
												 DateTimeOffset dateRequested, string bodyJson)
    {
        using			    (HMACSHA256 hmac = new HMACSHA256 (HmacKey))
        {
            // The message uses only the absolute path of the URI, without its query, and the date
            // is formatted with the invariant culture so the text does not depend on the machine
            // locale.
            string message = requestId.ToString () +
							 requestMethod +
							 requestUri.AbsolutePath +
							 dateRequested.ToString (Decode ("þ÷ìåîçÕÜ÷\u008E\u00A0¹¨\u0091",
															 "ì\u0006²á\u000B\u001D\t"), CultureInfo.InvariantCulture) + bodyJson;

			// The whole message is lowercased before hashing, so the hash does not depend on the
			// case of the method, path or body.
			message = message.ToLower (CultureInfo.InvariantCulture);

            var            messageBytes    = Encoding.UTF8.GetBytes (message);
            var            hash            = hmac.ComputeHash (messageBytes);

            // BitConverter.ToString gives uppercase hex pairs for the 32-byte SHA-256 result; the
            // output is lowercased after the replacement.
            return BitConverter.ToString (hash).Replace (Decode ("\n",
																 "Ð\u0006¯\u00A0(z¦$X¦M\u0008ê\u000C7\u007Fè\u0098ö"), "").ToLower (CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Decrypts a string with the secret key.
    /// </summary>
    public static string Decrypt (string text)
    {
        return CryptoHelper.DecryptString (text, SecretKey);
    }

    /// <summary>
    /// Builds the encrypted machine identification token of a request.
    /// </summary>
    public static string CreateAuthorizationToken (MachineInfo machineInfo, string requestMethod, Uri requestUri, Guid sessionId, DateTimeOffset dateRequested, string bodyJson)
    {
		// Each call creates a new request id, so two tokens for identical inputs have different
		// hashes.
		var		requestId	=	Guid.NewGuid		();
         
        string	mac			=	BuildAuthorizationHash (requestId, requestMethod, requestUri, dateRequested, bodyJson);

        // The same request id goes into both the hash and the RequestId field, and
        // ApplicationVersion and OsVersion are set here through their private setters.
        return	CryptoHelper.EncryptString (
            JsonConvert.SerializeObject (new MachineIdRequest
			{
				RequestId			=	requestId,
				SessionId			=	sessionId,
				Mac					=	mac,
				MachineId			=	machineInfo.MachineId,
				ApplicationVersion	=	machineInfo.ApplicationVersion,
				OsType				=	machineInfo.OsType,
				OsVersion			=	machineInfo.OsVersion,
				OsDescription		=	machineInfo.OsDescription,
            }), SecretKey);
    }
    #endregion
    #region Preparing Object for JSON serialization.

	/// <summary>
	/// The parameterless constructor allows the object initializer in CreateAuthorizationToken and
	/// Json.NET deserialization.
	/// </summary>
	public MachineIdRequest()
	{
	}
    #endregion
}
