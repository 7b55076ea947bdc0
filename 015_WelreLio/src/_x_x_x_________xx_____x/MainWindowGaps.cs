// Join: the context this folder's menu conditions take (the condition base _x___x_xx__xx_x____x__, BrainVisible,
// CursorInTable), declared nowhere under this name, is the WelreLioContext the built twins of these conditions take
// (ValviDex/Keyboard: align.py pairs CursorInTableCondition.cs with ____xxxx____xx_xxx__x___.cs at 98% of tokens, its
// context's brain, notes panel, editor, text view, selection and table map at the same places).
global using __x_xx__xxxx_x___xxxx__ = WelreLio.WelreLioContext;
