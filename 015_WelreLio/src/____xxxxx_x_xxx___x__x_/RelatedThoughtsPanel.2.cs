using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using Xwt;
using System.Net.NetworkInformation;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.Core.Preferences.Preferences;
using WelreLio.Utils;
using DukeLibs.Utilities;
using Xwt.Backends;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Core.DataExchange.IO;
using System.Security.Cryptography;
using WelreLio.Core.Extensions;
using WelreLio.Core.ComputerVision.OpenCV;
using System.Security;
using Core.AI.GenAI;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using Thought = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___;
namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public partial class RelatedThoughtsPanel : VBox
    {
        public void ShowThoughts(List<Thought> thoughts)
        {
            foreach (____xx_xx_x_x_x__xxx__xx item in _xx__xxxx_x__xxxx____x__.Values)
            {
                if (item._x___x_xx____x____x____x != null)
                {
                    item._x___x_xx____x____x____x.Dispose();
                    item._x___x_xx____x____x____x = null;
                }
            }
            _xx__xxxx_x__xxxx____x__.Clear();
            _x__xx__x___xxxx__xxx___ = null;
            int index = 0;

            foreach (Thought thought in thoughts)
            {
                ____xx_xx_x_x_x__xxx__xx item =
                    new ____xx_xx_x_x_x__xxx__xx(___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, true, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, thought, false, 0, null, null, null)
                {
                    ___xxx_xxx__x_xx__x_x__ = _xxxxxxxxxx________xx,
                    BackgroundColor = _x__xx_xx____x____xx___,
                    _xxx_x___x_x_x______x_ = __x_xxx_x__xxx__xxxx_x__,
                    _x_xx_xxxx_x_x_xx_xx_x__ = thought.__xxxx_xx_xxxx__xx__x_,
                    HeightRequest = 20,
                    __x_xx__x_x___xx_xx_xx__ = index,
                    ___x_xx__xxxxxxxx___xxx = ____xx_xxx___x__x_xx__x,
                    __x_xxx__x_xxxx_x__x____ = _xxxxx________xx_x_xx___
                };

                if (thought.ForgottenDateTime.HasValue)
                {
                    Xwt.Drawing.Color fadedColor = item.___xxx_xxx__x_xx__x_x__;
                    fadedColor.Alpha = 0.5;
                    item.___xxx_xxx__x_xx__x_x__ = fadedColor;
                }

                string url = thought.___x_x_____xx____xx__xxx.______xx___xx_xxxx_____;
                if (!string.IsNullOrEmpty(url))
                {
                    if (thought.___x_x_____xx____xx__xxx._x__x__x___xx__x____xxx == __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.URL)
                    {
                        try
                        {
                            if (url.StartsWith(__xx__x_xx_____xx_x_xxx("ILNpK!. {\u001F\u000C\u0018\u0014V", "")))
                            {
                                item._x___x_xx____x____x____x = ___x__x___xxx__xxxx_____.Images.__x_____x___xx_xxxx___(typeof(Thought).Assembly, url).WithBoxSize(12);
                            }
                            else
                            {
                                item._x___x_xx____x____x____x = ___x__x___xxx__xxxx_____.Images.__x_____x___xx_xxxx___(url).WithBoxSize(12);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(__xx__x_xx_____xx_x_xxx("µ\u008F\u009Dc}`rMG\u0010@V, 6z\u0015\u001A\u0016\u001F\u0013ã«æö\u0080ËÁÔØã¸´«°\u0093\u009F\u0097\u009E#crwq\u0008\r`S-<7?*E%7Z¼¨ô¦à\u0088\u008BæÑ¯²©½¨Ã¤\u0090\u0095e'35>X\u001BL\u001A\u0013f\u000474\u000CI \u0016\ní¬®º\u0083Ó\u009DË\u009FþÁ©ê\u009D", ""), new object[] { thought.Id, thought.Name, url, ex }), 1190);
                        }
                    }
                    else if (_xxx_xx____xx_xxx_xxxx_._xxxxxxx_x___x__xx_x_x_x(url))
                    {
                        try
                        {
                            item._x___x_xx____x____x____x = ___x__x___xxx__xxxx_____.Images._x____x_x__________xx__x(url, 200000L).WithBoxSize(12);
                        }
                        catch (Exception ex)
                        {
                            Logger._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(__xx__x_xx_____xx_x_xxx("(\u000C\u0018çùäþñË\u008CÄÒ¨¤ªö©\u0096\u0092\u009B\u0097f({y=HDS]`4+4.\0\u0002Q\n\u001Aõøøï\u0082ÝØØË¢¤§ú\u0088\u008B\u0080\u0098Ó%X{uTOGB\u001D\r\u000Frd@\u001C^\u0008P£Þù÷êÁÅÀ\u009B\u008C¨½²þØÌÑ\u00813t2;>lO\\Ta\u0018.\"5DVR[ûµó·¦©Ñ\u0082Å", "ÓyQÎ\u0001l\u00A0"), new object[] { thought.Id, thought.Name, url, ex }), 1196);
                        }
                    }
                    else
                    {
                        item._x___x_xx____x____x____x = ___x__x___xxx__xxxx_____.Images._x_x_x_x____xx__xxxxxx_(url, new int?(12));
                    }
                }

                if (thought.__xx_x____xxx__xx_xx__x.HasValue)
                    item.___xxx_xxx__x_xx__x_x__ = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(thought.__xx_x____xxx__xx_xx__x.Value);

                if (thought.__xx_x_xxx_xxx_xxxx_x_.HasValue)
                    item._xxx_x___x_x_x______x_ = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(thought.__xx_x_xxx_xxx_xxxx_x_.Value);

                item.__xx_x___xx____xx___xxxx = (sender, position, secondaryAction) =>
                {
                    if (secondaryAction)
                    {
                        __x_x____xx_x_x_____x.__xxx_x__xxx_xx__x_x_x_x(sender._x__x_____xx___x__x____x.Id);
                        return;
                    }
                    if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
                    {
                        _________xx_x_xxx_xx_x_x.____x_xx_xxx__xx_xx_xxx(sender._x__x_____xx___x__x____x);
                        return;
                    }

                    sender.___xxx___xx_x____x__ = true;

                    if (_x__xx__x___xxxx__xxx___ != null)
                        _x__xx__x___xxxx__xxx___.___xxx___xx_x____x__ = false;

                    _x__xx__x___xxxx__xxx___ = (____xx_xx_x_x_x__xxx__xx)sender;

                    if (((Thought)sender._x__x_____xx___x__x____x).ForgottenDateTime.HasValue)
                    {
                        _________xx_x_xxx_xx_x_x._xx_x____xxxxx__x_x_xx__(true);

                        if (_________xx_x_xxx_xx_x_x.__x___x_______x__xxxxx != null)
                            _________xx_x_xxx_xx_x_x.__x___x_______x__xxxxx._xxx_____x___xxx_xx_x__();
                    }

                    if (!_________xx_x_xxx_xx_x_x._x__xxx_x_x__x_xxxx_xx_(sender._x__x_____xx___x__x____x.Id).__x_xx_x___xxx_xxx_xxxx())
                        try
                        {
                            _________xx_x_xxx_xx_x_x.__xxx_xx_x_x_xxx_xxx__x_(sender._x__x_____xx___x__x____x.Id, true, null);
                        }
                        catch (__xxxx_xx_xxx__xx____xx)
                        {
                            _xxxx______xxxxxx_x noteError = _xxxx______xxxxxx_x._xxxx___xxx_x__xx__xx_xx(_xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("ÊëæïÂÍÔ\u0096ë®¢¡¼\u008A\u009D¹\u0084®tdbzVL", "eIãôg\\\u00163Ø"), 0, false), _________xx_x_xxx_xx_x_x.__________x_x_______x_, _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.ThoughtErrorCreatingNote, _x___xx_x_x_x_x___x_xxx.None);
                            ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(noteError);
                        }
                    else
                    {
                        ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(_xxxx______xxxxxx_x._xxxx___xxx_x__xx__xx_xx(_xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("[ugqWX\u001Dn)':15\u0010%\u001D5ïééðîâÜÐÑÓ§¯¸¾", ""), 0, false), _________xx_x_xxx_xx_x_x.__________x_x_______x_, _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.ThoughtErrorCreatingNote, _x___xx_x_x_x_x___x_xxx.None));
                    }
                };

                _xx__xxxx_x__xxxx____x__.Add(index, item);

                _x_x_xx__x__xxx_xxx_x.PackStart(item);
                index++;
            }
        }

        void LoadRemainingThoughts()
        {
            if (_xxx__xx_xxxx____xx___xx.Count < __xxx_x_x_x____x_xxxx___)
            {
                ___xx_____x__x___x_xxx_x remainingThoughts = _________xx_x_xxx_xx_x_x._x_x___x_x_xx_xx_x__x_x_(_xxxx_x_x__x_x__x___x___, _xxx__xx_xxxx____xx___xx.Count, __xxx_x_x_x____x_xxxx___ - _xxx__xx_xxxx____xx___xx.Count);
                _xxx__xx_xxxx____xx___xx.AddRange(remainingThoughts.Thoughts);
            }
        }

        public void SelectAllThoughts(bool select)
        {
            if (_xxx__xx_xxxx____xx___xx == null || _xxx__xx_xxxx____xx___xx.Count == 0)
                return;

            LoadRemainingThoughts();

            List<Guid> thoughtIds = _xxx__xx_xxxx____xx___xx.Select(thought => thought.Id).ToList();
            _________xx_x_xxx_xx_x_x.__x__xx___x___x__x__x_x_._x__xx_x__xxx__x_x___xx_(thoughtIds, !select, false);
        }

        public void EraseForgottenThoughts()
        {
            if (_xxx__xx_xxxx____xx___xx != null && _xxx__xx_xxxx____xx___xx.Count > 0)
            {
                LoadRemainingThoughts();

                List<Guid> thoughtIds = _xxx__xx_xxxx____xx___xx.Where(thought => thought.ForgottenDateTime.HasValue).Select(thought => thought.Id).ToList();
                foreach (Thought thought in _________xx_x_xxx_xx_x_x._xx_x___xxxx__xxxxxx_(thoughtIds, true).Thoughts)
                {
                    if (!thought.ForgottenDateTime.HasValue)
                        thoughtIds.Remove(thought.Id);
                }

                if (___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xxx__x__xxxxxxx______x(
                        _xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("I}zNFW\u0019z  6.\u0004:\n\u0006\u0012öÿ÷ý\u008EðÏÇÒª¤¶", ""), 0, false),
                        _xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("\u0083§´°\u008C\u008Dß¼ekkayqOAWM2(0u!\u0006\u001E\u0011\u0017÷áòîÈÇÁæÏ«¦¢\u00AD", ""), new string[] { thoughtIds.Count.ToString(__xx__x_xx_____xx_x_xxx("~\u0007", "\u008Fj'\u000F`¤\\û[Nr¹")) }),
                        new string[] { _xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("´\u0088qx|t\u000Fgd", "\u0012é¦TóÛø÷"), 0, false), _xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("", ""), 0, false) })
                    == _xxx__x__x__x_x_xx_x_x__.GetText(__xx__x_xx_____xx_x_xxx("òÂÊ±£½ô®£", "|3%ÛI\u0003«·"), 0, false))
                {
                    _________xx_x_xxx_xx_x_x._x____x__x_x___x____x_(thoughtIds);
                    _______x____xxxx_x_(null, null);
                }
            }
        }

        public void ProcessAllThoughts()
        {
            if (_xxx__xx_xxxx____xx___xx != null && _xxx__xx_xxxx____xx___xx.Count > 0)
            {
                LoadRemainingThoughts();

                List<Guid> thoughtIds = _xxx__xx_xxxx____xx___xx.Select(thought => thought.Id).ToList();
                _________xx_x_xxx_xx_x_x._x___xxxx__x__xxxxx__x_(thoughtIds);
            }
        }

        public void SetDateRange(int days)
        {
            if (__x_____x___xxxx_x_xx_x == null)
                return;

            _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_._xxxx_x__xxx_x_x_____x__();
            DateTime from = DateTime.Now.AddDays(days * -1);
            DateTime now = DateTime.Now;
            __x_____x___xxxx_x_xx_x._x___xxxx_x__x_x_xxxx__x._xxxxxxxx__xxxxx__xx_x = from;
            __x_____x___xxxx_x_xx_x._x___x_______x__xxxx_x_x._xxxxxxxx__xxxxx__xx_x = now.Date == now ? now : (now + TimeSpan.FromDays(1)).Date;
        }

        static readonly __xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger Logger = __xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(__xx__x_xx_____xx_x_xxx("", "8Í\u0014>ª×ç\u0081Wñ"));
        static readonly int DefaultThoughtLimit = 252;

        class ThoughtListPopup : _xxx___x_x____x___xxx_
        {
            public VBox ContentBox;
            const int BorderWidth = 1;

            public ThoughtListPopup(Widget owner, bool scrollable) : base(owner)
            {
                ScreenBounds = new Xwt.Rectangle(0, 0, 0, 0);
                ContentBox = new VBox();

                ScrollView scrollView = new _x_x__x__x____x____xxx_();
                scrollView.VerticalScrollPolicy = scrollable ? ScrollPolicy.Automatic : ScrollPolicy.Never;
                scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
                scrollView.Content = ContentBox;
                scrollView.Margin = 1;
                scrollView.BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xx____x_xxx____xx_xx;

                ShowInTaskbar = false;
                Decorated = false;
                Resizable = false;
                Padding = 0;
                VBox packScrollView = new VBox();
                packScrollView.BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xxxxx_x_x___xx_xxxx__;
                packScrollView.PackStart(scrollView, true);
                Content = packScrollView;
            }

            public void ShowAt(Xwt.Rectangle anchor, Screen screen)
            {
                ContentBox.HeightRequest = -1;
                double height = ContentBox.Surface.GetPreferredSize(false).Height + 2;
                Xwt.Rectangle packRectangle = _xxx___x_x____x___xxx_._x_xxxx_x_____x_x_x_xx(anchor, height, RelatedThoughtsPanel._xx__x_xx_xx_xxxxx__x_xx, screen, false);

                ScreenBounds = packRectangle;

                Show();

                if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______)
                {
                    ScreenBounds = packRectangle;
                }
            }
        }

        partial class ThoughtSelectionPopup : ThoughtListPopup
        {
            public SelectThoughtType ThoughtType;
            public SelectLinkType LinkType;
            List<Guid> selectedThoughtIds;
        }
    }
}
