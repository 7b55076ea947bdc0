/*
 * Position within text: Offset and Length are always present, Line and Column are nullable.
 * IsExact flags precision; nothing here checks values.
 */
namespace Ixlerio.Content
{
    public class TextLocation
    {
        public int Offset
        {
            get;
            set;
        }

        public int? Line
        {
            get;
            set;
        }

        public int? Column
        {
            get;
            set;
        }

        public int Length
        {
            get;
            set;
        }

        public bool IsExact
        {
            get;
            set;
        }
    }
}
