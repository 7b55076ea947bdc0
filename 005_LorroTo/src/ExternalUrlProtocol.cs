using System;
using System.Collections.Generic;
using System.Net;
using Foundation;
using ObjCRuntime;
using WelreLio.Common.Logging;

namespace LorroTo;

public class ExternalUrlProtocol : NSUrlProtocol
{
	/// <summary>
	/// Intercepting the outgoing web request here.
	/// </summary>
	/// <returns><c>true</c>, if the request is handled here, <c>false</c> otherwise.</returns>
	/// <param name="request">Incoming request.</param>
	[Export ("canInitWithRequest:")]
	public static bool CanInitWithRequest (NSUrlRequest request)
	{
		if (GetProperty (Decode ("ÔúàþöøýèÍ©¹»¸\u008D\u0085¸\u0096\u0090baq\u007FiLI", "!1\u000C)&["), request) != null) { return false; }
		var path = request.Url.AbsoluteString;
		if (path.Contains (Decode ("", "\u0086i8z\u0089}e"))) {
			var indexOfDataDir = path.IndexOf (Decode ("»íûõÅ\u009A", "ù\u0082/ØÏ¹"));
			if (indexOfDataDir < 0) {
				return false;
			}
			var path2 = path[(indexOfDataDir + Decode (",|HDJ\u000B", "").Length)..];
			if (path2.StartsWith (Decode ("ðëÒÝ\u008E\u0094í", "ñùt88±1ÆÆ`")) || path2.StartsWith (Decode ("", "\u0013\u0008æüK æáþm-kµ-"))) {
				supportedExternalUrls.Add (path2);
			}
			return false;
		}
		return supportedExternalUrls.Contains (path);
	}
	/// <summary>
	/// A canonical version of the request is actually the actual request itself.
	/// That's it.
	/// </summary>
	/// <returns>The canonical request for request.</returns>
	/// <param name="request">Original request.</param>
	[Export ("canonicalRequestForRequest:")]
	public static NSUrlRequest GetCanonicalRequest (NSUrlRequest request)
	{
		return request;
	}

	public ExternalUrlProtocol (IntPtr handle) : base (handle)
	{
	}

	void SetHeader (NSMutableDictionary headers, string key, string value)
	{
		headers.SetValueForKey (new NSString (value), new NSString (key));
	}

	void OpenResponse (string url)
	{
		totalBytesRead = 0;
		try {
			var webRequest = WebRequest.Create (url) as HttpWebRequest;
			if (webRequest == null) {
				Log.Warn (MessageFormatter.Format (Decode ("", "_Nü»É¬\u008B{×á¿Hm+"), url));
				return;
			}
			webRequest.MaximumAutomaticRedirections = 10;
			webRequest.MaximumResponseHeadersLength = 4;
			webRequest.UseDefaultCredentials = false;
			webRequest.Credentials = null;
			response = (HttpWebResponse)webRequest.GetResponse ();
		} catch (Exception ex) {
			Log.Warn (MessageFormatter.Format (Decode ("", "5\u0084ØT\u0005\u000CÓ°µÕ'"), url, ex.Message));
		}
	}

	// Continue to load in chunks until exhausted
	// Note this is a synchronous operation and will block
	// the calling thread.
	public byte[] ReadChunk ()
	{
		int bytesRead = -1;

		if (response == null) { return null; }
		var source = response.GetResponseStream ();

		var totalBytesToRead = TOTAL_BYTES_TO_READ;

		if (totalBytesToRead <= 0) { return null; }

		if (buffer == null) {
			buffer = new byte[(int)TOTAL_BYTES_TO_READ];
		}
		try {
			bytesRead = source.Read (buffer, 0, (int)totalBytesToRead);
		} catch (Exception ex) {
			Log.Warn (MessageFormatter.Format (Decode ("\u0084°¬³\u00AD\u0090\u0082\u009D\u0097!zn\u007FnAO\u0012M2>';;C\u001E\u001EX\u001Béúú÷ÍÈÔ\u0097Ë·\u00A0ÙúÁ\u0093ß\u008B÷%,h+\\", "+C7\u001C¶üg"), response.ResponseUri.ToString (), ex.Message));
			bytesRead = 0;
		}
		if (bytesRead > 0) {
			totalBytesRead += bytesRead;
			var read = new byte[bytesRead];

			for (int i = 0; i < bytesRead; i++) {
				read[i] = buffer[i];
			}

			return read;
		}

		return null;
	}

