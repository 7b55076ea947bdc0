/*
 * Exposes an always-visible favorites controller that can activate only when the host brain's
 * store holds favorites, plus a tree node type for favorites. Each node is a thought, link or
 * other kind, has children, and builds a display name capped at 40 characters. A small
 * per-character routine turns encoded literals into the link prefix and name suffixes, and an
 * event-args type carries one favorite entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Favorites
{
	[SearchScheme("ThoughtFocused")]
	public class FavoritesPluginController : EngineController
	{
		public override bool IsVisible { get { return true; } }
		/// <summary>
		/// The cast assumes the host's Brain is a BrainData; any other type throws
		/// InvalidCastException.
		/// </summary>
		public override bool CanActivate(PluginContext context)
		{
			return context != null
				&& context.Host != null
				&& ((WelreLio.Model.BrainData)context.Host.Brain).Store.Favorites != null;
		}
	}

	public class FavoriteItem
	{
		public FavoriteItemKind Kind { get; set; }
		public WelreLio.Favorites.Data.FavoriteThought Thought { get; set; }
		public EngineController Controller { get; set; }
		public List<FavoriteItem> Children { get; set; }

		public string GetDisplayName(BrainSession session)
		{
			string displayName = string.Empty;

			if (Kind == FavoriteItemKind.Thought)
				displayName = Thought.GetName(session);
			else if (Kind == FavoriteItemKind.Link)
				displayName = WelreLio.Common.LinkHelper.GetDisplayName(DecodeString("\u000302\u0016D", "yG#jû¥Ë(Ø") + Address, 0, false);
			else
				displayName = "";

			// Longer names keep their first 40 characters, trimmed, plus one of two decoded
			// suffixes picked by the Label test.
			if (displayName.Length > 40)
			{
				if (Label.Contains(DecodeString("(", "")))
					return displayName.Substring(0, 40).Trim() + DecodeString("\\W®¥", "ôªgkZ:\u0099©\u0003¶");
				return displayName.Substring(0, 40).Trim() + DecodeString("æáø", "\u00AD[!\u009Eñ#Njú\u001Cü}\r");
			}
			return displayName;
		}

		/// <summary>
		/// Each character is XORed with (seed + index * 7) % 255, where seed sums the key's first
		/// four characters; index 0 uses seed % 255, index 1 (seed + 7) % 255.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
			}
			return new string(chars);
		}

		public string AttachmentLocation
		{
			get
			{
				// Yields the first UrlAttachment's location, or an empty string when no thought,
				// list or such attachment exists.
				if (Thought == null || Thought.Attachments == null)
					return "";
				var attachment = Thought.Attachments.OfType<UrlAttachment>().FirstOrDefault();
				if (attachment == null)
					return "";
				return AttachmentHelper.GetLocation(attachment);
			}
		}
		public string Label { get; set; }
		public string Address { get; set; }
		public string Key { get; set; }
		public string Category { get; set; }
	}

	public class FavoriteEventArgs : EventArgs
	{
		public WelreLio.Common.FavoriteEntry Entry { get; private set; }
		public FavoriteEventArgs(WelreLio.Common.FavoriteEntry entry)
		{
			Entry = entry;
		}
	}
}
