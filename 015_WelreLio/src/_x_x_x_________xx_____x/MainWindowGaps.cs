// Join: the context this folder's menu conditions take (the condition base _x___x_xx__xx_x____x__, BrainVisible,
// CursorInTable), declared nowhere under this name, is the WelreLioContext the built twins of these conditions take
// (ValviDex/Keyboard: CursorInTableCondition.cs is ____xxxx____xx_xxx__x___.cs under other names, its
// context's brain, notes panel, editor, text view, selection and table map at the same places).
global using __x_xx__xxxx_x___xxxx__ = WelreLio.WelreLioContext;
