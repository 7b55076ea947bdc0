/*
 * Holds the state that both halves of the search field share: the static list of open results
 * windows, the filter flags and counters, the primary and secondary id lists with their name map,
 * and the entries the user has picked. Without a scope, the picks reported are limited to ids
 * found by the current search. With a scope, they are read back from the field text by matching
 * its ';'-separated items against the names of picked thoughts. Picking, name lookup and clearing
 * all work on the same picked-entry list, which OnResultActivated and CommitSelection drive.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x
{
    using Shared = WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
    using Entities = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
    using ClientData = WelreLio._x_____x_xxxxxx__xx___x;
    using LogFormat = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___;
    using SearchEntry = WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___;
    using EntryKind = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x;

    public sealed partial class _x_x_x_x____x_x_x__xxxx : _x______x_x__x_x_x_____x
    {
        /// <summary>
        /// Shared by every instance. Entries are added when a window is created and removed when it
        /// is disposed, so the last entry is the most recently created window that is still open.
        /// </summary>
        private static List<__x_x_x_x___x_x_____x_xx> s_openWindows = new List<__x_x_x_x___x_x_____x_xx>();

        private readonly _x___xx__xxxx_xxxx_x___x _host;

        private __x_x_x_x___x_x_____x_xx _resultsWindow;

        /// <summary>
        /// In the second mode the search adds section headers and content passes and commits on a
        /// single click; in the first mode it drops the scope entity from the results.
        /// </summary>
        public enum ____xxxxx____x_xx_x_x_x { _xx____xx__x__xx_x = 0, _xx_x____xxx_xxx_____x_x = 1 }

        /// <summary>
        /// Only Finished is handled differently; every other stage adds the progress suffix to the
        /// status text.
        /// </summary>
        private enum SearchStage { Started = 0, ContentPass = 1, ExtendedPass = 2, Pending = 3, Finished = 4 }

        public ____xxxxx____x_xx_x_x_x ________x_xxxx_x__xx__xx { get; private set; }

        public static __x_x_x_x___x_x_____x_xx ____x__x_x_x___x__xxxxx_
        {
            get
            {
                if (s_openWindows.Count > 0)
                {
                    return s_openWindows.Last();
                }
                return null;
            }
        }

        private bool _limitToNearby;
        public bool _x_x__xx_xx_xx_x__x__xx_ => _limitToNearby;

        private bool _limitToSelection;

        private int _resultCount;
        private int _primaryCount;
        private int _secondaryCount;

        /// <summary>
        /// Null means no filtering; it is set again at the start of every staged search.
        /// </summary>
        private HashSet<Guid> _allowedIds;

        private HBox _toolbar;
        private _xx_xxxx__xx_x____x__xx _menuButton;
        private Label _statusLabel;
        private CheckBox _nearbyCheckBox;
        private CheckBox _selectionCheckBox;

        private MenuPopup _hintWindow;

        private bool _resultsWindowFlag;
        private bool _autoSelect;
        private bool _showStatusLabel;
        private bool _showFilters;
        private bool _showMenuButton;
        private bool _showProgressHeader;
        private bool _offerQueryItem;
        private bool _useQuickSearch;
        private bool _resultsWindowMode;

        private WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x._______xxxx____x_xxx____ _selectedEntry;
        private __x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx _selectedItem;

        /// <summary>
        /// Raised by CommitSelection after the committed item has been set.
        /// </summary>
        public EventHandler __xxxx_xx____xxxxx_x_;

        private ClientData._xx__x_xx__xx_x_____xx DataModel => _host.___x_x____x___x_xxxxx_x_;

        public ClientData.__x_xxx___xx___xxx__x___ __x_xx_x__x___xx_xx_____ { get; set; }

        public bool _x__x_x___xx__xx__xxx_x { get; set; }

        /// <summary>
        /// The depth handed to the neighborhood query when the nearby filter is on.
        /// </summary>
        private int _neighborhoodDepth = 3;

        /// <summary>
        /// Filled by RegisterResults and cleared at the start of each search. The name map below is
        /// cleared only when the window closes, so it keeps names from earlier searches.
        /// </summary>
        private List<Guid> _primaryIds = new List<Guid>();
        private Dictionary<Guid, string> _namesById = new Dictionary<Guid, string>();

        private List<Guid> _secondaryIds = new List<Guid>();

        private double _extraHeight;
        /// <summary>
        /// Setting the extra height moves an existing window by the difference: going from 10 to 30
        /// moves it by 20. GetResultsBounds adds the full value when a window is created.
        /// </summary>
        public double _x__xxx_x_x_xxx_x_x_x__x { get => _extraHeight; set { var previousHeight = _extraHeight; _extraHeight = value; _resultsWindow?._xx_xx_xxx_xx_x_x_x__x__(_extraHeight - previousHeight); } }
        public double _xxxx_xxx____x__x_x__xx_ { get; set; }

        /// <summary>
        /// A scope exists whenever the Guid property has a value, and it switches the text handling
        /// to ';'-separated items.
        /// </summary>
        private bool HasScope { get => ___x_x__x_xxxxx_x_xx____.HasValue; }
        public Guid? ___x_x__x_xxxxx_x_xx____ { get; set; }

        private List<SearchEntry> _pickedEntries = new List<SearchEntry>();
        /// <summary>
        /// Without a scope, only picks whose id is in the current primary or secondary list are
        /// returned. With a scope, the picks returned are those whose names are found in the text,
        /// and the remainder text is discarded.
        /// </summary>
        public List<SearchEntry> _xx__xx_____x_x_______x_
        {
            get
            {
                if (HasScope == false)
                {
                    return _pickedEntries.Where(entry => _primaryIds.Contains(entry._xx___xx_x_x_x__xxx____x)
                            || _secondaryIds.Contains(entry._xx___xx_x_x_x__xxx____x)).ToList();
                }

                string remainder;
                return ____xx__xxx_xxxx___x_x__(out remainder);
            }
            // The setter replaces the backing list itself, not just its contents.
            set => _pickedEntries = value;
        }

        /// <summary>
        /// Finds which picked thoughts are written in the field text as whole ';'-separated items,
        /// after wrapping the text in one fixed character on each side. A name counts only if the
        /// nearest non-space character both before and after it is ';'; when a check fails, the
        /// search resumes one character later. A match is cut from the text and that entry stops
        /// searching: inside the wrapped text, "x; Beta ;y" with the name "Beta" matches and leaves
        /// "x;  ;y".
        /// </summary>
        public List<SearchEntry> ____xx__xxx_xxxx___x_x__(out string remainder)
        {
            var matches = new List<SearchEntry>();

            var text = Decode("u", "=\u008EÚ§\u000E<K×") + _x_xxxxx__xxxxx_____xxxx + Decode("Z", "Ì«\u009CÚ<;çÄ3");

            foreach (var entry in _pickedEntries)
            {
                // Only thought entries are considered, and one whose name cannot be resolved is
                // skipped.
                if (entry._x_xx___x__x_xxxxxx__x_x == EntryKind.Thought)
                {
                    string name = _xxx_____x_x__x__xx_xx(entry._xx___xx_x_x_x__xxx____x);
                    if (name != null)
                    {
                        int start = 0;
                        while (start < text.Length)
                        {
                            int index = text.IndexOf(name, start);
                            if (index == -1)
                            {
                                break;
                            }

                            bool separatedBefore = false;
                            // Scans back over spaces only; any other character ends the scan
                            // without finding a separator.
                            for (int i = index - 1; i >= 0; i--)
                            {
                                if (text[i] == ';')
                                {
                                    separatedBefore = true;
                                    break;
                                }
                                if (text[i] != ' ')
                                {
                                    break;
                                }
                            }

                            if (!separatedBefore)
                            {
                                start = index + 1;
                                continue;
                            }
                            else
                            {
                                int end = index + name.Length;
                                bool separatedAfter = false;
                                for (int i = end; i < text.Length; i++)
                                {
                                    if (text[i] == ';')
                                    {
                                        separatedAfter = true;
                                        break;
                                    }
                                    if (text[i] != ' ')
                                    {
                                        break;
                                    }
                                }

                                if (!separatedAfter)
                                {
                                    start = index + 1;
                                    continue;
                                }
                                else
                                {
                                    matches.Add(entry);

                                    // remove it so that it is not picked up again
                                    text = text.Substring(0, index) + text.Substring(index + name.Length);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // The remainder still includes the two wrapping characters.
            remainder = text;

            return matches;
        }
        public WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x._______xxxx____x_xxx____ __xx___x___x__x_xxx_xxx_ { get => _selectedEntry; }
        public __x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx _xxxxx_____xxx_x___x_x__ { get => _selectedItem; }

        /// <summary>
        /// Resolves a display name from _namesById, filled by the last search, and then from the
        /// data model. A name found in the data model is returned but not stored in the map. Null
        /// means neither source knew the id.
        /// </summary>
        public string _xxx_____x_x__x__xx_xx(Guid id)
        {
            if (_namesById.ContainsKey(id))
            {
                return _namesById[id];
            }

            _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx.__x_xxxx__xxx___x__x____(LogFormat.______x__x___x_x_x_x_x(Decode("9çäøþÆ\u0089ÄØ\u009E£¥½¾Á", "öÒ\u0084³â×{ªµÍ\u0011\u0087Î") + string.Format("{0}", id) + Decode("\u000cÎ¸", "jSÈÉgÁNÌ\u001D\u0013"), Array.Empty<object>()), 207);
            if (((Shared._x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<Shared._x_________xxx___xx_xxx_._x__xx____xxxxx_________>)DataModel._____xxx__xx_____xxx____(id))._x_xx__x_x__x_xx____x())
            {
                Entities.__x_x__xx_x__xxx_x_x____ thought = DataModel._____xxx__xx_____xxx____(id).Thought;
                _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx.__x_xxxx__xxx___x__x____(LogFormat.______x__x___x_x_x_x_x(Decode("ÛÏßÑØ¶é¼¸±\u008E\u0099\u0083Údfb7", "\u0083p*\u0081æ+\u008CU¤\u001B5Y±Y") + string.Format("{0}", id) + Decode("¬©©", "YÀNÝóü\u0010") + thought.NameForSearch, Array.Empty<object>()), 211);
                return thought.NameForSearch;
            }

            _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx.__x_xxxx__xxx___x__x____(LogFormat.______x__x___x_x_x_x_x(Decode("»°§___\u0015ôù¿°\u00ADú±¨¼®¨¬", "þáý\u008255pÖ~ºø¹9") + string.Format("{0}", id) + Decode("Ë\u0094\u0098hdjr3", "rË£\n°<\u001Aw\u0088Ô"), Array.Empty<object>()), 214);
            return null;
        }

        /// <summary>
        /// Clears the selected entry, the selected item and all picks together.
        /// </summary>
        public void ___xxx______xx_x_x_x_xx()
        {
            _selectedEntry = null;
            _selectedItem = null;
            _pickedEntries.Clear();
        }

        /// <summary>
        /// Without a scope, each new pick replaces the earlier ones; with a scope, picks
        /// accumulate. An entry whose id is already picked is ignored, whatever its kind.
        /// </summary>
        private void AddPickedEntry(SearchEntry entry)
        {
            if (HasScope == false)
            {
                ___xxx______xx_x_x_x_xx();
            }

            if (_pickedEntries.Any(picked => picked._xx___xx_x_x_x__xxx____x == entry._xx___xx_x_x_x__xxx____x) == false)
            {
                _pickedEntries.Add(entry);
            }
        }

        /// <summary>
        /// Set by OnResultActivated when a calendar event row is activated, and cleared at the
        /// start of every activation.
        /// </summary>
        public Entities._____xx___xxx_x__xxxxx _____x___x____xxxxxxx__ { get; set; }

        /// <summary>
        /// True exactly when a results window exists and is visible. The hint popup uses this to
        /// close that window before it shows.
        /// </summary>
        public override bool _x___xxx____x__x_xx__x__ { get { if (_resultsWindow != null && _resultsWindow.Visible) { return true; } return false; } }
    }
}
