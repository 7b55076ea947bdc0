namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    // Declared nowhere; written from Timeline's use: what an event begins or ends (a key of its
    // active counts), and the event itself.
    public class TimelineTarget
    {
    }

    public class TimelineEvent
    {
        public TimelineTarget Target;
        public bool IsBegin;
    }
}
