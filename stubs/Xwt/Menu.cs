// Stand-in for the Xwt UI toolkit (headless): menus and menu items keep their items and state; Popup opens and closes at once (no user), raising Opening and Closed.
using System;
using System.Collections.ObjectModel;

namespace Xwt
{
	public class MenuItemCollection : Collection<MenuItem>
	{
		readonly Menu owner;

		internal MenuItemCollection (Menu owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem (int index, MenuItem item)
		{
			base.InsertItem (index, item);
			item.ParentMenu = owner;
		}

		protected override void RemoveItem (int index)
		{
			this[index].ParentMenu = null;
			base.RemoveItem (index);
		}

		protected override void ClearItems ()
		{
			foreach (var i in this)
				i.ParentMenu = null;
			base.ClearItems ();
		}
	}

	public class Menu : IDisposable
	{
		public Menu ()
		{
			Items = new MenuItemCollection (this);
		}

		public MenuItemCollection Items { get; }
		public bool IsOpen { get; private set; }

		/// <summary>The item whose sub-menu this is, if any.</summary>
		public MenuItem ParentItem { get; internal set; }

		/// <summary>What the platform engine made for the menu.</summary>
		public object Backend => Toolkit.GetBackend (this);

		public virtual void Popup (Widget parentWidget) => Open ();
		public virtual void Popup (Widget parentWidget, double x, double y) => Open ();

		/// <summary>Nobody chooses an item in a headless toolkit: the menu opens and closes again.</summary>
		void Open ()
		{
			IsOpen = true;
			Opening?.Invoke (this, EventArgs.Empty);
			IsOpen = false;
			Closed?.Invoke (this, EventArgs.Empty);
		}

		public event EventHandler Opening;
		public event EventHandler Closed;

		public event EventHandler Disposed;

		public void Dispose ()
		{
			foreach (var i in Items)
				i.Dispose ();
			Disposed?.Invoke (this, EventArgs.Empty);
		}
	}

	public class MenuItem : IDisposable
	{
		Menu subMenu;

		public MenuItem ()
		{
		}

		public MenuItem (string label)
		{
			Label = label;
		}

		public string Label { get; set; }
		public bool Sensitive { get; set; } = true;
		public string TooltipText { get; set; }
		public string ToolTip { get => TooltipText; set => TooltipText = value; }
		public KeyShortcut Shortcut { get; set; }
		internal Menu ParentMenu { get; set; }

		/// <summary>What the platform engine made for the item.</summary>
		public object MenuItemBackend => Toolkit.GetBackend (this);

		public Menu SubMenu {
			get => subMenu;
			set {
				if (subMenu != null)
					subMenu.ParentItem = null;
				subMenu = value;
				if (value != null)
					value.ParentItem = this;
			}
		}

		public event EventHandler Clicked;

		public virtual void Dispose ()
		{
			subMenu?.Dispose ();
		}
	}

	public class CheckBoxMenuItem : MenuItem
	{
		bool isChecked;

		public CheckBoxMenuItem ()
		{
		}

		public CheckBoxMenuItem (string label) : base (label)
		{
		}

		public bool Checked {
			get => isChecked;
			set {
				if (isChecked == value)
					return;
				isChecked = value;
				Toggled?.Invoke (this, EventArgs.Empty);
			}
		}

		public event EventHandler Toggled;
	}

	public class SeparatorMenuItem : MenuItem
	{
	}
}
