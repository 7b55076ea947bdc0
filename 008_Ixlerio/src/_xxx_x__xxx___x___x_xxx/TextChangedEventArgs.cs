using System;

#pragma warning disable




namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
    /// <summary>
    /// argumentos de notificação quando o Texto muda
    /// </summary>
    public class TextChangedEventArgs : EventArgs
    {
        /// <summary>
        /// o texto atual, já atualizado (sempre está)
        /// </summary>
        public readonly __xx___xxxx____x_x_xx_x_ CurrentText;

        /// <summary>
        /// em que linha da View estava o cursor do editor no momento em que o texto foi mudado
        /// </summary>
        public readonly int CursorLine;

        /// <summary>
        /// o texto antigo (somente se o texto realmente mudou) (for efficiency reasons)
        /// </summary>
        public readonly __xx___xxxx____x_x_xx_x_ OldText;

        /// <summary>
        /// tells if the text really changed, or if it was only applying the looks (because the look may need the reference of the text at specific times, it will have the text applied first for such cases)
        /// </summary>
        public bool HasTextChanged => OldText != CurrentText;

        /// <summary>
        /// construtor do event arg
        /// </summary>
        private TextChangedEventArgs(__xx___xxxx____x_x_xx_x_ currentText, __xx___xxxx____x_x_xx_x_ oldText, int cursorLine)
        {
            CurrentText = currentText;
            OldText = oldText;
            CursorLine = cursorLine;
        }

        public static TextChangedEventArgs Unchanged(__xx___xxxx____x_x_xx_x_ text, int cursorLine)
        {
            return new TextChangedEventArgs(text, text, cursorLine);
        }

        public static TextChangedEventArgs Changed(__xx___xxxx____x_x_xx_x_ currentText, __xx___xxxx____x_x_xx_x_ oldText)
        {
            return new TextChangedEventArgs(currentText, oldText, 0);
        }
    }
}
