/*
 * Lets non-UI code request messages, questions, notifications and a busy indicator through events
 * that a UI layer subscribes to. Each method raises its event synchronously through ?.Invoke, so
 * with no subscriber nothing happens. Ask depends on a handler writing its answer into the shared
 * args object before Invoke returns. SetBusy tracks operation ids in a set, so BusyChanged fires
 * only when the bridge moves between idle and busy.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public class UserInterfaceBridge
    {
        public event EventHandler<_xxx_x___________x__x__x> NotificationRaised;

        public event EventHandler<__x_xxxx____x_x_xx___> MessageRequested;

        public event EventHandler<__x_xxxx____x_x_xx___> QuestionRequested;

        public event EventHandler<bool> BusyChanged;

        public void ShowMessage(string title, string message)
        {
            // Supplies one button whose label comes from GetText.
            this.MessageRequested?.Invoke(this, new __x_xxxx____x_x_xx___(title, message, new string[]
            {
                _x_x_xx___xxx_x_x_x___.GetText(UserInterfaceBridge.Unscramble("1\u000Fõüàø³ëà", "\u0014Q\u0018õeæ"), 0, false)
            }));
        }

        public void ShowMessage(string title, string message, params string[] buttons)
        {
            this.MessageRequested?.Invoke(this, new __x_xxxx____x_x_xx___(title, message, buttons));
        }

        public string Ask(string title, string message, params string[] options)
        {
            __x_xxxx____x_x_xx___ args = new __x_xxxx____x_x_xx___(title, message, options);
            this.QuestionRequested?.Invoke(this, args);
            // Returns the field as the handlers left it. With no subscriber, it holds whatever the
            // args constructor set.
            return args.______x___xxxx_xx_x___xx;
        }

        public void SetBusy(Guid operationId, bool busy)
        {
            if (busy)
            {
                // HashSet.Add ignores duplicates, so marking the same id busy twice leaves the
                // count unchanged.
                int countBefore = this.busyOperations.Count;
                this.busyOperations.Add(operationId);
                int countAfter = this.busyOperations.Count;
                // Fires true only on the move from an empty set to a non-empty one. Marking A and
                // then B busy raises a single event.
                if (countBefore == 0 && countAfter > 0)
                {
                    this.BusyChanged?.Invoke(this, true);
                    return;
                }
            }
            else
            {
                int countBefore = this.busyOperations.Count;
                // An unknown id changes nothing, so no event follows.
                if (this.busyOperations.Contains(operationId))
                {
                    this.busyOperations.Remove(operationId);
                }
                int countAfter = this.busyOperations.Count;
                // Fires false only when the last id leaves. With A and B busy, removing A is
                // silent and removing B raises false. Ids are not counted, so one release undoes
                // any number of busy calls for that id.
                if (countAfter != countBefore && countAfter == 0)
                {
                    this.BusyChanged?.Invoke(this, false);
                }
            }
        }

        public void Notify(_xxx_x___________x__x__x notification)
        {
            this.NotificationRaised?.Invoke(this, notification);
        }

        public void ReportError(_xx_xxxx___xx_x____xxx_.__xx__xx__xx_xxx__x__ error)
        {
            string message = null;
            // Only the default value of the error type assigns a fixed message text. Both title
            // and message pass through GetText before ShowMessage.
            if (error == default(_xx_xxxx___xx_x____xxx_.__xx__xx__xx_xxx__x__))
            {
                message = UserInterfaceBridge.Unscramble("¦\u0095\u008B\u0090¹`bfpOI\0aE3/\"\u00191\u00029\u0015\u001CñÀþÇìÊ", "%\u001BÎÑ±Är®\u0091ÈM");
            }
            // Uses the two-argument overload, so the dialog gets the single default button.
            this.ShowMessage(_x_x_xx___xxx_x_x_x___.GetText(UserInterfaceBridge.Unscramble("Ø×ÉÖÿ¥¡»¿²\u008AÅ§\u0089fznrxpDbK/", ""), 0, false), _x_x_xx___xxx_x_x_x___.GetText(message, 0, false));
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) % 255, where seed sums the first four key
        /// characters.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Ids of operations currently marked busy; an empty set means idle.
        /// </summary>
        private readonly HashSet<Guid> busyOperations = new HashSet<Guid>();
    }
}
