/*
 * Static helpers for an Xwt desktop UI that move work onto the application thread and act on the
 * instances listed in _xx_x___xxx__x_x_x_xx_x_._xx___xx___x__xx__x___ and the entries in
 * _xxx___xxxx__xx_x_x_xx_x. Event handlers either push a new value into matching items or open a
 * matching OpenBrainInfo record, reusing the current instance when there is one.
 * _x_xxx____x_x_xxxxxxx_x_ runs an action on the thread pool and shows a message dialog only if
 * the action outlasts a delay. _xxx___xxx__xx___xx___x_ switches the active entry and writes the
 * static key that the record lookup in _x_x___x_____x__xx_x_x__ filters on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.___xxxx____x___x___xx_x_;
using _x_x__x_xxx___xxxxxx_xx_ = WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_;
using _x___xxxxxx_____x_xxxx_x = WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x;
using _x__x_xxxx__xx_x__x_xx_ = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_;


namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _x_xxx____x___x__x_____x : WelreLio.Core.IAllowProProvider
    {
        /// <summary>
        /// Xwt transfer formats, keyed by CLR type, for passing these objects through drag-and-drop
        /// or clipboard data.
        /// </summary>
        public static readonly TransferDataType _x___xx_x_x__xxxxxxx_xx_ = TransferDataType.FromType(
            typeof(WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.__x_xx___x_x_x_x___x__x_));

        public static readonly TransferDataType _xxxx____x_xx_xx_x____x = TransferDataType.FromType(
            typeof(WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.___x__xx_x_xx___x_xx_xx));

        public static readonly string ______xx____x_x_xx_x = typeof(WelreLio._xxxxxx__x_xxxxx__xxx__
            .____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.___x__xx_x_xx___x_xx_xx).AssemblyQualifiedName;

        private static readonly string __x___x_x_____x__xxxxx_x = __x_xx_xx__x_x__x_xxx__("))840\n\u000E", "xèÎ\u0010");

        private static readonly string _x_____x_x_____x_xxx__x = __x_xx_xx__x_x__x_xxx__("\u0081ÓÅ°¦¹", "");

        /// <summary>
        /// One logger is created for the whole class when it is first used; every handler below
        /// writes to it.
        /// </summary>
        private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger _xx__x_x____xx__xx_x_ =
            WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(__x_xx_xx__x_x__x_xxx__("", "\u0098 ÅÄ\u00AD\u0085Ö\u0089/AÄW@`"));

        private static readonly int _xx__x_x_xx__x_x_xx___ =
            WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows ? 50 : 100;

        private static System.Version _______x_____x_x____x___ = new System.Version(10, 0, 56, 0);

        private static readonly DateTime _x__x_xx_x___xx_xx_x_x = DateTime.MaxValue;

        private static DateTime _x_xxx__xx_xx_x_xxxx_ = DateTime.MinValue;

        /// <summary>
        /// Re-entrancy guard for _xxx___xxx__xx___xx___x_: while it is true, that method neither
        /// shows the window from __xxx_xx_________x_x_xx_ nor opens a second AccountWindow.
        /// </summary>
        private static bool _____x_xxxx_xxx_xx_xx_ = false;

        /// <summary>
        /// Walks every item of every instance, keeps items whose payload is a
        /// _x__xx_x___x__x__x____xx, and maps each payload key to its entry in
        /// ___x_x_xx__x__x_xxx___, so the list keeps first-seen order and has no duplicate keys.
        /// </summary>
        private static List<_x_x__x_xxx___xxxxxx_xx_> _x__xx_xxxx___xxx__xx_()
        {
            List<_x_x__x_xxx___xxxxxx_xx_> list = new List<_x_x__x_xxx___xxxxxx_xx_>();
            foreach (_xx_x___xxx__x_x_x_xx_x_ current in _xx_x___xxx__x_x_x_xx_x_._xx___xx___x__xx__x___)
            {
                foreach (_xxx__xx_x____xxx___x___ current2 in current._xxx___xxxx_xxxxx___x___._xx_xx_x_xx_x_x____xx_x._xx_x____x_xxx__x_x__xx)
                {
                    _x__xx_x___x__x__x____xx _x__xx_x___x__x__x____xx;
                    // The Any check looks only at entries already added, so a key with no matching
                    // entry is looked up again each time it reappears and is skipped each time.
                    if ((_x__xx_x___x__x__x____xx = (current2._xxxx_xxxx________xxxxx as _x__xx_x___x__x__x____xx)) != null && !list.Any((_x_x__x_xxx___xxxxxx_xx_ _x___x_x_xx_x_xx__xxx_xx) => _x___x_x_xx_x_xx__xxx_xx.__x_______x__xxx__x_ == _x__xx_x___x__x__x____xx.____xxx_x____x__xx_x__x_))
                    {
                        // SingleOrDefault returns null when no entry has the key and throws
                        // InvalidOperationException when two or more do.
                        _x_x__x_xxx___xxxxxx_xx_ _x__x_x__x_x___xxxx__xx_ = _xxx___xxxx__xx_x_x_xx_x.___x_x_xx__x__x_xxx___.SingleOrDefault(delegate (_x_x__x_xxx___xxxxxx_xx_ _x___x_x_xx_x_xx__xxx_xx)
                        {
                            return _x___x_x_xx_x_xx__xxx_xx.__x_______x__xxx__x_ == _x__xx_x___x__x__x____xx.____xxx_x____x__xx_x__x_;
                        });
                        if (_x__x_x__x_x___xxxx__xx_ != null)
                        {
                            list.Add(_x__x_x__x_x___xxxx__xx_);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Event handler: logs the event's entry and value, then updates matching items on the
        /// application thread, because the items are UI objects.
        /// </summary>
        private static void _x__xxxx_x___xxx_xxxxxx_(object __xxxxx__xx_xx_xxxx_x_x_, _xxx_x___xxxx__x_x__xxxx args)
        {
            _xx__x_x____xx__xx_x_._x__xxx___xx_xxx_x__xx_x(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(__x_xx_xx__x_x__x_xxx__("", "©½\u007Fò\u007F`APX8"), args._x_xx__xx_xxxx__xx______._xxxx_x_x_xxx_xx__x_x___, __x_xx_xx__x_x__x_xxx__("\u0016", "½\u0091lzµ\u008EµÒì½"), $"{args.___xxxxx_____xx_x__x__x_}"), Array.Empty<object>()), 1090);
            Xwt.Application.ExecuteOnApplicationThread(delegate
            {
                // All items from all instances are gathered into one list before any of them is
                // changed.
                List<_xxx__xx_x____xxx___x___> items = new List<_xxx__xx_x____xxx___x___>();
                foreach (_xx_x___xxx__x_x_x_xx_x_ current in _xx_x___xxx__x_x_x_xx_x_._xx___xx___x__xx__x___)
                {
                    foreach (_xxx__xx_x____xxx___x___ current2 in current._xxx___xxxx_xxxxx___x___._xx_xx_x_xx_x_x____xx_x._xx_x____x_xxx__x_x__xx)
                    {
                        items.Add(current2);
                    }
                }
                foreach (_xxx__xx_x____xxx___x___ item in items)
                {
                    _x__xx_x___x__x__x____xx entry = item._xxxx_xxxx________xxxxx as _x__xx_x___x__x__x____xx;
                    // An item is updated only if its payload is the right type, its boolean flag
                    // is set, its target object is non-null and its key equals the event entry's
                    // key; all other items are left unchanged.
                    if (entry != null && entry._xx__x_x_____xxxx_____ && entry._____xx_xx_____x_____x__ != null && entry.____xxx_x____x__xx_x__x_ == args._x_xx__xx_xxxx__xx______.__x_______x__xxx__x_)
                    {
                        entry._____xx_xx_____x_____x__.__xx_x___xx__xxxx_xxx___ = args.___xxxxx_____xx_x__x__x_;
                    }
                }
            }, true);
        }

        public _x_xxx____x___x__x_____x()
        {
        }

        /// <summary>
        /// Event handler: on the application thread, finds the single record whose Id and UserId
        /// match the event and whose source key is the static _x_xxxx__x_x_xxxxxxx___. If no record
        /// matches, nothing happens.
        /// </summary>
        private static void _x_x___x_____x__xx_x_x__(object _x_xxx_xx_x__xxx__xxxx_x, _x______x_x____x__x_xx _x_xxxx________xxx_xx_xx)
        {
            Xwt.Application.ExecuteOnApplicationThread(delegate
            {
                _xx_x___xxx__x_x_x_xx_x_ associateProgram = _xx_x___xxx__x_x_x_xx_x_.Current;
                // SingleOrDefault throws if more than one record matches both Id and UserId.
                OpenBrainInfo appComServerSelectionHandler_ = (from _x_x_xx_x____x___xx_x__ in _xxx___xxxx__xx_x_x_xx_x._xx_xx_x__x_x___x_xxxx(_x_xxxx__x_x_xxxxxxx___, true, true, false)
                                                                          where _x_x_xx_x____x___xx_x__.Id == _x_xxxx________xxx_xx_xx._xxxxxxxx_____x__x_xxxx && _x_x_xx_x____x___xx_x__.UserId == _x_xxxx________xxx_xx_xx._x___x_xx__xx_xx_xx__x
                                                                          select _x_x_xx_x____x___xx_x__).SingleOrDefault<OpenBrainInfo>();
                if (appComServerSelectionHandler_ != null)
                {
                    if (associateProgram != null)
                    {
                        // When a current instance exists it is brought to the front, and the
                        // record is opened there instead of in a new instance.
                        associateProgram.Present();
                        Guid? guid = associateProgram.ActivePanel?._x_xx__x__x___xxxx_x___x.Brain.Id;
                        Guid _x___x__xxx__xx_x = appComServerSelectionHandler_.Id;
                        // True when the active panel is missing or shows another record. For
                        // example, panel Id A and record Id B leads to ____x_x_x_______xx___x_;
                        // the same Id leads to _x_xx_x___xxx_xxx_xx_x___.
                        if (!(guid != null) || !(guid.GetValueOrDefault() == _x___x__xxx__xx_x))
                        {
                            associateProgram.____x_x_x_______xx___x_(appComServerSelectionHandler_, null, appComServerSelectionHandler_.UserId, true);
                        }
                        else
                        {
                            associateProgram._x_xx_x_xxx_xxx_xx_x___(appComServerSelectionHandler_);
                        }
                        // The event's value is then passed to whichever panel is active after the
                        // open or refresh.
                        _xx_x___xxx__x_x_x_xx_x_._x_x_xx_x____xx____x_x_(associateProgram.ActivePanel._x_xx__x__x___xxxx_x___x, _x_xxxx________xxx_xx_xx._xx___xx_xxxx_______x__x, true);
                        return;
                    }
                    else
                    {
                        // With no current instance, a new one is created from the record and the
                        // event's value.
                        _xx_x___xxx__x_x_x_xx_x_._x__x_x__xx__x______xx_x(appComServerSelectionHandler_, new Guid?(_x_xxxx________xxx_xx_xx._xx___xx_xxxx_______x__x), null);
                    }
                }
            }, true);
        }

        /// <summary>
        /// Runs the action on the thread pool. If it has not finished within
        /// _x___x__xxx______x___xxx milliseconds, a dialog titled __xxxx_x_xxxx_xxx__x_xx_ shows
        /// _x_x_xx__xxx_x_xxxx_xxx_. After the action returns normally, the dialog is closed from
        /// the UI thread.
        /// </summary>
        public static async Task _x_xxx____x_x_xxxxxxx_x_(Action ____x__x_xxx_x_x__x__xx_, int _x___x__xxx______x___xxx, string __xxxx_x_xxxx_xxx__x_xx_, string _x_x_xx__xxx_x_xxxx_xxx_)
        {
            _x_x_xx_____x___x_xx__x_ __x_x____x__x_x__x_x__ = null;
            Task _x__xxx__x_____x___xx = Task.Run(delegate
            {
                try
                {
                    ____x__x_xxx_x_x__x__xx_();
                }
                catch (Exception ex)
                {
                    // A failed action is logged with the title, the message and the exception, and
                    // then rethrown so that the task ends faulted.
                    _xx__x_x____xx__xx_x_.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(new string[]
                    {
                        __x_xx_xx__x_x__x_xxx__("", "Ï+<\u000C3\u0015|ö"),
                        __xxxx_x_xxxx_xxx__x_xx_,
                        __x_xx_xx__x_x__x_xxx__("", "¦êcºÑ\u0003þ½å\u0002©ª"),
                        _x_x_xx__xxx_x_xxxx_xxx_,
                        __x_xx_xx__x_x__x_xxx__("÷ê", "ð\u008F9 r<\u0085ä"),
                        $"{ex}"
                    }), Array.Empty<object>()), 1137);
                    throw;
                }
                Xwt.Application.Invoke(delegate
                {
                    // The dialog exists only when the delay won the race below, so a quick action
                    // never creates, closes or disposes one.
                    if (__x_x____x__x_x__x_x__ != null)
                    {
                        __x_x____x__x_x__x_x__._x_xxxxxxx_xx_xxxx___xxx = true;
                        __x_x____x__x_x__x_x__.Close();
                        __x_x____x__x_x__x_x__.Dispose();
                    }
                }, true);
            });
            // WhenAny returns whichever task ends first. With a delay of 500 and an action taking
            // 2000 ms, the delay ends first and the dialog is shown at about 500 ms; an action
            // taking 100 ms shows no dialog.
            if (await Task.WhenAny(_x__xxx__x_____x___xx, Task.Delay(_x___x__xxx______x___xxx)) != _x__xxx__x_____x___xx)
            {
                __x_x____x__x_x__x_x__ = new _x_x_xx_____x___x_xx__x_();
                __x_x____x__x_x__x_x__.Title = __xxxx_x_xxxx_xxx__x_xx_;
                Label label = new _xxxx__xxx_xx_____xxx_(_x_x_xx__xxx_x_xxxx_xxx_)
                {
                    Margin = 10,
                    Wrap = WrapMode.Word,
                    WidthRequest = 300,
                    TextAlignment = Alignment.Center
                };
                __x_x____x__x_x__x_x__.Content = label;
                // The dialog is shown with the current instance as its parent window.
                __x_x____x__x_x__x_x__._x_xxxxxxx__xxx__x_xx_(_xx_x___xxx__x_x_x_xx_x_.Current);
            }
            // Awaits the action in both cases, so the caller resumes only after the action has
            // finished.
            await _x__xxx__x_____x___xx;
            if (_x__xxx__x_____x___xx.IsFaulted)
            {
                throw _x__xxx__x_____x___xx.Exception;
            }
        }

        /// <summary>
        /// Event handler that switches to the event's entry on the application thread and asks that
        /// an AccountWindow be opened.
        /// </summary>
        public static void _xx_x___xxx__x_x_xxx__xx(object ___xxx__x__x___xx_x_x___, _x__xxx__xx_x____xxx_x__ _xxx__xx__x_xxxx_xxxx___)
        {
            Xwt.Application.ExecuteOnApplicationThread(delegate
            {
                _xxx___xxx__xx___xx___x_(_xxx__xx__x_xxxx_xxxx___._x_x___xx__xxxx__xxx_xx, true);
            }, true);
        }

        /// <summary>
        /// Sends the progress text to two separate receivers, in this order.
        /// </summary>
        public static void _xx_x_x_x__xxx__x__x_(object ___x__x_x___xxx_x__xx_x, WelreLio._xxxxxx__x_xxxxx__xxx__.ProgressEventArgs _xx__x__xxx_xxxx_xx_x)
        {
            __x___x__x_x_x__xxx_____.__x__x_xxxxxxxxxxx_xx_xx(_xx__x__xxx_xxxx_xx_x.Text);
            ____xxx__xxx_xx__xx__x_.__xxxxxxxxx__x__x__x(_xx__x__xxx_xxxx_xx_x.Text);
        }

        /// <summary>
        /// Opens an AccountWindow. A non-null static ____x_xxx_xxxx_xxx_xxxxx is used as-is with
        /// the flag forced to false; otherwise an account comes from _xxxx___xxx_x_x_x__xxxx() and
        /// the caller's flag is used.
        /// </summary>
        public static void ____xx__x__xxx__x_x__x__(bool __xx__x__x___x____xx___x)
        {
            _x___xxxxxx_____x_xxxx_x associateProgram;
            bool flag;
            if (WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x.____x_xxx_xxxx_xxx_xxxxx != null)
            {
                associateProgram = WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x.____x_xxx_xxxx_xxx_xxxxx;
                flag = false;
            }
            else
            {
                associateProgram = _xxx___xxxx__xx_x_x_xx_x._xxxx___xxx_x_x_x__xxxx();
                flag = __xx__x__x___x____xx___x;
            }
            AccountWindow associateProgram2 = new AccountWindow(associateProgram);
            // The application menu is attached to the window only when AppDescription's
            // _x_x___xx__x_xxx_____x_ is true.
            if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_)
            {
                Menu menu = AppController._xxxx__xx_xxx____x_x_x__(null);
                associateProgram2.MainMenu = menu;
            }
            associateProgram2.__xxx_x_xx_x_xx_xx__x_x_ = flag;
            associateProgram2._x_xxxxxxx__xxx__x_xx_(_xx_x___xxx__x_x_x_xx_x_.Current);
        }

        /// <summary>
        /// Switches to the given entry and first records a fallback key: the first other entry
        /// whose ___xx__x_xxx_xx____xxx_x value differs and whose _x__xxxx_xx_x_______x_x flag is
        /// set.
        /// </summary>
        public static void _xxx___xxx__xx___xx___x_(_x_x__x_xxx___xxxxxx_xx_ _xx_xxx_____xxx_x_x___, bool _x_x_xx_xx_xx__xx_xxxxx)
        {
            List<_x_x__x_xxx___xxxxxx_xx_> list = _xxx___xxxx__xx_x_x_xx_x.___x_x_xx__x__x_xxx___.Where((_x_x__x_xxx___xxxxxx_xx_ _x___x_x_xx_x_xx__xxx_xx) => _x___x_x_xx_x_xx__xxx_xx.___xx__x_xxx_xx____xxx_x != _xx_xxx_____xxx_x_x___.___xx__x_xxx_xx____xxx_x && _x___x_x_xx_x_xx__xxx_xx._x__xxxx_xx_x_______x_x).ToList<_x_x__x_xxx___xxxxxx_xx_>();
            _x_xxxx__x_x_xxxxxxx___ = ((list.Count > 0) ? list.First<_x_x__x_xxx___xxxxxx_xx_>().__x_______x__xxx__x_ : _x_x__x_xxx___xxxxxx_xx_._xx_xx_xxx__x___xx_x__x_);
            _xx_x___xxx__x_x_x_xx_x_.___x_xxxx_xxx____xxxx_x(_xx_xxx_____xxx_x_x___.__x_______x__xxx__x_);
            if (!_____x_xxxx_xxx_xx_xx_)
            {
                _xx_x___xxx__x_x_x_xx_x_.__xxx_xx_________x_x_xx_(null).Show();
            }
            _xxx___xxxx__xx_x_x_xx_x.__xxxxxx__x_x_xxxx_xxx_(_xx_xxx_____xxx_x_x___.___xx__x_xxx_xx____xxx_x);
            // The AccountWindow opens only when asked for and when no other call is already
            // opening one.
            if (_x_x_xx_xx_xx__xx_xxxxx && !_____x_xxxx_xxx_xx_xx_)
            {
                _____x_xxxx_xxx_xx_xx_ = true;
                // First throws if no account has the entry's _x__x_____x_______x_xxx_ value.
                new AccountWindow(_xxx___xxxx__xx_x_x_xx_x._xx___xxx___x____xx_x_x().First((_x___xxxxxx_____x_xxxx_x _xx_xx_xxx_x_x__x_x_xx_) => _xx_xx_xxx_x_x__x_x_xx_.___xx__x_xxx_xx____xxx_x == _xx_xxx_____xxx_x_x___._x__x_____x_______x_xxx_), _xx_xxx_____xxx_x_x___._xxxx_x_x_xxx_xx__x_x___)
                {
                    __xx__x___xxx_x___x___x = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__x_xx_xx__x_x__x_xxx__("", ""), 0, false)
                }._x_xxxxxxx__xxx__x_xx_(_xx_x___xxx__x_x_x_xx_x_.Current);
                // The guard covers only the call that opens the window and is cleared as soon as
                // that call returns.
                _____x_xxxx_xxx_xx_xx_ = false;
            }
            // The ClientCoordinator is notified on every call, whether or not a window was opened.
            __xxxxx____x____xx___xx.____x__xxxx_xx_xx_xxxx<ClientCoordinator>().__x____x_xxx_xx__xxx();
        }
    }
}
