/*
 * Shows one page of model items in a popup list: a first entry whose text carries the thought
 * count, the page's thoughts with an extra command entry, and a next-page command. LoadPage
 * fetches the page's ids, resolves them to thoughts and hands the entries to the base class. The
 * click handler compares a command's text against localized strings. One command calls a model
 * method with true for this page's ids and false for all other ids, then closes; the other
 * advances _page and reloads. Clicking any other entry passes its item's Id to the model.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xx_xx_x__xx______x____x;
using static WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx;
using WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class ___xx__x___xxx_x__xx__x : _xx___xx_____x_xxx___x_x
    {
        __x_xx____x_xxx__xx_x_xx _model;
        int _page;
        string _nextPageText;
        /// <summary>
        /// Replaced by each LoadPage and read by the click handler, so it matches the page last
        /// loaded.
        /// </summary>
        HashSet<Guid> _pageThoughtIds;

        public ___xx__x___xxx_x__xx__x(Widget anchor, Xwt.Rectangle anchorBounds, WindowFrame parentWindow, __x_xx____x_xxx__xx_x_xx model)
            : base(anchor, anchorBounds, parentWindow, model, null, true)
        {
            _model = model;
            // Pages start at 1. LoadPage must run before any click so that _pageThoughtIds and
            // _nextPageText are set.
            _page = 1;

            LoadPage();

            __xx_xx__xx__x__xx_x____ += (sender, e) =>
            {
                if (e._x_x_x_______xxxx___ is ___x____xx_x_x_xxx___xxx)
                {
                    if (e._x_x_x_______xxxx___._xx__x_x_x__xxx_x_x__x__ == _x___xx__x_____x__xxxxxx.GetText(Decode("ÄáøñÌÄòÐÖª©¦¾\u008CÇ¢\u0092\u008Ejlw~qL\\R]1%<4", ""), 0, false))
                    {
                        // Builds the complement: every id in the model's collection that is not on
                        // this page. For example, {a, b, c, d} minus page {a, b} gives {c, d}.
                        HashSet<Guid> otherIds = new HashSet<Guid>();
                        otherIds.UnionWith(model.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_);
                        otherIds.ExceptWith(_pageThoughtIds);

                        model.__x_x__x_x_xxx_x_x_xx_x_._xxx__x___x_x_x_xxx_xx(_pageThoughtIds, true);
                        model.__x_x__x_x_xxx_x_x_xx_x_._xxx__x___x_x_x_xxx_xx(otherIds, false);
                        this.Dispose();
                    }
                    else if (e._x_x_x_______xxxx___._xx__x_x_x__xxx_x_x__x__ == _nextPageText)
                    {
                        ++_page;
                        LoadPage();
                    }
                }
                else
                {
                    // Any clicked entry that is not of the command type passes its item's Id to
                    // the model, together with true and null.
                    model._x______xxx__xxxx______x(e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x.Id, true, null);
                }
            };
        }

        static string Decode(string value, string key)
        {
            // Reads key[0] through key[3], so the key needs at least four characters. The seed is
            // their sum as a char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each char is XORed with (seed + i*7) % 255, and because XOR is its own inverse,
                // the same routine encodes and decodes. For example, a key "AAAA" gives seed 260,
                // so chars 0 and 1 are XORed with 5 and 12.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        void LoadPage()
        {
            // Rebuilds everything from scratch: this page's ids, resolved with an extra model
            // value, then converted to thoughts.
            _pageThoughtIds = _model._x__xxxxxx__x__x_x_x____(_page);

            ___xxx_x__xx__xxxx__x__x.__x_xx__xx_xxx____x___ result = _model._xx_xx__x_xxxx__x____xx(_pageThoughtIds, _model._x_x___xx__x_xxx____x_x_);

            List<_xx___xxxx_xxx_x___xx_x> thoughts = _model.______x___xx____xx((string)null, result.Thoughts);

            List<_x_x_xx_x__xxx__xxx_x__> items = new List<_x_x_xx_x__xxx__xxx_x__>();

            _x_x_xx_x__xxx__xxx_x__ item = new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, __x_x____x_x___xx__xx_.___x___xxxx__x___xxxx_xx, __xx_x___x__x__x_xx_x._x_xxx_x__x__x___x___x, __xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x.Default);

            // The first entry's text is localized with the thought count as its only argument.
            item._xxxx_x_xx_x_xx__xxx__ = _x___xx__x_____x__xxxxxx.GetText(Decode("\u009D\u008A\u0081\u009E\u0095lJx~rA^VTo\u000B ;0\u000B\u00051\u0011éëêÁôÌßÖÐËµ", "S\u0017Ó\u00A0êª\u00A0Kå\u0090"), new string[] { thoughts.Count.ToString(Decode("(]", "rj\u001DlJ")) });

            items.Add(item);

            // The thought entries and the extra command are added only for a non-empty page; the
            // next-page command is added even when the page is empty.
            if (thoughts.Count > 0)
            {
                items.AddRange(_xxx__x_____xx_x__xx_(thoughts, _model));
                item = new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, __x_x____x_x___xx__xx_.___x___xxxx__x___xxxx_xx, __xx_x___x__x__x_xx_x._x_xxx_x__x__x___x___x, __xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x.Default);
                item._xxxx_x_xx_x_xx__xxx__ = _x___xx__x_____x__xxxxxx.GetText(Decode("", "ûñ¾\u008D\u000B\u001D"), 0, false);
                items.Add(item);
            }

            item = new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, __x_x____x_x___xx__xx_.___x___xxxx__x___xxxx_xx, __xx_x___x__x__x_xx_x._x_xxx_x__x__x___x___x, __xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x.Default);
            // Formats _page and _page + 1 as the two arguments and keeps the result so the click
            // handler can recognise this command.
            _nextPageText = _x___xx__x_____x__xxxxxx.GetText(Decode("", "¸Ò0ùTÛÆT\u001AM\u0010Ù\\añm9"), new string[] { _page.ToString(Decode("®×", "")), (_page + 1).ToString(Decode("\t~", "Aæ$ú°\u000C¢\u0097Ö\u008B")) });
            item._xxxx_x_xx_x_xx__xxx__ = _nextPageText;

            items.Add(item);

            // Hands the complete entry list to the base class for display.
            __xxxx_x__xxxxx__xx__x__(items);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _xx_xxxx___xx____x_x__x = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Decode("µ\u0080\u008A´\u008Fde}4eM\\]I+;|\u001A\u000F\n\u0003\u001A\u0012ÀâøôûÔÈÚë\u00AD¹¿¡»\u0097", ""));
    }
}
