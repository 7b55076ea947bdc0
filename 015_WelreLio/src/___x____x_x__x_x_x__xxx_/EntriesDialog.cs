using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class EntriesDialog : __xxxxxx__xxxxx___x_x_xx
    {

        private ListView ____xx_xx_xx__xxxxx___;

        private readonly Dictionary<Guid, _xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x_x_x___x_x_xx__xx_> _x__x____xxx_____x_x_x_ = new Dictionary<Guid, _xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x_x_x___x_x_xx__xx_>();

        private ListStore __x_xx___xx_xx___x_x__;

        private Button __x__x_xxxx___xxx_xx____;

        private Button ______x___xx_x_x_x__x__;

        private DataField<Guid> __x___x_x____________x = new DataField<Guid>();
        private DataField<string> _____xx_xx_xx__x_xx_x_x = new DataField<string>();
        private DataField<string> _xx__x____xxxxx___xx_x_x = new DataField<string>();

        private static readonly string _xxx__xx_xxxxxxx_xxxx__x = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__x___x_____x__xx__x_("þ¶¾¥·±È¾\u0095\u008Df", "\u0089â\u000CDt\u009AÆ¾>"), 0, false);

        public EntriesDialog()
        {
            __xx___x_x_xx_xxxx_();
            _xxx_x__x__x__xx_xxxxxxx();
        }

        private void __xx___x_x_xx_xxxx_()
        {
            Title = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__x___x_____x__xx__x_("\u008B¿¼\u0088\u0084\u0095×LiawzAn\\]0(';(\u0010D%\u0011\u000Bêè", "çí_\u009A¡å\u0080x3Èy\u0017?\u000C"), 0, false);
            Width = 400;
            Height = 220;

            var _garvabex_ = new VBox();

            ____xx_xx_xx__xxxxx___ = new ListView();
            ____xx_xx_xx__xxxxx___.SelectionChanged += __xxx_____x___x__xxx_x__;
            __x_xx___xx_xx___x_x__ = new ListStore(__x___x_x____________x, _____xx_xx_xx__x_xx_x_x, _xx__x____xxxxx___xx_x_x);
            ____xx_xx_xx__xxxxx___.DataSource = __x_xx___xx_xx___x_x__;

            ____xx_xx_xx__xxxxx___.Columns.Add(new ListViewColumn(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__x___x_____x__xx__x_("8êëý÷ø\u0088àÕÕ£®µ\u0092°\u0081\u009C\u009C\u0093l}c9PDAV", "ª\u0014\u0094)\u001D§£[å\u0017ÙMäÐh¢ÚFÒ"), 0, false), new TextCellView
            {
                TextField = _____xx_xx_xx__x_xx_x_x
            }));
            ____xx_xx_xx__xxxxx___.Columns.Add(new ListViewColumn(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__x___x_____x__xx__x_("\u0002$57\r\u000E^:\u001FëíôÿäÆËÆÒ\u00AD¥¦ªÎ¦\u008A\u0091\u008Eaxa", "æ\u001B6\u000Ei\u0015Cf\u008Dðº8 "), 0, false), new TextCellView
            {
                TextField = _xx__x____xxxxx___xx_x_x
            }));

            _garvabex_.PackStart(____xx_xx_xx__xxxxx___, true);

            var ____x__xxxxx_xxxx___x__ = new HBox();

            var _x___xxxxx_x_xxx_x_x__xx_ = new _x_x__xx_xxx_xx__x___x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__x___x_____x__xx__x_("t^_)#4t,\t\u0001\u0017\u001AáÎüýÐÈÇÛÈ°ä\u0090¼»", "\u009BÒ±\u0010.up¥\u0099±>'\u0085moNÄ"), 0, false));
            _x___xxxxx_x_xxx_x_x__xx_.Clicked += _xxx_x___x_x___xx_x__;
            __x__x_xxxx___xxx_xx____ = new _x_x__xx_xxx_xx__x___x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__x___x_____x__xx__x_("?ëèüøù\u008BáÒÔ\u00A0¯ª\u0093³\u0080\u009B\u009D\u0090o||8X@BF", ""), 0, false))
            {
                Sensitive = false
            };
            __x__x_xxxx___xxx_xx____.Clicked += __x___xxx_x___x____xxxxx;
            ______x___xx_x_x_x__x__ = new _x_x__xx_xxx_xx__x___x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__x___x_____x__xx__x_("Ìæ÷ñËÌ\u009Cô¡©¯²¹¦\u0084\u0095\u0088on`ao\rxTUP0(", ""), 0, false))
            {
                Sensitive = false
            };
            ______x___xx_x_x_x__x__.Clicked += _x_xx_xxx_xx__xx_xx___;

            ____x__xxxxx_xxxx___x__.PackStart(_x___xxxxx_x_xxx_x_x__xx_, true);
            ____x__xxxxx_xxxx___x__.PackStart(__x__x_xxxx___xxx_xx____, true);
            ____x__xxxxx_xxxx___x__.PackStart(______x___xx_x_x_x__x__, true);
            _garvabex_.PackStart(____x__xxxxx_xxxx___x__);

            Content = _garvabex_;
        }

        private static string __x__x___x_____x__xx__x_(string __x_x_x_x_xx_x_xx_xx_xx, string ___x_x_x_xx___x_____xxxx)
        {
            var seed = (char)(___x_x_x_xx___x_____xxxx[0] + ___x_x_x_xx___x_____xxxx[1] + ___x_x_x_xx___x_____xxxx[2] + ___x_x_x_xx___x_____xxxx[3]);
            var chars = __x_x_x_x_xx_x_xx_xx_xx.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        private void _xxx_x__x__x__xx_xxxxxxx()
        {
            _x__x____xxx_____x_x_x_.Clear();
            __x_xx___xx_xx___x_x__.Clear();
            foreach (var _x_xxx_x_x__x_x_xxxxx____x__ in _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._x__xx__xxxxx___xxxx_())
            {
                _x__x____xxx_____x_x_x_.Add(((_xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x__xxxx__x_xxxx__xxx___)_x_xxx_x_x__x_x_xxxxx____x__)._x_x__x_x__xx_x___xxxxx, _x_xxx_x_x__x_x_xxxxx____x__);
                var row = __x_xx___xx_xx___x_x__.AddRow();
                __x_xx___xx_xx___x_x__.SetValue(row, __x___x_x____________x, ((_xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x__xxxx__x_xxxx__xxx___)_x_xxx_x_x__x_x_xxxxx____x__)._x_x__x_x__xx_x___xxxxx);
                __x_xx___xx_xx___x_x__.SetValue(row, _____xx_xx_xx__x_xx_x_x, _x_xxx_x_x__x_x_xxxxx____x__.__x__x_x_xx_xxx_x_x_____);
                __x_xx___xx_xx___x_x__.SetValue(row, _xx__x____xxxxx___xx_x_x, _x_xxx_x_x__x_x_xxxxx____x__.________x__xx_x___x_x___);
            }
        }

        private void _xxx_x___x_x___xx_x__(object ____xxx_x_x_x___x__xxx, EventArgs ____x___x__x__x____xx)
        {
            var _xxx_x__x_x__xx____x = new _x___xxxxx___xxxxxx__x_x();
            if (_xxx_x__x_x__xx____x.______x____x_xx___xxx_x(this) == _xxx__xx_xxxxxxx_xxxx__x)
            {
                _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._x___x_xx_x_x_x_xxxx_xxx(_xxx_x__x_x__xx____x._x__x_xxxxx__xx___xx_x__, _xxx_x__x_x__xx____x.__xxx_x_xxx_x____x_xxx__);
                _xxx_x__x__x__xx_xxxxxxx();
            }
        }

        private void __x___xxx_x___x____xxxxx(object ___xx___x_x_x________x,
            EventArgs ______x_xxx___xx______)
        {
            var _xxxxx_xx_xxx_x___x_xxx_ = _x__x____xxx_____x_x_x_[__x_xx___xx_xx___x_x__.GetValue<Guid>(____xx_xx_xx__xxxxx___.SelectedRow, __x___x_x____________x)];

            var _xx_x__x_x__xx____x = new _x___xxxxx___xxxxxx__x_x();
            _xx_x__x_x__xx____x._x__x_xxxxx__xx___xx_x__ = _xxxxx_xx_xxx_x___x_xxx_.__x__x_x_xx_xxx_x_x_____;
            _xx_x__x_x__xx____x.__xxx_x_xxx_x____x_xxx__ = _xxxxx_xx_xxx_x___x_xxx_.________x__xx_x___x_x___;

            if (_xx_x__x_x__xx____x.______x____x_xx___xxx_x(this) == _xxx__xx_xxxxxxx_xxxx__x)
            {
                _xxxxx_xx_xxx_x___x_xxx_.__x__x_x_xx_xxx_x_x_____ = _xx_x__x_x__xx____x._x__x_xxxxx__xx___xx_x__;
                _xxxxx_xx_xxx_x___x_xxx_.________x__xx_x___x_x___ = _xx_x__x_x__xx____x.__xxx_x_xxx_x____x_xxx__;

                _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.__xxxxx__x_xx__x_xxx_x_(_xxxxx_xx_xxx_x___x_xxx_);
                _xxx_x__x__x__xx_xxxxxxx();
            }
        }

        private void _x_xx_xxx_xx__xx_xx___(object __xxx_x___xxx____x__,
            EventArgs __x__xxx_xx_x_xxxxxx_x__)
        {
            if (MessageDialog.Confirm(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__x___x_____x__xx__x_("t^_)#4t,\t\u0001\u0017\u001AáÎüýÐÈÇÛÈ°ä\u0092·±\u0080\u0084\u0086\u0096Go}}kC~QW'*$2: \u0002\u0017\nîááâ", ""), 0, false), Command.Ok))
            {
                var _xxxxx_xx_xxx_x___x_xxx_ = _x__x____xxx_____x_x_x_[__x_xx___xx_xx___x_x__.GetValue<Guid>(____xx_xx_xx__xxxxx___.SelectedRow, __x___x_x____________x)];

                _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._x_xx_xxxxxxx____x__xxx(
                    ((_xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x__xxxx__x_xxxx__xxx___)_xxxxx_xx_xxx_x___x_xxx_)
                    ._x_x__x_x__xx_x___xxxxx);
                _xxx_x__x__x__xx_xxxxxxx();
            }
        }

        private void __xxx_____x___x__xxx_x__(object _x__x_x__x__x_xxxx_x_xx_, EventArgs _______x_xx__x_x_xxx___x)
        {
            if (____xx_xx_xx__xxxxx___.SelectedRows.Count() == 1)
            {
                __x__x_xxxx___xxx_xx____.Sensitive = true;

                var _xxxxx_xx_xxx_x___x_xxx_ = _x__x____xxx_____x_x_x_[__x_xx___xx_xx___x_x__.GetValue<Guid>(____xx_xx_xx__xxxxx___.SelectedRow, __x___x_x____________x)];

                var __________x_xxx__x_x__x_ = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xxxx_xx_x____x__x_x__x_(_xxxxx_xx_xxx_x___x_xxx_);
                ______x___xx_x_x_x__x__.Sensitive = !__________x_xxx__x_x__x_;

            }
            else
            {
                __x__x_xxxx___xxx_xx____.Sensitive = false;
                ______x___xx_x_x_x__x__.Sensitive = false;
            }

        }
    }
}
