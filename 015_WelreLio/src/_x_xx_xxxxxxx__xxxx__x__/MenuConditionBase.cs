// The menu conditions' attribute and base of this folder, as __x___xxxxxxxxx___xxx_xx.2.cs writes them (the rest of that
// file is not built), which the conditions of ICursorInTable.cs derive from.
using System;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
}
