/*
 * Runs incremental searches for a text field and shows the results in a popup results window,
 * which can carry a toolbar with filter checkboxes, a status label and a menu button. The text
 * hook trims the query to its last ';'-separated part and handles a typed Guid directly. The
 * search hook then takes one of two routes. A quick route lists found entries and issues under two
 * headers. Otherwise background passes run in turn (names, then two content scopes), and each pass
 * filters its hits by the allowed-id set, records them in the primary and secondary id lists and
 * pushes them to the window. Activation events from the window record the chosen item, add picked
 * entries, may rewrite the text and may end in CommitSelection, which raises the commit event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x
{
    using Shared = WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
    using Entities = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
    using LogFormat = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___;
    using SearchEntry = WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___;
    using EntrySource = WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx._x_x_x__xx_x_x_x___x_;
    using EntryKind = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x;

    public sealed partial class _x_x_x_x____x_x_x__xxxx
    {
        /// <summary>
        /// Only stores the option flags and wires three handlers. No window is built here; the
        /// results window and the hint popup are created lazily by ShowResults and
        /// ShowHintWindowAsync.
        /// </summary>
        public _x_x_x_x____x_x_x__xxxx(_x___xx__xxxx_xxxx_x___x host, ____xxxxx____x_xx_x_x_x mode, bool autoSelect, bool resultsWindowFlag, bool showStatusLabel, bool showFilters, bool showMenuButton, bool showProgressHeader, bool offerQueryItem, bool useQuickSearch, bool resultsWindowMode)
        {
            _host = host;
            ________x_xxxx_x__xx__xx = mode;
            _autoSelect = autoSelect;
            _resultsWindowFlag = resultsWindowFlag;
            _showStatusLabel = showStatusLabel;
            _showFilters = showFilters;
            _showMenuButton = showMenuButton;
            _showProgressHeader = showProgressHeader;
            _offerQueryItem = offerQueryItem;
            _useQuickSearch = useQuickSearch;
            _resultsWindowMode = resultsWindowMode;

            // Page keys are forwarded to the results window only when one exists, and are marked
            // handled so the field does not also act on them. Return and NumPadEnter commit
            // whatever is current even when no window is open.
            KeyPressed += delegate (object sender, KeyEventArgs e)
            {
                if (e.Key == Key.PageDown && _resultsWindow != null)
                {
                    _resultsWindow.___xxx___x___xxx___x__xx();
                    e.Handled = true;
                    return;
                }
                if (e.Key == Key.PageUp && _resultsWindow != null)
                {
                    _resultsWindow._x__xx_____x_xx_xxxxxx_x();
                    e.Handled = true;
                    return;
                }
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    CommitSelection();
                    e.Handled = true;
                }
            };

            // Keeps the text of a leading header row in step with a global state. It runs only
            // when progress headers were requested and the window's first item is of the header
            // type that CommitSelection also tests for. Each known state sets its own localized
            // text and returns.
            __xxx_______x_xxxxxxx_xx._xx_x_____xxxx___x_x_ += delegate (object sender, Ixlerio._x______xx__xxxxxxx_xxx._x_x_xx___xxxxx_xxxxx__x e)
            {
                if (showProgressHeader && _resultsWindow != null && _resultsWindow._xxx__x_x___x__x_x_xxx(0) is __x_x__x___xxxx_x_x__xx_)
                {
                    var header = _resultsWindow._xxx__x_x___x__x_x_xxx(0) as __x_x__x___xxxx_x_x__xx_;
                    var state = WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x.___xxx____x_xxxx__x_xxxx.___xxx_x__x_xxxx_____xx_();
                    if (state == Entities._x_xxx__xxx_xx__xxxxx_.Idle)
                    {
                        header._xx_xxx__x__x_xxx_x__x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false);
                        return;
                    }
                    if (state == Entities._x_xxx__xxx_xx__xxxxx_.Finished)
                    {
                        header._xx_xxx__x__x_xxx_x__x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "Ì8\u0011½_`"), 0, false);
                        return;
                    }
                    if (state == Entities._x_xxx__xxx_xx__xxxxx_.Failed)
                    {
                        header._xx_xxx__x__x_xxx_x__x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("uHUI!!\u00022-\u0010\0\u0007TÂúê÷éÁáÇÔ°", ">¡\u0086¿("), 0, false);
                        return;
                    }
                    if (state == Entities._x_xxx__xxx_xx__xxxxx_.Running)
                    {
                        header._xx_xxx__x__x_xxx_x__x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(WelreLio.Common.ClientInfo.IsWindows ? Decode("ÌÃÌÆØª\u009Bµ¤«\u0089\u0098Ý¹plqc{fDZV%\u001F&89\u000B\u001C\u0001", "\u009C¨hñ*\u00A0\u001B.u") : Decode("ÊÅÆÜÖÔ\u0091¯¢\u00AD³\u0092Ã·\u0089fke}\\NDX_\u000F(3\u0018\r", ",\u0084J\u009Eª"), 0, false);
                        return;
                    }
                    // Reached only for a state value that none of the four checks match, so a new
                    // value in that enum without its own branch here makes every change event
                    // throw.
                    throw new Exception(Decode("\u001D!3%\u0014\u000E\u0011\råã®ùõÍÁãÝÓ§¹½´\u008CÉ", "") + string.Format("{0}", state));
                }
            };

            __x_xxx_xx_xxxxxx_xx_x_ += OnOffsetChanged;
        }

        /// <summary>
        /// Moves an open, visible results window by the event's value minus this field's own screen
        /// height. When the window is hidden or missing the event is ignored, and nothing is
        /// remembered for later.
        /// </summary>
        private void OnOffsetChanged(object sender, Ixlerio._x______xx__xxxxxxx_xxx._xx_x__x__xx__x_____x_x_ e)
        {
            if (_resultsWindow != null && _resultsWindow.Visible)
            {
                _resultsWindow._xx_xx_xxx_xx_x_x_x__x__(e._xxx_x_xxx_x__x__x___x_ - ScreenBounds.Height);
            }
        }

        /// <summary>
        /// Decides the committed item: only an item of the header-row type qualifies, and anything
        /// else commits null.
        /// </summary>
        private void CommitSelection()
        {
            if (_x__xxxx__x_xxxx____ is __x_x__x___xxxx_x_x__xx_)
            {
                _x__x_x_x____xx__xxx___x = _x__xxxx__x_xxxx____;
            }
            else
            {
                _x__x_x_x____xx__xxx___x = null;
            }

            // When an item was committed, the selection and picked entries are cleared before the
            // event fires, so handlers see the committed item with no leftover picks. The clear
            // after the event always runs, so no picks remain in either case.
            if (_x__x_x_x____xx__xxx___x != null)
            {
                ___xxx______xx_x_x_x_xx();
            }

            __xxxx_xx____xxxxx_x_?.Invoke(this, EventArgs.Empty);
            ___xxx______xx_x_x_x_xx();
        }

        /// <summary>
        /// Reduces the raw field text to the part that should be searched, or returns null when no
        /// search is needed. With a scope set, only the text after the last ';' counts: "Alpha; Be"
        /// becomes " Be", with the leading space kept. Empty text returns null and, without a
        /// scope, closes both popups. Text that parses as a Guid is handled here before any search.
        /// </summary>
        protected override string __xx_x_xx__x__x__x__xxxx(string text)
        {
            if (HasScope)
            {
                var separatorIndex = text.LastIndexOf(';');
                if (separatorIndex != -1)
                {
                    text = text.Substring(separatorIndex + 1);
                }
            }

            if (text == "")
            {
                if (!HasScope)
                {
                    CloseResultsWindow();
                    CloseHintWindow();
                }
                return null;
            }

            Guid id;
            // The Guid is tried as a thought first and as a link second, so an id that exists as
            // both is treated as a thought. A hit is handed to the data model and the method
            // returns null.
            if (Guid.TryParse(text, out id))
            {
                SearchEntry found = null;
                var asThought = new SearchEntry(id, EntryKind.Thought, EntrySource.None);
                var asLink = new SearchEntry(id, EntryKind.Link, EntrySource.None);

                if (_host.___x_x____x___x_xxxxx_x_._____xxx_xxxx___x_xx_x_x(asThought))
                {
                    found = asThought;
                }
                else if (_host.___x_x____x___x_xxxxx_x_._____xxx_xxxx___x_xx_x_x(asLink))
                {
                    found = asLink;
                }

                if (found != null)
                {
                    // The notification after a successful call and the one in the catch use
                    // different texts. Only this one exception type is caught; any other
                    // propagates to the caller.
                    try
                    {
                        _host.___x_x____x___x_xxxxx_x_._x____x_xx____xx_x_xxxx_(found);

                        ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(Shared.__x__xxx_____xxxx_x__xx.___xx_x___x_xxx__x__xx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("sBOG_+\u00184+*\n\u0019Z:áýùáÿÑÉ×ø¸\u0081«", ""), 0, false), _host.___x_x____x___x_xxxxx_x_.__x_x__x__xx______x___x, Shared.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Info, Shared._x_xx_x___xx_xx___x_x__.None));
                    }
                    catch (Shared.__x_xx_x_x_x_xx__xx__xx_)
                    {
                        ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(Shared.__x__xxx_____xxxx_x__xx.___xx_x___x_xxx__x__xx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(" \u001FàúìþÏÁØÇÕ´é\u009E§µ\u0095\u008B\u0085\u009DToa`{K^BpV\")15", ""), 0, false), _host.___x_x____x___x_xxxxx_x_.__x_x__x__xx______x___x, Shared.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Info, Shared._x_xx_x___xx_xx___x_x__.None));
                    }

                    _xxxx_xx_x_x__xxx___x_xx();
                    return null;
                }

                // No entity has this id. The user is told, and execution falls through to return
                // the Guid text as an ordinary query.
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(Shared.__x__xxx_____xxxx_x__xx.___xx_x___x_xxx__x__xx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÁüÁÕÍÝî¦¹¤´«È¤\u0090µl~WwjHI", "ò8D#ÔÖ\u0095sUÛ\u001E"), 0, false), _host.___x_x____x___x_xxxxx_x_.__x_x__x__xx______x___x, Shared.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Info, Shared._x_xx_x___xx_xx___x_x__.None));
            }

            return text;
        }

        /// <summary>
        /// Closes both popups without touching the counters or the id lists.
        /// </summary>
        protected override void _xx_x__x_xx_xxxxxxxxx__x()
        {
            CloseResultsWindow();
            CloseHintWindow();
        }

        /// <summary>
        /// Resets the counters and id lists and disposes the window. The window field is cleared by
        /// the Disposed handler attached in ShowResults, not here. Unlike CloseResultsWindow, this
        /// keeps _namesById.
        /// </summary>
        protected override void _x_xxxx_xx_x_x__x_x____()
        {
            _resultCount = 0;
            _primaryCount = 0;
            _secondaryCount = 0;
            _primaryIds.Clear();
            _secondaryIds.Clear();
            _resultsWindow?.Dispose();
        }

        /// <summary>
        /// Turns a stored char array back into text with an XOR that changes per position. The seed
        /// is the char sum of the first four key characters, so the key must hold at least four of
        /// them. The mask for position i is (seed + 7*i) % 255, because % binds tighter than ^; for
        /// a seed of 100, position 2 uses (100 + 14) % 255 = 114. The mask stays within 0..254, so
        /// only the low byte of each char changes, and the output has as many characters as the
        /// input.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Runs one search request. Counters and id lists are reset first, because the later passes
        /// add to them. With quick search on and the request's flag set, one background step fills
        /// two lists and the method returns. Otherwise the name pass runs, and in the second mode
        /// two content passes follow. After every await the request flag that ends the method is
        /// checked before the UI is touched, so a request that was stopped never changes the
        /// window.
        /// </summary>
        protected override async Task ____xx_xxx_x___x__xx_x__(_x______x_x__x_x_x_____x.___xxxxx__xx_xxx___x____ request)
        {
            try
            {
                _resultCount = 0;
                _primaryCount = 0;
                _secondaryCount = 0;
                _primaryIds.Clear();
                _secondaryIds.Clear();
                // Not awaited. The hint popup waits 250 ms on its own and then shows only if the
                // request has neither been stopped nor finished its name pass.
                _ = ShowHintWindowAsync(request);

                var results = new List<__xxx__x______xx_x_>();

                // The quick route needs both the option and the request's flag.
                if (_useQuickSearch && request.__x_x_x______xx___xx_x__)
                {
                    var primary = new List<__xxx__x______xx_x_>();
                    var secondary = new List<__xxx__x______xx_x_>();

                    // Both queries and their conversions run off the UI thread. Both conversions
                    // finish before either AddRange, so a conversion failure leaves both lists
                    // empty, and the outer catch covers a failing query. Either way the headers
                    // below are still built, with zero counts.
                    await Task.Run(() =>
                    {
                        try
                        {
                            var found = _xxx__x_xx__x_x_x__xx_x_._xx_xx_xx__xxx_xxx__x_(request._x_xxxx_x_xx_x__x_xx_x_);
                            var issues = __x____xxx_x__xxxxxx____.____x_xxxxxxxxxx______xx(request._x_xxxx_x_xx_x__x_xx_x_);
                            try
                            {
                                // Passing true keeps results that have no entity attached, so
                                // quick results can include unmatched entries that the staged
                                // passes drop.
                                var foundItems = _x___x___xx_xx_xxx____(found, true);
                                var issueItems = _xx__x____x_xx(issues, true);
                                primary.AddRange(foundItems);
                                secondary.AddRange(issueItems);
                            }
                            catch (Exception ex)
                            {
                                _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._x_______x_xx__x_xxx____(LogFormat.______x__x___x_x_x_x_x(Decode("", "¦Eî\u0088Ò\t/Gq*h"), new object[] { ex }), 428);
                            }
                        }
                        catch (Exception ex)
                        {
                            _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._x_______x_xx__x_xxx____(LogFormat.______x__x___x_x_x_x_x(Decode("\u0087±³²®\u0091\u0085\u009C\u0094\"`~7iME__a, ?3\u0003K\u0011\u0016íêïûøÐ\u008AÐÖÛæ½¦¾\u0084\u008C\u0082\u0092\u0090ehg;QLQE]-vs", "") + ex, Array.Empty<object>()), 431);
                        }
                    });

                    // Counts are taken from the lists before any header is added, so header rows
                    // are never counted: 3 found items and 2 issues give _resultCount 5.
                    _primaryCount = primary.Count;
                    _secondaryCount = secondary.Count;
                    _resultCount = _primaryCount + _secondaryCount;

                    var primaryHeader = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.____x_xxx_xxx___xx_x_xx_, _x_xx__xx__x_x___x_x_x_._x___xx__xxxxxxx__x_, Entities._xx___xx_____x_xxx_x_.None);
                    var secondaryHeader = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.____x_xxx_xxx___xx_x_xx_, _x_xx__xx__x_x___x_x_x_._x___xx__xxxxxxx__x_, Entities._xx___xx_____x_xxx_x_.None);

                    // A count of exactly one uses a fixed singular text. Any other count, zero
                    // included, uses the plural template with the count filled in.
                    if (_primaryCount == 1)
                    {
                        primaryHeader.__xx_x______x_xx_x_xx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0091¬±¥½\u008D¾\u0096\u0089wed9QKIpU,%.89)\n\u0006\u001Aè", ""), 0, false);
                    }
                    else
                    {
                        primaryHeader.__xx_x______x_xx_x_xx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("|S\\6(:\u000B\u0005\u0014\u001B\u0019\u0008\u00ADÉþõòÇÃÐö£½³¿»\u0096", "gþ+\u009DPkó¨C"), new string[] { _primaryCount.ToString(Decode("§à", "ÖÉÕSæKùo½")) });
                    }

                    if (_secondaryCount == 1)
                    {
                        secondaryHeader.__xx_x______x_xx_x_xx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("qLQE]-\u001E6)\u0014\u0004\u001BX2êîÂëÅÁËÇÙ\u00AD©´\u0095¾\u0092\u008E\u009C", "(±lÛÇEÑ(\u00A0"), 0, false);
                    }
                    else
                    {
                        secondaryHeader.__xx_x______x_xx_x_xx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("«ef|vtqOBMS2c\u0004)\u0007\u000F\u0015\u0005\u001Bëïö×ÀÜÌÞØ·", "V6t÷Î²°Ì"), new string[] { _secondaryCount.ToString(Decode("j;", "©#\u00016\u000C¡'¬")) });
                    }

                    // The final order is primary header, primary items, secondary header,
                    // secondary items, and both headers are added even when their section is
                    // empty. These items are not passed to RegisterResults, so the id lists stay
                    // empty on this route.
                    results.Insert(0, primaryHeader);
                    results.AddRange(primary);
                    results.Add(secondaryHeader);
                    results.AddRange(secondary);
                    // Passing true means a window created here gets no toolbar. The status is set
                    // to Finished at once, since nothing more will arrive for this request.
                    ShowResults(results, true);
                    UpdateStatus(SearchStage.Finished);

                    if (_resultCount > 0 && _autoSelect)
                    {
                        _resultsWindow?._x_xxx_____xxx___x_x_x_();
                    }
                    return;
                }

                // Sets the id filter that ApplyIdFilter applies to every pass of this request. It
                // is the neighborhood of one data-model entity, a copy of the current selection,
                // or null for no filtering. If both flags are set, nearby wins.
                if (_limitToNearby)
                {
                    // The neighborhood starts from the data model's current entity id and reaches
                    // _neighborhoodDepth steps, 3 unless changed.
                    _allowedIds = DataModel._x_xx_x___x_x_xxxx_x__(((Entities._x___x___xx_xxxxx__x__x_)DataModel._x___x_xxx___xx__x_x_x_x).Id, true, false, false, false, true, true, true, _neighborhoodDepth);
                }
                else if (_limitToSelection)
                {
                    _allowedIds = new HashSet<Guid>();
                    // UnionWith copies the selected ids into a new set, so later selection changes
                    // do not alter this request's filter.
                    _allowedIds.UnionWith(DataModel._xxx_x_xx_____xxxx__x_x);
                }
                else
                {
                    _allowedIds = null;
                }

                // The query item is offered only when the option is on and the text passes this
                // check. It goes on top and is shown before the slow name pass. headerShown
                // records that the window now exists, so later passes update it instead of opening
                // it again.
                bool isQueryCandidate = WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.______xxxxx_x__x_xxx__xx(request._x_xxxx_x_xx_x__x_xx_x_, false);
                bool headerShown = false;
                if (_offerQueryItem & isQueryCandidate)
                {
                    var queryItem = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.___x_xxxx__xxxx__xx_xxxx, _x_xx__xx__x_x___x_x_x_._x__xxx_x_x_xx_xxxxx____, Entities._xx___xx_____x_xxx_x_.None);
                    queryItem.__xx_x______x_xx_x_xx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("[jwoGC`\\32\"!r*\u0004\u0002\u001D\ròØæ÷", ""), new string[] { request._x_xxxx_x_xx_x__x_xx_x_ });
                    results.Insert(0, queryItem);
                    ShowResults(results, false);
                    headerShown = true;
                }

                // In the staged passes, auto-selection happens at most once, at the first pass
                // that brings results.
                bool selectionMade = false;

                var thoughtResults = new List<__xxx__x______xx_x_>();
                // A failing name search is logged and leaves whatever SearchThoughts had already
                // added; the pipeline carries on.
                await Task.Run(() =>
                {
                    try
                    {
                        SearchThoughts(request, thoughtResults);
                    }
                    catch (Exception ex)
                    {
                        _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._x_______x_xx__x_xxx____(LogFormat.______x__x___x_x_x_x_x(Decode("", ")\u0099v-74PÛc\n¼'\u0089«\u0007õ\u0083é") + ex, Array.Empty<object>()), 493);
                    }
                });

                // Returning here skips every UI update for a stopped request.
                if (request._xx_xx_x__x___xx_x___x_)
                {
                    return;
                }

                // A progress row is shown only when the query item has not already opened the
                // window.
                if (_showProgressHeader && !headerShown)
                {
                    var progressItem = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.___x_xxxx__xxxx__xx_xxxx, _x_xx__xx__x_x___x_x_x_.___xx____xx_x_xxxx__, Entities._xx___xx_____x_xxx_x_.None);
                    progressItem.__xx_x______x_xx_x_xx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(WelreLio.Common.ClientInfo.IsWindows ? Decode("sBOG_+\u00184+*\n\u0019Z8ðìñãûæÄÚÖ¥\u009F¦¸¹\u008B\u009C\u0081", "\u0017Qy>Áb¢Ñ;") : Decode("o&+#;74\u0008\u0007\u000Eîý¾ÔìÀÍÇß\u0082\u00A0¦º¹©\u008A\u0091¶R", "Å!\u0001TÈtâ\u008F3"), 0, false);
                    results.Insert(0, progressItem);
                    ShowResults(results, false);
                    headerShown = true;
                }

                // results now holds only the filtered name hits; the list that carried the query
                // or progress row has already gone to the window. _resultCount is assigned rather
                // than added to, because this is the first pass.
                results = ApplyIdFilter(thoughtResults);
                _resultCount = results.Count;
                RegisterResults(results);

                // The section header is added only in the second mode and only for a non-empty
                // section.
                if (________x_xxxx_x__xx__xx == ____xxxxx____x_xx_x_x_x._xx_x____xxx_xxx_____x_x && results.Count > 0)
                {
                    var thoughtsHeader = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.____x_xxx_xxx___xx_x_xx_, _x_xx__xx__x_x___x_x_x_._x___xx__xxxxxxx__x_, Entities._xx___xx_____x_xxx_x_.None);
                    thoughtsHeader.__xx_x______x_xx_x_xx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("®`mayIzJEH(?|\r\u0008\u0008\u001B\u0012\u0014÷ùÝññÍÞõÕ¦\u008C¦²°\u0091\u009F", "r0äv5J%Ir\u009Cü\u0001w¿"), 0, false);
                    results.Insert(0, thoughtsHeader);
                }

                // The first pass to reach the window either opens it or updates the one that the
                // query or progress row opened.
                if (!headerShown)
                {
                    ShowResults(results, false);
                }
                else
                {
                    UpdateResults(results, -1);
                }

                // Skipped when auto-select is off or when nothing was counted.
                if (_resultCount > 0 && _autoSelect && !selectionMade)
                {
                    selectionMade = true;
                    _resultsWindow?.__x_xx___xx_____xxxxx_x();
                }

                // The first mode ends after the name pass; only the second mode runs the two
                // content passes.
                if (request._xx_xx_x__x___xx_x___x_ || ________x_xxxx_x__xx__xx != ____xxxxx____x_xx_x_x_x._xx_x____xxx_xxx_____x_x)
                {
                    return;
                }

                // From here the status shows the running count plus the in-progress suffix.
                UpdateStatus(SearchStage.ContentPass);

                var contentResults = new List<__xxx__x______xx_x_>();
                await Task.Run(() =>
                {
                    try
                    {
                        // Searches the first content scope only; the extended pass below searches
                        // the second scope only.
                        SearchContent(request, contentResults, true, false);
                    }
                    catch (Exception ex)
                    {
                        _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._x_______x_xx__x_xxx____(LogFormat.______x__x___x_x_x_x_x(Decode("qC!, #7\n\u0002S\u0013ï¨øþôÈÎ\u0092Ý¯®\u00A0²ü\u0082\u009E\u0085\u0099cocprW\nB]^4.<aB", "") + ex, Array.Empty<object>()), 540);
                    }
                });

                if (request._xx_xx_x__x___xx_x___x_)
                {
                    return;
                }

                results = ApplyIdFilter(contentResults);
                // Adds to the earlier total, so the status counts all passes: 4 name hits plus 6
                // content hits give 10.
                _resultCount = _resultCount + results.Count;
                RegisterResults(results);

                // The header is added only when the pass found something, but UpdateResults runs
                // even for an empty pass.
                if (results.Count > 0)
                {
                    var contentHeader = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.____x_xxx_xxx___xx_x_xx_, _x_xx__xx__x_x___x_x_x_._x___xx__xxxxxxx__x_, Entities._xx___xx_____x_xxx_x_.None);
                    contentHeader.__xx_x______x_xx_x_xx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "!ïÃ\\\u0011k"), 0, false);
                    results.Insert(0, contentHeader);
                }

                UpdateResults(results, -1);

                if (_resultCount > 0 && _autoSelect && !selectionMade)
                {
                    selectionMade = true;
                    _resultsWindow?.__x_xx___xx_____xxxxx_x();
                }

                UpdateStatus(SearchStage.ExtendedPass);

                var extendedResults = new List<__xxx__x______xx_x_>();
                await Task.Run(() =>
                {
                    try
                    {
                        SearchContent(request, extendedResults, false, true);
                    }
                    catch (Exception ex)
                    {
                        _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._x_______x_xx__x_xxx____(LogFormat.______x__x___x_x_x_x_x(Decode("<øäëåèÊÅß\u0098Ö¨í£³\u008B\u0085\u0095×\u009Aidz|\u0002LHC[7\"26A\t\u001B\u0002\u001CçãÿüÎÓ\u008EÆÙ¢¸²°åÆ", "8V%Å\u0007$´\u008F¹") + ex, Array.Empty<object>()), 569);
                    }
                });

                if (request._xx_xx_x__x___xx_x___x_)
                {
                    return;
                }

                results = ApplyIdFilter(extendedResults);
                _resultCount = _resultCount + results.Count;
                RegisterResults(results);

                if (results.Count > 0)
                {
                    var extendedHeader = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.____x_xxx_xxx___xx_x_xx_, _x_xx__xx__x_x___x_x_x_._x___xx__xxxxxxx__x_, Entities._xx___xx_____x_xxx_x_.None);
                    extendedHeader.__xx_x______x_xx_x_xx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Tktn@Bc]L3! u'\u0011\u0004\u0012\u000CëíÿÛÕÜÎÕÕ©®¼\u00AD\u0093", "\u009BkD»¦v£\u008A"), 0, false);
                    results.Insert(0, extendedHeader);
                }

                UpdateResults(results, -1);

                if (_resultCount > 0 && _autoSelect && !selectionMade)
                {
                    selectionMade = true;
                    _resultsWindow?.__x_xx___xx_____xxxxx_x();
                }

                // UpdateStatus may still commit once here, if results arrived and the pending flag
                // was set. The flag is then cleared in any case.
                UpdateStatus(SearchStage.Finished);
                _xx_x_xx___x_x_x_x_x = false;
            }
            catch (Exception ex)
            {
                // Any exception in the request, UI updates included, is reported through this call
                // instead of escaping the async method.
                ____xxxxx_xxx__xx___x_x_.___xx__x____x__xxxx_xx(Decode("", ""), ex, false);
            }
        }

        /// <summary>
        /// With no filter, the same list instance is returned, not a copy. Otherwise a new list
        /// keeps, in their order, the items whose id is in the set: the set {A} with items [A, B,
        /// A] gives [A, A].
        /// </summary>
        private List<__xxx__x______xx_x_> ApplyIdFilter(List<__xxx__x______xx_x_> items)
        {
            if (_allowedIds == null)
            {
                return items;
            }

            var filtered = new List<__xxx__x______xx_x_>();
            foreach (var item in items)
            {
                if (_allowedIds.Contains(item._x__x___x_xx__x__x__xx__))
                {
                    filtered.Add(item);
                }
            }
            return filtered;
        }

        /// <summary>
        /// Records ids by item kind. Primary-kind items add their id to _primaryIds and their
        /// display name to _namesById, where a later name for the same id replaces the earlier one.
        /// Secondary-kind items add only their id, and headers and other kinds are ignored. Both
        /// lists accept duplicates.
        /// </summary>
        private void RegisterResults(List<__xxx__x______xx_x_> items)
        {
            foreach (var item in items)
            {
                if (item._xx___x_xx__x_xxxxx_x_x == ______x___xxxxx__x____x.__x_xxxxx___x____x_xxx)
                {
                    _primaryIds.Add(item._x__x___x_xx__x__x__xx__);
                    if (!_namesById.ContainsKey(item._x__x___x_xx__x__x__xx__))
                    {
                        _namesById.Add(item._x__x___x_xx__x__x__xx__, item._x_x_______x_x___xx___);
                    }
                    else
                    {
                        _namesById[item._x__x___x_xx__x__x__xx__] = item._x_x_______x_x___xx___;
                    }
                }
                else if (item._xx___x_xx__x_xxxxx_x_x == ______x___xxxxx__x____x._x_x_____xx___x___xxx_x)
                {
                    _secondaryIds.Add(item._x__x___x_xx__x__x__xx__);
                }
            }
        }

        /// <summary>
        /// Builds an id list from the last search. For link ends, the links for the secondary ids
        /// are looked up in the data model and both thought ids of each link are added. Duplicates
        /// are kept: primary [A] and secondary [L], where L joins A and B, with all flags true,
        /// give [A, L, A, B].
        /// </summary>
        public List<Guid> ___x_xxx____x____x_x_x_(bool includePrimary, bool includeSecondary, bool includeLinkEnds)
        {
            var ids = new List<Guid>();
            if (includePrimary)
            {
                ids.AddRange(_primaryIds);
            }
            if (includeSecondary)
            {
                ids.AddRange(_secondaryIds);
            }
            if (includeLinkEnds)
            {
                foreach (var link in _host.___x_x____x___x_xxxxx_x_.__xx___x_xx__xxx____xxx(_secondaryIds).Links)
                {
                    ids.Add(link.ThoughtIdA);
                    ids.Add(link.ThoughtIdB);
                }
            }
            return ids;
        }

        /// <summary>
        /// Runs the name query with the request text and the search-option property, timing it for
        /// the log.
        /// </summary>
        private void SearchThoughts(_x______x_x__x_x_x_____x.___xxxxx__xx_xxx___x____ request, List<__xxx__x______xx_x_> results)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            var found = DataModel._____x__xx__x_xx_x_____x(request._x_xxxx_x_xx_x__x_xx_x_, __x_xx_x__x___xx_xx_____);
            _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._xx_xx___x__xx_x_xx_xx__(LogFormat.______x__x___x_x_x_x_x(Decode("", "\u008Dv\r7ÉêN("), new object[] { request._x_x_xxx_x_x__xx__xx__xx, stopwatch.ElapsedMilliseconds }), 655);
            // Marks the request's name pass as done. The delayed hint popup checks this flag and
            // stays hidden once it is set.
            request.__xx_xx_x___x___xx___x_ = true;

            // A stopped request logs and returns without adding anything to results.
            if (request._xx_xx_x__x___xx_x___x_)
            {
                _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._xx_xx___x__xx_x_xx_xx__(LogFormat.______x__x___x_x_x_x_x(Decode("Uw[GYUY#:5\u0004;\u0004\u001E\u0010\u0012¡¯ô¦à\u0083\u008BÑØ®¤«¹°\u0086\u008EÑ\u0099fskg<X\u001BL\u0018^2md", "%õ\u0096_ây\u0096"), new object[] { request._x_x_xxx_x_x__xx__xx__xx, stopwatch.ElapsedMilliseconds }), 658);
                return;
            }

            _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._xx_xx___x__xx_x_xx_xx__(LogFormat.______x__x___x_x_x_x_x(Decode("", "Mø\u0005Ü\u0099"), new object[] { request._x_x_xxx_x_x__xx__xx__xx, stopwatch.ElapsedMilliseconds }), 662);
            // Passing false drops results that have no entity.
            results.AddRange(_x___x___xx_xx_xxx____(found, false));
            _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._xx_xx___x__xx_x_xx_xx__(LogFormat.______x__x___x_x_x_x_x(Decode("L`R|PJPX3\"\u001D0=\u0011\t\u0019XXý½é¼\u0082ÊßÙÈ\u00A0¾§¿\u0085È\u0086\u0098Ý~=n:\u000C\u0008i_S-8:<\u0004", ""), new object[] { request._x_x_xxx_x_x__xx__xx__xx, stopwatch.ElapsedMilliseconds }), 664);
        }

        /// <summary>
        /// Runs the content query for the scopes selected by the two flags, behind a global
        /// setting. When the setting is off the pass logs and adds nothing, so the content sections
        /// stay empty.
        /// </summary>
        private void SearchContent(_x______x_x__x_x_x_____x.___xxxxx__xx_xxx___x____ request, List<__xxx__x______xx_x_> results, bool firstScope, bool secondScope)
        {
            if (!___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__________xx_x___xxxxxx_)
            {
                _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._xx_xx___x__xx_x_xx_xx__(LogFormat.______x__x___x_x_x_x_x(Decode("¤\u0098\u0087\u009Baa}rpQ\u000C@_ :,>}\r\u0018R\u001Déôï÷ðÆÎ\u0091ÑÑæ\u009E±¯\u0096\u0080\u009E\u0090\u008D(-]o\u0002AQGN \"6>A\n\n\u0015\u001Cñø÷¹ÉÉÇÁÕ¢¦ñ«º\u0087\u009F\u0097\u0093#lpqsCI\u0014_7;999E\u001F\u0007\u001Bóüúæ³", "\u008DY\u001Bã4\u00AD#C\u0004ö£"), Array.Empty<object>()), 669);
                return;
            }

            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // The query is normalized before searching: a fixed two-character ending and a fixed
            // two-character start are cut, and a fixed three-character sequence becomes one
            // character. The Substring lengths match, because Decode returns as many characters as
            // its input has.
            string query = request._x_xxxx_x_xx_x__x_xx_x_;
            if (query.EndsWith(Decode("áå", "\u009A\r÷\"\u000C\u0084à\u00A0")))
            {
                query = query.Substring(0, query.Length - 2);
            }
            if (query.StartsWith(Decode("\u000F\t", "")))
            {
                query = query.Substring(2);
            }
            query = query.Replace(Decode(";\u000F\t", ""), Decode("1", "cÏA\u009C{Èû"));

            var found = DataModel._xx_xx_xxx__x___x_xx__x_(query, firstScope, secondScope);
            _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._xx_xx___x__xx_x_xx_xx__(LogFormat.______x__x___x_x_x_x_x(Decode("i[z6=146\u0008\t\u001D\u000EÒíîäþÌ\u008B\u0095Âðºéõ»\u008C\u009EÑ\u0099tsovtNO_LLf$:{\u0019X\r", "»\u0001¡Îë\u001Bx4ú\u001B,"), new object[] { request._x_x_xxx_x_x__xx__xx__xx, stopwatch.ElapsedMilliseconds }), 685);

            if (request._xx_xx_x__x___xx_x___x_)
            {
                _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._xx_xx___x__xx_x_xx_xx__(LogFormat.______x__x___x_x_x_x_x(Decode("", ""), new object[] { request._x_x_xxx_x_x__xx__xx__xx, stopwatch.ElapsedMilliseconds }), 687);
                return;
            }

            // A conversion failure is logged and leaves this pass's results empty.
            try
            {
                var items = _x___x___xx_xx_xxx____(found, false);
                results.AddRange(items);
            }
            catch (Exception ex)
            {
                _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._x_______x_xx__x_xxx____(LogFormat.______x__x___x_x_x_x_x(Decode("Uo}@\\GS.&o?3D/\u001D8ôóïöôÎÏßÌì£¬¦¸\u008AÓÐÐ\u00856p3", ""), new object[] { ex }), 694);
            }

            _x______x_x__x_x_x_____x._x__x____xxxxxxxxxx__xx._xx_xx___x__xx_x_xx_xx__(LogFormat.______x__x___x_x_x_x_x(Decode("!\u0007\u001B\u0015ðâôü¿âÂõÏ¶¨³¿³\u0080\u0082\u0087©ghbtv\u0005\u000BH\n<oo?3D\u0010C\u0004", ""), new object[] { request._x_x_xxx_x_x__xx__xx__xx, stopwatch.ElapsedMilliseconds }), 696);
        }

        /// <summary>
        /// Converts search results into list items and picks the item kind from the attached
        /// entity: no entity, link, calendar event, or anything else, which is treated as a
        /// thought. The loop runs over a snapshot taken with ToArray, so a change to the input list
        /// meanwhile does not break it.
        /// </summary>
        public List<__xxx__x______xx_x_> _x___x___xx_xx_xxx____(List<Shared._____x___x__x_x__x___x> searchResults, bool includeUnmatched = false)
        {
            var items = new List<__xxx__x______xx_x_>();

            foreach (var result in searchResults.ToArray())
            {
                __xxx__x______xx_x_ item;
                // A result without an entity is kept only when includeUnmatched is true. Its name
                // joins the main text and the detail with the shared separator, or is the main
                // text alone when the detail is null or empty.
                if (result.__xx____xxx_xxx_____x_xx == null)
                {
                    if (includeUnmatched)
                    {
                        item = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x._xx___x___x______x__x__x, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, result.__x_x_x___xxx__x_x__xx);
                        item.___x__xxx_xx_x_xx___xx_x = result._xxx__xxxxx_x______x__xx;
                        item._x_x_______x_x___xx___ = string.IsNullOrEmpty(result.___x__x____xxx___xxxxxx) ? result._xx__xx___x__xx___xx____ : string.Concat(result._xx__xx___x__xx___xx____, Shared._____x___x__x_x__x___x.__x_x_xxxx_xxxxxx_xx__x, result.___x__x____xxx___xxxxxx);
                        items.Add(item);
                    }
                    continue;
                }

                // Links become secondary-kind items, which RegisterResults records in
                // _secondaryIds. The color is set only when the link has one.
                if (result.__xx____xxx_xxx_____x_xx.SearchableEntityType == Entities._xxxx___x___x_x___xx___x.Link)
                {
                    item = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x._x_x_____xx___x___xxx_x, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, result.__x_x_x___xxx__x_x__xx);
                    item._x_x_______x_x___xx___ = result._xx__xx___x__xx___xx____;
                    item._x__x___x_xx__x__x__xx__ = result.__xx____xxx_xxx_____x_xx.Id;
                    var link = (Entities._______x____xxxx___x___)result.__xx____xxx_xxx_____x_xx;
                    if (link._xxxx_x_x__xxxxxx_x_x_x_.HasValue)
                    {
                        item._x___x__x__x_xx_x__x__ = ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(link._xxxx_x_x__xxxxxx_x_x_x_.Value);
                    }
                }
                else if (result.__xx____xxx_xxx_____x_xx.SearchableEntityType == Entities._xxxx___x___x_x___xx___x.CalendarEvent)
                {
                    var calendarEvent = (Entities._____xx___xxx_x__xxxxx)result.__xx____xxx_xxx_____x_xx;
                    item = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x._x___xx_x_____xx__xxx, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, result.__x_x_x___xxx__x_x__xx);
                    item._x_x_______x_x___xx___ = result._xx__xx___x__xx___xx____;
                    // With a source, the source's name is looked up in the data model and appended
                    // after the separator, or used alone when the event's own name is empty:
                    // "Meeting" with source "Work" gives Meeting, separator, Work.
                    if (calendarEvent.SourceId.HasValue)
                    {
                        string sourceName = DataModel.______x__x__x_xxx_x_xx(new SearchEntry(calendarEvent.SourceId.Value, calendarEvent.SourceType, EntrySource.None)).Item;
                        if (item._x_x_______x_x___xx___.Length > 0)
                        {
                            item._x_x_______x_x___xx___ = string.Concat(item._x_x_______x_x___xx___, Shared._____x___x__x_x__x___x.__x_x_xxxx_xxxxxx_xx__x, sourceName);
                        }
                        else
                        {
                            item._x_x_______x_x___xx___ = sourceName;
                        }
                    }
                    item._x__x___x_xx__x__x__xx__ = result.__xx____xxx_xxx_____x_xx.Id;
                    // An event without a color falls back to a fixed default.
                    item._x_x__xxx___xxxx_xx__xx = calendarEvent.Color.HasValue ? ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(calendarEvent.Color.Value) : __x_____x_x_xxx__x_x_x_._xx_xx___xx_x__x__xx_x;
                }
                else
                {
                    // Every other entity type is cast to the thought type; the explicit cast
                    // throws for an entity that is not one.
                    item = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__x_xxxxx___x____x_xxx, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, result.__x_x_x___xxx__x_x__xx);
                    item._x_x_______x_x___xx___ = result._xx__xx___x__xx___xx____;
                    var thought = (Entities.__x_x__xx_x__xxx_x_x____)result.__xx____xxx_xxx_____x_xx;
                    if (thought != null)
                    {
                        // The id and several display fields are copied from the thought, and each
                        // optional value is converted only when present.
                        item._x__x___x_xx__x__x__xx__ = ((Entities._x___x___xx_xxxxx__x__x_)thought).Id;
                        ((Entities._x_x___xxx______xx_xx._x__x_____xxxxx__x____x<Entities.__x_x__xx_x__xxx_x_x____>)__x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x._x____x_xx____xx_____x.__x_x__x__x__x__xxx_xx)._xxx___x_xxxxxx_x_x__xx_(thought);

                        if (thought._x_x__xxxx__x___xx______.HasValue)
                        {
                            item._xx_x__xxxx__x_x__xxxxxx = ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(thought._x_x__xxxx__x___xx______.Value);
                        }

                        if (thought._x_______x_x__x____xxx.HasValue)
                        {
                            item._xx___x_xxx_xx_________x = ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(thought._x_______x_x__x____xxx.Value);
                        }

                        item.__xxxx__xx_x_xx_xxxxx__x = thought.__xxxxx_x_xx_xxx___xx__._x__xxxxx__xxx_x__x__x_x;

                        // Only the presence of a forgotten time matters; the time itself is not
                        // copied.
                        if (thought.ForgottenDateTime.HasValue)
                        {
                            item._x_xxx_x_xxxx___xxxxxxx = true;
                        }

                        item.__xx_xxxxxx_xx___x_x_xxx = thought.Kind;
                    }
                    else
                    {
                        item._x__x___x_xx__x__x__xx__ = result.__xx_xx_x__xx_xxx_x_x_;
                    }
                }

                // In the first mode with a scope set, the scope's own entity is left out of the
                // results.
                if (___x_x__x_xxxxx_x_xx____.HasValue && ________x_xxxx_x__xx__xx == ____xxxxx____x_xx_x_x_x._xx____xx__x__xx_x)
                {
                    if (item._x__x___x_xx__x__x__xx__ == ___x_x__x_xxxxx_x_xx____)
                    {
                        continue;
                    }
                }

                item._xxxxxxx__x__xx_xx__x__ = result._xx_x_xx_x___xx__x____x_;
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Converts issues into issue-tagged items. Each item's name is three localized parts: the
        /// issue-type text and two texts looked up from the issue's own fields, joined by fixed
        /// separators. The issue itself is stored on the item.
        /// </summary>
        public List<__xxx__x______xx_x_> _xx__x____x_xx(List<__x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx> issues, bool includeAll = false)
        {
            var items = new List<__xxx__x______xx_x_>();

            foreach (var issue in issues.ToArray())
            {
                var item = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.___x_xxxxxx_x_xx__x_xxxx, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, Entities._xx___xx_____x_xxx_x_.Issue);
                string typeKey = null;
                // Each known type picks its own key suffix. A type not listed leaves typeKey null,
                // and concatenating null adds nothing, so only the fixed prefix is looked up.
                switch (issue._x____xx_xxxxxx_____xx)
                {
                    case __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x:
                        typeKey = Decode("¢\u009A\u0093oJ|}fBKY", "I\u009C@ÈÂ\u000F\"Çò@ù\u000C");
                        break;

                    case __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x:
                        typeKey = Decode("x$ . 4\u000B\u0019", "´}ò\u0015â\r\u009EgÌì");
                        break;

                    case __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x:
                        typeKey = Decode("", "3:\u008FÔç\u000F");
                        break;

                    case __x__xx____x__x_x___x_x_._x_xx____xx__x__xx____x_:
                        typeKey = Decode("PGPRX_7(", "0´uÀ\u0097E_\u008B\u0091ÉÊÔÏÍ");
                        break;

                    case __x__xx____x__x_x___x_x_._xx___xx__xxx_xxxxxxx_x_:
                        typeKey = Decode("§\u0082p~tu", "¯\u00A0ßÄ6êu");
                        break;

                    case __x__xx____x__x_x___x_x_.___x_x__xx__x____xx__:
                        typeKey = Decode("", "Ì[\u0007¹ÀDê");
                        break;
                }

                string typeName = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "Ô4\nA×A§z") + typeKey, 0, false);
                item._x_x_______x_x___xx___ = typeName + Decode("JOX", "") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "ßäsó?°Ü") + issue._x__x_x_____xx_xxx_xxx__, 0, false) + Decode("", "QÛ\u008DðÓd") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "'~8ËÕ@\u0086Â") + issue.__xxx__xx_xxxxxxx_xxxx_x, 0, false);
                item._xx_x_x_xxx_x___xxx__x_ = issue;

                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Shows items in the results window and creates the window on first use. The hint popup is
        /// always closed first, and if the static check on this field fails the results window is
        /// closed instead. The toolbar is built only at creation, only when some toolbar part is
        /// enabled and skipToolbar is false. A window that already exists keeps the toolbar it got.
        /// </summary>
        private void ShowResults(List<__xxx__x______xx_x_> items, bool skipToolbar)
        {
            CloseHintWindow();

            if (!_xx_xxx__x___x_x_____x.___xx_x__xxx___x_xx__x__(this))
            {
                CloseResultsWindow();
                return;
            }

            if (_resultsWindow == null)
            {
                Widget toolbar = null;
                Rectangle bounds;

                if (_showMenuButton || _showFilters || _showStatusLabel)
                {
                    if (!skipToolbar)
                    {
                        // The toolbar background differs on macOS; its minimum height of 24
                        // matches the menu button.
                        _toolbar = new HBox { Spacing = 5, MinHeight = 24, BackgroundColor = WelreLio.Common.ClientInfo.IsMacOS ? __x_____x_x_xxx__x_x_x_._xxx_xx__xxx_xx__x_xxxxx : __x_____x_x_xxx__x_x_x_.___xxx_x____xxx__x___xx };

                        if (_showMenuButton)
                        {
                            _menuButton = new _xx_xxxx__xx_x____x__xx(Decode("ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083ÔKdqp{V\u0002pU,%.89&\u001E\u0006\rïé\u00A0ôÿ×ÃÞÖÌè½º¼", "ò§uzôa+B\u009E¼JU"), (string)null)
                            {
                                MinWidth = 24,
                                MinHeight = 24,
                                __xxx__xxxxx_x___xxxx___ = true,
                            };
                            // On Windows, the button is held in a flag state while its menu is
                            // open, and the menu's Closed event releases it.
                            _menuButton._xx__xx__xx_xx_x___xx___ += delegate
                            {
                                var menu = _xxx__x_xx__x_x_x__xx_x_._x__xx__xxx_xx_x_xx_xxxx(_menuButton);

                                if (WelreLio.Common.ClientInfo.IsWindows)
                                {
                                    _menuButton._xxx__xx__x_x_xx____x__x = true;
                                    menu.Closed += delegate
                                    {
                                        _menuButton._xxx__xx__x_x_xx____x__x = false;
                                    };
                                }
                            };

                            // PackEnd places later widgets to the left of earlier ones, so from
                            // left to right the bar reads status label, selection box, nearby box,
                            // menu button.
                            _toolbar.PackEnd(_menuButton);
                        }
                        if (_showStatusLabel)
                        {
                            _statusLabel = new _x_xx__xx_x__xxx_xx_x_x { MarginLeft = 2 };
                            _toolbar.PackStart(_statusLabel);
                        }
                        if (_showFilters)
                        {
                            // The initial states mirror the current filter flags, and neither box
                            // takes focus, so typing stays in the field.
                            _selectionCheckBox = new __x__x_x______xxxxxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÒÿÓÆÅÄÀÔÅÉØý\u0080ÞÆÄÓ", "\u008B=UÕÉ  ýñ"), 0, false))
                            {
                                TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Ï¿Å×ÒÒÓ\u0091¬±§«\u0096ÅüeefxwwÓ9bq`|U\u0003P", "±UÉ\u0095UõJCðö\u0005r"), 1, false),
                                State = _limitToSelection ? CheckBoxState.On : CheckBoxState.Off,
                                CanGetFocus = false
                            };
                            // The two filters exclude each other. Switching selection on turns
                            // nearby off, and switching it off leaves nearby as it was.
                            _selectionCheckBox.Toggled += delegate
                            {
                                var isOn = _selectionCheckBox.State == CheckBoxState.On;
                                SetFilters(_limitToNearby && !isOn, isOn);
                            };

                            _nearbyCheckBox = new __x__x_x______xxxxxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("$\u001BäþðòóÍÜÃÑ°å\u0091±\u0089\u008B\u008A\u0082\u009Dvo]wL^", "¼¥æÜ\u009Fºå²"), 0, false))
                            {
                                TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¦\u0099eyqqrB]@P7d\u001206\n\t\u0003\u001AðíßùòÜ", "È²â\u0097¼\u0019\rss³"), 1, false),
                                State = _limitToNearby ? CheckBoxState.On : CheckBoxState.Off,
                                CanGetFocus = false
                            };
                            // Mirrors the handler above with the roles swapped: nearby on turns
                            // selection off, and nearby off keeps selection as it was.
                            _nearbyCheckBox.Toggled += delegate
                            {
                                var isOn = _nearbyCheckBox.State == CheckBoxState.On;
                                SetFilters(isOn, _limitToSelection && !isOn);
                            };

                            // Each checkbox sits in its own holder that does not expand vertically
                            // and is centered in the bar.
                            var checkBoxHolder = new VBox { ExpandVertical = false, VerticalPlacement = WidgetPlacement.Center };
                            checkBoxHolder.PackStart(_nearbyCheckBox);
                            _toolbar.PackEnd(checkBoxHolder);

                            checkBoxHolder = new VBox { ExpandVertical = false, VerticalPlacement = WidgetPlacement.Center };
                            checkBoxHolder.PackStart(_selectionCheckBox);
                            _toolbar.PackEnd(checkBoxHolder);
                        }

                        toolbar = _toolbar;
                    }
                }

                bounds = GetResultsBounds();

                // The last argument tells the window whether the field runs in the second mode.
                _resultsWindow = new __x_x_x_x___x_x_____x_xx(this, _host._xxxxx__x____x_x_xx_x___, _resultsWindowMode, bounds, ParentWindow, DataModel, toolbar, ________x_xxxx_x__xx__xx == ____xxxxx____x_xx_x_x_x._xx_x____xxx_xxx_____x_x);
                _resultsWindow.__xxxxxx__xx_x_xx______ = this;
                _resultsWindow._xx_xxx__x_____xxxxxx_xx += OnResultActivated;
                _resultsWindow.Disposed += OnResultsWindowDisposed;
                _resultsWindow.__xxx_xxxxxx_xxxxxx__ = _resultsWindowFlag;
                // The window is registered in the static list so the most recently opened one can
                // be found; OnResultsWindowDisposed removes it again.
                s_openWindows.Add(_resultsWindow);
            }

            // An empty list closes the window only when there is no toolbar, so a window with
            // filter checkboxes stays open and the filters can still be changed.
            if (items.Count == 0 && _toolbar == null)
            {
                CloseResultsWindow();
                return;
            }

            // Selection-box visibility is refreshed before the items are set, and this may switch
            // the selection filter off.
            __x_x__x___x_xxxxxx_();

            // The window's answer decides whether focus returns to the field after the update.
            var shouldFocus = _resultsWindow._x__xx_xx__xx_xxx_x_xxx(items);

            if (_autoSelect)
            {
                _resultsWindow._x_xxx_____xxx___x_x_x_();
            }

            if (shouldFocus)
            {
                SetFocus();
            }
        }

        /// <summary>
        /// The selection box is shown only while the data model has a selection. Hiding it while
        /// the selection filter is on switches that filter off through SetFilters, which updates
        /// both boxes and makes its follow-up call just as for a user change.
        /// </summary>
        public void __x_x__x___x_xxxxxx_()
        {
            if (_selectionCheckBox != null)
            {
                _selectionCheckBox.Visible = DataModel._xxx_x_xx_____xxxx__x_x.Count > 0;
                if (!_selectionCheckBox.Visible && _limitToSelection)
                {
                    SetFilters(_limitToNearby, false);
                }
            }
        }

        /// <summary>
        /// Unchanged values return at once. If setting State below raises Toggled, the handlers
        /// call back here with the same values and stop at this check. Assumes both checkboxes
        /// exist, which is true only after a toolbar with filters was built.
        /// </summary>
        private void SetFilters(bool limitToNearby, bool limitToSelection)
        {
            if (_limitToNearby == limitToNearby && _limitToSelection == limitToSelection)
            {
                return;
            }

            _limitToNearby = limitToNearby;
            _limitToSelection = limitToSelection;

            _nearbyCheckBox.State = _limitToNearby ? CheckBoxState.On : CheckBoxState.Off;
            _selectionCheckBox.State = _limitToSelection ? CheckBoxState.On : CheckBoxState.Off;

            _xxxx_xx_x______x__xxxx_(null);
        }

        /// <summary>
        /// Sets the nearby box to the opposite of the current nearby flag. The flag itself changes
        /// only if the box's Toggled handler runs.
        /// </summary>
        public void _x_x___xx__xxx___x_xxx__()
        {
            _nearbyCheckBox.State = _limitToNearby ? CheckBoxState.Off : CheckBoxState.On;
        }

        /// <summary>
        /// When results exist and the pending flag is set, the flag is cleared and the selection
        /// committed, so this happens at most once until the flag is set again. Every stage except
        /// Finished appends the progress suffix to the status text.
        /// </summary>
        private void UpdateStatus(SearchStage stage)
        {
            if (_resultCount > 0 && _xx_x_xx___x_x_x_x_x)
            {
                _xx_x_xx___x_x_x_x_x = false;
                CommitSelection();
            }

            string progressSuffix = stage == SearchStage.Finished ? "" : Decode("[", "#\u008C\\o~\u00A0i\u0095<") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("õÈÕÉ¡¡\u0082²\u00AD\u0090\u0080\u0087ÔDfeyzvCu[3", "\"E·\u0087\\"), 0, false) + Decode(" ", "F!\u009B¦Óã");
            if (_statusLabel != null)
            {
                string statusText;
                // Exactly one result uses the singular text; zero and larger counts use the count
                // template.
                if (_resultCount == 1)
                {
                    statusText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("B}~TN\\i':%;*K#\u001D\u001FÌéûõõ", "ïEZ\u0081½\u009E"), 0, false) + progressSuffix;
                }
                else
                {
                    statusText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "Î¬\u0093a\u0081!*Û"), new string[] { _resultCount.ToString(Decode("v/", "\n¢Ë\u009F4£®")) }) + progressSuffix;
                }

                _statusLabel.Text = statusText;
            }
        }

        /// <summary>
        /// Passes the items and the index straight to the window; every call in this class uses -1.
        /// </summary>
        private void UpdateResults(List<__xxx__x______xx_x_> items, int index)
        {
            if (_resultsWindow == null)
            {
                // window not yet created
                ShowResults(items, false);
                return;
            }

            _resultsWindow._x____xxx_xxxx_xx___(items, index);
        }

        /// <summary>
        /// Starts from the field's bounds as given by the static helper. With the widening flag the
        /// rectangle grows to both sides: X 500 and width 200 become X 200 and width 500. The extra
        /// width and height are added afterwards.
        /// </summary>
        private Rectangle GetResultsBounds()
        {
            Rectangle bounds = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx__xx____xx___xxx_x(this);
            if (_x__x_x___xx__xx__xxx_x)
            {
                bounds.X -= bounds.Width * 1.5;
                bounds.Width *= 2.5;
            }

            bounds.Width += _xxxx_xxx____x__x_x__xx_;
            bounds.Height += _x__xxx_x_x_xxx_x_x_x__x;

            return bounds;
        }

        /// <summary>
        /// Hide and Dispose run only when the popup is not already disposed. The field is cleared
        /// either way, so the next search builds a fresh popup.
        /// </summary>
        private void CloseHintWindow()
        {
            if (_hintWindow != null)
            {
                if (!_hintWindow.IsDisposed)
                {
                    _hintWindow.Hide();
                    _hintWindow.Dispose();
                }
                _hintWindow = null;
            }
        }

        /// <summary>
        /// Holds the item most recently activated in the window, set by OnResultActivated.
        /// CommitSelection promotes it to the committed item only when it is a header row.
        /// </summary>
        public ___xxx_x____x__x_x___xx _x__xxxx__x_xxxx____ { get; private set; }
        public ___xxx_x____x__x_x___xx _x__x_x_x____xx__xxx___x { get; private set; }

        /// <summary>
        /// Handles activation of a row. The calendar event, selected entry and selected item are
        /// cleared first, so values from an earlier row never carry over. Rows of the first tested
        /// type are only recorded, and header rows commit on a click. For every other row the
        /// entity decides the effect, and the click count and mode decide whether to commit or,
        /// with a scope, to write the entity's name into the field.
        /// </summary>
        private void OnResultActivated(object sender, __x_x______xx____x___x__ e)
        {
            _____x___x____xxxxxxx__ = null;
            _selectedEntry = null;
            _selectedItem = null;

            _x__xxxx__x_xxxx____ = e._xx_x_xxx___x___xx;

            if (e._xx_x_xxx___x___xx is _x__x_xx_____xx_x_xx_)
            {
                return;
            }

            if (e._xx_x_xxx___x___xx is __x_x__x___xxxx_x_x__xx_)
            {
                // A header row commits only on a click count above zero; any other activation of
                // it does nothing.
                if (e._xxxx_x_x_xx_______x > 0)
                {
                    CommitSelection();
                }
                return;
            }

            if (e._xx_x_xxx___x___xx.___xx_x__xxxx__x___x_x != null)
            {
                _selectedEntry = e._xx_x_xxx___x___xx.___xx_x__xxxx__x___x_x;
            }
            if (e._xx_x_xxx___x___xx.____xx_xxxx__xx__xx_x_ != null)
            {
                _selectedItem = e._xx_x_xxx___x___xx.____xx_xxxx__xx__xx_x_;
            }

            var entity = e._xx_x_xxx___x___xx.______xx__x_x_x___xx___x;

            // When the event flag is set, thoughts and links are opened through a separate call by
            // id, and nothing is picked or committed.
            if (e.____x_x_x_x_x_xx_x_xxx__)
            {
                if (entity is Entities.__x_x__xx_x__xxx_x_x____)
                {
                    _xxx__x_xx__x_x_x__xx_x_._____xxx_x_x___xxxxxxx(entity.Id);
                    return;
                }
                if (entity is Entities._______x____xxxx___x___)
                {
                    _xxx__x_xx__x_x_x__xx_x_._xx_x__xx_xx__xxxxxx_x(entity.Id);
                }
                return;
            }

            // Only links and thoughts become picked entries, tagged with the search source.
            if (entity is Entities._______x____xxxx___x___ || entity is Entities.__x_x__xx_x__xxx_x_x____)
            {
                var entry = new SearchEntry(entity.Id, entity.SearchableEntityType, EntrySource.Search);
                AddPickedEntry(entry);

                // A click with Command or Control held hands the entity to the data model and
                // stops before any commit or text change.
                if (e._xxxx_x_x_xx_______x > 0 && (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)))
                {
                    DataModel._x_x_____xx__x__x___x_(entity);
                    return;
                }
            }
            else if (entity is Entities._____xx___xxx_x__xxxxx)
            {
                // A calendar event is looked up again by id, and its source, if it has one,
                // becomes the picked entry.
                _____x___x____xxxxxxx__ = DataModel.___x____xxx_xx_x_x_x_x_x(entity.Id).CalendarEvent;
                if (_____x___x____xxxxxxx__ != null)
                {
                    if (_____x___x____xxxxxxx__.SourceId.HasValue)
                    {
                        var sourceEntry = new SearchEntry(_____x___x____xxxxxxx__.SourceId.Value, _____x___x____xxxxxxx__.SourceType, EntrySource.None);
                        AddPickedEntry(sourceEntry);
                    }
                }
            }

            // && binds tighter than ||: a double click always commits, and in the second mode a
            // single click does too.
            if (e._xxxx_x_x_xx_______x > 1 || ________x_xxxx_x__xx__xx == ____xxxxx____x_xx_x_x_x._xx_x____xxx_xxx_____x_x && e._xxxx_x_x_xx_______x > 0)
            {
                CommitSelection();
                return;
            }

            // In scope mode the picked-entries getter reports only picked thoughts whose names
            // already appear as ';'-separated items in the text. So the name is written only when
            // it is not already there.
            if (HasScope && !_xx__xx_____x_x_______x_.Any(picked => picked._xx___xx_x_x_x__xxx____x == entity.Id))
            {
                var suffix = "";
                if (e._xxxx_x_x_xx_______x > 0)
                {
                    suffix = Decode("ÏÛ", "₧₦₣₺${+ә\u0081ƃ");
                }

                // This flag stays true while the text is rewritten and the action is raised, and
                // is reset afterwards.
                __xxxx__xx_x___xx__x__xx = true;
                int separatorIndex = _x_xxxxx__xxxxx_____xxxx.LastIndexOf(';');
                // Inside this branch the scope is always set, so the check comes down to whether
                // the text has a ';'. The part after the last ';' is replaced: "Alpha; Be" becomes
                // "Alpha", then the fixed separator, the entity name and the suffix. Without a
                // ';', the whole text becomes the name plus the suffix.
                if (___x_x__x_xxxxx_x_xx____.HasValue && separatorIndex != -1)
                {
                    string head = _x_xxxxx__xxxxx_____xxxx.Substring(0, separatorIndex);
                    _x_xxxxx__xxxxx_____xxxx = string.Concat(head, Decode("fD", "9>¼)¶^\u001F´sÏÀG"), entity.NameForSearch, suffix);
                }
                else
                {
                    _x_xxxxx__xxxxx_____xxxx = string.Concat(entity.NameForSearch, suffix);
                }

                // The action is raised with the reason that marks the change as coming from a
                // chosen search result.
                _x_x_xx___xxx_x___x_._x__xx_xxx_____xx_xxxxx(Ixlerio.__xx_xxx___x_x___xxx____.SearchResultChosen, false, true);

                __xxxx__xx_x___xx__x__xx = false;
            }
        }

        /// <summary>
        /// Removes the window from the static list and clears the field, so the next ShowResults
        /// builds a new window.
        /// </summary>
        private void OnResultsWindowDisposed(object sender, EventArgs e)
        {
            s_openWindows.Remove(_resultsWindow);
            _resultsWindow = null;
        }

        /// <summary>
        /// Disposal clears _resultsWindow through OnResultsWindowDisposed. The name map is emptied
        /// here, so later name lookups fall back to the data model.
        /// </summary>
        private void CloseResultsWindow()
        {
            _resultsWindow?.Dispose();
            _namesById.Clear();
        }

        /// <summary>
        /// True only for a visible window with at least one counted result; header rows are not
        /// counted.
        /// </summary>
        public bool _xx__x___xxxx__xx__xxx { get { return _resultsWindow != null && _resultsWindow.Visible && _resultCount > 0; } }

        /// <summary>
        /// Builds the hint popup once and reuses it for later requests. An already visible popup is
        /// left as it is. After a 250 ms delay the popup is shown only if the request is neither
        /// stopped nor past its name pass and the popup was not closed meanwhile. A visible results
        /// window is closed before it appears.
        /// </summary>
        private async Task ShowHintWindowAsync(_x______x_x__x_x_x_____x.___xxxxx__xx_xxx___x____ request)
        {
            if (_hintWindow == null)
            {
                _hintWindow = new MenuPopup(this);
                _hintWindow.Decorated = false;
                _hintWindow.Resizable = false;
                _hintWindow.Padding = 0;
                _hintWindow.CanBecomeKey = false;
                _hintWindow.ShowInTaskbar = false;

                var content = new HBox();
                var spinner = new ___x____xx_xxxx_x__xx_x_ { HeightRequest = 20, WidthRequest = 20 };
                content.PackStart(spinner);
                content.PackStart(new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÅøÅÙÑÑ\u0092¢½\u00A0°\u0097Ä¢\u009Daum}uMM", "ºÐ®³¼Å½»"), 0, false)));
                _hintWindow.Content = content;

                var origin = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__x_____x_____x_xxxx__(this);
                // Placed at the field's origin shifted down by the field's height, with the
                // field's width and a height of 20, so the popup sits right under the field.
                _hintWindow.ScreenBounds = new Rectangle(origin.X, origin.Y + ScreenBounds.Height, ScreenBounds.Width, 20);
            }

            if (_hintWindow.Visible)
            {
                return;
            }

            await Task.Delay(250);

            if (request._xx_xx_x__x___xx_x___x_ || request.__xx_xx_x___x___xx___x_ || _hintWindow == null)
            {
                return;
            }

            if (_x___xxx____x__x_xx__x__)
            {
                CloseResultsWindow();
            }

            _hintWindow.Show();
        }
    }
}
