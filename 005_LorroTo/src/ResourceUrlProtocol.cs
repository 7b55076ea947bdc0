/*
 * Serves requests for one custom URL scheme from embedded resources. The runtime asks
 * CanInitWithRequest whether a request's scheme matches a decoded string, then StartLoading sends
 * the resource's response, data and completion to the client, or an error.
 */
using System;

namespace LorroTo
{

	public class ResourceUrlProtocol : Foundation.NSUrlProtocol
	{
		public ResourceUrlProtocol(nint handle) : base((ObjCRuntime.NativeHandle)handle)
		{
		}


		[Foundation.ExportAttribute("canInitWithRequest:")]
		public static bool CanInitWithRequest(Foundation.NSUrlRequest request)
		{

			return request.Url.Scheme == DecodeString("ØÖË£¿ºº\u008E", "Z\u001BÃxõS÷");
		}
		[Foundation.ExportAttribute("canonicalRequestForRequest:")]
		public static Foundation.NSUrlRequest GetCanonicalRequest(Foundation.NSUrlRequest request)
		{
			return request;
		}




		static string DecodeString(string encoded, string key)
		{
			// The key needs at least four characters; their code points are summed and cut to a
			// 16-bit seed.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				// Each mask is (seed + 7 × index) mod 255, so index 3 adds 21 before reduction;
				// decoding the result again with the same key restores the input.
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		public override void StartLoading()
		{
			var client = this.Client;
			System.IO.Stream stream;
			string contentType;
			WelreLio.Desktop.EmbeddedResources.TryOpenUri((Uri)Request.Url, out stream, out contentType);
			if (stream != null)
			{
				var response = new Foundation.NSHttpUrlResponse(Request.Url, contentType, -1, null);
				// The client gets the response, then the data, then completion, and the response
				// is kept out of the URL cache.
				client.ReceivedResponse(this, response, Foundation.NSUrlCacheStoragePolicy.NotAllowed);
				Foundation.NSData data = Foundation.NSData.FromStream(stream);
				client.DataLoaded(this, data);
				client.FinishedLoading(this);
			}
			else
			{
				// A missing resource gets an empty NSError.
				client.FailedWithError(this, new Foundation.NSError());
			}
		}

		public override void StopLoading()
		{
		}
	}
}
