// Stand-in for Xamarin.Mac's Foundation URL loading (NSUrl, NSUrlRequest, NSUrlResponse, NSUrlProtocol). NSUrlProtocol.RegisterClass
// keeps the registered protocol classes; a request the program loads (NSUrlProtocol.Load) is handed to the first class whose
// CanInitWithRequest accepts it, and its StartLoading answers through the client.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ObjCRuntime;

namespace Foundation
{
	public class NSUrl : NSObject
	{
		readonly Uri uri;
		readonly string text;

		public NSUrl (string urlString)
		{
			text = urlString;
			Uri.TryCreate (urlString, UriKind.Absolute, out uri);
		}

		public NSUrl (string path, bool isDir) : this (new Uri (System.IO.Path.GetFullPath (path)).AbsoluteUri) { }

		public static NSUrl FromString (string s) => s == null ? null : new NSUrl (s);
		public static NSUrl FromFilename (string path) => new NSUrl (path, false);

		public string AbsoluteString => uri?.AbsoluteUri ?? text;
		public string Scheme => uri?.Scheme;
		public string Path => uri != null ? Uri.UnescapeDataString (uri.AbsolutePath) : null;
		public bool IsFileUrl => uri != null && uri.IsFile;

		public static implicit operator Uri (NSUrl url) => url?.uri;

		public override string ToString () => AbsoluteString;
	}

	public class NSUrlRequest : NSObject
	{
		public NSUrlRequest (NSUrl url) { Url = url; }

		public NSUrl Url { get; protected set; }

		internal NSMutableDictionary Properties { get; } = new NSMutableDictionary ();

		public NSObject MutableCopy ()
		{
			var copy = new NSMutableUrlRequest (Url);
			foreach (var key in Properties.Keys)
				copy.Properties [key] = Properties [key];
			return copy;
		}
	}

	public class NSMutableUrlRequest : NSUrlRequest
	{
		public NSMutableUrlRequest (NSUrl url) : base (url) { }
	}

	public enum NSUrlCacheStoragePolicy : ulong
	{
		NotAllowed = 2,
	}

	public class NSUrlResponse : NSObject
	{
		public NSUrlResponse (NSUrl url, string mimetype, nint expectedContentLength, string textEncodingName)
		{
			Url = url;
		}

		public NSUrl Url { get; }
	}

	public class NSHttpUrlResponse : NSUrlResponse
	{
		public NSHttpUrlResponse (NSUrl url, string mimetype, nint expectedContentLength, string textEncodingName)
			: base (url, mimetype, expectedContentLength, textEncodingName) { }

		public NSHttpUrlResponse (NSUrl url, nint statusCode, string httpVersion, NSDictionary headerFields)
			: base (url, null, -1, null) { }
	}

	public interface INSUrlProtocolClient
	{
		void ReceivedResponse (NSUrlProtocol protocol, NSUrlResponse response, NSUrlCacheStoragePolicy policy);
		void DataLoaded (NSUrlProtocol protocol, NSData data);
		void FinishedLoading (NSUrlProtocol protocol);
		void FailedWithError (NSUrlProtocol protocol, NSError error);
	}

	public class NSUrlProtocol : NSObject
	{
		static readonly List<Type> registered = new List<Type> ();

		protected NSUrlProtocol (NativeHandle handle) : base (handle) { }

		public NSUrlRequest Request { get; private set; }
		public INSUrlProtocolClient Client { get; private set; }

		// Request properties: values a protocol marks a request with (e.g. "handled"), kept on the request.
		public static void SetProperty (NSObject value, string key, NSMutableUrlRequest inRequest) => inRequest.Properties [key] = value;
		public static NSObject GetProperty (string key, NSUrlRequest inRequest) => inRequest.Properties [key];

		public virtual void StartLoading () { }
		public virtual void StopLoading () { }

		public static bool RegisterClass (Class protocolClass)
		{
			lock (registered)
				registered.Insert (0, protocolClass.Type);
			return true;
		}

		// Hands a request the program loads to the most recently registered protocol class that accepts it
		// (its static CanInitWithRequest), created with its (handle) constructor as the runtime does; false if none does.
		internal static bool Load (NSUrlRequest request, INSUrlProtocolClient client)
		{
			Type[] types;
			lock (registered)
				types = registered.ToArray ();
			foreach (var type in types) {
				var canInit = type.GetMethod ("CanInitWithRequest", BindingFlags.Public | BindingFlags.Static);
				if (canInit == null || !(bool)canInit.Invoke (null, new object[] { request }))
					continue;
				var ctor = type.GetConstructors (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.First (c => c.GetParameters ().Length == 1);
				var protocol = (NSUrlProtocol)ctor.Invoke (new object[] { ctor.GetParameters () [0].ParameterType == typeof (NativeHandle) ? (object)NativeHandle.Zero : IntPtr.Zero });
				protocol.Request = request;
				protocol.Client = client;
				protocol.StartLoading ();
				return true;
			}
			return false;
		}
	}
}
