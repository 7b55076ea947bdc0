/*
 * Shows a small search-box dialog that links existing thoughts to a source thought or creates new
 * ones, with an optional link type and tags chosen through two popup pickers. The constructor
 * builds the layout, wires the buttons and the text handler, and sets the search mode from the
 * kind of thought being created. It also preselects a link type or tag when the source thought is
 * one. Choices made in the popups are kept in fields (the link type id, its colors and the tag
 * list) and are acted on only in Dispose, which commits the picked thoughts and leftover text to
 * the model. The expanded state of the button row is read from a global setting at construction,
 * written back on disposal, and drives the dialog height.
 */
using Ixlerio;
using Ixlerio._x__xxxxxx__xx_xxxxx_x_;
using Ixlerio._x_xx_x__xx_xxx__xxxx._x__xxx_x__xx_x_xxx_xx_;
using Ixlerio._x__x__x_x_xx_x_xxxx___;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using Ixlerio.____x_x__x___xxxxxxx_x._x___x____xxxx___xxx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._____xxxxx_x__xxxxx_x__x;
using WelreLio.______x____x_xx_xx_x._xx_x__xxxxx_x_x_xx__;
using WelreLio.___x___xxxx_xx_xx_xx____._x____xx_x______xxxx_x_;
using WelreLio.__x___x____x__xxxx___x._x_xxxx___x_x__x__x;
using WelreLio.__x_____x_xxx_xx_xxxxx._x_x__x__xx___xxxx;
using WelreLio.__x__xxxx__xxxx______x._xxx_xx_xxx__xxxxx_x;
using WelreLio.__x_x__xx_xxxxx_xx__x._x___x__x_x__xx_x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.____x_x_xx_____xxx_xx_x;
using WelreLio.______xx_____xx_x_x_x.__x__x_____x_xx;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio._____xxx_____xxx_x_xxx;
using WelreLio._____xxx_____xxx_x_xxx._xx__xx__x__x___xx_x_;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx.__x__xxxx_x_xxxx_;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    /// <summary>
    /// A dialog for adding/editing links.
    /// </summary>
    public class _xxx_x_x__xxxxx_x___x___ : __xxx_x___x_xx____x_x_x, CancellableDialog
    {
        /// <summary>
        /// Raised in Dispose after the commit step, so subscribers can read the list of created
        /// thoughts.
        /// </summary>
        public EventHandler? ____x_x_x__x___x_x_xxx;
        /// <summary>
        /// Id of the chosen link type, or null for none. Only the link-type setter assigns it, and
        /// that setter also updates the button label and the stored colors.
        /// </summary>
        private Guid? _xxx___xx__xx_x__x_____;
        /// <summary>
        /// Also passed to the base constructor. The model used by every call in this class is
        /// reached through it.
        /// </summary>
        private _x__xxx__xx__xxx__xx_x_x _xxxxxxxx_x___x_x____x;
        /// <summary>
        /// Id of the thought that links start from. Guid.Empty is allowed in the creation paths,
        /// where one follow-up model call is then skipped.
        /// </summary>
        private Guid _____x_xx__x______xxxx;
        /// <summary>
        /// Relation between the source and the linked or created thoughts. It decides the argument
        /// order of the Alt-key calls and whether the source's own tag is pinned in the tag picker.
        /// </summary>
        private __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__ _xxx_xx__xx_xxx_xxxxx_xx;
        /// <summary>
        /// Set only by the multi-thought constructor. When it holds more than one id, the two
        /// non-default creation paths use the list variants of the model calls.
        /// </summary>
        private List<Guid> __x__xxxx__xxx____x_xx;
        /// <summary>
        /// Default text color, read from the settings in the constructor. It is used when the
        /// selected link type supplies no text color.
        /// </summary>
        private _xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx _x____xx__xx_xx_x___x;
        /// <summary>
        /// Default background color from the settings, used when the selected link type supplies no
        /// background color.
        /// </summary>
        private _xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx __x_x__x__xxx_xxx__xxx__;
        /// <summary>
        /// Text color copied from the selected link type. Null means fall back to the settings
        /// default.
        /// </summary>
        private _xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx? ___xxxx__x__x_x__xx_xx__;
        /// <summary>
        /// Background color copied from the selected link type. Null means fall back to the
        /// settings default.
        /// </summary>
        private _xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx? ___x_xxxx__x_x__xxxxxxx;
        private const int _xx_x____x_xxxxx_x_xx = 18; // TypeAheadSearchBox height
        private const int _xxx__x__xxx_x__x_xxx = 20; // TypeAheadSearchBox border bottom height
        private const int __x__x_x___x___x_x_xxx_x = 24; // Small Button height
        /// <summary>
        /// Delay in milliseconds before placeholder text is pushed into the search box.
        /// </summary>
        private const int _______xx_xxxxx_x_x_x = 50;
        /// <summary>
        /// Opens the link-type picker. Its label shows the selected link type's name or the default
        /// text.
        /// </summary>
        private Button ___xx_x_x__x_x_x_xxxxx_x;
        /// <summary>
        /// Opens the tag picker. Its label lists the chosen tag names, or a count when they do not
        /// fit.
        /// </summary>
        private Button __xxx_x__x_____xxxx_xx;
        /// <summary>
        /// Open tag picker, if any. Each opener first closes both pickers, so at most one is open
        /// at a time.
        /// </summary>
        private _xx_xxx____xxxx___x__x_? ____xx__xx____x__x_____;
        private _____xxx___xx_xxx_x_x__? _xxxxx____xx__x_x__x___x;
        private HBox _x_x_xx_x__x__xx_xxxx_; // The <_xxxx GarvaBex = X>and<X xxxx> buttons.
        /// <summary>
        /// Whether the button row is shown. It is seeded from a global setting and written back to
        /// it in Dispose, so the choice carries over to the next dialog.
        /// </summary>
        private bool _x_x_xx___xx__xxx_xxxxx;
        /// <summary>
        /// Last height reported by the search box, kept for the height calculation.
        /// </summary>
        private float __xx_xx__x_xx_x___x_xx__;
        /// <summary>
        /// Row holding the expand/collapse toggle. It is visible only for the default thought kind.
        /// </summary>
        private HBox _xxxxx______xx_____x__;

        /// <summary>
        /// Shortcut to the model reached through the constructor argument. Every model lookup and
        /// write in this class goes through it.
        /// </summary>
        private _______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x ______x__x__xxxxx______
        {
            get
            {
                return _xxxxxxxx_x___x_x____x._xxxxx_xxx_xx__xx__x_x_;
            }
        }

        public bool _x_____x_x_x___x_x_x_x_x { get; set; }

        /// <summary>
        /// Transforms a string one character at a time. The key is the sum of the first four
        /// characters of the second argument, and each character is XORed with (key + index * 7) %
        /// 255. For example, with a key sum of 300, the character at index 2 is XORed with (300 +
        /// 14) % 255 = 59. Running it again with the same second argument restores the input,
        /// because XOR undoes itself.
        /// </summary>
        private static string _x_x__x_xxx_x___xxx_(string _x____xxx_x____x__x_x_x, string ____x__xxx_____xx_xx)
        {
            char __xxx__xx_xxx__x___x = (char)(____x__xxx_____xx_xx[0] + ____x__xxx_____xx_xx[1] + ____x__xxx_____xx_xx[2] + ____x__xxx_____xx_xx[3]);
            char[] _xx_xx_xxx_xx_x_xx__ = _x____xxx_x____x__x_x_x.ToCharArray();
            for (int _xx__x_x__xxx_xx___x = 0; _xx__x_x__xxx_xx___x < _xx_xx_xxx_xx_x_xx__.Length; _xx__x_x__xxx_xx___x++)
            {
                _xx_xx_xxx_xx_x_xx__[_xx__x_x__xxx_xx___x] = (char)(_xx_xx_xxx_xx_x_xx__[_xx__x_x__xxx_xx___x] ^ (__xxx__xx_xxx__x___x + _xx__x_x__xxx_xx___x * 7) % 255);
            }
            return new string(_xx_xx_xxx_xx_x_xx__);
        }
        /// <summary>
        /// Thoughts linked or created by the commit step in Dispose, in the order they were
        /// handled. The list stays empty until then.
        /// </summary>
        public List<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___> __x_x___x_x__x_x__xxx_xx
        {
            get; private set;
        }
        /// <summary>
        /// Kind of thought to create. The constructor overwrites this default. The kind selects the
        /// search mode, the placeholder text and which creation path the commit takes.
        /// </summary>
        private __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x _x_x_xx__x_xx_xx_xxx__x_ = __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__xx_xx_xxxxxx_x_____xxx;
        /// <summary>
        /// Default label of the link-type button, looked up once per dialog through the
        /// localization call.
        /// </summary>
        private string __x_x_xxx__xx_xx____x = _xxx__x__x__x_x_xx_x_x__.GetText(_x_x__x_xxx_x___xxx_("", ""), entryLevel: 0, false);
        /// <summary>
        /// Default label of the tag button. The tag label falls back to it when no tags are chosen
        /// or when the names do not fit.
        /// </summary>
        private string __xxxx_x__x_x_xxx_x_xx_ = _xxx__x__x__x_x_xx_x_x__.GetText(_x_x__x_xxx_x___xxx_("", "ò\u0081\u0083aå?\rí"), entryLevel: 0, false);
        private int __xxx__xx__xx___x__x = __x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 6 : 0; // indent to account for title bar in Linux
        /// <summary>
        /// Tags chosen in the tag picker. In the default-kind commit they are applied to every
        /// thought that is linked or created.
        /// </summary>
        private List<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___> __xxxx_xxx_xxxxxxx____x_ = new List<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>();
        /// <summary>
        /// Reference font size: the dialog widens in proportion when the configured font is larger
        /// than this.
        /// </summary>
        private float _xxx_xxxx____x_xx_xxxx_ = 16f;
        /// <summary>
        /// Smallest font size allowed for the search box.
        /// </summary>
        private float __x___x_x______xxx____x_ = 14f;
        /// <summary>
        /// Expand/collapse toggle. The layout update swaps its image, and a click flips the
        /// expanded property.
        /// </summary>
        private _xx_x__xx_x__x_xxxxx__ _x_x___xx_x_x__x___x____ = new _xx_x__xx_x__x_xxxxx__(_xxxx_x____x__xx_xxx_xx("\u007FZ\\\u00025/<2M.\u0014\u000B\u0014òâäµëÄÑÐÛ¶â\u0091¯\u0095\u009C\u0080\u0098\u008E+MahN_kYJ*e\"7\u0007", "6ò¶KÑX"), ButtonStyle.AlwaysBorderless);

        /// <summary>
        /// The order of steps matters. The layout must exist before the events are wired and the
        /// search box is configured. The color fields must be read from the settings before the
        /// colors are applied.
        /// </summary>
        public _xxx_x_x__xxxxx_x___x___(_x__xxx__xx__xxx__xx_x_x __x_xx___xxxxx__xx__xxx_, Guid __xx_x_x_x_x__x_x_x_x_, __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__ _xx_x_x__x_x___xxxxxxxx_, __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x __xxxx__xxxxxx__xxx_x_)
            : base(__x_xx___xxxxx__xx__xxx_)
        {
            _xxxxxxxx_x___x_x____x = __x_xx___xxxxx__xx__xxx_;
            _____x_xx__x______xxxx = __xx_x_x_x_x__x_x_x_x_;
            _xxx_xx__xx_xxx_xxxxx_xx = _xx_x_x__x_x___xxxxxxxx_;
            _x_x_xx__x_xx_xx_xxx__x_ = __xxxx__xxxxxx__xxx_x_;
            // Seeded from global state here; Dispose writes the possibly toggled value back.
            _x_x_xx___xx__xxx_xxxxx = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx_x_x__x__xx___x_____x;
            _x___xxx_xxx__x__();
            ___x___xxxxxx_x___xxx__();
            ____xxx_xxx__x__x__xx__x();
            __x_x___x_x__x_x__xxx_xx = new List<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>();
            // The settings supply the default text and background colors used when no link type
            // color applies.
            ____x____xx_xx_xxxxxxx__ settings = ______x__x__xxxxx______.__xx_xxxx__xxxxxxxx___._x_xx__xx___xxxxx__x___x;
            _x____xx__xx_xx_x___x = settings._xxxx___xxx_xxx_x___xx_x.___xx_x_xxx___xxx_xx___x;
            __x_x__x__xxx_xxx__xxx__ = settings._xxxx___xxx_xxx_x___xx_x.____xx__x_xx_xxx_x_xx;
            ____xxx____xx__x_xx_x();
            // With this relation, the source thought may itself be a link type or a tag; in either
            // case it is preselected.
            if (_xx_x_x__x_x___xxxxxxxx_ == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.__x_x___xxx__x_xx_x_xx__)
            {
                var thought = ______x__x__xxxxx______._x__xxx_x_x__x_xxxx_xx_(__xx_x_x_x_x__x_x_x_x_).Thought;
                if (thought.Kind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__xx_x_x_x_xx___xx_x_x)
                {
                    // The source id is used as the link type id. The picker button is disabled so
                    // the choice cannot be changed, and returning skips the tag check.
                    _xxxx_xx__x_____x_xx_xx(__xx_x_x_x_x__x_x_x_x_);
                    ___xx_x_x__x_x_x_xxxxx_x.Sensitive = false;
                    return;
                }
                if (thought.Kind == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__x_x_xx_xxxx____x_x_x)
                {
                    // The source id is added as a chosen tag. The tag picker later refuses to
                    // uncheck this entry.
                    _xx_xxxx_xx_xx__x__x(__xx_x_x_x_x__x_x_x_x_);
                }
            }
        }

        public __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__ _x__x_x__xxxxxxx_x_x
        {
            get
            {
                return _xxx_xx__xx_xxx_xxxxx_xx;
            }
        }

        public __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x _xxx____xxxx_xx_xx_xxx_x
        {
            get
            {
                return _x_x_xx__x_xx_xx_xxx__x_;
            }
        }

        /// <summary>
        /// Wires both picker buttons and a text-change handler that normalizes pasted text in the
        /// search box.
        /// </summary>
        private void ___x___xxxxxx_x___xxx__()
        {
            _xxx__xxx_x__xxx_x_x___();
            _xx___xx________xx__xx();
            // Runs on every text change. When the text contains the first marker, it is split on
            // newlines, each line is trimmed, and the lines are rejoined with a fixed separator.
            // Because the counter starts at zero, three lines get two separators and no leading
            // one.
            _xx_xx_xxx____x___xx._xxx___x__xxxxx_x____xx += (__xx_xxx_xxxxx____x_xxx_, _xx__xx_x___x___xx__x__) => {
                if (_xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x.Contains(_x_x__x_xxx_x___xxx_("¬", "\\Óì\u0089C®ßÝ6b¢;")))
                {
                    string[] lines = _xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x.Split('\n');
                    var builder = new StringBuilder();
                    int count = 0;
                    foreach (string line in lines)
                    {
                        if (count > 0)
                            builder.Append(_x_x__x_xxx_x___xxx_("þì", "ºé \u0001\u0082"));
                        builder.Append(line.Trim());
                        count++;
                    }
                    _xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x = builder.ToString();
                }
                // When a second marker is present, a fixed substring is removed from the text.
                if (_xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x.Contains(_x_x__x_xxx_x___xxx_("o", "RKúÉ_U[\u0014\u0015LUïR\u009D")))
                {
                    _xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x = _xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x.Replace(_x_x__x_xxx_x___xxx_("¬", ""), "");
                }
            };
        }

        /// <summary>
        /// Opens the link-type picker on click. It returns early while an existing link-type popup
        /// has that flag set; otherwise it opens a fresh picker.
        /// </summary>
        private void _xx___xx________xx__xx()
        {
            ___xx_x_x__x_x_x_xxxxx_x.Clicked += (__xx_xxx_xxxxx____x_xxx_, _xx__xx_x___x___xx__x__) => {
                if (_xxxxx____xx__x_x__x___x != null && _xxxxx____xx__x_x__x___x._x_x____x__xxx_x___x__)
                    return;
                __x_x___xx_x_x_x_x_xx_x_();
            };
        }

        /// <summary>
        /// Opens the link-type picker below its button and wires the picker's selection and close
        /// callbacks.
        /// </summary>
        public void __x_x___xx_x_x_x_x_xx_x_()
        {
            // Closes both pickers first, so only one exists at a time.
            _x_x__x_xx_xx_xxx___();
            // The popup sits at the button's position with a fixed width of 300. It is shifted
            // down by the title-bar offset when the platform flag is set.
            Rectangle bounds = _xxx___x_x____x___xxx_._xxxxxxx____x_xx_xx___x(___xx_x_x__x_x_x_xxxxx_x);
            bounds.Width = 300;
            bounds.Top += __xxx__xx__xx___x__x;
            // The current link type id is passed in along with the parent window and content.
            _xxxxx____xx__x_x__x___x = new _____xxx___xx_xxx_x_x__(Content, bounds, ___xx_x_x__x_x_x_xxxxx_x.ParentWindow, ______x__x__xxxxx______, _xxx___xx__xx_x__x_____, true, true, _xxx__x__x__x_x_xx_x_x__.GetText(_x_x__x_xxx_x___xxx_("F`q{qB\u0002gR.=(>)4\u0019\u001D\tåõúüùÐ\u0084ðËÌ¯ªº\u008F\u009B\u0099\u0095", "Ð:O§'$\u009BaòF\u0096× "), entryLevel: 0, false));
            _xxxxx____xx__x_x__x___x._x_xx__xxxxx_xx___x__xx += (_x___xxxx___x_x_xx___x, _x_____xx__xxxx_xxxxx) => {
                // Only events whose count is positive are handled.
                if (_x_____xx__xxxx_xxxxx.___xxxx_xx_xx____x_xx_xx > 0)
                {
                    // Focus moves to the button before the selection is handled. It returns to the
                    // search box only when the handler reports that the popup closed.
                    if (_xx_xx_xxx____x___xx.HasFocus)
                        ___xx_x_x__x_x_x_xxxxx_x.SetFocus();
                    if (_x__x_x_xxxx_xxx_x____(_xxxxx____xx__x_x__x___x, _x_____xx__xxxx_xxxxx._x___x______xxxxx_xx____))
                        _xx_xx_xxx____x___xx.SetFocus();
                }
            };
            // Closing the popup disposes it, so the IsDisposed check in the close step treats it
            // as gone.
            _xxxxx____xx__x_x__x___x._xxx_xxx___x_xx_x_x_xx__ = () => {
                _xxxxx____xx__x_x__x___x.Dispose();
            };
        }

        /// <summary>
        /// Creates a link type from a name after trimming it. A blank name returns an error result
        /// without calling the model, so callers can check success the same way in both cases.
        /// </summary>
        public static __x_xxx_x_x_x__xx_xx__xx_.__xxx_x_x__xxx_xxxxx__xx __xxx__x___xxx__(_______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x _xxx_xxxxxxxxxxxx_____x_, Guid _xxxx_xxx___x_xxx__xx_x_, string _xxxx__x___xx_xxx_x__x__)
        {
            string name = _xxxx__x___xx_xxx_x__x__.Trim();
            if (name.Length == 0)
                return __x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<__x_xxx_x_x_x__xx_xx__xx_.__xxx_x_x__xxx_xxxxx__xx>.___xxxx__x____x_x__xxx(new string[] { _x_x__x_xxx_x___xxx_("hLY^b*190\n\u0018S\u0018ä¨êûíÐÒ\u009C", "ÛÆ\\'l") });
            return _xxx_xxxxxxxxxxxx_____x_._xxxx_x__x_x_xx______(_xxxx_xxx___x_xxx__xx_x_, name, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____);
        }

        /// <summary>
        /// Applies one link-type popup event and returns whether the popup should close. Selected
        /// takes the item's id. The create action builds a link type from the popup text, or keeps
        /// the popup open with a message when the text is blank. The third action clears the link
        /// type. Colors are reapplied in every case, and the popup is disposed only when closing.
        /// </summary>
        private bool _x__x_x_xxxx_xxx_x____(_x___xxxxx__x_xxx_xxx_x ___x_x___x__x____x_xxx_, __x_x__x__x___x____x___x _xx___x_x__xx______x__xx)
        {
            bool close = true;
            if (_xx___x_x__xx______x__xx._xxxxxxx_xx_x___xxx_x___ == _x_x_x_x____xx_x_xx__xxx.Selected)
            {
                _xxxx_xx__x_____x_xx_xx(_xx___x_x__xx______x__xx._x__x_____xx___x__x____x.Id);
            }
            else if (_xx___x_x__xx______x__xx._xxxxxxx_xx_x___xxx_x___ == _x_x_x_x____xx_x_xx__xxx.___xxx__xx__x_x_x_xxx_x_)
            {
                if (___x_x___x__x____x_xxx_._xxxx__x__x_x_xx_xxx____.Trim().Length == 0)
                {
                    close = false;
                    ___x_x___x__x____x_xxx_._x_xxxx__x_x___x_x_xx_x(_xxx__x__x__x_x_xx_x_x__.GetText(_x_x__x_xxx_x___xxx_("", "<?\u0094i\u000B¼¥÷â "), entryLevel: 0, false), true);
                }
                else
                {
                    // Guid.Empty is passed as the id argument when creating from the typed text.
                    var created = __xxx__x___xxx__(______x__x__xxxxx______, Guid.Empty, ___x_x___x__x____x_xxx_._xxxx__x__x_x_xx_xxx____);
                    if (created._xxx__xx__x____x_x_())
                        _xxxx_xx__x_____x_xx_xx(created.Id);
                    else
                        _xxxxxxxx_xx___xx__x_xx_.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_x_x__x_xxx_x___xxx_("z\"#==;F\u0019\u001B[áûõöêÀ\u008CÇÒ®½¨¾©Ä\u009F\u008B\u0089d(t&`", ""), ___x_x___x__x____x_xxx_._xxxx__x__x_x_xx_xxx____), 181);
                }
            }
            else if (_xx___x_x__xx______x__xx._xxxxxxx_xx_x___xxx_x___ == _x_x_x_x____xx_x_xx__xxx._x_xx_____x___xxxxxxx_xx)
            {
                _xxxx_xx__x_____x_xx_xx(null);
            }
            ____xxx____xx__x_xx_x();
            if (close && ___x_x___x__x____x_xxx_ != null)
                ___x_x___x__x____x_xxx_.Dispose();
            return close;
        }

        /// <summary>
        /// Sets the chosen link type and copies its name and colors into the button label and color
        /// fields. It does not repaint the search box; callers apply the colors afterwards.
        /// </summary>
        private void _xxxx_xx__x_____x_xx_xx(Guid? _xxx_x_____x_xx____x_xx)
        {
            _xxx___xx__xx_x__x_____ = _xxx_x_____x_xx____x_xx;
            if (_xxx___xx__xx_x__x_____.HasValue)
            {
                // Single throws when zero or several link types match the id, so a non-null
                // argument must name exactly one existing link type.
                var linkType = ______x__x__xxxxx______._xx__xxx_xx_xx___xxx_x__().__x_xxxx_x__xx__xxxxx_xx().Single(_xxx_x_x__xx_xxx_x_xx__x => _xxx_x_x__xx_xxx_x_xx__x.Id == _xxx___xx__xx_x__x_____);
                ___xx_x_x__x_x_x_xxxxx_x.Label = linkType.Name;
                // Both colors are only stored here. They show once the apply-colors step runs.
                ___x_xxxx__x_x__xxxxxxx = linkType.__x___xxx_x____xx___xxxx;
                ___xxxx__x__x_x__xx_xx__ = linkType._x____x_xxx__x_x_xx_xx_;
                return;
            }
            // Null resets the label and clears both colors, so the settings defaults apply on the
            // next repaint.
            ___xx_x_x__x_x_x_xxxxx_x.Label = __x_x_xxx__xx_xx____x;
            ___xxxx__x__x_x__xx_xx__ = null;
            ___x_xxxx__x_x__xxxxxxx = null;
        }

        /// <summary>
        /// Opens the tag picker on click, unless the open tag popup has that flag set.
        /// </summary>
        private void _xxx__xxx_x__xxx_x_x___()
        {
            __xxx_x__x_____xxxx_xx.Clicked += (__xx_xxx_xxxxx____x_xxx_, _xx__xx_x___x___xx__x__) => {
                if (____xx__xx____x__x_____ != null && ____xx__xx____x__x_____._x_x____x__xxx_x___x__)
                    return;
                _x_xxxxxxxxx_xxx_x_x__x();
            };
        }

        /// <summary>
        /// Hides and disposes whichever pickers are still alive. Each opener calls this before
        /// creating its own popup.
        /// </summary>
        private void _x_x__x_xx_xx_xxx___()
        {
            if (____xx__xx____x__x_____ != null && !____xx__xx____x__x_____.IsDisposed)
            {
                ____xx__xx____x__x_____.Hide();
                ____xx__xx____x__x_____.Dispose();
            }
            if (_xxxxx____xx__x_x__x___x != null && !_xxxxx____xx__x_x__x___x.IsDisposed)
            {
                _xxxxx____xx__x_x__x___x.Hide();
                _xxxxx____xx__x_x__x___x.Dispose();
            }
        }

        /// <summary>
        /// Opens the tag picker below the tag button with the same width and offset rules as the
        /// link-type picker.
        /// </summary>
        public void _x_xxxxxxxxx_xxx_x_x__x()
        {
            _x_x__x_xx_xx_xxx___();
            Rectangle bounds = _xxx___x_x____x___xxx_._xxxxxxx____x_xx_xx___x(__xxx_x__x_____xxxx_xx);
            bounds.Width = 300;
            bounds.Top += __xxx__xx__xx___x__x;
            // The ids of the currently chosen tags are passed so the picker starts from the
            // present selection.
            ____xx__xx____x__x_____ = new _xx_xxx____xxxx___x__x_(Content, bounds, __xxx_x__x_____xxxx_xx.ParentWindow, ______x__x__xxxxx______, __x_xx_x_x_xx_x___x_xxx(), true, true, _xxx__x__x__x_x_xx_x_x__.GetText(_x_x__x_xxx_x___xxx_("ó×¤\u00A0¼½Ï¼\u0087\u0099\u0088bdgJSG_SO0\"7*N&\u001D\u0006\u0015ääÅùøÕ", "\u001Au\u0002&ÁW`@"), entryLevel: 0, false));
            ____xx__xx____x__x_____._x_xx__xxxxx_xx___x__xx += (_x___xxxx___x_x_xx___x, _x_____xx__xxxx_xxxxx) => {
                if (_x_____xx__xxxx_xxxxx.___xxxx_xx_xx____x_xx_xx > 0)
                {
                    // With this relation, the source's own tag is forced to stay flagged and the
                    // event is dropped. This matches the tag preselected in the constructor.
                    if (_x_____xx__xxxx_xxxxx._x___x______xxxxx_xx____._x__x_____xx___x__x____x.Id == _____x_xx__x______xxxx && _xxx_xx__xx_xxx_xxxxx_xx == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.__x_x___xxx__x_xx_x_xx__)
                    {
                        _x_____xx__xxxx_xxxxx._x___x______xxxxx_xx____.___xxx___xx_x____x__ = true;
                        return;
                    }
                    _x__x__x_x___xxxxx_xxx_(____xx__xx____x__x_____, _x_____xx__xxxx_xxxxx._x___x______xxxxx_xx____);
                }
            };
            // Closing disposes the popup; the next click or reopen creates a new one.
            ____xx__xx____x__x_____._xxx_xxx___x_xx_x_x_xx__ = () => {
                ____xx__xx____x__x_____.Dispose();
            };
        }

        /// <summary>
        /// Creates one tag per semicolon-separated name after trimming and a fixed character
        /// replacement. Empty segments are skipped, so "a;;b" yields two tags. Each success is
        /// passed to the callback; otherwise a message containing the name is logged with code 266.
        /// Blank input does nothing.
        /// </summary>
        public static void __xx_x_xxx____x_x_x__xx_(_______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x _x_x_____x_x_x_xxx__x__x, Guid __xxxx_xxx__xx__xx__xxxx, string ____x__xx_xxxxx_x___xxx_, Action<Guid> __xx_x_x_xxxxx__x__x___)
        {
            string text = ____x__xx_xxxxx_x___xxx_.Trim();
            if (text.Length > 0)
            {
                text = text.Replace(_x_x__x_xxx_x___xxx_("9", ""), _x_x__x_xxx_x___xxx_("Ç", ""));
                foreach (string part in text.Split(';'))
                {
                    string name = part.Trim();
                    if (name.Length > 0)
                    {
                        var created = _x_x_____x_x_x_xxx__x__x.___xx_xx_x_xxxx_xx_x_x_x(__xxxx_xxx__xx__xx__xxxx, name, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____);
                        if (created._xxx__xx__x____x_x_() && __xx_x_x_xxxxx__x__x___ != null)
                        {
                            __xx_x_x_xxxxx__x__x___(created.Id);
                        }
                        else
                        {
                            _xxxxxxxx_xx___xx__x_xx_.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_x_x__x_xxx_x___xxx_("5\u001Bèäêò½ÐÄ\u0092Ú²¢¯¡¹Ã\u009E\u0099\u0097u`fa<WKV\u0018Dv0", "CÔ!:sùÒ\u000B/\u0098"), name), 266);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one tag popup event. Selected adds the tag when the item's flag is set and
        /// removes it when cleared, then refreshes the label. The create action makes tags from the
        /// popup text, adds each one, and reopens a fresh picker so the new tags appear. Blank text
        /// only shows a message and keeps the popup.
        /// </summary>
        private void _x__x__x_x___xxxxx_xxx_(_x___xxxxx__x_xxx_xxx_x ___x___x__x_x___xxx___, __x_x__x__x___x____x___x _xx____x_x___x_xx______)
        {
            if (_xx____x_x___x_xx______._xxxxxxx_xx_x___xxx_x___ == _x_x_x_x____xx_x_xx__xxx.Selected)
            {
                if (_xx____x_x___x_xx______.___xxx___xx_x____x__)
                    _xx_xxxx_xx_xx__x__x(_xx____x_x___x_xx______._x__x_____xx___x__x____x.Id);
                else
                    ___xx____x_xxxxx__x__xx_(_xx____x_x___x_xx______._x__x_____xx___x__x____x.Id);
                _xxxx_x__x_xxxxx_x_x_();
                return;
            }
            if (_xx____x_x___x_xx______._xxxxxxx_xx_x___xxx_x___ == _x_x_x_x____xx_x_xx__xxx.___xxx__xx__x_x_x_xxx_x_)
            {
                if (___x___x__x_x___xxx___._xxxx__x__x_x_xx_xxx____.Trim().Length == 0)
                {
                    ___x___x__x_x___xxx___._x_xxxx__x_x___x_x_xx_x(_xxx__x__x__x_x_xx_x_x__.GetText(_x_x__x_xxx_x___xxx_("oLCD_\")}\u001F\u000F\u001C\n\u0004<Êêÿü", "\u000FKþÈþ77a\u001A"), entryLevel: 0, false), true);
                    return;
                }
                __xx_x_xxx____x_x_x__xx_(______x__x__xxxxx______, Guid.Empty, ___x___x__x_x___xxx___._xxxx__x__x_x_xx_xxx____, (Guid __x_xx__xxxxxxxxx___x_x) => {
                    _xx_xxxx_xx_xx__x__x(__x_xx__xxxxxxxxx___x_x);
                });
                _xxxx_x__x_xxxxx_x_x_();
                if (___x___x__x_x___xxx___ != null)
                {
                    ___x___x__x_x___xxx___.Dispose();
                    // The old popup is disposed before the replacement opens; the opener also
                    // closes any leftovers.
                    _x_xxxxxxxxx_xxx_x_x__x();
                }
            }
        }

        /// <summary>
        /// Looks up the tag object by id with Single, so the id must match exactly one tag. It then
        /// adds the tag and refreshes the button label.
        /// </summary>
        private void _xx_xxxx_xx_xx__x__x(Guid __xx_____x__x_xx_xx_)
        {
            var tag = ______x__x__xxxxx______.__x___x_x_xx______xx__().__x_xxxx_x__xx__xxxxx_xx().Single(_xxx_x_x__xx_xxx_x_xx__x => _xxx_x_x__xx_xxx_x_xx__x.Id == __xx_____x__x_xx_xx_);
            __xxxx_xxx_xxxxxxx____x_.Add(tag);
            _xxxx_x__x_xxxxx_x_x_();
        }

        /// <summary>
        /// Looks up the tag by id with Single, removes it from the chosen list and refreshes the
        /// label.
        /// </summary>
        private void ___xx____x_xxxxx__x__xx_(Guid __xx__xx____xxx_xx___)
        {
            var tag = ______x__x__xxxxx______.__x___x_x_xx______xx__().__x_xxxx_x__xx__xxxxx_xx().Single(_xxx_x_x__xx_xxx_x_xx__x => _xxx_x_x__xx_xxx_x_xx__x.Id == __xx__xx____xxx_xx___);
            __xxxx_xxx_xxxxxxx____x_.Remove(tag);
            _xxxx_x__x_xxxxx_x_x_();
        }

        /// <summary>
        /// Shows the chosen tag names joined by a separator, or the default text when none are
        /// chosen. If the result measures wider than the button width, it shows the count, a
        /// separator and the default text. For example, five long names become "5" followed by the
        /// default text.
        /// </summary>
        private void _xxxx_x__x_xxxxx_x_x_()
        {
            List<string> names = _x_x_x____xxx_____x_();
            string label = string.Join(_x_x__x_xxx_x___xxx_("&1", "\u0080ÉôÊ¦&\u000B¾"), names);
            if (label == "")
                label = __xxxx_x__x_x_xxx_x_xx_;
            __xxx_x__x_____xxxx_xx.Label = label;
            if (__xxx_x__x_____xxxx_xx.Surface.GetPreferredSize(false).Width > _xx_xx__xxxxxxxx__x__xxx)
                __xxx_x__x_____xxxx_xx.Label = names.Count.ToString() + _x_x__x_xxx_x___xxx_("þ", "") + __xxxx_x__x_x_xxx_x_xx_;
        }

        /// <summary>
        /// Names come from a fresh model lookup by id, not from the held tag objects.
        /// </summary>
        private List<string> _x_x_x____xxx_____x_()
        {
            var names = new List<string>();
            foreach (var tag in __xxxx_xxx_xxxxxxx____x_)
                names.Add(______x__x__xxxxx______.__x___x_x_xx______xx__()._xxxxx_x__x____(tag.Id).__xxxx_xx_xxxx__xx__x_);
            return names;
        }

        /// <summary>
        /// Ids of the chosen tags, handed to the tag picker when it opens.
        /// </summary>
        private List<Guid> __x_xx_x_x_xx_x___x_xxx()
        {
            var ids = new List<Guid>();
            foreach (var tag in __xxxx_xxx_xxxxxxx____x_)
                ids.Add(tag.Id);
            return ids;
        }

        /// <param name="___xx_xx__xx_xx_xxxx__xx">Thought IDs for which to create these links.</param>
        public _xxx_x_x__xxxxx_x___x___(_x__xxx__xx__xxx__xx_x_x __x_xx___xxxxx__xx__xxx_, List<Guid> ___xx_xx__xx_xx_xxxx__xx, __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__ _xx_x_x__x_x___xxxxxxxx_, __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x __xxxx__xxxxxx__xxx_x_)
            : this(__x_xx___xxxxx__xx__xxx_, ___xx_xx__xx_xx_xxxx__xx[0], _xx_x_x__x_x___xxxxxxxx_, __xxxx__xxxxxx__xxx_x_)
        {
            // The chained constructor used the first id as the single source. The whole list is
            // kept for the list variants of the creation calls, and an empty list fails at that
            // index.
            __x__xxxx__xxx____x_xx = ___xx_xx__xx_xx_xxxx__xx;
        }
        /// <summary>
        /// Points the search box at the source thought and picks one of three modes from the
        /// thought kind; the default kind takes the else branch. The search box's finishing event
        /// disposes the dialog, which runs the commit.
        /// </summary>
        private void ____xxx_xxx__x__x__xx__x()
        {
            _xx_xx_xxx____x___xx.__xx_x_xxx___x_x_x_xxxx_ = _____x_xx__x______xxxx;
            if (_x_x_xx__x_xx_xx_xxx__x_ == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__xx_x_x_x_xx___xx_x_x)
            {
                _xx_xx_xxx____x___xx._x__x_xxx_xxx__x_x_xx = _______x____xxxxx_x_xxxx._x_x_xxx_x__xx_xx___xx_x.____xxxxx__x__xxx____;
            }
            else if (_x_x_xx__x_xx_xx_xxx__x_ == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__x_x_xx_xxxx____x_x_x)
            {
                _xx_xx_xxx____x___xx._x__x_xxx_xxx__x_x_xx = _______x____xxxxx_x_xxxx._x_x_xxx_x__xx_xx___xx_x.__xx_xxx___x___x_xxx_x_x__;
            }
            else
            {
                _xx_xx_xxx____x___xx._x__x_xxx_xxx__x_x_xx = _______x____xxxxx_x_xxxx._x_x_xxx_x__xx_xx___xx_x.__x_x_xxx___x_xxxxxx_x_xx_;
            }
            _xx_xx_xxx____x___xx.___x____x__x__x_x___x__x += (object __xx_xxx_xxxxx____x_xxx_, EventArgs _xx__xx_x___x___xx__x__) => {
                // Disposing runs the commit step, so finishing the search is what writes to the
                // model.
                Dispose();
            };
            _xx_xx_xxx____x___xx._____xx_x_x_x_xx___xx__(1024);
            ___xx_x_x__x_x_x_xxxxx_x.Label = __x_x_xxx__xx_xx____x;
            __xxx_x__x_____xxxx_xx.Label = __xxxx_x__x_x_xxx_x_xx_;
        }
        /// <summary>Clear the text box and force a requery.</summary>
        public void ___xxxxx_xxx__xxx__xx__()
        {
            _xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x = "";
            _xx_xx_xxx____x___xx._xx_x__x__xxx__xx__x__x_();
        }
        /// <summary>
        /// Reads the search box's picked thoughts and its leftover text and writes them to the
        /// model. It does nothing when both are empty. The default kind links each picked thought
        /// and creates thoughts from the leftover text. The other two kinds create one item from
        /// the whole text and log the first error on failure.
        /// </summary>
        private void __x_x__xx__x__x_xx_x___()
        {
            List<___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____> ___x___x_x_xx____x_xxx;
            string __xxxx_x_x_x_xx___xxxx_;
            ___x___x_x_xx____x_xxx = _xx_xx_xxx____x___xx._x__xxxxxx_xx_xxxx_xxxx_(out __xxxx_x_x_x_xx___xxxx_);
            if (_xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x.Trim().Length == 0 && ___x___x_x_xx____x_xxx.Count() == 0)
            {
                return;
            }
            if (_x_x_xx__x_xx_xx_xxx__x_ == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__xx_xx_xxxxxx_x_____xxx)
            {
                if (___x___x_x_xx____x_xxx.Count() > 0)
                {
                    foreach (___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____ __xxxx_xxxx___x______x__x_ in ___x___x_x_xx____x_xxx)
                    {
                        // Links the source to each picked thought using the dialog's relation.
                        ______x__x__xxxxx______.___xxx___xxx__x__x_x_x__(_____x_xx__x______xxxx, __xxxx_xxxx___x______x__x_._xx_x_xx_xx_xx_____x_x__, _xxx_xx__xx_xxx_xxxxx_xx);
                        // Alt is read at commit time. The relation decides the argument order: one
                        // relation passes source then target, the other passes target then source.
                        if (Xwt.Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
                        {
                            if (_xxx_xx__xx_xxx_xxxxx_xx == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.___x____x__xxxxx__x_x_xx_)
                                ______x__x__xxxxx______.__x_x_xx_xxxx____x_x_x_(_____x_xx__x______xxxx, __xxxx_xxxx___x______x__x_._xx_x_xx_xx_xx_____x_x__);
                            else if (_xxx_xx__xx_xxx_xxxxx_xx == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.__x_x___xxx__x_xx_x_xx__)
                                ______x__x__xxxxx______.__x_x_xx_xxxx____x_x_x_(__xxxx_xxxx___x______x__x_._xx_x_xx_xx_xx_____x_x__, _____x_xx__x______xxxx);
                        }
                        // Chosen tags are applied by name to each picked thought.
                        if (__xxxx_xxx_xxxxxxx____x_.Count > 0)
                        {
                            foreach (__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ __xxxxx_x_xxx___x__xxxx__x___ in __xxxx_xxx_xxxxxxx____x_)
                                ______x__x__xxxxx______.___xx_xx_x_xxxx_xx_x_x_x(__xxxx_xxxx___x______x__x_._xx_x_xx_xx_xx_____x_x__, __xxxxx_x_xxx___x__xxxx__x___.Name, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____);
                        }
                    }
                }
                if (__xxxx_x_x_x_xx___xxxx_.Trim().Length > 0)
                {
                    // Passed as the last creation argument: true for the Child relation or when
                    // the global flag is set.
                    var _xxxxx_x__x_xx_x_xx__ = _xxx_xx__xx_xxx_xxxxx_xx == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.Child ||
                        ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x___x______xx_x__x_x_;
                    // Creates thoughts from the leftover text using the default kind and the
                    // chosen link type id, which may be null.
                    __x_xxx_x_x_x__xx_xx__xx_.___xx_____x__x___x_xxx_x _xx_xx = ______x__x__xxxxx______.__xxxxx__x__x_______xxx_(_____x_xx__x______xxxx, _xxx_xx__xx_xxx_xxxxx_xx, __xxxx_x_x_x_xx___xxxx_, __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__xx_xx_xxxxxx_x_____xxx, _xxx___xx__xx_x__x_____, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____, true, _xxxxx_x__x_xx_x_xx__);
                    if (!_xx_xx.__x_xx_x___xxx_xxx_xxxx())
                    {
                        foreach (__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ __xxxx__xxxxx___x__xxxx_____ in _xx_xx.Thoughts)
                        {
                            // Each created thought first goes through this model call before its
                            // tags are applied.
                            ______x__x__xxxxx______.___x____x_x_______xx____(__xxxx__xxxxx___x__xxxx_____.Id);
                            if (__xxxx_xxx_xxxxxxx____x_.Count > 0)
                            {
                                foreach (__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ __xxx_xx_x__x___xxxxx_x_xx__ in __xxxx_xxx_xxxxxxx____x_)
                                    ______x__x__xxxxx______.___xx_xx_x_xxxx_xx_x_x_x(__xxxx__xxxxx___x__xxxx_____.Id, __xxx_xx_x__x___xxxxx_x_xx__.Name, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____);
                            }
                            // The Alt call runs only when exactly one thought was created, so text
                            // that produces several thoughts skips it.
                            if (_xx_xx.Thoughts.Count == 1 && Xwt.Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt) && _xxx_xx__xx_xxx_xxxxx_xx == __x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.___x____x__xxxxx__x_x_xx_)
                                ______x__x__xxxxx______.__x_x_xx_xxxx____x_x_x_(_____x_xx__x______xxxx, __xxxx__xxxxx___x__xxxx_____.Id);
                            __x_x___x_x__x_x__xxx_xx.Add(__xxxx__xxxxx___x__xxxx_____);
                        }
                    }
                }
            }
            else if (_x_x_xx__x_xx_xx_xxx__x_ == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__xx_x_x_x_xx___xx_x_x)
            {
                __x_xxx_x_x_x__xx_xx__xx_.__xxx_x_x__xxx_xxxxx__xx _______;
                // With more than one source id the list variant is used; otherwise the
                // single-source call is used.
                if (__x__xxxx__xxx____x_xx != null && __x__xxxx__xxx____x_xx.Count > 1)
                    _______ = ______x__x__xxxxx______._x____x___x__x__xxxxxx(__x__xxxx__xxx____x_xx, _xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x.Trim(), ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____);
                else
                    _______ = ______x__x__xxxxx______._xxxx_x__x_x_xx______(_____x_xx__x______xxxx, _xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x.Trim(), ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____);
                // On failure the first error is logged with code 427, and nothing is added to the
                // created list.
                if (!(_______)._xxx__xx__x____x_x_())
                {
                    _xxxxxxxx_xx___xx__x_xx_.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_x_x__x_xxx_x___xxx_("TjmI_\u0014H'=$>0\u0002L\u0007\u0012îýèþé\u0084ßËÉ¥ýî", "\u00AD\u0018\u008C¾ö\u0014©-Ä¹rJö") + _______.Errors[0]), 427);
                    return;
                }
                var novo = ______x__x__xxxxx______._x__xxx_x_x__x_xxxx_xx_(_______.Id).Thought;
                __x_x___x_x__x_x__xxx_xx.Add(novo);
                // This follow-up call is skipped when there is no source thought.
                if (_____x_xx__x______xxxx != Guid.Empty)
                {
                    ______x__x__xxxxx______.__xxx_xx_x_x_xxx_xxx__x_(_______.Id, true, null);
                }
            }
            else if (_x_x_xx__x_xx_xx_xxx__x_ == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__x_x_xx_xxxx____x_x_x)
            {
                __x_xxx_x_x_x__xx_xx__xx_.__xxx_x_x__xxx_xxxxx__xx ________;
                // The test is written the other way round from the branch above, but it selects
                // the same way: the single call for null or one id, the list call otherwise.
                if (__x__xxxx__xxx____x_xx == null || __x__xxxx__xxx____x_xx.Count <= 1)
                    ________ = ______x__x__xxxxx______.___xx_xx_x_xxxx_xx_x_x_x(_____x_xx__x______xxxx, _xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x.Trim(), ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____);
                else
                    ________ = ______x__x__xxxxx______.__x_x_xx____x__x__xx_x(__x__xxxx__xxx____x_xx, _xx_xx_xxx____x___xx.__xx__xx__x_x___xx_xxx_x.Trim(), ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____);
                if (!(________)._xxx__xx__x____x_x_())
                {
                    // On failure the first error is logged with code 445, and nothing is added.
                    _xxxxxxxx_xx___xx__x_xx_.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(_x_x__x_xxx_x___xxx_("", "!NBÎT©ã\u0005\u0008ÉÎ¾") + ________.Errors[0]), 445);
                    return;
                }
                var novo = ______x__x__xxxxx______._x__xxx_x_x__x_xxxx_xx_(________.Id).Thought;
                __x_x___x_x__x_x__xxx_xx.Add(novo);
            }
        }

        /// <summary>
        /// Repaints the search box with the current text and background colors. Call it after the
        /// link type changes.
        /// </summary>
        private void ____xxx____xx__x_xx_x()
        {
            __x__xxxx______xxx_xxxx();
            _xx_xx__xxxx__xx___x_x();
        }

        /// <summary>
        /// Uses the link type's text color when set, else the settings default.
        /// </summary>
        private void __x__xxxx______xxx_xxxx()
        {
            Xwt.Drawing.Color _xxxxxx__x__xxxxxx_;
            if (___xxxx__x__x_x__xx_xx__.HasValue == true)
                _xxxxxx__x__xxxxxx_ = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(___xxxx__x__x_x__xx_xx__.Value);
            else
                _xxxxxx__x__xxxxxx_ = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(_x____xx__xx_xx_x___x);
            _xx_xx_xxx____x___xx.TextColor = _xxxxxx__x__xxxxxx_;
        }

        /// <summary>
        /// Uses the link type's background color when set, else the settings default.
        /// </summary>
        private void _xx_xx__xxxx__xx___x_x()
        {
            if (___x_xxxx__x_x__xxxxxxx.HasValue)
            {
                _xx_xx_xxx____x___xx.BackgroundColor = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(___x_xxxx__x_x__xxxxxxx.Value);
            }
            else
            {
                _xx_xx_xxx____x___xx.BackgroundColor = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(__x_x__x__xxx_xxx__xxx__);
            }
        }

        /// <summary>
        /// Commits first, then raises the closing event so subscribers see the created thoughts. It
        /// then schedules a search box cleanup through the UI invoke and stores the expanded state
        /// globally before the base disposal.
        /// </summary>
        protected override void Dispose(bool _xx_____x_xx_xx_x_x__x_x)
        {
            __x_x__xx__x__x_xx_x___();
            ____x_x_x__x___x_x_xxx?.Invoke(this, EventArgs.Empty);
            Xwt.Application.Invoke(() => {
                _xx_xx_xxx____x___xx.__x__x___x_x___x______x();
            }, true);
            ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx_x_x__x__xx___x_____x = _x_x_xx___xx__xxx_xxxxx;
            base.Dispose(_xx_____x_xx_xx_x_x__x_x);
        }

        /// <summary>
        /// Half the dialog width, less 14 when the platform flag is clear. At the default width of
        /// 320 that gives 146, or 160 with the flag set. Both picker buttons use it as their width,
        /// and the tag label switches to a count when wider.
        /// </summary>
        private double _xx_xx__xxxxxxxx__x__xxx
        {
            get
            {
                if (__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ == false)
                    return Width / 2 - 14;
                else
                    return Width / 2;
            }
        }

        public _x__xxxx_xx__x_x_x_xx__._xxx_xx_x_xxx_xxxxx__xx_ _xx_xx_xxx____x___xx
        {
            get;
            private set;
        }

        /// <summary>
        /// Assigning the current value is ignored; a change re-runs the layout update.
        /// </summary>
        public bool __xx_x________x__x__xx_x
        {
            get
            {
                return _x_x_xx___xx__xxx_xxxxx;
            }
            set
            {
                if (_x_x_xx___xx__xxx_xxxxx == value) return;
                _x_x_xx___xx__xxx_xxxxx = value;
                __xx_x__xx_x__xx__x__xx();
            }
        }

        /// <summary>
        /// True only for the default thought kind. Only then can the button row and the toggle be
        /// shown.
        /// </summary>
        private bool _x_xxx_xx_xx__xx_x_xxx
        {
            get
            {
                return _x_x_xx__x_xx_xx_xxx__x_ == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__xx_xx_xxxxxx_x_____xxx;
            }
        }

        private void _x___xxx_xxx__x__()
        {
            // The scale grows with the configured font size relative to 16 but never drops below
            // 1. A size of 20 gives 1.25 and a width of 400; a size of 12 stays at 320.
            var _x_xxxxx_x___x_x_xxx = 1f;
            _x_xxxxx_x___x_x_xxx = Math.Max(1f, _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x.__x_x__xxx_xx__x_x_xx / _xxx_xxxx____x_xx_xxxx_);
            Width = Math.Round(320 * _x_xxxxx_x___x_x_xxx);
            // Starting height. The height calculation replaces it once the search box reports its
            // size.
            Height = 56;
            var _xx_x_xxx_xxx_x__x_xxx_x__ = new VBox { Spacing = 0, Margin = 0, ExpandVertical = false };
            Content = _xx_x_xxx_xxx_x__x_xxx_x__;

            //--- Main Search Box ---
            int __xxx__x___xxx__x_xx_ = 5;
            if (__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ == true)
                __xxx__x___xxx__x_xx_ = 6; // more indent because of title bar in Linux
            var _xx_xxxxx__xx___xxxx = new HBox { MarginTop = __xxx__x___xxx__x_xx_ };
            _xx_x_xxx_xxx_x__x_xxx_x__.PackStart(_xx_xxxxx__xx___xxxx);

            if (__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ == true)
            {
                _xx_xxxxx__xx___xxxx.Spacing = 6;
            }
            else {
                _xx_xxxxx__xx___xxxx.Spacing = 3;
            }

            _xx_xx_xxx____x___xx = new _x__xxxx_xx__x_x_x_xx__._xxx_xx_x_xxx_xxxxx__xx_(_xxxxxxxx_x___x_x____x,
                               _x__xxxx_xx__x_x_x_xx__._xxx_xx_x_xxx_xxxxx__xx_.___xx_xxx___x_xx_x_xxx__.__x___xxxx___xx___x_xxx_,
                               enableAddIndicator: false,
                               enableRemoteButton: true,
                               allowMultipleSearchTerms: false,
                               allowPartialMatching: false,
                               enableKeyboardNavigation: false,
                               searchAlsoInternet: false,
                               showEntryControlsInMainSearch: false,
                               allowExtraMenuSymbols: false,
                               textColorTrackingForThoughtBackground: false);
            // The search box reports a slightly smaller height, which feeds the height
            // calculation.
            _xx_xx_xxx____x___xx._x___xx___x____xx_xxx__ = -8; // Reduce height a little bit for compactness
            // The placeholder is set after the delay. The layout update at the end of this method
            // schedules its own placeholder as well.
            _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(_______xx_xxxxx_x_x_x, () => {
                if (_x_x_xx__x_xx_xx_xxx__x_ == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__xx_x_x_x_xx___xx_x_x)
                    _xx_xx_xxx____x___xx.__xxxxx___x_xx_xxx___xx_ = _xxx__x__x__x_x_xx_x_x__.GetText(_xxxx_x____x__xx_xxx_xx("", ""), entryLevel: 0, false);
                else if (_x_x_xx__x_xx_xx_xxx__x_ == __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__x_x_xx_xxxx____x_x_x)
                    _xx_xx_xxx____x___xx.__xxxxx___x_xx_xxx___xx_ = _xxx__x__x__x_x_xx_x_x__.GetText(_xxxx_x____x__xx_xxx_xx("x*+=78H.\u0006\u001EãýõÃöÊÙÔÒµæ\u009B¾²\u0091\u008C\u009A\u008DUihX|IN", "ÎIYÊ½"), entryLevel: 0, false);

                return false;
            });

            // Together with the left margin of 8, this leaves 8 units on each side.
            _xx_xx_xxx____x___xx.WidthRequest = Width - 16;
            _xx_xx_xxx____x___xx.MarginLeft = 8;
            // Font name from the settings, with a size of at least 14.
            var _x__x_x_xx___xxx_x__xxx_ = Xwt.Drawing.Font.FromName(_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x.___x__xx_x_x__x__x_xx__x.__xx_xxxx__xxxxxxxx___._x_xx__xx___xxxxx__x___x.__xx_________xxx__x_xx_x)
                            .WithSize((double)Math.Max(__x___x_x______xxx____x_, _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x.__x_x__xxx_xx__x_x_xx));
            _xx_xx_xxx____x___xx.Font = _x__x_x_xx___xxx_x__xxx_;
            // Records the reported height and recomputes the dialog height, unless the dialog is
            // already disposed.
            _xx_xx_xxx____x___xx._xx_______x__xxx___x__x += (__xx_xxx_xxxxx____x_xxx_, _xx__xx_x___x___xx__x__) => {
                __xx_xx__x_xx_x___x_xx__ = _xx__xx_x___x___xx__x__._x___xxxxx_xxxx___x;
                if (IsDisposed)
                    return;
                __x__xxxxxxxxx_x___xxx_x();
            };
            _xx_xxxxx__xx___xxxx.PackStart(_xx_xx_xxx____x___xx);

            // The button row starts hidden; the layout update shows it when expanded.
            _x_x_xx_x__x__xx_xxxx_ = new HBox { VerticalPlacement = WidgetPlacement.Center, MarginTop = 6, Visible = false };
            if (__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ == true)
                _x_x_xx_x__x__xx_xxxx_.HeightRequest = 24;
            _xx_x_xxx_xxx_x__x_xxx_x__.PackStart(_x_x_xx_x__x__xx_xxxx_);

            // Small buttons

            var _xx_x_xx__x_xx_x__x__ = _xx_xxxxx__xx___xxxx.Font.WithSize(_xx_xxxxx__xx___xxxx.Font.Size * 0.8);
            ___xx_x_x__x_x_x_xxxxx_x = new ___xxx___x___xx__xxxxx__ { Font = _xx_x_xx__x_xx_x__x__, MarginLeft = ___xx_x_x_x__x__x_x_x_x, MinWidth = _xx_xx__xxxxxxxx__x__xxx, WidthRequest = _xx_xx__xxxxxxxx__x__xxx };
            _x_x_xx_x__x__xx_xxxx_.PackStart(___xx_x_x__x_x_x_xxxxx_x);
            __xxx_x__x_____xxxx_xx = new ___xxx___x___xx__xxxxx__ { Font = _xx_x_xx__x_xx_x__x__, MarginRight = ___xx_x_x_x__x__x_x_x_x, MinWidth = _xx_xx__xxxxxxxx__x__xxx, WidthRequest = _xx_xx__xxxxxxxx__x__xxx };
            _x_x_xx_x__x__xx_xxxx_.PackStart(__xxx_x__x_____xxxx_xx);

            // When the global flag is clear, both pickers are hidden and replaced by a label and a
            // flat image button that calls a global method.
            if (!___x__x___xxx__xxxx_____._x__x_xxxx__xxx_xx_x_x_)
            {
                __xxx_x__x_____xxxx_xx.Visible = false;
                ___xx_x_x__x_x_x_xxxxx_x.Visible = false;
                _x_x_xx_x__x__xx_xxxx_.PackStart(new __xx____x_x_xxx____x_xxx(_xxx__x__x__x_x_xx_x_x__.GetText(_xxxx_x____x__xx_xxx_xx("ßÒÂËðØª¾¸·±È¹\u008D\u008BfyPv{rLSH\u000B'\0%1", ""), entryLevel: 0, false)) { MarginBottom = 2, MarginLeft = 5 });

                var _xx__x_xx______x_ = new _xx_x__xx_x__x_xxxxx__(___x__x___xxx__xxxx_____.Images.__x_____x___xx_xxxx___(_xxxx_x____x__xx_xxx_xx("FqEe\\TU-d\u0015=,\r\u0019\u001B\u000B¬ÀýöùÀß\u009Dê³§á¦³\u0083", "")), ButtonStyle.Flat);
                _xx__x_xx______x_.__________xx_____x_x__ += (__xx_xxx_xxxxx____x_xxx_, _xx__xx_x___x___xx__x__) => {
                    ___x__x___xxx__xxxx_____.__xxx__________xxx__(null, false);
                };
                _x_x_xx_x__x__xx_xxxx_.PackStart(_xx__x_xx______x_);
            }

            // The toggle row is visible only for the default kind.
            _xxxxx______xx_____x__ = new HBox { HeightRequest = 18, Visible = _x_xxx_xx_xx__xx_x_xxx, MarginTop = 8 };
            _xx_x_xxx_xxx_x__x_xxx_x__.PackStart(_xxxxx______xx_____x__);
            _xxxxx______xx_____x__.PackEnd(_x_x___xx_x_x__x___x____);
            _x_x___xx_x_x__x___x____.__________xx_____x_x__ += (__xx_xxx_xxxxx____x_xxx_, _xx__xx_x___x___xx__x__) => {
                __xx_x________x__x__xx_x = ! __xx_x________x__x__xx_x;
            };

            // Applies the initial expanded state, which also sets the height, placeholder and
            // focus.
            __xx_x__xx_x__xx__x__xx();
        }

        /// <summary>
        /// Negated search box height constant, so -18.
        /// </summary>
        protected override double _xxx_x__x__xxxx_x_xx____ => -_xx_x____x_xxxxx_x_xx;

        /// <summary>
        /// Height = max(reported search box height, 20) + 18 + 14 or 12 depending on the platform
        /// flag, plus 24 when the button row is shown. For example, a reported 15 with the flag
        /// clear gives 20 + 18 + 12 = 50, or 74 when expanded.
        /// </summary>
        private void __x__xxxxxxxxx_x___xxx_x()
        {
            var _xxxx_x___xxx_x__x_xx_xx = _x_x_xx___xx__xxx_xxxxx && _x_xxx_xx_xx__xx_x_xxx;
            __xx_xx__x_xx_x___x_xx__ = Math.Max(__xx_xx__x_xx_x___x_xx__,  _xxx__x__xxx_x__x_xxx);
            var _xxx__xx____xxx___x = __xx_xx__x_xx_x___x_xx__ + _xx_x____x_xxxxx_x_xx + _x________x__x_xxx_xxx_;
            if (_xxxx_x___xxx_x__x_xx_xx == true)
                _xxx__xx____xxx___x += __x__x_x___x___x_x_xxx_x;
            Height = _xxx__xx____xxx___x;
        }

        /// <summary>
        /// Shows the button row only when expanded and the kind is the default one, swaps the
        /// toggle image, and recomputes the height and toggle margin. It then sets a search box
        /// value after 10 ms and builds the placeholder from the kind, adding an extra hint when
        /// expanded. Finally it sets that placeholder after the usual delay and focuses the search
        /// box.
        /// </summary>
        private void __xx_x__xx_x__xx__x__xx()
        {
            bool _xxx_xxxx_x__xxxxxue = _x_x_xx___xx__xxx_xxxxx && _x_xxx_xx_xx__xx_x_xxx;
            string _xxxx_x_x_x_xx___xxxx_;
            _x_x___xx_x_x__x___x____.__x__x_x___xx___xx__xx_x = _xxx_xxxx_x__xxxxxue ? _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(_xxxx_x____x__xx_xxx_xx("fQ%\u0005<45\rD5\u001D\u000Cíùûë\u008CàÝÖÙ\u00A0¿ý\u0098\u0094\u009C\u009B\u0099\u0093v\"RhSGXcMj;<>", ""), trueColor: true) :
                _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(_xxxx_x____x__xx_xxx_xx("", ""), trueColor: true);
            __x__xxxxxxxxx_x___xxx_x();

            if (_xxx_xxxx_x__xxxxxue == true)
                _xxxxx______xx_____x__.MarginTop = __x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 1 : 8;
            else
                _xxxxx______xx_____x__.MarginTop = 7;

            _x_x_xx_x__x__xx_xxxx_.Visible = _xxx_xxxx_x__xxxxxue;

            _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(10, () => {
                // When expanded the value is the small button height plus the platform padding,
                // for example 24 + 4 = 28. When collapsed it is the padding alone.
                _xx_xx_xxx____x___xx.__x___x___x__xx_xxx__x_ = _xxx_xxxx_x__xxxxxue ? __x__x_x___x___x_x_xxx_x + __x_xx_xx_x__xx___x_xx : __x_xx_xx_x__xx___x_xx;
                return false;
            });

            switch (_x_x_xx__x_xx_xx_xxx__x_)
            {
                case __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__x_x_xx_xxxx____x_x_x:
                    _xxxx_x_x_x_xx___xxxx_ = _xxx__x__x__x_x_xx_x_x__.GetText(_xxxx_x____x__xx_xxx_xx("", "\u0006è¥o"), entryLevel: 0, false);
                    break;
                case __x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.__xx_x_x_x_xx___xx_x_x:
                    _xxxx_x_x_x_xx___xxxx_ = _xxx__x__x__x_x_xx_x_x__.GetText(_xxxx_x____x__xx_xxx_xx("\u0096°\u0081\u008B\u0081\u0092ÒGywxTBz]S6-9,q2\u0005\u001B\u000EåáäÃçÕÉýÛ¬\u00AD", "3ÐYu^\u0003xûj"), entryLevel: 0, false);
                    break;
                default:
                    _xxxx_x_x_x_xx___xxxx_ = _xxx__x__x__x_x_xx_x_x__.GetText(_xxxx_x____x__xx_xxx_xx("", "\u0018¾1\u0093A"), entryLevel: 0, false);
                    break;
            }
            if (_xxx_xxxx_x__xxxxxue == true)
                _xxxx_x_x_x_xx___xxxx_ += _xxxx_x____x__xx_xxx_xx("\u0085Ð\u0093", "")
                    + _xxx__x__x__x_x_xx_x_x__.GetText(_xxxx_x____x__xx_xxx_xx("ÖðÁËÁÒ\u0092\u0080¸´¹«\u0083¹\u009C\u0094vmyl1cU@I#\u000199*\u0016", "äFé}|9;v"), entryLevel: 0, false);

            _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(_______xx_xxxxx_x_x_x, () => {
                _xx_xx_xxx____x___xx.__xxxxx___x_xx_xxx___xx_ = _xxxx_x_x_x_xx___xxxx_;
                return false;
            });
            _xx_xx_xxx____x___xx.SetFocus();
        }
        /// <summary>
        /// Overrides the base hook so focus lands in the search box.
        /// </summary>
        protected override void __xxxxx__x__x_x_x_____x()
        {
            _xx_xx_xxx____x___xx.SetFocus();
        }
        /// <summary>
        /// Same transform as the other string helper: each character is XORed with (sum of the
        /// first four key characters + index * 7) % 255.
        /// </summary>
        private static string _xxxx_x____x__xx_xxx_xx(string ___x_xxx_xxx___xx_x___, string ___x_xx__x_xxx____x_xx_)
        {
            char __xxxx__x_x__xx_x___ = (char)(___x_xx__x_xxx____x_xx_[0] + ___x_xx__x_xxx____x_xx_[1] + ___x_xx__x_xxx____x_xx_[2] + ___x_xx__x_xxx____x_xx_[3]);
            char[] _x_xx___x_x__xxx_x_xx_x_ = ___x_xxx_xxx___xx_x___.ToCharArray();
            for (int _xx_x___xxx__xx_x___ = 0; _xx_x___xxx__xx_x___ < _x_xx___x_x__xxx_x_xx_x_.Length; _xx_x___xxx__xx_x___++)
            {
                _x_xx___x_x__xxx_x_xx_x_[_xx_x___xxx__xx_x___] = (char)(_x_xx___x_x__xxx_x_xx_x_[_xx_x___xxx__xx_x___] ^ (__xxxx__x_x__xx_x___ + _xx_x___xxx__xx_x___ * 7) % 255);
            }
            return new string(_x_xx___x_x__xxx_x_xx_x_);
        }


        private static readonly ILogger _xxxxxxxx_xx___xx__x_xx_ = _xx_x_xxxxxxxx__x__x.GetLogger(_x_x__x_xxx_x___xxx_("&\u0011åÅüôõÍ\u0084õÝÌ\u00AD¹»«Ìª\u0082\u0092\u009Frh@sM\\W_J\u0001%26\u000E\u000F", "\u000C¶·÷Xgv>]"));
        /// <summary>
        /// Extra height in the height sum, depending on the platform flag.
        /// </summary>
        private static readonly int _x________x__x_xxx_xxx_ = __x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 14 : 12;
        /// <summary>
        /// Padding added to the search box value in the layout update.
        /// </summary>
        private static readonly int __x_xx_xx_x__xx___x_xx = __x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 6 : 4;
        /// <summary>
        /// Outer margin of the two picker buttons; 0 when the platform flag is set.
        /// </summary>
        private static readonly double ___xx_x_x_x__x__x_x_x_x = __x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 0 : 10;
    }
}
