// Stand-in for the Xwt UI toolkit (headless): data fields, the list store, cell views, item collections and the list widgets (ComboBox, ListBox, ListView) with their selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xwt.Drawing;

namespace Xwt
{
	public interface IDataField
	{
	}

	public class DataField : IDataField
	{
		internal DataField ()
		{
		}
	}

	public class DataField<T> : DataField
	{
		public DataField ()
		{
		}
	}

	/// <summary>Rows of values, one column per data field.</summary>
	public class ListStore
	{
		readonly IDataField[] fields;
		readonly List<object[]> rows = new List<object[]> ();

		public ListStore (params IDataField[] fields)
		{
			this.fields = fields;
		}

		int Column (IDataField field)
		{
			int c = Array.IndexOf (fields, field);
			if (c < 0)
				throw new ArgumentException ("The field is not a column of this store");
			return c;
		}

		public int AddRow ()
		{
			rows.Add (new object[fields.Length]);
			int r = rows.Count - 1;
			RowsShifted?.Invoke (r, 1);
			return r;
		}

		public void RemoveRow (int row)
		{
			rows.RemoveAt (row);
			RowsShifted?.Invoke (row, -1);
		}

		public void Clear ()
		{
			for (int r = rows.Count - 1; r >= 0; r--)
				RemoveRow (r);
		}

		public void SetValue<T> (int row, DataField<T> column, T value) => SetValue (row, Column (column), value);

		public void SetValue (int row, int column, object value)
		{
			rows[row][column] = value;
		}

		/// <summary>Row inserted (+1) or removed (-1) at an index: lets a list view keep its selection on the same rows.</summary>
		internal event Action<int, int> RowsShifted;
	}

	// Cell views: how a column shows a field.

	public abstract class CellView
	{
	}

	public class TextCellView : CellView
	{
		public TextCellView (IDataField textField)
		{
			TextField = textField;
		}

		public IDataField TextField { get; set; }
	}

	public class ListViewColumn
	{
		readonly List<CellView> views = new List<CellView> ();

		public ListViewColumn (string title)
		{
			Title = title;
		}

		public string Title { get; set; }
		public bool Expands { get; set; }
		public IList<CellView> Views => views;
	}

	public class ListViewColumnCollection : System.Collections.ObjectModel.Collection<ListViewColumn>
	{
		public ListViewColumn Add (string title, params IDataField[] fields)
		{
			var c = new ListViewColumn (title);
			foreach (var f in fields)
				c.Views.Add (new TextCellView (f));
			Add (c);
			return c;
		}
	}

	/// <summary>Selection of rows shared by the list widgets.</summary>
	public abstract class RowSelectionWidget : Widget
	{
		readonly SortedSet<int> selected = new SortedSet<int> ();

		public void UnselectAll ()
		{
			if (selected.Count == 0)
				return;
			selected.Clear ();
			OnSelectionChanged (EventArgs.Empty);
		}

		/// <summary>Keeps the selection on the same rows when rows are inserted or removed above it.</summary>
		internal void RowsShifted (int row, int delta)
		{
			var old = selected.ToArray ();
			selected.Clear ();
			bool changed = false;
			foreach (var r in old) {
				if (delta < 0 && r == row) {
					changed = true;
					continue;
				}
				selected.Add (r >= row ? r + delta : r);
			}
			if (changed)
				OnSelectionChanged (EventArgs.Empty);
		}

		public event EventHandler SelectionChanged;

		protected virtual void OnSelectionChanged (EventArgs e) => SelectionChanged?.Invoke (this, e);
	}

	public class ListView : RowSelectionWidget
	{
		ListStore source;

		public ListView (ListStore source)
		{
			DataSource = source;
		}

		public ListViewColumnCollection Columns { get; } = new ListViewColumnCollection ();
		public bool HeadersVisible { get; set; } = true;

		public ListStore DataSource {
			get => source;
			set {
				if (source != null)
					source.RowsShifted -= RowsShifted;
				source = value;
				UnselectAll ();
				if (source != null)
					source.RowsShifted += RowsShifted;
			}
		}
	}

	/// <summary>Items of a ComboBox or ListBox: values with the text shown for them.</summary>
	public class ItemCollection : System.Collections.ObjectModel.Collection<object>
	{
		readonly Dictionary<object, string> labels = new Dictionary<object, string> ();

		internal event EventHandler<ItemCollectionEventArgs> Changed;

		protected override void InsertItem (int index, object item)
		{
			base.InsertItem (index, item);
			Changed?.Invoke (this, new ItemCollectionEventArgs (index, 1));
		}

		protected override void RemoveItem (int index)
		{
			var item = this[index];
			base.RemoveItem (index);
			Changed?.Invoke (this, new ItemCollectionEventArgs (index, -1));
		}

		protected override void ClearItems ()
		{
			int n = Count;
			base.ClearItems ();
			labels.Clear ();
			Changed?.Invoke (this, new ItemCollectionEventArgs (0, -n));
		}

		protected override void SetItem (int index, object item)
		{
			base.SetItem (index, item);
			Changed?.Invoke (this, new ItemCollectionEventArgs (index, 0));
		}
	}

	class ItemCollectionEventArgs : EventArgs
	{
		public ItemCollectionEventArgs (int index, int delta)
		{
			Index = index;
			Delta = delta;
		}

		public int Index { get; }
		public int Delta { get; }
	}

	public class ComboBox : Widget
	{
		int selectedIndex = -1;

		public ComboBox ()
		{
			Items.Changed += (s, e) => {
				if (selectedIndex < 0 || selectedIndex < e.Index)
					return;
				if (e.Delta < 0 && selectedIndex < e.Index - e.Delta) {
					selectedIndex = -1;
					OnSelectionChanged (EventArgs.Empty);
				} else
					selectedIndex += e.Delta;
			};
		}

		public ItemCollection Items { get; } = new ItemCollection ();

		public int SelectedIndex {
			get => selectedIndex;
			set {
				if (value < -1 || value >= Items.Count)
					value = -1;
				if (selectedIndex == value)
					return;
				selectedIndex = value;
				OnSelectionChanged (EventArgs.Empty);
			}
		}

		public event EventHandler SelectionChanged;

		protected virtual void OnSelectionChanged (EventArgs e) => SelectionChanged?.Invoke (this, e);
	}

	public class ListBox : RowSelectionWidget
	{
		public ListBox ()
		{
			Items.Changed += (s, e) => {
				if (e.Delta == 0)
					return;
				if (e.Delta < 0 && Items.Count == 0)
					UnselectAll ();
				else if (e.Delta > 0)
					RowsShifted (e.Index, e.Delta);
				else
					RowsShifted (e.Index, -1);
			};
		}

		public ItemCollection Items { get; } = new ItemCollection ();
	}
}
