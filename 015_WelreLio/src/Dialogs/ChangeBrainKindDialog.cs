/*
 * Lets the user move one brain to a different kind. The constructor builds the title, three radio
 * buttons and a description label. LoadBrain then hides the radio for the brain's current kind and
 * preselects another one, and the description follows whichever radio is active. Confirming passes
 * the selected kind and the brain's id to BrainService.ChangeBrainKind and then disposes the
 * dialog. BuildContent must run before LoadBrain, since LoadBrain writes to controls that
 * BuildContent creates.
 */
using System;
using Xwt;
using WelreLio.UI;
using WelreLio.Core.Brains;
using WelreLio.Core;
using WelreLio.UI.Controls;
using WelreLio.Services;
using WelreLio.Model;

namespace WelreLio.Dialogs
{
    public class ChangeBrainKindDialog : ButtonDialog
    {
        private BrainService brainService;
        private BrainInfo brain;

        private Label titleLabel;
        private Label descriptionLabel;
        private RadioButtonGroup kindGroup;
        private RadioButton localRadio;
        private RadioButton cloudRadio;
        private RadioButton serverRadio;

        /// <summary>
        /// Maps the group's active radio back to a kind: any button other than cloud or server, and
        /// no active button at all, counts as Local.
        /// </summary>
        private BrainKind SelectedKind
        {
            get
            {
                if (kindGroup.ActiveRadioButton == cloudRadio)
                {
                    return BrainKind.Cloud;
                }
                else if (kindGroup.ActiveRadioButton == serverRadio)
                {
                    return BrainKind.Server;
                }
                else
                {
                    return BrainKind.Local;
                }
            }
        }

        private int dialogWidth = 400;
        /// <summary>
        /// As a field initializer this runs before the constructor body, so the title is ready when
        /// BuildContent assigns it.
        /// </summary>
        private string dialogTitle = Localizer.GetText(Decode("SwD@\\]o\u000B'73\u0003\u000E9\u0010îãÊüýÏÅÖ\u0096ë¯¹¸¾", "tV>\u000EÎ\u0019WÕ"), 0, false);

        public ChangeBrainKindDialog(BrainService service, BrainInfo brainInfo)
        {
            brainService = service;
            brain = brainInfo;
            BuildContent();
            LoadBrain(brainInfo);
            AddCancelButton();

            AddOkButton(OnOk);
        }

        /// <summary>
        /// Each char is XORed with (a + 7·i) mod 255, where a is the sum of the key's first four
        /// chars cast to char and the rest of the key is ignored. For example, a sum of 300 gives
        /// 45 at position 0 and 52 at position 1. Since XOR undoes itself, the same call also turns
        /// readable text back the other way.
        /// </summary>
        private static string Decode(string text, string key)
        {
            {
                char a = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    {
                        chars[i] = (char)(chars[i] ^ ((a + i * 7) % 255));
                    }
                }

                return new string(chars);
            }

        }

        private void OnOk()
        {
            // The BrainInfo is cast to BrainRecord to reach Id, so the object given to the
            // constructor must be a BrainRecord or this throws InvalidCastException.
            brainService.ChangeBrainKind(SelectedKind, ((BrainRecord)brain).Id);
            Dispose();
        }

        private void LoadBrain(BrainInfo brainInfo)
        {
            brain = brainInfo;
            titleLabel.Text = Localizer.GetText(Decode("4\u001E\u001Féãô´âÀÎØÚ¡\u0080»·\u0084£\u0087\u0094\u0090kl<MHH[RT7\u0003?>0", "v\r\nâ\u0093"), new string[] { brain.Name });
            // Hiding the current kind's radio keeps the user from choosing the kind the brain
            // already has. A Local brain preselects Cloud, and a Server or Cloud brain preselects
            // Local.
            if (brain.Kind == BrainKind.Local)
            {
                localRadio.Visible = false;
                cloudRadio.Active = true;
            }
            else if (brain.Kind == BrainKind.Server)
            {
                localRadio.Active = true;
                serverRadio.Visible = false;
            }
            else if (brain.Kind == BrainKind.Cloud)
            {
                localRadio.Active = true;
                cloudRadio.Visible = false;
            }
            else
            {
                // A kind outside the three handled values aborts construction with an exception
                // that includes the kind's name.
                throw new Exception(Decode("", "\u0080Ø\u000Cú»K\u0087") + brain.Kind.ToString());
            }

            // Brings the description in line with the kind preselected above.
            UpdateDescription();
        }

        private void BuildContent()
        {
            Title = dialogTitle;
            Width = dialogWidth;
            titleLabel = new TextLabel();
            kindGroup = new RadioButtonGroup();
            localRadio = new OptionRadioButton(Localizer.GetText(Decode("\u0096°\u0081\u008B\u0081\u0092ÒGcswGBe\\R'\u000E893\t\nZ5íûýöò", "Mo¯fZ:Å9±\t"), 0, false)) { Group = kindGroup, MarginLeft = 20 };
            cloudRadio = new OptionRadioButton(Localizer.GetText(Decode("ÝÉÆÂÚÛí\u0089¹¹±\u0081\u0088¿\u0092mnUq~JBS\u0015\u00160 2", "Á\u0080\u001A=Dá"), 0, false)) { Group = kindGroup, MarginLeft = 20 };
            serverRadio = new OptionRadioButton(Localizer.GetText(Decode("", "£´ó\u0001"), 0, false)) { Group = kindGroup };
            // The description width stays 100 below the dialog width, for example 300 at the
            // default 400, so word wrap has a fixed limit inside the margins.
            descriptionLabel = new TextLabel() { Wrap = WrapMode.Word, MarginLeft = 20, MarginRight = 20, WidthRequest = dialogWidth - 100 };
            VBox box = new VBox();
            HBox radioBox = new HBox() { MarginBottom = 20 };
            box.PackStart(titleLabel);
            radioBox.PackStart(localRadio);
            radioBox.PackStart(cloudRadio);
            radioBox.PackStart(serverRadio);
            box.PackStart(radioBox);
            box.PackStart(descriptionLabel);
            // Keeps the description in step with every later change of radio.
            kindGroup.ActiveRadioButtonChanged += (sender, e) =>
            {
                UpdateDescription();
            };
            // No brain is loaded yet, so this text reflects the group's current state and is
            // refreshed again by LoadBrain.
            UpdateDescription();
            Content = box;
        }

        private void UpdateDescription()
        {
            if (SelectedKind == BrainKind.Cloud)
            {
                descriptionLabel.Text = Localizer.GetText(Decode("ZLM_U&f\u000C><\n\u000C\u00172ééêÑõÂÆÞß\u0091\u0092´¤¾¦\u008C\u0083\u0094\u008Co}`rMG", "GYÍ¯\u0083à_$Ò7\u0086Á\u008DF"), 0, false);
            }
            else if (SelectedKind == BrainKind.Server)
            {
                descriptionLabel.Text = Localizer.GetText(Decode("nXYS)*z\u0018\n\u0008\u001E\u0010\u001BÎåýþåÁÎÚÒ£å\u0086¸\u0087£\u008B\u0086\u009FvbbmIH@", "×¹ÕÂG*\u0006"), 0, false);
            }
            else
            {
                descriptionLabel.Text = Localizer.GetText(Decode("èÚÛ\u00AD§¨ø\u009E\u008C\u008A\u009C\u009EdCfxy`BSU/ `\u001B3\u0011\u0007\u0010\u0014;ãþ÷éËÙÄÞÑ«", "ú§HÁíÎ"), 0, false);
            }
        }
    }
}
