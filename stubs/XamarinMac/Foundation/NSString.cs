// Stand-in for Xamarin.Mac's Foundation value classes (NSString, NSData, NSError, NSArray, NSDictionary, NSRange):
// each holds its managed value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObjCRuntime;

namespace Foundation
{
	public class NSString : NSObject, AppKit.INSPasteboardWriting
	{
		readonly string value;

		public NSString (string value) { this.value = value ?? string.Empty; }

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

		public static NSData FromArray (byte[] buffer) => new NSData ((byte[])buffer.Clone ());

		public static NSData FromStream (Stream stream)
		{
			using (var memory = new MemoryStream ()) {
				stream.CopyTo (memory);
				return new NSData (memory.ToArray ());
			}
		}

		public byte[] ToArray () => (byte[])bytes.Clone ();
	}

	public class NSError : NSObject
	{
		public NSError () { }
		public NSError (NSString domain, nint code) { Domain = domain; Code = code; }

		public string Domain { get; }
		public nint Code { get; }
		public string LocalizedDescription => "The operation couldn’t be completed. (" + Domain + " error " + Code + ".)";
		public string Description => LocalizedDescription;

		public override string ToString () => LocalizedDescription;
	}

	public struct NSRange
	{
		public nint Location;
		public nint Length;

		public NSRange (nint location, nint length) { Location = location; Length = length; }

		public static readonly nint NotFound = nint.MaxValue;
	}

	public class NSArray : NSObject
	{
		protected readonly List<NSObject> items;

		internal NSArray (IEnumerable<NSObject> objects) { items = new List<NSObject> (objects); }

		public nuint Count => (nuint)items.Count;

		public static NSArray FromNSObjects (params NSObject[] items) => new NSArray (items ?? Array.Empty<NSObject> ());
		public static NSArray FromArray<T> (T[] items) where T : NSObject => new NSArray (items);

		public T GetItem<T> (nuint index) where T : NSObject => items [(int)index] as T;

		public static T[] FromArray<T> (NSArray array) where T : NSObject => array?.items.OfType<T> ().ToArray ();
	}

	public class NSDictionary : NSObject
	{
		protected readonly Dictionary<NSObject, NSObject> map = new Dictionary<NSObject, NSObject> ();

		public NSDictionary () { }
		public NSDictionary (NSObject key, NSObject value) { map [key] = value; }

		public NSObject[] Keys => map.Keys.ToArray ();

		public virtual NSObject this [NSObject key] {
			get => key != null && map.TryGetValue (key, out var v) ? v : null;
			set => map [key] = value;
		}

		public virtual NSObject this [string key] {
			get => this [(NSObject)new NSString (key)];
			set => this [(NSObject)new NSString (key)] = value;
		}
	}

	public class NSMutableDictionary : NSDictionary
	{
		public override void SetValueForKey (NSObject value, NSString key) => map [key] = value;
		// The objects stand for their handles (a nil key is refused, as the real dictionary refuses it).
		public void LowlevelSetObject (IntPtr obj, IntPtr key) => map [ObjCRuntime.Runtime.GetNSObject (key)] = ObjCRuntime.Runtime.GetNSObject (obj);
	}
}
