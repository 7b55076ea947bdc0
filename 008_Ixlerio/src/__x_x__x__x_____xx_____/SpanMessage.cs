/*
 * Holds a start and end value with a message and a tag, each stored unchecked into a readonly
 * field.
 */
using Ixlerio.____x_xx____xxxxxx___x;
using static Ixlerio.____x_xx____xxxxxx___x._____xxxx___x____xxxxxx_;
namespace Ixlerio.__x_x__x__x_____xx_____ {
    public class SpanMessage {

    public readonly Ixlerio.____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ Start;
    public readonly Ixlerio.____x_xx____xxxxxx___x.___x__x_xx__x_____x__x_ End;
    public readonly object Tag;
    public readonly string Message;


        /// <summary>
        /// Takes the message before the tag, the reverse of the order in PositionedReport's
        /// constructor.
        /// </summary>
        public SpanMessage(___x__x_xx__x_____x__x_ start, ___x__x_xx__x_____x__x_ end,
             string message,  object tag) {
                Start = start;
                End = end;

                Message = message;
                Tag = tag;
            }
            
        }
    }
