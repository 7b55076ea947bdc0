/*
 * Holds two integers, a tag, a message and a list of integer-paired entries; the constructor
 * stores each argument unchecked, nulls included, into a readonly field.
 */
using System;
using System.Collections.Generic;
using Ixlerio.____x_xx____xxxxxx___x;
using static Ixlerio.____x_xx____xxxxxx___x._____xxxx___x____xxxxxx_;

namespace Ixlerio.__x_x__x__x_____xx_____ {
    public class PositionedReport {

    public readonly int First;
    public readonly int Second;
    public readonly object Tag;
    public readonly string Message;
    public readonly List<Tuple<int, _____xxx_____xxxx___x___>> Entries;


        public PositionedReport(int first, int second,
             object tag,  string message,  List<Tuple<int, _____xxx_____xxxx___x___>> entries) {
                First = first;
                Second = second;
                Tag = tag;
                Message = message;
                // Stores the caller's list reference, so later changes to that list show through
                // Entries.
                Entries = entries;
            }
            
        }
    }
