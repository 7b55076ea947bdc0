    /*
     * Computes on/off states for seven option keys and moves a document's entries one step in or
     * out. The state method either fills every key with a forced value or derives each key from
     * one line's info or, when a document flag is set, from all lines of all entries. The two
     * shifting methods share one pattern: if a static check on two document properties passes, a
     * helper is handed a callback that runs the same-named method on an inner organizer and
     * returns its text and updated document in the private struct. Otherwise they load the
     * entries, change each entry's counters or enum value, and rebuild the text by joining the
     * converted entries. Unscramble turns the scrambled literals into strings at run time.
     */
    using System;


    using System.Linq;



    using System.Collections.Generic;


    using ReverseMarkdown;


    using Ixlerio.__xxxxxx_x_xx_x___x_xxx;



    namespace Ixlerio._xxx__x_x__x_xxxx_xxxx

    {

        public partial class ______xx____x___xxx____x

        {

            /// <summary>
            /// Both return paths add each of the seven keys exactly once, so callers can index any
            /// key without a lookup failure, and Add never meets a duplicate.
            /// </summary>
            internal Dictionary<_xxxx_x__x_x__x_x_x_xx, bool> _x___x__xxx_x___xx_x_x

                (List<___valleren_x> entries, __x_x_xxxx___x_xx____xxx document, bool? forcedValue = null)

            {

                var states =

                    new Dictionary<_xxxx_x__x_x__x_x_x_xx, bool>();

        
                // A forced value skips the document entirely; neither the entries nor the line
                // info are read.
                if (forcedValue != null)

                {

                    states.Add(_xxxx_x__x_x__x_x_x_xx.__xx_x__x_xxx_x_xxxx, (bool)forcedValue);


                    states.Add(_xxxx_x__x_x__x_x_x_xx.__xx__xx__xx_x____xx__, (bool)forcedValue);


                    states.Add(_xxxx_x__x_x__x_x_x_xx.__xx_xx__x__xx_x_______x, (bool)forcedValue);


                    states.Add(_xxxx_x__x_x__x_x_x_xx._xxxxx_xxxx_x_xxx_xxx__x, (bool)forcedValue);


                    states.Add(_xxxx_x__x_x__x_x_x_xx.___x_x_x_x____xxxxxxxxx_, (bool)forcedValue);


                    states.Add(_xxxx_x__x_x__x_x_x_xx._x_xx_x__xx__xx_xxxx__x_, (bool)forcedValue);


                    states.Add(_xxxx_x__x_x__x_x_x_xx.____x____x__x__xx_xx, (bool)forcedValue);

        

                    return states;

                }
                _xxxx___x__x___xx_x_____ lineInfo = null;

                bool option1, option2, option3, option4, option5, option6, option7;

                _xx______x_x__xx_xx_x__ header;
                // Only lineInfo is used afterwards; the header comes back from the same call but
                // nothing reads it here.
                __x_xxxx_xx_x_x_x__x_x_

                (document, out header, out lineInfo);

                // Each option follows the same rule. With the document flag off, it copies the
                // single line's property. With the flag on, it is true only when no line in any
                // entry has it false. For example, two entries where one line is false give false.
                // An empty entry list gives true, because Any over nothing is false and is then
                // negated.
                option1 = !document._xxx_x_x__xxxxx___xx__ ? lineInfo.__xxxxx_xx________x__ : !entries.Any(entry => entry.___x_xx_xx______x_x____.Any(line => !line.__xxxxx_xx________x__));

                option2 = !document._xxx_x_x__xxxxx___xx__ ? lineInfo._xxx_xx____xxxxx___xxx : !entries.Any(entry => entry.___x_xx_xx______x_x____.Any(line => !line._xxx_xx____xxxxx___xxx));

                option3 = !document._xxx_x_x__xxxxx___xx__ ? lineInfo._____x__x_xxx_x__x__xxx_ : !entries.Any(entry => entry.___x_xx_xx______x_x____.Any(line => !line._____x__x_xxx_x__x__xxx_));

                option4 = !document._xxx_x_x__xxxxx___xx__ ? lineInfo._xxx_xxx___x___xx__xxxx : !entries.Any(entry => entry.___x_xx_xx______x_x____.Any(line => !line._xxx_xxx___x___xx__xxxx));

                option5 = !document._xxx_x_x__xxxxx___xx__ ? lineInfo._xxxx___x__xxxx_xxx_x_x : !entries.Any(entry => entry.___x_xx_xx______x_x____.Any(line => !line._xxxx___x__xxxx_xxx_x_x));

                option6 = !document._xxx_x_x__xxxxx___xx__ ? lineInfo.____x_x_x__x_xx_xx_xxxxx : !entries.Any(entry => entry.___x_xx_xx______x_x____.Any(line => !line.____x_x_x__x_xx_xx_xxxxx));

                option7 = !document._xxx_x_x__xxxxx___xx__ ? lineInfo.____xxx_________xxxx_x__ : !entries.Any(entry => entry.___x_xx_xx______x_x____.Any(line => !line.____xxx_________xxxx_x__));


                states.Add(_xxxx_x__x_x__x_x_x_xx.__xx_x__x_xxx_x_xxxx, option1);

                states.Add(_xxxx_x__x_x__x_x_x_xx.__xx__xx__xx_x____xx__, option2);

                states.Add(_xxxx_x__x_x__x_x_x_xx.__xx_xx__x__xx_x_______x, option3);

                states.Add(_xxxx_x__x_x__x_x_x_xx._xxxxx_xxxx_x_xxx_xxx__x, option4);

                states.Add(_xxxx_x__x_x__x_x_x_xx.___x_x_x_x____xxxxxxxxx_, option5);

                states.Add(_xxxx_x__x_x__x_x_x_xx._x_xx_x__xx__xx_xxxx__x_, option6);

                states.Add(_xxxx_x__x_x__x_x_x_xx.____x____x__x__xx_xx, option7);

        

                return states;

            }

            internal string __x__x_x__xxxxxx_x__xx_x

                (__x_x_xxxx___x_xx____xxx document, out __x_x_xxxx___x_xx____xxx result, int direction)

            {

                // Only a step of exactly one level is accepted. Any other value throws, and the
                // message ends with the rejected number.
                if (direction != 1 && direction != -1) 

                { throw new Exception(Unscramble("±nqoyuG\nU]S2,t-\u0003\u0005\u0005\u0012^",

                       "Õ \u0010ò\u009Eïß") + $"{direction}"); }

        

                // When the check passes, the organizer does the work and none of the entry logic
                // below runs. The trailing false is passed through to the helper unchanged.
                if (__xx__xxx_x__x_x_____xxx._x__xx_x_x_xx__xx_xx__x(document._xx_x_x_xx_xx_x___xx_, document._x_xxx__xx___xxxx__x__x))

                {

                    return _x___x___x___x__x__xx

                    (document, out result,

                    organizer => {

                        

                        var text =

                            organizer._x_xx__x_xx__xx_x_xx_xx_.__x__x_x__xxxxxx_x__xx_x

                            (organizer.___x_xxxx__xx_xx_xxx_x,

                            out var updated, direction);


                        return new _xxxxxx__xxxx_xxx___ {

                            _x___x_____x___x__x_x__x = text,


                            _x_xx_x__xxx___x__xx__x = updated

                        };

                    }, false);

                }

                List<___valleren_x> entries = _x_x_x___x_x_xxxxx_x__._x_xx__x_xx__xx_x_xx_xx_.__x_x_xxx_xx_____x_xx___

                            (document, false, false, false);

        

                // All returns true on an empty list, so a document with no entries also takes this
                // route. A direction of -1 becomes decrease = true.
                if (entries.All(entry => entry._xx_xx__xxxxx_x__xxx__._x_xxx_______xxxxxxxx_x ||

                  entry._xx_xx__xxxxx_x__xxx__._xxxxx_x_xx_xx_x___x__x ||

                  entry._xx_xx__xxxxx_x__xxx__.__xxxxx____x_x_x_x___x_))

		        {

                    return _x_x_xxxxxx_x_xxx__xxx_x(document, out result, direction == -1);

                }

        

                foreach (___valleren_x entry in entries)

                {

                    // The counter moves by the direction and is clamped at zero. For example, a
                    // counter of 0 shifted by -1 becomes -1 and is then reset to 0, so repeated
                    // decreases stop at the left edge.
                    entry._xx_xx__xxxxx_x__xxx__._xxx__x_xx__x___xxxx__x += direction;

        

                    if (entry._xx_xx__xxxxx_x__xxx__._xxx__x_xx__x___xxxx__x < 0)

                    {

                        entry._xx_xx__xxxxx_x__xxx__._xxx__x_xx__x___xxxx__x = 0;

                    }

                }

        

                // The call that converts the entries back also assigns result, so the out
                // parameter is set on this path as well.
                return string.Join(Unscramble("V", "£!*m\u0098\u008D~"), _x_x_x___x_x_xxxxx_x__._x_xx__x_xx__xx_x_xx_xx_._x___xxx__x__x_xxxxxx_x_(entries, out result));

            }

        

            internal string _x_x_xxxxxx_x_xxx__xxx_x

                (__x_x_xxxx___x_xx____xxx document, out __x_x_xxxx___x_xx____xxx result,

		         bool decrease)

            {

                if (__xx__xxx_x__x_x_____xxx._x__xx_x_x_xx__xx_xx__x(document._xx_x_x_xx_xx_x___xx_, document._x_xxx__xx___xxxx__x__x))

                {

                    return _x___x___x___x__x__xx

                    (document, out result,

                    organizer => {

                        var text =

                            organizer._x_xx__x_xx__xx_x_xx_xx_._x_x_xxxxxx_x_xxx__xxx_x

                            (organizer.___x_xxxx__xx_xx_xxx_x,

                            out var updated, decrease);


                        return new _xxxxxx__xxxx_xxx___ {

                            _x___x_____x___x__x_x__x = text,


                            _x_xx_x__xxx___x__xx__x = updated

                        };

                    }, false);

                }

                List<___valleren_x> entries = _x_x_x___x_x_xxxxx_x__._x_xx__x_xx__xx_x_xx_xx_.__x_x_xxx_xx_____x_xx___

                (document, false, false, false);

        

                foreach (___valleren_x entry in entries)

                {

                    // The entry's raw field is converted to the line text that the tab check below
                    // inspects.
                    string line 

                        = __xx__xxx_x__x_x_____xxx.____x_xx_x____xxx__xxxx_(entry.__xx_x_x_x__xxx__x__x___);


                    if (!_xxxxx_x___xx___xx_____x._xxx_xx_x_x__xxxxx__x_x_(line))

                    {

                        // The expected text position is two columns per level plus the length of
                        // the entry's prefix string. For example, level 2 with a one-character
                        // prefix gives 5.
                        int indent = entry._xx_xx__xxxxx_x__xxx__._xxx__x_xx__x___xxxx__x*2;

                        indent += _xxxxx_x___xx___xx_____x._x____xx_x____x_xx_____x(

                        entry._xx_xx__xxxxx_x__xxx__._xxxx_xxx__xx_xxx_xx_x__).Length;


                        var position = new __xx_x____xxxxxx_xx___x_(entry.__xx_x_x_x__xxx__x__x___, indent);



                        // A positive enum value steps that value. Zero or below adjusts the
                        // separate counter instead.
                        if ((int)entry._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_ > 0)

                        {

                            // The enum is changed only when the document flag is off; with the
                            // flag on, this branch leaves the entry unchanged.
                            if (!document._xxx_x_x__xxxxx___xx__)

                            {

                                if (decrease)

                                {

                                    // Decreasing stops at one named enum member and increasing
                                    // stops at another, so the cast never steps past either of
                                    // them.
                                    if (entry._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_

                            != __xxx_____x__x_x__x_x__x.____x____xxx______x__x__)

                                    {

                                        entry._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_

                            = (__xxx_____x__x_x__x_x__x)((int)

                               entry._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_ - 1);

                                    }

                                }

                                else if (entry._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_

                        != __xxx_____x__x_x__x_x__x.______x__xx_______x_)

                                {

                                    entry._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_

                        = (__xxx_____x__x_x__x_x__x)((int)

                           entry._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_ + 1);

                                }

                            }

                        }

                        else 

                        {

                            if (decrease)

                            {

                                // The counter is decremented only when a tab sits at the computed
                                // position. The length test keeps a short line from causing an
                                // index out of range.
                                if (line.Length > position._xx___x__x___x__x_x_____ && line[position._xx___x__x___x__x_x_____] == '\t')

                                { --entry._xx_xx__xxxxx_x__xxx__.__x_xxxx__xx___x_x_x___; }

                            }

                            else if (entry._xx_xx__xxxxx_x__xxx__._xxxxx_x_xx_xx_x___x__x)

                            { ++entry._xx_xx__xxxxx_x__xxx__.__x_xxxx__xx___x_x_x___; }

                            else if (entry._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x)

                            {

                                // Every increase branch increments the counter by one, whichever
                                // flag the entry has.
                                ++entry._xx_xx__xxxxx_x__xxx__.__x_xxxx__xx___x_x_x___;

                            } else { ++entry._xx_xx__xxxxx_x__xxx__.__x_xxxx__xx___x_x_x___; }

                        }
                    }
                }
                // The entries were changed in place, so the converted text reflects the new levels
                // and result carries the rebuilt document.
                return string.Join(Unscramble("I", "U-Íò^"), _x_x_x___x_x_xxxxx_x__._x_xx__x_xx__xx_x_xx_xx_._x___xxx__x__x_xxxxxx_x_(entries, out result));

            }



            /// <summary>
            /// Each character is XORed with (seed + i*7) % 255, so index 0 uses seed % 255 and
            /// index 1 uses (seed + 7) % 255. XOR is its own inverse, so scrambling with the same
            /// key restores the input. The key needs at least four characters, or the indexing
            /// throws.
            /// </summary>
            private static string Unscramble(string text, string key)

            {

                // The four character codes are summed as an int and then truncated to a 16-bit
                // char to form the seed.
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);

                var chars = text.ToCharArray();

                for (int i = 0; i < chars.Length; i++)

                {

                    chars[i] = (char)

                    (chars[i] ^ ((seed + i * 7) % 255));

                }
                return new string(chars);

            }


            /// <summary>
            /// Carries the callback's output text and updated document back to the helper that runs
            /// the organizer callbacks.
            /// </summary>
            private struct _xxxxxx__xxxx_xxx___

            {

                internal string _x___x_____x___x__x_x__x;

                internal __x_x_xxxx___x_xx____xxx _x_xx_x__xxx___x__xx__x;

            }

        }

    }
