using System;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class ChooseAccountToEnableSynchronizationDialog : __xxxxxx__xxxxx___x_x_xx
    {

        private readonly _xx_xx_x__xx______x____x._xxxx_____x_x_xxx__x__xx._x_____x_xxx__x__xxx_ ___x____x_xxxxx_xx__x_x_;
        private readonly Guid __xxxxxxx___x_xx_x__xxx_;
        private Button _x_xx___xxxx__x____x___;
        private ListView _____x_x__x_x__x__x_xxxx;
        private ListStore ____xxxx_x___xx_x____x;
        private Label _xxxx_xx_xx_xxxx__x_x_x;

        private DataField<string> _x__xx_xx_____x__x_x__xx = new DataField<string>();
        private DataField<Guid> _xxx_x__xx______x_xxxxx = new DataField<Guid>();

        private static readonly ___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _xx_xxxx___xx____x_x__x = ___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(__x__xx__x_xxx__xxx___x("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÌéá÷úÁîÊÍ¥µ\u00A0´°¢\u0089\u0092\u0097uizfXJK]WX", "\u0091]ð*ê\u000B`8§ç\tb"));

        public ChooseAccountToEnableSynchronizationDialog(Guid __x_x_xx_x__xx_x_x____)
        {
            __xxxxxxx___x_xx_x__xxx_ = __x_x_xx_x__xx_x_x____;
            ___x____x_xxxxx_xx__x_x_ = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.____x_x_x___xxx_xx__xxx_(__x_x_xx_x__xx_x_x____);

            ____xxx_xx_x_xx_x__xx___();
            __xxx__xx__x_xx__x_x___x();
        }

        private void ____xxx_xx_x_xx_x__xx___()
        {
            Title = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__xx__x_xxx__xxx___x("", "\u0096&Ù\u0097·×÷ë×óaý"), 0, false);

            Padding = 0;

            var _garvabex_ = new VBox();

            Content = _garvabex_;

            var _xxxxxxx_xxxxxxxxxxx_ = new VBox
            {
                Margin = 15
            };
            _garvabex_.PackStart(_xxxxxxx_xxxxxxxxxxx_);


            _xxxx_xx_xx_xxxx__x_x_x = new _x_x__xxxx_x_xx_xx_x____(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__xx__x_xxx__xxx___x("\u0005!.:2\u0003E?\u0018îæéðÙÛÞÔÊÑ§¡\u0095¸\u0081\u0086\u0085\u0099\u008Au#XtCMYYY", ""), 0, false))
            {
                Wrap = WrapMode.Word
            };
            _xxxxxxx_xxxxxxxxxxx_.PackStart(_xxxx_xx_xx_xxxx__x_x_x);

            _____x_x__x_x__x__x_xxxx = new ListView
            {
                WidthRequest = 250,
            };
            _____x_x__x_x__x__x_xxxx.HeightRequest = 80;

            ____xxxx_x___xx_x____x = new ListStore(_x__xx_xx_____x__x_x__xx, _xxx_x__xx______x_xxxxx);
            _____x_x__x_x__x__x_xxxx.DataSource = ____xxxx_x___xx_x____x;
            _____x_x__x_x__x__x_xxxx.Columns.Add(__x__xx__x_xxx__xxx___x("\u009F¹²\u0083", "m\u0097rZtîÀí"), _x__xx_xx_____x__x_x__xx);
            _____x_x__x_x__x__x_xxxx.HeadersVisible = false;

            _____x_x__x_x__x__x_xxxx.SelectionChanged += (_xx____x_xxxx__x_xxxxxxx, _x_xx_x_xxxxxx_xx_____xx) =>
            {
                _x_xx___xxxx__x____x___.Sensitive = !(_____x_x__x_x__x__x_xxxx.SelectedRow == -1);
            };
            _xxxxxxx_xxxxxxxxxxx_.PackStart(_____x_x__x_x__x__x_xxxx, true);

            var ____xx_xxx_____x__x_x_xx = new HBox();

            var _x_xx_xxx___xxxx_x_x_x_x_ = new _x_x__xx_xxx_xx__x___x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__xx__x_xxx__xxx___x("qU\"&>?q+\u000C\u001A\u001AåìÕïêÀÞÝÛ\u00AD\u0089¬µ²\u0091\u0085\u0086\u008A/K`xsAHF~/()99\"\t\u0012\u0017\nèù",
                ""), 0, false));
            ____xx_xxx_____x__x_x_xx.PackStart(_x_xx_xxx___xxxx_x_x_x_x_);
            _x_xx_xxx___xxxx_x_x_x_x_.Clicked += _xx___xx_x_xxx__x_xxx_x_;

            _x_xx___xxxx__x____x___ = new _x_x__xx_xxx_xx__x___x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__xx__x_xxx__xxx___x("", ""), 0, false));
            ____xx_xxx_____x__x_x_xx.PackStart(_x_xx___xxxx__x____x___);
            _x_xx___xxxx__x____x___.Sensitive = false;
            _x_xx___xxxx__x____x___.Clicked += _____xxxxx_xxxxx___x_x_x;

            _xxxxxxx_xxxxxxxxxxx_.PackStart(____xx_xxx_____x__x_x_xx);
        }

        private void _____xxxxx_xxxxx___x_x_x(object __x_xxx_x_xx_x__xxxx_x__,
            EventArgs _____xx___xxxxx__xx___x)
        {
            var _x_x_x___xxx_x__xxx__xx_ = ____xxxx_x___xx_x____x.GetValue<Guid>(_____x_x__x_x__x__x_xxxx.SelectedRow, _xxx_x__xx______x_xxxxx);

            ___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(
                Task.Run(() =>
                {
                    ___x____x_xxxxx_xx__x_x_._x____xxxxxx_x_x_x_x_(_x_x_x___xxx_x__xxx__xx_);
                }).ContinueWith(___xx_x__x___xx___xx_x_ =>
                {
                    if (!___xx_x__x___xx___xx_x_.IsFaulted)
                    {
                        __xxx__xx__x_xx__x_x___x();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext())
            );
        }

        private void __xxx__xx__x_xx__x_x___x()
        {
            var _x_x____xxx_xxxxxx_xx_x_xx__xx_____x =
                Task.Run(() => { return ___x____x_xxxxx_xx__x_x_._xx__xxx_xxxx_xxxx___x_x().Data; });

            _x_x____xxx_xxxxxx_xx_x_xx__xx_____x
                .ContinueWith(____xxxxxx____xxx___xxx =>
                    {
                        if (____xxxxxx____xxx___xxx.IsFaulted)
                        {
                            _xx_xxxx___xx____x_x__x._____xx___xx_x_x_xx_x_x_(
                                ___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(____xxxxxx____xxx___xxx.Exception.ToString()));
                            return;
                        }

                        ____xxxx_x___xx_x____x.Clear();
                        var ____xx__xxx_x__x_x_x__xx__ = ____xxxxxx____xxx___xxx.Result;
                        if (____xx__xxx_x__x_x_x__xx__ != null)
                        {
                            foreach (var ______xxx_____xx_xx__x_x in
                                ____xx__xxx_x__x_x_x__xx__.___x_________xx_x______x)
                            {
                                var __x_x_xx_x_xxx__xx____ = ____xxxx_x___xx_x____x.AddRow();
                                ____xxxx_x___xx_x____x.SetValue(__x_x_xx_x_xxx__xx____, _x__xx_xx_____x__x_x__xx,
                                    $"{______xxx_____xx_xx__x_x._xx_x_x__xx_xx____xxx___}" + __x__xx__x_xxx__xxx___x("\u0018\t",
                                        "s\u0082ÒY&RÔ\u007Fjü")
                                    + ______xxx_____xx_xx__x_x._xxxxxxxxxx__x_xx_xxxxx);
                                ____xxxx_x___xx_x____x.SetValue(__x_x_xx_x_xxx__xx____, _xxx_x__xx______x_xxxxx,
                                    ______xxx_____xx_xx__x_x._xxxxx__x__x____xxxxxx);
                            }

                            _xxxx_xx_xx_xxxx__x_x_x.Text =
                                _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__xx__x_xxx__xxx___x("ÕñþÊÂÓ\u0095\u008F¨¾¶¹\u0080©\u008B\u008Eg{~vrdOPU4&;%s,\u000E\u001E\tÔâöá",
                                    "\u000FÅDxÝ\\\u001C"), 0, false);
                        }
                        else
                        {
                            _xxxx_xx_xx_xxxx__x_x_x.Text =
                                _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__x__xx__x_xxx__xxx___x("÷Ó\u00A0¤\u00A0±ó¥\u0088\u0091\u0096tf{8^K^^]\u000E(:\u00163\r\u0004\u0014\u001B\u000BÒâÇþÐßÕÅ",
                                    "DCû0 ]a°!"), 0, false);
                        }
                    },
                    TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void _xx___xx_x_xxx__x_xxx_x_(object _xxx_xx_____xx_xx_xxxxx_,
            EventArgs __xx_x___xx_x_xxxxxx__x)
        {
            _x_x_x__xxx__x___x_x_.__xx__x_xx__xxxxx__xx(
                ___x____x_xxxxx_xx__x_x_._x_xxx_xxxxxxx___x_xxxx_(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx___xxx___xx___xx__.Manage)
                .String.Replace(__x__xx__x_xxx__xxx___x("y", "Û\"B\u0019q¦["), __x__xx__x_xxx__xxx___x("¯£¨",
                    "\u0083ýBÆå\u0093W")), true);
            base.Close();
        }

        private static string __x__xx__x_xxx__xxx___x(string _x__xx_x__x__xx___x_xxx, string _xx____xxxxx__x_x___x_x)
        {
            var seed = (char)(_xx____xxxxx__x_x___x_x[0] + _xx____xxxxx__x_x___x_x[1] + _xx____xxxxx__x_x___x_x[2] + _xx____xxxxx__x_x___x_x[3]);
            var chars = _x__xx_x__x__xx___x_xxx.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
