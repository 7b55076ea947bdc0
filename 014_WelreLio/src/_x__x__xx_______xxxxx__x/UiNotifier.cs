/*
 * Lets non-UI code ask for messages, questions, notifications and a busy indicator by raising
 * events that UI code subscribes to. Each call with no subscriber does nothing. Busy state is
 * tracked per operation Guid, and BusyChanged fires only when the set goes from empty to non-empty
 * or back. AskQuestion relies on a handler filling in the answer on the passed object before
 * Invoke returns.
 */
using System;
using System.Collections.Generic;
using WelreLio._x__x__xx_______xxxxx__x;

namespace WelreLio._x__x__xx_______xxxxx__x {
    public class UiNotifier {
        private readonly HashSet<Guid> _busyOperations = new HashSet<Guid>();
        public event EventHandler<___xxx______xx__xx__xx_x> NotificationRequested;
        public event EventHandler<___xx_xx__x__xx____x_xxx> MessageRequested;
        public event EventHandler<___xx_xx__x__xx____x_xxx> QuestionRequested;
        public event EventHandler<bool> BusyChanged;

        public void ShowMessage(string title, string message) {
            // Shows the message with a single button whose label is translated text.
            MessageRequested?.Invoke(this, new ___xx_xx__x__xx____x_xxx(title, message, new string[] { Translator.GetText(Decode("", "ûxà\u0086#"), 0, false) }));
        }

        public void ShowMessage(string title, string message, params string[] buttons) {
            MessageRequested?.Invoke(this, new ___xx_xx__x__xx____x_xxx(title, message, buttons));
        }

        public string AskQuestion(string title, string message, params string[] answers) {
            ___xx_xx__x__xx____x_xxx question = new ___xx_xx__x__xx____x_xxx(title, message, answers);
            QuestionRequested?.Invoke(this, question);
            // The answer is read right after Invoke returns, so only a handler that sets it
            // synchronously has any effect. With no handler, the value is whatever the constructor
            // left in place.
            return question._xxx___xx__xxx_____xx;
        }

        /// <summary>
        /// Example: A set busy raises true; B set busy raises nothing; A cleared raises nothing; B
        /// cleared raises false. Adding an id that is already present, or clearing one that is not,
        /// changes the count by nothing, so neither raises an event.
        /// </summary>
        public void SetBusy(Guid operationId, bool busy) {
            if (busy) {
                int beforeAdd = _busyOperations.Count;
                _busyOperations.Add(operationId);
                int afterAdd = _busyOperations.Count;
                if (beforeAdd == 0 && afterAdd > 0) {
                    BusyChanged?.Invoke(this, true);
                }
            } else if (!busy) {
                int beforeRemove = _busyOperations.Count;
                if (_busyOperations.Contains(operationId)) {
                    _busyOperations.Remove(operationId);
                }
                int afterRemove = _busyOperations.Count;
                if (afterRemove != beforeRemove && afterRemove == 0) {
                    BusyChanged?.Invoke(this, false);
                }
            }
        }

        public void RaiseNotification(___xxx______xx__xx__xx_x notification) {
            NotificationRequested?.Invoke(this, notification);
        }

        /// <summary>
        /// Only the Advanced edition sets a message. The title and message both pass through
        /// Translator.GetText before being shown with the default single button.
        /// </summary>
        public void ShowLicenseRequired(_x_x_____x_xx_xx___x_x_._____x___xx_x____x_x____ edition) {
            string message = null;
            if (edition == _x_x_____x_xx_xx___x_x_._____x___xx_x____x_x____.Advanced) {
                message = Decode(")\u0004\u0018áÎöðÔÎÁÛ\u0092\u0097³¡½¬§\u0083\u0090¯bmbQqv_[", "1<¾CZÎäYµ\u008Bþ'\u009A¸");
            }
            ShowMessage(Translator.GetText(Decode("", ""), 0, false), Translator.GetText(message, 0, false));
        }

        private static string Decode(string value, string keyText) {
            char key = (char) (keyText[0] +
                               keyText[1] +
                               keyText[2] +
                               keyText[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
