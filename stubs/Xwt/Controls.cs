// Stand-in for the Xwt UI toolkit (headless): labels, buttons, check and radio buttons, entries, sliders and the other simple controls; they keep their state and raise their events when the code changes it.
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt.Drawing;

namespace Xwt
{
	public class Label : Widget
	{
		string text = string.Empty;

		public Label ()
		{
		}

		public Label (string text)
		{
			Text = text;
		}

		public string Text {
			get => text;
			set {
				text = value ?? string.Empty;
				Markup = null;
				OnPreferredSizeChanged ();
			}
		}

		public string Markup { get; set; }
		public Alignment TextAlignment { get; set; }
		public EllipsizeMode Ellipsize { get; set; }
		public WrapMode Wrap { get; set; }
		public bool Selectable { get; set; }

		public event EventHandler<LinkLabelEventArgs> LinkClicked;

		protected virtual void OnLinkClicked (LinkLabelEventArgs args) => LinkClicked?.Invoke (this, args);

		protected override Size OnGetPreferredSize (SizeConstraint widthConstraint, SizeConstraint heightConstraint)
		{
			var layout = new TextLayout { Text = text, Font = Font };
			if (Wrap != WrapMode.None && widthConstraint.IsConstrained)
				layout.Width = widthConstraint.AvailableSize;
			return layout.GetSize ();
		}
	}

	public class LinkLabelEventArgs : EventArgs
	{
		public LinkLabelEventArgs (Uri target)
		{
			Target = target;
		}

		public Uri Target { get; }
		public bool Handled { get; set; }
	}

	public class LinkLabel : Label
	{
		public LinkLabel ()
		{
		}

		public LinkLabel (string text) : base (text)
		{
		}

		public Uri Uri { get; set; }

		public event EventHandler<NavigateToUrlEventArgs> NavigateToUrl;

		/// <summary>Follows the link: raises NavigateToUrl; nothing opens a browser here.</summary>
		public void Activate ()
		{
			var args = new NavigateToUrlEventArgs (Uri);
			OnNavigateToUrl (args);
		}

		protected virtual void OnNavigateToUrl (NavigateToUrlEventArgs e) => NavigateToUrl?.Invoke (this, e);
	}

	public class NavigateToUrlEventArgs : EventArgs
	{
		public NavigateToUrlEventArgs (Uri uri)
		{
			Uri = uri;
		}

		public Uri Uri { get; }
		public bool Handled { get; set; }
	}

	public class Button : Widget
	{
		string label;
		Image image;

		public Button ()
		{
		}

		public Button (string label)
		{
			this.label = label;
		}

		public Button (Image img, string label)
		{
			image = img;
			this.label = label;
		}

		public Button (Image img)
		{
			image = img;
		}

		public string Label { get => label; set { label = value; OnPreferredSizeChanged (); } }
		public Image Image { get => image; set { image = value; OnPreferredSizeChanged (); } }
		public bool UseMnemonic { get; set; } = true;
		public ButtonStyle Style { get; set; }
		public ButtonType Type { get; set; }
		public ContentPosition ImagePosition { get; set; }
		public Color LabelColor { get; set; }
		public bool IsDefault { get; set; }

		public event EventHandler Clicked;

		protected virtual void OnClicked (EventArgs e) => Clicked?.Invoke (this, e);

		/// <summary>Presses the button as a user would: raises Clicked when it is sensitive.</summary>
		public void Click ()
		{
			if (Sensitive)
				OnClicked (EventArgs.Empty);
		}

		protected override Size OnGetPreferredSize (SizeConstraint widthConstraint, SizeConstraint heightConstraint)
		{
			var t = new TextLayout { Text = label ?? string.Empty, Font = Font }.GetSize ();
			var i = image?.Size ?? Size.Zero;
			return new Size (t.Width + i.Width + 16, Math.Max (t.Height, i.Height) + 8);
		}
	}

	public class ToggleButton : Button
	{
		bool active;

		public ToggleButton ()
		{
		}

