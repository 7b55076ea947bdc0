// Stand-in for the Xwt UI toolkit (headless): data transfer types and the clipboard (an in-process store).
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt.Drawing;

namespace Xwt
{
	public sealed class TransferDataType : IEquatable<TransferDataType>
	{
		TransferDataType (string id)
		{
			Id = id;
		}

		public string Id { get; }

		public static readonly TransferDataType Text = new TransferDataType ("text");
		public static readonly TransferDataType Uri = new TransferDataType ("uri");
		public static readonly TransferDataType Image = new TransferDataType ("image");

		public static TransferDataType FromType (Type type) => new TransferDataType (type.AssemblyQualifiedName);

		public bool Equals (TransferDataType other) => other != null && other.Id == Id;
		public override bool Equals (object obj) => Equals (obj as TransferDataType);
		public override int GetHashCode () => Id.GetHashCode ();
		public override string ToString () => Id;
		public static bool operator == (TransferDataType a, TransferDataType b) => ReferenceEquals (a, b) || (a is object && a.Equals (b));
		public static bool operator != (TransferDataType a, TransferDataType b) => !(a == b);
	}

	public interface ITransferData
	{
	}

	/// <summary>A set of values by data type: what the clipboard and a drop hold.</summary>
	public class TransferDataStore : ITransferData
	{
		readonly Dictionary<TransferDataType, object> data = new Dictionary<TransferDataType, object> ();

		internal void AddText (string text) => data[TransferDataType.Text] = text;
		public void AddImage (Image image) => data[TransferDataType.Image] = image;
		public void AddValue (TransferDataType type, object value) => data[type] = value;
		public void Clear () => data.Clear ();

		public string Text => GetValue (TransferDataType.Text) as string;
		public Image Image => GetValue (TransferDataType.Image) as Image;

		public object GetValue (TransferDataType type) => type != null && data.TryGetValue (type, out var v) ? v : null;
	}

	/// <summary>The clipboard of this process: what is set can be read back.</summary>
	public static class Clipboard
	{
		static readonly TransferDataStore store = new TransferDataStore ();

		public static void SetText (string text)
		{
			store.Clear ();
			store.AddText (text);
		}

		public static string GetText () => store.Text;

		public static void SetImage (Image image)
		{
			store.Clear ();
			store.AddImage (image);
		}

		public static Image GetImage () => store.Image;

		/// <summary>Sets a value, first clearing what is there when asked to (else it stands beside the other formats).</summary>
		public static void SetData (TransferDataType type, object data, bool cleanClipboardFirst)
		{
			if (cleanClipboardFirst)
				store.Clear ();
			store.AddValue (type, data);
		}

		public static object GetData (TransferDataType type) => store.GetValue (type);
	}
}
