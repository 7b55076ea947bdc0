// Stand-in for the Xwt UI toolkit (headless): data fields, list/tree stores, cell views, item collections and the list widgets (ComboBox, ListBox, ListView, TreeView) with their selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xwt.Drawing;

namespace Xwt
{
	public interface IDataField
	{
		Type FieldType { get; }
		int Index { get; }
	}

	public class DataField : IDataField
	{
		internal int index = -1;

		internal DataField (Type type)
		{
			FieldType = type;
		}

		public Type FieldType { get; }
		public int Index => index;
	}

	public class DataField<T> : DataField
	{
		public DataField () : base (typeof (T))
		{
		}
	}

	public class ListRowEventArgs : EventArgs
	{
		public ListRowEventArgs (int row)
		{
			Row = row;
		}

		public int Row { get; }
	}

	public interface IListDataSource
	{
		int RowCount { get; }
		object GetValue (int row, int column);
		void SetValue (int row, int column, object value);
		Type[] ColumnTypes { get; }
		event EventHandler<ListRowEventArgs> RowInserted;
		event EventHandler<ListRowEventArgs> RowDeleted;
		event EventHandler<ListRowEventArgs> RowChanged;
	}

	/// <summary>Rows of values, one column per data field.</summary>
	public class ListStore : IListDataSource
	{
		readonly IDataField[] fields;
		readonly List<object[]> rows = new List<object[]> ();

		public ListStore (params IDataField[] fields)
		{
			this.fields = fields;
			for (int i = 0; i < fields.Length; i++)
				if (fields[i] is DataField f)
					f.index = i;
		}

		public int RowCount => rows.Count;
		public Type[] ColumnTypes => fields.Select (f => f.FieldType).ToArray ();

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
			RowInserted?.Invoke (this, new ListRowEventArgs (r));
			return r;
		}

		public int InsertRowAfter (int row)
		{
			rows.Insert (row + 1, new object[fields.Length]);
			RowInserted?.Invoke (this, new ListRowEventArgs (row + 1));
			return row + 1;
		}

		public int InsertRowBefore (int row)
		{
			rows.Insert (row, new object[fields.Length]);
			RowInserted?.Invoke (this, new ListRowEventArgs (row));
			return row;
		}

		public void RemoveRow (int row)
		{
			rows.RemoveAt (row);
			RowDeleted?.Invoke (this, new ListRowEventArgs (row));
		}

		public void Clear ()
		{
			for (int r = rows.Count - 1; r >= 0; r--)
				RemoveRow (r);
		}

		public void SetValue<T> (int row, IDataField<T> column, T value) => SetValue (row, Column (column), value);

		public void SetValue<T> (int row, DataField<T> column, T value) => SetValue (row, Column (column), value);

		public T GetValue<T> (int row, DataField<T> column)
		{
			var v = rows[row][Column (column)];
			return v == null ? default : (T)v;
		}

		public void SetValues<T1> (int row, DataField<T1> c1, T1 v1) => SetValue (row, c1, v1);

		public void SetValues<T1, T2> (int row, DataField<T1> c1, T1 v1, DataField<T2> c2, T2 v2)
		{
			SetValue (row, c1, v1);
			SetValue (row, c2, v2);
		}

		public void SetValues<T1, T2, T3> (int row, DataField<T1> c1, T1 v1, DataField<T2> c2, T2 v2, DataField<T3> c3, T3 v3)
		{
			SetValue (row, c1, v1);
			SetValue (row, c2, v2);
			SetValue (row, c3, v3);
		}

		public object GetValue (int row, int column) => rows[row][column];

		public void SetValue (int row, int column, object value)
		{
			rows[row][column] = value;
			RowChanged?.Invoke (this, new ListRowEventArgs (row));
		}