		public ToggleButton (string label) : base (label)
		{
		}

		public ToggleButton (Image img) : base (img)
		{
		}

		public bool Active {
			get => active;
			set {
				if (active == value)
					return;
				active = value;
				OnToggled (EventArgs.Empty);
			}
		}

		public event EventHandler Toggled;

		protected virtual void OnToggled (EventArgs e) => Toggled?.Invoke (this, e);

		protected override void OnClicked (EventArgs e)
		{
			Active = !Active;
			base.OnClicked (e);
		}
	}

	public class MenuButton : Button
	{
		public MenuButton ()
		{
		}

		public MenuButton (string label) : base (label)
		{
		}

		public Menu Menu { get; set; }

		public event EventHandler MenuRequested;

		/// <summary>Opens the button's menu: asks MenuRequested for one when none is set, then pops it up.</summary>
		protected override void OnClicked (EventArgs e)
		{
			base.OnClicked (e);
			var args = new MenuButtonEventArgs { Menu = Menu };
			MenuRequested?.Invoke (this, args);
			(args.Menu ?? Menu)?.Popup (this);
		}
	}

	public class MenuButtonEventArgs : EventArgs
	{
		public Menu Menu { get; set; }
	}

	public class CheckBox : Widget
	{
		CheckBoxState state;
		string label;

		public CheckBox ()
		{
		}

		public CheckBox (string label)
		{
			this.label = label;
		}

		public string Label { get => label; set { label = value; OnPreferredSizeChanged (); } }
		public bool AllowMixed { get; set; }

		public bool Active {
			get => state == CheckBoxState.On;
			set => State = value ? CheckBoxState.On : CheckBoxState.Off;
		}

		public CheckBoxState State {
			get => state;
			set {
				if (state == value)
					return;
				state = value;
				OnToggled (EventArgs.Empty);
			}
		}

		public event EventHandler Toggled;
		public event EventHandler Clicked;

		protected virtual void OnToggled (EventArgs e) => Toggled?.Invoke (this, e);
		protected virtual void OnClicked (EventArgs e) => Clicked?.Invoke (this, e);

		/// <summary>Clicks the box as a user would: flips its state, raises Clicked.</summary>
		public void Click ()
		{
			if (!Sensitive)
				return;
			State = state == CheckBoxState.On ? CheckBoxState.Off : CheckBoxState.On;
			OnClicked (EventArgs.Empty);
		}

		protected override Size OnGetPreferredSize (SizeConstraint widthConstraint, SizeConstraint heightConstraint)
		{
			var t = new TextLayout { Text = label ?? string.Empty, Font = Font }.GetSize ();
			return new Size (t.Width + 20, Math.Max (t.Height, 16));
		}
	}

	public class RadioButtonGroup
	{
		internal readonly List<RadioButton> buttons = new List<RadioButton> ();
		RadioButton active;

		public RadioButton ActiveRadioButton {
			get => active;
			set {
				if (value != null)
					value.Active = true;
				else if (active != null)
					active.Active = false;
			}
		}

		internal void SetActive (RadioButton b)
		{
			if (active == b)
				return;
			var old = active;
			active = b;
			if (old != null && old != b)
				old.SetActiveState (false);
			ActiveRadioButtonChanged?.Invoke (this, EventArgs.Empty);
		}

		internal void Clear (RadioButton b)
		{
			if (active == b) {
				active = null;
				ActiveRadioButtonChanged?.Invoke (this, EventArgs.Empty);
			}
		}

		public event EventHandler ActiveRadioButtonChanged;
	}

	public class RadioButton : Widget
	{
		RadioButtonGroup group;
		bool active;
		string label;

		public RadioButton ()
		{
			Group = new RadioButtonGroup ();
		}

		public RadioButton (string label) : this ()
		{
			this.label = label;
		}

		public RadioButton (RadioButtonGroup group) : this ()
		{
			Group = group;
		}

		public RadioButton (string label, RadioButtonGroup group) : this (group)
		{
			this.label = label;
		}

