/*
 * Plain holder for a list of items and a details object, both exposed as settable properties with
 * no checks.
 */
using System.Collections.Generic;
using WelreLio._xxxxx_xx____x__xx_x_x_;

namespace WelreLio._xx__x_x_x_x__x___x__xxx;

public class ItemListResult
{
    public List<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__> Items { get; set; }

    public _______x__x_xx_x__x__x_x Details { get; set; }
}
