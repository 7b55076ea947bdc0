/*
 * Attaches two free-form strings to a StateChange; nothing here constrains what either holds.
 */
namespace Ixlerio.Content
{
    public class StateChangeRecord
    {
        public StateChange Change
        {
            get;
            set;
        }

        public string FirstText
        {
            get;
            set;
        }

        public string SecondText
        {
            get;
            set;
        }
    }
}
