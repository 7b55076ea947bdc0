/*
 * Relays user-facing notifications to subscribers as events: messages, questions, status reports
 * and a busy flag. Nothing is displayed by this class itself. Ask depends on a QuestionAsked
 * handler filling in Result on the shared args object before Invoke returns, so the answer is read
 * back synchronously. SetBusy tracks a set of operation ids and raises BusyChanged only when the
 * count moves between zero and at least one. ShowFeatureUnavailable either throws or builds a
 * localized message for the restricted feature and routes it through ShowMessage.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common.Models;

namespace WelreLio.Common;

public class AppNotifier
{
    public event EventHandler<StatusEventArgs>? StatusReported;
    public event EventHandler<MessageEventArgs>? MessageShown;
    public event EventHandler<MessageEventArgs>? QuestionAsked;
    public event EventHandler<bool>? BusyChanged;

    /// <summary>
    /// When true, ShowFeatureUnavailable throws FeatureRestrictedException instead of raising
    /// MessageShown, so the caller must handle the restriction.
    /// </summary>
    public bool ThrowOnRestrictedFeature { get; set; }

    /// <summary>
    /// This is the single-button form: its only button label is a localized string looked up
    /// through Localizer.
    /// </summary>
    public void ShowMessage(string title, string message)
    {
        MessageShown?.Invoke(this, new MessageEventArgs(title, message,
            new string[] { Localizer.GetString(Unscramble("äØÀÏ\u00AD§þ\u0098\u0095", "\u007F8\u0088fù½ËÐ\u0084Ïþ^ê"), 0, false) }));
    }

    public void ShowMessage(string title, string message, params string[] buttons)
    {
        MessageShown?.Invoke(this, new MessageEventArgs(title, message, buttons));
    }

    /// <summary>
    /// Returns whatever a QuestionAsked handler stored in args.Result. If nothing is subscribed,
    /// the event is skipped and Result comes back untouched.
    /// </summary>
    public string Ask(string title, string message, params string[] buttons)
    {
        MessageEventArgs args = new MessageEventArgs(title,
            message, buttons);
        QuestionAsked?.Invoke(this, args);
        return args.Result;
    }

    /// <summary>
    /// Ids are kept in a HashSet, so starting the same id twice adds it once, and a single false
    /// call clears it. Example: start A, then B; BusyChanged(true) fires only for A. Ending A
    /// leaves a count of 1 and raises nothing. Ending B drops the count to 0 and fires
    /// BusyChanged(false).
    /// </summary>
    public void SetBusy(Guid operationId, bool isBusy)
    {
        if (isBusy)
        {
            int countBefore = busyOperations.Count;
            busyOperations.Add(operationId);
            int countAfter = busyOperations.Count;
            if (countBefore == 0 && countAfter > 0)
            {
                BusyChanged?.Invoke(this, true);
            }
        }
        else if (!isBusy)
        {
            int countBefore2 = busyOperations.Count;
            if (busyOperations.Contains(operationId))
            {
                busyOperations.Remove(operationId);
            }

            int countAfter2 = busyOperations.Count;
            // An id must actually have been removed, so ending an unknown id while idle raises
            // nothing.
            if (countAfter2 != countBefore2 && countAfter2 == 0)
            {
                BusyChanged?.Invoke(this, false);
            }
        }
    }

    private readonly HashSet<Guid> busyOperations = new HashSet<Guid>();

    public void ReportStatus(StatusEventArgs status)
    {
        StatusReported?.Invoke(this, status);
    }

    /// <summary>
    /// Throws before any text lookup when ThrowOnRestrictedFeature is set.
    /// </summary>
    public void ShowFeatureUnavailable(RestrictedFeature feature)
    {
        if (ThrowOnRestrictedFeature)
        {
            throw new FeatureRestrictedException(feature);
        }

        string text;
        // Optional suffix for the localized body. Only the desktop-attachments case sets it, and a
        // null suffix concatenates as empty.
        string text2 = null;
        switch (feature)
        {
            case RestrictedFeature.TypesAndTags:
                text = Unscramble(")\u0004\u0018áÎöðÔÎÁÛ\u0092\u0097³¡½¬§\u0083\u0090¯bmbQqv_[",
                    "Í\u00928Ö\u008DMZ");
                break;
            case RestrictedFeature.FileAttachments:
                text = Unscramble("jA_$\r+?)\r\u0004\u001CWÆîâðÝ×ÞÐÛ×«¨º¯\u0091\u00AD\u0099\u0084\u009Fdaq\u007F",
                    "");
                break;
            case RestrictedFeature.MultipleAttachments:
                text = Unscramble("ËæþÇìÔÞÊ¬£½ô¬\u009D\u0083\u0082\u0094u`v[U\\NUU).<-\u0013.\0%\u000Eì",
                    "");
                break;
            case RestrictedFeature.FileAttachmentsMovedToDesktop:
                {
                    text = Unscramble("jA_$\r+?)\r\u0004\u001CWÆîâðÝ×ÞÐÛ×«¨º¯\u0091\u00AD\u0099\u0084\u009Fdaq\u007F",
                        "²ù§×ulÔ\u0001µåÒ@");
                    text2 = Unscramble("Ð", "_Ä)£hâÕhY\u0081t\u007F\u001B") + Localizer.GetString(
                        Unscramble("", "Ü\u001DÑ7Â\u0094"), 0, false);
                    break;
                }
            // Any feature value without a case here throws, with the feature name appended to the
            // message.
            default:
                throw new Exception(Unscramble("MqCUD^!=53~\u0013\r\u001F\u000Fä¨æø½÷ÃÝÎ\u0090µ¡\u0080¬\u0084\u0098\u0090\u009CeIaau@O\u000B\u0018",
                                    "6y¡Æê$Y\u0092") + $"{feature}");
        }

        ShowMessage(
            Localizer.GetString(Unscramble("", "7Á-Yº%"), 0, false),
            Localizer.GetString(text, 0, false) + text2);
    }

    /// <summary>
    /// Each character is XORed with (c + 7i) mod 255, where c is the sum of key[0] through key[3].
    /// Example: with c = 300, index 0 uses 45 and index 1 uses 52.
    /// </summary>
    private static string Unscramble(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }
}
