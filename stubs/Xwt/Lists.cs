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

		public int RowCount => rows.Count;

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

		public T GetValue<T> (int row, DataField<T> column)
		{
			var v = rows[row][Column (column)];
			return v == null ? default : (T)v;
		}

		public object GetValue (int row, int column) => rows[row][column];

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
		public bool Visible { get; set; } = true;
		public bool Expands { get; set; }
	}

	public class TextCellView : CellView
	{
		public TextCellView ()
		{
		}

		public TextCellView (IDataField textField)
		{
			TextField = textField;
		}

		public IDataField TextField { get; set; }
		public string Text { get; set; }
		public bool Editable { get; set; }
		public EllipsizeMode Ellipsize { get; set; }

		public event EventHandler<WidgetEventArgs> TextChanged;
	}

	public class WidgetEventArgs : EventArgs
	{
		public bool Handled { get; set; }
	}

	public class ListViewColumn
	{
		readonly List<CellView> views = new List<CellView> ();

		public ListViewColumn ()
		{
		}

		public ListViewColumn (string title)
		{
			Title = title;
		}

		public ListViewColumn (string title, CellView cellView) : this (title)
		{
			views.Add (cellView);
		}

		public string Title { get; set; }
		public bool CanResize { get; set; }
		public bool Expands { get; set; }
		public Alignment Alignment { get; set; }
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

		public ListViewColumn Add (string title, params CellView[] views)
		{
			var c = new ListViewColumn (title);
			foreach (var v in views)
				c.Views.Add (v);
			Add (c);
			return c;
		}
	}

	/// <summary>Selection of rows shared by the list widgets.</summary>
	public abstract class RowSelectionWidget : Widget
	{
		readonly SortedSet<int> selected = new SortedSet<int> ();

		public SelectionMode SelectionMode { get; set; } = SelectionMode.Single;
		public bool BorderVisible { get; set; } = true;
		public ScrollPolicy HorizontalScrollPolicy { get; set; } = ScrollPolicy.Automatic;
		public ScrollPolicy VerticalScrollPolicy { get; set; } = ScrollPolicy.Automatic;
		public int FocusedRow { get; set; } = -1;

		protected abstract int Count { get; }

		public int SelectedRow => selected.Count > 0 ? selected.Min : -1;
		public int[] SelectedRows => selected.ToArray ();

		public void SelectRow (int row)
		{
			if (row < 0 || row >= Count)
				return;
			if (SelectionMode != SelectionMode.Multiple)
				selected.Clear ();
			if (selected.Add (row) || SelectionMode != SelectionMode.Multiple)
				OnSelectionChanged (EventArgs.Empty);
		}

		public void SelectAll ()
		{
			for (int i = 0; i < Count; i++)
				selected.Add (i);
			OnSelectionChanged (EventArgs.Empty);
		}

		public void UnselectAll ()
		{
			if (selected.Count == 0)
				return;
			selected.Clear ();
			OnSelectionChanged (EventArgs.Empty);
		}

		public void ScrollToRow (int row)
		{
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

		public ListView ()
		{
		}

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

		protected override int Count => source?.RowCount ?? 0;

		/// <summary>Row at a point: rows are laid out one line high under the header.</summary>
		public int GetRowAtPosition (double x, double y)
		{
			double rowHeight = Font.Size * 1.25 + 4, header = HeadersVisible ? rowHeight : 0;
			int row = (int)((y - header) / rowHeight);
			return y < header || row >= Count ? -1 : row;
		}

		public int GetRowAtPosition (Point p) => GetRowAtPosition (p.X, p.Y);
	}

	/// <summary>Items of a ComboBox or ListBox: values with the text shown for them.</summary>
	public class ItemCollection : System.Collections.ObjectModel.Collection<object>
	{
		readonly Dictionary<object, string> labels = new Dictionary<object, string> ();

		internal event EventHandler<ItemCollectionEventArgs> Changed;

		public void Add (object item, string label)
		{
			if (item != null)
				labels[item] = label;
			Add (item);
		}

		public void Insert (int index, object item, string label)
		{
			if (item != null)
				labels[item] = label;
			Insert (index, item);
		}

		public string GetLabel (int index)
		{
			var item = this[index];
			return item != null && labels.TryGetValue (item, out var l) ? l : item?.ToString ();
		}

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
		public CellViewCollection Views { get; } = new CellViewCollection ();
		public ListStore ItemsSource { get; set; }

		/// <summary>Whether the list is dropped down; no user opens it here.</summary>
		public bool IsDropDownOpen { get; set; }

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

		public object SelectedItem {
			get => selectedIndex >= 0 ? Items[selectedIndex] : null;
			set => SelectedIndex = Items.IndexOf (value);
		}

		public string SelectedText {
			get => selectedIndex >= 0 ? Items.GetLabel (selectedIndex) : null;
			set {
				for (int i = 0; i < Items.Count; i++)
					if (Items.GetLabel (i) == value) {
						SelectedIndex = i;
						return;
					}
				SelectedIndex = -1;
			}
		}

		public event EventHandler SelectionChanged;

		protected virtual void OnSelectionChanged (EventArgs e) => SelectionChanged?.Invoke (this, e);
	}

	public class CellViewCollection : System.Collections.ObjectModel.Collection<CellView>
	{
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
		public CellViewCollection Views { get; } = new CellViewCollection ();
		ListStore source;

		/// <summary>Rows from a store instead of the items.</summary>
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

		protected override int Count => source?.RowCount ?? Items.Count;

		public object SelectedItem {
			get => SelectedRow >= 0 && SelectedRow < Items.Count ? Items[SelectedRow] : null;
			set => SelectRow (Items.IndexOf (value));
		}
	}

	public class TreeView : Widget
	{
	}
}
