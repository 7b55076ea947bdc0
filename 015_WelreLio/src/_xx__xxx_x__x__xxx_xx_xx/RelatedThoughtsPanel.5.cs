using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class RelatedThoughtsPanel : VBox
    {
        private class _x_x__x__x_x__x_xx___xx_ : HBox
        {
            public enum _x_xx_xx_xx___x___x_xx__ { __xx_x_xx__xxxxx, __xxx___x__x__x__xx__x_, __xx___x__xxxx_x____x___ }

            public delegate void StateChange(bool selected);
            public StateChange ___x____xxx_____x_x__x_x;

            public _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__ _x_x__x__xxxxxxxxxxx__ { get; private set; }
            public WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ _x_xxx_xx__x_x_x__x__xxx { get; set; }
            Label markerLabel = new _xxx__xxx__x_xx_xx_x
            {
                WidthRequest = 8
            };

            Label nameLabel = new _xxx__xxx__x_xx_xx_x
            {
            };

            public _x_x__x__x_x__x_xx___xx_(WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ item,
                _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__ state,
                int depth,
                string text = null
                )
            {
                markerLabel.MarginLeft = 6;
                markerLabel.MarginRight = 3;
                if (state == _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xxx___x__x__x__xx__x_)
                {
                    markerLabel.Text = DecodeString("\u0096", "üÔN\u009D<\u000B=");
                }
                else if (state == _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx___x__xxxx_x____x___)
                {
                    markerLabel.Text = DecodeString("⋍", "u¸¨\t\u008F°h|\u0008");
                    markerLabel.MarginLeft = 7;
                    markerLabel.MarginRight = 2;
                }
                this.PackStart(markerLabel);


                if (item == null && text == null)
                {
                    nameLabel.Text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("o!;=+\u0014I;\u001B\u0008âíöýû", "ËÌ2r\u0094\u0001)"), 0, false);
                }
                else if (text != null)
                {
                    nameLabel.Text = text; ;
                }
                else
                {
                    nameLabel.Text = item._x_x___xx__x_xxxxx_x_x_;
                }
                nameLabel.MarginLeft = 16 * depth;

                if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs)
                {
                    nameLabel.ButtonPressed += OnButtonPressed;
                }

                this.PackStart(nameLabel);
                _x_x__x__xxxxxxxxxxx__ = state;
                _x_xxx_xx__x_x_x__x__xxx = item;

                ButtonPressed += OnButtonPressed;
            }

            void OnButtonPressed(object sender, ButtonEventArgs e)
            {
                e.Handled = true;
                if (_x_x__x__xxxxxxxxxxx__ == _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx_x_xx__xxxxx)
                {
                    _xxx___xx__x_xx_x____x_x(_x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xxx___x__x__x__xx__x_);
                }
                else if (_x_x__x__xxxxxxxxxxx__ == _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xxx___x__x__x__xx__x_
                    && _x_xxx_xx__x_x_x__x__xxx != null
                    )
                {
                    _xxx___xx__x_xx_x____x_x(_x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx___x__xxxx_x____x___);
                }
                else
                {
                    _xxx___xx__x_xx_x____x_x(_x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx_x_xx__xxxxx);
                }
                ___x____xxx_____x_x__x_x(true);

            }

            private static string DecodeString(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }

            public void _xxx___xx__x_xx_x____x_x(_x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__ value)
            {
                _x_x__x__xxxxxxxxxxx__ = value;

                markerLabel.MarginLeft = 6;
                markerLabel.MarginRight = 3;
                if (_x_x__x__xxxxxxxxxxx__ == _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xxx___x__x__x__xx__x_)
                {
                    markerLabel.Text = "";
                }
                else if (_x_x__x__xxxxxxxxxxx__ == _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx___x__xxxx_x____x___)
                {
                    markerLabel.Text = DecodeString("⋣", "¬üoØ\\");
                    markerLabel.MarginLeft = 7;
                    markerLabel.MarginRight = 2;
                }
                else
                {
                    markerLabel.Text = "";
                }
                return;
            }

            public void _xxxxxx__xxx___x______x_()
            {
                if (_x_x__x__xxxxxxxxxxx__ == _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx_x_xx__xxxxx)
                {
                    return;
                }
                _x_x__x__xxxxxxxxxxx__ = _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx_x_xx__xxxxx;
                markerLabel.Text = "";
                ___x____xxx_____x_x__x_x(false);
            }

        }
        private partial class __xxxx____xxxx_xxx___ : RelatedThoughtsPanel._x___x_x_____xx_x__xxx_x
        {
            public delegate void SelectTag(_x_x__x__x_x__x_xx___xx_ row, List<_x_x__x__x_x__x_xx___xx_> rows, bool selected);
            public __xxxx____xxxx_xxx___(Widget owner, List<Guid> selectedIds, List<Guid> excludedIds)
                : base(owner, true)
            {
                List<_x_x__x__x_x__x_xx___xx_> tagRows;
                var recentTags = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x._xx___xxxxxx__x_x__x_x();
                if (recentTags.__xx_xxxxxxx_xxxx____x_ > 0)
                {

                    if (recentTags.__xx_xxxxxxx_xxxx____x_ > __x_xx_____xxx__x_x_x)
                    {
                        var message = string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString(">\u001Fòûîñø\u008AïÛÊ°«¯¬µ\u008D\u008D¼\u0099xFcziM^~^k'*'", "kÀ¥¡\u0097h7"), 0, false),
                            __x_xx_____xxx__x_x_x,
                            recentTags.__xx_xxxxxxx_xxxx____x_);

                        var infoRow = new _x_x__x__x_x__x_xx___xx_(new WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___(), _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx_x_xx__xxxxx, 0, message)
                        {
                            Sensitive = false,
                            BackgroundColor = _x__x_xx__xxx_x_xx___._______xx__x__xxxxxxxx_
                        };
                        _____xxx_xx_xxx_xx_x_.PackStart(infoRow);
                    }

                    tagRows = new List<_x_x__x__x_x__x_xx___xx_>();

                    _x_x__x__x_x__x_xx___xx_ allRow;
                    if (selectedIds.Contains(WelreLio.____x___xxxxx_x_xx_xxxx.__x__x_x__x____xxx__xx.__xx_x_xxxx__x_xxxxx___))
                    {
                        allRow = new _x_x__x__x_x__x_xx___xx_(null, _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xxx___x__x__x__xx__x_, 0);
                    }
                    else if (excludedIds.Contains(WelreLio.____x___xxxxx_x_xx_xxxx.__x__x_x__x____xxx__xx.__xx_x_xxxx__x_xxxxx___))
                    {

                        allRow = new _x_x__x__x_x__x_xx___xx_(null, _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx___x__xxxx_x____x___, 0);
                    }
                    else
                    {
                        allRow = new _x_x__x__x_x__x_xx___xx_(null, _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx_x_xx__xxxxx, 0);
                    }

                    _____xxx_xx_xxx_xx_x_.PackStart(allRow);
                    allRow.___x____xxx_____x_x__x_x += (selected) =>
                    {
                        if (allRow._x_x__x__xxxxxxxxxxx__ == _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xxx___x__x__x__xx__x_)
                        {
                            foreach (var tagRow in tagRows)
                            {
                                tagRow._xxxxxx__xxx___x______x_();
                            }
                        }
                        _xxxx_x_xxx_x____x__x__(allRow, tagRows, selected);
                    };

                    AddTagRows(((_x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>)recentTags.__xxxx_xxx__xx_x__x_)._xxx_xxxx____xxx__x_xx_, 0, selectedIds, excludedIds, tagRows, allRow);
                    return;
                }

                _____xxx_xx_xxx_xx_x_.PackStart(new _xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText("Recent No Tags", 0, false))
                {
                    TextColor = _x__x_xx__xxx_x_xx___.SecondaryText
                });
            }

            private static string DecodeString(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }

            private void AddTagRows(List<_x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>> trees, int depth, List<Guid> selectedIds, List<Guid> excludedIds, List<_x_x__x__x_x__x_xx___xx_> rows, _x_x__x__x_x__x_xx___xx_ allRow)
            {
                foreach (_x_xxx_x_xxx__xxx_____xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___> tree in trees)
                {
                    _x_x__x__x_x__x_xx___xx_ row;
                    if (rows.Count >= __x_xx_____xxx__x_x_x)
                    {
                        return;
                    }

                    WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ tag = tree.___x__xxxx_xx_x_x__xxx__;

                    if (selectedIds.Contains(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)tag).Id))
                    {
                        row = new _x_x__x__x_x__x_xx___xx_(tag, _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xxx___x__x__x__xx__x_, depth);
                    }
                    else if (excludedIds.Contains(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)tag).Id))
                    {
                        row = new _x_x__x__x_x__x_xx___xx_(tag, _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx___x__xxxx_x____x___, depth);
                    }
                    else
                    {
                        row = new _x_x__x__x_x__x_xx___xx_(tag, _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx_x_xx__xxxxx, depth);
                    }

                    _____xxx_xx_xxx_xx_x_.PackStart(row);
                    rows.Add(row);

                    row.___x____xxx_____x_x__x_x += (selected) =>
                    {

                        if (row._x_x__x__xxxxxxxxxxx__ == _x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xxx___x__x__x__xx__x_)
                        {
                            allRow._xxxxxx__xxx___x______x_();
                        }

                        _xxxx_x_xxx_x____x__x__(row, rows, selected);
                    };

                    AddTagRows(tree._xxx_xxxx____xxx__x_xx_, depth + 1, selectedIds, excludedIds, rows, allRow);
                }
            }
        }
        private partial class _x__xx_x_xx_xxx__x_xx_x : RelatedThoughtsPanel._x___x_x_____xx_x__xxx_x
        {
            public SelectTime _x__x_x_xx_x_xx__xxx_xx;

            private Xwt.Button __x_x___x__xx____xx___;
            internal _xxx_x___xxx_x_x____xx ______x__xx___x_xx_xxxx;
            internal _xxx_x___xxx_x_x____xx _x__x_x__xxxxx_xx_xxx__x;
            internal WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x__xx_x___x_x_xx__xxxx _xx__xx__x_xxx__xx_x____;

        }
    }
}
