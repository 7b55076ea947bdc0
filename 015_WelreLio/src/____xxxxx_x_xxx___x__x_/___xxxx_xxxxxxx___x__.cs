/*
 * Builds a derived snapshot from a base state object. The constructor copies its members, then
 * converts each item of the source's per-tab list into the derived tab type and collects them in a
 * new list. The inherited list property is disabled in this class: its getter throws and its
 * setter discards the value, so callers must read the converted list instead. The tab type's
 * constructor copies each setting across and replaces a zero attachments splitter position with
 * 250. A private helper unmasks the exception text with a position-dependent XOR.
 */
using System;
using System.Collections.Generic;
using WelreLio.___x_xx___xx_x___x__x_;
using WelreLio._______x____xxxxx_x_xxxx;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class ___xxxx_xxxxxxx___x__: __xx_x_xxx_____xxxx_xx_x
    {
        public override List<______x__x__x___x_x_xxx_> ___xxx___x_x_x______xx_x
        {
            get
            {
                throw new InvalidOperationException(_xx_x__xx_x_x____x__("JDN`N <*%}\u0005\u0019\u0017YîèúµýÓÚÝÑÜ§¯¸¾Â\u009D\u009F×¨ga}\u007Fu@^SQ2\u001F';\u0015\rA", "\u00015H\u009F3yts2"));
            }
            set
            {
            }
        }

        public List<_xxxx____xxx_xx_x__xxxx> _xxxxx__x__x___xxxxxxxxx { get; set; }

        public ___xxxx_xxxxxxx___x__(__xx_x_xxx_____xxxx_xx_x source)
        {
            _xx____x_xxx_x_____xx_x_ = source._xx____x_xxx_x_____xx_x_ ;
            __xxxxx__xxx__xx____xx_ = source.__xxxxx__xxx__xx____xx_ ;
            ____x__xx____xxx____ = source.____x__xx____xxx____ ;
            _xx_x__xxxxxxxx____x_ = source._xx_x__xxxxxxxx____x_ ;
            // This assignment runs this class's own empty setter, so it stores nothing.
            ___xxx___x_x_x______xx_x = null;
            ___x____x_xx___x_x_x_xxx = source.___x____x_xx___x_x_x_xxx ;
            _xxx__xxx_xxxx__x__x_xxx = source._xxx__xxx_xxxx__x__x_xxx ;
            _xx_x_x_x_xx_xxx__xx_x__ = source._xx_x_x_x_xx_xxx__xx_x__ ;
            _xxxxx__x__x___xxxxxxxxx = new List<_xxxx____xxx_xx_x__xxxx>();
            // The source's list is read through virtual dispatch, so a source that is itself this
            // class makes the getter throw. A null list throws NullReferenceException.
            foreach (______x__x__x___x_x_xxx_ tab in source.___xxx___x_x_x______xx_x)
            {
                _xxxxx__x__x___xxxxxxxxx.Add((new _xxxx____xxx_xx_x__xxxx (tab)));
            }
        }

        /// <summary>
        /// Each char is XORed with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four chars. For seed 10, index 2 is XORed with 24. Applying the same mask twice restores
        /// the input, so one routine both encodes and decodes. The key needs at least four
        /// characters or indexing throws.
        /// </summary>
        private static string _xx_x__xx_x_x____x__(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    public class _xxxx____xxx_xx_x__xxxx : ______x__x__x___x_x_xxx_
    {
        /// <summary>
        /// The constructor never sets this field, so it keeps its default until assigned elsewhere.
        /// </summary>
        public WelreLio._______x____xxxxx_x_xxxx._xx___x_xxx_x_x_x_x_xxx ___x_x__x__x__x____x____;

        public _xxxx____xxx_xx_x__xxxx(______x__x__x___x_x_xxx_ tabState)
        {
            IsInboxTab = tabState.IsInboxTab;
            SelectBrain = tabState.SelectBrain;
            BrainId = tabState.BrainId;
            _x__x___xx_xxxxx_xxxx___ = tabState._x__x___xx_xxxxx_xxxx___;

            ShowForgottenThoughts = tabState.ShowForgottenThoughts;
            ShouldHidePrivateThoughts = tabState.ShouldHidePrivateThoughts;
            MainSplitterState = tabState.MainSplitterState;
            MainSplitterPosition = tabState.MainSplitterPosition;
            MainSplitterSwapped = tabState.MainSplitterSwapped;
            MainSplitterIsHorizontal = tabState.MainSplitterIsHorizontal;
            ContentSplitterPosition = tabState.ContentSplitterPosition;
            RightPanelIsOpen = tabState.RightPanelIsOpen;
            RightPanelSelectedTab = tabState.RightPanelSelectedTab;
            RightPanelSpitterPosition = tabState.RightPanelSpitterPosition;
            AttachmentsListSplitterIsHorizontal = tabState.AttachmentsListSplitterIsHorizontal;
            TimelinePanelIsOpen = tabState.TimelinePanelIsOpen;
            AttachmentId = tabState.AttachmentId;
            // The zero check also writes 250 back into tabState, so the caller's object changes,
            // not only this copy.
            if (tabState.AttachmentsListSplitterPosition == 0)
            {
                tabState.AttachmentsListSplitterPosition = 250;
            }
            AttachmentsListSplitterPosition = tabState.AttachmentsListSplitterPosition;
            PlexPersistentUserState = tabState.PlexPersistentUserState;
            NotesEditorTextZoomRatio = tabState.NotesEditorTextZoomRatio;
            UserId = tabState.UserId;
            SelectedThoughtIds = tabState.SelectedThoughtIds;
        }
    }
}
