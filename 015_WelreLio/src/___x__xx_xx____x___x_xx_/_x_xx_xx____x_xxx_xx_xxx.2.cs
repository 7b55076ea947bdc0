/*
 * An Xwt VBox editor, part of a partial class, that handles clicks and right-clicks on links
 * inside a note, builds cached preview text for linked thoughts, and rewrites a span of a stored
 * note line into a formatted link. The click handler checks the clicked address in a fixed order
 * and sends it to a menu, a navigation call, a message post, a field's method, or the address
 * opener. The preview method relies on the excerpt builder and keeps measured heights in a static
 * dictionary that all instances share, keyed by thought and size. The right-click method sets the
 * current thought, hyperlink id and resource, which the later menu actions read.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public partial class _x_xx_xx____x_xxx_xx_xxx : Xwt.VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        /// <summary>
        /// Handles a link click by testing the address in order: the resource prefix, a
        /// one-character prefix, the boolean on args, a combined check of a static helper, a
        /// setting and a non-null field, and finally the fallback of parsing it as a brain link.
        /// Only the first matching branch runs. Every branch except the throwing default of the
        /// resource switch reaches the last line, which marks args as handled.
        /// </summary>
        private void ___xx_xxx___xxx__x_xxx__(object sender, Ixlerio.__x_x__x__x_____xx_____._xxxxxxx_x_xx_xx_xx__ args)
        {
            // These start as Guid.Empty and are filled by reference only when the address is
            // parsed; branches that never parse leave them empty.
            Guid brainGuid = default;
            Guid thoughtGuid = default;
            Guid linkBrainGuid = default;
            Guid linkThoughtGuid = default;
            if (args._x_xxx_xx____xx__x_xx___.StartsWith(WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.__xx_xx__x____x_xx_x_xx._x___xxxx_xx_x_xx_x_x_))
            {
                // This property is reset to null before a new resource is built from the address;
                // the right-click path does the same reset before it builds its resource.
                this._x_x_x_x_xx___xx____x___.__xxx_xxxx_x___x_x___x_ = null;
                // The resource is parsed from the full address and carries the clicked thought
                // from args; its type field then picks the case below.
                this._xx_xxx__x_x__x_xxxxxx = new WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.__xx_xx__x____x_xx_x_xx(args._x_xxx_xx____xx__x_xx___)
                {
                    ___xxx__xx__x_x_x_x_xx_ = args.__xx_xxx____xxxxx_x_x__
                };
                // Only three resource types are handled; any other type reaches the default case,
                // which throws before args can be marked handled.
                switch (this._xx_xxx__x_x__x_xxxxxx._xxx_xxx___xx_x_xx__x_x)
                {
                    case WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.___x_xx__xxx__xx__xx____.BrainResouceType_BrainLink:
                        {
                            // Opens a fixed menu kind at the click coordinates from args, with no
                            // extra menu items.
                            this.________x__xxxxxx___xxx_(_x_xx_xx____x_xxx_xx_xxx._xxx____x_xxx__xxxxx_xx_.____x_xx__x__x_x_x__x_, args.___xxx__xxxxx_xx___xx_, args._xx_xx___x__x_xxx_____x, null);
                            break;
                        }
                    case WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.___x_xx__xxx__xx__xx____.BrainResouceType_NativeBrainLink:
                        {
                            // Starts from a setting; when it is off, the page lookup below can
                            // still turn it on.
                            bool openDefault = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xx_xx__x_xxxx_x__x_;
                            if (!openDefault)
                            {
                                // The resource's nullable id is read with .Value, so it must hold
                                // a value here or the language throws InvalidOperationException.
                                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_ entry = ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_).______xx__x_xxxx___xxx_(this._xx_xxx__x_x__x_xxxxxx._x_x___xxxxxxx_xxx_x_x_x.Value);
                                WelreLio._xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx page = this._________xx__x__x_x__xx_.__x_xx___x_x__xx____xx__(entry);
                                // The default opener is used only when the field's lookup returns
                                // default and the page is not one that the helper below accepts.
                                if (this._x_x_x_x_xx___xx____x___.__xxx_x__xx_xx___xxxx_xx(page, this._x_x_x_x_xx___xx____x___.___xxxxxxx_x____x_xxx___) == default && !this._x_x_xxxx____xx_xxx_xx(page))
                                {
                                    openDefault = true;
                                }
                            }
                            if (openDefault)
                            {
                                // Both posts send a new message built from the same argument to a
                                // service resolved by type; they differ only in that type
                                // parameter.
                                __xxx_x______xx_x__x____.__xx___xxx_x_xx_x_x__xx_<WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x._xxxxxx_x___x_________x_>()._xx_____x_x___x_xx______(new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_));
                                break;
                            }
                            __xxx_x______xx_x__x____.__xx___xxx_x_xx_x_x__xx_<WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x.__x_x__xx___xx__xxx_xxx_>()._xx_____x_x___x_xx______(new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_));
                            break;
                        }
                    case WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.___x_xx__xxx__xx__xx____.BrainResouceType_CalendarEvent:
                        {
                            // The calendar event is fetched through the resource's nullable id,
                            // which again must hold a value.
                            WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xx_x__x__x_x___x calendarEvent = ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_).__xx__x_x____xxxx_x_xxxx(this._xx_xxx__x_x__x_xxxxxx._x__x__x__xx_x_xxx____.Value).CalendarEvent;
                            _x_xxxxxxxxx______x_x__ onCalendarEventLinkClicked = __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__;
                            // With no listener registered nothing happens, yet the click is still
                            // marked handled.
                            if (onCalendarEventLinkClicked == null) break;
                            onCalendarEventLinkClicked._xxx_x___xxxxxxx_xxx__x_(calendarEvent);
                            break;
                        }
                    default:
                        {
                            // The message appends the resource type that fell through, so the
                            // failing value can be seen.
                            throw new Exception(____xx_xx_______x__xxx("#\u0013áóâüÃÓËÑ\u009C\u008D¥¥½¬³\u0084·\u0094ngpv{\u001C\r", "ê\u000E¹Ã\"") + this._xx_xxx__x_x__x_xxxxxx._xxx_xxx___xx_x_xx__x_x);
                        }
                }
            }
            else if (args._x_xxx_xx____xx__x_xx___.StartsWith(____xx_xx_______x__xxx("÷", "\u0014ûÂ\u0002aV\u00AD)\u000C\u00ADg%")))
            {
                // The first character of the address is the prefix marker; only the text after it
                // is passed on.
                this.____x__x_xxxx______x_xxx.____xxx_x_x___xxxxxxx___(args._x_xxx_xx____xx__x_xx___.Substring(1));
            }
            else if (args._xx_xxxxxx_____x_xxxxxx_)
            {
                // The parser returns the link type and fills the brain and thought ids by
                // reference.
                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xx__xx_____x__xxxx linkType = WelreLio._xx__x_x__xx_x___x_xx_.__xx__xx____xxxx_xx__x_.____xx__xx_xxxxx___xx_xx(args._x_xxx_xx____xx__x_xx___, ref brainGuid, ref thoughtGuid);
                switch (linkType)
                {
                    // A brain link selects its thought at once, passed as a one-element list with
                    // the flag true.
                    case WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xx__xx_____x__xxxx.BrainLinkType_Brain:
                        {
                            ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_).______xxxxxx_x_xx_x_x_x_._xxxxxx__x_x__x______(new List<Guid> { thoughtGuid }, true);
                            break;
                        }
                    case WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xx__xx_____x__xxxx.BrainLinkType_Thought:
                        {
                            // A thought link is followed only when its brain id equals the current
                            // brain's id; a link into another brain does nothing in this branch.
                            if (brainGuid == ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_).__x__xxx__xx_x_xx____)
                            {
                                ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_).______xxxxxx_x_xx_x_x_x_._xxxxxx__x_x__x______(new List<Guid> { thoughtGuid }, true);
                            }
                            break;
                        }
                    default:
                        {
                            // Any other link type goes to the opener with the flag true.
                            _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx(args._x_xxx_xx____xx__x_xx___, true);
                            break;
                        }
                }
            }
            else if (WelreLio._x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx.___xx_xxx__xx_xxxxx_xxx(args._x_xxx_xx____xx__x_xx___) && _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____x____xxx_xxx________ && this._x_x_x_x_xx___xx____x___ != null && !WelreLio._xx__x_x__xx_x___x_xx_._xxx_xxx__x_x_xx__xxxxx_.__xx______xxxx________x(args._x_xxx_xx____xx__x_xx___))
            {
                // The address is passed unchanged to the field that was just checked for null.
                this._x_x_x_x_xx___xx____x___._xxxx__x____x__xx___xxx(args._x_xxx_xx____xx__x_xx___);
            }
            else
            {
                // The fallback parses into separate ids, so the unused Guids above stay empty.
                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xx__xx_____x__xxxx linkType = WelreLio._xx__x_x__xx_x___x_xx_.__xx__xx____xxxx_xx__x_.____xx__xx_xxxxx___xx_xx(args._x_xxx_xx____xx__x_xx___, ref linkBrainGuid, ref linkThoughtGuid);
                Guid? selectedThought;
                selectedThought = null;
                switch (linkType)
                {
                    case WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xx__xx_____x__xxxx.BrainLinkType_Brain:
                        {
                            // For a brain link the parsed thought id is kept without checking
                            // which brain it belongs to.
                            selectedThought = linkThoughtGuid;
                            break;
                        }
                    case WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xx__xx_____x__xxxx.BrainLinkType_Thought:
                        {
                            // For a thought link the id is kept only when the link's brain matches
                            // the current brain, as in the flagged branch.
                            if (linkBrainGuid == ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_).__x__xxx__xx_x_xx____)
                            {
                                selectedThought = linkThoughtGuid;
                            }
                            break;
                        }
                }
                if (selectedThought.HasValue)
                {
                    // Stores the target thought together with the click coordinates from args
                    // before the address is opened, so later handling can use them.
                    this._x_x_x_xxxx____x_x_x_x_ = new _x_xx_xx____x_xxx_xx_xxx.____x_xx__x_xx__x_xxxx__(selectedThought.Value, args.___xxx__xxxxx_xx___xx_, args._xx_xx___x__x_xxx_____x);
                }
                // The address is opened whether or not a selection was stored.
                _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx(args._x_xxx_xx____xx__x_xx___, true);
            }
            // Marking the click handled keeps it from being processed again past this handler.
            args.__xxxxx_x_xxx__x___x___ = true;
        }
        /// <summary>
        /// Returns true only when all three hold: the client runs on macOS, a setting is on, and
        /// the page type is video, image or audio. Otherwise it returns false.
        /// </summary>
        private bool _x_x_xxxx____xx_xxx_xx(WelreLio._xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx page)
        {
            if (!WelreLio.Core.ClientInfo.IsMacOs
                || !_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xxx_xxxxxx__xxxx_x)
            {
                return false;
            }
            if (page.___x___x_x___x____xxxxx != WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.BrainPageType_video
                && page.___x___x_x___x____xxxxx != WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.BrainPageType_image
                && page.___x___x_x___x____xxxxx != WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.BrainPageType_audio)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns the preview text and its measured height. For thought G and size 12 the key is
        /// (G, 12). A missing or stale entry is measured and stored with the current UTC time, and
        /// updated is true. A fresh entry reuses its height, and updated is false.
        /// </summary>
        public string __xxxxx__x_x_xxx_xxxx_xx(Guid thoughtGuid, int size, out int height, out bool updated)
        {
            string text;
            // The text comes from a static helper applied to fixed strings with the size and the
            // thought id joined in.
            text = _xxxxxxxx_xx__x___xx_x__.___xxxx_xx_xxx_xxx___xxx._xxxx_x_xxx__x__x___x_x(____xx_xx_______x__xxx("/\u0007\u001B\u0013P", "\"O\u0013Üõ~Ò^\u0090") + size
 + ____xx_xx_______x__xxx("\u0093", "\u0093Vèëé") + thoughtGuid
 + ____xx_xx_______x__xxx("\u00134%5", "½\u009F\nÕ|Ì\u0005@Ô¡j"));
            int textLength;
            textLength = size;
            string excerpt;
            DateTime lastUpdateUTC;
            Tuple<DateTime, int> linkMetrics;
            // The excerpt also supplies lastUpdateUTC, which decides below whether the cached
            // height is still current.
            excerpt = this._x_xx_______x____xx_x_xx(thoughtGuid, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.BrainPageExcerptType_Regular, out lastUpdateUTC);
            Tuple<Guid, int> key;
            key = new Tuple<Guid, int>(thoughtGuid, size);
            // An entry counts as stale when the thought changed after it was measured. For
            // example, an entry stored at 10:00 is measured again if lastUpdateUTC is 10:05.
            if (!____x_x_x_x___x_xxx_x_x.TryGetValue(key, out linkMetrics) || linkMetrics.Item1 < lastUpdateUTC)
            {
                // Measures with fixed values of 10, 216 and a line factor of 1.2; the measured
                // height comes back through the out parameter.
                this.____xxx_xxx_xx_xxx__x_xx(excerpt, this._________xx__x__x_x__xx_.__x__xx__x_x__xx____x__(thoughtGuid), text, size, textLength, 10, 216, out height, 1.2f, this._x__x_xx__xxx_xxxx_x_xx_());
                linkMetrics = new Tuple<DateTime, int>(DateTime.UtcNow, height);
                ____x_x_x_x___x_xxx_x_x[key] = linkMetrics;
                updated = true;
            }
            else
            {
                updated = false;
            }
            // In both paths the returned height is read from the cache entry; after a miss this is
            // the value just measured.
            height = linkMetrics.Item2;
            return text;
        }
        /// <summary>
        /// Empties the shared static cache for every instance, so the next preview call for any key
        /// measures again.
        /// </summary>
        public static void __xx__xxx_xxx__xx___x()
        {
            ____x_x_x_x___x_xxx_x_x.Clear();
        }
        /// <summary>
        /// Builds the excerpt in a fixed order: an optional prefix, an optional suffix, the brain
        /// name with a separator, then the body. The body is cut to a maximum line count and its
        /// ending is normalised.
        /// </summary>
        public string _x_xx_______x____xx_x_xx(Guid thoughtGuid, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ excerptType, out DateTime lastUpdateUTC)
        {
            string bodyText;
            int lineCount;
            string prefixStr;
            string suffixStr;
            string brainName;
            string selectedBrainName;
            // lastUpdateUTC comes straight from this fetch and is returned to the caller
            // unchanged.
            bodyText = ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_).__xxx_xx___x___x_xx__x_(thoughtGuid, excerptType, out selectedBrainName, out lastUpdateUTC, false);
            lineCount = 0;
            // Counts newlines and cuts the body just after the 101st one. A body of 150 lines is
            // reduced to its first 101 lines, each ending in a newline. The loop stops one
            // character before the end.
            for (int i = 0; i < bodyText.Length - 1; i++)
            {
                if (bodyText[i] == '\n')
                {
                    lineCount++;
                    if (lineCount > 100)
                    {
                        bodyText = bodyText.Remove(i + 1);
                        break;
                    }
                }
            }
            prefixStr = "";
            // The prefix is added only when this flag is set.
            if (this._xx_xxxxxxxxxx_xxxx_xxx_)
            {
                prefixStr = this.________x____x.___xx_xxxx___x_xxxxx_xx(thoughtGuid, excerptType) + ____xx_xx_______x__xxx("Ó", "");
            }
            suffixStr = "";
            // The suffix needs both the flag and a non-empty value from the field for this thought
            // and excerpt type.
            if (this._x______x_xxxxxxx___xx && !string.IsNullOrEmpty(((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_)._xxxx__x_x__x_____x__(thoughtGuid, excerptType)))
            {
                suffixStr = this.________x____x.__xx____x___xx_xx_x_xxxx(thoughtGuid, excerptType) + ____xx_xx_______x__xxx("é", "");
            }
            brainName = this.________x____x.______x___xx_xx_xxxxx__x(thoughtGuid, excerptType);
            // The separator is added only to a non-empty name, so an empty name adds nothing to
            // the result.
            if (brainName.Length > 0)
            {
                brainName += ____xx_xx_______x__xxx("Ä", ",¬\u008Ffn\r\u009EuüX");
            }
            // Ending normalisation: if the body ends with this two-character sequence, one
            // character is dropped. Otherwise a fixed character is added unless the body already
            // ends with the other marker.
            if (bodyText.EndsWith(____xx_xx_______x__xxx("\r\u0004", "")))
            {
                bodyText = bodyText.Remove(bodyText.Length - 1);
            }
            else if (!bodyText.EndsWith(____xx_xx_______x__xxx("â", "*Wúl7q\rDtb\u007F\u0094\u000F")))
            {
                bodyText += ____xx_xx_______x__xxx("\u0098", "");
            }
            return prefixStr
             + suffixStr
             + brainName
             + bodyText;
        }
        /// <summary>
        /// Set by the right-click method from the clicked thought; the setter is private, so only
        /// this class can change it.
        /// </summary>
        public Ixlerio.__x_x__x__x_____xx_____._xx_x__x__xx_____xxxx_x ___xxx_x_x__x__x____xx__ { get; private set; }
        /// <summary>
        /// Null unless the last click or right-click had an address or description starting with
        /// the resource prefix.
        /// </summary>
        public WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.__xx_xx__x____x_xx_x_xx _xx_xxx__x_x__x_xxxxxx { get; set; }
        /// <summary>
        /// Opens the context menu for a right-clicked thought link at x, y. The menu kind depends
        /// on whether the call below returns true, then on the resource type when one was built,
        /// and otherwise falls back to a plain kind.
        /// </summary>
        public void _xxx__xx_xxxx_xx_x__x_(float x, float y, Ixlerio.____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ thought)
        {
            this._x__x__xx_x__x_xx_xx_xxx = thought;
            this.___xxx_x_x__x__x____xx__ = this.____x__x_xxxx______x_xxx._x_x_x___xxxx__xx__x(thought);
            // Cleared first so a resource left from an earlier click cannot drive this menu.
            this._xx_xxx__x_x__x_xxxxxx = null;
            string customDescription;
            string label;
            Ixlerio.____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ linkedThought;
            Ixlerio.____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ mirrorLink;
            bool isSelectable;
            this.____x__x_xxxx______x_xxx.___xxx___x______x___xx(thought, out label, out customDescription, out linkedThought, out mirrorLink, out isSelectable);
            // A resource is built only when the description exists and starts with the prefix;
            // otherwise it stays null.
            if (customDescription != null && customDescription.StartsWith(WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.__xx_xx__x____x_xx_x_xx._x___xxxx_xx_x_xx_x_x_))
            {
                this._x_x_x_x_xx___xx____x___.__xxx_xxxx_x___x_x___x_ = null;
                this._xx_xxx__x_x__x_xxxxxx = new WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.__xx_xx__x____x_xx_x_xx(customDescription)
                {
                    ___xxx__xx__x_x_x_x_xx_ = thought
                };
            }
            // When this check returns false, the menu kind is chosen by where the thought falls
            // between two mirror links.
            if (!this._x_x__xx__xxxxxxx_xx_xx.____xx_x____xxxxxx_x__(this._x__x__xx_x__x_xx_xx_xxx, this._x__x__xx_x__x_xx_xx_xxx, false, false))
            {
                Ixlerio.____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ sourceBrainMirrorLink;
                // The range uses sourceBrainMirrorLink from this call and
                // destinationBrainMirrorLink from the next; mirrorLink is written by both calls.
                this._x_x__xx__xxxxxxx_xx_xx._x__xxxxx__xxx_x_x__xxx(this.__x_xx_xx_x_xx___xxxx_x_, false, out sourceBrainMirrorLink, out mirrorLink);
                Ixlerio.____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ destinationBrainMirrorLink;
                this._x_x__xx__xxxxxxx_xx_xx._x__xxxxx__xxx_x_x__xxx(this.__xxxxx__x__xxxx_x__xxx, false, out mirrorLink, out destinationBrainMirrorLink);
                List<Xwt.MenuItem> menuItems;
                menuItems = __xxx_x______xx_x__x____.__x___x__xx_x_x_x__x__x_(thought, this.____x__x_xxxx______x_xxx);
                // The bounds are inclusive: a thought equal to either mirror link gets the first
                // menu kind.
                if (this._x__x__xx_x__x_xx_xx_xxx >= sourceBrainMirrorLink && this._x__x__xx_x__x_xx_xx_xxx <= destinationBrainMirrorLink)
                {
                    this.________x__xxxxxx___xxx_(_x_xx_xx____x_xxx_xx_xxx._xxx____x_xxx__xxxxx_xx_._xxxx_x_______x__xx_x__, x, y, menuItems);
                }
                else
                {
                    this.________x__xxxxxx___xxx_(_x_xx_xx____x_xxx_xx_xxx._xxx____x_xxx__xxxxx_xx_.____xx___x_xxx_xx_xxx_xx, x, y, menuItems);
                }
            }
            else if (this._xx_xxx__x_x__x_xxxxxx != null)
            {
                if (this._xx_xxx__x_x__x_xxxxxx._xxx_xxx___xx_x_xx__x_x == WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.___x_xx__xxx__xx__xx____.BrainResouceType_NativeBrainLink)
                {
                    // A native brain link calls this static method with null and false and opens
                    // no menu here.
                    __xxx_x______xx_x__x____._xxx___x__x___x__x__x_x(null, false);
                }
                else if (this._xx_xxx__x_x__x_xxxxxx._xxx_xxx___xx_x_xx__x_x == WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.___x_xx__xxx__xx__xx____.BrainResouceType_CalendarEvent)
                {
                    // The calendar id is stored on the listener's nested property before the menu
                    // opens, so the menu's actions can read it.
                    __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__.__x__x__xx__xx___x_x__x_._x_xx____xx_xxxx_xx_xxx_.___xx__x_x_xx_x__x_x_x__ = this._xx_xxx__x_x__x_xxxxxx._x__x__x__xx_x_xxx____;
                    this.________x__xxxxxx___xxx_(_x_xx_xx____x_xxx_xx_xxx._xxx____x_xxx__xxxxx_xx_._x___xx_x___xx__x__xxxx_, x, y, null);
                }
                else if (this._xx_xxx__x_x__x_xxxxxx._xxx_xxx___xx_x_xx__x_x == WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.___x_xx__xxx__xx__xx____.BrainResouceType_BrainLink)
                {
                    this.________x__xxxxxx___xxx_(_x_xx_xx____x_xxx_xx_xxx._xxx____x_xxx__xxxxx_xx_.____x_xx__x__x_x_x__x_, x, y, null);
                }
            }
            else
            {
                // With no resource, a fixed menu kind opens with no extra items.
                this.________x__xxxxxx___xxx_(_x_xx_xx____x_xxx_xx_xxx._xxx____x_xxx__xxxxx_xx_.___xx__xx_xx__xx__xxxxxx, x, y, null);
            }
        }
        /// <summary>
        /// Only hyperlinks of this subtype are stored and open a menu; any other kind is ignored.
        /// </summary>
        public void ___x_x____x___xx____xxx(float x, float y, Ixlerio.__x_x__x__x_____xx_____._xx_xx_xx_x_x_x___x_x_x hyperlink)
        {
            if (hyperlink is Ixlerio.__x_x__x__x_____xx_____._xx___xx_xxx___xx_xxxx)
            {
                this.__x_x__xxxx__________x__ = hyperlink;
                this.________x__xxxxxx___xxx_(_x_xx_xx____x_xxx_xx_xxx._xxx____x_xxx__xxxxx_xx_._x_xx_xxx_x_xxxxxxxx_xxx, x, y, null);
            }
        }
        /// <summary>
        /// Each call flips the boolean property on this field.
        /// </summary>
        public void _x___xxx_x_x__xx_x__xx__(float x, float y, Ixlerio.__x_x__x__x_____xx_____._xx_xx_xx_x_x_x___x_x_x hyperlink)
        {
            this._x_xx____x____xxx_x____x.__xx_x_xx__xxx_xxx_____x = !this._x_xx____x____xxx_x____x.__xx_x_xx__xxx_xxx_____x;
        }
        /// <summary>
        /// Rewrites one span of a stored note into formatted link text. The resource parts give, in
        /// order, the linked thought, the note node, the line index, start, length, and a timestamp
        /// in ticks.
        /// </summary>
        private void _xxx_x_xx___x___xx__x_(WelreLio.___x___________xx_x_xx._xx____xx__xx_x_xx__xx__.__xx_xx__x____x_xx_x_xx resource)
        {
            // The parts are parsed by position, so a malformed part makes Parse throw
            // FormatException, and having fewer than six parts throws on indexing.
            Guid linkedThoughtGuid = Guid.Parse(resource.__xx_x_x__xxx_xxxx___x[0]);
            Guid plainNode = Guid.Parse(resource.__xx_x_x__xxx_xxxx___x[1]);
            int lineIndex = int.Parse(resource.__xx_x_x__xxx_xxxx___x[2]);
            int start = int.Parse(resource.__xx_x_x__xxx_xxxx___x[3]);
            int length = int.Parse(resource.__xx_x_x__xxx_xxxx___x[4]);
            DateTime cacheUTC = new DateTime(long.Parse(resource.__xx_x_x__xxx_xxxx___x[5]));
            string content;
            string brainName;
            DateTime entryUTC;
            // Reads the note's regular excerpt together with its current last-update time.
            content = ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_).__xxx_xx___x___x_xx__x_(plainNode, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.BrainPageExcerptType_Regular, out brainName, out entryUTC, false);
            // The rewrite runs only when the stored timestamp equals the note's last-update time,
            // so the offsets apply to the same text they were taken from.
            if (cacheUTC == entryUTC)
            {
                string[] lines = content.Split('\n');
                WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ node;
                // The path placed in the link is computed from the linked thought's node.
                node = ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_).___xx_xxx___xx_______xxx(linkedThoughtGuid).Thought;
                string plainPath;
                plainPath = this._xx__x_xx__xx_x__x__x__(node);
                string plainLine;
                plainLine = lines[lineIndex];
                string targetText;
                // Example: with line "see the note here", start 4 and length 8, targetText is "the
                // note", leftText is "see " and rightText is " here".
                targetText = plainLine.Substring(start, length);
                string formattedResult;
                // The target text and the path are wrapped in fixed strings to form the
                // replacement.
                formattedResult = ____xx_xx_______x__xxx("h", "") + targetText + ____xx_xx_______x__xxx("\u001Eb", "Q\u000B¥AWA") + plainPath + ____xx_xx_______x__xxx(")", "\u0013¬aÞ");
                string leftText;
                leftText = plainLine.Remove(start);
                string rightText;
                rightText = plainLine.Substring(start + length);
                plainLine = leftText + formattedResult + rightText;
                lines[lineIndex] = plainLine;
                // The lines are joined back with a fixed separator before the note is saved in
                // multi format.
                content = String.Join(____xx_xx_______x__xxx("Ç", "¸RýÄ^h¬¤b"), lines);
                ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_)._xx_xx_xx__x___xxxxxx_x(plainNode, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.BrainPageExcerptType_Regular, content, false, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx__x___xx_x_.BrainPageFormatType_Multi);
                // Called after saving, with the two fields, so the editor refreshes from the
                // stored content.
                this.___x_xx__x__xxx__x__x_(this.__xx_x__xx___xxx__x_x___, this._xxx_x_xxxxx___xxxxx_x_x, false);
            }
            else
            {
                // When the timestamps differ nothing is changed: the note id is logged with code
                // 1128, and then a localised title and description are shown.
                _x___x_xx_xxxxxx___xxx__._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(____xx_xx_______x__xxx("", "") + plainNode + ____xx_xx_______x__xxx("", "\tæ2®t 6\u009A¶"), Array.Empty<object>()), 1128);
                string contentTitle;
                contentTitle = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(____xx_xx_______x__xxx("ó«¿·ª¥\u0083\u0087\u0081\u0093v%QxNIAAp*$:\u0015:\u0008\u0019\u001D\u0014ìÇÿãûèÃ×Ó§¡ª²", ""), 0, false);
                string contentDescription;
                contentDescription = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(____xx_xx_______x__xxx("ñ©¹±¨§\u008D\u0099\u0083\u0091t#WzLG_Cr,\"8\u0017\u0004\u0006\u001B\u001F\u0012êÅýíÅêÁÑÕ¥£´¼", "Ûî¼87\u0004l@"), 1, false);
                _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx.___xx_x_xxx_____xxx____x(contentTitle, contentDescription);
            }
        }
        /// <summary>
        /// Forwards the value from args, with the two fields, only when the flag is set or the
        /// current page type is image.
        /// </summary>
        private void _xx_xx_xx___xxx_____x__(object sender, Ixlerio.__x_x__x__x_____xx_____._x_xx__x__xx_xx_x__x_x_ args)
        {
            if (this.__x_xxxx_xx_x_xx__x || this._x__xx_xxx__x_xxxx_xxx_x.___x___x_x___x____xxxxx == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.BrainPageType_image)
            {
                ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)this._________xx__x__x_x__xx_)._x_x__xxx__xxxx_xxxxxxx(args._x______xxxx_x____x___, this.__xx_x__xx___xxx__x_x___, this._xxx_x_xxxxx___xxxxx_x_x);
            }
        }
    }
}
