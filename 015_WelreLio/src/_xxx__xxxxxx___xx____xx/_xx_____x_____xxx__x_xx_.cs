/*
 * A vertical panel lets the user set up reports, save them as named tags, load them back, and
 * delete them. Each filter property checks for a real change, moves its combo box to match, and
 * then re-lays out the panel or refreshes it. Saving collects every filter into one settings
 * object, which is handed to the brain object as a tag. Loading reads that object back as JSON
 * from the first line of the report's stream. A shared modified flag is set by layout and filter
 * changes and cleared after a save or a load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using WelreLio.___xx_xxx__xxxx_xx_xx.__x_x_x__xx_x_xx__xx;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx.__xx____xx_xx_x_xx_xxxxxx;
using WelreLio.lang.AAAA_agg.AAA.AAAA_b_;
using WelreLio.lang.AAA.__x_xx___x___xxx_xx_xx;
using Xwt;
using _xxx_x_x_xxx_xxxxxxxx_x_ = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._xxx__xxxxxx___xx____xx;

    public partial class _xx_____x_____xxx__x_xx_ : VBox
    {
        /// <summary>
        /// Divides the scroll view's on-screen height in the bounds handler to give the row count.
        /// </summary>
        private const int _____xxxxx__x___x___x_xx = 20;
        private const int __x_xx_xx_x__xxxx_x__ = 200;
        private const float ___x___x_x____x_x_____xx = 0.5f;
        private const int __x___x_x_xx_x_xxxxx_xxx = 60;

        private Xwt.Drawing.Color
        __xxx__x_x_x_xxxxxxx___x,
        __xx_xx_xxxx__x_xxxxxx_x,
        _______xxx_____x_____x,
        _____x__xx____xx____x__,
        _x_xxx_x_x__xxxxxxxx_x__;

        private bool __x_xxxxx_xx_x_x__xx___x = false;
        private const int ________x_xx___xxx_xx = 300;
        private bool ___x___xx_xx_xx__xx_xx__ = false;
        private Thread ___xx__x_x___x_xx_x__x_x;
        private bool __xx__x___x_x____xx_xxx = false;
        private __x_xxxx_x__xxx_xx_ _x_xxxxxxx_x_x_____xxx__;
        private _xx__x_xx__xxxx_xxx___x_ _x__x_xxx_xxx_x__xx__x;
        private Guid __x_xxx_x__x_____x_x_;

        private ComboBox _x__xx_xx_x___x___xxx;
        private ComboBox ____xxx___xx____xxxxxxx;
        private ComboBox ___xxx_xx________x_;
        private Button _xx________xx_xxxxx_____;
        private Button __xxx__x_x_xxxx_x_x____x;
        private Button _xxx_xx_x_xx_xx_x_____;
        private DateTime __xx___xxx__xx_xx_x___xx;
        private DateTime ___xxxx_x___xx__xx_x_xxx;
        private _xxx_x_x_xxx_xxxxxxxx_x_._xx_____x___xx_xxx___xx_ __x_xx_____x_xxx____x_x_;
        private _x__x_x__xxxxxxx_xx___x __xx___x___x__x_x;
        private List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_> __x__xxxx_x_x_xxxx_____;
        private _x__xxx___x_xx_xxx___x __xx__x____x__x___xxx___;
        private _xxxx_x_x__xxxx_x__xxxxx _x_xx__x_x_xx_xx_x__xxx;
        private __xx__x___x_xx_x_xx_xxxx _xx__x_xx______x__x_xxx;
        private ComboBox __x_xxxx___xx____x____x_;
        private TextEntry __x_xxx_x__xx_xx___x_x;
        private TextEntry __x_x_xx___xxxx__x___x__;
        private TextEntry _xxxxx_xxxx_____x_xx_x_x;
        private HBox _x____x__x___x____x_xxx;
        private HBox ____xxxx_x_xx_x_____xxx;
        private HBox ____xxx___x_xxxx_xxxx__;
        private HBox _x___x_xxx__xxxxxx__xx_x;
        private HBox ____x__xx__x__xx_xxx_x__;
        private HBox _x_x_x__xxxx__________xx;
        private HBox ___x_xx_x_xx__x___xxxxx_;
        private HBox _xxx_x___x_xxxxxx_xx_x;
        private HBox _x__x_x____xx_x_x_xx__xx;
        private VBox _x_x_x_xx__x_xx___x___xx;
        private ScrollView _____xx_xxx__xxx___xx_x_;
        private int _x______x____xxx_x_x_x__;
        private int _____x_x___xxxx__x__xx_;
        private bool __x________x__xx_xxx__x_;
        private int _xxxx__x_xxxx__x__x_xxxx;
        private int __________x__xxxxxxx_xxx;
        private Label ___x___x_xx____xx_xxxx_;
        private _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_ _x_____xx__xx_xxx_xx____;

        public const int _____xxx_x__x_x_x_x_xxx = 64;

        /// <summary>
        /// The report currently loaded or last saved. Save and load set it; deleting that report or
        /// switching to export mode clears it to null.
        /// </summary>
        public _x__xx_x_x_xx_x_x____xxx ___x_x___xx_x_x__x____x { get; private set; }

        /// <summary>
        /// XORs each character with (seed + i*7) % 255, where seed is the sum of the key's first
        /// four characters, so the key needs at least four characters. For example, key characters
        /// summing to 394 give mask 139 at i=0 and 146 at i=1. Applying it twice with the same key
        /// returns the input.
        /// </summary>
        private static string ___x___x_xxx____x_x__x(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Exposes the modified flag: layout, sort-order and access-type changes set it, and a save
        /// or a load clears it.
        /// </summary>
        public bool _x_xxx__xx__x_x____xxx_x { get => ___x___xx_xx_xx__xx_xx__; }

        public _xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_ _____xxx___xxx_x_xxxx___
        {
            get
            {
                return __xx_xxxxx___x______x__;
            }
            // The equality guard stops repeated layout passes. Combo index is enum value minus
            // one, so enum value 1 selects the first item. The index is written only if it
            // differs, which avoids re-raising the combo's change event.
            private set
            {
                if (__xx_xxxxx___x______x__ == value)
                    return;

                __xx_xxxxx___x______x__ = value;
                if (__x_xxxx___xx____x____x_.SelectedIndex != (int)__xx_xxxxx___x______x__ - 1)
                    __x_xxxx___xx____x____x_.SelectedIndex = (int)__xx_xxxxx___x______x__ - 1;

                _xx____x__x___xx_x__x__x();
            }
        }
        public _xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ _xx_x_xxx_x_xx__xxxxxxxx
        {
            get
            {
                return _x___x__x__xxxx__x__x___;
            }
            // Also writes the value to the shared static setting that seeds this field for new
            // instances, so the sort order carries over between panels.
            private set
            {
                if (_x___x__x__xxxx__x__x___ == value)
                    return;

                _x___x__x__xxxx__x__x___ = value;

                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x___x_xx___xx____x_ = _x___x__x__xxxx__x__x___;

                ___x___xx_xx_xx__xx_xx__ = true;

                if (____xxx___xx____xxxxxxx.SelectedIndex != (int)_x___x__x__xxxx__x__x___ - 1)
                    ____xxx___xx____xxxxxxx.SelectedIndex = (int)_x___x__x__xxxx__x__x___ - 1;

                _xx__xxxxxxxxxx___x_x___(null, null);
            }
        }
        public _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_ _x_xxx_xxxxxxxxx__x__x_x
        {
            get
            {
                return _x_____xx__xx_xxx_xx____;
            }
            // The layout call also sets the modified flag and triggers a refresh, so this setter
            // needs neither step itself.
            private set
            {
                if (_x_____xx__xx_xxx_xx____ == value)
                    return;

                _x_____xx__xx_xxx_xx____ = value;

                if (_x__xx_xx_x___x___xxx.SelectedIndex != (int)_x_____xx__xx_xxx_xx____ - 1)
                    _x__xx_xx_x___x___xxx.SelectedIndex = (int)_x_____xx__xx_xxx_xx____ - 1;

                _xx____x__x___xx_x__x__x();
            }
        }
        public _xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x ___xx______x__xx__xxx_x_
        {
            get
            {
                return __xx_x____xxxxxx_x_x_x_x;
            }
            private set
            {
                if (__xx_x____xxxxxx_x_x_x_x == value)
                    return;

                __xx_x____xxxxxx_x_x_x_x = value;

                ___x___xx_xx_xx__xx_xx__ = true;

                if (___xxx_xx________x_.SelectedIndex != (int)__xx_x____xxxxxx_x_x_x_x - 1)
                    ___xxx_xx________x_.SelectedIndex = (int)__xx_x____xxxxxx_x_x_x_x - 1;

                _xx__xxxxxxxxxx___x_x___(null, null);
            }
        }

        /// <summary>
        /// Asks for a name, then saves the current settings under it and overwrites any report that
        /// already has that name.
        /// </summary>
        public void _xxxx_______xx_xx_x_x__x()
        {
            string tagName = null;

            // The callback stores the entered text in tagName, which is checked once the dialog
            // call returns.
            var dialog = new _x_xxx_____x_x_x__x____x(
                _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("", "µû;ó"), 0, false),
                _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("", "t\u0089£4\\¡\u0014 "), 0, false),
                null,
                40,
                text => tagName = text,
                false);
            dialog._x__x_____x_x_xx_xxxx__x(______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_);

            // A blank or whitespace name cancels without saving.
            if (!string.IsNullOrWhiteSpace(tagName))
            {
                var tags = ((_x_x___xxxxx_x_x___x_xxx)_x__x_xxx_xxx_x__xx__x)._xxxx_x_xx______x_x___();
                // SingleOrDefault throws if two tags share the name and gives null if none does.
                var report = _x__x_xxx_xxx_x__xx__x._x_x____xxxx__xx___x__x(tags.SingleOrDefault(tag => tag.Name == tagName));
                if (report is not null)
                {
                    // Asks for confirmation only when the existing report is not the current one,
                    // compared by ID. Re-saving the current report overwrites it silently.
                    if (___x_x___xx_x_x__x____x is null || report._xx____x__x__x____x__x_ != ___x_x___xx_x_x__x____x._xx____x__x__x____x__x_)
                    {
                        var yes = _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("", "Q\u009C¹x\u0081l"), 0, false);
                        if (__x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._xxxxx__xx_xxx___xxx__(
                                _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("", "R3çM\u000C¥£\u0004ñË\u0011"), 0, false),
                                _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("E{UCANo\u000793/\u0013\u0019\u001B\råÄáûúÊØÜÙË¯¢º", "g7¾¹`iU!áë\u000F/\\"), new[] { report._x_x__xx__x___x_x__xx_xx }),
                                new[] { yes, _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("OaoVF^\u0019}$\"0?\r", "Ò\u001BG×A"), 0, false) }) != yes)
                            return;
                    }

                    // The old report is deleted without a second prompt, because the user has
                    // already agreed.
                    __xx_xx__xxx_xxx_xxxx_x_(report, false);
                }

                _xx____xxxx_x_x__x_x_x_(tagName, false);
            }
        }

        /// <summary>
        /// Throws on a blank name. With deleteCurrent, the current report is removed first, so the
        /// save replaces it instead of adding a second one.
        /// </summary>
        public void _xx____xxxx_x_x__x_x_x_(string name, bool deleteCurrent)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new Exception(___x___x_xxx____x_x__x("ElzuM]\u0010D_3)s(\u0004\u0018\0\u0004\t¤üûíÈÈÛÁ\u009C¢ê¿¹²\u0083", "ҀԮҴӺ԰һӃֹѡֶѠԭօ"));

            if (deleteCurrent)
                __xx_xx__xxx_xxx_xxxx_x_(___x_x___xx_x_x__x____x, false);

            // Snapshot of every filter and text field. Loading reads back the same fields.
            var settings = new _xxx_x_x_xxx_xxxxxxxx_x_.______xx_xx__x__x_xxxx_x(name)
            {
                ReportType = _x_xxx_xxxxxxxxx__x__x_x,
                ReportSortOrder = _xx_x_xxx_x_xx__xxxxxxxx,
                ReportThoughtAccessType = ___xx______x__xx__xxx_x_,
                SelectedTypes = __x____xxxxx__xx_x___,
                WithTags = _xx__x__x_x_x_xx__xx_x_,
                WithoutTags = __xxxxx_xx_xxx_xxxx__xxx,
                StartTime = __xx___xxx__xx_xx_x___xx,
                EndTime = ___xxxx_x___xx__xx_x_xxx,
                TimeFilterType = __x_xx_____x_xxx____x_x_,
                AttachmentFilter = _____xxx___xxx_x_xxxx___,
                AttachmentsQueryTextEntry = __x__xxxxx_xx_xxxx_xxx_,
                AttachmentsSizeTextEntry = _x_x_x___________x_x__xx,
                SearchFilterTextEntry = _xx__xxxx_xx_xxxx_xxxx_x
            };

            var tag = ((_x_x___xxxxx_x_x___x_xxx)_x__x_xxx_xxx_x__xx__x)._xxx_xxx_____x_xxxxxx_(settings, false);

            // Makes the newly saved report current, so a later overwrite check treats it as the
            // same report.
            ___x_x___xx_x_x__x____x = _x__x_xxx_xxx_x__xx__x._x_x____xxxx__xx___x__x(tag);

            ___x___xx_xx_xx__xx_xx__ = false;
        }
        public void ___x_x_xx____x__x__xx_x_(_x__xx_x_x_xx_x_x____xxx report)
        {
            ___x_x___xx_x_x__x____x = report;

            string line = string.Empty;
            // Only the first line is read. An empty stream throws before any state changes.
            using (var reader = new StreamReader(report._x_xx_xx_x__xxxx__xxx___))
                if ((line = reader.ReadLine()) == null)
                    throw new Exception(___x___x_xxx____x_x__x("XtCMbRN*>'`A\u000B\u000E\u0018]êäæ¹ÒÂÏÑ\u009C·¢´øµ\u0095\u0082\u009AÛec}}", "Áð#>~"));

            // The first line must be the JSON form of the settings object written at save time.
            var settings = JsonConvert.DeserializeObject<_xxx_x_x_xxx_xxxxxxxx_x_.______xx_xx__x__x_xxxx_x>(line);

            // This flag stays true while the setters below run, each of which may trigger layout
            // or a refresh, and is cleared before the single explicit refresh at the end.
            __x________x__xx_xxx__x_ = true;
            _x_xxx_xxxxxxxxx__x__x_x = settings.ReportType;
            _xx_x_xxx_x_xx__xxxxxxxx = settings.ReportSortOrder;
            ___xx______x__xx__xxx_x_ = settings.ReportThoughtAccessType;
            __x____xxxxx__xx_x___ = settings.SelectedTypes;
            _xx__xx__x____xx__();
            _xx__x__x_x_x_xx__xx_x_ = settings.WithTags;
            __xxxxx_xx_xxx_xxxx__xxx = settings.WithoutTags;
            _x_xx_xx____x__x_____xx();
            __xx___xxx__xx_xx_x___xx = settings.StartTime;
            ___xxxx_x___xx__xx_x_xxx = settings.EndTime;
            __x_xx_____x_xxx____x_x_ = settings.TimeFilterType;
            __xxx_x___xxxx___x__xxxx();
            _____xxx___xxx_x_xxxx___ = settings.AttachmentFilter;
            __x__xxxxx_xx_xxxx_xxx_ = settings.AttachmentsQueryTextEntry;
            // Text entries are set by hand, because these backing strings are plain fields with no
            // setter logic.
            __x_xxx_x__xx_xx___x_x.Text = __x__xxxxx_xx_xxxx_xxx_;
            _x_x_x___________x_x__xx = settings.AttachmentsSizeTextEntry;
            __x_x_xx___xxxx__x___x__.Text = _x_x_x___________x_x__xx;
            _xx__xxxx_xx_xxxx_xxxx_x = settings.SearchFilterTextEntry;
            _xxxxx_xxxx_____x_xx_x_x.Text = _xx__xxxx_xx_xxxx_xxxx_x;
            __x________x__xx_xxx__x_ = false;
            _xx__xxxxxxxxxx___x_x___(null, null);

            // Cleared last, because the setters above set the modified flag again while restoring.
            ___x___xx_xx_xx__xx_xx__ = false;
        }

        /// <summary>
        /// With confirm false, it deletes at once; that path is used when overwriting or replacing.
        /// Deletion goes through the brain object by report ID.
        /// </summary>
        public void __xx_xx__xxx_xxx_xxxx_x_(_x__xx_x_x_xx_x_x____xxx report, bool confirm)
        {
            if (confirm)
            {
                var yes = _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("ÊúâéËÅ\u009Cý¥««¡¹", "Ç\u001F©÷s"), 0, false);
                if (__x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._xxxxx__xx_xxx___xxx__(
                        _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("·\u0089p\u007F}w\u000EcKYY7/", "©i\u0006ÜÏ0"), 0, false),
                        _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("(äøàäé\u008Aï×Õ¥³«\u0096³\u008D\u008C\u0098\u008Amfz|sM", "\u0003ZÜ@ì\u0087å(7"), new[] { report._x_x__xx__x___x_x__xx_xx }),
                        new[] { yes, _xx___x_xx__x__xx_xxxxx_.GetText(___x___x_xxx____x_x__x("ÀüäãñË\u0082ðÛ¯«ªº", "ӠӂҖșҨٸڪٴџמ"), 0, false) }) != yes)
                    return;
            }
            ((_x_x___xxxxx_x_x___x_xxx)_x__x_xxx_xxx_x__xx__x)._x_xx__x_x__xx_x__(report._xx____x__x__x____x__x_, true);
            // Clears the current report only if the deleted one matches by ID, so deleting some
            // other report keeps the current selection.
            if (___x_x___xx_x_x__x____x is not null && ___x_x___xx_x_x__x____x._xx____x__x__x____x__x_ == report._xx____x__x__x____x__x_)
                ___x_x___xx_x_x__x____x = null;
        }

        /// <summary>
        /// The report-type setter returns early when the value is unchanged. When the panel is
        /// already in export mode, this call would then do nothing, so it refreshes directly
        /// instead.
        /// </summary>
        public void __x__xx__xxx___x______x_()
        {
            if (_x_xxx_xxxxxxxxx__x__x_x == _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.ReportExport)
            {
                _xx__xxxxxxxxxx___x_x___(null, null);
                return;
            }

            // Switching to export mode detaches the current report, so a later save creates a new
            // one.
            ___x_x___xx_x_x__x____x = null;
            _x_xxx_xxxxxxxxx__x__x_x = _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.ReportExport;
        }

        /// <summary>
        /// Sets box visibility from the report type and attachment filter. For example, BuildReport
        /// with BuildImageReportQuery shows the boxes at 309, 310 and 313 and hides those at 311
        /// and 312.
        /// </summary>
        private void _xx____x__x___xx_x__x__x()
        {
            _x___x_xxx__xxxxxx__xx_x.Visible = _x_xxx_xxxxxxxxx__x__x_x != _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.ReportView;
            _x_x_x__xxxx__________xx.Visible = _x_xxx_xxxxxxxxx__x__x_x == _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.BuildReport;
            ___x_xx_x_xx__x___xxxxx_.Visible = _x_xxx_xxxxxxxxx__x__x_x == _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.BuildReport && _____xxx___xxx_x_xxxx___ == _xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_.BuildImageReportAllAttachments;
            _xxx_x___x_xxxxxx_xx_x.Visible = _x_xxx_xxxxxxxxx__x__x_x == _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.BuildReport && _____xxx___xxx_x_xxxx___ != _xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_.BuildImageReportQuery;
            // Visible only for BuildReport with an attachment filter that is not one of the five
            // listed modes.
            _x__x_x____xx_x_x_xx__xx.Visible = _x_xxx_xxxxxxxxx__x__x_x == _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.BuildReport && _____xxx___xxx_x_xxxx___ != _xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_.BuildImageReportFiles && _____xxx___xxx_x_xxxx___ != _xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_.BuildImageReportSearchFilter && _____xxx___xxx_x_xxxx___ != _xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_.BuildImageReportSize && _____xxx___xxx_x_xxxx___ != _xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_.BuildImageReportParcel && _____xxx___xxx_x_xxxx___ != _xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_.BuildImageReportAllAttachments;

            if (_x_xxx_xxxxxxxxx__x__x_x == _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Tag)
            {
                _x____x__x___x____x_xxx.Visible = true;
                ____xxxx_x_xx_x_____xxx.Visible = true;
            }
            else
            {
                // This box is only hidden here, for Icon or Color. Other types leave its
                // visibility as it was.
                if (_x_xxx_xxxxxxxxx__x__x_x == _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Icon || _x_xxx_xxxxxxxxx__x__x_x == _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Color)
                    ____xxx___x_xxxx_xxxx__.Visible = false;

                _x____x__x___x____x_xxx.Visible = false;
                ____xxxx_x_xx_x_____xxx.Visible = false;
            }

            // Every layout change counts as a modification and triggers a refresh.
            ___x___xx_xx_xx__xx_xx__ = true;
            _xx__xxxxxxxxxx___x_x___(null, null);
        }

        private List<Guid> ___xx___x__x_____xx__x_x = new();
        private List<Guid> __x____xxxxx__xx_x___ = new();

        private List<Guid> _xx__x__x_x_x_xx__xx_x_ = new();
        private List<Guid> __xxxxx_xx_xxx_xxxx__xxx = new();
        private Dictionary<int, _xxxxx____x_x_x_x_x_x__x> _xx___x_x_xxxx_x__x_x__x = new();
        private _xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_ __xx_xxxxx___x______x__ = _xxx_x_x_xxx_xxxxxxxx_x_.___x_x_x_xxx_xx_xx_xx_x_.BuildImageReport;
        private string __x__xxxxx_xx_xxxx_xxx_ = string.Empty;
        private string _x_x_x___________x_x__xx = string.Empty;
        private string _xx__xxxx_xx_xxxx_xxxx_x = string.Empty;
        /// <summary>
        /// Default row count, which the bounds handler recalculates once the panel is in a window.
        /// </summary>
        private int __x_x_x___x___xxxxx_x_xx = 5;
        /// <summary>
        /// Starts from the shared static setting that the sort-order setter writes.
        /// </summary>
        private _xxx_x_x_xxx_xxxxxxxx_x_._x______xxx__xx_xxxx__x_ _x___x__x__xxxx__x__x___ = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x___x_xx___xx____x_;
        private _xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x __xx_x____xxxxxx_x_x_x_x = _xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x_xx_____x___x.All;


        /// <summary>
        /// Each panel gets a new GUID as its own identity.
        /// </summary>
        public _xx_____x_____xxx__x_xx_(_xx__x_xx__xxxx_xxx___x_ brain, __x_xxxx_x__xxx_xx_ owner)
        {
            _x__x_xxx_xxx_x__xx__x = brain;
            _x_xxxxxxx_x_x_____xxx__ = owner;
            __x_xxx_x__x_____x_x_ = Guid.NewGuid();

            // The field is set directly, not through the setter, so no layout or refresh runs
            // before the widgets exist.
            _x_____xx__xx_xxx_xx____ = _xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx_____xxx___xx_.Tag;
            _x_xx___x_x_____x__x_xx();
            _x_xx__x_xxxx___xxxxxxx_();
            // Building the UI can set the modified flag, so it is reset here to start the panel
            // unmodified.
            ___x___xx_xx_xx__xx_xx__ = false;

            // The first refresh is deferred by 500 through the scheduling helper instead of
            // running inside the constructor.
            _x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(500, () =>
            {
                _xx__xxxxxxxxxx___x_x___(null, null);
                return false;
            });
        }
        private void _x_xx___x_x_____x__x_xx()
        {
            __x__xxxx_x_x_xxxx_____ = new List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>();

            BoundsChanged += (sender, args) =>
            {
                // Bounds can change before the panel is attached to a window. Those events are
                // ignored.
                if (ParentWindow == null)
                    return;

                // Rows that fit is the scroll height divided by 20; for example, a height of 400
                // gives 20 rows.
                __x_x_x___x___xxxxx_x_xx = (int)(_____xx_xxx__xxx___xx_x_.ScreenBounds.Height / _____xxxxx__x___x___x_xx);
                // Redraws from index 0 only when the static value is set, the owner's flag is true
                // and the list has items.
                if (______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_ != null && _x_xxxxxxx_x_x_____xxx__._______xxx__xx__x_x___xx && __x__xxxx_x_x_xxxx_____.Count > 0)
                    __x_x__x__xx____xxxxx_x(0);
            };
        }
    }
