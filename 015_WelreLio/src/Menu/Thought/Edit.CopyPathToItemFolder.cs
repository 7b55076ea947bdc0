/*
 * Copies the folder path of the selected thought's item to the clipboard, creating the folder
 * first if it is not on disk. The label and description format entries 0 and 1 of the
 * MenuItemResName resource. They fill them with a second resource chosen by whether the active
 * thought's folder is Shared, or a fixed one when no thought is active. OnExecute delegates to the
 * static CopyItemFolderPath, so other code can copy a path without the menu. Every other resource
 * key passes through DecodeString before lookup.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Data;
using Xwt;

namespace WelreLio.Menus.Thought
{
    [Menu("Edit.CopyPathToItemFolder")]
    public class CopyPathToItemFolderMenu : BrainCommandHandlerBase
    {
        /// <summary>
        /// Enabled only when a thought is selected and a brain is loaded; the context argument is
        /// not consulted.
        /// </summary>
        public override bool CanUse(ThoughtSelectionContext a)
        {
            return IsThoughtSelected && BrainAPP.IsBrainLoaded;
        }

        protected override void OnExecute(ThoughtSelectionContext mi)
        {
            CopyPathToItemFolderMenu.CopyItemFolderPath(CurrentBrain, ActiveThought.Id);
        }

        public override string GetLabel(ThoughtSelectionContext mi)
        {
            // With no active thought, ActiveThought is never read and a fixed resource fills the
            // placeholder.
            if (!HasActiveThought)
                return string.Format(Bundle.GetString(MenuItemResName, 0, false), (Bundle.GetString(DecodeString("±axaxGB\0z^)/2,", "i\u001B2F-ù¢?G\u008F"), 0, false)));
            // A Shared location picks one wording; any other FolderLocation value picks the
            // alternative.
            var flag = ActiveThought.FolderLocation == ContentSettings.FolderLocation.Shared;
            return string.Format(Bundle.GetString(MenuItemResName, 0, false), (object) (flag ? Bundle.GetString(DecodeString("cPO0+6=q2\u0005\u001B\u000Eåáä", ""), 0, false) : Bundle.GetString(DecodeString("7äûü÷úÁ\u0085ýÛª¢\u00AD¡", "ëÜ6ÊJý<"), 0, false)));
        }

        public override string GetDescription(ThoughtSelectionContext mi)
        {
            // Same branching as GetLabel, but reads entry 1 of MenuItemResName for its format
            // string.
            if (!HasActiveThought)
                return string.Format(Bundle.GetString(MenuItemResName, 1, false), (Bundle.GetString(DecodeString("7äûü÷úÁ\u0085ýÛª¢\u00AD¡", "<};\u0085½·\u0093Á"), 0, false)));
            var flag = ActiveThought.FolderLocation == ContentSettings.FolderLocation.Shared;
            return string.Format(Bundle.GetString(MenuItemResName, 1, false), (object) (flag ? Bundle.GetString(DecodeString("æ×Ê³¦©°ò·\u0082\u009E\u008Dgoz", ""), 0, false) : Bundle.GetString(DecodeString("\b) )\0\u000F\nX1íåù", "\u008E¹Q«EÒcX\u0004nw`"), 0, false)));
        }

        /// <summary>
        /// Creates the directory, including missing parents, before copying, so the pasted path
        /// points at an existing folder.
        /// </summary>
        public static void CopyItemFolderPath(Brain brain, Guid thoughtId)
        {
            var s = brain.GetItemFolderPath(thoughtId);
            if (!System.IO.Directory.Exists(s))
                System.IO.Directory.CreateDirectory(s);
            Clipboard.SetText(s);
        }

        public override string CollectionName
        {
            get
            {
                return base.CollectionName + DecodeString("ðÐ®£§»»", "ã\u001BÎäJlÏ>]\u000E\u001DH");
            }
        }

        /// <summary>
        /// Each char is XORed with (seed + 7 * index) mod 255, where seed is the 16-bit sum of the
        /// first four key chars; seed 10 gives masks 10, 17 and 24 for the first three positions.
        /// XOR is its own inverse, so the same key applied twice restores the input, and only the
        /// low eight bits of a char can change.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char) ((int) key[0] + ((int) key[1] + ((int) key[2] + (int) key[3])));
            var charArray = text.ToCharArray();
            for (var index = 0; index < charArray.Length; ++index)
                charArray[index] = (char) ((uint) charArray[index] ^ ((uint) seed + (uint) index * 7U) % (uint) byte.MaxValue);
            return new string(charArray);
        }
    }
}
