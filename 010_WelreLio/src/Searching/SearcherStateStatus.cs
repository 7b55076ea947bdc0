/*
 * Counts search failures for one ISearcher, maps the count to Ok, Failing or Failed, and builds a
 * readable Description from it. RegisterFailure and ResetFailures move the count. When the count
 * reaches the threshold and the last reset is old enough, RegisterFailure records a reset time and
 * starts a search on the searcher. That reset time drives the recovery timer shown in Description,
 * and ConfirmRecovery changes that text until the next reset. Display strings are kept scrambled
 * and are rebuilt by Decode on every read.
 */
using System;
using Humanizer;

namespace WelreLio.Searching
{
    public class SearcherStateStatus
    {
        /// <summary>
        /// Kept so RegisterFailure can start a search on it when a reset happens.
        /// </summary>
        readonly ISearcher searcher;
        Guid lastBrainId = Guid.Empty;
        /// <summary>
        /// DateTime.MinValue means no reset yet. UtcNow minus MinValue spans thousands of years, so
        /// the first time the threshold is reached the gap check in RegisterFailure passes.
        /// </summary>
        DateTime lastResetTime = DateTime.MinValue;

        bool HasReset => lastResetTime > DateTime.MinValue;

        TimeSpan TimeSinceReset => DateTime.UtcNow - lastResetTime;

        bool RecoveryPeriodElapsed => TimeSinceReset > TimeSpan.FromMinutes(RecoveryMinutes);

        /// <summary>
        /// Minutes left in the five-minute window, to one decimal: 1.5 minutes after a reset this
        /// gives 3.5. RecoveryMessage uses it only while the window is still open.
        /// </summary>
        string RecoveryRemainingText => string.Concat($"{(TimeSpan.FromMinutes(RecoveryMinutes) - TimeSinceReset).TotalMinutes:N1}", Decode("", "×-\u009C\u00ADß"));

        bool recoveryConfirmed;

        /// <summary>
        /// A confirmed recovery takes precedence; otherwise the text depends on whether five
        /// minutes have passed since the last reset.
        /// </summary>
        string RecoveryMessage
        {
            get
            {
                if (recoveryConfirmed)
                {
                    return Decode("àÜ³³¯§¨Ã¼\u0084\u0094cf`;<wBTV\u0013f$2{\u000B\u001A\u0003\u0002\u001B¥åàºÏÇÛ\u0096Ï¡¸½µ\u0096\u0082\u008AÙÜpn`tIIOAYc949-\u0005\u0005T\u0008çûæòì\u0085\u0084ÚÜá¸\u00A0¥®\u008D\u0089\u009E\u009C((nxy\u0004YWJ4&<!|\u0010\u000F\u0010\n\u001Cî\u00ADçþÐßÕÅ\u0090", "");
                }
                if (RecoveryPeriodElapsed)
                {
                    return Decode("%\u001D\rëäúúÖÌ\u0090ÄÛ¤¾°²Á\u009B\u008A\u0084\u008B`~32HN\u000FFR78;;\u000C\u0002GU\u001Díî±êúÕÙÕÉ¶é£²¿\u0097\u008F\u009BÚqlba{W\u0002", "cZ0\u0083\u0095)");
                }
                return Decode("ZurV\t", "jÔ\u000F¾£Õ\u0084T") + RecoveryRemainingText + Decode("è®¸¹Ä\u0099\u0097\u009Fsm|~=PC[J`7/29M", "ÃÍtÂPú2ø¿");
            }

        }

        SearcherState State
        {
            get
            {
                // With the threshold at 30, a count of 0 or below is Ok, 1 to 29 is Failing, and
                // 30 or more is Failed.
                if (FailureCount < FailureThreshold)
                {
                    if (FailureCount <= 0)
                    {
                        return SearcherState.Ok;
                    }
                    return SearcherState.Failing;
                }
                return SearcherState.Failed;
            }
        }

        public string Description
        {
            get
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append(State.ToString().Humanize(LetterCasing.Sentence));
                // Ok shows just the state name. Failing adds confirmation and reset details, and
                // only Failed goes on to the recovery message.
                if (State == SearcherState.Ok)
                {
                    return builder.ToString();
                }
                builder.Append(Decode("Ü", "®D\u0094ORî±ò"));
                builder.Append(Decode("\t\u0004\t\u001D\u0015\u0015¤ù÷èÕÂÝÁÏã¬£·²Æ»\u0081\u0097`k\u007F8hC_Q\u001B", "") + (recoveryConfirmed ? "" : Decode("d~l\u001F", "þ³^\u0019³\u008A")) + Decode("ÅÛ¦©º¬\u0084\u008CÁü", ""));
                if (HasReset)
                {
                    builder.Append(
                        $"{Decode("AyP^\u0011JZ781(\u0016I\u0007\u0016\r¥áòþÄ\u0088", "h\u0010»àù`\u001B\u008DH")}{TimeSinceReset.TotalMinutes:N1}{Decode("", "")}{lastResetTime}{Decode("\u008A¡", "")}");
                }
                else
                {
                    builder.Append(
                        Decode("J@_G\u001A3->#8\u0017\u001FR\u0011áô®ûó×\u008AÓÝÚ¨í§¾\u008C\u009DÞý", "§Ör-è·Ñ«\u001Fzt\u0083"));
                }
                if (State == SearcherState.Failing)
                {
                    return builder.ToString();
                }
                builder.Append(Decode("", "´\u009Cç\u008Aô") + RecoveryMessage);
                return builder.ToString();
            }
        }

        public int FailureCount { get; private set; }
        
        public SearcherStateStatus(ISearcher searcher)
        {
            this.searcher = searcher;
        }

        public void ConfirmRecovery()
        {
            recoveryConfirmed = true;
        }

        static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters. Because % binds tighter than
            // ^, each character is XORed with (seed + 7i) % 255: with seed 300, position 2 uses
            // (300 + 14) % 255 = 59.
            System.Char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (Int32 i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new System.String(chars);
        }

        public void ResetFailures()
        {
            FailureCount = 0;
        }

        public void RegisterFailure()
        {
            FailureCount++;
            // FailureCount isn't cleared here, so past the threshold each later failure tries the
            // reset again once more than two minutes have passed since the previous one.
            if (FailureCount >= FailureThreshold && TimeSinceReset > TimeSpan.FromMinutes(MinMinutesBetweenResets))
            {
                recoveryConfirmed = false;
                lastBrainId = Guid.Empty;
                lastResetTime = DateTime.UtcNow;
                // The task isn't awaited, so RegisterFailure returns at once. lastBrainId was just
                // cleared, so the search runs with Guid.Empty and no item ids, callback or
                // cancellation.
                searcher.SearchAcrossBrainsAsync(Decode("¢åüôõÍ\u0088", "R¸±Ãüc"), 100, lastBrainId, null, null, null);
            }
        }

        static int FailureThreshold = 30;
        static int MinMinutesBetweenResets = 2;
        static int RecoveryMinutes = 5;

        enum SearcherState
        {
            Ok = 0,
            Failing = 1,
            Failed = 2,
        }
    }
}
