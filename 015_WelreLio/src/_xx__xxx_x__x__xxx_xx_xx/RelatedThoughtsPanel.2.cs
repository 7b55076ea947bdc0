using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class RelatedThoughtsPanel : VBox
    {
        #region -   --==  m e t h o d s  ==--   -

        /// <summary>
        /// Displays the Date Selection Window and attaches the correct delegates to it.
        /// </summary>
        private void ___x_x__xx___xx___xx_x_x(object sender, EventArgs e)
        {
            if (___x______x____xxxx___ != null && ___x______x____xxxx___._x_________x__x__xx__xx_)
            {
                return;
            }

            ___x______x____xxxx___ = new _x__xx_x_xx_xxx__x_xx_x(this, ____xx_xx_xx_xxxxxx___x_, __x___x__x_x_x_x_xx__x_, _x______xxx__x____xx__x_, _xxxxxxx__xx___xx_______);

            ___x______x____xxxx___._x__x_x_xx_x_xx__xxx_xx += new _x__xx_x_xx_xxx__x_xx_x.SelectTime(
                (fromDate, toDate, periodMode) =>
                {
                    __x___x__x_x_x_x_xx__x_ = fromDate.Date;
                    _x______xxx__x____xx__x_ = toDate.Date == toDate ? toDate : (toDate + TimeSpan.FromDays(1)).Date;
                    _xxxxxxx__xx___xx_______ = periodMode;
                    
                    __x_x___x_xx__xxxxx();
                    __xxx__x__xxx_x__xxxxx = true;
                    __xx______xx___x__x__(default(object), default(EventArgs));
                });

            var location = _xx_x_xx_x_x_x__x_xxx_x_.___x_x__xx_xx__x_xx_(____xx_xx_xx_xxxxxx___x_);

            ___x______x____xxxx___._x_xx____xx__xx_____x_x_(location, ____xx_xx_xx_xxxxxx___x_.ParentWindow.Screen);
        }

        /// <summary>
        /// Updates the Label of the Button when attempting to decide what dates the user wants returned.
        /// </summary>
        private void __x_x___x_xx__xxxxx()
        {
            if (__x___x__x_x_x_x_xx__x_ == DateTime.MinValue && _x______xxx__x____xx__x_ == DateTime.MinValue)
            {
                ____xx_xx_xx_xxxxxx___x_.Label = _x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("Since the beginning of time.", "\u00ADþ\u0008."), 0, false);
                return;
            }

            string labelText = "";
            switch (_xxxxxxx__xx___xx_______)     // Determine the most appropriate summary text.
            {

                case __x__xx_x___x_x_xx__xxxx._x_xx____x_x__xx________:
                    labelText = _x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("·\u0089\u0083\u0095p}>ZqAEUS$,", "þ\u0083ñqËÙz\u0087"), 0, false) + __x___xx_xxxxxx_xxxxx_x_("´µ", ". ");
                    break;
                case __x__xx_x___x_x_xx__xxxx._x_x__x__x_x___xx_xxx_x:
                    labelText = _x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", ""), 0, false) + __x___xx_xxxxxx_xxxxx_x_("Ê×", "Ò\u0008¨mù(%KÚ¼\u0091-¨I&\u000F");
                    break;
                case __x__xx_x___x_x_xx__xxxx.__xx___x___x__xx_x_____:
                    labelText = _x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", ""), 0, false) + __x___xx_xxxxxx_xxxxx_x_("¬½", "\u001Aaê0¢À");
                    break;

            }

            ____xx_xx_xx_xxxxxx___x_.Label = labelText + __x___x__x_x_x_x_xx__x_.ToShortDateString() + __x___xx_xxxxxx_xxxxx_x_("³·\u0081", "\u0091êq¥\u00186Ð") + _x______xxx__x____xx__x_.ToShortDateString();
        }

        /// <summary>
        /// Displays the Thought types Window and attaches the correct delegates to it.
        /// </summary>
        private void _xxxx_x_xxx_x__xxxxxxx(object sender, EventArgs e)
        {
            if (_xx_xxx_____x_xx__xxxxx_ != null && _xx_xxx_____x_xx__xxxxx_._x_________x__x__xx__xx_)
            {
                return;
            }

            _xx_xxx_____x_xx__xxxxx_ = new _x____xxxx_x_xx_x__xxx_(this, __xxx_x___xx___x);

            _xx_xxx_____x_xx__xxxxx_.Shown += (shownSender, shownArgs) =>
            {
                __xxx_x___xx___x = __xxx_x___xx___x.Where(id => id == __x__x_x__x____xxx__xx.____xxx__x_x_xx__x_x___x || _xxx_x_x_xx__x_x_x__x___._xxxxx_x_x_x______xx__(id).Thought != null).ToList();

                _______x_xxx_xxx___xx_xx();
            };

            _xx_xxx_____x_xx__xxxxx_._xx____x_x__xx______ += (typeId, typeNode, isSelected) =>
            {
                if (isSelected)
                {
                    __xxx_x___xx___x.Add(typeId);
                }
                else
                {
                    __xxx_x___xx___x.Remove(typeId);
                }

                if (typeNode != null)
                {
                    foreach (var child in typeNode._xxx_xxxx____xxx__x_xx_)
                    {
                        if (__xxx_x___xx___x.Contains(child.___x__xxxx_xx_x_x__xxx__.Id))
                        {
                            __xxx_x___xx___x.Remove(child.___x__xxxx_xx_x_x__xxx__.Id);
                        }
                    }
                }

                _______x_xxx_xxx___xx_xx();
                __xxx__x__xxx_x__xxxxx = true;
                __xx______xx___x__x__(default(object), default(EventArgs));
            };

            _xx_xxx_____x_xx__xxxxx_._xxx__xxx_xxxxxxx_xxx_xx += (linkTypeNode, isSelected) =>
            {
                var id = linkTypeNode.___x__xxxx_xx_x_x__xxx__.Id;
                if (__xxx_x___xx___x.Contains(id))
                {
                    __xxx_x___xx___x.Remove(id);
                }
                else
                {
                    __xxx_x___xx___x.Add(id);
                }

                _______x_xxx_xxx___xx_xx();
                __xxx__x__xxx_x__xxxxx = true;
                __xx______xx___x__x__(default(object), default(EventArgs));
            };

            var location = _xx_x_xx_x_x_x__x_xxx_x_.___x_x__xx_xx__x_xx_(__x__xx_x_x___x___x_x);

            _xx_xxx_____x_xx__xxxxx_._x_xx____xx__xx_____x_x_(location, __x__xx_x_x___x___x_x.ParentWindow.Screen);
        }

        /// <summary>
        /// Updates the Label of the Button when attempting to decide what selection of thoughts to display.
        /// </summary>
        private void _______x_xxx_xxx___xx_xx()
        {
            if (__xxx_x___xx___x.Count == 0)
            {
                __x__xx_x_x___x___x_x.Label = _x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("ÕëåóÑÞ\u009FùÓª", "No Boundaries"), 0, false);
                return;
            }

            IAttachmentSource source;
            string labelText = "";
            foreach (var id in __xxx_x___xx___x)           // Get all your titles up to the max label width.
            {
                source = _xxx_x_x_xx__x_x_x__x___._xxxxx_x_x_x______xx__(id).Thought;
                if (source == null)
                {
                    source = _xxx_x_x_xx__x_x_x__x___._x___xx___xx__xx__x__xx_(id).Link;
                }

                string title = source == null ? _x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("Thought doesn't exist.", "\u0008uÒÓ¶ïwÏôæ"), 0, false) : source._x_x___xx__x_xxxxx_x_x_;

                if (string.IsNullOrEmpty(labelText))
                {
                    // Empty so don't add the separator.
                    labelText += title;
                }
                else if (labelText.Length < __x__xx_x_x___x___x_x.Size.Width - 3)  // Account fot the dots that appear after the text.
                {
                    labelText = labelText + __x___xx_xxxxxx_xxxxx_x_("Z]", "Éä0\u0097ý@¶/Ö\u0080ï\u00AD\u0080M") + title;
                }
                else
                {
                    labelText += __x___xx_xxxxxx_xxxxx_x_("d\u007Fv", "p]p\u000C9Í×À\u0005m\u0092bú:");
                    break;
                }
            }

            if (labelText.Length <= __x__xx_x_x___x___x_x.Size.Width)
            {
                __x__xx_x_x___x___x_x.Label = labelText;
            }
            else
            {
                labelText = labelText.Remove((int)__x__xx_x_x___x___x_x.Size.Width - 3);
                __x__xx_x_x___x___x_x.Label = labelText + __x___xx_xxxxxx_xxxxx_x_("\u0095ìç", "\u0008\u0014ß¿Â2Ë");
            }
        }

        /// <summary>
        /// Displays the Tags Selection Window and attaches the correct delegates to it.
        /// </summary>
        private void _x__xx___x____x_x_x_x_(object sender, EventArgs e)
        {
            if (__x_xx__xx____xx___x_ != null && __x_xx__xx____xx___x_._x_________x__x__xx__xx_)
            {
                return;
            }

            __x_xx__xx____xx___x_ = new __xxxx____xxxx_xxx___(this, ____x_xxxxxx_______x, ____x_x_x__xx_x_xxxxxxxx);

            __x_xx__xx____xx___x_.Shown += (shownSender, shownArgs) =>
            {
                ____x_xxxxxx_______x = ____x_xxxxxx_______x.Where(id => id == __x__x_x__x____xxx__xx.__xx_x_xxxx__x_xxxxx___ || _xxx_x_x_xx__x_x_x__x___._xxxxx_x_x_x______xx__(id).Thought != null).ToList();
                ____x_x_x__xx_x_xxxxxxxx = ____x_x_x__xx_x_xxxxxxxx.Where(id => id == __x__x_x__x____xxx__xx.__xx_x_xxxx__x_xxxxx___ || _xxx_x_x_xx__x_x_x__x___._xxxxx_x_x_x______xx__(id).Thought != null).ToList();
                ___x______xx_xx_xxxx___x();
            };

            __x_xx__xx____xx___x_._xxxx_x_xxx_x____x__x__ += (tagItem, tagItems, notifyChange) =>
            {
                var id = tagItem._x_xxx_xx__x_x_x__x__xxx != null ? tagItem._x_xxx_xx__x_x_x__x__xxx.Id : __x__x_x__x____xxx__xx.__xx_x_xxxx__x_xxxxx___;

                if (tagItem._x_x__x__xxxxxxxxxxx__ == RelatedThoughtsPanel._x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xxx___x__x__x__xx__x_)
                {
                    ____x_xxxxxx_______x.Add(id);
                    ____x_x_x__xx_x_xxxxxxxx.Remove(id);
                }
                else if (tagItem._x_x__x__xxxxxxxxxxx__ == RelatedThoughtsPanel._x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__.__xx___x__xxxx_x____x___)
                {
                    ____x_xxxxxx_______x.Remove(id);
                    ____x_x_x__xx_x_xxxxxxxx.Add(id);
                }
                else if (tagItem._x_x__x__xxxxxxxxxxx__ == default(RelatedThoughtsPanel._x_x__x__x_x__x_xx___xx_._x_xx_xx_xx___x___x_xx__))
                {
                    // No, unselect.
                    ____x_xxxxxx_______x.Remove(id);
                    ____x_x_x__xx_x_xxxxxxxx.Remove(id);
                }

                foreach (var otherItem in tagItems)
                {
                    if (otherItem._x_xxx_xx__x_x_x__x__xxx != null && otherItem._x_xxx_xx__x_x_x__x__xxx.Id == id)
                    {
                        otherItem._xxx___xx__x_xx_x____x_x(tagItem._x_x__x__xxxxxxxxxxx__);
                    }
                }

                ___x______xx_xx_xxxx___x();
                __xxx__x__xxx_x__xxxxx = true;

                if (notifyChange)
                {
                    __xx______xx___x__x__(default(object), default(EventArgs));
                }
            };

            var location = _xx_x_xx_x_x_x__x_xxx_x_.___x_x__xx_xx__x_xx_(______x_x__xxx_x_x___xx_);

            __x_xx__xx____xx___x_._x_xx____xx__xx_____x_x_(location, ______x_x__xxx_x_x___xx_.ParentWindow.Screen);
        }

        /// <summary>
        /// Updates the Label of the Button when attempting to decide what selection of thoughts to display.
        /// </summary>
        private void ___x______xx_xx_xxxx___x()
        {
            if (____x_xxxxxx_______x.Count == 0 && ____x_x_x__xx_x_xxxxxxxx.Count == 0)
            {
                ______x_x__xxx_x_x___xx_.Label = _x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "ÉÁ±¨$"), 0, false);
                return;
            }

            __x_____x_x__xx_x___ thought;
            string labelText = "";
            bool tooLong = false;
            foreach (var id in ____x_xxxxxx_______x)       // Get all your titles up to the max label width.
            {
                thought = _xxx_x_x_xx__x_x_x__x___._xxxxx_x_x_x______xx__(id).Thought;
                string title = thought == null ? _x_xxxx____xxx_x__x_x__x.GetText(__x___xx_xxxxxx_xxxxx_x_("", "Á«12\u0086f\u0010þÔÚ"), 0, false) : thought._x_x___xx__x_xxxxx_x_x_;
                
                if (string.IsNullOrEmpty(labelText))
                {
                    // Empty so don't add the separator.
                    labelText += title;
                }
                else
                {
                    labelText = labelText + __x___xx_xxxxxx_xxxxx_x_("\u0090ã", "\u008D¼í\u0084!øj") + title;
                }

                ______x_x__xxx_x_x___xx_.WidthRequest = -1;
                ______x_x__xxx_x_x___xx_.Label = labelText;

                if (______x_x__xxx_x_x___xx_.Surface.GetPreferredSize().Width > _xx_xx__x_xxxx_x__xxxx__)
                {
                    tooLong = true;
                    break;
                }
            }

            if (!tooLong)
            {
                foreach (var id in ____x_x_x__xx_x_xxxxxxxx)
                {
                    thought = _xxx_x_x_xx__x_x_x__x___._xxxxx_x_x_x______xx__(id).Thought;
                    if (string.IsNullOrEmpty(labelText))
                    {
                        // Empty so don't add the separator.
                        labelText = labelText + __x___xx_xxxxxx_xxxxx_x_("g", "\u0016¥ÅÈmÔ") + thought._x_x___xx__x_xxxxx_x_x_;
                    }
                    else
                    {
                        labelText = labelText + __x___xx_xxxxxx_xxxxx_x_("qD", "¶\u009B\u008D}åa_Èácõ_J") + __x___xx_xxxxxx_xxxxx_x_("Ô", "") + thought._x_x___xx__x_xxxxx_x_x_;
                    }

                    ______x_x__xxx_x_x___xx_.WidthRequest = -1;
                    ______x_x__xxx_x_x___xx_.Label = labelText;

                    if (______x_x__xxx_x_x___xx_.Surface.GetPreferredSize().Width > _xx_xx__x_xxxx_x__xxxx__)
                    {
                        tooLong = true;
                        break;
                    }
                }
            }

            if (tooLong)
            {
                ______x_x__xxx_x_x___xx_.Label = __x__x_xx_x___x__x_xxxx(labelText, _xx_xx__x_xxxx_x__xxxx__);
            }
            else
            {
                ______x_x__xxx_x_x___xx_.Label = labelText;
            }
        }

        /// <summary>
        /// Determines what to remove from the end of the label so everything fits in the maximum width of the button.
        /// </summary>
        /// <param name="label">The label to check and trim if necessary.</param>
        /// <param name="maxWidth">The width of the button the label gets displayed on.</param>
        /// <returns>The label re-adjusted to fit the button.</returns>
        private string __x__x_xx_x___x__x_xxxx(string label, double maxWidth)
        {
            int annotationsToFilterByLabelCount = label.Length - 3;
            string newLabel = label.Substring(0, annotationsToFilterByLabelCount) + __x___xx_xxxxxx_xxxxx_x_("\u007Fvq", "c\u0014çñÜ");

            var fakeButton = new __xxx_____x___x_xx_xx_x();
            fakeButton.Label = newLabel;

			// Request the size of the button afterwards.
            int size = (int)(fakeButton.Surface.GetPreferredSize().Width - maxWidth);
            while (size > 0)
            {
                // Remove more characters the further the label overshoots the width.
                annotationsToFilterByLabelCount = annotationsToFilterByLabelCount - 1 - size / 10;
                newLabel = label.Substring(0, annotationsToFilterByLabelCount) + __x___xx_xxxxxx_xxxxx_x_("ßÖ.", "ð\u0084I3");
                fakeButton.Label = newLabel;

				size = (int)(fakeButton.Surface.GetPreferredSize().Width - maxWidth);
            }

            return newLabel;
        }

        /// <summary>
        /// Resets all selections back to their defaults.
        /// </summary>
        private void _xxx___x__x_x_xxxxx_x___(object sender, EventArgs e)
        {
            __xxx_x___xx___x.Clear();
            _______x_xxx_xxx___xx_xx();

            ____x_xxxxxx_______x.Clear();
            ____x_x_x__xx_x_xxxxxxxx.Clear();
            ___x______xx_xx_xxxx___x();

            __x___x__x_x_x_x_xx__x_ = DateTime.MinValue;
            _x______xxx__x____xx__x_ = DateTime.MinValue;
            _xxxxxxx__xx___xx_______ = default(__x__xx_x___x_x_xx__xxxx);
            __x_x___x_xx__xxxxx();

            _x_____x_xxxxx_x_x__x_x_ = "";
            _x_x_x__x__xxx__xxxx_xx_.Text = "";

            _xx_x__xx___xxx____x____ = "";
            _xx_x__x_xx_x_x__xxxxx_x.Text = "";

            _x__x______xx____xxxxx = "";
            __x_x__x______xxx__x__xx.Text = "";

            _xxx__x_x__x___x_xx_xxx_.Clear();
            _x____xx__xx_xxx_x_xxx_ = 0;
            ____x_xxxx_x____xx_x.____x_x_x_xxx_xx____x__(_x___x__x_xxxxx__x__x_x_);

            __x_xxxx_xxx__x____xx_xx = 0;
            __x__xx__xx__xxxxxxx__ = false;
            ____xx_____xx_x_xxx_xxx_ = null;
            __xxx__x__xxx_x__xxxxx = false;
            __xx______xx___x__x__(default(object), default(EventArgs));
        }

        #endregion   m e t h o d s

    }

}
