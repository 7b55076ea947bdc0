/*
 * Lets non-UI code ask the UI to show messages, ask questions, run actions and show a busy state,
 * by raising events that UI code subscribes to. Each request method raises its event
 * synchronously, so a question's answer is read back from the same event-args object the handler
 * filled in. A set of operation ids turns overlapping SetBusy calls into a single busy-on signal
 * and a single busy-off signal. ReportUnavailableFeature either throws or shows a notice,
 * depending on ThrowOnUnavailableFeature.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public class UserInteractionHub
    {
        /// <summary>
        /// Ids of operations currently busy; the set ignores duplicates, so an id marked busy twice
        /// needs only one release.
        /// </summary>
        private readonly HashSet<Guid> _busyOperations = new();

        public bool ThrowOnUnavailableFeature { get; set; }

        public event EventHandler<_x__x__xxx__x__x__x_x__x> ActionRequested;

        public event EventHandler<__x__x_x_xxxx_xxx___xx__> MessageRequested;

        public event EventHandler<__x__x_x_xxxx_xxx___xx__> QuestionRequested;

        public event EventHandler<bool> BusyChanged;

        /// <summary>
        /// Single-button form, whose button label comes from GetText with a decoded key.
        /// </summary>
        public void ShowMessage(string title, string message)
        {
            MessageRequested?.Invoke(this,
                new __x__x_x_xxxx_xxx___xx__(title, message,
                    new[] { _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("æÞÆÍ¯©à\u009A\u0097", ""), 0, false) }));
        }

        public void ShowMessage(string title, string message,
            params string[] buttons)
        {
            MessageRequested?.Invoke(this,
                new __x__x_x_xxxx_xxx___xx__(title, message, buttons));
        }

        /// <summary>
        /// With no QuestionRequested handler attached, the returned value is whatever the args
        /// object held after construction.
        /// </summary>
        public string AskQuestion(string title, string message,
            params string[] buttons)
        {
            var args = new __x__x_x_xxxx_xxx___xx__(title, message,
                buttons);
            QuestionRequested?.Invoke(this, args);
            return args._xx__xx____xxxxxxxx___x_;
        }

        /// <summary>
        /// BusyChanged(true) fires only when the set goes from empty to non-empty, and
        /// BusyChanged(false) only when a removal empties it. Example: marking A busy fires true,
        /// marking B fires nothing, releasing A fires nothing, and releasing B fires false.
        /// Releasing an unknown id fires nothing.
        /// </summary>
        public void SetBusy(Guid operationId, bool isBusy)
        {
            if (isBusy)
            {
                var presentCount = _busyOperations.Count;
                _busyOperations.Add(operationId);
                var newCount = _busyOperations.Count;
                if (presentCount == 0 && newCount > 0)
                    BusyChanged?.Invoke(this, true);
            }
            else if (!isBusy)
            {
                var presentCount = _busyOperations.Count;
                if (_busyOperations.Contains(operationId)) _busyOperations.Remove(operationId);
                var newCount = _busyOperations.Count;
                if (newCount != presentCount && newCount == 0)
                    BusyChanged?.Invoke(this, false);
            }
        }

        public void RequestAction(_x__x__xxx__x__x__x_x__x request)
        {
            ActionRequested?.Invoke(this, request);
        }

        /// <summary>
        /// When ThrowOnUnavailableFeature is set, nothing is shown and the exception goes to the
        /// caller.
        /// </summary>
        public void ReportUnavailableFeature(__x__xx__x_xxxxxx_xx__x._x_xxx_x__x__x___x__xxx_
            feature)
        {
            if (ThrowOnUnavailableFeature) throw new FeatureUnavailableException(feature);
            // suffix stays null except for FileAttachmentsMovedToDesktop, and a null suffix adds
            // nothing when concatenated below.
            string messageKey, suffix = null;
            switch (feature)
            {
                case __x__xx__x_xxxxxx_xx__x._x_xxx_x__x__x___x__xxx_.TypesAndTags:
                    messageKey = DecodeString("\\DFJP]6;? A;4>9+\u001cZ^", "ý©¿¼¯¹¬±S");
                    break;
                case __x__xx__x_xxxxxx_xx__x._x_xxx_x__x__x___x__xxx_.FileAttachments:
                    messageKey = DecodeString("^3.6<<\u0002→°©¥´§¥¥°√°€æ√ü\u0086y\u007Fw\u0093\u008B\u008Fx\u0093\u0093", "G\u0086W®R:.\u0083\tÉ×æ");
                    break;
                case __x__xx__x_xxxxxx_xx__x._x_xxx_x__x__x___x__xxx_.MultipleAttachments:
                    messageKey = DecodeString("ãÞÖß\u0084¬¦¢´\u008B\u0085Ü´td{\u007FmHNsM4&-=1\u0006\u0004\u0005\u000B6èÝæô", "$\u001Aa??&, >?A77&\u00074$&!\u008A\u008B");
                    break;
                case __x__xx__x_xxxxxx_xx__x._x_xxx_x__x__x___x__xxx_.FileAttachmentsMovedToDesktop:
                    messageKey = DecodeString("\\SMJsY-?;6\u000EI(\u001C\u0010æËåìþÅÅÙÞ¬½£\u0093·\u0096\u008D\u0091\u0096gm", "åKÆ\"");
                    suffix = DecodeString("²", "î\u0001z(E\u0083í\"")
                             + _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("bYW\\\u0005#'!5\u000C\u0004_9\u001BâèðÒÖÌÝÄóªº¶¾µ\u0087«\u0093\u008Enx|j", "Ùá[\r\u0095ëÏ"),
                                 0, false);
                    break;
                // Any other feature value ends in an exception whose text includes the value's
                // name.
                default:
                    throw new Exception(DecodeString("aU'1 2=\u0011\t\u0017Z÷éããø\u0084ÂÜ\u0099\u0093¯¡¢\u008C\u0091\u0085¤\u0088guoqymEEQ\\#wt", "^#}zz|tsÆê")
                                        + $"{feature}");
            }

            // Title and body both come from GetText with decoded keys, and they are shown through
            // the single-button ShowMessage.
            ShowMessage(
                _xxx_xx_x_x__xx__x_____x.GetText(
                    DecodeString("eXT]z\"$ 2\r\u0007^\"\u000EâþòþÄüÀæÏ«", "Ø˙øûúù"), 0, false),
                _xxx_xx_x_x__xx__x_____x.GetText(messageKey, 0, false) +
                suffix);
        }

        /// <summary>
        /// XOR helper that yields the message keys; the mask at position i is (sum of the first
        /// four key characters + 7*i) % 255.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
