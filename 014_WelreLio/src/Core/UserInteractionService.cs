/*
 * Forwards user-facing messages, questions, notifications and busy state to whoever subscribes to
 * its events, without showing anything itself. Questions are answered synchronously: a
 * QuestionRequested handler must set Answer on the event args before it returns. Busy state is
 * tracked per operation id, so subscribers see one transition into busy and one out of it, however
 * many operations overlap. ShowWarning maps each WarningType to localized text, or throws when
 * ThrowOnWarning is set.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Core
{
    public class UserInteractionService
    {
        private readonly HashSet<Guid> _busyOperations = new HashSet<Guid>();

        public event EventHandler<NotificationEventArgs> NotificationRequested;
        public event EventHandler<MessageEventArgs> MessageRequested;
        public event EventHandler<MessageEventArgs> QuestionRequested;
        public event EventHandler<bool>             BusyStateChanged;

        public bool ThrowOnWarning { get; set; }

        /// <summary>
        /// This overload supplies a single localized button. Every event here is raised only if a
        /// handler is attached; otherwise the call does nothing.
        /// </summary>
        public void ShowMessage(string title, string message) =>
            MessageRequested?.Invoke(this, new MessageEventArgs(title, message, new[] { Localizer.GetText(Decode("", "\u001B\u009D\u00A0ý\u0002/\u001B"), 0, false) }));

        public void ShowMessage(string title, string message, params string[] buttons) =>
            MessageRequested?.Invoke(this, new MessageEventArgs(title, message, buttons));
        
        /// <summary>
        /// Returns whatever the handler stored in Answer; with no subscriber it returns the value
        /// MessageEventArgs starts with.
        /// </summary>
        public string AskQuestion(string title, string question, params string[] answers)
        {
            var eventArgs = new MessageEventArgs(title, question, answers);
            QuestionRequested?.Invoke(this, eventArgs);
            return eventArgs.Answer;
        }

        private static string Decode(string cipherText, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = cipherText.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Adding an id twice or removing an unknown id changes nothing, because the ids are kept
        /// in a HashSet. Example: A busy raises true, B busy raises nothing, A done raises nothing,
        /// and B done raises false.
        /// </summary>
        public void SetBusy(Guid operationId, bool isBusy)
        {
            if (isBusy)
            {
                var countBefore = _busyOperations.Count;
                _busyOperations.Add(operationId);
                var countAfter = _busyOperations.Count;
                if (countBefore == 0 && countAfter > 0)
                {
                    BusyStateChanged?.Invoke(this, true);
                }
            } else if (!isBusy)
            {
                var countBefore = _busyOperations.Count;
                if (_busyOperations.Contains(operationId))
                {
                    _busyOperations.Remove(operationId);
                }
                var countAfter = _busyOperations.Count;
                // Comparing the counts stops the removal of an absent id from raising false again
                // when the set was already empty.
                if (countAfter != countBefore && countAfter == 0)
                {
                    BusyStateChanged?.Invoke(this, false); 
                }
            }
        }

        public void RaiseNotification(NotificationEventArgs notification)
        {
            NotificationRequested?.Invoke(this, notification);
        }

        public void ShowWarning(WelreLio.Core.Model.WarningType warningType)
        {
            // Checked before any lookup, so with ThrowOnWarning set even an unrecognized type
            // surfaces as UnhandledWarningException.
            if (ThrowOnWarning)
            {
                throw new UnhandledWarningException(warningType);
            }
            string messageKey;
            string details = null;
            switch (warningType)
            {
                case WelreLio.Core.Model.WarningType.TypesAndTags:
                    messageKey = Decode("", "°/¢6©4");
                    break;
                case WelreLio.Core.Model.WarningType.FileAttachments:
                    messageKey = Decode("wJZ#\u000802\u0016\0\u001F\u0019PÃåÿÿàÜÛ×Þ¬¦··\u0094\u0094ª\u009C\u008Fei~|D", "");
                    break;
                case WelreLio.Core.Model.WarningType.MultipleAttachments:
                    messageKey = Decode("kF^'\u000C4>*\u000C\u0003\u001DTÌýãâôÔÇ×ø´³¯¶´\u008E\u008F\u009F\u008CsN`EnL", "\u000B¡\u00A0ß!s´&²¾\u007Fó\u0013");
                    break;
                case WelreLio.Core.Model.WarningType.FileAttachmentsMovedToDesktop:
                    messageKey = Decode("^£ô²Ý½2²¿<\u0017ð¦aïëÖõ11¬Ë«kôé\u00A0¹Üñî\u00ADr\u0012ÝÛlº\u00ADþë¦_\u00893»m", "ã¦ÕtÙÇ=zà\u0019ÆÕ\u0086\u0096$");
                    // Only this type adds details. For the others details stays null, which the
                    // concatenation below treats as an empty string.
                    details = Decode("â", "\u008D6^\u00A0£)\u0003") + Localizer.GetText(Decode("", "4¥\u0082å½¯\u0008"), 0, false);
                    break;
                default:
                    // Any WarningType without a case here throws, so each new enum value needs its
                    // own case.
                    throw new Exception($"{Decode("\u009F¿½§\u0096\u0088\u0097\u008Ffn1n~JXQ\u001B+'p\u00046\n\u001B#\u0008îÝÿñïÅÏ×÷¯³§¶¹ÙÊ", "!a( Ùs")}{warningType}");
            }

            ShowMessage(Localizer.GetText(Decode("", ""), 0, false), Localizer.GetText(messageKey, 0, false) + details);
        }

    }
}
