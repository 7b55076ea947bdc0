/*
 * Stores a per-thought numeric field whose definition Id comes from the message value used as
 * BrainId and the KeepVisibleWhenParent kind. Running the command toggles that field on the active
 * thought, and it is offered only for Type-kind thoughts. UpdateAllThoughts instead applies one
 * fixed mode to each thought the repository call returns, on a background task, posting progress
 * as it goes. SetKeepVisibleWhenParent is the shared writer. It edits the entry already in the
 * thought's dictionary, or else looks up or creates a separate record on the message. In each case
 * it hands the changed object back to the message.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
    using System;
    using System.Threading.Tasks;

    [_x_xx_xxx____x__xxxx_xxx("Thought.KeepVisibleWhenParent")]
    public class KeepVisibleWhenParentCommand : _______xxxx____x_xxx____
    {
        /// <summary>
        /// Toggle flips the current value, while Enable and Disable write a fixed value whatever is
        /// stored.
        /// </summary>
        public enum KeepVisibleMode : int
        {
            Toggle = 0,

            Enable = 1,

            Disable = 2
        }

        public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x context)
        {
            // Adds a base flag to the Type-kind check of the second override.
            return _______xxxx____x_xxx____._xxxx_xx__x__x__x_x__xx && _xx_x_xxxx__x__x___x_xxx(context);
        }

        public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x context)
        {
            return _______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__
                && ((object)_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx as WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____).Kind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type;
        }

        public override bool ____xx_xxx___xx_xxxx_x__(____x____xx____x_x_xxx_x context)
        {
            // Looks the active thought up by Id in the repository, cast to its typed form.
            var thought = ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxxxx__x____x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>)_______xxxx____x_xxx____._xx__x___xxxx_xx___x.____xxxx__xxxxx_xx_x_xx_())._xx_x____x_xx_xxxx(_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx.Id);

            var fieldDefinitionId = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____xx_x_x_x____x__.___xxxx_xx_x_x_x_x_xx__x(_______xxxx____x_xxx____._xx__x___xxxx_xx___x.___x_x______x_x__x, WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____xx_x_x_x____x__._xxx_xx_xx____x_x_xx_xx.KeepVisibleWhenParent);
            // Returns false only when the entry exists and equals exactly 1; a missing entry, 0 or
            // any other value gives true.
            if (thought._xx_x__x_x__xx_xxxxx_x__.ContainsKey(fieldDefinitionId) && thought._xx_x__x_x__xx_xxxxx_x__[fieldDefinitionId].DecimalValue == 1)
            {
                return false;
            }

            return true;
        }

        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
        {
            var thought = ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxxxx__x____x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>)_______xxxx____x_xxx____._xx__x___xxxx_xx___x.____xxxx__xxxxx_xx_x_xx_())._xx_x____x_xx_xxxx(_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx.Id);

            // Takes the same path as the public toggle entry point below, using the freshly
            // fetched active thought.
            ToggleKeepVisibleWhenParent(_______xxxx____x_xxx____._xx__x___xxxx_xx___x, thought);
        }

        public static void ToggleKeepVisibleWhenParent(WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx message, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought)
        {
            SetKeepVisibleWhenParent(message, thought, KeepVisibleMode.Toggle);
        }

        protected static void UpdateAllThoughts(KeepVisibleMode mode)
        {
            // The work runs in Task.Run, so this method returns at once; the task goes to
            // EnableExceptionLogging and is not awaited here.
            WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_.EnableExceptionLogging(Task.Run(() =>
            {
                var thoughts = ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxxxx__x____x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>)_______xxxx____x_xxx____._xx__x___xxxx_xx___x.____xxxx__xxxxx_xx_x_xx_()).__x__x___x_x__xxxx_x_();
                // The busy Id is kept so the same indicator can be closed after the loop.
                var busyId = ___xx__xx__xx___xxx_x_x.__x________x___x_xxxx___.__xx_x___x__x__xx_____xx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ZmGDZ\u0015\u0001!199\u000C\u0002\u0014,èûæôñÁüÚÜ®\u0097¯§¹\u008D\u009E", ""), 0, false));
                var notifications = ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_;
                // One Running, Persistent notification object is created here and reposted after
                // each change below.
                var progress = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx.___xxx_xxxx_xx____x___xx(
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Updating Keep Children When Not Visible on Thoughts With Tag", 0, false),
                    _______xxxx____x_xxx____._xx__x___xxxx_xx___x.___x_x______x_x__x,
                    _______xxxx____x_xxx____._xx__x___xxxx_xx___x._x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x,
                    WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Running,
                    WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___xx_xx___x_x__.Persistent);
                notifications._x___xx_xxx___xxxx__xx__(progress);

                var updatedCount = 0;
                // Each thought goes through the same writer as the single-thought command, all
                // with the one mode passed in.
                foreach (var thought in thoughts)
                {
                    SetKeepVisibleWhenParent(_______xxxx____x_xxx____._xx__x___xxxx_xx___x, thought, mode);

                    updatedCount++;
                    // The double division avoids integer truncation to 0. With 3 thoughts the
                    // value is 33 after the first, 66 after the second and 100 after the last. An
                    // empty set never divides.
                    progress._x_x__xx_x___x___x_x_x = (int)((double)updatedCount / thoughts.Count * 100);
                    notifications._x___xx_xxx___xxxx__xx__(progress);
                }

                // After the loop, the same notification is switched to Finished and posted a final
                // time.
                progress._xx___xx__x__x____x_xxx_ = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Finished;
                notifications._x___xx_xxx___xxxx__xx__(progress);

                // Only Enable picks the first text; Toggle and Disable both get the second.
                var message = mode == KeepVisibleMode.Enable
                    ? WelreLio.___xx_xxx_________xx_x__.Localization.GetText("Finished Updating Keep Children When Not Visible Grid Property on Thoughts With Tag", 0, false)
                    : WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0012%?\u000C\u0002]9ééáñøÀýÛÊ©¥¢°\u008B\u008B\u008F\u009F¨auk{h", "I\u009EA'üä"), 1, false);
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx.___xxx_xxxx_xx____x___xx(
                    message,
                    _______xxxx____x_xxx____._xx__x___xxxx_xx___x.___x_x______x_x__x,
                    _______xxxx____x_xxx____._xx__x___xxxx_xx___x._x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x,
                    WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Information,
                    WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___xx_xx___x_x__.Transient));
                // Closes the indicator opened at the start, after the final notification is
                // posted.
                ___xx__xx__xx___xxx_x_x.__x________x___x_xxxx___._x___xx_xxx__x_xxxxx_(busyId);
            }));
        }

        protected static void SetKeepVisibleWhenParent(WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx message, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought, KeepVisibleMode mode)
        {
            // This Id keys both the thought's own dictionary and the record lookup on the message.
            var thoughtType = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____xx_x_x_x____x__.___xxxx_xx_x_x_x_x_xx__x(message.___x_x______x_x__x,
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____xx_x_x_x____x__._xxx_xx_xx____x_x_xx_xx.KeepVisibleWhenParent);

            // When the thought already holds the entry, its value is changed in place and that
            // entry is passed to the message; no record lookup happens.
            if (thought._xx_x__x_x__xx_xxxxx_x__.ContainsKey(thoughtType))
            {
                int value;
                if (mode == KeepVisibleMode.Toggle)
                {
                    // With Toggle, 1 becomes 0 and anything else, such as 0 or 2, becomes 1.
                    value = thought._xx_x__x_x__xx_xxxxx_x__[thoughtType].DecimalValue == 1 ? 0 : 1;
                }
                else if (mode == KeepVisibleMode.Enable)
                {
                    value = 0;
                }
                else
                {
                    value = 1;
                }

                thought._xx_x__x_x__xx_xxxxx_x__[thoughtType].DecimalValue = value;
                message.__xx__x___x___xx__(thought._xx_x__x_x__xx_xxxxx_x__[thoughtType]);
            }
            else
            {
                // This call with the field kind comes before the record lookup for this thought Id
                // and field definition Id.
                message.__x_xxx_x________x___xx(WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____xx_x_x_x____x__._xxx_xx_xx____x_x_xx_xx.KeepVisibleWhenParent);
                var piecesOfInformationForThought = message.____x__xx__xxx_xxx____xx(((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)thought).Id, thoughtType);
                // When no record exists, a new one is built with a new Guid, the BrainId value,
                // current UTC creation and modification times, the field definition Id, and the
                // thought as its source.
                if (piecesOfInformationForThought == null)
                {
                    int value;
                    // Toggle has nothing to flip here, so it falls to the else branch and writes
                    // 1, the same as Disable.
                    if (mode == KeepVisibleMode.Enable)
                    {
                        value = 0;
                    }
                    else
                    {
                        value = 1;
                    }

                    var newPieceOfInformation = new WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxx_x_xx_x_xxxxxxxxx
                    {
                        Id = Guid.NewGuid()
                    };
                    ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)newPieceOfInformation).BrainId = message.___x_x______x_x__x;
                    ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)newPieceOfInformation).CreationDateTime = DateTime.UtcNow;
                    ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)newPieceOfInformation).ModificationDateTime = DateTime.UtcNow;
                    newPieceOfInformation.FieldDefinitionId = thoughtType;
                    newPieceOfInformation.SourceId = ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)thought).Id;
                    newPieceOfInformation.SourceType = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxx_x_xx_x_xxxxxxxxx._xxx___x__x___xx_xx_x_xx.ThoughtOrChildThought;
                    newPieceOfInformation.DecimalValue = value;
                    piecesOfInformationForThought = newPieceOfInformation;
                }
                else
                {
                    int value;
                    if (mode == KeepVisibleMode.Toggle)
                    {
                        // Applies the same Toggle rule as the dictionary path, this time to the
                        // existing record's value.
                        value = piecesOfInformationForThought.DecimalValue == 1 ? 0 : 1;
                    }
                    else if (mode == KeepVisibleMode.Enable)
                    {
                        value = 0;
                    }
                    else
                    {
                        value = 1;
                    }

                    piecesOfInformationForThought.DecimalValue = value;
                }

                // New and existing records both reach the message through the same call used for
                // the dictionary entry.
                message.__xx__x___x___xx__(piecesOfInformationForThought);
            }
        }

        private static string DecodeString(string value, string key)
        {
            // Example: a seed of 200 gives the mask (200 + 3 * 7) % 255 = 221 at index 3 and (200
            // + 56) % 255 = 1 at index 8. XOR with the same mask twice restores a character, and
            // an empty value returns an empty string.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
