using System.Collections.Generic;

// The kinds of the client settings (ClientSettings.4.cs), named there and declared nowhere; members as its lines
// and the other copies of the settings name them.
namespace WelreLio.Client
{
	public enum DisplayMode
	{
		Default
	}

	public enum DisplaySize
	{
		Normal,
		Compact
	}

	public enum DisplayOrder
	{
		Default
	}

	public enum LinkMode
	{
		Default,
		Full
	}

	// Stored as its number (ClientSettings.ListSetting, default 2).
	public enum ListMode
	{
	}
}

namespace WelreLio.Core.Options
{
	public enum ThemeKind
	{
		Default,
		Dark
	}
}

namespace WelreLio.Core
{
	public static class CoreDefaults
	{
		public static readonly string DefaultText = string.Empty;
	}
}

namespace Ixlerio
{
	public enum RenderMode
	{
		Default,
		Standard
	}

	public enum SortMode
	{
		Standard
	}

	public enum FilterMode
	{
		Linear
	}

	// The editor's options that the client settings hand on when they are loaded or set.
	public static class GlobalOptions
	{
		public static bool Option10, Option11, Option13, Option14, Option15, Option29, Option30, Option35, Option36, Option48A, Option48B, Option49, Option55;
		public static bool FixedOptionA, FixedOptionB;
		public static float Factor02;
		public static string Text07;
		public static RenderMode RenderSetting;
	}

	// The named entries the client settings take their default (Text04, the first entry's name) from.
	public sealed class Registry
	{
		public static readonly Registry Instance = new Registry();

		public List<Entry> Entries { get; } = new List<Entry> { new Entry { Name = string.Empty } };

		public sealed class Entry
		{
			public string Name { get; set; }
		}
	}

	// The notes editor's preferences that CoreSettings hands on when they are loaded or set.
	public static class IxlerioPreferences
	{
		public static float EmojiHeightModifier;
		public static bool AnimateCursorMovement, AnimateCursorDuringTyping, BlinkCursor, HighlightLinesOnHover;
		public static bool EnableWidowAndOrphanProtection, EnableOrphanHeaderProtection, ReplaceURLWithTitle;
		public static bool RequireModifiedKeyToFollowLinkWhenEditing, HideLinkIcons, EmailAndPhoneNumberRecognition;
		public static bool HideTagsWhenNotFocussed, AutoSmartQuotes, OutlineBrainLinks, UnderlineNonBrainLinks;
	}

	public static class TextOptions
	{
		public static readonly string[] Values = { string.Empty };
	}
}

namespace WelreLio.Client
{
	// The to-do list's sort order (CoreSettings.TodoSortOrder); its values start at 1, one above the list control's
	// zero-based sort index (ToDoListHelper).
	public enum ReportSortOrder
	{
		ByNameAscending = 1,
		DescendingBy
	}
}
