/*
 * Handles the settings window's setup wiring and what happens when it closes. The constructor runs
 * two setup calls, wires OnClosed to the Closed event and installs a close callback that defers to
 * closeGuard when its flag is set. OnClosed copies two slider positions into the shared settings
 * object and compares the saved snapshot fields with the settings' current values. When any of
 * them differ, it shows a two-choice prompt, and one answer schedules a delayed call with true.
 * Finally it calls a method on a member of every window returned by a lookup with Guid.Empty.
 */
using WelreLio.Design;
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    using System;
    using System.Collections.Generic;
    using WelreLio._x_x__xxx_x____xxx_x_xx.__xx__x_xxxx__x__xx____;

    public partial class SettingsWindow : ___xxx___x____xxx__xx_x, ITabbedWindow
    {
        private _x__xxx__xxxx_xxxxxx__x_ settingsSource;
        private const int SliderScale = 10;
        /// <summary>
        /// These snapshot fields, together with savedTrayFlag and savedText1 to savedText3, are
        /// each compared in OnClosed against the matching settings value, and any mismatch brings
        /// up the prompt.
        /// </summary>
        private bool savedFlag2;
        private bool savedFlag1;
        private bool savedFlag3;
        private bool savedFlag4;
        private bool savedTrayFlag;
        private string savedText1;
        private string savedText2;
        private string savedText3;
        /// <summary>
        /// The close callback set in the constructor consults this object; when its flag is true,
        /// the callback hands control to it instead of closing the window.
        /// </summary>
        private _x_____x_x_x_x_x_xxx__xx closeGuard;
        private List<___xx___xx_____x_xx_x___> itemList;
        private ____xxxxx__xxx_x_x_xxx_ itemSource;
        private List<____x_x_x_x_xxxxx___x_x_> entries;
        /// <summary>
        /// Lookup keyed by int over the same element type that entries holds.
        /// </summary>
        private Dictionary<int, ____x_x_x_x_xxxxx___x_x_> entriesById;
        private Xwt.HSlider hSlider1;
        private Xwt.Label label1;
        private Xwt.Label label2;
        private Xwt.HSlider hSlider2;
        private Xwt.CheckBox checkBox1;
        private Xwt.Button button1;
        private Xwt.CheckBox checkBox2;
        private Xwt.CheckBox checkBox3;
        private Xwt.CheckBox checkBox4;
        private Xwt.CheckBox checkBox5;
        private Xwt.CheckBox checkBox6;
        private Xwt.CheckBox checkBox7;
        private Xwt.CheckBox checkBox8;
        private Xwt.CheckBox checkBox9;
        private Xwt.ComboBox comboBox1;
        private Xwt.ComboBox comboBox2;
        private Xwt.ComboBox comboBox3;
        private Xwt.ComboBox comboBox4;
        private Xwt.ComboBox comboBox5;
        private Xwt.ComboBox comboBox6;
        private Xwt.CheckBox checkBox10;
        private Xwt.CheckBox checkBox11;
        private Xwt.CheckBox checkBox12;
        private Xwt.CheckBox checkBox13;
        private Xwt.CheckBox checkBox14;
        private Xwt.CheckBox checkBox15;
        private Xwt.CheckBox checkBox16;
        private Xwt.CheckBox checkBox17;
        private Xwt.CheckBox checkBox18;
        private Xwt.CheckBox checkBox19;
        private Xwt.CheckBox checkBox20;
        private Xwt.CheckBox checkBox21;
        private Xwt.CheckBox checkBox22;
        private Xwt.CheckBox checkBox23;
        private Xwt.CheckBox checkBox24;
        private Xwt.CheckBox checkBox25;
        private Xwt.CheckBox checkBox26;
        private Xwt.CheckBox checkBox27;
        private Xwt.CheckBox checkBox28;
        private Xwt.CheckBox checkBox29;
        private Xwt.CheckBox checkBox30;
        private Xwt.CheckBox checkBox31;
        private Xwt.CheckBox checkBox32;
        private Xwt.CheckBox checkBox33;
        private Xwt.CheckBox checkBox34;
        private Xwt.CheckBox checkBox35;
        private Xwt.CheckBox checkBox36;
        private Xwt.ComboBox comboBox7;
        private Xwt.ComboBox comboBox8;
        private Xwt.CheckBox checkBox37;
        private Xwt.CheckBox checkBox38;
        private Xwt.LinkLabel linkLabel1;
        private Xwt.LinkLabel linkLabel2;
        private Xwt.TextEntry textEntry1;
        private Xwt.Label label3;
        private Xwt.CheckBox checkBox39;
        private Xwt.CheckBox checkBox40;
        private Xwt.CheckBox checkBox41;
        private Xwt.CheckBox checkBox42;
        private Xwt.CheckBox checkBox43;
        private Xwt.CheckBox checkBox44;
        private Xwt.CheckBox checkBox45;
        private Xwt.CheckBox checkBox46;
        private Xwt.CheckBox checkBox47;
        private Xwt.CheckBox checkBox48;
        private Xwt.CheckBox checkBox49;
        private Xwt.CheckBox checkBox50;
        private Xwt.CheckBox checkBox51;
        private Xwt.CheckBox checkBox52;
        private Xwt.CheckBox checkBox53;
        private Xwt.CheckBox checkBox54;
        private Xwt.CheckBox checkBox55;
        private Xwt.CheckBox checkBox56;
        private Xwt.CheckBox checkBox57;
        private Xwt.CheckBox checkBox58;
        private Xwt.CheckBox checkBox59;
        private Xwt.CheckBox checkBox60;
        private Xwt.CheckBox checkBox61;
        private Xwt.CheckBox checkBox62;
        private Xwt.CheckBox checkBox63;
        private Xwt.CheckBox checkBox64;
        private Xwt.ComboBox comboBox9;
        private Xwt.ComboBox comboBox10;
        private Xwt.ComboBox comboBox11;
        private Xwt.ComboBox comboBox12;
        private Xwt.ComboBox comboBox13;
        private Xwt.ComboBox comboBox14;
        private Xwt.CheckBox checkBox65;
        private Xwt.CheckBox checkBox66;
        private Xwt.CheckBox checkBox67;
        private Xwt.ComboBox comboBox15;
        private Xwt.ComboBox comboBox16;
        private Xwt.ComboBox comboBox17;
        private Xwt.ComboBox comboBox18;
        private Xwt.TextEntry textEntry2;
        private Xwt.TextEntry textEntry3;
        private Xwt.Button button2;
        private Xwt.Button button3;
        private Xwt.CheckBox checkBox68;
        private Xwt.CheckBox checkBox69;
        private Xwt.TextEntry textEntry4;
        private Xwt.TextEntry textEntry5;
        private Xwt.CheckBox checkBox70;
        private Xwt.TextEntry textEntry6;
        private Xwt.PasswordEntry passwordEntry1;
        private Xwt.Label label4;
        private Xwt.Label label5;
        private Xwt.Label label6;
        private Xwt.Label label7;
        private Xwt.HSlider hSlider3;
        private Xwt.HSlider hSlider4;
        private string textValue1;
        private string textValue2;
        private string textValue3;
        private string textValue4;
        private string textValue5;
        private string textValue6;
        private string textValue7;
        private const int SmallWidth = 80;
        private const int LargeWidth = 280;
        private const int MediumWidth = 140;
        private const int WideWidth = 250;
        private const int DefaultWidth = 200;
        private const int EntryWidth = 150;
        private const int ButtonWidth = 130;
        /// <summary>
        /// Delay handed to the scheduling call in OnClosed before the call with true runs.
        /// </summary>
        private const int DispatchDelay = 100;
        private string selectedText;
        private Xwt.Widget activeWidget;
        private const double OuterPadding = 3d;
        private const double InnerPadding = 1d;
        private const int Spacing = 20;
        /// <summary>
        /// Set once per instance, in UTC, when the field initializer runs during construction.
        /// </summary>
        private DateTime createdAt = DateTime.UtcNow;

        /// <summary>
        /// Both parameters are optional: page falls back to a fixed member of its type and target
        /// to null, and both are passed only to the first setup call.
        /// </summary>
        public SettingsWindow(_xx_x___x_xxx_____xxx_ page = _xx_x___x_xxx_____xxx_._____x__x__x_x_x_x___, string target = null)
        {
            _x_xx___x____x_x_xxx__(page, target);
            ___xxx___x___x_xxxx_xxxx();
            // Subscribed after both setup calls, so setup has finished before any close can reach
            // OnClosed.
            base.Closed += new EventHandler(OnClosed);
            // Replaces an inherited callback; each time it is invoked, it either lets closeGuard
            // take over or closes the window.
            _xxxx____x___x_x_xxxx_ = () =>
            {
                // When the guard's flag is set, its method runs and the return skips base.Close,
                // so the window stays open.
                if (closeGuard.__xx_xxx_xxx_xx_x_xx_xxx)
                {
                    closeGuard.__xx___xx_x_xx__x_x__xx();
                    return;
                }
                base.Close();
            };
        }

        /// <summary>
        /// Stores the slider values and offers a restart when a setting that needs one has changed.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            // The cast binds to Value before the division, so the divide is done in float: a
            // slider at 15 stores 1.5.
            _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xx_x_xx_xxxxx____x___x_ = (float)hSlider1.Value / 10;
            // Converting a double to int truncates toward zero, so a position of 7.9 stores 7.
            _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xx_x_xx__xxx_x__xxx_xxx = (int)hSlider3.Value;
            // A single mismatch is enough, and the || chain stops evaluating at the first
            // difference it finds.
            if (savedFlag1 != _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x_xx_______x_xxx_xx_x_
                || savedFlag2 != _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xx_xxxxxxxxx___x_x_xx__
                || savedFlag3 != _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.____x___x___x__x_x_xx_
                || savedText1 != _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x___xxx_xxxxxx_xx_x___x
                || savedText2 != _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x______xxx_x_x___xx
                || savedFlag4 != _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._____x__xxxx__xx_xx_x_xx
                || (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac && savedTrayFlag != _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xx_x_x_x___x____xxx_)
                || savedText3 != _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.________x_x___xx___xxxx)
            {
                // The prompt gets two texts and an array of two choice labels; the scheduled call
                // happens only when the returned value equals the last text, and otherwise closing
                // just goes on.
                if (_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xxxx_x_x_x___xxxxxxx__(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__x____x_x_____x_x_x__x("", "=õOÊÖ÷Ò"), 0, false), WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__x____x_x_____x_x_x__x("", "vSQ\u0088O\u00A0\u0002"), 1, false),
                    new[]
                    {
                        WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__x____x_x_____x_x_x__x("ÍãéÐÄÜ\u0097\u0099¢½", ""), 0, false),
                        WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__x____x_x_____x_x_x__x("oAO6&>y\u0010\n", ""), 0, false)
                    }) == WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__x____x_x_____x_x_x__x("¬\u0080\u0088pd|7yB]", "ëÍÂrÇ\u00A0áZ¤Åú*¹"), 0, false))
                {
                    // The call is deferred by DispatchDelay instead of being made inline inside
                    // the Closed handler.
                    __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(DispatchDelay, () =>
                    {
                        _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_______xx_x_____x___x(true);
                        return false;
                    });
                }
            }

            // This loop runs on every close, whether or not any setting changed and however the
            // prompt was answered.
            foreach (_xxx_____x____x_xxx___ window in __x___x_x__xxxx_xx_x___x.__xx___xx___xx_x_xx_x_x(Guid.Empty))
            {
                window._xx____x____xxx_xxxxxx_x.__x__x_xxxx_xx___xx();
            }
        }
    }
}
