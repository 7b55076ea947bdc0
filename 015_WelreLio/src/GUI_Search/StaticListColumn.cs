/*
 * Holds fixed layout data for one list column: its index, left position, width and data type, all
 * set once in the constructor.
 */
namespace WelreLio.GUI_Search
{
    public class StaticListColumn
    {
        public readonly int ColumnIndex;
        public readonly float Left, Width;
        public readonly Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx DataType; // Tipo de dada das colunas

        public StaticListColumn(int columnIndex, float left, float width, Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx dataType)
        {
            ColumnIndex = columnIndex;
            Left = left;
            Width = width;
            DataType = dataType;
        }
    }
}
