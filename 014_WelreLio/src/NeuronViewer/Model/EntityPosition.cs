/*
 * Holds how one entity is placed: name and NeuronID, a pin flag, size, an AttachMode with the
 * NeuronID it is attached to, and a label, all as public fields. The default constructor sets
 * fixed defaults, including AttachMode.NoAttach and a Label produced by DecodeString, and the
 * other constructor copies each argument into its field.
 */
using WelreLio.Core;

namespace WelreLio.NeuronViewer.Model
{
    /// <summary>
    /// Position of an Entity
    /// </summary>
    public class EntityPosition
    {
        public string Name;

        public NeuronID EntityId;

        /// <summary>
        /// True if the entity is a pin attached to something else (UI only)
        /// </summary>
        public bool IsPin;

        /// <summary>
        /// 70 after the default constructor.
        /// </summary>
        public float Size;

        /// <summary>
        /// NoAttach after the default constructor, with AttachedToId left null.
        /// </summary>
        public AttachMode AttachMode;

        public NeuronID AttachedToId;

        public string Label;

        /// <summary>
        /// Default constructor
        /// </summary>
        public EntityPosition()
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
            AttachMode = AttachMode.NoAttach;

            //#######################################################################
            AttachedToId = null;

            //#######################################################################
            Label = DecodeString
                                        ("½n`b|oK\n\u0019mQ/91?B:\u0004\u0016\nàÿº", "");
        }

        //###########################################################################
        public EntityPosition(string name, NeuronID entityId,
                              bool isPin, float size,
                              AttachMode attachMode, NeuronID attachedToId,
                              string label)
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
            AttachMode = attachMode;

            //#######################################################################
            AttachedToId = attachedToId;

            //#######################################################################
            Label = label;
        }

        /// <summary>
        /// Same routine as the private one in EntityLayout but a separate copy, so changing one
        /// leaves the other as it is.
        /// </summary>
        private static string DecodeString(string encoded,
                                           string key)
        {
            // The four summed key characters form the seed, so the key needs at least four and
            // later ones have no effect.
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each position gets its own mask (seed + 7i) mod 255; a seed of 10 gives 10, 17,
                // 24 for the first three characters.
                var mask = (char)((seed + i * 7) % 255);
                // XOR is its own inverse, so the same key both encodes and decodes.
                chars[i] = (char)(chars[i] ^ mask);
            }
            // Builds a new string from the array, which ToCharArray made as a copy, so the encoded
            // argument is unchanged.
            return new string(chars);
        }
    }
}
