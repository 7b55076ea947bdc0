/*
 * Serves requests for one custom URL scheme from app resources through the NSUrlProtocol loading
 * system. CanInitWithRequest claims requests whose scheme matches; StartLoading then fetches the
 * resource stream and either sends a response, its data and completion to the client, or reports
 * failure.
 */
using Foundation; using System; using System.Runtime.InteropServices; using System.Runtime.CompilerServices; using System.Runtime.Versioning; using System.Threading; using System.IO; using ObjCRuntime; namespace LorroTo {
public class MacWelreLioSchemeHandler : Foundation.NSUrlProtocol
{
public MacWelreLioSchemeHandler(nint handle) : base((ObjCRuntime.NativeHandle)handle)
{
}

[Foundation.ExportAttribute("canInitWithRequest:")]
public static bool CanInitWithRequest(Foundation.NSUrlRequest request)
{
	// The scheme name is rebuilt by DecodeString on every call.
	return request.Url.Scheme == DecodeString("\u009E\u0090rhfuCE", "\u00890Ër  \u00A0\u008C\u000BD\u0015÷ê");
}

[Foundation.ExportAttribute("canonicalRequestForRequest:")]
public static Foundation.NSUrlRequest GetCanonicalRequest(Foundation.NSUrlRequest request)
{
	return request;
}

public override void StartLoading()
{
	Foundation.INSUrlProtocolClient client = this.Client;
	global::System.IO.Stream stream;
	string mimeType;
	global::WelreLio.AppResources.Current.GetResourceStream((global::System.Uri)this.Request.Url, out stream, out mimeType);
	if (stream != null)
		{
			Foundation.NSHttpUrlResponse response;
			response = new Foundation.NSHttpUrlResponse(this.Request.Url, mimeType, (nint)(-1), null);
			// Caching is disallowed, so repeated loads reach StartLoading again.
			client.ReceivedResponse(this, response, Foundation.NSUrlCacheStoragePolicy.NotAllowed);
			Foundation.NSData data;
			data = Foundation.NSData.FromStream(stream);
			client.DataLoaded(this, data);
			client.FinishedLoading(this);
			return;
		}
	// Reached only when no stream was found; no response is sent first.
	client.FailedWithError(this, new Foundation.NSError());
}

public override void StopLoading()
{
}

static string DecodeString(string encoded, string key)
{
	// The seed sums the key's first four characters, so a shorter key throws
	// IndexOutOfRangeException.
	char seed = (char)(key[0] + key[1] + key[2] + key[3]);
	char[] chars = encoded.ToCharArray();
	// Each character is XORed with (seed + 7·i) mod 255, which varies with position.
	for (int i = 0; i < chars.Length; i++) chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
	return new string(chars);
}
}}
