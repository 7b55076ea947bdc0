// Stand-in for Xamarin.Mac's Foundation value classes (NSString, NSData, NSNumber, NSError, NSArray, NSDictionary, NSRange):
// each holds its managed value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObjCRuntime;

namespace Foundation
{
	public class NSString : NSObject
	{
		readonly string value;

		public NSString (string value) { this.value = value ?? string.Empty; }

		public nint Length => value.Length;

		public static implicit operator string (NSString s) => s?.value;
		public static explicit operator NSString (string s) => s == null ? null : new NSString (s);

		public override string ToString () => value;
		public override bool Equals (object obj) => obj is NSString s && s.value == value;
		public override int GetHashCode () => value.GetHashCode ();

		public static string FromHandle (NativeHandle handle) => null;
	}

	public class NSData : NSObject
	{
		readonly byte[] bytes;

		public NSData (byte[] bytes) { this.bytes = bytes ?? Array.Empty<byte> (); }

		public nuint Length => (nuint)bytes.Length;

		public static NSData FromArray (byte[] buffer) => new NSData ((byte[])buffer.Clone ());

		public static NSData FromStream (Stream stream)
		{
			using (var memory = new MemoryStream ()) {
				stream.CopyTo (memory);
				return new NSData (memory.ToArray ());
			}
		}

		public static NSData FromFile (string path) => File.Exists (path) ? new NSData (File.ReadAllBytes (path)) : null;

		public byte[] ToArray () => (byte[])bytes.Clone ();

		public Stream AsStream () => new MemoryStream (bytes, false);

		public bool Save (string file, bool auxiliaryFile)
		{
			File.WriteAllBytes (file, bytes);
			return true;
		}
	}

	public class NSNumber : NSObject
	{
		readonly double value;

		public NSNumber (double value) { this.value = value; }
		public NSNumber (long value) { this.value = value; }
		public NSNumber (bool value) { this.value = value ? 1 : 0; }

		public static NSNumber FromDouble (double value) => new NSNumber (value);
		public static NSNumber FromBoolean (bool value) => new NSNumber (value);
		public static NSNumber FromInt32 (int value) => new NSNumber (value);
		public static NSNumber FromInt64 (long value) => new NSNumber (value);

		public double DoubleValue => value;
		public int Int32Value => (int)value;
		public long Int64Value => (long)value;
		public bool BoolValue => value != 0;

		public override string ToString () => value.ToString (System.Globalization.CultureInfo.InvariantCulture);
	}

	public class NSError : NSObject
	{
		public NSError () { }
		public NSError (NSString domain, nint code) { Domain = domain; Code = code; }
		public NSError (NSString domain, nint code, NSDictionary userInfo) : this (domain, code) { }

		public string Domain { get; }
		public nint Code { get; }
		public string LocalizedDescription => "The operation couldn’t be completed. (" + Domain + " error " + Code + ".)";

		public override string ToString () => LocalizedDescription;
	}

	public struct NSRange
	{
		public nint Location;
		public nint Length;

		public NSRange (nint location, nint length) { Location = location; Length = length; }
		public NSRange (int location, int length) { Location = location; Length = length; }

		public static readonly nint NotFound = nint.MaxValue;
	}

	public class NSArray : NSObject
	{
		protected readonly List<NSObject> items;

		public NSArray () { items = new List<NSObject> (); }
		internal NSArray (IEnumerable<NSObject> objects) { items = new List<NSObject> (objects); }

		public nuint Count => (nuint)items.Count;

		public static NSArray FromNSObjects (params NSObject[] items) => new NSArray (items ?? Array.Empty<NSObject> ());
		public static NSArray FromObjects (params object[] items) => new NSArray ((items ?? Array.Empty<object> ()).Select (NSObject.FromObject));
		public static NSArray FromArray<T> (T[] items) where T : NSObject => new NSArray (items);
		public static NSArray FromStrings (params string[] items) => new NSArray (items.Select (s => (NSObject)new NSString (s)));
		public static T[] ArrayFromHandle<T> (NativeHandle handle) where T : class => Array.Empty<T> ();

		public T GetItem<T> (nuint index) where T : NSObject => items [(int)index] as T;

		public static T[] FromArray<T> (NSArray array) where T : NSObject => array?.items.OfType<T> ().ToArray ();
	}

	public class NSDictionary : NSObject
	{
		protected readonly Dictionary<NSObject, NSObject> map = new Dictionary<NSObject, NSObject> ();

		public NSDictionary () { }
		public NSDictionary (NSObject key, NSObject value) { map [key] = value; }

		public nuint Count => (nuint)map.Count;
		public NSObject[] Keys => map.Keys.ToArray ();
		public NSObject[] Values => map.Values.ToArray ();

		public virtual NSObject this [NSObject key] {
			get => key != null && map.TryGetValue (key, out var v) ? v : null;
			set => map [key] = value;
		}

		public virtual NSObject this [string key] {
			get => this [(NSObject)new NSString (key)];
			set => this [(NSObject)new NSString (key)] = value;
		}

		public NSObject ObjectForKey (NSObject key) => this [key];
		public bool ContainsKey (NSObject key) => map.ContainsKey (key);

		public static NSDictionary FromObjectAndKey (NSObject obj, NSObject key) => new NSDictionary (key, obj);
		public static NSDictionary FromObjectsAndKeys (NSObject[] objects, NSObject[] keys)
		{
			var d = new NSDictionary ();
			for (int i = 0; i < objects.Length; i++)
				d.map [keys [i]] = objects [i];
			return d;
		}
	}

	public class NSMutableDictionary : NSDictionary
	{
		public void Add (NSObject key, NSObject value) => map [key] = value;
		public void SetValueForKey (NSObject value, NSString key) => map [key] = value;
		public void Remove (NSObject key) => map.Remove (key);
		public void Clear () => map.Clear ();
	}
}
