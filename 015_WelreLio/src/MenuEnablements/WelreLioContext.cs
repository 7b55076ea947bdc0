// Gap: the menu enablement evaluators (MenuEnablements/, and their scrambled copies in ValviDex/Keyboard and the scrambled folders,
// which name it _x__x__x___x_x__xxxx_x) are asked whether they accept a WelreLioContext; declared nowhere in the tree.
// Its members are the ones the evaluators read: the brain shown, its active user's thought/link and the notes editor's table.
global using _x__x__x___x_x__xxxx_x = WelreLio.WelreLioContext;

using System.Collections.Generic;

namespace WelreLio
{
    /// <summary>What a menu enablement evaluator looks at.</summary>
    public class WelreLioContext
    {
        /// <summary>The brain shown; null when no brain is open.</summary>
        public BrainContext Brain { get; set; }

        public class BrainContext
        {
            public UserContext ActiveUser { get; set; }
            public NotesPanelContext NotesPanel { get; set; }
        }

        public class UserContext
        {
            public HtContext ActiveHt { get; set; }
        }

        /// <summary>The active thought and link of the user's view; null when none is focused.</summary>
        public class HtContext
        {
            public object ActiveThought { get; set; }
            public object ActiveLink { get; set; }
        }

        public class NotesPanelContext
        {
            public NotesEditorContext Editor { get; set; }
        }

        public class NotesEditorContext
        {
            /// <summary>The editor's text view; null when no note is open.</summary>
            public TextViewContext KTable { get; set; }
            public TableMap TableMap { get; set; } = new TableMap();
        }

        public class TextViewContext
        {
            public SelectionContext Selection { get; set; } = new SelectionContext();
        }

        public class SelectionContext
        {
            public int Start { get; set; }
            public int Length { get; set; }
        }

        /// <summary>Where the tables of a note stand in its text: one (start, length) range per table.</summary>
        public class TableMap
        {
            private readonly List<(int Start, int Length)> _tables;

            public TableMap(params (int Start, int Length)[] tables) { _tables = new List<(int Start, int Length)>(tables); }

            public bool IsInTable(int index) => _tables.Exists(t => index >= t.Start && index < t.Start + t.Length);
        }
    }
}

