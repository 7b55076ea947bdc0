/*
 * Helpers that build the rows of the preferences window's tab panels. Each wraps a note, header,
 * slider, combo box or other widget in an HBox, usually indented 20 units, and packs it into the
 * given VBox. Slider rows also add an entry to the static _sliderPreferences list while
 * _slidersRegistered is false, so that list is shared by every window instance. The window reports
 * itself as not resizable.
 */
using System.Collections.Generic;
using WelreLio.Ressources;
using Xwt;
using WelreLio.UI.Controls.Common.Labels ;
using WelreLio.UI.Windows.Tabbed.Base ;
using WelreLio_10;
using WelreLio.Infrastructure;
 
using WelreLio.Preferences.Model;
 
using WelreLio.Utils;
using WelreLio.Support.Strings.Decoding;
namespace WelreLio.Preferences
{
    public partial class PreferencesWindow : TabbedWindowBase, ITabbedWindow
	{
        /// <summary>
        /// AddSliderRow appends one entry per slider row built while _slidersRegistered is false.
        /// </summary>
        private static List<SliderPreference> _sliderPreferences = null;

	    private static readonly string _defaultKey = Unscramble("z\u00057\u001B0\\", "");
        /// <summary>
        /// While false, each AddSliderRow call adds an entry, so building the same row twice
        /// records it twice.
        /// </summary>
        private static bool _slidersRegistered = false;

        public override bool IsResizable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The note uses a WrappingLabel so long text wraps; its left margin of 20 matches the
        /// other rows.
        /// </summary>
        void AddNote(VBox panel, string textKey)
        {
            HBox row = new HBox ();
            row.MarginLeft = 20;
            row.MarginTop = 5;
            row.MarginBottom = 5;

            row.PackStart (new WrappingLabel(WelreLio.Localizations.Strings.Get(textKey, 0, false)));
            panel.PackStart( row );

        }

        private void AddHeader (VBox panel, string headerKey, 
                bool emphasized = false
                )
        {
            panel.PackStart (CreateHeader(headerKey, emphasized));
        }

        /// <summary>
        /// The caption has a fixed width of 140 so slider rows built with it line up.
        /// </summary>
        private HBox AddSliderRow(VBox panel, HSlider slider, PreferenceGroup group, string preferenceKey, string preferenceName)
        {
            Label caption = new WrappingLabel(WelreLio.Localizations.Strings.Get(Unscramble("", "") + preferenceName, 0, false) + Unscramble("\u0019", ""))
            { WidthRequest =140 };
            return AddSliderRow(panel, slider, group, preferenceKey, preferenceName, caption);
        }

        private HBox AddSliderRow(VBox panel, HSlider slider, 
            PreferenceGroup group, 
            string preferenceKey, string preferenceName,
            Label caption)
        {
            if(!_slidersRegistered)
            {
                _sliderPreferences.Add(new SliderPreference(group, preferenceKey, preferenceName));
            }


            HBox row = new HBox();
            row.Spacing = 0;
            row.MarginLeft = 20;


            // When the name matches _xx___x___xx__xxxxx_x_x_, the row is stored in
            // _x_xxx__xxxxxx_xxx_x_x_; a later matching row replaces the earlier one.
            if(preferenceName == _xx___x___xx__xxxxx_x_x_)
            {
                _x_xxx__xxxxxx_xxx_x_x_ =row;
            }

            row.PackStart(caption);
            // The row is packed left to right: caption, the label localized with argument 1, the
            // slider, then the label localized with argument 2.
            row.PackStart(CreateSliderLabel(WelreLio.Localizations.Strings.Get(Unscramble("ZLM_U&f\u001F$8\u0002\u000E\0\u001Cîäëæ²", "") + preferenceName, 1), true));
            // Only the slider is packed with expand set, so it takes the spare width between the
            // labels.
            row.PackStart(slider, true);
            row.PackStart(CreateSliderLabel(WelreLio.Localizations.Strings.Get(Unscramble("¸mj~vG\t~GY%/#=1\u0005\u0008\u0007U", "/\\\u0093ÝSN") + preferenceName, 2), false));

            panel.PackStart(row);
            return row;
        }

        private void AddComboBoxRow(VBox panel, ComboBox comboBox, 
            PreferenceGroup group,
            string labelText, string toolTipText,
            int labelWidth = 250
            )
        {
            HBox row = new HBox();
            row.MarginLeft = 20;

            // The caption gets labelWidth, which defaults to 250, so combo boxes start at the same
            // offset.
            row.PackStart( CreateCaption(group, labelText, toolTipText, labelWidth) );
            row.PackStart( comboBox );

            panel.PackStart(row);
        }

        private void AddWidgetRow(VBox panel, Widget widget, bool visible = true)
        {
            HBox h = new HBox();
            h.MarginLeft = 20;

            h.PackStart(widget);
            panel.PackStart(h);

            // Only the wrapping HBox is hidden, not the widget itself, so showing the row again
            // means making that HBox visible.
            if (visible == false) 
            {
                h.Visible = false;
            }
        }

        /// <summary>
        /// Records the group, key and name of one slider preference in _sliderPreferences.
        /// </summary>
        public class SliderPreference
        {
            public PreferenceGroup Group;
            public string PreferenceKey;
            public string PreferenceName;

            public SliderPreference(PreferenceGroup group, string preferenceKey, string preferenceName)
            {
                Group = group;
                PreferenceKey = preferenceKey;
                PreferenceName = preferenceName;
            }
        }
	}

}
