namespace LorroTo
{
	using System;
	using System.CodeDom.Compiler;
	using Foundation;
	using ObjCRuntime;


	public class ResourceUrlProtocol : Foundation.NSUrlProtocol
	{
		public ResourceUrlProtocol (nint handle) : base (handle)
		{
		}

		[Export ("canInitWithRequest:")]
		public static bool CanInitWithRequest (Foundation.NSUrlRequest request)
		{
			return request.Url.Scheme == DecodeString ("", ("3\b" + '±' + 'z' + 'T' + 'ª'));
		}

		static string DecodeString (string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}

		[Export ("canonicalRequestForRequest:")]
		public static NSUrlRequest GetCanonicalRequest (Foundation.NSUrlRequest request)
		{
			return request;
		}

		public override void StartLoading ()
		{
			var client = Client;

			System.IO.Stream retval;
			string mimeType;
			WelreLio.ResourceLoading.ResourceProvider.GetResource(Request.Url, out retval, out mimeType);

			if (retval != null) {
				var response = new NSHttpUrlResponse (Request.Url, mimeType, -1, null);

				client.ReceivedResponse (this, response, NSUrlCacheStoragePolicy.NotAllowed);

				var data = NSData.FromStream (retval);
				client.DataLoaded (this, data);

				client.FinishedLoading (this);
			} else
				client.FailedWithError (this, new NSError ());
		}

		public override void StopLoading ()
		{
		}
	}
}
