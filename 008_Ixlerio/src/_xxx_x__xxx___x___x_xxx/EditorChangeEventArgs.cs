using System;

namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
    public class EditorChangeEventArgs : EventArgs
    {
        /// <summary>
        /// índex do ponto inicial modificado
        /// </summary>
        public readonly int StartIndex;

        /// <summary>
        /// índex do ponto final modificado
        /// </summary>
        public readonly int EndIndex;

        public readonly bool CursorState;

        /// <summary>
        /// o primeiro editor tenta que a quebra de linha seja em palavras? (contexto do Word Wrap - quebrar linha para caber na View)
        /// </summary>
        public readonly bool WordWrap;

        /// <summary>
        /// primeiro editor
        /// </summary>
        public readonly __x__x___x_xxxxx_xxx__x_ FirstEditor;

        /// <summary>
        /// modificações em cada linha do texto do primeiro editor
        /// </summary>
        public readonly __xx__xxx___xxxxx__xxx_x FirstEditorChanges;

        /// <summary>
        /// modificações em cada linha do texto do segundo editor
        /// </summary>
        public readonly _xx_x__x_xxxx___x_x SecondEditorChanges;

        public EditorChangeEventArgs(_xx_x__x_xxxx___x_x secondEditorChanges, int startIndex, int endIndex, bool cursorState,
            bool wordWrap, __xx__xxx___xxxxx__xxx_x firstEditorChanges, __x__x___x_xxxxx_xxx__x_ firstEditor)
        {
            SecondEditorChanges = secondEditorChanges;
            StartIndex = startIndex;
            EndIndex = endIndex;
            CursorState = cursorState;
            WordWrap = wordWrap;
            FirstEditorChanges = firstEditorChanges;
            FirstEditor = firstEditor;
        }
    }
}