		public RadioButton (Widget content) : this ()
		{
			Content = content;
		}

		public string Label { get => label; set { label = value; OnPreferredSizeChanged (); } }
		public new Widget Content { get => base.Content; set => base.Content = value; }

		public RadioButtonGroup Group {
			get => group;
			set {
				if (group == value || value == null)
					return;
				if (group != null) {
					group.buttons.Remove (this);
					group.Clear (this);
				}
				group = value;
				group.buttons.Add (this);
				if (active)
					group.SetActive (this);
			}
		}

		public bool Active {
			get => active;
			set {
				if (active == value)
					return;
				SetActiveState (value);
				if (value)
					group.SetActive (this);
				else
					group.Clear (this);
			}
		}

		internal void SetActiveState (bool value)
		{
			active = value;
			OnActiveChanged (EventArgs.Empty);
		}

		public event EventHandler ActiveChanged;
		public event EventHandler Clicked;

		protected virtual void OnActiveChanged (EventArgs e) => ActiveChanged?.Invoke (this, e);
		protected virtual void OnClicked (EventArgs e) => Clicked?.Invoke (this, e);

		public void Click ()
		{
			if (!Sensitive)
				return;
			Active = true;
			OnClicked (EventArgs.Empty);
		}
	}

	public class TextEntry : Widget
	{
		string text = string.Empty;
		int cursor, selectionLength;

		public TextEntry ()
		{
		}

		public string Text {
			get => text;
			set {
				value = value ?? string.Empty;
				if (text == value)
					return;
				text = value;
				cursor = Math.Min (cursor, text.Length);
				selectionLength = 0;
				OnChanged (EventArgs.Empty);
			}
		}

		public string PlaceholderText { get; set; }
		public bool ReadOnly { get; set; }
		public bool ShowFrame { get; set; } = true;
		public bool MultiLine { get; set; }
		public Alignment TextAlignment { get; set; }
		public bool HasCompletions => false;

		public int CursorPosition {
			get => cursor;
			set { cursor = Math.Max (0, Math.Min (value, text.Length)); selectionLength = 0; OnSelectionChanged (EventArgs.Empty); }
		}

		public int SelectionStart {
			get => cursor;
			set { cursor = Math.Max (0, Math.Min (value, text.Length)); selectionLength = Math.Min (selectionLength, text.Length - cursor); OnSelectionChanged (EventArgs.Empty); }
		}

		public int SelectionLength {
			get => selectionLength;
			set { selectionLength = Math.Max (0, Math.Min (value, text.Length - cursor)); OnSelectionChanged (EventArgs.Empty); }
		}

		public string SelectedText {
			get => text.Substring (cursor, selectionLength);
			set {
				var v = value ?? string.Empty;
				var start = cursor;
				Text = text.Substring (0, start) + v + text.Substring (start + selectionLength);
				cursor = start;
				selectionLength = v.Length;
			}
		}

		public void SelectAll ()
		{
			cursor = 0;
			selectionLength = text.Length;
			OnSelectionChanged (EventArgs.Empty);
		}

		public void SetCompletions (string[] completions)
		{
		}

		/// <summary>The user pressed Enter in the entry.</summary>
		public void Activate () => OnActivated (EventArgs.Empty);

		public event EventHandler Changed;
		public event EventHandler Activated;
		public event EventHandler SelectionChanged;

		protected virtual void OnChanged (EventArgs e) => Changed?.Invoke (this, e);
		protected virtual void OnActivated (EventArgs e) => Activated?.Invoke (this, e);
		protected virtual void OnSelectionChanged (EventArgs e) => SelectionChanged?.Invoke (this, e);

		protected override Size OnGetPreferredSize (SizeConstraint widthConstraint, SizeConstraint heightConstraint)
			=> new Size (120, Font.Size * 1.25 + 8);
	}

	public class PasswordEntry : TextEntry
	{
		public string Password { get => Text; set => Text = value; }
	}

	public class SearchTextEntry : TextEntry
	{
	}

	public class ImageView : Widget
	{
		Image image;

