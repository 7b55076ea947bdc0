/*
 * A single-line entry popup on a brain host collects text and then creates, links, types or tags
 * thoughts when the dialog is disposed. The constructor builds the layout, wires the events and
 * configures the text field, in that order. When the relation is Child and the source is a Type or
 * Tag thought, the constructor preselects it. The type and tags buttons open one popup at a time,
 * and each choice updates selectedTypeId or selectedTags, the button labels and the field colors.
 * Dispose runs CreateThoughts, which branches on kind, then raises _x___xx_xxx_____x_x and writes
 * showOptions back to the setting it was read from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.__xx_xxxxx__x_____x__x_x;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using Xwt;
using Xwt.Drawing;
using Application = Xwt.Application;
using WelreLio.Design;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class _xxxx___x_xx__xxx_xx__x : ____x__x______xx_xxxx_x, CancellableDialog
    {
        /// <summary>
        /// Raised from Dispose after CreateThoughts has run, so handlers can already read
        /// _x_xx___x__x_x__xxxx.
        /// </summary>
        public EventHandler _x___xx_xxx_____x_x;

        /// <summary>
        /// Null means no type is chosen. Only SetType writes it, and CreateThoughts passes it when
        /// creating Normal thoughts.
        /// </summary>
        private Guid? selectedTypeId;

        private ___xx___xx_________xxxx brainHost;

        /// <summary>
        /// The thought the dialog works from. The list constructor sets it to the first id of its
        /// list.
        /// </summary>
        private Guid sourceThoughtId;

        /// <summary>
        /// With Child, the constructor can preselect the source as type or tag, and the tags popup
        /// keeps that source selected.
        /// </summary>
        private _______x___x_xx____x_x_ relation;

        /// <summary>
        /// Set only by the list constructor, otherwise null. CreateThoughts uses the batch brain
        /// calls only when it holds more than one id.
        /// </summary>
        private List<Guid> sourceThoughtIds;

        /// <summary>
        /// Read from the brain style in the constructor. UpdateTextColor falls back to it while
        /// typeTextColor is null.
        /// </summary>
        private __x__xxx_xx__________xx defaultTextColor;

        private __x__xxx_xx__________xx defaultBackgroundColor;

        /// <summary>
        /// Taken from the selected type thought in SetType and cleared to null when the type is
        /// cleared.
        /// </summary>
        private __x__xxx_xx__________xx? typeTextColor;

        private __x__xxx_xx__________xx? typeBackgroundColor;

        private const int TextPadding = 18;

        private const int MinTextHeight = 20;

        /// <summary>
        /// Added to TextBottomPadding while the options row shows, giving 24 + 6 = 30 or 24 + 4 =
        /// 28 for the field's bottom padding.
        /// </summary>
        private const int OptionsRowHeight = 24;

        /// <summary>
        /// Passed to the timer helper before a placeholder is assigned. The delegates return false,
        /// so each runs its body once.
        /// </summary>
        private const int PlaceholderDelay = 50;

        /// <summary>
        /// Added to the height in UpdateHeight, as 14 or 12 depending on the solid-background
        /// feature.
        /// </summary>
        private static readonly int ExtraHeight = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 14 : 12;

        private static readonly int TextBottomPadding = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 6 : 4;

        private static readonly double ButtonMargin = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 0 : 10;

        private Button typeButton;

        private Button tagsButton;

        /// <summary>
        /// At most one of tagsPopup and typePopup stays open, because both opening methods call
        /// ClosePopups first.
        /// </summary>
        private ___x__x___x__xx__x__x___ tagsPopup;

        private _x__xxx_xx_xx_x_xx_____ typePopup;

        private HBox optionsBox;

        /// <summary>
        /// Initialized from the options setting in the constructor and written back to it in
        /// Dispose.
        /// </summary>
        private bool showOptions;

        /// <summary>
        /// The latest height reported by the text field. UpdateHeight raises it to at least 20.
        /// </summary>
        private float textHeight;

        private HBox toggleBox;

        /// <summary>
        /// Created in BuildLayout, which is why BuildLayout must run before InitializeEvents and
        /// InitializeTextField.
        /// </summary>
        public _xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____._x____x_x___x_x_xx_x_xxx ____x_x___x_xx__x_xxxxx_ { get; private set; }

        private __xxxxx_xxx__x_x_xxx_xxx Brain => brainHost.______x_x__xx__xxx_xxxx_;

        public bool __xxxx_xx__x___x_xxx___ { get; set; }

        /// <summary>
        /// Starts empty after construction. CreateThoughts appends each thought it creates or
        /// finds.
        /// </summary>
        public List<___x______x_xx__x__x__> _x_xx___x__x_x__xxxx { get; private set; }

        /// <summary>
        /// Overwritten by the constructor before BuildLayout reads it through IsNormalKind and the
        /// placeholder switch.
        /// </summary>
        private _xxx_x_xx__x__xxx____x_ kind = _xxx_x_xx__x__xxx____x_.Normal;

        private string noTypeLabel = _x__x__x_xx_x__x_x.GetText(DecodeText("£\u0087\u0094\u0090kl<MHH[RT7\u001A#7/\u0003\u001F\0\u0012çú¾ÃçÕÉ", "\u008B÷\u000EVÇÜ\\&i¢Ìµ\u0098v"), 0, false);

        private string noTagsLabel = _x__x__x_xx_x__x_x.GetText(DecodeText("ÊüýÏÅÖ\u0096ë®¢¡¼\u008A\u009D\u00A0\u0085\u0091vhfoKLC\u0019j$+ ", "sº8(ön\u0012ù\u001D"), 0, false);

        /// <summary>
        /// Vertical shift of both popups below their buttons: 6 with solid backgrounds, otherwise
        /// 0.
        /// </summary>
        private int popupOffset = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? 6 : 0;

        private List<___x______x_xx__x__x__> selectedTags = new List<___x______x_xx__x__x__>();

        /// <summary>
        /// BuildLayout divides the app font size by this value: a font size of 20 gives a scale of
        /// 1.25 and a width of round(320 × 1.25) = 400.
        /// </summary>
        private float baseFontSize = 16f;

        /// <summary>
        /// Lower bound for the field font, so a font size of 12 is raised to 14.
        /// </summary>
        private float minFontSize = 14f;

        private _xx_xxxx_xxxx_x_xxxx_ optionsToggleButton = new _xx_xxxx_xxxx_x_xxxx_(DecodeResource("", "ãOÔK\u0090ô[«-ý\u0083"), ButtonStyle.AlwaysBorderless, true);

        /// <summary>
        /// The field assignments come first because BuildLayout needs brainHost and kind.
        /// BuildLayout must precede InitializeEvents and InitializeTextField, which use the buttons
        /// and the field it creates.
        /// </summary>
        public _xxxx___x_xx__xxx_xx__x(___xx___xx_________xxxx host, Guid thoughtId, _______x___x_xx____x_x_ relationType,
            _xxx_x_xx__x__xxx____x_ thoughtKind)
            : base(host)
        {
            brainHost = host;
            sourceThoughtId = thoughtId;
            relation = relationType;
            kind = thoughtKind;
            showOptions = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xx__xxx_x_xx_____xx_;
            BuildLayout();
            InitializeEvents();
            InitializeTextField();
            _x_xx___x__x_x__xxxx = new List<___x______x_xx__x__x__>();
            // The default colors come from the brain style. UpdateColors then applies them,
            // because no type is set yet.
            _x_x___x___x_x_x___xx_xx style = Brain.__x___xxx_xx_x_xx_x____x.____xx_x_xx___x_x_x___;
            defaultTextColor = style.__xxx__xx__xx__x___x_x._x________x__xx______xx;
            defaultBackgroundColor = style.__xxx__xx__xx__x___x_x._____x__xx_x_x___xx__;
            UpdateColors();
            // Only for Child relations. The source lookup goes through ___xx__x_xx___xxx___x_x_,
            // so a Type source fixes the type and disables the button, and the return skips the
            // tag check.
            if (relationType == _______x___x_xx____x_x_.Child)
            {
                var thought = Brain.___xx__x_xx___xxx___x_x_(thoughtId).Thought;
                if (thought.Kind == _xxx_x_xx__x__xxx____x_.Type)
                {
                    SetType(thoughtId);
                    typeButton.Sensitive = false;
                    return;
                }
                if (thought.Kind == _xxx_x_xx__x__xxx____x_.Tag)
                {
                    // AddTag looks the id up with Single in the tag collection, so this branch
                    // only runs for thoughts whose Kind is Tag.
                    AddTag(thoughtId);
                }
            }
        }

        public _______x___x_xx____x_x_ _xxx_xx__x_xxx__x____x__ => relation;

        public _xxx_x_xx__x__xxx____x_ ____x_xxx__x_x___x__ => kind;

        /// <summary>
        /// Wires both popup buttons, then adds a text-change handler that reshapes the field text.
        /// </summary>
        private void InitializeEvents()
        {
            InitializeTagsButton();
            InitializeTypeButton();
            ____x_x___x_xx__x_xxxxx_._x_x__xx_x_x__xx_xx__xx_ += delegate
            {
                // When the text holds the checked marker, the handler splits it on newlines, trims
                // each line and joins the lines with a separator. Lines " a " and "b " become "a"
                // and "b" around that separator.
                if (____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x.Contains(DecodeText("\u0080", "Ä¼Ø0ðÂ\u000F")))
                {
                    string[] array = ____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x.Split('\n');
                    StringBuilder stringBuilder = new StringBuilder();
                    int num = 0;
                    string[] array2 = array;
                    foreach (string text in array2)
                    {
                        if (num > 0)
                        {
                            stringBuilder.Append(DecodeText("¸ª", "\u00A0\n\u001Eº\u0081\r¿¤Â"));
                        }
                        stringBuilder.Append(text.Trim());
                        num++;
                    }
                    ____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x = stringBuilder.ToString();
                }
                // A second marker check replaces every occurrence with a comma.
                if (____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x.Contains(DecodeText("\u000B", "")))
                {
                    ____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x = ____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x.Replace(DecodeText("_", ""), ",");
                }
            };
        }

        private void InitializeTypeButton()
        {
            // Returns early while the existing type popup has its flag set. Otherwise it opens a
            // new popup.
            typeButton.Clicked += delegate
            {
                if (typePopup is { _xxx___x___x__xxx__xx___: true })
                {
                    return;
                }
                __xxxxxx_x______x___xx_x();
            };
        }

        /// <summary>
        /// Opens the type chooser anchored to typeButton and passes selectedTypeId as the current
        /// choice.
        /// </summary>
        public void __xxxxxx_x______x___xx_x()
        {
            ClosePopups();
            var bounds = ___x___xxxx___xxxxx_x_xx.___x_x_x_x___xx_xx_x_(typeButton);
            // The popup takes the button's position but is always 300 wide, and it is pushed down
            // by popupOffset.
            bounds.Width = 300.0;
            bounds.Top += popupOffset;
            typePopup = new _x__xxx_xx_xx_x_xx_____(base.Content, bounds, ((Widget)typeButton).ParentWindow, Brain, selectedTypeId, true, true, _x__x__x_xx_x__x_x.GetText(DecodeText("", ""), 0, false));
            typePopup._xx__xxx_x_x_xx__xx_xxx += delegate(object sender, _x_x_____xx_____x_x___x_ e)
            {
                // Only events whose count is positive are handled.
                if (e.__xxxx__xx_x__xx__ > 0)
                {
                    // Focus moves to the type button first. The text field gets focus back only
                    // when OnTypeSelected returns true, meaning the popup was closed.
                    if (((Widget)____x_x___x_xx__x_xxxxx_).HasFocus)
                    {
                        ((Widget)typeButton).SetFocus();
                    }
                    if (OnTypeSelected(typePopup, e._x_x_x___xx_x_____x_xx_x))
                    {
                        ____x_x___x_xx__x_xxxxx_.SetFocus();
                    }
                }
            };
            // When the popup closes, it is disposed.
            typePopup._xxx_x____xx___x_x____x_ = delegate
            {
                typePopup.Dispose();
            };
        }

        /// <summary>
        /// Trims the name and rejects an empty result with an error result, without calling the
        /// brain. "  Foo " is created as "Foo" under parentId.
        /// </summary>
        public static _x_xx__x______xx__xxx_.__x_xxxxx_xxx___x_x_xxxx ___x_xx_x__xxx_xxxx____(__xxxxx_xxx__x_x_xxx_xxx brain, Guid parentId, string name)
        {
            string text = name.Trim();
            if (text.Length == 0)
            {
                return _x_xx__x______xx__xxx_.__x_xxxxx_xxx___x_x_xxxx._xx_x__x__x__x_x_____xxx(new string[1]
                {
                    DecodeText("¤\u0090\u0095e'mtrMEE\u0018]#m16\u0012\u001D\tY", "Qö×Ê\u000C\u001AüÉg\u0002>")
                });
            }
            return brain._xx___x_xx__x____xxxxxx(parentId, text, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__);
        }

        /// <summary>
        /// Returns false only when "create new" was chosen with blank text. In that case a message
        /// is shown and the popup stays open.
        /// </summary>
        private bool OnTypeSelected(__xxx_xxxx_xxx__xxx__x__ popup, _xxxx_x_xxx_x_xx___xxx item)
        {
            bool result = true;
            if (item._xx_x_xx_x__xxxx_xxxx_x_ == ___x__x_____x_x_x_x_x_xx.Existing)
            {
                SetType(item.__x_xxx_xx__xx____xxxxxx.Id);
            }
            else if (item._xx_x_xx_x__xxxx_xxxx_x_ == ___x__x_____x_x_x_x_x_xx._xx_xxx_xx_x___________)
            {
                if (popup.____xx_x__x__xxx_xxx_xxx.Trim().Length == 0)
                {
                    result = false;
                    popup._x_____x__xx_x__xxx_xx__(_x__x__x_xx_x__x_x.GetText(DecodeText("", "éÇûM\u009F"), 0, false), true);
                }
                else
                {
                    // New types are created with Guid.Empty as parent, through the static helper
                    // that trims and validates.
                    var created = ___x_xx_x__xxx_xxxx____(Brain, Guid.Empty, popup.____xx_x__x__xxx_xxx_xxx);
                    if (created._x_xx_x__xx_xxx__xx_x())
                    {
                        SetType(created.Id);
                    }
                    else
                    {
                        // A failed creation is only logged, so the type stays as it was.
                        Logger._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeText("]C@\\RZe8<z\u0002\u001A\n\u0017\tá«æñÏÒÉÝÈã¾¨¨ºÆ\u0096Ä\u0086", "\u0095Å\u0096)·Á(×ú¹U"), popup.____xx_x__x__xxx_xxx_xxx));
                    }
                }
            }
            else if (item._xx_x_xx_x__xxxx_xxxx_x_ == ___x__x_____x_x_x_x_x_xx._____x_____xxx_x_x__xx__)
            {
                // This item kind clears the type, which resets the label and the type colors.
                SetType(null);
            }
            // Runs for every item kind, so the field colors follow selectedTypeId right away.
            UpdateColors();
            if (result && popup != null)
            {
                popup.Dispose();
            }
            return result;
        }

        /// <summary>
        /// The first four characters of key are summed into a seed c. Each character i is XORed
        /// with (c + 7i) % 255, so with a seed of 400 the character at index 2 is XORed with 414 %
        /// 255 = 159.
        /// </summary>
        private static string DecodeText(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)((c + i * 7) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// Stores the id and mirrors it into the button label and the type colors. The caller must
        /// call UpdateColors to repaint.
        /// </summary>
        private void SetType(Guid? typeId)
        {
            selectedTypeId = typeId;
            if (selectedTypeId.HasValue)
            {
                // Single throws when the id is missing from the types collection or appears more
                // than once.
                var thought = (from candidate in Brain._xx____xx__xxxx__xx__x_x()._xx___xx__xxx___xx_xxx_x()
                    where candidate.Id == selectedTypeId
                    select candidate).Single();
                typeButton.Label = thought.Name;
                typeBackgroundColor = thought._x_x___xx_x_xx_xx__x_x__;
                typeTextColor = thought._xxxx____x__xx_xxxx_x___;
            }
            else
            {
                typeButton.Label = noTypeLabel;
                typeTextColor = null;
                typeBackgroundColor = null;
            }
        }

        private void InitializeTagsButton()
        {
            // Same guard as the type button: while the tags popup's flag is set, a click does
            // nothing.
            tagsButton.Clicked += delegate
            {
                if (tagsPopup is { _xxx___x___x__xxx__xx___: true })
                {
                    return;
                }
                _xxxx_____xx___x_____x_x();
            };
        }

        /// <summary>
        /// Hides, then disposes each popup that exists and is not yet disposed. Popups already
        /// disposed by their close handlers are skipped.
        /// </summary>
        private void ClosePopups()
        {
            if (tagsPopup != null && !tagsPopup.IsDisposed)
            {
                tagsPopup.Hide();
                tagsPopup.Dispose();
            }
            if (typePopup != null && !typePopup.IsDisposed)
            {
                typePopup.Hide();
                typePopup.Dispose();
            }
        }

        /// <summary>
        /// Opens the tag chooser anchored to tagsButton with the ids from selectedTags, using the
        /// same width and offset as the type popup.
        /// </summary>
        public void _xxxx_____xx___x_____x_x()
        {
            ClosePopups();
            var bounds = ___x___xxxx___xxxxx_x_xx.___x_x_x_x___xx_xx_x_(tagsButton);
            bounds.Width = 300.0;
            bounds.Top += popupOffset;
            tagsPopup = new ___x__x___x__xx__x__x___(base.Content, bounds, ((Widget)tagsButton).ParentWindow, Brain, GetTagIds(), true, true,
                _x__x__x_xx_x__x_x.GetText(DecodeText("", ""), 0, false));
            tagsPopup._xx__xxx_x_x_xx__xx_xxx += delegate(object sender, _x_x_____xx_____x_x___x_ e)
            {
                if (e.__xxxx__xx_x__xx__ > 0)
                {
                    // In Child mode, picking the source thought forces its flag back to true and
                    // skips OnTagSelected. The tag that the constructor preselected therefore
                    // can't be removed.
                    if (e._x_x_x___xx_x_____x_xx_x.__x_xxx_xx__xx____xxxxxx.Id == sourceThoughtId && relation == _______x___x_xx____x_x_.Child)
                    {
                        e._x_x_x___xx_x_____x_xx_x.__xx____x_x_xxxx___x____ = true;
                    }
                    else
                    {
                        OnTagSelected(tagsPopup, e._x_x_x___xx_x_____x_xx_x);
                    }
                }
            };
            tagsPopup._xxx_x____xx___x_x____x_ = delegate
            {
                tagsPopup.Dispose();
            };
        }

        /// <summary>
        /// Trims names and replaces one marker with another. It then splits on ';' and creates each
        /// non-empty trimmed part as a tag under parentId. Input "a; b;;" creates "a" and "b", and
        /// onCreated receives each created id.
        /// </summary>
        public static void ___xx_xxx__x___xxxx__x_x(__xxxxx_xxx__x_x_xxx_xxx brain, Guid parentId, string names,
            Action<Guid> onCreated)
        {
            string text = names.Trim();
            if (text.Length > 0)
            {
                text = text.Trim();
                text = text.Replace(DecodeText("ã", "]}©K©~K"), DecodeText("~", "*ð~«öÓ\u0092Í\u001B\u001Eï\u009AõRè"));
                string[] array = text.Split(';');
                string[] array2 = array;
                foreach (string text2 in array2)
                {
                    string text3 = text2.Trim();
                    if (text3.Length > 0)
                    {
                        _x_xx__x______xx__xxx_.__x_xxxxx_xxx___x_x_xxxx created = brain.__xx___xxxx_____xxxxx_x(parentId, text3, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__);
                        if (created._x_xx_x__xx_xxx__xx_x() && onCreated != null)
                        {
                            onCreated(created.Id);
                        }
                        else
                        {
                            // Creations that the result does not report as successful are logged
                            // with the offending name, and the loop continues with the next part.
                            Logger._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeText("·\u0099ikkq<WE\u0011[M#, >B\u001D\u0018\u0018\u000BâäçºÕÉÈ\u0096Æô¶", "hóó¡ÉðÀ5¾ô"), text3));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For an existing tag, the item's flag decides between adding and removing. Creating new
        /// tags reopens the popup afterwards.
        /// </summary>
        private void OnTagSelected(__xxx_xxxx_xxx__xxx__x__ popup, _xxxx_x_xxx_x_xx___xxx item)
        {
            if (item._xx_x_xx_x__xxxx_xxxx_x_ == ___x__x_____x_x_x_x_x_xx.Existing)
            {
                if (item.__xx____x_x_xxxx___x____)
                {
                    AddTag(item.__x_xxx_xx__xx____xxxxxx.Id);
                }
                else
                {
                    RemoveTag(item.__x_xxx_xx__xx____xxxxxx.Id);
                }
                UpdateTagsLabel();
            }
            else if (item._xx_x_xx_x__xxxx_xxxx_x_ == ___x__x_____x_x_x_x_x_xx._xx_xxx_xx_x___________)
            {
                if (popup.____xx_x__x__xxx_xxx_xxx.Trim().Length == 0)
                {
                    // Blank text leaves the popup open with a message and adds nothing.
                    popup._x_____x__xx_x__xxx_xx__(_x__x__x_xx_x__x_x.GetText(DecodeText("aVI2)(3s!\u0005\u0006\u001CòÆÀôñÆ", "\u000CòIã<"), 0, false), true);
                    return;
                }
                // Each created tag is added to selectedTags through the callback. Then the popup
                // is disposed and reopened, so it is rebuilt from the updated tag ids.
                ___xx_xxx__x___xxxx__x_x(Brain, Guid.Empty, popup.____xx_x__x__xxx_xxx_xxx, delegate(Guid tagId)
                {
                    AddTag(tagId);
                });
                UpdateTagsLabel();
                if (popup != null)
                {
                    popup.Dispose();
                    _xxxx_____xx___x_____x_x();
                }
            }
        }

        private void AddTag(Guid tagId)
        {
            // Looks the tag up in the tag collection with Single and appends it. Adding does not
            // check whether the tag is already in the list.
            var thought = (from candidate in Brain.___x_xx__xxx___xx_xx()._xx___xx__xxx___xx_xxx_x()
                where candidate.Id == tagId
                select candidate).Single();
            selectedTags.Add(thought);
            UpdateTagsLabel();
        }

        private void RemoveTag(Guid tagId)
        {
            var thought = (from candidate in Brain.___x_xx__xxx___xx_xx()._xx___xx__xxx___xx_xxx_x()
                where candidate.Id == tagId
                select candidate).Single();
            // List.Remove removes only the first entry that is equal under the thought type's
            // equality, and does nothing when none matches.
            selectedTags.Remove(thought);
            UpdateTagsLabel();
        }

        /// <summary>
        /// Joins the tag names with a separator, or shows noTagsLabel when the join is empty. If
        /// the label is wider than ButtonWidth, it becomes the tag count, a separator and
        /// noTagsLabel.
        /// </summary>
        private void UpdateTagsLabel()
        {
            var list = GetTagNames();
            string text = string.Join(DecodeText("þù", ""), list);
            if (text == "")
            {
                text = noTagsLabel;
            }
            tagsButton.Label = text;
            if (tagsButton.Surface.GetPreferredSize().Width > ButtonWidth)
            {
                tagsButton.Label = list.Count + DecodeText("\u0092", "üÔ´,Íø") + noTagsLabel;
            }
        }

        private List<string> GetTagNames()
        {
            var list = new List<string>();
            foreach (var item in selectedTags)
            {
                // Names are read fresh from the brain's tag collection by id, not from the stored
                // thought objects.
                list.Add(Brain.___x_xx__xxx___xx_xx()._xx_x_xxx_xx__x_x_xx_xx_(item.Id).____xxxx____xx___x_xxx_x);
            }
            return list;
        }

        private List<Guid> GetTagIds()
        {
            var list = new List<Guid>();
            foreach (var item in selectedTags)
            {
                list.Add(item.Id);
            }
            return list;
        }

        /// <summary>
        /// Takes thoughtIds[0] as the source, so an empty list throws ArgumentOutOfRangeException
        /// before sourceThoughtIds is set.
        /// </summary>
        public _xxxx___x_xx__xxx_xx__x(___xx___xx_________xxxx host, List<Guid> thoughtIds, _______x___x_xx____x_x_ relationType,
            _xxx_x_xx__x__xxx____x_ thoughtKind)
            : this(host, thoughtIds[0], relationType, thoughtKind)
        {
            sourceThoughtIds = thoughtIds;
        }

        /// <summary>
        /// Gives the field the source id and a mode that matches kind. A field event disposes the
        /// dialog, which commits through CreateThoughts.
        /// </summary>
        private void InitializeTextField()
        {
            ____x_x___x_xx__x_xxxxx_.__x__x_xxxxxx_______x = sourceThoughtId;
            if (kind == _xxx_x_xx__x__xxx____x_.Type)
            {
                ____x_x___x_xx__x_xxxxx_._x_x_xx_xx___xx_xxxx_xxx = _xxx_x_xx_______xxx_xx_.Types;
            }
            else if (kind == _xxx_x_xx__x__xxx____x_.Tag)
            {
                ____x_x___x_xx__x_xxxxx_._x_x_xx_xx___xx_xxxx_xxx = _xxx_x_xx_______xxx_xx_.Tags;
            }
            else
            {
                ____x_x___x_xx__x_xxxxx_._x_x_xx_xx___xx_xxxx_xxx = _xxx_x_xx_______xxx_xx_.Thoughts;
            }
            ____x_x___x_xx__x_xxxxx_.___x_xxxx___xxx________x += delegate
            {
                Dispose();
            };
            ____x_x___x_xx__x_xxxxx_.___x__xxx____xx_x_x__xx(1024);
            // Both buttons start with their empty-state labels, and SetType or AddTag in the
            // constructor may replace them.
            typeButton.Label = noTypeLabel;
            tagsButton.Label = noTagsLabel;
        }

        /// <summary>
        /// Empties the field text, then makes a further call on the field.
        /// </summary>
        public void ____xx___x__x_xxxxx__x__()
        {
            ____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x = "";
            ____x_x___x_xx__x_xxxxx_.__x_x_xxx___x_x__xxxx___();
        }

        /// <summary>
        /// Runs from Dispose and does nothing when both the trimmed text and the link list are
        /// empty.
        /// </summary>
        private void CreateThoughts()
        {
            // Returns the links found in the field and passes out the rest of the text.
            var links = ____x_x___x_xx__x_xxxxx_._x_xx__x_xx_x_xxx___x___(out var text);
            if (____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x.Trim().Length == 0 && links.Count == 0)
            {
                return;
            }
            if (kind == _xxx_x_xx__x__xxx____x_.Normal)
            {
                if (links.Count > 0)
                {
                    foreach (var link in links)
                    {
                        // Each link is joined to the source with the current relation. Holding
                        // Shift at dispose time also calls the brain with source and link, ordered
                        // by relation: source first for Parent, link first for Child.
                        Brain.______xxxx_______x____x(sourceThoughtId, link._x_x_x___x___xx_x__xxxx_, relation);
                        if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift))
                        {
                            if (relation == _______x___x_xx____x_x_.Parent)
                            {
                                Brain._x_xx_xx_x_xxxx_xxx__xx_(sourceThoughtId, link._x_x_x___x___xx_x__xxxx_);
                            }
                            else if (relation == _______x___x_xx____x_x_.Child)
                            {
                                Brain._x_xx_xx_x_xxxx_xxx__xx_(link._x_x_x___x___xx_x__xxxx_, sourceThoughtId);
                            }
                        }
                        if (selectedTags.Count > 0)
                        {
                            foreach (var tag in selectedTags)
                            {
                                // Selected tags are applied by name to every linked thought.
                                Brain.__xx___xxxx_____xxxxx_x(link._x_x_x___x___xx_x__xxxx_, tag.Name, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__);
                            }
                        }
                    }
                }
                if (text.Trim().Length > 0)
                {
                    // Skips the existing-thought check when there is no relation or the setting
                    // asks for it.
                    bool noCheckForExisting = relation == _______x___x_xx____x_x_.None
                        || __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_xx__x_xxxx_x_;
                    _x_xx__x______xx__xxx_._xxxxx____x_x__xxxxx_x_x createResult = Brain._xx_xxx_xx_x_xx__xx_xx__(sourceThoughtId, relation, text, _xxx_x_xx__x__xxx____x_.Normal, selectedTypeId, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__,
                        true, noCheckForExisting);
                    // Each created thought gets the extra brain call and every selected tag. Shift
                    // with Parent adds the extra link only when exactly one thought was created.
                    if (!createResult.___x___xx_x_x_xx_xxxxx__())
                    {
                        foreach (___x______x_xx__x__x__ thought in createResult.Thoughts)
                        {
                            Brain.__xxx___xx_xxx___xx_xx_x(thought.Id);
                            if (selectedTags.Count > 0)
                            {
                                foreach (var tag in selectedTags)
                                {
                                    Brain.__xx___xxxx_____xxxxx_x(thought.Id, tag.Name, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__);
                                }
                            }
                            if (createResult.Thoughts.Count == 1 && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) && relation == _______x___x_xx____x_x_.Parent)
                            {
                                Brain._x_xx_xx_x_xxxx_xxx__xx_(sourceThoughtId, thought.Id);
                            }
                            _x_xx___x__x_x__xxxx.Add(thought);
                        }
                    }
                }
            }
            else if (kind == _xxx_x_xx__x__xxx____x_.Type)
            {
                _x_xx__x______xx__xxx_.__x_xxxxx_xxx___x_x_xxxx result;
                // The batch brain call runs only for more than one source id. Otherwise the
                // single-source call receives the trimmed text.
                if (sourceThoughtIds != null && sourceThoughtIds.Count > 1)
                {
                    result = Brain._____x__x____x__xxxx___x(sourceThoughtIds, ____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x.Trim(), __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__);
                }
                else
                {
                    result = Brain._xx___x_xx__x____xxxxxx(sourceThoughtId, ____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x.Trim(), __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__);
                }
                // On failure, the first error is logged and nothing is added to the result list.
                if (!result._x_xx_x__xx_xxx__xx_x())
                {
                    Logger._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeText("", "") + result.Errors[0]));
                    return;
                }
                ___x______x_xx__x__x__ thought2 = Brain.___xx__x_xx___xxx___x_x_(result.Id).Thought;
                _x_xx___x__x_x__xxxx.Add(thought2);
                // The follow-up call with true and null runs only when there is a real source id.
                if (sourceThoughtId != Guid.Empty)
                {
                    Brain.________xx_x_xx__x_xxxx_(result.Id, true, null);
                }
            }
            else if (kind == _xxx_x_xx__x__xxx____x_.Tag)
            {
                // Mirrors the Type branch with the tag calls, and has no follow-up call.
                _x_xx__x______xx__xxx_.__x_xxxxx_xxx___x_x_xxxx result;
                if (sourceThoughtIds != null && sourceThoughtIds.Count > 1)
                {
                    result = Brain._xx__xx_xxxx_xxx___xx_(sourceThoughtIds, ____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x.Trim(), __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__);
                }
                else
                {
                    result = Brain.__xx___xxxx_____xxxxx_x(sourceThoughtId, ____x_x___x_xx__x_xxxxx_._x__xx_xx_xxxx_xx_x__x.Trim(), __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__);
                }
                if (!result._x_xx_x__xx_xxx__xx_x())
                {
                    Logger._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeText("", "°\u009C\u0098öa") + result.Errors[0]));
                    return;
                }
                ___x______x_xx__x__x__ thought3 = Brain.___xx__x_xx___xxx___x_x_(result.Id).Thought;
                _x_xx___x__x_x__xxxx.Add(thought3);
            }
        }

        private void UpdateColors()
        {
            UpdateTextColor();
            UpdateBackgroundColor();
        }

        private void UpdateTextColor()
        {
            // A type color, when present, wins over the style default. Both pass through the same
            // color conversion.
            Color color = ((!typeTextColor.HasValue) ? _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(defaultTextColor) : _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(typeTextColor.Value));
            ____x_x___x_xx__x_xxxxx_.TextColor = color;
        }

        private void UpdateBackgroundColor()
        {
            if (typeBackgroundColor.HasValue)
            {
                ____x_x___x_xx__x_xxxxx_.BackgroundColor = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(typeBackgroundColor.Value);
            }
            else
            {
                ____x_x___x_xx__x_xxxxx_.BackgroundColor = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(defaultBackgroundColor);
            }
        }

        /// <summary>
        /// The order matters: thoughts are created before the event fires, so handlers see the
        /// results. The field call is queued through Application.Invoke with true, and showOptions
        /// is saved before the base dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            CreateThoughts();
            _x___xx_xxx_____x_x?.Invoke(this, EventArgs.Empty);
            Application.Invoke(delegate
            {
                ____x_x___x_xx__x_xxxxx_._xxx__x_x_____xxxxx_xx_x();
            }, true);
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xx__xxx_x_xx_____xx_ = showOptions;
            base.Dispose(disposing);
        }

        protected override double _xxxxxxx__xxxxx__xx_x => -18.0;

        /// <summary>
        /// Half of the dialog width, minus 14 without solid backgrounds. A width of 320 gives 146,
        /// or 160 with solid backgrounds.
        /// </summary>
        private double ButtonWidth
        {
            get
            {
                if (!global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
                {
                    return base.Width / 2.0 - 14.0;
                }
                return base.Width / 2.0;
            }
        }

        public bool _x_x___xxx___x_____xx___
        {
            get
            {
                return showOptions;
            }
            set
            {
                // UpdateOptions runs only when the value actually changes, so setting the same
                // value does not refocus the field or reset its placeholder.
                if (showOptions != value)
                {
                    showOptions = value;
                    UpdateOptions();
                }
            }
        }

        private bool IsNormalKind => kind == _xxx_x_xx__x__xxx____x_.Normal;

        private void BuildLayout()
        {
            // The scale never drops below 1, so fonts smaller than 16 keep the width at 320.
            // Height 56 is only a start value, which UpdateHeight replaces.
            float num = Math.Max(1f, __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._________x__xxxxx_x__x / baseFontSize);
            base.Width = Math.Round(320f * num);
            base.Height = 56.0;
            VBox vBox = new VBox
            {
                Spacing = 0.0,
                Margin = 0.0,
                ExpandVertical = false
            };
            base.Content = vBox;
            HBox hBox = new HBox
            {
                MarginTop = ((!global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) ? 5 : 6)
            };
            vBox.PackStart(hBox);
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
            {
                hBox.Spacing = 6.0;
            }
            else
            {
                hBox.Spacing = 3.0;
            }
            ____x_x___x_xx__x_xxxxx_ = new _xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____._x____x_x___x_x_xx_x_xxx(brainHost, _xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____._x____x_x___x_x_xx_x_xxx.
                _x__x__xx_xx__x_xx_._xx__x__xxxx_x_xxx_x_xx, false, true, false, false, false, false, false, false, false);
            ____x_x___x_xx__x_xxxxx_._x____xxxxx____x____xx_ = -8.0;
            // Type and Tag get their placeholder after the delay. Normal gets nothing here and
            // relies on UpdateOptions.
            _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(PlaceholderDelay, delegate
            {
                switch (kind)
                {
                    case _xxx_x_xx__x__xxx____x_.Type:
                        ____x_x___x_xx__x_xxxxx_._xxxxxx__xx________x____ = _x__x__x_xx_x__x_x.GetText(DecodeResource("", "É\u0002\u000C®[G(\u0007Ë\nmß"), 0, false);
                        break;
                    case _xxx_x_xx__x__xxx____x_.Tag:
                        ____x_x___x_xx__x_xxxxx_._xxxxxx__xx________x____ = _x__x__x_xx_x__x_x.GetText(DecodeResource("", "H\u0082k^î/õ±EoãÈ"), 0, false);
                        break;
                }
                return false;
            });
            ((Widget)____x_x___x_xx__x_xxxxx_).WidthRequest = base.Width - 16.0;
            ((Widget)____x_x___x_xx__x_xxxxx_).MarginLeft = 8.0;
            // The field is 16 narrower than the dialog and sits at a left margin of 8, so it is
            // centered.
            Font font = Font.FromName(__x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x_xx__x_x___x_xx_x_xxx_.__x___xxx_xx_x_xx_x____x.____xx_x_xx___x_x_x___._xx_xx__xx___x___xxxxx_)
                .WithSize(Math.Max(minFontSize, __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._________x__xxxxx_x__x));
            ____x_x___x_xx__x_xxxxx_.Font = font;
            // Each reported height is stored. The dialog is resized only while it is not disposed.
            ____x_x___x_xx__x_xxxxx_._x__x_xxxx_x_xx___xxxxxx += (sender, e) =>
            {
                textHeight = e.__xx___x__xx_____x___x;
                if (!((Widget)this).IsDisposed)
                {
                    UpdateHeight();
                }
            };
            hBox.PackStart(____x_x___x_xx__x_xxxxx_);
            // Hidden until UpdateOptions finds the options on for a Normal dialog.
            optionsBox = new HBox
            {
                VerticalPlacement = WidgetPlacement.Center,
                MarginTop = 6.0,
                Visible = false
            };
            if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
            {
                ((Widget)optionsBox).HeightRequest = 24.0;
            }
            vBox.PackStart(optionsBox);
            // Both option buttons use 80% of the row's font size.
            Font font2 = ((Widget)hBox).Font.WithSize(((Widget)hBox).Font.Size * 0.8);
            typeButton = new _x_x_xx__x_xxxx_x__xxxxx
            {
                Font = font2,
                MarginLeft = ButtonMargin,
                MinWidth = ButtonWidth,
                WidthRequest = ButtonWidth
            };
            optionsBox.PackStart(typeButton);
            tagsButton = new _x_x_xx__x_xxxx_x__xxxxx
            {
                Font = font2,
                MarginRight = ButtonMargin,
                MinWidth = ButtonWidth,
                WidthRequest = ButtonWidth
            };
            optionsBox.PackStart(tagsButton);
            // When this static flag is false, both buttons are hidden. A label and a button are
            // shown instead, and the button calls the method with null and false.
            if (!__x_x_xx____x____xx_x_x.__x___x__x_x____xx_xx)
            {
                ((Widget)tagsButton).Visible = false;
                ((Widget)typeButton).Visible = false;
                optionsBox.PackStart(new ____x_x_xx_x_x_xxx__x__x(_x__x__x_xx_x__x_x.GetText(DecodeResource("hGY&\u000F51+\u000F\u0002\u001AUÖðàòíäÂ×î\u00A0¯¼\u009F³´\u0099\u009D", ""), 0, false))
                {
                    MarginBottom = 2.0,
                    MarginLeft = 5.0
                });
                _xx_xxxx_xxxx_x_xxxx_ val = new _xx_xxxx_xxxx_x_xxxx_(__x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x.____xxxx_xx_x____xx(DecodeResource("&\u0011åÅüôõÍ\u0084õÝÌ\u00AD¹»«Ì\u00A0\u009D\u0096\u0099c~:KPF\u001EGP\"", "")), ButtonStyle.Flat);
                val._x_x___xxxxxxx__________ += delegate
                {
                    __x_x_xx____x____xx_x_x.________x_xx_xx___x_x_x_(null, false);
                };
                optionsBox.PackStart(val);
            }
            // The toggle row exists only for Normal dialogs, and its button flips
            // _x_x___xxx___x_____xx___.
            toggleBox = new HBox
            {
                HeightRequest = 18.0,
                Visible = IsNormalKind,
                MarginTop = 8.0
            };
            vBox.PackStart(toggleBox);
            toggleBox.PackEnd(optionsToggleButton);
            optionsToggleButton._x_x___xxxxxxx__________ += delegate
            {
                _x_x___xxx___x_____xx___ = !_x_x___xxx___x_____xx___;
            };
            // Applies the initial showOptions state after all widgets exist.
            UpdateOptions();
        }

        /// <summary>
        /// Same XOR scheme as DecodeText: the seed is the sum of key's first four characters, and
        /// the mask for each index is (seed + 7i) % 255.
        /// </summary>
        private static string DecodeResource(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (int)((c + i * 7) % 255));
            }
            return new string(array);
        }

        private void UpdateHeight()
        {
            bool flag = showOptions && IsNormalKind;
            // The clamp writes back into textHeight. With a text height of 12 the height is 20 +
            // 18 + 12 = 50, or 74 with the options row.
            textHeight = Math.Max(textHeight, 20f);
            float height = textHeight + 18f + ExtraHeight;
            if (flag)
            {
                height += 24f;
            }
            base.Height = height;
        }

        private void UpdateOptions()
        {
            string textToSend;
            // Options count as shown only for Normal dialogs, whatever showOptions holds.
            bool flag = showOptions && IsNormalKind;
            // The toggle icon follows the state, and the height is recomputed before the row
            // visibility changes.
            optionsToggleButton.__x____xxx______x__xx = (flag ? _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__(DecodeResource("", ".¨H{¼\u0017;"), true) : _x__xxx_x_x__xxxx__xxx__._x__xx__xx__xxx_x_xx_x__(DecodeResource("ÏÊÌòÅß¬¢ý\u009E\u0084\u009B\u0084\u0082\u0092u\"Zw@OJE\u0013\u0006>&-\u000F\t\u001D[=ñøþïÛÉÚÚ\u0095²§·", "\u0015Ç±\r'ü÷³"), true));
            UpdateHeight();
            if (flag)
            {
                ((Widget)toggleBox).MarginTop = ((!global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) ? 8 : 1);
            }
            else
            {
                ((Widget)toggleBox).MarginTop = 7.0;
            }
            ((Widget)optionsBox).Visible = flag;
            // Bottom padding grows by OptionsRowHeight while the options show. It is set after a
            // short delay and only once.
            _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(10, delegate
            {
                ____x_x___x_xx__x_xxxxx_.__xx___x_x___x_x__xxx___ = (flag ? (OptionsRowHeight + TextBottomPadding) : TextBottomPadding);
                return false;
            });
            // Picks the placeholder by kind. When the options are shown, a separator and a second
            // text are appended.
            switch (kind)
            {
                case _xxx_x_xx__x__xxx____x_.Tag:
                    textToSend = _x__x__x_xx_x__x_x.GetText(DecodeResource("", "]h\u00919é"), 0, false);
                    break;
                case _xxx_x_xx__x__xxx____x_.Type:
                    textToSend = _x__x__x_xx_x__x_x.GetText(DecodeResource("", "},mo®"), 0, false);
                    break;
                default:
                    textToSend = _x__x__x_xx_x__x_x.GetText(DecodeResource("¥\u0081\u008E\u009A\u0092b\"PhDI[Si,$'>\u0008\u0013@!\u0014ìÿöðëèÌÙÞ", ""), 0, false);
                    break;
            }
            if (flag)
            {
                textToSend = textToSend + DecodeResource("I\u000CW", "\u0017Sá\u001Dp") + _x__x__x_xx_x__x_x.GetText(DecodeResource("", "<\u00844Ð\u0086wç$_"), 0, false);
            }
            // Assigned after PlaceholderDelay. Focus returns to the field immediately, because the
            // toggle button may hold it.
            _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(PlaceholderDelay, delegate
            {
                ____x_x___x_xx__x_xxxxx_._xxxxxx__xx________x____ = textToSend;
                return false;
            });
            ____x_x___x_xx__x_xxxxx_.SetFocus();
        }

        /// <summary>
        /// Focus goes to the text field when the base class calls this override.
        /// </summary>
        protected override void __x_x___x________xx___x_()
        {
            ____x_x___x_xx__x_xxxxx_.SetFocus();
        }

        /// <summary>
        /// Logger for failed type and tag creation in this dialog.
        /// </summary>
        private static readonly ILogger Logger = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeText("OJLrE_,\"}\u001E\u0004\u001B\u0004\u0002\u0012ô¥ÑëÅÆÚÐè«¥¤¿·\u0092©\u009D\u009Aoev", "<¦÷@\u0012ÊM8ö"));
    }
}
