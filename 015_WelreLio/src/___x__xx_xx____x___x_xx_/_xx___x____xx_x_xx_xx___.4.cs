/*
 * Builds indented rows for this window and packs them into a VBox the caller passes in: text rows,
 * slider rows, combo-box rows and rows wrapping any widget. Slider rows add their setting, key and
 * name to a shared static list while _xxx__xx____xx_x__xx_x__ is false. Labels come from
 * Localization.GetText, whose index argument (0, 1 or 2) depends on where the text sits in the
 * row.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio._xx__x_x__xx_x___x_xx_;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_ {
    public partial class _xx___x____xx_x_xx_xx___ : __x_xxx__x_x__x____x_, ITabbedWindow {
        private static List<_xxx______x____xxxx__x_> _xx_x__x_x_x___x_xx_xx = null;
        private static readonly string _x____________x_xx_xxx_ = _x_x_x_xxxxxxx_x__("h\u001B\u0019)\u0002J", "H\u001E\u0007Ò¸P4pÛ|");
        /// <summary>
        /// While true, slider rows are built but not added to the list above.
        /// </summary>
        private static bool _xxx__xx____xx_x__xx_x__ = false;

        /// <summary>
        /// Always false for this window.
        /// </summary>
        public override bool _x_x_x______x__x___xxx_x { get { return false; } }

        /// <summary>
        /// One localized line indented 20 and padded 5 above and below, using GetText index 0 for
        /// textKey.
        /// </summary>
        private void __xx_x___xx_xx__x_xx( VBox container , string textKey ) {
            var row = new HBox() {
                MarginLeft = 20
            };

            row.MarginTop = 5;
            row.MarginBottom = 5;

            row.PackStart( new ___xx__x_xx__xxxx__x (
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( textKey , 0 , false )
            ) );
            container.PackStart( row );
        }

        /// <summary>
        /// The row comes from _x__x__xxx______x__x____ and goes straight into the container, with
        /// no indent added here.
        /// </summary>
        private void _x____x_xxxxxxx__x_x_xx( VBox container , string text , bool flag = false ) {
            container.PackStart( _x__x__xxx______x__x____( text , flag ) );
        }

        /// <summary>
        /// Makes a label 140 wide from the localized name text (index 0) plus a suffix, then hands
        /// it to the overload below.
        /// </summary>
        private HBox __xxx_x_xx_x___x__xxx_x_( VBox container , HSlider slider , ___x__x____x__xxxxx_x___ setting , String settingKey , String settingName ) {
            var label = new ___xx__x_xx__xxxx__x (
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( _x_x_x_xxxxxxx_x__("=éæâúû\u008DúÃÝÙ£¿±µ\u0081\u008C\u0083Ù", "3A2Ò\u001BN\u0092Ù\u000B$") + settingName , 0 , false ) + _x_x_x_xxxxxxx_x__("\u0017", "\n*\u000BíLQNb\u000C2Ý^")
            ) {
                WidthRequest = 140
            };

            return __xxx_x_xx_x___x__xxx_x_( container , slider , setting , settingKey , settingName , label );
        }

        /// <summary>
        /// Row order is label, text at index 1, slider, then text at index 2. The index-1 text and
        /// the slider are packed with expand set to true and share the spare width. The index-2
        /// text is not.
        /// </summary>
        private HBox __xxx_x_xx_x___x__xxx_x_( VBox container , HSlider slider , ___x__x____x__xxxxx_x___ setting , String settingKey , String settingName , Label label ) {
            if ( !_xxx__xx____xx_x__xx_x__ ) {
                _xx_x__x_x_x___x_xx_xx.Add( new _xxx______x____xxxx__x_( setting , settingKey , settingName ) );
            }

            var row = new HBox() { Spacing = 0, MarginLeft = 20 };

            // Keeps the row for the setting whose name matches _xxx_x_xx_xx_x__x_x___x in a field,
            // so other code can reach that row later.
            if ( settingName == _xxx_x_xx_xx_x__x_x___x ) {
                _xxx_x_xxxx_xx__x____xxx = row;
            }

            row.PackStart( label );
            row.PackStart( __xx_x_x_xx__x_x_x_x_x_( 
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( _x_x_x_xxxxxxx_x__("", "") + settingName , 1 , false ) 
            ) , true );

            row.PackStart( slider , true );
            row.PackStart( __xx_x_x_xx__x_x_x_x_x_( 
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( _x_x_x_xxxxxxx_x__("\u0019\r\n\u001E\u0016ç©ÞçùÅÏÃÝÑ¥¨§õ", "") + settingName , 2 , false ) 
            ) );

            container.PackStart( row );

            return row;
        }

        /// <summary>
        /// With the defaults, the label is 250 wide and the row is indented 20. The label is
        /// returned so the caller can change it later.
        /// </summary>
        private Label ____x_x_xxxxxx_x_x__xx__( VBox container , ComboBox comboBox , ___x__x____x__xxxxx_x___ setting , String settingKey , String settingName , int labelWidth = 250 , Double marginLeft = 20 ) {
            var row = new HBox() { MarginLeft = marginLeft };

            var label = _x_x____xx___x_x_xx_x_( setting , settingKey , settingName , labelWidth );

            row.PackStart( label );
            row.PackStart( comboBox );

            container.PackStart( row );

            return label;
        }

        private void _x_x_xx___xxxxx_xxx__( VBox container , Widget widget , bool visible = true ) {
            var row = new HBox() { MarginLeft = 20 };
            row.PackStart( widget );
            container.PackStart( row );

            // This hides the wrapping HBox, not the widget, so the widget's own Visible stays as
            // it was.
            if ( !visible ) row.Visible = false;
        }

        /// <summary>
        /// Pairs a value with its display text. ToString returns the text, not the value.
        /// </summary>
        public class _xx____x_xxxx_xx___xxx__ {
            public _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xxxx__x__xx_xx___x_x_ _xx____xx_xx_____xx_x_ { get; private set; }
            private string DisplayText { get; set; }

            public _xx____x_xxxx_xx___xxx__( _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xxxx__x__xx_xx___x_x_ value , String displayText ) {
                _xx____xx_xx_____xx_x_ = value;
                DisplayText = displayText;
            }

            public override String ToString() {
                return DisplayText;
            }
        }

        public class _xxx______x____xxxx__x_ {
            public ___x__x____x__xxxxx_x___ _x___xx__xx_x__xx___xx_x;
            public String _____xxx_x__xxx_x_xx__;
            public String __xxx__xx_x_x____xxx__x;

            public _xxx______x____xxxx__x_( ___x__x____x__xxxxx_x___ setting , String settingKey , String settingName ) {
                _x___xx__xx_x__xx___xx_x = setting;
                _____xxx_x__xxx_x_xx__ = settingKey;
                __xxx__xx_x_x____xxx__x = settingName;
            }
        }
    }
}