		public event EventHandler<ListRowEventArgs> RowInserted;
		public event EventHandler<ListRowEventArgs> RowDeleted;
		public event EventHandler<ListRowEventArgs> RowChanged;
	}

	public interface IDataField<T> : IDataField
	{
	}

	/// <summary>A position in a tree store.</summary>
	public class TreePosition
	{
		internal TreePosition (TreeStore store, TreePosition parent)
		{
			Store = store;
			Parent = parent;
		}

		internal readonly TreeStore Store;
		internal readonly TreePosition Parent;
		internal readonly List<TreePosition> Children = new List<TreePosition> ();
		internal object[] Values;
	}

	public class TreeNavigator
	{
		TreePosition pos;

		internal TreeNavigator (TreePosition pos)
		{
			this.pos = pos;
		}

		public TreePosition CurrentPosition => pos;

		public TreeNavigator SetValue<T> (DataField<T> field, T value)
		{
			pos.Values[pos.Store.Column (field)] = value;
			return this;
		}

		public T GetValue<T> (DataField<T> field)
		{
			var v = pos.Values[pos.Store.Column (field)];
			return v == null ? default : (T)v;
		}

		public TreeNavigator AddChild ()
		{
			pos = pos.Store.AddChildAt (pos);
			return this;
		}

		public bool MoveToParent ()
		{
			if (pos.Parent == null)
				return false;
			pos = pos.Parent;
			return true;
		}

		public bool MoveToChild ()
		{
			if (pos.Children.Count == 0)
				return false;
			pos = pos.Children[0];
			return true;
		}

		public bool MoveNext ()
		{
			var list = pos.Parent?.Children ?? pos.Store.Roots;
			int i = list.IndexOf (pos);
			if (i + 1 >= list.Count)
				return false;
			pos = list[i + 1];
			return true;
		}

		public bool MovePrevious ()
		{
			var list = pos.Parent?.Children ?? pos.Store.Roots;
			int i = list.IndexOf (pos);
			if (i <= 0)
				return false;
			pos = list[i - 1];
			return true;
		}

		public void Remove ()
		{
			var list = pos.Parent?.Children ?? pos.Store.Roots;
			list.Remove (pos);
		}
	}

	public class TreeStore
	{
		readonly IDataField[] fields;
		internal readonly List<TreePosition> Roots = new List<TreePosition> ();

		public TreeStore (params IDataField[] fields)
		{
			this.fields = fields;
		}

		internal int Column (IDataField field)
		{
			int c = Array.IndexOf (fields, field);
			if (c < 0)
				throw new ArgumentException ("The field is not a column of this store");
			return c;
		}

		internal TreePosition AddChildAt (TreePosition parent)
		{
			var p = new TreePosition (this, parent) { Values = new object[fields.Length] };
			(parent?.Children ?? Roots).Add (p);
			return p;
		}

		public TreeNavigator AddNode () => new TreeNavigator (AddChildAt (null));
		public TreeNavigator AddNode (TreePosition parent) => new TreeNavigator (AddChildAt (parent));
		public TreeNavigator GetFirstNode () => new TreeNavigator (Roots.Count > 0 ? Roots[0] : null);
		public TreeNavigator GetNavigatorAt (TreePosition pos) => new TreeNavigator (pos);
		public void Clear () => Roots.Clear ();
	}

	// Cell views: how a column shows a field.

	public abstract class CellView
	{
		public bool Visible { get; set; } = true;
		public bool Expands { get; set; }
		public IDataField VisibleField { get; set; }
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
		public IDataField MarkupField { get; set; }
		public IDataField EditableField { get; set; }
		public string Text { get; set; }
		public bool Editable { get; set; }
		public EllipsizeMode Ellipsize { get; set; }

		public event EventHandler<WidgetEventArgs> TextChanged;
	}

	public class WidgetEventArgs : EventArgs
	{
		public bool Handled { get; set; }
	}

	public class ImageCellView : CellView
	{
		public ImageCellView ()
		{
		}

		public ImageCellView (IDataField imageField)
		{
			ImageField = imageField;
		}

		public IDataField ImageField { get; set; }
		public Image Image { get; set; }
	}

	public class CheckBoxCellView : CellView
	{
		public CheckBoxCellView ()
		{
		}

		public CheckBoxCellView (IDataField activeField)
		{
			ActiveField = activeField;
		}

		public IDataField ActiveField { get; set; }
		public IDataField StateField { get; set; }
		public IDataField EditableField { get; set; }
		public bool Editable { get; set; }
		public bool Active { get; set; }

		public event EventHandler<WidgetEventArgs> Toggled;
	}

	public class ComboBoxCellView : CellView
	{
		public IDataField SelectedIndexField { get; set; }
		public IDataField ItemsField { get; set; }
		public bool Editable { get; set; }
	}

	public class CanvasCellView : CellView
	{
		protected virtual void OnDraw (Context ctx, Rectangle cellArea)
		{
		}

		protected virtual Size OnGetRequiredSize () => Size.Zero;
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
		public bool SortIndicatorVisible { get; set; }
		public IDataField SortDataField { get; set; }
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

		public void UnselectRow (int row)
		{
			if (selected.Remove (row))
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
		IListDataSource source;

		public ListView ()
		{
		}

		public ListView (IListDataSource source)
		{
			DataSource = source;
		}

		public ListViewColumnCollection Columns { get; } = new ListViewColumnCollection ();
		public bool HeadersVisible { get; set; } = true;
		public GridLinesVisibility GridLinesVisible { get; set; }
		public int CurrentEventRow { get; internal set; } = -1;

		public IListDataSource DataSource {
			get => source;
			set {
				if (source != null) {
					source.RowInserted -= OnRowInserted;
					source.RowDeleted -= OnRowDeleted;
				}
				source = value;
				UnselectAll ();
				if (source != null) {
					source.RowInserted += OnRowInserted;
					source.RowDeleted += OnRowDeleted;
				}
			}
		}

		void OnRowInserted (object s, ListRowEventArgs e) => RowsShifted (e.Row, 1);
		void OnRowDeleted (object s, ListRowEventArgs e) => RowsShifted (e.Row, -1);

		protected override int Count => source?.RowCount ?? 0;

		/// <summary>Row at a point: rows are laid out one line high under the header.</summary>
		public int GetRowAtPosition (double x, double y)
		{
			double rowHeight = Font.Size * 1.25 + 4, header = HeadersVisible ? rowHeight : 0;
			int row = (int)((y - header) / rowHeight);
			return y < header || row >= Count ? -1 : row;
		}

		public int GetRowAtPosition (Point p) => GetRowAtPosition (p.X, p.Y);

		public event EventHandler<ListViewRowEventArgs> RowActivated;

		public void ActivateRow (int row) => RowActivated?.Invoke (this, new ListViewRowEventArgs (row));
	}

	public class ListViewRowEventArgs : EventArgs
	{
		public ListViewRowEventArgs (int row)
		{
			RowIndex = row;
		}

		public int RowIndex { get; }
	}

	/// <summary>Items of a ComboBox or ListBox: values with the text shown for them.</summary>
	public class ItemCollection : System.Collections.ObjectModel.Collection<object>
	{
		readonly Dictionary<object, string> labels = new Dictionary<object, string> ();

		public event EventHandler<ItemCollectionEventArgs> Changed;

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

	public class ItemCollectionEventArgs : EventArgs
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
		public IListDataSource ItemsSource { get; set; }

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

	public class ComboBoxEntry : ComboBox
	{
		public TextEntry TextEntry { get; } = new TextEntry ();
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
		public IListDataSource DataSource { get; set; }

		protected override int Count => DataSource?.RowCount ?? Items.Count;

		public object SelectedItem {
			get => SelectedRow >= 0 && SelectedRow < Items.Count ? Items[SelectedRow] : null;
			set => SelectRow (Items.IndexOf (value));
		}

		public event EventHandler<ListViewRowEventArgs> RowActivated;

		public void ActivateRow (int row) => RowActivated?.Invoke (this, new ListViewRowEventArgs (row));
	}

	public class TreeView : Widget
	{
		TreePosition selected;

		public TreeView ()
		{
		}

		public TreeView (TreeStore store)
		{
			DataSource = store;
		}

		public TreeStore DataSource { get; set; }
		public ListViewColumnCollection Columns { get; } = new ListViewColumnCollection ();
		public bool HeadersVisible { get; set; } = true;
		public SelectionMode SelectionMode { get; set; } = SelectionMode.Single;

		public TreePosition SelectedRow => selected;

		public void SelectRow (TreePosition pos)
		{
			if (selected == pos)
				return;
			selected = pos;
			SelectionChanged?.Invoke (this, EventArgs.Empty);
		}

		public void UnselectAll () => SelectRow (null);

		public void ExpandRow (TreePosition pos, bool expandChildren)
		{
		}

		public void ExpandAll ()
		{
		}

		public void CollapseRow (TreePosition pos)
		{
		}

		public void ScrollToRow (TreePosition pos)
		{
		}

		public event EventHandler SelectionChanged;
	}
}