		public ImageView ()
		{
		}

		public ImageView (Image image)
		{
			this.image = image;
		}

		public Image Image { get => image; set { image = value; OnPreferredSizeChanged (); } }

		protected override Size OnGetPreferredSize (SizeConstraint widthConstraint, SizeConstraint heightConstraint) => image?.Size ?? Size.Zero;
	}

	public class Slider : Widget
	{
		double value, min, max = 100;

		internal Slider (Orientation o)
		{
			Orientation = o;
		}

		public Orientation Orientation { get; }
		public double MinimumValue { get => min; set { min = value; Value = this.value; } }
		public double MaximumValue { get => max; set { max = value; Value = this.value; } }
		public double StepIncrement { get; set; } = 1;
		public bool SnapToTicks { get; set; }
		public int Digits { get; set; }
		public double SliderPosition => max > min ? (value - min) / (max - min) : 0;

		public double Value {
			get => value;
			set {
				var v = Math.Max (min, Math.Min (max, value));
				if (this.value == v)
					return;
				this.value = v;
				OnValueChanged (EventArgs.Empty);
			}
		}

		public event EventHandler ValueChanged;

		protected virtual void OnValueChanged (EventArgs e) => ValueChanged?.Invoke (this, e);
	}

	public class HSlider : Slider
	{
		public HSlider () : base (Orientation.Horizontal)
		{
		}
	}

	public class VSlider : Slider
	{
		public VSlider () : base (Orientation.Vertical)
		{
		}
	}

	public class SpinButton : Widget
	{
		double value, min, max = 100;

		public double MinimumValue { get => min; set { min = value; Value = this.value; } }
		public double MaximumValue { get => max; set { max = value; Value = this.value; } }
		public double IncrementValue { get; set; } = 1;
		public int Digits { get; set; }
		public bool Wrap { get; set; }
		public bool IsIndeterminate { get; set; }

		public double Value {
			get => value;
			set {
				var v = Math.Max (min, Math.Min (max, value));
				if (this.value == v)
					return;
				this.value = v;
				ValueChanged?.Invoke (this, EventArgs.Empty);
			}
		}

		public event EventHandler ValueChanged;
	}

	public class ProgressBar : Widget
	{
		double fraction;

		public double Fraction { get => fraction; set => fraction = Math.Max (0, Math.Min (1, value)); }
		public bool Indeterminate { get; set; }
	}

	public class Spinner : Widget
	{
		public bool Animate { get; set; }
	}

	public class Separator : Widget
	{
		internal Separator (Orientation o)
		{
			Orientation = o;
		}

		public Orientation Orientation { get; }

		protected override Size OnGetPreferredSize (SizeConstraint widthConstraint, SizeConstraint heightConstraint)
			=> Orientation == Orientation.Horizontal ? new Size (0, 1) : new Size (1, 0);
	}

	public class HSeparator : Separator
	{
		public HSeparator () : base (Orientation.Horizontal)
		{
		}
	}

	public class VSeparator : Separator
	{
		public VSeparator () : base (Orientation.Vertical)
		{
		}
	}

	public class DatePicker : Widget
	{
		DateTime dateTime = DateTime.Now;

		public DateTime DateTime {
			get => dateTime;
			set {
				if (dateTime == value)
					return;
				dateTime = value;
				ValueChanged?.Invoke (this, EventArgs.Empty);
				DateChanged?.Invoke (this, EventArgs.Empty);
			}
		}

		public DateTime Date { get => dateTime.Date; set => DateTime = value.Date + dateTime.TimeOfDay; }

		public event EventHandler ValueChanged;
		public event EventHandler DateChanged;
	}

	public class ColorPicker : Widget
	{
		Color color = Colors.Black;

		public Color Color {
			get => color;
			set {
				if (color == value)
					return;
				color = value;
				ColorChanged?.Invoke (this, EventArgs.Empty);
			}
		}

		public bool SupportsAlpha { get; set; }
		public string Title { get; set; }
		public event EventHandler ColorChanged;
	}
}
