/*
 * Collects text for new or linked items in a ThoughtGraph and writes them into the graph when the
 * dialog is disposed. The constructor stores the owner, target thought id, relation and kind. It
 * then builds the layout, hooks events and configures the input box, and for a Child relation it
 * presets the type or a tag from the target thought. The type and tags buttons each open a popup,
 * and the popup results update _selectedTypeId and _tags. Those choices later color the input and
 * are applied to each committed item. Dispose runs CommitInput, invokes the public handler and
 * writes the expanded flag back to the static member it was read from.
 */
using Xwt;
using Xwt.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Design;


namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    using ColorValue = WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x;
    using InputBox = WelreLio._x_xx_xxxxxxx__xxxx__x__.___xx_xx_xx_x_xxxx___x_x.___xx_______x_xx__;
    using SearchMode = WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xxx_xxxx_____xxx___;
    using Texts = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____;
    using PlatformInfo = WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_;
    using ThoughtGraph = WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_;
    using ThoughtItem = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__;
    using ThoughtKind = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x;
    using ThoughtRelation = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.____xxx__xx_x____xxxx_xx;
    using ThoughtResult = WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_xx__xx_x_xxxxx__xxx__;
    using ThoughtResultFactory = WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_xx__xx_x_xxxxx__xxx__>;

    /// <summary>
    /// Nothing reaches the graph until Dispose. Any path that disposes the dialog, including the
    /// input-box event hooked in ConfigureInput, therefore commits whatever the input box holds at
    /// that moment.
    /// </summary>
    public class _x_xx_x_x____x_xxx : _xxxxxx____xxxx__xxx_x_, CancellableDialog
    {
        /// <summary>
        /// Invoked from Dispose after CommitInput, so a subscriber can already read
        /// ___x_x___xxxxx_x_xxxxx_x. It is a plain delegate field rather than an event, so any
        /// caller can replace it or invoke it.
        /// </summary>
        public EventHandler _____xx_xx_x____xxxxx_;

        /// <summary>
        /// Null means no type. It is set only through SetType, which keeps the button label and the
        /// type colors in step. It is passed to the type popup as the current choice and to the
        /// graph when normal thoughts are created.
        /// </summary>
        private Guid? _selectedTypeId = null;

        // Supplied as input:
        private _xx__xxxx__x_x____xxxxx _owner;
        /// <summary>
        /// With the list constructor this holds the first id of the list. It is the fixed end of
        /// every link made in CommitInput and is also handed to the input box in ConfigureInput.
        /// </summary>
        private Guid _thoughtId;
        /// <summary>
        /// Decides link direction in CommitInput. With Alt held, Parent and Child call the same
        /// graph method with opposite argument order, and None also forces the last flag of the
        /// create call to true.
        /// </summary>
        private ThoughtRelation _relation;

        /// <summary>
        /// Taken from the graph context in the constructor and used whenever no type color is set.
        /// </summary>
        private ColorValue _defaultTextColor;
        private ColorValue _defaultBackgroundColor;
        /// <summary>
        /// Null while no type is chosen, which makes UpdateColors fall back to the defaults.
        /// </summary>
        private ColorValue? _typeTextColor;
        private ColorValue? _typeBackgroundColor;

        /// <summary>
        /// These feed UpdateHeight. With the minimum input height of 20 and the platform flag off:
        /// 20 + 18 + 12 = 50, and an expanded Normal dialog adds 24 for 74. With the flag on the
        /// totals are 52 and 76.
        /// </summary>
        private const int ExpanderRowHeight = 18;
        private const int MinimumInputHeight = 20;
        private const int ScopeRowHeight = 24;
        /// <summary>
        /// Delay value passed with both placeholder callbacks, the one in BuildLayout and the one
        /// in UpdateExpanded.
        /// </summary>
        private const int PlaceholderDelay = 50;

        private Button _typeButton;
        private Button _tagsButton;
        /// <summary>
        /// Both popup fields keep pointing at a popup after it is disposed. That is why ClosePopups
        /// checks IsDisposed and the click handlers check the popup's own flag instead of testing
        /// for null alone.
        /// </summary>
        private __x___xxxx_x_x_x____x__ _tagsPopup;
        private _x_x_xx_x_x_x__xxx__x_xx _typePopup;
        private HBox _scopeBox;
        /// <summary>
        /// Read from a static member in the constructor and written back in Dispose, so the choice
        /// carries over to the next dialog.
        /// </summary>
        private bool _expanded;
        /// <summary>
        /// Last height reported by the input box. UpdateHeight raises it to at least
        /// MinimumInputHeight and stores the raised value.
        /// </summary>
        private float _inputHeight;
        private HBox _expanderBox;

        /// <summary>
        /// Read through the owner on every access, so it always reflects the graph the owner
        /// exposes at the time of the call.
        /// </summary>
        private ThoughtGraph Graph => _owner._______xxxxx_x_xxxx_;

        public bool _x_xxxx____x_xx_x_xx { get; set; } = false;

        // DE-OBFUSCATION
        private static string Decode(string text, string key)
        {
            // Sums the first four characters of key into a char, which wraps at 65536. Each output
            // char is the input XOR ((v + 7*i) % 255), since % binds tighter than ^. Example: a
            // key starting "ABCD" gives v = 266, so the mask at i = 0 is 11 and 'a' (97) becomes
            // 106. Running the same key over the output restores the input.
            char v = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is always between 0 and 254, so only the low eight bits of each char
                // change.
                chars[i] = (char)(chars[i] ^ (v + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Gathers the thoughts CommitInput creates or resolves. It starts empty in the constructor
        /// and is only ever appended to.
        /// </summary>
        public List<ThoughtItem> ___x_x___xxxxx_x_xxxxx_x { get; private set; }

        private ThoughtKind _kind = ThoughtKind.Normal;
        /// <summary>
        /// Label of the type button whenever _selectedTypeId is null.
        /// </summary>
        private string _noTypeText = Texts.GetText(Decode("", "1;~ù\u0083ì"), 0, false);
        /// <summary>
        /// Tags-button label when no tags are chosen. It is also the suffix after the count when
        /// the tag names do not fit.
        /// </summary>
        private string _noTagsText = Texts.GetText(Decode("~()#9:J?\u001A\u0016õàæáÌÑÅÁÝÍ²¤±¨Ì½\u0091\u0090\u008D", "î\u001A{µyØ¢"), 0, false);

        /// <summary>
        /// Added to the Top of the anchor bounds before either popup is created. Popups sit 6 units
        /// lower only when the platform flag is set.
        /// </summary>
        private int _popupTopOffset = PlatformInfo.____xxxx__xx_xx_xx____xx ? 6 : 0;

        /// <summary>
        /// Filled by AddTag, which does not check for duplicates. RemoveTag drops only the first
        /// equal entry.
        /// </summary>
        private List<ThoughtItem> _tags = new List<ThoughtItem>();

        /// <summary>
        /// BuildLayout divides the configured font size by this value, with a floor of 1. For
        /// example, size 20 gives zoom 1.25 and a dialog width of round(320 * 1.25) = 400, while
        /// size 12 keeps the zoom at 1. The input font is never smaller than _minFontSize.
        /// </summary>
        private float _baseFontSize = 16;
        private float _minFontSize = 14;

        /// <summary>
        /// Created by a field initializer, which runs before any constructor body, so the button
        /// already exists when BuildLayout packs it and UpdateExpanded sets its image.
        /// </summary>
        private __x______xxx___x_x__xx_x _expanderButton =
          new __x______xxx___x_x__xx_x(
            DecodeAlt("ÛþøæÙÓÐ®é\u008A°¯\u0088\u009E\u009E\u0088.Nct{FY\u001FzJ29;5\u0011G1\u0005\u000Cêû×õÖÆ\u0081ÆÓ£", "Z\u0081Lg\ræ¥Ëôßæ"),
            ButtonStyle.AlwaysBorderless,
            true);

        /// <summary>
        /// Order matters here. BuildLayout creates the input box and buttons that HookEvents and
        /// ConfigureInput attach to. ConfigureInput resets both button labels, so the Child preset
        /// has to come afterwards or its type name and tag label would be overwritten.
        /// </summary>
        public _x_xx_x_x____x_xxx(
          _xx__xxxx__x_x____xxxxx owner,
          Guid thoughtId,
          ThoughtRelation relation,
          ThoughtKind kind)
          : base(owner)
        {
            _owner = owner;
            _thoughtId = thoughtId;
            _relation = relation;
            _kind = kind;

            // Read before BuildLayout, whose final UpdateExpanded call sizes the dialog from this
            // value.
            _expanded = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx_____xx_xxxx_____xxx;

            BuildLayout();
            HookEvents();
            ConfigureInput();

            ___x_x___xxxxx_x_xxxxx_x = new List<ThoughtItem>();

            // Default colors come from the graph's context. UpdateColors then applies them,
            // because no type is selected yet.
            var context = Graph._x__x_x__xx_____xxx_x._____x_x_x_xx__x__xx_xx_;
            _defaultTextColor = context.__xxxx__xx__xxxxxxx__x__.___x__x__x__x_x__x__x_xx;
            _defaultBackgroundColor = context.__xxxx__xx__xxxxxxx__x__.__xx_x_______x_xx___xxxx;
            UpdateColors();

            // When adding a child under a Type or Tag thought, the target itself becomes the
            // preset. A Type target is fixed as the type and its button is disabled, and a Tag
            // target is added to _tags.
            if (relation == ThoughtRelation.Child)
            {
                var thought = Graph._x_x_xxx_xxxx__xxxxxx__(thoughtId).Thought;
                if (thought.Kind == ThoughtKind.Type)
                {
                    SetType(thoughtId);
                    _typeButton.Sensitive = false;
                }
                else if (thought.Kind == ThoughtKind.Tag)
                {
                    AddTag(thoughtId);
                }
            }
        }

        // THE PROPERTIES THAT ARE PUBLIC:
        public ThoughtRelation _xxx___xx_xxxxx__xxxxxx => _relation;
        public ThoughtKind _xxx____x_x_xxx__x___ => _kind;

        private void HookEvents()
        {
            // The buttons are wired here because BuildLayout has already created them.
            HookTagsButton();
            HookTypeButton();

            // When the text contains a decoded marker, it is split on '\n', each line is trimmed
            // and the lines are rejoined with a decoded separator. For example, " a \n b " becomes
            // "a", the separator, then "b".
            ___x__x__xx______._xx_x__x_xx__x_xxxx_x_x_ += (sender, e) =>
            {
                if (___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x.Contains(Decode("\u0007", "5`»»æy")))
                {
                    var values = ___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x.Split('\n');

                    var sb = new StringBuilder();
                    var i = 0;
                    foreach (var value in values)
                    {
                        // The separator goes only between lines, never before the first one.
                        if (i > 0) sb.Append(Decode("ìþ", @""));
                        sb.Append(value.Trim());
                        i++;
                    }
                    ___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x = sb.ToString();
                }
                // A second pass deletes every occurrence of a decoded string through Replace,
                // keyed on a separate Contains check.
                if (___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x.Contains(Decode("\u0084", "ÝéA\u0080â`á\u0014L95"))) ___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x =
              ___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x
              .Replace(Decode("Ü", "ß6\u0008³d"), "");
                return;
            };
        }

        private void HookTypeButton()
        {
            _typeButton.Clicked += (sender, e) =>
            {
                // Clicks are ignored while the current type popup reports _x__xxxxxx_x_x___xxx as
                // true, so repeated clicks do not stack popups.
                if (_typePopup != null && _typePopup._x__xxxxxx_x_x___xxx) return;
                _xx_x__x_x_x__x__xxx_x__();
                return;
            };
        }

        /// <summary>
        /// Closes any open popup first, so at most one popup of either kind is live. It then
        /// anchors a new type popup to the type button's bounds, forced to width 300, shifted by
        /// _popupTopOffset and given the current _selectedTypeId.
        /// </summary>
        public void _xx_x__x_x_x__x__xxx_x__()
        {
            ClosePopups();
            var closeButtonBounds = __xx__xx__xx_x_x_xxx_xx._xx__xx_xxxxxxx_xx___xx(_typeButton);
            closeButtonBounds.Width = 300;
            closeButtonBounds.Top += _popupTopOffset;
            _typePopup = new _x_x_xx_x_x_x__xxx__x_xx(
              Content,
              closeButtonBounds,
              _typeButton.ParentWindow,
              Graph,
              _selectedTypeId,
              true,
              true,
              Texts.GetText(Decode("", "§óp\u001B\u0002R"), 0, false));

            // Only results with a positive count are handled. If the input had focus, focus moves
            // to the type button while the result is processed, and it returns to the input when
            // OnTypePopupResult reports true.
            _typePopup.__xx_x_x___x__xxxxx_x__x += (sender, e) =>
            {
                if (e.__xxxx_xx_______x__xxxx_ > 0)
                {
                    if (___x__x__xx______.HasFocus) _typeButton.SetFocus();
                    if (OnTypePopupResult(_typePopup, e.__x_x__xx__x___xxx_xx___))
                    {
                        ___x__x__xx______.SetFocus();
                    }
                }
                return;
            };

            // Assigned rather than added, so this delegate replaces any earlier one. It disposes
            // the popup held in the field at the time it runs.
            _typePopup.__xxx_x_x____xx_xx___ = () =>
            {
                _typePopup.Dispose();
                return;
            };
        }

        /// <summary>
        /// Trims the name first. A blank name returns an error result holding one decoded message
        /// without calling the graph. Otherwise the trimmed name and parentId go to the graph, and
        /// its result is returned as is.
        /// </summary>
        public static ThoughtResult _xx___xxxxx_xxx_x___x_x_(
          ThoughtGraph graph,
          Guid parentId,
          string name)
        {
            var tCs = name.Trim();
            if (tCs.Length == 0)
            {
                return ThoughtResultFactory.
                  __x_xx__xx_x_xxx__xxxx_x(new string[] { Decode("(\u000C\u0019\u001E¢êñùðÊØ\u0093Ø¤èª»\u00AD\u0090\u0092Ü", "\u0015füí%") });
            }
            else
            {
                return graph.______xx_x_x_x_xxx__x__(parentId, tCs, _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x);
            }
        }

        /// <summary>
        /// Returns false only when a create request arrives with a blank name. The popup then shows
        /// a message and stays open. Every other path refreshes the colors, disposes the popup and
        /// returns true, which puts focus back in the input.
        /// </summary>
        private bool OnTypePopupResult(
            _x_x____x_xx_x_x__x_x__x popup,
            __x_x_x__xx_x_x_xxx__ args)
        {
            var r = true;
            if (args._xx_xxx__x___x_xx_xxx__
                  == __x__x_xxxx__x__xxxx__x_.Selected)
            {
                // Picking an existing type selects it directly.
                SetType(args._x__xxxxx_x__x_xxxx_xx_x.Id);
            }
            else if (args._xx_xxx__x___x_xx_xxx__
              == __x__x_xxxx__x__xxxx__x_._xxx_x_x_x_x_xx_xxx_xx__)
            {
                if (popup._x_xxx_x_xx__x_xx_xx_x.Trim().Length == 0)
                {
                    r = false;
                    popup._xxxx__xx_x_x_xxx___xx_(Texts.GetText(Decode("\u00074+,\u0007\n\u0011UÇçäòìäâÒ×¤", @""), 0, false), true);
                }
                else
                {
                    // New types are created under Guid.Empty. If creation fails, the typed name is
                    // logged and the type stays unchanged, but the popup is still disposed.
                    var result = _xx___xxxxx_xxx_x___x_x_(Graph, Guid.Empty, popup._x_xxx_x_xx__x_xx_xx_x);
                    if (result._x_x_xxxxx______xxxx____())
                    {
                        SetType(result.Id);
                    }
                    else
                    {
                        Log.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode(@"rZ+%53\u007féÞ¤Ç\u0081ÉÓ«ÏÚ¯\u009eÁÎÂ", @""), popup._x_xxx_x_xx__x_xx_xx_x), 181);
                    }
                }
            }
            else if (args._xx_xxx__x___x_xx_xxx__
              == __x__x_xxxx__x__xxxx__x_.__xxxxx__xx_x_x___x_xx_)
            {
                // The third outcome clears the type, which restores the default label and colors.
                SetType(null);
            }

            // Runs for every outcome, so the input colors always match the type now selected.
            UpdateColors();
            if (r && popup != null)
            {
                popup.Dispose();
            }
            return r;
        }


        private void SetType(Guid? typeId)
        {
            _selectedTypeId = typeId;
            if (_selectedTypeId.HasValue)
            {
                // Single throws unless exactly one graph type has this id, so callers must pass an
                // existing type id.
                var type = Graph.__x_x_xx__x__x___x___xx().__x_xx___x_xxxxxxxxx().Single(
                  t => t.Id == _selectedTypeId);
                _typeButton.Label = type.Name;
                _typeBackgroundColor = type._xx__xxxx__xx____x_x_x_x;
                _typeTextColor = type.____xx___xxxx____x__xx_x;
            }
            else
            {
                // Null colors make UpdateTextColor and UpdateBackgroundColor use the defaults.
                _typeButton.Label = _noTypeText;
                _typeTextColor = null;
                _typeBackgroundColor = null;
            }
            return;
        }

        private void HookTagsButton()
        {
            _tagsButton.Clicked += (sender, e) =>
            {
                // Same guard as for the type button, applied to the tags popup.
                if (_tagsPopup != null && _tagsPopup._x__xxxxxx_x_x___xxx) return;
                ______x_xx____xxxx____x_();
                return;
            };
        }

        /// <summary>
        /// Hides and disposes each popup that exists and is not yet disposed. Missing or already
        /// disposed popups are skipped, so repeated calls do no extra work.
        /// </summary>
        private void ClosePopups()
        {
            if (_tagsPopup != null && !_tagsPopup.IsDisposed)
            {
                _tagsPopup.Hide();
                _tagsPopup.Dispose();
            }
            if (_typePopup != null && !_typePopup.IsDisposed)
            {
                _typePopup.Hide();
                _typePopup.Dispose();
            }
        }

        /// <summary>
        /// Mirrors the type popup but passes the ids of the chosen tags from GetTagIds, in _tags
        /// order.
        /// </summary>
        public void ______x_xx____xxxx____x_()
        {
            ClosePopups();
            var closeButtonBounds = __xx__xx__xx_x_x_xxx_xx._xx__xx_xxxxxxx_xx___xx(_tagsButton);
            closeButtonBounds.Width = 300;
            closeButtonBounds.Top += _popupTopOffset;
            _tagsPopup = new __x___xxxx_x_x_x____x__(
              Content,
              closeButtonBounds,
              _tagsButton.ParentWindow,
              Graph,
              GetTagIds(),
              true,
              true,
              Texts.GetText(Decode("", "äË+\u001Cæ"), 0, false));

            _tagsPopup.__xx_x_x___x__xxxxx_x__x += (sender, e) =>
            {
                if (e.__xxxx_xx_______x__xxxx_ > 0)
                {
                    // When a Child dialog's own target shows up in a result, its flag is forced
                    // true and OnTagsPopupResult is skipped. That method would otherwise add or
                    // remove the tag according to the flag.
                    if (e.__x_x__xx__x___xxx_xx___._x__xxxxx_x__x_xxxx_xx_x.Id == _thoughtId &&
                      _relation == ThoughtRelation.Child
                    )
                    {
                        e.__x_x__xx__x___xxx_xx___._xx_x_x____x_xx___x_xxx = true;
                    }
                    else OnTagsPopupResult(_tagsPopup, e.__x_x__xx__x___xxx_xx___);
                }
                return;
            };

            // Like the type popup's delegate, this is an assignment that disposes whatever popup
            // the field holds when it runs.
            _tagsPopup.__xxx_x_x____xx_xx___ = () =>
            {
                _tagsPopup.Dispose();
                return;
            };
        }

        /// <summary>
        /// Trims the input, replaces one decoded character with another, then splits on ';'. Each
        /// part is trimmed and empty parts are skipped, so " a ; ; b " makes two graph calls, for
        /// "a" and "b". The id of each successful result goes to onCreated, and other results log
        /// the part.
        /// </summary>
        public static void _xx___x__x__xx____xx__(
            ThoughtGraph graph,
            Guid parentId,
            string names,
            Action<Guid> onCreated)
        {
            var tCs = names.Trim();
            if (tCs.Length > 0)
            {
                tCs = tCs.Trim();
                tCs = tCs.Replace(Decode("ï", @""), Decode("a", "ðt£Q\u001Fåg"));

                foreach (var part in tCs.Split(';'))
                {
                    var tC = part.Trim();
                    if (tC.Length > 0)
                    {
                        var result = graph._x__xxxxxx__x____x_xxx_(parentId, tC, _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x);
                        if (result._x_x_xxxxx______xxxx____() && onCreated != null)
                        {
                            onCreated(result.Id);
                        }
                        else
                        {
                            Log.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("rZ+%53~\u0011\u0003S\u0019óíîâø\u0084ßÚÖµ\u00A0¦¡ü\u0097\u008B\u0096Ø{7s", @""), tC), 266);
                        }
                    }
                }
            }

        }

        private void OnTagsPopupResult(
            _x_x____x_xx_x_x__x_x__x popup,
            __x_x_x__xx_x_x_xxx__ args)
        {
            // A selection event adds the tag when its flag is true and removes it otherwise.
            if (args._xx_xxx__x___x_xx_xxx__
              == __x__x_xxxx__x__xxxx__x_.Selected)
            {
                if (args._xx_x_x____x_xx___x_xxx)
                {
                    AddTag(args._x__xxxxx_x__x_xxxx_xx_x.Id);
                }
                else
                {
                    RemoveTag(args._x__xxxxx_x__x_xxxx_xx_x.Id);
                }
                UpdateTagsLabel();
                return;
            }
            else if (args._xx_xxx__x___x_xx_xxx__
              == __x__x_xxxx__x__xxxx__x_._xxx_x_x_x_x_xx_xxx_xx__)
            {
                // A blank create request shows a decoded message and leaves the popup open.
                if (popup._x_xxx_x_xx__x_xx_xx_x.Trim().Length == 0)
                {
                    popup._xxxx__xx_x_x_xxx___xx_(Texts.GetText(Decode(@"", @""), 0, false), true);
                    return;
                }
                else
                {
                    // New tags are created under Guid.Empty, and each success is added to _tags
                    // through the callback.
                    _xx___x__x__xx____xx__(Graph,
                       Guid.Empty,
                       popup._x_xxx_x_xx__x_xx_xx_x,
                      (tagId) =>
                    {
                        AddTag(tagId);
                    });
                    UpdateTagsLabel();
                    if (popup != null)
                    {
                        popup.Dispose();
                        // After disposing the old popup, a fresh tags popup is opened so it starts
                        // from the updated tag ids.
                        ______x_xx____xxxx____x_();
                    }
                }
            }
        }

        private void AddTag(Guid tagId)
        {
            // Single throws unless exactly one graph tag has this id. The stored item is whatever
            // instance the graph returns.
            var tag =
              Graph.____x__x_xx_xxx__x().__x_xx___x_xxxxxxxxx().Single(
                t => t.Id == tagId);
            _tags.Add(tag);
            UpdateTagsLabel();
        }

        private void RemoveTag(Guid tagId)
        {
            var tag =
              Graph.____x__x_xx_xxx__x().__x_xx___x_xxxxxxxxx().Single(
                t => t.Id == tagId);
            // List.Remove uses Equals and removes only the first matching entry. If nothing
            // matches, the list is left as it was.
            _tags.Remove(tag);
            UpdateTagsLabel();
        }

        private void UpdateTagsLabel()
        {
            var names = GetTagNames();
            // With no tags the join yields an empty string, and the no-tags text is shown instead.
            var label = string.Join(Decode("9<", "\u007F%ñ~Y"), names);
            if (label == @"") label = _noTagsText;
            _tagsButton.Label = label;

            // If the names need more room than ScopeButtonWidth, the label falls back to the
            // count, a decoded separator and _noTagsText. On a 320-wide dialog with the platform
            // flag off, the names must fit in 146.
            if (_tagsButton.Surface.GetPreferredSize(false).Width >
              ScopeButtonWidth)
            {
                _tagsButton.Label = names.Count.ToString() + Decode("P", "ÈÙ¶\u0017&\u00A0?ØÓø") + _noTagsText;
            }
        }

        private List<string> GetTagNames()
        {
            var l = new List<string>();
            foreach (var tag in _tags)
            {
                // Each name is looked up again in the graph by id instead of being read from the
                // stored item, and the names keep _tags order.
                l.Add(Graph.____x__x_xx_xxx__x()._x_xxx_x_xx_x_____x_xx_(tag.Id).__xxx_xxxx_x_xxx___x__x_);
            }
            return l;
        }

        private List<Guid> GetTagIds()
        {
            var l = new List<Guid>();
            foreach (var tag in _tags)
            {
                l.Add(tag.Id);
            }
            return l;
        }

        // THESE ARE UNFORTUNATELY USED:
        private List<Guid> _thoughtIds;
        /// <summary>
        /// Chains to the single-id constructor with the first id, so the list needs at least one
        /// entry. The whole list is used only by the Type and Tag branches of CommitInput, and only
        /// when it holds more than one id.
        /// </summary>
        public _x_xx_x_x____x_xxx(
          _xx__xxxx__x_x____xxxxx owner,
          List<Guid> thoughtIds,
          ThoughtRelation relation,
          ThoughtKind kind)
          : this(owner,
              thoughtIds[0],
              relation,
              kind)
        {
            // Assigned after the chained constructor has finished, so the Child preset there sees
            // only the first id.
            _thoughtIds = thoughtIds;
        }
        private void ConfigureInput()
        {

            ___x__x__xx______._xx___xxxxx_xx___x_xxx_x = _thoughtId;

            // Type and Tag kinds search their own collections; every other kind searches thoughts.
            switch (_kind)
            {
                case ThoughtKind.Type:
                    ___x__x__xx______.____xxxx__x_x_xx_xx__ = SearchMode.Types;
                    break;
                case ThoughtKind.Tag:
                    ___x__x__xx______.____xxxx__x_x_xx_xx__ = SearchMode.Tags;
                    break;
                default:
                    ___x__x__xx______.____xxxx__x_x_xx_xx__ = SearchMode.Thoughts;
                    break;
            }

            // This input-box event disposes the dialog, and Dispose in turn commits the input.
            ___x__x__xx______.__xx_xxxxx_x___x__x__x_ += (sender, e) =>
            {
                this.Dispose();
                return;
            };

            ___x__x__xx______._x_x__x_x____x_xxxxxx__(1024);

            // Default labels; the constructor's Child preset may replace them right after this.
            _typeButton.Label = _noTypeText;
            _tagsButton.Label = _noTagsText;
        }
        public void _x_x_x___________xxx__xx()
        {
            ___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x = @"";
            ___x__x__xx______.__xxx___xx__x_xx_xxx__();
        }
        private void CommitInput()
        {
            // Splits the input into resolved items and leftover text. Resolved items are linked to
            // existing thoughts, and the leftover becomes new thoughts.
            var xs = ___x__x__xx______.__xx___xx_______xxxx__(out var remainingText);
            var qs = ___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x;

            // A blank text with no items commits nothing, which is the case when an untouched
            // dialog is closed.
            if (qs.Trim().Length == 0 && xs.Count() == 0)
            {
                return;
            }

            if (_kind == ThoughtKind.Normal)
            {
                if (xs.Count() > 0)
                {
                    foreach (var x in xs)
                    {
                        // Every resolved item is linked to _thoughtId using _relation.
                        Graph._x__xxx__x__xx___xx_xx_(_thoughtId, x.____xxxx___x_x_x_x__x_, _relation);
                        // The modifier state is read at commit time, which is when the dialog is
                        // disposed. The key must still be held then.
                        if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
                        {
                            // Parent passes (_thoughtId, item) and Child passes (item,
                            // _thoughtId); None makes no second call.
                            if (_relation == ThoughtRelation.Parent)
                            {
                                Graph.__x__xxxx_xx___x__xxx_(_thoughtId, x.____xxxx___x_x_x_x__x_);
                            }
                            else if (_relation == ThoughtRelation.Child)
                            {
                                Graph.__x__xxxx_xx___x__xxx_(x.____xxxx___x_x_x_x__x_, _thoughtId);
                            }
                        }
                        if (_tags.Count > 0)
                        {
                            foreach (var tag in _tags)
                            {
                                // Tags are applied by name, not by id.
                                Graph._x__xxxxxx__x____x_xxx_(x.____xxxx___x_x_x_x__x_, tag.Name, _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x);
                            }
                        }
                    }
                }

                if (remainingText.Trim().Length > 0)
                {
                    // The last flag of the create call is true for relation None or when the
                    // static flag is set.
                    var r = _relation == ThoughtRelation.None ||
                      _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx___x_x_x___xxxxx_xx;
                    var created =
                      Graph.__xxxx_x__x_xx_______xx_(
                        _thoughtId, _relation, remainingText,
                        ThoughtKind.Normal,
                        _selectedTypeId,
                        _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x,
                        true,
                        r);
                    // Only when this check on the result is false is each created thought handed
                    // to the graph, tagged and recorded.
                    if (!created.__x_xxx_xx_xxx__xxxx__x_())
                    {
                        foreach (var thought in created.Thoughts)
                        {
                            Graph.__xxxxx__x_x_xxxxxxxxx_(thought.Id);
                            if (_tags.Count > 0)
                            {
                                foreach (var tag in _tags)
                                {
                                    Graph._x__xxxxxx__x____x_xxx_(thought.Id, tag.Name, _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x);
                                }
                            }
                            // The Alt link for new thoughts is made only when exactly one thought
                            // was created and the relation is Parent.
                            if (created.Thoughts.Count == 1 &&
                              Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt) &&
                              _relation == ThoughtRelation.Parent)
                            {
                                Graph.__x__xxxx_xx___x__xxx_(_thoughtId, thought.Id);
                            }
                            ___x_x___xxxxx_x_xxxxx_x.Add(thought);
                        }
                    }
                }
            }
            else if (_kind == ThoughtKind.Type)
            {
                ThoughtResult result;
                // The full trimmed input text is used here, not remainingText. With more than one
                // target id the whole list goes in one call, otherwise only _thoughtId.
                if (_thoughtIds != null && _thoughtIds.Count > 1)
                {
                    result = Graph._____xx_x___xxx_x____xx_(_thoughtIds, ___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x.Trim(), _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x);
                }
                else
                {
                    result = Graph.______xx_x_x_x_xxx__x__(_thoughtId, ___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x.Trim(), _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x);
                }
                // On failure the first error is logged and nothing is recorded.
                if (!result._x_x_xxxxx______xxxx____())
                {
                    Log.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("y18>*\u007F\u0015\u0008\0\u000Fëç÷·êÍÃÆÝ©¼ï¢¤\u0094\u008EÈÙ", "Ò,Nî\u008AK[ÖQ\u0018À°v\u0013r") + result.Errors[0]), 427);
                    return;
                }
                var thought = Graph._x_x_xxx_xxxx__xxxxxx__(result.Id).Thought;

                ___x_x___xxxxx_x_xxxxx_x.Add(thought);
                // The follow-up graph call on the new type is skipped when _thoughtId is
                // Guid.Empty.
                if (_thoughtId != Guid.Empty)
                {
                    Graph._xxx__xx_xx____x___xxxx(result.Id, true, null);
                }
            }
            else if (_kind == ThoughtKind.Tag)
            {
                ThoughtResult result;

                // Same list-or-single choice as the Type branch, without the follow-up call.
                if (_thoughtIds != null && _thoughtIds.Count > 1)
                {
                    result = Graph._xx_x_xx_xxx_xxx__(_thoughtIds, ___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x.Trim(), _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x);
                }
                else
                {
                    result = Graph._x__xxxxxx__x____x_xxx_(_thoughtId, ___x__x__xx______._xxxx_x_xxxxxxx__x_xx__x.Trim(), _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x);
                }

                if (!result._x_x_xxxxx______xxxx____())
                {
                    Log.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode(@"", "p¹2êÉ´Ê") + result.Errors[0]), 445);
                    return;
                }
                var thought = Graph._x_x_xxx_xxxx__xxxxxx__(result.Id).Thought;

                ___x_x___xxxxx_x_xxxxx_x.Add(thought);
            }
        }
        /// <summary>
        /// Type colors win when they are set; otherwise the defaults captured in the constructor
        /// apply. Both pass through the same conversion helper to become an Xwt Color.
        /// </summary>
        private void UpdateColors()
        {
            UpdateTextColor();
            UpdateBackgroundColor();
        }

        private void UpdateTextColor()
        {
            Color textColor;
            if (_typeTextColor.HasValue) textColor = _x_xx_xxx_xxx_____x__xxx._x__xxx___xxx_____xx_xx_(_typeTextColor.Value); else textColor = _x_xx_xxx_xxx_____x__xxx._x__xxx___xxx_____xx_xx_(_defaultTextColor);
            ___x__x__xx______.TextColor = textColor;
        }
        private void UpdateBackgroundColor()
        {
            if (_typeBackgroundColor.HasValue) { ___x__x__xx______.BackgroundColor = _x_xx_xxx_xxx_____x__xxx._x__xxx___xxx_____xx_xx_(_typeBackgroundColor.Value); } else { ___x__x__xx______.BackgroundColor = _x_xx_xxx_xxx_____x__xxx._x__xxx___xxx_____xx_xx_(_defaultBackgroundColor); }
        }

        /// <summary>
        /// One static logger serves every dialog instance.
        /// </summary>
        private static readonly _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Log =
          _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(Decode(@"", @""));

        /// <summary>
        /// Order matters here. CommitInput runs first, so the handler sees ___x_x___xxxxx_x_xxxxx_x
        /// filled. The input-box call is handed to Application.Invoke, and _expanded is stored
        /// before base disposal. CommitInput runs regardless of the disposing argument.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            CommitInput();

            _____xx_xx_x____xxxxx_?.Invoke(this, EventArgs.Empty);
            Application.Invoke(() =>
            {
                ___x__x__xx______._______xx_xxxxx______x();
                return;
            }, true);

            _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx_____xx_xxxx_____xxx = _expanded;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Computed on each read. For example, width 320 gives 146 with the platform flag off and
        /// 160 with it on. BuildLayout copies the value into the buttons only once, but
        /// UpdateTagsLabel compares against the current width.
        /// </summary>
        private double ScopeButtonWidth
        {
            get {
                if (!PlatformInfo.____xxxx__xx_xx_xx____xx)
                {
                    return Width / 2 - 14;
                } else
                {
                    return Width / 2;
                }
                
            }
        }
        /// <summary>
        /// Extra dialog height beyond the input and expander rows, depending on the platform flag.
        /// </summary>
        private static readonly int InputExtraHeight =
          PlatformInfo.____xxxx__xx_xx_xx____xx ? 14 : 12;
        /// <summary>
        /// Bottom padding for the input, which UpdateExpanded raises by ScopeRowHeight while the
        /// scope row shows.
        /// </summary>
        private static readonly int InputBottomPadding =
          PlatformInfo.____xxxx__xx_xx_xx____xx ? 6 : 4;
        private static readonly double ScopeButtonMargin =
          PlatformInfo.____xxxx__xx_xx_xx____xx ? 0 : 10;

        public InputBox ___x__x__xx______ { get; private set; }

        /// <summary>
        /// Setting an unchanged value returns without work. A change reruns UpdateExpanded, which
        /// resizes the dialog, toggles the scope row and refocuses the input.
        /// </summary>
        public bool _x_x_x____x_xxxxx___xx__ {
            get { return _expanded; }
            set
            {
                if (_expanded == value) return;
                _expanded = value;
                UpdateExpanded();
            }
        }
        /// <summary>
        /// Only Normal dialogs show the expander row and the scope row.
        /// </summary>
        private bool IsNormalKind => _kind == ThoughtKind.Normal;
        private static string DecodeAlt(string text, string key)
        {
            // Same transform as Decode, used by the layout and expander code.
            char v = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (v + i * 7) % 255);
            }
            return new string(chars);
        }
        private void BuildLayout()
        {
            // Zoom never drops below 1, so smaller configured fonts never shrink the dialog below
            // 320 wide.
            float zoom = Math.Max(1, _xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_._x_xxxx__xx__xx_x_xx_xx_ / _baseFontSize);
            this.Width = Math.Round(320 * zoom);
            // Starting height only; UpdateHeight replaces it at the end of BuildLayout.
            this.Height = 56;

            var vbox = new VBox()
            {
                Spacing = 0,
                Margin = 0,
                ExpandVertical = false,
            };
            this.Content = vbox;

            var hbox_top = new HBox()
            {
                MarginTop = PlatformInfo.____xxxx__xx_xx_xx____xx ? 6 : 5,
            };
            vbox.PackStart(hbox_top);
            if (PlatformInfo.____xxxx__xx_xx_xx____xx)
            {
                hbox_top.Spacing = 6;
            }
            else
            {
                hbox_top.Spacing = 3;
            }

            ___x__x__xx______ =
              new InputBox(
                _owner,
                InputBox.__xx_xxxx____xxx_x_x____._xxxx_x__x_xx_x___xxx_x,
                false,
                true,
                false,
                false,
                false,
                false,
                false,
                false,
                false);
            ___x__x__xx______._xx___x__xx_xxxxx___ = -8;

            // Placeholder text for the Type and Tag kinds is set through the delayed helper;
            // Normal kinds get none here.
            _x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(
                PlaceholderDelay,
                () =>
                {
                    if (_kind == ThoughtKind.Type)
                        ___x__x__xx______.____xxxxx__xxxx_xx____x = Texts.GetText(DecodeAlt("°\u0092bf~\u007F1e_QZ6,\u0004?1\u0010\u000B\u001B\u000E¯ÜçùèÃÃÆí¹·«\u009B½\u008E\u008F", "5Ïþð\u000B\u0016ù}"), 0, false);
                    else if (_kind == ThoughtKind.Tag)
                        ___x__x__xx______.____xxxxx__xxxx_xx____x = Texts.GetText(DecodeAlt("%\u0001\u000E\u001A\u0012ã¥ÑëÅÆÚÐè«¥¤¿·\u0092Ã\u00A0\u0093l\u007FvpkrLSu#$5", "å\u00AD\\q\tÅ[H"), 0, false);

                    return false;
                });
            // Input width is the dialog width minus 16, centered by the left margin of 8. For
            // example, 320 gives 304.
            ___x__x__xx______.WidthRequest = this.Width - 16;
            ___x__x__xx______.MarginLeft = 8;
            var firstFont = Font.FromName(_xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_.__xx_xx_xx__x______xxxx_._x__x_x__xx_____xxx_x._____x_x_x_xx__x__xx_xx_.______xxxxx___x___x_xxxx);
            // The configured size is used with a floor of _minFontSize, so 12 becomes 14 and 18
            // stays 18.
            firstFont = firstFont.WithSize(System.Math.Max(_minFontSize, _xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_._x_xxxx__xx__xx_x_xx_xx_));
            ___x__x__xx______.Font = firstFont;

            // Each size report from the input box resizes the dialog. The resize is skipped once
            // the dialog is disposed.
            ___x__x__xx______.___xxxx_x_x__x_x__xx____ += (sender, e) =>
            {
                _inputHeight = e.Height;
                if (!IsDisposed)
                {
                    UpdateHeight();
                }
                return;
            };
            hbox_top.PackStart(___x__x__xx______);


            // Hidden until UpdateExpanded shows it for an expanded Normal dialog.
            _scopeBox = new HBox()
            {
                VerticalPlacement = WidgetPlacement.Center,
                MarginTop = 6,
                Visible = false,
            };
            if (PlatformInfo.____xxxx__xx_xx_xx____xx)
            {
                _scopeBox.HeightRequest = 24;
            }
            vbox.PackStart(_scopeBox);

            // Both scope buttons use 80% of the row font, so 15 becomes 12.
            var x = hbox_top.Font.WithSize(hbox_top.Font.Size * 0.8);

            // Minimum and requested widths both use ScopeButtonWidth, so the two buttons split the
            // row evenly.
            _typeButton = new _xxx____xx___x_xxx_x_x()
            {
                Font = x,
                MarginLeft = ScopeButtonMargin,
                MinWidth = ScopeButtonWidth,
                WidthRequest = ScopeButtonWidth
            };
            _scopeBox.PackStart(_typeButton);

            _tagsButton = new _xxx____xx___x_xxx_x_x()
            {
                Font = x,
                MarginRight = ScopeButtonMargin,
                MinWidth = ScopeButtonWidth,
                WidthRequest = ScopeButtonWidth
            };
            _scopeBox.PackStart(_tagsButton);

            // When the static flag is false, the type and tags buttons stay hidden and a text
            // label plus a button take their place in the scope row.
            if (!_x__x_x__x_xxxx________x._xx_xx_x__x__xx__x____xx)
            {
                _tagsButton.Visible = false;
                _typeButton.Visible = false;

                _scopeBox.PackStart(new ____xx_x______x_xx__x_(Texts.GetText(DecodeAlt("ÑìÀÉöÞ¨¼¦¹³Ê¿\u008B\u0089d{NxypJUJ\t)\u001E'3", "Ëõ8\u009D\u008B"), 0, false))
                {
                    MarginBottom = 2,
                    MarginLeft = 5,
                });

                var upgradeButton = new __x______xxx___x_x__xx_x(_x__x_x__x_xxxx________x._x_xx__xxxx__xx_x__xx._x__xx_xx_xx_____xxxx_(DecodeAlt(@"", @"")), ButtonStyle.Flat);
                upgradeButton._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
                {
                    _x__x_x__x_xxxx________x._x___xx_x__x_x__x_x__xxx(null, false);
                    return;
                };
                _scopeBox.PackStart(upgradeButton);
            }

            // The 18-unit height here matches ExpanderRowHeight, which UpdateHeight always counts,
            // even for kinds where this row is hidden.
            _expanderBox = new HBox()
            {
                HeightRequest = 18,
                Visible = IsNormalKind,
                MarginTop = 8,
            };
            vbox.PackStart(_expanderBox);

            _expanderBox.PackEnd(_expanderButton);

            // Toggles through the public property, so the unchanged-value check and UpdateExpanded
            // both apply.
            _expanderButton._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
            {
                _x_x_x____x_xxxxx___xx__ = !_x_x_x____x_xxxxx___xx__;
                return;
            };

            // Runs once at the end so the stored expanded state sets the scope row, margins,
            // padding and height from the start.
            this.UpdateExpanded();
        }

        protected override double _x_x_x_xx______xxxxx_xx_ => -18;

        private void UpdateHeight()
        {
            // Example with the platform flag on and a reported input height of 35: 35 + 18 + 14 =
            // 67. Expanded Normal adds 24, for 91.
            var expandedNormal = _expanded && IsNormalKind;
            // The clamped value is written back, so a reported height of 12 is stored as 20.
            this._inputHeight = Math.Max(this._inputHeight, MinimumInputHeight);

            var extraHeight = _inputHeight + ExpanderRowHeight + InputExtraHeight;
            if (expandedNormal) extraHeight += ScopeRowHeight;

            this.Height = extraHeight;
        }
        private void UpdateExpanded()
        {
            var expandedNormal = _expanded && IsNormalKind;
            // The button image reflects the expanded state; both images come from the same helper.
            _expanderButton._xxxx___xx______xxx_x_xx = expandedNormal ? _x_xx_xxx_xxx_____x__xxx._x_xxxx____x__x_x_x___xx(DecodeAlt("ôÏË÷Î¢£¿ö\u009B\u0083\u009E\u009F\u008Flz?QrGJQHl\u000B%#*\n\u0002\0TÀúýùêñÛ\u009CÉ®\u00A0", "¦Ð\u000E\u001BhÑ\u00AD\u0019úájx"), true) : _x_xx_xxx_xxx_____x__xxx._x_xxxx____x__x_x_x___xx(DecodeAlt(@"", @""), true);

            UpdateHeight();
            if (expandedNormal)
            {
                // An expanded Normal dialog pulls the expander up to margin 1 on the flagged
                // platform and 8 elsewhere. Otherwise the margin is 7.
                _expanderBox.MarginTop = PlatformInfo.____xxxx__xx_xx_xx____xx ? 1 : 8;
            }
            else
            {
                _expanderBox.MarginTop = 7;
            }
            _scopeBox.Visible = expandedNormal;
            // Bottom padding is ScopeRowHeight plus the platform padding while expanded, otherwise
            // only the padding. With the flag off that is 28 or 4.
            _x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(
                10,
                () =>
                {
                    ___x__x__xx______._xx__x__xx_xxxx_x_x_x_x_ =
                      expandedNormal ? (ScopeRowHeight + InputBottomPadding) : (InputBottomPadding);
                    return false;
                });


            // The helper text depends on the kind. Since expandedNormal implies a Normal kind,
            // only the default text is ever extended below.
            string labelHelperText;
            switch (_kind)
            {
                case ThoughtKind.Tag:
                    labelHelperText =
                      Texts.GetText(
                        DecodeAlt("\"\u0004\u0015\u0017íî¾ÔìÀÍÇß\u0095\u00A0\u00A0£º\u008C\u009FÜ\u00ADigzquP\u007FS^\u000E&#0", "\u0002Áõ¬md+2a\u008C"), 0, false
                        );
                    break;
                case ThoughtKind.Type:
                    labelHelperText =
                      Texts.GetText(
                        DecodeAlt("cGTP,-\u007F\u001B-\u0003\u000C\0\u001EÖáÿâùÍØ\u009Dî©§º±µ\u0090¿\u008B\u0089dFn{x", "Ñ\u0002ÜvI\u009CÍ¾oH"), 0, false
                        );
                    break;
                default:
                    labelHelperText =
                      Texts.GetText(
                        DecodeAlt(@"&9\u007f=)@\u0016\u0007â`b¤ªV¯®ÕÉ@\u0088³·³\u001euppsxxlxNqXsQg%]*", @"DX\u000eIFN;D"), 0, false
                        );
                    break;
            }

            if (expandedNormal)
            {
                labelHelperText = labelHelperText +
                  DecodeAlt("\rH\u001B", "q1´Õüû\u00162") +
                  Texts.GetText(DecodeAlt(@"", @""), 0, false);
            }

            // Uses the same delay as the placeholder set in BuildLayout, which also writes this
            // property for Type and Tag kinds.
            _x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(
                PlaceholderDelay,
                () =>
                {
                    ___x__x__xx______.____xxxxx__xxxx_xx____x = labelHelperText;
                    return false;
                });
            ___x__x__xx______.SetFocus();
        }

        /// <summary>
        /// Override that returns focus to the input box.
        /// </summary>
        protected override void ___x____xxxx_x_x_xxxx___()
        {
            ___x__x__xx______.SetFocus();
        }
    }
}
