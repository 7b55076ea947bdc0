/*
 * Builds a fixed-width borderless popup that shows one item's saved date, a checkbox that turns an
 * option on or off for it, and a sync status line that fills in later. The public method runs once
 * on the UI thread: it builds the layout, picks the option's starting state, and for a
 * Synchronized item starts a background status query. The query result is handed back to the UI
 * thread through Xwt.Application.Invoke, which then replaces the spinner with a status icon and
 * message. Every text comes from DecodeString, and all but one go through the GetText lookup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Services;
using WelreLio.ZVisual;
using WelreLio.ZVisual.Utilities;
using WelreLio._______x____xxxxx_x_xxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class _xxx__x__x__x_x__xxx_x_x : _xxx___x_x____x___xxx_
    {
        /// <summary>
        /// Used as the placement for the right-column cells on both axes, and for the icon box
        /// horizontally.
        /// </summary>
        private const Xwt.WidgetPlacement CellPlacement = (Xwt.WidgetPlacement)4;

        public _xxx__x__x__x_x__xxx_x_x(Xwt.Widget owner)
            : base(owner)
        {
        }

        public void ___x_xx___________xxx(WelreLio._______x____xxxxx_x_xxxx._xx___x_xxx_x_x_x_x_xxx brain)
        {
            // Hands the window to the shared WindowManager before any of its properties or content
            // are set.
            ___x__x___xxx__xxxx_____.WindowManager._xxxx____xxx_x_xxx___x_x(this);

            base.Decorated = false;
            base.ShowInTaskbar = false;
            base.Resizable = false;
            this.Width = 240;
            base.Padding = 0.0;
            // The outer box's color shows only through the 1.0 margin of the inner box, so it
            // reads as a thin border.
            Xwt.VBox outerBox = new Xwt.VBox
            {
                BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xxxxx_x_x___xx_xxxx__
            };
            base.Content = outerBox;
            Xwt.VBox contentBox = new Xwt.VBox
            {
                BackgroundColor = (__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? ___xxxxxx____x_x__xx_xxx._x_xx____xx__x__x_xxxx_x : ___xxxxxx____x_x__xx_xxx.___xxx_xxx_x___xxxx_x__x),
                Margin = 1.0,
                Spacing = 0.0
            };
            outerBox.PackStart(contentBox);
            Xwt.Label dateLabel = new __xx____x_x_xxx____x_xxx();
            dateLabel.Font = dateLabel.Font.WithScaledSize(0.8);
            dateLabel.TextColor = ___xxxxxx____x_x__xx_xxx.__x___xxxx_xx_xxx_xx_x__;
            // Single throws if no entry matches both keys of the brain's property, or if more than
            // one does, so the window is never built in either case.
            WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__._xxx_x_x____xxxxx__x brainInfo = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx.____x_xxxxx__x_x_x_xxxxx
                .Single(info => info._xxx_x_____x_xxxxxx == brain.____xx__xxx_x_xx___x___._x______x_____x_xxx__xx_ && info._x______xx_____x___x___ == brain.____xx__xxx_x_xx___x___.___xxxx_x_xx___xx_xxx_x);
            // DateTime.MinValue marks "no date": the label then gets a single text with no time in
            // it.
            if (brainInfo.__xxxx__x_x__x__x__xxx__ != DateTime.MinValue)
            {
                // Built from a prefix text, a short separator and the stored time, converted to
                // local time before formatting.
                dateLabel.Text = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("õÑÞª¢³õ±\u0090\u009E\u0094ÐJlgoqP^T[!", "ifþâ³öED"), 0, false) + DecodeString("\u0091\u0092", "n·7N¦BÒà±}\u00813") + __xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___._x_x_x___x_x_xx__x__xx_(brainInfo.__xxxx__x_x__x__x__xxx__.ToLocalTime(), true);
            }
            else
            {
                dateLabel.Text = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("³\u001Dµ/ù\u009AdÄ?FR", "ó*hÙµd\u00ADæ"), 0, false);
            }
            Xwt.Table table = new Xwt.Table
            {
                DefaultRowSpacing = 0.0,
                DefaultColumnSpacing = 0.0,
                Margin = 3.0
            };
            Xwt.ImageView statusImage = new Xwt.ImageView
            {
                Visible = false
            };
            ____xx_xx_xx_xxxxxxx_x_ spinner = new ____xx_xx_xx_xxxxxxx_x_
            {
                HeightRequest = 20.0,
                WidthRequest = 20.0,
                Visible = false
            };
            Xwt.Label statusLabel = new __xx____x_x_xxx____x_xxx();
            Xwt.HBox iconBox = new Xwt.HBox
            {
                WidthRequest = 23.0
            };
            iconBox.PackStart(spinner);
            iconBox.PackStart(statusImage);
            // Xwt's Add takes row span before column span, so the icon box fills column 0 over
            // rows 0–2 beside the status, date and checkbox rows.
            table.Add(iconBox, 0, 0, 3, 1, false, false, CellPlacement, Xwt.WidgetPlacement.Start, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(statusLabel, 1, 0, 1, 1, false, false, CellPlacement, CellPlacement, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.Add(dateLabel, 1, 1, 1, 1, false, false, CellPlacement, CellPlacement, -1.0, -1.0, -1.0, -1.0, -1.0);
            table.SetRowSpacing(2, 5.0);
            Xwt.CheckBox optionCheckBox = new _xx__x_x__xxxxx_x_xx_x_(__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("û4±ò<ª\u0081cÉ Ëâ«+æ©fsq¤", "¡-\u0004À]D²õ(öû"), 0, false))
            {
                State = Xwt.CheckBoxState.Off
            };

            // If the global flag is off, the box stays Off and disabled; otherwise it starts On
            // only when the lookup reports the option for this brain's property.
            if (!___x__x___xxx__xxxx_____.__x__xxxx_x_xx__x___x__)
            {
                optionCheckBox.Sensitive = false;
            }
            else if (___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._xxxx___xx_xx____x____xx(brain.____xx__xxx_x_xx___x___))
            {
                optionCheckBox.State = Xwt.CheckBoxState.On;
            }
            // Attached after the starting State is set, so that initial setting does not run the
            // handler and call either method.
            optionCheckBox.Toggled += delegate (object sender, EventArgs e)
            {
                if (optionCheckBox.State == Xwt.CheckBoxState.On)
                {
                    ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx.__xx_____xx_xxx_(brain.____xx__xxx_x_xx___x___);
                }
                else
                {
                    ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x___xxxxx_xx_xxx_x___(brain.____xx__xxx_x_xx___x___);
                }
                return;
            };
            table.Add(optionCheckBox, 1, 2, 1, 1, false, false, CellPlacement, CellPlacement, -1.0, -1.0, -1.0, -1.0, -1.0);
            // The status query is made only for Synchronized items; other items get a fixed text
            // and keep the spinner and image hidden.
            if (brain._xxxxxxxxx_x___xx == WelreLio._______x____xxxxx_x_xxxx._x_xxxx_x__x__xxx_x_xxx_.Synchronized)
            {
                spinner.Visible = true;
                statusLabel.Text = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("\u00137\u0004\0\u001C\u001D¯Ûöøþ\u008AèÚÜ£¬§»»¥\u0085\u0083»hf`ryP", "coX­ºE\u0019{\u0004AÁ"), 0, false);
                // The query runs on a pool thread so the window can appear at once with the
                // spinner showing.
                WelreLio.__xxx_xxxxx_xxxx__xxx_._xx_x_xx_xx_______xxx.EnableExceptionLogging(Task.Run(delegate ()
                {
                    WelreLio.Client.ClientPreSyncStatus status = ___x__x___xxx__xxxx_____.__x_xx__x__x_____x___x.____x__xxxx_xx_xx_xxx_x_(brain);
                    // Widgets may only be touched on the UI thread, so the result is applied
                    // through Application.Invoke and not from the task.
                    Xwt.Application.Invoke(delegate ()
                    {
                        // The cases are checked in order: a failed request, a refused sync,
                        // changes on both sides, local only, remote only, then none. Only the
                        // first match is applied.
                        if (status.RequestFailed)
                        {
                            // A failed request uses its own localized reason when there is one,
                            // else a general text.
                            if (status.LocalizedFailReason != null)
                            {
                                statusLabel.Text = status.LocalizedFailReason;
                            }
                            else
                            {
                                statusLabel.Text = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("]IFBZ[m\u0019(6<H(\u0006\tíûÓÿûÆÇÚÔ¦\u008E\u00A0¤\u009E\u008C\u008A\u009C\u009Ed{", "úÅ\u0001W¿\u0099G="), 0, false);
                            }
                        }
                        else if (!status.CanSync)
                        {
                            statusLabel.Text = status.LocalizedFailReason;
                        }
                        else if (status.LocalHasChanges && status.RemoteHasChanges)
                        {
                            statusLabel.Text = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("DnoysD\u0004bAQ%c\u00184\u0001\u0008\u001C6\u0010áÞö÷ÎÜÊõÕ¥¥µ¼\u0093", "C{tÌ/æuÌ¶½µ"), 0, false);
                            statusImage.Image = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("\u00ADimMd|ME\u001C}%4%!3\u0013D8\u0015\u001EáèçµñÐÞÔí±\u00AD§¯\u0092Æ½\u0093\u0090jxvVNKNZ~,*<>\u0005\u0014@\u0005\u0012ä", "\u0013¯nÈÌ\u000E/"), true);
                        }
                        else if (status.LocalHasChanges)
                        {
                            statusLabel.Text = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("¿Ã§É¦³«¥\u0089\u0087É-²ú¬³íû²¥",
                                "ÎØËý\u009Bí")
                            , 0, false);
                            statusImage.Image = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("¢}\u0099\u0097£±Wc```rGÕÉµ¼ÐÅÙ\u008EªÖÞÞË­ØËØÌÌÊôÙ\u0005\r}{TWcq", "N¿U6\u0002U10\u008A"), true);
                        }
                        else if (status.RemoteHasChanges)
                        {
                            statusLabel.Text = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("°\u0092bf~\u007F1uTZXl\u001B5:1\u0011\t0\u0012àæèóî", "üÂä¼í÷\u0096ÇÖ\u00AD"), 0, false);
                            statusImage.Image = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("ÑÚÑÁ´\x001F&%'1Ç«å\u009BÄ<", "^Dt\u00A0"), true);
                        }
                        else
                        {
                            statusLabel.Text = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("bDUW-.~\u0004'\u000B\u000F]/ñÜàÒüÐÎ",
                                "¿\u0083¢ÒùÁ\u009Eü\u0012|")
                                , 0, false);
                            statusImage.Image = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("\u0099\u0015Wä\u001A6\u009BZCO\x007F\u0010;.0 \u008Cµ£ÐÊÔìã\x130ß$µ´²¨î", "Röé\u0086IÕ\u008CÐ%\""), true);
                        }
                        // Runs after every case, so the spinner always gives way to the image
                        // view, even in the two failure cases that set no image.
                        spinner.Visible = false;
                        statusImage.Visible = true;
                        return;
                    }, true);
                }));
            }
            else
            {
                // This text skips the GetText lookup and is shown as decoded.
                statusLabel.Text = DecodeString("\u0011I,", "eöü\u0006\u0019V");
            }
            contentBox.PackStart(table);
        }

        /// <summary>
        /// The seed is the sum of the key's first four chars, so keys shorter than four throw. Each
        /// char is XORed with (seed + 7·i) mod 255, since % binds tighter than ^. For example, seed
        /// 400 gives 145 for char 0 and 152 for char 1. Running the method twice with the same key
        /// returns the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask stays in 0–254, so only the low byte of each char changes.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

    }
}
