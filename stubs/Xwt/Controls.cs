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
			}
		}

		public string Markup { get; set; }
		public Alignment TextAlignment { get; set; }
		public WrapMode Wrap { get; set; }

		internal override Size NaturalSize ()
		{
			var layout = new TextLayout { Text = text, Font = Font };
			if (Wrap != WrapMode.None && WidthRequest > 0)
				layout.Width = WidthRequest;
			return layout.GetSize ();
		}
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

		public string Label { get => label; set { label = value; } }
		public Image Image { get => image; set { image = value; } }
		public ButtonStyle Style { get; set; }
		public bool IsDefault { get; set; }

		public event EventHandler Clicked;

		protected virtual void OnClicked (EventArgs e) => Clicked?.Invoke (this, e);

		/// <summary>Presses the button as a user would: raises Clicked when it is sensitive.</summary>
		public void Click ()
		{
			if (Sensitive)
				OnClicked (EventArgs.Empty);
		}

		internal override Size NaturalSize ()
		{
			var t = new TextLayout { Text = label ?? string.Empty, Font = Font }.GetSize ();
			var i = image?.Size ?? Size.Zero;
			return new Size (t.Width + i.Width + 16, Math.Max (t.Height, i.Height) + 8);
		}
	}

	public class CheckBox : Widget
	{
		CheckBoxState state;
		string label;

		public CheckBox ()
		{
		}

		public string Label { get => label; set { label = value; } }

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

		protected virtual void OnToggled (EventArgs e) => Toggled?.Invoke (this, e);

		internal override Size NaturalSize ()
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

		public string Label { get => label; set { label = value; } }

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
		public bool MultiLine { get; set; }

		public int CursorPosition {
			get => cursor;
			set { cursor = Math.Max (0, Math.Min (value, text.Length)); selectionLength = 0; OnSelectionChanged (EventArgs.Empty); }
		}

		public event EventHandler Changed;
		public event EventHandler SelectionChanged;

		protected virtual void OnChanged (EventArgs e) => Changed?.Invoke (this, e);
		protected virtual void OnSelectionChanged (EventArgs e) => SelectionChanged?.Invoke (this, e);

		internal override Size NaturalSize ()
			=> new Size (120, Font.Size * 1.25 + 8);
	}

	public class PasswordEntry : TextEntry
	{
	}

	public class ImageView : Widget
	{
		Image image;

		public ImageView (Image image)
		{
			this.image = image;
		}

		internal override Size NaturalSize () => image?.Size ?? Size.Zero;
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

	public class ProgressBar : Widget
	{
		double fraction;

		public double Fraction { get => fraction; set => fraction = Math.Max (0, Math.Min (1, value)); }
	}
}
