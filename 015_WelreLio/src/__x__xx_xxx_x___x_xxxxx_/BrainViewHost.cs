using System;
using System.Linq;
using WelreLio;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._x___x_x_x_x____x_x_xx;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio.__x_x___xxx___x__x;
using WelreLio.__x_x_x_xxx___xxxxxx_xx;
using WelreLio.__x_xx_xxx_x_x__x___xx___x;
using WelreLio.__x_xx_xxx_x_x__x___xx___x._x_xx_x____xxx__xx;
using WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx;
using WelreLio.__x__xx_xxx_x___x_xxxxx_._xxx_x__x_xxxx_x___x_;
using WelreLio.__xx_x_x_xx____x___x__;
using WelreLio.__xx_x_x_xx____x___x__.__x___x__x___xx_x_xx;
using WelreLio.__xx_x_x_xx____x___x__._xxxx_x__xx_x____xxxxx__;
using WelreLio.Search.Algorithms;
using Xwt;
using Xwt.Drawing;
using ______xx_xxx_xx__xx__xx;
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    /// <summary>
    /// The parent in which the UI is put : this is the container of the welcome's MainView.
    /// </summary>
    public class BrainViewHost : Widget
    {
        /// <summary>
        /// Gets the <see cref="_____x_x__xx______xx"/> panel that was added to the overall UI panel associated to this instance.
        /// null if no instance is associated to this <see cref="BrainViewHost" />.
        /// </summary>
        /// <value> null if not shown, the corresponding panel else. </value>
        public _____x_x__xx______xx TabbedView { get; private set; }
        /// <summary>
        /// Gets the <see cref="_x__x__xxx___xxx__x__xxx"/> panel that was added to the overall UI panel associated to this instance.
        /// null if no instance is associated to this <see cref="BrainViewHost" />.
        /// </summary>
        /// <value> null if not shown, the corresponding panel else. </value>
        public _x__x__xxx___xxx__x__xxx WelcomeView { get; private set; }
        /// <summary>
        /// Gets the <see cref="_x__xx__x_______x___x__x"/> panel that was added to the overall UI panel associated to this instance.
        /// null if no instance is associated to this <see cref="BrainViewHost" />.
        /// </summary>
        /// <value> null if not shown, the corresponding panel else. </value>
        public _x__xx__x_______x___x__x BusyView
        {
            get; private set;
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Gets a value indicating whether this <see cref="BrainViewHost" /> is embedded as a content.
        /// </summary>
        /// <value>
        ///   <c>true</c> if embedded; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmbedded { get; private set; }
        /// <summary>
        /// The unique identifier of the last brain that was displayed by this <see cref="BrainViewHost" />.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        public Guid BrainId { get; private set; }

        private static readonly _xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger Log = _xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Decode("", "AÞE´\u0019\u0094yÀ"));

        private bool _isWelcomeShown = true;
        /// <summary>
        /// Initializes a new instance of the <see cref="BrainViewHost" /> class.
        /// </summary>
        /// <param name="brainId"> Welrelio identifier. </param>
        /// <param name="setContent"> if set to <c>true</c> [set the content of the parent]. </param>
        /// <param name="isLite"> if set to <c>true</c> [is lite]. </param>
        public BrainViewHost(Guid brainId, bool setContent, bool isLite = false)
        {
            BrainId = brainId;
            this.BackgroundColor = __xxxxx_xxxx_xx_x___xx_._xxx_____xx__xx___xxxx__;
            if (setContent)
            {
                SetWelcomeContent(brainId, isLite);
            }
        }

        private void DisposeContent()
        {
            if (this.Content != null)
            {
                Widget b = this.Content;
                this.Content = null;
                b.Dispose();
            }
        }


        /// <summary>
        /// Set the content to the welcome window.
        /// </summary>
        /// <param name="windowModel"> The window model. </param>
        /// <param name="displayFirstTab"></param>
        public void SetBrainContent(__x_x__xx_xx_x_xxxx___x_ windowModel, bool displayFirstTab)
        {
            DisposeContent();

            WelcomeView = null;
            SetTabbedContent(windowModel, null, displayFirstTab);
            UpdateTitle();
            UpdateBrainStatus(windowModel);
            _x__x__xxx__x____x___x._xx_xxx_xx_x__xx_xx__xxx(this.ParentWindow as _x_x_x__xxxx_x_xxxx_x__x);
        }
        /// <summary>
        /// Set the content of the welcome window An environment, if not already displaying it, ie already full screen.
        /// </summary>
        /// <param name="brainId">
        /// Welrelio's identifier, to lock in the window in case it is in full screen on another item.
        /// </param>
        public void ShowEnvironment(Guid brainId)
        {
            if (TabbedView != null) return;
            BrainId = brainId;
            _x_x_x__xxxx_x_xxxx_x__x.__x__x___x_xx_x__xxx____(BrainId);
            WelcomeView.____x____xx_xx______xxx(true);
        }
        /// <summary>
        /// Set the content to the welcome view, parent part (equivalent to a MainView).
        /// This will enable the user to browse its brains.
        /// </summary>
        /// <param name="brainId"> The view's brain identifier. </param>
        /// <param name="showFree"> <c> true </c> is free button to be displayed, (show recommended) will be set if this is the case. </param>
        public void SetWelcomeContent(Guid brainId, bool showFree = false)
        {
            _isWelcomeShown = true;
            BrainId = brainId;

            _x_x_x__xxxx_x_xxxx_x__x.__x__x___x_xx_x__xxx____(BrainId);
            DisposeContent();

            if (WelcomeView == null)
            {

                WelcomeView = new _x__x__xxx___xxx__x__xxx(this);

                WelcomeView._x___x_x__x_x_x_x_xxxx__ = (model) =>
                {
                    if (model.__x_xx_____xxx__x_xxxx__ == __xxx__x__xxxx__xx__xx_x.__xxx_x_x_xxx_x___xxx_xx && _xx_xxx__x_xx__x__x__x__._xxx_xxxx_____x_x__x___x.___xxx___xxx____x___xxx_(model))
                    {
                        _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(
                             _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", "\u0088\u001B1b\u000EsìC"), 0, false),
                             _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ÁöéÒÉÈÓ\u0093\u0086¹³°\u008E®\u009D·\u0099meuKES\\\\Y5/5", ""), 1, false)
                             );
                        return;
                    }
                    _x_x_xx__xx_xxx___x_xxx_._x_xx__x_x__xx__xx______ = model;

                    if (Keyboard.CurrentModifiers.HasFlag(_xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___ ? ModifierKeys.Command : ModifierKeys.Control))
                    {

                        _x__x__xxx__x____x___x.____xxxx_x____xx_______<WelreLio.__x__xx_xxx_x___x_xxxxx_.
                            _x___x_x_x_x____x_x_xx.
                                _xxx_xxx__xx__xxx_____>().
                                    _xx_x_x___xxx__x__xx___x(
                                        new __x_xxx____xxx_xx_xx_xx_(
                                            __xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
                    }
                    else
                    {
                        _x__x__xxx__x____x___x.____xxxx_x____xx_______<WelreLio.__x__xx_xxx_x___x_xxxxx_.
                            _x___x_x_x_x____x_x_xx.
                                ____x___x____xxxx____x_x>().
                                    _xx_x_x___xxx__x__xx___x(
                                        new __x_xxx____xxx_xx_xx_xx_(
                                            __xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
                    }
                    _x_x_xx__xx_xxx___x_xxx_._x_xx__x_x__xx__xx______ = null;
                };
            }
            WelcomeView.____x____xx_xx______xxx(showFree);
            this.Content = (Widget)WelcomeView;
            IsEmbedded = true;
            ReleaseViews();
            Application.Invoke(() => { ((_x___x__xxx_xxx___x_)this.Parent)._x_____xxxx___xx_x_x__x._xxx_xx_xxxx_xx_____xx_x = _xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(
                Decode("äßÕÒ¬\u0085¹¤ªË®\u0081\u009Bkgc", ""), 0, false); }, true);
            UpdateBrainStatus(null);
        }
        /// <summary>
        /// Focuses on this instance.
        /// </summary>
        public void FocusContent()
        {
            if (TabbedView != null)
            {
                TabbedView.____x___x_xx__xxx_xxxx._xxx__x_xx___xxx_x_xx__();
            }
            else if (WelcomeView != null)
            {
                WelcomeView.__x__x_x___xx__x__xx____._xxx__x_xx___xxx_x_xx__();
            }
        }
        /// <summary>
        /// Sets the busy content.
        /// </summary>
        /// <param name="brainId"></param>
        public void SetBusyContent(Guid brainId)
        {
            _isWelcomeShown = false;
            BrainId = brainId;
            BusyView = new _x__xx__x_______x___x__x(brainId);
            this.Content = (Widget)BusyView;
            IsEmbedded = true;
            OpenBrain(BusyView.__xxxx_xxxxx_xxxxxx__._____x__xx_______x_xx_x.___xx_xx_x_xxx_xxxxx_x__, false);
        }

        /// <summary>
        /// Sets the content to the welcome window while using or not a tabbed history.
        /// </summary>
        /// <param name="windowModel"> The window's model.</param>
        /// <param name="tabInfo"> The tab information,  used to construct the first needed tab. </param>
        /// <param name="displayFirstTab">
        /// if set to <c>true</c> [(re)display the first tab].
        /// </param>
        public void SetTabbedContent(__x_x__xx_xx_x_xxxx___x_ windowModel, __x__xxxx_x_xx__x_xxxxx_.__x__x_x__xx__xxx__xxx tabInfo = null, bool displayFirstTab = false)
        {
            _isWelcomeShown = false;
            ______xx_xxx_xx__xx__xx.___xxx__x__x_xxxx_____x layout = this.Size.Width == 0 || this.Size.Height == 0 ? ______xx_xxx_xx__xx__xx.___xxx__x__x_xxxx_____x.____xxxx_xx__xx____xx___ : (______xx_xxx_xx__xx__xx.___xxx__x__x_xxxx_____x)(this.Size.Width * 0.8 > this.Size.Height ? 1 : 0);
            _ = _x_x_x__xxxx_x_xxxx_x__x._x_x__x_xx_xxx_x___x_x_x(windowModel.__x__xx_____xx_x___x__x_).Count;
            TabbedView = new _____x_x__xx______xx(windowModel, BrainId, tabInfo, layout);
            ((__xx__x__xx____x__xx_x)TabbedView.___xxxxx_x_x_x_____x_x_)._x___x_xx____xxxxx__xxxx = OnTabNameChanged;
            ((__xx__x__xx____x__xx_x)TabbedView.___xxxxx_x_x_x_____x_x_).___xxx___xx__xxxx__x = UpdateBrainStatus;
            this.Content = (Widget)TabbedView;
            TabbedView._x_xx__xx_xxx_x__x_xxxx(displayFirstTab);
            if (_xx_xxx__x_xx__x__x__x__.___xx_x___x_x__xx__xx_x_._xxxx_xx_x_x_xxxx____xxx<__x__x___x________xx>().__x___xx__x_xx____xx_x(BrainId))
            {
                TabbedView.__xx_xxx_x__xx_xxx__xx_x = true;
            }

            IsEmbedded = true;
            OpenBrain(windowModel, true);
        }
        /// <summary>
        /// Opens welrelio of the given model, optionally reporting its loading progress.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="reportProgress"></param>
        private void OpenBrain(__x_x__xx_xx_x_xxxx___x_ model, bool reportProgress)
        {
            Guid accountId = model._xxx_x__x_xxxx_x___x_;
            Guid brainId = model.__x__xx_____xx_x___x__x_;
            if (!reportProgress)
            {
                _xx_xxx__x_xx__x__x__x__.__xxx_x_xx___xxx___x_xx._x__x_xxxx__x____x_xx(accountId, brainId, null, null, null, null);
            }
            else
            {
                long total = WelreLio.__x_x_x_xxx___xxxxxx_xx.__x__x_x____xxx__._xxx_xxxxx____x___x__(model);
                string brainName = model._____x__xx_xxxxxx_x___;
                var notifier = _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x;
                _xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__ notification = _xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__._xx_xxx__xx___xxx_xx_x(string.Format(_xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(
                        Decode("îÁÛ¨¦\u009C³¼\u0096\u0088\u009A\u009Cs&Md|ME{W$\"6<2\u0004", " .\u009AÃæêYðB\u0091"), 0, false), brainName), brainId, accountId, _xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__.
                    _x__xx_xxx_xxxx__xxxxxxx.
                        _xxx_x_x__x__xx____x__x,
                    _xx_xx_x___xxx_x_xx__.
                        _xx_xxx____x_x______xx_x.
                            _xxx_x___xxx_xxxxx__x);

                _xx_xxx__x_xx__x__x__x__.__xxx_x_xx___xxx___x_xx._x__x_xxxx__x____x_xx(accountId, brainId, delegate(Guid id)
                {
                    notifier._xxx_x__x_x__x__x_xx__x_(notification);
                }, delegate(Guid id, int firstCount, int secondCount, int thirdCount)
                {
                    notification._x___xxxx__x_x__x_xx_xx = _xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__.
                        _x__xx_xxx_xxxx__xxxxxxx.
                            _xxx_x___xxx_xxxxx__x;
                    notifier._xxx_x__x_x__x__x_xx__x_(notification);
                    string text = string.Format(_xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("ViC@^d[$>02\u0004\u001AA4\u000FåâüÐÎÃËÍî¦¹¤´«", "£$ÔwÛ"), 0, false), firstCount, secondCount, thirdCount);
                    _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x._xxx_x__x_x__x__x_xx__x_(_xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__._xx_xxx__xx___xxx_xx_x(text, brainId, accountId,
                        _xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.Completed,
                        _xx_xx_x___xxx_x_xx__._xx_xxx____x_x______xx_x.Default));
                }, delegate(Guid id, int firstCount, int secondCount, int thirdCount)
                {
                    double percent = (firstCount + secondCount + thirdCount) * 100.0 / (double)total;
                    Log._x_x__xx___x_x___x__xx_x(_xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        Decode("u-.4 \u007F\u0016\u001F\u001B\u001Cðìãä¤\u0085îÁÛ¨¦ï", "èµl1¢n\u000Bî\u008A\u0002") + $"{brainId}" + Decode("\u0013d", "") + $"{firstCount}" + Decode("", "õ²Ü\u00AD\u008C") + $"{secondCount}" + Decode("®ùõÍÁÂ\u0094\u009F", "\u000BYu´g\u00082") + $"{thirdCount}" + Decode("\0FZA] \"<6:\u0008\u0019\u0007U¢¡", "\u000Fðy¦Ä£H") + $"{percent:N2}"
                        + Decode("®»", "÷fTØæ\u000BÎ")), 186);
                    notification._x_x_x_xx_xxx_x__xxx_x_x = (int)Math.Min(percent, 99);
                    _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x._xxx_x__x_x__x__x_xx__x_(notification);
                }, delegate(Guid id, string error)
                {
                    notification._x___xxxx__x_x__x_xx_xx = _xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__.
                        _x__xx_xxx_xxxx__xxxxxxx.
                            _xxx_x___xxx_xxxxx__x;
                    notifier._xxx_x__x_x__x__x_xx__x_(notification);
                    Log.__x_xxx______x____xxxxx_(_xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                        Decode("Ñ·î×ÃÑÖ¤¥ï¹¾\u0087\u009E\u0080\u008Bdl/ws@\u000BFQ%g';8\u0006\u0012Q\u0015\u001Eÿ\u00ADúôÖ\u0089ØÖÈ\u00A0ì°µ\u008C\u0098\u0083\u0093\u0089`h=:dPLSM0\"=7ZG", ",\u0091Ä\u000ES>&\u000Bô\n") + error + Decode("\u009C", "ãÑ)ÓãýK")), 192);
                    string text = string.Format(_xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Decode("", "ð·m¶Â\u0085*¹h\u0088?"), 0, false), brainName);
                    _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x._xxx_x__x_x__x__x_xx__x_(_xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__._xx_xxx__xx___xxx_xx_x(text, brainId, accountId,
                        _xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.Completed,
                        _xx_xx_x___xxx_x_xx__._xx_xxx____x_x______xx_x.Default));
                });
            }
            _xx_xxx__x_xx__x__x__x__.___x_x_xxxxxx___xx_x_x_?.___xxxxx________x___x___(model);
        }

        /// <summary>
        /// Updates the window's title with welrelio's name and status.
        /// </summary>
        public void UpdateTitle()
        {
            if (TabbedView == null)
            {
                return;
            }

            __xx__x__xx____x__xx_x a = TabbedView.___xxxxx_x_x_x_____x_x_;
            __xxxxxx___x__xx_xx___x_ title = ((_x___x__xxx_xxx___x_)this.Parent)._x_____xxxx___xx_x_x__x;

            var brainName = a.__x_x_x_x_x_x___x_xx._____x__xx_xxxxxx_x___;
            var statusData = a.__x_xx_x________xx__x_x_;
            if (_xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._xx__x___xxx___xxxxx)
            {
                brainName = statusData._xxxxxxxx___x__x__xx___;
                ((Widget)title).TooltipText = a.__x_x_x_x_x_x___x_xx._____x__xx_xxxxxx_x___;
            }
            else
            {
                brainName += Decode("]", "") + statusData._xxxxxxxx___x__x__xx___;
            }
            title._xxx_xx_xxxx_xx_____xx_x = brainName;
        }



        /// <summary>
        /// Updates the window's title, even on the main thread.
        /// </summary>
        /// <param name="tabName">
        /// The name to display in the window's title.
        /// </param>

        private void OnTabNameChanged(string tabName)
        {
            Application.Invoke(() => { ((__xx__x__xx____x__xx_x)TabbedView.___xxxxx_x_x_x_____x_x_).__x_x_x_x_x_x___x_xx._____x__xx_xxxxxx_x___ = tabName;
                UpdateTitle();
            }, true);
            __xx____x___x_x___xxx__x.__x_xx_x________xxx_x_x_();
        }

        /// <summary>
        /// Updates welrelio status shown in the title, on the main thread.
        /// </summary>
        /// <param name="model"></param>
        private void UpdateBrainStatus(__x_x__xx_xx_x_xxxx___x_ model)
        {
            Application.Invoke(() => { ((_x___x__xxx_xxx___x_)this.Parent)._x_____xxxx___xx_x_x__x._xx_xx_____x__xx_xxxx_xx = model; }, true);
        }



        /// <summary>
        /// Releases the tabbed and busy views held by this instance.
        /// </summary>
        public void ReleaseViews()
        {
            if (TabbedView != null)
            {

                _xx_xxx__x_xx__x__x__x__.___x_x_xxxxxx___xx_x_x_?.
                        _x_xxx__x__xxxxxx_x_____(((__xx__x__xx____x__xx_x)TabbedView.___xxxxx_x_x_x_____x_x_).__x_x_x_x_x_x___x_xx);

                TabbedView._x_xxx____x_xxx____x__xx();
                TabbedView = null;
            }

            if (BusyView != null)
            {
                _xx_xxx__x_xx__x__x__x__.___x_x_xxxxxx___xx_x_x_?.
                    _x_xxx__x__xxxxxx_x_____(BusyView.__xxxx_xxxxx_xxxxxx__._____x__xx_______x_xx_x.___xx_xx_x_xxx_xxxxx_x__);

                BusyView.___xxx____xxx_xx_x_xx___();
                BusyView = null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is busy show a brain or else.
        /// Effectively, it is true if this instance did not show the welcome view.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is busy; otherwise, <c>false</c>.
        /// </value>
        public bool IsBusy {
            get {
                return !_isWelcomeShown;
            }
        }
    }
}
