/*
 * Computes per-key boolean summaries over a list of items, and shifts a set of entries one step in
 * either direction, returning joined text plus updated options. Both shifting methods first ask
 * _x___x__xxxxx_xx__x_____._x__x_xx_xx____x__x__xx_ whether the options call for delegation. If
 * so, they pass __x_____xx___x_xx_x_x_x a callback that repeats the same operation on an
 * organizer's __xxx_xx_x__x__xxxxx_xxx, and the callback's text and options come back through the
 * private struct. Otherwise they fetch entries from
 * _xxxxx_xxxx__x_x__x__x_.__xxx_xx_x__x__xxxxx_xxx, change each entry's _xxxxx_x___x_x_xx__x_xx
 * state, and have the same object render the entries back into strings. _xxx__x___x_xxxxxxx__x_x
 * hands its work to __x_xx_x_x_xxx__x__x_x_ when every entry carries one of three flags, and
 * DecodeString produces the separators and messages from stored character data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio._x_xx_xxxxx_x_x_x____xxx;

namespace Ixlerio._x__xxxxxx__x__x_xxxx__
{
    public partial class IxlerioOrganizerSimulation
    {
        /// <summary>
        /// Builds a map with seven Add calls, one per key, so the dictionary gets the same seven
        /// keys on both paths. Each value comes either from forcedValue, from the current state
        /// filled in by __x___x_xxxx__x_x_xx_x_, or from scanning every entry of every item,
        /// depending on forcedValue and options._xxx______xxxxxx___x_xxx.
        /// </summary>
        internal Dictionary<__x_x__x__x___xxx__xxx_x, bool> ___x_xx__x_xxx__xxx____(List<______x__xx______x__x___> items, __x_x____x__x___xx_x__ options, bool? forcedValue = null)
        {
            var result

                = new Dictionary<__x_x__x__x___xxx__xxx_x, bool>();
            // When forcedValue is given, all seven keys receive that one value and the method
            // returns at once, without reading options, items or the current state.
            if (forcedValue != null)
            {

                result.Add(__x_x__x__x___xxx__xxx_x.__xx_x__x__x_, forcedValue.Value);

                result.Add(__x_x__x__x___xxx__xxx_x.__xx___x___x___x__x__x_x, forcedValue.Value);

                result.Add(__x_x__x__x___xxx__xxx_x.__xxxx__xx_x_x_x_xx__xx, forcedValue.Value);

                result.Add(__x_x__x__x___xxx__xxx_x.___xx_xx_x___xx_xx_xx__x, forcedValue.Value);

                result.Add(__x_x__x__x___xxx__xxx_x.__x_x___xx__xxx___xxxxx, forcedValue.Value);

                result.Add(__x_x__x__x___xxx__xxx_x.___xxxxx_x_x_____xxx___, forcedValue.Value);

                result.Add(__x_x__x__x___xxx__xxx_x.__x_xx_xx__xx__xxx____x_, forcedValue.Value);

                return result;
            }
            _xxxx___xxxx_x__xxx__xx_ current;
            ____x_x_x_x____x___xx_xx state;
            // Fills current from options. Current is only read for keys where
            // options._xxx______xxxxxx___x_xxx is false.
            __x___x_xxxx__x_x_xx_x_(options, out state, out current);

            // The same pattern repeats for each key. If the option flag is off, the value is the
            // matching field of current. If it is on, the value is true only when no entry
            // anywhere has that field false. For example, items with entry flags {true,true} and
            // {true,false} give false. An empty item list, or items with no entries, gives true,
            // because Any on nothing is false and is then negated.
            result.Add(__x_x__x__x___xxx__xxx_x.__xx_x__x__x_,

                                                                            (

                                                                                !options._xxx______xxxxxx___x_xxx ?
                                                                                    current.__x_x__xx_xxx__x___x_xxx :

                                                                                    !items.Any(item =>

                                                                                        item._xx_x____xxx_x__x_x_xxx_.Any(entry =>
                                                                                        {

                                                                                            return !entry.__x_x__xx_xxx__x___x_xxx;
                                                                                        }
                                                                                        )

                                                                                    )

                                                                            )

                                                                        );

            // Same rule as above, using the _xx___xxxx_xx___x___x__x field on current and on every
            // entry.
            result.Add(__x_x__x__x___xxx__xxx_x.__xx___x___x___x__x__x_x,

                                                                            (

                                                                                !options._xxx______xxxxxx___x_xxx ?
                                                                                    current._xx___xxxx_xx___x___x__x :

                                                                                    !items.Any(item =>

                                                                                        item._xx_x____xxx_x__x_x_xxx_.Any(entry =>
                                                                                        {

                                                                                            return !entry._xx___xxxx_xx___x___x__x;
                                                                                        }
                                                                                        )

                                                                                    )

                                                                            )

                                                                        );
            // Same rule, using the _xx____x__x__x__xxxx_x_x field.
            result.Add(__x_x__x__x___xxx__xxx_x.__xxxx__xx_x_x_x_xx__xx,

                                                                            (

                                                                                !options._xxx______xxxxxx___x_xxx ?
                                                                                    current._xx____x__x__x__xxxx_x_x :

                                                                                    !items.Any(item =>

                                                                                        item._xx_x____xxx_x__x_x_xxx_.Any(entry =>
                                                                                        {

                                                                                            return !entry._xx____x__x__x__xxxx_x_x;
                                                                                        }
                                                                                        )

                                                                                    )

                                                                            )


                                                                        );
            // Same rule, using the _xxx_x_____xxx_x_x_xxxx field.
            result.Add(__x_x__x__x___xxx__xxx_x.___xx_xx_x___xx_xx_xx__x,

                                                                            (

                                                                                !options._xxx______xxxxxx___x_xxx ?
                                                                                    current._xxx_x_____xxx_x_x_xxxx :

                                                                                    !items.Any(item =>

                                                                                        item._xx_x____xxx_x__x_x_xxx_.Any(entry =>
                                                                                        {

                                                                                            return !entry._xxx_x_____xxx_x_x_xxxx;
                                                                                        }
                                                                                        )

                                                                                    )

                                                                            )



                                                                        );
            // Same rule, using the _x__xxxx___xx_xxx______x field.
            result.Add(__x_x__x__x___xxx__xxx_x.__x_x___xx__xxx___xxxxx,

                                                                            (

                                                                                !options._xxx______xxxxxx___x_xxx ?
                                                                                    current._x__xxxx___xx_xxx______x :

                                                                                    !items.Any(item =>

                                                                                        item._xx_x____xxx_x__x_x_xxx_.Any(entry =>
                                                                                        {

                                                                                            return !entry._x__xxxx___xx_xxx______x;
                                                                                        }
                                                                                        )

                                                                                    )

                                                                            )


                                                                        );
            // Same rule, using the _____xxx__x___xx_x__xx__ field.
            result.Add(__x_x__x__x___xxx__xxx_x.___xxxxx_x_x_____xxx___,

                                                                            (

                                                                                !options._xxx______xxxxxx___x_xxx ?
                                                                                    current._____xxx__x___xx_x__xx__ :

                                                                                    !items.Any(item =>

                                                                                        item._xx_x____xxx_x__x_x_xxx_.Any(entry =>
                                                                                        {

                                                                                            return !entry._____xxx__x___xx_x__xx__;
                                                                                        }
                                                                                        )

                                                                                    )

                                                                            )

                                                                            );

            // Seventh and last key, using ___xx_xx__xx___x_x_xxx_. The result now holds the same
            // seven keys as the forced path.
            result.Add(__x_x__x__x___xxx__xxx_x.__x_xx_xx__xx__xxx____x_,

                                                                            (

                                                                                !options._xxx______xxxxxx___x_xxx ?
                                                                                    current.___xx_xx__xx___x_x_xxx_ :

                                                                                    !items.Any(item =>

                                                                                        item._xx_x____xxx_x__x_x_xxx_.Any(entry =>
                                                                                        {

                                                                                            return !entry.___xx_xx__xx___x_x_xxx_;
                                                                                        }
                                                                                        )

                                                                                    )

                                                                            )

                                                                        );


            return result;
        }

        /// <summary>
        /// Shifts each entry's _____x_xx__x___x__x____ counter by direction, either 1 or -1, and
        /// returns the rendered entries joined into one string. resultOptions is always set, either
        /// by the delegation helper, by the fallback method, or by ____xx_xx_x__xxxx_x___x.
        /// </summary>
        internal string _xxx__x___x_xxxxxxx__x_x(__x_x____x__x___xx_x__ options, out __x_x____x__x___xx_x__ resultOptions, int direction)
        {
            // Only 1 and -1 are accepted. Any other value, including 0, throws before options are
            // read, and the rejected value is appended to the message.
            if (direction != 1 && direction != -1)
            {
                throw new Exception(DecodeString("\r%$8\u000C\u000E\nU\u0018ææåù¿ÐÌØÎ§é", "LðÚ,\u0083©ß\u007F÷") + $"{direction}");
            }
            // In delegation mode, no entries are touched here. The callback runs this same method,
            // with the same direction, on the organizer's own __x_xx_____x_x__x_x____ options.
            if (_x___x__xxxxx_xx__x_____._x__x_xx_xx____x__x__xx_(options.__xxxx_xxxxx__xx_xx___x, options._x_x_x__xx__x_x_x___x__x))
            {
                return __x_____xx___x_xx_x_x_x(options, out resultOptions, organizer => 

                {
                    string text;
                    __x_x____x__x___xx_x__ nestedOptions;

                    // The nested call returns its text and fills nestedOptions. Both are bundled
                    // into the struct below for the helper to collect.
                    text =
                                                
                                                organizer.__xxx_xx_x__x__xxxxx_xxx._xxx__x___x_xxxxxxx__x_x(

                                                                                                            organizer.__x_xx_____x_x__x_x____, out nestedOptions, 

                                                                                                                                                        direction
                                                                                                        );

                    return new __x_x___x_xxx_x_xx_xx {

                                                        ____x___xxxxxxxx_xx_xx__ = text,

                                                        ___x__xxx__x__xx_x_xxxxx = nestedOptions

                                                    
                                                    };
                    }


                    , false);
            }
            // Gets the entries that the options select. The three false arguments are passed the
            // same way in both shifting methods.
            var entries = _xxxxx_xxxx__x_x__x__x_.__xxx_xx_x__x__xxxxx_xxx._xxxxxx_x__xxx_x__xx_x_(options, false, false, false);
            // If every entry has any one of the three flags set, the counter path is skipped and
            // the work goes to __x_xx_x_x_xxx__x__x_x_, with decrease true exactly when direction
            // is -1. All returns true for an empty list, so no entries also takes this route.
            if (entries.All(entry =>
            {

                return entry._xxxxx_x___x_x_xx__x_xx._____x_xxxxxxxxxxxx__x_ || entry._xxxxx_x___x_x_xx__x_xx._xxxxx__x_xx_xx__xxxx_ || entry._xxxxx_x___x_x_xx__x_xx._xxx_x__x____xxx_xx_x_;
            }))
            {

                return __x_xx_x_x_xxx__x__x_x_(options, out resultOptions, direction == -1);
            }

            foreach (var entry in entries)
            {
                // The counter moves by direction, then is clamped so it never stays below zero.
                // For example, 0 plus -1 gives -1, which is reset to 0, while 2 plus -1 gives 1.
                entry._xxxxx_x___x_x_xx__x_xx._____x_xx__x___x__x____ += direction;

                if (entry._xxxxx_x___x_x_xx__x_xx._____x_xx__x___x__x____ < 0)
                {
                    entry._xxxxx_x___x_x_xx__x_xx._____x_xx__x___x__x____ = 0;
                }
            }

            // Entries are rendered after every counter has been updated, and the pieces are joined
            // with a decoded separator.
            return string.Join(DecodeString("×", "lü£Ð\u000F\""), _xxxxx_xxxx__x_x__x__x_.__xxx_xx_x__x__xxxxx_xxx.____xx_xx_x__xxxx_x___x(entries, out resultOptions));
        }

        /// <summary>
        /// Adjusts entry state one step up, or down when decrease is true. The step changes either
        /// the __x__x_xxx__x_x__x_x__ level or the _x__xx_xx_x_xxxx__x_x_ amount, depending on the
        /// entry. Like the method above, it delegates when the options ask for it and renders the
        /// entries afterwards.
        /// </summary>
        internal string __x_xx_x_x_xxx__x__x_x_(__x_x____x__x___xx_x__ options, out __x_x____x__x___xx_x__ resultOptions, bool decrease )
        {
            // Delegation mode works the same way as in _xxx__x___x_xxxxxxx__x_x, but passes
            // decrease through to the organizer's own call.
            if (_x___x__xxxxx_xx__x_____._x__x_xx_xx____x__x__xx_(options.__xxxx_xxxxx__xx_xx___x, options._x_x_x__xx__x_x_x___x__x))
            {
                return __x_____xx___x_xx_x_x_x(options, out resultOptions, organizer =>

                {
                    string text;
                    __x_x____x__x___xx_x__ nestedOptions;


                    text = organizer.__xxx_xx_x__x__xxxxx_xxx.__x_xx_x_x_xxx__x__x_x_(

                                                                                                        organizer.__x_xx_____x_x__x_x____, out nestedOptions,
                                                                                                                                                        decrease);
                    return new __x_x___x_xxx_x_xx_xx
                    {

                        ____x___xxxxxxxx_xx_xx__ = text,

                        ___x__xxx__x__xx_x_xxxxx = nestedOptions,

                    };
                }, false);
            }
            // Entries are fetched with the same arguments as in _xxx__x___x_xxxxxxx__x_x, so both
            // methods act on the same selection.
            var entries = _xxxxx_xxxx__x_x__x__x_.__xxx_xx_x__x__xxxxx_xxx._xxxxxx_x__xxx_x__xx_x_(options, false, false, false);


            foreach (var entry in entries)
            {
                
                // Reads the line text for the entry's _____x_x_xxxx___xx_x_x value. Entries for
                // which the predicate on the next line returns true are left unchanged.
                var lineText = _x___x__xxxxx_xx__x_____.__x_xx_xx_xxxxxxxxxxx(entry._____x_x_xxxx___xx_x_x);
                if (!_x_x_xx_xx__xxx__xx_xxxx._x___x_______x______x__x(lineText))
                {
                    // Each counter step takes two columns, and the length of the string for
                    // _____x_x_xxxx__xxx__x_ is added after them. For example, a counter of 3 and
                    // a string of length 2 give an offset of 8.
                    var offset = entry._xxxxx_x___x_x_xx__x_xx._____x_xx__x___x__x____ * 2;
                    offset += _x_x_xx_xx__xxx__xx_xxxx.___x__x_x_xx_x__xx__x(entry._xxxxx_x___x_x_xx__x_xx._____x_x_xxxx__xxx__x_).Length;


                    // The position pairs the entry's line value with the computed offset. Only the
                    // decrease branch below reads its column.
                    var position = new __x_xxxxx__x_xx__xxx(entry._____x_x_xxxx___xx_x_x, offset);

                    // A positive __x__x_xxx__x_x__x_x__ selects level stepping. It only changes
                    // when options._xxx______xxxxxx___x_xxx is false, and the
                    // _x__xx_xx_x_xxxx__x_x_ amount is left alone.
                    if (entry._xxxxx_x___x_x_xx__x_xx.__x__x_xxx__x_x__x_x__ > 0)
                    {
                        if (!options._xxx______xxxxxx___x_xxx)
                        {
                            if (decrease)
                            {
                                // Decreasing stops at ______x__xxxxx___xxxx_, so a level already
                                // at that bound is not lowered further.
                                if (entry._xxxxx_x___x_x_xx__x_xx.__x__x_xxx__x_x__x_x__ != _x_x____xxxx____xx_x_xxx.______x__xxxxx___xxxx_)
                                {
                                    var state = entry._xxxxx_x___x_x_xx__x_xx;

                                    state.__x__x_xxx__x_x__x_x__--;
                                }
                            }
                            else
                            {
                                // Increasing stops at _xx____x_x___xxx_x_xx___ in the same way.
                                if (entry._xxxxx_x___x_x_xx__x_xx.__x__x_xxx__x_x__x_x__ != _x_x____xxxx____xx_x_xxx._xx____x_x___xxx_x_xx___)
                                {
                                    var state = entry._xxxxx_x___x_x_xx__x_xx;

                                    state.__x__x_xxx__x_x__x_x__++;
                                }

                            }
                        }


                    }
                    else if (decrease)
                    {
                        // The amount is only decreased when the character at the computed column
                        // is a tab. The length check comes first, so a column past the end of the
                        // line never indexes out of range.
                        if (lineText.Length > position.__x__x_xxxxxx__xx_x__xx && lineText[position.__x__x_xxxxxx__xx_x__xx] == '\t')
                        {
                            entry._xxxxx_x___x_x_xx__x_xx._x__xx_xx_x_xxxx__x_x_--;
                        }
                    }
                    else
                    {
                        // When increasing, each of the three branches adds one to
                        // _x__xx_xx_x_xxxx__x_x_, so the result is the same whichever flags are
                        // set.
                        if (entry._xxxxx_x___x_x_xx__x_xx._xxxxx__x_xx_xx__xxxx_)
                        {
                            entry._xxxxx_x___x_x_xx__x_xx._x__xx_xx_x_xxxx__x_x_ += 1;
                        }
                        else
                        {
                            if (entry._xxxxx_x___x_x_xx__x_xx.__x_xx_x____xxxx_____x_)
                            {
                                entry._xxxxx_x___x_x_xx__x_xx._x__xx_xx_x_xxxx__x_x_ += 1;
                            }
                            else
                            {
                                entry._xxxxx_x___x_x_xx__x_xx._x__xx_xx_x_xxxx__x_x_ += 1;
                            }
                        }
                    }
                }
            }

            // The adjusted entries are rendered, the pieces are joined with a decoded separator,
            // and resultOptions is set during rendering.
            return string.Join(DecodeString("2", ""), _xxxxx_xxxx__x_x__x__x_.__xxx_xx_x__x__xxxxx_xxx.____xx_xx_x__xxxx_x___x(entries, out resultOptions));
        }


        /// <summary>
        /// Reverses a simple character cipher. The seed is the sum of the key's first four
        /// characters, wrapped to 16 bits as a char, so the key must have at least four characters
        /// or indexing throws. Because XOR undoes itself, running the output back through with the
        /// same key gives the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // The % is applied before the ^, so each character is XORed with (seed + 7*index)
                // mod 255, a mask from 0 to 254. For example, with seed 100 the masks are 100 at
                // index 0, 107 at index 1, and 97 at index 36 (352 mod 255).
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Carries one delegated call's result, its text and its options, from the callback back to
        /// __x_____xx___x_xx_x_x_x.
        /// </summary>
        private struct __x_x___x_xxx_x_xx_xx
        {
            internal string ____x___xxxxxxxx_xx_xx__;
            internal __x_x____x__x___xx_x__ ___x__xxx__x__xx_x_xxxxx;
        }
    }
}
