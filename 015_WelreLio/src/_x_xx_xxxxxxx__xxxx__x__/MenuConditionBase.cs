// Moved here from __x___xxxxxxxxx___xxx_xx.2.cs (first-commit code, unchanged): the menu conditions' attribute and base of
// this folder, which the conditions of ICursorInTable.cs derive from, while the rest of that file is not built yet.
using System;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
}
