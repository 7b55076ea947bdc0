// Stand-in for the Xwt UI toolkit (headless): data transfer types, the clipboard (an in-process store) and drag and drop.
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
		public static readonly TransferDataType Rtf = new TransferDataType ("rtf");
		public static readonly TransferDataType Html = new TransferDataType ("html");

		public static TransferDataType FromId (string id) => new TransferDataType (id);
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
		string Text { get; }
		Uri[] Uris { get; }
		Image Image { get; }
		object GetValue (TransferDataType type);
		T GetValue<T> () where T : class;
		bool HasType (TransferDataType type);
	}

	/// <summary>A set of values by data type: what the clipboard and a drop hold.</summary>
	public class TransferDataStore : ITransferData
	{
		readonly Dictionary<TransferDataType, object> data = new Dictionary<TransferDataType, object> ();

		internal void AddText (string text) => data[TransferDataType.Text] = text;
		internal void AddUris (params Uri[] uris) => data[TransferDataType.Uri] = uris;
		public void AddImage (Image image) => data[TransferDataType.Image] = image;
		public void AddValue (TransferDataType type, object value) => data[type] = value;
		public void AddValue<T> (T value) where T : class => data[TransferDataType.FromType (typeof (T))] = value;
		public void Clear () => data.Clear ();

		public IEnumerable<TransferDataType> DataTypes => data.Keys;

		public string Text => GetValue (TransferDataType.Text) as string;
		public Uri[] Uris => GetValue (TransferDataType.Uri) as Uri[];
		public Image Image => GetValue (TransferDataType.Image) as Image;

		public object GetValue (TransferDataType type) => type != null && data.TryGetValue (type, out var v) ? v : null;
		public T GetValue<T> () where T : class => GetValue (TransferDataType.FromType (typeof (T))) as T;
		public bool HasType (TransferDataType type) => type != null && data.ContainsKey (type);
	}

	/// <summary>The clipboard of this process: what is set can be read back.</summary>
	public static class Clipboard
	{
		static readonly TransferDataStore store = new TransferDataStore ();

		public static void Clear () => store.Clear ();

		public static void SetText (string text)
		{
			store.Clear ();
			store.AddText (text);
		}

		public static string GetText () => store.Text;

		public static bool ContainsText () => store.HasType (TransferDataType.Text);

		public static void SetImage (Image image)
		{
			store.Clear ();
			store.AddImage (image);
		}

		public static Image GetImage () => store.Image;

		public static bool ContainsImage () => store.HasType (TransferDataType.Image);

		public static void SetData (TransferDataType type, object data)
		{
			store.Clear ();
			store.AddValue (type, data);
		}

		public static void SetData<T> (T data) where T : class => SetData (TransferDataType.FromType (typeof (T)), data);

		/// <summary>Sets a value, first clearing what is there when asked to (else it stands beside the other formats).</summary>
		public static void SetData (TransferDataType type, object data, bool cleanClipboardFirst)
		{
			if (cleanClipboardFirst)
				store.Clear ();
			store.AddValue (type, data);
		}

		/// <summary>Adds a value beside the ones already set (several formats of one copy).</summary>
		public static void AddData (TransferDataType type, object data) => store.AddValue (type, data);

		public static object GetData (TransferDataType type) => store.GetValue (type);

		public static T GetData<T> () where T : class => store.GetValue<T> ();

		public static bool ContainsData (TransferDataType type) => store.HasType (type);

		public static bool ContainsData<T> () => store.HasType (TransferDataType.FromType (typeof (T)));

		public static ITransferData GetDataObject () => store;
	}

	public class DragOperation
	{
		internal DragOperation (Widget source)
		{
			Source = source;
			Data = new TransferDataStore ();
		}

		public Widget Source { get; }
		public TransferDataStore Data { get; }
		public DragDropAction AllowedActions { get; set; } = DragDropAction.All;

		public void SetDragImage (Image image, double hotX, double hotY)
		{
		}

		/// <summary>Nobody drags in a headless toolkit: the operation finishes at once without a drop.</summary>
		public void Start ()
		{
			Finished?.Invoke (this, new DragFinishedEventArgs (false));
		}

		public event EventHandler<DragFinishedEventArgs> Finished;
		public event EventHandler Started;
	}

	public class DragStartedEventArgs : EventArgs
	{
		public DragStartedEventArgs (DragOperation operation)
		{
			DragOperation = operation;
		}

		public DragOperation DragOperation { get; }
	}

	public class DragFinishedEventArgs : EventArgs
	{
		public DragFinishedEventArgs (bool deleteSource)
		{
			DeleteSource = deleteSource;
		}

		public bool DeleteSource { get; }
	}

	public class DragOverEventArgs : EventArgs
	{
		public DragOverEventArgs (Point position, ITransferData data, DragDropAction action)
		{
			Position = position;
			Data = data;
			Action = action;
			AllowedAction = action;
		}

		public Point Position { get; }
		public ITransferData Data { get; }
		public DragDropAction Action { get; }
		public DragDropAction AllowedAction { get; set; }
	}

	public class DragEventArgs : EventArgs
	{
		public DragEventArgs (Point position, ITransferData data, DragDropAction action)
		{
			Position = position;
			Data = data;
			Action = action;
		}

		public Point Position { get; }
		public ITransferData Data { get; }
		public DragDropAction Action { get; }
		public bool Success { get; set; }
	}
}
