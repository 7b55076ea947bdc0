/*
 * Serves one custom URL scheme to the URL loading system: CanInitWithRequest accepts URLs whose
 * scheme equals a string Decode builds at runtime, and StartLoading gets a stream and content type
 * from BrainLinkSupport.HandleURL, then hands the client a response, the bytes and a finish call,
 * or an error when no stream comes back.
 */
using System;
using System.IO;
using Foundation;
using WelreLio;

namespace LorroTo
{
	public class Browser : NSUrlProtocol
	{

		public Browser (IntPtr handle) : base (handle)
		{
		}

		[Export ("canInitWithRequest:")]
		public static bool CanInitWithRequest (NSUrlRequest request)
		{
			return request.Url.Scheme == Decode ("[W4\"<;=\u000F", "Ñ\u000B\u009D·@Þ");
		}

		[Export ("canonicalRequestForRequest:")]
		public static NSUrlRequest GetCanonicalRequest (NSUrlRequest request)
		{
			return request;
		}

		public override void StartLoading ()
		{
			var client = Client;
			Stream stream;
			string contentType;
			BrainLinkSupport.HandleURL (Request.Url, out stream, out contentType);
			if (stream != null)
			{
				// A length of -1 leaves the content length unknown.
				var response = new NSHttpUrlResponse (Request.Url, contentType, -1, null);
				client.ReceivedResponse (this, response, NSUrlCacheStoragePolicy.NotAllowed);
				var data = NSData.FromStream (stream);
				client.DataLoaded (this, data);
				client.FinishedLoading (this);
			}
			else
			{
				var error = new NSError ();
				client.FailedWithError (this, error);
			}
		}

		public override void StopLoading ()
		{
		}

		private static string Decode (string text, string key)
		{
			// The key needs at least four chars, whose sum becomes the seed.
			var seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
			{
				// Because % binds before ^, each char is XORed with (seed + i * 7) mod 255.
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}

	}
}
