/*
 * Holds one entity's layout as public fields: name and NeuronID, a pin flag, size, distance, the
 * NeuronID it is attached to and a label. The default constructor fills fixed defaults and takes
 * Label from DecodeString, while the other constructor copies its arguments into the fields.
 */
using WelreLio.Core;

namespace WelreLio.NeuronViewer.Model
{
    public class EntityLayout
    {
        /// <summary>
        /// Empty string, not null, after the default constructor.
        /// </summary>
        public string Name;

        public NeuronID EntityId;

        public bool IsPin;

        /// <summary>
        /// The default constructor sets 70 here and 650 for Distance, and neither value is
        /// range-checked.
        /// </summary>
        public float Size;

        public float Distance;

        /// <summary>
        /// Null after the default constructor, as is EntityId.
        /// </summary>
        public NeuronID AttachedToId;

        public string Label;

        /// <summary>
        /// Default constructor
        /// </summary>
        public EntityLayout()
        {
            //#######################################################################
            Name = "";

            //#######################################################################
            EntityId = null;

            //#######################################################################
            IsPin = false;

            //#######################################################################
            Size = 70;

            //#######################################################################
            Distance = 650;

            //#######################################################################
            AttachedToId = null;

            //#######################################################################
            Label = DecodeString
                                ("JxzHBAQ`o\u001B;5\u0017\u000F\u0015X,òìàþÑ\u0080", "");
        }

        //###########################################################################
        public EntityLayout(string name, NeuronID entityId,
                            bool isPin, float size,
                            float distance, AttachMode attachMode,
                            NeuronID attachedToId, string label)
        {
            //#######################################################################
            Name = name;

            //#######################################################################
            EntityId = entityId;

            //#######################################################################
            IsPin = isPin;

            //#######################################################################
            Size = size;

            //#######################################################################
            Distance = distance;

            //#######################################################################
            AttachedToId = attachedToId;

            //#######################################################################
            Label = label;
        }

        //###########################################################################
        private static string DecodeString(string encoded,
                                           string key)
        {
            // Sums the first four key characters into one char seed, so the key needs at least
            // four characters and any after the fourth are ignored; "abcd" gives 97+98+99+100 =
            // 394.
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7i) mod 255, so it stays below 255 and changes only the low
                // eight bits; seed 394 gives masks 139, 146, 153.
                var mask = (char)((seed + i * 7) % 255);
                // XOR with the same mask undoes itself, so running the output back through with
                // the same key restores the input.
                chars[i] = (char)(chars[i] ^ mask);
            }
            return new string(chars);
        }
    }
}
