/*
 * Defines the commands for working with the current brain. Each command is registered under a
 * string identifier and overrides availability checks and an execute method that act on shared
 * static state. Renaming, syncing, sync settings and theme each open a dialog or window and act on
 * what it returns. SyncBrain is public and static, so other code can start the same confirmation
 * and account-selection flow. Several classes carry their own private DecodeString helper, which
 * turns stored strings into the keys passed to Localization.GetText.
 */
using System;
using System.Linq;
using CalsaVia.Extensions;
using CalsaVia.UI;
using CalsaVia.UI.Framework;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
using WelreLio._x______xxxx_x_x__x_xx_._xx_____xxxx___x__xx;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLioCore = WelreLio._x______xxxx_x_x__x_xx_;
using ValviDex = WelreLio.___xx_x_x_x_x__xx____x__;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
    [______x_x__xxx___xxx__x_("Brain.RenameBrain")]
    public class RenameBrainCommand : _x_xx__xxxxx_x____xxx_
    {
        /// <summary>
        /// Requires three conditions; the next override requires only the first of them.
        /// </summary>
        public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
        {
            return _x__xx_x__xxxx___xx_xx__ && !_xx_x_xx_x_xx_xxxx_xx.___xx_x_xxxxx_x_xx_x__xx && _x___xxx___x_xxxx_xxx__;
        }

        public override bool __x_x_xxx___x_x____x__xx(_xxx_x___x_x_x_x_x____ context)
        {
            return _x__xx_x__xxxx___xx_xx__;
        }

        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            // The brain is captured before the dialog opens, so the rename applies to the brain
            // that was current when the command started.
            WelreLioCore.___x_x____xxx___x__xxxxx brain = _xx_x_xx_x_xx_xxxx_xx;
            string newName = null;
            // The callback is the only thing that writes newName. If the dialog never calls it,
            // newName stays null and nothing is renamed.
            ____x_xxx_xx__xx_x_x_x_ dialog = new ____x_xxx_xx__xx_x_x_x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("2\u0014åçýþ\u008EõËÛÝ®¯\u0093ª¾\u008F\u0083Ú¯j~}}", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false), _xx_x_xx_x_xx_xxxx_xx._x__x_____x_x_xxx_____xx, 1024, (string value) => newName = value, false);
            dialog._x_xxxxxx_xxxx_x_x_x_x(_xx_xxxx_xxxxxxxx__xxx_.__xxx_xxxxx_xx_x__x___xx);
            // Null, empty and whitespace-only input are all rejected here, so cancelling the
            // dialog or clearing the text leaves the brain unchanged.
            if (!string.IsNullOrWhiteSpace(newName))
            {
                // Builds the rename as a separate operation object: the target is set first, then
                // the new name, and the final call runs it.
                WelreLioCore._x___xx_x__xx__x_xx_xx renameOperation = _x__x_x_xx____x____xx_xx.___xxx__x_xx_xxx_x_xx__x._____xxx_xx_x__x_xx__<WelreLioCore._x___xx_x__xx__x_xx_xx>();
                renameOperation.____xx__xxx____xx_x__x(brain);
                renameOperation._xxxx___x_____x___xxx__(newName);
                renameOperation.___xx__x_xxx_xxx_x__x__(false);
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            // The char cast keeps the sum of the first four key characters to 16 bits. That seed
            // is the only part of the key that affects the output.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so each character is XORed with (seed + i *
                // 7) % 255, a value from 0 to 254. For example, with seed 300 and i = 3 the mask
                // is 321 % 255 = 66. Applying the same key twice returns the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }

    [______x_x__xxx___xxx__x_("Brain.SetActiveThought")]
    public class SetActiveThoughtCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        /// <summary>
        /// Supplies the localized text this command shows instead of a fixed label.
        /// </summary>
        public override string ___x___xxxx___xxxx__xx(_xxx_x___x_x_x_x_x____ context)
        {
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "¾~bº]\u001Aå\u0081`ÞÕ"), 0, false);
        }

        public override bool __xxxxxxx__x__xx_xxx__xx => false;

        /// <summary>
        /// Available only when the first flag holds and the view mode is Outline or MindMap. Any
        /// other view mode disables the command.
        /// </summary>
        public override bool __x_x_xxx___x_x____x__xx(_xxx_x___x_x_x_x_x____ context)
        {
            return _xx_xxxx_xxxxxxxx__xxx_.__xxx____xxx_x__xx___xx && (_xx_xxxx_xxxxxxxx__xxx_._x_____xxx__xxxxx_xxx_x_.__x_x_x_xxx__x_xx_x_xxx_.ViewMode == WelreLioCore._xxxx_x___x___xxxxxxx_x_.___x_xx_x_xxx_xxxxxxxx.Outline || _xx_xxxx_xxxxxxxx__xxx_._x_____xxx__xxxxx_xxx_x_.__x_x_x_xxx__x_xx_x_xxx_.ViewMode == WelreLioCore._xxxx_x___x___xxxxxxx_x_.___x_xx_x_xxx_xxxxxxxx.MindMap);
        }

        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            // With no selected item there is no Id to pass, so the command does nothing.
            if (_xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___ == null)
            {
                return;
            }

            // Passes the selected item's Id together with true and null.
            _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx.___x_xx__x_xx_x_x_xx_x__(_xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___.Id, true, null);
        }

        private static string DecodeString(string encoded, string key)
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

    [______x_x__xxx___xxx__x_("Brain.SetHomeThought")]
    public class SetHomeThoughtCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        /// <summary>
        /// The selected item is cast three times; the checks only pass for items whose Kind is
        /// Thought.
        /// </summary>
        public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
        {
            if (_xx_xxxx_xxxxxxxx__xxx_.____xxxxx_x__x_____xxxx && ((ValviDex._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_) _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___).Kind == ValviDex._xxx___xx_xxx__xxxx_.__xx___xxx___xxx____.Thought && _xx_xxxx_xxxxxxxx__xxx_._x_x_xx_______x___x_x_x_)
            {
                // Items with a ForgottenDateTime, or with an ACType other than 0, are never
                // eligible.
                if (!((ValviDex._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_) _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___).ForgottenDateTime.HasValue && ((ValviDex._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_) _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___).ACType == 0)
                {
                    // The command is enabled only when the selected item's Id differs from the Id
                    // already stored on the current brain. Choosing the item that already holds
                    // that role therefore leaves the command disabled.
                    return ((ValviDex._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)(ValviDex._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_) _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___).Id != _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xxxxx__x__x_x___xxx_x.____x_____x____x___xxx__;
                }
            }

            return false;
        }

        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            _xx_xxxx_xxxxxxxx__xxx_._x_____xxx__xxxxx_xxx_x_.__xx_xxxx___xx__x___x();
        }
    }

    [______x_x__xxx___xxx__x_("Brain.SyncAutomatically")]
    public class SyncAutomaticallyCommand : _x_xx__xxxxx_x____xxx_
    {
        /// <summary>
        /// Offered only for brains whose sync mode is ThreeWaySync, and only when the two flags
        /// also hold.
        /// </summary>
        public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
        {
            return _x__x_x_xx____x____xx_xx._xxxxx__x__xxx__xxx_____ && _x__xx_x__xxxx___xx_xx__ && _xx_x_xx_x_xx_xxxx_xx.__x__xxx__x___xx_xxxx == WelreLioCore.__xxxx___x_x_x__xx____x.ThreeWaySync;
        }

        /// <summary>
        /// Reports whether the brain's sync target passes a check on the shared sync object, used
        /// alongside the enabled state.
        /// </summary>
        public override bool __x__x_xxx_x__xxx___x__x(_xxx_x___x_x_x_x_x____ context)
        {
            return _x__xx_x__xxxx___xx_xx__ && _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx.__x__x____x___xx_x__xx_(_xx_x_xx_x_xx_xxxx_xx._x_x____x__x__xx_x__xxx_);
        }

        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            // Picks one of two calls depending on whether the collection already contains the
            // brain's sync target.
            if (_x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx.__xx___x_xx_x_x_xxxxxx_x.Contains(_xx_x_xx_x_xx_xxxx_xx._x_x____x__x__xx_x__xxx_))
            {
                _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx.___xxx_x_xx_xxx___x__xxx(_xx_x_xx_x_xx_xxxx_xx._x_x____x__x__xx_x__xxx_);
            }
            else
            {
                _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx.__xx_x___x_x_x_x__xxxxxx(_xx_x_xx_x_xx_xxxx_xx._x_x____x__x__xx_x__xxx_);
            }
        }
    }

    [______x_x__xxx___xxx__x_("Brain.Sync")]
    public class SyncCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            SyncBrain(_xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xxxxx__x__x_x___xxx_x);
        }

        /// <summary>
        /// Disabled when the check on the sync object returns true for the current brain.
        /// </summary>
        public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
        {
            return _xx_xxxx_xxxxxxxx__xxx_.___xxx_x__xx_x_x____x && !_x__x_x_xx____x____xx_xx._x_x_x__xxx_x_xxxxxxxx_._x_x__xx__x_____xxxxxx_x(_xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xxxxx__x__x_x___xxx_x);
        }

        /// <summary>
        /// Runs the sync flow for the given brain. First it may open a setup prompt and stop.
        /// Otherwise it asks for confirmation based on the sync mode, then either syncs through a
        /// matching account or lets the user pick one.
        /// </summary>
        public static void SyncBrain(WelreLioCore.___x_x____xxx___x__xxxxx brain)
        {
            ______xxxxx__x____xxxxxx._xxx_x__x_______x__x___x(false);
            bool confirmed = false;

            // ThreeWaySync and ReadOnlySync brains reach this branch when the flag is false. In
            // that case the user gets a setup prompt instead of a sync, and nothing is synced on
            // this call.
            if (brain.__x__xxx__x___xx_xxxx != WelreLioCore.__xxxx___x_x_x__xx____x.ManualSync && !_x__x_x_xx____x____xx_xx._xxxxx__x__xxx__xxx_____)
            {
                string message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÎÝÅÑ\u0097\u0085µ¼º®Íº\u0083\u0097Sb|cu@OBjZ78=)\u0007\r", "ükÜX\u009EPº\u0003"), 0, false);
                System.Guid brainId = brain._x__xxxxxx__xxxx_x__;
                ValviDex._x___x__xxxx___xx__x___x syncTarget = brain._x_x____x__x__xx_x__xxx_;
                ValviDex.__x___xx___xx_xxx_xx___ setupDialog = ValviDex.__x___xx___xx_xxx_xx___._x___x_x_____x____x_x__(message, brainId, syncTarget.__xxxx___xx_x_xx__x_x__x, ValviDex.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.ThoughtWithChild, ValviDex._x___x_xxx_x__xx_x_x____.Prompt);
                _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(setupDialog);
                return;
            }

            // ThreeWaySync needs no confirmation. ManualSync and ReadOnlySync ask through a
            // two-button prompt. Any other mode leaves confirmed false, so the method returns
            // below.
            if (brain.__x__xxx__x___xx_xxxx == WelreLioCore.__xxxx___x_x_x__xx____x.ThreeWaySync)
            {
                confirmed = true;
            }
            else if (brain.__x__xxx__x___xx_xxxx == WelreLioCore.__xxxx___x_x_x__xx____x.ManualSync)
            {
                // The prompt returns a value that is compared with a localized string; only an
                // exact match counts as confirmation.
                confirmed = _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._x__x___x_xx_xxx__x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("gCPTP!c\u0007\"\u000C\n^%\u001BèãçÿãÚÎßÓ", "Î\u009A\u0097\"\u0090þ<©¨Öó.H|ïXW"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("f@Q[Q\"b\0#\u000F\u000BA$\u0018éäæüâÕÏÜÒ", ""), 1, false), new string[2]
                {
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ûµ³ºº²Í®\u009E\u008Fnkatx", "¢ðIÜ\u000Bê"), 0, false),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("f^FM/)`\u0016=\r\t\u0014\u0014", "23fX¿/J\u0011%ãµ["), 0, false)
                }) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Ç!fTx\u001C³"), 0, false);
            }
            else if (brain.__x__xxx__x___xx_xxxx == WelreLioCore.__xxxx___x_x_x__xx____x.ReadOnlySync)
            {
                // Same two-button confirmation as ManualSync, with its own localized texts.
                confirmed = _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._x__x___x_xx_xxx__x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Ràºë\u0018ÉãÌ-\u00A0f\\"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("j\\]/%6v\u000C\u001F\u0003\u0017UÎæóöòçÞÒÓ¯", "óC<º\u0091\"Âý\u008B~"), 1, false), new string[2]
                {
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Â\u0091r\u0095grîÍ.0\u0099Øå"), 0, false),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false)
                }) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(":\nòùûõ\u008CüÀÛÑ¤¨", "\u008Eí¡Z4FiÙ\u0082ÄÛ1eD"), 0, false);
            }

            if (!confirmed)
            {
                return;
            }

            // SingleOrDefault throws if more than one account matches, so at most one account may
            // match the brain's value for the rest of the flow to run.
            if (_x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_x_x_xx___xx__x_xxxx__.SingleOrDefault(account => account._x_x__xxxxx_x__x__x___xx == brain.__xx__xx__x_x_xxx__x_x_) != null)
            {
                _x__x_x_xx____x____xx_xx._x_x_x__xxx_x_xxxxxxxx_.___x_xx_x_x____xx__x_x__(brain, false, false);
            }
            else
            {
                // With no account meeting the condition there is nothing to choose from, so the
                // user sees a message and the sync ends.
                if (_x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_x_x_xx___xx__x_xxxx__.Count(account => account.__xx_xx__x_x_xxx_xxxxx__) == 0)
                {
                    _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "´âýÙr\u0088ãe3"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("PrCE_P\u0010\u00165=9O&\07\u001Eçäç÷ÔæØÔÕ¯«³´º", "\u0085©[\u0089÷ø"), 1, false));
                    return;
                }

                // The dialog is built from the brain's identifier. Its result stays null when no
                // account is chosen, and then no sync happens.
                _xxx_xxxxxxxx__x___xx dialog = new _xxx_xxxxxxxx__x___xx(brain._x__xxxxxx__xxxx_x__);
                dialog._x_xxxxxx_xxxx_x_x_x_x(_xx_xxxx_xxxxxxxx__xxx_.__xxx_xxxxx_xx_x__x___xx);

                if (dialog._xxxxx__xxxx__xx_x_x_xx != null)
                {
                    // Links the brain's sync target to the chosen account before any sync runs.
                    _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx.__xx___x____xxx_x___x_xx(brain._x_x____x__x__xx_x__xxx_, dialog._xxxxx__xxxx__xx_x_x_xx);

                    if (_xx_xxxx_xxxxxxxx__xxx_.___xxx_x__xx_x_x____x)
                    {
                        _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx.___x_x_x_x__xxxxx_xx___x._x_xx_xx_xxxxx____x_x_xx(brain._x__xxxxxx__xxxx_x__, dialog._xxxxx__xxxx__xx_x_x_xx._x_x__xxxxx_x__x__x___xx);
                        // Once the call above has run, brain refers to the object read back from
                        // the shared holder. The sync below therefore runs on that object, not on
                        // the argument.
                        brain = _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx.___x_x_x_x__xxxxx_xx___x._xx____x__x_x_xx__x_x_;
                    }

                    _x__x_x_xx____x____xx_xx._x_x_x__xxx_x_xxxxxxxx_.___x_xx_x_x____xx__x_x__(brain, false, false);
                }
            }
        }

        /// <summary>
        /// Same helper as in the rename command, so the same four-character seed and mask of (seed
        /// + i * 7) % 255 apply.
        /// </summary>
        private static string DecodeString(string encoded, string key)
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

    /// <summary>
    /// Opens a settings window just below its toolbar button.
    /// </summary>
    [______x_x__xxx___xxx__x_("Brain.SyncSettings")]
    public class SyncSettingsCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            ______xxxxx__x____xxxxxx._xxx_x__x_______x__x___x(false);
            // Finds the toolbar button by identifier. Its bounds and element are then used to
            // place and build the window.
            CommandToolbarButton toolbarItem = ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x.____xx_x_x__xx_______x_.___xxxx____x__x___xx__x_(DecodeString("", "\u0016ÑuOØ"));
            Rectangle itemBounds = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.__x_xxx_x_x_____x_xx_xx_(toolbarItem._xxx__x_x___x__x__xx__);
            ____x_x____x___x___xxx__ settingsWindow = new ____x_x____x___x___xxx__(toolbarItem._xxx__x_x___x__x__xx__);
            settingsWindow.__x_x_x__xxx_xx__xxx____(______xxxxx__x____xxxxxx.__x_____xx_x__xx__xxxx_x._xxxxx__x__x_x___xxx_x);
            // Aligns the window's left edge with the button's left edge.
            settingsWindow.X = itemBounds.X;
            // Puts the window just under the button. For example, bounds with Y = 40 and Height =
            // 30 place it at Y = 70.
            settingsWindow.Y = itemBounds.Y + itemBounds.Height;
            settingsWindow.Show();
        }

        /// <summary>
        /// Brains in ReadOnlySync mode cannot open these settings.
        /// </summary>
        public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
        {
            return _xx_xxxx_xxxxxxxx__xxx_.___xxx_x__xx_x_x____x && _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xxxxx__x__x_x___xxx_x.__x__xxx__x___xx_xxxx != WelreLioCore.__xxxx___x_x_x__xx____x.ReadOnlySync;
        }

        private static string DecodeString(string encoded, string key)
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

    [______x_x__xxx___xxx__x_("Brain.Theme")]
    public class ThemeCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        /// <summary>
        /// Holds the most recently created dialog; each run replaces it.
        /// </summary>
        private ___x___xxx___x__x__x_xxx themeDialog;

        public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
        {
            return _xx_xxxx_xxxxxxxx__xxx_.___xxx_x__xx_x_x____x && _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._x___x___xxx__xxxxx_x();
        }

        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            // Builds a fresh dialog on every run from the shared holder and a fixed option, then
            // shows it the same way the other dialogs here are shown.
            themeDialog = new ___x___xxx___x__x__x_xxx(_xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx, ___x___xxx___x__x__x_xxx._xx_x_xx___x_x___x_xx_._xx_____x_x_______xxx, null);
            themeDialog._x_xxxxxx_xxxx_x_x_x_x(_xx_xxxx_xxxxxxxx__xxx_.__xxx_xxxxx_xx_x__x___xx);
        }
    }
}
