/*
 * Editor commands, each tagged with a string identifier through an attribute, override a shared
 * set of hooks: boolean checks taking a context, text producers, fixed boolean properties and an
 * action that receives the editor. Most actions pass straight to one or two editor methods, and
 * the insert commands route their context-based hook into that editor action using an inherited
 * field. Labels come from GetText, either with a key built from a transformed literal joined to an
 * inherited field and a thought name as argument, or with a transformed literal alone. A private
 * Decode helper, repeated identically in several classes, does that transform with a per-position
 * XOR.
 */
using System;
using System.Collections.Generic;
using Ixlerio._x__x___xx_x_xx__x_x____;
using Ixlerio._x__x__x_xx_x_x_xxx_x_x;
using Ixlerio._x__x__x_xx_x_x_xxx_x_x.__xx__x__xx_xx_xx_x_;
using Ixlerio._x_x_xx_x_____xxx_x_x_._x_x_xx___xx_xxxxx_;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Ixlerio._xx_xx_xxx____x__x___xx.__x_xx___x____xx__;
using Ixlerio._xx_xx_xxx____x__x___xx._x_xx__x_____xxx__;
using Ixlerio._xx_xx_xxx____x__x___xx._x___xx___x__x___x;
using Ixlerio._xx__x__xx__x_x_xx_xxx.____x__x__x__x__x___;
using Ixlerio._xx_x___xx__x_x_x_x_x_._x___x_x____x___x____;
using Ixlerio._x__x__xx_x_x___xxxxx_._xx_x__x_x_xxxx_xxxx;
using Ixlerio._x__x__xx_x_x___xxxxx_._x_x_x_x_x__x_x_xx_;
using Ixlerio._x_x________x_xx_______;
using Ixlerio._x_x________x_xx_______._xx____x_x__x___xx;
using Ixlerio._x__xx_x_xxx__x_x_xx.__x__x_x_____xx_xxx_x;
using Ixlerio._xxx_x_x__x_____x__x_._x__xx_x_xx__x___x_x;
using Ixlerio._x_x________x_xx_______.__xxxx_x_x_x_x__xx;
using Ixlerio._x__x_xxxxx_xxxxx__x_x;
using WelreLio._x___xx__x_____x__xxxxxx.____xx_x____x____;
using WelreLio._xx_xx_x__xx______x____x.__xx_xxx____x_xx_;
using WelreLio.___xxx_x__xx__xxxx__x__x;
using WelreLio.___xxx_x__xx__xxxx__x__x.__xx_xxx____x_xx_;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    /// <summary>
    /// Registered under this identifier; the checks read the inherited field and its thought
    /// lookup, and the action hands the editor a callback.
    /// </summary>
    [__xx_____xx____x__xx__xx("Notes.ActivateMentionedThought")]
    public class ActivateMentionedThoughtCommand : __x__xxxx___x
    {
        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
        {
            // True only when the field is non-null and a lookup by its identifier reports
            // Succeeded(); && short-circuits, so the lookup is never run on a null field.
            return ______xx___x_xx___x__x._xx____x__xxxx____xx___ != null && _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x______x__xx__x_x_xxxxx(______xx___x_xx___x__x._xx____x__xxxx____xx___._____xx__x_____x__xxxx__).Succeeded();
        }

        /// <summary>
        /// Fixed at false whatever the context or state.
        /// </summary>
        public override bool _x____xx_xxx_xxxxx___xx
        {
            get
            {
                return false;
            }
        }

        public override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ context)
        {
            // The name starts empty, so a failed lookup still yields a label, formatted with an
            // empty name.
            var name = "";
            var entry = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x______x__xx__x_x_xxxxx(______xx___x_xx___x__x._xx____x__xxxx____xx___._____xx__x_____x__xxxx__);
            if (entry.Succeeded()) name = entry.Thought.Name;
            // The resource key is the transformed prefix followed by an inherited field, and the
            // thought's name fills the format argument.
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("×ôÏÄÑÙÚë", "m¬Ç²\u0005çïÎ") + ___x_x_______x_xxx_xxxxx, name);
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            // The editor supplies the thought id through this callback, so the lookup call with
            // true and null runs only if the editor invokes it.
            editor.__x_x_xxxxxxx__x__xx(thoughtId =>
            {
                _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x______xxx__xxxx______x(thoughtId, true, null);
            });
        }

        /// <summary>
        /// Reverses a per-character XOR. The mask starts at the sum of the key's first four
        /// characters, so the key needs at least four. That sum wraps as a char. The helper is its
        /// own inverse: applying it twice with the same key gives back the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // Only the first four key characters count. Keys with the same sum, such as four chars
            // of 25 or one of 100 and three of 0, give the same mask base of 100.
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = value.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    /// <summary>
    /// Enabled for a mention at the current position or for a non-null field; the action only calls
    /// one editor method.
    /// </summary>
    [__xx_____xx____x__xx__xx("Notes.LinkMentionedThought")]
    public class LinkMentionedThoughtCommand : _____x______xxxxxx_xxx_x
    {
        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
        {
            var mention = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.____x__xxxxx____x_x(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
            // && binds tighter than ||, so this is true when a mention exists and its thought
            // lookup succeeds, or when the other field is non-null, whatever the mention.
            return mention != null &&
                   _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x______x__xx__x_x_xxxxx(mention._____xx__x_____x__xxxx__)
                       .Succeeded() || ______xx___x_xx___x__x.__x_x_x_x_x___x__xxxxx_ != null;
        }

        public override string _x_xxxx_xxx____x___x_xx_
        {
            get
            {
                // Adds a transformed suffix to the base value, so the result always starts with
                // the inherited string.
                return base._x_xxxx_xxx____x___x_xx_ + Decode("", "\f\u0012\u0013®êdo");
            }
        }

        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.____x__xxxxx____x_x(
                _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);

            Ixlerio._x_x_xx__x__x_xxxxx___._xx__x__x__xxx__x__x____ linkState;
            Ixlerio._x_x_xx__x__x_xxxxx___.___xx__xx___x_xx___x____ selectionState;
            // Reads two state objects through out parameters for the same position.
            _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__xx_xxx__xx___xx_xx_x._x_x__xxxx_xxxxx_x______(
                _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx, out linkState,
                out selectionState);
            // Returns true only when neither state object sets its flag; either flag alone makes
            // this false.
            return !selectionState.__xx_xxx_xx_xx_x____xxxx &&
                   !linkState._x___xx__xxx_x___xxx___x;
        }

        public override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ context)
        {
            var mention =
                _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.____x__xxxxx____x_x(
                    _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
            // A mention has priority: when one is found, the label names its thought and the
            // clipboard check below is never reached.
            if (mention != null)
            {
                var name = "";
                // The mention's identifier is cast to Guid before the lookup, so the lookup always
                // receives a Guid value.
                var thoughtId = (Guid)mention._____xx__x_____x__xxxx__;
                var entry =
                    _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x______x__xx__x_x_xxxxx(thoughtId);
                // If the lookup fails, the name stays empty but the same resource key is still
                // used.
                if (entry.Succeeded())
                    name = entry.Thought.Name;
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    Decode("ËàûðÅÅÖ\u0097", "") + ___x_x_______x_xxx_xxxxx, name);
            }

            // With no mention, only a ClipboardOtherContent kind gets a label, from a fixed
            // resource key with no format argument.
            if (______xx___x_xx___x__x.__x_x_x_x_x___x__xxxxx_.____x_x_____xx__x_x____x ==
                WelreLio._xx_xx_x__xx______x____x.__x_xx__xx__x_x_xxxxx___.___x_xx_x__xx__xx_xx_x_x.ClipboardOtherContent)
                return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(
                    Decode("wT/$19:K\"\u001C\u000Eäû¡ÚôÊÀæÑ©´\u0083°²\u0097\u0083\u009E\u0096",
                        "Ê£¯\u0016\u0010e¨Ð©©Ü"));
            // Any other kind throws, and the message carries that kind formatted with {0}.
            throw new Exception(Decode("", "©[\u008BØ¬\u0081²") + string.Format("{0}",
                                                              ______xx___x_xx___x__x.__x_x_x_x_x___x__xxxxx_
                                                                  .____x_x_____xx__x_x____x));
        }

        public override bool __xx_xx_____x_x_xxxx__x
        {
            get
            {
                // Fixed at false, as in the command-search command below.
                return false;
            }
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            editor._x____x_xxx__xxx___xx__x();
        }

        private static string Decode(string value, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = value.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    /// <summary>
    /// Needs the inherited field to be non-null and runs the editor's insert action.
    /// </summary>
    [__xx_____xx____x__xx__xx("Notes.InsertLink")]
    public class InsertLinkCommand : ____xxx_x_____x__x_x_x_x
    {
        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
        {
            // Depends only on whether the field is set; the context is not read.
            return ______xx___x_xx___x__x != null;
        }

        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            // The base check comes first, and a false result there ends the method before the
            // editor is queried.
            if (!base.__x__x_x_____x____x_xxx_(context)) return false;
            bool blocked;
            string text;
            string target;
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx linkType;
            // Only blocked is used from these out values; text, target and link type are read and
            // left unused.
            ______xx___x_xx___x__x._xxxxx_x__x__xxx_xxx_x_x.____x___x__xxx_xxxxx_x__(
                _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, out text,
                out target, out linkType, out blocked);
            // A blocked result disables the command even when the closing property below is true.
            if (blocked) return false;
            return _xxxxxxx_x__xxxx___xx.___x_xx_xxxxxx_xx___xx__;
        }

        public override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ context)
        {
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx linkType;
            // The field is tested for null before the method call, so that call is never made on a
            // null field. The second key is chosen when the field is null or when the method
            // returns true.
            return ______xx___x_xx___x__x != null &&
                   !______xx___x_xx___x__x.__x_xxx__x_x__xx_x__xxxx(______xx___x_xx___x__x.__xxx_x_x_xx_xxxx____,
                       out linkType)
                ? WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", ""))
                : WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", ""));
        }

        public override string _x_xxxx_xxx____x___x_xx_
        {
            get
            {
                // The base value with a transformed suffix appended.
                return base._x_xxxx_xxx____x___x_xx_ + Decode("Ddz\u007FKGW", "");
            }
        }

        public override bool _xxx___x__xx_x_xx_x__xxx
        {
            get
            {
                // Fixed at true for this command.
                return true;
            }
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            editor._x_xxxxxxx_______xxx_x();
        }

        /// <summary>
        /// Running with a context only forwards the inherited field to the editor action, so any
        /// context-driven run acts on that field's editor.
        /// </summary>
        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            ___xx__xx_xx_____x___xx_(______xx___x_xx___x__x);
        }

        private static string Decode(string value, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = value.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.InsertTable")]
    public class InsertTableCommand : ____xxx_x_____x__x_x_x_x
    {
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            // False when the base check fails or when a check on the current position returns
            // true. || short-circuits, so the position check runs only after the base check
            // passes.
            if (!base.__x__x_x_____x____x_xxx_(context) ||
                _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x___garvabex_x._x__xxx___x___xx____x_x_(
                    _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x
                        .__x_x_xxx_x_xxxxx__x_xx)) return false;
            return _xxxxxxx_x__xxxx___xx.___x_xx_xxxxxx_xx___xx__;
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            // The new window is built from a widget and the editor, and is cast to WindowFrame so
            // its Location can be set.
            var instance = (WindowFrame)new ___x_____x_x_xxxx_x_xx(editor._xx_x_xx___x_xx__xxx
                ._________x__xx__x_x____, editor);
            // The starting point comes from the platform helper for the same widget that was
            // passed to the window.
            var position = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x(editor
                ._xx_x_xx___x_xx__xxx._________x__xx__x_x____);
            // Shifted down by the widget's screen height. A point with Y 200 and a height of 30
            // places the window at Y 230.
            position.Y += editor._xx_x_xx___x_xx__xxx._________x__xx__x_x____.ScreenBounds.Height;
            instance.Location = position;
            // Show is called only after Location is set, so the window opens already in place.
            instance.Show();
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            ___xx__xx_xx_____x___xx_(______xx___x_xx___x__x);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.InsertMathematicalExpression")]
    public class InsertMathematicalExpressionCommand : ____xxx_x_____x__x_x_x_x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            editor.___xxx__x_xx__x_xx____xx();
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            // Same routing as the other insert commands: the inherited field is the editor for the
            // action.
            ___xx__xx_xx_____x___xx_(______xx___x_xx___x__x);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.InsertImage")]
    public class InsertImageCommand : ____xxx_x_____x__x_x_x_x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            editor._xx_xxxxxxx_x_x_xxx();
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            ___xx__xx_xx_____x___xx_(______xx___x_xx___x__x);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.InsertTOC")]
    public class InsertTableOfContentsCommand : ____xxx_x_____x__x_x_x_x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            editor._x_xxxxx___xx____x__x__x();
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            ___xx__xx_xx_____x___xx_(______xx___x_xx___x__x);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.FindReplace")]
    public class FindReplaceCommand : __x_xxx__x_xxxxxx_x____x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            // Passes to the same object that the find and replace commands below also use.
            editor._xx_x_xx___x_xx__xxx.___xxx__x__xxxx__x_xx___();
        }
    }

    [__xx_____xx____x__xx__xx("Notes.FindNext")]
    public class FindNextCommand : __x_xxx__x_xxxxxx_x____x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            // Passes true; the find-previous command calls the same method with false.
            editor._xx_x_xx___x_xx__xxx.____xxxx___xxxxx_x_xxx(true);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.FindPrevious")]
    public class FindPreviousCommand : __x_xxx__x_xxxxxx_x____x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            editor._xx_x_xx___x_xx__xxx.____xxxx___xxxxx_x_xxx(false);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.ReplaceNext")]
    public class ReplaceNextCommand : __x_xxx__x_xxxxxx_x____x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            // Passes true; the replace-previous command passes false to this method.
            editor._xx_x_xx___x_xx__xxx._x_xxx__x_x_x___x____xx_(true);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.ReplacePrevious")]
    public class ReplacePreviousCommand : __x_xxx__x_xxxxxx_x____x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            editor._xx_x_xx___x_xx__xxx._x_xxx__x_x_x___x____xx_(false);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.ToggleShowWordCount")]
    public class ToggleShowWordCountCommand : __x_xxx__x_xxxxxx_x____x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            editor._xx_x_xx___x_xx__xxx.__xxxxx___x_xxxxxxxxxx__();
        }


        /// <summary>
        /// Reads a static value and ignores the context.
        /// </summary>
        public override bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ context)
        {
            return _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x_x_xx_xx_x_xx__x_;
        }
    }


    [__xx_____xx____x__xx__xx("Notes.OpenInBrowser")]
    public class OpenInBrowserCommand : __x__xxxx___x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            // Calls the editor with false before the second call, so both always run in this
            // order.
            editor._x____x_xxxxxxxxx____x(false);
            editor._xxxxxxxx____x_xxx_x__x_();
        }
    }

    [__xx_____xx____x__xx__xx("Notes.CreateDocument")]
    public class CreateDocumentCommand : __x_xxx__x_xxxxxx_x____x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            editor._x____x_xxxxxxxxx____x(false);
            // The list always holds one Guid, taken from the editor.
            var guids = new List<Guid>
            {
                editor._x__xxx__xx_____x__x__x
            };
            // Built from the inherited object, the one-item list and the result of a factory call.
            // The object is then given a further inherited value through its method.
            var document = new _x__xx_x___x_xx_______x(_xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx,
                guids, _xxxxxxx_x__xxxx___xx._x__xxxx_x_x__x_x_xx___x.__xx___x_____x__x___xx_());
            document.______x____x_xx___xxx_x(_xxxxxxx_x__xxxx___xx._xxxx_xxxx_xxxxxxxxx___x);
        }
    }

    [__xx_____xx____x__xx__xx("Notes.Print")]
    public class PrintCommand : __x_xxx__x_xxxxxx_x____x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            editor._x______x_xxxxxx___x();
        }
    }

    [__xx_____xx____x__xx__xx("Notes.MarkdownReference")]
    public class MarkdownReferenceCommand : __x_xxx__x_xxxxxx_x____x
    {
        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx editor)
        {
            // Passes a transformed literal and true to a static helper; nothing else in this
            // command uses the editor.
            _x_x_x__xxx__x___x_x_.__xx__x_xx__xxxxx__xx(Decode("V18#)[G@\u0001\nó¥æñÅÅÜÔÕ\u00ADä²·²É\u0089\u009B\u0098p%|ymMI[L,d998\n", "Äïh!¦Á;\u000EÉMT\u0011"), true);
        }

        private static string Decode(string value, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = value.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    [__xx_____xx____x__xx__xx("Options.CommandSearch")]
    public class CommandSearchCommand : _xxxxxxx_x__xxxx___xx
    {
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            // Depends only on an inherited property; the context is not read.
            return _xxxxxxx_x__xxxx___xx.__x_x_x___x_xx___x_xx;
        }

        public override bool __xx_xx_____x_x_xxxx__x
        {
            get
            {
                return false;
            }
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            // The order is: a call with false, then a static call, then focus on the entry field,
            // and only then the entry's property is set.
            _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____._xxx_xxxxx___xx_____x_x_._x____x_xxxxxxxxx____x(false);
            _x____xx_____xxx_xxxx_._xxx_xx__x____xxxx____();
            _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____._xx_x____x_x_x_____xx.SetFocus();
            // The property is set after focus, so the assigned value is in place once the field
            // has focus.
            _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____._xx_x____x_x_x_____xx.__x_x_____xx__xx_xx_xxx_ =
                Decode("\a", "");
        }

        private static string Decode(string value, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = value.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }
}
