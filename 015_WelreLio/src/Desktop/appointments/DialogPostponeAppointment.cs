/*
 * Shows a dialog for one appointment, with a message that carries the appointment title and a
 * checkbox below it. The title, button captions and texts are run through Decrypt and then
 * Localization.Translate. When the dialog closes, OnClosed checks which button was clicked and the
 * checkbox state. Only in that case is the appointment id added to the user's stored list of
 * postponed ids.
 */
using System;
using WelreLio.core.helper;
using WelreLio.desktop.forms.core;
using Xwt;

namespace WelreLio.desktop.appointments;

public class DialogPostponeAppointment : DialogBase
{
    private CheckBox postponeNextAppointments;
    
    private Guid _appointmentId;
    private string _appointmentTitle;
    
    
    public DialogPostponeAppointment(Guid appointmentId, string appointmentTitle)
    {
        this._appointmentId = appointmentId;
        this._appointmentTitle= appointmentTitle;
        InitializeComponents();
    }

    protected override void OnClosed()
    {
        base.OnClosed();

        // Any other button, or an unchecked box, leaves the user settings untouched.
        if (ClickedButton == DialogButton.Label && postponeNextAppointments.State == CheckBoxState.On)
        {
            var postponedAppointmentIds = DesktopApp.UserSettings.PostponedAppointmentIds;
            postponedAppointmentIds.Add(_appointmentId);
            // The list is assigned back after Add, so the change goes through the settings
            // property setter and not only through the returned list.
            DesktopApp.UserSettings.PostponedAppointmentIds = postponedAppointmentIds;
        }
    }

    private void InitializeComponents()
    {
        Title = Localization.Translate(Decrypt("ÈéàéÀÏÊ\u0098ó¡¼\u0084¼\u0092\u0094\u0087\u009A\u0092VnqvMJK[X&.", "¥\u0006ïé´!Ù'"), 0, false);

        Width = 350;
        AddButtons(Localization.Translate(Decrypt("ÈäìëÉÃ\u009Aô\u0089", "»kûg¡!"), 0, false), new[] { Localization.Translate(Decrypt("\u0080", "Lß¾t²ä"), 0, false) });

        var vBox = new Xwt.VBox();
        Content = vBox;

        // The appointment title is passed as the only argument to this translated text.
        var label = new ThemedLabel(Localization.Translate(Decrypt("AviRIHS\u0013\n.%\u000F\u0005\u0015\u001D\u001C\u0013íØôûðËÀÑÕ¦¬´", "Äî­ÍÈüÖäí¬\u009f\u0089ÌÈ"), 1, new[] { _appointmentTitle }))
        {
            MarginBottom = 10,
            WidthRequest = 400,
            Wrap = Xwt.WrapMode.Word
        };

        postponeNextAppointments = new ThemedCheckBox(Localization.Translate(Decrypt(")2?&,P\\T\u001b\u007fl}s~\u0004,0+", "9\"=Á"), 0, false))
        {
            MarginLeft = 20
        };

        vBox.PackStart(label);
        vBox.PackStart(postponeNextAppointments);
    }
    
    /// <summary>
    /// Builds a seed from the sum of the first four key characters, wrapped to a char, so the key
    /// needs at least four characters. Each character is then XORed with (seed + 7·i) % 255, so the
    /// mask stays in 0..254. Example: with a seed of 300, position 0 uses 45 and position 1 uses
    /// 52. XOR with the same mask undoes itself.
    /// </summary>
    private static string Decrypt(string c, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = c.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}