	static string Decode (string text, string key)
	{
		char num = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int num2 = 0; num2 < array.Length; num2++)
		{
			array[num2] = (char)(array[num2] ^ ((int)num + num2 * 7) % 255);
		}
		return new string(array);
	}

	static readonly ILogger Log = LogManager.GetLogger (Decode ("", "éÕ\u0019}¬U"));

	void LoadUrl (INSUrlProtocolClient client, string contentType, string url)
	{
		var nsHeaders = new NSMutableDictionary ();
		SetHeader (nsHeaders, Decode ("¼foviR\u0005lYS09=5M&\u0002\u0019\u0013ô§ÞêöÁÄÚ", "(\u0083\u0090Ág9u"), Decode ("ß", "\u0086CAêïËÞ\u0097U"));
		SetHeader (nsHeaders, Decode ("IluxWX\u001Fz/):'3\u000FG0\u0014\u0013éú¹ÓÇÈÔÒÌ¶", "*G\u001Ex"), Decode ("XMGDRP1a\u0007#\u0011\r", "óQ`u\u0096Ô÷F"));
		SetHeader (nsHeaders, Decode ("\n?9*\0\u0002\u0007WÕñÿó", "Ú\u000C\u0090Ñ\u0016 \\\u0005æi&b£"), contentType);
		var sentHeaders = false;
		OpenResponse (url);
		if (response != null) {
			while (true) {
				var chunk = ReadChunk ();
				if (!sentHeaders) {
					var httpResponse = new NSHttpUrlResponse (Request.Url, 200, Decode ("àöî", ""), nsHeaders);
					client.ReceivedResponse (this, httpResponse, NSUrlCacheStoragePolicy.NotAllowed);
					sentHeaders = true;
				}
				if (chunk is null || chunk.Length < 1) {
					client.FinishedLoading (this);
					break;
				}
				var dataChunk = NSData.FromArray (chunk);
				client.DataLoaded (this, dataChunk);
			}
		} else {
			var httpResponse = new NSHttpUrlResponse (Request.Url, 404, Decode ("1)?", "6FÁÁøû"), nsHeaders);
			client.ReceivedResponse (this, httpResponse, NSUrlCacheStoragePolicy.NotAllowed);
			client.FinishedLoading (this);
		}
	}

	public override void StartLoading ()
	{
		var request = Request; // get the original NSUrlRequest
		var mutableRequest = request.MutableCopy () as NSMutableUrlRequest; // create a mutable copy of that request
		var path = request.Url.AbsoluteString; // get a string version of the URL being loaded

		// set the handled property of our mutable request to tell us that we are handling this request
		SetProperty (new NSString (Decode ("", "")), Decode ("²\u00AD¶¢¬J]ftVFSXR\r-=>\r\r\u000B=\u0018ý", ""), mutableRequest);

		// get the data associated with the URL and tell our client about it
		var contentType = Decode ("", "Î\u0083¦åf");
		var client = Client;
		LoadUrl (client, contentType, path);
	}

	/// <summary>
	/// We could clean up after canceled requests, but nothing is done here.
	/// </summary>
	public override void StopLoading ()
	{
	}

	static readonly HashSet<string> supportedExternalUrls = new HashSet<string> ();

	System.Net.HttpWebResponse response;
	const long TOTAL_BYTES_TO_READ = 128 * 1024; // each download chunk will be approx 128k
	long totalBytesRead = 0;
	byte[] buffer;
}
