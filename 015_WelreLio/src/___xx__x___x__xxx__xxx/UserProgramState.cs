/*
 * Makes snapshots of program and tab state. SavedTabState copies each listed setting of a tab
 * state. SavedProgramState copies the program-level settings and turns the source's tab list into
 * a new TabStates list of SavedTabState copies. The inherited tab-list property is overridden so
 * that reading it throws and writing it is ignored, which leaves TabStates as the only readable
 * list on a snapshot.
 */
namespace WelreLio.___xx__x___x__xxx__xxx {
    public class SavedTabState : __xxxx___xxx__xx__x__xx_ {
        public SavedTabState(
            __xxxx___xxx__xx__x__xx_ source)
        {
            
            IsInboxTab = source.IsInboxTab;
            SelectBrain = source.SelectBrain;
            BrainId = source.BrainId;
            __xxxxxxx__xxxxx_x_x__ = source.__xxxxxxx__xxxxx_x_x__;
            ShowForgottenThoughts = source.ShowForgottenThoughts;
            ShouldHidePrivateThoughts = source.ShouldHidePrivateThoughts;
            MainSplitterState = source.MainSplitterState;
            MainSplitterPosition = source.MainSplitterPosition;
            MainSplitterSwapped = source.MainSplitterSwapped;
            ContentSplitterPosition = source.ContentSplitterPosition;
            MainSplitterIsHorizontal = source.MainSplitterIsHorizontal;
            RightPanelIsOpen = source.RightPanelIsOpen;
            RightPanelSelectedTab = source.RightPanelSelectedTab;
            RightPanelSpitterPosition = source.RightPanelSpitterPosition;
            TimelinePanelIsOpen = source.TimelinePanelIsOpen;
            AttachmentId = source.AttachmentId;
            PlexPersistentUserState = source.PlexPersistentUserState;
            NotesEditorTextZoomRatio = source.NotesEditorTextZoomRatio;

            UserId = source.UserId;
            SelectedThoughtIds = source.SelectedThoughtIds;

            AttachmentsListSplitterIsHorizontal = source.AttachmentsListSplitterIsHorizontal;
            // A position of 0 is replaced by 250 on the source itself before copying, so both the
            // source and the snapshot end up with 250.
            if (source.AttachmentsListSplitterPosition == 0) {
                source.AttachmentsListSplitterPosition = 250;
            }

            AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
        }

        /// <summary>
        /// The constructor does not set this field, so it stays at its default.
        /// </summary>
        public WelreLio.___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ RuntimeState;
    }

    public class SavedProgramState : __x____________x___xxxx {
        public override System.Collections.Generic.List<__xxxx___xxx__xx__x__xx_> _____xxx_______xx_x___x_ {
            get {
                // Reading always throws InvalidOperationException, and the setter discards
                // whatever it is given.
                throw new System.InvalidOperationException(DecodeText("", "\u000CkY\u0091-ûhl\u0089÷"));
            }
            set {
            }
        }

        public System.Collections.Generic.List<SavedTabState> TabStates { get; set; }

        public SavedProgramState(__x____________x___xxxx source) {
            _xxxxx__x__x_____x__x__x = source._xxxxx__x__x_____x__x__x;
            _____x___x_x_x______ = source._____x___x_x_x______;
            __x__x_x_xx______x____xx = source.__x__x_x_xx______x____xx;
            _x___x_xxxx__________x_x = source._x___x_xxxx__________x_x;
            // This goes to the empty setter, so it neither throws nor stores anything.
            _____xxx_______xx_x___x_ = null;
            __xxxx___xxxx_x__xxx__x = source.__xxxx___xxxx_x__xxx__x;
            ____x_xx_xxxxxx_x_xx___x = source.____x_xx_xxxxxx_x_xx___x;
            _x_xx____x____xx__xx = source._x_xx____x____xx__xx;
            TabStates = new System.Collections.Generic.List<SavedTabState>();
            // Reads the source's list through its own getter. If the source is itself a
            // SavedProgramState, this read throws, and a null list throws as well.
            foreach (var tabState in source._____xxx_______xx_x___x_) {
                TabStates.Add(new SavedTabState(tabState));
            }
        }

        /// <summary>
        /// Works the same way as the DecodeText in TimelinePanel: key needs at least four
        /// characters, and each character is XORed with (sum of the first four key characters +
        /// i*7) % 255.
        /// </summary>
        private static string DecodeText(string text, string key) {
            var ckey = (char)(key[0] + key[1] + key[2] + key[3]);

            var ntext = text.ToCharArray();
            for (var i = 0; i < ntext.Length; i++) {
                ntext[i] = (char)(ntext[i] ^ (((ckey + i*7)) % 255));
            }

            return new string(ntext);
        }
    }
}
