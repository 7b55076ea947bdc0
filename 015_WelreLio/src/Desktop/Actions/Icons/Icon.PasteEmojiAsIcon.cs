/*
 * Renders clipboard text that is an emoji or an icon-font glyph into a square icon image for a
 * normal, type or tag thought. CanExecute, which IsVisible reuses, rejects read-only mode, other
 * kinds and missing edit rights, then validates the clipboard text through IsPastableText. Execute
 * trims the same text and passes it to CreateIcon. CreateIcon renders it with the brain's icon
 * settings or built-in defaults and hands the file to the icon editor or the thought.
 */
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Fonts;
using WelreLio.Graphics;
using WelreLio.Model;
using WelreLio.Rendering;
using WelreLio.Text.Unicode;

namespace WelreLio.Desktop.Actions.Icons
{
	[ActionHandler("Icon.PasteEmojiAsIcon")]
	public class PasteEmojiAsIconAction : BrainAction
	{
		/// <summary>
		/// All three placements are offered only on the full client.
		/// </summary>
		public override bool IsAvailableOnToolbar => AppInfo.IsFullClient;

		public override bool IsAvailableInMenu => AppInfo.IsFullClient;

		public override bool IsAvailableInContextMenu => AppInfo.IsFullClient;

		/// <summary>
		/// Used as both width and height in pixels for the rendered glyph.
		/// </summary>
		public const int IconSize = 256;

		private bool IsEmoji(string text)
		{
			return EmojiHelper.IsEmoji(text, true);
		}

		public bool IsPastableText(string text)
		{
			if (text == null)
			{
				return false;
			}
			// Text of exactly four characters after trimming is judged only by the emoji check.
			// Any other length passes when IconFont yields a positive code point; for example " x
			// " trims to "x" and goes to the code point lookup.
			text = text.Trim();
			if (text.Length == 4)
			{
				return IsEmoji(text);
			}
			return IconFont.GetCodePoint(text) > 0L;
		}

		public override bool CanExecute(ActionArgs args)
		{
			if (AppInfo.IsReadOnlyMode)
			{
				return false;
			}
			if (!BrainAction.HasSelectedThought || (BrainAction.SelectedThought.Kind != ThoughtKind.Normal && BrainAction.SelectedThought.Kind != ThoughtKind.Type && BrainAction.SelectedThought.Kind != ThoughtKind.Tag) || !BrainAction.CanEditThought)
			{
				return false;
			}
			if (Clipboard.ContainsData(TransferDataType.Text))
			{
				string text = Clipboard.GetText();
				return IsPastableText(text);
			}
			return false;
		}

		public override bool IsVisible(ActionArgs args)
		{
			return CanExecute(args);
		}

		public void CreateIcon(System.Guid thoughtId, string text)
		{
			// These defaults stay in place unless the brain, its settings and its icon defaults
			// all exist, in which case both styles and the font name come from settings.
			GlyphStyle primaryStyle = GlyphStyle.Color;
			GlyphStyle secondaryStyle = GlyphStyle.Outline;
			string fontName = Unscramble("ÀêúëÁßÛÚ¡", "");
			IBrain brain = BrainAction.Brain;
			if (brain != null && ((Brain)brain).Settings != null && ((Brain)brain).Settings.IconDefaults != null)
			{
				primaryStyle = ((Brain)brain).Settings.IconDefaults.PrimaryStyle;
				secondaryStyle = ((Brain)brain).Settings.IconDefaults.SecondaryStyle;
				fontName = ((Brain)brain).Settings.IconFontName;
			}
			GraphicsContext graphicsContext = SystemService.IocHelper.Resolve<IGraphicsManager>().CreateContext();
			IGlyphRenderer glyphRenderer = SystemService.IocHelper.Resolve<IGlyphRenderer>();
			// For emoji text the Emoji style replaces the secondary style, while the primary style
			// is kept.
			bool flag = IsEmoji(text);
			string path = glyphRenderer.RenderToFile(new GlyphSource(text, primaryStyle, flag ? GlyphStyle.Emoji : secondaryStyle, fontName, graphicsContext), Unscramble("Þ\u0087\u0090a", "Íë½yØ dl\u0088ÂµJ"), IconSize, IconSize);
			// If no file exists after rendering, nothing is changed.
			if (System.IO.File.Exists(path))
			{
				if (IconEditor.Current != null)
				{
					// With the editor open, the image goes only to the editor and the thought is
					// not set directly.
					IconEditor.Current.SetIconImage(path);
					return;
				}
				((Brain)BrainAction.Brain).SetIconFromFile(thoughtId, path);
			}
		}

		protected override void Execute(ActionArgs args)
		{
			string text = Clipboard.GetText();
			// The same trim as in IsPastableText, so the text that is rendered is the text that
			// was validated.
			text = text.Trim();
			CreateIcon(BrainAction.SelectedThought.Id, text);
		}

		/// <summary>
		/// Same scheme as elsewhere: each character is XORed with (s + 7i) % 255, where s is the
		/// sum of the key's first four characters.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
