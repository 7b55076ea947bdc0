/*
 * A small rounded canvas button shows an attachment source through one child label, or placeholder
 * text when there is none. Assigning Source restyles the label: it starts from the theme colors,
 * then a type's or tag's own colors and icon override them. Releases on the canvas and on the
 * label both go to one handler, which raises SourceClicked or EmptyClicked depending on whether
 * Source is set.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Presentation;
using WelreLio.Model;
using WelreLio.Model.Entities;
using WelreLio.Diagnostics.Logging;

namespace WelreLio.Widgets {
	public class AttachmentSourceButton : Canvas {
		EntityLabel label;
		Color textColor;
		Color backgroundColor;
		IAttachmentSource source;
		BrainHost host;
		string placeholderText;
		static readonly ILogger logger = LogFactory.GetLogger(DecodeString("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4`\\[W^,&77\u00144\u0001\0\u000EàïÓíëÒÂÚ", "®\u001D_~¶ÍÁi Æ\u0088"));
		public EventHandler SourceClicked;
		public EventHandler EmptyClicked;

		public IAttachmentSource Source {
			get => source; set {
				source = value;
				if (source == null) {
					label.Text = placeholderText;
					label.TextColor = Palette.MutedText;
					label.BackgroundColor = Colors.Transparent;
					label.Icon = null; 
				} else {
					label.Text = host.Resolve(source).Item;
					label.TextColor = textColor;
					label.BackgroundColor = backgroundColor;
					// The icon is cleared first so that an icon from an earlier type does not
					// remain when the new source has none.
					label.Icon = null;
					if (source is ThoughtType type) {
						((EntityCache.Collection<ThoughtType>)host.GetTypes()).Track(type);
						if (type.ForegroundColor.HasValue)
							label.TextColor = type.ForegroundColor.Value.ToXwtColor();
						if (type.BackgroundColor.HasValue)
							label.BackgroundColor = type.BackgroundColor.Value.ToXwtColor();
						if (!String.IsNullOrEmpty(type.Icon.Path))
							if (type.Icon.Path.IsVectorImage())
								try {
									// A vector icon is scaled to a 12-unit box; if loading fails,
									// the error is logged and the label keeps no icon.
									label.Icon = ImageLoader.Instance.LoadVector(type.Icon.Path, 200000).WithBoxSize(12);
								}
								catch (Exception ex) {
									logger.Error(LogText.Format(String.Concat(G.Decode("\f\x0ff\rg8\"$\x0e"), type.Icon.Path, DecodeString("\u0003\u0012%", "»¾bD\u0093*ÌgC"), $"{ex}")), 55);
								}
							else
								label.Icon = ImageLoader.Instance.LoadBitmap(type.Icon.Path, 12);
					}
					else if (source is ThoughtTag tag) {
						((EntityCache.Collection<ThoughtTag>)host.GetTags()).Track(tag);
						// A tag only overrides the background, so the text keeps the attachment
						// text color.
						if (tag.Color.HasValue)
							label.BackgroundColor = tag.Color.Value.ToXwtColor();
					}

				}

			}
		}

		public AttachmentSourceButton(BrainHost brainHost, IAttachmentSource initialSource, string emptyText) {
			host = brainHost;
			if (emptyText != null)
				placeholderText = emptyText;
			else
				placeholderText = Resources.GetString(G.Decode("ndxcjr`(h"), 0, false);
			label = new EntityLabel(LabelKind.Attachment, true, Fonts.Small, initialSource as ISearchableEntity, false, 0, null, null, null);
			// The theme colors are stored so the Source setter can restore them after the
			// placeholder or a custom-colored source was shown.
			label.TextColor = textColor = brainHost.Theme.ColorScheme.AttachmentText.ToXwtColor();
			label.IsCentered = true;
			label.BackgroundColor = backgroundColor = brainHost.Theme.ColorScheme.AttachmentBackground.ToXwtColor();
			label.HoverTextColor = brainHost.Settings.Appearance.ColorScheme.HoverText.ToXwtColor();
			label.HoverBackgroundColor = brainHost.Settings.Appearance.ColorScheme.HoverBackground.ToXwtColor();
			// This runs after the label and colors are set up because the setter reads them.
			Source = initialSource;
			WidthRequest = 100;
			HeightRequest = 20;
			AddChild(label);
			ButtonReleased += (sender, args) => HandleRelease(args.X, args.Y);
			// Label coordinates are shifted by the label's offset so both handlers test the same
			// canvas-relative point.
			label.ButtonReleased += (sender, args) => HandleRelease(label.Bounds.X + args.X, label.Bounds.Y + args.Y);
		}

		void HandleRelease(double x, double y) {
			// A release outside the bounds, such as after dragging off the button, raises no
			// event.
			if (Bounds.Contains(x, y))
				if (Source != null) {
					SourceClicked?.Invoke(this, EventArgs.Empty);
				}
				else {
					EmptyClicked?.Invoke(this, EventArgs.Empty);
				}
		}

		protected override void OnBoundsChanged() {
			base.OnBoundsChanged();
			// With bounds of 100x20, the wide inset leaves a 90x10 label area and the narrow inset
			// leaves 96x16.
			var inset = (DisplaySettings.UseWideInset) ? 5d : 2;
			var area = Bounds.Inflate(-inset, -inset);
			LayoutHelper.SetChildBounds(this, label, area);
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
			// The half-unit inset keeps the stroked outline, with corner radius 5, inside the
			// bounds.
			ctx.RoundRectangle(Bounds.Inflate(-.5, -.5), 5);

			switch(source) {
			default:
				ctx.SetColor(Palette.Border);
				ctx.Stroke();
				break;
			}
		}

		/// <summary>
		/// Each char is XORed with (seed + 7i) mod 255, where seed is the sum of the first four key
		/// chars, so the key needs at least four chars.
		/// </summary>
		static string DecodeString(string text, string key) {
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
